// Stand-in for the Unity engine's MonoBehaviour: message methods found by reflection, coroutines and Invoke.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enabledState;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Messages.FindMethod(GetType(), methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = method.GetParameters().Length == 0 ? new object[0] : new object[] { value };
            if (!Coroutine.CanStart(this))
            {
                return null;
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Engine.LogException(e);
                return null;
            }
            return Coroutine.Start(this, routine, methodName);
        }

        // Stops only the coroutines of this behaviour that were started by that name.
        public void StopCoroutine(string methodName)
        {
            Coroutine.Stop(this, methodName);
        }

        // Stops that one coroutine of this behaviour, however it was started.
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == (object)this)
            {
                routine.Finish(false);
            }
        }

        public void StopAllCoroutines()
        {
            Coroutine.Stop(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            MethodInfo method = Messages.FindMethod(GetType(), methodName);
            if (method == null || method.GetParameters().Length != 0)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = method, due = Engine.time + time });
        }
    }
}
