using System.Reflection;
using UnityEngine;

/// <summary>
/// The app shell's scenes: the splash, the title ("Doip"), the loading scene ("DaeGi"), and the
/// managers, cameras and GUI of the main scene "UI". GUI buttons sit on the plane 0.3 in front of the
/// GUI camera (z = -9.7), where the view spans y 100 +- 0.173; the shop and its exit are GUIButtons,
/// which look through the tray camera, so they ride on it, 1 unit in front.
/// </summary>
public static partial class Scenes
{
    const float GuiZ = -9.7f;

    // ---- shared pieces ----

    /// <summary>A white full-screen sprite just in front of the camera, with FadingJojulja.</summary>
    static FadingJojulja Fader(string name, Camera cam, bool white)
    {
        GameObject go = Go(name, cam.gameObject, new Vector3(0f, 0f, cam.nearClipPlane + 0.01f));
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        sprite.color = Color.white;
        sprite.enabled = white;
        return go.AddComponent<FadingJojulja>();
    }

    static Camera MainCam(string name, Vector3 pos, float fov)
    {
        GameObject go = Go(name, null, pos);
        go.tag = "MainCamera";
        return Cam(go, fov, 0f);
    }

    /// <summary>Every SoriHyogwa of the sound bank, as a blank clip named after its field.</summary>
    static void SoundBank(GameObject go)
    {
        go.AddComponent<SoriJojulja>();
        PicaSoriJungsim bank = go.AddComponent<PicaSoriJungsim>();
        foreach (FieldInfo f in typeof(PicaSoriJungsim).GetFields())
            if (f.FieldType == typeof(SoriHyogwa)) f.SetValue(bank, new SoriHyogwa { clip = Sound(f.Name) });
    }

    static GameObject Detector(string name, GameObject parent, Vector3 localPos, Vector3 size)
    {
        GameObject go = Go(name, parent, localPos);
        Box(go, size);
        go.AddComponent<UnityInputDetectorBehaviour>();
        return go;
    }

    static Animation ButtonAnim(GameObject go)
    {
        Animation anim = go.AddComponent<Animation>();
        Clip(anim, "buttonAnimNormal", 0.2f);
        Clip(anim, "buttonAnimIdle", 0.5f);
        return anim;
    }

    static GameObject GuiButton(string name, float x, float y, bool active)
    {
        GameObject go = Go(name, null, new Vector3(x, y, GuiZ));
        Box(go, new Vector3(0.04f, 0.04f, 0.01f));
        go.SetActive(active);
        return go;
    }

    // ---- scenes ----

    /// <summary>Fades in from white, waits 2 s, fades to white and loads "Doip".</summary>
    [Scene("Splash")]
    static void Splash()
    {
        Camera cam = MainCam("SplashCamera", new Vector3(0f, 0f, -10f), 60f);
        Go("LoadDoipScene").AddComponent<LoadDoipScene>().FadingJojulja = Fader("Fader", cam, true);
    }

