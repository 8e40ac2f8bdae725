using UnityEngine;

/// <summary>
/// The tray's parts of the scenes: the tray shelf of "UI" (SunbanJojulja, its camera, the tray
/// button) and the tool scenes "hurai", "nambi", "obeun", "tuigim", "deco", "jungsugi" and
/// "jewsergi", each a GiguJojulja root holding its controller and parts.
/// </summary>
public static partial class Scenes
{
    const int TrayLayer = 12;

    /// <summary>
    /// The tray camera is the game camera's own view (LiquidDrag and SunbanJojulja project the
    /// game's touches through it), and the shelf hangs 0.5 before it, where the top edge of the
    /// game's FOV 23 is 0.102 up: closed (0.115 up) it is just above that edge, open (0.08 up) it
    /// is wholly in view.
    /// </summary>
    static partial void UiTray()
    {
        GameObject gameCam = Object.FindObjectOfType<GameCamera>().gameObject;
        gameCam.AddComponent<SunbanCamera>();

        SunbanJojulja tray = Go("SunbanJojulja", gameCam).AddComponent<SunbanJojulja>();
        tray.TrayLayer = TrayLayer;
        GameObject shelf = Go("TrayShelf", tray.gameObject, new Vector3(0f, 0.065f, 0.5f));
        tray.TrayShelf = shelf.transform;
        tray.TrayShelfGeo = Go("TrayShelfGeo", shelf).transform;
        tray.TrayItem = Go("TrayItem", shelf).transform;
        tray.TrayItem.gameObject.AddComponent<MeshFilter>().sharedMesh = Quad(0.3f, 0.025f);
        tray.TrayItem.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Mat("Tray", Color.white);
        tray.TrayItem43 = Go("TrayItem43", shelf).transform;
        tray.TrayItem43.gameObject.AddComponent<MeshFilter>().sharedMesh = Quad(0.22f, 0.025f);
        tray.TrayItem43.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Mat("Tray43", Color.white);
        tray.TrayItem43.gameObject.SetActive(false);
        tray.PlateHolder = Go("PlateHolder", shelf, new Vector3(-0.045f, 0f, -0.002f)).transform;
        tray.TrayStuffHolder = Go("TrayStuffHolder", shelf).transform;
        GameObject trayCol = Go("TrayCollider", shelf);
        tray.TrayCollider = Box(trayCol, new Vector3(0.3f, 0.025f, 0.01f));

        GameObject plate = Prefab("SunbanJubsi");
        plate.layer = TrayLayer;
        plate.AddComponent<SunbanJubsi>();
        plate.AddComponent<MeshFilter>().sharedMesh = Quad(0.04f, 0.02f);
        plate.AddComponent<MeshRenderer>().sharedMaterial = Mat("TrayPlate", Color.white);
        tray.PlatePrefab = plate;
    }

    /// <summary>
    /// The shell's "trayRootButton" becomes the TrayButton; its trayP plays "buttonAnim".
    /// </summary>
    static partial void UiLinkTray()
    {
        GameObject button = Find("trayRootButton");
        TrayButton trayButton = button.AddComponent<TrayButton>();
        trayButton.col = button.GetComponent<Collider>();
        GameObject trayP = Go("trayP", button);
        Clip(trayP.AddComponent<Animation>(), "buttonAnim", 0.3f);
        trayButton.trayP = trayP.transform;
        Find("SunbanJojulja").GetComponent<SunbanJojulja>().TrayButtonCollider = trayButton.col;
    }

    // ---- tool scenes ----

