// Stand-in for UnityEngine's Touch and TouchPhase (the real engine is not here): one finger on the
// screen as Input.touches reports it (screen pixels, origin bottom left).
namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public partial struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
}
