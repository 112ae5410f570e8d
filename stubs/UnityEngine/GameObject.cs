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
            // Any string is accepted here, while Unity throws when the tag is not defined in the
            // Tag Manager.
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

        // Active in a scene and alive: the state in which behaviours get their callbacks (never for a part of a prefab).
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
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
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
            return GetComponent(typeof(T)) is T found ? found : default(T);
        }

        public T GetComponentInChildren<T>()
        {
            List<T> found = new List<T>();
            transformValue.CollectInChildren(found, false);
            return found.Count > 0 ? found[0] : default(T);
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

        /// <summary>
        /// Only a whole name matches here; Unity also accepts a path with slashes that walks down
        /// the hierarchy.
        /// </summary>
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

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws a
        /// UnityException.
        /// </summary>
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
