/*
 * Holds one revLoveUpgrades item: a bool Achievement, Id and Cost ints, and seven strings, each in
 * a private field mirrored into GDEDataManager under the item's key. The constructor registers the
 * item, and setters write to the manager only on change, using SetBool, SetInt or SetString to
 * match the field type. LoadFromDict reads a dictionary into the fields and then lets
 * LoadFromSavedData pass each field through the manager getters. SaveToDict builds the opposite
 * dictionary tagged "revLoveUpgrades". The per-field Reset methods and ResetAll restore schema
 * defaults and then refresh the fields from the refetched item, and ShallowClone copies everything
 * to a new GUID-keyed item.
 */
using System;
using GameDataEditor;
using System.Collections.Generic;

namespace GameDataEditor
{
	public class GDErevLoveUpgradesData : IGDEData
	{
		/// <summary>
		/// These keys name the item's values in GDEDataManager, in load dictionaries and in
		/// SaveToDict. A mistyped name makes that field read and write a different slot.
		/// </summary>
		private static string AchievementKey		= "Achievement";
		private static string IdKey		= "Id";
		private static string CostKey		= "Cost";
		private static string NameKey		= "Name";		
		private static string DescriptionKey		= "Description";
		private static string ConditionKey		= "Condition";
		private static string SaveKey		= "Save";
		private static string WalletSectionKey = "WalletSection";
		private static string GraphicKey		= "Graphic";
		private static string StoryKey		= "Story";

		/// <summary>
		/// In-memory copies that getters return unchanged; they change only through setters, loads
		/// and resets.
		/// </summary>
		private bool _Achievement;
		private int _Id;
		private int _Cost;
		private string _Name;
		private string _Description;
		private string _Condition;
		private string _Save;
		private string _WalletSection;
		private string _Graphic;
		private string _Story;

		/// <summary>
		/// Every instance is registered with GDEDataManager under the schema name and its key as
		/// soon as it is built.
		/// </summary>
		public GDErevLoveUpgradesData( string key ) : base( key )
		{
			GDEDataManager.RegisterItem(this.SchemaName(), key);
		}

