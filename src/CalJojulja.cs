/*
 * Handles knife strokes that cut food. OnTouch claims the first unused press, and Update records
 * the stroke's start and end at depth 0.53 along with their screen positions. On release,
 * OnTouchRelease cuts every food EumsikJojulja finds under the screen-space line. Cuts are refused
 * with a failure sound and particles when more than five items are on the table. At Start, if
 * GiguLoader names an auto-import food, it is spawned on the tray and a coroutine then moves all
 * table food to the spawn point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CalJojulja : MonoBehaviour {

    MTouch touch;
    public Transform SwishEffect;

    Vector3 lastTouchP;
    float lastCutTime;
    EumsikJojulja EumsikJojulja;
    bool validData;
    float timeAtTouch;

    bool playedFastCut = false;
    float lastFastCutTime;

    public Transform domaTransform;

    public int MinParticlesOnSlice = 1;
    public int MaxParticlesOnSlice = 4;

    Vector3 testP;

    bool foodSound = true;

    //임시구간

    public GameObject mySp;

    private Vector3 firstTouch = new Vector3();
    private Vector3 secondTouch = new Vector3();
    private Vector3 firstScreenTouch = new Vector3();
    private Vector3 secondScreenTouch = new Vector3();

    //임시구간

    public ParticleSystem limitParticle;

    void Start()
    {
        // OnTouch only takes presses not already Used, so a press marked Used by another handler,
        // such as BannerBottomBar, never starts a cut.
        Singleton<TouchSystem>.Instance.AddTouchDelegate(OnTouch, TouchWoosun.LAST);
        EumsikJojulja = Singleton<EumsikJojulja>.Instance;

        if (Singleton<GiguLoader>.Instance.autoFoodImport != -1)
        {
            Singleton<SunbanJojulja>.Instance.SpawnTrayFood(Singleton<GiguLoader>.Instance.autoFoodImport); 
            StartCoroutine(SpawnFoodCo());
        }
    }

    private void OnDestroy()
    {
    }

    float swishPitchLerp = 1.0f;

    public void OnTouch(List<MTouch> touches) 
    {
        if (touch == null) 
        {
            foreach(MTouch t in touches) 
            {
                if(t.State == MTouchState.Press && !t.Used) 
                {
                    touch = t;
                    break;
                }
            }

            if (touch == null) 
            {
                return;
            }
            timeAtTouch = Time.time;
            // Marking the press Used claims it; lastTouchP and validData are reset for the new
            // stroke.
            touch.Used = true;
            lastTouchP = Vector3.zero;
            validData = false;
        }

        else 
        {
        }
    }

    public void OnTouchRelease()
    {
        if (touch == null) return;
        if (touch.State != MTouchState.Release) return;

        // Six or more table items block cutting; the stroke is still cleared so the next press
        // starts fresh.
        if(Singleton<EumsikJojulja>.Instance.tableFood.Count > 5)
        {
            StartCoroutine(LimitFood());
            touch = null;
            firstTouch = Vector3.zero;
            secondTouch = Vector3.zero;
            return;
        }

        // Vector3.zero doubles as 'not recorded', so both ends must have been captured.
        if (secondTouch != Vector3.zero && firstTouch != Vector3.zero)
        {
            Vector3 delta = firstTouch - secondTouch;
            float magnitude = delta.magnitude;
            this.validData = (firstTouch != secondTouch);

            if (this.validData && magnitude != 0)
            {
                // Strokes of 0.05 units or less are ignored: from (0.10,0,0.53) to (0.13,0,0.53)
                // the length is 0.03, so nothing is cut.
                if (magnitude > 0.05f)
                {
                    // origin + direction equals firstTouch, so the slice runs from the release
                    // point back to the press point.
                    Ray ray = new Ray(this.secondTouch, delta);

                    // Hit testing uses the screen positions, while the slice line uses the world
                    // positions.
                    List<EumsikMulchae> foodGameObject = this.EumsikJojulja.HitTestLine(firstScreenTouch, secondScreenTouch);

                    foreach (EumsikMulchae fgo in foodGameObject)
                    {
                        SliceFoodGameObject(fgo, ray.origin, ray.origin + ray.direction);
                        Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.FoodCut, 0.3f, -1.0f);
                        Singleton<ParticleHub>.Instance.FireEffect(ref Singleton<ParticleHub>.Instance.domaCutparticle, fgo.transform.position + new Vector3(0, 0.01f, 0), CalculateColor(), 5);
                    }
                }
            }

            else
            {
                this.validData = (firstTouch != secondTouch);
            }
        }
        touch = null;
        firstTouch = Vector3.zero;
        secondTouch = Vector3.zero;
    }

    Color CalculateColor()
    {
        Color color = Color.black;

        if (Singleton<EumsikJojulja>.Instance.tableFood.Count != 0)
        {
            foreach (EumsikGakChae f in Singleton<EumsikJojulja>.Instance.tableFood)
            {
                // Colors add per channel without clamping: two items of (0.6,0.2,0,1) give
                // (1.2,0.4,0,2).
                color += f.GetLiquidColor();
            }
        }

        return color;
    }

    void SliceFoodGameObject(EumsikMulchae fgo, Vector3 start, Vector3 end)
    {
        Vector3 middle = (start + end) / 2;
        Singleton<EumsikJojulja>.Instance.Split(fgo.Instance, start, middle, end);
    }

    void Update()
    {
        if (touch != null)
        {
            if (touch.State == MTouchState.Press)
            {
                // While the touch is in Press, the start point is overwritten each frame.
                firstTouch = touch.ScreenPositionAtDepthOnCameraPlane(0.53f);
                firstScreenTouch = touch.Position;
            }

            if (touch.State == MTouchState.Release)
            {
                secondTouch = touch.ScreenPositionAtDepthOnCameraPlane(0.53f);
                secondScreenTouch = touch.Position;
                // OnTouchRelease clears touch, so the release is handled once.
                OnTouchRelease();
            }

            else
            {
                if (touch.State != MTouchState.Release && touch.State != MTouchState.Press)
                {
                    if (touch.State == MTouchState.Hold)
                    {
                        if (firstTouch == Vector3.zero)
                        {
                            return;
                        }

                        else
                        {
                            Vector3 currTouch = touch.ScreenPositionAtDepthOnCameraPlane(0.53f);
                            Vector3 st = firstTouch; 
                            Vector3 d = currTouch - st; 
                            
                            // Hold only draws a debug line from the start point to the current
                            // point; the cut itself happens on release.
                            Debug.DrawLine(st, st+d);
                        }
                    }
                }
            }
        }
    }

    IEnumerator SpawnFoodCo()
    {
        // Waits until the end of the frame in which Start spawned the tray food, then releases
        // each table item's drag and moves it to GiguJojulja's spawnPos.
        yield return new WaitForEndOfFrame();

        if(Singleton<EumsikJojulja>.Instance.tableFood.Count > 0)
        {
            foreach(EumsikGakChae f in Singleton<EumsikJojulja>.Instance.tableFood)
            {
                f.Object.drag.ReleaseTouch(false);
                f.Object.trans.position = Singleton<GiguJojulja>.Instance.spawnPos.position;
            }
        }
        yield return null;
    }

    IEnumerator LimitFood()
    {
        Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.FailedCutFood, 0.6f, -1.0f);

        limitParticle.Play();
        // The limit particles play for one second.
        yield return new WaitForSeconds(1f);
        limitParticle.Stop();
        yield return null;
    }
}
