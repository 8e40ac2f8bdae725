using UnityEngine;

/// <summary>
/// Colour of a liquid mesh in the frying pan, as NambiWater in the pot: it eases toward the parent
/// liquid's tgColor and removes the liquid once faded out (SetFade, when a later pour blends into
/// the first liquid).
/// </summary>
public class HuraiPanWater : MonoBehaviour
{
    private Material glassLiquidMat;
    private int waterColor;
    private Color currentColor;
    private Color colorTarget;
    private bool isFading = false;
    private LiquidFoodGameObject lqdFgo;

    void Start()
    {
        // Needs a LiquidFoodGameObject on the parent.
        lqdFgo = transform.parent.GetComponent<LiquidFoodGameObject>();
        glassLiquidMat = transform.GetComponent<Renderer>().material;
        waterColor = Shader.PropertyToID("_Color");
        currentColor = lqdFgo.Instance.GetColor();
        colorTarget = currentColor;
        glassLiquidMat.SetColor(waterColor, currentColor);
    }

    void Update()
    {
        // Fading drops the alpha to 30% of itself every frame.
        if (isFading)
        {
            colorTarget.a *= 0.3f;
        }
        colorTarget = new Color(lqdFgo.tgColor.r, lqdFgo.tgColor.g, lqdFgo.tgColor.b, colorTarget.a);
        currentColor = Color.Lerp(currentColor, colorTarget, 3 * Time.deltaTime);
        glassLiquidMat.SetColor(waterColor, currentColor);
        if (currentColor.a < 0.01f)
        {
            Singleton<EumsikJojulja>.Instance.DestroyLiquidFoodGameObject(lqdFgo);
        }
    }

    public void SetFade()
    {
        isFading = true;
    }
}
