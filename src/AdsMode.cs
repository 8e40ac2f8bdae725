/// <summary>
/// LocalDataController's ads mode: 0 shows the ads, any other value none.
/// </summary>
public enum AdsMode
{
    ON = 0
}
