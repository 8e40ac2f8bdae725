/*
 * Drives a cooking tool that heats food placed near it, with each step keyed to the tool's height.
 * When any solid food is spawned, the pressed flag switches on, and nothing here clears it after
 * Start. While it is on, each Update applies CookingEffect to the active solid food and table
 * liquids that sit low enough relative to `tool`. Start subscribes to EumsikJojulja's spawn events
 * and OnDestroy drops them; spawned solids get NambiEumsik a few frames later, and a boiled liquid
 * instance is added when the table holds exactly one liquid. BoilingPercentage ramps with the
 * flag, the single liquid is tinted with tgcolor, and a boiling loop is refreshed every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NambiJojulja : Singleton<NambiJojulja>
{
    /// <summary>
    /// Seconds of contact needed for the per-frame cooking steps to add up to 1; ApplyCookingEffect
    /// divides each frame's deltaTime by it.
    /// </summary>
    public float CookingDuration = 10f;
    private EumsikJojulja EumsikJojulja;

    public Transform tool;
    public Collider ButtonCollider;
    public GiguBupoom ComponentToAttach;

    private MTouch touch;

    /// <summary>
    /// Set true by OnFoodGameObjectSpawned; while true, Update cooks the food and BoilingPercentage
    /// rises.
    /// </summary>
    public bool isButtonPshd = false;

    private float pshdPosY;
    private float origPosY;

    public GiguHyogwa CookingEffect;
    /// <summary>
    /// Kept in the range 0 to 1 by updateBoilingPercentage.
    /// </summary>
    public float BoilingPercentage;
    private float startTime = 0f;
    public Color tgcolor;

    public ParticleSystem[] BoilParticles;
    public SoriJeryo boilingAudio;

    void Start()
    {
        isButtonPshd = false;
        pshdPosY = origPosY - 0.0004f;

        EumsikJojulja = Singleton<EumsikJojulja>.Instance;
        // These handlers must be removed in OnDestroy so the singleton does not call into a
        // destroyed component.
        EumsikJojulja.OnFoodGameObjectSpawned += OnFoodGameObjectSpawned;
        EumsikJojulja.OnLiquidObjectSpawned += OnLiquidObjectSpawned;

        // A value of -1 means no automatic import; any other value is passed on as the tray food
        // to spawn, and SpawnFoodCo then places it on the tool.
        if (Singleton<GiguLoader>.Instance.autoFoodImport != -1){
          Singleton<SunbanJojulja>.Instance.SpawnTrayFood(Singleton<GiguLoader>.Instance.autoFoodImport);
          StartCoroutine(SpawnFoodCo());
        }
    }
    /// <summary>
    /// The null check covers destruction before Start ran. The boiling loop is muted so it does not
    /// keep playing after the tool is gone.
    /// </summary>
    void OnDestroy()
    {
        if (EumsikJojulja != null) {
            EumsikJojulja.OnFoodGameObjectSpawned -= OnFoodGameObjectSpawned;
            EumsikJojulja.OnLiquidObjectSpawned -= OnLiquidObjectSpawned;
        }
        boilingAudio.Source.volume = 0;
    }
    void OnFoodGameObjectSpawned(EumsikMulchae fgo)
    {
        StartCoroutine(SpawnFoodDelay(fgo));
        // Latches on at the first spawned solid food and stays on for later ones.
        if(!isButtonPshd){
            isButtonPshd = true;
        }
    }
    void OnLiquidObjectSpawned(LiquidFoodGameObject fgo)
    {
        // Runs only when the table holds exactly one liquid. A new instance in tgcolor is added,
        // takes the spawned liquid's cooking state, and starts with Boiled 5 and Heat 1.
        if (Singleton<EumsikJojulja>.Instance.tableLiquidFood.Count == 1) {
            LiquidFoodInstance lfoodInstance = new LiquidFoodInstance(tgcolor);
            Singleton<EumsikJojulja>.Instance.addTableLiquid(lfoodInstance);
            lfoodInstance.AddCookingStateFromLqdFoodinst(fgo.Instance);
            lfoodInstance.Boiled = 5;
            lfoodInstance.Heat = 1;
        }
    }
    /// <summary>
    /// Moves 0.01 per frame, not per second. From 0 it reaches 1 after 100 pressed frames, and a
    /// step from 0.995 gives 1.005, which is clamped to 1.
    /// </summary>
    void updateBoilingPercentage()
    {
        float percentage = BoilingPercentage;
        if(isButtonPshd){
            percentage = percentage + 0.01f;
        }else{
            percentage = percentage - 0.01f;
        }
        BoilingPercentage = Mathf.Clamp(percentage, 0f, 1f);
    }
    void Update()
    {
        updateBoilingPercentage();
        // Re-applies tgcolor every frame, but only while exactly one table liquid exists.
        if (Singleton<EumsikJojulja>.Instance.tableLiquidFood.Count == 1) {
            Singleton<EumsikJojulja>.Instance.tableLiquidFood[0].SetColor(tgcolor);
        }
        if(isButtonPshd){
            ApplyCookingEffect();
        }
        // PlayLoop is handed the current handle and returns the one to keep, so the field is
        // reassigned each frame instead of starting a new loop.
        boilingAudio = Singleton<SoriJojulja>.Instance.PlayLoop(Singleton<PicaSoriJungsim>.Instance.BoilingWaterLoop, boilingAudio, 0.6f, 1.0f);
    }

    protected void ApplyCookingEffect()
    {
        // The frame's share of CookingDuration. At 60 fps with the default 10 s, each frame adds
        // about 0.00167, so 10 s of contact sums to 1.
        float deltaTime = Time.deltaTime / CookingDuration;
        foreach(EumsikGakChae instance in EumsikJojulja.activeFood)
        {

            if (instance.Object == null)
            {
                // A destroyed food object is skipped.
                continue;
            }
            // Solid food counts as in the tool when it is less than 1 unit above the tool's
            // position; each hit also gets the boiled tint.
            if(instance.Object.transform.position.y < tool.position.y + 1){
                instance.RootApplyToolEffect(deltaTime, CookingEffect);
                instance.AddBoiledColor();

            }
        }
        foreach(LiquidFoodInstance lqdInstance in EumsikJojulja.tableLiquidFood)
        {
            if (lqdInstance.Object == null)
            {
                continue;
            }
            // Liquids use a tighter limit of 0.1 units above the tool.
            if(lqdInstance.Object.transform.position.y < tool.position.y + 0.1f){
                Debug.Log(CookingEffect);
                lqdInstance.RootApplyToolEffect(deltaTime, CookingEffect);
            }
        }
    }
    /// <summary>
    /// Waits three end-of-frame points before adding NambiEumsik to the spawned object.
    /// </summary>
    IEnumerator SpawnFoodDelay(EumsikMulchae fgo)
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        fgo.gameObject.AddComponent<NambiEumsik>();
    }
    /// <summary>
    /// Waits two frames so the tray food spawned in Start exists. Then each table food, and the
    /// first table liquid, is moved to the tool's spawn position and its drag is released there.
    /// </summary>
    IEnumerator SpawnFoodCo()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        if(Singleton<EumsikJojulja>.Instance.tableFood.Count > 0){
          foreach (EumsikGakChae food in Singleton<EumsikJojulja>.Instance.tableFood)
          {
              food.Object.trans.position = Singleton<GiguJojulja>.Instance.spawnPos.position;
              food.Object.drag.ReleaseTouch(false);
          }
        }
        if(Singleton<EumsikJojulja>.Instance.tableLiquidFood.Count > 0){
          LiquidFoodInstance liquid = Singleton<EumsikJojulja>.Instance.tableLiquidFood[0];
          liquid.Object.trans.position = Singleton<GiguJojulja>.Instance.spawnPos.position;
          liquid.Object.drag.ReleaseTouch(false);
        }
        yield return null;
    }
}
