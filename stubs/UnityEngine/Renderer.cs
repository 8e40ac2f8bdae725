// Stand-in for UnityEngine's Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer and MeshFilter
// (the real engine is not here): material instancing like Unity (reading .material makes a private copy
// once); nothing is drawn.
namespace UnityEngine
{
    public partial class Renderer : Component
    {
        public bool enabled = true;
        Material m_Shared;
        bool m_Instanced;

        public Material sharedMaterial
        {
            get => m_Shared;
            set { m_Shared = value; m_Instanced = false; }
        }

        /// <summary>This renderer's own material: the first read makes a copy of the shared one (as Unity).</summary>
        /// <remarks>A renderer without a material gets a blank "Default-Material" here (stand-in choice).</remarks>
        public Material material
        {
            get
            {
                if (m_Shared == null)
                    sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" };
                if (!m_Instanced)
                {
                    var copy = new Material(m_Shared);
                    copy.name = m_Shared.name + " (Instance)";
                    m_Shared = copy;
                    m_Instanced = true;
                }
                return m_Shared;
            }
            set { sharedMaterial = value; m_Instanced = true; }
        }
    }

    public partial class MeshRenderer : Renderer
    {
    }

    public partial class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public sealed partial class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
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
                if (!m_Instanced || m_Mesh == null)
                {
                    Mesh copy = m_Mesh == null ? new Mesh() : m_Mesh.CopyForInstance();
                    if (m_Mesh != null) copy.name = m_Mesh.name + " Instance";
                    m_Mesh = copy; m_Instanced = true;
                }
                return m_Mesh;
            }
            set { m_Mesh = value; m_Instanced = true; }
        }
    }
}
