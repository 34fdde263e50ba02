/*
 * Holds one revCityUpgrades record of sixteen fields (six bools, an int Level, a float Id and
 * eight strings) and mirrors each into GDEDataManager under the record's key. Every property
 * follows the same pattern: a private static key string, a backing field, and a setter that writes
 * to the manager only when the value changes. Loading runs in two stages: LoadFromDict reads a
 * dictionary, then LoadFromSavedData asks the manager for each key, using the dictionary value as
 * the fallback. SaveToDict produces the reverse dictionary. Each Reset_ method resets one key in
 * the manager and then pulls it back into its field; ResetAll resets every key and reloads the
 * whole record.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDErevCityUpgradesData : IGDEData
    {
        /// <summary>
        /// Registers the key under this type's schema name once the base constructor has run; every
        /// instance, clones included, is registered here.
        /// </summary>
        public GDErevCityUpgradesData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        /// <summary>
        /// Each key string is static, so all instances share it. The same string names the value in
        /// GDEDataManager, in SaveToDict and in LoadFromDict, so all three must agree.
        /// </summary>
        private static string ResearchKey = "Research";
        private bool _Research;
        public bool Research
        {
            get { return _Research; }
            set
            {
                // A setter writes only when the value differs: setting Research to true twice
                // gives one SetBool call.
                if (_Research != value)
                {
                    _Research = value;
                    GDEDataManager.SetBool(_key, ResearchKey, _Research);
                }
            }
        }

        /// <summary>
        /// A_n, A_e, A_s and A_w are four separate bools, each with its own key, setter and Reset_
        /// method; nothing in this type links their values.
        /// </summary>
        private static string A_nKey = "A_n";
        private bool _A_n;
        public bool A_n
        {
            get { return _A_n; }
            set
            {
                if (_A_n != value)
                {
                    _A_n = value;
                    GDEDataManager.SetBool(_key, A_nKey, _A_n);
                }
            }
        }

        private static string A_eKey = "A_e";
        private bool _A_e;
        public bool A_e
        {
            get { return _A_e; }
            set
            {
                if (_A_e != value)
                {
                    _A_e = value;
                    GDEDataManager.SetBool(_key, A_eKey, _A_e);
                }
            }
        }

        private static string A_sKey = "A_s";
        private bool _A_s;
        public bool A_s
        {
            get { return _A_s; }
            set
            {
                if (_A_s != value)
                {
                    _A_s = value;
                    GDEDataManager.SetBool(_key, A_sKey, _A_s);
                }
            }
        }

        private static string A_wKey = "A_w";
        private bool _A_w;
        public bool A_w
        {
            get { return _A_w; }
            set
            {
                if (_A_w != value)
                {
                    _A_w = value;
                    GDEDataManager.SetBool(_key, A_wKey, _A_w);
                }
            }
        }

        private static string UsedKey = "Used";
        /// <summary>
        /// Used is a bool like Research and follows the same write-on-change rule.
        /// </summary>
        private bool _Used;
        public bool Used
        {
            get { return _Used; }
            set
            {
                if (_Used != value)
                {
                    _Used = value;
                    GDEDataManager.SetBool(_key, UsedKey, _Used);
                }
            }
        }

        /// <summary>
        /// Level is the only int here and goes through SetInt, GetInt and TryGetInt.
        /// </summary>
        private static string LevelKey = "Level";
        private int _Level;
        public int Level
        {
            get { return _Level; }
            set
            {
                if (_Level != value)
                {
                    _Level = value;
                    GDEDataManager.SetInt(_key, LevelKey, _Level);
                }
            }
        }

        /// <summary>
        /// Id is a float in this schema, unlike the int Id of the other record types, so it is
        /// stored with SetFloat and read with GetFloat and TryGetFloat.
        /// </summary>
        private static string IdKey = "Id";
        private float _Id;
        public float Id
        {
            get { return _Id; }
            set
            {
                // Float comparison is exact: assigning 2.0f to an Id already at 2.0f writes
                // nothing, while 2.0000002f counts as a change and calls SetFloat.
                if (_Id != value)
                {
                    _Id = value;
                    GDEDataManager.SetFloat(_key, IdKey, _Id);
                }
            }
        }

        /// <summary>
        /// The eight string properties from Name to Type all use SetString, GetString and
        /// TryGetString under their own keys.
        /// </summary>
        private static string NameKey = "Name";
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                // String != compares by content, so assigning an equal string built elsewhere does
                // not write; changing between null and "" does count as a change.
                if (_Name != value)
                {
                    _Name = value;
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }
            }
        }

        private static string CostKey = "Cost";
        private string _Cost;
        public string Cost
        {
            get { return _Cost; }
            set
            {
                if (_Cost != value)
                {
                    _Cost = value;
                    GDEDataManager.SetString(_key, CostKey, _Cost);
                }
            }
        }

        private static string KindKey = "Kind";
        private string _Kind;
        public string Kind
        {
            get { return _Kind; }
            set
            {
                if (_Kind != value)
                {
                    _Kind = value;
                    GDEDataManager.SetString(_key, KindKey, _Kind);
                }
            }
        }

        private static string ValueKey = "Value";
        private string _Value;
        public string Value
        {
            get { return _Value; }
            set
            {
                if (_Value != value)
                {
                    _Value = value;
                    GDEDataManager.SetString(_key, ValueKey, _Value);
                }
            }
        }

        private static string GraphicKey = "Graphic";
        private string _Graphic;
        public string Graphic
        {
            get { return _Graphic; }
            set
            {
                if (_Graphic != value)
                {
                    _Graphic = value;
                    GDEDataManager.SetString(_key, GraphicKey, _Graphic);
                }
            }
        }

        private static string NameShortKey = "NameShort";
        private string _NameShort;
        public string NameShort
        {
            get { return _NameShort; }
            set
            {
                if (_NameShort != value)
                {
                    _NameShort = value;
                    GDEDataManager.SetString(_key, NameShortKey, _NameShort);
                }
            }
        }

        private static string CustomerKey = "Customer";
        private string _Customer;
        public string Customer
        {
            get { return _Customer; }
            set
            {
                if (_Customer != value)
                {
                    _Customer = value;
                    GDEDataManager.SetString(_key, CustomerKey, _Customer);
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
        /// Builds a new dictionary with the schema name under "_gdeSchema", then merges in one
        /// entry per field, each made by ToGDEDict under that field's key string.
        /// </summary>
        public override Dictionary<string, object> SaveToDict ()
        {
            Dictionary<string, object> dict = new Dictionary<string, object> ();
            dict.Add ("_gdeSchema", "revCityUpgrades");
            // The sixteen entries follow declaration order; every key here has a matching TryGet
            // call in LoadFromDict.
            dict.Merge (true, Research.ToGDEDict (ResearchKey),
                A_n.ToGDEDict (A_nKey),
                A_e.ToGDEDict (A_eKey),
                A_s.ToGDEDict (A_sKey),
                A_w.ToGDEDict (A_wKey),
                Used.ToGDEDict (UsedKey),
                Level.ToGDEDict (LevelKey),
                Id.ToGDEDict (IdKey),
                Name.ToGDEDict (NameKey),
                Cost.ToGDEDict (CostKey),
                Kind.ToGDEDict (KindKey),
                Value.ToGDEDict (ValueKey),
                Graphic.ToGDEDict (GraphicKey),
                NameShort.ToGDEDict (NameShortKey),
                Customer.ToGDEDict (CustomerKey),
                Type.ToGDEDict (TypeKey));
            return dict;
        }

        /// <summary>
        /// Does nothing for this type; rebuildKeyList is ignored.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {}

        /// <summary>
        /// _key is set before anything else because LoadFromSavedData and all the Reset_ methods
        /// use it to find this record in GDEDataManager.
        /// </summary>
        public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // A null dict leaves all sixteen fields as they were. Otherwise each field is passed
            // as an out argument, so the call assigns it whether or not the key is present.
            if (dict != null)
            {
                dict.TryGetBool (ResearchKey, out _Research);
                dict.TryGetBool (A_nKey, out _A_n);
                dict.TryGetBool (A_eKey, out _A_e);
                dict.TryGetBool (A_sKey, out _A_s);
                dict.TryGetBool (A_wKey, out _A_w);
                dict.TryGetBool (UsedKey, out _Used);
                dict.TryGetInt (LevelKey, out _Level);
                // Id must be read as a float here to match the float backing field and SetFloat.
                dict.TryGetFloat (IdKey, out _Id);
                dict.TryGetString (NameKey, out _Name);
                dict.TryGetString (CostKey, out _Cost);
                dict.TryGetString (KindKey, out _Kind);
                dict.TryGetString (ValueKey, out _Value);
                dict.TryGetString (GraphicKey, out _Graphic);
                dict.TryGetString (NameShortKey, out _NameShort);
                dict.TryGetString (CustomerKey, out _Customer);
                dict.TryGetString (TypeKey, out _Type);
            }

            // Always runs, whether or not dict was null, so values held by GDEDataManager take the
            // last word over the dictionary.
            LoadFromSavedData (dataKey);
        }

        /// <summary>
        /// Can also be called on its own to refresh from the manager. The current field values then
        /// serve as the fallbacks.
        /// </summary>
        public override void LoadFromSavedData (string dataKey)
        {
            _key = dataKey;
            // Each lookup passes the field's current value as the fallback and stores what comes
            // back, so the order of these sixteen lines does not matter.
            _Research = GDEDataManager.GetBool (_key, ResearchKey, _Research);
            _A_n = GDEDataManager.GetBool (_key, A_nKey, _A_n);
            _A_e = GDEDataManager.GetBool (_key, A_eKey, _A_e);
            _A_s = GDEDataManager.GetBool (_key, A_sKey, _A_s);
            _A_w = GDEDataManager.GetBool (_key, A_wKey, _A_w);
            _Used = GDEDataManager.GetBool (_key, UsedKey, _Used);
            _Level = GDEDataManager.GetInt (_key, LevelKey, _Level);
            _Id = GDEDataManager.GetFloat (_key, IdKey, _Id);
            _Name = GDEDataManager.GetString (_key, NameKey, _Name);
            _Cost = GDEDataManager.GetString (_key, CostKey, _Cost);
            _Kind = GDEDataManager.GetString (_key, KindKey, _Kind);
            _Value = GDEDataManager.GetString (_key, ValueKey, _Value);
            _Graphic = GDEDataManager.GetString (_key, GraphicKey, _Graphic);
            _NameShort = GDEDataManager.GetString (_key, NameShortKey, _NameShort);
            _Customer = GDEDataManager.GetString (_key, CustomerKey, _Customer);
            _Type = GDEDataManager.GetString (_key, TypeKey, _Type);
       }

        public GDErevCityUpgradesData ShallowClone()
        {
            // A new GUID gives the clone its own key, and the constructor registers it as a
            // separate record.
            string newKey = Guid.NewGuid().ToString();
            // The initializer runs each public setter after construction. A setter writes to the
            // manager only where the copied value differs from the fresh default (false, 0, 0f or
            // null), so a source with Research false and Level 0 writes neither for the clone.
            return new GDErevCityUpgradesData (newKey) {                 
                Research = this.Research,
                A_n = this.A_n,
                A_e = this.A_e,
                A_s = this.A_s,
                A_w = this.A_w,
                Used = this.Used,
                Level = this.Level,
                Id = this.Id,
                Name = this.Name,
                Cost = this.Cost,
                Kind = this.Kind,
                Value = this.Value,
                Graphic = this.Graphic,
                NameShort = this.NameShort,
                Customer = this.Customer,
                Type = this.Type,
            };
        }

        /// <summary>
        /// Returns the ShallowClone result as it is; every field is a bool, int, float or string,
        /// so there is nothing nested to copy further.
        /// </summary>
        public GDErevCityUpgradesData DeepClone()
        {
            GDErevCityUpgradesData clone = ShallowClone();
            return clone;
        }

        public void Reset_Research()
        {
            // Resets the stored value first, so the entry read next already holds the default.
            GDEDataManager.ResetToDefault(_key, ResearchKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            // Only _Research is refreshed from the saved entry; the other fifteen fields keep
            // their in-memory values.
            saveInfo.TryGetBool (ResearchKey, out _Research);
        }

        public void Reset_A_n()
        {
            GDEDataManager.ResetToDefault(_key, A_nKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetBool (A_nKey, out _A_n);
        }

        public void Reset_A_e()
        {
            GDEDataManager.ResetToDefault(_key, A_eKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetBool (A_eKey, out _A_e);
        }

        public void Reset_A_s()
        {
            GDEDataManager.ResetToDefault(_key, A_sKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetBool (A_sKey, out _A_s);
        }

        public void Reset_A_w()
        {
            GDEDataManager.ResetToDefault(_key, A_wKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetBool (A_wKey, out _A_w);
        }

        public void Reset_Used()
        {
            GDEDataManager.ResetToDefault(_key, UsedKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetBool (UsedKey, out _Used);
        }

        public void Reset_Level()
        {
            GDEDataManager.ResetToDefault(_key, LevelKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetInt (LevelKey, out _Level);
        }

        /// <summary>
        /// Same reset pattern as the others, but Id is read back with TryGetFloat to match its
        /// float field.
        /// </summary>
        public void Reset_Id()
        {
            GDEDataManager.ResetToDefault(_key, IdKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetFloat (IdKey, out _Id);
        }

        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetString (NameKey, out _Name);
        }

        public void Reset_Cost()
        {
            GDEDataManager.ResetToDefault(_key, CostKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetString (CostKey, out _Cost);
        }

        public void Reset_Kind()
        {
            GDEDataManager.ResetToDefault(_key, KindKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetString (KindKey, out _Kind);
        }

        public void Reset_Value()
        {
            GDEDataManager.ResetToDefault(_key, ValueKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetString (ValueKey, out _Value);
        }

        public void Reset_Graphic()
        {
            GDEDataManager.ResetToDefault(_key, GraphicKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetString (GraphicKey, out _Graphic);
        }

        public void Reset_NameShort()
        {
            GDEDataManager.ResetToDefault(_key, NameShortKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetString (NameShortKey, out _NameShort);
        }

        public void Reset_Customer()
        {
            GDEDataManager.ResetToDefault(_key, CustomerKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetString (CustomerKey, out _Customer);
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
            // Resets all sixteen keys; the order differs from the declaration order, but each call
            // touches only its own key.
            GDEDataManager.ResetToDefault(_key, IdKey);
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, LevelKey);
            GDEDataManager.ResetToDefault(_key, CostKey);
            GDEDataManager.ResetToDefault(_key, KindKey);
            GDEDataManager.ResetToDefault(_key, ValueKey);
            GDEDataManager.ResetToDefault(_key, GraphicKey);
            GDEDataManager.ResetToDefault(_key, ResearchKey);
            GDEDataManager.ResetToDefault(_key, NameShortKey);
            GDEDataManager.ResetToDefault(_key, CustomerKey);
            GDEDataManager.ResetToDefault(_key, TypeKey);
            GDEDataManager.ResetToDefault(_key, A_nKey);
            GDEDataManager.ResetToDefault(_key, A_eKey);
            GDEDataManager.ResetToDefault(_key, A_sKey);
            GDEDataManager.ResetToDefault(_key, A_wKey);
            GDEDataManager.ResetToDefault(_key, UsedKey);
            // Fetches the saved entry once after all the resets.
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            // LoadFromDict then calls LoadFromSavedData again for the same key, so each field is
            // set twice from the same source.
            LoadFromDict (_key, saveInfo);
        }
    }
}
