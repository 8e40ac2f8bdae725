/// <summary>
/// The cooking effect a tool applies to the food in it.
/// </summary>
public enum GiguHyogwa
{
    FRYING, BOILING, BAKEING, DEEP_FRYING
}
