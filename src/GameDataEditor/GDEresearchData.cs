/*
 * Holds one record of the "research" schema, two bool flags (Parent, Active) and seven strings,
 * kept as fields that mirror GDEDataManager's store under the record's key. Setters push changed
 * values into the store, while LoadFromDict takes initial values from a dictionary and then lets
 * LoadFromSavedData replace them from the store. SaveToDict turns the current values into a
 * dictionary tagged "research", and ShallowClone copies them under a new GUID key. The reset
 * methods restore stored defaults before re-reading the fields.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
    public class GDEresearchData : IGDEData
    {
		/// <summary>
		/// Fields hold the cached values; only the setters report changes to GDEDataManager, so an
		/// assignment made straight to a field, as the load and reset methods do, stores nothing.
		/// </summary>
		private bool _Parent;
		private bool _Active;
		private string _Name;
		private string _Description;
		private string _Ideas;
		private string _OrigIdeas;
		private string _Condition;
		private string _Category;
		private string _Graphic;

		/// <summary>
		/// Store keys shared by the setters, SaveToDict, both load methods and the reset methods;
		/// Ideas and OrigIdeas use separate keys, so setting one never changes the other.
		/// </summary>
		private static string ParentKey = "Parent";
		private static string ActiveKey = "Active";
		private static string NameKey = "Name";
		private static string DescriptionKey = "Description";
		private static string IdeasKey = "Ideas";
		private static string OrigIdeasKey = "OrigIdeas";
		private static string ConditionKey = "Condition";
		private static string CategoryKey = "Category";
		private static string GraphicKey = "Graphic";

        /// <summary>
        /// Registration with GDEDataManager happens here, once per object, using the schema name
        /// and the given key.
        /// </summary>
        public GDEresearchData( string key ) 
            : base( key )
        {
            GDEDataManager.RegisterItem( this.SchemaName(), key );
        }

		public bool Parent 
		{ 
			get { return _Parent; }
			// Skips the store when the value is unchanged: setting Parent to false on a fresh
			// object makes no SetBool call, because _Parent already starts false. The string
			// setters below compare contents, so an equal string is not written either.
			set 
			{
				if( _Parent != value )
				{
					_Parent = value;
					GDEDataManager.SetBool(_key, ParentKey, _Parent );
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
		public string Description 
		{ 
			get { return _Description; }
			set 
			{
				if( _Description != value )
				{
					_Description = value;
					GDEDataManager.SetString(_key, DescriptionKey, _Description );
				}
			}
		}
		public string Ideas 
		{ 
			get { return _Ideas; }
			set 
			{
				if( _Ideas != value )
				{
					_Ideas = value;
					GDEDataManager.SetString(_key, IdeasKey, _Ideas );
				}
			}
		}
		public string OrigIdeas 
		{ 
			get { return _OrigIdeas; }
			set 
			{
				if( _OrigIdeas != value )
				{
					_OrigIdeas = value;
					GDEDataManager.SetString(_key, OrigIdeasKey, _OrigIdeas );
				}
			}
		}
		public string Condition 
		{ 
			get { return _Condition; }
			set 
			{
				if( _Condition != value )
				{
					_Condition = value;
					GDEDataManager.SetString(_key, ConditionKey, _Condition );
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
			// Tag identifying the schema; the nine field entries follow, each built by ToGDEDict
			// under its key and merged into the same dictionary.
			dict.Add("_gdeSchema", "research");
			dict.Merge( true,
				Parent.ToGDEDict( ParentKey )
			);
			dict.Merge( true,
				Active.ToGDEDict( ActiveKey )
			);
			dict.Merge( true,
				Name.ToGDEDict( NameKey )
			);
			dict.Merge( true,
				Description.ToGDEDict( DescriptionKey )
			);
			dict.Merge( true,
				Ideas.ToGDEDict( IdeasKey )
			);
			dict.Merge( true,
				OrigIdeas.ToGDEDict( OrigIdeasKey )
			);
			dict.Merge( true,
				Condition.ToGDEDict( ConditionKey )
			);
			dict.Merge( true,
				Category.ToGDEDict( CategoryKey )
			);
			dict.Merge( true,
				Graphic.ToGDEDict( GraphicKey )
			);
            return dict;
        }

        /// <summary>
        /// Nothing to refresh here, since every field in this schema is a bool or a string.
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
            
			// Each TryGet call assigns its out field whatever the call produces, so all nine
			// fields are replaced here before the saved-data pass below reads the store.
			dict.TryGetBool(ParentKey, out _Parent);
			dict.TryGetBool(ActiveKey, out _Active);
			dict.TryGetString(NameKey, out _Name);
			dict.TryGetString(DescriptionKey, out _Description);
			dict.TryGetString(IdeasKey, out _Ideas);
			dict.TryGetString(OrigIdeasKey, out _OrigIdeas);
			dict.TryGetString(ConditionKey, out _Condition);
			dict.TryGetString(CategoryKey, out _Category);
			dict.TryGetString(GraphicKey, out _Graphic);


          // Loads saved data, overriding any values already loaded from defaults
          LoadFromSavedData( dataKey );
        }

        /// <summary>
        /// Sets _key and reads the nine fields back from the store; each Get call is handed the
        /// field's current value, and its result replaces the field. Called alone on a fresh
        /// object, those handed-in values are false for the bools and null for the strings.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;

          	_Parent = GDEDataManager.GetBool(_key, ParentKey, _Parent );
          	_Active = GDEDataManager.GetBool(_key, ActiveKey, _Active );
          	_Name = GDEDataManager.GetString(_key, NameKey, _Name );
          	_Description = GDEDataManager.GetString(_key, DescriptionKey, _Description );
          	_Ideas = GDEDataManager.GetString(_key, IdeasKey, _Ideas );
          	_OrigIdeas = GDEDataManager.GetString(_key, OrigIdeasKey, _OrigIdeas );
          	_Condition = GDEDataManager.GetString(_key, ConditionKey, _Condition );
          	_Category = GDEDataManager.GetString(_key, CategoryKey, _Category );
          	_Graphic = GDEDataManager.GetString(_key, GraphicKey, _Graphic );
        }

        /// <summary>
        /// Creates a new GDEresearchData object with a new guid key
        /// and the same values, and returns the reference to it.
        /// </summary>
        public GDEresearchData ShallowClone()
        {
            // The copy receives a new GUID as its key, so it registers and writes under a key
            // different from this record's.
            string guid = Guid.NewGuid().ToString();
			// Setters run in initializer order, and a copied value equal to the fresh object's
			// default is not stored: a null Condition or a false Active causes no store call,
			// while a Description of "Basics" is written via SetString.
			return new GDEresearchData( guid )
			{
				Parent = this.Parent,
				Active = this.Active,
				Name = this.Name,
				Description = this.Description,
				Ideas = this.Ideas,
				OrigIdeas = this.OrigIdeas,
				Condition = this.Condition,
				Category = this.Category,
				Graphic = this.Graphic
			};
        }

        /// <summary>
        /// Returns the same object ShallowClone produced; bool and immutable string fields leave
        /// nothing to copy more deeply.
        /// </summary>
        public GDEresearchData DeepClone()
        {
            // Currrently no lists or object references, but setup just in case
            GDEresearchData shallowClone = this.ShallowClone();
			
            return shallowClone;
        }

		/// <summary>
		/// Resets the Parent entry in the store, then fetches the dictionary for _key and refreshes
		/// _Parent alone; each Reset_ method below repeats these steps for one field.
		/// </summary>
		public void Reset_Parent()
		{
			GDEDataManager.ResetToDefault(_key, ParentKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(ParentKey, out _Parent);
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

		public void Reset_Description()
		{
			GDEDataManager.ResetToDefault(_key, DescriptionKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(DescriptionKey, out _Description);
		}

		public void Reset_Ideas()
		{
			GDEDataManager.ResetToDefault(_key, IdeasKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(IdeasKey, out _Ideas);
		}

		public void Reset_OrigIdeas()
		{
			GDEDataManager.ResetToDefault(_key, OrigIdeasKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(OrigIdeasKey, out _OrigIdeas);
		}

		public void Reset_Condition()
		{
			GDEDataManager.ResetToDefault(_key, ConditionKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(ConditionKey, out _Condition);
		}

		public void Reset_Category()
		{
			GDEDataManager.ResetToDefault(_key, CategoryKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CategoryKey, out _Category);
		}

		public void Reset_Graphic()
		{
			GDEDataManager.ResetToDefault(_key, GraphicKey);

            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(GraphicKey, out _Graphic);
		}

        /// <summary>
        /// Resets all nine keys before a single reload, so every field is refreshed from one
        /// fetched dictionary instead of nine.
        /// </summary>
        public void ResetAll()
        {
			
			GDEDataManager.ResetToDefault(_key, NameKey);
			GDEDataManager.ResetToDefault(_key, ParentKey);
			GDEDataManager.ResetToDefault(_key, DescriptionKey);
			GDEDataManager.ResetToDefault(_key, IdeasKey);
			GDEDataManager.ResetToDefault(_key, OrigIdeasKey);
			GDEDataManager.ResetToDefault(_key, ConditionKey);
			GDEDataManager.ResetToDefault(_key, ActiveKey);
			GDEDataManager.ResetToDefault(_key, CategoryKey);
			GDEDataManager.ResetToDefault(_key, GraphicKey);

            // LoadFromDict reads the fetched values and finishes with LoadFromSavedData; a null
            // dictionary skips straight to that saved-data pass.
            Dictionary< string, object > dict;
            GDEDataManager.Get(_key, out dict);
            this.LoadFromDict( _key, dict );
        }
    }
}
