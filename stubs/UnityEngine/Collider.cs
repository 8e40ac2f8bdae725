// Stand-in for UnityEngine's Collider, BoxCollider and MeshCollider (the real engine is
// not here): exact ray tests against the shape in its transform (rotation and non-uniform scale).
// Colliders on inactive objects never hit; rays starting inside a box do not hit it, and mesh
// triangles are hit from the front only (Unity's defaults).
using System;

namespace UnityEngine
{
    public partial class Collider : Component
    {
        internal bool CanHit => this != null && gameObject.activeInHierarchy;

        /// <summary>World-space axis-aligned bounds (empty at the position when the object is inactive).</summary>
        public Bounds bounds => CanHit ? ComputeBounds() : new Bounds(transform.position, Vector3.zero);
        internal virtual Bounds ComputeBounds() => new Bounds(transform.position, Vector3.zero);

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            if (!CanHit) return false;
            if (!RaycastShape(ray, out hitInfo) || hitInfo.distance > maxDistance) { hitInfo = default(RaycastHit); return false; }
            // Only point, distance and collider are filled in. Normal and the other RaycastHit
            // fields stay at their defaults, whereas Unity's Collider.Raycast also fills in the
            // surface normal.
            hitInfo.m_Collider = this;
            return true;
        }
        internal virtual bool RaycastShape(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }

        // world AABB of a local box
        internal Bounds LocalBoxToWorld(Vector3 lo, Vector3 hi)
        {
            Matrix4x4 m = transform.localToWorldMatrix;
            Bounds b = new Bounds(m.MultiplyPoint3x4(lo), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(m.MultiplyPoint3x4(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z)));
            return b;
        }
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Bounds ComputeBounds() => LocalBoxToWorld(center - size * 0.5f, center + size * 0.5f);

        internal override bool RaycastShape(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Matrix4x4 w2l = transform.worldToLocalMatrix;
            Vector3 o = w2l.MultiplyPoint3x4(ray.origin), d = w2l.MultiplyVector(ray.direction); // t stays the world distance
            Vector3 lo = center - size * 0.5f, hi = center + size * 0.5f;
            if (!Bounds.IntersectSlabs(o, d, lo, hi, out float tmin, out float tmax) || tmin < 0f) return false;
            hit.point = ray.GetPoint(tmin);
            hit.distance = tmin;
            return true;
        }
    }

    public partial class MeshCollider : Collider
    {
        Mesh m_Mesh;
        /// <summary>The mesh: the MeshFilter's mesh of the same object (as Unity assigns on AddComponent).</summary>
        public Mesh sharedMesh
        {
            // Reads the MeshFilter's mesh on first use rather than when the collider is added, and
            // keeps it once found; while the MeshFilter has none, each read looks again.
            get
            {
                if (m_Mesh == null)
                {
                    var mf = GetComponent<MeshFilter>();
                    if (mf != null) m_Mesh = mf.sharedMesh;
                }
                return m_Mesh;
            }
        }

        internal override Bounds ComputeBounds()
        {
            Mesh m = sharedMesh;
            if (m == null) return new Bounds(transform.position, Vector3.zero);
            Bounds lb = m.bounds;
            return LocalBoxToWorld(lb.min, lb.max);
        }

        internal override bool RaycastShape(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Mesh mesh = sharedMesh;
            if (mesh == null) return false;
            Vector3[] v = mesh.m_Vertices;
            Matrix4x4 l2w = transform.localToWorldMatrix;
            var wv = new Vector3[v.Length];
            for (int i = 0; i < v.Length; i++) wv[i] = l2w.MultiplyPoint3x4(v[i]);
            float best = float.PositiveInfinity; bool found = false;
            for (int s = 0; s < mesh.subMeshCount; s++)
            {
                int[] tri = mesh.m_SubMeshes[s];
                for (int k = 0; k + 2 < tri.Length; k += 3)
                {
                    Vector3 a = wv[tri[k]], b = wv[tri[k + 1]], c = wv[tri[k + 2]];
                    Vector3 e1 = b - a, e2 = c - a;
                    Vector3 n = Vector3.Cross(e1, e2);
                    if (Vector3.Dot(n, ray.direction) >= 0f) continue; // front faces only
                    Vector3 p = Vector3.Cross(ray.direction, e2);
                    float det = Vector3.Dot(e1, p);
                    if (Math.Abs(det) < 1e-12f) continue;
                    float inv = 1f / det;
                    Vector3 tv = ray.origin - a;
                    float u = Vector3.Dot(tv, p) * inv;
                    if (u < 0f || u > 1f) continue;
                    Vector3 q = Vector3.Cross(tv, e1);
                    float w = Vector3.Dot(ray.direction, q) * inv;
                    if (w < 0f || u + w > 1f) continue;
                    float t = Vector3.Dot(e2, q) * inv;
                    if (t < 0f || t >= best) continue;
                    best = t; found = true;
                    hit.point = ray.GetPoint(t);
                    hit.distance = t;
                }
            }
            return found;
        }
    }
}
