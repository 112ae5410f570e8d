// Stand-in for the Unity engine's Instantiate: a deep copy of an object, its children and components, with references inside the copy pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Cloner
    {
        // Fields of these engine classes are the engine's own bookkeeping; the copy sets them itself.
        static readonly HashSet<Type> EngineBases = new HashSet<Type>
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform)
        };

        readonly Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);

        internal static Object Instantiate(Object original, bool placed, Vector3 position)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = Object.GameObjectOf(original);
            if (source == null)
            {
                Object copy = (Object)CloneShallow(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Cloner cloner = new Cloner();
            GameObject root = cloner.CloneTree(source, null);
            root.name = source.name + "(Clone)";
            root.transform.local = placed ? position : source.transform.position;
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(cloner.map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    cloner.CopyFields(pair.Key, pair.Value, pair.Key.GetType());
                }
            }
            Engine.SyncTree(root);
            return (Object)cloner.map[original];
        }

        static object CloneShallow(object o)
        {
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
        }

        GameObject CloneTree(GameObject source, Transform parent)
        {
            GameObject go = new GameObject(source.name);
            map[source] = go;
            go.tag = source.tag;
            go.activeSelfValue = source.activeSelf;
            if (source.transform is RectTransform)
            {
                ((RectTransform)go.AddComponent(typeof(RectTransform))).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            }
            Transform t = go.transform;
            map[source.transform] = t;
            t.parentValue = parent;
            if (parent != null)
            {
                parent.children.Add(t);
            }
            t.local = source.transform.local;
            t.scale = source.transform.scale;
            t.euler = source.transform.euler;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour)
                {
                    ((Behaviour)copy).enabledValue = ((Behaviour)c).enabledValue;
                }
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, t);
            }
            return go;
        }

        void CopyFields(object from, object to, Type type)
        {
            // Every instance field is copied, private ones without [SerializeField] included;
            // Unity copies only serialized fields and leaves the rest at the clone's constructed
            // values.
            for (Type t = type; t != null && t != typeof(object) && !EngineBases.Contains(t); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    bool copyable;
                    object copy = Copy(value, out copyable);
                    if (copyable)
                    {
                        field.SetValue(to, copy);
                    }
                }
            }
        }

        // Objects map to their copies (or stay shared assets), value types and strings copy as they are, arrays, lists
        // and [Serializable] classes are copied deeply, delegates are re-bound to copied targets. Anything else
        // (dictionaries and other runtime state Unity does not serialize) keeps the copy's own constructed value.
        object Copy(object value, out bool copyable)
        {
            copyable = true;
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped))
            {
                return mapped;
            }
            if (value is Object)
            {
                return value;
            }
            Type type = value.GetType();
            if (value is Array)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Length);
                map[value] = array;
                for (int i = 0; i < source.Length; i++)
                {
                    bool ok;
                    array.SetValue(Copy(source.GetValue(i), out ok), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                map[value] = list;
                foreach (object item in (IList)value)
                {
                    bool ok;
                    list.Add(Copy(item, out ok));
                }
                return list;
            }
            // Unity does not serialize plain delegates, so its clones get none; here they are
            // carried over to the copy.
            if (value is Delegate)
            {
                Delegate result = null;
                foreach (Delegate d in ((Delegate)value).GetInvocationList())
                {
                    Delegate bound = d;
                    if (d.Target != null && map.TryGetValue(d.Target, out mapped))
                    {
                        bound = Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
                    }
                    result = Delegate.Combine(result, bound);
                }
                return result;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(type);
                map[value] = copy;
                CopyFields(value, copy, type);
                return copy;
            }
            copyable = false;
            return null;
        }
    }
}
