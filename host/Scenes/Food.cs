using UnityEngine;

/// <summary>
/// The food's parts of the scenes: the dining table's markers, the fridge with its shelf slots, the
/// food registry (EumsikJojulja) with its materials and blueprints, and the cutting board ("doma").
/// </summary>
public static partial class Scenes
{
    // Shelf food meshes are boxes of this size; their scale at the table, on the board and in the
    // other tools comes from the blueprint.
    const float FoodSize = 0.03f;

    /// <summary>
    /// A blueprint with blank box meshes and blank textures (registered under "Food/NAME").
    /// </summary>
    public static EumsikBoksa Blueprint(EumsikJongryu type, Color liquidColor)
    {
        EumsikBoksa b = ScriptableObject.CreateInstance<EumsikBoksa>();
        b.name = type.ToString();
        b.Type = type;
        b.Scale = 8f;
        b.JubangScale = 8f;
        b.SikdangScale = 8f;
        b.DomaScale = 6f;
        b.ColMeshSCale = 1f;
        b.SikdangColMeshScale = Vector3.one;
        b.LiquidColor = liquidColor;
        b.DisplayMesh = BoxMesh(new Vector3(FoodSize, FoodSize * 0.6f, FoodSize));
        b.HullMesh = Quad(FoodSize, FoodSize);
        b.Texture = ProxyTex(type + "");
        b.BakedTexture = ProxyTex(type + "_baked");
        b.FryedTexture = ProxyTex(type + "_fryed");
        b.DeepFryedTexture = ProxyTex(type + "_deepfryed");
        return b;
    }

    static ProxyTexture ProxyTex(string name)
    {
        ProxyTexture p = ScriptableObject.CreateInstance<ProxyTexture>();
        p.name = name;
        p.DefaultResTexture = "Food/" + name;
        Engine.RegisterResource(p.DefaultResTexture, Tex(name));
        return p;
    }

    /// <summary>
    /// The food registry, the table's markers and the fridge (NangJangJojulja) with ten shelf slots:
    /// seven kinds always there, an extra food unlocked by an ad (ExFoodNum 1), the gift's extra
    /// food (ExFoodNum 0) and a morning-set item.
    /// </summary>
    static partial void UiDining()
    {
        EumsikJojulja food = Go("EumsikJojulja").AddComponent<EumsikJojulja>();
        food.FoodFrontMaterial = Mat("FoodFront", Color.white);
        food.Liquid = Mat("Liquid", Color.white);

        // The table top the food falls on (y), and its depth (z) where a dropped food is put.
        Go("GroundMarker", null, new Vector3(0f, 0.55f, 0.3f)).AddComponent<GroundMarker>();
        Go("LeftWallMarker", null, new Vector3(-2.4f, 0.55f, 0.3f)).AddComponent<LeftWallMarker>();
        Go("RightWallMarker", null, new Vector3(2.4f, 0.55f, 0.3f)).AddComponent<RightWallMarker>();
        Go("DiningTable", null, new Vector3(0f, 0.5f, 0.3f));   // blank: the table top is the marker

        // The fridge: left of the view, below the GUI's home and share buttons; its Start puts it
        // 0.8 before the camera (z -7.2), and it slides 0.2 nearer when open.
        GameObject root = Go("NangJangJojulja", null, new Vector3(-0.13f, 1.48f, -7.2f));
        NangJangJojulja fridge = root.AddComponent<NangJangJojulja>();
        fridge.SlideOutDist = -0.2f;
        fridge.CameraScroll = 0f;
        fridge.MaxScrollY = 0.1f;
        fridge.FridgeBody = Go("FridgeBody", root);
        Vector3 front = new Vector3(0.2f, 0.16f, 0.02f);
        fridge.col = Box(Go("FridgeCol", root), front, new Vector3(0f, 0f, 0.01f));
        fridge.FridgeArea = Box(Go("FridgeArea", root), front, new Vector3(0f, 0f, 0.01f));
        fridge.FridgeOpenArea = Box(Go("FridgeOpenArea", root), front, new Vector3(0f, 0f, 0.01f));

        GameObject shelfFood = Prefab("FridgeFood");
        shelfFood.AddComponent<BoxCollider>();
        shelfFood.AddComponent<NangjangEumsik>();
        shelfFood.AddComponent<NangjangDragable>();
        fridge.FridgeFoodPrefab = shelfFood;

        GameObject adButton = Prefab("PlayAdsButton");
        Box(adButton, new Vector3(2f, 2f, 0.5f));
        PlayAdsButton play = adButton.AddComponent<PlayAdsButton>();
        play.anim = adButton.AddComponent<Animation>();
        Clip(play.anim, "buttonPlayAdsAnim", 0.5f);
        fridge.PlayAdsButton = adButton;

        GameObject spawners = Go("FoodSpawnerRoot", root);
        fridge.FoodSpawnerRoot = spawners;
        Shelf(spawners, "POTATO", 0, 0, Blueprint(EumsikJongryu.POTATO, new Color(0.9f, 0.8f, 0.5f)));
        Shelf(spawners, "CARROT", 1, 0, Blueprint(EumsikJongryu.CARROT, new Color(1f, 0.5f, 0f)));
        Shelf(spawners, "TOMATO", 2, 0, Blueprint(EumsikJongryu.TOMATO, Color.red));
        Shelf(spawners, "EGG", 3, 0, Blueprint(EumsikJongryu.EGG, Color.yellow));
        Shelf(spawners, "STEAK", 0, 1, Blueprint(EumsikJongryu.STEAK, new Color(0.5f, 0.2f, 0.1f)));
        Shelf(spawners, "ONION", 1, 1, Blueprint(EumsikJongryu.ONION, Color.white));
        Shelf(spawners, "BANANA", 2, 1, Blueprint(EumsikJongryu.BANANA, Color.yellow));
        NangjangEumsikSpawner adFood = Shelf(spawners, "ORANGE", 3, 1, Blueprint(EumsikJongryu.ORANGE, new Color(1f, 0.6f, 0f)));
        adFood.isExFood = true;
        adFood.ExFoodNum = 1;
        Shelf(spawners, "STRAWBERRY", 0, 2, Blueprint(EumsikJongryu.STRAWBERRY, Color.magenta)).isExFood = true;
        Shelf(spawners, "BREAD", 1, 2, Blueprint(EumsikJongryu.BREAD, new Color(0.8f, 0.6f, 0.3f))).isMorningSet = true;
    }

