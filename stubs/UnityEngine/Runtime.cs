// Stand-in for the Unity engine's runtime services: Time (a virtual clock), Input (set by the host),
// Screen, Application (scenes, platform, language), SystemInfo, yield instructions, Resources (the
// files of src/Resources beside the program and the host's prefabs), PlayerPrefs (a file) and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, realtimeSinceStartup;
        public static int frameCount;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        internal static int FrameRate { get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 30; } }
        internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
        internal static void BeginFrame()
        {
            frameCount++;
            // Unity measures real elapsed time between frames. Here every frame advances by
            // exactly 1/targetFrameRate, or 1/30 when no rate is set, so 60 frames at the default
            // add 2 seconds to time.
            unscaledDeltaTime = 1f / FrameRate;
            realtimeSinceStartup += unscaledDeltaTime;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode { A, D, S, LeftArrow, RightArrow, Escape }

    public static class Input
    {
        static string Name(KeyCode k)
        {
            switch (k)
            {
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                default: return k.ToString().ToLowerInvariant();
            }
        }
        public static bool GetKey(KeyCode k) { return GetKey(Name(k)); }
        public static bool GetKey(string name) { return EngineHost.keysHeld.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(KeyCode k) { return GetKeyDown(Name(k)); }
        public static bool GetKeyDown(string name) { return EngineHost.keysDown.Contains(name.ToLowerInvariant()); }
        /// <summary>
        /// Only button 0 can report a press, so buttons 1 and 2 always give false, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.mouseDown; }
        public static Vector3 acceleration { get { return EngineHost.Acceleration; } }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 640, height = 1136;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum RuntimePlatform { Android }
    public enum SystemLanguage { Chinese, English }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Always Android, whatever machine runs the program.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { Directory.CreateDirectory(EngineHost.DataPath); return EngineHost.DataPath; } }
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                // The language comes from the LANG environment variable, not from Unity's OS
                // setting. A value starting with "zh" gives Chinese and anything else, including
                // unset, gives English.
                return lang.StartsWith("zh", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Chinese : SystemLanguage.English;
            }
        }
        public static void LoadLevel(string name) { EngineHost.RequestLevel(name); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return EngineHost.RequestAdditive(name); }
        public static void OpenURL(string url) { EngineHost.Print("[OpenURL] " + url); }
        public static void Quit() { EngineHost.Print("[Application.Quit]"); EngineHost.QuitRequested = true; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return "device-" + Environment.MachineName; }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        internal string level;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps from 0 to 1, with none of Unity's values in between.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    public enum FontStyle { Normal }
    public class Font : Object
    {
        public string[] fontNames = new string[0];
    }

    public static class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            if (type.IsAssignableFrom(typeof(GameObject)) && EngineHost.prefabBuilders.ContainsKey(path))
                return EngineHost.LoadPrefab(path);
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            return file == null ? null : FromFile(file, type);
        }
        public static T[] LoadAll<T>(string folder) where T : Object
        {
            string dir = Path.Combine(Root, folder);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f).Select(f => FromFile(f, typeof(T))).OfType<T>().ToArray();
        }
        static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            Object asset;
            if (ext == ".xml" || ext == ".json" || ext == ".txt") asset = new TextAsset { text = File.ReadAllText(file) };
            else if (ext == ".ttf" || ext == ".otf") asset = new Font { fontNames = new[] { name } };
            else return null;
            asset.name = name;
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        internal static void Reset() { values = null; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Print("[Log] " + message); }
        public static void LogWarning(object message) { EngineHost.Print("[Warning] " + message); }
        public static void LogError(object message) { EngineHost.Errors++; EngineHost.Print("[Error] " + message); }
    }
}
