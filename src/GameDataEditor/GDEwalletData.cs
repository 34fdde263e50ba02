/*
 * Holds one wallet item (one int and three strings) and keeps it in step with GDEDataManager under
 * the item's key. Setters push each change to the manager. LoadFromDict fills fields from a
 * dictionary and then from LoadFromSavedData. SaveToDict builds a schema-tagged dictionary. The
 * Reset methods restore manager defaults and read them back. The constructor registers the key
 * first, and every later manager call goes through _key.
 */
using UnityEngine;
using System.Collections.Generic;

using GameDataEditor;
using System.Xml.Serialization;

namespace GameDataEditor
{
    public class GDEwalletData : IGDEData
    {
        /// <summary>
        /// These field names are used as keys both in manager calls and in dictionaries, so
        /// renaming one stops data stored under the old name from being found.
        /// </summary>
        static string NumberKey = "Number";
        static string NameKey = "Name";
        static string HeaderKey = "Header";
        static string NotesKey = "Notes";
        
        private int         _Number;
        private string      _Name;
        private string      _Header;
        private string      _Notes;
        
        /// <summary>
        /// The key is registered under SchemaName() on every construction, including clones made
        /// with a fresh key.
        /// </summary>
        public GDEwalletData( string key ) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }
        
        public int Number
        {
            get { return _Number; }
            set
            {
                // The manager is written only when the value changes, so assigning the current
                // value makes no store call.
                if (_Number != value) {
                    _Number = value;
                    GDEDataManager.SetInt(_key, NumberKey, _Number);
                }
            }
        }
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value) {
                    _Name = value;
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }
            }
        }
        public string Header
        {
            get { return _Header; }
            set
            {
                if (_Header != value) {
                    _Header = value;
                    GDEDataManager.SetString(_key, HeaderKey, _Header);
                }
            }
        }
        public string Notes
        {
            get { return _Notes; }
            set
            {
                if (_Notes != value) {
                    _Notes = value;
                    GDEDataManager.SetString(_key, NotesKey, _Notes);
                }
            }
        }
        
        /// <summary>
        /// Builds a fresh dictionary on each call: a _gdeSchema entry naming the wallet schema,
        /// then each field converted by ToGDEDict under its key and merged in.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "wallet");
            
            dict.Merge( new Dictionary<string, object>[]{ Number.ToGDEDict(NumberKey) } );

            dict.Merge( new Dictionary<string, object>[]{ Name.ToGDEDict(NameKey) } );

            dict.Merge( new Dictionary<string, object>[]{ Header.ToGDEDict(HeaderKey) } );

            dict.Merge( new Dictionary<string, object>[]{ Notes.ToGDEDict(NotesKey) } );

            return dict;
        }
        
        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }
        
        /// <summary>
        /// Loading runs in two passes. Values from dict go into the fields, then LoadFromSavedData
        /// reads the manager and its results replace them. A null dict skips the first pass.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict ){
            _key = dataKey;
            if( dict == null ){
                this.LoadFromSavedData( dataKey );
                return;
            }
            // Because each field is an out argument, the method must assign it even when the key
            // is absent.
            dict.TryGetInt( NumberKey, out _Number );
            dict.TryGetString( NameKey, out _Name );
            dict.TryGetString( HeaderKey, out _Header );
            dict.TryGetString( NotesKey, out _Notes );
            this.LoadFromSavedData( dataKey );
        }
        
        /// <summary>
        /// _key is set first because every read uses it. Each field's current value is passed as
        /// the third argument, and the returned value replaces the field.
        /// </summary>
        public override void LoadFromSavedData( string dataKey ){
            _key = dataKey;
            _Number = GDEDataManager.GetInt( _key, NumberKey, _Number );
            _Name = GDEDataManager.GetString( _key, NameKey, _Name );
            _Header = GDEDataManager.GetString( _key, HeaderKey, _Header );
            _Notes = GDEDataManager.GetString( _key, NotesKey, _Notes );
        }
        
        /// <summary>
        /// Copies the item under a new GUID key. The initializer runs the setters, which compare
        /// against the new object's 0 or null fields. For example, Number 0 makes no SetInt call,
        /// while Number 7 calls SetInt(newKey, "Number", 7).
        /// </summary>
        public GDEwalletData ShallowClone()
        {
            string newKey = System.Guid.NewGuid().ToString();
            GDEwalletData newData = new GDEwalletData(newKey)
            {
                Number = this.Number,
                Name = this.Name,
                Header = this.Header,
                Notes = this.Notes
            };
            return newData;
        }
        
        /// <summary>
        /// Returns a ShallowClone; every field is an int or a string, so there is nothing nested to
        /// copy.
        /// </summary>
        public GDEwalletData DeepClone()
        {
            GDEwalletData newData = this.ShallowClone();
            return newData;
        }
    
        /// <summary>
        /// Restores this field's default in the manager, then reads Number back from the dictionary
        /// Get returns, so the object matches the store. The other fields keep their values.
        /// </summary>
        public void Reset_Number()
        {
            GDEDataManager.ResetToDefault(_key, NumberKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetInt( NumberKey, out _Number );
        }
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString( NameKey, out _Name );
        }
        public void Reset_Header()
        {
            GDEDataManager.ResetToDefault(_key, HeaderKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString( HeaderKey, out _Header );
        }
        public void Reset_Notes()
        {
            GDEDataManager.ResetToDefault(_key, NotesKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            data.TryGetString( NotesKey, out _Notes );
        }
    
        /// <summary>
        /// Resets all four fields in the manager, then reloads through LoadFromDict. If Get yields
        /// no dictionary, the null check there falls back to LoadFromSavedData alone.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, NameKey );
            GDEDataManager.ResetToDefault(_key, NumberKey );
            GDEDataManager.ResetToDefault(_key, HeaderKey );
            GDEDataManager.ResetToDefault(_key, NotesKey );
            Dictionary<string, object> data;
            GDEDataManager.Get(_key, out data);
            LoadFromDict(_key, data);
        }
    }
}
