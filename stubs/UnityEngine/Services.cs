// Stand-in for Unity's engine services: Time, Debug, PlayerPrefs (kept in a file), Application, Input,
// Screen, Random, Physics, Resources, Shader and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static float s_timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get { return s_timeScale; } set { s_timeScale = value; } }

        internal static void Advance(float unscaledDelta)
        {
            unscaledTime += unscaledDelta;
            deltaTime = unscaledDelta * s_timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = 0f;
            s_timeScale = 1f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Saved values, kept as JSON in a file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_store;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Data
        {
            get
            {
                if (s_store == null)
                    s_store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return s_store;
            }
        }

        static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data.strings.Remove(key); Data.ints[key] = value; Save(); }
        public static string GetString(string key) { return Data.strings.TryGetValue(key, out string v) ? v : ""; }
        public static void SetString(string key, string value) { Data.ints.Remove(key); Data.strings[key] = value; Save(); }
        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void DeleteAll() { s_store = new Store(); Save(); }
    }

    public enum SystemLanguage { English, ChineseSimplified, ChineseTraditional }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool isPlaying { get { return true; } }
        /// <summary>Set once Quit has run: the host ends.</summary>
        public static bool hasQuit { get; private set; }

        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(AppContext.BaseDirectory, "persistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("zh_CN") || lang.StartsWith("zh_SG")) return SystemLanguage.ChineseSimplified;
                if (lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK")) return SystemLanguage.ChineseTraditional;
                return SystemLanguage.English;
            }
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url + " (no browser here)"); }

        public static void Quit()
        {
            PlayerLoop.Broadcast("OnApplicationQuit");
            Debug.Log("Application quit");
            hasQuit = true;
        }

        internal static void Reset() { hasQuit = false; }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        /// <summary>The host presses a key: it is down during the next frame.</summary>
        public static void Press(KeyCode key) { s_pressed.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }

        internal static void BeginFrame()
        {
            s_down.Clear();
            s_down.UnionWith(s_pressed);
            s_pressed.Clear();
        }

        internal static void EndFrame() { s_down.Clear(); }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public static class Random
    {
        static System.Random s_random = new System.Random();

        public static void InitState(int seed) { s_random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>Every enabled collider on an active object whose position lies within radius of the ray.</summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction)
        {
            Vector3 dir = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in PlayerLoop.s_objects)
            {
                Collider c = go.GetComponent<Collider>();
                if (c == null || !c.enabled || !go.activeInHierarchy) continue;
                Vector3 v = go.transform.position - origin;
                float along = Math.Max(0f, Vector3.Dot(v, dir));
                if ((v - dir * along).magnitude <= radius) hits.Add(new RaycastHit { collider = c });
            }
            return hits.ToArray();
        }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance) { return null; }
    }

    public static class Shader
    {
        public static void WarmupAllShaders() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Named by a using directive only; the game loads no other scene.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> values = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData) values.Add(pair.Key + "=" + pair.Value);
            Debug.Log("Analytics event " + customEventName + ": " + string.Join(", ", values) + " (no analytics server here)");
        }
    }
}
