/// <summary>
/// Linear maps between ranges: Remap(5, 0, 10, 0, 1) gives 0.5, Remap01(0.5, -1, 1) gives 0.
/// </summary>
public static class MathHelper
{
    public static float Remap(float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

    public static float Remap01(float value01, float from, float to)
    {
        return Remap(value01, 0, 1, from, to);
    }
}
