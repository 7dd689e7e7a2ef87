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
        public int paintEnds;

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
                scene.lineChecker.drawPoints.Add(point.transform);
            }
            scene.pen = new GameObject("Pen");
            scene.pen.transform.localPosition = new Vector3(-3, 0, 0);
            var line = scene.pen.AddComponent<SpriteDragLine>();
            line.startT = new GameObject("lineStart").transform;
            line.startT.localPosition = new Vector3(-3, 0, 0);
            line.endT = new GameObject("lineEnd").transform;
            line.endT.localPosition = new Vector3(3, 0, 0);
            scene.pen.SetActive(false);
            scene.checker = board.AddComponent<PaintCheckerFromTexture>();
            scene.checker.pen = scene.pen.transform;
            scene.checker.onPaintEnd += c => scene.paintEnds++;
            return scene;
        }

        public int PaintedGuidePoints => lineChecker.drawPoints.Count(p => painter.IsPainted(Camera.main.WorldToScreenPoint(p.position)));

        public static void Run(string[] args)
        {
            int steps = int.Parse(Program.Arg(args, 0, "6"));
            PaintScene scene = Build();
            EngineHost.RunFrame(Scene.Frame);
            Console.WriteLine($"-- before PrepareWrite: board shown {scene.checker.gameObject.activeSelf}, pen shown {scene.pen.activeSelf}");
            scene.checker.PrepareWrite();
            EngineHost.RunFrame(Scene.Frame);
            Console.WriteLine($"-- PrepareWrite: board shown {scene.checker.gameObject.activeSelf}, pen shown {scene.pen.activeSelf}");
            Vector2 from = Scene.ScreenPos(scene.pen);
            PointerHost.Down(scene.pen, from);
            for (int i = 1; i <= steps; i++)
            {
                PointerHost.Move(from + new Vector2(600f * i / steps, 40));
                EngineHost.RunFrame(Scene.Frame);
                Console.WriteLine($"   frame {Time.frameCount}: pen at {Scene.ScreenPos(scene.pen)} px, guide points painted {scene.PaintedGuidePoints}/{scene.lineChecker.drawPoints.Count}, " +
                    $"brush angle {scene.painter.penRoateAngle:F0}, painted pixels {scene.painter.PaintedPixelCount}, onPaintEnd fired {scene.paintEnds}x");
            }
            PointerHost.Up(from + new Vector2(600, 40));
            EngineHost.RunFrame(Scene.Frame);
            Scene.Wait(0.5f);
            Console.WriteLine($"-- released: pen back at {Scene.ScreenPos(scene.pen)} px; strokes:");
            foreach (var stroke in scene.painter.strokes)
                Console.WriteLine($"   {stroke.Count} points from {stroke.First()} to {stroke.Last()}");
            scene.checker.EndWrite();
            PointerHost.Drag(scene.pen, from, from + new Vector2(300, 0), 5, Scene.Frame);
            Console.WriteLine($"-- EndWrite, then another drag: strokes {scene.painter.strokes.Count}, onPaintEnd fired {scene.paintEnds}x");
        }
    }
}
