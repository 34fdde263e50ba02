/*
 * Three classes each mirror one record kept by the static GDEDataManager under a string key, for
 * the "levels", "luxuryReward" and "minimap" schemas, and hold every field in a private backing
 * field. Constructing an instance registers its key with the manager under the schema name.
 * Property setters write changed values straight back through SetInt or SetString, while the load
 * and reset paths assign backing fields directly and so cause no write-back. LoadFromDict reads a
 * supplied dictionary and then overlays what the manager returns for the same key; SaveToDict goes
 * the other way and produces a dictionary tagged with the schema. Cloning creates a new record
 * under a fresh GUID key and copies values through the setters, and the Reset methods call
 * ResetToDefault on the manager before re-reading the affected fields.
 */
using GameDataEditor;
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// Wraps one "levels" record with two int fields, Level and Happiness, and fourteen string
    /// fields from Section through eci. Each field has a static key string, a backing field and a
    /// write-through property.
    /// </summary>
    public class GDElevelsData
        : IGDEData
    {
        /// <summary>
        /// Default Schema Constructor
        /// </summary>
        public GDElevelsData( string key )
            : base( key )
        {
            // Registration happens inside the constructor, so every instance, including each copy
            // ShallowClone makes, is registered under this schema's name with its key before any
            // property is set.
            GDEDataManager.RegisterItem( this.SchemaName(), key );
        }
        
        #region Properties
        /// <summary>
        /// The same key string names the entry in SaveToDict, the lookup in LoadFromDict and every
        /// GDEDataManager call for this field. Changing the text therefore changes where the value
        /// is stored and read, and values saved under the old text would no longer be picked up by
        /// this class.
        /// </summary>
        private static string LevelKey = "Level";
        /// <summary>
        /// Load and reset paths assign this field directly and bypass the setter, so they never
        /// trigger a SetInt call.
        /// </summary>
        private int _Level;
        /// <summary>
        /// GDE item property for Level
        /// </summary>
        /// <value>Level.</value>
        public int Level
        {
            get
            {
                return _Level;
            }            
            set
            {
                // Writes only on a real change. With _Level at 3, setting 3 does nothing, while
                // setting 4 stores 4 and calls SetInt once. A fresh instance, whose _Level starts
                // at 0, never sends a 0 to the manager through this setter.
                if( _Level != value )
                {    
                    _Level = value; 
                    // The manager is updated after the field, under the instance's current _key,
                    // so through the setter the in-memory value and the stored record stay in
                    // step.
                    GDEDataManager.SetInt( _key, LevelKey, _Level );
                }    
            }     
        }
        private static string HappinessKey = "Happiness";
        private int _Happiness;
        /// <summary>
        /// GDE item property for Happiness
        /// </summary>
        /// <value>Happiness.</value>
        public int Happiness
        {
            get
            {
                return _Happiness;
            }            
            set
            {
                // Same change check as Level: assigning the value already held skips the SetInt
                // call entirely.
                if( _Happiness != value )
                {    
                    _Happiness = value; 
                    GDEDataManager.SetInt( _key, HappinessKey, _Happiness );
                }    
            }     
        }
        /// <summary>
        /// Section is the first string field. The string fields follow the int pattern but go
        /// through SetString, GetString and TryGetString instead.
        /// </summary>
        private static string SectionKey = "Section";
        private string _Section;
        /// <summary>
        /// GDE item property for Section
        /// </summary>
        /// <value>Section.</value>
        public string Section
        {
            get
            {
                return _Section;
            }            
            set
            {
                // The string != operator compares contents, so assigning an equal string held in a
                // different instance writes nothing. Going from null to any text, or from text
                // back to null, counts as a change and is written.
                if( _Section != value )
                {    
                    _Section = value; 
                    GDEDataManager.SetString(_key, SectionKey, _Section);
                }    
            }     
        }
        private static string RewardKey = "Reward";
        private string _Reward;
        /// <summary>
        /// GDE item property for Reward
        /// </summary>
        /// <value>Reward.</value>
        public string Reward
        {
            get
            {
                return _Reward;
            }            
            set
            {
                // Setting null when _Reward holds text writes null through SetString, while
                // setting null on a fresh instance writes nothing, because the field already
                // starts as null.
                if( _Reward != value )
                {    
                    _Reward = value; 
                    GDEDataManager.SetString(_key, RewardKey, _Reward);
                }    
            }     
        }
        /// <summary>
        /// The short-named string fields from ren through eci repeat the Section pattern exactly.
        /// Each has its own key string, so saving or resetting one of them leaves the others'
        /// stored values alone.
        /// </summary>
        private static string renKey = "ren";
        private string _ren;
        /// <summary>
        /// GDE item property for ren
        /// </summary>
        /// <value>ren.</value>
        public string ren
        {
            get
            {
                return _ren;
            }            
            set
            {
                if( _ren != value )
                {    
                    _ren = value; 
                    GDEDataManager.SetString(_key, renKey, _ren);
                }    
            }     
        }
        private static string spaKey = "spa";
        private string _spa;
        /// <summary>
        /// GDE item property for spa
        /// </summary>
        /// <value>spa.</value>
        public string spa
        {
            get
            {
                return _spa;
            }            
            set
            {
                if( _spa != value )
                {    
                    _spa = value; 
                    GDEDataManager.SetString(_key, spaKey, _spa);
                }    
            }     
        }
        private static string rplKey = "rpl";
        private string _rpl;
        /// <summary>
        /// GDE item property for rpl
        /// </summary>
        /// <value>rpl.</value>
        public string rpl
        {
            get
            {
                return _rpl;
            }            
            set
            {
                // Like every setter here, an unchanged rpl produces no manager call, so repeated
                // identical assignments are cheap.
                if( _rpl != value )
                {    
                    _rpl = value; 
                    GDEDataManager.SetString(_key, rplKey, _rpl);
                }    
            }     
        }
        private static string groKey = "gro";
        private string _gro;
        /// <summary>
        /// GDE item property for gro
        /// </summary>
        /// <value>gro.</value>
        public string gro
        {
            get
            {
                return _gro;
            }            
            set
            {
                if( _gro != value )
                {    
                    _gro = value; 
                    GDEDataManager.SetString(_key, groKey, _gro);
                }    
            }     
        }
        private static string greKey = "gre";
        private string _gre;
        /// <summary>
        /// GDE item property for gre
        /// </summary>
        /// <value>gre.</value>
        public string gre
        {
            get
            {
                return _gre;
            }            
            set
            {
                if( _gre != value )
                {    
                    _gre = value; 
                    GDEDataManager.SetString(_key, greKey, _gre);
                }    
            }     
        }
        private static string gspKey = "gsp";
        private string _gsp;
        /// <summary>
        /// GDE item property for gsp
        /// </summary>
        /// <value>gsp.</value>
        public string gsp
        {
            get
            {
                return _gsp;
            }            
            set
            {
                if( _gsp != value )
                {    
                    _gsp = value; 
                    GDEDataManager.SetString(_key, gspKey, _gsp);
                }    
            }     
        }
        private static string ggrKey = "ggr";
        private string _ggr;
        /// <summary>
        /// GDE item property for ggr
        /// </summary>
        /// <value>ggr.</value>
        public string ggr
        {
            get
            {
                return _ggr;
            }            
            set
            {
                if( _ggr != value )
                {    
                    _ggr = value; 
                    GDEDataManager.SetString(_key, ggrKey, _ggr);
                }    
            }     
        }
        private static string hapKey = "hap";
        private string _hap;
        /// <summary>
        /// GDE item property for hap
        /// </summary>
        /// <value>hap.</value>
        public string hap
        {
            get
            {
                return _hap;
            }            
            set
            {
                if( _hap != value )
                {    
                    _hap = value; 
                    GDEDataManager.SetString(_key, hapKey, _hap);
                }    
            }     
        }
        private static string aweKey = "awe";
        private string _awe;
        /// <summary>
        /// GDE item property for awe
        /// </summary>
        /// <value>awe.</value>
        public string awe
        {
            get
            {
                return _awe;
            }            
            set
            {
                if( _awe != value )
                {    
                    _awe = value; 
                    GDEDataManager.SetString(_key, aweKey, _awe);
                }    
            }     
        }
        private static string lovKey = "lov";
        private string _lov;
        /// <summary>
        /// GDE item property for lov
        /// </summary>
        /// <value>lov.</value>
        public string lov
        {
            get
            {
                return _lov;
            }            
            set
            {
                if( _lov != value )
                {    
                    _lov = value; 
                    GDEDataManager.SetString(_key, lovKey, _lov);
                }    
            }     
        }
        private static string aheKey = "ahe";
        private string _ahe;
        /// <summary>
        /// GDE item property for ahe
        /// </summary>
        /// <value>ahe.</value>
        public string ahe
        {
            get
            {
                return _ahe;
            }            
            set
            {
                if( _ahe != value )
                {    
                    _ahe = value; 
                    GDEDataManager.SetString(_key, aheKey, _ahe);
                }    
            }     
        }
        private static string eciKey = "eci";
        private string _eci;
        /// <summary>
        /// GDE item property for eci
        /// </summary>
        /// <value>eci.</value>
        public string eci
        {
            get
            {
                return _eci;
            }            
            set
            {
                if( _eci != value )
                {    
                    _eci = value; 
                    GDEDataManager.SetString(_key, eciKey, _eci);
                }    
            }     
        }
        #endregion
        
        #region Serialization
        /// <summary>
        /// Builds a new dictionary: a "_gdeSchema" entry naming the schema, then the entries each
        /// field's ToGDEDict produces under its key. Values are read through the getters, which
        /// return the backing fields, so the output reflects this instance's in-memory state rather
        /// than a fresh read from the manager.
        /// </summary>
        public override Dictionary<string, object> SaveToDict( )
        {
            // A new dictionary is created on each call, so changes a caller makes to the result do
            // not touch this instance's fields.
            Dictionary<string, object> dict = new Dictionary<string, object>();
            //  Save Schema Data
            dict.Add( "_gdeSchema", "levels" );
            
            //  Save Custom Data
            dict.Merge( true, Level.ToGDEDict(LevelKey) );
            // Every one of the sixteen fields is merged here. LoadFromDict reads the same set and
            // ResetAll resets it, so adding a field means adding it to all three lists as well as
            // to LoadFromSavedData and ShallowClone.
            dict.Merge( true, Happiness.ToGDEDict(HappinessKey) );
            dict.Merge( true, Section.ToGDEDict(SectionKey) );
            dict.Merge( true, Reward.ToGDEDict(RewardKey) );
            dict.Merge( true, ren.ToGDEDict(renKey) );
            dict.Merge( true, spa.ToGDEDict(spaKey) );
            dict.Merge( true, rpl.ToGDEDict(rplKey) );
            dict.Merge( true, gro.ToGDEDict(groKey) );
            dict.Merge( true, gre.ToGDEDict(greKey) );
            dict.Merge( true, gsp.ToGDEDict(gspKey) );
            dict.Merge( true, ggr.ToGDEDict(ggrKey) );
            dict.Merge( true, hap.ToGDEDict(hapKey) );
            dict.Merge( true, awe.ToGDEDict(aweKey) );
            dict.Merge( true, lov.ToGDEDict(lovKey) );
            dict.Merge( true, ahe.ToGDEDict(aheKey) );
            dict.Merge( true, eci.ToGDEDict(eciKey) );
            
            return dict;
        }

        /// <summary>
        /// The body is empty, so for this schema the call does nothing for either value of
        /// rebuildKeyList.
        /// </summary>
        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }

        /// <summary>
        /// Loads in two layers: values from dict come first, then what GDEDataManager returns for
        /// dataKey, so the manager is consulted last. A null dict skips the first layer and goes
        /// straight to LoadFromSavedData.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            // _key is set before the null check, so the null branch and any later setter calls
            // both use dataKey.
            _key = dataKey;
            if ( dict == null )
            {
                LoadFromSavedData( dataKey );
                return;
            }
            
            // Because these are out arguments, TryGetInt and TryGetString must assign the field
            // even when the key is absent, so whatever the field held before does not survive this
            // step. The fields are assigned directly, so no SetInt or SetString write happens
            // during a load.
            dict.TryGetInt( LevelKey, out _Level );
            dict.TryGetInt( HappinessKey, out _Happiness );
            dict.TryGetString( SectionKey, out _Section );
            dict.TryGetString( RewardKey, out _Reward );
            dict.TryGetString( renKey, out _ren );
            dict.TryGetString( spaKey, out _spa );
            dict.TryGetString( rplKey, out _rpl );
            dict.TryGetString( groKey, out _gro );
            dict.TryGetString( greKey, out _gre );
            dict.TryGetString( gspKey, out _gsp );
            dict.TryGetString( ggrKey, out _ggr );
            dict.TryGetString( hapKey, out _hap );
            dict.TryGetString( aweKey, out _awe );
            dict.TryGetString( lovKey, out _lov );
            dict.TryGetString( aheKey, out _ahe );
            dict.TryGetString( eciKey, out _eci );
            
            // This runs after the dictionary reads, so each value just read from dict is the third
            // argument handed to the manager's getters for that field.
            LoadFromSavedData( dataKey );
        }

        /// <summary>
        /// Re-reads each field from the manager for dataKey, passing the field's current value as
        /// the third argument and storing the result back in the field. Called on its own on a
        /// fresh instance, those current values are 0 for the ints and null for the strings.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            // _key is set here too, because this method can be called directly without going
            // through LoadFromDict.
            _key = dataKey;
        
            _Level = GDEDataManager.GetInt( _key, LevelKey, _Level );
            _Happiness = GDEDataManager.GetInt( _key, HappinessKey, _Happiness );
            // The string fields are refreshed the same way as the ints, one GetString call per
            // key.
            _Section = GDEDataManager.GetString( _key, SectionKey, _Section );
            _Reward = GDEDataManager.GetString( _key, RewardKey, _Reward );
            _ren = GDEDataManager.GetString( _key, renKey, _ren );
            _spa = GDEDataManager.GetString( _key, spaKey, _spa );
            _rpl = GDEDataManager.GetString( _key, rplKey, _rpl );
            _gro = GDEDataManager.GetString( _key, groKey, _gro );
            _gre = GDEDataManager.GetString( _key, greKey, _gre );
            _gsp = GDEDataManager.GetString( _key, gspKey, _gsp );
            _ggr = GDEDataManager.GetString( _key, ggrKey, _ggr );
            _hap = GDEDataManager.GetString( _key, hapKey, _hap );
            _awe = GDEDataManager.GetString( _key, aweKey, _awe );
            _lov = GDEDataManager.GetString( _key, lovKey, _lov );
            _ahe = GDEDataManager.GetString( _key, aheKey, _ahe );
            _eci = GDEDataManager.GetString( _key, eciKey, _eci );
        }
        #endregion
        
        #region Cloning
        /// <summary>
        /// Clone this instance, returning a new instance with the
        ///  same attribute values and a uniquely generated key value.
        /// </summary>
        public GDElevelsData ShallowClone( )
        {
            // The new record gets a random GUID string as its key, so the clone has its own
            // storage key, separate from the original's.
            string key = Guid.NewGuid().ToString();
            
            // The object initializer runs after the constructor has registered the new key, so
            // each setter writes under that key. The new fields start at 0 and null, so only
            // values that differ from those are written. For example, Level 5 calls SetInt(key,
            // "Level", 5), while Level 0 or a null Section writes nothing for that field.
            var dataCopy = new GDElevelsData( key )
            {
                Level = Level,
                Happiness = Happiness,
                Section = Section,
                Reward = Reward,
                ren = ren,
                spa = spa,
                rpl = rpl,
                gro = gro,
                gre = gre,
                gsp = gsp,
                ggr = ggr,
                hap = hap,
                awe = awe,
                lov = lov,
                ahe = ahe,
                eci = eci,
            };
            return dataCopy;
        }
        
        /// <summary>
        /// Clone this instance, returning a new instance with the
        ///     same attribute values and a uniquely generated key value.
        /// </summary>
        public GDElevelsData DeepClone( )
        {
            // Every field is an int or an immutable string, so the shallow copy shares nothing
            // mutable with the original. DeepClone therefore returns that copy as it is.
            var dataCopy = ShallowClone();
            return dataCopy;
        }
        #endregion
        
        #region Reset Functions
        
        /// <summary>
        /// Function To Reset Level
        /// </summary>
        public void Reset_Level( )
        {
            // The reset must come before Get, so the dictionary fetched next already holds the
            // reset value for Level.
            GDEDataManager.ResetToDefault( _key, LevelKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // Only _Level is refreshed from the fetched record, and it is assigned directly. The
            // other fields keep their in-memory values, and no SetInt write-back follows.
            dict.TryGetInt( LevelKey, out _Level );
        }
        
        /// <summary>
        /// Function To Reset Happiness
        /// </summary>
        public void Reset_Happiness( )
        {
            GDEDataManager.ResetToDefault( _key, HappinessKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // Same reset-then-read order as Reset_Level, limited to the Happiness entry.
            dict.TryGetInt( HappinessKey, out _Happiness );
        }
        
        /// <summary>
        /// Function To Reset Section
        /// </summary>
        public void Reset_Section( )
        {
            GDEDataManager.ResetToDefault( _key, SectionKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // The string fields reset the same way, with the refreshed value read back through
            // TryGetString.
            dict.TryGetString( SectionKey, out _Section );
        }
        
        /// <summary>
        /// Function To Reset Reward
        /// </summary>
        public void Reset_Reward( )
        {
            GDEDataManager.ResetToDefault( _key, RewardKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( RewardKey, out _Reward );
        }
        
        /// <summary>
        /// Function To Reset ren
        /// </summary>
        public void Reset_ren( )
        {
            GDEDataManager.ResetToDefault( _key, renKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // As with every single-field reset, the order of ResetToDefault, then Get, then
            // TryGetString matters; reading first would pick up the value from before the reset.
            dict.TryGetString( renKey, out _ren );
        }
        
        /// <summary>
        /// Function To Reset spa
        /// </summary>
        public void Reset_spa( )
        {
            GDEDataManager.ResetToDefault( _key, spaKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( spaKey, out _spa );
        }
        
        /// <summary>
        /// Function To Reset rpl
        /// </summary>
        public void Reset_rpl( )
        {
            GDEDataManager.ResetToDefault( _key, rplKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( rplKey, out _rpl );
        }
        
        /// <summary>
        /// Function To Reset gro
        /// </summary>
        public void Reset_gro( )
        {
            GDEDataManager.ResetToDefault( _key, groKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( groKey, out _gro );
        }
        
        /// <summary>
        /// Function To Reset gre
        /// </summary>
        public void Reset_gre( )
        {
            GDEDataManager.ResetToDefault( _key, greKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // Only _gre changes in memory here; the other string fields are neither reset nor
            // re-read.
            dict.TryGetString( greKey, out _gre );
        }
        
        /// <summary>
        /// Function To Reset gsp
        /// </summary>
        public void Reset_gsp( )
        {
            GDEDataManager.ResetToDefault( _key, gspKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( gspKey, out _gsp );
        }
        
        /// <summary>
        /// Function To Reset ggr
        /// </summary>
        public void Reset_ggr( )
        {
            GDEDataManager.ResetToDefault( _key, ggrKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( ggrKey, out _ggr );
        }
        
        /// <summary>
        /// Function To Reset hap
        /// </summary>
        public void Reset_hap( )
        {
            GDEDataManager.ResetToDefault( _key, hapKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( hapKey, out _hap );
        }
        
        /// <summary>
        /// Function To Reset awe
        /// </summary>
        public void Reset_awe( )
        {
            GDEDataManager.ResetToDefault( _key, aweKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( aweKey, out _awe );
        }
        
        /// <summary>
        /// Function To Reset lov
        /// </summary>
        public void Reset_lov( )
        {
            GDEDataManager.ResetToDefault( _key, lovKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( lovKey, out _lov );
        }
        
        /// <summary>
        /// Function To Reset ahe
        /// </summary>
        public void Reset_ahe( )
        {
            GDEDataManager.ResetToDefault( _key, aheKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( aheKey, out _ahe );
        }
        
        /// <summary>
        /// Function To Reset eci
        /// </summary>
        public void Reset_eci( )
        {
            GDEDataManager.ResetToDefault( _key, eciKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // The last single-field reset. ResetAll covers the same sixteen keys in one pass.
            dict.TryGetString( eciKey, out _eci );
        }
        

        /// <summary>
        /// Resets all sixteen keys before fetching the record once, so the reload sees every field
        /// after its reset. Each call names a single key, so the order of these calls does not
        /// change which keys end up reset.
        /// </summary>
        public void ResetAll( )
        {
            GDEDataManager.ResetToDefault( _key, SectionKey );
            GDEDataManager.ResetToDefault( _key, LevelKey );
            GDEDataManager.ResetToDefault( _key, HappinessKey );
            GDEDataManager.ResetToDefault( _key, RewardKey );
            GDEDataManager.ResetToDefault( _key, renKey );
            GDEDataManager.ResetToDefault( _key, spaKey );
            GDEDataManager.ResetToDefault( _key, rplKey );
            GDEDataManager.ResetToDefault( _key, groKey );
            GDEDataManager.ResetToDefault( _key, greKey );
            GDEDataManager.ResetToDefault( _key, gspKey );
            GDEDataManager.ResetToDefault( _key, ggrKey );
            GDEDataManager.ResetToDefault( _key, hapKey );
            GDEDataManager.ResetToDefault( _key, aweKey );
            GDEDataManager.ResetToDefault( _key, lovKey );
            GDEDataManager.ResetToDefault( _key, aheKey );
            GDEDataManager.ResetToDefault( _key, eciKey );
            Dictionary<string, object> dict;
            // Fetches the record for _key once after all the resets, instead of once per field as
            // the single-field resets do.
            GDEDataManager.Get( _key, out dict );
            // Reloading through LoadFromDict reads every field from the fetched dictionary and
            // then from the manager. If Get yields null, LoadFromDict's null branch still
            // refreshes the fields through LoadFromSavedData.
            LoadFromDict( _key, dict );
        }
        #endregion
    }
    
    /// <summary>
    /// Wraps one "luxuryReward" record: an int Level and three string fields, Count, Kind and
    /// Value. It uses the same register, write-through, load, clone and reset scheme as
    /// GDElevelsData.
    /// </summary>
    public class GDEluxuryRewardData
        : IGDEData
    {
        /// <summary>
        /// Default Schema Constructor
        /// </summary>
        public GDEluxuryRewardData( string key )
            : base( key )
        {
            // The key is registered under this schema's name during construction, before any
            // property can be set.
            GDEDataManager.RegisterItem( this.SchemaName(), key );
        }
        
        #region Properties
        /// <summary>
        /// The key text "Level" is the same as in GDElevelsData. Each manager call pairs it with
        /// this instance's _key, so which record it affects depends on that key.
        /// </summary>
        private static string LevelKey = "Level";
        private int _Level;
        /// <summary>
        /// GDE item property for Level
        /// </summary>
        /// <value>Level.</value>
        public int Level
        {
            get
            {
                return _Level;
            }            
            set
            {
                // An unchanged Level skips the SetInt call; a fresh instance setting 0 writes
                // nothing.
                if( _Level != value )
                {    
                    _Level = value; 
                    GDEDataManager.SetInt( _key, LevelKey, _Level );
                }    
            }     
        }
        private static string CountKey = "Count";
        /// <summary>
        /// Count is stored as a string, not an int, so it is saved, loaded and reset through the
        /// string calls. Its setter compares text, so "10" and "010" count as different values and
        /// both are written.
        /// </summary>
        private string _Count;
        /// <summary>
        /// GDE item property for Count
        /// </summary>
        /// <value>Count.</value>
        public string Count
        {
            get
            {
                return _Count;
            }            
            set
            {
                if( _Count != value )
                {    
                    _Count = value; 
                    GDEDataManager.SetString(_key, CountKey, _Count);
                }    
            }     
        }
        private static string KindKey = "Kind";
        private string _Kind;
        /// <summary>
        /// GDE item property for Kind
        /// </summary>
        /// <value>Kind.</value>
        public string Kind
        {
            get
            {
                return _Kind;
            }            
            set
            {
                // Kind follows the same write-on-change rule, with null and text counting as
                // different values.
                if( _Kind != value )
                {    
                    _Kind = value; 
                    GDEDataManager.SetString(_key, KindKey, _Kind);
                }    
            }     
        }
        private static string ValueKey = "Value";
        private string _Value;
        /// <summary>
        /// GDE item property for Value
        /// </summary>
        /// <value>Value.</value>
        public string Value
        {
            get
            {
                return _Value;
            }            
            set
            {
                if( _Value != value )
                {    
                    _Value = value; 
                    GDEDataManager.SetString(_key, ValueKey, _Value);
                }    
            }     
        }
        #endregion
        
        #region Serialization
        /// <summary>
        /// Produces a "luxuryReward"-tagged dictionary with the four field entries, which are the
        /// same four keys LoadFromDict reads.
        /// </summary>
        public override Dictionary<string, object> SaveToDict( )
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            //  Save Schema Data
            dict.Add( "_gdeSchema", "luxuryReward" );
            
            //  Save Custom Data
            dict.Merge( true, Level.ToGDEDict(LevelKey) );
            dict.Merge( true, Count.ToGDEDict(CountKey) );
            dict.Merge( true, Kind.ToGDEDict(KindKey) );
            dict.Merge( true, Value.ToGDEDict(ValueKey) );
            
            return dict;
        }

        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }

        /// <summary>
        /// The same two-layer load as in GDElevelsData: four direct dictionary reads, then the
        /// manager's values for dataKey, with a null dict going straight to LoadFromSavedData.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;
            if ( dict == null )
            {
                LoadFromSavedData( dataKey );
                return;
            }
            
            // The out arguments overwrite all four backing fields, whether or not each key is
            // present in dict.
            dict.TryGetInt( LevelKey, out _Level );
            dict.TryGetString( CountKey, out _Count );
            dict.TryGetString( KindKey, out _Kind );
            dict.TryGetString( ValueKey, out _Value );
            
            LoadFromSavedData( dataKey );
        }

        /// <summary>
        /// Passes each field's current value as the third argument to the manager's getters and
        /// keeps the returned value.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;
        
            _Level = GDEDataManager.GetInt( _key, LevelKey, _Level );
            _Count = GDEDataManager.GetString( _key, CountKey, _Count );
            _Kind = GDEDataManager.GetString( _key, KindKey, _Kind );
            _Value = GDEDataManager.GetString( _key, ValueKey, _Value );
        }
        #endregion
        
        #region Cloning
        /// <summary>
        /// Clone this instance, returning a new instance with the
        ///  same attribute values and a uniquely generated key value.
        /// </summary>
        public GDEluxuryRewardData ShallowClone( )
        {
            string key = Guid.NewGuid().ToString();
            
            // Copies go through the setters after the new key is registered. For example, a Count
            // of "3" is written under the new key, while a null Kind is skipped because the new
            // _Kind is already null.
            var dataCopy = new GDEluxuryRewardData( key )
            {
                Level = Level,
                Count = Count,
                Kind = Kind,
                Value = Value,
            };
            return dataCopy;
        }
        
        /// <summary>
        /// Clone this instance, returning a new instance with the
        ///     same attribute values and a uniquely generated key value.
        /// </summary>
        public GDEluxuryRewardData DeepClone( )
        {
            // With only int and string fields, the shallow copy is already independent of the
            // original.
            var dataCopy = ShallowClone();
            return dataCopy;
        }
        #endregion
        
        #region Reset Functions
        
        /// <summary>
        /// Function To Reset Level
        /// </summary>
        public void Reset_Level( )
        {
            // The reset comes before Get, so the record read next holds Level's value after the
            // reset.
            GDEDataManager.ResetToDefault( _key, LevelKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // Only _Level is updated, directly and without any write-back.
            dict.TryGetInt( LevelKey, out _Level );
        }
        
        /// <summary>
        /// Function To Reset Count
        /// </summary>
        public void Reset_Count( )
        {
            GDEDataManager.ResetToDefault( _key, CountKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // Refreshes _Count alone, as a string, after its reset.
            dict.TryGetString( CountKey, out _Count );
        }
        
        /// <summary>
        /// Function To Reset Kind
        /// </summary>
        public void Reset_Kind( )
        {
            GDEDataManager.ResetToDefault( _key, KindKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( KindKey, out _Kind );
        }
        
        /// <summary>
        /// Function To Reset Value
        /// </summary>
        public void Reset_Value( )
        {
            GDEDataManager.ResetToDefault( _key, ValueKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( ValueKey, out _Value );
        }
        

        /// <summary>
        /// Resets the four keys, fetches the record once and reloads every field through
        /// LoadFromDict rather than one field at a time.
        /// </summary>
        public void ResetAll( )
        {
            GDEDataManager.ResetToDefault( _key, LevelKey );
            GDEDataManager.ResetToDefault( _key, CountKey );
            GDEDataManager.ResetToDefault( _key, KindKey );
            GDEDataManager.ResetToDefault( _key, ValueKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // A null record from Get is still handled, because LoadFromDict falls back to
            // LoadFromSavedData.
            LoadFromDict( _key, dict );
        }
        #endregion
    }
    
    /// <summary>
    /// Wraps one "minimap" record: an int Number and five string fields, Name, Category, Cost,
    /// Citizens and Conditions, with the same scheme as the other two classes.
    /// </summary>
    public class GDEminimapData
        : IGDEData
    {
        /// <summary>
        /// Default Schema Constructor
        /// </summary>
        public GDEminimapData( string key )
            : base( key )
        {
            // Every instance, clones included, is registered during construction under this
            // schema's name.
            GDEDataManager.RegisterItem( this.SchemaName(), key );
        }
        
        #region Properties
        private static string NumberKey = "Number";
        private int _Number;
        /// <summary>
        /// GDE item property for Number
        /// </summary>
        /// <value>Number.</value>
        public int Number
        {
            get
            {
                return _Number;
            }            
            set
            {
                // Number is written only when it differs, so a fresh instance set to 0 leaves the
                // manager untouched.
                if( _Number != value )
                {    
                    _Number = value; 
                    GDEDataManager.SetInt( _key, NumberKey, _Number );
                }    
            }     
        }
        private static string NameKey = "Name";
        private string _Name;
        /// <summary>
        /// GDE item property for Name
        /// </summary>
        /// <value>Name.</value>
        public string Name
        {
            get
            {
                return _Name;
            }            
            set
            {
                if( _Name != value )
                {    
                    _Name = value; 
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }    
            }     
        }
        private static string CategoryKey = "Category";
        private string _Category;
        /// <summary>
        /// GDE item property for Category
        /// </summary>
        /// <value>Category.</value>
        public string Category
        {
            get
            {
                return _Category;
            }            
            set
            {
                if( _Category != value )
                {    
                    _Category = value; 
                    GDEDataManager.SetString(_key, CategoryKey, _Category);
                }    
            }     
        }
        /// <summary>
        /// Cost is a string field, so this class stores and compares it only as text.
        /// </summary>
        private static string CostKey = "Cost";
        private string _Cost;
        /// <summary>
        /// GDE item property for Cost
        /// </summary>
        /// <value>Cost.</value>
        public string Cost
        {
            get
            {
                return _Cost;
            }            
            set
            {
                if( _Cost != value )
                {    
                    _Cost = value; 
                    GDEDataManager.SetString(_key, CostKey, _Cost);
                }    
            }     
        }
        private static string CitizensKey = "Citizens";
        private string _Citizens;
        /// <summary>
        /// GDE item property for Citizens
        /// </summary>
        /// <value>Citizens.</value>
        public string Citizens
        {
            get
            {
                return _Citizens;
            }            
            set
            {
                // Citizens is likewise text, and it is written through SetString only when the new
                // string differs from the current one.
                if( _Citizens != value )
                {    
                    _Citizens = value; 
                    GDEDataManager.SetString(_key, CitizensKey, _Citizens);
                }    
            }     
        }
        private static string ConditionsKey = "Conditions";
        private string _Conditions;
        /// <summary>
        /// GDE item property for Conditions
        /// </summary>
        /// <value>Conditions.</value>
        public string Conditions
        {
            get
            {
                return _Conditions;
            }            
            set
            {
                if( _Conditions != value )
                {    
                    _Conditions = value; 
                    GDEDataManager.SetString(_key, ConditionsKey, _Conditions);
                }    
            }     
        }
        #endregion
        
        #region Serialization
        /// <summary>
        /// Produces a "minimap"-tagged dictionary with the six field entries, taken from the
        /// backing fields through the getters.
        /// </summary>
        public override Dictionary<string, object> SaveToDict( )
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            //  Save Schema Data
            dict.Add( "_gdeSchema", "minimap" );
            
            //  Save Custom Data
            dict.Merge( true, Number.ToGDEDict(NumberKey) );
            dict.Merge( true, Name.ToGDEDict(NameKey) );
            dict.Merge( true, Category.ToGDEDict(CategoryKey) );
            dict.Merge( true, Cost.ToGDEDict(CostKey) );
            dict.Merge( true, Citizens.ToGDEDict(CitizensKey) );
            dict.Merge( true, Conditions.ToGDEDict(ConditionsKey) );
            
            return dict;
        }

        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }

        /// <summary>
        /// Loads the six fields from dict first and then from the manager for dataKey; a null dict
        /// skips the dictionary step.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;
            if ( dict == null )
            {
                LoadFromSavedData( dataKey );
                return;
            }
            
            // Direct out assignments fill every backing field and do not call the setters, so
            // loading writes nothing back to the manager.
            dict.TryGetInt( NumberKey, out _Number );
            dict.TryGetString( NameKey, out _Name );
            dict.TryGetString( CategoryKey, out _Category );
            dict.TryGetString( CostKey, out _Cost );
            dict.TryGetString( CitizensKey, out _Citizens );
            dict.TryGetString( ConditionsKey, out _Conditions );
            
            LoadFromSavedData( dataKey );
        }

        /// <summary>
        /// Each GetInt or GetString call receives the field's current value and replaces it with
        /// the result; on a fresh instance those values are 0 and null.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;
        
            _Number = GDEDataManager.GetInt( _key, NumberKey, _Number );
            _Name = GDEDataManager.GetString( _key, NameKey, _Name );
            _Category = GDEDataManager.GetString( _key, CategoryKey, _Category );
            _Cost = GDEDataManager.GetString( _key, CostKey, _Cost );
            _Citizens = GDEDataManager.GetString( _key, CitizensKey, _Citizens );
            _Conditions = GDEDataManager.GetString( _key, ConditionsKey, _Conditions );
        }
        #endregion
        
        #region Cloning
        /// <summary>
        /// Clone this instance, returning a new instance with the
        ///  same attribute values and a uniquely generated key value.
        /// </summary>
        public GDEminimapData ShallowClone( )
        {
            string key = Guid.NewGuid().ToString();
            
            // The setters in the initializer write under the new GUID key; a Number of 0 and null
            // strings are not written, because they match the new instance's starting values.
            var dataCopy = new GDEminimapData( key )
            {
                Number = Number,
                Name = Name,
                Category = Category,
                Cost = Cost,
                Citizens = Citizens,
                Conditions = Conditions,
            };
            return dataCopy;
        }
        
        /// <summary>
        /// Clone this instance, returning a new instance with the
        ///     same attribute values and a uniquely generated key value.
        /// </summary>
        public GDEminimapData DeepClone( )
        {
            // All six fields are ints or immutable strings, so returning the shallow copy gives a
            // fully independent instance.
            var dataCopy = ShallowClone();
            return dataCopy;
        }
        #endregion
        
        #region Reset Functions
        
        /// <summary>
        /// Function To Reset Number
        /// </summary>
        public void Reset_Number( )
        {
            // Resets before fetching, so the record read next reflects Number's value after the
            // reset.
            GDEDataManager.ResetToDefault( _key, NumberKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // Only _Number is refreshed, directly and without calling SetInt.
            dict.TryGetInt( NumberKey, out _Number );
        }
        
        /// <summary>
        /// Function To Reset Name
        /// </summary>
        public void Reset_Name( )
        {
            GDEDataManager.ResetToDefault( _key, NameKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( NameKey, out _Name );
        }
        
        /// <summary>
        /// Function To Reset Category
        /// </summary>
        public void Reset_Category( )
        {
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( CategoryKey, out _Category );
        }
        
        /// <summary>
        /// Function To Reset Cost
        /// </summary>
        public void Reset_Cost( )
        {
            GDEDataManager.ResetToDefault( _key, CostKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( CostKey, out _Cost );
        }
        
        /// <summary>
        /// Function To Reset Citizens
        /// </summary>
        public void Reset_Citizens( )
        {
            GDEDataManager.ResetToDefault( _key, CitizensKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( CitizensKey, out _Citizens );
        }
        
        /// <summary>
        /// Function To Reset Conditions
        /// </summary>
        public void Reset_Conditions( )
        {
            GDEDataManager.ResetToDefault( _key, ConditionsKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // Refreshes _Conditions alone, as a string, after its reset.
            dict.TryGetString( ConditionsKey, out _Conditions );
        }
        

        /// <summary>
        /// Resets all six keys, Name first, then fetches the record once and reloads every field,
        /// so none of the in-memory fields is left holding its value from before the reset.
        /// </summary>
        public void ResetAll( )
        {
            GDEDataManager.ResetToDefault( _key, NameKey );
            GDEDataManager.ResetToDefault( _key, NumberKey );
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            GDEDataManager.ResetToDefault( _key, CostKey );
            GDEDataManager.ResetToDefault( _key, CitizensKey );
            GDEDataManager.ResetToDefault( _key, ConditionsKey );
            Dictionary<string, object> dict;
            GDEDataManager.Get( _key, out dict );
            // LoadFromDict takes the dictionary values and then the manager's values, and its null
            // branch covers a missing record.
            LoadFromDict( _key, dict );
        }
        #endregion
    }
}
