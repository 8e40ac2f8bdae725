using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The main scene taken to the kitchen with foods (and liquids) on the tray, and the tools opened
/// from there, for TrayTests and ToolTests.
/// </summary>
static class ToolHost
{
    public static EumsikJojulja Food { get { return Singleton<EumsikJojulja>.Instance; } }
    public static SunbanJojulja Tray { get { return Singleton<SunbanJojulja>.Instance; } }

    /// <summary>The given foods on the dining table (one tray plate each), then the kitchen, with
    /// the morning set saved so that the deco tool is open.</summary>
    public static HostRunner Kitchen(params EumsikJongryu[] foods)
    {
        HostRunner host = HostRunner.Start(firstScene: "UI");
        LocalDataController.Instance.SetMorningSet(1);
        host.Wait(1f);
        foreach (EumsikJongryu type in foods)
            Food.CreateTableFood(Food.CreateFoodInstance(Scenes.Blueprint(type, Color.yellow)), null, new Vector3(0f, 1f, 0.3f), Quaternion.identity, 11);
        host.Wait(0.5f);
        host.Do("press moveToJubangButton\nwait 0.1\nrelease\nwait 2.5");
        return host;
    }

    /// <summary>A liquid of that colour on tray plate idx, the kitchen table then shown again.</summary>
    public static LiquidFoodInstance AddLiquid(int idx, Color color)
    {
        LiquidFoodInstance liquid = new LiquidFoodInstance(color);
        Tray.getPlates()[idx].AddLiquidFood(liquid);
        Singleton<JubangTableController>.Instance.SyncTraySpot();
        return liquid;
    }

    public static Vector2 Screen(Vector3 world)
    {
        return Singleton<GameCamera>.Instance.getCam().WorldToScreenPoint(world);
    }

    /// <summary>A point a player can touch: inside the screen.</summary>
    public static Vector2 OnScreen(Vector2 p)
    {
        Assert.InRange(p.x, 0f, UnityEngine.Screen.width - 1f);
        Assert.InRange(p.y, 0f, UnityEngine.Screen.height - 1f);
        return p;
    }

    public static void Drag(HostRunner host, Vector2 from, Vector2 to, float hold = 0.2f)
    {
        OnScreen(to);
        host.Press(OnScreen(from).x, from.y);
        host.Wait(hold);
        for (int i = 1; i <= 8; i++)
        {
            host.Move(Mathf.Lerp(from.x, to.x, i / 8f), Mathf.Lerp(from.y, to.y, i / 8f));
            host.Wait(0.05f);
        }
    }

    public static void Tap(HostRunner host, Vector2 p)
    {
        host.Press(OnScreen(p).x, p.y);
        host.Wait(0.1f);
        host.Release();
        host.Wait(0.1f);
    }

    /// <summary>Kitchen plate idx dragged onto the tool's button; waits for the tool and its food.</summary>
    public static void OpenWith(HostRunner host, string tool, int idx, float settle = 1.5f)
    {
        Transform plate = Object.FindObjectsOfType<JubangPlateDrag>().First(p => p.jplateIdx == idx).transform;
        Drag(host, Screen(plate.position), host.ScreenPointOf(tool + "ToolButton").Value, 0.3f);
        host.Release();
        WaitForTool(host, settle);
    }

    /// <summary>The tool's button held: the tool opens empty.</summary>
    public static void OpenEmpty(HostRunner host, string tool)
    {
        host.Do("press " + tool + "ToolButton\nwait 0.3\nrelease");
        WaitForTool(host, 1.5f);
    }

    static void WaitForTool(HostRunner host, float settle)
    {
        for (int i = 0; i < 80 && Singleton<GiguJojulja>.Instance == null; i++)
            host.Wait(0.05f);
        host.Wait(settle);
    }

    /// <summary>The tray opened with its button, and the screen point of its middle.</summary>
    public static Vector2 OpenTray(HostRunner host)
    {
        host.Do("press trayRootButton\nwait 0.1\nrelease\nwait 0.6");
        return Screen(Tray.TrayShelf.position);
    }

    /// <summary>The cup (held by its top) dragged onto tray plate idx, which is returned.</summary>
    public static SunbanJubsi CupOntoPlate(HostRunner host, JewsergiCup cup, int idx)
    {
        SunbanJubsi plate = Tray.getPlates()[idx];
        Drag(host, Screen(cup.transform.position + new Vector3(0f, 0.15f, 0f)), Screen(plate.transform.position));
        host.Wait(0.3f);
        host.Release();
        host.Wait(0.5f);
        return plate;
    }

    public static int TrayItems()
    {
        return Tray.getPlates().Sum(p => p.GetTrayFoods().Count + p.GetTrayLiquids().Count);
    }
}