    /// <summary>
    /// Tool scene index sits at (60 + 20 index, 0, 0), as the cutting board (index 4): the root
    /// holds everything (DestroyTool takes it all), the camera looks 50 degrees down from 4 up and 3
    /// back onto the surface ("tool") at y 0.5, 4.6 away (GroundDepth); food drops from 0.9.
    /// </summary>
    static GiguJojulja ToolRoot(string name, int index, out GameObject root)
    {
        root = Go(name, null, new Vector3(60f + 20f * index, 0f, 0f));
        GiguJojulja tool = root.AddComponent<GiguJojulja>();

        GameObject cam = Go(name + "Cam", root, new Vector3(0f, 4f, -3f));
        cam.transform.rotation = Quaternion.Euler(50f, 0f, 0f);
        Cam(cam, 30f, 0f).enabled = false;
        CamAdPosition camPos = cam.AddComponent<CamAdPosition>();
        camPos.AdPosition = camPos.DefPosition = cam.transform.position;
        tool.targetCam = cam.transform;

        GameObject surface = Go(name + "Surface", root, new Vector3(0f, 0.5f, 0f));
        Box(surface, new Vector3(1.2f, 0.05f, 1.2f), new Vector3(0f, -0.025f, 0f));
        tool.tool = surface.transform;
        tool.toolGigu = Go(name + "Gigu", root, new Vector3(0f, 0.5f, 0f)).transform;
        tool.spawnPos = Go(name + "SpawnPos", root, new Vector3(0f, 0.9f, 0f)).transform;
        tool.GroundDepth = 4.6f;
        tool.toolRadius = 0.5f;
        tool.foodScale = 1f;
        tool.TrayItemThresholdOffset = 0.2f;
        return tool;
    }

    /// <summary>
    /// The tool's poured liquid (GiguJojulja.liquid) with its "fill" clip, and the tool's water
    /// mesh as a child when the tool has one (HuraiPanWater, NambiWater, ObeunWater).
    /// </summary>
    static GameObject LiquidPrefab(string name, System.Type waterType)
    {
        GameObject liquid = Prefab(name);
        Box(liquid, new Vector3(0.3f, 0.05f, 0.3f));
        Clip(liquid.AddComponent<Animation>(), "fill", 0.5f);
        liquid.AddComponent<LiquidFoodGameObject>();
        liquid.AddComponent<LiquidDrag>();
        if (waterType != null)
        {
            GameObject waterMesh = Go(name + "Water", liquid);
            SkinnedMeshRenderer skin = waterMesh.AddComponent<SkinnedMeshRenderer>();
            skin.sharedMesh = BoxMesh(new Vector3(0.3f, 0.02f, 0.3f));
            skin.sharedMaterial = Mat(name + "Water", Color.white);
            Component c = waterMesh.AddComponent(waterType);
            if (c is ObeunWater obeunWater)
                obeunWater.topBone = Go(name + "TopBone", waterMesh).transform;
        }
        return liquid;
    }

    /// <summary>The frying pan: the pan is the surface; an egg from a plate is cracked into a fried egg.</summary>
    [Scene("hurai")]
    static void Hurai()
    {
        GiguJojulja tool = ToolRoot("Hurai", 0, out GameObject root);
        tool.liquid = LiquidPrefab("huraiLiquid", typeof(HuraiPanWater));

        FryingPanController pan = Go("FryingPanController", root).AddComponent<FryingPanController>();
        pan.PanTransform = tool.tool;
        pan.PanRadius = 0.5f;
        pan.ComponentToAttach = pan.gameObject.AddComponent<GiguBupoom>();
        pan.CollisionRotationPivot = Go("huraiPivot", root, new Vector3(0f, 0.5f, 0f)).transform;
        pan.CookingEffect = GiguHyogwa.FRYING;
        pan.huraiEggInstance = Blueprint(EumsikJongryu.FRYEGG, Color.yellow);
        GameObject egg = Prefab("huraiEgg");
        Clip(egg.AddComponent<Animation>(), "OpenEgg", 0.5f);
        pan.eggPrefab = egg;
    }

    /// <summary>The pot: its water (BoilWater) takes NambiJojulja.tgcolor.</summary>
    [Scene("nambi")]
    static void Nambi()
    {
        GiguJojulja tool = ToolRoot("Nambi", 1, out GameObject root);
        tool.liquid = LiquidPrefab("nambiLiquid", typeof(NambiWater));

        NambiJojulja pot = Go("NambiJojulja", root).AddComponent<NambiJojulja>();
        pot.tool = tool.tool;
        pot.CookingEffect = GiguHyogwa.BOILING;
        pot.tgcolor = new Color(0.7f, 0.85f, 1f, 0.3f);

        GameObject water = Go("nambiWater", root, new Vector3(0f, 0.6f, 0f));
        water.AddComponent<MeshFilter>().sharedMesh = BoxMesh(new Vector3(1.2f, 0.02f, 1.2f));
        water.AddComponent<MeshRenderer>().sharedMaterial = Mat("NambiWater", Color.white);
        water.AddComponent<BoilWater>();
    }

