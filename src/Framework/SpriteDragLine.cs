/*
 * Lets a dragged object slide only along the segment between startT and endT, and tweens it back
 * to its starting local position on release. Events are raised when a drag starts, when it ends,
 * and when the return finishes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

// 画笔：只能沿着startT到endT的线段拖动，松开后回到原位
public class SpriteDragLine : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void SpriteDragLineDelegate(SpriteDragLine spriteDrag);

    public event SpriteDragLineDelegate OnBeginDragAction;
    public event SpriteDragLineDelegate OnEndDragAction;
    public event SpriteDragLineDelegate OnTweenBackAction;

    public Transform startT;
    public Transform endT;
    public float backDuration = 0.3f;

    private bool mIsDragging = false;
    private Vector3 mStartLocalPos;

    public bool isDragging
    {
        get { return mIsDragging; }
    }

    void Start()
    {
        // The home position is recorded once, at Start, not at each drag.
        mStartLocalPos = transform.localPosition;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        mIsDragging = true;
        // Stops any return tween in progress so it does not fight the drag; a killed tween never
        // reaches its OnComplete, so OnTweenBackAction is skipped.
        transform.DOKill();
        if (OnBeginDragAction != null)
        {
            OnBeginDragAction(this);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!mIsDragging)
        {
            return;
        }
        // 把手指位置投影到线段上
        Vector3 pointer = Camera.main.ScreenToWorldPoint(eventData.position);
        Vector3 line = endT.position - startT.position;
        Vector3 toPointer = pointer - startT.position;
        float lengthSqr = line.x * line.x + line.y * line.y;
        // Example: start (0,0), end (10,0) and a pointer at (4,3) give t 0.4 and position (4,0). A
        // pointer at (-2,5) clamps to the start, and a zero-length segment keeps the object at the
        // start.
        float t = lengthSqr > 0 ? Mathf.Clamp01((toPointer.x * line.x + toPointer.y * line.y) / lengthSqr) : 0;
        Vector3 pos = startT.position + line * t;
        pos.z = transform.position.z;
        transform.position = pos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!mIsDragging)
        {
            return;
        }
        mIsDragging = false;
        if (OnEndDragAction != null)
        {
            OnEndDragAction(this);
        }
        transform.DOLocalMove(mStartLocalPos, backDuration).OnComplete(() => {
            if (OnTweenBackAction != null)
            {
                OnTweenBackAction(this);
            }
        });
    }
}
