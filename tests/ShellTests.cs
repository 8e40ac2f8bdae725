/*
 * Tests of the app shell, each starting its own HostRunner at a scene and driving it with scripted
 * commands ("press", "wait", "release", "key escape"). Assertions read the host's tagged output
 * lines ([scene], [sound], [ad], [url], [share], [quit]) and whether named objects can be found.
 * Timing tests bracket an event between two waits, and some tests start a second host to check a
 * fresh run or a different screen.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The app shell, each part played from its scene through the host.
/// </summary>
public class ShellTests
{
    /// <summary>
    /// Returns only the output of this one command string, so a caller sees just what the tap
    /// caused.
    /// </summary>
    static string Tap(HostRunner host, string name)
    {
        return host.Do("press " + name + "\nwait 0.1\nrelease\nwait 0.1");
    }

    /// <summary>
    /// Tests treat a non-null host.Find result as the named button or panel being shown.
    /// </summary>
    static bool Active(HostRunner host, string name)
    {
        return host.Find(name) != null;
    }

    /// <summary>
    /// Counts exact matches over the host's whole output since start, not only the last command, so
    /// counts build up across a run.
    /// </summary>
    static int Count(HostRunner host, string line)
    {
        return host.Output.Count(l => l == line);
    }

    [Fact]
    public void SplashFadesInWaitsAndLoadsTheTitle()
    {
        HostRunner host = HostRunner.Start();
        // Brackets the title load: not in the first 2.5 seconds, but by 3.5.
        Assert.DoesNotContain("[scene] loaded Doip", host.Do("wait 2.5"));
        Assert.Contains("[scene] loaded Doip", host.Do("wait 1"));
    }

    [Fact]
    public void TitlePromotionLinksStartAndBackKey()
    {
        HostRunner host = HostRunner.Start(firstScene: "Doip");
        host.Wait(0.5f);
        // The promotion panel appears between 0.5 and 1.2 seconds after the title loads.
        Assert.False(Active(host, "crossPromotion"));
        host.Wait(0.7f);
        Assert.True(Active(host, "crossPromotion"));
        Tap(host, "crossPromotionExit");
        Assert.False(Active(host, "crossPromotion"));

        Tap(host, "crossPromotionIcon");
        Assert.True(Active(host, "crossPromotionList"));
        Assert.Contains("[url] market://details?id=com.Dormevik.DormevikCottonCandy", Tap(host, "listButton7"));
        Tap(host, "crossPromotionListExit");
        Assert.False(Active(host, "crossPromotionList"));
        Assert.Contains("[url] market://details?id=com.Dormevik.DormevikKitchen", Tap(host, "rateUsIcon"));

        string start = Tap(host, "startButton");
        Assert.Contains("[sound] Start", start);
        // The table's "touch" clip must already be playing at the tap, and the load follows within
        // 1.5 seconds.
        Assert.True(host.Find("Table").GetComponent<Animation>().IsPlaying("touch"));
        Assert.Contains("[scene] loaded DaeGi", host.Do("wait 1.5"));

        // A fresh host, so the back key is tried on the title with no panel open.
        host = HostRunner.Start(firstScene: "Doip");
        Assert.Contains("[quit]", host.Do("wait 0.2\nkey escape\nwait 0.1"));
    }

    [Fact]
    public void LoadingHoldsTheMainSceneUntilFadedToWhite()
    {
        HostRunner host = HostRunner.Start(firstScene: "DaeGi");
        // Not before 2.4 seconds, but by 4.4.
        Assert.DoesNotContain("[scene] loaded UI", host.Do("wait 2.4"));
        Assert.Contains("[scene] loaded UI", host.Do("wait 2"));
    }

    [Fact]
    public void MainSceneStartsInTheDiningRoom()
    {
        HostRunner host = HostRunner.Start(firstScene: "UI");
        // Within 0.3 seconds the Juingong scene, the interstitial and the banner have all come,
        // but the home button is not yet shown.
        string start = host.Do("wait 0.3");
        Assert.Contains("[scene] loaded Juingong", start);
        Assert.Contains("[ad] interstitial shown", start);
        Assert.Contains("[ad] banner shown", start);
        Assert.False(Active(host, "homeButton"));
        host.Wait(0.4f);
        foreach (string button in new[] { "moveToJubangButton", "homeButton", "shopButton", "bannerBottomBar" })
            Assert.True(Active(host, button), button);
        // The fridge sound comes between 0.7 and 2.2 seconds.
        Assert.Contains("[sound] FridgeOpen", host.Do("wait 1.5"));
    }

    [Fact]
    public void HomeSavesTheTimeAndGoesBackToTheTitle()
    {
        HostRunner host = HostRunner.Start(firstScene: "UI");
        host.Wait(1f);
        string home = Tap(host, "homeButton");
        Assert.Contains("[sound] ToolBackButton", home);
        // The key is checked right after the tap, so the tap itself must write it.
        Assert.True(PlayerPrefs.HasKey("LastTime"));
        // Joining the tap's output with the next wait lets the title load during the tap or within
        // 0.5 seconds after it.
        Assert.Contains("[scene] loaded Doip", home + host.Do("wait 0.5"));
        // The title flow again: the kept banner stays shown in the new main scene.
        string again = host.Do("wait 1\npress startButton\nwait 0.1\nrelease\nwait 6");
        Assert.Contains("[scene] loaded UI", again);
        Assert.DoesNotContain("[ad] banner hidden", again);

        // The back key in the main scene also returns to the title.
        host = HostRunner.Start(firstScene: "UI");
        Assert.Contains("[scene] loaded Doip", host.Do("wait 1\nkey escape\nwait 0.5"));
    }

    [Fact]
    public void ShareSharesAScreenshot()
    {
        HostRunner host = HostRunner.Start(firstScene: "UI");
        host.Wait(1f);
        string share = Tap(host, "shareButton");
        Assert.Contains("[sound] CameraShot", share);
        // The share line names the file and the pixel size of the host's screen.
        Assert.Contains("[share] screenshot.png 1920x1080", share);
    }

    [Fact]
    public void ShopOpensAndItsExitBringsTheButtonsBack()
    {
        HostRunner host = HostRunner.Start(firstScene: "UI");
        host.Wait(0.7f);
        Tap(host, "shopButton");
        Assert.True(Active(host, "shop"));
        // All three buttons are hidden while the shop is open, and its exit brings every one of
        // them back.
        Assert.False(Active(host, "homeButton") || Active(host, "moveToJubangButton") || Active(host, "shopButton"));
        Tap(host, "shopExitButton");
        Assert.False(Active(host, "shop"));
        Assert.True(Active(host, "homeButton") && Active(host, "moveToJubangButton") && Active(host, "shopButton"));
    }

    [Fact]
    public void AnInterstitialOnEveryFifthSceneSwitch()
    {
        HostRunner host = HostRunner.Start(firstScene: "UI");
        host.Wait(1f);
        // The first interstitial comes from the main scene's start. Switches one to four (kitchen,
        // back, kitchen, back) add none, and the fifth makes the count 2.
        Assert.Equal(1, Count(host, "[ad] interstitial shown"));
        for (int i = 0; i < 4; i++)
        {
            // To the kitchen, and back with the back key.
            host.Do(i % 2 == 0 ? "press moveToJubangButton\nwait 0.1\nrelease\nwait 2" : "key escape\nwait 2");
            Assert.Equal(i % 2 == 0 ? SceneLoader.SceneList.Jubang : SceneLoader.SceneList.Sikdang, Singleton<SceneLoader>.Instance.currentScene);
        }
        Assert.Equal(1, Count(host, "[ad] interstitial shown"));
        host.Do("press moveToJubangButton\nwait 0.1\nrelease\nwait 3");
        Assert.Equal(2, Count(host, "[ad] interstitial shown"));
        // The banner stays up after the second interstitial.
        Assert.True(Active(host, "bannerBottomBar"));
    }

    [Fact]
    public void SavedFlagsLastBetweenRuns()
    {
        // A unique temp directory passed to both hosts, so the second run reads only what the
        // first one saved.
        string data = Path.Combine(Path.GetTempPath(), "shelltest-" + System.Guid.NewGuid().ToString("N"));
        HostRunner host = HostRunner.Start(dataDir: data, firstScene: "UI");
        // In the kitchen, a press where the deco tool's button is.
        string pressDecoTool()
        {
            host.Do("wait 1\npress moveToJubangButton\nwait 0.1\nrelease\nwait 2.5");
            // The press goes to the button's screen point rather than its name, so it lands even
            // while the tool is locked.
            Vector2 p = Singleton<GameCamera>.Instance.getCam().WorldToScreenPoint(Scenes.Find("decoToolButton").transform.position);
            return host.Do("press " + p.x + " " + p.y + "\nwait 0.3\nrelease\nwait 2");
        }
        // Morning set 0: the deco tool is locked.
        Assert.DoesNotContain("[scene] loaded deco", pressDecoTool());
        Assert.True(Active(host, "grayDeco") && Active(host, "decoGiguLock"));
        // These are saved during the first run and checked only after the restart.
        LocalDataController.Instance.SetAdsMode(1);
        LocalDataController.Instance.SetMorningSet(1);
        LocalDataController.Instance.SetExFood(3);

        host = HostRunner.Start(dataDir: data, firstScene: "UI");
        host.Wait(1f);
        // With ads mode 1 saved, the restarted run prints no ad lines and shows no banner bar.
        Assert.DoesNotContain(host.Output, l => l.StartsWith("[ad]"));
        Assert.False(Active(host, "bannerBottomBar"));
        Assert.True(LocalDataController.Instance.ExFoodPossible(3));
        Assert.True(Active(host, "deco"));
        Assert.False(Active(host, "grayDeco"));
        Assert.Contains("[scene] loaded deco", pressDecoTool());
        // No ad button on a locked extra food.
        Assert.Null(Scenes.Find("shelf_ORANGE").GetComponent<NangjangEumsikSpawner>().playBtn);
        Directory.Delete(data, true);
    }

    [Fact]
    public void AFourByThreeScreenNarrowsTheViewAndLetterboxes()
    {
        // 1440x1080 is 4:3. The view narrows to 24, buttons scale to 0.8, the 4:3 tray item
        // replaces the other, and two BackScissor clones appear.
        HostRunner host = HostRunner.Start(1440, 1080, firstScene: "UI");
        host.Wait(0.5f);
        Assert.Equal(24f, Singleton<GameCamera>.Instance.getCam().fieldOfView);
        Assert.Equal(0.8f, Scenes.Find("homeButton").transform.localScale.x, 3);
        Assert.True(Active(host, "TrayItem43") && !Active(host, "TrayItem"));
        Assert.Equal(2, Engine.SceneObjects().Count(g => g.name == "BackScissor(Clone)"));
        Rect rect = Singleton<GameCamera>.Instance.getCam().rect;
        // A rect at y 0.1 with height 0.8 leaves 0.1 of the height as a bar above and another
        // below, since 0.1 + 0.8 + 0.1 = 1.
        Assert.Equal(0.1f, rect.y, 3);
        Assert.Equal(0.8f, rect.height, 3);

        // The kitchen widens the view to 28 and the dining room is back at 24; a 16:9 screen keeps 23.
        void RoundTrip(float kitchen, float dining)
        {
            // Each round trip goes to the kitchen and back with the back key, checking the field
            // of view after each switch.
            host.Do("press moveToJubangButton\nwait 0.1\nrelease\nwait 2.5");
            Assert.Equal(kitchen, Singleton<GameCamera>.Instance.getCam().fieldOfView);
            host.Do("key escape\nwait 2.5");
            Assert.Equal(dining, Singleton<GameCamera>.Instance.getCam().fieldOfView);
        }
        RoundTrip(28f, 24f);
        // A host started without a size keeps 23 in both rooms.
        host = HostRunner.Start(firstScene: "UI");
        host.Wait(0.5f);
        Assert.Equal(23f, Singleton<GameCamera>.Instance.getCam().fieldOfView);
        RoundTrip(23f, 23f);
    }
}
