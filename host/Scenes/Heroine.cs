using UnityEngine;

/// <summary>
/// The heroine's scene ("Juingong" = GiguLoader.CharacterViewScene, loaded additively by "UI"): the
/// spawner that loads her prefab from "Character/judy", the dining table's tray and plate holders
/// with the table-cup prefab, the gift box, and the components of the watch-ad and congrats popups.
/// </summary>
public static partial class Scenes
{
    // Her mouth sits 1.1 in front of the dining-room camera (0,1.5,-8): JubangTableCupStraw only
    // drinks when the straw, carried at depth 1.05 by JubangTableCup, comes within 0.095 of it in z.
    public static readonly Vector3 HeroinePos = new Vector3(0f, 1.55f, -6.86f);

    [Scene("Juingong")]
    static void Juingong()
    {
        if (Resources.Load<GameObject>("Character/judy") == null)
        {
            Engine.RegisterResource("Character/judy", JudyPrefab());
        }
        Go("Juingong", null, HeroinePos).AddComponent<JuingongBurugi>();

        // Dining table: the tray (hidden along -z while dishes are served) and the three holders.
        GameObject view = Go("JuingongView");
        JuingongViewJojulja jv = view.AddComponent<JuingongViewJojulja>();
        jv.tray = Go("SikdangTray", view, new Vector3(0f, 0.5f, 0.3f)).transform;
        Box(jv.tray.gameObject, new Vector3(4.5f, 0.05f, 1.2f));
        jv.plateHolderCenter = Go("plateHolderCenter", view, new Vector3(0f, 0.55f, 0.3f)).transform;
        jv.plateHolderA = Go("plateHolderA", view, new Vector3(-1.6f, 0.55f, 0.3f)).transform;
        jv.plateHolderB = Go("plateHolderB", view, new Vector3(1.6f, 0.55f, 0.3f)).transform;
        jv.plateCup = TableCupPrefab();

        // The gift box rests at its holder's origin (DeleteGiftBox puts it back there); its clip
        // holds the box down until DeleteGiftBox stops it.
        GameObject box = Go("GiftBox", Go("GiftBoxHolder", null, new Vector3(2.2f, 2.6f, 0.5f)));
        Box(box, new Vector3(0.5f, 0.5f, 0.5f));
        Clip(box.AddComponent<Animation>(), "giftBoxDown", 1f).wrapMode = WrapMode.ClampForever;
        box.AddComponent<GiftBoxController>();

        PopupParts();
    }

    /// <summary>The heroine: controller, mouth, eyes and neck, and her clips.</summary>
    static GameObject JudyPrefab()
    {
        GameObject judy = Prefab("judy");
        Animation anim = judy.AddComponent<Animation>();
        foreach (string c in new[] { JuingongJojulja.EatClip, JuingongJojulja.MouthOpenClip, JuingongJojulja.MouthCloseClip,
            JuingongJojulja.LookFoodClip, JuingongJojulja.DishClip, JuingongJojulja.HotDishClip, JuingongJojulja.RefuseClip,
            JuingongJojulja.LoveClip, JuingongJojulja.LikeClip, JuingongJojulja.NormalClip, JuingongJojulja.DislikeClip,
            JuingongJojulja.HateClip, JuingongJojulja.SaltyClip, JuingongJojulja.PepperyClip, JuingongJojulja.HotClip,
            JuingongJojulja.SourClip })
        {
            Clip(anim, c, 1f);
        }
        Clip(anim, JuingongJojulja.IdleClip, 2f).wrapMode = WrapMode.Loop;
        Clip(anim, JuingongJojulja.DrinkClip, 0.5f).wrapMode = WrapMode.Loop;

        JuingongJojulja jj = judy.AddComponent<JuingongJojulja>();
        jj.FoodEvaluation = Sheet();

        GameObject mouth = Go("JudyMouth", judy, new Vector3(0f, 0.03f, -0.04f));
        JuingongLip lip = mouth.AddComponent<JuingongLip>();
        lip.mouth = mouth.transform;
        lip.InnerCollider = Box(mouth, new Vector3(0.08f, 0.05f, 0.05f));

        GameObject neck = Go("JudyNeck", judy, new Vector3(0f, 0.02f, 0f));
        GameObject head = Go("JudyHead", neck, new Vector3(0f, 0.04f, 0f));
        JuingongNoonJojulja noon = judy.AddComponent<JuingongNoonJojulja>();
        noon.NeckBone = neck.transform;
        noon.HeadBone = head.transform;
        noon.LeftEye = Go("JudyLeftEye", head, new Vector3(-0.02f, 0.05f, -0.03f)).transform;
        noon.RightEye = Go("JudyRightEye", head, new Vector3(0.02f, 0.05f, -0.03f)).transform;
        noon.EyeLookCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        noon.DepthToCamera = 1.1f;

        HeroinePose pose = judy.AddComponent<HeroinePose>();
        pose.bones = new[] { neck.transform, head.transform, noon.LeftEye, noon.RightEye };
        return judy;
    }

