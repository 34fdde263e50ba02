/*
 * Holds one revCitymapProgress record of four ints and a string, kept in step with GDEDataManager
 * under the record's key. The constructor registers the key, and each setter writes a changed
 * value to the manager. LoadFromDict reads a dictionary and then lets LoadFromSavedData lay stored
 * values over it. Each Reset_ method resets one stored value and pulls it back into its field;
 * ResetAll resets all five and reloads.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDErevCitymapProgressData : IGDEData
    {
        /// <summary>
        /// Registers key under this type's schema name once the base constructor has run;
        /// ShallowClone also goes through here.
        /// </summary>
        public GDErevCitymapProgressData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        /// <summary>
        /// Reward, Step, Basis and Factor are plain ints, each stored under its own static key
        /// string, which SaveToDict and LoadFromDict also use.
        /// </summary>
        private static string RewardKey = "Reward";
        private int _Reward;
        public int Reward
        {
            get { return _Reward; }
            set
            {
                // A write happens only on change: setting Step to 3 when it is already 3 makes no
                // SetInt call.
                if (_Reward != value)
                {
                    _Reward = value;
                    GDEDataManager.SetInt(_key, RewardKey, _Reward);
                }
            }
        }

        private static string StepKey = "Step";
        private int _Step;
        public int Step
        {
            get { return _Step; }
            set
            {
                if (_Step != value)
                {
                    _Step = value;
                    GDEDataManager.SetInt(_key, StepKey, _Step);
                }
            }
        }

        private static string BasisKey = "Basis";
        private int _Basis;
        public int Basis
        {
            get { return _Basis; }
            set
            {
                if (_Basis != value)
                {
                    _Basis = value;
                    GDEDataManager.SetInt(_key, BasisKey, _Basis);
                }
            }
        }

        private static string FactorKey = "Factor";
        private int _Factor;
        public int Factor
        {
            get { return _Factor; }
            set
            {
                if (_Factor != value)
                {
                    _Factor = value;
                    GDEDataManager.SetInt(_key, FactorKey, _Factor);
                }
            }
        }

        private static string TypeKey = "Type";
        private string _Type;
        public string Type
        {
            get { return _Type; }
            set
            {
                if (_Type != value)
                {
                    _Type = value;
                    GDEDataManager.SetString(_key, TypeKey, _Type);
                }
            }
        }

        /// <summary>
        /// Tags the dictionary with the schema name under "_gdeSchema" and merges in the five
        /// fields under the key strings LoadFromDict reads back.
        /// </summary>
        public override Dictionary<string, object> SaveToDict ()
        {
            Dictionary<string, object> dict = new Dictionary<string, object> ();
            dict.Add ("_gdeSchema", "revCitymapProgress");
            dict.Merge (true, Reward.ToGDEDict (RewardKey),
                Step.ToGDEDict (StepKey),
                Basis.ToGDEDict (BasisKey),
                Factor.ToGDEDict (FactorKey),
                Type.ToGDEDict (TypeKey));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {}

        /// <summary>
        /// _key is set first because the later lookups depend on it. With a null dict the fields
        /// keep their values; otherwise each out argument is assigned by its TryGet call.
        /// </summary>
        public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict != null)
            {
                dict.TryGetInt (RewardKey, out _Reward);
                dict.TryGetInt (StepKey, out _Step);
                dict.TryGetInt (BasisKey, out _Basis);
                dict.TryGetInt (FactorKey, out _Factor);
                dict.TryGetString (TypeKey, out _Type);
            }

            // Runs even when dict is null; the dictionary values become fallbacks that stored
            // values replace.
            LoadFromSavedData (dataKey);
        }

        /// <summary>
        /// Each Get call receives the current field as its fallback, and its return value
        /// overwrites the field.
        /// </summary>
        public override void LoadFromSavedData (string dataKey)
        {
            _key = dataKey;
            _Reward = GDEDataManager.GetInt (_key, RewardKey, _Reward);
            _Step = GDEDataManager.GetInt (_key, StepKey, _Step);
            _Basis = GDEDataManager.GetInt (_key, BasisKey, _Basis);
            _Factor = GDEDataManager.GetInt (_key, FactorKey, _Factor);
            _Type = GDEDataManager.GetString (_key, TypeKey, _Type);
       }

        public GDErevCitymapProgressData ShallowClone()
        {
            // The fresh GUID key makes the clone a separate, newly registered record. Its setters
            // write only values that differ from the defaults, so a Basis of 0 is not stored for
            // it.
            string newKey = Guid.NewGuid().ToString();
            return new GDErevCitymapProgressData (newKey) {                 
                Reward = this.Reward,
                Step = this.Step,
                Basis = this.Basis,
                Factor = this.Factor,
                Type = this.Type,
            };
        }

        /// <summary>
        /// Returns ShallowClone's result unchanged; no field holds a nested object.
        /// </summary>
        public GDErevCitymapProgressData DeepClone()
        {
            GDErevCitymapProgressData clone = ShallowClone();
            return clone;
        }

        public void Reset_Reward()
        {
            // Resets the stored value first, then copies back just Reward from the saved entry;
            // the other fields are untouched.
            GDEDataManager.ResetToDefault(_key, RewardKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetInt (RewardKey, out _Reward);
        }

        public void Reset_Step()
        {
            GDEDataManager.ResetToDefault(_key, StepKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetInt (StepKey, out _Step);
        }

        public void Reset_Basis()
        {
            GDEDataManager.ResetToDefault(_key, BasisKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetInt (BasisKey, out _Basis);
        }

        public void Reset_Factor()
        {
            GDEDataManager.ResetToDefault(_key, FactorKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetInt (FactorKey, out _Factor);
        }

        public void Reset_Type()
        {
            GDEDataManager.ResetToDefault(_key, TypeKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetString (TypeKey, out _Type);
        }

        public void ResetAll()
        {
            // Resets all five keys, then reloads through LoadFromDict, which runs
            // LoadFromSavedData again for the same key.
            GDEDataManager.ResetToDefault(_key, TypeKey);
            GDEDataManager.ResetToDefault(_key, RewardKey);
            GDEDataManager.ResetToDefault(_key, StepKey);
            GDEDataManager.ResetToDefault(_key, BasisKey);
            GDEDataManager.ResetToDefault(_key, FactorKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            LoadFromDict (_key, saveInfo);
        }
    }
}
