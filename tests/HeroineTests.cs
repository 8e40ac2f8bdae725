/*
 * Plays the dining room through HostRunner, started at the "UI" scene and run for 1 s, then checks
 * the heroine singleton, her animations, the view and gift box singletons, and the lines the host
 * prints. Serve builds a plate or cup from JubangTableController's prefabs, registers it with
 * TrayToolButton and calls setDishFinished. FeedFrom then drags from a world point to her mouth
 * and returns only the lines printed during that drag. Food makes an instance of a kind from a
 * white blueprint through the food singleton. The last three tests call scoring and refusal
 * methods directly, passing her FoodEvaluation sheet where a method takes one; there Dining only
 * sets the scene up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The gift box and the heroine's eating, drinking, taste and eyes, played in the dining room
/// through the host, then the scoring rules they rest on: kind, seasoning and cooking thresholds,
/// and over-seasoning.
/// </summary>
public class HeroineTests
{
    static HostRunner Dining()
    {
        HostRunner host = HostRunner.Start(firstScene: "UI");
        host.Wait(1f);
        return host;
    }

    static EumsikGakChae Food(EumsikJongryu type)
    {
        return Singleton<EumsikJojulja>.Instance.CreateFoodInstance(Scenes.Blueprint(type, Color.white));
    }

    /// <summary>A tap where the game camera sees this object.</summary>
    static void TapSeen(HostRunner host, string name)
    {
        ToolHost.Tap(host, ToolHost.Screen(host.Find(name).transform.position));
    }

    /// <summary>Serves a plate with these foods and liquid, or a cup of the liquid, the way the deco
    /// button does.</summary>
    static GameObject Serve(bool cup, LiquidFoodInstance liquid, params EumsikGakChae[] foods)
    {
        JubangTableController table = Singleton<JubangTableController>.Instance;
        // Picks the cup or the plate prefab and instantiates a fresh copy for each serving.
        GameObject go = Object.Instantiate(cup ? table.CupPrefab : table.PlatePrefab);
        JubangPlate plate = go.GetComponent<JubangPlate>();
        foreach (EumsikGakChae f in foods)
            plate.AddFood(f, 0f, true);
        // The cup flag is passed on, so the same kind of LiquidFoodInstance goes in as a cup's
        // drink or as a plate's soup, as the tests below serve them.
        if (liquid != null)
            plate.AddLiquidFood(cup, liquid, 0f);
        go.GetComponent<JubangPlateDrag>().isCup = cup;
        // The plate joins jplate before setDishFinished runs, so it is already in that list. The
        // gift box test calls setDishFinished with nothing added, which gives an emptied meal.
        Singleton<TrayToolButton>.Instance.jplate.Add(plate);
        Singleton<JuingongViewJojulja>.Instance.setDishFinished();
        return go;
    }

    /// <summary>Drags from a point to her mouth and lets go there; returns what was printed.</summary>
    static string FeedFrom(HostRunner host, Vector3 world)
    {
        Vector2 from = ToolHost.OnScreen(ToolHost.Screen(world));
        Vector2 mouth = ToolHost.OnScreen(ToolHost.Screen(Singleton<JuingongLip>.Instance.mouth.position));
        // Records how many lines were printed before the drag, so the result holds only lines from
        // this feed.
        int start = host.Output.Count;
        // Press and hold 0.2 s, jump to the mouth in one move, stay 0.3 s, release, then wait 0.1
        // s more before collecting the output.
        host.Press(from.x, from.y);
        host.Wait(0.2f);
        host.Move(mouth.x, mouth.y);
        host.Wait(0.3f);
        host.Release();
        host.Wait(0.1f);
        return string.Join("\n", host.Output.Skip(start));
    }

    [Fact]
    public void GiftBoxAfterAMealOpensTheAdAndCongratsPopups()
    {
        HostRunner host = Dining();
        // An emptied meal: the tray is open and nothing is left to eat.
        Singleton<JuingongViewJojulja>.Instance.setDishFinished();
        // 1.5 s after the emptied meal, the box is playing its giftBoxDown clip.
        host.Wait(1.5f);
        Animation box = host.Find("GiftBox").GetComponent<Animation>();
        Assert.True(box.IsPlaying("giftBoxDown"));

        // The first tap brings up watchAdUI. Hiding it closes it and stops the box's animation
        // without any ad.
        TapSeen(host, "GiftBox");
        Assert.NotNull(host.Find("watchAdUI"));
        host.Do("press watchAdHide\nwait 0.1\nrelease\nwait 0.1");
        Assert.Null(host.Find("watchAdUI"));
        Assert.False(box.isPlaying);
        // The box is released through its controller before it is tapped a second time.
        Singleton<GiftBoxController>.Instance.ReleaseGiftBox();
        host.Wait(0.1f);

        TapSeen(host, "GiftBox");
        // This time the video is watched and watchAdGetIt is pressed: the rewarded video shows,
        // IsAllOpened turns true, and watchAdUI gives way to congratsAdUI.
        string ad = host.Do("ad watch\npress watchAdGetIt\nwait 0.1\nrelease\nwait 0.1");
        Assert.Contains("[ad] rewarded video", ad);
        Assert.True(LocalDataController.Instance.IsAllOpened());
        Assert.Null(host.Find("watchAdUI"));
        Assert.NotNull(host.Find("congratsAdUI"));
        Assert.False(box.isPlaying);

        // The congrats get-it button prints the fridge opening sound and leaves the fridge open.
        Assert.Contains("[sound] FridgeOpen", host.Do("press congratsGetIt\nwait 0.1\nrelease\nwait 0.1"));
        Assert.Null(host.Find("congratsAdUI"));
        Assert.False(Singleton<NangJangJojulja>.Instance.IsClosed);
        // With the fridge closed again, a missing FridgeOpen line below shows that the hide press
        // did not open it, rather than that it was already open.
        Singleton<NangJangJojulja>.Instance.QuickClose();

        // Its hide area only closes it.
        Singleton<GuiJojulja>.Instance.ShowCongratsUI();
        host.Wait(0.1f);
        Assert.DoesNotContain("[sound] FridgeOpen", host.Do("press congratsHide\nwait 0.1\nrelease\nwait 0.1"));
        Assert.Null(host.Find("congratsAdUI"));
    }

    [Fact]
    public void SheEatsThePlateAndDrinksTheCupThenTheTableClears()
    {
        HostRunner host = Dining();
        JuingongViewJojulja view = Singleton<JuingongViewJojulja>.Instance;
        // The tray's resting position, compared exactly later to show that the tray came back.
        Vector3 trayRest = view.tray.position;
        GameObject plate = Serve(false, null, Food(EumsikJongryu.STEAK));
        host.Wait(1.2f);
        JubangPlateFood food = plate.GetComponent<JubangPlate>().JpFoods[0];

        // Released away from her mouth, the food goes back to its plate.
        Vector3 foodPos = food.boxCol.bounds.center;
        // The food's collider centre is the press point for both the miss and the feed; (1700,
        // 500) is a screen point away from her mouth.
        host.Press(ToolHost.Screen(foodPos).x, ToolHost.Screen(foodPos).y);
        host.Do("wait 0.2\nmove 1700 500\nwait 0.3\nrelease\nwait 0.1");
        Assert.Single(plate.GetComponent<JubangPlate>().JpFoods);
        // The food is back within 1e-4 of its old centre, not merely somewhere on the plate.
        Assert.True((foodPos - food.boxCol.bounds.center).magnitude < 1e-4f);

        // Fed from the same point, the food is tasted and leaves the plate's list.
        Assert.Contains("Juingong tastes", FeedFrom(host, foodPos));
        Assert.Empty(plate.GetComponent<JubangPlate>().JpFoods);
        host.Wait(3f);
        // 3 s later the holder is empty, and the tray is closed and exactly back at its recorded
        // position.
        Assert.Equal(0, view.plateHolderCenter.childCount);
        Assert.True(view.isTrayClosed);
        Assert.Equal(trayRest, view.tray.position);

        // A soup on a plate is lifted from the plate and eaten too.
        LiquidFoodInstance soup = new LiquidFoodInstance(Color.red);
        // This red soup has only Boiled set and scores 1. That is the same boiled point the
        // scoring test adds to the steak's 4.
        soup.Boiled = 1f;
        JubangPlate soupPlate = Serve(false, soup).GetComponent<JubangPlate>();
        host.Wait(1.2f);
        Assert.Contains("Juingong tastes 1: normal", FeedFrom(host, soupPlate.GetComponent<Collider>().bounds.center));
        Assert.Empty(soupPlate.JpLiquidFoods);
        host.Wait(3f);
        Assert.True(view.isTrayClosed);

        // A cup: held with the straw's tip well above her mouth, it is not drunk; with the tip at
        // her mouth the straw drains it, and she tastes it as the mouth closes.
        Serve(true, new LiquidFoodInstance(Color.blue));
        // The blue drink served just above has no cooking state set and scores 0 below.
        host.Wait(2.5f);
        JubangTableCup cup = view.plateHolderCenter.GetComponentInChildren<JubangTableCup>();
        // The straw's midJoint serves as its tip, the point that has to reach her mouth.
        Transform tip = cup.GetComponentInChildren<JubangTableCupStraw>().midJoint;
        Vector2 mouth = ToolHost.OnScreen(ToolHost.Screen(Singleton<JuingongLip>.Instance.mouth.position));
        Vector2 from = ToolHost.OnScreen(ToolHost.Screen(cup.GetComponent<Collider>().bounds.center));
        int start = host.Output.Count;
        host.Press(from.x, from.y);
        host.Wait(0.2f);
        host.Move(mouth.x, mouth.y);
        host.Wait(1f);
        // After 1 s held at the mouth, the tip still shows more than 50 px above it, and she is
        // not in the Drinking state.
        Assert.True(ToolHost.Screen(tip.position).y > mouth.y + 50f);
        Assert.NotEqual(JuingongJojulja.State.Drinking, Singleton<JuingongJojulja>.Instance.state);
        // Moves the finger from the mouth by the tip's offset, reversed, so the tip ends at the
        // mouth if the cup follows the finger rigidly: a mouth at y 400 and a tip at 470 put the
        // finger at 330.
        Vector2 finger = ToolHost.OnScreen(mouth + mouth - ToolHost.Screen(tip.position));
        host.Move(finger.x, finger.y);
        // Held there for 5 s before the release, long enough for the straw to drain the cup.
        host.Wait(5f);
        host.Release();
        host.Wait(0.1f);
        string drink = string.Join("\n", host.Output.Skip(start));
        Assert.True(cup.cw.IsDrinkFinished());
        Assert.Contains("Juingong drinks 0: normal", drink);
        host.Wait(3.5f);
        Assert.Equal(0, view.plateHolderCenter.childCount);
        Assert.True(view.isTrayClosed);
        // Nothing was added to Engine.Exceptions during any of the three servings.
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EachBiteIsScoredAndHerReactionFollows()
    {
        HostRunner host = Dining();
        EumsikGakChae carrot = Food(EumsikJongryu.CARROT);
        EumsikGakChae steak = Food(EumsikJongryu.STEAK);
        steak.Fryed = 1f;
        steak.Salty = 0.6f;
        // The carrot is added first, so JpFoods[0] is the carrot for the first bite and the steak
        // for the second, once the carrot is gone.
        GameObject plate = Serve(false, null, carrot, steak);
        host.Wait(1.2f);
        JuingongJojulja judy = Singleton<JuingongJojulja>.Instance;
        Animation anim = judy.GetComponent<Animation>();

        JubangPlate jp = plate.GetComponent<JubangPlate>();
        // The carrot scores -2 and reads dislike. She is Eating right after the feed, and 1 s
        // later the dislike clip plays.
        Assert.Contains("Juingong tastes -2: dislike", FeedFrom(host, jp.JpFoods[0].boxCol.bounds.center));
        Assert.Equal(JuingongJojulja.State.Eating, judy.state);
        host.Wait(1f);
        Assert.True(anim.IsPlaying(JuingongJojulja.DislikeClip));

        // Kind 4 + fried 1 + salt 1, but the salt is over her threshold.
        Assert.Contains("Juingong tastes 6 (SALTY): tooSalty", FeedFrom(host, jp.JpFoods[0].boxCol.bounds.center));
        // 2.5 s after the second bite she is back in Default with the idle clip.
        host.Wait(2.5f);
        Assert.Equal(JuingongJojulja.State.Default, judy.state);
        Assert.True(anim.IsPlaying(JuingongJojulja.IdleClip));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HerEyesAndNeckFollowAHeldFingerAndEaseBack()
    {
        HostRunner host = Dining();
        Transform eye = host.Find("JudyLeftEye").transform;
        Transform neck = host.Find("JudyNeck").transform;
        Quaternion eyeRest = eye.rotation, neckRest = neck.rotation;

        // 0.05 s after the press at (1700, 300) the eye has turned less than 0.01 degrees, so it
        // does not jump to the finger.
        host.Do("press 1700 300\nwait 0.05");
        Assert.True(Quaternion.Angle(eye.rotation, eyeRest) < 0.01f);
        // After 0.8 s more of holding, eye and neck have each turned more than 1 degree.
        host.Wait(0.8f);
        Assert.True(Quaternion.Angle(eye.rotation, eyeRest) > 1f);
        Assert.True(Quaternion.Angle(neck.rotation, neckRest) > 1f);

        // 1.5 s after the release, both are back within 0.01 degrees of their rest rotations.
        host.Do("release\nwait 1.5");
        Assert.True(Quaternion.Angle(eye.rotation, eyeRest) < 0.01f);
        Assert.True(Quaternion.Angle(neck.rotation, neckRest) < 0.01f);
    }

    [Fact]
    public void ScoreAddsKindSeasoningAndCookingAtTheirThresholds()
    {
        // Only sets the scene up so the heroine singleton and her sheet exist; the host itself is
        // not used.
        Dining();
        JuingongEumsikPyungga sheet = Singleton<JuingongJojulja>.Instance.FoodEvaluation;
        EumsikGakChae chicken = Food(EumsikJongryu.CHICKEN);
        // Plain chicken scores 3 from its kind alone.
        Assert.Equal(3f, chicken.RootEvaluateFood(sheet, true));
        // Salt and frying at 0.49 add nothing: 0.5 is where each starts to count.
        chicken.Salty = 0.49f;
        chicken.Fryed = 0.49f;
        Assert.Equal(3f, chicken.RootEvaluateFood(sheet, true));
        chicken.Salty = 0.5f;
        chicken.Fryed = 0.5f;
        chicken.Sliced = true;
        chicken.Ketchup = 1f;
        // At 0.5, salt and frying each add 1. With Sliced and a Ketchup of 1 as well, the four
        // additions bring 3 to 7.5.
        Assert.Equal(3f + 1f + 1f + 1f + 1.5f, chicken.RootEvaluateFood(sheet, true));

        // A soup carries the scores of the foods boiled in it.
        LiquidFoodInstance soup = new LiquidFoodInstance(Color.red);
        // The steak's cooking state goes into the soup: its kind score of 4 plus 1 for Boiled
        // gives 5.
        soup.AddCookingStateFromFoodinst(Food(EumsikJongryu.STEAK));
        soup.Boiled = 1f;
        Assert.Equal(4f + 1f, soup.RootEvaluateFood(sheet, true));
    }

    [Fact]
    public void OverSpiceTakesTheFirstSeasoningOverItsThreshold()
    {
        Dining();
        JuingongEumsikPyungga sheet = Singleton<JuingongJojulja>.Instance.FoodEvaluation;
        EumsikGakChae food = Food(EumsikJongryu.POTATO);
        food.Hot = 1f;
        food.Sour = 1f;
        // Hot and sour are both at 1, and HOT is reported, so hot is checked ahead of sour.
        Assert.Equal(EumsikGop.HOT, food.RootEvaluateOverSpice(sheet));
        food.Salty = 0.5f;
        // Adding salt at 0.5 switches the answer to SALTY, so salt is checked before hot, and 0.5
        // is already over her salt threshold.
        Assert.Equal(EumsikGop.SALTY, food.RootEvaluateOverSpice(sheet));

        // Liquids report pepper, hot and sour only once they reach 1; salt never.
        LiquidFoodInstance soup = new LiquidFoodInstance(Color.red);
        soup.Salty = 3f;
        soup.Sour = 0.9f;
        // The liquid version takes no evaluation sheet.
        Assert.Equal(EumsikGop.NONE, soup.RootEvaluateOverSpice());
        soup.Sour = 1f;
        Assert.Equal(EumsikGop.SOUR, soup.RootEvaluateOverSpice());
    }

    [Fact]
    public void SheRefusesAHatedFridgeFoodAndEatsAnyOther()
    {
        HostRunner host = Dining();
        JuingongJojulja judy = Singleton<JuingongJojulja>.Instance;
        Animation anim = judy.GetComponent<Animation>();
        // ONION is refused: WillIgnoreFood returns true and the refuse clip starts at once.
        Assert.True(judy.WillIgnoreFood(Food(EumsikJongryu.ONION)));
        Assert.True(anim.IsPlaying(JuingongJojulja.RefuseClip));
        host.Wait(1.2f);
        // After 1.2 s a STRAWBERRY is accepted, the eat clip plays, and a whole Output line reads
        // her score of 4 as love.
        Assert.False(judy.WillIgnoreFood(Food(EumsikJongryu.STRAWBERRY)));
        Assert.True(anim.IsPlaying(JuingongJojulja.EatClip));
        Assert.Contains("Juingong tastes 4: love", host.Output);
    }
}
