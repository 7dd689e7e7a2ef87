/*
 * Builds a level-select carousel on a fresh canvas, moves it with drags, taps and scripted calls,
 * and prints the row of cards after each step. Build sets up a DynamicSelectScroll with a
 * generated card prefab and a blank more-game prefab, registers both as resources, and runs one
 * frame so the scroll can lay out its cards. Centre, Card, X, Animation and Textures read the live
 * cards back, and Print uses them to list every card from left to right. Run calls Build first
 * because every later step reads that scroll, and it sets the callbacks before any input reaches
 * it.
 */
using System;
using System.Linq;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The main screen's level picker, built as the game's scene holds it, on the item data shipped in src/.</summary>
    public class CarouselScene
    {
        /// <summary>
        /// The scroll component that Build added; every read helper and scripted move goes through
        /// it.
        /// </summary>
        public DynamicSelectScroll scroll;
        /// <summary>
        /// The object that holds the scroll; Drag presses on it when it has no card to press on.
        /// </summary>
        public GameObject scrollGo;

        /// <summary>
        /// The channel is written to Device.Build.channelName before the scroll is enabled, so
        /// anything read at enable time sees it. The looping flag is inverted into IsHaveEndType:
        /// Build("DEFAULT", true) sets IsHaveEndType to false.
        /// </summary>
        public static CarouselScene Build(string channel = "DEFAULT", bool looping = false)
        {
            GameObject canvas = Scene.NewCanvas();
            Device.Build.channelName = channel;
            GameObject go = new GameObject("selectScroll");
            // The object stays inactive while its child, component and prefabs are set up, so the
            // component's activation callbacks run once everything is in place, when it is
            // activated further down.
            go.SetActive(false);
            // Passing false keeps the local transform, so the scroll takes the canvas's 0.01
            // scale.
            go.transform.SetParent(canvas.transform, false);
            Scene.Child(go, "itemLayer");
            var scroll = go.AddComponent<DynamicSelectScroll>();
            scroll.ItemPrefabGo = ItemPrefab();
            scroll.ItemMoreGamePrefabGo = new GameObject("moreGamePrefab");
            scroll.ItemMoreGamePrefabGo.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 400);
            // After this, a load by this path returns this same blank object.
            Resources.Register("prefab/moreGame", scroll.ItemMoreGamePrefabGo);
            scroll.IsHaveEndType = !looping;
            go.SetActive(true);
            // One frame lets the newly active scroll run an update before the caller reads its
            // cards.
            EngineHost.RunFrame(Scene.Frame);
            return new CarouselScene { scroll = scroll, scrollGo = go };
        }

        /// <summary>
        /// Makes the card template: a 400 x 400 object with a MainSceneItemConfig, an itemSk child
        /// with a SkeletonAnimation, and a lock child with an Image. The skeleton has three
        /// animations (aniMid 1 s, aniIdle 2 s, aniSelect 1 s) and two slots, each with one region
        /// attachment in the default skin. Animation, Textures and Print look up the children by
        /// these same names.
        /// </summary>
        private static GameObject ItemPrefab()
        {
            var prefab = new GameObject("itemPrefab");
            prefab.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 400);
            prefab.AddComponent<MainSceneItemConfig>();
            GameObject sk = Scene.Child(prefab, "itemSk");
            var data = new SkeletonData();
            data.animations.Add(new Spine.Animation("aniMid", 1f));
            data.animations.Add(new Spine.Animation("aniIdle", 2f));
            data.animations.Add(new Spine.Animation("aniSelect", 1f));
            data.slots.Add(new SlotData("xingzhuang"));
            data.slots.Add(new SlotData("lianrou"));
            // Indices 0 and 1 follow the order in which the slots were added, so each attachment
            // sits in the slot that has its name; Textures finds them again through FindSlotIndex.
            data.defaultSkin.SetAttachment(0, "xingzhuang", new RegionAttachment("xingzhuang"));
            data.defaultSkin.SetAttachment(1, "lianrou", new RegionAttachment("lianrou"));
            sk.AddComponent<SkeletonAnimation>().skeletonData = data;
            sk.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            sk.AddComponent<SpineAttachmentChange>();
            Scene.Child(prefab, "lock").AddComponent<Image>();
            Resources.Register("prefab/item", prefab);
            return prefab;
        }

        /// <summary>
        /// Can be null when the scroll reports no middle card, and Print allows for that.
        /// </summary>
        public GameObject Centre => scroll.GetScreenMidItemGo();

        /// <summary>
        /// Returns the first card whose object name equals key, or null when there is none.
        /// </summary>
        public GameObject Card(string key) => scroll.GetAllItemList().FirstOrDefault(c => c.name == key);

        /// <summary>x of a card on screen in UI units, 0 at the centre.</summary>
        public static float X(GameObject card) => card.transform.position.x * 100;

        /// <summary>
        /// Gives the name of the animation on track 0 of the card's itemSk, or "-" when the card
        /// has no itemSk or nothing plays on that track. The check on sk avoids calling
        /// GetComponent on a missing child.
        /// </summary>
        public static string Animation(GameObject card)
        {
            GameObject sk = WJUtils.FindGameObjectByNameInAllChildren(card, "itemSk");
            TrackEntry entry = sk ? sk.GetComponent<SkeletonAnimation>().AnimationState.GetCurrent(0) : null;
            return entry == null ? "-" : entry.Animation.name;
        }

        /// <summary>The names of the textures that a card's two changed attachments carry ("-": none).</summary>
        public static string Textures(GameObject card)
        {
            GameObject sk = WJUtils.FindGameObjectByNameInAllChildren(card, "itemSk");
            // A card with no itemSk gives an empty column in Print, not two dashes.
            if (!sk)
                return "";
            Skeleton skeleton = sk.GetComponent<SkeletonAnimation>().Skeleton;
            return string.Join(" ", new[] { "xingzhuang", "lianrou" }.Select(name =>
            {
                // Each slot's attachment gives a name only if it exposes a renderer object that is
                // a Material with a main texture; otherwise it gives "-". The result is always two
                // tokens, for example "- -".
                var material = (skeleton.GetAttachment(skeleton.Data.FindSlotIndex(name), name) as IHasRendererObject)?.RendererObject as Material;
                return material != null && material.mainTexture != null ? material.mainTexture.name : "-";
            }));
        }

        /// <summary>A drag across the row on the given card, from where it is on the screen (or on the scroll), then the release.
        /// The pointer stays on the screen; returns the pixels that it moved.</summary>
        public float Drag(GameObject target, float dragPixels)
        {
            // Without a target, the start is chosen so the drag is centred on the screen. On a
            // 1024 px screen with -300, from = 512 + 150 = 662 and to = 362. Both ends are clamped
            // to the screen, so a card at x 900 dragged by +300 stops at 1024 and only 124 is
            // returned.
            float fromX = Math.Clamp(target ? Scene.ScreenPos(target).x : Screen.width / 2 - dragPixels / 2, 0, Screen.width);
            float toX = Math.Clamp(fromX + dragPixels, 0, Screen.width);
            // Both points lie on y 384, half the 768 px screen height. The pointer is pressed on
            // the card, or on the scroll when there is no card.
            PointerHost.Drag(target ?? scrollGo, new Vector2(fromX, 384), new Vector2(toX, 384), 10, Scene.Frame);
            return toX - fromX;
        }

        /// <summary>
        /// Prints a heading with the centre card and its animation, then one line per card ordered
        /// by X, from left to right. Each line shows x, scale, textures, and [locked] when the
        /// card's lock child is active.
        /// </summary>
        public void Print(string step)
        {
            GameObject centre = Centre;
            Console.WriteLine($"-- {step}: centre {(centre ? centre.name : "none")} playing {(centre ? Animation(centre) : "-")}");
            foreach (GameObject card in scroll.GetAllItemList().OrderBy(X))
            {
                GameObject lockGo = WJUtils.FindGameObjectByNameInAllChildren(card, "lock");
                Console.WriteLine($"   {card.name,-10} x {X(card),8:F1}  scale {card.transform.localScale.x:F2}  {Textures(card),-28}{(lockGo && lockGo.activeSelf ? "  [locked]" : "")}");
            }
        }

        /// <summary>
        /// Positional arguments: drag pixels (-300), card key to centre (item07), channel
        /// (DEFAULT), and the mode word. Any mode other than "looping" builds a bounded row.
        /// </summary>
        public static void Run(string[] args)
        {
            float dragPixels = float.Parse(Program.Arg(args, 0, "-300"));
            string key = Program.Arg(args, 1, "item07");
            CarouselScene scene = Build(Program.Arg(args, 2, "DEFAULT"), Program.Arg(args, 3, "bounded") == "looping");
            scene.scroll.SetItemOnSingleClickCallback((go, data) => Console.WriteLine($"   (clicked {go.name})"));
            // The moving callback adds to this count and the touch-end callback reports it. It is
            // never reset, so each later touch end shows the running total.
            int moves = 0;
            scene.scroll.SetItemOnTouchBeginCallback((go, data) => Console.WriteLine($"   (touch begin on {go.name})"));
            scene.scroll.SetItemOnMovingCallback((go, data) => moves++);
            scene.scroll.SetItemOnTouchEndCallback((go, data) => Console.WriteLine($"   (touch end on {go.name} after {moves} moves)"));
            Scene.Wait(0.5f);
            scene.Print("start");
            // Drags the second card in the scroll's list, not the centre one.
            float dragged = scene.Drag(scene.scroll.GetAllItemList()[1], dragPixels);
            Scene.Wait(0.1f);
            // A note is added only when clamping cut the distance by more than half a pixel.
            scene.Print($"dragged {dragged:F0} px{(Math.Abs(dragged - dragPixels) > 0.5f ? $" (of {dragPixels}, kept on the screen)" : "")}, released");
            Scene.Wait(1.5f);
            scene.Print("settled");
            // Waits the scroll's own NoTouchAniDelayTime plus half a second, so the print comes
            // after that delay has passed.
            Scene.Wait(scene.scroll.NoTouchAniDelayTime + 0.5f);
            scene.Print($"after {scene.scroll.NoTouchAniDelayTime} s without a touch");
            // A tap on the centre card at the middle of the screen, which should reach the
            // single-click callback set above.
            PointerHost.Tap(scene.Centre, new Vector2(512, 384));
            scene.scroll.ShowGameObjectToScreenCenterByName(key, 0.5f);
            Scene.Wait(1f);
            scene.Print($"ShowGameObjectToScreenCenterByName({key})");
            // No card has this name, so the print shows how the row is left after an unmatched
            // key.
            scene.scroll.ShowGameObjectToScreenCenterByName("unknown", 0.5f);
            Scene.Wait(1f);
            scene.Print("ShowGameObjectToScreenCenterByName(unknown)");
            scene.scroll.ShowMapLeftPos(0.5f);
            Scene.Wait(1f);
            scene.Print("ShowMapLeftPos");
            scene.scroll.ShowMapRightPos(0.5f);
            Scene.Wait(1f);
            scene.Print("ShowMapRightPos");
            // The 1 s move is cut off by StopAutoMoveAni after 0.3 s. The callback's text marks it
            // as one that should not run.
            scene.scroll.ShowGameObjectToScreenCenterByName("item01", 1f, 0, false, () => Console.WriteLine("   (never: stopped)"));
            Scene.Wait(0.3f);
            scene.scroll.StopAutoMoveAni();
            Scene.Wait(1f);
            scene.Print("ShowGameObjectToScreenCenterByName(item01) stopped after 0.3 s by StopAutoMoveAni");
            scene.scroll.ShowAutoMoveAniStartItem();
            // Only one frame passes before printing, so the no-argument call must have placed the
            // row at once.
            EngineHost.RunFrame(Scene.Frame);
            scene.Print($"ShowAutoMoveAniStartItem() at once: card {scene.scroll.AutoMoveAniStartNum}, the row rebuilt");
            scene.scroll.ShowAutoMoveAniEndItem(0.5f, () => Console.WriteLine("   (end-item callback)"));
            Scene.Wait(1f);
            scene.Print($"ShowAutoMoveAniEndItem(0.5) animated: card {scene.scroll.AutoMoveAniEndNum}");
            scene.scroll.ShowAutoMoveAniEndItem();
            EngineHost.RunFrame(Scene.Frame);
            scene.Print("ShowAutoMoveAniEndItem() at once");
            scene.scroll.ShowAutoMoveAniStartItem(0.5f);
            Scene.Wait(1f);
            scene.Print("ShowAutoMoveAniStartItem(0.5) animated");
            scene.scroll.ShowAutoMoveAniWithFirstShowAni(() => Console.WriteLine("   (first-show callback)"));
            Scene.Wait(2f);
            scene.Print("ShowAutoMoveAniWithFirstShowAni");
        }
    }
}
