// Stand-in for UnityEngine's GameObject (no engine here): components, activation and tags.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        private Transform _transform;
        private bool _activeSelf = true;
        private string _tag = "Untagged";

        public GameObject(string name)
            : this(name, false)
        {
        }

        /// <summary>Filling makes RectTransform objects from the start.</summary>
        internal GameObject(string name, bool rectTransform)
        {
            this.name = name;
            _transform = rectTransform ? new RectTransform() : new Transform();
            _transform.gameObject = this;
            _components.Add(_transform);
            Engine.RegisterRoot(this);
        }

        /// <summary>Only meaningful on roots: kept across scene loads.</summary>
        internal bool IsPersistent { get; set; }

        internal List<Component> Components
        {
            get { return _components; }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public string tag
        {
            get { return _tag; }
            // Any tag name is accepted here and null becomes Untagged, while Unity throws when the
            // tag is not defined in its tag manager.
            set { _tag = value ?? "Untagged"; }
        }

        public bool CompareTag(string tag)
        {
            return _tag == tag;
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                // A destroyed object just reports inactive here, where Unity throws
                // MissingReferenceException when a destroyed GameObject is used.
                if (!_activeSelf || IsDestroyed)
                {
                    return false;
                }
                Transform parent = _transform.parent;
                return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // A call on a destroyed object is ignored here, where Unity throws
            // MissingReferenceException.
            if (_activeSelf == value || IsDestroyed)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            bool isActive = activeInHierarchy;
            if (wasActive != isActive)
            {
                Engine.HierarchyActivationChanged(this, isActive);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Engine.AddComponent(this, typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component component in _components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component component in _components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go._components)
            {
                if (component is T)
                {
                    result.Add((T)(object)component);
                }
            }
            for (int i = 0; i < go._transform.childCount; i++)
            {
                CollectInChildren(go._transform.GetChild(i).gameObject, includeInactive, result);
            }
        }

        public T GetComponentInParent<T>()
        {
            Transform current = _transform;
            while (!ReferenceEquals(current, null))
            {
                T found = current.gameObject.GetComponent<T>();
                if (found != null && current.gameObject.activeInHierarchy)
                {
                    return found;
                }
                current = current.parent;
            }
            return default(T);
        }
    }
}
