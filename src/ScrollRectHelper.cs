/*
 * Provides a lazily created singleton that moves ScrollRect content. ScrollToView re-anchors the
 * content to its start edge, jumps it to the far end and lets Update slide it back over
 * totalScrollTime. ScrollToPage tweens the content straight to a grid page with DOTween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ScrollRectHelper : MonoBehaviour
{
    private static ScrollRectHelper _instance;

    public static ScrollRectHelper instance
    {
        get
        {
            // The first access creates a GameObject to host the component, so that Update runs
            // every frame.
            if(_instance == null)
            {
                var go = new GameObject("[SrollRectHelper]");

                _instance = go.AddComponent<ScrollRectHelper>();
            }

            return _instance;
        }
    }

    float countTime;
    float totalScrollTime = 0.5f;
    RectTransform scrollRect;
    RectTransform content;
    bool beginScroll;
    Vector3 tempPos = Vector3.zero;

    public void ScrollToView(RectTransform rect,RectTransform content)
    {
        scrollRect = rect;
        Vector2 pivot = Vector2.zero;

        // The pivot and anchors are set to the left-middle so that x = 0 shows the content's left
        // edge. With an 800-wide viewport and 2000-wide content, x becomes -1200 and the right end
        // is shown.
        if (scrollRect.GetComponent<ScrollRect>().horizontal)
        {
            pivot.x = 0;
            pivot.y = 0.5f;

            content.pivot = pivot;
            content.anchorMin = pivot;
            content.anchorMax = pivot;

            tempPos = content.anchoredPosition;
            tempPos.x = rect.rect.width - content.rect.width;
        }
        else if (scrollRect.GetComponent<ScrollRect>().vertical)
        {
            // The pivot and anchors are set to the top so that y = 0 shows the content's top. A
            // positive y equal to the height difference shows the bottom.
            pivot.x = 0.5f;
            pivot.y = 1f;

            content.pivot = pivot;
            content.anchorMin = pivot;
            content.anchorMax = pivot;

            tempPos = content.anchoredPosition;
            tempPos.y = content.rect.height - rect.rect.height;
        }

        content.anchoredPosition = tempPos;
        this.content = content;
        // Each call restarts the countdown at 1.5 seconds, which replaces the field's initial 0.5.
        totalScrollTime = 1.5f;
        countTime = totalScrollTime;
        beginScroll = true;
    }

    public void ScrollToPage(ScrollRect scrollRect,GridLayoutGroup gridLayoutGroup,int page)
    {
        Vector2 pos = scrollRect.content.anchoredPosition;
        Vector2 cellSize = gridLayoutGroup.cellSize;
        Vector2 spacing = gridLayoutGroup.spacing;
        RectOffset padding = gridLayoutGroup.padding;

        if (scrollRect.GetComponent<ScrollRect>().horizontal)
        {
            // Horizontal pages move left by one cell plus spacing each. With a cell width of 200,
            // spacing of 20 and page 3, x becomes -660.
            pos = new Vector2(-(cellSize.x + spacing.x) * page, pos.y);
        }else if (scrollRect.GetComponent<ScrollRect>().vertical)
        {
            pos = new Vector2(pos.x, (cellSize.y + spacing.y) * page);
        }

        scrollRect.content.DOAnchorPos(pos, 0.5f);
    }

    private void Update()
    {
        // countTime counts down from totalScrollTime, so in the 800/2000 example the offset goes
        // linearly from -1200, passes -600 after 0.75 seconds, and reaches 0 when the time runs
        // out.
        if (beginScroll)
        {
            countTime -= Time.deltaTime;

            if (countTime > 0)
            {
                if (scrollRect.GetComponent<ScrollRect>().horizontal)
                {
                    // Each frame scales the far-end offset by the remaining time fraction.
                    tempPos.x = (scrollRect.rect.width - content.rect.width) * countTime / totalScrollTime;
                }
                else if (scrollRect.GetComponent<ScrollRect>().vertical)
                {
                    tempPos.y = (content.rect.height - scrollRect.rect.height) * countTime / totalScrollTime;
                }

                content.anchoredPosition = tempPos;
            }
            else
            {
                // When time runs out, the content rests at its start edge.
                content.anchoredPosition = Vector3.Scale(tempPos, scrollRect.GetComponent<ScrollRect>().horizontal ? Vector3.up : Vector3.right);
                // Update does nothing after this until the next ScrollToView.
                this.beginScroll = false;
            }
        }
    }
}
