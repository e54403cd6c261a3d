// Stands in for the Unity engine: value types, time, random, logging, application, screen, input, PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's core value types and static services for a console host, taking values from
    /// fixed numbers, environment variables and files beside the assemblies and writing output to
    /// the console. PlayerPrefs loads one JSON file on first use and rewrites it on every change,
    /// while Resources maps a path to a .txt or .png file and caches each result by path and type.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public float this[int i]
        {
            get { return i == 0 ? x : i == 1 ? y : i == 2 ? z : i == 3 ? w : throw new IndexOutOfRangeException(); }
            set { if (i == 0) x = value; else if (i == 1) y = value; else if (i == 2) z = value; else if (i == 3) w = value; else throw new IndexOutOfRangeException(); }
        }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ", " + w + ")"; }
    }

    /// <summary>An RGBA colour; components are kept within 0..1 as the screen shows them.</summary>
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f)
        {
            // Each component is clamped to 0..1 in this stub, unlike Unity, whose Color keeps
            // values outside that range.
            this.r = Math.Clamp(r, 0f, 1f); this.g = Math.Clamp(g, 0f, 1f); this.b = Math.Clamp(b, 0f, 1f); this.a = Math.Clamp(a, 0f, 1f);
        }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color yellow { get { return new Color(1, .92156863f, .015686275f); } }
        public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
        public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
        public override string ToString() { return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = EngineLoop.Step;
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so every run gives the same sequence until InitState is called; Unity
        /// seeds from the clock at startup.
        /// </summary>
        static System.Random sRandom = new System.Random(0);
        public static void InitState(int seed) { sRandom = new System.Random(seed); }
        /// <summary>An int from min up to but not including max.</summary>
        public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
        /// <summary>
        /// The result never reaches max here, while Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum RuntimePlatform { Android = 11 }
    public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class Application
    {
        /// <summary>
        /// Always Android here, whatever the machine; Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>From the LANG variable: ko, ja, zh_TW, zh_CN; anything else is English.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string l = Environment.GetEnvironmentVariable("LANG") ?? "";
                return l.StartsWith("ko") ? SystemLanguage.Korean : l.StartsWith("ja") ? SystemLanguage.Japanese
                    : l.StartsWith("zh_TW") ? SystemLanguage.ChineseTraditional : l.StartsWith("zh_CN") ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
            }
        }
        public static string persistentDataPath { get { return Dir(Path.Combine(AppContext.BaseDirectory, "PersistentData")); } }
        public static string temporaryCachePath { get { return Dir(Path.Combine(AppContext.BaseDirectory, "TemporaryCache")); } }
        static string Dir(string p) { Directory.CreateDirectory(p); return p; }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>(), sNext = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
        /// <summary>GetKeyDown(key) is true during the next frame only.</summary>
        public static void PressKey(KeyCode key) { sNext.Add(key); }
    }

    /// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> sPrefs;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Prefs
        {
            get
            {
                if (sPrefs == null)
                    sPrefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return sPrefs;
            }
        }
        public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out string v) ? v : defaultValue; }
        /// <summary>
        /// Every set writes the file at once, whereas Unity writes to disk only on Save or quit.
        /// </summary>
        public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
        public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs)); }
    }

    /// <summary>Reads Resources/ beside the assemblies: .txt gives a TextAsset, .png a Texture2D or a Sprite.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            if (sCache.TryGetValue(key, out Object o) && o) return o;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".txt") && type.IsAssignableFrom(typeof(TextAsset)))
                o = new TextAsset(File.ReadAllText(file + ".txt")) { name = name };
            else if (File.Exists(file + ".png"))
            {
                // This Sprite gets only a name and no texture, while a Sprite loaded by Unity
                // holds the image.
                if (type == typeof(Sprite)) o = new Sprite { name = name };
                else if (type.IsAssignableFrom(typeof(Texture2D)))
                {
                    var tex = new Texture2D(2, 2) { name = name };
                    tex.LoadImage(File.ReadAllBytes(file + ".png"));
                    o = tex;
                }
            }
            return o == null ? null : sCache[key] = o;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() { return text; }
    }

    public class Sprite : Object { }

    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        internal static readonly List<string> sPressed = new List<string>();
        /// <summary>The next GUILayout.Button(label) returns true once.</summary>
        public static void Press(string label) { sPressed.Add(label); }
        public static bool Button(string text, params GUILayoutOption[] options) { return sPressed.Remove(text); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
    }
}