    /// <summary>The title: start button, cross-promotion popup, icon and list, rate-us icon.</summary>
    [Scene("Doip")]
    static void Doip()
    {
        Camera cam = MainCam("TitleCamera", new Vector3(0f, 0f, -10f), 60f);
        SoundBank(Go("SoriJojulja"));

        GameObject title = Go("SeonTak");
        AudioSource music = title.AddComponent<AudioSource>();
        music.clip = Sound("TitleMusic", 60f);
        music.loop = true;
        Scene__SeonTak seonTak = title.AddComponent<Scene__SeonTak>();
        seonTak.audiosource = music;
        seonTak.FadingJojulja = Fader("Fader", cam, true);

        GameObject table = Go("Table", null, new Vector3(0f, -1f, 1f));
        Clip(table.AddComponent<Animation>(), "touch", 0.6f);
        GameObject tableAdd = Go("TableAdd", table, Vector3.zero);
        Clip(tableAdd.AddComponent<Animation>(), "touch", 0.6f);
        GameObject tableAddObj = Go("TableAddObj", tableAdd, Vector3.zero);
        tableAddObj.AddComponent<MeshFilter>().sharedMesh = Quad(6f, 2f);
        tableAddObj.AddComponent<MeshRenderer>().sharedMaterial = Mat("TableAdd", Color.white);
        seonTak.Table = table.transform;
        seonTak.TableAdd = tableAdd.transform;
        seonTak.TableAddObj = tableAddObj.transform;

        GameObject start = Detector("startButton", null, new Vector3(0f, -3f, 0f), new Vector3(3f, 1f, 0.1f));
        typeof(Scene__SeonTak).GetField("startButton", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(seonTak, start);
        seonTak.crossPromotionIcon = Detector("crossPromotionIcon", null, new Vector3(-7f, 3.5f, 0f), new Vector3(1.5f, 1.5f, 0.1f));
        seonTak.rateUsIcon = Detector("rateUsIcon", null, new Vector3(7f, 3.5f, 0f), new Vector3(1.5f, 1.5f, 0.1f));

        // The popup (inactive until about 1 s in) and its exit, child 0.
        GameObject promo = Detector("crossPromotion", null, new Vector3(0f, 1f, -1f), new Vector3(8f, 3.5f, 0.1f));
        Detector("crossPromotionExit", promo, new Vector3(3.6f, 1.4f, -0.1f), new Vector3(0.6f, 0.6f, 0.1f));
        promo.SetActive(false);
        seonTak.crossPromotion = promo;

        // The list: child 0 its exit, child 1 the seven store buttons. Its own collider keeps
        // presses on it from reaching what lies behind.
        GameObject list = Go("crossPromotionList", null, new Vector3(0f, 1f, -2f));
        Box(list, new Vector3(10f, 4f, 0.1f));
        Detector("crossPromotionListExit", list, new Vector3(4.5f, 1.6f, -0.1f), new Vector3(0.6f, 0.6f, 0.1f));
        GameObject buttons = Go("crossPromotionListButtons", list, new Vector3(0f, 0f, -0.1f));
        for (int i = 0; i < 7; i++)
            Detector("listButton" + (i + 1), buttons, new Vector3(-3.9f + 1.3f * i, -0.3f, 0f), new Vector3(1f, 1f, 0.1f));
        list.SetActive(false);
        seonTak.crossPromotionList = list;
    }

    /// <summary>The loading scene: Loading on the fader's own object.</summary>
    [Scene("DaeGi")]
    static void DaeGi()
    {
        Camera cam = MainCam("LoadingCamera", new Vector3(0f, 0f, -10f), 60f);
        FadingJojulja fader = Fader("Fader", cam, true);
        Loading loading = fader.gameObject.AddComponent<Loading>();
        loading.loadingObjectAnimation = Go("LoadingIcon").AddComponent<Animation>();
        Clip(loading.loadingObjectAnimation, "loading", 1f);
    }

    // ---- "UI": managers, cameras, GUI ----

    static partial void UiManagers()
    {
        // TouchSystem first, so its Update hands out the frame's touches before the others run.
        Go("TouchSystem").AddComponent<TouchSystem>();
        // These three keep their own objects alive across loads (DontDestroyOnLoad).
        Go("LocalDataController").AddComponent<LocalDataController>();
        Go("AdmobJojulja").AddComponent<AdmobJojulja>();
        Go("AdmobJojuljaBanner").AddComponent<AdmobJojuljaBanner>();
        Go("UnityAdsJojulja").AddComponent<UnityAdsJojulja>();
        Go("PicaJojulja").AddComponent<PicaJojulja>();
        Go("DataJaryo").AddComponent<DataJaryo>();
        Go("ShareJojulja").AddComponent<ShareJojulja>();
        SoundBank(Go("SoriJojulja"));

        GameObject hub = Go("ParticleHub");
        ParticleHub particles = hub.AddComponent<ParticleHub>();
        foreach (FieldInfo f in typeof(ParticleHub).GetFields())
        {
            if (f.FieldType != typeof(ParticleHubEffect)) continue;
            GameObject fx = Go(f.Name, hub, Vector3.zero);
            f.SetValue(particles, new ParticleHubEffect { particles = fx.AddComponent<ParticleSystem>(), trans = fx.transform });
        }

        // One game camera that SceneLoader moves between the dining room and the kitchen.
        Camera game = MainCam("GameCamera", new Vector3(0f, 1.5f, -8f), 30f);
        game.gameObject.AddComponent<GameCamera>();
        // The dining room's view, with the game's wide-screen FOV (GameCamera.Start).
        GameObject sikdang = Go("sikdangCam", null, new Vector3(0f, 1.5f, -8f));
        Cam(sikdang, 23f, 0f).enabled = false;
        CamAdPosition sikdangPos = sikdang.AddComponent<CamAdPosition>();
        sikdangPos.AdPosition = sikdangPos.DefPosition = sikdang.transform.position;

        GameObject gui = Go("GUICamera", null, new Vector3(0f, 100f, -10f));
        // The buttons are 0.3 in front of it, so its near plane is closer still.
        Cam(gui, 60f, 10f).nearClipPlane = 0.01f;
        gui.AddComponent<GUICamera>();

        GameObject scissor = Prefab("BackScissor");
        Cam(scissor, 60f, -10f);
        Go("FixCamRes").AddComponent<FixCamRes>().m_objBackScissor = scissor;
    }

    static partial void UiGui()
    {
        Camera guiCam = Find("GUICamera").GetComponent<Camera>();
        FadingJojulja sceneFader = Fader("SceneFader", guiCam, true);
        FadingJojulja toolFader = Fader("ToolFader", guiCam, false);

        GuiJojulja gui = Go("GuiJojulja").AddComponent<GuiJojulja>();
        gui.FadingJojulja = sceneFader;

        // The buttons that pin themselves 12% in from the left keep the height given here.
        GameObject home = GuiButton("homeButton", -0.234f, 100.13f, false);
        home.AddComponent<HomeButton>().anim = ButtonAnim(home);
        gui.homeButton = home;

        GameObject back = GuiButton("backButton", -0.234f, 100.13f, false);
        BackButton backButton = back.AddComponent<BackButton>();
        backButton.anim = ButtonAnim(back);
        backButton.trayP = Go("backTray", back, Vector3.zero).transform;
        gui.backButton = back;

        GameObject share = GuiButton("shareButton", -0.234f, 100.07f, true);
        ShareButton shareButton = share.AddComponent<ShareButton>();
        shareButton.col = share.GetComponent<Collider>();
        shareButton.trayP = Go("shareTray", share, Vector3.zero).transform;

        gui.plateDeCoButton = GuiButton("plateDeCoButton", -0.234f, 99.93f, false);
        gui.plateDoneButton = GuiButton("plateDoneButton", -0.234f, 99.99f, false);
        gui.plateBackButton = GuiButton("plateBackButton", -0.18f, 100.02f, false);
        gui.decoSceneButton = GuiButton("decoSceneButton", 0f, 100.13f, false);
        gui.moveToJubangButton = GuiButton("moveToJubangButton", 0.18f, 100f, false);
        gui.trayRootButton = GuiButton("trayRootButton", 0.18f, 99.93f, false);
        gui.parentsLockPopup = Go("parentsLockPopup", null, new Vector3(0f, 100f, -9.75f));
        gui.parentsLockPopup.SetActive(false);
        gui.watchAdUI = Go("watchAdUI", null, new Vector3(0f, 100f, -9.75f));
        gui.watchAdUI.SetActive(false);
        gui.congratsAdUI = Go("congratsAdUI", null, new Vector3(0f, 100f, -9.75f));
        gui.congratsAdUI.SetActive(false);

        // The strip over the banner: BannerBottomBar moves it to the 15% line; it covers what is
        // below.
        GameObject bar = Go("bannerBottomBar", null, new Vector3(0f, 99.85f, GuiZ));
        bar.AddComponent<BannerBottomBar>().SmallCollider = Box(bar, new Vector3(0.62f, 0.052f, 0.01f), new Vector3(0f, -0.026f, 0f));
        bar.SetActive(false);
        gui.bannerBottomBar = bar;

        // Placed in front of the tray camera by UiLinkShell.
        GameObject shopButton = Go("shopButton");
        Box(shopButton, new Vector3(0.05f, 0.05f, 0.01f));
        shopButton.AddComponent<ShopButton>();
        shopButton.SetActive(false);
        gui.shopButton = shopButton;
        gui.shop = Go("shop");
        gui.shop.AddComponent<MeshFilter>().sharedMesh = Quad(1.6f, 1f);
        gui.shop.AddComponent<MeshRenderer>().sharedMaterial = Mat("Shop", Color.white);
        gui.shop.SetActive(false);
        GameObject exit = Go("shopExitButton");
        Box(exit, new Vector3(0.05f, 0.05f, 0.01f));
        exit.AddComponent<ShopExitButton>();
        exit.SetActive(false);
        gui.shopExitButton = exit;

        SceneLoader loader = Go("SceneLoader").AddComponent<SceneLoader>();
        loader.sikdangCam = Find("sikdangCam").GetComponent<Camera>();
        loader.FadingJojulja = sceneFader;

        // Its own fader: SceneLoader's and GiguLoader's SetScene each run on their fader's white.
        GiguLoader tools = Go("GiguLoader").AddComponent<GiguLoader>();
        tools.CharacterViewScene = "Juingong";
        // BackButton loads "JuBang", the name SceneLoader also gives the kitchen.
        tools.JubangScene = "JuBang";
        tools.DefaultScene = "";
        tools.trayRootButton = gui.trayRootButton;
        tools.backButton = back;
        tools.FadingJojulja = toolFader;
    }

    static partial void UiLinkShell()
    {
        SceneLoader loader = Find("SceneLoader").GetComponent<SceneLoader>();
        loader.jubangCam = Find("jubangCam").GetComponent<Camera>();

        // The shop, its button and exit ride on the tray camera (GUIButton's rays come from it).
        GameObject anchor = Object.FindObjectOfType<SunbanCamera>().gameObject;
        Find("shopButton").transform.SetParent(anchor.transform, false);
        Find("shopButton").transform.localPosition = new Vector3(0.2f, 0.12f, 1f);
        Find("shop").transform.SetParent(anchor.transform, false);
        Find("shop").transform.localPosition = new Vector3(0f, 0f, 1.02f);
        Find("shopExitButton").transform.SetParent(anchor.transform, false);
        Find("shopExitButton").transform.localPosition = new Vector3(0.25f, 0.15f, 0.98f);
    }
}
