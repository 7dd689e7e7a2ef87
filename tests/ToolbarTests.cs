/*
 * Drives tool items in a scrolling toolbar with pointer input and checks pulling out, tapping,
 * scrolling, locking and finishing. A drag across the list's scroll direction pulls a tool out:
 * its sprite switches to the used one, its image rises and the bottom image fades. When released,
 * all of this tweens back. A drag along the scroll direction scrolls the list and fires no click
 * events. scene.events keeps the dispatched events in order.
 */
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ToolbarTests
{
    [Fact]
    public void DraggingUpPullsTheToolOutAndReleasingBringsItBack()
    {
        ToolbarScene scene = ToolbarScene.Build();
        ScrollRectDragItem pencil = scene.tools[0];
        Vector2 from = Scene.ScreenPos(pencil.gameObject);
        PointerHost.Down(pencil.gameObject, from);
        // Five upward steps of 40 pixels, each followed by a frame, make a 200-pixel drag.
        for (int i = 1; i <= 5; i++)
        {
            PointerHost.Move(from + new Vector2(0, 40 * i));
            EngineHost.RunFrame(Scene.Frame);
        }
        Assert.Equal("pencil_used", pencil.tool_default_Image.sprite.name);
        Assert.Equal(30, pencil.tool_default_Image.rectTransform.anchoredPosition.y, 2);
        // The tool follows 160 pixels of the 200-pixel drag, and its image rises to y 30.
        Assert.Equal(from.y + 160, Scene.ScreenPos(pencil.gameObject).y, 1);
        Scene.Wait(0.5f);
        // Half a second into the pull, the bottom image is fully transparent.
        Assert.Equal(0, pencil.tool_bottom_img.color.a, 2);

        PointerHost.Up(from + new Vector2(0, 200));
        Scene.Wait(0.9f);

        // Within 0.9 seconds of release, the position, sprite, image offset and bottom alpha are
        // all restored, and the list never scrolled.
        Assert.Equal(from, Scene.ScreenPos(pencil.gameObject));
        Assert.Equal("pencil", pencil.tool_default_Image.sprite.name);
        Assert.Equal(0, pencil.tool_default_Image.rectTransform.anchoredPosition.y, 2);
        Assert.Equal(1, pencil.tool_bottom_img.color.a, 2);
        Assert.Equal(Vector2.zero, scene.list.content.anchoredPosition);
    }

    [Fact]
    public void TapJumpsAndClicksButASidewaysDragScrollsWithoutAClick()
    {
        ToolbarScene scene = ToolbarScene.Build();
        ScrollRectDragItem pencil = scene.tools[0];
        // The base's rest height is stored to check that the jump brings it back to the same
        // place.
        float baseRestY = pencil.tool_bottom_img.transform.localPosition.y;
        PointerHost.Tap(pencil.gameObject, Scene.ScreenPos(pencil.gameObject));
        Scene.Wait(0.1f);
        Assert.True(pencil.tool_default_Image.rectTransform.anchoredPosition.y > 10);
        Scene.Wait(0.4f);
        Assert.Equal(0, pencil.tool_default_Image.rectTransform.anchoredPosition.y, 2);
        Assert.Equal(baseRestY, pencil.tool_bottom_img.transform.localPosition.y, 2);
        // A tap fires onToolClick first and then OnClickDragItemAction.
        Assert.Equal(new[] { "onToolClick pencil", "OnClickDragItemAction pencil" }, scene.events);

        scene.events.Clear();
        scene.Drag(pencil, new Vector2(-150, 0));
        Assert.Empty(scene.events);
        // The -150 drag moves the content only -135.
        Assert.Equal(-135, scene.list.content.anchoredPosition.x, 1);
    }

    [Fact]
    public void LockedToolNeitherJumpsNorComesOutUntilUnlocked()
    {
        ToolbarScene scene = ToolbarScene.Build();
        ScrollRectDragItem pencil = scene.tools[0];
        // A locked tool still reports onToolClick when tapped, but it does not jump and cannot be
        // pulled out.
        pencil.SetLocked();
        PointerHost.Tap(pencil.gameObject, Scene.ScreenPos(pencil.gameObject));
        Scene.Wait(0.1f);
        Assert.Equal(0, pencil.tool_default_Image.rectTransform.anchoredPosition.y, 2);
        Assert.Contains("onToolClick pencil", scene.events);
        scene.Drag(pencil, new Vector2(0, 200));
        Assert.Equal("pencil", pencil.tool_default_Image.sprite.name);

        pencil.SetUnlocked();
        scene.Drag(pencil, new Vector2(0, 200));
        // After unlocking, the same upward drag pulls it out.
        Assert.Equal("pencil_used", pencil.tool_default_Image.sprite.name);
    }

    [Theory]
    [InlineData(false, -150, 0, true)]
    [InlineData(false, 0, 200, false)]
    public void DragDirectionDecidesBetweenPullingOutAndScrolling(bool horizontal, float dx, float dy, bool pulled)
    {
        // In a vertical list, a sideways drag pulls the tool out and an upward drag scrolls. The
        // list content stays at zero only when the tool is pulled out.
        ToolbarScene scene = ToolbarScene.Build(horizontal);
        ScrollRectDragItem pencil = scene.tools[0];
        scene.Drag(pencil, new Vector2(dx, dy));
        Assert.Equal(pulled ? "pencil_used" : "pencil", pencil.tool_default_Image.sprite.name);
        Assert.Equal(pulled, scene.list.content.anchoredPosition == Vector2.zero);
    }

    [Fact]
    public void FinishToolDispatchesOnceUntilReset()
    {
        ToolbarScene scene = ToolbarScene.Build();
        ScrollRectDragItem pencil = scene.tools[0];
        pencil.finishTool();
        // toolFinished stops the second call from dispatching again. Clearing it lets finishTool
        // dispatch once more.
        pencil.finishTool();
        Assert.Equal(new[] { "EVENT_TOOL_DONE pencil" }, scene.events);
        pencil.toolFinished = false;
        pencil.finishTool();
        Assert.Equal(2, scene.events.Count);
    }
}
