// Stand-in for the Unity engine's Component, Behaviour, Transform (parent/children, positions) and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject attachedTo;

        public GameObject gameObject
        {
            get { return attachedTo; }
        }

        public Transform transform
        {
            get { return attachedTo == null ? null : attachedTo.transform; }
        }

        internal override string GetName()
        {
            return attachedTo == null ? objectName : attachedTo.name;
        }

        internal override void SetName(string value)
        {
            if (attachedTo == null)
            {
                objectName = value;
            }
            else
            {
                attachedTo.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return attachedTo == null ? default(T) : attachedTo.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return attachedTo == null ? default(T) : attachedTo.GetComponentInChildren<T>();
        }

        // Self first, then the parents; only active objects, as Unity does.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(typeof(T)) is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public bool CompareTag(string tag)
        {
            return attachedTo != null && attachedTo.tag == tag;
        }

        // This object and its children, depth first; inactive ones too when includeInactive is set.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            if (transform != null)
            {
                transform.CollectInChildren(found, includeInactive);
            }
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                if (attachedTo != null)
                {
                    Engine.SyncState(attachedTo);
                }
            }
        }
    }

    // Positions ignore rotation and scale: world position = parent's world position + localPosition.
    public class Transform : Component
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 local;
        internal Vector3 scale = Vector3.one;
        internal Vector3 euler;

        public Vector3 position
        {
            get { return parentValue == null ? local : parentValue.position + local; }
            set { local = parentValue == null ? value : value - parentValue.position; }
        }

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = value; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Angles add up unwrapped here, so 350 + 20 gives 370; Unity's eulerAngles come back
            // within 0 to 360.
            euler = new Vector3(euler.x + xAngle, euler.y + yAngle, euler.z + zAngle);
        }

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
            {
                // Unity throws a UnityException with this message; here it is an
                // ArgumentOutOfRangeException.
                throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
            }
            return children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentValue)
            {
                return;
            }
            for (Transform t = p; t != null; t = t.parentValue)
            {
                if (t == this)
                {
                    Debug.Warn("Cannot make " + name + " a child of its own descendant.");
                    return;
                }
            }
            Vector3 world = position;
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            parentValue = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.SyncTree(gameObject);
        }

        // Finds a child by name, or by a path of names separated by '/'.
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Transform root
        {
            get { return parentValue == null ? this : parentValue.root; }
        }

        // Depth first over this object and its children (inactive ones too when includeInactive is set).
        internal void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in gameObject.components)
            {
                if (!c.destroyed && c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in children)
            {
                child.CollectInChildren(found, includeInactive);
            }
        }

        internal void TakeOver(Transform old)
        {
            parentValue = old.parentValue;
            if (parentValue != null)
            {
                parentValue.children[parentValue.children.IndexOf(old)] = this;
            }
            children.AddRange(old.children);
            foreach (Transform child in children)
            {
                child.parentValue = this;
            }
            local = old.local;
            scale = old.scale;
            euler = old.euler;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Rect rect
        {
            // Assumes a centered pivot, so the rect is centered on the origin with the size of
            // sizeDelta; Unity's rect also depends on anchors and pivot.
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }
    }
}
