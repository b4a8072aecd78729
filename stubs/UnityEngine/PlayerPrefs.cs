// Stand-in for UnityEngine's PlayerPrefs (the engine is not available here): a typed key/value store kept in
// memory and written to "PlayerPrefs.txt" (one "type<TAB>key<TAB>value" line per key, \t \n \r \\ escaped).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static string file;
        static bool dirty;

        internal static void Use(string path) { file = path; data = null; dirty = false; }

        static Dictionary<string, object> D
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                file ??= Path.Combine(Environment.CurrentDirectory, "PlayerPrefs.txt");
                if (!File.Exists(file)) return data;
                foreach (var line in File.ReadAllLines(file))
                {
                    var p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string k = Unescape(p[1]), v = Unescape(p[2]);
                    data[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                }
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        static void Set(string key, object value) { D[key] = value; dirty = true; }
        public static bool HasKey(string key) => D.ContainsKey(key);

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in D)
            {
                string t = kv.Value is int ? "i" : "s";
                string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            var dir = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(file, sb.ToString());
            dirty = false;
        }
        /// <summary>
        /// Unity also writes unsaved prefs when the application quits; here changes reach the file
        /// only through Save or this call.
        /// </summary>
        internal static void Flush() { if (dirty) Save(); }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
