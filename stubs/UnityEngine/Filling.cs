// Stand-in for Unity's scene files (no engine here): during a scene build, null serialized references get child objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Engine
    {
        private const int MaxFillDepth = 6;

        private static int _fillDepth;

        /// <summary>Instance fields Unity would serialize: public or [SerializeField], declared on the type or its bases up to MonoBehaviour.</summary>
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    // Field types are not checked here, while Unity also leaves out fields whose
                    // type it cannot serialize, such as Dictionary.
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField), true))
                    {
                        fields.Add(field);
                    }
                }
            }
            return fields;
        }

        /// <summary>Gives each null GameObject/Transform/Component field a child named after it (arrays: three children).
        /// Other null arrays and strings become empty.</summary>
        private static void Fill(Component component)
        {
            if (_fillDepth >= MaxFillDepth)
            {
                return;
            }
            _fillDepth++;
            try
            {
                // In Unity a reference left unassigned in a scene stays null after loading; here
                // each null GameObject, Transform or concrete Component field gets a new child
                // instead, a fillable array gets three, and nested filling stops once six fills
                // are running.
                foreach (FieldInfo field in SerializedFields(component.GetType()))
                {
                    if (field.GetValue(component) != null)
                    {
                        continue;
                    }
                    Type type = field.FieldType;
                    if (type.IsArray && IsFillable(type.GetElementType()))
                    {
                        Type element = type.GetElementType();
                        Array items = Array.CreateInstance(element, 3);
                        for (int i = 0; i < items.Length; i++)
                        {
                            items.SetValue(MakeFilled(component, field.Name + i, element), i);
                        }
                        field.SetValue(component, items);
                    }
                    else if (IsFillable(type))
                    {
                        field.SetValue(component, MakeFilled(component, field.Name, type));
                    }
                    else if (type.IsArray)
                    {
                        // As Unity deserializes them: other arrays empty, strings empty.
                        field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                    }
                    else if (type == typeof(string))
                    {
                        field.SetValue(component, string.Empty);
                    }
                }
            }
            finally
            {
                _fillDepth--;
            }
        }

        private static bool IsFillable(Type type)
        {
            if (type == typeof(GameObject))
            {
                return true;
            }
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
        }

        private static object MakeFilled(Component owner, string name, Type type)
        {
            GameObject child = new GameObject(name, type == typeof(RectTransform));
            child.transform.SetParent(owner.transform, false);
            if (type == typeof(GameObject))
            {
                return child;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return child.transform;
            }
            Component made = AddComponent(child, type);
            if (made is Button)
            {
                AddComponent(child, typeof(Image));
                AddLabel(child, "Text");
            }
            else if (made is Toggle)
            {
                AddLabel(child, "Label");
            }
            return made;
        }

        private static void AddLabel(GameObject owner, string name)
        {
            GameObject label = new GameObject(name, true);
            label.transform.SetParent(owner.transform, false);
            AddComponent(label, typeof(Text));
        }
    }
}
