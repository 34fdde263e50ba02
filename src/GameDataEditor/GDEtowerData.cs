/*
 * Holds one item of the "tower" schema as typed fields that are mirrored into GDEDataManager under
 * the item's key. The constructor registers the key, and each property setter writes a changed
 * value through to the manager, so the fields and the stored data stay in step. LoadFromDict first
 * reads values from an external dictionary. It then lets LoadFromSavedData replace them with what
 * the manager returns, using the dictionary values as fallbacks. The Reset_ methods and ResetAll
 * ask the manager to restore defaults and then re-read the fields. The clone methods copy all
 * seven values into a new item under a fresh GUID key.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    /// <summary>
    /// _key is not declared here; it comes from the base type and scopes every GDEDataManager call
    /// this class makes.
    /// </summary>
    public class GDEtowerData : IGDEData {

        /// <summary>
        /// These names serve both as entry keys inside dictionaries and as the per-item field names
        /// passed to GDEDataManager, so renaming one moves where that value is read and written.
        /// </summary>
        static string LevelKey = "Level";
        static string MaxLevelKey = "MaxLevel";
        static string CostFactorKey = "CostFactor";
        static string SpeedKey = "Speed";
        static string RentKey = "Rent";
        static string UnlockKey = "Unlock";
        static string CostBaseKey = "CostBase";

        /// <summary>
        /// Backing fields hold the working values; the load and reset methods assign them directly,
        /// bypassing the setters, so those paths make no Set call back to the manager.
        /// </summary>
        int _Level;
        int _MaxLevel;
        float _CostFactor;
        float _Speed;
        float _Rent;
        string _Unlock;
        string _CostBase;

        public GDEtowerData(string key) : base(key)
        {
            // ShallowClone's object initializer runs after this constructor, so its setter writes
            // go to a key that is already registered.
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        public int Level 
        {
            get { return _Level; }
            set {
                // Writes only on change: with _Level at 3, assigning 3 makes no manager call,
                // while assigning 4 stores 4 under "Level".
                if (_Level != value)
                {
                    _Level = value;
                    GDEDataManager.SetInt(_key, LevelKey, _Level);
                }
            }
        }

        public int MaxLevel 
        {
            get { return _MaxLevel; }
            set {
                if (_MaxLevel != value)
                {
                    _MaxLevel = value;
                    GDEDataManager.SetInt(_key, MaxLevelKey, _MaxLevel);
                }
            }
        }

        public float CostFactor 
        {
            get { return _CostFactor; }
            set {
                // Float inequality is exact, and NaN never equals itself, so assigning NaN
                // triggers a SetFloat on every assignment.
                if (_CostFactor != value)
                {
                    _CostFactor = value;
                    GDEDataManager.SetFloat(_key, CostFactorKey, _CostFactor);
                }
            }
        }

        public float Speed 
        {
            get { return _Speed; }
            set {
                if (_Speed != value)
                {
                    _Speed = value;
                    GDEDataManager.SetFloat(_key, SpeedKey, _Speed);
                }
            }
        }

        public float Rent 
        {
            get { return _Rent; }
            set {
                if (_Rent != value)
                {
                    _Rent = value;
                    GDEDataManager.SetFloat(_key, RentKey, _Rent);
                }
            }
        }

        public string Unlock 
        {
            get { return _Unlock; }
            set {
                // String != compares contents, so an equal but distinct string makes no manager
                // call, while null and "" count as different values.
                if (_Unlock != value)
                {
                    _Unlock = value;
                    GDEDataManager.SetString(_key, UnlockKey, _Unlock);
                }
            }
        }

        public string CostBase 
        {
            get { return _CostBase; }
            set {
                if (_CostBase != value)
                {
                    _CostBase = value;
                    GDEDataManager.SetString(_key, CostBaseKey, _CostBase);
                }
            }
        }

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // Tags the result with its schema name before the seven fields are merged in as their
            // own entries.
            dict.Add("_gdeSchema", "tower");
            dict.Merge(true, Level.ToGDEDict(LevelKey));
            dict.Merge(true, MaxLevel.ToGDEDict(MaxLevelKey));
            dict.Merge(true, CostFactor.ToGDEDict(CostFactorKey));
            dict.Merge(true, Speed.ToGDEDict(SpeedKey));
            dict.Merge(true, Rent.ToGDEDict(RentKey));
            dict.Merge(true, Unlock.ToGDEDict(UnlockKey));
            dict.Merge(true, CostBase.ToGDEDict(CostBaseKey));
            return dict;
        }

        /// <summary>
        /// Empty, since every field here is a plain int, float or string.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList) { }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // The key is set before either branch so LoadFromSavedData and any later setter use
            // it.
            _key = dataKey;
            // if dict is null, no external data loaded; just use saved data
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }
            // As out arguments, these assign each field whether or not its key is present, and the
            // values then become the fallbacks in LoadFromSavedData.
            dict.TryGetInt(LevelKey, out _Level);
            dict.TryGetInt(MaxLevelKey, out _MaxLevel);
            dict.TryGetFloat(CostFactorKey, out _CostFactor);
            dict.TryGetFloat(SpeedKey, out _Speed);
            dict.TryGetFloat(RentKey, out _Rent);
            dict.TryGetString(UnlockKey, out _Unlock);
            dict.TryGetString(CostBaseKey, out _CostBase);
            // Each Get call below receives the dictionary value as its third argument, so a stored
            // Level of 5 replaces a dictionary Level of 2, and the 2 remains only as the fallback.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _Level = GDEDataManager.GetInt(_key, LevelKey, _Level);
            _MaxLevel = GDEDataManager.GetInt(_key, MaxLevelKey, _MaxLevel);
            _CostFactor = GDEDataManager.GetFloat(_key, CostFactorKey, _CostFactor);
            _Speed = GDEDataManager.GetFloat(_key, SpeedKey, _Speed);
            _Rent = GDEDataManager.GetFloat(_key, RentKey, _Rent);
            _Unlock = GDEDataManager.GetString(_key, UnlockKey, _Unlock);
            _CostBase = GDEDataManager.GetString(_key, CostBaseKey, _CostBase);
        }

        public GDEtowerData ShallowClone()
        {            
            // A fresh GUID gives the clone its own key, so its stored values live apart from this
            // item's.
            var guid = System.Guid.NewGuid().ToString();
            // The initializer runs the setters after construction, so only values that differ from
            // the new object's defaults (0 or null) are written under the new key; a Level of 0,
            // for instance, makes no SetInt call.
            var newData = new GDEtowerData(guid){
                Level = Level,
                MaxLevel = MaxLevel,
                CostFactor = CostFactor,
                Speed = Speed,
                Rent = Rent,
                Unlock = Unlock,
                CostBase = CostBase
            };
            return newData;
        }

        public GDEtowerData DeepClone()
        {
            // Every field is an int, float or string, so the shallow copy already carries all the
            // data.
            var newData = ShallowClone();
            return newData;
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_Level()
        {
            // The manager restores the stored value first, and the field is refreshed from the
            // item dictionary afterwards, so the read sees the restored value.
            GDEDataManager.ResetToDefault(_key, LevelKey);
            GDEDataManager.Get(_key, out var dict);
            // Assigning the backing field directly means no SetInt write follows the reset.
            dict.TryGetInt(LevelKey, out _Level);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_MaxLevel()
        {
            GDEDataManager.ResetToDefault(_key, MaxLevelKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetInt(MaxLevelKey, out _MaxLevel);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_CostFactor()
        {
            GDEDataManager.ResetToDefault(_key, CostFactorKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetFloat(CostFactorKey, out _CostFactor);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_Speed()
        {
            GDEDataManager.ResetToDefault(_key, SpeedKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetFloat(SpeedKey, out _Speed);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_Rent()
        {
            GDEDataManager.ResetToDefault(_key, RentKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetFloat(RentKey, out _Rent);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_Unlock()
        {
            GDEDataManager.ResetToDefault(_key, UnlockKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetString(UnlockKey, out _Unlock);
        }

        // revert individual member variable to value that was initially loaded
        public void Reset_CostBase()
        {
            GDEDataManager.ResetToDefault(_key, CostBaseKey);
            GDEDataManager.Get(_key, out var dict);
            dict.TryGetString(CostBaseKey, out _CostBase);
        }
        // revert all member variables to their original values
        public void ResetAll()
        {
            // All seven keys are reset before the item dictionary is fetched, so the reload below
            // reads restored values only.
            GDEDataManager.ResetToDefault(_key, LevelKey);
            GDEDataManager.ResetToDefault(_key, MaxLevelKey);
            GDEDataManager.ResetToDefault(_key, UnlockKey);
            GDEDataManager.ResetToDefault(_key, CostBaseKey);
            GDEDataManager.ResetToDefault(_key, CostFactorKey);
            GDEDataManager.ResetToDefault(_key, SpeedKey);
            GDEDataManager.ResetToDefault(_key, RentKey);
            GDEDataManager.Get(_key, out var dict);
            // Goes through LoadFromDict, so the dictionary values are read and then passed through
            // LoadFromSavedData; a null dictionary takes the saved-data-only branch.
            LoadFromDict(_key, dict);
        }
    }
}
