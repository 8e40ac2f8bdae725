/*
 * Holds one fridge shelf slot: it creates a NangjangEumsik from FridgeFoodPrefab and refills the
 * slot when the fridge closes. Start and OnFridgeClosed use the same flag rules. Ex foods with a
 * non-zero number always spawn, with an ads button in front when they are not unlocked. Ex food 0
 * spawns only when unlocked. Morning-set items spawn only when GetMorningSet returns 1. Any other
 * slot always spawns.
 */
using UnityEngine;

public class NangjangEumsikSpawner : MonoBehaviour {
  public EumsikBoksa EumsikBoksa;
  private GameObject activeFood;
  private Transform trans;
  private NangjangEumsik shelfFood;
  public bool isExFood;
  public bool isMorningSet;

  public int ExFoodNum;

  /// <summary>
  /// While this is set, NangjangDragable sends taps on the food to this button instead of picking
  /// the food up.
  /// </summary>
  public GameObject playBtn;
  // Start is called before the first frame update
  void Start () {
    trans = transform;
    if(isExFood && ExFoodNum != 0){
      if(LocalDataController.Instance.ExFoodPossible(ExFoodNum)){
        SpawnFood();
      }else{
        SpawnPlayBtn();
        SpawnFood();
      }
    }
    else if(isExFood && ExFoodNum == 0){
      if(LocalDataController.Instance.ExFoodPossible(ExFoodNum)){
        SpawnFood();
      }
    }
    else if(isMorningSet){
      if(LocalDataController.Instance.GetMorningSet() == 1){
        SpawnFood();
      }
    }
    else{
      SpawnFood();
    }
    Singleton<NangJangJojulja>.Instance.OnFridgeClosed += OnFridgeClosed;
  }
  void OnDestroy()
  {
      if (Singleton<NangJangJojulja>.Instance != null)
          Singleton<NangJangJojulja>.Instance.OnFridgeClosed -= OnFridgeClosed;
  }
  public void OnFridgeClosed(){
      // A slot whose food has not been taken keeps it; DeleteCurrentFood is what empties the slot.
      if (activeFood != null){
          return;
      }
      if(isExFood && ExFoodNum != 0){
        if(playBtn != null){
          Debug.Log("destroy");
          // Any old button is removed before the unlock check, so at most one button exists after
          // a refill.
          Destroy(playBtn);
        }
        if(LocalDataController.Instance.ExFoodPossible(ExFoodNum)){
          SpawnFood();
        }else{
          SpawnPlayBtn();
          SpawnFood();
        }
      }
      else if(isExFood && ExFoodNum == 0){
        if(LocalDataController.Instance.ExFoodPossible(ExFoodNum)){
          SpawnFood();
        }
      }
      else if(isMorningSet){
            if(LocalDataController.Instance.GetMorningSet() == 1){
                SpawnFood();
            }
      }
      else{
        SpawnFood();
      }
  }

  public void SpawnPlayBtn(){
    // No button is made when ads mode is 1.
    if(LocalDataController.Instance.GetAdsMode()==1){
      return;
    }
    playBtn = Instantiate(Singleton<NangJangJojulja>.Instance.PlayAdsButton, trans.parent);
    Vector3 pos = trans.position;
    // The button is placed at a fixed world x of -0.92 on this slot's height and depth.
    pos.x = -0.92f;
    playBtn.transform.position = pos;
    playBtn.transform.localScale = new Vector3(0.007f,0.007f,0.007f);
    playBtn.transform.rotation = Quaternion.Euler(new Vector3(0,90,180));
  }
  public void Render(ref int queue, ref int topQueue){
    // Unity's == treats a destroyed component as null, so a food taken off the shelf stops being
    // drawn even though the field still refers to it.
    if (shelfFood == null)
    {
        return;
    }
    shelfFood.Render(ref queue, ref topQueue);
  }
  public void SpawnFood () {
    activeFood = Instantiate(Singleton<NangJangJojulja>.Instance.FridgeFoodPrefab);
    activeFood.transform.position = trans.position;
    activeFood.transform.rotation = trans.rotation;
    // Position and rotation are copied before parenting, so the food starts exactly on the slot.
    activeFood.transform.parent = trans;
    shelfFood = activeFood.GetComponent<NangjangEumsik>();
    // Called right after Instantiate, before the new object's Start, which is why
    // NangjangEumsik.Init runs Start itself.
    shelfFood.Init(EumsikBoksa, this);
  }
  internal void DeleteCurrentFood()
  {
    activeFood = null;
  }

  internal void ReleaseTouch()
  {
    if(activeFood != null){
    }
  }
}
