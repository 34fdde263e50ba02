/*
 * Keeps one revJanineQuestions record in step with GDEDataManager: three integers (Id, QuestionId,
 * Count) and seven strings (a question, five answers and a commentary), each stored under its own
 * field name within the item's key. Setters write changes through to the manager. The load methods
 * read a dictionary and then the manager's saved values into the backing fields. SaveToDict turns
 * the fields into a dictionary tagged with the schema name. Per-field resets and ResetAll restore
 * stored defaults and copy them back into the fields without calling the setters.
 */
namespace GameDataEditor
{
	public class GDErevJanineQuestionsData : IGDEData
	{
		public GDErevJanineQuestionsData(string key) : base(key)
		{
			// Registration runs once per instance, right after base(key), so every object, clones
			// included, is registered with the manager under its own key.
			GDEDataManager.RegisterItem(IGDEDataExtensions.SchemaName<GDErevJanineQuestionsData>(this), key);
		}

		/// <summary>
		/// These are the stored field names. Each one appears in the setter, the loaders,
		/// SaveToDict and the reset for its field, so all of those must change together if a name
		/// changes.
		/// </summary>
		private static string IdKey = "Id";
		private static string QuestionIdKey = "QuestionId";
		private static string CountKey = "Count";
		private static string QuestionKey = "Question";
		private static string Answer1Key = "Answer1";
		private static string Answer2Key = "Answer2";
		private static string Answer3Key = "Answer3";
		private static string Answer4Key = "Answer4";
		private static string Answer5Key = "Answer5";
		private static string CommentaryKey = "Commentary";
		
		/// <summary>
		/// The backing fields start at 0 or null. The load methods and resets assign them directly,
		/// without the write-through the properties perform.
		/// </summary>
		private int _Id;
		private int _QuestionId;
		private int _Count;
		private string _Question;
		private string _Answer1;
		private string _Answer2;
		private string _Answer3;
		private string _Answer4;
		private string _Answer5;
		private string _Commentary;
		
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
		public int Count 
		{
			get { return _Count; }
			set 
			{ 
				// The equality check stops redundant writes: setting Count from 3 to 3 makes no
				// SetInt call, while setting it from 3 to 4 makes one.
				if(_Count != value) 
				{ 
					_Count = value;
					GDEDataManager.SetInt( _key, CountKey, _Count ); 
				} 
			}
		}
		public string Question 
		{
			get { return _Question; }
			set 
			{ 
				// For strings, != compares contents, so assigning an equal string built elsewhere
				// writes nothing, and neither does null over null. Setting a field from null to
				// empty text does count as a change and is written.
				if(_Question != value) 
				{ 
					_Question = value;
					GDEDataManager.SetString( _key, QuestionKey, _Question ); 
				} 
			}
		}
		public string Answer1 
		{
			get { return _Answer1; }
			set 
			{ 
				if(_Answer1 != value) 
				{ 
					_Answer1 = value;
					GDEDataManager.SetString( _key, Answer1Key, _Answer1 ); 
				} 
			}
		}
		public string Answer2 
		{
			get { return _Answer2; }
			set 
			{ 
				if(_Answer2 != value) 
				{ 
					_Answer2 = value;
					GDEDataManager.SetString( _key, Answer2Key, _Answer2 ); 
				} 
			}
		}
		public string Answer3 
		{
			get { return _Answer3; }
			set 
			{ 
				if(_Answer3 != value) 
				{ 
					_Answer3 = value;
					GDEDataManager.SetString( _key, Answer3Key, _Answer3 ); 
				} 
			}
		}
		public string Answer4 
		{
			get { return _Answer4; }
			set 
			{ 
				if(_Answer4 != value) 
				{ 
					_Answer4 = value;
					GDEDataManager.SetString( _key, Answer4Key, _Answer4 ); 
				} 
			}
		}
		public string Answer5 
		{
			get { return _Answer5; }
			set 
			{ 
				if(_Answer5 != value) 
				{ 
					_Answer5 = value;
					GDEDataManager.SetString( _key, Answer5Key, _Answer5 ); 
				} 
			}
		}
		public string Commentary 
		{
			get { return _Commentary; }
			set 
			{ 
				if(_Commentary != value) 
				{ 
					_Commentary = value;
					GDEDataManager.SetString( _key, CommentaryKey, _Commentary ); 
				} 
			}
		}
		
