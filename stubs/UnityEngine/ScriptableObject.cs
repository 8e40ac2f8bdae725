// Stand-in for UnityEngine's ScriptableObject (the real engine is not here): a data asset;
// CreateInstance makes one and sends it Awake and OnEnable.
using System;

namespace UnityEngine
{
    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            MessageSet m = MessageSet.For(type);
            Engine.Call(m.Awake, so);
            Engine.Call(m.OnEnable, so);
            return so;
        }
    }
}
