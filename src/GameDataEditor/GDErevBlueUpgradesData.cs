/*
 * Holds one revBlueUpgrades record, an int Id and six string fields, as cached values kept in step
 * with GDEDataManager under this item's key. Loading runs LoadFromDict, which copies values from a
 * supplied dictionary, then LoadFromSavedData, which asks GDEDataManager for each field and passes
 * the cached value along. Setters push single changes back through SetInt and SetString, and
 * SaveToDict turns the cache into a dictionary tagged with the schema name. The Reset_ methods and
 * ResetAll restore defaults in GDEDataManager first and only then re-read the cache, and that
 * order must be kept.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region GDE DATA

namespace GameDataEditor 
{
    /// <summary>
    /// _key comes from the base type and addresses every GDEDataManager call below; the constructor
    /// passes key to the base constructor, and both load methods assign _key again before reading.
    /// </summary>
    public class GDErevBlueUpgradesData : IGDEData
    {
        /// <summary>
        /// Cached copies of the record. Getters return these directly without asking
        /// GDEDataManager, so they are only as current as the last load, reset or set made on this
        /// instance.
        /// </summary>
        private int _Id;
        private string _Name;
        private string _Category;
        private string _Value;
        private string _Description;
        private string _Cost;
        private string _Graphic;
    
        /// <summary>
        /// Field names used as keys both in GDEDataManager and in the dictionaries. Setters,
        /// SaveToDict, both loads and the resets all use these same constants, so renaming one
        /// moves that field to a different key everywhere at once.
        /// </summary>
        private static string IdKey = "Id";
        private static string NameKey = "Name";
        private static string CategoryKey = "Category";
        private static string ValueKey = "Value";
        private static string DescriptionKey = "Description";
        private static string CostKey = "Cost";
        private static string GraphicKey = "Graphic";
        
        /// <summary>
        /// Registers the key under this type's schema name with GDEDataManager. The fields start at
        /// 0 and null until a load or a setter fills them.
        /// </summary>
        public GDErevBlueUpgradesData(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName<GDErevBlueUpgradesData>(), key);
        }
        
        
        public int Id
        {
            get { return _Id; }
            // Writes through only on a change. Setting Id from 5 to 5 makes no SetInt call, while
            // setting it from 5 to 6 updates the cache and then GDEDataManager.
            set 
            {
                if(_Id != value)
                {
                    _Id = value;
                    GDEDataManager.SetInt(_key, IdKey, _Id);
                }
            }
        }
        
        public string Name
        {
            get { return _Name; }
            // C# string != compares contents, so assigning an equal but separate string writes
            // nothing, and null to null is also no change.
            set 
            {
                if(_Name != value)
                {
                    _Name = value;
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }
            }
        }
        
        public string Category
        {
            get { return _Category; }
            set 
            {
                if(_Category != value)
                {
                    _Category = value;
                    GDEDataManager.SetString(_key, CategoryKey, _Category);
                }
            }
        }
        
        public string Value
        {
            get { return _Value; }
            set 
            {
                if(_Value != value)
                {
                    _Value = value;
                    GDEDataManager.SetString(_key, ValueKey, _Value);
                }
            }
        }
        
        public string Description
        {
            get { return _Description; }
            set 
            {
                if(_Description != value)
                {
                    _Description = value;
                    GDEDataManager.SetString(_key, DescriptionKey, _Description);
                }
            }
        }
        
        public string Cost
        {
            get { return _Cost; }
            set 
            {
                if(_Cost != value)
                {
                    _Cost = value;
                    GDEDataManager.SetString(_key, CostKey, _Cost);
                }
            }
        }
        
        public string Graphic
        {
            get { return _Graphic; }
            set 
            {
                if(_Graphic != value)
                {
                    _Graphic = value;
                    GDEDataManager.SetString(_key, GraphicKey, _Graphic);
                }
            }
        }
        
        
        /// <summary>
        /// Builds a fresh dictionary: the _gdeSchema entry names the schema, then each property's
        /// ToGDEDict result is merged in, Id first and Graphic last. Values come from the cached
        /// fields, not from GDEDataManager.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "revBlueUpgrades");
            dict.Merge(true, this.Id.ToGDEDict(IdKey));
            dict.Merge(true, this.Name.ToGDEDict(NameKey));
            dict.Merge(true, this.Category.ToGDEDict(CategoryKey));
            dict.Merge(true, this.Value.ToGDEDict(ValueKey));
            dict.Merge(true, this.Description.ToGDEDict(DescriptionKey));
            dict.Merge(true, this.Cost.ToGDEDict(CostKey));
            dict.Merge(true, this.Graphic.ToGDEDict(GraphicKey));
            return dict;
        }
        
        /// <summary>
        /// Empty here: every field of this record is an int or a string, with none referring to
        /// other items.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }
        
        /// <summary>
        /// Two-stage load. With a dictionary, its values fill the fields first, and
        /// LoadFromSavedData then runs with those values passed along to GDEDataManager. A null
        /// dictionary skips straight to LoadFromSavedData, so the fields keep whatever they held
        /// before.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }
            dict.TryGetInt(IdKey, out _Id);
            dict.TryGetString(NameKey, out _Name);
            dict.TryGetString(CategoryKey, out _Category);
            dict.TryGetString(ValueKey, out _Value);
            dict.TryGetString(DescriptionKey, out _Description);
            dict.TryGetString(CostKey, out _Cost);
            dict.TryGetString(GraphicKey, out _Graphic);
            LoadFromSavedData(dataKey);
        }
        
        /// <summary>
        /// Re-reads every field from GDEDataManager for dataKey, passing each current field value
        /// as the third argument. It also reassigns _key, so calling it with a different key
        /// rebinds this instance.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _Id = GDEDataManager.GetInt(_key, IdKey, _Id);
            _Name = GDEDataManager.GetString(_key, NameKey, _Name);
            _Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
            _Value = GDEDataManager.GetString(_key, ValueKey, _Value);
            _Description = GDEDataManager.GetString(_key, DescriptionKey, _Description);
            _Cost = GDEDataManager.GetString(_key, CostKey, _Cost);
            _Graphic = GDEDataManager.GetString(_key, GraphicKey, _Graphic);
        }
        
        /// <summary>
        /// Copies into a new item under a fresh Guid key. The initializer runs the setters after
        /// the constructor, while the fields are still 0 and null, so only values differing from
        /// those are written: an Id of 0 or a null Name is copied with no write.
        /// </summary>
        public GDErevBlueUpgradesData ShallowClone()
        {
            var newKey = System.Guid.NewGuid().ToString();
            var retItem = new GDErevBlueUpgradesData(newKey)
            {
                Id = this.Id,
                Name = this.Name,
                Category = this.Category,
                Value = this.Value,
                Description = this.Description,
                Cost = this.Cost,
                Graphic = this.Graphic
            };
            return retItem;
        }
        
        /// <summary>
        /// Same result as ShallowClone: the fields are ints and immutable strings, so there is
        /// nothing deeper to copy.
        /// </summary>
        public GDErevBlueUpgradesData DeepClone()
        {
            var retItem = ShallowClone();
            return retItem;
        }
        
        /// <summary>
        /// Restores the default in GDEDataManager first, then fetches this item's dictionary and
        /// reads Id back from it; reading before the reset would keep the old value in the cache.
        /// The other Reset_ methods follow the same steps for their own field.
        /// </summary>
        public void Reset_Id()
        {
            GDEDataManager.ResetToDefault(_key, IdKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(IdKey, out _Id);
        }
        
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(NameKey, out _Name);
        }
        
        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CategoryKey, out _Category);
        }
        
        public void Reset_Value()
        {
            GDEDataManager.ResetToDefault(_key, ValueKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(ValueKey, out _Value);
        }
        
        public void Reset_Description()
        {
            GDEDataManager.ResetToDefault(_key, DescriptionKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(DescriptionKey, out _Description);
        }
        
        public void Reset_Cost()
        {
            GDEDataManager.ResetToDefault(_key, CostKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CostKey, out _Cost);
        }
        
        public void Reset_Graphic()
        {
            GDEDataManager.ResetToDefault(_key, GraphicKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(GraphicKey, out _Graphic);
        }
        
        /// <summary>
        /// Resets all seven keys, then reloads through LoadFromDict, which reads the fetched
        /// dictionary and then calls LoadFromSavedData. A null dictionary leads to
        /// LoadFromSavedData alone.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, IdKey);
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            GDEDataManager.ResetToDefault(_key, ValueKey);
            GDEDataManager.ResetToDefault(_key, DescriptionKey);
            GDEDataManager.ResetToDefault(_key, CostKey);
            GDEDataManager.ResetToDefault(_key, GraphicKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
#endregion
