/*
 * Holds one revBuildingUpgrades record, with an int Level, a float Id and eight string fields, and
 * mirrors it to GDEDataManager under the record's key. Setters push a changed value to the manager
 * at once. LoadFromDict takes values from a dictionary and then overlays the manager's values
 * through LoadFromSavedData, while SaveToDict produces a dictionary with the same key names,
 * tagged with the schema name. Resets restore the manager's defaults and reread the fields, and
 * the clone methods copy the properties into a new record with a GUID key.
 */
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// _key, used by every member to address the manager, comes from the base type, which also
    /// receives the key in the constructor.
    /// </summary>
    [System.Serializable]
    public class GDErevBuildingUpgradesData : IGDEData
    {
        /// <summary>
        /// These names key each value both in the manager and in the save and load dictionaries.
        /// Renaming one means values stored under the old name are no longer read here.
        /// </summary>
        private static string LevelKey = "Level";
        private static string IdKey = "Id";
        private static string NameKey = "Name";
        private static string RentKey = "Rent";
        private static string SpaceKey = "Space";
        private static string SpeedKey = "Speed";
        private static string CostKey = "Cost";
        private static string KindKey = "Kind";
        private static string ValueKey = "Value";
		private static string GraphicKey = "Graphic";

        private int			_Level;
        /// <summary>
        /// Id is held as a float in this record, so every path uses the Float calls for it
        /// (SetFloat, GetFloat, TryGetFloat), and these must stay matched to the field's type.
        /// </summary>
        private float		_Id;
        private string		_Name;
        private string		_Rent;
        private string		_Space;
        private string		_Speed;
        private string		_Cost;
        private string		_Kind;
        private string		_Value;
        private string		_Graphic;

        public GDErevBuildingUpgradesData(string key)
            : base(key)
        {
            // Registers the new key under this record's schema name as soon as the base
            // constructor has run, including for clones.
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        #region Properties
		public int Level
        {
            get
            {
                return _Level;
            }
            set
            {
                // Level is written to the manager only when it actually changes; setting it to its
                // current value makes no call.
                if (_Level != value)
                {
                    _Level = value;
                    GDEDataManager.SetInt(_key, LevelKey, _Level);
                }
            }
        }
        
		public float Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Float comparison is exact: 2.0f replacing 2.0f is skipped, but any different
                // float, however close, is written.
                if (_Id != value)
                {
                    _Id = value;
                    GDEDataManager.SetFloat(_key, IdKey, _Id);
                }
            }
        }
        
		public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // String != compares contents, so an equal string is skipped, while null versus an
                // empty string counts as a change.
                if (_Name != value)
                {
                    _Name = value;
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }
            }
        }
        
		public string Rent
        {
            get
            {
                return _Rent;
            }
            set
            {
                if (_Rent != value)
                {
                    _Rent = value;
                    GDEDataManager.SetString(_key, RentKey, _Rent);
                }
            }
        }
        
		public string Space
        {
            get
            {
                return _Space;
            }
            set
            {
                if (_Space != value)
                {
                    _Space = value;
                    GDEDataManager.SetString(_key, SpaceKey, _Space);
                }
            }
        }
        
		public string Speed
        {
            get
            {
                return _Speed;
            }
            set
            {
                if (_Speed != value)
                {
                    _Speed = value;
                    GDEDataManager.SetString(_key, SpeedKey, _Speed);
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
        
		public string Kind
        {
            get
            {
                return _Kind;
            }
            set
            {
                if (_Kind != value)
                {
                    _Kind = value;
                    GDEDataManager.SetString(_key, KindKey, _Kind);
                }
            }
        }
        
		public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // Inside this setter, value is the C# setter parameter, not the Value property, so
                // _Value is compared with the incoming string.
                if (_Value != value)
                {
                    _Value = value;
                    GDEDataManager.SetString(_key, ValueKey, _Value);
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
        
        #endregion

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // The _gdeSchema entry tags the dictionary with this record's schema name. The field
            // entries follow under the same names LoadFromDict reads back.
            dict.Add("_gdeSchema", "revBuildingUpgrades");
            dict.Merge(true, Level.ToGDEDict(LevelKey));
            dict.Merge(true, Id.ToGDEDict(IdKey));
            dict.Merge(true, Name.ToGDEDict(NameKey));
            dict.Merge(true, Rent.ToGDEDict(RentKey));
            dict.Merge(true, Space.ToGDEDict(SpaceKey));
            dict.Merge(true, Speed.ToGDEDict(SpeedKey));
            dict.Merge(true, Cost.ToGDEDict(CostKey));
            dict.Merge(true, Kind.ToGDEDict(KindKey));
            dict.Merge(true, Value.ToGDEDict(ValueKey));
            dict.Merge(true, Graphic.ToGDEDict(GraphicKey));
            
			return dict;
        }

        /// <summary>
        /// Has no body; calling it leaves the record unchanged whatever rebuildKeyList is.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // Set before either branch, because LoadFromSavedData reads the manager through _key.
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
				// Out arguments must be assigned before each call returns, so every field is
				// overwritten here even when its key is missing from dict.
				dict.TryGetInt(LevelKey, out _Level);
				dict.TryGetFloat(IdKey, out _Id);
				dict.TryGetString(NameKey, out _Name);
				dict.TryGetString(RentKey, out _Rent);
				dict.TryGetString(SpaceKey, out _Space);
				dict.TryGetString(SpeedKey, out _Speed);
				dict.TryGetString(CostKey, out _Cost);
				dict.TryGetString(KindKey, out _Kind);
				dict.TryGetString(ValueKey, out _Value);
				dict.TryGetString(GraphicKey, out _Graphic);

				// Runs after the dictionary reads, so the manager's return values replace them;
				// each dictionary value reaches GetInt, GetFloat or GetString as the third
				// argument.
				LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
			// Each field is replaced by the manager's result for its key, with the current field
			// value passed in as the third argument.
			_Level = GDEDataManager.GetInt(_key, LevelKey, _Level);
			_Id = GDEDataManager.GetFloat(_key, IdKey, _Id);
			_Name = GDEDataManager.GetString(_key, NameKey, _Name);
			_Rent = GDEDataManager.GetString(_key, RentKey, _Rent);
			_Space = GDEDataManager.GetString(_key, SpaceKey, _Space);
			_Speed = GDEDataManager.GetString(_key, SpeedKey, _Speed);
			_Cost = GDEDataManager.GetString(_key, CostKey, _Cost);
			_Kind = GDEDataManager.GetString(_key, KindKey, _Kind);
			_Value = GDEDataManager.GetString(_key, ValueKey, _Value);
			_Graphic = GDEDataManager.GetString(_key, GraphicKey, _Graphic);
        }

        public GDErevBuildingUpgradesData ShallowClone()
        {
            // The copy gets its own GUID key, so it is registered separately, and its later writes
            // go under a different key from this record's.
            var key = Guid.NewGuid().ToString();
            // The initializer assigns through the setters after construction, so only values that
            // differ from 0, 0f or null are written to the manager for the new key. For example, a
            // Level of 0 makes no SetInt call.
            return new GDErevBuildingUpgradesData(key)
            {
				Level = Level,
				Id = Id,
				Name = Name,
				Rent = Rent,
				Space = Space,
				Speed = Speed,
				Cost = Cost,
				Kind = Kind,
				Value = Value,
				Graphic = Graphic
			};
        }

        public GDErevBuildingUpgradesData DeepClone()
        {
            // Returns the result of ShallowClone unchanged; every field is an int, a float or a
            // string.
            var clonedData = ShallowClone();

            return clonedData;
        }

        //Reset individual values to their defaults.
        public void Reset_Level()
        {
            // Each single reset restores one key's default in the manager, fetches the record with
            // Get, and rereads only that field. Other in-memory fields are left as they were.
            GDEDataManager.ResetToDefault(_key, LevelKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            // Writes the field directly, not through the Level setter, so the reset makes no
            // SetInt call.
            dict.TryGetInt(LevelKey, out _Level);
        }
        
        public void Reset_Id()
        {
            GDEDataManager.ResetToDefault(_key, IdKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(IdKey, out _Id);
        }
        
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(NameKey, out _Name);
        }
 
        public void Reset_Rent()
        {
            GDEDataManager.ResetToDefault(_key, RentKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(RentKey, out _Rent);
        }
 
        public void Reset_Space()
        {
            GDEDataManager.ResetToDefault(_key, SpaceKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(SpaceKey, out _Space);
        }
 
        public void Reset_Speed()
        {
            GDEDataManager.ResetToDefault(_key, SpeedKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(SpeedKey, out _Speed);
        }
 
        public void Reset_Cost()
        {
            GDEDataManager.ResetToDefault(_key, CostKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CostKey, out _Cost);
        }
 
        public void Reset_Kind()
        {
            GDEDataManager.ResetToDefault(_key, KindKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(KindKey, out _Kind);
        }
 
        public void Reset_Value()
        {
            GDEDataManager.ResetToDefault(_key, ValueKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(ValueKey, out _Value);
        }
 
        public void Reset_Graphic()
        {
            GDEDataManager.ResetToDefault(_key, GraphicKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(GraphicKey, out _Graphic);
        }
        
        //Reset all values to their defaults.
        public void ResetAll()
        {
            // Restores defaults for all ten keys, each once, in an order unlike the declarations,
            // then reloads once.
            GDEDataManager.ResetToDefault(_key, IdKey);
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, LevelKey);
            GDEDataManager.ResetToDefault(_key, RentKey);
            GDEDataManager.ResetToDefault(_key, SpaceKey);
            GDEDataManager.ResetToDefault(_key, SpeedKey);
            GDEDataManager.ResetToDefault(_key, CostKey);
            GDEDataManager.ResetToDefault(_key, KindKey);
            GDEDataManager.ResetToDefault(_key, ValueKey);
            GDEDataManager.ResetToDefault(_key, GraphicKey);
            
			var dict = new Dictionary<string, object>();
			GDEDataManager.Get(_key, out dict);
			// LoadFromDict reads every field from the fetched dictionary and then runs
			// LoadFromSavedData. A null dict from Get leaves only the LoadFromSavedData step.
			LoadFromDict(_key, dict);
        }
    }
}
