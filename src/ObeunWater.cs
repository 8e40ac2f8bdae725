/*
 * Animates a liquid surface mesh on the oven pan and drives its color. Each frame, the wave
 * strength follows how far the tool has moved. The shared mesh's vertices are rebuilt from their
 * original positions plus sine and cosine waves and a height offset, and flat normals are
 * recomputed. The color eases toward the liquid's own color blended with its baked color and is
 * written back to the liquid. A fading liquid loses alpha until it is destroyed.
 */
using UnityEngine;

public class ObeunWater : MonoBehaviour
{
    public float WarmupTime = 1f;

    public float res;

    public float MaxWaveHeight = 1f;
    public float MaxTimeSpeed = 5;

    private Vector3[] verticesOrg;
    private Vector3[] verticesBuffer;

    public Transform topBone;
    public float fill;

    private Vector3 orgP;

    private bool isFillStart = false;
    float curHeight = 0f;

    Material glassLiquidMat;
    int waterColor;
    Color currentColor, colorTarget;
    float t;
    Mesh mesh;
    MeshFilter mf;
    int[] indices;
    Vector3[] normals;

    /// <summary>
    /// Largest per-frame tool movement seen so far, decaying by 5% each frame; mag eases toward it.
    /// </summary>
    float peakMovement = 0;
    float mag = 0;
    private bool isFading;
    private LiquidFoodGameObject lqdFgo;
    private Transform panTransform;
    private Vector3 lastPanPos;

    public float targetY = 0f;
    public float orgY;

    void Start()
    {
        lqdFgo = transform.parent.GetComponent<LiquidFoodGameObject>();
        // The shared mesh is edited directly, so OnDestroy writes the original vertices back.
        mesh = GetComponent<SkinnedMeshRenderer>().sharedMesh;

        verticesOrg = mesh.vertices;
        verticesBuffer = mesh.vertices;

        normals = mesh.normals;
        indices = mesh.GetIndices(0);

        isFillStart = false;
        curHeight = 0f;

        isFillStart = false;

        glassLiquidMat = transform.GetComponent<Renderer>().material;
        waterColor = Shader.PropertyToID("_Color");

        currentColor = lqdFgo.Instance.GetColor();
        colorTarget = lqdFgo.Instance.GetColor();

        glassLiquidMat.SetColor(waterColor, currentColor);

        isFading = false;
        panTransform = Singleton<GiguJojulja>.Instance.toolGigu;
        lastPanPos = panTransform.position;
        this.peakMovement = 0;
        orgY = transform.localPosition.y;
        targetY = 0;
        topBone.localScale = new Vector3(1.3f, 1, 1.3f);
    }

    void FillUp(float top)
    {
    }

