/*
 * Wraps one revPromoUpgrades record held by GDEDataManager as typed properties. Each property
 * keeps a private copy and, when set to a different value, writes it straight to the manager under
 * this record's key and the field's name. LoadFromDict fills the copies from a dictionary first
 * and then calls LoadFromSavedData, which reads each field from the manager, so stored values come
 * after the dictionary's. SaveToDict builds a dictionary tagged with the schema name. The Reset
 * methods restore fields in the manager and reload the copies, and the clones copy all values into
 * a record under a fresh Guid key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    /// <summary>
    /// Typed view of one "revPromoUpgrades" record: one level of a promotion agency, with
    /// the revPromo fields plus the campaign count and the prices of the next level.
    /// </summary>
    public class GDErevPromoUpgradesData : IGDEData
    {
        /// <summary>
        /// Every instance, clones included, is registered under the schema name that SchemaName
        /// returns.
        /// </summary>
        public GDErevPromoUpgradesData(string key) : base(key)
		{
			// Registers the key under this schema so the manager lists the record as part of
			// revPromoUpgrades.
			GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

		/// <summary>
		/// These static strings are the field names the manager stores values under; renaming one
		/// would leave values saved under the old name unread.
		/// </summary>
		private static string IdKey = "Id";
        private int _Id;
        public int Id
		{
			get { return _Id; }
			set {
                // Only a real change is written: setting Id to 3 while it is already 3 makes no
                // manager call.
                if(_Id != value)
                {
				    _Id = value;
				    // Each changed property is written at once, as its own SetInt call.
				    GDEDataManager.SetInt(_key, IdKey, _Id);
                }
			}
        }

		private static string produceAmountKey = "produceAmount";
        private int _produceAmount;
        public int produceAmount
		{
			get { return _produceAmount; }
			set {
                if(_produceAmount != value)
                {
				    _produceAmount = value;
				    GDEDataManager.SetInt(_key, produceAmountKey, _produceAmount);
                }
			}
        }

		private static string produceTimeKey = "produceTime";
        private int _produceTime;
        public int produceTime
		{
			get { return _produceTime; }
			set {
                if(_produceTime != value)
                {
				    _produceTime = value;
				    GDEDataManager.SetInt(_key, produceTimeKey, _produceTime);
                }
			}
        }

		private static string promoAmountKey = "promoAmount";
        private int _promoAmount;
        public int promoAmount
		{
			get { return _promoAmount; }
			set {
                if(_promoAmount != value)
                {
				    _promoAmount = value;
				    GDEDataManager.SetInt(_key, promoAmountKey, _promoAmount);
                }
			}
        }

		private static string promoTimeKey = "promoTime";
        private int _promoTime;
        public int promoTime
		{
			get { return _promoTime; }
			set {
                if(_promoTime != value)
                {
				    _promoTime = value;
				    GDEDataManager.SetInt(_key, promoTimeKey, _promoTime);
                }
			}
        }

		private static string costKey = "cost";
        private int _cost;
        public int cost
		{
			get { return _cost; }
			set {
                if(_cost != value)
                {
				    _cost = value;
				    GDEDataManager.SetInt(_key, costKey, _cost);
                }
			}
        }

		private static string NameKey = "Name";
        private string _Name;
        public string Name
		{
			get { return _Name; }
			set {
                // For strings, != compares the text, so assigning an equal string held in a
                // different object is skipped too.
                if(_Name != value)
                {
				    _Name = value;
				    GDEDataManager.SetString(_key, NameKey, _Name);
                }
			}
        }

		private static string unlockKey = "unlock";
        private string _unlock;
        public string unlock
		{
			get { return _unlock; }
			set {
                if(_unlock != value)
                {
				    _unlock = value;
				    GDEDataManager.SetString(_key, unlockKey, _unlock);
                }
			}
        }

		/// <summary>
		/// Campaigns to claim on this level before the next level can be bought.
		/// </summary>
		private static string countKey = "count";
        private int _count;
        public int count
		{
			get { return _count; }
			set {
                if(_count != value)
                {
				    _count = value;
				    GDEDataManager.SetInt(_key, countKey, _count);
                }
			}
        }

		/// <summary>
		/// Price of the next level, in Promotion (levelCost) or in Gold (levelGold).
		/// </summary>
		private static string levelCostKey = "levelCost";
        /// <summary>
        /// levelCost is the only float field: it is written with SetFloat and read with TryGetFloat
        /// and GetFloat, and the change check compares it exactly.
        /// </summary>
        private float _levelCost;
        public float levelCost
		{
			get { return _levelCost; }
			set {
                if(_levelCost != value)
                {
				    _levelCost = value;
				    GDEDataManager.SetFloat(_key, levelCostKey, _levelCost);
                }
			}
        }

		private static string levelGoldKey = "levelGold";
        private int _levelGold;
        public int levelGold
		{
			get { return _levelGold; }
			set {
                if(_levelGold != value)
                {
				    _levelGold = value;
				    GDEDataManager.SetInt(_key, levelGoldKey, _levelGold);
                }
			}
        }

        /// <summary>
        /// Builds a new dictionary from the current property values, not from the manager. The
        /// "_gdeSchema" entry names the schema and each Merge adds one field under its key, in
        /// declaration order.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, object> SaveToDict()
        {
                Dictionary<string, object> dict = new Dictionary<string, object>();

                dict.Add("_gdeSchema", "revPromoUpgrades");
				dict.Merge(true, Id.ToGDEDict(IdKey));
				dict.Merge(true, produceAmount.ToGDEDict(produceAmountKey));
				dict.Merge(true, produceTime.ToGDEDict(produceTimeKey));
				dict.Merge(true, promoAmount.ToGDEDict(promoAmountKey));
				dict.Merge(true, promoTime.ToGDEDict(promoTimeKey));
				dict.Merge(true, cost.ToGDEDict(costKey));
				dict.Merge(true, Name.ToGDEDict(NameKey));
				dict.Merge(true, unlock.ToGDEDict(unlockKey));
				dict.Merge(true, count.ToGDEDict(countKey));
				dict.Merge(true, levelCost.ToGDEDict(levelCostKey));
				dict.Merge(true, levelGold.ToGDEDict(levelGoldKey));
				return dict;
        }

        /// <summary>
        /// Left empty: none of the eleven fields refers to another item that would need updating.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }
        
        /// <summary>
        /// _key is set first because LoadFromSavedData and the setters read and write under it. A
        /// null dict skips to saved data alone, with the current field values passed along as they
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
            // Filling the fields from the dictionary first matters because LoadFromSavedData
            // passes each field's current value into its Get call.
            dict.TryGetInt(IdKey, out _Id);
            dict.TryGetInt(produceAmountKey, out _produceAmount);
            dict.TryGetInt(produceTimeKey, out _produceTime);
            dict.TryGetInt(promoAmountKey, out _promoAmount);
            dict.TryGetInt(promoTimeKey, out _promoTime);
            dict.TryGetInt(costKey, out _cost);
            dict.TryGetString(NameKey, out _Name);
            dict.TryGetString(unlockKey, out _unlock);
            dict.TryGetInt(countKey, out _count);
            dict.TryGetFloat(levelCostKey, out _levelCost);
            dict.TryGetInt(levelGoldKey, out _levelGold);
            // Runs after the dictionary reads, so what the manager returns for each field is what
            // the properties end up holding.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            // Each Get receives the field's current value as its last argument, so for a record
            // built by LoadFromDict that argument is the dictionary's value.
            _Id = GDEDataManager.GetInt(_key, IdKey, _Id);
            _produceAmount = GDEDataManager.GetInt(_key, produceAmountKey, _produceAmount);
            _produceTime = GDEDataManager.GetInt(_key, produceTimeKey, _produceTime);
            _promoAmount = GDEDataManager.GetInt(_key, promoAmountKey, _promoAmount);
            _promoTime = GDEDataManager.GetInt(_key, promoTimeKey, _promoTime);
            _cost = GDEDataManager.GetInt(_key, costKey, _cost);
            _Name = GDEDataManager.GetString(_key, NameKey, _Name);
            _unlock = GDEDataManager.GetString(_key, unlockKey, _unlock);
            _count = GDEDataManager.GetInt(_key, countKey, _count);
            _levelCost = GDEDataManager.GetFloat(_key, levelCostKey, _levelCost);
            _levelGold = GDEDataManager.GetInt(_key, levelGoldKey, _levelGold);
        }

        // Create a shallow clone of this data with a new key.
        public GDErevPromoUpgradesData ShallowClone()
        {
            // A new Guid gives the clone its own key, so writes through the clone go to a
            // different record from this one.
            string id = Guid.NewGuid().ToString();
            // The initializer runs through the setters after the constructor. Each field that
            // differs from its type's default (0, 0f or null) is therefore written under the new
            // key, while fields equal to the default are skipped by the change check.
            return new GDErevPromoUpgradesData(id)
            {
				Id = Id, 
				produceAmount = produceAmount, 
				produceTime = produceTime, 
				promoAmount = promoAmount, 
				promoTime = promoTime, 
				cost = cost, 
				Name = Name, 
				unlock = unlock, 
				count = count, 
				levelCost = levelCost, 
				levelGold = levelGold
            };
        }

        // Create a deep clone of this data with a new key.
        public GDErevPromoUpgradesData DeepClone()
        {
            // A shallow copy suffices here because every field is a number or a string.
            var data = ShallowClone();
            return data;
        }

        /// <summary>
        /// Restores this field in the manager and then reads it back from the dictionary that Get
        /// returns for the key, so the cached _Id matches what the reset left.
        /// </summary>
        public void Reset_Id()
        {
            GDEDataManager.ResetToDefault(_key, IdKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(IdKey, out _Id);
        }

        public void Reset_produceAmount()
        {
            GDEDataManager.ResetToDefault(_key, produceAmountKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(produceAmountKey, out _produceAmount);
        }

        public void Reset_produceTime()
        {
            GDEDataManager.ResetToDefault(_key, produceTimeKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(produceTimeKey, out _produceTime);
        }

        public void Reset_promoAmount()
        {
            GDEDataManager.ResetToDefault(_key, promoAmountKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(promoAmountKey, out _promoAmount);
        }

        public void Reset_promoTime()
        {
            GDEDataManager.ResetToDefault(_key, promoTimeKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(promoTimeKey, out _promoTime);
        }

        public void Reset_cost()
        {
            GDEDataManager.ResetToDefault(_key, costKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(costKey, out _cost);
        }

        /// <summary>
        /// String fields use TryGetString here; a Reset method must use the TryGet that matches its
        /// field's type, or the cached copy is not refilled.
        /// </summary>
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(NameKey, out _Name);
        }

        public void Reset_unlock()
        {
            GDEDataManager.ResetToDefault(_key, unlockKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(unlockKey, out _unlock);
        }

        public void Reset_count()
        {
            GDEDataManager.ResetToDefault(_key, countKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(countKey, out _count);
        }

        /// <summary>
        /// Float counterpart of the same steps, through TryGetFloat.
        /// </summary>
        public void Reset_levelCost()
        {
            GDEDataManager.ResetToDefault(_key, levelCostKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(levelCostKey, out _levelCost);
        }

        public void Reset_levelGold()
        {
            GDEDataManager.ResetToDefault(_key, levelGoldKey);
			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(levelGoldKey, out _levelGold);
        }

        /// <summary>
        /// Resets all eleven fields in the manager, then reloads everything once at the end instead
        /// of once per field as the single Reset methods do.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, IdKey);
            GDEDataManager.ResetToDefault(_key, produceAmountKey);
            GDEDataManager.ResetToDefault(_key, produceTimeKey);
            GDEDataManager.ResetToDefault(_key, promoAmountKey);
            GDEDataManager.ResetToDefault(_key, promoTimeKey);
            GDEDataManager.ResetToDefault(_key, costKey);
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, unlockKey);
            GDEDataManager.ResetToDefault(_key, countKey);
            GDEDataManager.ResetToDefault(_key, levelCostKey);
            GDEDataManager.ResetToDefault(_key, levelGoldKey);

			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // LoadFromDict also runs LoadFromSavedData, and if Get leaves dict null it falls back
            // to saved data alone.
            LoadFromDict(_key, dict);
        }
    }
}
