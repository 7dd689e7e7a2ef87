/*
 * Tracks painting as a screen-sized grid of flags. Drawing stamps a rotated rectangular brush at
 * screen positions, fills the gaps between successive points of a stroke, and keeps
 * PaintedPixelCount equal to the number of set flags. EndDraw closes the stroke, so the next
 * Drawing starts a new one.
 */
using System.Collections.Generic;
using UnityEngine;

// 在画布纹理上按屏幕坐标盖笔刷，相邻两点之间连成线
public class RenderTexturePainter : MonoBehaviour
{
    public Texture sourceTexture;
    public float brushScale = 1f;
    // 笔刷的旋转角度（度）
    public float penRoateAngle = 0f;
    // 笔刷在brushScale为1时的宽度（像素），高度为宽度的四分之一
    public float brushSize = 20f;
    // 每一笔经过的点
    public readonly List<List<Vector2>> strokes = new List<List<Vector2>>();

    private bool[] mPaintPixels;
    private int mPaintWidth;
    private List<Vector2> mCurrentStroke;

    public int PaintedPixelCount { get; private set; }

    public bool IsPainted(Vector2 screenPos)
    {
        int index = PixelIndex((int)screenPos.x, (int)screenPos.y);
        return index >= 0 && mPaintPixels[index];
    }

    public void Drawing(Vector3 screenPos, Texture brushTexture, bool isErase)
    {
        if (mPaintPixels == null)
        {
            // The grid is sized to the screen at the first call and then kept; IsPainted returns
            // false before that.
            mPaintWidth = Screen.width;
            mPaintPixels = new bool[Screen.width * Screen.height];
        }
        Vector2 point = screenPos;
        if (mCurrentStroke == null)
        {
            mCurrentStroke = new List<Vector2>();
            strokes.Add(mCurrentStroke);
            Stamp(point, isErase);
        }
        else
        {
            Vector2 last = mCurrentStroke[mCurrentStroke.Count - 1];
            // Stamps are spaced a quarter of the brush width apart, and at least 1 px. Example:
            // width 20 gives a step of 5, so a 12 px move gives 3 stamps, at one third, two thirds
            // and the end; a point that has not moved gives none.
            float step = Mathf.Max(brushSize * brushScale * 0.25f, 1f);
            int count = Mathf.CeilToInt(Vector2.Distance(last, point) / step);
            for (int i = 1; i <= count; i++)
            {
                Stamp(Vector2.Lerp(last, point, i / (float)count), isErase);
            }
        }
        mCurrentStroke.Add(point);
    }

    public void EndDraw()
    {
        mCurrentStroke = null;
    }

    private void Stamp(Vector2 center, bool isErase)
    {
        float halfWidth = brushSize * brushScale * 0.5f;
        float halfHeight = halfWidth * 0.25f;
        float rad = -penRoateAngle * Mathf.Deg2Rad;
        float cos = (float)System.Math.Cos(rad);
        float sin = (float)System.Math.Sin(rad);
        int reach = Mathf.CeilToInt(halfWidth);
        // Example: width 20, scale 1 and angle 0 give half sizes 10 and 2.5, covering x from -10
        // to 10 and y from -2 to 2, which is 105 pixels.
        for (int y = -reach; y <= reach; y++)
        {
            for (int x = -reach; x <= reach; x++)
            {
                float localX = x * cos - y * sin;
                float localY = x * sin + y * cos;
                int index = PixelIndex((int)center.x + x, (int)center.y + y);
                // Pixels off the screen, outside the brush, or already in the wanted state are
                // skipped, so repainting or re-erasing a pixel leaves the count unchanged.
                if (index < 0 || Mathf.Abs(localX) > halfWidth || Mathf.Abs(localY) > halfHeight || mPaintPixels[index] != isErase)
                {
                    continue;
                }
                mPaintPixels[index] = !isErase;
                PaintedPixelCount += isErase ? -1 : 1;
            }
        }
    }

    private int PixelIndex(int x, int y)
    {
        if (mPaintPixels == null || x < 0 || y < 0 || x >= mPaintWidth || y >= mPaintPixels.Length / mPaintWidth)
        {
            return -1;
        }
        return y * mPaintWidth + x;
    }
}
