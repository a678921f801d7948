// Stand-in for Unity's message dispatch (no engine here): finds Awake, Start, Update... by reflection, any visibility.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The lifecycle messages one MonoBehaviour type answers, compiled once per type.</summary>
    internal sealed class Messages
    {
        private static readonly Dictionary<Type, Messages> _cache = new Dictionary<Type, Messages>();

        /// <summary>
        /// Only these seven messages are looked up, while Unity also sends others such as
        /// FixedUpdate or OnApplicationQuit, which this class never compiles.
        /// </summary>
        public Func<MonoBehaviour, object> Awake;
        public Func<MonoBehaviour, object> OnEnable;
        public Func<MonoBehaviour, object> Start;
        public Func<MonoBehaviour, object> Update;
        public Func<MonoBehaviour, object> LateUpdate;
        public Func<MonoBehaviour, object> OnDisable;
        public Func<MonoBehaviour, object> OnDestroy;

        public static Messages For(MonoBehaviour behaviour)
        {
            Type type = behaviour.GetType();
            Messages messages;
            if (!_cache.TryGetValue(type, out messages))
            {
                messages = new Messages();
                messages.Awake = Compile(type, "Awake");
                messages.OnEnable = Compile(type, "OnEnable");
                messages.Start = Compile(type, "Start");
                messages.Update = Compile(type, "Update");
                messages.LateUpdate = Compile(type, "LateUpdate");
                messages.OnDisable = Compile(type, "OnDisable");
                messages.OnDestroy = Compile(type, "OnDestroy");
                _cache[type] = messages;
            }
            return messages;
        }

        /// <summary>The most derived instance method with that name and parameter (null: none), any visibility.</summary>
        public static MethodInfo FindMethod(Type type, string name, Type parameter)
        {
            Type[] parameters = parameter == null ? Type.EmptyTypes : new Type[] { parameter };
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, parameters, null);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        private static Func<MonoBehaviour, object> Compile(Type type, string name)
        {
            MethodInfo method = FindMethod(type, name, null);
            if (method == null)
            {
                return null;
            }
            ParameterExpression instance = Expression.Parameter(typeof(MonoBehaviour), "behaviour");
            Expression call = Expression.Call(Expression.Convert(instance, method.DeclaringType), method);
            Expression body = method.ReturnType == typeof(void)
                ? Expression.Block(typeof(object), call, Expression.Constant(null, typeof(object)))
                : (Expression)Expression.Convert(call, typeof(object));
            return Expression.Lambda<Func<MonoBehaviour, object>>(body, instance).Compile();
        }
    }
}
