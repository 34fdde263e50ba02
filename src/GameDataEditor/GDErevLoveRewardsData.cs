/*
 * Holds one revLoveRewards item: Id and Unlock ints plus three strings, kept in private fields and
 * mirrored into GDEDataManager under the item's key. Setters write through on change, and
 * LoadFromDict reads a dictionary before handing every field to LoadFromSavedData. SaveToDict
 * emits the schema-tagged dictionary, and the Reset methods restore schema defaults in the manager
 * and then refresh the fields from the refetched item.
 */
using System;
using GameDataEditor;
using System.Collections.Generic;

namespace GameDataEditor
{
	public class GDErevLoveRewardsData : IGDEData
	{
		/// <summary>
		/// Each string is the key for its value in GDEDataManager calls, in dictionary lookups
		/// during load, and in SaveToDict output.
		/// </summary>
		private static string IdKey		= "Id";
		private static string UnlockKey		= "Unlock";
		private static string NameKey		= "Name";		
		private static string CategoryKey = "Category";
		private static string DescriptionKey = "Description";

		/// <summary>
		/// In-memory values that getters return as is; they change only through setters, loads and
		/// resets.
		/// </summary>
		private int _Id;
		private int _Unlock;
		private string _Name;
		private string _Category;
		private string _Description;

		/// <summary>
		/// Registration under SchemaName() with the given key runs for every construction,
		/// including the GUID-keyed instances ShallowClone creates.
		/// </summary>
		public GDErevLoveRewardsData( string key ) : base( key )
		{
			GDEDataManager.RegisterItem(this.SchemaName(), key);
		}

		public int Id
		{
			get
			{
				return _Id;
			}
			set
			{
				if(_Id != value)
				{
					_Id = value;
					GDEDataManager.SetInt(_key, IdKey, _Id);
				}
			}
		}
		public int Unlock
		{
			get
			{
				return _Unlock;
			}
			set
			{
				// Example: setting Unlock from 2 to 2 does nothing, while setting it to 4 stores 4
				// in the field and passes it to SetInt under the Unlock key.
				if(_Unlock != value)
				{
					_Unlock = value;
					GDEDataManager.SetInt(_key, UnlockKey, _Unlock);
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
				if(_Name != value)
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
				if(_Category != value)
				{
					_Category = value;
					GDEDataManager.SetString(_key, CategoryKey, _Category);
				}
			}
		}
		public string Description
		{
			get
			{
				return _Description;
			}
			set
			{
				if(_Description != value)
				{
					_Description = value;
					GDEDataManager.SetString(_key, DescriptionKey, _Description);
				}
			}
		}

		public override Dictionary<string, object> SaveToDict()
		{
			var dict = new Dictionary<string, object>();
			// The schema tag is added first, then one merged entry per field, keyed by its field
			// name.
			dict.Add("_gdeSchema", "revLoveRewards");
			dict.Merge(true, Id.ToGDEDict(IdKey));
			dict.Merge(true, Unlock.ToGDEDict(UnlockKey));
			dict.Merge(true, Name.ToGDEDict(NameKey));
			dict.Merge(true, Category.ToGDEDict(CategoryKey));
			dict.Merge(true, Description.ToGDEDict(DescriptionKey));
			return dict;
		}
		/// <summary>
		/// Empty body: calling it changes no field or stored value.
		/// </summary>
		public override void UpdateCustomItems(bool rebuildKeyList)
		{

		}

		/// <summary>
		/// Loads data from dictionary.
		/// If <c>dict</c> is null, only the saved data is loaded.
		/// </summary>
		/// <param name="dataKey">Data key.</param>
		/// <param name="dict">Dictionary.</param>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			this._key = dataKey;
			// With no dictionary, the values come only from what GDEDataManager holds for dataKey.
			if(dict == null)
			{
				LoadFromSavedData(dataKey);
			}
			else
			{
				// The TryGet calls write the backing fields directly, so no setter runs and
				// nothing is written back while loading.
				dict.TryGetInt(IdKey, out _Id);
				dict.TryGetInt(UnlockKey, out _Unlock);
				dict.TryGetString(NameKey, out _Name);
				dict.TryGetString(CategoryKey, out _Category);
				dict.TryGetString(DescriptionKey, out _Description);
				// This call must follow the dictionary reads, because LoadFromSavedData passes
				// each field's current value into the manager getters, and the just-read values
				// are what they should receive.
				LoadFromSavedData(dataKey);
			}
		}
		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			_Id = GDEDataManager.GetInt(_key, IdKey, _Id);
			_Unlock = GDEDataManager.GetInt(_key, UnlockKey, _Unlock);
			_Name = GDEDataManager.GetString(_key, NameKey, _Name);
			_Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
			_Description = GDEDataManager.GetString(_key, DescriptionKey, _Description);
		}


		/// <summary>
		/// Creates a new GDErevLoveRewardsData with a guid as its key.
		/// </summary>
		/// <returns>The clone.</returns>
		public GDErevLoveRewardsData ShallowClone()
		{
			string key = System.Guid.NewGuid().ToString();
			// The clone gets a fresh GUID key. Copied values pass through the setters, so only
			// those differing from 0 or null are written for the new key.
			return new GDErevLoveRewardsData(key)
			{
				 Id = this.Id,
				 Unlock = this.Unlock,
				 Name = this.Name,
				 Category = this.Category,
				 Description = this.Description
			};
		}
		/// <summary>
		/// Creates a new GDErevLoveRewardsData with a guid as its key.
		/// </summary>
		public GDErevLoveRewardsData DeepClone()
		{
			// Returns the object ShallowClone built, unchanged.
			GDErevLoveRewardsData newData = ShallowClone();
			return newData;
		}


		/// <summary>
		/// Revert Id to the value specified in the schema.
		/// </summary>
		public void Reset_Id()
		{
			// Resets the stored value, then refetches the item's dictionary and copies just the Id
			// entry into _Id; the other fields keep their in-memory values.
			GDEDataManager.ResetToDefault(_key, IdKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetInt(IdKey, out _Id);
		}
		/// <summary>
		/// Revert Unlock to the value specified in the schema.
		/// </summary>
		public void Reset_Unlock()
		{
			GDEDataManager.ResetToDefault(_key, UnlockKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetInt(UnlockKey, out _Unlock);
		}
		/// <summary>
		/// Revert Name to the value specified in the schema.
		/// </summary>
		public void Reset_Name()
		{
			GDEDataManager.ResetToDefault(_key, NameKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(NameKey, out _Name);
		}
		/// <summary>
		/// Revert Category to the value specified in the schema.
		/// </summary>
		public void Reset_Category()
		{
			GDEDataManager.ResetToDefault(_key, CategoryKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(CategoryKey, out _Category);
		}
		/// <summary>
		/// Revert Description to the value specified in the schema.
		/// </summary>
		public void Reset_Description()
		{
			GDEDataManager.ResetToDefault(_key, DescriptionKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(DescriptionKey, out _Description);
		}

		public void ResetAll()
		{
			// All five keys are reset first. The item's dictionary is then fetched once and passed
			// to LoadFromDict, which also handles a null result by loading saved data.
			GDEDataManager.ResetToDefault(_key, IdKey);
			GDEDataManager.ResetToDefault(_key, NameKey);
			GDEDataManager.ResetToDefault(_key, UnlockKey);
			GDEDataManager.ResetToDefault(_key, CategoryKey);
			GDEDataManager.ResetToDefault(_key, DescriptionKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			LoadFromDict(_key, data);
		}
	}
}
