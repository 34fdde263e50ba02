/*
 * Holds one yourself item as nine string fields and keeps each in step with GDEDataManager under
 * the item's key. A setter pushes a changed value to the manager. LoadFromDict takes values from a
 * dictionary, then lets LoadFromSavedData replace them from the manager. SaveToDict emits a
 * dictionary tagged with the schema name, and each Reset method restores a manager default and
 * reads it back. Every manager call uses _key, so loading with a different dataKey points the
 * object at that key's stored data.
 */
using UnityEngine;
using System.Collections.Generic;

using GameDataEditor;
using System.Xml.Serialization;

namespace GameDataEditor
{
    public class GDEyourselfData : IGDEData
    {
        /// <summary>
        /// Each key is the field name used both in manager calls and in dictionary entries. All
        /// nine are distinct, so every field has its own slot.
        /// </summary>
        static string CategoryKey = "Category";
        static string CostKey = "Cost";
        static string CurrencyKey = "Currency";
        static string MaxLevelKey = "MaxLevel";
        static string BonusKey = "Bonus";
        static string BonusStringKey = "BonusString";
        static string ConditionsKey = "Conditions";
        static string HistoryKey = "History";
        static string GraphicKey = "Graphic";
        
        /// <summary>
        /// Every field is a string, including Cost, MaxLevel and Bonus, so nothing here parses
        /// numbers. "10" and "010" count as different values.
        /// </summary>
        private string      _Category;
        private string      _Cost;
        private string      _Currency;
        private string      _MaxLevel;
        private string      _Bonus;
        private string      _BonusString;
        private string      _Conditions;
        private string      _History;
        private string      _Graphic;
        
        /// <summary>
        /// Registration runs on every construction, so each copy made by ShallowClone registers its
        /// own GUID key too.
        /// </summary>
        public GDEyourselfData( string key ) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }
        
        public string Category
        {
            get { return _Category; }
            set
            {
                // The manager is skipped when the value is unchanged. Assigning null to a field
                // that is already null writes nothing.
                if (_Category != value) {
                    _Category = value;
                    GDEDataManager.SetString(_key, CategoryKey, _Category);
                }
            }
        }
        public string Cost
        {
            get { return _Cost; }
            set
            {
                // Cost goes to the manager through SetString with no numeric check, so any text is
                // accepted and stored.
                if (_Cost != value) {
                    _Cost = value;
                    GDEDataManager.SetString(_key, CostKey, _Cost);
                }
            }
        }
        public string Currency
        {
            get { return _Currency; }
            set
            {
                if (_Currency != value) {
                    _Currency = value;
                    GDEDataManager.SetString(_key, CurrencyKey, _Currency);
                }
            }
        }
        public string MaxLevel
        {
            get { return _MaxLevel; }
            set
            {
                // The comparison is ordinal string equality, so values differing only in case,
                // such as "Max" and "max", count as a change and trigger a write.
                if (_MaxLevel != value) {
                    _MaxLevel = value;
                    GDEDataManager.SetString(_key, MaxLevelKey, _MaxLevel);
                }
            }
        }
        public string Bonus
        {
            get { return _Bonus; }
            set
            {
                if (_Bonus != value) {
                    _Bonus = value;
                    GDEDataManager.SetString(_key, BonusKey, _Bonus);
                }
            }
        }
        public string BonusString
        {
            get { return _BonusString; }
            set
            {
                // BonusString has its own key, separate from Bonus, so changing one field never
                // writes the other.
                if (_BonusString != value) {
                    _BonusString = value;
                    GDEDataManager.SetString(_key, BonusStringKey, _BonusString);
                }
            }
        }
        public string Conditions
        {
            get { return _Conditions; }
            set
            {
                if (_Conditions != value) {
                    _Conditions = value;
                    GDEDataManager.SetString(_key, ConditionsKey, _Conditions);
                }
            }
        }
        public string History
        {
            get { return _History; }
            set
            {
                if (_History != value) {
                    _History = value;
                    GDEDataManager.SetString(_key, HistoryKey, _History);
                }
            }
        }
        public string Graphic
        {
            get { return _Graphic; }
            set
            {
                if (_Graphic != value) {
                    // Setters write under the object's own _key, so setting Graphic on a clone
                    // writes under the clone's key, not the source's.
                    _Graphic = value;
                    GDEDataManager.SetString(_key, GraphicKey, _Graphic);
                }
            }
        }
        
        /// <summary>
        /// After _gdeSchema, entries are added in field order. Each value goes through ToGDEDict
        /// with its key and is merged into the single dictionary.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            // The schema tag is the literal "yourself", not a value read from SchemaName().
            dict.Add("_gdeSchema", "yourself");
            
            dict.Merge( new Dictionary<string, object>[]{ Category.ToGDEDict(CategoryKey) } );

            dict.Merge( new Dictionary<string, object>[]{ Cost.ToGDEDict(CostKey) } );

            dict.Merge( new Dictionary<string, object>[]{ Currency.ToGDEDict(CurrencyKey) } );

            dict.Merge( new Dictionary<string, object>[]{ MaxLevel.ToGDEDict(MaxLevelKey) } );

            dict.Merge( new Dictionary<string, object>[]{ Bonus.ToGDEDict(BonusKey) } );

            dict.Merge( new Dictionary<string, object>[]{ BonusString.ToGDEDict(BonusStringKey) } );

            dict.Merge( new Dictionary<string, object>[]{ Conditions.ToGDEDict(ConditionsKey) } );

            dict.Merge( new Dictionary<string, object>[]{ History.ToGDEDict(HistoryKey) } );

            dict.Merge( new Dictionary<string, object>[]{ Graphic.ToGDEDict(GraphicKey) } );

