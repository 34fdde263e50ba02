/*
 * Keeps one revIceRewards record (an Id, an Unlock number and three strings) in step with
 * GDEDataManager under the item's key. Property setters push each change to the manager.
 * LoadFromDict and LoadFromSavedData pull values back, first from a given dictionary and then from
 * the manager. SaveToDict builds a dictionary tagged with the schema name. The reset methods
 * return stored values to their defaults and then read them back into the fields.
 */
namespace GameDataEditor
{
	public class GDErevIceRewardsData : IGDEData
	{
		public GDErevIceRewardsData(string key) : base(key)
		{
			// Every instance registers its key under this type's schema name, and that includes
			// clones, because ShallowClone builds its copy through this constructor.
			GDEDataManager.RegisterItem(IGDEDataExtensions.SchemaName<GDErevIceRewardsData>(this), key);
		}

		/// <summary>
		/// These are the names under which each field is stored, read, reset and saved. Every one
		/// of those calls uses the same name, so renaming one changes which stored entry the field
		/// maps to.
		/// </summary>
		private static string IdKey = "Id";
		private static string UnlockKey = "Unlock";
		private static string NameKey = "Name";
		private static string CategoryKey = "Category";
		private static string DescriptionKey = "Description";
		
		private int _Id;
		private int _Unlock;
		private string _Name;
		private string _Category;
		private string _Description;
		
		public int Id 
		{
			get { return _Id; }
			set 
			{ 
				// The setter writes only on change: assigning Id = 5 to an item already holding 5
				// leaves the field alone and makes no SetInt call.
				if(_Id != value) 
				{ 
					_Id = value;
					GDEDataManager.SetInt( _key, IdKey, _Id ); 
				} 
			}
		}
		public int Unlock 
		{
			get { return _Unlock; }
			set 
			{ 
				if(_Unlock != value) 
				{ 
					_Unlock = value;
					GDEDataManager.SetInt( _key, UnlockKey, _Unlock ); 
				} 
			}
		}
		public string Name 
		{
			get { return _Name; }
			set 
			{ 
				if(_Name != value) 
				{ 
					_Name = value;
					GDEDataManager.SetString( _key, NameKey, _Name ); 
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
					GDEDataManager.SetString( _key, CategoryKey, _Category ); 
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
					GDEDataManager.SetString( _key, DescriptionKey, _Description ); 
				} 
			}
		}
		
		public override System.Collections.Generic.Dictionary<string, object> SaveToDict()
		{
			var dict = new System.Collections.Generic.Dictionary<string, object>();
			
			dict.Add("_gdeSchema", "revIceRewards");
			
			dict.Merge(true, Id.ToGDEDict(IdKey));
			dict.Merge(true, Unlock.ToGDEDict(UnlockKey));
			dict.Merge(true, Name.ToGDEDict(NameKey));
			dict.Merge(true, Category.ToGDEDict(CategoryKey));
			dict.Merge(true, Description.ToGDEDict(DescriptionKey));
			
			return dict;
		}
		
		public override void UpdateCustomItems(bool rebuildKeyList)
		{
		}
		
		public override void LoadFromDict(string dataKey, System.Collections.Generic.Dictionary<string, object> dict)
		{
			// The key is set first because LoadFromSavedData and every later setter and reset
			// address the manager through _key.
			_key = dataKey;
			
			if(dict == null)
			{
				LoadFromSavedData(dataKey);
			}
			else
			{
				// Dictionary values are read into the fields first. LoadFromSavedData then runs
				// and passes these values as its third arguments, so the two steps must stay in
				// this order.
				dict.TryGetInt(IdKey, out _Id);
				dict.TryGetInt(UnlockKey, out _Unlock);
				dict.TryGetString(NameKey, out _Name);
				dict.TryGetString(CategoryKey, out _Category);
				dict.TryGetString(DescriptionKey, out _Description);
			
				LoadFromSavedData(dataKey);
			}
		}
		
		public override void LoadFromSavedData(string dataKey)
		{		
			_key = dataKey;
			
			_Id = GDEDataManager.GetInt(_key, IdKey, _Id);
			_Unlock = GDEDataManager.GetInt(_key, UnlockKey, _Unlock);
			_Name = GDEDataManager.GetString(_key, NameKey, _Name);
			_Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
			_Description = GDEDataManager.GetString(_key, DescriptionKey, _Description);
		}
		
		public GDErevIceRewardsData ShallowClone()
		{		
			// The copy gets a fresh GUID key, and the initializer assigns through the setters.
			// Only values that differ from the new object's 0 or null defaults are written, so a
			// source with Unlock 0 causes no SetInt call for Unlock.
			var itemKey = System.Guid.NewGuid().ToString();
			var newClone = new GDErevIceRewardsData(itemKey)
			{	
				Id = Id, 
				Unlock = Unlock, 
				Name = Name, 
				Category = Category, 
				Description = Description
			};
			return newClone;
		}
		
		public GDErevIceRewardsData DeepClone()
		{
			// Every field is an int or a string, so the shallow copy is already complete.
			var newClone = ShallowClone();
			return newClone;
		}
		
		public void Reset_Id() 
		{ 
			GDEDataManager.ResetToDefault(_key, IdKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			// The dictionary is fetched after the reset, so the field is reread from the item as
			// it now stands. Assigning through out bypasses the setter, so nothing is written
			// back.
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(IdKey, out _Id);
		}
		public void Reset_Unlock() 
		{ 
			GDEDataManager.ResetToDefault(_key, UnlockKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(UnlockKey, out _Unlock);
		}
		public void Reset_Name() 
		{ 
			GDEDataManager.ResetToDefault(_key, NameKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(NameKey, out _Name);
		}
		public void Reset_Category() 
		{ 
			GDEDataManager.ResetToDefault(_key, CategoryKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(CategoryKey, out _Category);
		}
		public void Reset_Description() 
		{ 
			GDEDataManager.ResetToDefault(_key, DescriptionKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(DescriptionKey, out _Description);
		}
		
		public void ResetAll()
		{			
			GDEDataManager.ResetToDefault(_key, IdKey);
			GDEDataManager.ResetToDefault(_key, NameKey);
			GDEDataManager.ResetToDefault(_key, UnlockKey);
			GDEDataManager.ResetToDefault(_key, CategoryKey);
			GDEDataManager.ResetToDefault(_key, DescriptionKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			 
			// Refills every field from the fetched dictionary and then from the manager's saved
			// data.
			LoadFromDict(_key, dict);
		}
	}
}
