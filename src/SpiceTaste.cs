/// <summary>
/// The seasonings a food can take.
/// </summary>
public enum SpiceTaste
{
    SALT, PEPPER, HOT_SAUCE, LEMON, SOY, KETCHUP, DRESSING
}
