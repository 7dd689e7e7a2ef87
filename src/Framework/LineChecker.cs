/*
 * Each frame, finds the guide-point child nearest to the pen and adds to drawPoints every not yet
 * collected point up to it. When autoMove is set and the mouse button is held, it first moves the
 * pen onto the next point.
 */
using System.Collections.Generic;
using UnityEngine;

// 描线的引导点是子物体，按顺序排列；drawPoints按顺序收集画笔已经到达的引导点
public class LineChecker : MonoBehaviour
{
    public List<Transform> drawPoints = new List<Transform>();
    // 为true时不需要拖动画笔也会描线
    public bool autoMove = false;

    void Update()
    {
        Transform pen = GetComponent<PaintCheckerFromTexture>().pen;
        int count = transform.GetChildCount();
        if (autoMove && Input.GetMouseButton(0) && drawPoints.Count < count)
        {
            Vector3 next = transform.GetChild(drawPoints.Count).position;
            next.z = pen.position.z;
            pen.position = next;
        }
        // 画笔到达的是离它最近的引导点
        int reached = -1;
        float nearest = float.MaxValue;
        for (int i = 0; i < count; i++)
        {
            float distance = Vector2.Distance(transform.GetChild(i).position, pen.position);
            if (distance < nearest)
            {
                nearest = distance;
                reached = i;
            }
        }
        // Example: with points 0 and 1 collected and point 3 nearest, points 2 and 3 are added. A
        // nearest point that was already collected adds nothing, and with no children reached
        // stays -1.
        for (int i = drawPoints.Count; i <= reached; i++)
        {
            drawPoints.Add(transform.GetChild(i));
        }
    }
}
