using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PaintTests
{
    private static PaintScene Prepared(int guidePoints = 21)
    {
        PaintScene scene = PaintScene.Build(guidePoints);
        scene.checker.PrepareWrite();
        EngineHost.RunFrame(Scene.Frame);
        return scene;
    }

    private static void DragPen(PaintScene scene, int steps)
    {
        Vector2 from = Scene.ScreenPos(scene.pen);
        PointerHost.Drag(scene.pen, from, from + new Vector2(600, 0), steps, Scene.Frame);
        EngineHost.RunFrame(Scene.Frame);
    }

    [Fact]
    public void DraggingThePenPaintsTheGuideLineAndEndsTheStrokeOnRelease()
    {
        PaintScene scene = Prepared();
        Assert.True(scene.pen.activeSelf);
        DragPen(scene, 6);
        Assert.Equal(21, scene.PaintedGuidePoints);
        Assert.Equal(90, scene.painter.penRoateAngle, 1);
        Assert.Equal(1, scene.paintEnds);
        Assert.Equal(new Vector2(812, 384), scene.painter.strokes.Last().Last());
        int strokes = scene.painter.strokes.Count;
        DragPen(scene, 2);
        Assert.Equal(strokes + 1, scene.painter.strokes.Count);
    }

    [Fact]
    public void EachGuidePointIsPaintedOnlyOnce()
    {
        PaintScene scene = Prepared();
        DragPen(scene, 6);
        Vector2 first = Camera.main.WorldToScreenPoint(scene.lineChecker.drawPoints[0].position);
        Assert.Equal(1, scene.painter.strokes.SelectMany(s => s).Count(p => p == first));
    }

    [Fact]
    public void NothingIsPaintedWhileTheButtonIsUp()
    {
        PaintScene scene = Prepared();
        scene.lineChecker.autoMove = true;
        Scene.Wait(0.2f);
        Assert.Empty(scene.painter.strokes);
        Input.SetMouse(new Vector2(100, 100), true);
        EngineHost.RunFrame(Scene.Frame);
        Assert.Single(scene.painter.strokes);
    }

    [Fact]
    public void OnPaintEndFiresOnceAndOnlyWhenTheShareIsPainted()
    {
        PaintScene scene = Prepared();
        DragPen(scene, 6);
        DragPen(scene, 6);
        Assert.Equal(1, scene.paintEnds);

        scene = Prepared(10);
        DragPen(scene, 6);
        Assert.Equal(0, scene.paintEnds);
    }
}
