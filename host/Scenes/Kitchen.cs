using UnityEngine;

/// <summary>
/// The kitchen parts of "UI": the kitchen camera and decorations, the kitchen table with its plate
/// and cup prefabs, the tool buttons, the serving tray, and the kitchen's GUI buttons.
/// </summary>
public static partial class Scenes
{
    /// <summary>Kitchen tools in shelf order: tool scene, cutting board, refuses liquids.</summary>
    static readonly (string scene, bool doma, bool limitLiquid)[] KitchenTools =
    {
        ("hurai", false, false), ("nambi", false, false), ("obeun", false, false), ("tuigim", false, true),
        ("doma", true, true), ("deco", false, false), ("jungsugi", false, true), ("jewsergi", false, false),
    };

    static partial void UiKitchen()
    {
        GameObject root = Go("JubangViewRoot", null, new Vector3(30f, 0f, 0f));

        // The camera SceneLoader moves the game camera to (the shell links it to SceneLoader), with
        // the game's wide-screen FOV, far enough back to see the whole kitchen.
        GameObject camGo = Go("jubangCam", null, new Vector3(30f, 1.5f, -10.5f));
        Camera cam = Cam(camGo, 23f, -5f);
        cam.enabled = false;
        CamAdPosition camPos = camGo.AddComponent<CamAdPosition>();
        camPos.AdPosition = camPos.DefPosition = camGo.transform.position;

        JubangViewRootController view = root.AddComponent<JubangViewRootController>();
        view.jubangCam = cam;
        view.deco = Go("deco", root, new Vector3(0f, 3.2f, 1f));
        view.grayDeco = Go("grayDeco", root, new Vector3(0f, 3.2f, 1f));
        // The deco tool's button sits under decoGigu, which the morning set shows or locks.
        view.decoGigu = Go("decoGigu", root);
        view.decoGiguLock = Go("decoGiguLock", root);

        // Kitchen table: plates line up leftwards from JTStuffHolder, 0.22 apart, scaled by 4.
        GameObject table = Go("JubangTable", null, new Vector3(30f, 0.8f, 0f));
        JubangTableController jtc = table.AddComponent<JubangTableController>();
        GameObject holder = Go("JTStuffHolder", table, new Vector3(3f, 0f, 0f));
        holder.transform.localScale = Vector3.one * 4f;
        jtc.JTStuffHolder = holder.transform;
        jtc.PlatePrefab = KitchenPlatePrefab("JubangPlate", false);
        jtc.CupPrefab = KitchenPlatePrefab("JubangCup", true);
        GameObject hint = Go("CheckHint", table);
        JubangViewSelected selected = hint.AddComponent<JubangViewSelected>();
        selected.speed = 5f;
        selected.offset = 1f;
        selected.scale = 1f;
        jtc.CheckHint = hint;

        // Tool buttons on the shelf row, right of the GUI's share button.
        SoriHyogwa release = new SoriHyogwa { clip = Sound("ToolRelease") };
        for (int i = 0; i < KitchenTools.Length; i++)
        {
            var t = KitchenTools[i];
            GameObject b = Go(t.scene + "ToolButton", t.scene == "deco" ? view.decoGigu : root, new Vector3(-2.1f + 0.8f * i, 2.6f, 0f));
            Box(b, new Vector3(0.6f, 0.6f, 0.2f));
            ToolButton tb = b.AddComponent<ToolButton>();
            tb.ToolScene = t.scene;
            tb.isDoma = t.doma;
            tb.limitLiquid = t.limitLiquid;
            tb.jbGiguAni = GiguAni(b);
            tb.releaseSound = release;
        }

        // Serving tray with its two slots, clear of the GUI's deco and share buttons on the left.
        GameObject tray = Go("ServingTray", root, new Vector3(-1.4f, 0.3f, 0f));
        Box(tray, new Vector3(1.8f, 0.5f, 0.3f));
        TrayToolButton ttb = tray.AddComponent<TrayToolButton>();
        ttb.jbGiguAni = GiguAni(tray);
        GameObject trayHint = Go("trayHint", tray, new Vector3(0f, 0f, 0.05f));
        trayHint.AddComponent<MeshFilter>().mesh = Quad(1.8f, 0.5f);
        trayHint.AddComponent<MeshRenderer>().sharedMaterial = Mat("trayHint", Color.white);
        ttb.trayHint = trayHint.transform;
        ttb.slotA = Go("slotA", tray, new Vector3(-0.5f, 0.1f, -0.1f)).transform;
        ttb.slotB = Go("slotB", tray, new Vector3(0.5f, 0.1f, -0.1f)).transform;
    }

    /// <summary>A kitchen-table plate (or cup) prefab: collider, plate, drag, smoke, button and the
    /// clips the tool buttons play on it.</summary>
    static GameObject KitchenPlatePrefab(string name, bool cup)
    {
        GameObject p = Prefab(name);
        Box(p, cup ? new Vector3(0.1f, 0.15f, 0.1f) : new Vector3(0.2f, 0.1f, 0.2f));
        JubangPlate plate = p.AddComponent<JubangPlate>();
        p.AddComponent<JubangPlateDrag>().isCup = cup;
        p.AddComponent<JubangPlateSmoke>();
        p.AddComponent<JubangPlateButton>();
        Animation anim = p.AddComponent<Animation>();
        Clip(anim, "jubangplate", 1f);
        Clip(anim, "jubangcup", 1f);
        if (cup)
        {
            GameObject water = Go("cupWater", p, new Vector3(0f, 0.02f, 0f));
            water.AddComponent<MeshFilter>().mesh = BoxMesh(new Vector3(0.08f, 0.1f, 0.08f));
            plate.cupWater = water.AddComponent<MeshRenderer>();
            plate.cupWater.sharedMaterial = Mat("cupWater", Color.clear);
        }
        return p;
    }

    /// <summary>A tool icon's highlight: an Animation with the highlight and idle clips.</summary>
    static JubangGiguAni GiguAni(GameObject go)
    {
        Animation anim = go.AddComponent<Animation>();
        Clip(anim, "giguAni", 0.5f);
        Clip(anim, "giguIdle", 1f);
        JubangGiguAni ani = go.AddComponent<JubangGiguAni>();
        ani.anim = anim;
        return ani;
    }

    static partial void UiLinkKitchen()
    {
        // The kitchen's GUI buttons, on the shell's GameObjects (with their colliders) named after
        // GuiJojulja's fields.
        GameObject deco = Find("plateDeCoButton");
        plateDeCoButton decoButton = deco.AddComponent<plateDeCoButton>();
        decoButton.anim = ButtonAnim(deco);
        decoButton.hintButton = Go("hintButton", deco).transform;
        decoButton.hintButton.gameObject.AddComponent<SpriteRenderer>();
        Find("plateDoneButton").AddComponent<plateDoneButton>();
        Find("moveToJubangButton").AddComponent<MoveToJubangButton>();
    }
}
