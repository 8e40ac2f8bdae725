/*
 * Moves the main camera to OrgPos plus an offset that eases toward targets in the camera's own
 * axes. MoveX and MoveY targets are zeroed at the end of every Update, so callers must set them
 * each frame to hold an offset; the MoveZ target stays until changed. While animating is set by
 * SetAnimationPos, the offset is not applied. A FollowCam, when assigned, overrides both position
 * and rotation. Start registers the camera with the touch system and picks a field of view from
 * the aspect ratio.
 */
using UnityEngine;

public class GameCamera : Singleton<GameCamera>
{
    private Camera cam;
    public Transform FollowCam;
    [HideInInspector]
    public Transform trans;
	public Vector3 OrgPos;

	float moveOffsetX;
	float moveOffsetY;
	float moveOffsetZ;
    Vector3 Offset;
    bool animating;
    Vector3 animationPos;
    public float extraMove = 0;

	void Start ()
    {
        cam = GetComponent<Camera>();
        trans = transform;
        Singleton<TouchSystem>.Instance.MainCamera = cam;
		OrgPos = trans.localPosition;
        Offset = Vector3.zero;
        
        // Aspect 1.7 and wider, and 1.5 to 1.7, both get 23 degrees; narrower screens get 28 in
        // the JuBang scene and 24 elsewhere.
        if (cam.aspect >= 1.7)
        {
            Debug.Log("16:9");
            cam.fieldOfView = 23;
        }
        else if (cam.aspect >= 1.5)
        {
            Debug.Log("3:2");
            cam.fieldOfView = 23;
        }
        else
        {
            if (Singleton<GiguLoader>.Instance.currentScene == "JuBang")
            {
                cam.fieldOfView = 28;
            }
            else
            {
                cam.fieldOfView = 24;
            }
            Debug.Log("4:3");

        }

    }
    void Update()
    {
        if (animating)
        {
        }
        else
        {
            // x eases at 20×deltaTime, twice the rate of y and z.
            Offset.x = Mathf.Lerp(Offset.x, moveOffsetX, Time.deltaTime * 20);
			Offset.y = Mathf.Lerp(Offset.y, moveOffsetY, Time.deltaTime * 10);
            Offset.z = Mathf.Lerp(Offset.z, moveOffsetZ, Time.deltaTime * 10);
            trans.localPosition = OrgPos + trans.TransformDirection(Offset);
        }
        if (FollowCam != null)
        {
            // Applied after the offset, so a follow target replaces the offset position this
            // frame.
            trans.position = FollowCam.position;
            trans.rotation = FollowCam.rotation;
        }
        moveOffsetX = 0;
        moveOffsetY = 0;
    }

    public void MoveX(float x)
    {
        moveOffsetX = x;
    }
	internal void MoveY(float y)
	{ 
        // Setting a vertical offset also ends any camera animation so the offset takes effect.
        animating = false;
		moveOffsetY = y;
	}
    internal void MoveZ(float z)
    {
        moveOffsetZ = z;
    }
    public Vector2 ScreenToWorldPoint(Vector2 screenPos, Vector3 projectionPlane)
    {
        // Ray length is the plane's z minus the camera's z plus its near clip distance; the
        // returned Vector2 keeps only x and y.
        float distance = projectionPlane.z - (trans.position.z + cam.nearClipPlane);
        return cam.ScreenPointToRay(screenPos).GetPoint(distance);
    }

    public void SetAnimationPos(Vector3 p)
    {
        animating = true;
        animationPos = p;
    }

    public void SetAnimationFalse()
    {
        animating = false;
    }
    public void SetOrigP()
    {
        OrgPos = trans.localPosition;
    }
    public Camera getCam()
    {
        return cam;
    }
}
