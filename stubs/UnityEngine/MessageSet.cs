// Part of the engine stand-in (not a Unity API): the message methods a script type declares (Awake,
// Start, Update, ...), found once per type by reflection, on the class or its bases, at any access
// level, and compiled into fast delegates.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class MessageSet
    {
        // each returns the method's result (an IEnumerator for a coroutine Start) or null
        public Func<object, object> Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;
        public bool Any;

        static readonly Dictionary<Type, MessageSet> s_Cache = new Dictionary<Type, MessageSet>();

        public static MessageSet For(Type type)
        {
            if (s_Cache.TryGetValue(type, out MessageSet set)) return set;
            set = new MessageSet
            {
                Awake = Find(type, "Awake"), OnEnable = Find(type, "OnEnable"), Start = Find(type, "Start"),
                FixedUpdate = Find(type, "FixedUpdate"), Update = Find(type, "Update"), LateUpdate = Find(type, "LateUpdate"),
                OnDisable = Find(type, "OnDisable"), OnDestroy = Find(type, "OnDestroy"),
                OnApplicationQuit = Find(type, "OnApplicationQuit"),
            };
            set.Any = set.Awake != null || set.OnEnable != null || set.Start != null || set.FixedUpdate != null
                || set.Update != null || set.LateUpdate != null || set.OnDisable != null || set.OnDestroy != null
                || set.OnApplicationQuit != null;
            s_Cache[type] = set;
            return set;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
                || t == typeof(ScriptableObject) || t == typeof(Object) || t == typeof(object);
        }

        static Func<object, object> Find(Type type, string name)
        {
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (m == null || m.IsGenericMethodDefinition) continue;
                return Compile(type, m);
            }
            return null;
        }

        static Func<object, object> Compile(Type type, MethodInfo m)
        {
            try
            {
                ParameterExpression p = Expression.Parameter(typeof(object), "o");
                Expression call = Expression.Call(Expression.Convert(p, m.DeclaringType), m);
                Expression body = m.ReturnType == typeof(void)
                    ? Expression.Block(call, Expression.Constant(null, typeof(object)))
                    : (Expression)Expression.Convert(call, typeof(object));
                return Expression.Lambda<Func<object, object>>(body, p).Compile();
            }
            catch (Exception)
            {
                return o =>
                {
                    try { return m.Invoke(o, null); }
                    catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); return null; }
                };
            }
        }
    }
}
