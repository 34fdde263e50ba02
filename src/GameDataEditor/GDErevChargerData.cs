/*
 * Holds one revCharger record of three fields, an int Id and the strings Kind and Value, and
 * mirrors it to GDEDataManager under the record's key. It registers the key on construction and
 * writes changes through the setters. It loads from a dictionary and then from the manager, saves
 * to a dictionary tagged with the schema name, clones under a new GUID key and resets fields to
 * the manager's defaults.
 */
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
    [System.Serializable]
    public class GDErevChargerData : IGDEData
    {
        private static string IdKey = "Id";
        private static string KindKey = "Kind";
        private static string ValueKey = "Value";

        private int			_Id;
        private string		_Kind;
        private string		_Value;

        public GDErevChargerData(string key)
            : base(key)
        {
            // Registers the key under this record's schema name as soon as the base constructor
            // has run, so clones are registered too.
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
                // Writes to the manager only on a real change; assigning the current Id makes no
                // SetInt call.
                if (_Id != value)
                {
                    _Id = value;
                    GDEDataManager.SetInt(_key, IdKey, _Id);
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
                // Here value is the setter parameter, not the Value property; string != compares
                // contents, so null and an empty string differ.
                if (_Value != value)
                {
                    _Value = value;
                    GDEDataManager.SetString(_key, ValueKey, _Value);
                }
            }
        }
        
        #endregion

        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // Tags the dictionary with the schema name; the three entries use the names
            // LoadFromDict reads.
            dict.Add("_gdeSchema", "revCharger");
            dict.Merge(true, Id.ToGDEDict(IdKey));
            dict.Merge(true, Kind.ToGDEDict(KindKey));
            dict.Merge(true, Value.ToGDEDict(ValueKey));
            
			return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
				// Each out argument is assigned by its call, so even a missing key overwrites the
				// field.
				dict.TryGetInt(IdKey, out _Id);
				dict.TryGetString(KindKey, out _Kind);
				dict.TryGetString(ValueKey, out _Value);

				// The manager's results then replace the dictionary values, which are passed as
				// the third argument.
				LoadFromSavedData(dataKey);
            }
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
			_Id = GDEDataManager.GetInt(_key, IdKey, _Id);
			_Kind = GDEDataManager.GetString(_key, KindKey, _Kind);
			_Value = GDEDataManager.GetString(_key, ValueKey, _Value);
        }

        public GDErevChargerData ShallowClone()
        {
            // A new GUID key gives the copy its own registration; the setters write only values
            // differing from 0 or null.
            var key = Guid.NewGuid().ToString();
            return new GDErevChargerData(key)
            {
				Id = Id,
				Kind = Kind,
				Value = Value
			};
        }

        public GDErevChargerData DeepClone()
        {
            var clonedData = ShallowClone();

            return clonedData;
        }

        //Reset individual values to their defaults.
        public void Reset_Id()
        {
            // Restores the manager's default for Id, fetches the record, and rereads just _Id,
            // without going through the setter.
            GDEDataManager.ResetToDefault(_key, IdKey);
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(IdKey, out _Id);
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
        
        //Reset all values to their defaults.
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, IdKey);
            GDEDataManager.ResetToDefault(_key, KindKey);
            GDEDataManager.ResetToDefault(_key, ValueKey);
            
			var dict = new Dictionary<string, object>();
			GDEDataManager.Get(_key, out dict);
			// Reloads all three fields from the fetched dictionary and then from the manager; a
			// null dict runs only LoadFromSavedData.
			LoadFromDict(_key, dict);
        }
    }
}
