// Stand-in for Unity's PlayerPrefs: the keys live in a plain text file, PlayerPrefs.txt, one
// "key=value" a line, in the folder the program starts in, so a second start sees what the first
// saved and a user can read it, or write a save, before a start. Numbers use the invariant culture.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly string file = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Write(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Read().TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void DeleteAll() { File.Delete(file); }

        private static Dictionary<string, string> Read()
        {
            Dictionary<string, string> keys = new Dictionary<string, string>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                        keys[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            return keys;
        }

        private static void Write(string key, string value)
        {
            Dictionary<string, string> keys = Read();
            keys[key] = value;
            File.WriteAllLines(file, keys.Select(k => k.Key + "=" + k.Value));
        }
    }
}
