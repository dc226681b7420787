// Stand-in for the Unity engine's device side: PlayerPrefs (in memory, and in a plain text file when
// the host names one), Application, Handheld, Debug, Gizmos. What a player hears or feels, or what
// leaves the app, is one line of the device log (Engine.Log).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        internal static void Open(string path)
        {
            values.Clear();
            file = path;
            if (file == null || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int tab = line.LastIndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
            }
        }

        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Quit = true;
            Engine.Device("quit");
        }

        public static void OpenURL(string url) => Engine.Device("open url " + url);
    }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Device("vibrate");
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);
        public static void LogWarning(object message) => System.Console.Error.WriteLine(message);
    }

    /// <summary>Editor drawing: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
