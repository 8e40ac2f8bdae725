// Stand-in for UnityEngine's Mesh and BoneWeight (the real engine is not here): the mesh data store
// with Unity's rules (array properties return copies, setting vertices recomputes bounds, index
// validation by submesh). Mesh.CreateBox/CreateQuad are stand-in helpers, NOT Unity APIs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    public partial struct BoneWeight
    {
        public float weight0, weight1, weight2, weight3;
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
    }

    public sealed partial class Mesh : Object
    {
        internal Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector4[] m_Tangents = new Vector4[0];
        Vector2[] m_UV = new Vector2[0], m_UV2 = new Vector2[0];
        Color[] m_Colors = new Color[0];
        BoneWeight[] m_BoneWeights = new BoneWeight[0];
        internal List<int[]> m_SubMeshes = new List<int[]> { new int[0] };
        internal List<MeshTopology> m_Topology = new List<MeshTopology> { MeshTopology.Triangles };
        Bounds m_Bounds;
        public Matrix4x4[] bindposes = new Matrix4x4[0];

        public Mesh() { }

        static T[] Copy<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();
        // per-vertex arrays must be empty or match the vertex count (Unity logs an error otherwise)
        T[] CheckedVertexArray<T>(T[] value, string what)
        {
            if (value == null || value.Length == 0) return new T[0];
            if (value.Length != m_Vertices.Length)
            {
                Debug.LogError("Mesh." + what + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                return null;
            }
            return (T[])value.Clone();
        }

        public Vector3[] vertices
        {
            get => Copy(m_Vertices);
            set { m_Vertices = Copy(value); RecalculateBounds(); }
        }
        public Vector3[] normals { get => Copy(m_Normals); set => m_Normals = CheckedVertexArray(value, "normals") ?? m_Normals; }
        public Vector4[] tangents { get => Copy(m_Tangents); set => m_Tangents = CheckedVertexArray(value, "tangents") ?? m_Tangents; }
        public Vector2[] uv { get => Copy(m_UV); set => m_UV = CheckedVertexArray(value, "uv") ?? m_UV; }
        public Vector2[] uv2 { get => Copy(m_UV2); set => m_UV2 = CheckedVertexArray(value, "uv2") ?? m_UV2; }
        public Color[] colors { get => Copy(m_Colors); set => m_Colors = CheckedVertexArray(value, "colors") ?? m_Colors; }
        public Color32[] colors32
        {
            get { var r = new Color32[m_Colors.Length]; for (int i = 0; i < r.Length; i++) r[i] = m_Colors[i]; return r; }
            set
            {
                if (value == null) { m_Colors = new Color[0]; return; }
                var c = new Color[value.Length]; for (int i = 0; i < c.Length; i++) c[i] = value[i];
                m_Colors = CheckedVertexArray(c, "colors32") ?? m_Colors;
            }
        }
        public BoneWeight[] boneWeights { get => Copy(m_BoneWeights); set => m_BoneWeights = CheckedVertexArray(value, "boneWeights") ?? m_BoneWeights; }

        public int vertexCount => m_Vertices.Length;
        public int subMeshCount
        {
            get => m_SubMeshes.Count;
            set
            {
                if (value < 0) return;
                while (m_SubMeshes.Count < value) { m_SubMeshes.Add(new int[0]); m_Topology.Add(MeshTopology.Triangles); }
                while (m_SubMeshes.Count > value) { m_SubMeshes.RemoveAt(m_SubMeshes.Count - 1); m_Topology.RemoveAt(m_Topology.Count - 1); }
            }
        }
        public Bounds bounds { get => m_Bounds; set => m_Bounds = value; }

        /// <summary>All triangle indices of every Triangles submesh, in order.</summary>
        public int[] triangles
        {
            get { var all = new List<int>(); for (int s = 0; s < m_SubMeshes.Count; s++) if (m_Topology[s] == MeshTopology.Triangles) all.AddRange(m_SubMeshes[s]); return all.ToArray(); }
            set { subMeshCount = 1; SetTriangles(value, 0); }
        }

        bool CheckIndices(int[] idx, int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Count) { Debug.LogError("Failed setting triangles. Submesh index is out of bounds."); return false; }
            if (idx == null) return true;
            foreach (int i in idx)
                if (i < 0 || i >= m_Vertices.Length) { Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices."); return false; }
            return true;
        }

        public int[] GetIndices(int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Count) { Debug.LogError("Failed getting indices. Submesh index is out of bounds."); return new int[0]; }
            return Copy(m_SubMeshes[submesh]);
        }
        public int[] GetTriangles(int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Count) { Debug.LogError("Failed getting triangles. Submesh index is out of bounds."); return new int[0]; }
            return m_Topology[submesh] == MeshTopology.Triangles ? Copy(m_SubMeshes[submesh]) : new int[0];
        }
        public MeshTopology GetTopology(int submesh) => m_Topology[submesh];
        public void SetTriangles(int[] triangles, int submesh) => SetIndices(triangles, MeshTopology.Triangles, submesh);
        public void SetTriangles(List<int> triangles, int submesh) => SetTriangles(triangles?.ToArray(), submesh);
        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            if (!CheckIndices(indices, submesh)) return;
            if (topology == MeshTopology.Triangles && indices != null && indices.Length % 3 != 0) { Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3."); return; }
            m_SubMeshes[submesh] = Copy(indices);
            m_Topology[submesh] = topology;
        }
        public void SetVertices(List<Vector3> v) => vertices = v.ToArray();
        public void SetNormals(List<Vector3> n) => normals = n.ToArray();
        public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); else if (channel == 1) uv2 = uvs.ToArray(); }
        public void SetColors(List<Color> c) => colors = c.ToArray();

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { m_Bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
            foreach (var v in m_Vertices) { lo = Vector3.Min(lo, v); hi = Vector3.Max(hi, v); }
            var b = new Bounds(); b.SetMinMax(lo, hi); m_Bounds = b;
        }

        /// <summary>Area-weighted vertex normals from the triangles (shared vertices only, as Unity).</summary>
        public void RecalculateNormals()
        {
            var n = new Vector3[m_Vertices.Length];
            for (int s = 0; s < m_SubMeshes.Count; s++)
            {
                if (m_Topology[s] != MeshTopology.Triangles) continue;
                int[] t = m_SubMeshes[s];
                for (int k = 0; k + 2 < t.Length; k += 3)
                {
                    Vector3 fn = Vector3.Cross(m_Vertices[t[k + 1]] - m_Vertices[t[k]], m_Vertices[t[k + 2]] - m_Vertices[t[k]]);
                    n[t[k]] += fn; n[t[k + 1]] += fn; n[t[k + 2]] += fn;
                }
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }
        public void RecalculateTangents() { m_Tangents = new Vector4[m_Vertices.Length]; }

        public void Clear() => Clear(true);
        public void Clear(bool keepVertexLayout)
        {
            m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_Tangents = new Vector4[0];
            m_UV = new Vector2[0]; m_UV2 = new Vector2[0]; m_Colors = new Color[0]; m_BoneWeights = new BoneWeight[0];
            for (int s = 0; s < m_SubMeshes.Count; s++) m_SubMeshes[s] = new int[0];
            m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
        }
        public void MarkDynamic() { }
        public void UploadMeshData(bool markNoLongerReadable) { }

        // ---- stand-in helpers (not Unity APIs): blank placeholder meshes for host scenes ----

        /// <summary>Stand-in helper, not a Unity API: a box of the given size centred on the origin (24 vertices, outward faces).</summary>
        public static Mesh CreateBox(Vector3 size)
        {
            Vector3 h = size * 0.5f;
            var v = new List<Vector3>(); var n = new List<Vector3>(); var uv = new List<Vector2>(); var t = new List<int>();
            Vector3[] dirs = { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back };
            foreach (var f in dirs)
            {
                // face basis so that (a,b,c) is clockwise seen from outside (Unity's front face)
                Vector3 up = Math.Abs(f.y) > 0.5f ? Vector3.forward : Vector3.up;
                Vector3 right = Vector3.Cross(f, up); // viewer's right when looking at the face from outside
                Vector3 c = Vector3.Scale(f, h);
                Vector3 ru = Vector3.Scale(right, h), uu = Vector3.Scale(up, h);
                int b0 = v.Count;
                v.Add(c - ru - uu); v.Add(c - ru + uu); v.Add(c + ru + uu); v.Add(c + ru - uu);
                for (int i = 0; i < 4; i++) n.Add(f);
                uv.Add(new Vector2(0, 0)); uv.Add(new Vector2(0, 1)); uv.Add(new Vector2(1, 1)); uv.Add(new Vector2(1, 0));
                t.Add(b0); t.Add(b0 + 1); t.Add(b0 + 2); t.Add(b0); t.Add(b0 + 2); t.Add(b0 + 3);
            }
            var m = new Mesh { name = "Box" };
            m.vertices = v.ToArray(); m.normals = n.ToArray(); m.uv = uv.ToArray(); m.triangles = t.ToArray();
            return m;
        }

        /// <summary>Stand-in helper, not a Unity API: a w x h quad in the XY plane centred on the origin,
        /// facing -z like Unity's built-in Quad (seen by a camera looking along +z).</summary>
        public static Mesh CreateQuad(float w, float h)
        {
            float x = w * 0.5f, y = h * 0.5f;
            var m = new Mesh { name = "Quad" };
            m.vertices = new[] { new Vector3(-x, -y, 0), new Vector3(-x, y, 0), new Vector3(x, y, 0), new Vector3(x, -y, 0) };
            m.normals = new[] { Vector3.back, Vector3.back, Vector3.back, Vector3.back };
            m.uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
            m.triangles = new[] { 0, 1, 2, 0, 2, 3 };
            return m;
        }
    }
}
