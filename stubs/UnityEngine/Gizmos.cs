// Stand-in for UnityEngine's Gizmos (the real engine is not here): editor drawing, so every Draw is a no-op.
namespace UnityEngine
{
    public static partial class Gizmos
    {
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawFrustum(Vector3 center, float fov, float maxRange, float minRange, float aspect) { }
    }
}
