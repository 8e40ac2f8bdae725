// Stand-in for UnityEngine's Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer and MeshFilter
// (the real engine is not here): material instancing like Unity (reading .material makes a private copy
// once), bounds in world space; nothing is drawn.
using System;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        Material[] m_Shared = new Material[0];
        bool[] m_Instanced = new bool[0];
        MaterialPropertyBlock m_Block;

        public bool isVisible => enabled && gameObject.activeInHierarchy;

        public Material sharedMaterial
        {
            get => m_Shared.Length > 0 ? m_Shared[0] : null;
            set { if (m_Shared.Length == 0) { m_Shared = new Material[1]; m_Instanced = new bool[1]; } m_Shared[0] = value; m_Instanced[0] = false; }
        }
        public Material[] sharedMaterials
        {
            get => (Material[])m_Shared.Clone();
            set { m_Shared = value == null ? new Material[0] : (Material[])value.Clone(); m_Instanced = new bool[m_Shared.Length]; }
        }

        Material Instance(int i)
        {
            if (!m_Instanced[i] && (Object)m_Shared[i] != (Object)null)
            {
                var copy = new Material(m_Shared[i]);
                copy.name = m_Shared[i].name + " (Instance)";
                m_Shared[i] = copy;
                m_Instanced[i] = true;
            }
            return m_Shared[i];
        }
        /// <summary>This renderer's own material: the first read makes a copy of the shared one (as Unity).</summary>
        /// <remarks>A renderer without materials gets a blank "Default-Material" here (stand-in choice).</remarks>
        public Material material
        {
            get
            {
                if (m_Shared.Length == 0 || (Object)m_Shared[0] == (Object)null)
                    sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" };
                return Instance(0);
            }
            set { sharedMaterial = value; m_Instanced[0] = true; }
        }
        public Material[] materials
        {
            get { var r = new Material[m_Shared.Length]; for (int i = 0; i < r.Length; i++) r[i] = Instance(i); return r; }
            set { sharedMaterials = value; for (int i = 0; i < m_Instanced.Length; i++) m_Instanced[i] = true; }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties) { m_Block = properties; }
        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.Clear();
            if (m_Block != null) foreach (var kv in m_Block.m_Props) dest.m_Props[kv.Key] = kv.Value;
        }

        /// <summary>World-space bounds of what it draws.</summary>
        public Bounds bounds
        {
            get
            {
                Bounds? local = LocalBounds();
                if (local == null) return new Bounds(transform.position, Vector3.zero);
                Bounds lb = local.Value;
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 lo = lb.min, hi = lb.max;
                Bounds b = new Bounds(m.MultiplyPoint3x4(lo), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(m.MultiplyPoint3x4(new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z)));
                return b;
            }
        }
        internal virtual Bounds? LocalBounds() => null;
    }

    public partial class MeshRenderer : Renderer
    {
        internal override Bounds? LocalBounds()
        {
            var mf = GetComponent<MeshFilter>();
            if ((Object)mf == (Object)null || (Object)mf.sharedMesh == (Object)null) return null;
            return mf.sharedMesh.bounds;
        }
    }

    public partial class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
        public bool updateWhenOffscreen;
        internal override Bounds? LocalBounds() => (Object)sharedMesh == (Object)null ? (Bounds?)null : sharedMesh.bounds;
    }

    public sealed partial class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
        public bool flipX, flipY;
        internal override Bounds? LocalBounds() => (Object)sprite == (Object)null ? (Bounds?)null : sprite.bounds;
    }

    public sealed partial class MeshFilter : Component
    {
        Mesh m_Mesh;
        bool m_Instanced;
        public Mesh sharedMesh { get => m_Mesh; set { m_Mesh = value; m_Instanced = false; } }
        /// <summary>This filter's own mesh: the first read copies the shared mesh (or makes an empty one), as Unity.</summary>
        public Mesh mesh
        {
            get
            {
                if (!m_Instanced || (Object)m_Mesh == (Object)null)
                {
                    Mesh copy = (Object)m_Mesh == (Object)null ? new Mesh() : m_Mesh.CopyForInstance();
                    if ((Object)m_Mesh != (Object)null) copy.name = m_Mesh.name + " Instance";
                    m_Mesh = copy; m_Instanced = true;
                }
                return m_Mesh;
            }
            set { m_Mesh = value; m_Instanced = true; }
        }
    }

    public sealed partial class Mesh
    {
        internal Mesh CopyForInstance()
        {
            var m = new Mesh();
            m.m_Vertices = (Vector3[])m_Vertices.Clone();
            m.normals = normals; m.tangents = tangents; m.uv = uv; m.uv2 = uv2; m.colors = colors; m.boneWeights = boneWeights;
            m.bindposes = (Matrix4x4[])bindposes.Clone();
            m.m_SubMeshes.Clear(); m.m_Topology.Clear();
            for (int s = 0; s < m_SubMeshes.Count; s++) { m.m_SubMeshes.Add((int[])m_SubMeshes[s].Clone()); m.m_Topology.Add(m_Topology[s]); }
            m.bounds = bounds;
            return m;
        }
    }
}
