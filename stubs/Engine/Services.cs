// Stand-in for the Unity engine's services (PlayerPrefs, Application, Screen, settings, Debug, ScreenCapture, Gizmos).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    // Values live in memory; Save (and Application.Quit) writes them to <folder>/PlayerPrefs.txt, one
    // "type<TAB>key<TAB>value" line each (i int, s string; tab, newline and backslash escaped).
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private static string _file;

        internal static string Folder { get; private set; }

        internal static void ResetAll(string folder)
        {
            Use(folder);
            _values.Clear();
            if (!File.Exists(_file))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(_file))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3)
                {
                    continue;
                }
                string key = Unescape(p[1]), v = Unescape(p[2]);
                _values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { _values[key] = value; }
        public static void SetString(string key, string value) { _values[key] = value ?? ""; }

        private static void Use(string folder)
        {
            Folder = folder ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            _file = Path.Combine(Folder, "PlayerPrefs.txt");
        }

        public static void Save()
        {
            // A process that never called ResetAll saves to a new random temporary folder, while
            // Unity keeps prefs in one per-application platform store.
            if (_file == null)
            {
                Use(null);
            }
            var sb = new StringBuilder();
            foreach (var kv in _values)
            {
                string type = kv.Value is int ? "i" : "s";
                string value = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(_file, sb.ToString());
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    c = n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Only five languages, numbered from 0 in this order, so their integer values differ from
    /// those of Unity's SystemLanguage.
    /// </summary>
    public enum SystemLanguage
    {
        Belarusian,
        English,
        German,
        Russian,
        Ukrainian
    }

    public static class Application
    {
        // The phone's browser: every opened URL, in order.
        public static List<string> OpenedUrls = new List<string>();

        /// <summary>
        /// Settable here, defaulting to English, while in Unity it is read-only and reports the
        /// device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        // -1 as in the engine: unset (the loop then runs at 30 frames a second).
        public static int targetFrameRate { get; set; } = -1;

        public static bool isPlaying { get { return true; } }

        internal static bool QuitRequested;

        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Console.WriteLine("[url] " + url);
        }

        // Prefs are written on quit, as the engine does.
        public static void Quit()
        {
            QuitRequested = true;
            PlayerPrefs.Save();
        }

        internal static void ResetAll()
        {
            OpenedUrls.Clear();
            QuitRequested = false;
            systemLanguage = SystemLanguage.English;
            targetFrameRate = -1;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable, with a fixed 480 by 800 portrait default, while Unity's Screen.width and
        /// height are read-only and report the real display.
        /// </summary>
        public static int width { get; set; } = 480;
        public static int height { get; set; } = 800;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        internal static void ResetAll()
        {
            width = 480;
            height = 800;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    // No renderer: the capture is a black PNG of the screen size, written at once (the engine waits
    // for the end of the frame). A missing folder is created here, where the engine would log an error.
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            // A relative name resolves against the process's current directory, not the app's
            // persistent data folder that Unity uses on mobile platforms.
            string dir = Path.GetDirectoryName(Path.GetFullPath(filename));
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(filename, BlankPng(Screen.width, Screen.height));
        }

        internal static byte[] BlankPng(int width, int height)
        {
            var ms = new MemoryStream();
            ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, (uint)width);
            BigEndian(ihdr, 4, (uint)height);
            ihdr[8] = 8;  // bit depth
            ihdr[9] = 2;  // RGB
            Chunk(ms, "IHDR", ihdr);
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + width * 3]; // filter byte 0, then black pixels
                for (int y = 0; y < height; y++)
                {
                    z.Write(row);
                }
            }
            Chunk(ms, "IDAT", raw.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            crc = Crc(crc, head, 4, 4);
            crc = Crc(crc, data, 0, data.Length) ^ 0xFFFFFFFF;
            var tail = new byte[4];
            BigEndian(tail, 0, crc);
            s.Write(tail);
        }

        private static uint Crc(uint crc, byte[] data, int start, int count)
        {
            for (int i = start; i < start + count; i++)
            {
                crc ^= data[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            return crc;
        }

        private static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }
    }

    // Editor-only drawing: the engine never calls OnDrawGizmos in a player, so these draw nothing.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
