// Stand-in for UnityEngine's Collider, BoxCollider, SphereCollider and MeshCollider (the real engine is
// not here): exact ray tests against the shape in its transform (rotation and non-uniform scale).
// Disabled colliders and colliders on inactive objects never hit; rays starting inside a box or
// sphere do not hit it, and mesh triangles are hit from the front only (Unity's defaults).
using System;

namespace UnityEngine
{
    public partial class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Material sharedMaterial;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; (Object)t != (Object)null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if ((Object)rb != (Object)null) return rb;
                }
                return null;
            }
        }

        internal bool CanHit => enabled && (Object)this != (Object)null && gameObject.activeInHierarchy;

        /// <summary>World-space axis-aligned bounds (empty at the position when disabled).</summary>
        public Bounds bounds => CanHit ? ComputeBounds() : new Bounds(transform.position, Vector3.zero);
        internal virtual Bounds ComputeBounds() => new Bounds(transform.position, Vector3.zero);

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            if (!CanHit) return false;
            if (!RaycastShape(ray, out hitInfo) || hitInfo.distance > maxDistance) { hitInfo = default(RaycastHit); return false; }
            hitInfo.m_Collider = this;
            return true;
        }
        internal virtual bool RaycastShape(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }

        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);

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
            Vector3 lp = o + d * tmin;
            // face normal: the axis whose slab was entered last
            int axis = 0; float best = float.NegativeInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f) continue;
                float t = ((d[i] > 0 ? lo[i] : hi[i]) - o[i]) / d[i];
                if (t > best) { best = t; axis = i; }
            }
            Vector3 ln = Vector3.zero; ln[axis] = d[axis] > 0 ? -1f : 1f;
            hit.point = ray.GetPoint(tmin);
            hit.normal = w2l.transpose.MultiplyVector(ln).normalized;
            hit.distance = tmin;
            hit.m_TriangleIndex = -1;
            return true;
        }
    }

    public partial class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        Vector3 WorldCenter => transform.TransformPoint(center);
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

        internal override Bounds ComputeBounds() { float r = WorldRadius; return new Bounds(WorldCenter, new Vector3(r, r, r) * 2f); }

        internal override bool RaycastShape(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Vector3 c = WorldCenter; float r = WorldRadius;
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), cc = Vector3.Dot(oc, oc) - r * r;
            if (cc <= 0f) return false; // starts inside
            float disc = b * b - cc;
            if (disc < 0f) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f) return false;
            hit.point = ray.GetPoint(t);
            hit.normal = (hit.point - c).normalized;
            hit.distance = t;
            hit.m_TriangleIndex = -1;
            return true;
        }
    }

    public partial class MeshCollider : Collider
    {
        Mesh m_Mesh;
        public bool convex;
        /// <summary>The mesh; when never set, the MeshFilter's mesh of the same object (as Unity assigns on AddComponent).</summary>
        public Mesh sharedMesh
        {
            get
            {
                if ((Object)m_Mesh == (Object)null)
                {
                    var mf = GetComponent<MeshFilter>();
                    if ((Object)mf != (Object)null) m_Mesh = mf.sharedMesh;
                }
                return m_Mesh;
            }
            set => m_Mesh = value;
        }

        internal override Bounds ComputeBounds()
        {
            Mesh m = sharedMesh;
            if ((Object)m == (Object)null) return new Bounds(transform.position, Vector3.zero);
            Bounds lb = m.bounds;
            return LocalBoxToWorld(lb.min, lb.max);
        }

        internal override bool RaycastShape(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Mesh mesh = sharedMesh;
            if ((Object)mesh == (Object)null) return false;
            Vector3[] v = mesh.m_Vertices;
            Matrix4x4 l2w = transform.localToWorldMatrix;
            var wv = new Vector3[v.Length];
            for (int i = 0; i < v.Length; i++) wv[i] = l2w.MultiplyPoint3x4(v[i]);
            float best = float.PositiveInfinity; bool found = false;
            for (int s = 0; s < mesh.subMeshCount; s++)
            {
                int[] tri = mesh.m_SubMeshes[s];
                if (mesh.m_Topology[s] != MeshTopology.Triangles) continue;
                for (int k = 0; k + 2 < tri.Length; k += 3)
                {
                    Vector3 a = wv[tri[k]], b = wv[tri[k + 1]], c = wv[tri[k + 2]];
                    Vector3 e1 = b - a, e2 = c - a;
                    Vector3 n = Vector3.Cross(e1, e2);
                    if (!Physics.queriesHitBackfaces && Vector3.Dot(n, ray.direction) >= 0f) continue; // front faces only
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
                    hit.normal = n.normalized;
                    hit.distance = t;
                    hit.barycentricCoordinate = new Vector3(1f - u - w, u, w);
                    hit.m_TriangleIndex = k / 3;
                }
            }
            return found;
        }
    }
}
