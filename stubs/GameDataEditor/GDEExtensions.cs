// Stand-in for the GameDataEditor runtime: dictionary and list helpers the generated classes call.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameDataEditor
{
    public static class GDEDictionaryExtensions
    {
        // Each TryGet leaves the type's default in value when the dict or the field is missing.
        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            value = null;
            object raw;
            if (dict == null || !dict.TryGetValue(key, out raw) || raw == null) return false;
            value = raw as string ?? Convert.ToString(raw, CultureInfo.InvariantCulture);
            return true;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            value = 0;
            object raw;
            if (dict == null || !dict.TryGetValue(key, out raw) || raw == null) return false;
            try { value = Convert.ToInt32(raw, CultureInfo.InvariantCulture); return true; }
            catch (Exception) { return false; }
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            value = 0f;
            object raw;
            if (dict == null || !dict.TryGetValue(key, out raw) || raw == null) return false;
            try { value = Convert.ToSingle(raw, CultureInfo.InvariantCulture); return true; }
            catch (Exception) { return false; }
        }

        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
        {
            value = false;
            object raw;
            if (dict == null || !dict.TryGetValue(key, out raw) || raw == null) return false;
            if (raw is bool) { value = (bool)raw; return true; }
            if (raw is string) return bool.TryParse((string)raw, out value);
            try { value = Convert.ToDouble(raw, CultureInfo.InvariantCulture) != 0; return true; }
            catch (Exception) { return false; }
        }

        // Copies the entries of others into dict; an existing key is replaced only when overwrite is true.
        public static void Merge(this Dictionary<string, object> dict, bool overwrite, params Dictionary<string, object>[] others)
        {
            if (others == null) return;
            foreach (var other in others)
            {
                if (other == null) continue;
                foreach (var pair in other)
                {
                    if (overwrite || !dict.ContainsKey(pair.Key)) dict[pair.Key] = pair.Value;
                }
            }
        }

        public static void Merge(this Dictionary<string, object> dict, params Dictionary<string, object>[] others)
        {
            dict.Merge(false, others);
        }

        public static void Merge(this Dictionary<string, object> dict, Dictionary<string, object> other, bool overwrite)
        {
            dict.Merge(overwrite, new Dictionary<string, object>[] { other });
        }

        public static Dictionary<string, object> ToGDEDict(this string value, string key)
        {
            return new Dictionary<string, object> { { key, value } };
        }

        public static Dictionary<string, object> ToGDEDict(this int value, string key)
        {
            return new Dictionary<string, object> { { key, value } };
        }

        public static Dictionary<string, object> ToGDEDict(this float value, string key)
        {
            return new Dictionary<string, object> { { key, value } };
        }

        public static Dictionary<string, object> ToGDEDict(this bool value, string key)
        {
            return new Dictionary<string, object> { { key, value } };
        }
    }

    public static class ListExtensions
    {
        // A new list with the same elements, so callers can remove from the copy and keep the original.
        public static List<T> DeepCopy<T>(this List<T> list)
        {
            return list == null ? null : new List<T>(list);
        }
    }
}
