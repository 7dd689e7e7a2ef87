/*
 * Loads single assets out of asset bundle files kept under a root folder chosen by a setting. When
 * the settings asset says to load from asset bundles, GetResourceRootPath picks the
 * persistent-data folder; otherwise it picks the editor folder under the Assets data path. Both
 * LoadAsset overloads build the bundle file path from that root, load one asset and then unload
 * the bundle.
 */
using UnityEngine;
using System;
using AssetBundleBrowser;
using LIBII;

namespace DownloadModule
{
    public static class DownLoadResources
    {
        public const string DownloadRootName = "DownloadAsset";
        public static readonly string ResourceRootPathOfEditor = Application.dataPath + "/[UnpackedResources]/DownloadAsset/";
        /// <summary>
        /// Static readonly, so the game name is read from the settings asset and lowercased only
        /// once, when this class is first used.
        /// </summary>
        public static readonly string ResourceRootPathOfRunTime = Platform.PERSISTENT_DATA_PATH + "/AssetBundle/" + IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.GameName.ToLower() + "/";

        public static string GetResourceRootPath()
        {
            return IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.isLoadFromAssetBundle ? ResourceRootPathOfRunTime : ResourceRootPathOfEditor;
        }

        public static UnityEngine.Object LoadAsset(Type type, String bundle, String asset)
        {
            try
            {
                // The bundle name is lowercased before the path is built, so "UI" and "ui" refer
                // to the same file.
                bundle = bundle.ToLower();
                var assetBundle = AssetBundle.LoadFromFile(DownLoadResources.GetResourceRootPath() + "/" + bundle);
                var result = assetBundle.LoadAsset(asset, type);
                // Unload(false) releases the bundle but keeps the returned asset loaded, so no
                // bundle stays open between calls.
                assetBundle.Unload(false);
                return result;
            }
            catch (System.Exception error)
            {
                // A missing bundle file makes LoadFromFile return null, and the next call then
                // throws. Either way the error is logged and null is returned.
                Debug.LogError("DownLoadResources.LoadAsset is fail!\n" + asset + "\n" + error.Message + "\n" + error.StackTrace);
                return null;
            }
        }

        public static T LoadAsset<T>(String bundle, String asset) where T : UnityEngine.Object
        {
            try
            {
                bundle = bundle.ToLower();
                var target = GetResourceRootPath() + "/" + bundle;
                var assetBundle = AssetBundle.LoadFromFile(target);
                var result = assetBundle.LoadAsset<T>(asset);
                assetBundle.Unload(false);
                return result;
            }
            catch (System.Exception error)
            {
                Debug.LogError("DownLoadResources.LoadAsset is fail!\n" + asset + "\n" + error.Message + "\n" + error.StackTrace);
                return null;
            }
        }
    }
}
