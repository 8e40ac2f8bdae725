/*
 * Drives the start scene. Start wires touch handlers for the start button and the cross-promotion
 * panels, fades in from white with music, and shows the cross-promotion panel shortly after.
 * Update pulses the alpha of TableAddObj's material and quits on Escape. Tapping start sets the
 * character, plays the table "touch" animations, fades to white and loads the DaeGi level. The
 * promotion buttons open store listings, and the exit buttons hide their panels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Scene__SeonTak : MonoBehaviour
{
    [SerializeField]
    GameObject startButton;
    public GameObject crossPromotion;
    public GameObject crossPromotionIcon;
    public GameObject crossPromotionList;
    public GameObject rateUsIcon;
    public FadingJojulja FadingJojulja;
    /// <summary>
    /// Table and TableAdd each need an Animation with a "touch" clip. TableAddObj needs a Renderer
    /// for the pulse.
    /// </summary>
    public Transform Table, TableAdd, TableAddObj;
    /// <summary>
    /// Comes from Renderer.material, which gives a per-object copy, so the pulse changes only this
    /// object.
    /// </summary>
    Material TableAddMtl;
    float pulseTime = 0f;
    public AudioSource audiosource;
    bool OnCrossPromoList = false;
    
    bool OnCrossPromo = true;


    private void Start()
    {
        InitializeScene();
        StartCoroutine(SwitchDelayedClear());
        // The material is fetched in Start, before the first Update, which reads it every frame.
        TableAddMtl = TableAddObj.GetComponent<Renderer>().material;
    }

    public void InitializeScene()
    {
        // Handlers are added with +=, so calling InitializeScene a second time would subscribe
        // each one again and run each action twice per tap.
        startButton.GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchStartButton;
        crossPromotion.GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchCrossPromotion;
        // Child indexes are tied to the hierarchy. Child 0 of crossPromotion and child 0 of the
        // list are the exit buttons, and children 0 to 6 of the list's child 1 map in order to
        // buttons A to G. Reordering them in the scene rebinds these handlers.
        crossPromotion.transform.GetChild(0).GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchCrossPromotionExitButton;
        crossPromotionIcon.GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchCrossPromotionList;
        rateUsIcon.GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchRateUsPromotion;
        crossPromotionList.transform.GetChild(0).GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchCrossPromotionListExitButton;
        crossPromotionList.transform.GetChild(1).transform.GetChild(0).GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchCrossPromotionListButtonA;
        crossPromotionList.transform.GetChild(1).transform.GetChild(1).GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchCrossPromotionListButtonB;
        crossPromotionList.transform.GetChild(1).transform.GetChild(2).GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchCrossPromotionListButtonC;
        crossPromotionList.transform.GetChild(1).transform.GetChild(3).GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchCrossPromotionListButtonD;
        crossPromotionList.transform.GetChild(1).transform.GetChild(4).GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchCrossPromotionListButtonE;
        crossPromotionList.transform.GetChild(1).transform.GetChild(5).GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchCrossPromotionListButtonF;
        crossPromotionList.transform.GetChild(1).transform.GetChild(6).GetComponent<UnityInputDetectorBehaviour>().OnTouch += OnTouchCrossPromotionListButtonG;
    }
    void Update() {

        pulseTime += Time.deltaTime;
       
        // |sin(2t)| halved keeps alpha between 0 and 0.5, with a period of about 1.571 s. For
        // example, at t = 0.785 s, sin(1.57) ≈ 1 gives 0.5, and at t = 1.571 s alpha is back to 0.
        float cAlpha = Mathf.Abs(Mathf.Sin(pulseTime * 2)) * 0.5f;
        Color newColor = TableAddMtl.color;

        newColor.a = cAlpha;
        TableAddMtl.color = newColor;
        // Unity reports the Android back key as Escape, so back on this screen quits the
        // application.
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();


    }
    /// <summary>
    /// Opens a store listing through Application.OpenURL.
    /// </summary>
    void OnTouchRateUsPromotion(UnityInputDetectorTouch touch)
    {
        Application.OpenURL("market://details?id=com.Dormevik.DormevikKitchen");
        Debug.Log("donut");
    }
    void OnTouchCrossPromotion(UnityInputDetectorTouch touch)
    {
        Application.OpenURL("market://details?id=com.Dormevik.DormevikHospital");
        Debug.Log("chocolateOpen");
    }
    void OnTouchCrossPromotionExitButton(UnityInputDetectorTouch touch)
    {
        // Once hidden, the panel is shown again only by OnPromoDelayed, which runs from Start.
        crossPromotion.gameObject.SetActive(false);
        OnCrossPromo = false;
    }
    void OnTouchCrossPromotionList(UnityInputDetectorTouch touch)
    {
        crossPromotionList.gameObject.SetActive(true);
        OnCrossPromoList = true;
    }
    void OnTouchCrossPromotionListExitButton(UnityInputDetectorTouch touch)
    {
        crossPromotionList.gameObject.SetActive(false);
        OnCrossPromoList = false;
    }
    /// <summary>
    /// Buttons A to G each open one store listing through Application.OpenURL.
    /// </summary>
    void OnTouchCrossPromotionListButtonA(UnityInputDetectorTouch touch)
    {
        Application.OpenURL("market://details?id=com.Dormevik.DormevikKitchen");
        Debug.Log("kitchenOpen");
    }
    void OnTouchCrossPromotionListButtonB(UnityInputDetectorTouch touch)
    {
        Application.OpenURL("market://details?id=com.Dormevik.DormevikBakery");
        Debug.Log("bakeryOpen");
    }
    void OnTouchCrossPromotionListButtonC(UnityInputDetectorTouch touch)
    {
        Application.OpenURL("market://details?id=com.Dormevik.DormevikDonut");
        Debug.Log("donutOpen");
    }
    void OnTouchCrossPromotionListButtonD(UnityInputDetectorTouch touch)
    {
        Application.OpenURL("market://details?id=com.Dormevik.Chocolate");
        Debug.Log("chocolateOpen");
    }
    void OnTouchCrossPromotionListButtonE(UnityInputDetectorTouch touch)
    {
        Application.OpenURL("market://details?id=com.Dormevik.DormevikLollipop");
        Debug.Log("chocolateOpen");
    }
    void OnTouchCrossPromotionListButtonF(UnityInputDetectorTouch touch)
    {
        Application.OpenURL("market://details?id=com.Dormevik.DormevikCandy");
        Debug.Log("chocolateOpen");
    }
    void OnTouchCrossPromotionListButtonG(UnityInputDetectorTouch touch)
    {
        Application.OpenURL("market://details?id=com.Dormevik.DormevikCottonCandy");
        Debug.Log("cottoncandyOpen");
    }
    void OnTouchStartButton(UnityInputDetectorTouch touch)
    {
        // The character is stored in a static field before the level loads, so the choice outlives
        // the scene change.
        JuingongBurugi.CharacterToLoad = Character.JUDY;
        
        StartCoroutine(SwitchSceneDelayed());
        Singleton<SoriJojulja>.Instance.PlayEffect(Singleton<PicaSoriJungsim>.Instance.Start, 1.0f, 1f);
    }

    public void FadeToBlack()
    {
        this.FadingJojulja.FadeToBlack();
    }

    public void FadeToWhite()
    {
        this.FadingJojulja.FadeToWhite();
    }

    /// <summary>
    /// Fades in from white and starts the audio. After 0.5 s it sets the fader's SpriteRenderer
    /// back to opaque white and starts OnPromoDelayed, so the promo panel appears about one second
    /// after Start. The fader must carry a SpriteRenderer.
    /// </summary>
    IEnumerator SwitchDelayedClear()
    {
        this.FadingJojulja.FadeToClearFromWhite();
        audiosource.Play();
        yield return new WaitForSeconds(0.5f);
        this.FadingJojulja.GetComponent<SpriteRenderer>().color = Color.white;
        StartCoroutine(OnPromoDelayed());
        

        yield return null;
    }
    IEnumerator SwitchSceneDelayed()
    {

        Animation tableAnim = Table.GetComponent<Animation>();
        Animation tableAddAnim = TableAdd.GetComponent<Animation>();
        tableAnim.Play("touch");
        tableAddAnim.Play("touch");
        // The wait uses only the Table clip's length.
        yield return new WaitForSeconds(tableAnim.GetClip("touch").length);

        FadeToWhite();
        // The half-second lets the white fade cover the screen before LoadNewScene, and the fade
        // back is requested right after.
        yield return new WaitForSeconds(0.5f);
        LoadNewScene();
        this.FadingJojulja.FadeToClearFromWhite();
    }

    public void LoadNewScene()
    {
        
        // Loads by scene name, so DaeGi must be in the build's scene list.
        Application.LoadLevel("DaeGi");
    }
    IEnumerator OnPromoDelayed()
    {

        yield return new WaitForSeconds(0.5f);
        crossPromotion.gameObject.SetActive(true);
    }

}
