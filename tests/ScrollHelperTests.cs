/*
 * Checks the two animations of the scroll helper singleton on the horizontal and vertical lists of
 * a helper scene. ScrollToPage moves a grid's content to page 3 and reaches x -660 within about
 * half a second. ScrollToView first jumps the content 1200 units to the far end and moves its
 * pivot to the leading edge. It then eases back to the origin, with about half the distance left
 * at 0.75 seconds.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScrollHelperTests
{
    [Fact]
    public void ScrollToPageBringsAHorizontalListToItsPage()
    {
        ScrollHelperScene scene = ScrollHelperScene.Build();
        ScrollRectHelper.instance.ScrollToPage(scene.horizontal, scene.horizontal.content.GetComponent<GridLayoutGroup>(), 3);
        Scene.Wait(0.25f);
        Assert.InRange(scene.horizontal.content.anchoredPosition.x, -659, -1);
        Scene.Wait(0.3f);
        Assert.Equal(new Vector2(-660, 0), scene.horizontal.content.anchoredPosition);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ScrollToViewStartsAtTheFarEndAndReturnsTowardTheStart(bool horizontal)
    {
        ScrollHelperScene scene = ScrollHelperScene.Build();
        ScrollRect list = horizontal ? scene.horizontal : scene.vertical;
        ScrollRectHelper.instance.ScrollToView((RectTransform)list.transform, list.content);
        Assert.Equal(horizontal ? new Vector2(-1200, 0) : new Vector2(0, 1200), list.content.anchoredPosition);
        // The pivot moves to the left edge for a horizontal list and to the top edge for a
        // vertical one.
        Assert.Equal(horizontal ? new Vector2(0, 0.5f) : new Vector2(0.5f, 1), list.content.pivot);

        Scene.Wait(0.75f);
        float offset = Mathf.Abs(horizontal ? list.content.anchoredPosition.x : list.content.anchoredPosition.y);
        Assert.InRange(offset, 570, 630);
        Scene.Wait(1f);
        // After 1.75 seconds in total, the content is within half a unit of the origin.
        Assert.InRange(list.content.anchoredPosition.magnitude, 0, 0.5f);
    }
}
