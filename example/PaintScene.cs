/*
 * Builds a tracing board from RenderTexturePainter, LineChecker and PaintCheckerFromTexture, with
 * evenly spaced guide points and a pen carrying SpriteDragLine. It then drags the pen and prints,
 * each frame, how many guide points are reached and painted. Run goes through PrepareWrite, a half
 * drag, a full drag, the recorded strokes, and a drag after EndWrite. It ends with a new board
 * where autoMove is on and the mouse button is only held.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Example
{
    /// <summary>A tracing board: guide points from (-3, 0) to (3, 0) under a PaintCheckerFromTexture, and a pen that slides along that line.</summary>
    public class PaintScene
    {
        public PaintCheckerFromTexture checker;
        public RenderTexturePainter painter;
        public LineChecker lineChecker;
        public GameObject pen;
        /// <summary>
        /// Counts onPaintEnd calls; Build subscribes to the event to add to it.
        /// </summary>
        public int paintEnds;

        /// <summary>
        /// Point i sits at x = -3 + 6i/(n-1): with 21 points the spacing is 0.3, point 0 is at -3
        /// and point 20 at 3. With the camera's orthographic size of 3.84 on a 768 px screen, one
        /// unit is 100 px, so the line spans 600 px.
        /// </summary>
        public static PaintScene Build(int guidePoints = 21)
        {
            Scene.NewCanvas();
            var scene = new PaintScene();
            GameObject board = new GameObject("paintChecker");
            scene.painter = board.AddComponent<RenderTexturePainter>();
            scene.lineChecker = board.AddComponent<LineChecker>();
            for (int i = 0; i < guidePoints; i++)
            {
                GameObject point = Scene.Child(board, "point" + i);
                point.transform.localPosition = new Vector3(-3 + 6f * i / (guidePoints - 1), 0, 0);
            }
            scene.pen = new GameObject("Pen");
            scene.pen.transform.localPosition = new Vector3(-3, 0, 0);
            var line = scene.pen.AddComponent<SpriteDragLine>();
            line.startT = new GameObject("lineStart").transform;
            line.startT.localPosition = new Vector3(-3, 0, 0);
            line.endT = new GameObject("lineEnd").transform;
            line.endT.localPosition = new Vector3(3, 0, 0);
            // The pen is hidden when the board is built; Run prints its state before and after
            // PrepareWrite.
            scene.pen.SetActive(false);
            scene.checker = board.AddComponent<PaintCheckerFromTexture>();
            scene.checker.pen = scene.pen.transform;
            scene.checker.onPaintEnd += c => scene.paintEnds++;
            return scene;
        }

        /// <summary>
        /// Counts every child of the board, which are only the guide points made in Build.
        /// </summary>
        public int GuidePoints => lineChecker.transform.GetChildCount();

        /// <summary>
        /// A point counts as painted when the painter reports its screen position as painted.
        /// </summary>
        public int PaintedGuidePoints => Enumerable.Range(0, GuidePoints).Count(i => painter.IsPainted(Camera.main.WorldToScreenPoint(lineChecker.transform.GetChild(i).position)));

        public void PrintFrame() =>
            Console.WriteLine($"   frame {Time.frameCount}: pen at {Scene.ScreenPos(pen)} px, guide points reached {lineChecker.drawPoints.Count}/{GuidePoints}, " +
                $"painted {PaintedGuidePoints}/{GuidePoints}, brush angle {painter.penRoateAngle:F0}, onPaintEnd fired {paintEnds}x");

        /// <summary>Drags the pen from where it rests by the given pixels in even steps, prints each frame, releases and waits for the pen to come back.</summary>
        public void DragAndRelease(float pixels, int steps)
        {
            // Each step moves the pointer pixels*i/steps along x and 40 px up from the pen's
            // start, so 300 in 3 steps gives 100, 200, 300. One frame runs and one line prints per
            // step. The release comes at the last position, followed by one frame and a 0.5 s
            // wait.
            Vector2 from = Scene.ScreenPos(pen);
            PointerHost.Down(pen, from);
            for (int i = 1; i <= steps; i++)
            {
                PointerHost.Move(from + new Vector2(pixels * i / steps, 40));
                EngineHost.RunFrame(Scene.Frame);
                PrintFrame();
            }
            PointerHost.Up(from + new Vector2(pixels, 40));
            EngineHost.RunFrame(Scene.Frame);
            Scene.Wait(0.5f);
            Console.WriteLine($"-- released: pen back at {Scene.ScreenPos(pen)} px");
        }

        public static void Run(string[] args)
        {
            int steps = int.Parse(Program.Arg(args, 0, "6"));
            PaintScene scene = Build();
            EngineHost.RunFrame(Scene.Frame);
            Console.WriteLine($"-- before PrepareWrite: board shown {scene.checker.gameObject.activeSelf}, pen shown {scene.pen.activeSelf}");
            scene.checker.PrepareWrite();
            EngineHost.RunFrame(Scene.Frame);
            Console.WriteLine($"-- PrepareWrite: board shown {scene.checker.gameObject.activeSelf}, pen shown {scene.pen.activeSelf}");
            Console.WriteLine("-- a drag that stops halfway along the 600 px line:");
            // Max keeps at least one step: with steps 1, steps/2 is 0 and the loop would never
            // move the pointer.
            scene.DragAndRelease(300, Math.Max(1, steps / 2));
            Console.WriteLine("-- a drag on to the end:");
            scene.DragAndRelease(600, steps);
            Console.WriteLine("-- strokes:");
            foreach (var stroke in scene.painter.strokes)
                Console.WriteLine($"   {stroke.Count} points from {stroke.First()} to {stroke.Last()}");
            scene.checker.EndWrite();
            Vector2 from = Scene.ScreenPos(scene.pen);
            // Drags 300 px after EndWrite; the print that follows compares the stroke count and
            // paintEnds with their values before.
            PointerHost.Drag(scene.pen, from, from + new Vector2(300, 0), 5, Scene.Frame);
            Console.WriteLine($"-- EndWrite, then another drag: strokes {scene.painter.strokes.Count}, onPaintEnd fired {scene.paintEnds}x");

            Console.WriteLine("-- a new board with autoMove on: the button is held and the pen is not dragged");
            scene = Build();
            scene.checker.PrepareWrite();
            scene.lineChecker.autoMove = true;
            EngineHost.RunFrame(Scene.Frame);
            // The button is set straight through Input at (100, 100), away from the pen. Frames
            // run until onPaintEnd fires or one frame per guide point has passed, printing every
            // fifth frame and the frame on which it fired.
            Input.SetMouse(new Vector2(100, 100), true);
            for (int i = 0; i < scene.GuidePoints && scene.paintEnds == 0; i++)
            {
                EngineHost.RunFrame(Scene.Frame);
                if (i % 5 == 0 || scene.paintEnds > 0)
                    scene.PrintFrame();
            }
            Input.SetMouse(new Vector2(100, 100), false);
        }
    }
}
