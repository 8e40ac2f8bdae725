/*
 * Drives the game through HostRunner. Each test starts it at the "UI" scene, waits, and sends
 * presses, moves and releases in screen pixels. It then checks the food and fridge singletons and
 * scene objects looked up by name. ToolHost.Screen turns world points into the screen points those
 * presses use. ShelfItem and DragToTable together make the usual gesture: take the newest item on
 * a shelf slot, hold it, drag it in steps to a point above the table and let go. The last three
 * tests skip the fridge: they make food through the food singleton, either on the table or on a
 * tray plate that a loaded tool then takes, and check where it settles.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The fridge and the food, played from the main scene through the host, then
/// the rules they rest on: food comes to rest on the table or at a tool's spawn point.
/// </summary>
public class FoodTests
{
    /// <summary>
    /// Both are read on every access rather than stored, so each test gets the instance that exists
    /// in its own run.
    /// </summary>
    static EumsikJojulja Food { get { return Singleton<EumsikJojulja>.Instance; } }
    static NangJangJojulja Fridge { get { return Singleton<NangJangJojulja>.Instance; } }

    /// <summary>The main scene, 3 s in: the fridge has opened by itself.</summary>
    static HostRunner DiningRoom()
    {
        HostRunner host = HostRunner.Start(firstScene: "UI");
        host.Wait(3f);
        return host;
    }

    static GameObject ShelfItem(string slot)
    {
        // The slot is the scene object named "shelf_" plus the slot name, e.g. "shelf_POTATO".
        // Children are appended as they are parented, so the last child is the item placed there
        // most recently, and an empty slot gives null.
        Transform t = Scenes.Find("shelf_" + slot).transform;
        return t.childCount == 0 ? null : t.GetChild(t.childCount - 1).gameObject;
    }

    /// <summary>Holds the slot's item 0.3 s, drags it over the table and lets it go.</summary>
    static void DragToTable(HostRunner host, string slot)
    {
        Vector2 from = ToolHost.Screen(ShelfItem(slot).transform.position);
        // The drop point is a fixed world point above the table at depth 0.3, which is the z the
        // food still has after it lands.
        Vector2 to = ToolHost.OnScreen(ToolHost.Screen(new Vector3(0.8f, 0.9f, 0.3f)));
        host.Press(ToolHost.OnScreen(from).x, from.y);
        host.Wait(0.3f);
        // Ten moves, each at i/10 of the way and 0.05 s apart: i = 5 puts the finger halfway, and
        // i = 10 puts it exactly on the target after 0.5 s of dragging.
        for (int i = 1; i <= 10; i++)
        {
            host.Move(Mathf.Lerp(from.x, to.x, i / 10f), Mathf.Lerp(from.y, to.y, i / 10f));
            host.Wait(0.05f);
        }
        // The 0.1 s after the release lets the game handle the drop before the caller checks the
        // result.
        host.Release();
        host.Wait(0.1f);
    }

    [Fact]
    public void FridgeTogglesScrollsAndClosesOnAPressElsewhere()
    {
        HostRunner host = DiningRoom();
        ShopButton shop = Scenes.Find("shopButton").GetComponent<ShopButton>();
        int closings = 0;
        // Counts every OnFridgeClosed raise; the check after the 1 s wait expects exactly one for
        // this close.
        Fridge.OnFridgeClosed += () => closings++;
        Assert.False(Fridge.IsClosed);
        Assert.False(shop.isOn);
        // (1500, 300) is a screen point off the fridge, so this tap is the press elsewhere that
        // shuts it.
        ToolHost.Tap(host, new Vector2(1500f, 300f));
        Assert.True(Fridge.IsClosed);
        Assert.True(shop.isOn);
        // Output holds printed lines as its items, so this check needs a whole line equal to the
        // sound text.
        Assert.Contains("[sound] FridgeClose", host.Output);

        // Shut, it tells its slots once.
        host.Wait(1f);
        Assert.Equal(1, closings);
        // Tapping where the camera sees FridgeCol reverses both states: the fridge opens and the
        // shop button turns off.
        ToolHost.Tap(host, ToolHost.Screen(Scenes.Find("FridgeCol").transform.position));
        Assert.False(Fridge.IsClosed);
        Assert.False(shop.isOn);
        host.Wait(1f);

        // A vertical drag on the fridge scrolls it, and it settles back within its range.
        float y = Fridge.transform.position.y;
        Vector2 p = ToolHost.Screen(Scenes.Find("FridgeCol").transform.position);
        host.Press(p.x, p.y);
        // Each move goes 25 px further up from the press point, 250 px in all over 0.5 s. The
        // fridge must have risen by more than 0.03 while the finger is still down.
        for (int i = 1; i <= 10; i++)
        {
            host.Move(p.x, p.y + 25f * i);
            host.Wait(0.05f);
        }
        Assert.True(Fridge.transform.position.y > y + 0.03f);
        host.Release();
        host.Wait(1f);
        // After the release and 1 s, y must lie between the starting height and that height plus
        // MaxScrollY, each with 0.001 of slack for float error.
        Assert.InRange(Fridge.transform.position.y, y - 0.001f, y + Fridge.MaxScrollY + 0.001f);
        Assert.False(Fridge.IsClosed);
    }

    [Fact]
    public void FoodFromTheFridgeFallsOntoTheTableAndTheSlotRestocks()
    {
        HostRunner host = DiningRoom();
        DragToTable(host, "POTATO");
        // Exactly one food reached the table, it was made from the POTATO blueprint, and the slot
        // stays empty until the fridge restocks it.
        Assert.Single(Food.tableFood);
        EumsikMulchae food = Food.tableFood[0].Object;
        Assert.Equal(EumsikJongryu.POTATO, food.Instance.OriginBlueprint.Type);
        Assert.Null(ShelfItem("POTATO"));

        host.Wait(2f);
        // After 2 s the bottom of its collider sits at the table height of 0.55, to three
        // decimals, and z is still the drop point's 0.3.
        Assert.Equal(0.55f, food.colBox.bounds.min.y, 3);
        Assert.Equal(0.3f, food.trans.position.z, 3);
        Assert.True(food.grounded);

        // Closing the fridge restocks the slot.
        ToolHost.Tap(host, new Vector2(1500f, 300f));
        // Follows the same off-fridge tap as the first test, which closes the fridge; the restock
        // is checked 1 s later, after a reopening tap on FridgeCol.
        host.Wait(1f);
        Assert.NotNull(ShelfItem("POTATO"));

        // A press the fridge's bottom bar swallows leaves the item on its shelf.
        ToolHost.Tap(host, ToolHost.Screen(Scenes.Find("FridgeCol").transform.position));
        host.Wait(1f);
        // A NangjangBottomBar with a 0.05 by 0.05 by 0.01 box is placed at the shelf item's
        // position, so the drag's press point falls inside the bar's collider.
        GameObject bar = new GameObject("fridgeBottomBar");
        bar.transform.position = ShelfItem("POTATO").transform.position;
        BoxCollider barCol = bar.AddComponent<BoxCollider>();
        barCol.size = new Vector3(0.05f, 0.05f, 0.01f);
        bar.AddComponent<NangjangBottomBar>().SmallCollider = barCol;
        DragToTable(host, "POTATO");
        // The food count is still one from the first drag, and the slot kept its item.
        Assert.Single(Food.tableFood);
        Assert.NotNull(ShelfItem("POTATO"));
        // The bar is destroyed so it no longer covers the shelf item for the next drag.
        Object.Destroy(bar);

        // With ten foods on the table, a shelf item only goes back.
        for (int i = 0; i < 9; i++)
            Food.CreateTableFood(Food.CreateFoodInstance(food.Instance.OriginBlueprint), null, new Vector3(-1f + 0.2f * i, 1f, 0.3f), Quaternion.identity, 11);
        // The loop above adds nine foods at x = -1.0, -0.8, up to 0.6, at height 1 and z 0.3. With
        // the first potato the table now holds ten when this drag is made.
        DragToTable(host, "POTATO");
        host.Wait(0.5f);
        // The count stays at ten, and a local position within 0.001 of zero shows the item went
        // back to its slot's origin.
        Assert.Equal(10, Food.tableFood.Count);
        Assert.True(ShelfItem("POTATO").transform.localPosition.magnitude < 0.001f);
    }

    [Fact]
    public void AWatchedAdUnlocksTheExtraFoodASkippedOneDoesNot()
    {
        // Runs once skipping the ad and once watching it, each pass starting its own host.
        foreach (bool watch in new[] { false, true })
        {
            HostRunner host = DiningRoom();
            NangjangEumsikSpawner slot = Scenes.Find("shelf_ORANGE").GetComponent<NangjangEumsikSpawner>();
            Assert.NotNull(slot.playBtn);
            Vector2 p = ToolHost.Screen(ShelfItem("ORANGE").transform.position);
            // Given before the press, so that in this pass the rewarded video the press brings up
            // counts as watched.
            if (watch)
                host.Do("ad watch");
            // The finger is dragged off the shelf before it lets go: the item is not dragged along.
            string shown = host.Do("press " + p.x + " " + p.y + "\nwait 0.1\nmove 1300 450\nwait 0.2\nrelease\nwait 1");
            // Both passes show the rewarded video; only whether it was watched changes the two
            // checks below.
            Assert.Contains("[ad] rewarded video", shown);
            // Watching makes ExFoodPossible(1) true and removes the slot's play button; skipping
            // leaves both as they were.
            Assert.Equal(watch, LocalDataController.Instance.ExFoodPossible(1));
            Assert.Equal(watch, slot.playBtn == null);
            // Neither pass puts food on the table, and the slot keeps its item.
            Assert.Empty(Food.tableFood);
            Assert.NotNull(ShelfItem("ORANGE"));
        }
    }

    [Fact]
    public void FoodFallsToTheTableAndStaysBetweenTheWalls()
    {
        HostRunner host = DiningRoom();
        EumsikBoksa blueprint = Scenes.Find("shelf_EGG").GetComponent<NangjangEumsikSpawner>().EumsikBoksa;
        // An EGG food is made at (3, 2, 0.3) and given a velocity of 5 along +x.
        EumsikMulchae food = Food.CreateFood(Food.CreateFoodInstance(blueprint), null, new Vector3(3f, 2f, 0.3f), Quaternion.identity, false, true, 11);
        food.rigid.velocity = new Vector3(5f, 0f, 0f);
        host.Wait(0.2f);
        // 0.2 s in, it is still falling.
        Assert.False(food.grounded);
        host.Wait(1.5f);
        Assert.True(food.grounded);
        // At rest its bottom is on the table at 0.55 and its right edge is held at 2.4, so the
        // push ended against that side.
        Assert.Equal(0.55f, food.colBox.bounds.min.y, 3);
        Assert.Equal(2.4f, food.colBox.bounds.max.x, 3);
        Vector3 rest = food.trans.position;
        host.Wait(1f);
        // Assert.Equal compares through Vector3.Equals, which is exact per component rather than
        // using the 1e-5 tolerance of ==, so the food must not have moved at all in that second.
        Assert.Equal(rest, food.trans.position);
    }

    [Fact]
    public void FoodCarriedIntoAToolComesToRestAtItsSpawnPoint()
    {
        HostRunner host = DiningRoom();
        EumsikBoksa blueprint = Scenes.Find("shelf_STEAK").GetComponent<NangjangEumsikSpawner>().EumsikBoksa;
        // A STEAK is put on the first tray plate. Loading the "doma" tool with index 0 then
        // carries it into the tool.
        Singleton<SunbanJojulja>.Instance.getPlates()[0].AddFood(Food.CreateFoodInstance(blueprint), 0f, false, false);
        Singleton<GiguLoader>.Instance.Load("doma", 0);
        host.Wait(3f);

        Assert.Single(Food.tableFood);
        EumsikMulchae food = Food.tableFood[0].Object;
        Transform spawn = Singleton<GiguJojulja>.Instance.spawnPos;
        // Precision 3 compares to three decimals. Here x and z match the tool's spawn point, and
        // the collider's bottom sits at the tool's y.
        Assert.Equal(spawn.position.x, food.trans.position.x, 3);
        Assert.Equal(spawn.position.z, food.trans.position.z, 3);
        Assert.Equal(Singleton<GiguJojulja>.Instance.tool.position.y, food.colBox.bounds.min.y, 3);
        Assert.True(food.grounded);
        // The food is parented under toolGigu, so it moves with the tool.
        Assert.Same(Singleton<GiguJojulja>.Instance.toolGigu, food.trans.parent);
    }

    [Fact]
    public void FoodLeftInAToolGoesBackToTheTrayWithTheTool()
    {
        HostRunner host = DiningRoom();
        // Presses and releases moveToJubangButton, then waits 2 s before food is added and the
        // tool is loaded.
        host.Do("press moveToJubangButton\nwait 0.1\nrelease\nwait 2");
        EumsikBoksa blueprint = Scenes.Find("shelf_ONION").GetComponent<NangjangEumsikSpawner>().EumsikBoksa;
        var plates = Singleton<SunbanJojulja>.Instance.getPlates();
        plates[0].AddFood(Food.CreateFoodInstance(blueprint), 0f, false, false);
        Singleton<GiguLoader>.Instance.Load("doma", 0);
        host.Wait(3f);
        // Single fails unless exactly one food is on the table; the food left the tray plate for
        // the tool.
        EumsikGakChae food = Food.tableFood.Single();
        Assert.Empty(plates[0].GetTrayFoods());

        // The escape key, followed by 3 s, unloads the tool: its controller singleton is gone and
        // no food is left on the table or active.
        host.Do("key escape\nwait 3");
        Assert.Null(Singleton<GiguJojulja>.Instance);
        Assert.Empty(Food.tableFood);
        Assert.Empty(Food.activeFood);
        // Assert.Same checks reference identity, so the very instance that left the tray must be
        // back on the first plate, not a new one.
        Assert.Same(food, plates[0].GetTrayFoods().Single().Instance);
    }
}
