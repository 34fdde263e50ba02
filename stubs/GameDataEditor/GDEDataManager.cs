// Stand-in for the GameDataEditor runtime: GDEDataManager, which holds the items of the data file
// (defaults) and keeps each field a setter changes in PlayerPrefs under "<itemKey>_<field>".
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        // Data file layout: one JSON object, item key -> { "_gdeSchema": "<schema>", "<field>": value, ... }.
        // Items of a schema are listed in the order they appear in the file.
        static Dictionary<string, Dictionary<string, object>> items = new Dictionary<string, Dictionary<string, object>>();
        static List<string> itemOrder = new List<string>();

        // The data file is plain JSON; nothing here decrypts, so encrypted is not used.
        public static bool Init(string dataFilePath, bool encrypted = false)
        {
            TextAsset asset = Resources.Load<TextAsset>(dataFilePath);
            if (asset == null)
            {
                Debug.LogError("GDEDataManager: data file not found: " + dataFilePath);
                return false;
            }
            items = new Dictionary<string, Dictionary<string, object>>();
            itemOrder = new List<string>();
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(asset.text))
                {
                    foreach (JsonProperty item in doc.RootElement.EnumerateObject())
                    {
                        var fields = ToPlain(item.Value) as Dictionary<string, object>;
                        if (fields == null) continue;
                        items[item.Name] = fields;
                        itemOrder.Add(item.Name);
                    }
                }
            }
            catch (JsonException e)
            {
                Debug.LogError("GDEDataManager: bad data file: " + e.Message);
                return false;
            }
            return true;
        }

        static object ToPlain(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number:
                    int i;
                    if (e.TryGetInt32(out i)) return i;
                    return e.GetDouble();
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray()) list.Add(ToPlain(x));
                    return list;
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = ToPlain(p.Value);
                    return dict;
                default: return null;
            }
        }

        // The item's default fields as in the data file (null when the file has no such item).
        public static bool Get(string key, out Dictionary<string, object> data)
        {
            if (key != null && items.TryGetValue(key, out data)) return true;
            data = null;
            return false;
        }

        // Items are listed from the data file; one made at runtime (a clone, a wallet entry) has no
        // defaults and keeps only what its setters save, so there is nothing to record here.
        public static void RegisterItem(string schema, string key)
        {
        }

        // A fresh T for every item of T's schema in the data file, in file order, each with its saved changes applied.
        public static List<T> GetAllItems<T>() where T : IGDEData
        {
            string schema = IGDEDataExtensions.SchemaOf(typeof(T));
            var result = new List<T>();
            foreach (string key in itemOrder)
            {
                object tag;
                if (!items[key].TryGetValue("_gdeSchema", out tag) || (tag as string) != schema) continue;
                T data = (T)Activator.CreateInstance(typeof(T), key);
                data.LoadFromDict(key, items[key]);
                result.Add(data);
            }
            return result;
        }

        static string PrefKey(string key, string field)
        {
            return key + "_" + field;
        }

        public static string GetString(string key, string field, string defaultVal)
        {
            return PlayerPrefs.GetString(PrefKey(key, field), defaultVal);
        }

        public static int GetInt(string key, string field, int defaultVal)
        {
            return PlayerPrefs.GetInt(PrefKey(key, field), defaultVal);
        }

        public static float GetFloat(string key, string field, float defaultVal)
        {
            return PlayerPrefs.GetFloat(PrefKey(key, field), defaultVal);
        }

        public static bool GetBool(string key, string field, bool defaultVal)
        {
            return PlayerPrefs.GetInt(PrefKey(key, field), defaultVal ? 1 : 0) != 0;
        }

        public static void SetString(string key, string field, string value)
        {
            PlayerPrefs.SetString(PrefKey(key, field), value ?? string.Empty);
        }

        public static void SetInt(string key, string field, int value)
        {
            PlayerPrefs.SetInt(PrefKey(key, field), value);
        }

        public static void SetFloat(string key, string field, float value)
        {
            PlayerPrefs.SetFloat(PrefKey(key, field), value);
        }

        public static void SetBool(string key, string field, bool value)
        {
            PlayerPrefs.SetInt(PrefKey(key, field), value ? 1 : 0);
        }

        // Drops the saved change, so the field reads its data-file default again.
        public static void ResetToDefault(string key, string field)
        {
            PlayerPrefs.DeleteKey(PrefKey(key, field));
        }
    }
}
