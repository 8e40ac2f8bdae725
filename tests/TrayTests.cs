/*
 * Seeds liquids and food on tray plates, opens a tool with them, then moves items back onto the
 * tray with taps, long presses and drags. The tests assert which plate each item lands on, that
 * the table lists empty, and whether the tray is closed. A long press of 1.3 s is what opens the
 * tray from inside a tool.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tray shelf and the tools opened from the kitchen: tray plates become
/// tool food and back.
/// </summary>
public class TrayTests
{
    [Fact]
    public void TheTrayButtonTogglesTheShelfAndFoodDraggedOntoItGoesOnThePlateNearest()
    {
        HostRunner host = ToolHost.Kitchen();
        LiquidFoodInstance liquid = ToolHost.AddLiquid(0, Color.red);
        ToolHost.OpenWith(host, "deco", 0);
        Assert.True(ToolHost.Tray.IsClosed);

        // A long press on the liquid alone opens the tray and carries it onto a plate.
        Vector2 at = ToolHost.Screen(liquid.Object.trans.position);
        host.Press(at.x, at.y);
        // Holding for 1.3 s opens the tray without a tap on its button.
        host.Wait(1.3f);
        Assert.False(ToolHost.Tray.IsClosed);
        // The drag to plate 1 takes no time; the wait and release that follow drop the liquid
        // there.
        ToolHost.Drag(host, at, ToolHost.Screen(ToolHost.Tray.getPlates()[1].transform.position), 0f);
        host.Wait(0.3f);
        host.Release();
        host.Wait(0.5f);
        Assert.Empty(ToolHost.Food.tableLiquidFood);
        Assert.Same(liquid, ToolHost.Tray.getPlates()[1].GetTrayLiquids().Single().Instance);
        // Taps trayRootButton by script and waits 0.6 s for the tray to close.
        host.Do("press trayRootButton\nwait 0.1\nrelease\nwait 0.6");
        Assert.True(ToolHost.Tray.IsClosed);

        ToolHost.Tap(host, host.ScreenPointOf("tongParsley").Value);
        host.Wait(0.5f);
        ToolHost.OpenTray(host);
        Assert.False(ToolHost.Tray.IsClosed);

        // Two of the three parsleys, one after the other, each to the plate it is dropped on.
        foreach (int plate in new[] { 0, 2 })
        {
            // Index 0 on each pass: the parsley just dropped leaves tableFood, so the next one
            // moves up to the front.
            EumsikGakChae parsley = ToolHost.Food.tableFood[0];
            SunbanJubsi spot = ToolHost.Tray.getPlates()[plate];
            ToolHost.Drag(host, ToolHost.Screen(parsley.Object.trans.position), ToolHost.Screen(spot.transform.position));
            host.Wait(0.3f);
            host.Release();
            host.Wait(0.5f);
            Assert.Same(parsley, spot.GetTrayFoods().Single().Instance);
        }
        // The third parsley is the one left on the table.
        Assert.Single(ToolHost.Food.tableFood);

        host.Do("press trayRootButton\nwait 0.1\nrelease\nwait 0.6");
        Assert.True(ToolHost.Tray.IsClosed);
    }

    [Fact]
    public void ALongPressOnALiquidOpensTheTrayAndCarriesItWithTheTableFood()
    {
        HostRunner host = ToolHost.Kitchen(EumsikJongryu.POTATO);
        ToolHost.AddLiquid(0, Color.red);
        ToolHost.OpenWith(host, "hurai", 0);
        EumsikGakChae potato = ToolHost.Food.tableFood.Single();
        LiquidFoodInstance liquid = ToolHost.Food.tableLiquidFood.Single();
        // The potato is moved aside, off the liquid.
        ToolHost.Drag(host, ToolHost.Screen(potato.Object.trans.position), ToolHost.Screen(potato.Object.trans.position + new Vector3(0.35f, 0f, 0f)));
        host.Release();
        host.Wait(0.5f);

        Vector2 at = ToolHost.Screen(liquid.Object.trans.position);
        host.Press(at.x, at.y);
        host.Wait(1.3f);
        Assert.False(ToolHost.Tray.IsClosed);
        // The long press on the liquid also takes the moved potato into the tray's selected group.
        Assert.Contains(potato.Object, ToolHost.Tray.selFgoGrp);
        Vector2 tray = ToolHost.Screen(ToolHost.Tray.getPlates()[1].transform.position);
        ToolHost.Drag(host, at, tray, 0f);
        host.Wait(0.3f);
        host.Release();
        host.Wait(0.5f);
        Assert.Empty(ToolHost.Food.tableFood);
        Assert.Empty(ToolHost.Food.tableLiquidFood);
        // Two items on the tray: the potato and the liquid.
        Assert.Equal(2, ToolHost.TrayItems());
        Assert.Contains(ToolHost.Tray.getPlates(), p => p.GetTrayLiquids().Any(l => l.Instance == liquid));
    }
}
