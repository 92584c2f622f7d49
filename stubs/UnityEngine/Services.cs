// Stand-in for the Unity engine: Time, Debug, Screen, Application, Input, SystemInfo, QualitySettings, PlayerPrefs, WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal const double Frame = 1.0 / 60;
        internal static double t, ut;
        internal static bool inFixed;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
        // Inside FixedUpdate deltaTime is the fixed step, as in Unity.
        public static float deltaTime => inFixed ? fixedDeltaTime : (float)Frame * timeScale;
        public static float unscaledDeltaTime => (float)Frame;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time => (float)t;
    }

    public static class Debug
    {
        // Stand-in extra: how many LogError / LogException calls there were since the last EngineLoop.Reset.
        public static int ErrorCount;
        public static bool isDebugBuild => false;
        static string S(object m) => m?.ToString() ?? "Null";
        public static void Log(object message) => Console.Out.WriteLine(S(message));
        public static void LogError(object message) { ErrorCount++; Console.Out.WriteLine("[Error] " + S(message)); }
        // One line: the exception and the frame it came from.
        public static void LogException(Exception exception)
        {
            ErrorCount++;
            Console.Out.WriteLine("[Error] " + exception.GetType().Name + ": " + exception.Message + " " + exception.StackTrace?.Split('\n')[0].Trim());
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        public static int sleepTimeout { set { } }
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class QualitySettings { public static int vSyncCount { set { } } }
    public static class Input { public static bool multiTouchEnabled { set { } } }
    public static class SystemInfo { public static string deviceUniqueIdentifier => "0123456789abcdef0123456789abcdef"; }

    public enum ThreadPriority { Low = 0 }
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static int targetFrameRate { set { } }
        public static ThreadPriority backgroundLoadingPriority { set { } }
        public static string identifier => "com.example.unitgame";
        public static RuntimePlatform platform => RuntimePlatform.Android;
        // Sends OnApplicationQuit to every active MonoBehaviour; nothing else stops.
        public static void Quit() => EngineLoop.Send("OnApplicationQuit");
    }

    // One plain text file, a key a line: key TAB type letter (i, s) and value, with \ TAB and newlines escaped.
    // Path: $PLAYERPREFS_PATH, else PlayerPrefs.txt in the working folder. Every change writes the file.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> cache;
        static string path;

        static Dictionary<string, string> D
        {
            get
            {
                if (cache != null) return cache;
                cache = new();
                path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is { Length: > 0 } p ? p : "PlayerPrefs.txt";
                if (File.Exists(path))
                    foreach (var l in File.ReadAllLines(path))
                        if (l.IndexOf('\t') is var i and > 0) cache[Un(l[..i])] = Un(l[(i + 1)..]);
                return cache;
            }
        }
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Un(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
                if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
                else b.Append(s[i]);
            return b.ToString();
        }
        static void Set(string key, string v) { if (D.TryGetValue(key, out var o) && o == v) return; D[key] = v; Save(); }
        static string Get(string key, char type) => D.TryGetValue(key, out var v) && v[0] == type ? v[1..] : null;
        static string I(IFormattable v) => v.ToString(null, CultureInfo.InvariantCulture);

        public static bool HasKey(string key) => D.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is { } v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i" + I(value));
        public static void SetString(string key, string value) => Set(key, "s" + value);
        public static void Save()
        {
            var d = D;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, d.Select(kv => Esc(kv.Key) + "\t" + Esc(kv.Value)));
        }
    }

    public sealed class WWWForm
    {
        readonly List<string> fields = new();
        public void AddField(string fieldName, string value) => fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }

    // No network: a test sets Handler; its answer completes the request at once, a null answer never completes it.
    // Without a handler the request is done at once with empty text.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public static Func<string, WWWForm, string> Handler;
        public WWW(string url, WWWForm form)
        {
            if (Handler == null) isDone = true;
            else if (Handler(url, form) is { } answer) { isDone = true; text = answer; }
        }
        public bool isDone { get; private set; }
        public string text { get; private set; } = "";
        public override bool keepWaiting => !isDone;
        public void Dispose() { }
    }
}
