using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using XLua;

namespace Example
{
    /// <summary>Runs a Lua script in the game's LuaEnv against objects handed to Lua: cg (a CanvasGroup), tex (a 300 x 100 texture) and list (two textures and a text).</summary>
    public static class LuaScene
    {
        public const string DefaultScript = @"
tween = cg:DOFade(0, 1)
fit = tex:BestFit(200, 100, 1, false)
rotatedFit = tex:BestFit(200, 100, 1, true)
textures = list:ToTextureArray()
firstTexture = textures[0].name
";

        public static LuaEnv Build(out CanvasGroup cg)
        {
            GameObject canvas = Scene.NewCanvas();
            cg = Scene.Child(canvas, "panel").AddComponent<CanvasGroup>();
            LuaEnv env = XLuaManager.Instance.GetLuaEnv();
            env.Global.Set("cg", cg);
            env.Global.Set("tex", new Texture2D(300, 100) { name = "wide" });
            env.Global.Set("list", new List<UnityEngine.Object> { new Texture2D(8, 8) { name = "a" }, new TextAsset { name = "note" }, new Texture2D(8, 8) { name = "b" } });
            return env;
        }

        public static void Run(string[] args)
        {
            string script = args.Length > 0 ? File.ReadAllText(args[0]) : DefaultScript;
            LuaEnv env = Build(out CanvasGroup cg);
            Console.WriteLine("-- script:" + script.TrimEnd());
            env.DoString(script);
            Console.WriteLine($"-- the item data is loaded too: DataManagerMainSceneSelectItem holds {env.Global.Get<string>("DataManagerMainSceneSelectItem").Split('{').Length - 1} items");
            foreach (string name in new[] { "fit", "rotatedFit", "firstTexture" })
                Console.WriteLine($"   {name} = {env.Global.Get<object>(name)}");
            for (int i = 0; i <= 4; i++)
            {
                Console.WriteLine($"   {i * 0.25f:F2} s: cg.alpha {cg.alpha:F2}");
                Scene.Wait(0.25f);
            }
        }
    }
}
