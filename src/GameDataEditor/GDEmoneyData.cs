/*
 * Holds one record of the "money" schema as nine cached fields, two bools and seven strings, that
 * mirror values stored in GDEDataManager under the record's key. Property setters write a changed
 * value through to GDEDataManager, while LoadFromDict and LoadFromSavedData pull values the other
 * way into the fields without calling setters. SaveToDict builds a dictionary from the current
 * values, tagged with the schema name. The Reset_ methods and ResetAll ask GDEDataManager to
 * restore defaults and then re-read the affected fields, so the cache follows the store afterward.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEmoneyData : IGDEData
    {
		/// <summary>
		/// Backing fields read by the getters; the load and reset methods assign them directly, so
		/// loading a value never triggers a write back to GDEDataManager.
		/// </summary>
		private bool _Again;
		private bool _Active;
		private string _Name;
		private string _Category;
		private string _Cost;
		private string _Currency;
		private string _Bonus;
		private string _BonusString;
		private string _Graphic;

		/// <summary>
		/// Field names used as keys by every store, load, reset and SaveToDict call; renaming one
		/// of these strings changes where the value is looked up, so data saved under the old name
		/// is no longer read.
		/// </summary>
		private static string AgainKey = "Again";
		private static string ActiveKey = "Active";
		private static string NameKey = "Name";
		private static string CategoryKey = "Category";
		private static string CostKey = "Cost";
		private static string CurrencyKey = "Currency";
		private static string BonusKey = "Bonus";
		private static string BonusStringKey = "BonusString";
		private static string GraphicKey = "Graphic";

        /// <summary>
        /// Registers the key with GDEDataManager under this type's schema name; in an object
        /// initializer such as the one in ShallowClone, this runs before any property setter
        /// assigns a value.
        /// </summary>
        public GDEmoneyData( string key ) 
            : base( key )
        {
            GDEDataManager.RegisterItem( this.SchemaName(), key );
        }

		public bool Again 
		{ 
			get { return _Again; }
			// Writes through to GDEDataManager only when the value changes, so setting Again to
			// true twice makes one SetBool call; the string properties below follow the same rule,
			// and C# string inequality compares contents rather than references.
			set 
			{
				if( _Again != value )
				{
					_Again = value;
					GDEDataManager.SetBool(_key, AgainKey, _Again );
				}
			}
		}
		public bool Active 
		{ 
			get { return _Active; }
			set 
			{
				if( _Active != value )
				{
					_Active = value;
					GDEDataManager.SetBool(_key, ActiveKey, _Active );
				}
			}
		}
		public string Name 
		{ 
			get { return _Name; }
			set 
			{
				if( _Name != value )
				{
					_Name = value;
					GDEDataManager.SetString(_key, NameKey, _Name );
				}
			}
		}
		public string Category 
		{ 
			get { return _Category; }
			set 
			{
				if( _Category != value )
				{
					_Category = value;
					GDEDataManager.SetString(_key, CategoryKey, _Category );
				}
			}
		}
		public string Cost 
		{ 
			get { return _Cost; }
			set 
			{
				if( _Cost != value )
				{
					_Cost = value;
					GDEDataManager.SetString(_key, CostKey, _Cost );
				}
			}
		}
		public string Currency 
		{ 
			get { return _Currency; }
			set 
			{
				if( _Currency != value )
				{
					_Currency = value;
					GDEDataManager.SetString(_key, CurrencyKey, _Currency );
				}
			}
		}
		public string Bonus 
		{ 
			get { return _Bonus; }
			set 
			{
				if( _Bonus != value )
				{
					_Bonus = value;
					GDEDataManager.SetString(_key, BonusKey, _Bonus );
				}
			}
		}
		public string BonusString 
		{ 
			get { return _BonusString; }
			set 
			{
				if( _BonusString != value )
				{
					_BonusString = value;
					GDEDataManager.SetString(_key, BonusStringKey, _BonusString );
				}
			}
		}
		public string Graphic 
		{ 
			get { return _Graphic; }
			set 
			{
				if( _Graphic != value )
				{
					_Graphic = value;
					GDEDataManager.SetString(_key, GraphicKey, _Graphic );
				}
			}
		}

        public override Dictionary< string, object > SaveToDict()
        {
			Dictionary<string, object> dict = new Dictionary<string, object>();
			// The "_gdeSchema" entry names the schema beside the field entries, each of which
			// ToGDEDict builds under its key before it is merged into the same dictionary.
			dict.Add("_gdeSchema", "money");
			dict.Merge( true,
				Again.ToGDEDict( AgainKey )
			);
			dict.Merge( true,
				Active.ToGDEDict( ActiveKey )
			);
			dict.Merge( true,
				Name.ToGDEDict( NameKey )
			);
			dict.Merge( true,
				Category.ToGDEDict( CategoryKey )
			);
			dict.Merge( true,
				Cost.ToGDEDict( CostKey )
			);
			dict.Merge( true,
				Currency.ToGDEDict( CurrencyKey )
			);
			dict.Merge( true,
				Bonus.ToGDEDict( BonusKey )
			);
			dict.Merge( true,
				BonusString.ToGDEDict( BonusStringKey )
			);
			dict.Merge( true,
				Graphic.ToGDEDict( GraphicKey )
			);
            return dict;
        }

        /// <summary>
        /// Empty because every field of this schema is a bool or a string, leaving no custom-type
        /// items to refresh.
        /// </summary>
        public override void UpdateCustomItems( bool rebuildKeyList )
        {}

        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;
            if( dict == null ) // Load from saved if dict is null
            {
                LoadFromSavedData( dataKey );
                return;
            }
            
			// Out parameters are assigned by the callee in every case, so each of these nine calls
			// overwrites its field; the saved-data pass below then receives these values as its
			// third arguments.
			dict.TryGetBool(AgainKey, out _Again);
			dict.TryGetBool(ActiveKey, out _Active);
			dict.TryGetString(NameKey, out _Name);
			dict.TryGetString(CategoryKey, out _Category);
			dict.TryGetString(CostKey, out _Cost);
			dict.TryGetString(CurrencyKey, out _Currency);
			dict.TryGetString(BonusKey, out _Bonus);
			dict.TryGetString(BonusStringKey, out _BonusString);
			dict.TryGetString(GraphicKey, out _Graphic);


          // Loads saved data, overriding any values already loaded from defaults
          LoadFromSavedData( dataKey );
        }

        /// <summary>
        /// Sets _key and re-reads all nine fields from GDEDataManager; each call receives the
        /// field's current value as its last argument, and the field takes whatever the call
        /// returns. On a first load, as when LoadFromDict gets a null dict on a fresh object, those
        /// arguments are still false or null.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;

          	_Again = GDEDataManager.GetBool(_key, AgainKey, _Again );
          	_Active = GDEDataManager.GetBool(_key, ActiveKey, _Active );
          	_Name = GDEDataManager.GetString(_key, NameKey, _Name );
          	_Category = GDEDataManager.GetString(_key, CategoryKey, _Category );
          	_Cost = GDEDataManager.GetString(_key, CostKey, _Cost );
          	_Currency = GDEDataManager.GetString(_key, CurrencyKey, _Currency );
          	_Bonus = GDEDataManager.GetString(_key, BonusKey, _Bonus );
          	_BonusString = GDEDataManager.GetString(_key, BonusStringKey, _BonusString );
          	_Graphic = GDEDataManager.GetString(_key, GraphicKey, _Graphic );
        }

        /// <summary>
        /// Creates a new GDEmoneyData object with a new guid key
        /// and the same values, and returns the reference to it.
        /// </summary>
        public GDEmoneyData ShallowClone()
        {
            // A fresh GUID string gives the copy its own key, so the copy is registered and
            // written under a key distinct from this record's.
            string guid = Guid.NewGuid().ToString();
			// The initializer runs the setters, and each setter skips values equal to the new
			// object's defaults: with Again false and Bonus null here, no SetBool or SetString
			// call is made for them under the new key, while a Name of "Gold" would be stored.
			return new GDEmoneyData( guid )
			{
				Again = this.Again,
				Active = this.Active,
				Name = this.Name,
				Category = this.Category,
				Cost = this.Cost,
				Currency = this.Currency,
				Bonus = this.Bonus,
				BonusString = this.BonusString,
				Graphic = this.Graphic
			};
        }

        /// <summary>
        /// Returns the ShallowClone result as is; with only bools and immutable strings, the
        /// shallow copy shares no mutable state with this record.
        /// </summary>
        public GDEmoneyData DeepClone()
        {
            // Currrently no lists or object references, but setup just in case
            GDEmoneyData shallowClone = this.ShallowClone();
			
            return shallowClone;
        }

		/// <summary>
		/// Restores the stored Again value to its default, then fetches the record's dictionary for
		/// _key and reloads only _Again from it; the other Reset_ methods below follow the same
		/// steps for their own field.
		/// </summary>
		public void Reset_Again()
		{
			GDEDataManager.ResetToDefault(_key, AgainKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(AgainKey, out _Again);
		}

		public void Reset_Active()
		{
			GDEDataManager.ResetToDefault(_key, ActiveKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(ActiveKey, out _Active);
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

		public void Reset_Cost()
		{
			GDEDataManager.ResetToDefault(_key, CostKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CostKey, out _Cost);
		}

		public void Reset_Currency()
		{
			GDEDataManager.ResetToDefault(_key, CurrencyKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CurrencyKey, out _Currency);
		}

		public void Reset_Bonus()
		{
			GDEDataManager.ResetToDefault(_key, BonusKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(BonusKey, out _Bonus);
		}

		public void Reset_BonusString()
		{
			GDEDataManager.ResetToDefault(_key, BonusStringKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(BonusStringKey, out _BonusString);
		}

		public void Reset_Graphic()
		{
			GDEDataManager.ResetToDefault(_key, GraphicKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(GraphicKey, out _Graphic);
		}

        /// <summary>
        /// Resets all nine keys, then reloads every field at once through LoadFromDict, rather than
        /// calling each Reset_ method, which would fetch the dictionary nine times.
        /// </summary>
        public void ResetAll()
        {
			
			GDEDataManager.ResetToDefault(_key, NameKey);
			GDEDataManager.ResetToDefault(_key, CategoryKey);
			GDEDataManager.ResetToDefault(_key, CostKey);
			GDEDataManager.ResetToDefault(_key, CurrencyKey);
			GDEDataManager.ResetToDefault(_key, AgainKey);
			GDEDataManager.ResetToDefault(_key, BonusKey);
			GDEDataManager.ResetToDefault(_key, BonusStringKey);
			GDEDataManager.ResetToDefault(_key, GraphicKey);
			GDEDataManager.ResetToDefault(_key, ActiveKey);

            // LoadFromDict with this dictionary reads the nine values from it and then runs
            // LoadFromSavedData; if Get yields null, only the saved-data pass runs.
            Dictionary< string, object > dict;
            GDEDataManager.Get(_key, out dict);
            this.LoadFromDict( _key, dict );
        }
    }
}
