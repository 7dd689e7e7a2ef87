/*
 * Hands C# objects to the game's Lua environment as globals, runs a script (the default or a
 * file), and reads results back from globals and from the tweened panel. Build creates the canvas
 * and sets the globals; Run runs the script with DoString and prints fit, rotatedFit,
 * firstTexture, names and oarr[0]. It then steps one second in quarter-second waits to show the
 * fade and the rotation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using Spine;
using UnityEngine;
using XLua;

namespace Example
{
    /// <summary>Runs a Lua script in the game's LuaEnv against objects handed to Lua: cg (a CanvasGroup), tex (a 300 x 100 texture), list (two textures and a text),
    /// skin and skeletonData (a head slot with two attachments), names (an empty list), rotation (a tween turning panel from 10 to 350 degrees the long way) and oarr (an Object[2]).</summary>
    public static class LuaScene
    {
        /// <summary>
        /// Results go into the Lua globals fit, rotatedFit, textures and firstTexture, which Run
        /// reads back. FindNamesForSlot fills the names list in place, and the last line writes
        /// into the C# array oarr.
        /// </summary>
        public const string DefaultScript = @"
tween = cg:DOFade(0, 1)
fit = tex:BestFit(200, 100, 1, false)
rotatedFit = tex:BestFit(200, 100, 1, true)
textures = list:ToTextureArray()
firstTexture = textures[0].name
skin:FindNamesForSlot(""head"", skeletonData, names)
rotation:SetOptions(true)
oarr[0] = tex
";

        /// <summary>
        /// The panel is turned to 10 degrees before the tween is made, so DOLocalRotate starts
        /// there. FastBeyond360 goes the long way, 340 degrees forward to 350, instead of 20
        /// degrees back. cg is returned so Run can watch both tweens.
        /// </summary>
        public static LuaEnv Build(out CanvasGroup cg)
        {
            GameObject canvas = Scene.NewCanvas();
            cg = Scene.Child(canvas, "panel").AddComponent<CanvasGroup>();
            var data = new SkeletonData();
            data.slots.Add(new SlotData("body"));
            data.slots.Add(new SlotData("head"));
            foreach (string name in new[] { "body", "head_round", "head_square" })
                data.defaultSkin.SetAttachment(name == "body" ? 0 : 1, name, new RegionAttachment(name));
            cg.transform.localEulerAngles = new Vector3(0, 0, 10);
            LuaEnv env = XLuaManager.Instance.GetLuaEnv();
            env.Global.Set("cg", cg);
            env.Global.Set("tex", new Texture2D(300, 100) { name = "wide" });
            env.Global.Set("skin", data.defaultSkin);
            env.Global.Set("skeletonData", data);
            env.Global.Set("names", new List<string>());
            env.Global.Set("rotation", cg.transform.DOLocalRotate(new Vector3(0, 0, 350), 1, RotateMode.FastBeyond360));
            env.Global.Set("oarr", new UnityEngine.Object[2]);
            // A TextAsset sits between the two textures, so ToTextureArray has a non-texture in
            // the list.
            env.Global.Set("list", new List<UnityEngine.Object> { new Texture2D(8, 8) { name = "a" }, new TextAsset { name = "note" }, new Texture2D(8, 8) { name = "b" } });
            return env;
        }

        public static void Run(string[] args)
        {
            string script = args.Length > 0 ? File.ReadAllText(args[0]) : DefaultScript;
            LuaEnv env = Build(out CanvasGroup cg);
            Console.WriteLine("-- script:" + script.TrimEnd());
            env.DoString(script);
            // The item count is the number of '{' characters, since Split yields one more part
            // than there are separators: "{a}{b}" splits into 3 parts, giving 2.
            Console.WriteLine($"-- the item data is loaded too: DataManagerMainSceneSelectItem holds {env.Global.Get<string>("DataManagerMainSceneSelectItem").Split('{').Length - 1} items");
            foreach (string name in new[] { "fit", "rotatedFit", "firstTexture" })
                Console.WriteLine($"   {name} = {env.Global.Get<object>(name)}");
            Console.WriteLine($"   names = {string.Join(", ", env.Global.Get<List<string>>("names"))}");
            Console.WriteLine($"   oarr[0] = {env.Global.Get<UnityEngine.Object[]>("oarr")[0]?.name}");
            // Prints at 0, 0.25, 0.5, 0.75 and 1.00 s, waiting after each print, so the last line
            // falls at the tweens' 1 s length.
            for (int i = 0; i <= 4; i++)
            {
                Console.WriteLine($"   {i * 0.25f:F2} s: cg.alpha {cg.alpha:F2}, panel turned to {cg.transform.localEulerAngles.z:F0} degrees");
                Scene.Wait(0.25f);
            }
        }
    }
}