		public override System.Collections.Generic.Dictionary<string, object> SaveToDict()
		{
			// Starts with the _gdeSchema entry naming the record's schema, then merges each
			// field's dictionary form under its stored name, in declaration order.
			var dict = new System.Collections.Generic.Dictionary<string, object>();
			
			dict.Add("_gdeSchema", "revJanineQuestions");
			
			dict.Merge(true, Id.ToGDEDict(IdKey));
			dict.Merge(true, QuestionId.ToGDEDict(QuestionIdKey));
			dict.Merge(true, Count.ToGDEDict(CountKey));
			dict.Merge(true, Question.ToGDEDict(QuestionKey));
			dict.Merge(true, Answer1.ToGDEDict(Answer1Key));
			dict.Merge(true, Answer2.ToGDEDict(Answer2Key));
			dict.Merge(true, Answer3.ToGDEDict(Answer3Key));
			dict.Merge(true, Answer4.ToGDEDict(Answer4Key));
			dict.Merge(true, Answer5.ToGDEDict(Answer5Key));
			dict.Merge(true, Commentary.ToGDEDict(CommentaryKey));
			
			return dict;
		}
		
		public override void UpdateCustomItems(bool rebuildKeyList)
		{
		}
		
		public override void LoadFromDict(string dataKey, System.Collections.Generic.Dictionary<string, object> dict)
		{
			// _key is set before anything else, because LoadFromSavedData and all later setters
			// and resets use it.
			_key = dataKey;
			
			// With no dictionary, only the manager's saved values are read. With one, its values
			// are read first and the manager's are read over them.
			if(dict == null)
			{
				LoadFromSavedData(dataKey);
			}
			else
			{
				dict.TryGetInt(IdKey, out _Id);
				dict.TryGetInt(QuestionIdKey, out _QuestionId);
				dict.TryGetInt(CountKey, out _Count);
				dict.TryGetString(QuestionKey, out _Question);
				dict.TryGetString(Answer1Key, out _Answer1);
				dict.TryGetString(Answer2Key, out _Answer2);
				dict.TryGetString(Answer3Key, out _Answer3);
				dict.TryGetString(Answer4Key, out _Answer4);
				dict.TryGetString(Answer5Key, out _Answer5);
				dict.TryGetString(CommentaryKey, out _Commentary);
			
				// This runs after the dictionary reads, so the saved-data pass receives the
				// dictionary's value as the third argument for each field.
				LoadFromSavedData(dataKey);
			}
		}
		
		public override void LoadFromSavedData(string dataKey)
		{		
			_key = dataKey;
			
			// For all ten fields, the getter is handed the field's current value as its third
			// argument, and its result replaces the field.
			_Id = GDEDataManager.GetInt(_key, IdKey, _Id);
			_QuestionId = GDEDataManager.GetInt(_key, QuestionIdKey, _QuestionId);
			_Count = GDEDataManager.GetInt(_key, CountKey, _Count);
			_Question = GDEDataManager.GetString(_key, QuestionKey, _Question);
			_Answer1 = GDEDataManager.GetString(_key, Answer1Key, _Answer1);
			_Answer2 = GDEDataManager.GetString(_key, Answer2Key, _Answer2);
			_Answer3 = GDEDataManager.GetString(_key, Answer3Key, _Answer3);
			_Answer4 = GDEDataManager.GetString(_key, Answer4Key, _Answer4);
			_Answer5 = GDEDataManager.GetString(_key, Answer5Key, _Answer5);
			_Commentary = GDEDataManager.GetString(_key, CommentaryKey, _Commentary);
		}
		
