using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The kitchen table and serving, played in "UI" through the host, then
/// the rules they rest on.
/// </summary>
public class KitchenTests
{
    static EumsikGakChae NewFood(EumsikJongryu type = EumsikJongryu.POTATO)
    {
        return Singleton<EumsikJojulja>.Instance.CreateFoodInstance(Scenes.Blueprint(type, Color.white));
    }

    /// <summary>"UI" with that many foods on the dining table, then the to-kitchen button.</summary>
    static HostRunner ToKitchen(int foods)
    {
        HostRunner host = HostRunner.Start(firstScene: "UI");
        host.Wait(1f);
        for (int i = 0; i < foods; i++)
            Singleton<EumsikJojulja>.Instance.CreateTableFood(NewFood(), null, new Vector3(-0.5f + 0.5f * i, 1f, 0.3f), Quaternion.identity, 11);
        host.Wait(0.3f);
        PressToKitchen(host);
        host.Wait(2.5f);
        return host;
    }

    /// <summary>A tap on the to-kitchen button's upper edge (its lower part lies under the shop
    /// button's collider at 16:9).</summary>
    static void PressToKitchen(HostRunner host)
    {
        Vector3 top = host.Find("moveToJubangButton").GetComponent<Collider>().bounds.center + new Vector3(0f, 0.015f, 0f);
        Vector3 p = Singleton<GUICamera>.Instance.getCam().WorldToScreenPoint(top);
        host.Do("press " + p.x + " " + p.y + "\nwait 0.1\nrelease\nwait 0.1");
    }

    /// <summary>The kitchen table's plates, in tray-spot order.</summary>
    static JubangPlate[] Plates()
    {
        return Singleton<JubangTableController>.Instance.JTStuffHolder.GetComponentsInChildren<JubangPlate>()
            .OrderBy(p => p.GetComponent<JubangPlateDrag>().jplateIdx).ToArray();
    }

    /// <summary>Drags a plate by its collider onto the named object and lets go there.</summary>
    static string Drag(HostRunner host, JubangPlate plate, string target)
    {
        Vector2 p = ToolHost.OnScreen(Singleton<GameCamera>.Instance.getCam().WorldToScreenPoint(plate.GetComponent<Collider>().bounds.center));
        int start = host.Output.Count;
        host.Press(p.x, p.y);
        host.Wait(0.1f);
        host.Move(target);
        host.Wait(0.2f);
        host.Release();
        host.Wait(0.1f);
        return string.Join("\n", host.Output.Skip(start));
    }

