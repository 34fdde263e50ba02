/*
 * Holds one revLetterRewards item: two ints and six strings, each in a private field and mirrored
 * into GDEDataManager under the item's key. The constructor registers the item with the manager.
 * Each property setter writes through to the manager only when the value actually changes.
 * LoadFromDict fills the fields from a dictionary and then calls LoadFromSavedData, which passes
 * every field through the manager getters, while SaveToDict builds the opposite dictionary tagged
 * with the schema name. The Reset methods restore schema defaults in the manager and then refresh
 * the fields from the item's refetched dictionary; ShallowClone copies every value into a new item
 * under a fresh GUID key.
 */
using System;
using GameDataEditor;
using System.Collections.Generic;

namespace GameDataEditor
{
	public class GDErevLetterRewardsData : IGDEData
	{
		/// <summary>
		/// Each string is the field key used in three places: GDEDataManager calls, dictionary
		/// lookups during load, and SaveToDict output. Changing one moves that value to a different
		/// slot in all three.
		/// </summary>
		private static string IdKey		= "Id";
		private static string UnlockKey		= "Unlock";
		private static string NameKey		= "Name";		
		private static string CategoryKey		= "Category";
		private static string DescriptionKey		= "Description";
		private static string RelationshipKey		= "Relationship";
		private static string StoryFemaleKey		= "StoryFemale";
		private static string StoryMaleKey		= "StoryMale";

		/// <summary>
		/// These backing fields are the in-memory copy. Getters return them directly, so a value
		/// reflects only the last load, set or reset and never re-reads GDEDataManager.
		/// </summary>
		private int _Id;
		private int _Unlock;
		private string _Name;
		private string _Category;
		private string _Description;
		private string _Relationship;
		private string _StoryFemale;
		private string _StoryMale;

		/// <summary>
		/// The base constructor gets the key first, then the item is registered under this class's
		/// schema name. Every instance, clones included, is therefore known to the manager from
		/// construction on.
		/// </summary>
		public GDErevLetterRewardsData( string key ) : base( key )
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
				// The manager write happens only on a real change. Setting Id to 5 when it is
				// already 5 leaves the manager untouched, while going from 5 to 6 updates the
				// field and stores 6 under the Id key.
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
				// String inequality compares contents, so a different string object with the same
				// text skips the write. Going from null to "" counts as a change and is stored.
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
		public string Relationship
		{
			get
			{
				return _Relationship;
			}
			set
			{
				if(_Relationship != value)
				{
					_Relationship = value;
					GDEDataManager.SetString(_key, RelationshipKey, _Relationship);
				}
			}
		}
		public string StoryFemale
		{
			get
			{
				return _StoryFemale;
			}
			set
			{
				if(_StoryFemale != value)
				{
					_StoryFemale = value;
					GDEDataManager.SetString(_key, StoryFemaleKey, _StoryFemale);
				}
			}
		}
		public string StoryMale
		{
			get
			{
				return _StoryMale;
			}
			set
			{
				if(_StoryMale != value)
				{
					_StoryMale = value;
					GDEDataManager.SetString(_key, StoryMaleKey, _StoryMale);
				}
			}
		}

