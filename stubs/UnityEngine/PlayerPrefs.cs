// Stand-in for Unity's engine: PlayerPrefs, kept in PlayerPrefs.json in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";

        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_Store;
        static string s_Path;

        static Store Data
        {
            get
            {
                if (s_Store == null)
                {
                    s_Path = Path.Combine(Application.persistentDataPath, FileName);
                    s_Store = Load(s_Path);
                }
                return s_Store;
            }
        }

        static Store Load(string path)
        {
            if (!File.Exists(path))
            {
                return new Store();
            }
            try
            {
                Store s = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
                if (s != null)
                {
                    s.ints = s.ints ?? new Dictionary<string, int>();
                    s.strings = s.strings ?? new Dictionary<string, string>();
                    return s;
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + path + ": " + e.Message);
            }
            return new Store();
        }

        static void Remove(string key)
        {
            Store s = Data;
            s.ints.Remove(key);
            s.strings.Remove(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Data.ints[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.strings[key] = value ?? "";
        }

        /// <summary>Writes the file (when anything was loaded or set).</summary>
        public static void Save()
        {
            if (s_Store == null)
            {
                return;
            }
            // Nothing reaches disk until Save is called in this stub, while Unity also writes the
            // stored preferences to disk by itself when the application quits.
            Directory.CreateDirectory(Path.GetDirectoryName(s_Path));
            File.WriteAllText(s_Path, JsonSerializer.Serialize(s_Store, new JsonSerializerOptions { WriteIndented = true }));
        }

        internal static void DropCache()
        {
            s_Store = null;
            s_Path = null;
        }
    }
}
