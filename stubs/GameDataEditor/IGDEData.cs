// Stand-in for the GameDataEditor runtime: the base class of the generated GDE…Data classes.
using System.Collections.Generic;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        // Key of the item in the data file; field overrides are saved under it.
        protected string _key;

        public IGDEData(string key)
        {
            _key = key;
        }

        public abstract Dictionary<string, object> SaveToDict();
        public abstract void UpdateCustomItems(bool rebuildKeyList);
        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
        public abstract void LoadFromSavedData(string dataKey);
    }

    public static class IGDEDataExtensions
    {
        // The generated classes are named GDE<schema>Data, e.g. GDErevResearchData -> "revResearch".
        public static string SchemaName<T>(this T data) where T : IGDEData
        {
            return SchemaOf(data != null ? data.GetType() : typeof(T));
        }

        internal static string SchemaOf(System.Type type)
        {
            string name = type.Name;
            if (name.StartsWith("GDE")) name = name.Substring(3);
            if (name.EndsWith("Data")) name = name.Substring(0, name.Length - 4);
            return name;
        }
    }
}