		/// <summary>
		/// Starts a fresh dictionary with the "_gdeSchema" entry naming the schema. Each property's
		/// ToGDEDict result, keyed by its field name, is then merged in.
		/// </summary>
		public override Dictionary<string, object> SaveToDict()
		{
			var dict = new Dictionary<string, object>();
			dict.Add("_gdeSchema", "revLetterRewards");
			dict.Merge(true, Id.ToGDEDict(IdKey));
			dict.Merge(true, Unlock.ToGDEDict(UnlockKey));
			dict.Merge(true, Name.ToGDEDict(NameKey));
			dict.Merge(true, Category.ToGDEDict(CategoryKey));
			dict.Merge(true, Description.ToGDEDict(DescriptionKey));
			dict.Merge(true, Relationship.ToGDEDict(RelationshipKey));
			dict.Merge(true, StoryFemale.ToGDEDict(StoryFemaleKey));
			dict.Merge(true, StoryMale.ToGDEDict(StoryMaleKey));
			return dict;
		}
		/// <summary>
		/// The body is empty, so calling this changes no field and no stored value.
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
			// The key is set before either branch, so the manager calls in LoadFromSavedData
			// address this item even when dict is null.
			this._key = dataKey;
			if(dict == null)
			{
				LoadFromSavedData(dataKey);
			}
			else
			{
				// Dictionary values go straight into the backing fields and bypass the setters, so
				// loading never writes back to GDEDataManager.
				dict.TryGetInt(IdKey, out _Id);
				dict.TryGetInt(UnlockKey, out _Unlock);
				dict.TryGetString(NameKey, out _Name);
				dict.TryGetString(CategoryKey, out _Category);
				dict.TryGetString(DescriptionKey, out _Description);
				dict.TryGetString(RelationshipKey, out _Relationship);
				dict.TryGetString(StoryFemaleKey, out _StoryFemale);
				dict.TryGetString(StoryMaleKey, out _StoryMale);
				// This call must follow the dictionary reads, because each manager getter receives
				// the field's current value as its last argument. Calling it first would hand the
				// getters the values from before this load.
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
			_Relationship = GDEDataManager.GetString(_key, RelationshipKey, _Relationship);
			_StoryFemale = GDEDataManager.GetString(_key, StoryFemaleKey, _StoryFemale);
			_StoryMale = GDEDataManager.GetString(_key, StoryMaleKey, _StoryMale);
		}


		/// <summary>
		/// Creates a new GDErevLetterRewardsData with a guid as its key.
		/// </summary>
		/// <returns>The clone.</returns>
		public GDErevLetterRewardsData ShallowClone()
		{
			// A new GUID string gives the clone a key distinct from the source, and the
			// constructor registers it.
			string key = System.Guid.NewGuid().ToString();
			// The initializer goes through the public setters, so a value is written for the new
			// key only when it differs from the fresh object's default. Copying Id 0 or a null
			// Name writes nothing, while Id 3 stores 3.
			return new GDErevLetterRewardsData(key)
			{
				 Id = this.Id,
				 Unlock = this.Unlock,
				 Name = this.Name,
				 Category = this.Category,
				 Description = this.Description,
				 Relationship = this.Relationship,
				 StoryFemale = this.StoryFemale,
				 StoryMale = this.StoryMale
			};
		}
		/// <summary>
		/// Creates a new GDErevLetterRewardsData with a guid as its key.
		/// </summary>
		public GDErevLetterRewardsData DeepClone()
		{
			// Returns exactly the ShallowClone result; no further copying happens here.
			GDErevLetterRewardsData newData = ShallowClone();
			return newData;
		}


		/// <summary>
		/// Revert Id to the value specified in the schema.
		/// </summary>
		public void Reset_Id()
		{
			// Resets the stored value first, then fetches the item's whole dictionary and reads
			// only the Id entry back into _Id, leaving the other fields as they were.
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
		/// <summary>
		/// Revert Relationship to the value specified in the schema.
		/// </summary>
		public void Reset_Relationship()
		{
			GDEDataManager.ResetToDefault(_key, RelationshipKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(RelationshipKey, out _Relationship);
		}
		/// <summary>
		/// Revert StoryFemale to the value specified in the schema.
		/// </summary>
		public void Reset_StoryFemale()
		{
			GDEDataManager.ResetToDefault(_key, StoryFemaleKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(StoryFemaleKey, out _StoryFemale);
		}
		/// <summary>
		/// Revert StoryMale to the value specified in the schema.
		/// </summary>
		public void Reset_StoryMale()
		{
			GDEDataManager.ResetToDefault(_key, StoryMaleKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(StoryMaleKey, out _StoryMale);
		}

		public void ResetAll()
		{
			// All eight field keys are reset before the single fetch below.
			GDEDataManager.ResetToDefault(_key, IdKey);
			GDEDataManager.ResetToDefault(_key, NameKey);
			GDEDataManager.ResetToDefault(_key, UnlockKey);
			GDEDataManager.ResetToDefault(_key, CategoryKey);
			GDEDataManager.ResetToDefault(_key, DescriptionKey);
			GDEDataManager.ResetToDefault(_key, RelationshipKey);
			GDEDataManager.ResetToDefault(_key, StoryFemaleKey);
			GDEDataManager.ResetToDefault(_key, StoryMaleKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			// Reloads through LoadFromDict, which reads the fetched values and then the saved
			// data. If data comes back null, its null branch still refreshes the fields from saved
			// data.
			LoadFromDict(_key, data);
		}
	}
}
