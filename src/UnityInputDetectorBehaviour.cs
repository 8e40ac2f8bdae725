using UnityEngine;

/// <summary>
/// Raises OnTouch once when a finger comes down on this object's collider: the nearest collider
/// under the finger, seen through the topmost camera that hits any. The title screen's buttons use
/// it; that scene has no TouchSystem.
/// </summary>
public class UnityInputDetectorBehaviour : MonoBehaviour
{
    public event System.Action<UnityInputDetectorTouch> OnTouch;

    Collider col;

    void Start()
    {
        col = GetComponent<Collider>();
    }

    void Update()
    {
        if (OnTouch == null || col == null)
            return;
        if (Input.touchCount > 0)
        {
            foreach (Touch t in Input.touches)
            {
                if (t.phase == TouchPhase.Began)
                    Detect(t.fingerId, t.position);
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            Detect(-1, Input.mousePosition);
        }
    }

    void Detect(int fingerId, Vector2 position)
    {
        Camera[] cameras = Camera.allCameras;
        // allCameras is ordered by depth, and the camera drawn last is on top.
        for (int i = cameras.Length - 1; i >= 0; i--)
        {
            Ray ray = cameras[i].ScreenPointToRay(position);
            RaycastHit hit;
            if (!Physics.Raycast(ray, out hit))
                continue;
            if (hit.collider == col)
            {
                UnityInputDetectorTouch touch = new UnityInputDetectorTouch();
                touch.fingerId = fingerId;
                touch.position = position;
                touch.source = this;
                touch.worldPosition = hit.point;
                touch.camera = cameras[i];
                touch.ray = ray;
                OnTouch(touch);
            }
            return;
        }
    }
}
