/*
 * Loads Resources assets by paths relative to a game folder that can be set.
 */
using System.IO;
using UnityEngine;

namespace AssetBundleBrowser.AssetBundlePacker
{
    public static class ResourcesManager
    {
        // 游戏资源所在的文件夹，设置之前为空
        public static string GAME_FOLDER = string.Empty;

        public static void SetGameFolderName(string folderName)
        {
            GAME_FOLDER = folderName;
        }

        // 按游戏文件夹下的相对路径加载资源（路径带扩展名）
        public static Object LoadByRelativePath(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath))
            {
                return null;
            }
            string path = GAME_FOLDER == string.Empty ? relativePath : GAME_FOLDER + "/" + relativePath;
            // Resources.Load takes paths without an extension, so the extension is stripped.
            // Example: folder Game with Level1/a.png loads Game/Level1/a; an empty folder leaves
            // the path without a prefix.
            return Resources.Load(Path.ChangeExtension(path, null));
        }
    }
}
