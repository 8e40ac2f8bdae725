using UnityEngine;

/// <summary>
/// Water in the cup of the water dispenser and the juicer: it fills by moving a top bone (as
/// JubangTableCupWater drains), and eases toward the colour it is given.
/// </summary>
public class CupWater : Singleton<CupWater>
{
    public Transform topBone;

    private Vector3 orgP;
    private float topLen = 0.07f;
    private bool isFillStart = false;
    private float curHeight = 0f;

    private Material glassLiquidMat;
    private int waterColor;
    private Color currentColor;
    private Color colorTarget;

    void Start()
    {
        orgP = topBone.localPosition;
        glassLiquidMat = GetComponent<Renderer>().material;
        waterColor = Shader.PropertyToID("_Color");
        currentColor = colorTarget = glassLiquidMat.color;
        InitFilling();
    }

    void Update()
    {
        // 0.01 per frame: a full cup after 100 frames of filling.
        if (isFillStart && curHeight < 1f)
        {
            curHeight = Mathf.Min(curHeight + 0.01f, 1f);
            FillUp(curHeight);
        }

        currentColor = Color.Lerp(currentColor, colorTarget, 3 * Time.deltaTime);
        glassLiquidMat.SetColor(waterColor, currentColor);
    }

    // As JubangTableCupWater: fill 1 puts the bone at x = -topLen with scale 1.43 (LiquidStream
    // reads that x to bend the juicer's stream).
    void FillUp(float top)
    {
        var newP = MathHelper.Remap(top, 0, 1, orgP.x, -topLen);
        var newS = MathHelper.Remap(top, 0, 1, 1, 1.43f);
        topBone.localPosition = new Vector3(newP, topBone.localPosition.y, topBone.localPosition.z);
        topBone.localScale = new Vector3(newS, newS, newS);
    }

    public void UpdateColor(Color color)
    {
        colorTarget = color;
    }

    public Color GetColor()
    {
        return currentColor;
    }

    public void StartFilling()
    {
        GetComponent<Renderer>().enabled = true;
        isFillStart = true;
    }

    public void StopFilling()
    {
        isFillStart = false;
    }

    /// <summary>
    /// Empties the cup (after its liquid went onto the tray).
    /// </summary>
    public void InitFilling()
    {
        isFillStart = false;
        curHeight = 0f;
        FillUp(curHeight);
        GetComponent<Renderer>().enabled = false;
    }

    public bool IsFilled()
    {
        return curHeight > 0f;
    }
}
