/// <summary>
/// The shop's exit button: a tap closes the shop and brings back the scene's buttons.
/// </summary>
public class ShopExitButton : GUIButton
{
    protected override void OnRelease()
    {
        Singleton<GuiJojulja>.Instance.HideShopUI();
    }
}
