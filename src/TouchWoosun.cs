/// <summary>
/// Touch priority (우선): TouchSystem calls the handlers in this order, so each one sees the touches
/// the ones before it marked Used. GUI comes first and LAST last; the tray shelf overlays the scene
/// and hands touches to its items; fridge items and food in a tool take a press before the fridge or
/// the oven behind them.
/// </summary>
public enum TouchWoosun
{
    GUI,
    TRAY,
    TRAY_ITEMS,
    FOOD,
    SHELVES_FOOD,
    SHELVES,
    TOOL,
    LAST
}
