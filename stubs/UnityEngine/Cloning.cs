// Stand-in for Unity's Instantiate (no engine here): clones an object tree, copying serialized fields and remapping references inside it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>Marks a field value Instantiate leaves as the fresh instance made it.</summary>
        private static readonly object KeepFresh = new object();

        internal static Object Clone(Object original, Transform parent, bool hasPose, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;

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
                    CopyFields(pair.Key, pair.Value, map);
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

        private static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            foreach (FieldInfo field in SerializedFields(source.GetType()))
            {
                object value = CopyValue(field.GetValue(source), map);
                if (!ReferenceEquals(value, KeepFresh))
                {
                    field.SetValue(target, value);
                }
            }
        }

        /// <summary>
        /// What Unity's serializer would carry over here: values and references (remapped inside the
        /// clone), and arrays of them. Anything else keeps the fresh instance's value.
        /// </summary>
        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            Object unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object item = CopyValue(array.GetValue(i), map);
                    if (ReferenceEquals(item, KeepFresh))
                    {
                        return KeepFresh;
                    }
                    copy.SetValue(item, i);
                }
                return copy;
            }
            return value == null || value is string || value.GetType().IsValueType ? value : KeepFresh;
        }
    }
}
