// Stand-in for Unity's PlayerPrefs: saved values kept in a file, so a later start finds them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "bgun", "PlayerPrefs.txt");
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs => prefs ??= Load();

        static Dictionary<string, object> Load()
        {
            var loaded = new Dictionary<string, object>();
            foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                var p = line.Split('\t', 3);
                loaded[p[0]] = p[1] == "int" ? int.Parse(p[2]) : p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
            }
            return loaded;
        }

        /// <summary>
        /// Rewrites the whole file on every set. Unity keeps changes in memory until quit or
        /// PlayerPrefs.Save.
        /// </summary>
        static void Set(string key, object value)
        {
            Prefs[key] = value;
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key)
        {
            return Prefs.GetValueOrDefault(key) is int i ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return Prefs.GetValueOrDefault(key) is float f ? f : 0;
        }

        public static string GetString(string key)
        {
            return Prefs.GetValueOrDefault(key) as string ?? "";
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }
    }
}
