// Stand-in for UnityEngine's PlayerPrefs (the real engine is not here): saved ints and strings,
// kept in the file PlayerPrefs.txt in the engine's data folder (Engine.DataDir) so they last between
// runs. Every change is written through at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public partial class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        static string s_File;

        internal static void Load(string dir)
        {
            s_Values.Clear();
            s_File = dir == null ? null : Path.Combine(dir, "PlayerPrefs.txt");
            if (s_File == null || !File.Exists(s_File)) return;
            foreach (string line in File.ReadAllLines(s_File, Encoding.UTF8))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), val = Unescape(p[2]);
                if (p[0] == "i" && int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) s_Values[key] = i;
                else if (p[0] == "s") s_Values[key] = val;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            if (s_Values.TryGetValue(key, out object old) && old.Equals(value)) return;
            s_Values[key] = value;
            // Unlike Unity, which keeps changes in memory until Save is called or the application
            // quits, every changed value here rewrites the whole file at once; setting a key to
            // the value it already holds writes nothing.
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key, int defaultValue)
        {
            return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }

        public static void Save()
        {
            if (s_File == null) return;
            var sb = new StringBuilder();
            foreach (var kv in s_Values)
            {
                string type = kv.Value is int ? "i" : "s";
                string val = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(s_File));
            File.WriteAllText(s_File, sb.ToString(), new UTF8Encoding(false));
        }
    }
}