    /// <summary>
    /// The oven: a body and a hatch (a press on either closes or opens it), and the pan (the
    /// surface) on a slide turned to face the camera, so it comes out 0.25 toward it when open.
    /// </summary>
    [Scene("obeun")]
    static void Obeun()
    {
        GiguJojulja tool = ToolRoot("Obeun", 2, out GameObject root);
        tool.liquid = LiquidPrefab("obeunLiquid", typeof(ObeunWater));
        GameObject slide = Go("obeunSlide", root, new Vector3(0f, 0f, 0.5f));
        slide.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        tool.tool.SetParent(slide.transform, false);
        tool.tool.localPosition = new Vector3(0f, 0.5f, 0f);
        tool.spawnPos.localPosition = new Vector3(0f, 0.9f, 0.25f);

        ObeunJojulja oven = Go("ObeunJojulja", root).AddComponent<ObeunJojulja>();
        oven.ObeunPan = tool.tool;
        GameObject body = Go("obeunBody", root, new Vector3(0f, 0.7f, 0.65f));
        oven.BodyCollider = Box(body, new Vector3(1.4f, 0.4f, 0.3f));
        body.AddComponent<MeshFilter>().sharedMesh = BoxMesh(new Vector3(1.4f, 0.4f, 0.3f));
        body.AddComponent<MeshRenderer>().sharedMaterial = Mat("ObeunBody", Color.white);
        oven.ovenBody = body.transform;
        oven.ovenOffTexture = Tex("ovenOff");
        oven.ovenOnTexture = Tex("ovenOn");
        GameObject hatch = Go("obeunHatch", root, new Vector3(0f, 0.5f, 0.5f));
        oven.HatchCollider = Box(hatch, new Vector3(1.4f, 0.4f, 0.04f), new Vector3(0f, 0.2f, 0f));
        oven.Hatch = hatch.transform;
    }

    /// <summary>
    /// The deep fryer: the oil is the surface (y 0.1, so food rests below the 0.35 at which
    /// TuigimgiEumsik floats it), the on/off button, and the basket with its handle.
    /// </summary>
    [Scene("tuigim")]
    static void Tuigim()
    {
        GiguJojulja tool = ToolRoot("Tuigim", 3, out GameObject root);
        tool.tool.localPosition = new Vector3(0f, 0.1f, 0f);
        tool.toolGigu.localPosition = new Vector3(0f, 0.1f, 0f);

        TuigimgiController fryer = Go("TuigimgiController", root).AddComponent<TuigimgiController>();
        fryer.tool = tool.tool;
        fryer.CookingEffect = GiguHyogwa.DEEP_FRYING;
        fryer.Smoke = Go("tuigimSmoke", root, new Vector3(0f, 0.5f, 0f)).AddComponent<ParticleSystem>();
        GameObject button = Go("tuigimButton", root, new Vector3(0.9f, 0.5f, -0.4f));
        fryer.ButtonCollider = Box(button, new Vector3(0.2f, 0.1f, 0.2f));
        fryer.button = button.transform;

        GameObject basket = Go("DeepFryerBasket", root, new Vector3(0f, 0.1f, 0f));
        Box(basket, new Vector3(0.3f, 0.1f, 0.1f), new Vector3(0.75f, 0.3f, 0.3f));
        basket.AddComponent<DeepFryerBasket>();
    }

    /// <summary>The deco dish with three containers: parsley (three at once), strawberry and kiwi.</summary>
    [Scene("deco")]
    static void Deco()
    {
        GiguJojulja tool = ToolRoot("Deco", 5, out GameObject root);
        tool.liquid = LiquidPrefab("decoLiquid", null);
        Go("DecoDishJojulja", root).AddComponent<DecoDishJojulja>();

        Tong(root, "tongParsley", new Vector3(-0.9f, 0.6f, 0.5f), Blueprint(EumsikJongryu.PARSLEY, Color.green), true);
        Tong(root, "tongStrawberry", new Vector3(0.9f, 0.6f, 0.5f), Blueprint(EumsikJongryu.STRAWBERRY, Color.red), false);
        Tong(root, "tongKiwi", new Vector3(0.9f, 0.6f, 0.1f), Blueprint(EumsikJongryu.KIWI, Color.green), false);
    }

