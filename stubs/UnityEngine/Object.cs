// Stand-in for the Unity engine's object model base: UnityEngine.Object with Unity's null semantics, Destroy, Find and Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        internal virtual void SetName(string value)
        {
            objectName = value;
        }

        // A destroyed object (or a null reference) counts as null, as in Unity.
        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        /// <summary>
        /// This compares references only, so a destroyed object's Equals(null) is false here. In
        /// Unity, Equals applies the same null rules as ==, so it gives true.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, true, position);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, false, Vector3.zero);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, true, position);
        }

        // Takes effect at the end of the current frame (or of the next one when called between frames).
        public static void Destroy(Object obj)
        {
            Engine.ScheduleDestroy(obj, -1.0);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.ScheduleDestroy(obj, Engine.time + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        // The object itself, or the GameObject a component is on; null for anything else.
        internal static GameObject GameObjectOf(Object o)
        {
            return o is Component component ? component.gameObject : o as GameObject;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = GameObjectOf(target);
            if (IsNull(go))
            {
                return;
            }
            if (go.transform.parent != null)
            {
                Debug.Warn("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.dontDestroyOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindActive(type))
            {
                return o;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Object o in Engine.FindActive(typeof(T)))
            {
                found.Add((T)o);
            }
            return found.ToArray();
        }
    }
}
