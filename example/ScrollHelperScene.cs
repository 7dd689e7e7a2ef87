/*
 * Builds two scroll lists on a new canvas, one per axis, then drives them through ScrollRectHelper
 * and prints both contents' anchored positions over time. Build creates the canvas and the lists
 * through List. Run calls ScrollToPage on both lists, then ScrollToView on each list in turn.
 * After each call, Trace samples the positions while waiting, so each printed block shows how they
 * change after that call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>A horizontal and a vertical ScrollRect (viewport 800, content 2000 along the axis), each with a GridLayoutGroup.</summary>
    public class ScrollHelperScene
    {
        public ScrollRect horizontal;
        public ScrollRect vertical;

        public static ScrollHelperScene Build()
        {
            GameObject canvas = Scene.NewCanvas();
            return new ScrollHelperScene { horizontal = List(canvas, "hList", true), vertical = List(canvas, "vList", false) };
        }

        /// <summary>
        /// Scrolling is turned on only for the chosen axis. The grid places 200-unit cells at a
        /// 220-unit pitch, and along that axis the content is 1200 units longer than the 800-unit
        /// viewport.
        /// </summary>
        private static ScrollRect List(GameObject canvas, string name, bool horizontal)
        {
            GameObject go = Scene.Child(canvas, name);
            ((RectTransform)go.transform).sizeDelta = horizontal ? new Vector2(800, 300) : new Vector2(300, 800);
            var list = go.AddComponent<ScrollRect>();
            list.horizontal = horizontal;
            list.vertical = !horizontal;
            list.content = (RectTransform)Scene.Child(go, "content").transform;
            list.content.sizeDelta = horizontal ? new Vector2(2000, 300) : new Vector2(300, 2000);
            GridLayoutGroup grid = list.content.gameObject.AddComponent<GridLayoutGroup>();
            grid.cellSize = new Vector2(200, 200);
            grid.spacing = new Vector2(20, 20);
            return list;
        }

        private static void Trace(string title, ScrollRect a, ScrollRect b, float seconds)
        {
            Console.WriteLine($"-- {title}");
            // Samples every 0.25 s from 0 up to seconds, inclusive; the 0.001 margin keeps the
            // last sample despite float accumulation. So 0.75 gives four lines and 1.75 gives
            // eight, each followed by a 0.25 s wait.
            for (float t = 0; t <= seconds + 0.001f; t += 0.25f)
            {
                Console.WriteLine($"   {t:F2} s: hList content {a.content.anchoredPosition}   vList content {b.content.anchoredPosition}");
                Scene.Wait(0.25f);
            }
        }

        public static void Run(string[] args)
        {
            // The page comes from the first argument and is 3 when that is absent; int.Parse
            // throws on text that is not an integer.
            int page = int.Parse(Program.Arg(args, 0, "3"));
            ScrollHelperScene scene = Build();
            ScrollRectHelper.instance.ScrollToPage(scene.horizontal, scene.horizontal.content.GetComponent<GridLayoutGroup>(), page);
            ScrollRectHelper.instance.ScrollToPage(scene.vertical, scene.vertical.content.GetComponent<GridLayoutGroup>(), page);
            Trace($"ScrollToPage({page}) on both lists", scene.horizontal, scene.vertical, 0.75f);
            ScrollRectHelper.instance.ScrollToView((RectTransform)scene.horizontal.transform, scene.horizontal.content);
            Trace("ScrollToView on hList", scene.horizontal, scene.vertical, 1.75f);
            ScrollRectHelper.instance.ScrollToView((RectTransform)scene.vertical.transform, scene.vertical.content);
            Trace("ScrollToView on vList", scene.horizontal, scene.vertical, 1.75f);
        }
    }
}
