/*
 * Loads a ScriptableObject from Resources once per reader type and caches it; SettingReader
 * supplies the path for SettingAsset, which holds game-wide settings.
 */
using UnityEngine;

namespace AssetBundleBrowser
{
    // 读取一个ScriptableObject配置，只加载一次
    public interface IScriptableObjectReader<TReader, TAsset>
        where TReader : IScriptableObjectReader<TReader, TAsset>, new()
        where TAsset : UnityEngine.ScriptableObject
    {
        private static TAsset sAsset;

        string AssetPath { get; }

        static TAsset ScriptableObject
        {
            get
            {
                if (sAsset == null)
                {
                    // A throwaway reader instance supplies the path. Each closed generic type has
                    // its own sAsset, and a failed load leaves it null, so the next access tries
                    // again.
                    sAsset = Resources.Load<TAsset>(new TReader().AssetPath);
                }
                return sAsset;
            }
        }
    }

    public class SettingReader : IScriptableObjectReader<SettingReader, SettingAsset>
    {
        public string AssetPath
        {
            get { return "SettingAsset"; }
        }
    }

    public class SettingAsset : ScriptableObject
    {
        public string GameName;
        public bool isLoadFromAssetBundle;
        // 下载资源服务器的地址
        public string downloadServerUrl;
    }
}
