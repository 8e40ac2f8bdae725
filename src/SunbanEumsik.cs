using UnityEngine;

/// <summary>
/// A food resting on a tray spot: the food's instance and the spot that holds it. Dropped off
/// centre, it eases onto the spot.
/// </summary>
public class SunbanEumsik : MonoBehaviour
{
    public enum DragState
    {
        LIMITED,
        FULL
    }

    public EumsikGakChae Instance;
    public SunbanJijum Spot;

    void Update()
    {
        // The same deltaTime x 10 ease as the shelf itself.
        transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, Time.deltaTime * 10f);
    }
}
