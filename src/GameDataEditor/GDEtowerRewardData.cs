/*
 * Holds one item of the "towerReward" schema: two ints and six strings, each mirrored into
 * GDEDataManager under the item's key. Constructing an item registers its key. After that, every
 * property setter that sees a changed value pushes it to the manager, which keeps field and store
 * in step. LoadFromDict takes external dictionary values first, then LoadFromSavedData asks the
 * manager for each field with that value as the fallback. The Reset_ methods and ResetAll restore
 * defaults in the manager and re-read the fields. ShallowClone and DeepClone copy all eight values
 * into a new item keyed by a fresh GUID.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    /// <summary>
    /// _key comes from the base type and is the item key passed to every GDEDataManager call here.
    /// </summary>
    public class GDEtowerRewardData : IGDEData {

        /// <summary>
        /// Key strings act as entry names in dictionaries and as per-item field names in the
        /// manager; Rent and Speed reuse the tower names but hold strings in this schema.
        /// </summary>
        static string LevelKey = "Level";
        static string CountKey = "Count";
        static string RentKey = "Rent";
        static string SpaceKey = "Space";
        static string SpeedKey = "Speed";
        static string KindKey = "Kind";
        static string ValueKey = "Value";
        static string ValueSumKey = "ValueSum";

        /// <summary>
        /// The six string fields stay null until a load or a setter assigns them.
        /// </summary>
        int _Level;
        int _Count;
        string _Rent;
        string _Space;
        string _Speed;
        string _Kind;
        string _Value;
        string _ValueSum;

        public GDEtowerRewardData(string key) : base(key)
        {
            // Registration happens before any setter can run, including those in ShallowClone's
            // initializer.
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Level 
        {
            get { return _Level; }
            set {
                if (_Level != value)
                {
                    _Level = value;
                    GDEDataManager.SetInt(_key, LevelKey, _Level);
                }
            }
        }

        public int Count 
        {
            get { return _Count; }
            set {
                // With _Count at 2, assigning 2 skips the manager entirely, while assigning 7
                // stores 7 under "Count".
                if (_Count != value)
                {
                    _Count = value;
                    GDEDataManager.SetInt(_key, CountKey, _Count);
                }
            }
        }

        public string Rent 
        {
            get { return _Rent; }
            set {
                // Because Rent is a string here, the change test compares contents and the value
                // is stored with SetString, not SetFloat as in the tower schema.
                if (_Rent != value)
                {
                    _Rent = value;
                    GDEDataManager.SetString(_key, RentKey, _Rent);
                }
            }
        }

        public string Space 
        {
            get { return _Space; }
            set {
                if (_Space != value)
                {
                    _Space = value;
                    GDEDataManager.SetString(_key, SpaceKey, _Space);
                }
            }
        }

        public string Speed 
        {
            get { return _Speed; }
            set {
                if (_Speed != value)
                {
                    _Speed = value;
                    GDEDataManager.SetString(_key, SpeedKey, _Speed);
                }
            }
        }

        public string Kind 
        {
            get { return _Kind; }
            set {
                if (_Kind != value)
                {
                    _Kind = value;
                    GDEDataManager.SetString(_key, KindKey, _Kind);
                }
            }
        }

        public string Value 
        {
            get { return _Value; }
            set {
                if (_Value != value)
                {
                    _Value = value;
                    GDEDataManager.SetString(_key, ValueKey, _Value);
                }
            }
        }

        public string ValueSum 
        {
            get { return _ValueSum; }
            set {
                if (_ValueSum != value)
                {
                    _ValueSum = value;
                    GDEDataManager.SetString(_key, ValueSumKey, _ValueSum);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // Marks the dictionary with this schema's name ahead of the field entries.
            dict.Add("_gdeSchema", "towerReward");
            // Fields are merged in declaration order, each contributing the entries its ToGDEDict
            // call builds under that field's key.
            dict.Merge(true, Level.ToGDEDict(LevelKey));
            dict.Merge(true, Count.ToGDEDict(CountKey));
            dict.Merge(true, Rent.ToGDEDict(RentKey));
            dict.Merge(true, Space.ToGDEDict(SpaceKey));
            dict.Merge(true, Speed.ToGDEDict(SpeedKey));
            dict.Merge(true, Kind.ToGDEDict(KindKey));
            dict.Merge(true, Value.ToGDEDict(ValueKey));
            dict.Merge(true, ValueSum.ToGDEDict(ValueSumKey));
            return dict;
        }

        /// <summary>
        /// Empty, since every field here is a plain int or string.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList) { }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // Setting the key first means both branches and any later setter address the same
            // item.
            _key = dataKey;
            // if dict is null, no external data loaded; just use saved data
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }
            // Each out argument overwrites its field even when the key is missing, leaving that
            // value as the fallback for the saved-data read below.
            dict.TryGetInt(LevelKey, out _Level);
            dict.TryGetInt(CountKey, out _Count);
            dict.TryGetString(RentKey, out _Rent);
            dict.TryGetString(SpaceKey, out _Space);
            dict.TryGetString(SpeedKey, out _Speed);
            dict.TryGetString(KindKey, out _Kind);
            dict.TryGetString(ValueKey, out _Value);
            dict.TryGetString(ValueSumKey, out _ValueSum);
            // Saved data takes precedence: a dictionary Kind of "a" survives only if the manager
            // returns it as the fallback, and a stored "b" replaces it.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // Level and Count go through GetInt, and the six others through GetString, matching
            // the field types.
            _Level = GDEDataManager.GetInt(_key, LevelKey, _Level);
            _Count = GDEDataManager.GetInt(_key, CountKey, _Count);
            _Rent = GDEDataManager.GetString(_key, RentKey, _Rent);
            _Space = GDEDataManager.GetString(_key, SpaceKey, _Space);
            _Speed = GDEDataManager.GetString(_key, SpeedKey, _Speed);
            _Kind = GDEDataManager.GetString(_key, KindKey, _Kind);
            _Value = GDEDataManager.GetString(_key, ValueKey, _Value);
            _ValueSum = GDEDataManager.GetString(_key, ValueSumKey, _ValueSum);
        }

        public GDEtowerRewardData ShallowClone()
        {            
            // The clone gets its own GUID key, so later changes to either item are stored
            // separately.
            var guid = System.Guid.NewGuid().ToString();
            // The setters in this initializer write only values that differ from the new object's
            // defaults, so null strings and zero ints are not sent to the manager.
            var newData = new GDEtowerRewardData(guid){
                Level = Level,
                Count = Count,
                Rent = Rent,
                Space = Space,
                Speed = Speed,
                Kind = Kind,
                Value = Value,
                ValueSum = ValueSum
            };
            return newData;
        }

        public GDEtowerRewardData DeepClone()
        {
            // With only ints and strings as fields, the shallow copy already holds everything, so
            // this returns it unchanged.
            var newData = ShallowClone();
            return newData;
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_Level()
        {
            // The reset runs before the read so the field picks up the restored value rather than
            // the one being replaced.
            GDEDataManager.ResetToDefault(_key, LevelKey);
            GDEDataManager.Get(_key, out var dict);
            // Writing the backing field directly keeps the reset from triggering a SetInt back to
            // the manager.
            dict.TryGetInt(LevelKey, out _Level);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_Count()
        {
            GDEDataManager.ResetToDefault(_key, CountKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetInt(CountKey, out _Count);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_Rent()
        {
            GDEDataManager.ResetToDefault(_key, RentKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetString(RentKey, out _Rent);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_Space()
        {
            GDEDataManager.ResetToDefault(_key, SpaceKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetString(SpaceKey, out _Space);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_Speed()
        {
            GDEDataManager.ResetToDefault(_key, SpeedKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetString(SpeedKey, out _Speed);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_Kind()
        {
            GDEDataManager.ResetToDefault(_key, KindKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetString(KindKey, out _Kind);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_Value()
        {
            GDEDataManager.ResetToDefault(_key, ValueKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetString(ValueKey, out _Value);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_ValueSum()
        {
            GDEDataManager.ResetToDefault(_key, ValueSumKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetString(ValueSumKey, out _ValueSum);
        }
        // revert all member variables to their original values
        public void ResetAll()
        {
            // Every key is reset before the single Get, so the dictionary handed to LoadFromDict
            // contains restored values only.
            GDEDataManager.ResetToDefault(_key, LevelKey);
            GDEDataManager.ResetToDefault(_key, CountKey);
            GDEDataManager.ResetToDefault(_key, RentKey);
            GDEDataManager.ResetToDefault(_key, SpaceKey);
            GDEDataManager.ResetToDefault(_key, SpeedKey);
            GDEDataManager.ResetToDefault(_key, KindKey);
            GDEDataManager.ResetToDefault(_key, ValueKey);
            GDEDataManager.ResetToDefault(_key, ValueSumKey);
            GDEDataManager.Get(_key, out var dict);
            // LoadFromDict re-reads all eight fields and then applies saved data; if the
            // dictionary is null it uses saved data alone.
            LoadFromDict(_key, dict);
        }
    }
}
