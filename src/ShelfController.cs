/// <summary>
/// Kitchen shelf holder; the tool buttons only keep a reference to it.
/// </summary>
public class ShelfController
{
}
