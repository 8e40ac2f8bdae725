using UnityEngine;

/// <summary>
/// Clone gives a new mesh with copies of the source's arrays, so its vertices and colours can be
/// changed per instance.
/// </summary>
public static class MeshExtensions
{
    public static Mesh Clone(this Mesh mesh)
    {
        Mesh copy = new Mesh();
        copy.name = mesh.name;
        copy.vertices = mesh.vertices;
        copy.normals = mesh.normals;
        copy.uv = mesh.uv;
        copy.colors32 = mesh.colors32;
        copy.boneWeights = mesh.boneWeights;
        copy.subMeshCount = mesh.subMeshCount;
        for (int i = 0; i < mesh.subMeshCount; i++)
        {
            copy.SetTriangles(mesh.GetTriangles(i), i);
        }
        return copy;
    }
}
