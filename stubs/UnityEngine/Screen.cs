// Stand-in for UnityEngine's Screen (the real engine is not here): the phone screen's size in pixels,
// set by the host (Engine.SetScreen; 1920x1080 by default).
namespace UnityEngine
{
    public partial class Screen
    {
        internal static int s_Width = 1920, s_Height = 1080;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
    }
}
