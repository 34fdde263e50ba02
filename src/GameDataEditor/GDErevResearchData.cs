/*
 * Exposes one revResearch record held by GDEDataManager as eight string properties, each cached in
 * a private field. A setter writes to the manager only when the new text differs from the cached
 * one. LoadFromDict fills the fields from a dictionary and then LoadFromSavedData reads each field
 * from the manager under the record's key. SaveToDict builds a dictionary tagged "revResearch",
 * ShallowClone copies every value into a record with a new Guid key, and the Reset methods restore
 * fields in the manager before reloading the cached copies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    /// <summary>
    /// Typed view of one "revResearch" record, whose field values are held in
    /// GDEDataManager under this record's key.
    /// </summary>
    public class GDErevResearchData : IGDEData
    {
        /// <summary>
        /// Every instance, clones included, is registered under the schema name that SchemaName
        /// returns, before any property is set.
        /// </summary>
        public GDErevResearchData(string key) : base(key)
		{
			// Registers the key under this schema so the manager lists the record as part of
			// revResearch.
			GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

		/// <summary>
		/// These static strings are the field names in the manager's storage; renaming one would
		/// leave values saved under the old name unread.
		/// </summary>
		private static string NameKey = "Name";
        private string _Name;
        public string Name
		{
			get { return _Name; }
			set {
                // String != compares the text, so setting the same name again makes no SetString
                // call.
                if(_Name != value)
                {
				    _Name = value;
				    // Written at once under this record's key, so the change is in the manager
				    // before the setter returns.
				    GDEDataManager.SetString(_key, NameKey, _Name);
                }
			}
        }

		/// <summary>
		/// Kind of project: "building" unlocks the city upgrade of the same name; other values,
		/// such as "clever_1" or "floor_10", encode the bonus it grants.
		/// </summary>
		private static string TypeKey = "Type";
        private string _Type;
        public string Type
		{
			get { return _Type; }
			set {
                if(_Type != value)
                {
				    _Type = value;
				    GDEDataManager.SetString(_key, TypeKey, _Type);
                }
			}
        }

		/// <summary>
		/// Category is stored and compared as plain text like the other fields; the setter checks
		/// no values.
		/// </summary>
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

		/// <summary>
		/// Ideas, CostUnlock and CostHurry are numbers kept as text, so values too large for an
		/// int fit; readers parse them as double.
		/// </summary>
		private static string IdeasKey = "Ideas";
        private string _Ideas;
        public string Ideas
		{
			get { return _Ideas; }
			set {
                if(_Ideas != value)
                {
				    _Ideas = value;
				    GDEDataManager.SetString(_key, IdeasKey, _Ideas);
                }
			}
        }

		private static string CostUnlockKey = "CostUnlock";
        private string _CostUnlock;
        public string CostUnlock
		{
			get { return _CostUnlock; }
			set {
                if(_CostUnlock != value)
                {
				    _CostUnlock = value;
				    GDEDataManager.SetString(_key, CostUnlockKey, _CostUnlock);
                }
			}
        }

		private static string CostHurryKey = "CostHurry";
        private string _CostHurry;
        public string CostHurry
		{
			get { return _CostHurry; }
			set {
                if(_CostHurry != value)
                {
				    _CostHurry = value;
				    GDEDataManager.SetString(_key, CostHurryKey, _CostHurry);
                }
			}
        }

        /// <summary>
        /// Built from the cached property values, not read back from the manager; the "_gdeSchema"
        /// entry names the schema, followed by one Merge per field in declaration order.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, object> SaveToDict()
        {
                Dictionary<string, object> dict = new Dictionary<string, object>();

                dict.Add("_gdeSchema", "revResearch");
				dict.Merge(true, Name.ToGDEDict(NameKey));
				dict.Merge(true, Type.ToGDEDict(TypeKey));
				dict.Merge(true, Category.ToGDEDict(CategoryKey));
				dict.Merge(true, Description.ToGDEDict(DescriptionKey));
				dict.Merge(true, Graphic.ToGDEDict(GraphicKey));
				dict.Merge(true, Ideas.ToGDEDict(IdeasKey));
				dict.Merge(true, CostUnlock.ToGDEDict(CostUnlockKey));
				dict.Merge(true, CostHurry.ToGDEDict(CostHurryKey));
				return dict;
        }

        /// <summary>
        /// Left empty: all eight fields are plain strings, with no references to other items to
        /// refresh.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }
        
        /// <summary>
        /// _key is set before anything else because LoadFromSavedData and the setters work under
        /// it. A null dict skips to saved data, with the current field values passed along as they
        /// are.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }
            // Fields are filled from the dictionary before LoadFromSavedData, which passes each
            // field's current value into its Get call.
            dict.TryGetString(NameKey, out _Name);
            dict.TryGetString(TypeKey, out _Type);
            dict.TryGetString(CategoryKey, out _Category);
            dict.TryGetString(DescriptionKey, out _Description);
            dict.TryGetString(GraphicKey, out _Graphic);
            dict.TryGetString(IdeasKey, out _Ideas);
            dict.TryGetString(CostUnlockKey, out _CostUnlock);
            dict.TryGetString(CostHurryKey, out _CostHurry);
            // Runs last, so what the manager returns for each field is what the properties end up
            // holding.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            // Each Get receives the field's current value as its last argument; after LoadFromDict
            // that argument is the dictionary's text.
            _Name = GDEDataManager.GetString(_key, NameKey, _Name);
            _Type = GDEDataManager.GetString(_key, TypeKey, _Type);
            _Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
            _Description = GDEDataManager.GetString(_key, DescriptionKey, _Description);
            _Graphic = GDEDataManager.GetString(_key, GraphicKey, _Graphic);
            _Ideas = GDEDataManager.GetString(_key, IdeasKey, _Ideas);
            _CostUnlock = GDEDataManager.GetString(_key, CostUnlockKey, _CostUnlock);
            _CostHurry = GDEDataManager.GetString(_key, CostHurryKey, _CostHurry);
        }

        // Create a shallow clone of this data with a new key.
        public GDErevResearchData ShallowClone()
        {
            // A fresh Guid key keeps the clone's writes apart from this record's stored values.
            string id = Guid.NewGuid().ToString();
            // The initializer runs through the setters, so each non-null field is written under
            // the new key; a null field equals the clone's starting value and is skipped by the
            // change check.
            return new GDErevResearchData(id)
            {
				Name = Name, 
				Type = Type, 
				Category = Category, 
				Description = Description, 
				Graphic = Graphic, 
				Ideas = Ideas, 
				CostUnlock = CostUnlock, 
				CostHurry = CostHurry
            };
        }

        // Create a deep clone of this data with a new key.
        public GDErevResearchData DeepClone()
        {
            // Every field is a string, so a shallow copy is already independent of the source
            // record.
            var data = ShallowClone();
            return data;
        }

        /// <summary>
        /// Restores the field in the manager, then rereads it from the dictionary that Get returns
        /// for the key, so the cached _Name matches what the reset left.
        /// </summary>
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(NameKey, out _Name);
        }

        public void Reset_Type()
        {
            GDEDataManager.ResetToDefault(_key, TypeKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(TypeKey, out _Type);
        }

        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault(_key, CategoryKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CategoryKey, out _Category);
        }

        public void Reset_Description()
        {
            GDEDataManager.ResetToDefault(_key, DescriptionKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(DescriptionKey, out _Description);
        }

        public void Reset_Graphic()
        {
            GDEDataManager.ResetToDefault(_key, GraphicKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(GraphicKey, out _Graphic);
        }

        public void Reset_Ideas()
        {
            GDEDataManager.ResetToDefault(_key, IdeasKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(IdeasKey, out _Ideas);
        }

        public void Reset_CostUnlock()
        {
            GDEDataManager.ResetToDefault(_key, CostUnlockKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CostUnlockKey, out _CostUnlock);
        }

        public void Reset_CostHurry()
        {
            GDEDataManager.ResetToDefault(_key, CostHurryKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CostHurryKey, out _CostHurry);
        }

        /// <summary>
        /// Resets all eight fields in the manager first, then reloads everything once at the end.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, TypeKey);
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            GDEDataManager.ResetToDefault(_key, DescriptionKey);
            GDEDataManager.ResetToDefault(_key, GraphicKey);
            GDEDataManager.ResetToDefault(_key, IdeasKey);
            GDEDataManager.ResetToDefault(_key, CostUnlockKey);
            GDEDataManager.ResetToDefault(_key, CostHurryKey);

			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // LoadFromDict also runs LoadFromSavedData, and if Get leaves dict null it uses saved
            // data alone.
            LoadFromDict(_key, dict);
        }
    }
}
