/*
 * Holds one record of the revPromo schema: six int fields followed by two strings. Each value sits
 * in a backing field whose setter calls GDEDataManager.SetInt or SetString under this item's key,
 * but only when the value actually changes. LoadFromDict takes values from a dictionary and then
 * defers to LoadFromSavedData, which asks the manager for every field with the current value as
 * the fallback argument, so the manager lookup runs last on both paths. SaveToDict produces a
 * schema-tagged dictionary, ShallowClone copies the record under a new Guid key, and each Reset
 * method calls ResetToDefault and then rereads the field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDErevPromoData : IGDEData
    {
        /// <summary>
        /// Hands the key to the base type and then registers it under the schema name, so clones
        /// made by ShallowClone are registered the same way as any other instance.
        /// </summary>
        public GDErevPromoData(string key) : base(key)
		{
			GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

		/// <summary>
		/// Key strings are matched exactly as written, so "cost" here and a differently cased
		/// "Cost" would be separate entries in a Dictionary&lt;string, object&gt; that uses the
		/// default comparer.
		/// </summary>
		private static string IdKey = "Id";
        private int _Id;
        public int Id
		{
			get { return _Id; }
			set {
                if(_Id != value)
                {
				    _Id = value;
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
                // Because of this check, assigning produceAmount = 10 when it already holds 10
                // makes no SetInt call, while 10 to 12 makes exactly one.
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
                // The int setters all follow this same compare-then-write pattern, so the backing
                // field and the manager's value only change together when the value actually
                // changes.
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
                // The string setters compare by value, so re-assigning equal text, or null over
                // null, sends nothing to SetString.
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

        public override System.Collections.Generic.Dictionary<string, object> SaveToDict()
        {
                // Starts from an empty dictionary on each call, so adding the schema tag cannot
                // collide with an existing entry.
                Dictionary<string, object> dict = new Dictionary<string, object>();

                // The "revPromo" tag goes in first, and the eight field entries are merged in
                // after it, in declaration order.
                dict.Add("_gdeSchema", "revPromo");
				dict.Merge(true, Id.ToGDEDict(IdKey));
				dict.Merge(true, produceAmount.ToGDEDict(produceAmountKey));
				dict.Merge(true, produceTime.ToGDEDict(produceTimeKey));
				dict.Merge(true, promoAmount.ToGDEDict(promoAmountKey));
				dict.Merge(true, promoTime.ToGDEDict(promoTimeKey));
				dict.Merge(true, cost.ToGDEDict(costKey));
				dict.Merge(true, Name.ToGDEDict(NameKey));
				dict.Merge(true, unlock.ToGDEDict(unlockKey));
				return dict;
        }

        /// <summary>
        /// Has an empty body, so calling it does nothing for either value of rebuildKeyList.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }
        
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With no dictionary, the fields are not touched here; the manager lookup then
            // receives their existing values as fallbacks.
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }
            // The six int fields are read with TryGetInt and the two string fields with
            // TryGetString, matching each field's declared type.
            dict.TryGetInt(IdKey, out _Id);
            dict.TryGetInt(produceAmountKey, out _produceAmount);
            dict.TryGetInt(produceTimeKey, out _produceTime);
            dict.TryGetInt(promoAmountKey, out _promoAmount);
            dict.TryGetInt(promoTimeKey, out _promoTime);
            dict.TryGetInt(costKey, out _cost);
            dict.TryGetString(NameKey, out _Name);
            dict.TryGetString(unlockKey, out _unlock);
            // Called after the reads so that the dictionary values become the third argument of
            // each manager lookup, and the lookup's result is what each field keeps.
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            // _key must be assigned before the lookups because each one is made under it.
            _key = dataKey;

            _Id = GDEDataManager.GetInt(_key, IdKey, _Id);
            _produceAmount = GDEDataManager.GetInt(_key, produceAmountKey, _produceAmount);
            _produceTime = GDEDataManager.GetInt(_key, produceTimeKey, _produceTime);
            _promoAmount = GDEDataManager.GetInt(_key, promoAmountKey, _promoAmount);
            _promoTime = GDEDataManager.GetInt(_key, promoTimeKey, _promoTime);
            _cost = GDEDataManager.GetInt(_key, costKey, _cost);
            _Name = GDEDataManager.GetString(_key, NameKey, _Name);
            _unlock = GDEDataManager.GetString(_key, unlockKey, _unlock);
        }

        // Create a shallow clone of this data with a new key.
        public GDErevPromoData ShallowClone()
        {
            // A fresh Guid string keeps the clone's key apart from the source's, so later setter
            // writes on the clone do not touch the source's entries.
            string id = Guid.NewGuid().ToString();
            // The initializer goes through the setters on a new instance whose ints start at 0 and
            // strings at null. A source cost of 0 therefore triggers no SetInt, while a promoTime
            // of 30 triggers exactly one, under the clone's key.
            return new GDErevPromoData(id)
            {
				Id = Id, 
				produceAmount = produceAmount, 
				produceTime = produceTime, 
				promoAmount = promoAmount, 
				promoTime = promoTime, 
				cost = cost, 
				Name = Name, 
				unlock = unlock
            };
        }

        // Create a deep clone of this data with a new key.
        public GDErevPromoData DeepClone()
        {
            // All eight fields are ints or immutable strings, so the shallow copy already holds
            // nothing shared that could change, and it is returned as is.
            var data = ShallowClone();
            return data;
        }

        public void Reset_Id()
        {
            // The reset has to come before Get, so the fetched dictionary carries the reset value
            // that is then written straight into _Id without the setter, and no SetInt follows.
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
            // The same reset-then-reread order applies here, and only _produceAmount is refreshed;
            // the other fields are left as they were.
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
            // This refreshes only the _unlock string field, using TryGetString, while the other
            // seven fields stay unchanged.
            dict.TryGetString(unlockKey, out _unlock);
        }

        public void ResetAll()
        {
            // All eight fields of this key are reset first, so one Get afterwards picks up every
            // reset value together.
            GDEDataManager.ResetToDefault(_key, IdKey);
            GDEDataManager.ResetToDefault(_key, produceAmountKey);
            GDEDataManager.ResetToDefault(_key, produceTimeKey);
            GDEDataManager.ResetToDefault(_key, promoAmountKey);
            GDEDataManager.ResetToDefault(_key, promoTimeKey);
            GDEDataManager.ResetToDefault(_key, costKey);
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, unlockKey);

			Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // LoadFromDict copies the fetched values and then runs LoadFromSavedData, so each
            // field ends with the manager's lookup result; if dict is null, only that lookup runs.
            LoadFromDict(_key, dict);
        }
    }
}
