// Stand-in for the Anti-Cheat Toolkit's ObscuredTypes: the values are held as they are and the
// prefs are kept per key, in a file that the host names or in memory only. Nothing is encrypted.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// The CryptoKey is never read here; in the toolkit it is the key that the stored prefs are
    /// encrypted with.
    /// </summary>
    public struct ObscuredInt
    {
        private int value;
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }
        public static implicit operator int(ObscuredInt value) { return value.value; }
        public override string ToString() { return value.ToString(); }
    }

    public struct ObscuredFloat
    {
        private float value;
        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat { value = value }; }
        public static implicit operator float(ObscuredFloat value) { return value.value; }
        public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
    }

    public static class ObscuredPrefs
    {
        public static string CryptoKey;
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        // For the host: keep the prefs in this file (null: in memory only), starting from what it holds.
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        static void Put(string key, string value)
        {
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(file, lines);
        }

        static string Get(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        public static void SetInt(string key, int value) { Put(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Put(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Put(key, value); }
        public static void SetBool(string key, bool value) { Put(key, value ? "1" : "0"); }

        public static int GetInt(string key) { int v; return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; }
        public static float GetFloat(string key) { float v; return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f; }
        public static string GetString(string key) { return Get(key) ?? ""; }
        public static bool GetBool(string key) { return Get(key) == "1"; }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }
    }
}
