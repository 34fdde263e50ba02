using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
	/// <summary>
	/// Data record for one "district" schema entry. Every field is mirrored in GDEDataManager under
	/// this instance's key, and the string keys below must match the field names used in the stored
	/// data.
	/// </summary>
	public class GDEdistrictData : IGDEData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GDEdistrictData"/> class.
		/// </summary>
		/// <param name="key">
		/// This must be a unique key used to store and reference this data.
		/// You can get an auto generated guid string by calling System.Guid.NewGuid().ToString()
		/// </param>
		public GDEdistrictData(string key)
			: base(key)
		{
			// link this data to the manager so we can get a list of all items
			GDEDataManager.RegisterItem(this.SchemaName(), key);
		}

		#region Accessors
		public bool Active
		{
			get
			{
				return _Active;
			}
			set
			{
				// The write to the manager happens only when the value actually changes, so
				// assigning the same value again stores nothing. This applies to every setter in
				// this class.
				if (_Active != value)
				{
					_Active = value;
					// The manager is updated at once on every real change, so there is no separate
					// save step for single fields.
					GDEDataManager.SetBool(_key, ActiveKey, _Active);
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
				// String comparison here is by value, so an equal string held in a different
				// instance does not trigger a write. Assigning null over a non-null value counts
				// as a change and is stored.
				if (_Name != value)
				{
					_Name = value;
					GDEDataManager.SetString(_key, NameKey, _Name);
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

		public string SubCategory
		{
			get
			{
				return _SubCategory;
			}
			set
			{
				if (_SubCategory != value)
				{
					_SubCategory = value;
					GDEDataManager.SetString(_key, SubCategoryKey, _SubCategory);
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

		public string Currency
		{
			get
			{
				return _Currency;
			}
			set
			{
				if (_Currency != value)
				{
					_Currency = value;
					GDEDataManager.SetString(_key, CurrencyKey, _Currency);
				}
			}
		}

		public string MaxLevel
		{
			get
			{
				return _MaxLevel;
			}
			set
			{
				if (_MaxLevel != value)
				{
					_MaxLevel = value;
					GDEDataManager.SetString(_key, MaxLevelKey, _MaxLevel);
				}
			}
		}

		public string Bonus
		{
			get
			{
				return _Bonus;
			}
			set
			{
				if (_Bonus != value)
				{
					_Bonus = value;
					GDEDataManager.SetString(_key, BonusKey, _Bonus);
				}
			}
		}

		public string BonusString
		{
			get
			{
				return _BonusString;
			}
			set
			{
				if (_BonusString != value)
				{
					_BonusString = value;
					GDEDataManager.SetString(_key, BonusStringKey, _BonusString);
				}
			}
		}

		public string ren
		{
			get
			{
				return _ren;
			}
			set
			{
				if (_ren != value)
				{
					_ren = value;
					GDEDataManager.SetString(_key, renKey, _ren);
				}
			}
		}

		public string spa
		{
			get
			{
				return _spa;
			}
			set
			{
				if (_spa != value)
				{
					_spa = value;
					GDEDataManager.SetString(_key, spaKey, _spa);
				}
			}
		}

		public string rpl
		{
			get
			{
				return _rpl;
			}
			set
			{
				if (_rpl != value)
				{
					_rpl = value;
					GDEDataManager.SetString(_key, rplKey, _rpl);
				}
			}
		}

		public string gro
		{
			get
			{
				return _gro;
			}
			set
			{
				if (_gro != value)
				{
					_gro = value;
					GDEDataManager.SetString(_key, groKey, _gro);
				}
			}
		}

		public string gre
		{
			get
			{
				return _gre;
			}
			set
			{
				if (_gre != value)
				{
					_gre = value;
					GDEDataManager.SetString(_key, greKey, _gre);
				}
			}
		}

		public string gsp
		{
			get
			{
				return _gsp;
			}
			set
			{
				if (_gsp != value)
				{
					_gsp = value;
					GDEDataManager.SetString(_key, gspKey, _gsp);
				}
			}
		}

		public string grp
		{
			get
			{
				return _grp;
			}
			set
			{
				if (_grp != value)
				{
					_grp = value;
					GDEDataManager.SetString(_key, grpKey, _grp);
				}
			}
		}

		public string ggr
		{
			get
			{
				return _ggr;
			}
			set
			{
				if (_ggr != value)
				{
					_ggr = value;
					GDEDataManager.SetString(_key, ggrKey, _ggr);
				}
			}
		}

		public string awe
		{
			get
			{
				return _awe;
			}
			set
			{
				if (_awe != value)
				{
					_awe = value;
					GDEDataManager.SetString(_key, aweKey, _awe);
				}
			}
		}

		public string lov
		{
			get
			{
				return _lov;
			}
			set
			{
				if (_lov != value)
				{
					_lov = value;
					GDEDataManager.SetString(_key, lovKey, _lov);
				}
			}
		}

		public string ahe
		{
			get
			{
				return _ahe;
			}
			set
			{
				if (_ahe != value)
				{
					_ahe = value;
					GDEDataManager.SetString(_key, aheKey, _ahe);
				}
			}
		}

		public string eci
		{
			get
			{
				return _eci;
			}
			set
			{
				if (_eci != value)
				{
					_eci = value;
					GDEDataManager.SetString(_key, eciKey, _eci);
				}
			}
		}

		public string cif
		{
			get
			{
				return _cif;
			}
			set
			{
				if (_cif != value)
				{
					_cif = value;
					GDEDataManager.SetString(_key, cifKey, _cif);
				}
			}
		}

		public string hap
		{
			get
			{
				return _hap;
			}
			set
			{
				if (_hap != value)
				{
					_hap = value;
					GDEDataManager.SetString(_key, hapKey, _hap);
				}
			}
		}

		public string Conditions
		{
			get
			{
				return _Conditions;
			}
			set
			{
				if (_Conditions != value)
				{
					_Conditions = value;
					GDEDataManager.SetString(_key, ConditionsKey, _Conditions);
				}
			}
		}

		public string History
		{
			get
			{
				return _History;
			}
			set
			{
				if (_History != value)
				{
					_History = value;
					GDEDataManager.SetString(_key, HistoryKey, _History);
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

		public string OrigCost
		{
			get
			{
				return _OrigCost;
			}
			set
			{
				if (_OrigCost != value)
				{
					_OrigCost = value;
					GDEDataManager.SetString(_key, OrigCostKey, _OrigCost);
				}
			}
		}

		public string EndSum
		{
			get
			{
				return _EndSum;
			}
			set
			{
				if (_EndSum != value)
				{
					_EndSum = value;
					GDEDataManager.SetString(_key, EndSumKey, _EndSum);
				}
			}
		}

		public string Factor
		{
			get
			{
				return _Factor;
			}
			set
			{
				if (_Factor != value)
				{
					_Factor = value;
					GDEDataManager.SetString(_key, FactorKey, _Factor);
				}
			}
		}

		#endregion Accessors

		#region Member Variables
		bool _Active;
		string _Name;
		string _Category;
		string _SubCategory;
		string _Cost;
		string _Currency;
		string _MaxLevel;
		string _Bonus;
		string _BonusString;
		string _ren;
		string _spa;
		string _rpl;
		string _gro;
		string _gre;
		string _gsp;
		string _grp;
		string _ggr;
		string _awe;
		string _lov;
		string _ahe;
		string _eci;
		string _cif;
		string _hap;
		string _Conditions;
		string _History;
		string _Graphic;
		string _OrigCost;
		string _EndSum;
		string _Factor;
		#endregion Member Variables

		#region Public Methods
		/// <summary>
		/// Save this instance.
		/// </summary>
		public override Dictionary<string, object> SaveToDict()
		{
			// The export is built fresh on each call, so changing the returned dictionary does not
			// affect this instance or the stored data.
			Dictionary<string, object> dict = new Dictionary<string, object>();

			// add an identifier to the gde data (Useful if using multiple schema's)
			dict.Add("_gdeSchema", "district");

			// convert local variables into GDE data format (dictionary)
			dict.Merge(true, Active.ToGDEDict(ActiveKey));
			// Each field goes in under its member key; merging with true lets a later entry
			// overwrite an earlier one with the same key, so the schema tag must not share a name
			// with any field key.
			dict.Merge(true, Name.ToGDEDict(NameKey));
			dict.Merge(true, Category.ToGDEDict(CategoryKey));
			dict.Merge(true, SubCategory.ToGDEDict(SubCategoryKey));
			dict.Merge(true, Cost.ToGDEDict(CostKey));
			dict.Merge(true, Currency.ToGDEDict(CurrencyKey));
			dict.Merge(true, MaxLevel.ToGDEDict(MaxLevelKey));
			dict.Merge(true, Bonus.ToGDEDict(BonusKey));
			dict.Merge(true, BonusString.ToGDEDict(BonusStringKey));
			dict.Merge(true, ren.ToGDEDict(renKey));
			dict.Merge(true, spa.ToGDEDict(spaKey));
			dict.Merge(true, rpl.ToGDEDict(rplKey));
			dict.Merge(true, gro.ToGDEDict(groKey));
			dict.Merge(true, gre.ToGDEDict(greKey));
			dict.Merge(true, gsp.ToGDEDict(gspKey));
			dict.Merge(true, grp.ToGDEDict(grpKey));
			dict.Merge(true, ggr.ToGDEDict(ggrKey));
			dict.Merge(true, awe.ToGDEDict(aweKey));
			dict.Merge(true, lov.ToGDEDict(lovKey));
			dict.Merge(true, ahe.ToGDEDict(aheKey));
			dict.Merge(true, eci.ToGDEDict(eciKey));
			dict.Merge(true, cif.ToGDEDict(cifKey));
			dict.Merge(true, hap.ToGDEDict(hapKey));
			dict.Merge(true, Conditions.ToGDEDict(ConditionsKey));
			dict.Merge(true, History.ToGDEDict(HistoryKey));
			dict.Merge(true, Graphic.ToGDEDict(GraphicKey));
			dict.Merge(true, OrigCost.ToGDEDict(OrigCostKey));
			dict.Merge(true, EndSum.ToGDEDict(EndSumKey));
			dict.Merge(true, Factor.ToGDEDict(FactorKey));

			return dict;
		}

		/// <summary>
		/// Updates any custom items.
		/// </summary>
		public override void UpdateCustomItems(bool rebuildKeyList)
		{
		}

		/// <summary>
		/// Loads from a dictionary. Or if the dictionary is null, calls LoadFromSavedData()
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			// The key is set before the dictionary is read so that LoadFromSavedData and every
			// later setter write under the same key. Values read from the dictionary become the
			// fallbacks that saved data can then override, so saved data always wins over the
			// dictionary for any key it holds.
			_key = dataKey;

			// set all the local variables from the dictionary (which should be data stored on disk)
			if (dict != null)
			{
				// A key missing from the dictionary sets the field to its type default through the
				// out parameter, which then becomes the fallback handed to LoadFromSavedData.
				dict.TryGetBool(ActiveKey, out _Active);
				dict.TryGetString(NameKey, out _Name);
				dict.TryGetString(CategoryKey, out _Category);
				dict.TryGetString(SubCategoryKey, out _SubCategory);
				dict.TryGetString(CostKey, out _Cost);
				dict.TryGetString(CurrencyKey, out _Currency);
				dict.TryGetString(MaxLevelKey, out _MaxLevel);
				dict.TryGetString(BonusKey, out _Bonus);
				dict.TryGetString(BonusStringKey, out _BonusString);
				dict.TryGetString(renKey, out _ren);
				dict.TryGetString(spaKey, out _spa);
				dict.TryGetString(rplKey, out _rpl);
				dict.TryGetString(groKey, out _gro);
				dict.TryGetString(greKey, out _gre);
				dict.TryGetString(gspKey, out _gsp);
				dict.TryGetString(grpKey, out _grp);
				dict.TryGetString(ggrKey, out _ggr);
				dict.TryGetString(aweKey, out _awe);
				dict.TryGetString(lovKey, out _lov);
				dict.TryGetString(aheKey, out _ahe);
				dict.TryGetString(eciKey, out _eci);
				dict.TryGetString(cifKey, out _cif);
				dict.TryGetString(hapKey, out _hap);
				dict.TryGetString(ConditionsKey, out _Conditions);
				dict.TryGetString(HistoryKey, out _History);
				dict.TryGetString(GraphicKey, out _Graphic);
				dict.TryGetString(OrigCostKey, out _OrigCost);
				dict.TryGetString(EndSumKey, out _EndSum);
				dict.TryGetString(FactorKey, out _Factor);

				// load all data (default and saved)
				LoadFromSavedData(dataKey);
			}
			else
			{
				// With no dictionary, the fallbacks passed to the manager are whatever the fields
				// already hold: false and null on a fresh instance, or the previous values on a
				// reused one.
				LoadFromSavedData(dataKey);
			}
		}

		/// <summary>
		/// Loads all data from either saved data or defaults if no save data found.
		/// </summary>
		/// <param name='dataKey'>
		/// Data key.
		/// </param>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;

			// create or load local variables from GDEDataManager
			_Active = GDEDataManager.GetBool(_key, ActiveKey, _Active);
			_Name = GDEDataManager.GetString(_key, NameKey, _Name);
			_Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
			_SubCategory = GDEDataManager.GetString(_key, SubCategoryKey, _SubCategory);
			_Cost = GDEDataManager.GetString(_key, CostKey, _Cost);
			_Currency = GDEDataManager.GetString(_key, CurrencyKey, _Currency);
			_MaxLevel = GDEDataManager.GetString(_key, MaxLevelKey, _MaxLevel);
			_Bonus = GDEDataManager.GetString(_key, BonusKey, _Bonus);
			_BonusString = GDEDataManager.GetString(_key, BonusStringKey, _BonusString);
			_ren = GDEDataManager.GetString(_key, renKey, _ren);
			_spa = GDEDataManager.GetString(_key, spaKey, _spa);
			_rpl = GDEDataManager.GetString(_key, rplKey, _rpl);
			_gro = GDEDataManager.GetString(_key, groKey, _gro);
			_gre = GDEDataManager.GetString(_key, greKey, _gre);
			_gsp = GDEDataManager.GetString(_key, gspKey, _gsp);
			_grp = GDEDataManager.GetString(_key, grpKey, _grp);
			_ggr = GDEDataManager.GetString(_key, ggrKey, _ggr);
			_awe = GDEDataManager.GetString(_key, aweKey, _awe);
			_lov = GDEDataManager.GetString(_key, lovKey, _lov);
			_ahe = GDEDataManager.GetString(_key, aheKey, _ahe);
			_eci = GDEDataManager.GetString(_key, eciKey, _eci);
			_cif = GDEDataManager.GetString(_key, cifKey, _cif);
			_hap = GDEDataManager.GetString(_key, hapKey, _hap);
			_Conditions = GDEDataManager.GetString(_key, ConditionsKey, _Conditions);
			_History = GDEDataManager.GetString(_key, HistoryKey, _History);
			_Graphic = GDEDataManager.GetString(_key, GraphicKey, _Graphic);
			_OrigCost = GDEDataManager.GetString(_key, OrigCostKey, _OrigCost);
			_EndSum = GDEDataManager.GetString(_key, EndSumKey, _EndSum);
			_Factor = GDEDataManager.GetString(_key, FactorKey, _Factor);
		}

		/// <summary>
		/// Creates a shallow clone of this data with a new key.
		/// </summary>
		public GDEdistrictData ShallowClone()
		{
			// A fresh GUID gives the clone its own storage key, so changes to the clone never
			// touch the original's stored data.
			string uniqueKey = System.Guid.NewGuid().ToString();

			// create a shallow clone
			return new GDEdistrictData(uniqueKey) {
					Active = this.Active,
					Name = this.Name,
					Category = this.Category,
					SubCategory = this.SubCategory,
					Cost = this.Cost,
					Currency = this.Currency,
					MaxLevel = this.MaxLevel,
					Bonus = this.Bonus,
					BonusString = this.BonusString,
					ren = this.ren,
					spa = this.spa,
					rpl = this.rpl,
					gro = this.gro,
					gre = this.gre,
					gsp = this.gsp,
					grp = this.grp,
					ggr = this.ggr,
					awe = this.awe,
					lov = this.lov,
					ahe = this.ahe,
					eci = this.eci,
					cif = this.cif,
					hap = this.hap,
					Conditions = this.Conditions,
					History = this.History,
					Graphic = this.Graphic,
					OrigCost = this.OrigCost,
					EndSum = this.EndSum,
					Factor = this.Factor,
			};
		}

		/// <summary>
		/// Creates a deep clone of this data.
		/// </summary>
		public GDEdistrictData DeepClone()
		{
			// create a shallow clone
			GDEdistrictData newClone = ShallowClone();

			// deep members here. None found


			return newClone;
		}

		/// <summary>
		/// Resets Active to default.
		/// </summary>
		public void Reset_Active()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, ActiveKey);

			// Reload this data
			Dictionary<string, object> dict;
			// The dictionary from Get is used without a null check, so this reset assumes the
			// manager holds an entry for this key.
			GDEDataManager.Get(_key, out dict);
			// Only this one field is refreshed; other fields keep their in-memory values even if
			// the stored data differs.
			dict.TryGetBool(ActiveKey, out _Active);
		}

		/// <summary>
		/// Resets Name to default.
		/// </summary>
		public void Reset_Name()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, NameKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(NameKey, out _Name);
		}

		/// <summary>
		/// Resets Category to default.
		/// </summary>
		public void Reset_Category()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, CategoryKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(CategoryKey, out _Category);
		}

		/// <summary>
		/// Resets SubCategory to default.
		/// </summary>
		public void Reset_SubCategory()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, SubCategoryKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(SubCategoryKey, out _SubCategory);
		}

		/// <summary>
		/// Resets Cost to default.
		/// </summary>
		public void Reset_Cost()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, CostKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(CostKey, out _Cost);
		}

		/// <summary>
		/// Resets Currency to default.
		/// </summary>
		public void Reset_Currency()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, CurrencyKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(CurrencyKey, out _Currency);
		}

		/// <summary>
		/// Resets MaxLevel to default.
		/// </summary>
		public void Reset_MaxLevel()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, MaxLevelKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(MaxLevelKey, out _MaxLevel);
		}

		/// <summary>
		/// Resets Bonus to default.
		/// </summary>
		public void Reset_Bonus()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, BonusKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(BonusKey, out _Bonus);
		}

		/// <summary>
		/// Resets BonusString to default.
		/// </summary>
		public void Reset_BonusString()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, BonusStringKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(BonusStringKey, out _BonusString);
		}

		/// <summary>
		/// Resets ren to default.
		/// </summary>
		public void Reset_ren()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, renKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(renKey, out _ren);
		}

		/// <summary>
		/// Resets spa to default.
		/// </summary>
		public void Reset_spa()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, spaKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(spaKey, out _spa);
		}

		/// <summary>
		/// Resets rpl to default.
		/// </summary>
		public void Reset_rpl()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, rplKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(rplKey, out _rpl);
		}

		/// <summary>
		/// Resets gro to default.
		/// </summary>
		public void Reset_gro()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, groKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(groKey, out _gro);
		}

		/// <summary>
		/// Resets gre to default.
		/// </summary>
		public void Reset_gre()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, greKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(greKey, out _gre);
		}

		/// <summary>
		/// Resets gsp to default.
		/// </summary>
		public void Reset_gsp()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, gspKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(gspKey, out _gsp);
		}

		/// <summary>
		/// Resets grp to default.
		/// </summary>
		public void Reset_grp()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, grpKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(grpKey, out _grp);
		}

		/// <summary>
		/// Resets ggr to default.
		/// </summary>
		public void Reset_ggr()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, ggrKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(ggrKey, out _ggr);
		}

		/// <summary>
		/// Resets awe to default.
		/// </summary>
		public void Reset_awe()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, aweKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(aweKey, out _awe);
		}

		/// <summary>
		/// Resets lov to default.
		/// </summary>
		public void Reset_lov()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, lovKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(lovKey, out _lov);
		}

		/// <summary>
		/// Resets ahe to default.
		/// </summary>
		public void Reset_ahe()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, aheKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(aheKey, out _ahe);
		}

		/// <summary>
		/// Resets eci to default.
		/// </summary>
		public void Reset_eci()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, eciKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(eciKey, out _eci);
		}

		/// <summary>
		/// Resets cif to default.
		/// </summary>
		public void Reset_cif()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, cifKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(cifKey, out _cif);
		}

		/// <summary>
		/// Resets hap to default.
		/// </summary>
		public void Reset_hap()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, hapKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(hapKey, out _hap);
		}

		/// <summary>
		/// Resets Conditions to default.
		/// </summary>
		public void Reset_Conditions()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, ConditionsKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(ConditionsKey, out _Conditions);
		}

		/// <summary>
		/// Resets History to default.
		/// </summary>
		public void Reset_History()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, HistoryKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(HistoryKey, out _History);
		}

		/// <summary>
		/// Resets Graphic to default.
		/// </summary>
		public void Reset_Graphic()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, GraphicKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(GraphicKey, out _Graphic);
		}

		/// <summary>
		/// Resets OrigCost to default.
		/// </summary>
		public void Reset_OrigCost()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, OrigCostKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(OrigCostKey, out _OrigCost);
		}

		/// <summary>
		/// Resets EndSum to default.
		/// </summary>
		public void Reset_EndSum()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, EndSumKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(EndSumKey, out _EndSum);
		}

		/// <summary>
		/// Resets Factor to default.
		/// </summary>
		public void Reset_Factor()
		{
			// reset the data back to its initial state
			GDEDataManager.ResetToDefault(_key, FactorKey);

			// Reload this data
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(FactorKey, out _Factor);
		}

		/// <summary>
		/// Resets all member variables to their default values.
		/// </summary>
		public void ResetAll()
		{
			// Active is reset near the end rather than first, as it is elsewhere; the order has no
			// effect because no field is read back until the reload below.
			GDEDataManager.ResetToDefault(_key, NameKey);
			GDEDataManager.ResetToDefault(_key, CategoryKey);
			GDEDataManager.ResetToDefault(_key, SubCategoryKey);
			GDEDataManager.ResetToDefault(_key, CostKey);
			GDEDataManager.ResetToDefault(_key, CurrencyKey);
			GDEDataManager.ResetToDefault(_key, MaxLevelKey);
			GDEDataManager.ResetToDefault(_key, BonusKey);
			GDEDataManager.ResetToDefault(_key, BonusStringKey);
			GDEDataManager.ResetToDefault(_key, renKey);
			GDEDataManager.ResetToDefault(_key, spaKey);
			GDEDataManager.ResetToDefault(_key, rplKey);
			GDEDataManager.ResetToDefault(_key, groKey);
			GDEDataManager.ResetToDefault(_key, greKey);
			GDEDataManager.ResetToDefault(_key, gspKey);
			GDEDataManager.ResetToDefault(_key, grpKey);
			GDEDataManager.ResetToDefault(_key, ggrKey);
			GDEDataManager.ResetToDefault(_key, aweKey);
			GDEDataManager.ResetToDefault(_key, lovKey);
			GDEDataManager.ResetToDefault(_key, aheKey);
			GDEDataManager.ResetToDefault(_key, eciKey);
			GDEDataManager.ResetToDefault(_key, cifKey);
			GDEDataManager.ResetToDefault(_key, hapKey);
			GDEDataManager.ResetToDefault(_key, ConditionsKey);
			GDEDataManager.ResetToDefault(_key, HistoryKey);
			GDEDataManager.ResetToDefault(_key, GraphicKey);
			GDEDataManager.ResetToDefault(_key, OrigCostKey);
			GDEDataManager.ResetToDefault(_key, ActiveKey);
			GDEDataManager.ResetToDefault(_key, EndSumKey);
			GDEDataManager.ResetToDefault(_key, FactorKey);

			// Each reset above only changes the stored data; the fields still hold the old values
			// until this reload copies them back in.
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// Reloading through LoadFromDict reads the dictionary first and then saved data, so
			// every field ends up matching what the manager holds after the resets. If Get yields
			// a null dictionary, LoadFromDict falls back to saved data alone.
			LoadFromDict(_key, dict);
		}
		#endregion Public Methods

		#region Member Keys
		/// <summary>
		/// These names are the storage keys in both saved data and exported dictionaries; renaming
		/// one orphans any data already saved under the old name.
		/// </summary>
		static string ActiveKey = "Active";
		static string NameKey = "Name";
		static string CategoryKey = "Category";
		static string SubCategoryKey = "SubCategory";
		static string CostKey = "Cost";
		static string CurrencyKey = "Currency";
		static string MaxLevelKey = "MaxLevel";
		static string BonusKey = "Bonus";
		static string BonusStringKey = "BonusString";
		static string renKey = "ren";
		static string spaKey = "spa";
		static string rplKey = "rpl";
		static string groKey = "gro";
		static string greKey = "gre";
		static string gspKey = "gsp";
		static string grpKey = "grp";
		static string ggrKey = "ggr";
		static string aweKey = "awe";
		static string lovKey = "lov";
		static string aheKey = "ahe";
		static string eciKey = "eci";
		static string cifKey = "cif";
		static string hapKey = "hap";
		static string ConditionsKey = "Conditions";
		static string HistoryKey = "History";
		static string GraphicKey = "Graphic";
		static string OrigCostKey = "OrigCost";
		static string EndSumKey = "EndSum";
		static string FactorKey = "Factor";
		#endregion Member Keys
	}
}