    static void Tong(GameObject root, string name, Vector3 localPos, EumsikBoksa deco, bool isParsley)
    {
        GameObject tong = Go(name, root, localPos);
        tongDecoEumsikSpawner spawner = tong.AddComponent<tongDecoEumsikSpawner>();
        spawner.col = Box(tong, new Vector3(0.3f, 0.2f, 0.3f));
        spawner.decoEumsik = deco;
        spawner.isParsley = isParsley;
    }

    /// <summary>
    /// The water dispenser: its button beside the spout, below the open tray shelf, the stream and
    /// the cup in its holder under the spout.
    /// </summary>
    [Scene("jungsugi")]
    static void Jungsugi()
    {
        ToolRoot("Jungsugi", 6, out GameObject root);
        JungsugiJojulja dispenser = Go("JungsugiJojulja", root).AddComponent<JungsugiJojulja>();
        dispenser.waterColor = new Color(0.7f, 0.85f, 1f, 1f);
        GameObject button = Go("jungsugiButton", root, new Vector3(0.6f, 0.75f, 0.3f));
        dispenser.ButtonCollider = Box(button, new Vector3(0.25f, 0.25f, 0.1f));
        dispenser.Button = Go("jungsugiButtonCap", button, new Vector3(0f, 0f, 0.00847f)).transform;

        JungLiquidStream stream = Go("jungsugiStream", root, new Vector3(0f, 1.3f, 0.2f)).AddComponent<JungLiquidStream>();
        stream.streamParticle = stream.gameObject.AddComponent<ParticleSystem>();
        stream.BottomBone = Go("jungsugiStreamBottom", stream.gameObject, new Vector3(0f, -0.5f, 0f)).transform;
        dispenser.liquidStream = stream;

        JewsergiCup cup = Cup(root, new Vector3(0f, 0.5f, 0.2f), dispenser.waterColor);
        dispenser.jewsergiCup = cup;
        dispenser.cW = cup.cw;
    }

    /// <summary>
    /// The juicer: liquids are poured onto its top (the surface); its stream (LiquidStream) runs
    /// into the cup sitting in it.
    /// </summary>
    [Scene("jewsergi")]
    static void Jewsergi()
    {
        GiguJojulja tool = ToolRoot("Jewsergi", 7, out GameObject root);
        tool.liquid = LiquidPrefab("jewsergiLiquid", null);
        JewsergiJojulja juicer = Go("JewsergiJojulja", root).AddComponent<JewsergiJojulja>();

        LiquidStream stream = Go("jewsergiStream", root, new Vector3(0f, 0.4f, -0.3f)).AddComponent<LiquidStream>();
        stream.streamParticle = stream.gameObject.AddComponent<ParticleSystem>();
        stream.BottomBone = Go("jewsergiStreamBottom", stream.gameObject, new Vector3(0f, -0.3f, 0f)).transform;
        GameObject streamMesh = Go("jewsergiStreamMesh", stream.gameObject);
        SkinnedMeshRenderer skin = streamMesh.AddComponent<SkinnedMeshRenderer>();
        skin.sharedMesh = BoxMesh(new Vector3(0.05f, 0.3f, 0.05f));
        skin.sharedMaterial = Mat("JewsergiStream", Color.white);
        stream.meshTr = streamMesh.transform;
        juicer.liquidStream = stream;

        juicer.cup = Cup(root, new Vector3(0f, 0.1f, -0.4f), Color.white);
        juicer.cup.isInJewSergi = true;
    }

    /// <summary>The cup in its holder, with its water (CupWater) and the water's top bone.</summary>
    static JewsergiCup Cup(GameObject root, Vector3 localPos, Color waterColor)
    {
        GameObject holder = Go("cupHolder", root, localPos);
        GameObject cupGo = Go("JewsergiCup", holder);
        Box(cupGo, new Vector3(0.2f, 0.3f, 0.2f), new Vector3(0f, 0.15f, 0f));
        JewsergiCup cup = cupGo.AddComponent<JewsergiCup>();
        GameObject water = Go("cupWater", cupGo, new Vector3(0f, 0.02f, 0f));
        water.AddComponent<MeshFilter>().sharedMesh = BoxMesh(new Vector3(0.18f, 0.25f, 0.18f));
        water.AddComponent<MeshRenderer>().sharedMaterial = Mat("CupWater", waterColor);
        CupWater cw = water.AddComponent<CupWater>();
        cw.topBone = Go("cupTopBone", water, Vector3.zero).transform;
        cup.cw = cw;
        return cup;
    }
}
