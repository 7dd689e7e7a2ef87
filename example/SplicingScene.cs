/*
 * Builds a picture puzzle from a list of piece names, then prints each child of the puzzle with
 * its sprite's name and size, or notes that it has no art.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>A picture puzzle: SplicingUI with the piece names given, art from Resources/Level1/Image/Splicing.</summary>
    public static class SplicingScene
    {
        public static SplicingUI Build(List<string> names)
        {
            GameObject canvas = Scene.NewCanvas();
            GameObject go = Scene.Child(canvas, "splicing");
            // The object stays inactive while the component is added and given its names, so the
            // component's Awake and OnEnable run only after SetPuzzleNames, when the object is
            // activated.
            go.SetActive(false);
            var puzzle = go.AddComponent<SplicingUI>();
            puzzle.SetPuzzleNames(names);
            go.SetActive(true);
            EngineHost.RunFrame(Scene.Frame);
            return puzzle;
        }

        public static Image[] Pieces(SplicingUI puzzle) => puzzle.transform.Cast<Transform>().Select(t => t.GetComponent<Image>()).ToArray();

        public static void Run(string[] args)
        {
            List<string> names = args.Length > 0 ? args.ToList() : new List<string> { "head", "body", "leftHand", "rightHand" };
            Console.WriteLine("-- puzzle pieces");
            foreach (Image piece in Pieces(Build(names)))
                Console.WriteLine($"   {piece.name,-10} sprite {(piece.sprite ? piece.sprite.name + $" ({piece.sprite.rect.width}x{piece.sprite.rect.height})" : "none (no art)")}");
        }
    }
}
