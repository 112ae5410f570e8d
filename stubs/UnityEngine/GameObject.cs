// Stand-in for the Unity engine's GameObject: tag, active state, components (honouring [RequireComponent]) and lookups by tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool prefabRoot;
        internal bool dontDestroyOnLoad;
        internal bool destroying;
        Transform transformValue;
        string tagValue = "Untagged";

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            objectName = name;
            transformValue = new Transform();
            Attach(transformValue);
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return transformValue; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return tagValue; }
            set { tagValue = value; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transformValue.parent;
                return activeSelfValue && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        // A part of a prefab (EngineHost.NewPrefab): never updated, never found, gets no lifecycle calls.
        internal bool IsPrefab
        {
            get { return Root.prefabRoot; }
        }

        internal GameObject Root
        {
            get
            {
                Transform t = transformValue;
                while (t.parent != null)
                {
                    t = t.parent;
                }
                return t.gameObject;
            }
        }

        // Active in a scene and alive: the state in which behaviours get their callbacks.
        internal bool IsLive
        {
            get
            {
                if (destroyed)
                {
                    return false;
                }
                for (Transform t = transformValue; ; t = t.parent)
                {
                    GameObject go = t.gameObject;
                    if (!go.activeSelfValue || go.destroying)
                    {
                        return false;
                    }
                    if (t.parent == null)
                    {
                        return !go.prefabRoot;
                    }
                }
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            activeSelfValue = value;
            Engine.SyncTree(this);
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return transformValue;
            }
            if (componentType == typeof(RectTransform))
            {
                return UseRectTransform();
            }
            foreach (object attribute in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent require = (RequireComponent)attribute;
                foreach (Type required in new Type[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            Engine.SyncState(this);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            Component found = GetComponent(typeof(T));
            return found == null ? default(T) : (T)(object)found;
        }

        public T GetComponentInChildren<T>()
        {
            Component found = transformValue.FindInChildren(typeof(T));
            return found == null ? default(T) : (T)(object)found;
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        internal void Attach(Component component)
        {
            component.attachedTo = this;
            components.Add(component);
        }

        // Swaps the plain Transform for a RectTransform, keeping place, parent and children (as Unity does for UI objects).
        RectTransform UseRectTransform()
        {
            RectTransform rect = transformValue as RectTransform;
            if (rect != null)
            {
                return rect;
            }
            Transform old = transformValue;
            rect = new RectTransform();
            rect.attachedTo = this;
            rect.TakeOver(old);
            components[components.IndexOf(old)] = rect;
            transformValue = rect;
            old.destroyed = true;
            return rect;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.tag == tag)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }
}
