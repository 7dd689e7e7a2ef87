/*
 * Serves a generated folder at the settings' downloadServerUrl, downloads a queue of files from it
 * into the download folder, and loads assets back out of a downloaded bundle. StartServer writes
 * version.json, resconfig.json and two zip bundles, resets the download folder, and creates the
 * server on the first call only. Queue turns file names into source and destination pairs, and Run
 * gives them to DownLoadQueue, then parses the JSON files and calls DownLoadResources.LoadAsset.
 * Serve runs a server alone until the process is killed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using AssetBundleBrowser;
using DownloadModule;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The resource server stand-in on the settings' address, serving a folder that holds version.json,
    /// resconfig.json and the bundles item01 and item02 (zips of a placeholder image and a text).
    /// </summary>
    public static class DownloadScene
    {
        /// <summary>
        /// A fixed folder under the system temp path, reused across runs; StartServer overwrites
        /// its files on every call.
        /// </summary>
        public static readonly string ServedFolder = Path.Combine(Path.GetTempPath(), "kidsgame-server");
        /// <summary>
        /// Kept for the life of the process, so later StartServer calls reuse it instead of
        /// starting a second server on the same address.
        /// </summary>
        private static Device.ResourceServer sServer;

        /// <summary>
        /// Both the server and the source URLs built by Queue take this value, so they always point
        /// at the same address.
        /// </summary>
        public static string ServerUrl => IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.downloadServerUrl;

        /// <summary>Starts the server once, lays out its files, and empties the download folder (on a fresh device: removes it).</summary>
        public static void StartServer(bool freshDevice = false)
        {
            Directory.CreateDirectory(ServedFolder);
            File.WriteAllText(Path.Combine(ServedFolder, "version.json"), "{\"code\":0,\"message\":\"ok\",\"data\":{\"appId\":\"kidsshape\",\"partCode\":\"main\",\"version\":\"1.0.2\",\"path\":\"item01\",\"modifyTime\":\"2026-12-01\"}}");
            // The key is spelled vesrion to match the ResConfig entry field of that name that Run
            // reads.
            File.WriteAllText(Path.Combine(ServedFolder, "resconfig.json"), "{\"code\":0,\"data\":[{\"path\":\"item01\",\"unityPath\":\"AssetBundle/item01\",\"vesrion\":\"1.0.2\",\"updateType\":1}]}");
            foreach (string bundle in new[] { "item01", "item02" })
            {
                string file = Path.Combine(ServedFolder, bundle);
                // ZipArchiveMode.Create opens with FileMode.CreateNew, which throws if the file
                // exists, so the old bundle is removed first. File.Delete does nothing when the
                // file is missing.
                File.Delete(file);
                using ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create);
                // Each bundle holds its item's image, for example item01_shape.png, plus a
                // readme.txt containing "bundle item01". Run loads item01_shape and readme from
                // item01 later.
                zip.CreateEntryFromFile(Path.Combine(Resources.root, "Contents/item/" + bundle + "_shape.png"), bundle + "_shape.png");
                using (StreamWriter text = new StreamWriter(zip.CreateEntry("readme.txt").Open()))
                    text.Write("bundle " + bundle);
            }
            // The download folder is always deleted. It is recreated empty unless freshDevice is
            // set, in which case it stays absent for the caller to observe.
            if (Directory.Exists(DownLoadResources.GetResourceRootPath()))
                Directory.Delete(DownLoadResources.GetResourceRootPath(), true);
            if (!freshDevice)
                Directory.CreateDirectory(DownLoadResources.GetResourceRootPath());
            if (sServer == null)
                sServer = new Device.ResourceServer(ServedFolder, ServerUrl);
        }

        /// <summary>
        /// Plain concatenation: "item01" becomes ServerUrl + "item01" and root + "item01". Both the
        /// URL and the root path must therefore end with a separator.
        /// </summary>
        public static Queue<PathPair> Queue(params string[] files)
        {
            var queue = new Queue<PathPair>();
            foreach (string file in files)
                queue.Enqueue(new PathPair(ServerUrl + file, DownLoadResources.GetResourceRootPath() + file));
            return queue;
        }

        public static void Run(string[] args)
        {
            // The defaults include missing.bin, which the served folder does not have, so the
            // error callback runs for it.
            string[] files = args.Length > 0 ? args : new[] { "version.json", "resconfig.json", "missing.bin", "item01" };
            StartServer();
            Console.WriteLine($"-- server on {ServerUrl} serving {ServedFolder}; downloading into {DownLoadResources.GetResourceRootPath()}");
            Queue<PathPair> queue = Queue(files);
            // The first callback receives the local path and prints the file size; the second
            // receives the exception.
            var downloads = new DownLoadQueue(queue, path => Console.WriteLine($"   downloaded {path} ({new FileInfo(path).Length} bytes)"),
                error => Console.WriteLine($"   failed: {error.Message}"));
            downloads.StartDownLoad();
            // DownLoadQueue was given this same Queue instance, so this prints whatever pairs it
            // left in it after the first run.
            Console.WriteLine($"-- left queued: {string.Join(", ", Array.ConvertAll(queue.ToArray(), p => p.OriginPath))}");
            Console.WriteLine("-- StartDownLoad again");
            downloads.StartDownLoad();

            string root = DownLoadResources.GetResourceRootPath();
            // Each parse runs only if that file actually arrived.
            if (File.Exists(root + "version.json"))
            {
                VersionPathRequest version = JsonUtility.FromJson<VersionPathRequest>(File.ReadAllText(root + "version.json"));
                Console.WriteLine($"-- version.json: code {version.code}, version {version.data.version}, path {version.data.path}");
            }
            if (File.Exists(root + "resconfig.json"))
            {
                ResConfig config = JsonUtility.FromJson<ResConfig>(File.ReadAllText(root + "resconfig.json"));
                // Indexes entry 0, so the file must have at least one entry; the file written by
                // StartServer has exactly one.
                Console.WriteLine($"-- resconfig.json: code {config.code}, {config.data.Count} entry: {config.data[0].unityPath} version {config.data[0].vesrion}");
            }
            // This non-generic call passes the bundle name in upper case, while the generic calls
            // below pass it in lower case.
            var texture = (Texture2D)DownLoadResources.LoadAsset(typeof(Texture2D), "ITEM01", "item01_shape");
            Console.WriteLine($"-- LoadAsset(Texture2D, ITEM01, item01_shape): {(texture ? $"{texture.name} {texture.width}x{texture.height}" : "null")}");
            TextAsset text = DownLoadResources.LoadAsset<TextAsset>("item01", "readme");
            Console.WriteLine($"-- LoadAsset<TextAsset>(item01, readme): {(text ? text.text : "null")}");
            Console.WriteLine($"-- LoadAsset<TextAsset>(item01, nothing): {DownLoadResources.LoadAsset<TextAsset>("item01", "nothing")?.ToString() ?? "null"}");
            // Debug.errors.Count is the total number of errors logged so far in the run, not just
            // the errors from this call.
            Console.WriteLine($"-- LoadAsset<TextAsset>(nobundle, readme): {DownLoadResources.LoadAsset<TextAsset>("nobundle", "readme")?.ToString() ?? "null"} ({Debug.errors.Count} error logged)");
        }

        /// <summary>Serves the folder at the settings' address until the process is stopped.</summary>
        public static void Serve(string[] args)
        {
            // Thread.Sleep with Timeout.Infinite blocks this thread for good, so the server is
            // disposed only when the process ends. The folder argument defaults to ServedFolder.
            using var server = new Device.ResourceServer(Program.Arg(args, 0, ServedFolder), ServerUrl);
            Console.WriteLine($"serving {Program.Arg(args, 0, ServedFolder)} on {ServerUrl}; Ctrl+C stops");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
