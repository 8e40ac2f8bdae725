// Stand-in for UnityEngine's ScriptableObject (the real engine is not here): a data asset;
// CreateInstance makes one and sends it Awake and OnEnable.
using System;

namespace UnityEngine
{
    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T), true);
            MessageSet m = MessageSet.For(typeof(T));
            Engine.Call(m.Awake, so);
            Engine.Call(m.OnEnable, so);
            return so;
        }
    }
}
