/*
 * Builds a toolbar of two draggable tools in a scroll list, horizontal by default, and runs a
 * scripted sequence of taps, drags, lock changes and animation calls on the pencil. After each
 * step it prints positions, image state and recorded events. Build creates the list and the tools
 * through Tool. Listeners hooked in Build and Tool append to events, and Print reports and then
 * clears that list, so each printed block shows only the events since the previous Print.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>A toolbar: a ScrollRect whose content holds tools, each with an Image, a UGUIDrag and a ScrollRectDragItem.</summary>
    public class ToolbarScene
    {
        public ScrollRect list;
        public ScrollRectDragItem[] tools;
        public readonly List<string> events = new List<string>();

        public static ToolbarScene Build(bool horizontal = true)
        {
            GameObject canvas = Scene.NewCanvas();
            var scene = new ToolbarScene();
            GameObject listGo = Scene.Child(canvas, "toolbar");
            listGo.transform.localPosition = new Vector3(0, -284, 0);
            scene.list = listGo.AddComponent<ScrollRect>();
            scene.list.horizontal = horizontal;
            scene.list.vertical = !horizontal;
            scene.list.content = (RectTransform)Scene.Child(listGo, "content").transform;
            // One used sprite is created here, 120 by 160 like the tools' own size; only the
            // pencil gets it, and the eraser gets null.
            var usedSprite = new Sprite { name = "pencil_used", rect = new Rect(0, 0, 120, 160) };
            scene.tools = new[] { Tool(scene, "pencil", new Vector3(-100, 0, 0), true, usedSprite), Tool(scene, "eraser", new Vector3(100, 0, 0), false, null) };
            // Messenger's table is static, so this handler stays registered after the scene is
            // dropped, and each Build adds one more.
            Messenger.AddEventListener<string>(ScrollRectDragItem.EVENT_TOOL_DONE, name => scene.events.Add("EVENT_TOOL_DONE " + name));
            EngineHost.RunFrame(Scene.Frame);
            return scene;
        }

        private static ScrollRectDragItem Tool(ToolbarScene scene, string name, Vector3 at, bool withBottom, Sprite usedSprite)
        {
            // Each tool is a child of the list's content, so it moves when the content scrolls.
            // Its Image child named image carries a 100 by 100 sprite named after the tool.
            GameObject go = Scene.Child(scene.list.content.gameObject, name);
            go.transform.localPosition = at;
            ((RectTransform)go.transform).sizeDelta = new Vector2(120, 160);
            go.AddComponent<Image>();
            go.AddComponent<UGUIDrag>();
            var tool = go.AddComponent<ScrollRectDragItem>();
            tool.tool_default_Image = Scene.Child(go, "image").AddComponent<Image>();
            tool.tool_default_Image.sprite = new Sprite { name = name, rect = new Rect(0, 0, 100, 100) };
            tool.tool_used_sprite = usedSprite;
            tool.offset_of_use = new Vector3(0, 30, 0);
            tool.canEdgeFlip = true;
            tool.restrict = true;
            if (withBottom)
            {
                // The base sits on the tool's bottom edge.
                tool.tool_bottom_img = Scene.Child(go, "bottom").AddComponent<Image>();
                tool.tool_bottom_img.rectTransform.anchorMin = tool.tool_bottom_img.rectTransform.anchorMax = new Vector2(0.5f, 0);
                tool.tool_bottom_img.rectTransform.anchoredPosition = Vector2.zero;
            }
            tool.onToolClick.AddListener(() => scene.events.Add("onToolClick " + name));
            tool.OnClickDragItemAction += item => scene.events.Add("OnClickDragItemAction " + item.name);
            return tool;
        }

        /// <summary>A drag on a tool from its place by the given pixels, one frame a step, then the release.</summary>
        public void Drag(ScrollRectDragItem tool, Vector2 by, int steps = 10)
        {
            // The drag starts from the tool's screen position as it is when the call is made.
            Vector2 from = Scene.ScreenPos(tool.gameObject);
            PointerHost.Drag(tool.gameObject, from, from + by, steps, Scene.Frame);
        }

        public void Print(string step)
        {
            Console.WriteLine($"-- {step}: list offset {list.content.anchoredPosition}");
            foreach (ScrollRectDragItem tool in tools)
            {
                Image image = tool.tool_default_Image;
                // A tool without a bottom image prints no bottom fields; the eraser is such a
                // tool.
                string bottom = tool.tool_bottom_img ? $", bottom alpha {tool.tool_bottom_img.color.a:F2}, bottom y {tool.tool_bottom_img.transform.localPosition.y:F1}" : "";
                Console.WriteLine($"   {tool.name,-7} at {Scene.ScreenPos(tool.gameObject)} px, image y {image.rectTransform.anchoredPosition.y:F1}, sprite {image.sprite.name}, " +
                    $"scale x {image.transform.localScale.x:F0}, rotation {image.transform.localEulerAngles.z:F1}{bottom}");
            }
            foreach (string e in events)
                Console.WriteLine($"   event: {e}");
            events.Clear();
        }

        public static void Run(string[] args)
        {
            // Distances come from the first two arguments: 300 px up and -150 px sideways when
            // absent.
            float up = float.Parse(Program.Arg(args, 0, "300"));
            float side = float.Parse(Program.Arg(args, 1, "-150"));
            ToolbarScene scene = Build();
            ScrollRectDragItem pencil = scene.tools[0];
            scene.Print("start");
            PointerHost.Tap(pencil.gameObject, Scene.ScreenPos(pencil.gameObject));
            Scene.Wait(0.15f);
            scene.Print("tapped pencil, mid-jump");
            Scene.Wait(0.4f);
            scene.Print("jump over");
            Vector2 from = Scene.ScreenPos(pencil.gameObject);
            PointerHost.Down(pencil.gameObject, from);
            // Pulls in ten frame steps along a straight line from the start point to the screen's
            // left edge at x = 0, rising by up. With the start at x 400 and up 300, step 5 is at
            // (200, start y + 150).
            for (int i = 1; i <= 10; i++)
            {
                PointerHost.Move(from + new Vector2(-from.x * i / 10f, up * i / 10f));
                EngineHost.RunFrame(Scene.Frame);
            }
            scene.Print($"pulled pencil out {up} px up and to the screen's left edge (kept in dragZone, flipped)");
            // The release happens at the last pull point, (0, start y + up).
            PointerHost.Up(from + new Vector2(-from.x, up));
            Scene.Wait(0.6f);
            scene.Print("released: tweened back");
            scene.Drag(pencil, new Vector2(side, 0));
            Scene.Wait(0.1f);
            scene.Print($"dragged pencil {side} px sideways: the list scrolls");
            // Between SetLocked and SetUnlocked the pencil gets one tap and one drag up.
            pencil.SetLocked();
            PointerHost.Tap(pencil.gameObject, Scene.ScreenPos(pencil.gameObject));
            scene.Drag(pencil, new Vector2(0, up));
            Scene.Wait(0.6f);
            scene.Print("locked: tapped (no jump), dragged up (not pulled out)");
            pencil.SetUnlocked();
            pencil.PlayRotateAnim();
            Scene.Wait(0.5f);
            scene.Print("PlayRotateAnim");
            pencil.ResetAnim();
            Scene.Wait(0.6f);
            scene.Print("ResetAnim");
            // Each switch is turned off only around a single gesture and turned back on right
            // after it.
            pencil.SetTouchEnable(false);
            PointerHost.Tap(pencil.gameObject, Scene.ScreenPos(pencil.gameObject));
            pencil.SetTouchEnable(true);
            pencil.SetDragEnable(false);
            scene.Drag(pencil, new Vector2(0, up));
            pencil.SetDragEnable(true);
            Scene.Wait(0.6f);
            scene.Print("SetTouchEnable(false) then a tap; SetDragEnable(false) then a drag up");
            // finishTool is called twice in a row, then once more after toolFinished is cleared,
            // with a Print after each case.
            pencil.finishTool();
            pencil.finishTool();
            scene.Print("finishTool twice");
            pencil.toolFinished = false;
            pencil.finishTool();
            scene.Print("toolFinished = false, finishTool");
        }
    }
}
