// Stand-in for UnityEngine's GeometryUtility (the real engine is not here): frustum planes
// (left, right, bottom, top, near, far; normals point inside) and the plane/AABB test.
namespace UnityEngine
{
    public static partial class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera) => CalculateFrustumPlanes(camera.projectionMatrix * camera.worldToCameraMatrix);

        /// <summary>Planes of a world-to-clip matrix (Gribb/Hartmann extraction, OpenGL clip space).</summary>
        public static Plane[] CalculateFrustumPlanes(Matrix4x4 m)
        {
            var planes = new Plane[6];
            Vector4 r0 = m.GetRow(0), r1 = m.GetRow(1), r2 = m.GetRow(2), r3 = m.GetRow(3);
            planes[0] = Make(r3 + r0); // left
            planes[1] = Make(r3 - r0); // right
            planes[2] = Make(r3 + r1); // bottom
            planes[3] = Make(r3 - r1); // top
            planes[4] = Make(r3 + r2); // near
            planes[5] = Make(r3 - r2); // far
            return planes;
        }
        static Plane Make(Vector4 p)
        {
            var n = new Vector3(p.x, p.y, p.z);
            float len = n.magnitude;
            return new Plane(n / len, p.w / len);
        }

        /// <summary>False when the box lies completely on the outer side of any plane.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 c = bounds.center, e = bounds.extents;
            foreach (var p in planes)
            {
                Vector3 n = p.normal;
                float r = e.x * System.Math.Abs(n.x) + e.y * System.Math.Abs(n.y) + e.z * System.Math.Abs(n.z);
                if (Vector3.Dot(n, c) + p.distance + r < 0f) return false;
            }
            return true;
        }
    }
}
