/*
 * Drives one item in the animation selection list whose animation bundle may need downloading
 * before it can play. Awake finds child objects by name, hides the progress widgets and gives the
 * wave its own material. Start then sets the item name and chooses between the skeleton and the
 * default picture. StartDownload fetches the bundle into a local path, and IsCanPlayThisItem
 * reports true only once the download-state marker is hidden.
 */
using System.Collections.Generic;
using System.IO;
using AssetBundleBrowser;
using DownloadModule;
using UnityEngine;
using UnityEngine.UI;

// 此类用于配置在动态表情选择界面条目的一些属性（例：条目的名字选项，条目对应选中之后的执行方法等）
public class ItemDownload : MonoBehaviour
{
    [Header("---item的相关属性---")]
    // item的相关配置读取
    public DynamicSelectScroll.ItemConfig itemConfig = null;
    // 此动画条目是否默认开启下载此动画且在条目上显示下载进度
    public bool isUseDownloadProperty = false;
    private GameObject mDefaultPicGo;
    private GameObject mSkGo;
    private GameObject mItemNameGo;
    private GameObject mDownloadStateGo;
    private GameObject mDownloadProgressTextGo;
    private GameObject mDownloadingTextGo;
    private GameObject mWaveProgressGo;
    private float mUpdateTime = 0F;
    private bool mIsUpdateDownloadData = false;

    public void StartDownload()
    {
        mDownloadingTextGo.SetActive(true);
        mWaveProgressGo.SetActive(true);
        // Resets the wave shader to empty before any download progress arrives.
        StartDownloadUpdateCallback(0);
        string bundleName = itemConfig.key.ToLower();
        Queue<PathPair> paths = new Queue<PathPair>();
        string bundlePath = GetBundlePath(itemConfig);
        // The download is written under the resource root, so its parent folder must exist first;
        // CreateDirectory does nothing if it is already there.
        Directory.CreateDirectory(Path.GetDirectoryName(bundlePath));
        // The server URL and the local file use the same lowercased key, e.g. key "Wave" gives
        // server URL + "wave" and resource root + "wave".
        paths.Enqueue(new PathPair(IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.downloadServerUrl + bundleName, bundlePath));
        bool isComplete = false;
        // The success callback sets isComplete and fills the wave to 1; errors are only logged,
        // leaving the progress UI shown.
        new DownLoadQueue(paths, path => { isComplete = true; StartDownloadUpdateCallback(1); }, error => Debug.LogError(error.Message)).StartDownLoad();
        // isComplete is read right after StartDownLoad returns, so the end step runs only if the
        // success callback has already set it by then.
        StartDownloadEndCallback(isComplete);
    }

    // 条目的资源包下载后所在的路径，包名是条目key的小写
    string GetBundlePath(DynamicSelectScroll.ItemConfig config)
    {
        return DownLoadResources.GetResourceRootPath() + config.key.ToLower();
    }

    // 此动画是否可以播放，true可以播放，否则不能播放
    public bool IsCanPlayThisItem()
    {
        return !mDownloadStateGo.activeSelf;
    }

    public void RefreshItemDownloadState()
    {
        // The marker shows only when downloads are in use and the bundle file is absent, which is
        // what blocks IsCanPlayThisItem.
        mDownloadStateGo.SetActive(isUseDownloadProperty && !File.Exists(GetBundlePath(itemConfig)));
    }

    // 下载动画过程中的回调 progress范围:0~1
    public void StartDownloadUpdateCallback(float progress)
    {
        // Only this item's wave changes, because Awake gave it a material copy.
        mWaveProgressGo.GetComponent<Image>().material.SetFloat("_Progress", progress);
    }

    // 下载动画成功的回调
    void StartDownloadEndCallback(bool isComplete)
    {
        if (isComplete)
        {
            mDownloadingTextGo.SetActive(false);
            mWaveProgressGo.SetActive(false);
            RefreshItemDownloadState();
            InitItem(this.gameObject, itemConfig);
        }
    }

    void Awake()
    {
        mDefaultPicGo = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "defaultPic");
        mDefaultPicGo.SetActive(false);
        mSkGo = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "itemSk");
        mItemNameGo = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "itemName");
        mDownloadStateGo = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "downloadState");
        mDownloadProgressTextGo = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "downloadProgressText");
        mDownloadProgressTextGo.SetActive(false);
        mDownloadingTextGo = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "dowloadingText");
        mDownloadingTextGo.SetActive(false);
        mWaveProgressGo = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "waveProgress");
        mWaveProgressGo.SetActive(false);
        // Each card's wave gets its own copy of the shared material, so its progress is its own.
        Image waveImage = mWaveProgressGo.GetComponent<Image>();
        waveImage.material = new Material(waveImage.material);
    }

    void InitItem(GameObject itemGo, DynamicSelectScroll.ItemConfig config)
    {
        mItemNameGo.GetComponent<Text>().text = config.key;
        // The skeleton shows when downloads are off or the bundle file exists; otherwise the
        // default picture stands in.
        bool isShowSk = !isUseDownloadProperty || File.Exists(GetBundlePath(config));
        mSkGo.SetActive(isShowSk);
        mDefaultPicGo.SetActive(!isShowSk);
    }

    void InitItemAllThing()
    {
        InitItem(this.gameObject, itemConfig);
        RefreshItemDownloadState();
    }

    void Start()
    {
        InitItemAllThing();
    }
}
