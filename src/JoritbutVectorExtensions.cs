using UnityEngine;

namespace Joritbut
{
    /// <summary>
    /// Extension forms of Maegae3.New (replace z) and Maegae2.NewY (x and z).
    /// </summary>
    public static class JoritbutVectorExtensions
    {
        public static Vector3 New(this Vector3 v, float z)
        {
            return Maegae3.New(v, z);
        }

        public static Vector2 NewY(this Vector3 v)
        {
            return Maegae2.NewY(v);
        }
    }
}
