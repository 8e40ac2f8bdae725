// Stand-in for UnityEngine's Mesh and BoneWeight (the real engine is not here): the mesh data store
// with Unity's rules (array properties return copies, setting vertices recomputes bounds, index
// validation by submesh).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial struct BoneWeight
    {
        public float weight1;
    }

    public sealed partial class Mesh : Object
    {
        internal Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector2[] m_UV = new Vector2[0];
        Color[] m_Colors = new Color[0];
        BoneWeight[] m_BoneWeights = new BoneWeight[0];
        internal List<int[]> m_SubMeshes = new List<int[]> { new int[0] };
        Bounds m_Bounds;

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
        public Vector2[] uv { get => Copy(m_UV); set => m_UV = CheckedVertexArray(value, "uv") ?? m_UV; }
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
                while (m_SubMeshes.Count < value) m_SubMeshes.Add(new int[0]);
                while (m_SubMeshes.Count > value) m_SubMeshes.RemoveAt(m_SubMeshes.Count - 1);
            }
        }
        public Bounds bounds { get => m_Bounds; set => m_Bounds = value; }

        /// <summary>All triangle indices of every submesh, in order.</summary>
        public int[] triangles
        {
            get { var all = new List<int>(); for (int s = 0; s < m_SubMeshes.Count; s++) all.AddRange(m_SubMeshes[s]); return all.ToArray(); }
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
            return Copy(m_SubMeshes[submesh]);
        }
        public void SetTriangles(int[] triangles, int submesh)
        {
            if (!CheckIndices(triangles, submesh)) return;
            if (triangles != null && triangles.Length % 3 != 0) { Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3."); return; }
            m_SubMeshes[submesh] = Copy(triangles);
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { m_Bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
            foreach (var v in m_Vertices) { lo = Vector3.Min(lo, v); hi = Vector3.Max(hi, v); }
            var b = new Bounds(); b.SetMinMax(lo, hi); m_Bounds = b;
        }

        public void MarkDynamic() { }

        internal Mesh CopyForInstance()
        {
            var m = new Mesh();
            m.m_Vertices = (Vector3[])m_Vertices.Clone();
            m.normals = normals; m.uv = uv; m.m_Colors = (Color[])m_Colors.Clone(); m.boneWeights = boneWeights;
            m.m_SubMeshes.Clear();
            for (int s = 0; s < m_SubMeshes.Count; s++) m.m_SubMeshes.Add((int[])m_SubMeshes[s].Clone());
            m.bounds = bounds;
            return m;
        }
    }
}
