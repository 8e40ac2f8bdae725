/// <summary>
/// Dining-room button that opens the shop on a tap. It is turned off (ignores touches) while the
/// fridge is open.
/// </summary>
public class ShopButton : GUIButton
{
    public bool isOn = true;

    public void buttonOn()
    {
        isOn = true;
        LockTouch = false;
    }

    public void buttonOff()
    {
        isOn = false;
        LockTouch = true;
    }

    protected override void OnRelease()
    {
        Singleton<GuiJojulja>.Instance.ShowShopUI();
    }
}
