using UnityEngine;

namespace Example
{
    /// <summary>What every scene shares: a fresh engine and game folder, a 1024 x 768 screen and a camera over a 0.01-scaled canvas.</summary>
    public static class Scene
    {
        public const float Frame = 1f / 30;

        public static GameObject NewCanvas()
        {
            EngineHost.Reset();
            // A fresh start of the game: no scene has chosen its game folder yet.
            AssetBundleBrowser.AssetBundlePacker.ResourcesManager.SetGameFolderName(string.Empty);
            Screen.width = 1024;
            Screen.height = 768;
            new GameObject("Main Camera").AddComponent<Camera>().orthographicSize = 3.84f;
            GameObject canvas = new GameObject("Canvas");
            canvas.transform.localScale = Vector3.one * 0.01f;
            return canvas;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>Runs frames for the given seconds.</summary>
        public static void Wait(float seconds) => EngineHost.RunFrames(Mathf.CeilToInt(seconds / Frame), Frame);

        public static Vector2 ScreenPos(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);
    }
}
