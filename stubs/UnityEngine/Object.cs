// Stand-in for UnityEngine.Object (no engine here): names, Unity's null semantics for destroyed objects, Destroy, Instantiate, Find.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextInstanceId;

        private readonly int _instanceId;
        private string _name = string.Empty;

        public Object()
        {
            _instanceId = ++_nextInstanceId;
        }

        /// <summary>Set once the object is destroyed; from then on it compares equal to null.</summary>
        internal bool IsDestroyed { get; set; }

        public string name
        {
            get { return NameValue; }
            set { NameValue = value; }
        }

        /// <summary>Components share their GameObject's name.</summary>
        internal virtual string NameValue
        {
            get { return _name; }
            set { _name = value ?? string.Empty; }
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.IsDestroyed;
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

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return _instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                Engine.DestroyGameObject(go);
            }
            else if (component != null)
            {
                Engine.DestroyComponent(component);
            }
            else
            {
                // Any object other than a GameObject or Component is marked destroyed at once, so
                // it compares equal to null immediately. Unity instead delays destruction until
                // after the current Update loop.
                obj.IsDestroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.IsPersistent = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, parent, true, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T found in Engine.FindObjects<T>(false))
            {
                return found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            return new List<T>(Engine.FindObjects<T>(includeInactive)).ToArray();
        }
    }
}
