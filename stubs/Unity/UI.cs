// Stand-in for the Unity engine (no Unity here): 2D physics bodies and joints (no simulation), the UI
// components, events, and the event system's pointer dispatch, which the host drives with PointerHost.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float mass = 1;
        public Vector2 velocity;

        /// <summary>Only a dynamic body moves; a force acts for one fixed step (0.02 s).</summary>
        public void AddRelativeForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic)
                return;
            // The force is not turned by the body's rotation here, unlike Unity's
            // AddRelativeForce, which applies it in local axes. Velocity also changes at once, not
            // at the next physics step.
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : 0.02f);
        }
    }

    public class Joint2D : Behaviour { public Rigidbody2D connectedBody; }
    public class HingeJoint2D : Joint2D { }
    public class DistanceJoint2D : Joint2D { }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> mListeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => mListeners.Add(call);
        public void Invoke() { foreach (UnityAction call in mListeners.ToList()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public void SetNativeSize()
        {
            if (sprite != null)
                rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic { public string text = ""; }

    public class Outline : Behaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);
    }

    public class LayoutElement : Behaviour
    {
        public float minWidth, minHeight, preferredWidth, preferredHeight, flexibleWidth, flexibleHeight;
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public RectOffset padding = new RectOffset();
    }

    /// <summary>A drag moves content along its axis by the pointer's travel since the drag began.</summary>
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        [NonSerialized] private bool mDragging;
        [NonSerialized] private Vector2 mPointerStart;
        [NonSerialized] private Vector2 mContentStart;

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!content)
                return;
            mDragging = true;
            mPointerStart = eventData.position;
            mContentStart = content.anchoredPosition;
        }

        /// <summary>
        /// Content follows the pointer exactly here, with no inertia, elastic spring-back or
        /// limits, which Unity's ScrollRect applies by default.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (!mDragging)
                return;
            Vector2 travel = eventData.position - mPointerStart;
            content.anchoredPosition = mContentStart + new Vector2(horizontal ? travel.x : 0, vertical ? travel.y : 0);
        }

        public void OnEndDrag(PointerEventData eventData) => mDragging = false;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
        public Vector2 delta;
        public bool dragging;
    }

    /// <summary>
    /// The event system's part: the host says which object the pointer went down on (no raycast
    /// here), and the events go to the first object up its hierarchy that handles each, as Unity
    /// sends them. An object whose Graphic is not a raycast target, or whose raycast filter refuses,
    /// lets the pointer through to its parent.
    /// </summary>
    public static class PointerHost
    {
        public static float dragThreshold = 10;
        private static PointerEventData sData;
        private static GameObject sPress, sDrag, sClick;

        public static void Down(GameObject target, Vector2 position)
        {
            while (target && !Hit(target, position))
                target = target.transform.parent ? target.transform.parent.gameObject : null;
            sData = new PointerEventData { position = position, pressPosition = position };
            Input.SetMouse(position, true);
            sPress = Send<IPointerDownHandler>(target, h => h.OnPointerDown(sData));
            sClick = Handler<IPointerClickHandler>(target);
            sDrag = Handler<IDragHandler>(target);
        }

        public static void Move(Vector2 position)
        {
            if (!Point(position, true))
                return;
            if (!sData.dragging && sDrag && (position - sData.pressPosition).magnitude >= dragThreshold)
            {
                sData.dragging = true;
                Send<IBeginDragHandler>(sDrag, h => h.OnBeginDrag(sData));
            }
            if (sData.dragging && sDrag)
                Send<IDragHandler>(sDrag, h => h.OnDrag(sData));
        }

        public static void Up(Vector2 position)
        {
            if (!Point(position, false))
                return;
            if (sPress)
                Send<IPointerUpHandler>(sPress, h => h.OnPointerUp(sData));
            if (sClick && (!sData.dragging || sClick == sDrag))
                Send<IPointerClickHandler>(sClick, h => h.OnPointerClick(sData));
            if (sData.dragging && sDrag)
                Send<IEndDragHandler>(sDrag, h => h.OnEndDrag(sData));
            sData = null;
        }

        /// <summary>A tap: down and up at one point.</summary>
        public static void Tap(GameObject target, Vector2 position)
        {
            Down(target, position);
            Up(position);
        }

        /// <summary>A drag from one point to another in even steps, one frame each.</summary>
        public static void Drag(GameObject target, Vector2 from, Vector2 to, int steps, float deltaTime)
        {
            Down(target, from);
            EngineHost.RunFrame(deltaTime);
            for (int i = 1; i <= steps; i++)
            {
                Move(Vector2.Lerp(from, to, i / (float)steps));
                EngineHost.RunFrame(deltaTime);
            }
            Up(to);
        }

        /// <summary>Moves the pointer of a press in progress; false when no press is in progress.</summary>
        private static bool Point(Vector2 position, bool held)
        {
            if (sData == null)
                return false;
            sData.delta = position - sData.position;
            sData.position = position;
            Input.SetMouse(position, held);
            return true;
        }

        private static bool Hit(GameObject go, Vector2 position)
        {
            var graphic = go.GetComponent<UI.Graphic>();
            if (graphic && !graphic.raycastTarget)
                return false;
            return go.GetComponents<ICanvasRaycastFilter>().All(f => f.IsRaycastLocationValid(position, Camera.main));
        }

        /// <summary>
        /// Only enabled is checked here, whereas Unity's event dispatch requires
        /// isActiveAndEnabled, so a handler on an inactive object still receives events.
        /// </summary>
        private static bool Handles<T>(Component c) => c is T && (!(c is Behaviour b) || b.enabled);

        private static GameObject Handler<T>(GameObject target)
        {
            for (Transform t = target ? target.transform : null; t; t = t.parent)
                if (t.gameObject.components.Any(Handles<T>))
                    return t.gameObject;
            return null;
        }

        private static GameObject Send<T>(GameObject target, Action<T> send)
        {
            GameObject handler = Handler<T>(target);
            if (handler)
                foreach (T h in handler.components.Where(Handles<T>).Cast<T>().ToList())
                    send(h);
            return handler;
        }
    }
}