		public GDErevJanineQuestionsData ShallowClone()
		{		
			// The clone gets a new GUID key and is registered by its constructor before the
			// initializer runs. Each initializer line goes through a setter, so a source with
			// Answer5 null and Count 0 writes neither value to the manager under the new key.
			var itemKey = System.Guid.NewGuid().ToString();
			var newClone = new GDErevJanineQuestionsData(itemKey)
			{	
				Id = Id, 
				QuestionId = QuestionId, 
				Count = Count, 
				Question = Question, 
				Answer1 = Answer1, 
				Answer2 = Answer2, 
				Answer3 = Answer3, 
				Answer4 = Answer4, 
				Answer5 = Answer5, 
				Commentary = Commentary
			};
			return newClone;
		}
		
		public GDErevJanineQuestionsData DeepClone()
		{
			// All ten fields are ints or strings, so the shallow copy holds everything and is
			// returned unchanged.
			var newClone = ShallowClone();
			return newClone;
		}
		
		public void Reset_Id() 
		{ 
			// Resets the stored Id, then fetches the item's dictionary and copies the Id into the
			// field through out, which bypasses the setter and its write.
			GDEDataManager.ResetToDefault(_key, IdKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(IdKey, out _Id);
		}
		public void Reset_QuestionId() 
		{ 
			GDEDataManager.ResetToDefault(_key, QuestionIdKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(QuestionIdKey, out _QuestionId);
		}
		public void Reset_Count() 
		{ 
			GDEDataManager.ResetToDefault(_key, CountKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(CountKey, out _Count);
		}
		public void Reset_Question() 
		{ 
			GDEDataManager.ResetToDefault(_key, QuestionKey);

			// As in the other resets, the fetch follows the reset so the field picks up the value
			// as stored after it.
			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(QuestionKey, out _Question);
		}
		public void Reset_Answer1() 
		{ 
			GDEDataManager.ResetToDefault(_key, Answer1Key);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(Answer1Key, out _Answer1);
		}
		public void Reset_Answer2() 
		{ 
			GDEDataManager.ResetToDefault(_key, Answer2Key);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(Answer2Key, out _Answer2);
		}
		public void Reset_Answer3() 
		{ 
			GDEDataManager.ResetToDefault(_key, Answer3Key);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(Answer3Key, out _Answer3);
		}
		public void Reset_Answer4() 
		{ 
			GDEDataManager.ResetToDefault(_key, Answer4Key);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(Answer4Key, out _Answer4);
		}
		public void Reset_Answer5() 
		{ 
			GDEDataManager.ResetToDefault(_key, Answer5Key);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(Answer5Key, out _Answer5);
		}
		public void Reset_Commentary() 
		{ 
			GDEDataManager.ResetToDefault(_key, CommentaryKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(CommentaryKey, out _Commentary);
		}
		
		public void ResetAll()
		{			
			// All ten stored fields are reset before a single fetch, so the fields are reloaded
			// once rather than once per field.
			GDEDataManager.ResetToDefault(_key, IdKey);
			GDEDataManager.ResetToDefault(_key, QuestionIdKey);
			GDEDataManager.ResetToDefault(_key, CountKey);
			GDEDataManager.ResetToDefault(_key, QuestionKey);
			GDEDataManager.ResetToDefault(_key, Answer1Key);
			GDEDataManager.ResetToDefault(_key, Answer2Key);
			GDEDataManager.ResetToDefault(_key, Answer3Key);
			GDEDataManager.ResetToDefault(_key, Answer4Key);
			GDEDataManager.ResetToDefault(_key, Answer5Key);
			GDEDataManager.ResetToDefault(_key, CommentaryKey);

			System.Collections.Generic.Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			 
			// LoadFromDict refills every field from the fetched dictionary and then from saved
			// data.
			LoadFromDict(_key, dict);
		}
	}
}
