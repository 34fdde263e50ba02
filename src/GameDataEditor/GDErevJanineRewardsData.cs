/*
 * Keeps one revJanineRewards record (three integers, Id, Unlock and QuestionId, plus five strings)
 * in step with GDEDataManager under the item's key. Setters push each change to the manager.
 * LoadFromDict reads a dictionary into the backing fields and then layers the manager's saved
 * values over them through LoadFromSavedData. SaveToDict builds a dictionary tagged with the
 * schema name, ShallowClone copies the record under a new GUID key, and the reset methods restore
 * stored defaults and read them back.
 */
namespace GameDataEditor
{
	public class GDErevJanineRewardsData : IGDEData
	{
		public GDErevJanineRewardsData(string key) : base(key)
		{
			// Registers this key under the type's schema name; copies made by ShallowClone pass
			// through here as well.
			GDEDataManager.RegisterItem(IGDEDataExtensions.SchemaName<GDErevJanineRewardsData>(this), key);
		}

		/// <summary>
		/// These are the stored names for the eight fields. Each field's setter, loaders,
		/// SaveToDict entry and reset must use the same name.
		/// </summary>
		private static string IdKey = "Id";
		private static string UnlockKey = "Unlock";
		private static string QuestionIdKey = "QuestionId";
		private static string NameKey = "Name";
		private static string CategoryKey = "Category";
		private static string DescriptionKey = "Description";
		private static string NicknameKey = "Nickname";
		private static string AnswerKey = "Answer";
		
		private int _Id;
		private int _Unlock;
		private int _QuestionId;
		private string _Name;
		private string _Category;
		private string _Description;
		private string _Nickname;
		private string _Answer;
		
