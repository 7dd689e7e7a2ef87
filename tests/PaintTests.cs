/*
 * Drags a pen over a painting scene and counts the guide points the line checker records and
 * paints. It also counts the strokes the painter keeps and how often the paint-end callback fires.
 * Prepared arms the checker for writing and runs one frame so the pen is active before any input.
 * DragPen moves the pen to the right in steps, runs one more frame and waits half a second so
 * tweens and callbacks finish.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PaintTests
{
    private static PaintScene Prepared()
    {
        PaintScene scene = PaintScene.Build();
        scene.checker.PrepareWrite();
        EngineHost.RunFrame(Scene.Frame);
        return scene;
    }

    private static void DragPen(PaintScene scene, float pixels, int steps)
    {
        Vector2 from = Scene.ScreenPos(scene.pen);
        PointerHost.Drag(scene.pen, from, from + new Vector2(pixels, 0), steps, Scene.Frame);
        EngineHost.RunFrame(Scene.Frame);
        Scene.Wait(0.5f);
    }

    [Fact]
    public void DraggingThePenAlongTheLinePaintsItAndFiresOnPaintEndOnce()
    {
        PaintScene scene = Prepared();
        Assert.True(scene.pen.activeSelf);
        DragPen(scene, 600, 6);
        // A 600-pixel drag passes all 21 guide points, while the 300-pixel drag in the next test
        // passes 11.
        Assert.Equal(21, scene.lineChecker.drawPoints.Count);
        Assert.Equal(21, scene.PaintedGuidePoints);
        // A drag to the right leaves the pen turned by 90 degrees.
        Assert.Equal(90, scene.painter.penRoateAngle, 1);
        Assert.Equal(1, scene.paintEnds);
        int strokes = scene.painter.strokes.Count;
        // A second full drag adds a stroke but does not fire paint-end again.
        DragPen(scene, 600, 2);
        Assert.Equal(1, scene.paintEnds);
        Assert.Equal(strokes + 1, scene.painter.strokes.Count);
    }

    [Fact]
    public void ADragThatStopsHalfwayPaintsOnlyThePointsPassedEachOnce()
    {
        PaintScene scene = Prepared();
        DragPen(scene, 300, 3);
        Assert.Equal(11, scene.lineChecker.drawPoints.Count);
        Assert.Equal(11, scene.PaintedGuidePoints);
        Assert.Equal(0, scene.paintEnds);
        // Finishing the line after a half drag fires paint-end once and paints each point once.
        // The first point appears in only one stroke across all strokes.
        DragPen(scene, 600, 6);
        Assert.Equal(1, scene.paintEnds);
        Vector2 first = Camera.main.WorldToScreenPoint(scene.lineChecker.drawPoints[0].position);
        Assert.Equal(1, scene.painter.strokes.SelectMany(s => s).Count(p => p == first));
    }

    [Fact]
    public void AutoMoveTracesTheLineWhileTheButtonIsHeldWithoutADrag()
    {
        PaintScene scene = Prepared();
        scene.lineChecker.autoMove = true;
        // Turning on autoMove draws nothing until the button is pressed.
        Scene.Wait(0.2f);
        Assert.Empty(scene.painter.strokes);
        Input.SetMouse(new Vector2(100, 100), true);
        // With the mouse held still for 21 frames, autoMove traces all 21 points without any drag.
        EngineHost.RunFrames(21, Scene.Frame);
        Input.SetMouse(new Vector2(100, 100), false);
        Assert.Equal(21, scene.lineChecker.drawPoints.Count);
        Assert.Equal(21, scene.PaintedGuidePoints);
        Assert.Equal(1, scene.paintEnds);
    }

    [Fact]
    public void APenGrabbedWhileItTweensBackStillComesBackToItsRestingPlace()
    {
        PaintScene scene = Prepared();
        Vector2 rest = Scene.ScreenPos(scene.pen);
        Vector2 from = rest;
        PointerHost.Drag(scene.pen, from, from + new Vector2(400, 0), 4, Scene.Frame);
        // After only three frames the pen is still on its way back, so the next drag grabs it away
        // from its rest position.
        EngineHost.RunFrames(3, Scene.Frame);
        from = Scene.ScreenPos(scene.pen);
        Assert.NotEqual(rest, from);
        DragPen(scene, 50, 2);
        // Even after being grabbed mid-return, the pen ends exactly where it started.
        Assert.Equal(rest, Scene.ScreenPos(scene.pen));
    }
}
