// Stand-in for UnityEngine's Object (the real engine is not here): the base of every engine object and
// asset. A destroyed object compares equal to null (overloaded ==, Equals); Destroy takes
// effect at the end of the frame; DontDestroyOnLoad keeps a root GameObject across LoadLevel;
// FindObjectOfType/FindObjectsOfType look through the live, active GameObjects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Object
    {
        static int s_NextId;
        internal int m_InstanceId = ++s_NextId;
        internal string m_Name = "";
        // true once the object is really destroyed (after the end-of-frame destroy pass)
        internal bool m_Destroyed;

        public string name
        {
            get { return GetNameInternal(); }
            set { SetNameInternal(value); }
        }

        internal virtual string GetNameInternal() { return m_Name; }
        internal virtual void SetNameInternal(string value) { m_Name = value ?? ""; }

        static bool IsNullLike(Object o) { return o is null || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNullLike(x), yn = IsNullLike(y);
            if (xn && yn) return true;
            if (xn || yn) return false;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o is null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode() { return m_InstanceId; }

        public override string ToString()
        {
            return IsNullLike(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        // Destroy: removes the object at the end of the current frame.
        public static void Destroy(Object obj)
        {
            if (IsNullLike(obj)) return;
            Engine.QueueDestroy(obj, 0f);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go is null && target is Component c) go = c.gameObject;
            if (go is null) return;
            if (!(go.transform.m_Parent is null))
            {
                Engine.Print("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.s_GameObjects)
            {
                if (!go.IsLiveActive) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in Engine.s_GameObjects)
            {
                if (!go.IsLiveActive) continue;
                if (go is T g) list.Add(g);
                foreach (Component c in go.m_Components)
                    if (!c.m_Destroyed && c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        // used by Instantiate for assets (ScriptableObject, Material, Mesh...): a field-by-field copy
        internal Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceId = ++s_NextId;
            copy.m_Destroyed = false;
            copy.m_Name = m_Name + "(Clone)";
            return copy;
        }
    }
}
