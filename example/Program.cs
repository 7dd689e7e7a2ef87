/*
 * Command-line entry that picks one example scene by the first argument and runs it with the
 * remaining arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Maps each scene name to its usage text and run method; the usage text lists the
        /// positional arguments, with defaults, that the scene reads through Arg.
        /// </summary>
        private static readonly Dictionary<string, (string usage, Action<string[]> run)> sScenes = new Dictionary<string, (string, Action<string[]>)>
        {
            ["carousel"] = ("[dragPixels=-300] [keyToCentre=item07] [channel=DEFAULT] [bounded|looping]  level-select carousel", CarouselScene.Run),
            ["toolbar"] = ("[pullUpPixels=300] [sidewaysPixels=-150]  toolbar items tapped, pulled out or scrolled", ToolbarScene.Run),
            ["scrollhelper"] = ("[page=3]  ScrollRectHelper's ScrollToPage and ScrollToView on a horizontal and a vertical list", ScrollHelperScene.Run),
            ["kite"] = ("[ropeChainCount=5]  kite on a rope built from the link prefab", KiteScene.Run),
            ["paint"] = ("[dragSteps=6]  tracing a line with the pen: a drag halfway, one to the end, then autoMove with the button held", PaintScene.Run),
            ["splicing"] = ("[pieceName ...]  picture puzzle pieces (default: head body leftHand rightHand)", SplicingScene.Run),
            ["download"] = ("[file ...]  downloads from the resource server stand-in, then loads from the bundle", DownloadScene.Run),
            ["itemdownload"] = ("[key ...]  level cards that download their bundle (default: item02, which the server has, and item09)", ItemDownloadScene.Run),
            ["lua"] = ("[script.lua]  a Lua script calling the registered extension methods (default: DOFade, BestFit, ToTextureArray, FindNamesForSlot, a rotation SetOptions, an array write)", LuaScene.Run),
            ["server"] = ("[folder]  runs the resource server stand-in alone on the settings' address", DownloadScene.Serve),
        };

        /// <summary>
        /// No arguments prints usage and returns 0, and an unknown scene name prints usage and
        /// returns 1. Otherwise Debug.quiet is set before the scene runs, the scene name is dropped
        /// from the arguments, and 0 is returned.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0 || !sScenes.ContainsKey(args[0]))
            {
                Console.WriteLine("usage: dotnet run --project example -- <scene> [args]");
                Console.WriteLine("scenes:");
                foreach (var scene in sScenes)
                    Console.WriteLine($"  {scene.Key} {scene.Value.usage}");
                return args.Length == 0 ? 0 : 1;
            }
            UnityEngine.Debug.quiet = true;
            sScenes[args[0]].run(args.Skip(1).ToArray());
            return 0;
        }

        /// <summary>
        /// index counts from after the scene name, so "carousel 200" gives Arg(args, 0, "-300") =
        /// "200". A missing argument gives the fallback.
        /// </summary>
        public static string Arg(string[] args, int index, string fallback) => index < args.Length ? args[index] : fallback;
    }
}
