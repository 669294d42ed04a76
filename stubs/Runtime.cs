// Stand-in for the engine's runtime services (time, input, screen, application, quality, saved
// preferences, logging), written from the calls the scripts in src/ make. Not the engine itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float frameDelta;
        internal static float fixedAccumulator;
        internal static bool inFixedStep;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            frameDelta = dt * timeScale;
            time += frameDelta;
        }

        internal static void Reset()
        {
            frameDelta = fixedAccumulator = 0; time = 0; frameCount = 0;
            timeScale = 1f; fixedDeltaTime = 0.02f; inFixedStep = false;
        }
    }

    public enum KeyCode { R, F1, F3 }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
        public static bool GetButtonDown(string button) => Host.buttonsDown.Contains(button);
        public static float GetAxisRaw(string axis) => Host.axes.TryGetValue(axis, out float v) ? v : 0f;
        public static bool GetMouseButtonDown(int button) => Host.mouseDown[button];
        public static bool GetMouseButtonUp(int button) => Host.mouseUp[button];
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, Windowed }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    public static class Screen
    {
        static FullScreenMode mode;
        public static int width { get; private set; }
        public static int height { get; private set; }
        /// <summary>The monitor's own size and refresh rate.</summary>
        public static Resolution currentResolution { get; set; }
        public static FullScreenMode fullScreenMode => mode;
        public static bool fullScreen
        {
            get => mode != FullScreenMode.Windowed;
            set => mode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
        }

        public static void SetResolution(int w, int h, bool full) => SetResolution(w, h, full ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed, 0);
        /// <summary>
        /// Unlike Unity, which applies a new resolution at the end of the frame and honours the
        /// refresh rate, this stub sets width and height at once and ignores preferredRefreshRate.
        /// </summary>
        public static void SetResolution(int w, int h, FullScreenMode fullscreenMode, int preferredRefreshRate)
        {
            width = w; height = h; mode = fullscreenMode;
        }

        internal static void Reset()
        {
            currentResolution = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
            width = 1280; height = 720; mode = FullScreenMode.Windowed;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string version = "1.0";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isFocused = true;
        public static bool isPlaying => true;

        public static void Quit()
        {
            Host.SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
            Host.quit = true;
        }

        internal static void Reset()
        {
            targetFrameRate = -1; version = "1.0"; platform = RuntimePlatform.LinuxPlayer; isFocused = true;
        }
    }

    public static class QualitySettings
    {
        static int level;
        /// <summary>The project's quality levels.</summary>
        public static string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int vSyncCount;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = Mathf.Clamp(index, 0, names.Length - 1);
        public static int GetQualityLevel() => level;

        internal static void Reset()
        {
            level = 0; vSyncCount = 1;
            names = new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        }
    }

    /// <summary>
    /// Unlike Unity's class, this stub stores only ints and floats and offers no SetString,
    /// GetString, or DeleteKey.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string file;

        /// <summary>Where Save writes and a new run reads; setting it starts a new run's preferences.</summary>
        public static string path
        {
            get => file;
            set
            {
                file = value;
                prefs.Clear();
                if (!File.Exists(file)) return;
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] p = line.Split('\t');
                    if (p.Length < 3) continue;
                    string key = Uri.UnescapeDataString(p[1]), text = Uri.UnescapeDataString(p[2]);
                    prefs[key] = p[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : (object)float.Parse(text, CultureInfo.InvariantCulture);
                }
            }
        }

        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();

        public static void Save()
        {
            File.WriteAllLines(file, prefs.Select(p =>
                (p.Value is int ? "i" : "f") + "\t" + Uri.EscapeDataString(p.Key) + "\t" +
                Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }

        internal static void Reset() => path = Path.Combine(Path.GetTempPath(), "standin-playerprefs.txt");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Handheld
    {
        public static void Vibrate() => Host.vibrations++;
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Host.allObjects.OfType<T>().Where(o => !o.destroyed).ToArray();
    }

    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type argument is dropped, so nothing here adds the required component the way
        /// Unity's AddComponent does.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