		public bool Achievement
		{
			get
			{
				return _Achievement;
			}
			set
			{
				// Setting Achievement to true while it is false calls SetBool with true; setting
				// it to its current value writes nothing.
				if(_Achievement != value)
				{
					_Achievement = value;
					GDEDataManager.SetBool(_key, AchievementKey, _Achievement);
				}
			}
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
		public int Cost
		{
			get
			{
				return _Cost;
			}
			set
			{
				// Example: Cost at 100 set to 150 updates the field and stores 150 under the Cost
				// key. Setting 150 again skips the call.
				if(_Cost != value)
				{
					_Cost = value;
					GDEDataManager.SetInt(_key, CostKey, _Cost);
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
		public string Condition
		{
			get
			{
				return _Condition;
			}
			set
			{
				// String contents are compared, so an equal string leaves the manager alone. Going
				// from null to any text, empty included, is stored.
				if(_Condition != value)
				{
					_Condition = value;
					GDEDataManager.SetString(_key, ConditionKey, _Condition);
				}
			}
		}
		public string Save
		{
			get
			{
				return _Save;
			}
			set
			{
				if(_Save != value)
				{
					_Save = value;
					GDEDataManager.SetString(_key, SaveKey, _Save);
				}
			}
		}
		public string WalletSection
		{
			get
			{
				return _WalletSection;
			}
			set
			{
				if(_WalletSection != value)
				{
					_WalletSection = value;
					GDEDataManager.SetString(_key, WalletSectionKey, _WalletSection);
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
				if(_Graphic != value)
				{
					_Graphic = value;
					GDEDataManager.SetString(_key, GraphicKey, _Graphic);
				}
			}
		}
		public string Story
		{
			get
			{
				return _Story;
			}
			set
			{
				if(_Story != value)
				{
					_Story = value;
					GDEDataManager.SetString(_key, StoryKey, _Story);
				}
			}
		}

		public override Dictionary<string, object> SaveToDict()
		{
			var dict = new Dictionary<string, object>();
			// The schema tag is added before the fields. Each property's ToGDEDict entry is then
			// merged in, in field declaration order.
			dict.Add("_gdeSchema", "revLoveUpgrades");
			dict.Merge(true, Achievement.ToGDEDict(AchievementKey));
			dict.Merge(true, Id.ToGDEDict(IdKey));
			dict.Merge(true, Cost.ToGDEDict(CostKey));
			dict.Merge(true, Name.ToGDEDict(NameKey));
			dict.Merge(true, Description.ToGDEDict(DescriptionKey));
			dict.Merge(true, Condition.ToGDEDict(ConditionKey));
			dict.Merge(true, Save.ToGDEDict(SaveKey));
			dict.Merge(true, WalletSection.ToGDEDict(WalletSectionKey));
			dict.Merge(true, Graphic.ToGDEDict(GraphicKey));
			dict.Merge(true, Story.ToGDEDict(StoryKey));
			return dict;
		}
		/// <summary>
		/// The body is empty; calling it leaves the fields and stored values unchanged.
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
			// A null dictionary means only the manager's saved data fills the fields.
			if(dict == null)
			{
				LoadFromSavedData(dataKey);
			}
			else
			{
				// TryGetBool, TryGetInt and TryGetString write directly into the backing fields
				// and skip the setters, so reading a dictionary causes no manager writes.
				dict.TryGetBool(AchievementKey, out _Achievement);
				dict.TryGetInt(IdKey, out _Id);
				dict.TryGetInt(CostKey, out _Cost);
				dict.TryGetString(NameKey, out _Name);
				dict.TryGetString(DescriptionKey, out _Description);
				dict.TryGetString(ConditionKey, out _Condition);
				dict.TryGetString(SaveKey, out _Save);
				dict.TryGetString(WalletSectionKey, out _WalletSection);
				dict.TryGetString(GraphicKey, out _Graphic);
				dict.TryGetString(StoryKey, out _Story);
				// This call stays last because LoadFromSavedData hands each field's current value
				// to the manager getters. Moving it before the reads would pass the values from
				// before this load.
				LoadFromSavedData(dataKey);
			}
		}
		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			// Each field is overwritten with the manager's result for this key, with the field's
			// current value as the final argument.
			_Achievement = GDEDataManager.GetBool(_key, AchievementKey, _Achievement);
			_Id = GDEDataManager.GetInt(_key, IdKey, _Id);
			_Cost = GDEDataManager.GetInt(_key, CostKey, _Cost);
			_Name = GDEDataManager.GetString(_key, NameKey, _Name);
			_Description = GDEDataManager.GetString(_key, DescriptionKey, _Description);
			_Condition = GDEDataManager.GetString(_key, ConditionKey, _Condition);
			_Save = GDEDataManager.GetString(_key, SaveKey, _Save);
			_WalletSection = GDEDataManager.GetString(_key, WalletSectionKey, _WalletSection);
			_Graphic = GDEDataManager.GetString(_key, GraphicKey, _Graphic);
			_Story = GDEDataManager.GetString(_key, StoryKey, _Story);
		}


		/// <summary>
		/// Creates a new GDErevLoveUpgradesData with a guid as its key.
		/// </summary>
		/// <returns>The clone.</returns>
		public GDErevLoveUpgradesData ShallowClone()
		{
			// A fresh GUID gives the clone its own key, distinct from this item's.
			string key = System.Guid.NewGuid().ToString();
			// The setters run on the new object, whose fields start at false, 0 and null. Copying
			// Achievement false, Cost 0 or a null Story writes nothing, while Cost 150 is stored
			// under the new key.
			return new GDErevLoveUpgradesData(key)
			{
				 Achievement = this.Achievement,
				 Id = this.Id,
				 Cost = this.Cost,
				 Name = this.Name,
				 Description = this.Description,
				 Condition = this.Condition,
				 Save = this.Save,
				 WalletSection = this.WalletSection,
				 Graphic = this.Graphic,
				 Story = this.Story
			};
		}
		/// <summary>
		/// Creates a new GDErevLoveUpgradesData with a guid as its key.
		/// </summary>
		public GDErevLoveUpgradesData DeepClone()
		{
			// Returns the ShallowClone result without further copying.
			GDErevLoveUpgradesData newData = ShallowClone();
			return newData;
		}


		/// <summary>
		/// Revert Achievement to the value specified in the schema.
		/// </summary>
		public void Reset_Achievement()
		{
			// After the reset, the item's dictionary is refetched and only the Achievement entry
			// is read back, leaving the other fields as they were.
			GDEDataManager.ResetToDefault(_key, AchievementKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetBool(AchievementKey, out _Achievement);
		}
		/// <summary>
		/// Revert Id to the value specified in the schema.
		/// </summary>
		public void Reset_Id()
		{
			GDEDataManager.ResetToDefault(_key, IdKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetInt(IdKey, out _Id);
		}
		/// <summary>
		/// Revert Cost to the value specified in the schema.
		/// </summary>
		public void Reset_Cost()
		{
			// Follows the same pattern as the other resets: restore the default in the manager,
			// refetch the dictionary, and read back just Cost.
			GDEDataManager.ResetToDefault(_key, CostKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetInt(CostKey, out _Cost);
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
		/// Revert Condition to the value specified in the schema.
		/// </summary>
		public void Reset_Condition()
		{
			GDEDataManager.ResetToDefault(_key, ConditionKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(ConditionKey, out _Condition);
		}
		/// <summary>
		/// Revert Save to the value specified in the schema.
		/// </summary>
		public void Reset_Save()
		{
			GDEDataManager.ResetToDefault(_key, SaveKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(SaveKey, out _Save);
		}
		/// <summary>
		/// Revert WalletSection to the value specified in the schema.
		/// </summary>
		public void Reset_WalletSection()
		{
			GDEDataManager.ResetToDefault(_key, WalletSectionKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(WalletSectionKey, out _WalletSection);
		}
		/// <summary>
		/// Revert Graphic to the value specified in the schema.
		/// </summary>
		public void Reset_Graphic()
		{
			GDEDataManager.ResetToDefault(_key, GraphicKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(GraphicKey, out _Graphic);
		}
		/// <summary>
		/// Revert Story to the value specified in the schema.
		/// </summary>
		public void Reset_Story()
		{
			GDEDataManager.ResetToDefault(_key, StoryKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(StoryKey, out _Story);
		}

		public void ResetAll()
		{
			// All ten keys, Achievement among them, are reset before the single fetch below.
			GDEDataManager.ResetToDefault(_key, IdKey);
			GDEDataManager.ResetToDefault(_key, NameKey);
			GDEDataManager.ResetToDefault(_key, CostKey);
			GDEDataManager.ResetToDefault(_key, DescriptionKey);
			GDEDataManager.ResetToDefault(_key, ConditionKey);
			GDEDataManager.ResetToDefault(_key, SaveKey);
			GDEDataManager.ResetToDefault(_key, WalletSectionKey);
			GDEDataManager.ResetToDefault(_key, GraphicKey);
			GDEDataManager.ResetToDefault(_key, AchievementKey);
			GDEDataManager.ResetToDefault(_key, StoryKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			// LoadFromDict reads the refetched values and then the saved data. A null data still
			// refreshes the fields through its null branch.
			LoadFromDict(_key, data);
		}
	}
}
