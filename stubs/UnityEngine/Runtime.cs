// Stand-in for the Unity engine (UnityEngine): Time, Debug, Application, PlayerPrefs, Screen, Camera,
// and the asset types (Sprite, AudioClip, TextAsset, Material) with AudioSource, which only keeps its state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The fixed frame length of the player, in seconds.</summary>
        public const float FrameLength = 0.05f;
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// Unity measures each frame's real length, but every frame here lasts FrameLength scaled
        /// by timeScale, so a timeScale of 0.5 always gives 0.025 seconds.
        /// </summary>
        public static float deltaTime { get { return FrameLength * timeScale; } }
        public static float unscaledDeltaTime { get { return FrameLength; } }
        /// <summary>
        /// A value set here is ignored and the getter stays at FrameLength, unlike Unity, where
        /// setting fixedDeltaTime changes the physics step.
        /// </summary>
        public static float fixedDeltaTime { get { return FrameLength; } set { } }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Advance() { time += deltaTime; realtimeSinceStartup += FrameLength; frameCount++; }
        internal static void Reset() { time = 0; realtimeSinceStartup = 0; frameCount = 0; timeScale = 1; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception e) { Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace); }
        private static void Write(LogType type, object message, string stack = "")
        {
            string text = message == null ? "Null" : message.ToString();
            if (Application.logToConsole) Console.Error.WriteLine("[" + type + "] " + text + Where(stack));
            Application.Log(text, stack, type);
        }

        /// <summary>The stack's top frame within the game's scripts (src/), as Unity's console shows where it was thrown.</summary>
        private static string Where(string stack)
        {
            Match at = Regex.Match(stack, @"at (.+?) in .*[\\/](src[\\/].+):line (\d+)");
            return at.Success ? "\n  " + at.Groups[1].Value + " (at " + at.Groups[2].Value.Replace('\\', '/') + ":" + at.Groups[3].Value + ")" : "";
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>Whether the log is echoed on standard error (the player's console).</summary>
        public static bool logToConsole = true;
        internal static void Log(string c, string s, LogType t) { logMessageReceived?.Invoke(c, s, t); }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static string dataPath { get { return Assets.Root; } }

        /// <summary>The save folder: CHAOSHEN_SAVE, or a folder in the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("CHAOSHEN_SAVE");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ChaoShen");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>A device's answer; this machine reports a local network.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>Unity's key/value store, kept as a JSON file in the save folder.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> data;
        private static string file;
        private static Dictionary<string, object> Data
        {
            get
            {
                string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (data == null || file != f)
                {
                    file = f;
                    data = File.Exists(f) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(f)) : new Dictionary<string, object>();
                }
                return data;
            }
        }
        private static void Set(string key, object v) { Data[key] = v; Save(); }
        public static void Save() { File.WriteAllText(file, JsonConvert.SerializeObject(Data)); }
        public static int GetInt(string key, int def = 0) { return Data.TryGetValue(key, out object v) ? Convert.ToInt32(v) : def; }
        public static string GetString(string key, string def = "") { return Data.TryGetValue(key, out object v) ? Convert.ToString(v) : def; }
        public static void SetInt(string key, int v) { Set(key, v); }
        public static void SetString(string key, string v) { Set(key, v); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080, while Unity reports the real window or display.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public class Camera : Behaviour
    {
        private static Camera m_main;
        public static Camera main { get { return m_main ?? (m_main = new GameObject("Main Camera").AddComponent<Camera>()); } }
        /// <summary>
        /// Both conversions give the point back unchanged, unlike Unity's camera, which projects
        /// through its view and the screen size.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Unity's isPlaying turns false once a clip that does not loop has finished, but here it
        /// stays true until Stop or Pause.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }
}