    /// <summary>Her tastes: she refuses eggplant and onion, loves steak and strawberry.</summary>
    static JuingongEumsikPyungga Sheet()
    {
        JuingongEumsikPyungga s = ScriptableObject.CreateInstance<JuingongEumsikPyungga>();
        s.name = "JudyEvaluation";
        s.Potato = 1; s.Banana = 2; s.Carrot = -2; s.Chicken = 3; s.Eggplant = -4; s.Steak = 4; s.Bread = 1;
        s.Corn = 2; s.Fish = 1; s.Meshroom = -3; s.Onion = -4; s.Orange = 2; s.Sausage = 3; s.Shrimp = 2;
        s.Strawberry = 4; s.Tomato = 0; s.Watermelon = 3; s.Zucchini = -1; s.Kiwi = 1; s.Bacon = 3; s.Egg = 1;
        s.fryEgg = 3;
        s.SaltValue = 1; s.PepperValue = 0.5f; s.HotValue = -1; s.SourValue = 0.5f; s.SoyValue = 1;
        s.KetchupValue = 1.5f; s.DressingValue = 1;
        return s;
    }

    /// <summary>The cup a served liquid becomes on the dining table: drag it to her mouth to drink.</summary>
    static GameObject TableCupPrefab()
    {
        GameObject cup = Prefab("TableCup");
        Box(cup, new Vector3(0.2f, 0.3f, 0.2f), new Vector3(0f, 0.15f, 0f));
        JubangTableCup jc = cup.AddComponent<JubangTableCup>();

        GameObject water = Go("TableCupWater", cup, new Vector3(0f, 0.12f, 0f));
        SkinnedMeshRenderer smr = water.AddComponent<SkinnedMeshRenderer>();
        smr.sharedMesh = BoxMesh(new Vector3(0.16f, 0.2f, 0.16f));
        // The top face's vertices are weighted to no bone, so only they ripple.
        BoneWeight[] weights = new BoneWeight[smr.sharedMesh.vertexCount];
        Vector3[] verts = smr.sharedMesh.vertices;
        for (int i = 0; i < weights.Length; i++)
        {
            weights[i].weight1 = verts[i].y > 0.09f ? 0f : 1f;
        }
        smr.sharedMesh.boneWeights = weights;
        smr.material = Mat("TableCupLiquid", Color.white);
        JubangTableCupWater cw = water.AddComponent<JubangTableCupWater>();
        cw.topBone = Go("TableCupWaterTop", water, new Vector3(0f, 0.1f, 0f)).transform;
        cw.jsCup = jc;
        jc.cw = cw;

        GameObject straw = Go("TableCupStraw", cup);
        JubangTableCupStraw js = straw.AddComponent<JubangTableCupStraw>();
        js.jtCup = jc;
        js.jtCupWater = cw;
        js.topJoint = Go("StrawTop", straw, new Vector3(0f, 0.35f, 0f)).transform;
        js.midJoint = Go("StrawMid", straw, new Vector3(0f, 0.3f, 0f)).transform;
        return cup;
    }

    /// <summary>
    /// The watch-ad and congrats popups (GameObjects "watchAdUI" and "congratsAdUI" of the shell's
    /// GUI, at (0,100,-9.75), 0.25 before the GUI camera): their components and their two areas
    /// each ("get it" below the middle, "hide" at the right, clear of the gift box and the
    /// GUI buttons), unless the shell gave them. The congrats "get it" sits in the bottom 15% of
    /// the screen: the fridge closes on any other press off its front (ads mode 0, the only mode
    /// with a gift box), and a tap on its front toggles it shut again.
    /// </summary>
    static void PopupParts()
    {
        GameObject watch = Find("watchAdUI");
        if (watch != null && watch.GetComponent<WatchAdUIJojulja>() == null)
        {
            WatchAdUIJojulja w = watch.AddComponent<WatchAdUIJojulja>();
            w.getItCol = Box(Go("watchAdGetIt", watch, new Vector3(0f, -0.06f, 0f)), new Vector3(0.12f, 0.04f, 0.01f));
            w.hideCol = Box(Go("watchAdHide", watch, new Vector3(0.18f, -0.02f, 0f)), new Vector3(0.04f, 0.04f, 0.01f));
        }
        GameObject congrats = Find("congratsAdUI");
        if (congrats != null && congrats.GetComponent<CongratsUI>() == null)
        {
            CongratsUI c = congrats.AddComponent<CongratsUI>();
            c.getItCol = Box(Go("congratsGetIt", congrats, new Vector3(0f, -0.12f, 0f)), new Vector3(0.12f, 0.02f, 0.01f));
            c.hideCol = Box(Go("congratsHide", congrats, new Vector3(0.18f, -0.02f, 0f)), new Vector3(0.04f, 0.04f, 0.01f));
        }
    }

    /// <summary>
    /// Stand-in for the pose her (blank) idle clip gives the bones: each frame, before LateUpdate,
    /// the bones go back to their rest rotation, as an animated rig's do, so JuingongNoonJojulja's
    /// turn toward the finger eases back when its weight falls.
    /// </summary>
    public class HeroinePose : MonoBehaviour
    {
        public Transform[] bones;
        private Quaternion[] rest;

        private void Start()
        {
            rest = new Quaternion[bones.Length];
            for (int i = 0; i < bones.Length; i++)
            {
                rest[i] = bones[i].localRotation;
            }
        }

        private void Update()
        {
            for (int i = 0; i < bones.Length; i++)
            {
                bones[i].localRotation = rest[i];
            }
        }
    }
}
