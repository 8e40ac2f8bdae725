using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The cutting board, opened from the kitchen's tool button, then the rule of the
/// cut: two pieces on either side of the swipe's plane keeping the cooking state.
/// </summary>
public class KnifeTests
{
    static EumsikJojulja Food { get { return Singleton<EumsikJojulja>.Instance; } }
    static Camera Cam { get { return Singleton<GameCamera>.Instance.getCam(); } }

    /// <summary>The cutting board, opened empty by holding its button in the kitchen, with foods
    /// dropped on it (see Drop).</summary>
    static HostRunner Board(int count)
    {
        HostRunner host = HostRunner.Start(firstScene: "UI");
        host.Do("wait 1\npress moveToJubangButton\nwait 0.1\nrelease\nwait 2\npress domaToolButton\nwait 0.3\nrelease\nwait 3");
        Assert.NotNull(Singleton<CalJojulja>.Instance);
        Drop(host, count);
        return host;
    }

    /// <summary>That many tomatoes dropped at the spawn point, 0.25 apart along x, come to rest.</summary>
    static void Drop(HostRunner host, int count)
    {
        EumsikBoksa blueprint = Scenes.Find("shelf_TOMATO").GetComponent<NangjangEumsikSpawner>().EumsikBoksa;
        Vector3 spawn = Singleton<GiguJojulja>.Instance.spawnPos.position;
        for (int i = 0; i < count; i++)
            Food.CreateFood(Food.CreateFoodInstance(blueprint), null, spawn + new Vector3(0.25f * i - 0.25f * (count - 1) / 2f, 0f, 0f), Quaternion.identity, false, true, 10);
        host.Wait(1f);
    }

    /// <summary>A horizontal swipe of that many pixels, centred on the food (raised by above pixels).</summary>
    static string Swipe(HostRunner host, EumsikMulchae food, float pixels, float above = 0f)
    {
        Vector2 c = Cam.WorldToScreenPoint(food.trans.TransformPoint(food.Instance.rootAABBCenter));
        c.y += above;
        string commands = "press " + (c.x - pixels / 2) + " " + c.y + "\nwait 0.05\n";
        for (int i = 1; i <= 5; i++)
            commands += "move " + (c.x - pixels / 2 + pixels * i / 5) + " " + c.y + "\nwait 0.03\n";
        return host.Do(commands + "release\nwait 0.1");
    }

    [Fact]
    public void ASwipeAcrossAFoodCutsItAShortOrMissingOneCutsNothingAndSixFoodsAreRefused()
    {
        HostRunner host = Board(1);
        EumsikGakChae whole = Food.tableFood[0];
        // 0.05 units at the knife's depth (0.53) is about 250 pixels here.
        Assert.DoesNotContain("[sound] FoodCut", Swipe(host, whole.Object, 150f));
        // A swipe above the food misses it; the next one still cuts.
        Assert.DoesNotContain("[sound] FoodCut", Swipe(host, whole.Object, 700f, 200f));
        Assert.Same(whole, Food.tableFood.Single());

        string cut = Swipe(host, whole.Object, 700f);
        Assert.Contains("[sound] FoodCut", cut);
        Assert.Equal(2, Food.tableFood.Count);
        Assert.DoesNotContain(whole, Food.tableFood);
        Assert.All(Food.tableFood, p => Assert.True(p.Sliced && p.isPiece && p.Object != null));

        Drop(host, 4);
        string refused = Swipe(host, Food.tableFood[0].Object, 700f);
        Assert.Contains("[sound] FailedCutFood", refused);
        Assert.DoesNotContain("[sound] FoodCut", refused);
        Assert.Equal(6, Food.tableFood.Count);
        Assert.True(Scenes.Find("limitParticle").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void ThePiecesLieOnEitherSideOfTheCutAndKeepTheCookingState()
    {
        HostRunner host = Board(1);
        EumsikGakChae whole = Food.tableFood[0];
        whole.ApplyToolEffect(0.7f, GiguHyogwa.FRYING);
        whole.RootAddSpiceTaste(SpiceTaste.SALT, 30f);
        int wholeTriangles = whole.DisplayMesh.triangles.Length / 3;
        Vector2 c = Cam.WorldToScreenPoint(whole.Object.trans.TransformPoint(whole.rootAABBCenter));
        Swipe(host, whole.Object, 700f);
        Assert.Equal(2, Food.tableFood.Count);

        // The swipe's plane: through the camera and the screen line.
        Vector3 eye = Cam.transform.position;
        Plane cutPlane = new Plane(eye, Cam.ScreenToWorldPoint(new Vector3(c.x - 350f, c.y, 1f)), Cam.ScreenToWorldPoint(new Vector3(c.x + 350f, c.y, 1f)));
        float[] sides = new float[2];
        for (int k = 0; k < 2; k++)
        {
            EumsikGakChae piece = Food.tableFood[k];
            Matrix4x4 model = piece.Object.trans.localToWorldMatrix;
            float[] d = piece.DisplayMesh.vertices.Select(v => cutPlane.GetDistanceToPoint(model.MultiplyPoint(v))).ToArray();
            Assert.True(d.All(x => x >= -1e-4f) || d.All(x => x <= 1e-4f));
            sides[k] = d.Sum();

            Assert.NotSame(whole.DisplayMesh, piece.DisplayMesh);
            Assert.True(piece.DisplayMesh.triangles.Length / 3 >= 1);
            Assert.NotEmpty(piece.HullTriangles);
            Assert.True(piece.rootAABBSize.x > 0f && piece.rootAABBSize.y > 0f);
            Assert.Equal(piece.rootAABBSize, piece.Object.colBox.size);
            Assert.Equal(0.7f, piece.Fryed, 3);
            Assert.Equal(whole.Salty, piece.Salty);
            Assert.Equal(GiguHyogwa.FRYING, piece.PrimaryEffect);
        }
        Assert.True(sides[0] * sides[1] < 0f);
        Assert.True(Food.tableFood.Sum(p => p.DisplayMesh.triangles.Length / 3) > wholeTriangles);
    }
}
