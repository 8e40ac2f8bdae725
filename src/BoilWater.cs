/*
 * Animates a water surface and its tint each frame. Start swaps in a Clone of the mesh, marks it
 * dynamic and caches its vertices, triangle indices and normals. Update then sets each vertex's
 * local z from a sine of x plus a cosine of y, rebuilds per-triangle normals, and eases the
 * material's _Color toward NambiJojulja's tgcolor.
 */
using UnityEngine;

public class BoilWater : MonoBehaviour {
    public float WarmupTime = 1f;
    public float MaxWaveHeight = 1f;
    public float MaxTimeSpeed = 5f;
    public float res;

    MeshFilter mf;
    Mesh mesh;
    Vector3[] verticesOrg;
    Vector3[] verticesBuffer;
    int[] indices;
    Vector3[] normals;

    public  AnimationCurve WarmUpCurve;

    Material mat;
    int _Color;
    int _KeyColor;
    int _KeyDir;
    Matrix4x4 l2w;

    float t;
    float startTime;

    EumsikGakChae coloringFoodInstance;
    Color colorTarget;
    Color currentColor;

    float switchColorTime;

    NambiJojulja bc;

    int waterColor;

    void Start() 
    {
        mf = GetComponent<MeshFilter>();
        mesh = mf.mesh.Clone();
        mesh.MarkDynamic();
        indices = mesh.GetIndices(0);
        normals = mesh.normals;
        verticesOrg = mesh.vertices;
        verticesBuffer = mesh.vertices;
        mf.mesh = mesh;

        mat = GetComponent<Renderer>().material;

        waterColor = Shader.PropertyToID("_Color");

        l2w = transform.localToWorldMatrix;
        t = 0;

        startTime = Time.time;

        bc = Singleton<NambiJojulja>.Instance;

        currentColor = colorTarget = bc.tgcolor;
    }

    void Update() 
    {
        t += Time.deltaTime * MaxTimeSpeed;

        float h = MaxWaveHeight;

        // t is advanced twice per frame, so the phase runs at 2*MaxTimeSpeed per second, e.g. 10
        // with the default 5.
        t += Time.deltaTime * MaxTimeSpeed;

        for(int i=0 ; i<verticesOrg.Length ; i++) 
        {
            Vector3 v = verticesOrg[i];
            
            // res sets the spatial frequency. z is replaced, not added to, and ranges from -2h to
            // 2h since both terms span -h to h.
            v.z = Mathf.Sin(v.x * res + t) * h;
            v.z += Mathf.Cos(v.y * res + t) * h;
            
            verticesBuffer[i] = v;
        }

        mesh.vertices = verticesBuffer;

        // Each triangle writes its face normal to all three corners, so a vertex shared by several
        // triangles keeps the normal of the last one processed.
        for(int i=0 ; i<indices.Length ; i+= 3) 
        {
            int i0 = indices[i];
            int i1 = indices[i+1];
            int i2 = indices[i+2];

            Vector3 p0 = verticesBuffer[i0];
            Vector3 fn = Vector3.Cross((verticesBuffer[i1] - p0), (verticesBuffer[i2] - p0)).normalized;

            normals[i0] = fn;
            normals[i1] = fn;
            normals[i2] = fn;
        }

        mesh.normals = normals;

        colorTarget = bc.tgcolor;

        currentColor = Color.Lerp(currentColor, colorTarget, 3 * Time.deltaTime);

        mat.SetColor(waterColor, currentColor);
    }

    // Var Change to Color
    public void UpdateColor(Color color)
    {
        colorTarget = color;
    }
}
