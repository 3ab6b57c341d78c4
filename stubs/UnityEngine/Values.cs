// Stand-in for the Unity engine's value types and static services: vectors, colours, Random,
// Time, Input (set by the host for each frame), Debug, Application, SystemInfo, Screen, Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color yellow { get { return new Color(1f, 0.92f, 0.016f); } }
        public static Color cyan { get { return new Color(0f, 1f, 1f); } }
    }

    public static class Random
    {
        static System.Random rnd = new System.Random();
        public static void InitState(int seed) { rnd = new System.Random(seed); }
        public static int Range(int min, int max) { return rnd.Next(min, max); }
        /// <summary>
        /// Never returns max, since NextDouble stays below 1; Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// A fixed 1/60 second, whatever time a frame takes; Unity measures each frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum KeyCode { Escape, LeftShift }

    public static class Input
    {
        // Set by the host before a frame; touches, presses and releases last that one frame.
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<string> keysDown = new HashSet<string>(), keysHeld = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool mouseDown, mouseHeld, mouseUp;

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(string name) { return keysDown.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key.ToString().ToLowerInvariant()) || GetKeyDown(key); }
        /// <summary>
        /// The button index is ignored, so every button reads the same flags; Unity keeps the
        /// buttons apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return mouseDown; }
        public static bool GetMouseButton(int button) { return mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return mouseUp; }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

        internal static void EndFrame()
        {
            touches.Clear();
            keysDown.Clear();
            mouseDown = mouseUp = false;
        }

        internal static void Clear()
        {
            EndFrame();
            keysHeld.Clear();
            axes.Clear();
            mouseHeld = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum SystemLanguage { English, Korean }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // From the machine's network; the host or a test may set it.
        public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable()
            ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        public static bool quitRequested;

        public static SystemLanguage systemLanguage
        {
            // Any language other than Korean reads as English; Unity reports many more languages.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English; }
        }

        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
        /// <summary>
        /// Only records the request; Unity closes the running player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine's name, not the per-device identifier that Unity reports.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size; Unity reports the real screen.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // For the host (prefabs) or a test (a text asset): an asset under a Resources path.
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject) World.Detach((GameObject)asset);
        }

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }

        // A text asset not registered is read from Resources/<path>.xml beside the program.
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            if (assets.ContainsKey(path) || typeof(T) != typeof(TextAsset) || !File.Exists(file)) return Load(path) as T;
            return new TextAsset(File.ReadAllText(file)) as T;
        }

        /// <summary>
        /// Frees nothing and returns nothing, where Unity returns an operation that unloads unused
        /// assets.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}
