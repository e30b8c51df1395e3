// Part of the stand-in for the Unity engine (a plain stand-in: renders nothing, plays no sound).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // Kept in memory and in "prefs.txt" in persistentDataPath, rewritten on every change.
    // One line per key: key<TAB>int|float|string<TAB>value (backslash escapes for \, tab, CR, LF).
    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds typed preference values in an ordinally sorted dictionary and mirrors them to a
        /// tab-separated text file, which Load reads back in.
        /// </summary>
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        static string FilePath => string.IsNullOrEmpty(Application.persistentDataPath) ? null : Path.Combine(Application.persistentDataPath, "prefs.txt");

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }

        static void Set(string key, object value) { values[key] = value; Save(); }

        public static void Save()
        {
            var path = FilePath;
            // With no persistentDataPath the values live only in memory, unlike Unity, which keeps
            // them between sessions.
            if (path == null) return;
            var sb = new StringBuilder();
            foreach (var kv in values)
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                string text = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                            : kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : Escape((string)kv.Value);
                sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(text).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, sb.ToString());
        }

        internal static void Load()
        {
            values.Clear();
            var path = FilePath;
            if (path == null || !File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3) continue;
                var key = Unescape(parts[0]);
                var inv = CultureInfo.InvariantCulture;
                if (parts[1] == "int" && int.TryParse(parts[2], NumberStyles.Integer, inv, out int i)) values[key] = i;
                else if (parts[1] == "float" && float.TryParse(parts[2], NumberStyles.Float, inv, out float f)) values[key] = f;
                else if (parts[1] == "string") values[key] = Unescape(parts[2]);
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

        static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