    void Update()
    {
        Vector3 curPanPos = panTransform.transform.position;
        float panmag = (curPanPos - lastPanPos).magnitude;
        if (panmag > peakMovement)
        {
            peakMovement = panmag;
        }

        // mag is capped at 0.001 and multiplied by 1000 in the wave terms, so each term reaches at
        // most MaxWaveHeight. For example, mag 0.0005 gives half of it.
        mag = Mathf.Clamp(Mathf.Lerp(mag, Singleton<ObeunJojulja>.Instance.liquidFilling ? 0.1f : peakMovement, 1f * Time.deltaTime), 0, 0.001f);

        if (isFillStart)
        {
            mag = Mathf.Clamp(Mathf.Lerp(mag, isFillStart ? 1f : peakMovement, 1f * Time.deltaTime), 0, 0.0008f);
        }

        if (isFillStart && curHeight < 1f)
        {
            curHeight += 0.01f;
            FillUp(curHeight);
        }

        // While filling, the surface target lowers by 0.2 per second until it passes -0.25.
        if (isFillStart && targetY > -0.25f)
            targetY -= Time.deltaTime * 0.2f;

        Vector3 v = transform.localPosition;
        v.y = Mathf.Lerp(v.y, targetY, Time.deltaTime * 30f);

        // animated stuff
        this.t += Time.deltaTime * this.MaxTimeSpeed;
        for (var i = 0; i < this.verticesOrg.Length; i++)
        {
            Vector3 vertexOrg = this.verticesOrg[i];
            // Waves run along X and Z with spatial frequency res and advance with t at
            // MaxTimeSpeed per second.
            vertexOrg.y += Mathf.Sin((this.t + (vertexOrg.x * res)))
                                                  * this.MaxWaveHeight * (mag*1000);
            vertexOrg.y += Mathf.Cos((this.t + (vertexOrg.z * res)))
                                                       * this.MaxWaveHeight * (mag*1000);

            vertexOrg.y += targetY;

            this.verticesBuffer[i] = vertexOrg;
        }

        this.mesh.vertices = this.verticesBuffer;

        // recalc normals
        for (int i = 0; i < indices.Length; i += 3)
        {
            int i0 = indices[i];
            int i1 = indices[i + 1];
            int i2 = indices[i + 2];
            Vector3 v0 = verticesBuffer[i0];
            Vector3 v1 = verticesBuffer[i1];
            Vector3 v2 = verticesBuffer[i2];
            var faceNormal = Vector3.Cross(v1 - v0, v2 - v0).normalized;
            // Each triangle's face normal overwrites the normals of its three vertices, so a
            // vertex shared by several triangles takes the normal of the last triangle in index
            // order.
            normals[i0] = faceNormal;
            normals[i1] = faceNormal;
            normals[i2] = faceNormal;
        }

        mesh.normals = normals;

        if (isFading)
        {
            // Fading multiplies the target alpha by 0.7 each frame. The shown alpha follows
            // through the lerp below, and the liquid is destroyed once it drops under 0.0001.
            colorTarget.a = colorTarget.a * 0.7f;
        }
        colorTarget = new Color(lqdFgo.tgColor.r, lqdFgo.tgColor.g, lqdFgo.tgColor.b, colorTarget.a);

        CookEffectLqdColor();

        currentColor = Color.Lerp(currentColor, colorTarget,1f*Time.deltaTime);

        glassLiquidMat.SetColor(waterColor, currentColor);

        lastPanPos = panTransform.position;
        this.peakMovement *= 0.95f;

        if (currentColor.a < 0.0001f)
        {
            Singleton<EumsikJojulja>.Instance.DestroyLiquidFoodGameObject(lqdFgo);
        }

        lqdFgo.Instance.SetColor(currentColor);

        if (lqdFgo.Instance.Baked > 0.0f)
        {
            if (Time.frameCount % 5 == 0)
            {
                Singleton<ParticleHub>.Instance.FireEffect(ref Singleton<ParticleHub>.Instance.OvenFoodSmoke, lqdFgo.trans.position);
            }
        }
    }

    void CookEffectLqdColor()
    {
        Color newTarget = colorTarget;

        // Baked is the blend factor: 0 keeps the liquid's color, 1 gives LiquidBakedColor, and 0.5
        // lands halfway.
        newTarget = Color.Lerp(newTarget, lqdFgo.Instance.LiquidBakedColor, lqdFgo.Instance.Baked);
        // A fading liquid keeps its falling alpha.
        if (isFading)
            newTarget.a = colorTarget.a;

        colorTarget = newTarget;
    }

    void OnDestroy()
    {
        this.mesh.vertices = this.verticesOrg;
        // Destroys the per-renderer material copy that Renderer.material created in Start.
        Destroy(glassLiquidMat);
    }

    public void SetFade()
    {
        this.isFading = true;
    }

    public void UpdateColor(Color color)
    {
        this.colorTarget = color;
    }

    public Color GetColor()
    {
        return this.currentColor;
    }

    public bool IsFilled()
    {
        // True once curHeight has started rising from zero.
        return curHeight > 0f;
    }
}
