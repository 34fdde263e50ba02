/*
 * Wraps one "city" record, identified by a string key, as nine cached string fields that mirror
 * values held in GDEDataManager. Each setter updates its cached field and writes to the manager
 * only when the value actually changes, while the load methods copy values the other way, from a
 * dictionary or from the manager into the cache. LoadFromDict seeds the cache from a dictionary
 * and then always hands off to LoadFromSavedData, so manager reads come last. The reset methods
 * ask the manager to restore defaults and then re-read the record to refresh the cache. Clones get
 * a fresh GUID key, so they are separate records.
 */
using System.Collections.Generic;
using System;
using GameDataEditor;


namespace GameDataEditor
{
    public class GDEcityData : IGDEData
    {
        /// <summary>
        /// The base constructor runs first with the key. The registration call below then runs
        /// before any property setter can write, which ShallowClone depends on because its
        /// initializer setters run after this constructor returns.
        /// </summary>
        public GDEcityData(String key) : base(key) {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        //Property setters/getters for each field
        public string Category
        {
            get
            {
                return _Category;
            }
            set
            {
                // C# string inequality compares contents, so assigning the same text again makes
                // no SetString call. Changing between null and any string counts as a change. All
                // nine setters follow this pattern.
                if (_Category != value)
                {
                    _Category = value;
                    // The write goes to the record named by _key, which the load methods also
                    // reassign, so after a load, later writes target the loaded record.
                    GDEDataManager.SetString(_key, CategoryKey, _Category);
                }
            }
        }
        public string Cost
        {
            get
            {
                return _Cost;
            }
            set
            {
                if (_Cost != value)
                {
                    _Cost = value;
                    GDEDataManager.SetString(_key, CostKey, _Cost);
                }
            }
        }
        public string Currency
        {
            get
            {
                return _Currency;
            }
            set
            {
                if (_Currency != value)
                {
                    _Currency = value;
                    GDEDataManager.SetString(_key, CurrencyKey, _Currency);
                }
            }
        }
        public string MaxLevel
        {
            get
            {
                return _MaxLevel;
            }
            set
            {
                if (_MaxLevel != value)
                {
                    _MaxLevel = value;
                    GDEDataManager.SetString(_key, MaxLevelKey, _MaxLevel);
                }
            }
        }
        public string Bonus
        {
            get
            {
                return _Bonus;
            }
            set
            {
                if (_Bonus != value)
                {
                    _Bonus = value;
                    GDEDataManager.SetString(_key, BonusKey, _Bonus);
                }
            }
        }
        public string BonusString
        {
            get
            {
                return _BonusString;
            }
            set
            {
                if (_BonusString != value)
                {
                    _BonusString = value;
                    GDEDataManager.SetString(_key, BonusStringKey, _BonusString);
                }
            }
        }
        public string Conditions
        {
            get
            {
                return _Conditions;
            }
            set
            {
                if (_Conditions != value)
                {
                    _Conditions = value;
                    GDEDataManager.SetString(_key, ConditionsKey, _Conditions);
                }
            }
        }
        public string History
        {
            get
            {
                return _History;
            }
            set
            {
                if (_History != value)
                {
                    _History = value;
                    GDEDataManager.SetString(_key, HistoryKey, _History);
                }
            }
        }
        public string Graphic
        {
            get
            {
                return _Graphic;
            }
            set
            {
                if (_Graphic != value)
                {
                    _Graphic = value;
                    GDEDataManager.SetString(_key, GraphicKey, _Graphic);
                }
            }
        }

        //Save thyself.

        public override Dictionary<string, object> SaveToDict() {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // The schema tag goes in first, followed by one merged entry set per field, each under
            // the same key string that the setters and loaders use.
            dict.Add("_gdeSchema", "city");
            dict.Merge(Category.ToGDEDict(CategoryKey));
            dict.Merge(Cost.ToGDEDict(CostKey));
            dict.Merge(Currency.ToGDEDict(CurrencyKey));
            dict.Merge(MaxLevel.ToGDEDict(MaxLevelKey));
            dict.Merge(Bonus.ToGDEDict(BonusKey));
            dict.Merge(BonusString.ToGDEDict(BonusStringKey));
            dict.Merge(Conditions.ToGDEDict(ConditionsKey));
            dict.Merge(History.ToGDEDict(HistoryKey));
            dict.Merge(Graphic.ToGDEDict(GraphicKey));
            return dict;
        }

        /// <summary>
        /// Every field here is a plain string, so this body is empty and rebuildKeyList is ignored.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList) {
        }

        //Loads data -- use the passed-in dict if provided.  Otherwise go to the save file.
        public override void LoadFromDict (string dataKey, Dictionary<string, object> dict) {
            _key = dataKey;
            // With no dictionary, the load goes entirely through the manager, and the early return
            // skips the dictionary reads below.
            if (dict == null) {
                LoadFromSavedData(dataKey);
                return;
            }
            // These are out arguments, so each field is assigned by the call even when its key is
            // missing from dict. What it receives in that case is up to TryGetString.
            dict.TryGetString(CategoryKey, out _Category);
            dict.TryGetString(CostKey, out _Cost);
            dict.TryGetString(CurrencyKey, out _Currency);
            dict.TryGetString(MaxLevelKey, out _MaxLevel);
            dict.TryGetString(BonusKey, out _Bonus);
            dict.TryGetString(BonusStringKey, out _BonusString);
            dict.TryGetString(ConditionsKey, out _Conditions);
            dict.TryGetString(HistoryKey, out _History);
            dict.TryGetString(GraphicKey, out _Graphic);
            // This runs after the dictionary reads, so the values just taken from dict become the
            // third argument to each GetString call in LoadFromSavedData.
            LoadFromSavedData(dataKey);
        }

