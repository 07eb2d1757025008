// Stand-in for the Unity engine's platform parts: PlayerPrefs in a key=value text file, plain
// screen, device and application values the host sets, and recorded quit and URL requests.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        /// <summary>The host's settings file; its values are read at once, and written on each set.</summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                    values[line.Substring(0, line.IndexOf('='))] = int.Parse(line.Substring(line.IndexOf('=') + 1));
        }

        public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }

        /// <summary>Written to the file at once; a changed value is reported.</summary>
        public static void SetInt(string key, int value)
        {
            if (!values.TryGetValue(key, out int old) || old != value)
                Engine.Say("prefs " + key + " = " + value);
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Screen
    {
        public static int width = 960, height = 640;
    }

    public static class SystemInfo
    {
        public static int processorCount = 2;
    }

    public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPhone4 }

    public static class iPhoneSettings
    {
        public static iPhoneGeneration generation = iPhoneGeneration.iPhone4;
    }

    public static class iPhoneKeyboard
    {
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
    }

    public static class Application
    {
        public static bool isEditor;
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
            Engine.Say("quit");
        }

        public static void OpenURL(string url) { Engine.Say("open " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
