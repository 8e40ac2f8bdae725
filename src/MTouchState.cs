/// <summary>
/// Where a tracked finger is in its life: the frame it came down, the frames it stays, the frame it
/// lifts.
/// </summary>
public enum MTouchState
{
    Press,
    Hold,
    Release
}
