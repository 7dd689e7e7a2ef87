/*
 * Paints strokes into a render-texture painter by following a draggable pen and the guide points a
 * line checker reports as reached. The object switches itself off on wake and only runs once the
 * writing is prepared, so Start and its component lookups wait for that first activation. While
 * the mouse button is held and the pen is being dragged or auto-moved, each frame turns the pen
 * direction into a brush angle and stamps newly reached points plus the pen's position. Releasing
 * the button closes the stroke, and finishing the writing disables both this component and the
 * line checker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PaintCheckerFromTexture : MonoBehaviour
{
    public UnityAction<PaintCheckerFromTexture> onPaintEnd;
    RenderTexturePainter painter;
    public Transform pen;
    static string penName = "Pen";
    /// <summary>
    /// Share of the guide points that must be reached before the paint counts as done.
    /// </summary>
    const float endProcess = 0.95f;

    LineChecker lineChecker;
    SpriteDragLine spriteDragLine;

    /// <summary>
    /// Guide points already stamped, so each one is painted only once; the list is never cleared
    /// here.
    /// </summary>
    List<Transform> drawedPoints = new List<Transform>();
    Vector2 prePenPos = Vector2.zero;
    int preDrawPointCount = 0;

    private void Awake()
    {
        // Start, and with it the painter lookup, runs only after PrepareWrite activates the
        // object, so calls such as SetSourceTexture need that first active frame first.
        this.gameObject.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        painter = GetComponent<RenderTexturePainter>();
        painter.brushScale = 1f;
        AddPenAction();
        lineChecker = GetComponent<LineChecker>();
        spriteDragLine = pen.GetComponent<SpriteDragLine>();
    }
    public void AddPenAction()
    {
        // Each call adds the handlers again, so calling this twice makes every pen event fire
        // twice.
        pen.GetComponent<SpriteDragLine>().OnTweenBackAction += OnTweenBack;
        pen.GetComponent<SpriteDragLine>().OnBeginDragAction += OnBeginDrag;
        pen.GetComponent<SpriteDragLine>().OnEndDragAction += OnEndDrag;
    }
    public void SetSourceTexture(Texture texture)
    {
        painter.sourceTexture = texture;
    }
    // Update is called once per frame
    void Update()
    {
        if (!this.enabled) return;
        if (Input.GetMouseButton(0))
        {
            if (lineChecker.autoMove||spriteDragLine.isDragging)
            {
                Vector3 vdir = spriteDragLine.endT.position - spriteDragLine.startT.position;
                // Swapping x and y before measuring the angle: a drag straight right, vdir (1,0),
                // gives dir (0,1), a signed angle of -90, so the brush turns 90 degrees.
                Vector2 dir = new Vector2(vdir.y, vdir.x);
                float angle = -Vector2.SignedAngle(dir, Vector2.right);
                painter.penRoateAngle = angle;
                Draw();
            }
        }
        else if(Input.GetMouseButtonUp(0))
        {
            EndDraw();
        }
        prePenPos = pen.position;
    }
    public void Draw()
    {
        var drawPoints = GetComponent<LineChecker>().drawPoints;
        bool endDraw = false;
        // The loop stops before the last entry; the pen's own position is stamped after it
        // instead.
        for (int i = 0; i < drawPoints.Count - 1; i++)
        {
            if (drawedPoints.Contains(drawPoints[i])) continue;
            painter.Drawing(Camera.main.WorldToScreenPoint(drawPoints[i].position), null, false);
            drawedPoints.Add(drawPoints[i]);
            endDraw = true;
        }
        painter.Drawing(Camera.main.WorldToScreenPoint(pen.transform.position), null, false);
        if (endDraw)
        {
            // The stroke is closed only when at least one new guide point was stamped this call.
            painter.EndDraw();
        }
        // onPaintEnd fires once, in the frame in which the guide points reached come to the share
        // endProcess of all the guide points of the line.
        float endCount = transform.GetChildCount() * endProcess;
        // With 20 children endCount is 19, so the event fires when the reached count goes from 18
        // or fewer to 19 or more.
        if (preDrawPointCount < endCount && drawPoints.Count >= endCount && onPaintEnd != null)
        {
            onPaintEnd(this);
        }
        preDrawPointCount = drawPoints.Count;
    }
    public void EndDraw()
    {
        painter.EndDraw();
    }

    public void PrepareWrite()
    {
        this.gameObject.SetActive(true);
        ShowPen();
    }
    public void EndWrite()
    {
        // Disabling both components stops the per-frame drawing.
        GetComponent<PaintCheckerFromTexture>().enabled = false;
        GetComponent<LineChecker>().enabled = false;
    }
    #region 显示隐藏画笔
    public void ShowPen()
    {
        pen.gameObject.SetActive(true);
    }
    public void HidePen()
    {
        pen.gameObject.SetActive(false);
    }
    #endregion
    #region 画笔事件
    public void OnTweenBack(SpriteDragLine spriteDrag)
    {
        Debug.Log("OnTweenBack: " + spriteDrag.name);
    }
    public void OnBeginDrag(SpriteDragLine spriteDrag)
    {

        Debug.Log("OnBeginDrag: " + spriteDrag.name);
    }
    public void OnEndDrag(SpriteDragLine spriteDrag)
    {
        Debug.Log("OnEndDrag: " + spriteDrag.name);
    }
    #endregion
}