		public int Id 
		{
			get { return _Id; }
			set 
			{ 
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
				// The setter writes only on change: Unlock going from 2 to 2 makes no SetInt call.
				if(_Unlock != value) 
				{ 
					_Unlock = value;
					GDEDataManager.SetInt( _key, UnlockKey, _Unlock ); 
				} 
			}
		}
		public int QuestionId 
		{
			get { return _QuestionId; }
			set 
			{ 
				if(_QuestionId != value) 
				{ 
					_QuestionId = value;
					GDEDataManager.SetInt( _key, QuestionIdKey, _QuestionId ); 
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
		public string Nickname 
		{
			get { return _Nickname; }
			set 
			{ 
				if(_Nickname != value) 
				{ 
					_Nickname = value;
					GDEDataManager.SetString( _key, NicknameKey, _Nickname ); 
				} 
			}
		}
		public string Answer 
		{
			get { return _Answer; }
			set 
			{ 
				// String comparison is by content, so assigning an equal string again writes
				// nothing. Going from null to an empty string counts as a change and is written.
				if(_Answer != value) 
				{ 
					_Answer = value;
					GDEDataManager.SetString( _key, AnswerKey, _Answer ); 
				} 
			}
		}
		
		public override System.Collections.Generic.Dictionary<string, object> SaveToDict()
		{
			var dict = new System.Collections.Generic.Dictionary<string, object>();
			
			// The _gdeSchema entry comes first, then each of the eight fields is merged in under
			// its stored name.
			dict.Add("_gdeSchema", "revJanineRewards");
			
			dict.Merge(true, Id.ToGDEDict(IdKey));
			dict.Merge(true, Unlock.ToGDEDict(UnlockKey));
			dict.Merge(true, QuestionId.ToGDEDict(QuestionIdKey));
			dict.Merge(true, Name.ToGDEDict(NameKey));
			dict.Merge(true, Category.ToGDEDict(CategoryKey));
			dict.Merge(true, Description.ToGDEDict(DescriptionKey));
			dict.Merge(true, Nickname.ToGDEDict(NicknameKey));
			dict.Merge(true, Answer.ToGDEDict(AnswerKey));
			
			return dict;
		}
		
		/// <summary>
		/// The body is empty; this class has no fields other than ints and strings.
		/// </summary>
		public override void UpdateCustomItems(bool rebuildKeyList)
		{
		}
		
		public override void LoadFromDict(string dataKey, System.Collections.Generic.Dictionary<string, object> dict)
		{
			// _key is assigned first, because LoadFromSavedData and the later setters and resets
			// all address the manager through it.
			_key = dataKey;
			
			if(dict == null)
			{
				LoadFromSavedData(dataKey);
			}
			else
			{
				// Fields come from the dictionary first. LoadFromSavedData then runs with these
				// values as its third arguments, so swapping the two steps would change what it is
				// given.
				dict.TryGetInt(IdKey, out _Id);
				dict.TryGetInt(UnlockKey, out _Unlock);
				dict.TryGetInt(QuestionIdKey, out _QuestionId);
				dict.TryGetString(NameKey, out _Name);
				dict.TryGetString(CategoryKey, out _Category);
				dict.TryGetString(DescriptionKey, out _Description);
				dict.TryGetString(NicknameKey, out _Nickname);
				dict.TryGetString(AnswerKey, out _Answer);
			
				LoadFromSavedData(dataKey);
			}
		}
		
		public override void LoadFromSavedData(string dataKey)
		{		
			_key = dataKey;
			
			// Each field's value is handed to the getter as its third argument and replaced by the
			// getter's result.
			_Id = GDEDataManager.GetInt(_key, IdKey, _Id);
			_Unlock = GDEDataManager.GetInt(_key, UnlockKey, _Unlock);
			_QuestionId = GDEDataManager.GetInt(_key, QuestionIdKey, _QuestionId);
			_Name = GDEDataManager.GetString(_key, NameKey, _Name);
			_Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
			_Description = GDEDataManager.GetString(_key, DescriptionKey, _Description);
			_Nickname = GDEDataManager.GetString(_key, NicknameKey, _Nickname);
			_Answer = GDEDataManager.GetString(_key, AnswerKey, _Answer);
		}
		
		public GDErevJanineRewardsData ShallowClone()
		{		
			// A new GUID key gives the copy its own stored entry. The initializer's assignments go
			// through the setters after registration, so a source with QuestionId 7 and Nickname
			// null writes QuestionId under the new key but not Nickname.
			var itemKey = System.Guid.NewGuid().ToString();
			var newClone = new GDErevJanineRewardsData(itemKey)
			{	
				Id = Id, 
				Unlock = Unlock, 
				QuestionId = QuestionId, 
				Name = Name, 
				Category = Category, 
				Description = Description, 
				Nickname = Nickname, 
				Answer = Answer
			};
			return newClone;
		}
		
		public GDErevJanineRewardsData DeepClone()
		{
			// All fields are ints or strings, so no deeper copy is made.
			var newClone = ShallowClone();
			return newClone;
		}
		
		public void Reset_Id() 
		{ 
			GDEDataManager.ResetToDefault(_key, IdKey);

			// After the stored Id is reset, the item's dictionary is fetched and Id is copied into
			// the field through out, so the setter and its write are skipped.
			System.Collections.Generic.Dictionary<string, object> dict;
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
		public void Reset_QuestionId() 
		{ 
			GDEDataManager.ResetToDefault(_key, QuestionIdKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(QuestionIdKey, out _QuestionId);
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
		public void Reset_Nickname() 
		{ 
			GDEDataManager.ResetToDefault(_key, NicknameKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(NicknameKey, out _Nickname);
		}
		public void Reset_Answer() 
		{ 
			GDEDataManager.ResetToDefault(_key, AnswerKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(AnswerKey, out _Answer);
		}
		
		public void ResetAll()
		{			
			GDEDataManager.ResetToDefault(_key, IdKey);
			GDEDataManager.ResetToDefault(_key, NameKey);
			GDEDataManager.ResetToDefault(_key, UnlockKey);
			GDEDataManager.ResetToDefault(_key, CategoryKey);
			GDEDataManager.ResetToDefault(_key, DescriptionKey);
			GDEDataManager.ResetToDefault(_key, QuestionIdKey);
			GDEDataManager.ResetToDefault(_key, NicknameKey);
			GDEDataManager.ResetToDefault(_key, AnswerKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			// There is one fetch after all eight resets; LoadFromDict then reloads every field
			// from it and from saved data.
			GDEDataManager.Get(_key, out dict);
			 
			LoadFromDict(_key, dict);
		}
	}
}
