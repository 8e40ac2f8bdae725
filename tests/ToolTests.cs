/*
 * Drives each kitchen tool through the ToolHost helpers and a HostRunner. A test builds the
 * kitchen and seeds tray plates with food or liquids. It then opens one tool by name, either with
 * a plate's contents or empty, and presses, drags, taps and waits in simulated time. Finally it
 * asserts on cook values, tool fields, "[sound]" lines in the host output and particle counts.
 * Every test reads ToolHost's shared Food and Tray, so each calls Kitchen first. Several tests
 * shorten CookingDuration so that a cook finishes within their waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The kitchen's tools opened from the kitchen with a plate's food or
/// empty, with the cooking rules they apply: a full frying clears baking and a full baking clears
/// frying, deep frying drains what boiling gave, and the juicer's mix is the mean colour.
/// </summary>
public class ToolTests
{
    /// <summary>
    /// Reads ToolHost.Food on every access, so a test sees the controller current at that moment
    /// rather than one captured earlier.
    /// </summary>
    static EumsikJojulja Food { get { return ToolHost.Food; } }

    /// <summary>
    /// Single throws unless the plate holds exactly one tray food, so this helper fits only a plate
    /// seeded with one item, as the tests use it right after Kitchen(POTATO).
    /// </summary>
    static EumsikGakChae TrayFood(int plate)
    {
        return ToolHost.Tray.getPlates()[plate].GetTrayFoods().Single().Instance;
    }

    [Fact]
    public void ThePanFriesItsFoodCracksAnEggReactsToADragLoopsAndBubblesItsLiquid()
    {
        HostRunner host = ToolHost.Kitchen(EumsikJongryu.POTATO);
        // Baked is seeded above zero so the end of the test can show that a full frying sets it
        // back to 0.
        TrayFood(0).Baked = 0.6f;
        // A second food, an EGG, goes on plate 0; later only a FRYEGG is looked up, so the pan is
        // expected to turn one into the other.
        ToolHost.Tray.getPlates()[0].AddFood(Food.CreateFoodInstance(Scenes.Blueprint(EumsikJongryu.EGG, Color.white)), 0f, false, false);
        ToolHost.AddLiquid(0, Color.red);
        ToolHost.OpenWith(host, "hurai", 0);
        FryingPanController pan = Singleton<FryingPanController>.Instance;
        // With two foods on the table, the potato is picked out by its blueprint type.
        EumsikGakChae potato = Food.tableFood.Single(f => f.OriginBlueprint.Type == EumsikJongryu.POTATO);
        Assert.True(potato.Fryed > 0.05f);
        // The inspect dump is matched with its exact newlines and indentation, so a change in the
        // dump's layout breaks this check as well.
        Assert.Contains("\n      Heat = 1\n", host.Do("inspect Food POTATO"));
        Assert.Contains("[sound] FryingLoop", host.Output);
        Assert.True(Food.tableLiquidFood.Single().Object.isFilled);
        Assert.True(Singleton<ParticleHub>.Instance.HuraiLiquidBubble.particles.particleCount > 0);

        Vector3 pivot = pan.CollisionRotationPivot.position;
        // The point (-0.4, 0, -0.3) from the pan's centre in world units is projected to screen,
        // so the press lands away from the middle and moves the pan.
        Vector2 edge = ToolHost.Screen(pan.PanTransform.position + new Vector3(-0.4f, 0f, -0.3f));
        host.Press(edge.x, edge.y);
        host.Wait(0.1f);
        Assert.Contains("[sound] MovementInPan", host.Output);
        // Compares against the pivot captured before the press; any move beyond 0.001 counts.
        Assert.True((pan.CollisionRotationPivot.position - pivot).magnitude > 0.001f);
        host.Release();

        // Fried through, the potato's baking is cleared; the egg has cracked into a fried egg.
        pan.CookingDuration = 0.5f;
        // With CookingDuration cut to 0.5 s, a 1 s wait brings Fryed to its cap of exactly 1.
        host.Wait(1f);
        Assert.Equal(1f, potato.Fryed);
        Assert.Equal(0f, potato.Baked);
        EumsikGakChae egg = Food.tableFood.Single(f => f.OriginBlueprint.Type == EumsikJongryu.FRYEGG);
        Assert.True(egg.Object.customRenderScale > 0.9f);
    }

    [Fact]
    public void ThePotBoilsItsFoodTakesTheLiquidsColourAndLoops()
    {
        HostRunner host = ToolHost.Kitchen(EumsikJongryu.POTATO);
        ToolHost.AddLiquid(0, Color.red);
        ToolHost.OpenWith(host, "nambi", 0);
        EumsikGakChae potato = Food.tableFood.Single();
        // Boiling and heat must both have started within the time taken to open the pot.
        Assert.True(potato.Boiled > 0.05f && potato.Heat > 0f);
        // Every vertex colour of the display mesh has a nonzero alpha.
        Assert.True(potato.DisplayMesh.colors32.All(c => c.a > 0));
        Assert.Contains("[sound] BoilingWaterLoop", host.Output);
        NambiJojulja pot = Singleton<NambiJojulja>.Instance;
        // The pot's target colour is the red liquid at half alpha: (1, 0, 0, 0.5).
        Assert.Equal(new Color(1f, 0f, 0f, 0.5f), pot.tgcolor);
        host.Wait(2f);
        // After 2 s the water material's _Color is checked only in r and g, against the red
        // target; alpha is not checked.
        Color water = Scenes.Find("nambiWater").GetComponent<Renderer>().material.GetColor("_Color");
        Assert.True(water.r > 0.9f && water.g < 0.1f);
    }

    [Fact]
    public void ATapClosesTheOvenWhichBakesThenOpensAndATapWhileClosedOpensItEarly()
    {
        HostRunner host = ToolHost.Kitchen(EumsikJongryu.POTATO);
        // Fryed is seeded so the test can show that a full bake clears it.
        TrayFood(0).Fryed = 0.6f;
        ToolHost.OpenWith(host, "obeun", 0);
        ObeunJojulja oven = Singleton<ObeunJojulja>.Instance;
        // A 1 s cook lets the whole close, bake and open cycle fit in the waits below.
        oven.CookingDuration = 1f;
        EumsikGakChae potato = Food.tableFood.Single();
        Assert.False(oven.isClosed);
        Assert.Equal(0f, potato.Baked);

        Vector2 body = host.ScreenPointOf("obeunBody").Value;
        ToolHost.Tap(host, body);
        host.Wait(1.6f);
        Assert.True(oven.isClosed);
        Assert.Contains("[sound] OvenOn", host.Output);
        // While the oven is closed, the food is held only on Z.
        Assert.Equal(RigidbodyConstraints.FreezePositionZ, potato.Object.rigid.constraints);
        // One more second: the 1 s cook ends and the oven opens by itself.
        host.Wait(1f);
        Assert.False(oven.isClosed);
        Assert.Contains("[sound] OvenOff", host.Output);
        // Baked through, its frying is cleared; opened by itself, the oven lets the food go.
        Assert.Equal(1f, potato.Baked);
        Assert.Equal(0f, potato.Fryed);
        host.Wait(1f);
        // A second after opening, the food's constraints are back to None.
        Assert.Equal(RigidbodyConstraints.None, potato.Object.rigid.constraints);

        // Closed again before the last opening's 5 s of smoke are over, the food smokes on.
        oven.CookingDuration = 10f;
        // With a 10 s cook the oven stays closed through the smoke checks below.
        ToolHost.Tap(host, body);
        host.Wait(5f);
        Assert.True(oven.isClosed);
        ParticleSystem smoke = Singleton<ParticleHub>.Instance.OvenFoodSmoke.particles;
        // A count that rises over half a second shows smoke still being emitted, not only
        // lingering.
        int puffs = smoke.particleCount;
        host.Wait(0.5f);
        Assert.True(smoke.particleCount > puffs);

        // A tap while closed opens it early; a tap while it is still opening closes it with the pan
        // in, and one while it is still closing opens it for good.
        float panIn = oven.ObeunPan.localPosition.z;
        // isClosed turns false at once, with no wait after the tap.
        ToolHost.Tap(host, body);
        Assert.False(oven.isClosed);
        // A tap during the opening closes the oven again; the pan ends at the same z it had when
        // in, to three decimals.
        ToolHost.Tap(host, body);
        host.Wait(2f);
        Assert.True(oven.isClosed);
        Assert.Equal(panIn, oven.ObeunPan.localPosition.z, 3);
        // Three taps in turn: open, close after 1 s, then one 0.7 s into the closing, which must
        // leave the oven open.
        ToolHost.Tap(host, body);
        host.Wait(1f);
        ToolHost.Tap(host, body);
        host.Wait(0.7f);
        ToolHost.Tap(host, body);
        host.Wait(1.5f);
        Assert.False(oven.isClosed);
    }

    [Fact]
    public void TheButtonTogglesDeepFryingAndFoodFloatsInTheOilWhileTheBasketIsDown()
    {
        HostRunner host = ToolHost.Kitchen(EumsikJongryu.POTATO);
        // Boiled 0.5 is seeded so the draining can be checked as a sum: for example, DeepFryed 0.2
        // must leave Boiled 0.3.
        TrayFood(0).Boiled = 0.5f;
        ToolHost.OpenWith(host, "tuigim", 0);
        TuigimgiController fryer = Singleton<TuigimgiController>.Instance;
        DeepFryerBasket basket = Singleton<DeepFryerBasket>.Instance;
        EumsikGakChae potato = Food.tableFood.Single();
        // The fryer tool's y is taken as the oil surface height for the float checks.
        float oil = fryer.tool.position.y;
        Assert.False(fryer.isButtonPshd);
        Assert.Equal(0f, potato.DeepFryed);

        ToolHost.Tap(host, host.ScreenPointOf("tuigimButton").Value);
        Assert.True(fryer.isButtonPshd);
        host.Wait(1f);
        // Deep frying drains boiling by what it gives.
        Assert.True(potato.DeepFryed > 0.05f);
        Assert.Equal(0.5f, potato.Boiled + potato.DeepFryed, 3);
        // The basket is down: the food floats on the oil.
        Assert.False(basket.StateUp);
        Assert.True(fryer.FloatingPercentage > 0.5f);
        Assert.Equal(RigidbodyConstraints.FreezePositionY, potato.Object.rigid.constraints);
        // The bottom of the food's collider must sit between 0.005 below and 0.05 above the oil.
        Assert.InRange(potato.Object.colBox.bounds.min.y, oil - 0.005f, oil + 0.05f);

        // Up, it lifts the food out of the oil; down again, the food is back on it.
        ToolHost.Tap(host, host.ScreenPointOf("DeepFryerBasket").Value);
        Assert.True(basket.StateUp);
        host.Wait(1.5f);
        // With the basket up, the collider's bottom is more than 0.25 above the oil.
        Assert.True(potato.Object.colBox.bounds.min.y > oil + 0.25f);
        ToolHost.Tap(host, host.ScreenPointOf("DeepFryerBasket").Value);
        host.Wait(1.5f);
        Assert.InRange(potato.Object.colBox.bounds.min.y, oil - 0.005f, oil + 0.05f);

        ToolHost.Tap(host, host.ScreenPointOf("tuigimButton").Value);
        Assert.False(fryer.isButtonPshd);
        // Once the button is off, DeepFryed must stay exactly the same over the next half second.
        float deepFryed = potato.DeepFryed;
        host.Wait(0.5f);
        Assert.Equal(deepFryed, potato.DeepFryed);
    }

    [Fact]
    public void AContainerDropsItsFoodWhereTheFingerPointsAndSlidesAsideWhileTheTrayIsOpen()
    {
        HostRunner host = ToolHost.Kitchen();
        // The pan, opened and closed before, leaves no say in where the food drops.
        ToolHost.OpenEmpty(host, "hurai");
        // Taps back and waits 2.5 s, so the pan has closed before deco opens.
        host.Do("press backButton\nwait 0.1\nrelease\nwait 2.5");
        ToolHost.OpenEmpty(host, "deco");
        Vector2 at = host.ScreenPointOf("tongStrawberry").Value;
        host.Press(at.x, at.y);
        host.Wait(0.05f);
        // Single: the press alone created exactly one table food.
        EumsikGakChae strawberry = Food.tableFood.Single();
        Assert.Equal(EumsikJongryu.STRAWBERRY, strawberry.OriginBlueprint.Type);
        Ray ray = Singleton<GameCamera>.Instance.getCam().ScreenPointToRay(at);
        // Finds the point on the ray at world height 0.5: t = (0.5 - origin.y) / direction.y, so
        // an origin at y 10 with direction y -1 gives t 9.5.
        Vector3 pointed = ray.GetPoint((0.5f - ray.origin.y) / ray.direction.y);
        Assert.True((strawberry.Object.trans.position - pointed).magnitude < 0.01f);
        host.Release();
        // One tap on the parsley tong must yield three parsleys.
        ToolHost.Tap(host, host.ScreenPointOf("tongParsley").Value);
        Assert.Equal(3, Food.tableFood.Count(f => f.OriginBlueprint.Type == EumsikJongryu.PARSLEY));

        float x = Scenes.Find("tongStrawberry").transform.position.x;
        float parsleyX = Scenes.Find("tongParsley").transform.position.x;
        ToolHost.OpenTray(host);
        // Opening the tray moves the strawberry tong 5 units along x (to one decimal), while the
        // parsley tong stays exactly where it was.
        Assert.Equal(x + 5f, Scenes.Find("tongStrawberry").transform.position.x, 1);
        Assert.Equal(parsleyX, Scenes.Find("tongParsley").transform.position.x);
    }

    [Fact]
    public void DispenserPressesAlternateStoppingAndStartingTheFill()
    {
        HostRunner host = ToolHost.Kitchen();
        ToolHost.OpenEmpty(host, "jungsugi");
        JungsugiJojulja dispenser = Singleton<JungsugiJojulja>.Instance;
        Vector2 button = ToolHost.Screen(Scenes.Find("jungsugiButton").transform.position);

        // A short tap starts no fill; the state is still Default afterwards.
        ToolHost.Tap(host, button);
        host.Wait(0.3f);
        Assert.Equal(JungsugiJojulja.State.Default, dispenser.state);
        // A held press shows no stream at 0.1 s, but by 0.25 s the state is Filling and the stream
        // runs.
        host.Press(button.x, button.y);
        host.Wait(0.1f);
        Assert.False(dispenser.liquidStream.running);
        host.Wait(0.15f);
        Assert.Equal(JungsugiJojulja.State.Filling, dispenser.state);
        Assert.True(dispenser.liquidStream.running);
        host.Release();
        host.Wait(0.5f);
        // Half a second after release the cup is full, its top bone lies below -0.02 on x, and its
        // colour is slightly transparent.
        Assert.True(dispenser.cW.IsFilled());
        Assert.True(dispenser.cW.topBone.localPosition.x < -0.02f);
        Assert.True(dispenser.cW.GetColor().a < 0.99f);

        // A tap while the cup is full stops the stream straight away.
        ToolHost.Tap(host, button);
        Assert.False(dispenser.liquidStream.running);
        // The filled cup onto a tray plate; with the tray still open, a press on the button closes
        // it and fills the cup again.
        ToolHost.OpenTray(host);
        // Plate 2 holds a single liquid once the cup has been put on it.
        Assert.Single(ToolHost.CupOntoPlate(host, dispenser.jewsergiCup, 2).GetTrayLiquids());
        ToolHost.Tap(host, button);
        host.Wait(0.3f);
        Assert.True(ToolHost.Tray.IsClosed);
        Assert.Equal(JungsugiJojulja.State.Filling, dispenser.state);
        // This tap stops the refill, so the juicer check below starts from a stopped dispenser.
        ToolHost.Tap(host, button);
        // In the juicer, the cup cannot be filled here.
        dispenser.jewsergiCup.isInJewSergi = true;
        // With isInJewSergi set, a tap leaves the dispenser at Default.
        ToolHost.Tap(host, button);
        host.Wait(0.3f);
        Assert.Equal(JungsugiJojulja.State.Default, dispenser.state);
    }

    [Fact]
    public void LiquidsPouredIntoTheJuicerMixAndItsFilledCupGoesOnATrayPlate()
    {
        HostRunner host = ToolHost.Kitchen();
        // Only the red liquid carries Salty 0.4, so the juice's saltiness shows where it came
        // from.
        ToolHost.AddLiquid(0, Color.red).Salty = 0.4f;
        ToolHost.AddLiquid(0, Color.blue);
        ToolHost.OpenWith(host, "jewsergi", 0, 0.1f);
        host.Wait(1f);
        // Both are poured, and neither holds the tray open.
        Assert.All(Food.tableLiquidFood, l => Assert.Equal(0.7f, l.Object.targetAttachScale));
        Assert.Equal(2, Food.tableLiquidFood.Count);
        JewsergiJojulja juicer = Singleton<JewsergiJojulja>.Instance;
        // The per-channel mean of red (1,0,0,1) and blue (0,0,1,1) is (0.5, 0, 0.5, 1).
        Color mix = new Color(0.5f, 0f, 0.5f, 1f);
        Assert.Equal(mix, juicer.CalculateColor());
        Assert.True(juicer.liquidStream.running);
        Assert.Equal(mix, juicer.liquidStream.streamParticle.startColor);
        // After 2.5 s more, the tray has closed and the pour has stopped.
        host.Wait(2.5f);
        Assert.True(ToolHost.Tray.IsClosed);
        Assert.False(juicer.liquidStream.running);
        JewsergiCup cup = juicer.cup;
        Assert.True(cup.cw.IsFilled());
        // The largest r, g or b of the difference between the cup's colour and the mix must be
        // under 0.05.
        Assert.True((cup.cw.GetColor() - mix).maxColorComponent < 0.05f);

        ToolHost.OpenTray(host);
        // The juice keeps the mixed colour and the red liquid's Salty 0.4, and the cup empties.
        LiquidFoodInstance juice = ToolHost.CupOntoPlate(host, cup, 2).GetTrayLiquids().Single().Instance;
        Assert.Equal(mix, juice.GetColor());
        Assert.Equal(0.4f, juice.Salty);
        Assert.False(cup.cw.IsFilled());
    }

    [Fact]
    public void APouredLiquidFollowsTheFingerWithinTheToolAndPlaysItsFillPerTool()
    {
        HostRunner host = ToolHost.Kitchen();
        ToolHost.AddLiquid(0, Color.red);
        ToolHost.OpenWith(host, "hurai", 0);
        GiguJojulja tool = Singleton<GiguJojulja>.Instance;
        LiquidFoodGameObject liquid = Food.tableLiquidFood.Single().Object;
        // In the pan the attach scale is 0.95, against 0.7 in the juicer.
        Assert.Equal(0.95f, liquid.targetAttachScale);

        // A long press lets the liquid follow the finger (LiquidDrag.StartFullDrag).
        Vector2 from = ToolHost.Screen(liquid.trans.position);
        // A 600-pixel drag to the right over 1.2 s, long enough to count as a long press.
        ToolHost.Drag(host, from, new Vector2(from.x + 600f, from.y), 1.2f);
        host.Wait(0.5f);
        Vector3 offset = liquid.trans.position - tool.tool.position;
        Assert.True(offset.x > 0.1f);
        // The liquid's offset in the x-z plane must stay within half the tool radius, plus 0.01.
        Assert.True(new Vector2(offset.x, offset.z).magnitude <= tool.toolRadius * 0.5f + 0.01f);
        host.Release();
        host.Wait(0.1f);
        // Once released in the pan, the liquid sets the pan's liquidFilling flag.
        Assert.True(Singleton<FryingPanController>.Instance.liquidFilling);
    }
}
