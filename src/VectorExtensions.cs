/*
 * Each method passes its receiver as the first argument of the matching static Maegae2 or Maegae3
 * call and returns that call's result unchanged.
 */
using UnityEngine;

/// <summary>
/// Extension forms of the Maegae2 and Maegae3 helpers.
/// </summary>
public static class VectorExtensions
{
    public static Vector3 New(this Vector2 v, float z)
    {
        return Maegae3.New(v, z);
    }

    public static Vector2 New2(this Vector3 v)
    {
        return Maegae2.New(v);
    }

    public static Vector3 NewY(this Vector3 v, float y)
    {
        return Maegae3.NewY(v, y);
    }

    public static Vector3 UnitaryMul(this Vector3 v, Vector3 w)
    {
        return Maegae3.UnitaryMul(v, w);
    }
}
