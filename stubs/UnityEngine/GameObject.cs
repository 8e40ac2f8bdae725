// Stand-in for UnityEngine's GameObject (the real engine is not here): a named node holding a Transform
// and components; activeSelf / activeInHierarchy drive the components' OnEnable/OnDisable and updates.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal int m_Layer;
        internal string m_Tag = "Untagged";
        internal bool m_ActiveSelf = true;
        internal bool m_ActiveInHierarchy = true;
        internal bool m_DontDestroy;
        // part of a prefab/asset (registered resource or Kit prefab): never in the scene, never updated
        internal bool m_IsAsset;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool notify)
        {
            m_Name = name ?? "";
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.s_GameObjects.Add(this);
        }

        internal bool IsLiveActive { get { return !m_Destroyed && m_ActiveInHierarchy && !m_IsAsset; } }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get { return m_Layer; } set { m_Layer = value; } }
        /// <summary>
        /// This stub takes any string as a tag, unlike Unity, which throws when the tag is not
        /// defined in the project's tag list. It also takes any int as a layer, while Unity logs an
        /// error for a value outside 0 to 31.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy { get { return m_ActiveInHierarchy; } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.RefreshActive(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_Transform;
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type rt = req.m_Type0;
                if (rt != null && !rt.IsAbstract && GetComponent(rt) is null) AddComponent(rt);
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            Engine.OnComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            if (!m_ActiveInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in m_Transform.m_Children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            CollectInChildren(list);
            return list.ToArray();
        }
        void CollectInChildren<T>(List<T> list)
        {
            if (!m_ActiveInHierarchy) return;
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T t) list.Add(t);
            foreach (Transform child in m_Transform.m_Children)
                child.gameObject.CollectInChildren(list);
        }

        // Finds an active GameObject by name.
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            foreach (GameObject go in Engine.s_GameObjects)
                if (go.IsLiveActive && go.m_Name == name) return go;
            return null;
        }
    }
}
