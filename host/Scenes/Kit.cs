using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers for the scene builders: objects, colliders, blank art (meshes, textures, materials,
/// animation clips, sounds), prefabs, and finding what other parts of a scene built.
/// </summary>
public static partial class Scenes
{
    /// <summary>A new GameObject, under parent (local position kept as given) or at the root.</summary>
    public static GameObject Go(string name, GameObject parent = null, Vector3 localPos = default(Vector3))
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = localPos;
        return go;
    }

    /// <summary>A GameObject tree outside the scene, only there to be Instantiated (or Resources.Load-ed).
    /// Add its components and children after this call.</summary>
    public static GameObject Prefab(string name)
    {
        return Engine.MakePrefab(new GameObject(name));
    }

    /// <summary>Adds a BoxCollider of that (local) size and centre.</summary>
    public static BoxCollider Box(GameObject go, Vector3 size, Vector3 center = default(Vector3))
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        return box;
    }

    /// <summary>Adds a camera looking along the object's forward.</summary>
    public static Camera Cam(GameObject go, float fieldOfView, float depth)
    {
        var cam = go.AddComponent<Camera>();
        cam.fieldOfView = fieldOfView;
        cam.depth = depth;
        return cam;
    }

    /// <summary>A blank animation clip with a name and a length, added to anim when given.</summary>
    public static AnimationClip Clip(Animation anim, string name, float length)
    {
        var clip = new AnimationClip(name, length);
        if (anim != null) anim.AddClip(clip, name);
        return clip;
    }

    /// <summary>A named blank sound.</summary>
    public static AudioClip Sound(string name, float length = 0.5f)
    {
        return new AudioClip(name, length);
    }

    /// <summary>A blank texture.</summary>
    public static Texture2D Tex(string name, int width = 4, int height = 4)
    {
        var tex = new Texture2D(width, height);
        tex.name = name;
        return tex;
    }

    /// <summary>A blank material of that colour.</summary>
    public static Material Mat(string name, Color color)
    {
        var mat = new Material((Shader)null);
        mat.name = name;
        mat.color = color;
        return mat;
    }

    /// <summary>A w x h quad in the xy plane, centred, facing -z (towards the default camera).</summary>
    public static Mesh Quad(float w = 1f, float h = 1f)
    {
        var mesh = new Mesh();
        mesh.name = "Quad";
        float x = w / 2, y = h / 2;
        mesh.vertices = new[] { new Vector3(-x, -y, 0), new Vector3(-x, y, 0), new Vector3(x, y, 0), new Vector3(x, -y, 0) };
        mesh.normals = new[] { Vector3.back, Vector3.back, Vector3.back, Vector3.back };
        mesh.uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
        mesh.triangles = new[] { 0, 1, 2, 0, 2, 3 };
        return mesh;
    }

    /// <summary>A box of that size, centred, 24 vertices (4 a face, normals outward).</summary>
    public static Mesh BoxMesh(Vector3 size)
    {
        var verts = new List<Vector3>();
        var normals = new List<Vector3>();
        var tris = new List<int>();
        Vector3 h = size / 2;
        Vector3[] dirs = { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back };
        foreach (Vector3 n in dirs)
        {
            Vector3 u = Mathf.Abs(n.y) > 0.5f ? Vector3.right : Vector3.up;
            Vector3 v = Vector3.Cross(n, u);
            int b = verts.Count;
            foreach (var s in new[] { new Vector2(-1, -1), new Vector2(-1, 1), new Vector2(1, 1), new Vector2(1, -1) })
            {
                Vector3 p = n + u * s.x + v * s.y;
                verts.Add(new Vector3(p.x * h.x, p.y * h.y, p.z * h.z));
                normals.Add(n);
            }
            tris.AddRange(new[] { b, b + 1, b + 2, b, b + 2, b + 3 });
        }
        var mesh = new Mesh();
        mesh.name = "Box";
        mesh.vertices = verts.ToArray();
        mesh.normals = normals.ToArray();
        mesh.triangles = tris.ToArray();
        return mesh;
    }

    /// <summary>An object of the scene (also one just built, and inactive ones) by name; active first.</summary>
    public static GameObject Find(string name)
    {
        return HostRunner.FindAny(name);
    }
}
