// Stand-in for the Unity engine's player loop: object registry, lifecycle calls (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable), Time, Destroy and scene switches.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Time
    {
        public static float deltaTime
        {
            // Always 1/60 s times timeScale as set by the last frame, not measured from the clock
            // as in Unity.
            get { return Engine.deltaTime; }
        }

        public static float realtimeSinceStartup
        {
            // Advances by exactly 1/60 s per frame, whatever timeScale is, not with wall-clock
            // time as in Unity.
            get { return (float)Engine.realTime; }
        }

        public static float timeScale
        {
            get { return Engine.timeScale; }
            set { Engine.timeScale = value; }
        }

        /// <summary>
        /// Fixed and read-only here; in Unity it can be set.
        /// </summary>
        public static float maximumDeltaTime
        {
            get { return 0.33333334f; }
        }
    }

    // The message methods a behaviour type defines, found once per type (private ones and base classes too).
    internal sealed class Messages
    {
        static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

        internal MethodInfo Awake;
        internal MethodInfo OnEnable;
        internal MethodInfo Start;
        internal MethodInfo Update;
        internal MethodInfo LateUpdate;
        internal MethodInfo OnGUI;
        internal MethodInfo OnDisable;

        internal static Messages Of(Type type)
        {
            Messages m;
            if (!cache.TryGetValue(type, out m))
            {
                m = new Messages();
                m.Awake = FindMessage(type, "Awake");
                m.OnEnable = FindMessage(type, "OnEnable");
                m.Start = FindMessage(type, "Start");
                m.Update = FindMessage(type, "Update");
                m.LateUpdate = FindMessage(type, "LateUpdate");
                m.OnGUI = FindMessage(type, "OnGUI");
                m.OnDisable = FindMessage(type, "OnDisable");
                cache[type] = m;
            }
            return m;
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            MethodInfo method = FindMethod(type, name);
            return method != null && method.GetParameters().Length == 0 ? method : null;
        }

        // The most derived instance method of that name, public or not, declared on the type or a base class.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && !method.IsGenericMethodDefinition)
                    {
                        return method;
                    }
                }
            }
            return null;
        }
    }

    internal static class Engine
    {
        internal const double FrameSeconds = 1.0 / 60.0;

        // Tolerance when a due time (WaitForSeconds, Invoke, Destroy with a delay) is compared with the clock.
        internal const double TimeEpsilon = 1e-5;

        internal sealed class PendingInvoke
        {
            internal MonoBehaviour owner;
            internal MethodInfo method;
            internal double due;
        }

        internal sealed class PendingDestroy
        {
            internal Object target;
            internal double due;
        }

        // Every live GameObject, scene objects and prefab parts alike, in creation order.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static readonly List<Task> requests = new List<Task>();

        internal static int frame;
        internal static bool inFrame;
        internal static bool inEndOfFrame;
        internal static double time;
        internal static double realTime;
        internal static float deltaTime = (float)FrameSeconds;
        internal static float timeScale = 1f;
        internal static int deferDepth;
        internal static bool inSceneSwitch;
        internal static string pendingScene;
        internal static string activeScene = "";

        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            operations.Clear();
            requests.Clear();
            frame = 0;
            inFrame = false;
            inEndOfFrame = false;
            time = 0.0;
            realTime = 0.0;
            deltaTime = (float)FrameSeconds;
            timeScale = 1f;
            deferDepth = 0;
            inSceneSwitch = false;
            pendingScene = null;
            activeScene = "";
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.IsLive)
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Object> FindActive(Type type)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            EngineHost.Exceptions.Add(e);
            Debug.Write(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace, true);
        }

        // Calls a message method (nothing when the type has none); an exception is logged and the loop goes on, as in Unity.
        internal static object Call(MonoBehaviour target, MethodInfo method)
        {
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e);
                return null;
            }
        }

        // OnDisable for a behaviour that was enabled.
        static void Disable(MonoBehaviour mb)
        {
            if (mb.enabledState)
            {
                mb.enabledState = false;
                Call(mb, Messages.Of(mb.GetType()).OnDisable);
            }
        }

        // Brings the behaviours of one object in line with its state: Awake and OnEnable when it is live,
        // OnDisable (and its coroutines stopped) when it is not. Nothing runs while a scene is being built.
        internal static void SyncState(GameObject go)
        {
            if (deferDepth > 0 && go.IsLive)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || mb.attachedTo != go)
                {
                    continue;
                }
                Messages m = Messages.Of(mb.GetType());
                if (go.IsLive)
                {
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Call(mb, m.Awake);
                    }
                    if (go.IsLive && mb.enabledValue && !mb.enabledState && !mb.destroyed)
                    {
                        mb.enabledState = true;
                        Call(mb, m.OnEnable);
                    }
                    else if (!mb.enabledValue)
                    {
                        Disable(mb);
                    }
                }
                else
                {
                    Disable(mb);
                    Coroutine.Stop(mb, null);
                }
            }
        }

        internal static void SyncTree(GameObject go)
        {
            SyncState(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                SyncTree(child.gameObject);
            }
        }

        internal static void ScheduleDestroy(Object obj, double due)
        {
            if (!Object.IsNull(obj))
            {
                destroys.Add(new PendingDestroy { target = obj, due = due });
            }
        }

        /// <summary>
        /// Unity also calls OnDestroy on each behaviour it destroys; here only OnDisable runs.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                go.destroying = true;
                SyncTree(go);
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                    go.transform.parentValue = null;
                }
                MarkDestroyed(go);
            }
            else if (component is Transform)
            {
                Debug.Warn("Can't destroy Transform component of '" + component.name + "'.");
            }
            else if (component != null)
            {
                MonoBehaviour mb = component as MonoBehaviour;
                if (mb != null)
                {
                    Disable(mb);
                    Coroutine.Stop(mb, null);
                }
                component.destroyed = true;
                if (component.attachedTo != null)
                {
                    component.attachedTo.components.Remove(component);
                }
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        // One frame of exactly 1/60 s: operations, Start, Update, Invoke, coroutines, LateUpdate, OnGUI,
        // end-of-frame coroutines, then Destroy and a requested scene switch.
        internal static void RunFrame()
        {
            if (inFrame)
            {
                throw new InvalidOperationException("EngineHost.Frame was called from inside a frame.");
            }
            inFrame = true;
            try
            {
                frame++;
                deltaTime = (float)(FrameSeconds * timeScale);
                time += FrameSeconds * timeScale;
                realTime += FrameSeconds;
                Input.NextFrame();
                WaitForRequests();
                foreach (AsyncOperation op in operations.ToArray())
                {
                    op.Tick();
                    if (op.isDone)
                    {
                        operations.Remove(op);
                    }
                }
                List<MonoBehaviour> behaviours = LiveBehaviours();
                foreach (MonoBehaviour mb in behaviours)
                {
                    if (mb.enabledState && !mb.started && mb.gameObject.IsLive)
                    {
                        mb.started = true;
                        // A Start that returns IEnumerator runs as a coroutine.
                        Coroutine.Start(mb, Call(mb, Messages.Of(mb.GetType()).Start) as System.Collections.IEnumerator, null);
                    }
                }
                CallEach(behaviours, m => m.Update);
                foreach (PendingInvoke invoke in invokes.ToArray())
                {
                    if (time >= invoke.due - TimeEpsilon)
                    {
                        invokes.Remove(invoke);
                        if (!Object.IsNull(invoke.owner))
                        {
                            Call(invoke.owner, invoke.method);
                        }
                    }
                }
                foreach (Coroutine co in coroutines.ToArray())
                {
                    if (!co.done && co.ReadyInUpdate())
                    {
                        co.Step();
                    }
                }
                CallEach(LiveBehaviours(), m => m.LateUpdate);
                // OnGUI runs once per frame here; Unity calls it several times a frame, once for
                // each GUI event such as Layout and Repaint.
                CallEach(LiveBehaviours(), m => m.OnGUI);
                inEndOfFrame = true;
                foreach (Coroutine co in coroutines.ToArray())
                {
                    if (!co.done && co.ReadyAtEndOfFrame())
                    {
                        co.Step();
                    }
                }
                DestroyDue();
            }
            finally
            {
                inFrame = false;
                inEndOfFrame = false;
            }
            SwitchPendingScenes();
        }

        static void DestroyDue()
        {
            foreach (PendingDestroy d in destroys.ToArray())
            {
                if (d.due <= time + TimeEpsilon)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target);
                }
            }
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
            {
                foreach (Component c in go.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.enabledState)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        static void CallEach(List<MonoBehaviour> behaviours, Func<Messages, MethodInfo> message)
        {
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.enabledState && mb.started && !mb.destroyed && mb.gameObject.IsLive)
                {
                    Call(mb, message(Messages.Of(mb.GetType())));
                }
            }
        }

        // Every web request started before this frame has ended by now, so runs are repeatable.
        static void WaitForRequests()
        {
            if (requests.Count == 0)
            {
                return;
            }
            Task[] pending = requests.ToArray();
            // The frame blocks for up to 30 s until the pending requests finish; Unity never waits
            // like this.
            Task.WaitAll(pending, TimeSpan.FromSeconds(30));
            requests.RemoveAll(t => t.IsCompleted);
        }

        internal static void RequestScene(string sceneName)
        {
            pendingScene = sceneName;
            // Outside a frame, the host's request switches the scene at once; Unity's LoadScene
            // finishes only in the next frame.
            if (!inFrame && !inSceneSwitch)
            {
                SwitchPendingScenes();
            }
        }

        static void SwitchPendingScenes()
        {
            while (pendingScene != null)
            {
                string sceneName = pendingScene;
                pendingScene = null;
                SwitchScene(sceneName);
            }
        }

        // Destroys every object not kept by DontDestroyOnLoad, builds the new scene with the host's builder,
        // then runs the deferred Awake/OnEnable of the built objects in creation order.
        static void SwitchScene(string sceneName)
        {
            inSceneSwitch = true;
            try
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed && go.transform.parent == null && !go.prefabRoot && !go.dontDestroyOnLoad)
                    {
                        DestroyNow(go);
                    }
                }
                destroys.RemoveAll(d => Object.IsNull(d.target));
                activeScene = sceneName;
                deferDepth++;
                try
                {
                    if (EngineHost.SceneBuilder != null)
                    {
                        EngineHost.SceneBuilder(sceneName);
                    }
                }
                finally
                {
                    deferDepth--;
                }
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed)
                    {
                        SyncState(go);
                    }
                }
                // As in Unity, what the new scene's Awake or OnEnable destroyed is gone before its first frame (no Start).
                DestroyDue();
            }
            finally
            {
                inSceneSwitch = false;
            }
        }
    }
}
