// Stand-in for Unity's Instantiate (no engine here): clones an object tree, copying serialized fields and remapping references inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Engine
    {
        private const int MaxCopyDepth = 8;

        /// <summary>Marks a field value Instantiate leaves as the fresh instance made it.</summary>
        private static readonly object KeepFresh = new object();

        internal static Object Clone(Object original, Transform parent, bool hasPose, Vector3 position, Quaternion rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component)
            {
                source = ((Component)original).gameObject;
            }
            if (source == null)
            {
                return original.CloneAsset();
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            GameObject copy = CloneTree(source, null, map, behaviours);
            copy.name = source.name + "(Clone)";

            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            if (hasPose)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            else if (parent == null)
            {
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
            }

            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
                }
            }

            if (Building)
            {
                _buildList.AddRange(behaviours);
            }
            else
            {
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    behaviour.Deferred = false;
                }
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    Activate(behaviour);
                }
            }
            return (Object)map[original];
        }

        /// <summary>New objects and components (made with their constructors, so field initializers run), not yet awake.</summary>
        private static GameObject CloneTree(GameObject source, GameObject parent, Dictionary<object, object> map, List<MonoBehaviour> behaviours)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform);
            copy.tag = source.tag;
            if (!source.activeSelf)
            {
                copy.SetActive(false);
            }
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            RectTransform sourceRect = source.transform as RectTransform;
            if (sourceRect != null)
            {
                ((RectTransform)copy.transform).sizeDelta = sourceRect.sizeDelta;
            }

            foreach (Component component in source.Components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.gameObject = copy;
                copy.Components.Add(clone);
                RegisterComponent(clone);
                MonoBehaviour behaviour = clone as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.Deferred = true;
                    behaviours.Add(behaviour);
                }
                Behaviour sourceBehaviour = component as Behaviour;
                if (sourceBehaviour != null && !sourceBehaviour.enabled)
                {
                    ((Behaviour)clone).enabled = false;
                }
                map[component] = clone;
            }

            if (parent != null)
            {
                copy.transform.SetParent(parent.transform, false);
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CloneTree(source.transform.GetChild(i).gameObject, copy, map, behaviours);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Type type, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo field in SerializedFields(type))
            {
                object value = CopyValue(field.GetValue(source), map, depth);
                if (!ReferenceEquals(value, KeepFresh))
                {
                    field.SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// What Unity's serializer would carry over: values, references (remapped inside the clone),
        /// arrays and lists of those, and [Serializable] classes of the game. Anything else keeps the
        /// fresh instance's value.
        /// </summary>
        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Object unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : value;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || type.IsValueType || value is string)
            {
                return value;
            }
            if (depth >= MaxCopyDepth)
            {
                return KeepFresh;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object item = CopyValue(array.GetValue(i), map, depth + 1);
                    copy.SetValue(ReferenceEquals(item, KeepFresh) ? null : item, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    object item = CopyValue(element, map, depth + 1);
                    copy.Add(ReferenceEquals(item, KeepFresh) ? null : item);
                }
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type)
                && type.Assembly != typeof(object).Assembly && !(type.Namespace ?? string.Empty).StartsWith("System", StringComparison.Ordinal))
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, type, map, depth + 1);
                return copy;
            }
            return KeepFresh;
        }
    }
}
