/*
 * Builds a level card with ItemDownload and the named child objects it looks up, starts its
 * download from the folder DownloadScene serves, and prints which children are shown before,
 * during and after. Print reads each child's activeSelf, the wave material's _Progress and the
 * name text. Run starts the server with no download folder, then repeats this for each key.
 */
using System;
using System.IO;
using DownloadModule;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>A level card with ItemDownload and the children it looks up, against the resource-server stand-in (it has item01 and item02).</summary>
    public static class ItemDownloadScene
    {
        /// <summary>
        /// The card stays inactive while its children and fields are set, so ItemDownload's
        /// activation sees all of them. The config's key is the card's name, and useDownload
        /// becomes isUseDownloadProperty.
        /// </summary>
        public static ItemDownload Build(string key, bool useDownload = true)
        {
            GameObject canvas = Scene.NewCanvas();
            GameObject card = Scene.Child(canvas, key);
            card.SetActive(false);
            foreach (string child in new[] { "defaultPic", "itemSk", "downloadState", "downloadProgressText", "dowloadingText" })
                Scene.Child(card, child);
            Scene.Child(card, "itemName").AddComponent<Text>();
            // The Image gets its own Material so that Progress has a _Progress value to read.
            Scene.Child(card, "waveProgress").AddComponent<Image>().material = new Material();
            var item = card.AddComponent<ItemDownload>();
            item.itemConfig = new DynamicSelectScroll.ItemConfig { key = key };
            item.isUseDownloadProperty = useDownload;
            card.SetActive(true);
            EngineHost.RunFrame(Scene.Frame);
            return item;
        }

        public static GameObject Child(ItemDownload item, string name) => WJUtils.FindGameObjectByNameInAllChildren(item.gameObject, name);

        public static float Progress(ItemDownload item) => Child(item, "waveProgress").GetComponent<Image>().material.GetFloat("_Progress");

        private static void Print(ItemDownload item, string step)
        {
            Console.WriteLine($"   {step,-7} badge {Child(item, "downloadState").activeSelf,-5}  playable {item.IsCanPlayThisItem(),-5}  " +
                $"downloading text {Child(item, "dowloadingText").activeSelf,-5}  wave {Child(item, "waveProgress").activeSelf,-5} _Progress {Progress(item):F1}  " +
                $"skeleton {Child(item, "itemSk").activeSelf,-5}  default picture {Child(item, "defaultPic").activeSelf,-5}  name {Child(item, "itemName").GetComponent<Text>().text}");
        }

        public static void Run(string[] args)
        {
            // freshDevice removes the download folder, so the first card starts on a device with
            // no downloads, as the next line prints.
            DownloadScene.StartServer(freshDevice: true);
            Console.WriteLine($"-- a fresh device: the download folder {DownLoadResources.GetResourceRootPath()} exists: {Directory.Exists(DownLoadResources.GetResourceRootPath())}");
            foreach (string key in args.Length > 0 ? args : new[] { "item02", "item09" })
            {
                ItemDownload item = Build(key);
                // The served bundle's file name is the lower-cased key, so item02 is found there
                // and item09 is not.
                Console.WriteLine($"-- card {key} (bundle on the server: {File.Exists(Path.Combine(DownloadScene.ServedFolder, key.ToLower()))})");
                Print(item, "before");
                // Attached only for the duration of StartDownload, this prints the card's state on
                // every log message raised during the download. It is removed afterwards so later
                // cards' messages never print this card.
                Application.LogCallback during = (message, trace, type) => Print(item, "during");
                Application.logMessageReceived += during;
                item.StartDownload();
                Application.logMessageReceived -= during;
                Print(item, "after");
                Console.WriteLine($"   the download folder exists: {Directory.Exists(DownLoadResources.GetResourceRootPath())}");
            }
        }
    }
}
