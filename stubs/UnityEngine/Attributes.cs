// Stand-in for UnityEngine's inspector and script attributes (the real engine is not here): markers
// with no effect here, except RequireComponent, which AddComponent honours.
using System;

namespace UnityEngine
{
    public partial class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public partial class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public partial class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
