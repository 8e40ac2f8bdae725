/// <summary>
/// The heroines JuingongBurugi can load.
/// </summary>
public enum Character
{
    JUDY,
    KKA,
    INO
}
