/// <summary>
/// Which seasoning a food has too much of, NONE when none.
/// </summary>
public enum EumsikGop
{
    NONE, SALTY, PEPPERY, HOT, SOUR
}
