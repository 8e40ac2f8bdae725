/*
 * Drives a sliding fridge drawer that the player opens, closes and scrolls with touch. Start
 * places the drawer relative to the camera, derives its closed and open Z and its vertical scroll
 * range, and registers OnTouch with the touch system. OnTouch holds one touch at a time and, on
 * release, decides whether the drawer ends open or closed. TakeDrag lets another object hand over
 * a touch for scrolling. Update moves the drawer toward the dragged or resting position, raises
 * OnFridgeClosed and pans the camera. LateUpdate passes shared render queue counters through each
 * child food spawner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NangJangJojulja : Singleton<NangJangJojulja> {
  private enum Direction {
    Down, 
    Up
  }
  /// <summary>
  /// dragDir shares its int values with Direction: -1 until the drag axis is known, 1
  /// (Direction.Up) for a Z slide, and 2 or 0 (Direction.Down, set by TakeDrag), which both fall
  /// through to the vertical scroll branch in Update.
  /// </summary>
  private const int DragUndecided = -1;
  private const int DragScroll = 2;
  [HideInInspector]
  public bool IsClosed = true;
  public GameObject PlayAdsButton;
  public GameObject FoodSpawnerRoot;
  public GameObject FridgeFoodPrefab;
  public GameObject FridgeBody;
  private Transform trans;
  public Collider FridgeArea;
  public Collider FridgeOpenArea;
  public Collider col;
  private MTouch touch;
  private Vector3 prevTouchPos;
  private Vector3 touchOrgPos;
  private float DepthToCamera;
  private Vector3 orgPos;
  private bool wasOpen;
  /// <summary>
  /// Holds the Z movement of the last dragged frame; a negative value makes the released drawer
  /// return to closedZ even while IsClosed is false.
  /// </summary>
  private float touchDirectionZ;
  private float closedZ;
  private float maxZ;
  public float SlideOutDist = 5f;
  public float CameraScroll = 3f;
  private float tapTimer;
  private int dragDir;
    public delegate void FridgeDelegate();
  public event FridgeDelegate OnFridgeOpen;
  public event FridgeDelegate OnFridgeClosed;
  private Vector3 scrollLastPos;
  private float doorRot;
  private static bool UserHasClosed;
  public AnimationCurve RubberCurve;
  public float MaxScrollY;
  private float fridgeTargetY;
  private float minY;
  private float maxY;
  private float lastProg;
  private float lastScrollTargetY;
  public bool fridgeSelected = false;
  public float fridgeAdoffsetY=0;  

  void Awake()
  {
    FoodSpawnerRoot.SetActive(true);
  }

  void Start () 
  {
    // Uses a screen point 8% of the width in from the right edge, at the top. Its ray is
    // intersected with a plane 0.8 units in front of the camera, and only the hit's Z is kept, so
    // the closed depth follows the screen aspect.
    Vector2 edgePoint = new Vector2(Screen.width- Screen.width *0.08f, Screen.height);

    Vector3 depthVector = Singleton<TouchSystem>.Instance.MainCamera.transform.forward;
    Vector3 depthPoint = Singleton<TouchSystem>.Instance.MainCamera.transform.position;

    Plane p = new Plane(depthVector, depthPoint + depthVector*0.8f);
    Ray r = Singleton<TouchSystem>.Instance.MainCamera.ScreenPointToRay(edgePoint);
    float rayDistance = 0; p.Raycast(r, out rayDistance);
    transform.position = new Vector3(transform.position.x, transform.position.y, r.GetPoint(rayDistance).z);
    
    trans = transform;
    // closedZ and maxZ bound the slide. For example, a closed Z of 2 with SlideOutDist 5 gives an
    // open Z of 7.
    closedZ = trans.position.z;
    maxZ = closedZ + SlideOutDist;

    // With ads on, minY, maxY and the starting target all shift down by 0.03 together.
    if(LocalDataController.Instance.GetAdsMode()==(int)AdsMode.ON){
        fridgeAdoffsetY=-0.03f;
    }
    fridgeTargetY = trans.position.y+fridgeAdoffsetY;    
    minY = (trans.position.y+fridgeAdoffsetY);
    maxY = minY + this.MaxScrollY;

    doorRot = 0;
    // Touches are projected at this fixed distance, so drag deltas are measured in world units at
    // the drawer's depth.
    DepthToCamera = (trans.position - Singleton<GameCamera>.Instance.transform.position).magnitude;
    Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.SHELVES);
    StartCoroutine(InitiallyOpen());
  }

  /// <summary>
  /// Drops the held touch and makes every child spawner release its touch. Update then slides the
  /// drawer back because IsClosed is now true.
  /// </summary>
  public void QuickClose()
  {    
    Singleton<GuiJojulja>.Instance.shopButton.GetComponent<ShopButton>().buttonOn();
    Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.FridgeClose, 1);
    touch = null;
    IsClosed = true;
    foreach (var spawner in GetComponentsInChildren<NangjangEumsikSpawner>())
    {
      spawner.ReleaseTouch();
    }
  }

  public void QuickOpen()
  {    
    Singleton<GuiJojulja>.Instance.shopButton.GetComponent<ShopButton>().buttonOff();
    Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.FridgeOpen, 0.8f);
    IsClosed = false;    
  }

  /// <summary>
  /// Returns true while the opening progress from the last Update is below 0.9, which includes a
  /// fully closed drawer.
  /// </summary>
  public bool Animating()
  {    
    return lastProg < 0.9f;
  }

  public void OnTouch(List<MTouch> touches)
  {
    // While the shop is shown, every touch is ignored, including the release of a touch already
    // held.
    if (Singleton<GuiJojulja>.Instance.shop.gameObject.activeSelf)
    {
      return;
    }

    if (!IsClosed)
    {
        // An open drawer closes when FilterTouch finds no touch passing CloseFridgeFilter, which
        // rejects a new press that misses col.
        if (TouchSystem.FilterTouch(touches, CloseFridgeFilter, true) == null)
        {
            QuickClose();
        }
    }

    if (this.touch == null)
    {
      // Every press that hits col is checked, so with several such presses the last one in the
      // list is captured.
      foreach (var touch in touches)
      {
        if (touch.State == MTouchState.Press)
        {
          RaycastHit hit;
          if (col.Raycast(touch.ToRay(), out hit, 1000))
          {
            this.touch = touch;
          }
        }
      }

      MTouch openTouch = TouchSystem.FilterTouch(touches, MTouchState.Press, TouchOpenFilter, false);
      if (this.touch != null)
      {
        this.touch.Used = true;
        touchOrgPos = this.touch.ScreenPositionAtDepthOnCameraPlane(DepthToCamera);
        orgPos = trans.position;
        tapTimer = 0;
        prevTouchPos = touchOrgPos;
        // A closed drawer can only be pulled along Z. An open one waits for Update to see which
        // axis the finger moves along first.
        dragDir = this.IsClosed ? (int)Direction.Up : DragUndecided;
        scrollLastPos = Vector3.zero;
        if(openTouch!= null && IsClosed){
          Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.FridgeOpen, 0.8f);
          Singleton<GuiJojulja>.Instance.shopButton.GetComponent<ShopButton>().buttonOff();                                  
        }
        if (this.OnFridgeOpen != null)
        {
          this.OnFridgeOpen();
        }
      }
    }
    else if (this.touch != null && this.touch.State == MTouchState.Release)
    {
      Vector3 lastPos = this.touch.ScreenPositionAtDepthOnCameraPlane(DepthToCamera);
      this.touch = null;
      if (tapTimer < 0.2f)
      {
        IsClosed = !IsClosed;
        if (IsClosed)
        {
          QuickClose();
          UserHasClosed = true;
        }
      }
      else
      {   
        if (dragDir == (int)Direction.Up)
        {
          // Only a Z drag settles the state: a move of more than 0.03 in positive Z from the start
          // point closes the drawer, and a smaller move leaves it open. After a scroll, IsClosed
          // keeps its value.
          IsClosed = (lastPos - touchOrgPos).z > 0.03f;
        }
        if (IsClosed)
        {
          UserHasClosed = true;
          QuickClose();                            
          Singleton<GuiJojulja>.Instance.shopButton.GetComponent<ShopButton>().buttonOn();
        }
      }      
      if (!IsClosed && this.OnFridgeOpen != null)
      {
        this.OnFridgeOpen();
      }
    }else if(this.fridgeSelected){
      // While fridgeSelected is set, a held touch that is not being released is dropped.
      this.touch = null;
      return;
    }

    if (this.IsClosed)
    {
      return;
    }
  }

  /// <summary>
  /// Accepts any non-press and any press hitting col. With ads on, it also accepts any touch at or
  /// below 15% of the screen height.
  /// </summary>
  bool CloseFridgeFilter(MTouch touch)
  {
    RaycastHit hit;
    if (LocalDataController.Instance.GetAdsMode()==(int)AdsMode.ON){
      if (touch.Position.y > Screen.height *0.15f)
      {     
        return col.Raycast(touch.ToRay(), out hit, 1000) || !(touch.State == MTouchState.Press);
      }
       return true;
    }else{
      return col.Raycast(touch.ToRay(), out hit, 1000) || !(touch.State == MTouchState.Press);
    }
  }

  bool TouchFilter(MTouch touch)
  {
    RaycastHit hit;
    return col.Raycast(touch.ToRay(), out hit, 1000);
  }

  bool TouchOpenFilter(MTouch touch)
  {
    RaycastHit hit;
    return FridgeOpenArea.Raycast(touch.ToRay(), out hit, 1000);
  }

  public void DropedFood()
  {
    IsClosed = true;
  }

  void Update()
  {
    Vector3 pos = trans.position;
    if (this.touch != null)
    {
      tapTimer += Time.deltaTime;

      Vector3 currentTouchPos = this.touch.ScreenPositionAtDepthOnCameraPlane(DepthToCamera);
      if (dragDir == DragUndecided)
      {
        // Once the finger has moved more than 0.01 units, the larger of the Z and Y components
        // picks the axis. For example, a move of (0, 0.02, 0.05) becomes a Z slide.
        Vector3 dir = touchOrgPos - currentTouchPos;
        if (dir.magnitude > 0.01f)
        {
          dragDir = Mathf.Abs(dir.z) > Mathf.Abs(dir.y) ? (int)Direction.Up : DragScroll;          
        }
      }
      else if (dragDir == (int)Direction.Up)
      {
        pos.z = Mathf.Clamp(orgPos.z + (currentTouchPos.z - touchOrgPos.z), maxZ, closedZ);
        touchDirectionZ = pos.z - trans.position.z;
        trans.position = Vector3.Lerp(trans.position, pos, Time.deltaTime * 10);

      }
      else
      {
        // Y follows the finger one to one, but past either limit only half the overshoot is
        // applied. For example, with minY 0 a raw target of -0.4 becomes -0.2. The release branch
        // then clamps this away.
        fridgeTargetY = orgPos.y + (currentTouchPos.y - touchOrgPos.y);
        if (fridgeTargetY < minY)
        {
          fridgeTargetY = minY - (minY - fridgeTargetY) *0.5f;
        }
        if (fridgeTargetY > maxY)
        {
          fridgeTargetY = maxY + (fridgeTargetY - maxY) * 0.5f;
        }

        pos.y =  fridgeTargetY;
        this.lastScrollTargetY  =fridgeTargetY;

        trans.position = pos;
        // Pushes tapTimer far past the 0.2 second tap limit, so releasing after a scroll is never
        // read as a tap.
        tapTimer += float.MaxValue;
      }

      prevTouchPos = currentTouchPos;
    }
    else
    {
      // Once the drawer is back in the nearer half of its travel, the stale drag direction is
      // cleared so it cannot block a later open.
      if (this.lastProg == 0)
      {
        touchDirectionZ = 1;
      }
      pos.z = IsClosed || touchDirectionZ < 0 ? closedZ : maxZ;

      fridgeTargetY = Mathf.Clamp(fridgeTargetY, minY, maxY);
      pos.y = fridgeTargetY;
      trans.position = Vector3.Lerp(trans.position, pos, Time.deltaTime * 7);
    }

    // prog maps the outer half of the slide onto 0..1. With SlideOutDist 5, an offset of 2.5 gives
    // 0, 3.75 gives 0.5 and 5 gives 1. progz is the plain fraction of the slide.
    float prog = Mathf.Clamp01((((trans.position.z - closedZ) / SlideOutDist) - (0.5f))*2f);
    this.lastProg = prog;
    float progz = (trans.position.z - closedZ) / SlideOutDist;
    // OnFridgeClosed fires once each time the drawer comes back within 10% of closed.
    if (progz < 0.1f && wasOpen)
    {
      wasOpen = false;
      if (OnFridgeClosed != null)
      {
        OnFridgeClosed();
      }
    }
    else if (progz >= 0.1f)
      wasOpen = true;

    Vector3 v = FridgeBody.transform.position;
    FridgeBody.transform.position = new Vector3(v.x, 0, v.z);
     
    // The camera pans by up to CameraScroll as the drawer opens, only in the Sikdang scene; in
    // other scenes MoveX receives 0.
    Singleton<GameCamera>.Instance.MoveX(progz * -CameraScroll * (Singleton<SceneLoader>.Instance.currentScene== SceneLoader.SceneList.Sikdang? 1:0));
  }

  public void LateUpdate()
  {
    // The counters are passed by ref through the spawners in order, so each one continues the
    // render queue numbering where the previous one stopped.
    int renderBase = EumsikJojulja.RenderBase;
    int max = EumsikJojulja.MaxRenderQueue;
    foreach (var spawner in GetComponentsInChildren<NangjangEumsikSpawner>())
    {
      spawner.Render(ref renderBase, ref max);
    }
  }

  /// <summary>
  /// Ignored if a touch is already held. Direction.Down sends Update straight into the scroll
  /// branch with no axis test.
  /// </summary>
  internal void TakeDrag(MTouch touch)
  {
    if (this.touch != null)
      return;

    this.touch = touch;
    touch.Used = true;

    touchOrgPos = touch.ScreenPositionAtDepthOnCameraPlane(DepthToCamera);
    orgPos = trans.position;
    tapTimer = 0;
    prevTouchPos = touchOrgPos;
    scrollLastPos = Vector3.zero;
    dragDir = (int)Direction.Down;
  }

  internal void LoseScrollTouch()
  {
    this.touch = null;
  }

  /// <summary>
  /// Opens the drawer two seconds after Start if the scene is Sikdang and the drawer is still
  /// closed.
  /// </summary>
  IEnumerator  InitiallyOpen()
  {
    yield return new WaitForSeconds(2f);
    if (Singleton<SceneLoader>.Instance.currentScene == SceneLoader.SceneList.Sikdang && IsClosed)
    {
      QuickOpen();
    }
    yield return null;
  }
}
