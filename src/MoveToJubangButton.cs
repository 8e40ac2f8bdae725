using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dining-room button that goes to the kitchen; SceneLoader moves the dining table's food onto the
/// tray and the kitchen table behind the fade.
/// </summary>
public class MoveToJubangButton : MonoBehaviour
{
    protected MTouch touch;
    private Collider col;

    private void Start()
    {
        col = GetComponentInChildren<Collider>();
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.GUI);
    }

    private void OnDestroy()
    {
        if (Singleton<TouchSystem>.Instance != null)
            Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
    }

    public void OnTouch(List<MTouch> touches)
    {
        // Acts on press, like the home button.
        if (touch == null)
        {
            touch = TouchSystem.FilterTouch(MTouchState.Press, TouchFilter, false);
            if (touch != null)
            {
                if (TouchFilter(touch))
                    OnRelease();
                touch = null;
            }
        }
    }

    public void OnRelease()
    {
        // Hidden buttons, the shop and scene switches in progress ignore it.
        if (!gameObject.activeInHierarchy || Singleton<GuiJojulja>.Instance.isShopOpen
            || Singleton<SceneLoader>.Instance.currentScene != SceneLoader.SceneList.Sikdang)
            return;
        Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.ToolBackButton, 1f, -1f);
        Singleton<SceneLoader>.Instance.LoadScene(SceneLoader.SceneList.Jubang);
        gameObject.SetActive(false);
    }

    protected bool TouchFilter(MTouch touch)
    {
        RaycastHit hit;
        return col.Raycast(touch.ToRay(Singleton<GUICamera>.Instance.getCam()), out hit, 1000f);
    }
}