        //Loads Data
        public override void LoadFromSavedData(String dataKey) {
            // This method is also called directly, not only from LoadFromDict, so it sets the key
            // itself before reading.
            _key = dataKey;
            // Each field's current cached value is passed as the third argument. The first load on
            // a new instance passes null here.
            _Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
            _Cost = GDEDataManager.GetString(_key, CostKey, _Cost);
            _Currency = GDEDataManager.GetString(_key, CurrencyKey, _Currency);
            _MaxLevel = GDEDataManager.GetString(_key, MaxLevelKey, _MaxLevel);
            _Bonus = GDEDataManager.GetString(_key, BonusKey, _Bonus);
            _BonusString = GDEDataManager.GetString(_key, BonusStringKey, _BonusString);
            _Conditions = GDEDataManager.GetString(_key, ConditionsKey, _Conditions);
            _History = GDEDataManager.GetString(_key, HistoryKey, _History);
            _Graphic = GDEDataManager.GetString(_key, GraphicKey, _Graphic);
        }

        public GDEcityData ShallowClone() {
            // A new GUID string gives the clone its own record key, so later writes to the clone
            // never land on the source record.
            string rndKey = System.Guid.NewGuid().ToString();
            // The initializer assignments go through the property setters. For example, if
            // Category is "Farm", the clone's field starts as null, the values differ, and
            // SetString(rndKey, "Category", "Farm") is called. A null source field matches the
            // clone's null field, so nothing is written for it.
            return new GDEcityData(rndKey) {
                Category = Category,
                Cost = Cost,
                Currency = Currency,
                MaxLevel = MaxLevel,
                Bonus = Bonus,
                BonusString = BonusString,
                Conditions = Conditions,
                History = History,
                Graphic = Graphic,
            };
        }

        public GDEcityData DeepClone() {
            // Every field is an immutable string, so sharing the references gives the same result
            // as copying them. A deep clone therefore does nothing beyond the shallow one.
            GDEcityData newData = ShallowClone();
            return newData;
        }

        public void Reset_Category() {
            // The default is restored in the manager first. The record is then fetched again and
            // only this one field is re-read, leaving the other cached fields as they were. The
            // other Reset_ methods follow the same steps for their own field.
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CategoryKey, out _Category);
        }

        public void Reset_Cost() {
            GDEDataManager.ResetToDefault(_key, CostKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CostKey, out _Cost);
        }

        public void Reset_Currency() {
            GDEDataManager.ResetToDefault(_key, CurrencyKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CurrencyKey, out _Currency);
        }

        public void Reset_MaxLevel() {
            GDEDataManager.ResetToDefault(_key, MaxLevelKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(MaxLevelKey, out _MaxLevel);
        }

        public void Reset_Bonus() {
            GDEDataManager.ResetToDefault(_key, BonusKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(BonusKey, out _Bonus);
        }

        public void Reset_BonusString() {
            GDEDataManager.ResetToDefault(_key, BonusStringKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(BonusStringKey, out _BonusString);
        }

        public void Reset_Conditions() {
            GDEDataManager.ResetToDefault(_key, ConditionsKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(ConditionsKey, out _Conditions);
        }

        public void Reset_History() {
            GDEDataManager.ResetToDefault(_key, HistoryKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(HistoryKey, out _History);
        }

        public void Reset_Graphic() {
            GDEDataManager.ResetToDefault(_key, GraphicKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(GraphicKey, out _Graphic);
        }

        public void ResetAll() {
            // All nine fields are reset in the manager before any reading happens, so the single
            // reload below sees a fully reset record.
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            GDEDataManager.ResetToDefault(_key, CostKey);
            GDEDataManager.ResetToDefault(_key, CurrencyKey);
            GDEDataManager.ResetToDefault(_key, MaxLevelKey);
            GDEDataManager.ResetToDefault(_key, BonusKey);
            GDEDataManager.ResetToDefault(_key, BonusStringKey);
            GDEDataManager.ResetToDefault(_key, ConditionsKey);
            GDEDataManager.ResetToDefault(_key, HistoryKey);
            GDEDataManager.ResetToDefault(_key, GraphicKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Reloading through LoadFromDict refreshes every cached field from dict and then from
            // the manager. If Get leaves dict null, LoadFromDict falls back to LoadFromSavedData
            // alone.
            LoadFromDict(_key, dict);
        }
        //Cached data vars
        private string _Category;
        private string _Cost;
        private string _Currency;
        private string _MaxLevel;
        private string _Bonus;
        private string _BonusString;
        private string _Conditions;
        private string _History;
        private string _Graphic;

        //Field key strings - used for saving and loading
        private static string CategoryKey = "Category";
        private static string CostKey = "Cost";
        private static string CurrencyKey = "Currency";
        private static string MaxLevelKey = "MaxLevel";
        private static string BonusKey = "Bonus";
        private static string BonusStringKey = "BonusString";
        private static string ConditionsKey = "Conditions";
        private static string HistoryKey = "History";
        private static string GraphicKey = "Graphic";
    }
}
