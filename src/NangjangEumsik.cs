/*
 * A food item on a fridge shelf, created by NangjangEumsikSpawner and moved by NangjangDragable.
 * Init builds a food instance from a blueprint and fits the box collider to it. Render draws that
 * instance into one of two render queues. SpawnFood turns it into a table food and frees the
 * spawner's slot.
 */
using UnityEngine;

public class NangjangEumsik : MonoBehaviour {

  public NangjangEumsikSpawner spawner;

  private bool started = false;
  private Transform trans;
  private NangjangDragable drag;

  private BoxCollider boxCol;

  private EumsikGakChae EumsikGakChae;

  private Vector3 lastP;
  private Vector3 lastVel;
  private Vector3 squishyDir;
  private float squishyStr;
  private Vector3 squishyScale;

  void Start () {
    // Init calls Start straight after Instantiate, before Unity does; this flag keeps the later
    // Unity call from running the setup again.
    if (started)
    {
      return;
    }
    started = true;
    boxCol = GetComponent<BoxCollider>();
    drag = GetComponent<NangjangDragable>();
    trans = transform;
  }

  internal void Init(EumsikBoksa EumsikBoksa, NangjangEumsikSpawner NangjangEumsikSpawner){
    Start();
    EumsikGakChae = Singleton<EumsikJojulja>.Instance.CreateFoodInstance(EumsikBoksa);
    spawner = NangjangEumsikSpawner;
    // The collider is sized to the food's root bounds so touch raycasts match the visible food.
    boxCol.center = EumsikGakChae.rootAABBCenter;
    boxCol.size = EumsikGakChae.rootAABBSize;
  }

  public void Render(ref int queue, ref int topQueue)
  {
    // The fridge scale is multiplied by the parent's x scale; a FridgeFoodScale of 0.5 under a
    // parent scaled 2 draws at size 1.
    Vector3 scale = (Vector3.one) * Singleton<EumsikJojulja>.Instance.FridgeFoodScale * trans.parent.localScale.x;
    Matrix4x4 rootModelMatrix = trans.localToWorldMatrix * Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

    if (!drag.IsDragging())
    {
        EumsikGakChae.RootRender(ref rootModelMatrix, gameObject.layer, ref queue, false);
    }
    else
    {
        // While dragged, the food goes into topQueue so it draws above the shelf contents.
        EumsikGakChae.RootRender(ref rootModelMatrix, gameObject.layer, ref topQueue, false);
    }

  }
  public void SpawnFood(MTouch touch, Vector3 initialVel) {
    // The table food starts at this item's current world position and rotation.
    EumsikMulchae fgo = Singleton<EumsikJojulja>.Instance.CreateTableFood(EumsikGakChae, touch, trans.position, trans.rotation, 11);
    fgo.IgnoreAttaching();
    Singleton<EumsikJojulja>.Instance.SelectFood(fgo.Instance);
    // Clears the spawner's slot so OnFridgeClosed can refill it.
    spawner.DeleteCurrentFood();
    if (Singleton<JuingongJojulja>.Instance != null) {
      Singleton<JuingongJojulja>.Instance.ReactToSpawnFood(fgo);
    }
  }
  public EumsikGakChae GetFoodInstance()
  {
    return EumsikGakChae;
  }
}
