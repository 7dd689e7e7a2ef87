/*
 * Exercises the download queue and resource loading against a local server started by a scene
 * helper. The Download helper starts the server, turns file names into a queue of path pairs, and
 * runs a DownLoadQueue whose success and error callbacks append to the two lists. It returns the
 * same queue, so a test can see which items were never processed. The tests then check the
 * recorded paths and errors, the resource root chosen by the setting asset, and assets loaded from
 * downloaded bundles.
 */
using System;
using System.Collections.Generic;
using AssetBundleBrowser;
using DownloadModule;
using Example;
using UnityEngine;
using Xunit;

public class DownloadTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so these lists start empty in every test and fill
    /// in callback order.
    /// </summary>
    private readonly List<string> mDownloaded = new List<string>();
    private readonly List<Exception> mErrors = new List<Exception>();

    private Queue<PathPair> Download(params string[] files)
    {
        DownloadScene.StartServer();
        Queue<PathPair> queue = DownloadScene.Queue(files);
        // The assertions read the lists right after this call, so the tests rely on the whole
        // queue being handled before StartDownLoad returns.
        new DownLoadQueue(queue, mDownloaded.Add, mErrors.Add).StartDownLoad();
        return queue;
    }

    [Fact]
    public void DownloadsEachFileAndLoadsAnAssetFromTheBundle()
    {
        Download("version.json", "item01");
        string root = DownLoadResources.GetResourceRootPath();
        // Each recorded path is the resource root plus the file name, in queue order.
        Assert.Equal(new[] { root + "version.json", root + "item01" }, mDownloaded);
        Assert.Empty(mErrors);
        // The bundle name is given in upper case here and still finds the bundle downloaded as
        // item01.
        Assert.Equal("bundle item01", DownLoadResources.LoadAsset<TextAsset>("ITEM01", "readme").text);
        Assert.Equal(64, ((Texture2D)DownLoadResources.LoadAsset(typeof(Texture2D), "item01", "item01_shape")).width);
    }

    [Fact]
    public void TheFirstFailureStopsTheQueueAndLeavesTheRest()
    {
        Queue<PathPair> queue = Download("version.json", "missing.bin", "item01");
        // version.json succeeds, missing.bin fails with a WebException and stops the run, and
        // item01 is left in the queue.
        Assert.Single(mDownloaded);
        Assert.IsType<System.Net.WebException>(Assert.Single(mErrors));
        Assert.EndsWith("item01", Assert.Single(queue).OriginPath);

        mDownloaded.Clear();
        mErrors.Clear();
        // With no files, neither callback fires.
        Download();
        Assert.Empty(mDownloaded);
        Assert.Empty(mErrors);
    }

    [Fact]
    public void TheResourceRootFollowsTheSetting()
    {
        SettingAsset setting = IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject;
        Assert.Equal(Application.persistentDataPath + "/AssetBundle/kidsshape/", DownLoadResources.GetResourceRootPath());
        // The flag is restored in the finally block so that later tests still get the asset bundle
        // root.
        setting.isLoadFromAssetBundle = false;
        try
        {
            Assert.Equal(Application.dataPath + "/[UnpackedResources]/DownloadAsset/", DownLoadResources.GetResourceRootPath());
        }
        finally
        {
            setting.isLoadFromAssetBundle = true;
        }
    }

    [Fact]
    public void LoadAssetLogsAndGivesNullForAMissingBundle()
    {
        int errors = UnityEngine.Debug.errors.Count;
        Assert.Null(DownLoadResources.LoadAsset(typeof(TextAsset), "nobundle", "readme"));
        Assert.Null(DownLoadResources.LoadAsset<TextAsset>("nobundle", "readme"));
        // Each of the two calls must log at least one error, so the count has to grow by two or
        // more.
        Assert.True(UnityEngine.Debug.errors.Count > errors + 1);
    }
}
