// Stand-in for UnityEngine.PlayerPrefs: int, float and string stores kept in one JSON file, named by the
// environment variable GAME_PREFS (default playerprefs.json beside the program). Reload() re-reads the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            WriteIndented = true, NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals
        };

        internal static string FilePath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("GAME_PREFS");
                return string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "playerprefs.json") : p;
            }
        }

        static Store S { get { if (store == null) Reload(); return store; } }

        /// <summary>
        /// Unity has no such call. This one throws away every Set made since the last Save and
        /// reads the file again, and a file that holds the JSON literal null gives empty stores.
        /// </summary>
        public static void Reload()
        {
            var path = FilePath;
            store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options) ?? new Store() : new Store();
        }
        public static void Save()
        {
            var path = FilePath;
            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(path, JsonSerializer.Serialize(S, options));
        }

        // Each key lives in one store at a time, as in Unity.
        static void Clear(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }

        public static void SetInt(string key, int value) { Clear(key); S.ints[key] = value; }
        public static void SetFloat(string key, float value) { Clear(key); S.floats[key] = value; }
        public static void SetString(string key, string value) { Clear(key); S.strings[key] = value ?? ""; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return S.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { float v; return S.floats.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return S.strings.TryGetValue(key, out v) ? v : defaultValue; }
        public static bool HasKey(string key) { return S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Clear(key); }
        public static void DeleteAll() { S.ints.Clear(); S.floats.Clear(); S.strings.Clear(); }
    }
}
