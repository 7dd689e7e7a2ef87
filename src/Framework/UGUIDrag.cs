/*
 * Moves a UI object with the pointer while keeping the grab offset, and lets subscribers veto a
 * drag or adjust each frame's target. On release it tweens the object back to where the drag
 * began.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

// 拖拽UI物体：跟随手指移动，松开后回到原位
public class UGUIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate bool DragValidCheckDelegate(PointerEventData eventData);
    public delegate void DragDelegate(UGUIDrag drag, PointerEventData eventData);
    public delegate void TweenOverDelegate(UGUIDrag drag);

    public event DragValidCheckDelegate DragValidCheckEvent;
    public event DragDelegate OnBeginDragAction;
    public event DragDelegate OnDragAction;
    public event DragDelegate OnEndDragAction;
    public event TweenOverDelegate OnTweenOverAction;

    public bool canDrag = true;
    public float backDuration = 0.3f;
    // 本帧拖拽的目标位置（世界坐标），OnDragAction中可以修改
    public Vector3 dragTargetWorldPos;

    private bool mIsDragging = false;
    private Vector3 mStartLocalPos;
    private Vector3 mPointerOffset;

    public bool isDragging
    {
        get { return mIsDragging; }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // canDrag is checked only here, so clearing it during a drag does not stop that drag.
        if (!canDrag || mIsDragging)
        {
            return;
        }
        // With several subscribers, only the last one's return value decides.
        if (DragValidCheckEvent != null && !DragValidCheckEvent(eventData))
        {
            return;
        }
        mIsDragging = true;
        transform.DOKill();
        mStartLocalPos = transform.localPosition;
        // The offset keeps the grabbed point under the pointer instead of snapping the object's
        // position to it.
        mPointerOffset = transform.position - GetPointerWorldPos(eventData);
        dragTargetWorldPos = transform.position;
        if (OnBeginDragAction != null)
        {
            OnBeginDragAction(this, eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!mIsDragging)
        {
            return;
        }
        // OnDragAction runs after the target is computed and before it is applied, so a subscriber
        // can change dragTargetWorldPos, for example to clamp it.
        dragTargetWorldPos = GetPointerWorldPos(eventData) + mPointerOffset;
        if (OnDragAction != null)
        {
            OnDragAction(this, eventData);
        }
        transform.position = dragTargetWorldPos;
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
            OnEndDragAction(this, eventData);
        }
        transform.DOLocalMove(mStartLocalPos, backDuration).OnComplete(() => {
            if (OnTweenOverAction != null)
            {
                OnTweenOverAction(this);
            }
        });
    }

    private Vector3 GetPointerWorldPos(PointerEventData eventData)
    {
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(eventData.position);
        // Using the object's own z keeps the offset, and so every target, at the object's depth.
        worldPos.z = transform.position.z;
        return worldPos;
    }
}
