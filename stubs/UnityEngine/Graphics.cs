// Stand-in for UnityEngine's Graphics (the real engine is not here): DrawMesh draws nothing.
namespace UnityEngine
{
    public static partial class Graphics
    {
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) => DrawMesh(mesh, matrix, material, layer, null, 0, null);
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex, MaterialPropertyBlock properties)
        {
            if (mesh == null) throw new System.ArgumentNullException("mesh");
        }
    }
}
