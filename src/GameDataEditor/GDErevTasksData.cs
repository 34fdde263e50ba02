/*
 * Holds one record of the revTasks schema and keeps it in step with GDEDataManager, which is the
 * store every read and write here goes through. A record is made with a key and registered under
 * its schema name. Each setter writes its value to the manager as soon as the value changes.
 * LoadFromDict fills the fields from a dictionary and then lets the manager's values replace them.
 * SaveToDict goes the other way and builds a dictionary from the current values. The Reset methods
 * return fields to their defaults in the manager and then read the result back into the fields.
 * Every field is an int or a string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GameDataEditor
{

    /// <summary>
    /// The field _key is not declared in this class but is used by every setter, loader and reset,
    /// so it comes from the base; all manager calls are keyed by it.
    /// </summary>
    public class GDErevTasksData : IGDEData
	{
		/// <summary>
		/// Registers the key with the manager under the name from SchemaName, before any field is
		/// set. Object initializers, as used in ShallowClone, run only after this, so the key is
		/// registered before their setters write.
		/// </summary>
		public GDErevTasksData(string key) : base(key) 
		{
            GDEDataManager.RegisterItem(this.SchemaName<GDErevTasksData>(), key);
        }

        /// <summary>
        /// Each static key string is used three ways: as the dictionary key in SaveToDict and
        /// LoadFromDict, as the field name in manager calls, and in the Reset methods. Changing one
        /// means data stored under the old name is no longer found by this class.
        /// </summary>
        static string chanceKey = "chance";

		private int _chance;
		public int chance
		{
			get { return _chance; }
			set
			{
				// The write happens only on a real change. Setting chance from 5 to 5 does
				// nothing; setting it from 5 to 7 updates the field and calls SetInt once. Writing
				// to _chance directly, as the loaders do, bypasses the manager.
				if (_chance != value)
				{
					_chance = value;
					GDEDataManager.SetInt(_key, chanceKey, _chance);
				}
			}
		}
        /// <summary>
        /// amount_min and amount_max are separate ints. Nothing here checks that one is at most the
        /// other.
        /// </summary>
        static string amount_minKey = "amount_min";

		private int _amount_min;
		public int amount_min
		{
			get { return _amount_min; }
			set
			{
				if (_amount_min != value)
				{
					_amount_min = value;
					GDEDataManager.SetInt(_key, amount_minKey, _amount_min);
				}
			}
		}
        static string amount_maxKey = "amount_max";

		private int _amount_max;
		public int amount_max
		{
			get { return _amount_max; }
			set
			{
				if (_amount_max != value)
				{
					_amount_max = value;
					GDEDataManager.SetInt(_key, amount_maxKey, _amount_max);
				}
			}
		}
        /// <summary>
        /// From progress onward every field is stored and compared as a string, including the time
        /// and reward fields. C# string != compares contents, so assigning an equal but distinct
        /// string does not trigger SetString.
        /// </summary>
        static string progressKey = "progress";

		private string _progress;
		public string progress
		{
			get { return _progress; }
			set
			{
				if (_progress != value)
				{
					_progress = value;
					GDEDataManager.SetString(_key, progressKey, _progress);
				}
			}
		}
        static string kindKey = "kind";

		private string _kind;
		public string kind
		{
			get { return _kind; }
			set
			{
				if (_kind != value)
				{
					_kind = value;
					GDEDataManager.SetString(_key, kindKey, _kind);
				}
			}
		}
        static string time_01Key = "time_01";

		private string _time_01;
		public string time_01
		{
			get { return _time_01; }
			set
			{
				if (_time_01 != value)
				{
					_time_01 = value;
					GDEDataManager.SetString(_key, time_01Key, _time_01);
				}
			}
		}
        static string time_02Key = "time_02";

		private string _time_02;
		public string time_02
		{
			get { return _time_02; }
			set
			{
				if (_time_02 != value)
				{
					_time_02 = value;
					GDEDataManager.SetString(_key, time_02Key, _time_02);
				}
			}
		}
        static string time_03Key = "time_03";

		private string _time_03;
		public string time_03
		{
			get { return _time_03; }
			set
			{
				if (_time_03 != value)
				{
					_time_03 = value;
					GDEDataManager.SetString(_key, time_03Key, _time_03);
				}
			}
		}
        /// <summary>
        /// The reward values are kept as strings, so any arithmetic on them needs parsing by the
        /// caller.
        /// </summary>
        static string rew_goldKey = "rew_gold";

		private string _rew_gold;
		public string rew_gold
		{
			get { return _rew_gold; }
			set
			{
				if (_rew_gold != value)
				{
					_rew_gold = value;
					GDEDataManager.SetString(_key, rew_goldKey, _rew_gold);
				}
			}
		}
        static string rew_heartKey = "rew_heart";

		private string _rew_heart;
		public string rew_heart
		{
			get { return _rew_heart; }
			set
			{
				if (_rew_heart != value)
				{
					_rew_heart = value;
					GDEDataManager.SetString(_key, rew_heartKey, _rew_heart);
				}
			}
		}
        static string rew_dollarKey = "rew_dollar";

		private string _rew_dollar;
		public string rew_dollar
		{
			get { return _rew_dollar; }
			set
			{
				if (_rew_dollar != value)
				{
					_rew_dollar = value;
					GDEDataManager.SetString(_key, rew_dollarKey, _rew_dollar);
				}
			}
		}
        static string rew_xpKey = "rew_xp";

		private string _rew_xp;
		public string rew_xp
		{
			get { return _rew_xp; }
			set
			{
				if (_rew_xp != value)
				{
					_rew_xp = value;
					GDEDataManager.SetString(_key, rew_xpKey, _rew_xp);
				}
			}
		}
        static string rew_investorsKey = "rew_investors";

		private string _rew_investors;
		public string rew_investors
		{
			get { return _rew_investors; }
			set
			{
				if (_rew_investors != value)
				{
					_rew_investors = value;
					GDEDataManager.SetString(_key, rew_investorsKey, _rew_investors);
				}
			}
		}
        static string rew_spinsKey = "rew_spins";

		private string _rew_spins;
		public string rew_spins
		{
			get { return _rew_spins; }
			set
			{
				if (_rew_spins != value)
				{
					_rew_spins = value;
					GDEDataManager.SetString(_key, rew_spinsKey, _rew_spins);
				}
			}
		}
        static string rew_shufflesKey = "rew_shuffles";

		private string _rew_shuffles;
		public string rew_shuffles
		{
			get { return _rew_shuffles; }
			set
			{
				if (_rew_shuffles != value)
				{
					_rew_shuffles = value;
					GDEDataManager.SetString(_key, rew_shufflesKey, _rew_shuffles);
				}
			}
		}
        static string rew_knowhowKey = "rew_knowhow";

		private string _rew_knowhow;
		public string rew_knowhow
		{
			get { return _rew_knowhow; }
			set
			{
				if (_rew_knowhow != value)
				{
					_rew_knowhow = value;
					GDEDataManager.SetString(_key, rew_knowhowKey, _rew_knowhow);
				}
			}
		}
        static string rew_promoKey = "rew_promo";

		private string _rew_promo;
		public string rew_promo
		{
			get { return _rew_promo; }
			set
			{
				if (_rew_promo != value)
				{
					_rew_promo = value;
					GDEDataManager.SetString(_key, rew_promoKey, _rew_promo);
				}
			}
		}
        static string reward_factorKey = "reward_factor";

		private string _reward_factor;
		public string reward_factor
		{
			get { return _reward_factor; }
			set
			{
				if (_reward_factor != value)
				{
					_reward_factor = value;
					GDEDataManager.SetString(_key, reward_factorKey, _reward_factor);
				}
			}
		}
        static string descriptionKey = "description";

		private string _description;
		public string description
		{
			get { return _description; }
			set
			{
				if (_description != value)
				{
					_description = value;
					GDEDataManager.SetString(_key, descriptionKey, _description);
				}
			}
		}

        /// <summary>
        /// Builds a new dictionary from the current property values. It tags the dictionary with a
        /// schema name and then merges in one entry per field through ToGDEDict. The result uses
        /// the same keys that LoadFromDict reads.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // The schema tag is the literal "revTasks". It is not taken from the SchemaName call
            // the constructor uses.
            dict.Add("_gdeSchema", "revTasks");
            dict.Merge(true, chance.ToGDEDict(chanceKey));
            dict.Merge(true, amount_min.ToGDEDict(amount_minKey));
            dict.Merge(true, amount_max.ToGDEDict(amount_maxKey));
            dict.Merge(true, progress.ToGDEDict(progressKey));
            dict.Merge(true, kind.ToGDEDict(kindKey));
            dict.Merge(true, time_01.ToGDEDict(time_01Key));
            dict.Merge(true, time_02.ToGDEDict(time_02Key));
            dict.Merge(true, time_03.ToGDEDict(time_03Key));
            dict.Merge(true, rew_gold.ToGDEDict(rew_goldKey));
            dict.Merge(true, rew_heart.ToGDEDict(rew_heartKey));
            dict.Merge(true, rew_dollar.ToGDEDict(rew_dollarKey));
            dict.Merge(true, rew_xp.ToGDEDict(rew_xpKey));
            dict.Merge(true, rew_investors.ToGDEDict(rew_investorsKey));
            dict.Merge(true, rew_spins.ToGDEDict(rew_spinsKey));
            dict.Merge(true, rew_shuffles.ToGDEDict(rew_shufflesKey));
            dict.Merge(true, rew_knowhow.ToGDEDict(rew_knowhowKey));
            dict.Merge(true, rew_promo.ToGDEDict(rew_promoKey));
            dict.Merge(true, reward_factor.ToGDEDict(reward_factorKey));
            dict.Merge(true, description.ToGDEDict(descriptionKey));
            return dict;
        }

        /// <summary>
        /// Does nothing and ignores rebuildKeyList.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {}

		/// <summary>
		/// Sets _key first, so the null branch and the later LoadFromSavedData both use the new
		/// key. With a dictionary, fields are read from it and then passed on to LoadFromSavedData.
		/// The manager's answer for each field therefore has the last word.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // TryGetInt and TryGetString write through out parameters, so each field is assigned
            // by the call whether or not its key is present in the dictionary.
            dict.TryGetInt(chanceKey, out _chance);
            dict.TryGetInt(amount_minKey, out _amount_min);
            dict.TryGetInt(amount_maxKey, out _amount_max);
            dict.TryGetString(progressKey, out _progress);
            dict.TryGetString(kindKey, out _kind);
            dict.TryGetString(time_01Key, out _time_01);
            dict.TryGetString(time_02Key, out _time_02);
            dict.TryGetString(time_03Key, out _time_03);
            dict.TryGetString(rew_goldKey, out _rew_gold);
            dict.TryGetString(rew_heartKey, out _rew_heart);
            dict.TryGetString(rew_dollarKey, out _rew_dollar);
            dict.TryGetString(rew_xpKey, out _rew_xp);
            dict.TryGetString(rew_investorsKey, out _rew_investors);
            dict.TryGetString(rew_spinsKey, out _rew_spins);
            dict.TryGetString(rew_shufflesKey, out _rew_shuffles);
            dict.TryGetString(rew_knowhowKey, out _rew_knowhow);
            dict.TryGetString(rew_promoKey, out _rew_promo);
            dict.TryGetString(reward_factorKey, out _reward_factor);
            dict.TryGetString(descriptionKey, out _description);
            // This must stay after the dictionary reads. Each field read above becomes the
            // fallback argument for the manager lookup.
            LoadFromSavedData(dataKey);
        }

		/// <summary>
		/// Reads each field from the manager by key. It passes the field's current value as the
		/// third argument, which is the value from LoadFromDict or whatever the field held before,
		/// and stores whatever the manager returns. Setters are not used here, so nothing is
		/// written back while loading.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
            _key = dataKey;
            // For example, if LoadFromDict left _chance at 3, GetInt receives 3 along with the
            // key, and its return value becomes the new _chance.
            _chance = GDEDataManager.GetInt(_key, chanceKey, _chance);
            _amount_min = GDEDataManager.GetInt(_key, amount_minKey, _amount_min);
            _amount_max = GDEDataManager.GetInt(_key, amount_maxKey, _amount_max);
            _progress = GDEDataManager.GetString(_key, progressKey, _progress);
            _kind = GDEDataManager.GetString(_key, kindKey, _kind);
            _time_01 = GDEDataManager.GetString(_key, time_01Key, _time_01);
            _time_02 = GDEDataManager.GetString(_key, time_02Key, _time_02);
            _time_03 = GDEDataManager.GetString(_key, time_03Key, _time_03);
            _rew_gold = GDEDataManager.GetString(_key, rew_goldKey, _rew_gold);
            _rew_heart = GDEDataManager.GetString(_key, rew_heartKey, _rew_heart);
            _rew_dollar = GDEDataManager.GetString(_key, rew_dollarKey, _rew_dollar);
            _rew_xp = GDEDataManager.GetString(_key, rew_xpKey, _rew_xp);
            _rew_investors = GDEDataManager.GetString(_key, rew_investorsKey, _rew_investors);
            _rew_spins = GDEDataManager.GetString(_key, rew_spinsKey, _rew_spins);
            _rew_shuffles = GDEDataManager.GetString(_key, rew_shufflesKey, _rew_shuffles);
            _rew_knowhow = GDEDataManager.GetString(_key, rew_knowhowKey, _rew_knowhow);
            _rew_promo = GDEDataManager.GetString(_key, rew_promoKey, _rew_promo);
            _reward_factor = GDEDataManager.GetString(_key, reward_factorKey, _reward_factor);
            _description = GDEDataManager.GetString(_key, descriptionKey, _description);
        }

        /// <summary>
        /// Copies every field into a new record under a fresh key. The copy goes through the public
        /// setters in the object initializer. A field that differs from the new object's starting
        /// value (0 for ints, null for strings) is therefore also written to the manager under the
        /// new key. A field equal to that starting value, such as chance of 0, causes no write.
        /// </summary>
        public GDErevTasksData ShallowClone()
        {
            // The new key is a random GUID string, so the clone never shares its manager entries
            // with the source record.
            var key = Guid.NewGuid().ToString();
            return new GDErevTasksData(key)
			{
				       chance = this.chance
				,      amount_min = this.amount_min
				,      amount_max = this.amount_max
				,      progress = this.progress
				,      kind = this.kind
				,      time_01 = this.time_01
				,      time_02 = this.time_02
				,      time_03 = this.time_03
				,      rew_gold = this.rew_gold
				,      rew_heart = this.rew_heart
				,      rew_dollar = this.rew_dollar
				,      rew_xp = this.rew_xp
				,      rew_investors = this.rew_investors
				,      rew_spins = this.rew_spins
				,      rew_shuffles = this.rew_shuffles
				,      rew_knowhow = this.rew_knowhow
				,      rew_promo = this.rew_promo
				,      reward_factor = this.reward_factor
				,      description = this.description
			};
        }

		/// <summary>
		/// Returns exactly what ShallowClone returns. Every field here is an int or a string, so
		/// there are no nested objects to copy separately.
		/// </summary>
		public GDErevTasksData DeepClone()
		{
            var clone = ShallowClone();
            return clone;
		}
        
        /// <summary>
        /// Each Reset method asks the manager to restore one field's default, then fetches the
        /// record's dictionary and reads that one field from it. The other in-memory fields are
        /// left as they are.
        /// </summary>
        public void Reset_chance()
        {
            GDEDataManager.ResetToDefault(_key, chanceKey);
            // The Get must come after ResetToDefault, so the dictionary read reflects the reset
            // value.
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetInt(chanceKey, out _chance);
        }

        public void Reset_amount_min()
        {
            GDEDataManager.ResetToDefault(_key, amount_minKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetInt(amount_minKey, out _amount_min);
        }

        public void Reset_amount_max()
        {
            GDEDataManager.ResetToDefault(_key, amount_maxKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetInt(amount_maxKey, out _amount_max);
        }

        public void Reset_progress()
        {
            GDEDataManager.ResetToDefault(_key, progressKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(progressKey, out _progress);
        }

        public void Reset_kind()
        {
            GDEDataManager.ResetToDefault(_key, kindKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(kindKey, out _kind);
        }

        public void Reset_time_01()
        {
            GDEDataManager.ResetToDefault(_key, time_01Key);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(time_01Key, out _time_01);
        }

        public void Reset_time_02()
        {
            GDEDataManager.ResetToDefault(_key, time_02Key);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(time_02Key, out _time_02);
        }

        public void Reset_time_03()
        {
            GDEDataManager.ResetToDefault(_key, time_03Key);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(time_03Key, out _time_03);
        }

        public void Reset_rew_gold()
        {
            GDEDataManager.ResetToDefault(_key, rew_goldKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(rew_goldKey, out _rew_gold);
        }

        public void Reset_rew_heart()
        {
            GDEDataManager.ResetToDefault(_key, rew_heartKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(rew_heartKey, out _rew_heart);
        }

        public void Reset_rew_dollar()
        {
            GDEDataManager.ResetToDefault(_key, rew_dollarKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(rew_dollarKey, out _rew_dollar);
        }

        public void Reset_rew_xp()
        {
            GDEDataManager.ResetToDefault(_key, rew_xpKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(rew_xpKey, out _rew_xp);
        }

        public void Reset_rew_investors()
        {
            GDEDataManager.ResetToDefault(_key, rew_investorsKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(rew_investorsKey, out _rew_investors);
        }

        public void Reset_rew_spins()
        {
            GDEDataManager.ResetToDefault(_key, rew_spinsKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(rew_spinsKey, out _rew_spins);
        }

        public void Reset_rew_shuffles()
        {
            GDEDataManager.ResetToDefault(_key, rew_shufflesKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(rew_shufflesKey, out _rew_shuffles);
        }

        public void Reset_rew_knowhow()
        {
            GDEDataManager.ResetToDefault(_key, rew_knowhowKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(rew_knowhowKey, out _rew_knowhow);
        }

        public void Reset_rew_promo()
        {
            GDEDataManager.ResetToDefault(_key, rew_promoKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(rew_promoKey, out _rew_promo);
        }

        public void Reset_reward_factor()
        {
            GDEDataManager.ResetToDefault(_key, reward_factorKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(reward_factorKey, out _reward_factor);
        }

        public void Reset_description()
        {
            GDEDataManager.ResetToDefault(_key, descriptionKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(descriptionKey, out _description);
        }

        /// <summary>
        /// Resets all nineteen keys in the manager, starting with progress and kind. It then
        /// reloads through LoadFromDict, so every field is refreshed in one pass instead of one Get
        /// per field.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, progressKey);
            GDEDataManager.ResetToDefault(_key, kindKey);
            GDEDataManager.ResetToDefault(_key, chanceKey);
            GDEDataManager.ResetToDefault(_key, amount_minKey);
            GDEDataManager.ResetToDefault(_key, amount_maxKey);
            GDEDataManager.ResetToDefault(_key, time_01Key);
            GDEDataManager.ResetToDefault(_key, time_02Key);
            GDEDataManager.ResetToDefault(_key, time_03Key);
            GDEDataManager.ResetToDefault(_key, rew_goldKey);
            GDEDataManager.ResetToDefault(_key, rew_heartKey);
            GDEDataManager.ResetToDefault(_key, rew_dollarKey);
            GDEDataManager.ResetToDefault(_key, rew_xpKey);
            GDEDataManager.ResetToDefault(_key, rew_investorsKey);
            GDEDataManager.ResetToDefault(_key, rew_spinsKey);
            GDEDataManager.ResetToDefault(_key, rew_shufflesKey);
            GDEDataManager.ResetToDefault(_key, rew_knowhowKey);
            GDEDataManager.ResetToDefault(_key, rew_promoKey);
            GDEDataManager.ResetToDefault(_key, reward_factorKey);
            GDEDataManager.ResetToDefault(_key, descriptionKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            // If Get yields a null dictionary, LoadFromDict falls back to LoadFromSavedData alone.
            LoadFromDict(_key, dict);
        }
	}
}