            return dict;
        }
        
        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }
        
        /// <summary>
        /// A null dict goes straight to LoadFromSavedData. Otherwise dictionary values load first
        /// and the saved-data pass follows, so its results overwrite them.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict ){
            _key = dataKey;
            if( dict == null ){
                this.LoadFromSavedData( dataKey );
                return;
            }
            // Each out argument must be assigned by TryGetString, so all nine fields are rewritten
            // here even when dict lacks some keys.
            dict.TryGetString( CategoryKey, out _Category );
            dict.TryGetString( CostKey, out _Cost );
            dict.TryGetString( CurrencyKey, out _Currency );
            dict.TryGetString( MaxLevelKey, out _MaxLevel );
            dict.TryGetString( BonusKey, out _Bonus );
            dict.TryGetString( BonusStringKey, out _BonusString );
            dict.TryGetString( ConditionsKey, out _Conditions );
            dict.TryGetString( HistoryKey, out _History );
            dict.TryGetString( GraphicKey, out _Graphic );
            this.LoadFromSavedData( dataKey );
        }
        
        /// <summary>
        /// _key is set before the reads because each GetString call passes it. Each field's current
        /// value goes in as the third argument, and the return value replaces the field.
        /// </summary>
        public override void LoadFromSavedData( string dataKey ){
            _key = dataKey;
            _Category = GDEDataManager.GetString( _key, CategoryKey, _Category );
            _Cost = GDEDataManager.GetString( _key, CostKey, _Cost );
            _Currency = GDEDataManager.GetString( _key, CurrencyKey, _Currency );
            _MaxLevel = GDEDataManager.GetString( _key, MaxLevelKey, _MaxLevel );
            _Bonus = GDEDataManager.GetString( _key, BonusKey, _Bonus );
            _BonusString = GDEDataManager.GetString( _key, BonusStringKey, _BonusString );
            _Conditions = GDEDataManager.GetString( _key, ConditionsKey, _Conditions );
            _History = GDEDataManager.GetString( _key, HistoryKey, _History );
            _Graphic = GDEDataManager.GetString( _key, GraphicKey, _Graphic );
        }
        
        /// <summary>
        /// Copies the item under a fresh GUID key. The new object starts with null fields, so the
        /// setters call SetString only for non-null source values. For example, a null Graphic
        /// writes nothing, while Category "A" calls SetString(newKey, "Category", "A").
        /// </summary>
        public GDEyourselfData ShallowClone()
        {
            string newKey = System.Guid.NewGuid().ToString();
            GDEyourselfData newData = new GDEyourselfData(newKey)
            {
                Category = this.Category,
                Cost = this.Cost,
                Currency = this.Currency,
                MaxLevel = this.MaxLevel,
                Bonus = this.Bonus,
                BonusString = this.BonusString,
                Conditions = this.Conditions,
                History = this.History,
                Graphic = this.Graphic
            };
            return newData;
        }
        
        /// <summary>
        /// Returns a ShallowClone; with only string fields there is nothing nested to copy further.
        /// </summary>
        public GDEyourselfData DeepClone()
        {
            GDEyourselfData newData = this.ShallowClone();
            return newData;
        }
    
        /// <summary>
        /// Resets Category in the manager, then fetches the item's dictionary with Get and reads
        /// Category from it. The other eight fields stay as they are.
        /// </summary>
        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault(_key, CategoryKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString( CategoryKey, out _Category );
        }
        public void Reset_Cost()
        {
            GDEDataManager.ResetToDefault(_key, CostKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString( CostKey, out _Cost );
        }
        public void Reset_Currency()
        {
            GDEDataManager.ResetToDefault(_key, CurrencyKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString( CurrencyKey, out _Currency );
        }
        public void Reset_MaxLevel()
        {
            GDEDataManager.ResetToDefault(_key, MaxLevelKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString( MaxLevelKey, out _MaxLevel );
        }
        public void Reset_Bonus()
        {
            GDEDataManager.ResetToDefault(_key, BonusKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString( BonusKey, out _Bonus );
        }
        public void Reset_BonusString()
        {
            GDEDataManager.ResetToDefault(_key, BonusStringKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString( BonusStringKey, out _BonusString );
        }
        /// <summary>
        /// The field is taken from the data Get returns, not from ResetToDefault, so the object
        /// holds whatever Get reports after the reset.
        /// </summary>
        public void Reset_Conditions()
        {
            GDEDataManager.ResetToDefault(_key, ConditionsKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString( ConditionsKey, out _Conditions );
        }
        public void Reset_History()
        {
            GDEDataManager.ResetToDefault(_key, HistoryKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString( HistoryKey, out _History );
        }
        public void Reset_Graphic()
        {
            GDEDataManager.ResetToDefault(_key, GraphicKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString( GraphicKey, out _Graphic );
        }
    
        /// <summary>
        /// Resets all nine fields in the manager, then reloads through LoadFromDict. Its null check
        /// covers the case where Get yields no dictionary by falling back to LoadFromSavedData, so
        /// both sources are applied.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, CategoryKey );
            GDEDataManager.ResetToDefault(_key, CostKey );
            GDEDataManager.ResetToDefault(_key, CurrencyKey );
            GDEDataManager.ResetToDefault(_key, MaxLevelKey );
            GDEDataManager.ResetToDefault(_key, BonusKey );
            GDEDataManager.ResetToDefault(_key, BonusStringKey );
            GDEDataManager.ResetToDefault(_key, ConditionsKey );
            GDEDataManager.ResetToDefault(_key, HistoryKey );
            GDEDataManager.ResetToDefault(_key, GraphicKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            LoadFromDict(_key, data);
        }
    }
}
