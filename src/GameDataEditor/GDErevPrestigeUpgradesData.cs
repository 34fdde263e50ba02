/*
 * Holds one record of the revPrestigeUpgrades schema: an int Id and seven string fields, each in a
 * backing field whose setter forwards changes to GDEDataManager under this item's key. Loading
 * runs in two stages on every path: LoadFromDict fills fields from a supplied dictionary, then
 * LoadFromSavedData asks GDEDataManager for each field, passing the current value as the third
 * argument. SaveToDict turns the record back into a schema-tagged dictionary. ShallowClone copies
 * it under a fresh Guid key. The Reset methods call ResetToDefault and then reread the affected
 * fields from the manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDErevPrestigeUpgradesData : IGDEData
    {
        /// <summary>
        /// Passes the key to the base type, then registers it under the name SchemaName() returns,
        /// so every instance, clones included, calls RegisterItem once as it is created.
        /// </summary>
        public GDErevPrestigeUpgradesData(string key) : base(key)
		{
			GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

		/// <summary>
		/// Each static key string is shared by that field's setter, SaveToDict, both load methods
		/// and its Reset method, so changing one string changes the name used on all of those paths
		/// at once.
		/// </summary>
		private static string IdKey = "Id";
        private int _Id;
        public int Id
		{
			get { return _Id; }
			set {
                // The manager is called only on change: setting Id to 5 when it already holds 5
                // makes no call, while going from 5 to 6 calls SetInt once.
                if(_Id != value)
                {
				    _Id = value;
				    GDEDataManager.SetInt(_key, IdKey, _Id);
                }
			}
        }

		private static string NameKey = "Name";
        private string _Name;
        public string Name
		{
			get { return _Name; }
			set {
                // Strings compare by value here, so assigning an equal but separate string
                // instance skips SetString, and so does assigning null to a field that is already
                // null.
                if(_Name != value)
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
			set {
                if(_Category != value)
                {
				    _Category = value;
				    GDEDataManager.SetString(_key, CategoryKey, _Category);
                }
			}
        }

		private static string ValueKey = "Value";
        private string _Value;
        public string Value
		{
			get { return _Value; }
			set {
                if(_Value != value)
                {
				    _Value = value;
				    GDEDataManager.SetString(_key, ValueKey, _Value);
                }
			}
        }

		private static string LossKey = "Loss";
        private string _Loss;
        public string Loss
		{
			get { return _Loss; }
			set {
                if(_Loss != value)
                {
				    _Loss = value;
				    GDEDataManager.SetString(_key, LossKey, _Loss);
                }
			}
        }

		private static string DescriptionKey = "Description";
        private string _Description;
        public string Description
		{
			get { return _Description; }
			set {
                if(_Description != value)
                {
				    _Description = value;
				    GDEDataManager.SetString(_key, DescriptionKey, _Description);
                }
			}
        }

		private static string CostKey = "Cost";
        private string _Cost;
        public string Cost
		{
			get { return _Cost; }
			set {
                if(_Cost != value)
                {
				    _Cost = value;
				    GDEDataManager.SetString(_key, CostKey, _Cost);
                }
			}
        }

		private static string GraphicKey = "Graphic";
        private string _Graphic;
        public string Graphic
		{
			get { return _Graphic; }
			set {
                if(_Graphic != value)
                {
				    _Graphic = value;
				    GDEDataManager.SetString(_key, GraphicKey, _Graphic);
                }
			}
        }

        public override System.Collections.Generic.Dictionary<string, object> SaveToDict()
        {
                // A new dictionary is built on each call, so the Add of the schema tag cannot meet
                // an existing key; each field then contributes the entries its ToGDEDict produces
                // under its key name.
                Dictionary<string, object> dict = new Dictionary<string, object>();

                // The _gdeSchema entry ties the dictionary to this schema, alongside the field
                // entries merged below.
                dict.Add("_gdeSchema", "revPrestigeUpgrades");
				dict.Merge(true, Id.ToGDEDict(IdKey));
				dict.Merge(true, Name.ToGDEDict(NameKey));
				dict.Merge(true, Category.ToGDEDict(CategoryKey));
				dict.Merge(true, Value.ToGDEDict(ValueKey));
				dict.Merge(true, Loss.ToGDEDict(LossKey));
				dict.Merge(true, Description.ToGDEDict(DescriptionKey));
				dict.Merge(true, Cost.ToGDEDict(CostKey));
				dict.Merge(true, Graphic.ToGDEDict(GraphicKey));
				return dict;
        }

        /// <summary>
        /// Has an empty body, so a call does nothing whatever rebuildKeyList is; every field here
        /// is an int or a string.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }
        
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // A null dictionary skips the field reads and goes straight to the manager lookup,
            // which then gets the fields' current values as its fallback arguments.
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }
            dict.TryGetInt(IdKey, out _Id);
            dict.TryGetString(NameKey, out _Name);
            dict.TryGetString(CategoryKey, out _Category);
            dict.TryGetString(ValueKey, out _Value);
            dict.TryGetString(LossKey, out _Loss);
            dict.TryGetString(DescriptionKey, out _Description);
            dict.TryGetString(CostKey, out _Cost);
            dict.TryGetString(GraphicKey, out _Graphic);
            // Runs after the dictionary reads, so each manager lookup receives the dictionary
            // value as its third argument, and its result is what the field finally holds.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            // _key is set first because every lookup below uses it; each field is replaced by the
            // result the manager returns for it.
            _key = dataKey;

            _Id = GDEDataManager.GetInt(_key, IdKey, _Id);
            _Name = GDEDataManager.GetString(_key, NameKey, _Name);
            _Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
            _Value = GDEDataManager.GetString(_key, ValueKey, _Value);
            _Loss = GDEDataManager.GetString(_key, LossKey, _Loss);
            _Description = GDEDataManager.GetString(_key, DescriptionKey, _Description);
            _Cost = GDEDataManager.GetString(_key, CostKey, _Cost);
            _Graphic = GDEDataManager.GetString(_key, GraphicKey, _Graphic);
        }

        // Create a shallow clone of this data with a new key.
        public GDErevPrestigeUpgradesData ShallowClone()
        {
            // The new Guid string gives the clone a key of its own, so writes through the clone's
            // setters go under that key and not the source's.
            string id = Guid.NewGuid().ToString();
            // The object initializer runs after the constructor and goes through the public
            // setters. Each copied value that differs from the new instance's 0 or null is
            // therefore written under the new key, while a source Id of 0 or a null Graphic causes
            // no write.
            return new GDErevPrestigeUpgradesData(id)
            {
				Id = Id, 
				Name = Name, 
				Category = Category, 
				Value = Value, 
				Loss = Loss, 
				Description = Description, 
				Cost = Cost, 
				Graphic = Graphic
            };
        }

        // Create a deep clone of this data with a new key.
        public GDErevPrestigeUpgradesData DeepClone()
        {
            // Every field is an int or an immutable string, so the shallow copy shares nothing
            // that could change and serves as the deep clone.
            var data = ShallowClone();
            return data;
        }

        public void Reset_Id()
        {
            // ResetToDefault must run before Get, so the fetched dictionary already holds the
            // reset value when it is copied into _Id; the setter is bypassed, so no SetInt
            // follows.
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
            // This uses the same reset-then-reread order as Reset_Id, writing straight into _Name
            // without going through the setter's change check.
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

        public void Reset_Loss()
        {
            GDEDataManager.ResetToDefault(_key, LossKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // As with the other single-field resets, only _Loss is reread; all other fields keep
            // whatever values they held.
            dict.TryGetString(LossKey, out _Loss);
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

        public void ResetAll()
        {
            // Every field of this key is reset before the dictionary is fetched, so the single Get
            // below reflects all eight resets.
            GDEDataManager.ResetToDefault(_key, IdKey);
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            GDEDataManager.ResetToDefault(_key, ValueKey);
            GDEDataManager.ResetToDefault(_key, LossKey);
            GDEDataManager.ResetToDefault(_key, DescriptionKey);
            GDEDataManager.ResetToDefault(_key, CostKey);
            GDEDataManager.ResetToDefault(_key, GraphicKey);

			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // LoadFromDict copies the fetched values and then runs LoadFromSavedData, so the
            // fields end with the manager's lookup results; a null dict goes straight to that
            // lookup.
            LoadFromDict(_key, dict);
        }
    }
}
