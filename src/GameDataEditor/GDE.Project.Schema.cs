/*
 * Defines three item classes, for the basement, basementReward and categories schemas, and each
 * one mirrors a single keyed record in GDEDataManager as typed fields. Property setters write
 * through to the manager, but only when the new value differs from the cached one. The Load
 * methods fill the fields, first from a supplied dictionary and then from the manager's saved
 * data. SaveToDict goes the other way: it packs the fields and a schema tag into a new dictionary.
 * The Reset methods ask the manager to restore defaults, then read the affected fields back so the
 * object matches the store again.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;


namespace GameDataEditor
{
    /// <summary>
    /// Typed view of one basement record. It holds four numeric fields (Level as int; CostFactor,
    /// Speed and Expansion as float) and three string fields (Unlock, CostBase, Loss).
    /// </summary>
    public class GDEbasementData : IGDEData
    {
        // constructor
        public GDEbasementData( string key ) : 
            base( key )
        {
            // Registration happens in the constructor. As a result, every instance, including each
            // clone from ShallowClone, is registered with GDEDataManager under this schema name
            // and key before any of its properties are assigned.
            GDEDataManager.RegisterItem( this.SchemaName(), key );
        }
        // member objects
        private static string LevelKey = "Level";
        /// <summary>
        /// Each backing field is paired with a static key string. That string is the field name
        /// used by the setter's write, by both Load methods and by SaveToDict. Renaming a key
        /// therefore changes where all of these read and write at once.
        /// </summary>
        private int _Level;
        private static string CostFactorKey = "CostFactor";
        private float _CostFactor;
        private static string SpeedKey = "Speed";
        private float _Speed;
        private static string ExpansionKey = "Expansion";
        private float _Expansion;
        private static string UnlockKey = "Unlock";
        private string _Unlock;
        private static string CostBaseKey = "CostBase";
        private string _CostBase;
        private static string LossKey = "Loss";
        private string _Loss;

        // properties
        public int Level {
			get {
				return _Level;
			}
			set {
				// Comparing before writing means an unchanged value never reaches the store. For
				// example, setting Level to 3 twice in a row makes only one SetInt call.
				if ( _Level != value ) {
					_Level = value;
					GDEDataManager.SetInt( _key, LevelKey, _Level );
				}
			}
        }
        public float CostFactor {
			get {
				return _CostFactor;
			}
			set {
				// Float comparison here is exact. Assigning 0.5f over 0.5f writes nothing, but any
				// difference at all, however small, triggers SetFloat.
				if ( _CostFactor != value ) {
					_CostFactor = value;
					GDEDataManager.SetFloat( _key, CostFactorKey, _CostFactor );
				}
			}
        }
        public float Speed {
			get {
				return _Speed;
			}
			set {
				// The same change check applies here: only a Speed value that actually differs is
				// forwarded to SetFloat.
				if ( _Speed != value ) {
					_Speed = value;
					GDEDataManager.SetFloat( _key, SpeedKey, _Speed );
				}
			}
        }
        public float Expansion {
			get {
				return _Expansion;
			}
			set {
				if ( _Expansion != value ) {
					_Expansion = value;
					GDEDataManager.SetFloat( _key, ExpansionKey, _Expansion );
				}
			}
        }
        public string Unlock {
			get {
				return _Unlock;
			}
			set {
				// C# string != compares contents, so assigning equal text from a different string
				// instance skips SetString. Replacing a non-null value with null does count as a
				// change and is written.
				if ( _Unlock != value ) {
					_Unlock = value;
					GDEDataManager.SetString( _key, UnlockKey, _Unlock );
				}
			}
        }
        public string CostBase {
			get {
				return _CostBase;
			}
			set {
				if ( _CostBase != value ) {
					_CostBase = value;
					GDEDataManager.SetString( _key, CostBaseKey, _CostBase );
				}
			}
        }
        public string Loss {
			get {
				return _Loss;
			}
			set {
				// Same rule as the other string setters: Loss is written to the store only when
				// its contents change, including a change to or from null.
				if ( _Loss != value ) {
					_Loss = value;
					GDEDataManager.SetString( _key, LossKey, _Loss );
				}
			}
        }

        // public interface
        public override Dictionary<string, object> SaveToDict()
        {
            // The dictionary begins with the _gdeSchema entry naming this schema. Each field's
            // entries, as built by ToGDEDict, are then merged in under that field's key.
            Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("_gdeSchema", "basement");
			dict.Merge(Level.ToGDEDict(LevelKey));
			dict.Merge(CostFactor.ToGDEDict(CostFactorKey));
			dict.Merge(Speed.ToGDEDict(SpeedKey));
			dict.Merge(Expansion.ToGDEDict(ExpansionKey));
			dict.Merge(Unlock.ToGDEDict(UnlockKey));
			dict.Merge(CostBase.ToGDEDict(CostBaseKey));
			dict.Merge(Loss.ToGDEDict(LossKey));

            return dict;
        }
        /// <summary>
        /// The body is empty, so the rebuildKeyList flag has no effect for this schema.
        /// </summary>
        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            // _key is set before the null check, so the item takes on dataKey whichever path runs.
            _key = dataKey;
            // With no dictionary, the fields are filled from saved data alone. Each Get call
            // receives the field's current value as its last argument.
            if ( dict == null ) {
                LoadFromSavedData( dataKey );
                return;
            }
            // These are out parameters, so C# requires each TryGet helper to assign the field
            // whatever the outcome. A key missing from dict still overwrites the field with
            // whatever value the helper assigns.
            dict.TryGetInt( LevelKey, out _Level);
            dict.TryGetFloat( CostFactorKey, out _CostFactor);
            dict.TryGetFloat( SpeedKey, out _Speed);
            dict.TryGetFloat( ExpansionKey, out _Expansion);
            dict.TryGetString( UnlockKey, out _Unlock);
            dict.TryGetString( CostBaseKey, out _CostBase);
            dict.TryGetString( LossKey, out _Loss);

            // Saved data is read last. Its Get results replace the values just read from dict,
            // which are passed to those calls only as the last argument.
            LoadFromSavedData( dataKey );
        }
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;
            // Every Get call receives the field's present value as its last argument. This pass
            // therefore depends on what LoadFromDict or earlier state left in the fields.
            _Level = GDEDataManager.GetInt( _key, LevelKey, _Level );
            _CostFactor = GDEDataManager.GetFloat( _key, CostFactorKey, _CostFactor );
            _Speed = GDEDataManager.GetFloat( _key, SpeedKey, _Speed );
            _Expansion = GDEDataManager.GetFloat( _key, ExpansionKey, _Expansion );
            _Unlock = GDEDataManager.GetString( _key, UnlockKey, _Unlock );
            _CostBase = GDEDataManager.GetString( _key, CostBaseKey, _CostBase );
            _Loss = GDEDataManager.GetString( _key, LossKey, _Loss );
        }
        // clone management

        public GDEbasementData ShallowClone()
        {
            // A new GUID string gives the clone its own record key, so later edits to the clone go
            // to a different store entry from the source's.
            var key = Guid.NewGuid().ToString();
            // The object initializer runs after the constructor, so each assignment goes through
            // its setter. A value reaches the store only if it differs from what the new item's
            // field holds at that moment; for example, if that field still holds 0, a source Level
            // of 0 writes nothing.
            var item = new GDEbasementData( key ) {
                Level = this.Level,
                CostFactor = this.CostFactor,
                Speed = this.Speed,
                Expansion = this.Expansion,
                Unlock = this.Unlock,
                CostBase = this.CostBase,
                Loss = this.Loss,
            };
            return item;
        }

        public GDEbasementData DeepClone()
        {
            // All fields are int, float or immutable string, so the shallow copy already gives an
            // independent item. DeepClone simply returns it.
            var item = this.ShallowClone();
			return item;
        }

        // reset management
        public void Reset_Level()
        {
            GDEDataManager.ResetToDefault( _key, LevelKey ); // second argument is the property name, see constants above
            // ResetToDefault changes only the store. Without the read-back below, _Level would
            // keep its old value and the getter would disagree with the saved record.
            Dictionary<string, object> dict;
            // The whole record is fetched, but only the Level entry is read from it; the other
            // cached fields are left as they were.
            GDEDataManager.Get( _key, out dict);
            dict.TryGetInt( LevelKey, out _Level); // second argument is the property name, see constants above
        }
        public void Reset_CostFactor()
        {
            GDEDataManager.ResetToDefault( _key, CostFactorKey ); // second argument is the property name, see constants above
            // As in Reset_Level, the record is fetched again after the store reset so that
            // _CostFactor can be refreshed from it.
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetFloat( CostFactorKey, out _CostFactor); // second argument is the property name, see constants above
        }
        public void Reset_Speed()
        {
            GDEDataManager.ResetToDefault( _key, SpeedKey ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetFloat( SpeedKey, out _Speed); // second argument is the property name, see constants above
        }
        public void Reset_Expansion()
        {
            GDEDataManager.ResetToDefault( _key, ExpansionKey ); // second argument is the property name, see constants above
            // Only _Expansion is refreshed here. The other fields keep whatever values they
            // already held.
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetFloat( ExpansionKey, out _Expansion); // second argument is the property name, see constants above
        }
        public void Reset_Unlock()
        {
            GDEDataManager.ResetToDefault( _key, UnlockKey ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( UnlockKey, out _Unlock); // second argument is the property name, see constants above
        }
        public void Reset_CostBase()
        {
            GDEDataManager.ResetToDefault( _key, CostBaseKey ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( CostBaseKey, out _CostBase); // second argument is the property name, see constants above
        }
        public void Reset_Loss()
        {
            GDEDataManager.ResetToDefault( _key, LossKey ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( LossKey, out _Loss); // second argument is the property name, see constants above
        }
        // master reset for this item
        public void ResetAll()
        {
            // Every field key is reset in the store first. A single Get and LoadFromDict then
            // refresh all fields together. LoadFromDict itself ends by calling LoadFromSavedData,
            // so each field is read twice.
            GDEDataManager.ResetToDefault( _key, LevelKey );
			GDEDataManager.ResetToDefault( _key, UnlockKey );
			GDEDataManager.ResetToDefault( _key, CostBaseKey );
			GDEDataManager.ResetToDefault( _key, CostFactorKey );
			GDEDataManager.ResetToDefault( _key, SpeedKey );
			GDEDataManager.ResetToDefault( _key, ExpansionKey );
			GDEDataManager.ResetToDefault( _key, LossKey );
    

            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // If Get leaves dict null, LoadFromDict falls back to LoadFromSavedData alone, so the
            // fields are still refreshed.
            LoadFromDict( _key, dict );
        }
    }
}
namespace GameDataEditor
{
    /// <summary>
    /// Typed view of one basementReward record: Level and Count are ints, and Expansion, Loss,
    /// Speed, Kind and Value are strings. Expansion, Loss and Speed are floats or strings in
    /// GDEbasementData but all strings here, so same-named fields in the two classes hold different
    /// types.
    /// </summary>
    public class GDEbasementRewardData : IGDEData
    {
        // constructor
        public GDEbasementRewardData( string key ) : 
            base( key )
        {
            // Registers the instance with the manager under this class's schema name and its key.
            // ShallowClone relies on this to register each clone under its new GUID key.
            GDEDataManager.RegisterItem( this.SchemaName(), key );
        }
        // member objects
        private static string LevelKey = "Level";
        /// <summary>
        /// Every backing field is paired with a static key string naming its entry in the store and
        /// in the dictionaries exchanged by SaveToDict and LoadFromDict.
        /// </summary>
        private int _Level;
        private static string CountKey = "Count";
        private int _Count;
        private static string ExpansionKey = "Expansion";
        private string _Expansion;
        private static string LossKey = "Loss";
        private string _Loss;
        private static string SpeedKey = "Speed";
        private string _Speed;
        private static string KindKey = "Kind";
        private string _Kind;
        private static string ValueKey = "Value";
        private string _Value;

        // properties
        public int Level {
			get {
				return _Level;
			}
			set {
				if ( _Level != value ) {
					_Level = value;
					GDEDataManager.SetInt( _key, LevelKey, _Level );
				}
			}
        }
        public int Count {
			get {
				return _Count;
			}
			set {
				// Writes only on change. Setting Count from 2 to 2 does nothing; setting it from 2
				// to 5 calls SetInt once.
				if ( _Count != value ) {
					_Count = value;
					GDEDataManager.SetInt( _key, CountKey, _Count );
				}
			}
        }
        public string Expansion {
			get {
				return _Expansion;
			}
			set {
				// Expansion is a string in this class, so the change check compares text, and the
				// write goes through SetString rather than SetFloat.
				if ( _Expansion != value ) {
					_Expansion = value;
					GDEDataManager.SetString( _key, ExpansionKey, _Expansion );
				}
			}
        }
        public string Loss {
			get {
				return _Loss;
			}
			set {
				if ( _Loss != value ) {
					_Loss = value;
					GDEDataManager.SetString( _key, LossKey, _Loss );
				}
			}
        }
        public string Speed {
			get {
				return _Speed;
			}
			set {
				if ( _Speed != value ) {
					_Speed = value;
					GDEDataManager.SetString( _key, SpeedKey, _Speed );
				}
			}
        }
        public string Kind {
			get {
				return _Kind;
			}
			set {
				if ( _Kind != value ) {
					_Kind = value;
					GDEDataManager.SetString( _key, KindKey, _Kind );
				}
			}
        }
        public string Value {
			get {
				return _Value;
			}
			set {
				if ( _Value != value ) {
					_Value = value;
					GDEDataManager.SetString( _key, ValueKey, _Value );
				}
			}
        }

        // public interface
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
			// The "basementReward" tag tells this dictionary apart from a basement one, which uses
			// the same Level, Expansion, Loss and Speed key names.
			dict.Add("_gdeSchema", "basementReward");
			dict.Merge(Level.ToGDEDict(LevelKey));
			dict.Merge(Count.ToGDEDict(CountKey));
			dict.Merge(Expansion.ToGDEDict(ExpansionKey));
			dict.Merge(Loss.ToGDEDict(LossKey));
			dict.Merge(Speed.ToGDEDict(SpeedKey));
			dict.Merge(Kind.ToGDEDict(KindKey));
			dict.Merge(Value.ToGDEDict(ValueKey));

            return dict;
        }
        /// <summary>
        /// The body is empty, so rebuildKeyList has no effect for this schema either.
        /// </summary>
        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            // The key is adopted first, so both the null path and the full path below load under
            // dataKey.
            _key = dataKey;
            if ( dict == null ) {
                LoadFromSavedData( dataKey );
                return;
            }
            // Dictionary values are read into the fields first. LoadFromSavedData then passes
            // those values to the Get calls as their last argument and assigns the results back.
            dict.TryGetInt( LevelKey, out _Level);
            dict.TryGetInt( CountKey, out _Count);
            dict.TryGetString( ExpansionKey, out _Expansion);
            dict.TryGetString( LossKey, out _Loss);
            dict.TryGetString( SpeedKey, out _Speed);
            dict.TryGetString( KindKey, out _Kind);
            dict.TryGetString( ValueKey, out _Value);

            LoadFromSavedData( dataKey );
        }
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;
            // Int fields use GetInt and the five string fields use GetString, matching the field
            // types declared above.
            _Level = GDEDataManager.GetInt( _key, LevelKey, _Level );
            _Count = GDEDataManager.GetInt( _key, CountKey, _Count );
            _Expansion = GDEDataManager.GetString( _key, ExpansionKey, _Expansion );
            _Loss = GDEDataManager.GetString( _key, LossKey, _Loss );
            _Speed = GDEDataManager.GetString( _key, SpeedKey, _Speed );
            _Kind = GDEDataManager.GetString( _key, KindKey, _Kind );
            _Value = GDEDataManager.GetString( _key, ValueKey, _Value );
        }
        // clone management

        public GDEbasementRewardData ShallowClone()
        {
            // Each clone gets a new GUID key, so it never shares a store entry with its source.
            var key = Guid.NewGuid().ToString();
            // Setters run inside the initializer. Only values that differ from the new item's
            // current fields produce store writes under the new key.
            var item = new GDEbasementRewardData( key ) {
                Level = this.Level,
                Count = this.Count,
                Expansion = this.Expansion,
                Loss = this.Loss,
                Speed = this.Speed,
                Kind = this.Kind,
                Value = this.Value,
            };
            return item;
        }

        public GDEbasementRewardData DeepClone()
        {
            // Every field is an int or a string, so a shallow copy is already independent of the
            // source.
            var item = this.ShallowClone();
			return item;
        }

        // reset management
        public void Reset_Level()
        {
            GDEDataManager.ResetToDefault( _key, LevelKey ); // second argument is the property name, see constants above
            // The reset is followed by a fresh Get so that _Level reflects the value the store now
            // holds.
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetInt( LevelKey, out _Level); // second argument is the property name, see constants above
        }
        public void Reset_Count()
        {
            GDEDataManager.ResetToDefault( _key, CountKey ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            // Only _Count is re-read from the fetched record. The other fields keep their cached
            // values.
            dict.TryGetInt( CountKey, out _Count); // second argument is the property name, see constants above
        }
        public void Reset_Expansion()
        {
            GDEDataManager.ResetToDefault( _key, ExpansionKey ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( ExpansionKey, out _Expansion); // second argument is the property name, see constants above
        }
        public void Reset_Loss()
        {
            GDEDataManager.ResetToDefault( _key, LossKey ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( LossKey, out _Loss); // second argument is the property name, see constants above
        }
        public void Reset_Speed()
        {
            GDEDataManager.ResetToDefault( _key, SpeedKey ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( SpeedKey, out _Speed); // second argument is the property name, see constants above
        }
        public void Reset_Kind()
        {
            GDEDataManager.ResetToDefault( _key, KindKey ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( KindKey, out _Kind); // second argument is the property name, see constants above
        }
        public void Reset_Value()
        {
            GDEDataManager.ResetToDefault( _key, ValueKey ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( ValueKey, out _Value); // second argument is the property name, see constants above
        }
        // master reset for this item
        public void ResetAll()
        {
            // All seven keys are reset before one combined reload. Reloading after each reset
            // would only repeat the work, since LoadFromDict reads every field anyway.
            GDEDataManager.ResetToDefault( _key, LevelKey );
			GDEDataManager.ResetToDefault( _key, CountKey );
			GDEDataManager.ResetToDefault( _key, ExpansionKey );
			GDEDataManager.ResetToDefault( _key, LossKey );
			GDEDataManager.ResetToDefault( _key, SpeedKey );
			GDEDataManager.ResetToDefault( _key, KindKey );
			GDEDataManager.ResetToDefault( _key, ValueKey );
    

            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // The reload goes through LoadFromDict, so a null dict still leads to a
            // LoadFromSavedData refresh.
            LoadFromDict( _key, dict );
        }
    }
}
namespace GameDataEditor
{
    /// <summary>
    /// Typed view of one categories record with eleven string slots, sub1 through sub11. Each slot
    /// is stored under a key equal to its property name.
    /// </summary>
    public class GDEcategoriesData : IGDEData
    {
        // constructor
        public GDEcategoriesData( string key ) : 
            base( key )
        {
            // The constructor registers each instance, clones included, with GDEDataManager under
            // this schema name and key.
            GDEDataManager.RegisterItem( this.SchemaName(), key );
        }
        // member objects
        private static string sub1Key = "sub1";
        /// <summary>
        /// Each of the eleven backing fields has a matching static key string. All reads and writes
        /// for a slot go through that key.
        /// </summary>
        private string _sub1;
        private static string sub2Key = "sub2";
        private string _sub2;
        private static string sub3Key = "sub3";
        private string _sub3;
        private static string sub4Key = "sub4";
        private string _sub4;
        private static string sub5Key = "sub5";
        private string _sub5;
        private static string sub6Key = "sub6";
        private string _sub6;
        private static string sub7Key = "sub7";
        private string _sub7;
        private static string sub8Key = "sub8";
        private string _sub8;
        private static string sub9Key = "sub9";
        private string _sub9;
        private static string sub10Key = "sub10";
        private string _sub10;
        private static string sub11Key = "sub11";
        private string _sub11;

        // properties
        public string sub1 {
			get {
				return _sub1;
			}
			set {
				// The usual change check: the store is written only when the slot's text actually
				// changes, so reassigning the same text costs nothing.
				if ( _sub1 != value ) {
					_sub1 = value;
					GDEDataManager.SetString( _key, sub1Key, _sub1 );
				}
			}
        }
        public string sub2 {
			get {
				return _sub2;
			}
			set {
				if ( _sub2 != value ) {
					_sub2 = value;
					GDEDataManager.SetString( _key, sub2Key, _sub2 );
				}
			}
        }
        public string sub3 {
			get {
				return _sub3;
			}
			set {
				if ( _sub3 != value ) {
					_sub3 = value;
					GDEDataManager.SetString( _key, sub3Key, _sub3 );
				}
			}
        }
        public string sub4 {
			get {
				return _sub4;
			}
			set {
				if ( _sub4 != value ) {
					_sub4 = value;
					GDEDataManager.SetString( _key, sub4Key, _sub4 );
				}
			}
        }
        public string sub5 {
			get {
				return _sub5;
			}
			set {
				if ( _sub5 != value ) {
					_sub5 = value;
					GDEDataManager.SetString( _key, sub5Key, _sub5 );
				}
			}
        }
        public string sub6 {
			get {
				return _sub6;
			}
			set {
				if ( _sub6 != value ) {
					_sub6 = value;
					GDEDataManager.SetString( _key, sub6Key, _sub6 );
				}
			}
        }
        public string sub7 {
			get {
				return _sub7;
			}
			set {
				if ( _sub7 != value ) {
					_sub7 = value;
					GDEDataManager.SetString( _key, sub7Key, _sub7 );
				}
			}
        }
        public string sub8 {
			get {
				return _sub8;
			}
			set {
				if ( _sub8 != value ) {
					_sub8 = value;
					GDEDataManager.SetString( _key, sub8Key, _sub8 );
				}
			}
        }
        public string sub9 {
			get {
				return _sub9;
			}
			set {
				if ( _sub9 != value ) {
					_sub9 = value;
					GDEDataManager.SetString( _key, sub9Key, _sub9 );
				}
			}
        }
        public string sub10 {
			get {
				return _sub10;
			}
			set {
				if ( _sub10 != value ) {
					_sub10 = value;
					GDEDataManager.SetString( _key, sub10Key, _sub10 );
				}
			}
        }
        public string sub11 {
			get {
				return _sub11;
			}
			set {
				if ( _sub11 != value ) {
					_sub11 = value;
					GDEDataManager.SetString( _key, sub11Key, _sub11 );
				}
			}
        }

        // public interface
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
			// The "categories" tag comes first, followed by the eleven slots in order from sub1 to
			// sub11.
			dict.Add("_gdeSchema", "categories");
			dict.Merge(sub1.ToGDEDict(sub1Key));
			dict.Merge(sub2.ToGDEDict(sub2Key));
			dict.Merge(sub3.ToGDEDict(sub3Key));
			dict.Merge(sub4.ToGDEDict(sub4Key));
			dict.Merge(sub5.ToGDEDict(sub5Key));
			dict.Merge(sub6.ToGDEDict(sub6Key));
			dict.Merge(sub7.ToGDEDict(sub7Key));
			dict.Merge(sub8.ToGDEDict(sub8Key));
			dict.Merge(sub9.ToGDEDict(sub9Key));
			dict.Merge(sub10.ToGDEDict(sub10Key));
			dict.Merge(sub11.ToGDEDict(sub11Key));

            return dict;
        }
        /// <summary>
        /// The body is empty, so the flag has no effect for this schema.
        /// </summary>
        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;
            // A null dictionary skips straight to saved data. The slots keep their current values
            // as the last argument to each GetString call.
            if ( dict == null ) {
                LoadFromSavedData( dataKey );
                return;
            }
            // Each TryGetString assigns its slot whatever the outcome, because out parameters must
            // always be assigned.
            dict.TryGetString( sub1Key, out _sub1);
            dict.TryGetString( sub2Key, out _sub2);
            dict.TryGetString( sub3Key, out _sub3);
            dict.TryGetString( sub4Key, out _sub4);
            dict.TryGetString( sub5Key, out _sub5);
            dict.TryGetString( sub6Key, out _sub6);
            dict.TryGetString( sub7Key, out _sub7);
            dict.TryGetString( sub8Key, out _sub8);
            dict.TryGetString( sub9Key, out _sub9);
            dict.TryGetString( sub10Key, out _sub10);
            dict.TryGetString( sub11Key, out _sub11);

            // Saved data is read after the dictionary, and its GetString results overwrite the
            // slots.
            LoadFromSavedData( dataKey );
        }
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;
            // Each GetString receives the slot's current value as its last argument and assigns
            // the result back to that slot.
            _sub1 = GDEDataManager.GetString( _key, sub1Key, _sub1 );
            _sub2 = GDEDataManager.GetString( _key, sub2Key, _sub2 );
            _sub3 = GDEDataManager.GetString( _key, sub3Key, _sub3 );
            _sub4 = GDEDataManager.GetString( _key, sub4Key, _sub4 );
            _sub5 = GDEDataManager.GetString( _key, sub5Key, _sub5 );
            _sub6 = GDEDataManager.GetString( _key, sub6Key, _sub6 );
            _sub7 = GDEDataManager.GetString( _key, sub7Key, _sub7 );
            _sub8 = GDEDataManager.GetString( _key, sub8Key, _sub8 );
            _sub9 = GDEDataManager.GetString( _key, sub9Key, _sub9 );
            _sub10 = GDEDataManager.GetString( _key, sub10Key, _sub10 );
            _sub11 = GDEDataManager.GetString( _key, sub11Key, _sub11 );
        }
        // clone management

        public GDEcategoriesData ShallowClone()
        {
            // A new GUID key keeps the clone's record separate from the source's.
            var key = Guid.NewGuid().ToString();
            // Each slot assignment goes through its setter. Only values that differ from the new
            // item's current slot are written under the new key.
            var item = new GDEcategoriesData( key ) {
                sub1 = this.sub1,
                sub2 = this.sub2,
                sub3 = this.sub3,
                sub4 = this.sub4,
                sub5 = this.sub5,
                sub6 = this.sub6,
                sub7 = this.sub7,
                sub8 = this.sub8,
                sub9 = this.sub9,
                sub10 = this.sub10,
                sub11 = this.sub11,
            };
            return item;
        }

        public GDEcategoriesData DeepClone()
        {
            // All slots are strings, and strings are immutable, so the shallow copy is returned
            // unchanged as the deep clone.
            var item = this.ShallowClone();
			return item;
        }

        // reset management
        public void Reset_sub1()
        {
            GDEDataManager.ResetToDefault( _key, sub1Key ); // second argument is the property name, see constants above
            // After the store reset, the record is fetched so that _sub1 can be refreshed to match
            // the store.
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( sub1Key, out _sub1); // second argument is the property name, see constants above
        }
        public void Reset_sub2()
        {
            GDEDataManager.ResetToDefault( _key, sub2Key ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( sub2Key, out _sub2); // second argument is the property name, see constants above
        }
        public void Reset_sub3()
        {
            GDEDataManager.ResetToDefault( _key, sub3Key ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( sub3Key, out _sub3); // second argument is the property name, see constants above
        }
        public void Reset_sub4()
        {
            GDEDataManager.ResetToDefault( _key, sub4Key ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( sub4Key, out _sub4); // second argument is the property name, see constants above
        }
        public void Reset_sub5()
        {
            GDEDataManager.ResetToDefault( _key, sub5Key ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( sub5Key, out _sub5); // second argument is the property name, see constants above
        }
        public void Reset_sub6()
        {
            GDEDataManager.ResetToDefault( _key, sub6Key ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( sub6Key, out _sub6); // second argument is the property name, see constants above
        }
        public void Reset_sub7()
        {
            GDEDataManager.ResetToDefault( _key, sub7Key ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( sub7Key, out _sub7); // second argument is the property name, see constants above
        }
        public void Reset_sub8()
        {
            GDEDataManager.ResetToDefault( _key, sub8Key ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            // Only _sub8 is refreshed. The other ten slots keep their cached values.
            dict.TryGetString( sub8Key, out _sub8); // second argument is the property name, see constants above
        }
        public void Reset_sub9()
        {
            GDEDataManager.ResetToDefault( _key, sub9Key ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( sub9Key, out _sub9); // second argument is the property name, see constants above
        }
        public void Reset_sub10()
        {
            GDEDataManager.ResetToDefault( _key, sub10Key ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( sub10Key, out _sub10); // second argument is the property name, see constants above
        }
        public void Reset_sub11()
        {
            GDEDataManager.ResetToDefault( _key, sub11Key ); // second argument is the property name, see constants above
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict);
            dict.TryGetString( sub11Key, out _sub11); // second argument is the property name, see constants above
        }
        // master reset for this item
        public void ResetAll()
        {
            // All eleven slots are reset before the single reload below.
            GDEDataManager.ResetToDefault( _key, sub1Key );
			GDEDataManager.ResetToDefault( _key, sub2Key );
			GDEDataManager.ResetToDefault( _key, sub3Key );
			GDEDataManager.ResetToDefault( _key, sub4Key );
			GDEDataManager.ResetToDefault( _key, sub5Key );
			GDEDataManager.ResetToDefault( _key, sub6Key );
			GDEDataManager.ResetToDefault( _key, sub7Key );
			GDEDataManager.ResetToDefault( _key, sub8Key );
			GDEDataManager.ResetToDefault( _key, sub9Key );
			GDEDataManager.ResetToDefault( _key, sub10Key );
			GDEDataManager.ResetToDefault( _key, sub11Key );
    

            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // LoadFromDict refreshes every slot at once and then calls LoadFromSavedData; if dict
            // is null, only that second step runs.
            LoadFromDict( _key, dict );
        }
    }
}