    /// <summary>
    /// A shelf slot "shelf_NAME" at column c (0..3) and row r (0..2, 0 at the top).
    /// </summary>
    static NangjangEumsikSpawner Shelf(GameObject parent, string name, int c, int r, EumsikBoksa blueprint)
    {
        NangjangEumsikSpawner slot = Go("shelf_" + name, parent, new Vector3(-0.06f + 0.04f * c, 0.06f - 0.04f * r, 0f)).AddComponent<NangjangEumsikSpawner>();
        slot.EumsikBoksa = blueprint;
        return slot;
    }

    /// <summary>
    /// The cutting board (tool scene 4, around (140,0,0)): the board "domaBoard" at y 0.5, its
    /// camera looking down at 50 degrees, the knife (CalJojulja) and its limit particle. Foods are
    /// cut, not dragged (AllowFoodDrag off).
    /// </summary>
    [Scene("doma")]
    static void Doma()
    {
        Vector3 centre = new Vector3(140f, 0f, 0f);
        GameObject root = Go("Doma", null, centre);
        GiguJojulja tool = root.AddComponent<GiguJojulja>();

        GameObject cam = Go("domaCam", null, centre + new Vector3(0f, 4f, -3f));
        cam.transform.rotation = Quaternion.Euler(50f, 0f, 0f);
        Cam(cam, 30f, 0f).enabled = false;
        CamAdPosition camPos = cam.AddComponent<CamAdPosition>();
        camPos.AdPosition = camPos.DefPosition = cam.transform.position;
        tool.targetCam = cam.transform;

        GameObject board = Go("domaBoard", root, new Vector3(0f, 0.5f, 0f));
        Box(board, new Vector3(1.6f, 0.05f, 1f), new Vector3(0f, -0.025f, 0f));
        tool.tool = board.transform;
        tool.toolGigu = Go("domaGigu", root, new Vector3(0f, 0.5f, 0f)).transform;
        tool.spawnPos = Go("domaSpawnPos", root, new Vector3(0f, 0.9f, 0f)).transform;
        tool.isDoma = true;
        tool.sliceLimit = true;
        tool.AllowFoodDrag = false;
        tool.NotAllowLiquid = true;
        tool.toolRadius = 0.6f;
        tool.GroundDepth = 4.6f;
        tool.foodScale = 1f;
        tool.TrayItemThresholdOffset = 0.2f;

        CalJojulja knife = Go("CalJojulja", root).AddComponent<CalJojulja>();
        knife.limitParticle = Go("limitParticle", root, new Vector3(0f, 0.6f, 0f)).AddComponent<ParticleSystem>();
        knife.SwishEffect = Go("SwishEffect", root).transform;
        knife.domaTransform = board.transform;
    }
}
