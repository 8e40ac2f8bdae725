/// <summary>
/// The sound bank (중심): every sound effect the game plays by name.
/// </summary>
public class PicaSoriJungsim : Singleton<PicaSoriJungsim>
{
    /// <summary>
    /// An entry whose clip is left empty plays nothing, since SoriJojulja.PlayEffect returns early
    /// on a null effect or clip.
    /// </summary>
    public SoriHyogwa Start;
    /// <summary>
    /// MoveToJubangButton plays this at volume 1 and normal pitch (-1 falls back to 1) just before
    /// it loads the kitchen.
    /// </summary>
    public SoriHyogwa ToolBackButton;
    public SoriHyogwa CameraShot;
    public SoriHyogwa PlateOnGigu;
    public SoriHyogwa FridgeOpen;
    public SoriHyogwa FridgeClose;
    public SoriHyogwa FoodCut;
    public SoriHyogwa FailedCutFood;
    public SoriHyogwa FlowLiquid;
    public SoriHyogwa FryingMove;
    public SoriHyogwa FryingLoop;
    public SoriHyogwa MovementInPan;
    public SoriHyogwa BoilingWaterLoop;
    public SoriHyogwa DeepFryingLoop;
    public SoriHyogwa OvenOpen;
    public SoriHyogwa OvenClose;
    public SoriHyogwa OvenOn;
    public SoriHyogwa OvenOff;
    public SoriHyogwa OvenIng;
}
