/*
 * Holds one revChristmasRewards record with two ints and three strings, and keeps each field
 * mirrored in GDEDataManager under the record's key. The constructor registers the key, and each
 * property setter writes a changed value through to the manager. LoadFromDict fills the fields
 * from a dictionary and then hands off to LoadFromSavedData, which lays the manager's values over
 * them. SaveToDict goes the other way. The Reset methods reset the manager first and then copy its
 * values back into the backing fields, so the object follows the manager.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDErevChristmasRewardsData : IGDEData
    {
        /// <summary>
        /// Registers key under this type's schema name once the base constructor has run;
        /// ShallowClone also passes through here, so each clone gets its own registration.
        /// </summary>
        public GDErevChristmasRewardsData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        /// <summary>
        /// Name under which Id is stored in GDEDataManager and in the SaveToDict and LoadFromDict
        /// dictionaries; all of them share this one string, so renaming it moves where the value is
        /// found.
        /// </summary>
        private static string IdKey = "Id";
        private int _Id;
        public int Id
        {
            get { return _Id; }
            set
            {
                // The manager is written only on a real change: assigning 5 to an Id that is
                // already 5 makes no SetInt call.
                if (_Id != value)
                {
                    _Id = value;
                    GDEDataManager.SetInt(_key, IdKey, _Id);
                }
            }
        }

        private static string UnlockKey = "Unlock";
        private int _Unlock;
        public int Unlock
        {
            get { return _Unlock; }
            set
            {
                if (_Unlock != value)
                {
                    _Unlock = value;
                    GDEDataManager.SetInt(_key, UnlockKey, _Unlock);
                }
            }
        }

        private static string NameKey = "Name";
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }
            }
        }

        private static string CategoryKey = "Category";
        private string _Category;
        public string Category
        {
            get { return _Category; }
            set
            {
                if (_Category != value)
                {
                    _Category = value;
                    GDEDataManager.SetString(_key, CategoryKey, _Category);
                }
            }
        }

        private static string DescriptionKey = "Description";
        private string _Description;
        public string Description
        {
            get { return _Description; }
            set
            {
                if (_Description != value)
                {
                    _Description = value;
                    GDEDataManager.SetString(_key, DescriptionKey, _Description);
                }
            }
        }

        /// <summary>
        /// Starts a new dictionary tagged with the schema name under "_gdeSchema", then merges in
        /// one entry per field under the same key strings LoadFromDict reads.
        /// </summary>
        public override Dictionary<string, object> SaveToDict ()
        {
            Dictionary<string, object> dict = new Dictionary<string, object> ();
            dict.Add ("_gdeSchema", "revChristmasRewards");
            dict.Merge (true, Id.ToGDEDict (IdKey),
                Unlock.ToGDEDict (UnlockKey),
                Name.ToGDEDict (NameKey),
                Category.ToGDEDict (CategoryKey),
                Description.ToGDEDict (DescriptionKey));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {}

        /// <summary>
        /// _key is set first because LoadFromSavedData and the Reset methods read it. With a null
        /// dict the fields keep their current values; otherwise each field is passed as an out
        /// argument, so the call assigns it.
        /// </summary>
        public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if (dict != null)
            {
                dict.TryGetInt (IdKey, out _Id);
                dict.TryGetInt (UnlockKey, out _Unlock);
                dict.TryGetString (NameKey, out _Name);
                dict.TryGetString (CategoryKey, out _Category);
                dict.TryGetString (DescriptionKey, out _Description);
            }

            // Runs even when dict is null, so values held by GDEDataManager are applied on top of
            // whatever came from dict.
            LoadFromSavedData (dataKey);
        }

        public override void LoadFromSavedData (string dataKey)
        {
            _key = dataKey;
            // The field just filled from dict is passed in as the fallback, and whatever GetInt
            // returns replaces it.
            _Id = GDEDataManager.GetInt (_key, IdKey, _Id);
            _Unlock = GDEDataManager.GetInt (_key, UnlockKey, _Unlock);
            _Name = GDEDataManager.GetString (_key, NameKey, _Name);
            _Category = GDEDataManager.GetString (_key, CategoryKey, _Category);
            _Description = GDEDataManager.GetString (_key, DescriptionKey, _Description);
       }

        public GDErevChristmasRewardsData ShallowClone()
        {
            // The new GUID key makes the clone a separate record. The initializer runs each
            // setter, and a setter writes only where the copied value differs from the fresh
            // object's default, so an Unlock of 0 or a null Name is never written for the clone.
            string newKey = Guid.NewGuid().ToString();
            return new GDErevChristmasRewardsData (newKey) {                 
                Id = this.Id,
                Unlock = this.Unlock,
                Name = this.Name,
                Category = this.Category,
                Description = this.Description,
            };
        }

        public GDErevChristmasRewardsData DeepClone()
        {
            // Returns the ShallowClone result unchanged; all fields are ints or strings, so there
            // is nothing nested to copy further.
            GDErevChristmasRewardsData clone = ShallowClone();
            return clone;
        }

        public void Reset_Id()
        {
            // Resets the stored value, reads the whole saved entry for _key back, and copies only
            // Id into its field; the other fields are left alone.
            GDEDataManager.ResetToDefault(_key, IdKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetInt (IdKey, out _Id);
        }

        public void Reset_Unlock()
        {
            GDEDataManager.ResetToDefault(_key, UnlockKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetInt (UnlockKey, out _Unlock);
        }

        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetString (NameKey, out _Name);
        }

        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetString (CategoryKey, out _Category);
        }

        public void Reset_Description()
        {
            GDEDataManager.ResetToDefault(_key, DescriptionKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            saveInfo.TryGetString (DescriptionKey, out _Description);
        }

        public void ResetAll()
        {
            // Resets all five stored values, then reloads through LoadFromDict, which also reruns
            // LoadFromSavedData for the same key.
            GDEDataManager.ResetToDefault(_key, IdKey);
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, UnlockKey);
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            GDEDataManager.ResetToDefault(_key, DescriptionKey);
            Dictionary<string, object> saveInfo;
            GDEDataManager.Get(_key, out saveInfo);
            LoadFromDict (_key, saveInfo);
        }
    }
}
