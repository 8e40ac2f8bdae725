/*
 * Controls the colour and fade-out of a liquid mesh that belongs to a parent LiquidFoodGameObject.
 * Start copies mesh data, makes the renderer's own material, and takes its starting colour from
 * the liquid instance. Each Update eases the material colour toward the parent's tgColor, keeping
 * the alpha held in colorTarget. Once SetFade is called, that alpha shrinks every frame, and the
 * parent liquid object is destroyed when the shown alpha drops below 0.01.
 */
using UnityEngine;


public class NambiWater : MonoBehaviour
{
    public float res;
    public float WarmupTime = 1f;
    public float MaxWaveHeight = 1f;
    public float MaxTimeSpeed = 5f;
    private Vector3[] verticesOrg;
    private Vector3[] verticesBuffer;
    public Transform topBone;
    public float fill;

    private Vector3 orgP;
    private float topLen;
    private bool isFillStart = false;
    private float curHeight;

    private Material glassLiquidMat;
    private int waterColor;
    private Color currentColor;
    private Color colorTarget;
    private float t = 0.0f;

    private Mesh mesh;
    private MeshFilter mf;
    private int[] indices;
    private Vector3[] normals;
    private float peakMovement = 0f;
    private float mag;

    private bool isFading = false;

    private LiquidFoodGameObject lqdFgo;
    private Transform panTransform;
    private Vector3 lastPanPos;
    // Start is called before the first frame update
    void Start()
    {
        // Start needs a LiquidFoodGameObject on the parent; everything else here reads from it.
        lqdFgo = transform.parent.GetComponent<LiquidFoodGameObject>();
        mesh = GetComponent<SkinnedMeshRenderer>().sharedMesh;
        verticesOrg = mesh.vertices;
        verticesBuffer = mesh.vertices;

        normals = mesh.normals;
        indices = mesh.GetIndices(0);
        isFillStart = false;

        topLen = 0.07f;
        curHeight = 0f;
        isFillStart = false;

        // Renderer.material returns this renderer's own material instance, so changing the colour
        // does not touch other liquids that share the asset.
        glassLiquidMat = transform.GetComponent<Renderer>().material;
        waterColor = Shader.PropertyToID("_Color");
        currentColor = lqdFgo.Instance.GetColor();
        colorTarget = lqdFgo.Instance.GetColor();

        glassLiquidMat.SetColor(waterColor, currentColor);

        panTransform = Singleton<GiguJojulja>.Instance.toolGigu;
        lastPanPos = panTransform.position;
        peakMovement = 0;
    }
    void FillUp(float top)
    {
    }
    void Update()
    {
        if(isFading){
            // Multiplies the target alpha by 0.3 each frame: 1, 0.3, 0.09, 0.027, and so on. The
            // shown colour follows more slowly because of the lerp below.
            colorTarget.a *= 0.3f;
        }
        // Only the alpha of colorTarget survives this line, so a colour passed to UpdateColor
        // keeps just its alpha from the next Update on.
        colorTarget = new Color(lqdFgo.tgColor.r, lqdFgo.tgColor.g, lqdFgo.tgColor.b, colorTarget.a);
        // The step is 3 × deltaTime, which is about 0.05 of the remaining gap per frame at 60 fps.
        currentColor = Color.Lerp(currentColor, colorTarget, 3 * Time.deltaTime);
        glassLiquidMat.SetColor(waterColor, currentColor);
        // Destroys the liquid once it is nearly invisible, which normally happens only after
        // SetFade.
        if (currentColor.a < 0.01f) {
          Singleton<EumsikJojulja>.Instance.DestroyLiquidFoodGameObject(lqdFgo);
        }
    }
    public void SetFade(){
        isFading = true;
    }
    public void UpdateColor(Color color){
      colorTarget = color;
    }
    public Color GetColor(){
      return currentColor;
    }
    public void StartFilling()
    {
        // Turns the renderer on as filling starts.
        GetComponent<Renderer>().enabled = true;
        isFillStart = true;
    }
    public void StopFilling()
    {
        isFillStart = false;
    }

    public void InitFilling()
    {
    }
    public bool IsFilled()
    {
        return curHeight > 0;
    }
}
