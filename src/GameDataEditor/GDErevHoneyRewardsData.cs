/*
 * Keeps one revHoneyRewards entry, with Id and Unlock as ints and Name, Category and Description
 * as strings, aligned with GDEDataManager. The constructor registers the item key. Setters forward
 * changed values to the manager per field, and the load methods fill the backing fields straight
 * from a dictionary and then from saved data. SaveToDict produces the dictionary form marked with
 * its schema name. The reset methods restore manager defaults and reread them into the fields, and
 * cloning makes a new item under a GUID key.
 */
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
	public class GDErevHoneyRewardsData : IGDEData
	{
		/// <summary>
		/// Loading and resetting assign these fields directly, bypassing the setters, so those
		/// paths make no manager writes.
		/// </summary>
		private int _Id;
		private int _Unlock;
		private string _Name;
		private string _Category;
		private string _Description;

		public GDErevHoneyRewardsData(string key):base(key){
			// Registers this key with GDEDataManager under the schema name from this.SchemaName().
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
				// An unchanged value returns early; assigning Id 9 to an item whose Id is 9 makes
				// no SetInt call.
				if (_Id == value)
				{
					return;
				}
				_Id = value;
				GDEDataManager.SetInt(_key,IdKey,_Id);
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
				if (_Unlock == value)
				{
					return;
				}
				_Unlock = value;
				GDEDataManager.SetInt(_key,UnlockKey,_Unlock);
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
				// Strings compare by content here, so an equal copy of the current Name skips the
				// write.
				if (_Name == value)
				{
					return;
				}
				_Name = value;
				GDEDataManager.SetString(_key,NameKey,_Name);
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
				if (_Category == value)
				{
					return;
				}
				_Category = value;
				GDEDataManager.SetString(_key,CategoryKey,_Category);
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
				if (_Description == value)
				{
					return;
				}
				_Description = value;
				GDEDataManager.SetString(_key,DescriptionKey,_Description);
			}
		}
		public override Dictionary<string, object> SaveToDict()
		{
			var dictObject = new Dictionary<string, object> ();
			// The schema tag is written first, and each field's ToGDEDict entry is merged in after
			// it.
			dictObject.Add ("_gdeSchema", "revHoneyRewards");
			dictObject.Merge (true, Id.ToGDEDict (IdKey));
			dictObject.Merge (true, Unlock.ToGDEDict (UnlockKey));
			dictObject.Merge (true, Name.ToGDEDict (NameKey));
			dictObject.Merge (true, Category.ToGDEDict (CategoryKey));
			dictObject.Merge (true, Description.ToGDEDict (DescriptionKey));
			return dictObject;
		}
		/// <summary>
		/// Empty because every field is a plain int or string.
		/// </summary>
		public override void UpdateCustomItems(bool rebuildKeyList){
		}
		public override void LoadFromDict (string dataKey, Dictionary<string,object> dict)
		{
			// _key is assigned before the null test, so both branches read saved data under the
			// new key.
			_key = dataKey;
			if (dict == null) {
				LoadFromSavedData (dataKey);
				return;
			}

			// Fields take their values from dict first, and LoadFromSavedData then hands those
			// values to GetInt and GetString as the third argument.
			dict.TryGetInt (IdKey, out _Id);
			dict.TryGetInt (UnlockKey, out _Unlock);
			dict.TryGetString (NameKey, out _Name);
			dict.TryGetString (CategoryKey, out _Category);
			dict.TryGetString (DescriptionKey, out _Description);
			LoadFromSavedData (dataKey);
		}
		public override void LoadFromSavedData(string dataKey) {
			_key = dataKey;
			// The field's value goes in as the third argument, and the returned value is stored
			// back into it.
			_Id = GDEDataManager.GetInt (_key, IdKey, _Id);
			_Unlock = GDEDataManager.GetInt (_key, UnlockKey, _Unlock);
			_Name = GDEDataManager.GetString (_key, NameKey, _Name);
			_Category = GDEDataManager.GetString (_key, CategoryKey, _Category);
			_Description = GDEDataManager.GetString (_key, DescriptionKey, _Description);
		}
		public GDErevHoneyRewardsData ShallowClone(){
			// A new GUID key keeps the copy's stored values apart from this item's.
			var newKey = Guid.NewGuid().ToString();
			var clonedItem = new GDErevHoneyRewardsData(newKey);
			// The clone's fields start at 0 or null, so matching values are skipped. For example,
			// a Description of null or an Id of 0 is never written under the new key, while an Id
			// of 2 is.
			clonedItem.Id = Id;
			clonedItem.Unlock = Unlock;
			clonedItem.Name = Name;
			clonedItem.Category = Category;
			clonedItem.Description = Description;
			return clonedItem;
		}
		public GDErevHoneyRewardsData DeepClone(){
			// Only ints and strings are held, so the shallow copy already covers everything.
			var clonedItem = this.ShallowClone ();
			return clonedItem;
		}
		public void Reset_Id()
		{
			// The reset call gets only the key names and cannot set the private field, so the
			// dictionary is fetched and Id alone is reread.
			GDEDataManager.ResetToDefault(_key, IdKey );
			Dictionary<string, object> objectDict;
			GDEDataManager.Get(_key, out objectDict );
			objectDict.TryGetInt(IdKey, out _Id);
		}
		public void Reset_Unlock()
		{
			GDEDataManager.ResetToDefault(_key, UnlockKey );
			Dictionary<string, object> objectDict;
			GDEDataManager.Get(_key, out objectDict );
			objectDict.TryGetInt(UnlockKey, out _Unlock);
		}
		public void Reset_Name()
		{
			GDEDataManager.ResetToDefault(_key, NameKey );
			Dictionary<string, object> objectDict;
			GDEDataManager.Get(_key, out objectDict );
			objectDict.TryGetString(NameKey, out _Name);
		}
		public void Reset_Category()
		{
			GDEDataManager.ResetToDefault(_key, CategoryKey );
			Dictionary<string, object> objectDict;
			GDEDataManager.Get(_key, out objectDict );
			objectDict.TryGetString(CategoryKey, out _Category);
		}
		public void Reset_Description()
		{
			GDEDataManager.ResetToDefault(_key, DescriptionKey );
			Dictionary<string, object> objectDict;
			GDEDataManager.Get(_key, out objectDict );
			objectDict.TryGetString(DescriptionKey, out _Description);
		}
		public void ResetAll()
		{
			// Resets every stored field and then reloads all of them via LoadFromDict, which turns
			// to LoadFromSavedData on a null dictionary.
			GDEDataManager.ResetToDefault(_key, IdKey );
			GDEDataManager.ResetToDefault(_key, NameKey );
			GDEDataManager.ResetToDefault(_key, UnlockKey );
			GDEDataManager.ResetToDefault(_key, CategoryKey );
			GDEDataManager.ResetToDefault(_key, DescriptionKey );
			Dictionary<string, object> objectDict;
			GDEDataManager.Get(_key, out objectDict );
			LoadFromDict(_key, objectDict);

		}

		
		/// <summary>
		/// These names serve as keys for manager reads, writes and SaveToDict entries alike, so
		/// renaming one changes where that value is saved and read.
		/// </summary>
		private static string IdKey = "Id";
		private static string UnlockKey = "Unlock";
		private static string NameKey = "Name";
		private static string CategoryKey = "Category";
		private static string DescriptionKey = "Description";
	}
}
