// Stand-in additions for UnityEngine's Texture2D (the real engine is not here): reading the screen
// into a texture keeps nothing, since nothing is drawn.
namespace UnityEngine
{
    public sealed partial class Texture2D
    {
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }
}
