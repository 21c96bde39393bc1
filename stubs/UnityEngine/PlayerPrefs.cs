// Stand-in for the Unity engine (not rebuilt): PlayerPrefs, kept in playerprefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>File layout: one dictionary per value type; a key lives in at most one of them.</summary>
        internal sealed class Store
        {
            public Dictionary<string, string> strings = new Dictionary<string, string>();
            public Dictionary<string, int> ints = new Dictionary<string, int>();
        }

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true, WriteIndented = true,
        };
        static Store store;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        /// <summary>Loaded lazily, and again whenever persistentDataPath changed since the last load.</summary>
        static Store Data
        {
            get
            {
                if (store != null && loadedFrom == Application.persistentDataPath) return store;
                loadedFrom = Application.persistentDataPath;
                try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), Options) : null; }
                catch (JsonException e) { Debug.LogWarning("PlayerPrefs: unreadable " + FilePath + ": " + e.Message); store = null; }
                return store ??= new Store();
            }
        }

        /// <summary>
        /// Each Set here writes the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save is called or the player quits normally.
        /// </summary>
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; Save(); }
        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }

        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out var v) ? v : defaultValue;

        public static bool HasKey(string key) => Data.strings.ContainsKey(key) || Data.ints.ContainsKey(key);

        internal static void Save()
        {
            var data = Data;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(data, Options));
        }

        static void Remove(string key) { Data.strings.Remove(key); Data.ints.Remove(key); }
    }
}
