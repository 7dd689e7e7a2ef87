// Stand-in for the Unity engine (no Unity here): time, screen, input, camera, logging, settings,
// assets (Resources, AssetBundle, JsonUtility) and the plain components whose values the game sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static int frameCount;
    }

    /// <summary>The device's screen: its size is set by the host.</summary>
    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    /// <summary>Mouse and touch state, set by the host (or by the pointer stand-in in EventSystems).</summary>
    public static class Input
    {
        private static bool sHeld, sUp;
        public static Vector3 mousePosition;
        public static int touchCount;

        /// <summary>
        /// Only button 0 can read as held or released in this stub, while Unity also reports
        /// buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && sHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && sUp;

        public static void SetMouse(Vector2 position, bool held)
        {
            mousePosition = position;
            sUp |= !held && sHeld;
            sHeld = held;
        }

        internal static void EndFrame() { sUp = false; }
        internal static void Reset() { sHeld = sUp = false; mousePosition = Vector3.zero; touchCount = 0; }
    }

    /// <summary>An orthographic camera: world units map to pixels by orthographicSize and Screen.height.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Any enabled camera under the roots qualifies here, whereas Unity's Camera.main takes the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => EngineHost.roots.ToList().SelectMany(r => r.GetComponentsInChildren<Camera>()).FirstOrDefault(c => c.enabled);

        private float UnitsPerPixel => orthographicSize * 2 / Screen.height;

        /// <summary>
        /// Camera rotation is ignored here, unlike Unity, where the projection follows the camera's
        /// orientation.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 offset = (world - transform.position) / UnitsPerPixel;
            return new Vector3(offset.x + Screen.width * 0.5f, offset.y + Screen.height * 0.5f, world.z - transform.position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 offset = new Vector3(screen.x - Screen.width * 0.5f, screen.y - Screen.height * 0.5f, 0) * UnitsPerPixel;
            return new Vector3(transform.position.x + offset.x, transform.position.y + offset.y, transform.position.z + screen.z);
        }
    }

    public static class Debug
    {
        public static bool quiet;
        public static readonly List<string> errors = new List<string>();
        public static void Log(object message)
        {
            Application.logMessageReceived?.Invoke(message?.ToString(), "", LogType.Log);
            if (!quiet) Console.WriteLine("[log] " + message);
        }
        /// <summary>
        /// Errors are not passed to Application.logMessageReceived in this stub, whereas Unity
        /// raises that event for LogError too.
        /// </summary>
        public static void LogError(object message)
        {
            errors.Add(message?.ToString());
            if (!quiet) Console.WriteLine("[error] " + message?.ToString().Split('\n')[0]);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>An empty store: nothing here sets a value.</summary>
        public static int GetInt(string key, int defaultValue = 0) => defaultValue;
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static LogCallback logMessageReceived;
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "kidsgame-persistent");
        public static SystemLanguage systemLanguage = SystemLanguage.English;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.All)]
    public class SerializeField : Attribute { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        /// <summary>
        /// The pivot argument is dropped here, whereas in Unity it sets the sprite's pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> mFloats;
        public Texture mainTexture;
        public Material() { mFloats = new Dictionary<string, float>(); }
        public Material(Material source) { mFloats = new Dictionary<string, float>(source.mFloats); mainTexture = source.mainTexture; name = source.name; }
        public float GetFloat(string property) => mFloats.TryGetValue(property, out float v) ? v : 0;
        public void SetFloat(string property, float value) => mFloats[property] = value;
    }

    public class ScriptableObject : Object
    {
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        /// <summary>
        /// Public fields and properties are read here. Unity's JsonUtility also fills private
        /// fields marked SerializeField, reads no properties, and refuses types derived from
        /// UnityEngine.Object.
        /// </summary>
        public static object FromJson(string json, Type type) => JsonSerializer.Deserialize(json, type, sOptions);
    }

    /// <summary>
    /// The game's Resources folder (copied beside the build) plus the objects the host registers in
    /// place of the engine's prefabs and scenes.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> sRegistered = new Dictionary<string, Object>();
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Host call: makes an object (a prefab built by the host) loadable at path. It leaves the scene.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                go.isAsset = true;
                EngineHost.roots.Remove(go);
            }
            sRegistered[path] = asset;
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (sRegistered.TryGetValue(path, out Object asset))
                return type.IsInstanceOfType(asset) ? asset : null;
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir))
                return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                Object result = AssetFiles.Convert(Path.GetFileName(file), File.ReadAllBytes(file), type);
                if (result != null)
                    return result;
            }
            return null;
        }
    }

    internal static class AssetFiles
    {
        private static readonly string[] sImages = { ".png", ".jpg" };

        public static Object Convert(string fileName, byte[] data, Type type)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(fileName);
            Object result;
            if (sImages.Contains(ext))
            {
                var texture = new Texture2D(ReadInt(data, 16), ReadInt(data, 20)) { name = name };
                result = type == typeof(Sprite) ? Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)) : texture;
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(type) && ext == ".json")
            {
                result = (Object)JsonUtility.FromJson(Encoding.UTF8.GetString(data), type);
            }
            else
            {
                result = new TextAsset { text = Encoding.UTF8.GetString(data) };
            }
            result.name = name;
            return type.IsInstanceOfType(result) ? result : null;
        }

        // PNG keeps width and height big-endian in its header chunk.
        private static int ReadInt(byte[] data, int at) => data.Length < at + 4 ? 0 : data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
    }

    /// <summary>A bundle here is a zip file whose entries are its assets.</summary>
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, byte[]> mEntries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> mFileNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            var bundle = new AssetBundle { name = Path.GetFileName(path) };
            using (ZipArchive zip = ZipFile.OpenRead(path))
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    using var stream = new MemoryStream();
                    using (Stream s = entry.Open())
                        s.CopyTo(stream);
                    string key = Path.GetFileNameWithoutExtension(entry.Name);
                    bundle.mEntries[key] = stream.ToArray();
                    bundle.mFileNames[key] = entry.Name;
                }
            return bundle;
        }

        public Object LoadAsset(string name, Type type)
        {
            string key = Path.GetFileNameWithoutExtension(name);
            return mEntries.TryGetValue(key, out byte[] data) ? AssetFiles.Convert(mFileNames[key], data, type) : null;
        }

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;

        /// <summary>
        /// The argument is ignored and only the entries are dropped; Unity, given true, also
        /// destroys the objects already loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) => mEntries.Clear();
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        /// <summary>
        /// Both names share one material in this stub, whereas Unity's material getter gives the
        /// renderer its own copy of the shared material on first use.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class Animator : Behaviour { }
    public class CanvasGroup : Component { public float alpha = 1; }
    public class Light : Behaviour { public Color color = Color.white; public float intensity = 1; public float shadowStrength = 1; }
    public class LineRenderer : Renderer { public Color startColor = Color.white; public Color endColor = Color.white; }
    public class AudioSource : Behaviour { public float volume = 1; public float pitch = 1; }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
        /// <summary>
        /// SetFloat always reports success here, and GetFloat finds only names already set; Unity
        /// succeeds only for parameters the mixer exposes.
        /// </summary>
        public bool SetFloat(string name, float value) { mFloats[name] = value; return true; }
        public bool GetFloat(string name, out float value) => mFloats.TryGetValue(name, out value);
    }
}
