/*
 * Lets a UI item inside a ScrollRect either be pulled out as a tool through a UGUIDrag on the same
 * GameObject or hand the gesture to the parent ScrollRect so the list scrolls. Start caches the
 * tool image's resting layout and subscribes to the UGUIDrag callbacks. Those callbacks swap to
 * the used sprite on begin, clamp and flip while dragging, and restore everything once the return
 * tween ends. The EventSystem pointer handlers use m_isDown and m_isDragTool to decide which
 * begin, drag and end calls reach the ScrollRect. Clicks play a jump tween and raise the click
 * UnityEvent and OnClickDragItemAction, and finishTool reports completion through Messenger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;
using System.Xml.Serialization;

public class ScrollRectDragItem : MonoBehaviour, IPointerClickHandler,IDragHandler,IEndDragHandler,IBeginDragHandler, ICanvasRaycastFilter
{
    public delegate void OnClickDragItemDelegate(ScrollRectDragItem item);
    public event OnClickDragItemDelegate OnClickDragItemAction;

    [Header("Call Functions")]
    [SerializeField]
    protected UnityEvent m_OnToolStart = new UnityEvent();
    
    [SerializeField]
    protected UnityEvent m_OnToolEnd = new UnityEvent();

    [SerializeField]
    protected UnityEvent m_OnToolClick = new UnityEvent();

    public UnityEvent onToolStart
    {
        get { return m_OnToolStart; }
    }

    public UnityEvent onToolEnd
    {
        get { return m_OnToolEnd; }
    }

    public UnityEvent onToolClick
    {
        get { return m_OnToolClick; }
    }

    [Header("Images")]
    public Image tool_default_Image;
    public Image tool_bottom_img;
    public Sprite tool_used_sprite;
    public Transform toolSkeleton;
    public string animName;
    public Vector3 offset_of_use = Vector3.zero;

    [Header("Anim")]
    public float jumpHeight = 25f;
    public float rotateAngle = 15f;
    public float edgeDistance = 20f;

    [Header("Edge Flip")]
    public bool canEdgeFlip = false;

    [Header("Drag Zone Restrict")]
    public bool restrict = false;
    public Rect dragZone = new Rect(-3.84f,-3f,7.68f,8f);

    public bool keepStatus = false;

    public static ScrollRectDragItem currentTool;

    protected Sprite m_tool_default_sprite;

    protected UGUIDrag m_drag;
    protected ScrollRect m_pageView;

    protected Vector3 m_cacheToolScale;
    protected Vector3 m_cacheDefaultPos;
    protected Vector3 m_cacheDefaultRotate;

    protected string m_toolAnimSoundId = string.Empty;
    protected string m_dragingToolSoundId;

    protected string m_toolName;
    public string toolName { get { return m_toolName; } }

    public const string EVENT_TOOL_DONE = "event_tool_done";
    
    private bool m_isToolLocked = false;
    private bool m_toolFinished=false;

    public bool toolFinished
    {
        get { return m_toolFinished; }
        set { m_toolFinished = value; }
    }
    protected bool m_isDragTool = false;
    protected bool m_isDown = false;

    protected virtual void Start()
    {
        // The GameObject name becomes the id that finishTool sends with EVENT_TOOL_DONE.
        m_toolName = this.gameObject.name;

        if (tool_default_Image)
        {
            // These cached values are the rest pose that PlayJumpAnim, PlayRotateAnim and
            // ResetAnim return to, so the image must already be in place when Start runs.
            m_cacheDefaultPos = tool_default_Image.rectTransform.anchoredPosition;
            m_cacheToolScale = tool_default_Image.transform.localScale;
            m_cacheDefaultRotate = tool_default_Image.transform.localEulerAngles;
            m_tool_default_sprite = tool_default_Image.sprite;
        }

        m_pageView = base.GetComponentInParent<ScrollRect>();

        m_drag = base.GetComponent<UGUIDrag>();
        
        if(m_drag)
        {
            // UGUIDrag consults DragValidCheckV through this event, and OnDrag below calls it
            // directly as well.
            m_drag.DragValidCheckEvent += DragValidCheckV;
            m_drag.OnBeginDragAction += OnDragToolBegin;
            m_drag.OnEndDragAction += OnDragToolEnd;
            m_drag.OnDragAction += OnDragTool;
            m_drag.OnTweenOverAction += OnDragToolTweenOver;
        }

        // Islocked is virtual, so a subclass can report a locked state here and have UGUIDrag
        // disabled from the start.
        if (Islocked())
            SetLocked();
    }

    public virtual bool Islocked()
    {
        return m_isToolLocked;
    }

    public void SetLocked()
    {
        if (m_drag)
            m_drag.enabled = false;
    }

    public void SetUnlocked()
    {
        if (m_drag)
            m_drag.enabled = true;
    }

    /// <summary>
    /// Same angle test as DragValidCheckV's horizontal case, applied whatever the scroll direction.
    /// </summary>
    protected bool DragValidCheckH(PointerEventData eventData)
    {
        // The angle is measured from the current position to the press point, negated into
        // degrees. A pointer moved straight up gives a difference of (0, -d), atan2 returns -90,
        // and the angle is 90. A pointer moved straight left gives 0, and one moved straight right
        // gives 180.
        float angle = (-Mathf.Atan2(eventData.pressPosition.y - eventData.position.y, eventData.pressPosition.x - eventData.position.x) * Mathf.Rad2Deg);
        if (eventData.delta.y > 0 && angle > 30 && angle < 150)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true when the gesture runs across the list's scroll axis, which marks it as a tool
    /// pull rather than a scroll. It reads m_pageView without a check, so it expects the parent
    /// ScrollRect found in Start.
    /// </summary>
    protected bool DragValidCheckV(PointerEventData eventData)
    {
        float angle = (-Mathf.Atan2(eventData.pressPosition.y - eventData.position.y, eventData.pressPosition.x - eventData.position.x) * Mathf.Rad2Deg);

        // A horizontal list accepts a mostly upward pull, with the angle strictly between 30 and
        // 150 and the pointer still rising.
        if (m_pageView.horizontal)
        {
            if (eventData.delta.y > 0 && angle > 30 && angle < 150)
            {
                return true;
            }
        }
        else if (m_pageView.vertical)
        {
            // A vertical list accepts a leftward pull. Straight left is 0 and passes, while
            // straight right is 180 and falls outside ±120.
            if (eventData.delta.x < 0 && angle < 120 && angle > -120)
            {
                return true;
            }
        }

        return false;
    }

    public virtual void ResetStatus() { }

    public virtual void InitStatus() { }

    public virtual void OnLevelDone() { }

    /// <summary>
    /// The used sprite and offset_of_use are applied here and undone in OnDragToolTweenOver, so the
    /// two methods must stay paired or the image drifts by the offset on each use.
    /// </summary>
    protected virtual void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        
        if(tool_used_sprite)
        {
            tool_default_Image.sprite = tool_used_sprite;
            tool_default_Image.SetNativeSize();
            tool_default_Image.transform.localPosition += offset_of_use;
        }

        if(tool_bottom_img)
        {
            tool_bottom_img.DOFade(0, 0.5f);
        }
        
        m_isDragTool = true;
    }

    protected virtual void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {
        DragZoneRestrict();
        FlipTool();
    }

    /// <summary>
    /// Clamps UGUIDrag's target to dragZone on each drag step. With the default rect, x is limited
    /// to -3.84 to 3.84 and y to -3 to 5, so a target of (5, 6) becomes (3.84, 5).
    /// </summary>
    protected virtual void DragZoneRestrict()
    {
        if(restrict && m_drag)
        {
            Vector3 pos = m_drag.dragTargetWorldPos;

            if(pos.x < dragZone.xMin)
            {
                pos.x = dragZone.xMin;
            }
            else if(pos.x > dragZone.xMax)
            {
                pos.x = dragZone.xMax;
            }

            if(pos.y < dragZone.yMin)
            {
                pos.y = dragZone.yMin;
            }
            else if(pos.y > dragZone.yMax)
            {
                pos.y = dragZone.yMax;
            }

            m_drag.dragTargetWorldPos = pos;
        }
    }

    /// <summary>
    /// Mirrors the image on x when the pointer comes within edgeDistance of the left screen edge
    /// and restores the cached scale near the right edge. Between the two edges the last scale is
    /// kept. With edgeDistance 20 on a 1080-wide screen, x below 20 flips the image and x above
    /// 1060 restores it.
    /// </summary>
    protected virtual void FlipTool()
    {
        if(canEdgeFlip)
        {
            if(Input.mousePosition.x < edgeDistance)
            {
                tool_default_Image.transform.localScale = new Vector3(-m_cacheToolScale.x, m_cacheToolScale.y, m_cacheToolScale.z);
            }
            else if(Input.mousePosition.x > (Screen.width - edgeDistance))
            {
                tool_default_Image.transform.localScale = m_cacheToolScale;
            }
        }
    }
    protected virtual void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        m_isDragTool = true;
    }

    protected virtual void OnDragToolTweenOver(UGUIDrag drag)
    {
        if(tool_used_sprite)
        {
            tool_default_Image.sprite = m_tool_default_sprite;
            tool_default_Image.SetNativeSize();
            tool_default_Image.transform.localPosition -= offset_of_use;
        }

        if (tool_bottom_img)
        {
            tool_bottom_img.DOFade(1, 0.5f);
        }
        
        m_isDragTool = false;
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (Islocked())
        {
            Debug.Log("tool is locked------->");
            return;
        }
        // The && binds before the ||, so a press counts as a click either when no drag is under
        // way or when the pointer is nearly still and less than 12 pixels from where it went down.
        if (!eventData.dragging || eventData.delta.magnitude < 1.1f && Vector2.Distance(eventData.pressPosition, eventData.position) < 12f)
        {
            // PlayJumpAnim disables UGUIDrag until the jump ends, so this check also keeps
            // repeated clicks from stacking jumps.
            if (m_drag && m_drag.enabled)
            {
                PlayJumpAnim();
            }

            OnClickTool();
            if (this.OnClickDragItemAction != null)
                this.OnClickDragItemAction(this);
        }
        
        if (m_pageView)
        {
            // Ends any scroll that the press started on the ScrollRect, whether or not the press
            // counted as a click.
            m_pageView.OnEndDrag(eventData);
        }
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        // m_isDown is set only in OnBeginDrag, so drag steps that arrive without a begin are
        // ignored.
        if (!m_isDown) return;

        m_isDragTool = false;
        if (!m_drag)
        {
            if(m_pageView)
            {
                m_pageView.OnDrag(eventData);
            }
        }
        else {
            // A cross-axis pull returns here with m_isDragTool false, and the ScrollRect gets no
            // drag step.
            if (DragValidCheckV(eventData))
                return;

            // Until UGUIDrag has taken the gesture, the movement keeps scrolling the list.
            if (!m_drag.isDragging && m_pageView)
            {
                m_pageView.OnDrag(eventData);
            }

        m_isDragTool = m_drag.isDragging;
        }
      
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        // Guards against a second begin, so the ScrollRect receives OnBeginDrag once per gesture.
        if (m_isDown) return;
        m_isDown = true;
        if (m_pageView)
        {
            m_pageView.OnBeginDrag(eventData);
        }
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {

      
        if(m_pageView)
        {
            // The ScrollRect's drag is ended only when the gesture was not claimed as a tool drag.
            if (!m_isDragTool)
                m_pageView.OnEndDrag(eventData);
        }
        m_isDown = false;
    }

    protected virtual void OnClickTool() {
        m_OnToolClick.Invoke();
    }

    public virtual void PlayJumpAnim()
    {
        // Disabling both UGUIDrag and this component for the four 0.1-second steps blocks new
        // input until OnComplete turns them back on. The method uses m_drag without a check, so
        // UGUIDrag must be present.
        m_drag.enabled = false;
        this.enabled = false;

        Sequence tweenSeq = DOTween.Sequence();

        float posY = m_cacheDefaultPos.y;

        // With a rest y of 0 and jumpHeight 25, the image goes to 25, back to 0, to 12.5 and back
        // to 0.
        tweenSeq.Append(tool_default_Image.rectTransform.DOAnchorPosY(posY + jumpHeight, 0.1f));
        tweenSeq.Append(tool_default_Image.rectTransform.DOAnchorPosY(posY, 0.1f));
        tweenSeq.Append(tool_default_Image.rectTransform.DOAnchorPosY(posY + jumpHeight / 2f, 0.1f));
        tweenSeq.Append(tool_default_Image.rectTransform.DOAnchorPosY(posY, 0.1f));

        tweenSeq.OnComplete(()=> {
            m_drag.enabled = true;
            this.enabled = true;
        });

        tweenSeq.Play();

        if (tool_bottom_img)
        {
            Sequence bottomSeq = DOTween.Sequence();

            // The bottom image moves the opposite way, dipping by jumpHeight and then by half of
            // it. It measures from its current local y rather than a cached one.
            posY = tool_bottom_img.rectTransform.localPosition.y;

            bottomSeq.Append(tool_bottom_img.rectTransform.DOLocalMoveY(posY - jumpHeight, 0.1f));
            bottomSeq.Append(tool_bottom_img.rectTransform.DOLocalMoveY(posY, 0.1f));
            bottomSeq.Append(tool_bottom_img.rectTransform.DOLocalMoveY(posY - jumpHeight / 2f, 0.1f));
            bottomSeq.Append(tool_bottom_img.rectTransform.DOLocalMoveY(posY, 0.1f));

            bottomSeq.Play();
        }
    }

    public virtual void PlayRotateAnim()
    {
        // Killing the running tweens first stops a jump or reset from fighting this animation.
        this.tool_default_Image.rectTransform.DOKill();

        this.tool_default_Image.rectTransform.DOAnchorPosY(m_cacheDefaultPos.y + jumpHeight, 0.25f);

        // After tilting to +rotateAngle, the image swings to -rotateAngle and back without end,
        // because the loop count is -1. Only a DOKill on the rectTransform, as in ResetAnim, stops
        // it.
        this.tool_default_Image.rectTransform.DOLocalRotate(new Vector3(0, 0, this.rotateAngle), 0.25f, RotateMode.Fast).OnComplete(() => {
            this.tool_default_Image.rectTransform.DOLocalRotate(new Vector3(0, 0, -this.rotateAngle), 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        });

        if (tool_bottom_img)
        {
            tool_bottom_img.DOKill();
            tool_bottom_img.DOFade(0, 0.5f);
        }
    }

    /// <summary>
    /// Tweens the image back to the position, rotation and scale cached in Start and fades the
    /// bottom image back in.
    /// </summary>
    public virtual void ResetAnim()
    {
        this.tool_default_Image.rectTransform.DOKill();

        this.tool_default_Image.rectTransform.DOAnchorPos(m_cacheDefaultPos, 0.5f);
        this.tool_default_Image.rectTransform.DOLocalRotate(m_cacheDefaultRotate, 0.25f, RotateMode.Fast);
        this.tool_default_Image.rectTransform.DOScale(m_cacheToolScale, 0.5f);

        if (tool_bottom_img)
        {
            tool_bottom_img.DOKill();
            tool_bottom_img.DOFade(1, 0.5f);
        }
    }

    public virtual void SetTouchEnable(bool value)
    {
        // Expects a Graphic on the same GameObject, since the result of GetComponent is used
        // directly.
        this.GetComponent<Graphic>().raycastTarget = value;
    }

    public bool GetTouchEnable()
    {
        return this.GetComponent<Graphic>().raycastTarget;
    }

    public virtual void SetDragEnable(bool value)
    {
        if (!value)
        {
            if(m_drag)
            {
                m_drag.canDrag = false;
            }

            // Clearing m_isDown makes OnDrag ignore the rest of the current gesture until a new
            // OnBeginDrag arrives.
            m_isDown = false;
        }
        else
        {
            if (m_drag)
            {
                m_drag.canDrag = true;
            }
        }            
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // While a tool drag is active, the item lets raycasts pass through to whatever lies
        // beneath it.
        return !m_isDragTool;
    }

    public virtual void finishTool(){
		// The flag makes EVENT_TOOL_DONE fire once, until toolFinished is set back to false.
		if(!m_toolFinished){
			m_toolFinished = true;
			Messenger.DispatchEvent<string>(EVENT_TOOL_DONE,toolName);
		}
	}
}
