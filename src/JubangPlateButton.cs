using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A press on a kitchen-table plate selects it: GuiJojulja remembers it and the table's check hint
/// moves over it (without being parented, so it outlives the plate).
/// </summary>
public class JubangPlateButton : MonoBehaviour
{
    private Collider col;

    private void Start()
    {
        col = GetComponent<Collider>();
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.TRAY_ITEMS);
    }

    private void OnDestroy()
    {
        if (Singleton<TouchSystem>.Instance != null)
            Singleton<TouchSystem>.Instance.RemoveTouchDelegate(OnTouch);
    }

    public void OnTouch(List<MTouch> touches)
    {
        // Served plates have this turned off.
        if (!enabled || Singleton<SceneLoader>.Instance.currentScene != SceneLoader.SceneList.Jubang)
            return;
        foreach (MTouch touch in touches)
        {
            RaycastHit hit;
            if (touch.State == MTouchState.Press && col.Raycast(touch.ToRay(Singleton<GameCamera>.Instance.getCam()), out hit, 1000f))
            {
                Select();
                return;
            }
        }
    }

    private void Select()
    {
        Singleton<GuiJojulja>.Instance.selectedTrayPlate = GetComponent<JubangPlate>();
        Singleton<GuiJojulja>.Instance.selectedTrayPlateIdx = GetComponent<JubangPlateDrag>().jplateIdx;
        Transform hint = Singleton<JubangTableController>.Instance.CheckHint.transform;
        hint.position = transform.position;
        hint.GetComponent<JubangViewSelected>().SetTimeZero();
    }
}
