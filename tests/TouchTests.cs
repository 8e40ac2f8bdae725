/*
 * Builds a scene that holds only a TouchSystem and registers handlers at the GUI, FOOD and LAST
 * priorities. It then steps frames by hand with Engine.Frame to follow one finger from Press to
 * Hold to Release. The GUI handler marks the press Used and keeps it in pressed, and the FOOD
 * handler's two FilterTouch calls compare against it. Adding the GUI handler twice must still log
 * GUI only once per frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// TouchSystem's dispatch rules: priority order, Used touches, handlers removed or added twice, and a
/// touch's life from press to release.
/// </summary>
public class TouchTests
{
    [Fact]
    public void HandlersRunInPriorityOrderSeeUsedTouchesAndCanBeRemovedMidDispatch()
    {
        HostRunner host = HostRunner.Start(firstScene: null);
        // The scene only adds a TouchSystem to a new GameObject, so no other component takes
        // touches.
        Engine.RegisterScene("TouchTest", () => new GameObject("TouchSystem").AddComponent<TouchSystem>());
        Engine.LoadScene("TouchTest");
        host.Wait(0.1f);
        TouchSystem ts = TouchSystem.Instance;
        var log = new List<string>();
        MTouch pressed = null;

        TouchSystem.OnTouchDelegate last = t => log.Add("LAST");
        TouchSystem.OnTouchDelegate gui = t =>
        {
            log.Add("GUI");
            MTouch p = TouchSystem.FilterTouch(MTouchState.Press, x => true);
            if (p != null) { p.Used = true; pressed = p; }
        };
        ts.AddTouchDelegate(last, TouchWoosun.LAST);
        ts.AddTouchDelegate(t =>
        {
            // A lower priority skips the press the GUI used, unless it asks for used ones too.
            log.Add("FOOD " + (TouchSystem.FilterTouch(t, MTouchState.Press, x => true, false) == null)
                + " " + (TouchSystem.FilterTouch(t, MTouchState.Press, x => true, true) == pressed));
            // LAST is removed from inside the dispatch, so it never runs, not even on this first
            // frame.
            ts.RemoveTouchDelegate(last);
        }, TouchWoosun.FOOD);
        ts.AddTouchDelegate(gui, TouchWoosun.GUI);
        ts.AddTouchDelegate(gui, TouchWoosun.GUI);

        host.Wait(0.1f);
        Assert.Empty(log); // no finger, no calls

        host.Press(100, 200);
        Engine.Frame();
        // GUI runs before FOOD and only once, and LAST is absent.
        Assert.Equal(new[] { "GUI", "FOOD True True" }, log);
        Assert.Equal(MTouchState.Press, pressed.State);

        host.Move(300, 400);
        Engine.Frame();
        // The same MTouch object is kept and updated in place: its state turns to Hold, it takes
        // the new position, and Used stays set.
        Assert.Equal(MTouchState.Hold, pressed.State);
        Assert.Equal(new Vector2(300, 400), pressed.Position);
        Assert.True(pressed.Used);
        Assert.Same(pressed, TouchSystem.FilterTouch(MTouchState.Hold, x => true));

        host.Release();
        Engine.Frame();
        Assert.Equal(MTouchState.Release, pressed.State);
        // After the release frame, no later frame calls any handler.
        int calls = log.Count;
        host.Wait(0.1f);
        Assert.Equal(calls, log.Count);
        Assert.DoesNotContain("LAST", log);
    }
}