    static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }

    static bool InKitchen() { return Near(Singleton<GameCamera>.Instance.transform.position, new Vector3(30f, 1.5f, -10.5f)); }

    [Fact]
    public void ToTheKitchenPutsTheTableFoodOnTheTrayAndTheKitchenTable()
    {
        HostRunner host = ToKitchen(2);
        Assert.True(InKitchen());
        Assert.Equal(SceneLoader.SceneList.Jubang, Singleton<SceneLoader>.Instance.currentScene);
        Assert.NotNull(host.Find("plateDeCoButton"));
        Assert.Null(host.Find("moveToJubangButton"));
        Assert.Null(host.Find("homeButton"));
        Assert.Empty(Singleton<EumsikJojulja>.Instance.tableFood);
        Assert.Null(host.Find("Food POTATO"));
        // One kitchen plate per tray spot; the foods went one to a spot.
        JubangPlate[] plates = Plates();
        Assert.Equal(Singleton<SunbanJojulja>.Instance.getPlates().Count, plates.Length);
        Assert.Equal(new[] { 1, 1, 0 }, plates.Select(p => p.JpFoods.Count).ToArray());
        Assert.Equal(EumsikJongryu.POTATO, plates[0].JpFoods[0].Instance.OriginBlueprint.Type);
    }

    [Fact]
    public void APlateDraggedOntoAToolOpensItWithItsFoodAndToolsRefuseWhatTheyCannotTake()
    {
        HostRunner host = ToKitchen(1);
        JubangPlate[] plates = Plates();
        // An empty plate, a liquid on a liquid-limited tool, five foods on the cutting board.
        Drag(host, plates[1], "huraiToolButton");
        plates[1].AddLiquidFood(false, new LiquidFoodInstance(Color.red), 0f);
        Drag(host, plates[1], "tuigimToolButton");
        for (int i = 0; i < 5; i++) plates[2].AddFood(NewFood(), 0f, true);
        Drag(host, plates[2], "domaToolButton");
        Assert.DoesNotContain(host.Do("wait 2.5").Split('\n'), l => l.StartsWith("[scene] loaded"));
        Assert.True(Near(plates[1].transform.position, plates[1].GetComponent<JubangPlateDrag>().OrgPos));

        string drag = Drag(host, plates[0], "huraiToolButton");
        Assert.Contains("[sound] ToolRelease", drag);
        Assert.Contains("[sound] PlateOnGigu", drag);
        Assert.True(plates[0].GetComponent<Animation>().IsPlaying("jubangplate"));
        Assert.Contains("[scene] loaded hurai", host.Do("wait 2"));
        // The plate's food left its tray spot for the pan.
        Assert.Empty(Singleton<SunbanJojulja>.Instance.getPlates()[0].GetTrayFoods());
        Assert.Equal(EumsikJongryu.POTATO, Singleton<EumsikJojulja>.Instance.tableFood.Single().OriginBlueprint.Type);
    }

    [Fact]
    public void HoldingAToolButtonOpensItEmpty()
    {
        HostRunner host = ToKitchen(0);
        // Another tool held while the first one loads is ignored.
        string shown = host.Do("press nambiToolButton\nwait 0.2\nrelease\nwait 0.2\npress obeunToolButton\nwait 0.2\nrelease\nwait 2");
        Assert.Contains("[scene] loaded nambi", shown);
        Assert.DoesNotContain("[scene] loaded obeun", shown);
        Assert.Equal("nambi", Singleton<GiguLoader>.Instance.currentScene);
        Assert.Equal(-1, Singleton<GiguLoader>.Instance.autoFoodImport);
    }

    [Fact]
    public void BackFromAToolShowsTheTraysPlatesAgain()
    {
        HostRunner host = ToKitchen(1);
        Drag(host, Plates()[0], "huraiToolButton");
        host.Wait(2.5f);
        Assert.NotNull(Singleton<GiguJojulja>.Instance);
        Assert.Contains("[sound] ToolBackButton", host.Do("press backButton\nwait 0.1\nrelease\nwait 2.5"));
        Assert.Null(Singleton<GiguJojulja>.Instance);
        // The pan's frying loop does not play on in the kitchen.
        Assert.DoesNotContain(Singleton<SoriJojulja>.Instance.GetComponents<AudioSource>(), s => s.isPlaying && s.loop);
        Assert.True(InKitchen());
        JubangPlate[] plates = Plates();
        Assert.Equal(3, plates.Length);
        Assert.Equal(1, plates.Sum(p => p.JpFoods.Count));
        // The table takes plates again.
        Assert.Contains("[scene] loaded obeun", Drag(host, plates.First(p => p.JpFoods.Count == 1), "obeunToolButton") + host.Do("wait 2"));
    }

    [Fact]
    public void ServedDishesGoToTheDiningTable()
    {
        HostRunner host = ToKitchen(2);
        TrayToolButton tray = Singleton<TrayToolButton>.Instance;
        JuingongViewJojulja view = Singleton<JuingongViewJojulja>.Instance;
        // A plate left on the serving tray when the back key returns to the dining room.
        Drag(host, Plates()[0], "ServingTray");
        host.Do("key escape\nwait 2.5");
        Assert.Equal(SceneLoader.SceneList.Sikdang, Singleton<SceneLoader>.Instance.currentScene);

        // An uncooked liquid alone goes to the centre as a table cup.
        Singleton<SunbanJojulja>.Instance.getPlates()[2].AddLiquidFood(new LiquidFoodInstance(Color.red));
        PressToKitchen(host);
        host.Wait(2.5f);
        JubangPlate cup = Plates()[2];
        Drag(host, cup, "ServingTray");
        host.Do("press plateDeCoButton\nwait 0.1\nrelease\nwait 2.5");
        Assert.Equal(Color.red, view.plateHolderCenter.GetChild(0).GetComponent<JubangTableCup>().Instance.GetColor());
        Assert.True(cup == null);
        Assert.Equal(SceneLoader.SceneList.Sikdang, Singleton<SceneLoader>.Instance.currentScene);

        // Two plates go to A and B; one dragged twice, and an empty one, are taken once or refused.
        PressToKitchen(host);
        host.Wait(2.5f);
        JubangPlate[] plates = Plates();
        Drag(host, plates[0], "ServingTray");
        Drag(host, plates[0], "ServingTray");
        Drag(host, plates[2], "ServingTray");
        Drag(host, plates[1], "ServingTray");
        Assert.Equal(new[] { plates[0], plates[1] }, tray.jplate.ToArray());
        host.Wait(0.5f);
        Assert.True(Near(plates[0].transform.position, tray.slotA.position));
        Assert.True(Near(plates[1].transform.position, tray.slotB.position));

        plates[1].JpFoods[0].Instance.ApplyToolEffect(0.5f, GiguHyogwa.BAKEING);
        host.Do("press plateDeCoButton\nwait 0.1\nrelease\nwait 0.2");
        // She reacts to the hot dish.
        Assert.True(Singleton<JuingongJojulja>.Instance.GetComponent<Animation>().IsPlaying(JuingongJojulja.HotDishClip));
        host.Wait(2.5f);
        Assert.Equal(plates[0].transform, view.plateHolderA.GetChild(0));
        Assert.Equal(plates[1].transform, view.plateHolderB.GetChild(0));
        Assert.False(plates[0].GetComponent<JubangPlateDrag>().enabled);
        Assert.Equal(SceneLoader.SceneList.Sikdang, Singleton<SceneLoader>.Instance.currentScene);
        Assert.NotNull(host.Find("moveToJubangButton"));

        // Both sides taken: the next dish only plays the tray's clip.
        PressToKitchen(host);
        host.Wait(2.5f);
        JubangPlate third = Plates().First(p => p.JpFoods.Count == 0);
        third.AddFood(NewFood(), 0f, true);
        Drag(host, third, "ServingTray");
        host.Do("press plateDeCoButton\nwait 0.1\nrelease\nwait 0.5");
        Assert.True(tray.GetComponent<Animation>().IsPlaying("giguAni"));
        Assert.Equal(SceneLoader.SceneList.Jubang, Singleton<SceneLoader>.Instance.currentScene);
    }

    // ---- rules ----

    [Fact]
    public void AnUncookedLiquidAloneBecomesACup()
    {
        HostRunner host = ToKitchen(0);
        var spots = Singleton<SunbanJojulja>.Instance.getPlates();
        LiquidFoodInstance cooked = new LiquidFoodInstance(Color.blue) { Boiled = 0.5f };
        spots[0].AddLiquidFood(new LiquidFoodInstance(Color.green));
        spots[1].AddLiquidFood(cooked);
        spots[2].AddLiquidFood(new LiquidFoodInstance(Color.green));
        spots[2].AddFood(NewFood(), 0f, false, false);
        Singleton<JubangTableController>.Instance.SyncTraySpot();
        host.Wait(0.1f);
        JubangPlate[] plates = Plates();
        Assert.Equal(new[] { true, false, false }, plates.Select(p => p.GetComponent<JubangPlateDrag>().isCup).ToArray());
        Assert.Equal(Color.green, plates[0].cupWater.material.color);
        Assert.Equal(new[] { 1, 1, 1 }, plates.Select(p => p.JpLiquidFoods.Count).ToArray());
    }

    [Fact]
    public void RawFoodAloneLeavesTheTableEmptyAndAHotDishIsHot()
    {
        HostRunner host = ToKitchen(1);
        JubangTableController table = Singleton<JubangTableController>.Instance;
        JubangPlate plate = Plates()[0];
        Assert.True(table.IsJpTableEmpty());
        Assert.False(plate.GetComponent<JubangPlateSmoke>().IsHot());
        plate.JpFoods[0].Instance.ApplyToolEffect(0.1f, GiguHyogwa.FRYING);
        Assert.False(table.IsJpTableEmpty());
        Assert.True(plate.GetComponent<JubangPlateSmoke>().IsHot());
    }
}
