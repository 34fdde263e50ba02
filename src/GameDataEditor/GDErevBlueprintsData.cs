/*
 * Holds one revBlueprints record as twelve fields (three ints, four floats and five strings) and
 * keeps it in step with GDEDataManager under the record's key. The constructor registers the key
 * with the manager. Each property setter writes a changed value straight back through SetInt,
 * SetFloat or SetString. LoadFromDict fills the fields from a supplied dictionary and then lets
 * LoadFromSavedData overlay what the manager returns for the same key, while SaveToDict builds the
 * dictionary in the other direction, tagged with the schema name. The Reset methods ask the
 * manager to restore defaults and then reread the affected fields, and the clone methods copy
 * every property into a new record under a fresh GUID key.
 */
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// _key, which every member below uses to address the manager, comes from the base type, which
    /// also receives the key in the constructor.
    /// </summary>
    [System.Serializable]
    public class GDErevBlueprintsData : IGDEData
    {
        /// <summary>
        /// These strings are the field names used both with GDEDataManager and in the dictionaries
        /// of SaveToDict and LoadFromDict. Changing one changes where that value is stored and
        /// read, so data kept under the old name is no longer read by this class.
        /// </summary>
        private static string IdKey = "Id";
        private static string OrigTimeKey = "OrigTime";
        private static string TimeKey = "Time";
        private static string HeightMinKey = "HeightMin";
        private static string HeightMaxKey = "HeightMax";
		private static string BaseKey = "Base";
        private static string LuckKey = "Luck";
		private static string IdentKey = "Ident";
		private static string NameKey = "Name";
		private static string SizeKey = "Size";
		private static string CategoryKey = "Category";
		private static string LifeKey = "Life";

        /// <summary>
        /// Backing fields start at 0, 0f or null until a load, a setter or a reset fills them.
        /// LoadFromDict and the Reset methods write them directly through out parameters, bypassing
        /// the setters, so those writes make no Set call to the manager.
        /// </summary>
        private int			_Id;
        private int			_OrigTime;
        private int			_Time;
        private float		_HeightMin;
        private float		_HeightMax;
        private float		_Base;
        private float		_Luck;
        private string		_Ident;
        private string		_Name;
        private string		_Size;
        private string		_Category;
        private string		_Life;

        /// <summary>
        /// Registers the key under this record's schema name right after the base constructor runs,
        /// so every instance, each clone included, is registered as soon as it is built.
        /// </summary>
        public GDErevBlueprintsData(string key)
            : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        #region Properties
		public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The write-through happens only on a real change: assigning 5 when _Id is already
                // 5 makes no SetInt call, which also shapes what ShallowClone writes.
                if (_Id != value)
                {
                    _Id = value;
                    GDEDataManager.SetInt(_key, IdKey, _Id);
                }
            }
        }
        
		public int OrigTime
        {
            get
            {
                return _OrigTime;
            }
            set
            {
                if (_OrigTime != value)
                {
                    _OrigTime = value;
                    GDEDataManager.SetInt(_key, OrigTimeKey, _OrigTime);
                }
            }
        }
        
		public int Time
        {
            get
            {
                return _Time;
            }
            set
            {
                if (_Time != value)
                {
                    _Time = value;
                    GDEDataManager.SetInt(_key, TimeKey, _Time);
                }
            }
        }
        
		public float HeightMin
        {
            get
            {
                return _HeightMin;
            }
            set
            {
                if (_HeightMin != value)
                {
                    _HeightMin = value;
                    GDEDataManager.SetFloat(_key, HeightMinKey, _HeightMin);
                }
            }
        }
        
		public float HeightMax
        {
            get
            {
                return _HeightMax;
            }
            set
            {
                if (_HeightMax != value)
                {
                    _HeightMax = value;
                    GDEDataManager.SetFloat(_key, HeightMaxKey, _HeightMax);
                }
            }
        }
        
		public float Base
        {
            get
            {
                return _Base;
            }
            set
            {
                if (_Base != value)
                {
                    _Base = value;
                    GDEDataManager.SetFloat(_key, BaseKey, _Base);
                }
            }
        }
        
		public float Luck
        {
            get
            {
                return _Luck;
            }
            set
            {
                if (_Luck != value)
                {
                    _Luck = value;
                    GDEDataManager.SetFloat(_key, LuckKey, _Luck);
                }
            }
        }
        
		/// <summary>
		/// C# string != compares contents, so assigning an equal string is skipped, while null and
		/// an empty string count as different and do trigger a SetString.
		/// </summary>
		public string Ident
        {
            get
            {
                return _Ident;
            }
            set
            {
                if (_Ident != value)
                {
                    _Ident = value;
                    GDEDataManager.SetString(_key, IdentKey, _Ident);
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
                if (_Name != value)
                {
                    _Name = value;
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }
            }
        }
        
		public string Size
        {
            get
            {
                return _Size;
            }
            set
            {
                if (_Size != value)
                {
                    _Size = value;
                    GDEDataManager.SetString(_key, SizeKey, _Size);
                }
            }
        }
        
		public string Category
        {
            get
            {
                return _Category;
            }
            set
            {
                if (_Category != value)
                {
                    _Category = value;
                    GDEDataManager.SetString(_key, CategoryKey, _Category);
                }
            }
        }
        
		public string Life
        {
            get
            {
                return _Life;
            }
            set
            {
                if (_Life != value)
                {
                    _Life = value;
                    GDEDataManager.SetString(_key, LifeKey, _Life);
                }
            }
        }
        
        #endregion

        /// <summary>
        /// Builds a fresh dictionary from the in-memory fields rather than asking the manager, and
        /// uses the same key names LoadFromDict reads, so its output can be fed back there.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // The _gdeSchema entry tags the dictionary with this record's schema name before the
            // field entries are merged in.
            dict.Add("_gdeSchema", "revBlueprints");
            // Each value is wrapped by ToGDEDict under its key name and merged in, one entry per
            // field.
            dict.Merge(true, Id.ToGDEDict(IdKey));
            dict.Merge(true, OrigTime.ToGDEDict(OrigTimeKey));
            dict.Merge(true, Time.ToGDEDict(TimeKey));
            dict.Merge(true, HeightMin.ToGDEDict(HeightMinKey));
            dict.Merge(true, HeightMax.ToGDEDict(HeightMaxKey));
            dict.Merge(true, Base.ToGDEDict(BaseKey));
            dict.Merge(true, Luck.ToGDEDict(LuckKey));
            dict.Merge(true, Ident.ToGDEDict(IdentKey));
            dict.Merge(true, Name.ToGDEDict(NameKey));
            dict.Merge(true, Size.ToGDEDict(SizeKey));
            dict.Merge(true, Category.ToGDEDict(CategoryKey));
            dict.Merge(true, Life.ToGDEDict(LifeKey));
            
			return dict;
        }

        /// <summary>
        /// Has no body, so calling it changes nothing in this record whatever rebuildKeyList is.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // _key is set first because LoadFromSavedData, the setters and the Reset methods all
            // address the manager through it.
            _key = dataKey;
            // With no dictionary, the fields keep their current values and only the manager's
            // values are applied.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
				// Each TryGet call assigns its field through out, and an out argument must be
				// assigned before the call returns, so a missing key still overwrites the field
				// with whatever the call assigns.
				dict.TryGetInt(IdKey, out _Id);
				dict.TryGetInt(OrigTimeKey, out _OrigTime);
				dict.TryGetInt(TimeKey, out _Time);
				dict.TryGetFloat(HeightMinKey, out _HeightMin);
				dict.TryGetFloat(HeightMaxKey, out _HeightMax);
				dict.TryGetFloat(BaseKey, out _Base);
				dict.TryGetFloat(LuckKey, out _Luck);
				dict.TryGetString(IdentKey, out _Ident);
				dict.TryGetString(NameKey, out _Name);
				dict.TryGetString(SizeKey, out _Size);
				dict.TryGetString(CategoryKey, out _Category);
				dict.TryGetString(LifeKey, out _Life);

				// Runs after the dictionary reads, so what the manager returns replaces each
				// dictionary value. For example, if dict gives Time 30, GetInt is called with 30
				// as its third argument and _Time becomes whatever it returns.
				LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
			// Every field is replaced by the manager's answer for its key, with the field's
			// current value passed as the third argument, so calling this before any load passes
			// 0, 0f or null.
			_Id = GDEDataManager.GetInt(_key, IdKey, _Id);
			_OrigTime = GDEDataManager.GetInt(_key, OrigTimeKey, _OrigTime);
			_Time = GDEDataManager.GetInt(_key, TimeKey, _Time);
			_HeightMin = GDEDataManager.GetFloat(_key, HeightMinKey, _HeightMin);
			_HeightMax = GDEDataManager.GetFloat(_key, HeightMaxKey, _HeightMax);
			_Base = GDEDataManager.GetFloat(_key, BaseKey, _Base);
			_Luck = GDEDataManager.GetFloat(_key, LuckKey, _Luck);
			_Ident = GDEDataManager.GetString(_key, IdentKey, _Ident);
			_Name = GDEDataManager.GetString(_key, NameKey, _Name);
			_Size = GDEDataManager.GetString(_key, SizeKey, _Size);
			_Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
			_Life = GDEDataManager.GetString(_key, LifeKey, _Life);
        }

        public GDErevBlueprintsData ShallowClone()
        {
            // A fresh GUID string gives the copy its own key, so its constructor registers it
            // separately and later setter calls on either record write under different keys.
            var key = Guid.NewGuid().ToString();
            // The initializer runs the property setters after the constructor, so each copied
            // value that differs from the new object's 0, 0f or null is written to the manager
            // under the new key. A Luck of 0f or a null Name is not written, because the setter
            // sees no change.
            return new GDErevBlueprintsData(key)
            {
				Id = Id,
				OrigTime = OrigTime,
				Time = Time,
				HeightMin = HeightMin,
				HeightMax = HeightMax,
				Base = Base,
				Luck = Luck,
				Ident = Ident,
				Name = Name,
				Size = Size,
				Category = Category,
				Life = Life
			};
        }

        public GDErevBlueprintsData DeepClone()
        {
            // Returns exactly what ShallowClone builds, and the record holds only ints, floats and
            // strings.
            var clonedData = ShallowClone();

            return clonedData;
        }

        //Reset individual values to their defaults.
        public void Reset_Id()
        {
            // Each Reset_ method follows the same steps: the manager restores the default for one
            // key, the whole record is fetched back with Get, and only that one field is reread,
            // leaving the other fields as they are in memory.
            GDEDataManager.ResetToDefault(_key, IdKey);
            var dict = new Dictionary<string, object>();
            // Get assigns dict through out, replacing the dictionary created on the line above.
            GDEDataManager.Get(_key, out dict);
            // Reads straight into the field rather than through the Id setter, so no SetInt call
            // follows the reset.
            dict.TryGetInt(IdKey, out _Id);
        }
        
        public void Reset_OrigTime()
        {
            GDEDataManager.ResetToDefault(_key, OrigTimeKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(OrigTimeKey, out _OrigTime);
        }
        
        public void Reset_Time()
        {
            GDEDataManager.ResetToDefault(_key, TimeKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(TimeKey, out _Time);
        }
        
        public void Reset_HeightMin()
        {
            GDEDataManager.ResetToDefault(_key, HeightMinKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(HeightMinKey, out _HeightMin);
        }
        
        public void Reset_HeightMax()
        {
            GDEDataManager.ResetToDefault(_key, HeightMaxKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(HeightMaxKey, out _HeightMax);
        }
        
        public void Reset_Base()
        {
            GDEDataManager.ResetToDefault(_key, BaseKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(BaseKey, out _Base);
        }
        
        public void Reset_Luck()
        {
            GDEDataManager.ResetToDefault(_key, LuckKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(LuckKey, out _Luck);
        }
        
        public void Reset_Ident()
        {
            GDEDataManager.ResetToDefault(_key, IdentKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(IdentKey, out _Ident);
        }
 
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(NameKey, out _Name);
        }
 
        public void Reset_Size()
        {
            GDEDataManager.ResetToDefault(_key, SizeKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(SizeKey, out _Size);
        }
 
        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CategoryKey, out _Category);
        }
 
        public void Reset_Life()
        {
            GDEDataManager.ResetToDefault(_key, LifeKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(LifeKey, out _Life);
        }
        
        //Reset all values to their defaults.
        public void ResetAll()
        {
            // Resets all twelve keys, each once, in an order that differs from the field
            // declarations, before a single reload.
            GDEDataManager.ResetToDefault(_key, IdKey);
            GDEDataManager.ResetToDefault(_key, IdentKey);
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, SizeKey);
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            GDEDataManager.ResetToDefault(_key, LifeKey);
            GDEDataManager.ResetToDefault(_key, HeightMinKey);
            GDEDataManager.ResetToDefault(_key, HeightMaxKey);
            GDEDataManager.ResetToDefault(_key, BaseKey);
            GDEDataManager.ResetToDefault(_key, LuckKey);
            GDEDataManager.ResetToDefault(_key, OrigTimeKey);
            GDEDataManager.ResetToDefault(_key, TimeKey);
            
			var dict = new Dictionary<string, object>();
			GDEDataManager.Get(_key, out dict);
			// Reloading through LoadFromDict sets every field from the fetched dictionary and then
			// reapplies LoadFromSavedData, instead of rereading one field at a time. If Get leaves
			// dict null, only LoadFromSavedData runs.
			LoadFromDict(_key, dict);
        }
    }
}
