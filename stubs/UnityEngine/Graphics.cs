// Stand-in for UnityEngine's Graphics (the real engine is not here): DrawMesh draws nothing; it only
// counts calls in DrawCount (a stand-in counter, not a Unity API).
namespace UnityEngine
{
    public static partial class Graphics
    {
        /// <summary>Stand-in only (not a Unity API): number of DrawMesh calls since the last reset; set to 0 to reset.</summary>
        public static int DrawCount;

        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) => DrawMesh(mesh, matrix, material, layer, null, 0, null);
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera) => DrawMesh(mesh, matrix, material, layer, camera, 0, null);
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex) => DrawMesh(mesh, matrix, material, layer, camera, submeshIndex, null);
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera, int submeshIndex, MaterialPropertyBlock properties)
        {
            if ((Object)mesh == (Object)null) throw new System.ArgumentNullException("mesh");
            DrawCount++;
        }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer)
            => DrawMesh(mesh, Matrix4x4.TRS(position, rotation, Vector3.one), material, layer, null, 0, null);
    }
}
