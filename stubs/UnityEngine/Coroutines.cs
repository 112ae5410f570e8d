// Stand-in for the Unity engine's coroutine scheduler and yield instructions (null, WaitForSeconds, WaitForEndOfFrame, AsyncOperation, Coroutine, WWW).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // The scheduler asks keepWaiting each frame (Unity's IEnumerator side of it is never used).
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal float progressValue;

        public bool isDone
        {
            get { return IsDone(); }
        }

        public float progress
        {
            get { return progressValue; }
        }

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }

        internal virtual bool IsDone()
        {
            return done;
        }

        // Called once at the start of each frame while the operation is pending.
        internal virtual void Tick()
        {
            // In this base class every operation finishes on its first tick with progress 1, and
            // allowSceneActivation is ignored; Unity holds a scene load at progress 0.9 while
            // allowSceneActivation is false.
            done = true;
            progressValue = 1f;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;

        public Object asset
        {
            get { return loaded; }
        }
    }

    // A running coroutine; the scheduler keeps every live one in Engine.coroutines, in start order.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object waitFor;
        internal int yieldFrame;
        internal bool yieldedInFrame;
        internal double resumeTime;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();

        internal static bool CanStart(MonoBehaviour owner)
        {
            if (owner.gameObject == null || !owner.gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return false;
            }
            return true;
        }

        // Runs the routine at once up to its first yield.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null || !CanStart(owner))
            {
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.routine = routine;
            co.methodName = methodName;
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in Engine.coroutines.ToArray())
            {
                if (co.owner == (object)owner && (methodName == null || co.methodName == methodName))
                {
                    co.Finish(false);
                }
            }
        }

        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.LogException(e);
                more = false;
            }
            if (done)
            {
                return;
            }
            if (!more)
            {
                Finish(true);
                return;
            }
            waitFor = routine.Current;
            yieldFrame = Engine.frame;
            yieldedInFrame = Engine.inFrame && !Engine.inEndOfFrame;
            if (waitFor is WaitForSeconds)
            {
                resumeTime = Engine.time + ((WaitForSeconds)waitFor).seconds;
            }
            else if (waitFor is IEnumerator)
            {
                waitFor = Start(owner, (IEnumerator)waitFor, null);
            }
            Coroutine child = waitFor as Coroutine;
            if (child != null && !child.done)
            {
                child.waiters.Add(this);
            }
        }

        // A finished coroutine resumes the coroutines that wait on it at once, as Unity does.
        internal void Finish(bool resumeWaiters)
        {
            if (done)
            {
                return;
            }
            done = true;
            Engine.coroutines.Remove(this);
            foreach (Coroutine waiter in waiters.ToArray())
            {
                if (resumeWaiters && !waiter.done && waiter.waitFor == this && waiter.owner.gameObject.IsLive)
                {
                    waiter.Step();
                }
            }
            waiters.Clear();
        }

        // Whether the coroutine resumes in this frame's coroutine pass (after Update).
        internal bool ReadyInUpdate()
        {
            if (Engine.frame <= yieldFrame || waitFor is WaitForEndOfFrame)
            {
                return false;
            }
            if (waitFor is WaitForSeconds)
            {
                return Engine.time >= resumeTime - Engine.TimeEpsilon;
            }
            if (waitFor is AsyncOperation)
            {
                return ((AsyncOperation)waitFor).isDone;
            }
            if (waitFor is Coroutine)
            {
                return ((Coroutine)waitFor).done;
            }
            if (waitFor is CustomYieldInstruction)
            {
                return !((CustomYieldInstruction)waitFor).keepWaiting;
            }
            return true;
        }

        internal bool ReadyAtEndOfFrame()
        {
            return waitFor is WaitForEndOfFrame && (yieldedInFrame ? Engine.frame >= yieldFrame : Engine.frame > yieldFrame);
        }
    }
}
