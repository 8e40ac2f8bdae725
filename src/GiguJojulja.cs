/*
 * Root of a tool scene. It holds the camera target, spawn point and settings read by other code.
 * Awake forces AttachingFoodEnabled off whatever the inspector says. Start turns the GameCamera to
 * match targetCam and sets it animating, then leaves its OrgPos at the target's
 * CamAdPosition.DefPosition. DestroyTool raises OnToolDestroyed and then destroys this object.
 */
using UnityEngine;

public class GiguJojulja : Singleton<GiguJojulja>
{
    public delegate void OnToolDestroyDL();
    public event OnToolDestroyDL OnToolDestroyed;

	public Transform targetCam;
    public Transform tool;
    public Transform toolGigu;
    public Transform spawnPos;
    public GameObject liquid;
    public bool NotAllowLiquid = false;
	public bool AbsorbExtraFoodPieces = true;
	public bool AllowFoodInnerCollision = false;
	public bool AllowFoodDrag = true;
	public bool AttachingFoodEnabled = true;
	public float TrayItemDepthOffset = 0f;
	public float TrayItemAngleOffsetX = 0f;
	public float TrayItemAngleOffsetZ = 0f;
	public float TrayItemDownScale = 1f;
	public float TrayItemParticleOffsetX = 0f;
	public float TrayItemParallelOffsetY = 0f;
	public float TrayItemThresholdOffset = 0f;
	public float TrayCameraOffset = -4f;
    public bool TrayParallel = true;

    public bool AllowFoodSmoke = false;
    public bool FoodZOnGround = false;
    public float GroundDepth;
    public float foodScale;
    public float toolRadius;
    public bool sliceLimit;
	public bool isDoma;
    public bool isBackBtnLimit;
    public bool isBackAllowed;
    public float trayCamDownOffsetScale = 1f;

	void Awake()
    {
        AttachingFoodEnabled = false;
    }


	void Start ()
    {
        // This sets OrgPos to targetCam's local position, which the next lines then overwrite with
        // DefPosition.
        MoveCameraDirectly(Singleton<GameCamera>.Instance.getCam(), targetCam.GetComponent<Camera>());

        Vector3 lockAdPosition = targetCam.transform.GetComponent<CamAdPosition>().AdPosition;
        Vector3 lockDefPosition = targetCam.transform.GetComponent<CamAdPosition>().DefPosition;

        Singleton<GameCamera>.Instance.OrgPos = lockDefPosition;
        if (AllowFoodInnerCollision == false && AttachingFoodEnabled == true)
        {
        }
    }

    public void MoveCameraDirectly(Camera movingCamera, Camera targetCamera)
    {
        Singleton<GameCamera>.Instance.OrgPos = targetCam.transform.localPosition;
        // SetAnimationPos sets the camera's animating flag, which stops its offset easing until
        // MoveY or SetAnimationFalse clears it.
        Singleton<GameCamera>.Instance.SetAnimationPos(targetCamera.transform.position);
        movingCamera.transform.rotation = targetCamera.transform.rotation;

    }

    public void DestroyTool()
    {
        if (OnToolDestroyed != null)
        {
            // Subscribers run before the GameObject is destroyed, so they can still reach this
            // tool.
            OnToolDestroyed();
        }
        Destroy(gameObject);
    }
}
