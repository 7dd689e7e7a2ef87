/*
 * Relays pointer down, drag, up and click events from the event system to subscribers, and records
 * each drag's delta scaled to UI units. When IsRaycastToParentEvent is set, each handler then
 * calls the same handler on the nearest listener above. That listener raises its own events with
 * its own game object, and forwards further only if its own flag is set too.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// 把指针事件转换为触摸开始、移动、结束和单击的回调
public class DeerUIEventListener : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler, IPointerClickHandler
{
    public delegate void UIEventDelegate(GameObject go, PointerEventData eventData);

    public event UIEventDelegate OnTouchBegin;
    public event UIEventDelegate OnMoving;
    public event UIEventDelegate OnTouchEnd;
    public event UIEventDelegate OnSingleClick;

    // 为true时，事件同时传递给上层的监听者
    public bool IsRaycastToParentEvent = false;

    // 最后一次移动的偏移量（UI单位）
    public Vector2 PixelOffsetPos { get; private set; }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Cleared at each press so that a value from an earlier gesture does not carry over before
        // the first drag of this one.
        PixelOffsetPos = Vector2.zero;
        if (OnTouchBegin != null)
        {
            OnTouchBegin(gameObject, eventData);
        }
        DeerUIEventListener parent = GetParentListener();
        if (parent != null)
        {
            parent.OnPointerDown(eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        PixelOffsetPos = eventData.delta * DeerCSUtils.GetPixelSizeAdjustment();
        if (OnMoving != null)
        {
            OnMoving(gameObject, eventData);
        }
        DeerUIEventListener parent = GetParentListener();
        if (parent != null)
        {
            parent.OnDrag(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (OnTouchEnd != null)
        {
            OnTouchEnd(gameObject, eventData);
        }
        DeerUIEventListener parent = GetParentListener();
        if (parent != null)
        {
            parent.OnPointerUp(eventData);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A release that ends a drag is not a click: neither this listener's subscribers nor its
        // parent listeners are told.
        if (eventData.dragging)
        {
            return;
        }
        if (OnSingleClick != null)
        {
            OnSingleClick(gameObject, eventData);
        }
        DeerUIEventListener parent = GetParentListener();
        if (parent != null)
        {
            parent.OnPointerClick(eventData);
        }
    }

    private DeerUIEventListener GetParentListener()
    {
        if (!IsRaycastToParentEvent || transform.parent == null)
        {
            return null;
        }
        // The search starts at the parent because GetComponentInParent includes the object it is
        // called on, and would otherwise return this listener.
        return transform.parent.GetComponentInParent<DeerUIEventListener>();
    }
}
