/// <summary>
/// Touch priority (우선): TouchSystem calls the handlers in this order, so each one sees the touches
/// the ones before it marked Used. GUI comes first and LAST last; the tray shelf overlays the scene
/// and hands touches to its items; the fridge's items, nearest the camera, come before the food on
/// the table, and food in a tool before the oven behind it.
/// </summary>
public enum TouchWoosun
{
    GUI,
    TRAY,
    TRAY_ITEMS,
    SHELVES_FOOD,
    FOOD,
    SHELVES,
    TOOL,
    LAST
}
