using UnityEngine;

/// <summary>
/// One finger, the same object from press to release, with what the handlers leave on it (Used,
/// UserData) and its screen position projected into the world. A touch made in code stands for a
/// finger that is already holding.
/// </summary>
public class MTouch
{
    public MTouchState State { get; internal set; }
    public Vector2 Position { get; internal set; }
    public bool Used { get; set; }
    public object UserData { get; set; }

    internal int FingerId;

    public MTouch()
    {
        State = MTouchState.Hold;
    }

    public Ray ToRay()
    {
        return ToRay(TouchSystem.Instance.MainCamera);
    }

    public Ray ToRay(Camera camera)
    {
        return camera.ScreenPointToRay(Position);
    }

    public Vector2 ViewPortPosition()
    {
        return TouchSystem.Instance.MainCamera.ScreenToViewportPoint(Position);
    }

    /// <summary>
    /// Where the touch's ray crosses the world plane z = depth.
    /// </summary>
    public Vector3 ScreenPositionAtDepthOnPlane(float depth)
    {
        return ScreenPositionAtDepthOnPlane(depth, TouchSystem.Instance.MainCamera);
    }

    public Vector3 ScreenPositionAtDepthOnPlane(float depth, Camera camera)
    {
        return OnPlane(ToRay(camera), new Plane(Vector3.forward, new Vector3(0f, 0f, depth)));
    }

    /// <summary>
    /// The point under the finger at the given distance in front of the camera.
    /// </summary>
    public Vector3 ScreenPositionAtDepthOnCameraPlane(float depth)
    {
        return ScreenPositionAtDepthOnCameraPlane(depth, TouchSystem.Instance.MainCamera);
    }

    public Vector3 ScreenPositionAtDepthOnCameraPlane(float depth, Camera camera)
    {
        return camera.ScreenToWorldPoint(new Vector3(Position.x, Position.y, depth));
    }

    /// <summary>
    /// Where the touch's ray meets the horizontal plane through planePoint.
    /// </summary>
    public Vector3 ScreenPositionAtCPosOnPlaneY(Vector3 planePoint)
    {
        return OnPlane(ToRay(), new Plane(Vector3.up, planePoint));
    }

    static Vector3 OnPlane(Ray ray, Plane plane)
    {
        float enter;
        plane.Raycast(ray, out enter);
        return ray.GetPoint(enter);
    }
}
