/*
 * xUnit tests for the carousel that CarouselScene builds. Each test builds a fresh scene and moves
 * time on with Scene.Wait or EngineHost.RunFrame. Pointer input comes from the scene's Drag helper
 * or from PointerHost.Tap, and the tests then check which card ends up at scene.Centre and where
 * it sits. CarouselTests covers dragging, tapping and each card's textures. CarouselRuleTests
 * covers the AUDIT channel, the purchase lock, jumps to a named card or to the left end, looping
 * and bounded rows, and the first-show animation with its callback. Parallel test runs are turned
 * off for the whole assembly, because Input and PointerHost keep their state in static fields.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CarouselTests
{
    [Fact]
    public void DragAndReleaseBringsTheNearestCardToTheCentre()
    {
        CarouselScene scene = CarouselScene.Build();
        // Before any input, the wait of 0.5 s must leave item02 at the centre; the drag then
        // starts on the second card in the list.
        Scene.Wait(0.5f);
        Assert.Equal("item02", scene.Centre.name);

        // A drag of -300 from that card must end, once released, with the next card, item03,
        // centred at full ItemMaxSize scale and playing aniIdle.
        scene.Drag(scene.scroll.GetAllItemList()[1], -300);
        Scene.Wait(1.5f);

        Assert.Equal("item03", scene.Centre.name);
        Assert.Equal(0, CarouselScene.X(scene.Centre), 1);
        Assert.Equal(scene.scroll.ItemMaxSize, scene.Centre.transform.localScale.x, 2);
        Assert.Equal("aniIdle", CarouselScene.Animation(scene.Centre));
    }

    [Fact]
    public void ATapOnACardGivesOneClickCallback()
    {
        CarouselScene scene = CarouselScene.Build();
        Scene.Wait(0.5f);
        int clicks = 0;
        scene.scroll.SetItemOnSingleClickCallback((go, data) => clicks++);
        // The point is the middle of the default 1024 by 768 screen. Tap sends one down and one up
        // with no move, so no drag starts and exactly one click is expected.
        PointerHost.Tap(scene.Centre, new Vector2(512, 384));
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void EachCardCarriesItsOwnItemsTextures()
    {
        CarouselScene scene = CarouselScene.Build();
        foreach (GameObject card in scene.scroll.GetAllItemList())
            Assert.Equal($"{card.name}_shape {card.name}_lianrou", CarouselScene.Textures(card));
    }
}

public class CarouselRuleTests
{
    private static string[] Keys(CarouselScene scene) => scene.scroll.GetAllItemList().Select(c => c.name).ToArray();

    [Fact]
    public void AuditChannelLeavesOutMoreGameCards()
    {
        CarouselScene scene = CarouselScene.Build();
        // After the jump to item07 the default build holds moreGame01, while the AUDIT build must
        // leave every moreGame card out and still centre item07.
        scene.scroll.ShowGameObjectToScreenCenterByName("item07");
        Assert.Contains("moreGame01", Keys(scene));

        scene = CarouselScene.Build("AUDIT");
        scene.scroll.ShowGameObjectToScreenCenterByName("item07");
        Assert.DoesNotContain(Keys(scene), k => k.Contains("moreGame"));
        Assert.Equal("item07", scene.Centre.name);
    }

    [Fact]
    public void OnlyTheIapLockedCardShowsItsLockAndOnlyWhileUnpaid()
    {
        CarouselScene scene = CarouselScene.Build();
        var locked = scene.scroll.GetAllItemList().Where(c => WJUtils.FindGameObjectByNameInAllChildren(c, "lock").activeSelf).Select(c => c.name);
        Assert.Equal(new[] { "item05" }, locked);

        // Once this product id is marked bought, the next build must hide item05's lock. The
        // finally block clears the mark so later tests see an unpaid store.
        Device.AppStore.MarkBoughtForTest("lb20200506ksgetall");
        try
        {
            scene = CarouselScene.Build();
            Assert.False(WJUtils.FindGameObjectByNameInAllChildren(scene.Card("item05"), "lock").activeSelf);
        }
        finally
        {
            Device.AppStore.ClearBoughtForTest();
        }
    }

    [Fact]
    public void ShowMapLeftPosCentresTheLeftmostCardBuilt()
    {
        CarouselScene scene = CarouselScene.Build();
        scene.scroll.ShowGameObjectToScreenCenterByName("item07");
        // The card that ranks first by CarouselScene.X before the call is the one ShowMapLeftPos
        // must centre after a single frame.
        string leftmost = scene.scroll.GetAllItemList().OrderBy(CarouselScene.X).First().name;
        scene.scroll.ShowMapLeftPos();
        EngineHost.RunFrame(Scene.Frame);
        Assert.Equal(leftmost, scene.Centre.name);
        Assert.Equal(0, CarouselScene.X(scene.Centre), 1);
    }

    [Fact]
    public void LoopingRowRebuildsCardsThatLeaveOneSideOnTheOther()
    {
        CarouselScene scene = CarouselScene.Build(looping: true);
        // With no card given, a drag of 900 in the looping row must keep five cards built, bring
        // in item09 and settle a card at zero.
        scene.Drag(null, 900);
        Scene.Wait(1.5f);
        Assert.Equal(5, scene.scroll.GetAllItemList().Count);
        Assert.Contains("item09", Keys(scene));
        Assert.Equal(0, CarouselScene.X(scene.Centre), 1);
    }

    [Fact]
    public void BoundedRowSpringsBackAtItsEnd()
    {
        CarouselScene scene = CarouselScene.Build();
        scene.Drag(null, 900);
        Scene.Wait(1.5f);
        Assert.Equal("item01", scene.Centre.name);
        Assert.Equal(0, CarouselScene.X(scene.Centre), 1);
    }

    [Fact]
    public void UnknownNameMovesNothing()
    {
        CarouselScene scene = CarouselScene.Build();
        // item07 is reached with a 0.5 s animation first; both overloads given an unknown name
        // must then leave item07 centred and every card where it was.
        scene.scroll.ShowGameObjectToScreenCenterByName("item07", 0.5f);
        Scene.Wait(1);
        float[] before = scene.scroll.GetAllItemList().Select(CarouselScene.X).ToArray();

        scene.scroll.ShowGameObjectToScreenCenterByName("unknown", 0.5f);
        scene.scroll.ShowGameObjectToScreenCenterByName("unknown");
        Scene.Wait(1);

        Assert.Equal("item07", scene.Centre.name);
        Assert.Equal(before, scene.scroll.GetAllItemList().Select(CarouselScene.X).ToArray());
    }

    [Fact]
    public void FirstShowEndsOnTheEndCardAndThenCallsBack()
    {
        CarouselScene scene = CarouselScene.Build();
        Scene.Wait(0.5f);
        int calls = 0;
        scene.scroll.ShowAutoMoveAniWithFirstShowAni(() => calls++);
        // Halfway through ShowAutoMoveAniTime the callback has not run; after one more full
        // ShowAutoMoveAniTime it has run once, and the card numbered AutoMoveAniEndNum is centred.
        Scene.Wait(scene.scroll.ShowAutoMoveAniTime * 0.5f);
        Assert.Equal(0, calls);
        Scene.Wait(scene.scroll.ShowAutoMoveAniTime);
        Assert.Equal(1, calls);
        Assert.Equal("item0" + scene.scroll.AutoMoveAniEndNum, scene.Centre.name);
        Assert.Equal(0, CarouselScene.X(scene.Centre), 1);
    }
}
