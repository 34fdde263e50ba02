/*
 * Holds one record of the revVIPs schema and keeps it in step with GDEDataManager. It uses the
 * same pattern as the other record types: register the key in the constructor, and write each
 * field to the manager when its setter sees a change. Loading reads a dictionary first and then
 * lets the manager's values take over. Saving builds a dictionary from the current values.
 * Resetting restores defaults in the manager and reads them back. Id is the only int; the other
 * seven fields are strings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GameDataEditor
{

    /// <summary>
    /// All eight fields follow the same pattern: a static key string, a private backing field, and
    /// a property whose setter writes to the manager only when the value differs.
    /// </summary>
    public class GDErevVIPsData : IGDEData
	{
		/// <summary>
		/// Registration happens here, before any field is assigned, so later setter writes go to a
		/// key that has already been registered.
		/// </summary>
		public GDErevVIPsData(string key) : base(key) 
		{
            GDEDataManager.RegisterItem(this.SchemaName<GDErevVIPsData>(), key);
        }

        /// <summary>
        /// The key strings are the names used in SaveToDict, LoadFromDict, the manager calls and
        /// the Reset methods. Renaming one stops this class from finding data stored under the old
        /// name.
        /// </summary>
        static string IdKey = "Id";

		private int _Id;
		public int Id
		{
			get { return _Id; }
			set
			{
				// Setting Id to its current value skips SetInt entirely. Only a change, for
				// example from 4 to 9, reaches the manager.
				if (_Id != value)
				{
					_Id = value;
					GDEDataManager.SetInt(_key, IdKey, _Id);
				}
			}
		}
        static string NameKey = "Name";

		private string _Name;
		public string Name
		{
			get { return _Name; }
			set
			{
				if (_Name != value)
				{
					_Name = value;
					GDEDataManager.SetString(_key, NameKey, _Name);
				}
			}
		}
        static string CategoryKey = "Category";

		private string _Category;
		public string Category
		{
			get { return _Category; }
			set
			{
				if (_Category != value)
				{
					_Category = value;
					GDEDataManager.SetString(_key, CategoryKey, _Category);
				}
			}
		}
        static string ProfessionKey = "Profession";

		private string _Profession;
		public string Profession
		{
			get { return _Profession; }
			set
			{
				if (_Profession != value)
				{
					_Profession = value;
					GDEDataManager.SetString(_key, ProfessionKey, _Profession);
				}
			}
		}
        static string GraphicKey = "Graphic";

		private string _Graphic;
		public string Graphic
		{
			get { return _Graphic; }
			set
			{
				if (_Graphic != value)
				{
					_Graphic = value;
					GDEDataManager.SetString(_key, GraphicKey, _Graphic);
				}
			}
		}
        static string Comment1Key = "Comment1";

		private string _Comment1;
		public string Comment1
		{
			get { return _Comment1; }
			set
			{
				if (_Comment1 != value)
				{
					_Comment1 = value;
					GDEDataManager.SetString(_key, Comment1Key, _Comment1);
				}
			}
		}
        static string Comment2Key = "Comment2";

		private string _Comment2;
		public string Comment2
		{
			get { return _Comment2; }
			set
			{
				if (_Comment2 != value)
				{
					_Comment2 = value;
					GDEDataManager.SetString(_key, Comment2Key, _Comment2);
				}
			}
		}
        static string Comment3Key = "Comment3";

		private string _Comment3;
		public string Comment3
		{
			get { return _Comment3; }
			set
			{
				if (_Comment3 != value)
				{
					_Comment3 = value;
					GDEDataManager.SetString(_key, Comment3Key, _Comment3);
				}
			}
		}

        /// <summary>
        /// Builds a dictionary tagged with the literal schema name "revVIPs", plus one merged entry
        /// per field. The keys match the ones LoadFromDict reads back.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "revVIPs");
            dict.Merge(true, Id.ToGDEDict(IdKey));
            dict.Merge(true, Name.ToGDEDict(NameKey));
            dict.Merge(true, Category.ToGDEDict(CategoryKey));
            dict.Merge(true, Profession.ToGDEDict(ProfessionKey));
            dict.Merge(true, Graphic.ToGDEDict(GraphicKey));
            dict.Merge(true, Comment1.ToGDEDict(Comment1Key));
            dict.Merge(true, Comment2.ToGDEDict(Comment2Key));
            dict.Merge(true, Comment3.ToGDEDict(Comment3Key));
            return dict;
        }

        public override void UpdateCustomItems(bool rebuildKeyList)
        {}

		/// <summary>
		/// Sets _key before the null check, so both branches use the new key. Dictionary values are
		/// read into the fields first. The call to LoadFromSavedData must stay last, so the
		/// manager's values replace them.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
            _key = dataKey;
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            dict.TryGetInt(IdKey, out _Id);
            dict.TryGetString(NameKey, out _Name);
            dict.TryGetString(CategoryKey, out _Category);
            dict.TryGetString(ProfessionKey, out _Profession);
            dict.TryGetString(GraphicKey, out _Graphic);
            dict.TryGetString(Comment1Key, out _Comment1);
            dict.TryGetString(Comment2Key, out _Comment2);
            dict.TryGetString(Comment3Key, out _Comment3);
            LoadFromSavedData(dataKey);
        }

		/// <summary>
		/// Passes each field's current value to the manager as the fallback argument and keeps
		/// whatever comes back. It assigns the backing fields directly, so loading never writes to
		/// the manager.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
            _key = dataKey;
            _Id = GDEDataManager.GetInt(_key, IdKey, _Id);
            _Name = GDEDataManager.GetString(_key, NameKey, _Name);
            _Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
            _Profession = GDEDataManager.GetString(_key, ProfessionKey, _Profession);
            _Graphic = GDEDataManager.GetString(_key, GraphicKey, _Graphic);
            _Comment1 = GDEDataManager.GetString(_key, Comment1Key, _Comment1);
            _Comment2 = GDEDataManager.GetString(_key, Comment2Key, _Comment2);
            _Comment3 = GDEDataManager.GetString(_key, Comment3Key, _Comment3);
        }

        /// <summary>
        /// Copies all eight fields through the setters into a record with a new GUID key. Only
        /// values that differ from the new object's starting value (0 or null) are written to the
        /// manager for that key.
        /// </summary>
        public GDErevVIPsData ShallowClone()
        {
            var key = Guid.NewGuid().ToString();
            return new GDErevVIPsData(key)
			{
				       Id = this.Id
				,      Name = this.Name
				,      Category = this.Category
				,      Profession = this.Profession
				,      Graphic = this.Graphic
				,      Comment1 = this.Comment1
				,      Comment2 = this.Comment2
				,      Comment3 = this.Comment3
			};
        }

		/// <summary>
		/// Returns the ShallowClone result unchanged. Every field is an int or a string.
		/// </summary>
		public GDErevVIPsData DeepClone()
		{
            var clone = ShallowClone();
            return clone;
		}
        
        /// <summary>
        /// Restores one field's default in the manager, then fetches the record's dictionary and
        /// reads only that field back. The Get has to follow the reset for the read to see the
        /// restored value.
        /// </summary>
        public void Reset_Id()
        {
            GDEDataManager.ResetToDefault(_key, IdKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetInt(IdKey, out _Id);
        }

        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(NameKey, out _Name);
        }

        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(CategoryKey, out _Category);
        }

        public void Reset_Profession()
        {
            GDEDataManager.ResetToDefault(_key, ProfessionKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(ProfessionKey, out _Profession);
        }

        public void Reset_Graphic()
        {
            GDEDataManager.ResetToDefault(_key, GraphicKey);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(GraphicKey, out _Graphic);
        }

        public void Reset_Comment1()
        {
            GDEDataManager.ResetToDefault(_key, Comment1Key);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(Comment1Key, out _Comment1);
        }

        public void Reset_Comment2()
        {
            GDEDataManager.ResetToDefault(_key, Comment2Key);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(Comment2Key, out _Comment2);
        }

        public void Reset_Comment3()
        {
            GDEDataManager.ResetToDefault(_key, Comment3Key);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            dict.TryGetString(Comment3Key, out _Comment3);
        }

        /// <summary>
        /// Resets all eight keys, then reloads every field through LoadFromDict, which falls back
        /// to LoadFromSavedData when the fetched dictionary is null.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, IdKey);
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            GDEDataManager.ResetToDefault(_key, ProfessionKey);
            GDEDataManager.ResetToDefault(_key, GraphicKey);
            GDEDataManager.ResetToDefault(_key, Comment1Key);
            GDEDataManager.ResetToDefault(_key, Comment2Key);
            GDEDataManager.ResetToDefault(_key, Comment3Key);
            GDEDataManager.Get(_key, out Dictionary<string, object> dict);
            LoadFromDict(_key, dict);
        }
	}
}
