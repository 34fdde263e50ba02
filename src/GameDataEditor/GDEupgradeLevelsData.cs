/*
 * Keeps one upgradeLevels item as typed fields and keeps them in step with GDEDataManager, which
 * stores values by item key and field key. A new instance registers its key with the manager.
 * LoadFromDict fills the fields from a dictionary and then refreshes them through
 * LoadFromSavedData, while each property setter writes a changed value straight back to the
 * manager. SaveToDict goes the other way, building a dictionary tagged with the schema name plus
 * one merged entry per field. The Reset_ methods and ResetAll ask the manager to restore schema
 * defaults and then reread fields, and ShallowClone copies the values into a new item under a
 * fresh GUID key.
 */
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// Every property follows one pattern: the getter returns a private backing field, and the
    /// setter, only when the new value differs, stores it and passes it to the GDEDataManager
    /// setter for its type under _key and the matching static key string. The three int fields, one
    /// float and twenty-two strings each have a key constant, a Reset_ method, and a line in
    /// SaveToDict, LoadFromDict, LoadFromSavedData, ResetAll and ShallowClone, so adding a field
    /// means touching all of them.
    /// </summary>
    public class GDEupgradeLevelsData : IGDEData
    {
        /// <summary>
        /// Passes the key to the base class and then registers the pair of SchemaName() and key
        /// with GDEDataManager. The backing fields are private to this class and have no
        /// initializers, so they keep their C# defaults (0, 0f and null) until a load, a reset or a
        /// setter assigns them.
        /// </summary>
        public GDEupgradeLevelsData( string key )
            : base( key )
        {
            // Registration happens on every construction, including the one inside ShallowClone,
            // so each clone is registered under its own new key.
            GDEDataManager.RegisterItem( this.SchemaName(), key );
        }

        /// <summary>
        /// Example: with _Level at 2, setting Level = 2 does nothing, while Level = 5 stores 5 and
        /// calls GDEDataManager.SetInt(_key, "Level", 5).
        /// </summary>
        public int Level
        {
            get { return _Level; }
            set
            {
                // The inequality check keeps repeated assignments of the same value from reaching
                // the manager; the field and the manager write change together only inside this
                // branch.
                if ( _Level != value )
                {
                    _Level = value;
                    // The manager write comes after the field update, so by the time SetInt runs
                    // the getter already returns the new value.
                    GDEDataManager.SetInt( _key, LevelKey, _Level );
                }
            }
        }
        /// <summary>
        /// Same write-on-change pattern as Level, stored under CountKey.
        /// </summary>
        public int Count
        {
            get { return _Count; }
            set
            {
                if ( _Count != value )
                {
                    _Count = value;
                    GDEDataManager.SetInt( _key, CountKey, _Count );
                }
            }
        }
        /// <summary>
        /// Same pattern again, stored under CountDiffKey with SetInt.
        /// </summary>
        public int CountDiff
        {
            get { return _CountDiff; }
            set
            {
                if ( _CountDiff != value )
                {
                    _CountDiff = value;
                    GDEDataManager.SetInt( _key, CountDiffKey, _CountDiff );
                }
            }
        }
        /// <summary>
        /// Rate is the only float field and goes through SetFloat instead of SetInt.
        /// </summary>
        public float Rate
        {
            get { return _Rate; }
            set
            {
                // Float != treats NaN as unequal to itself, so assigning NaN calls SetFloat every
                // time, even when Rate already holds NaN.
                if ( _Rate != value )
                {
                    _Rate = value;
                    GDEDataManager.SetFloat( _key, RateKey, _Rate );
                }
            }
        }
        /// <summary>
        /// For the string properties != compares the text, not the references, so assigning an
        /// equal string built elsewhere makes no manager call.
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set
            {
                // Null counts as a distinct value here: changing from null to any non-null string,
                // or back to null, does reach SetString.
                if ( _Name != value )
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
                if ( _Category != value )
                {
                    _Category = value;
                    GDEDataManager.SetString( _key, CategoryKey, _Category );
                }
            }
        }
        public string RewardString
        {
            get { return _RewardString; }
            set
            {
                if ( _RewardString != value )
                {
                    _RewardString = value;
                    GDEDataManager.SetString( _key, RewardStringKey, _RewardString );
                }
            }
        }
        /// <summary>
        /// Each string property from here through hap, and Base, repeats the Name pattern; only the
        /// backing field and the key constant passed to SetString differ.
        /// </summary>
        public string m_ch
        {
            get { return _m_ch; }
            set
            {
                if ( _m_ch != value )
                {
                    _m_ch = value;
                    GDEDataManager.SetString( _key, m_chKey, _m_ch );
                }
            }
        }
        public string m_e
        {
            get { return _m_e; }
            set
            {
                if ( _m_e != value )
                {
                    _m_e = value;
                    GDEDataManager.SetString( _key, m_eKey, _m_e );
                }
            }
        }
        public string m_ac
        {
            get { return _m_ac; }
            set
            {
                if ( _m_ac != value )
                {
                    _m_ac = value;
                    GDEDataManager.SetString( _key, m_acKey, _m_ac );
                }
            }
        }
        public string m_all
        {
            get { return _m_all; }
            set
            {
                if ( _m_all != value )
                {
                    _m_all = value;
                    GDEDataManager.SetString( _key, m_allKey, _m_all );
                }
            }
        }
        public string ren
        {
            get { return _ren; }
            set
            {
                if ( _ren != value )
                {
                    _ren = value;
                    GDEDataManager.SetString( _key, renKey, _ren );
                }
            }
        }
        public string spa
        {
            get { return _spa; }
            set
            {
                if ( _spa != value )
                {
                    _spa = value;
                    GDEDataManager.SetString( _key, spaKey, _spa );
                }
            }
        }
        public string rpl
        {
            get { return _rpl; }
            set
            {
                if ( _rpl != value )
                {
                    _rpl = value;
                    GDEDataManager.SetString( _key, rplKey, _rpl );
                }
            }
        }
        public string gro
        {
            get { return _gro; }
            set
            {
                if ( _gro != value )
                {
                    _gro = value;
                    GDEDataManager.SetString( _key, groKey, _gro );
                }
            }
        }
        public string gre
        {
            get { return _gre; }
            set
            {
                if ( _gre != value )
                {
                    _gre = value;
                    GDEDataManager.SetString( _key, greKey, _gre );
                }
            }
        }
        public string gsp
        {
            get { return _gsp; }
            set
            {
                if ( _gsp != value )
                {
                    _gsp = value;
                    GDEDataManager.SetString( _key, gspKey, _gsp );
                }
            }
        }
        public string grp
        {
            get { return _grp; }
            set
            {
                if ( _grp != value )
                {
                    _grp = value;
                    GDEDataManager.SetString( _key, grpKey, _grp );
                }
            }
        }
        public string ggr
        {
            get { return _ggr; }
            set
            {
                if ( _ggr != value )
                {
                    _ggr = value;
                    GDEDataManager.SetString( _key, ggrKey, _ggr );
                }
            }
        }
        public string awe
        {
            get { return _awe; }
            set
            {
                if ( _awe != value )
                {
                    _awe = value;
                    GDEDataManager.SetString( _key, aweKey, _awe );
                }
            }
        }
        public string lov
        {
            get { return _lov; }
            set
            {
                if ( _lov != value )
                {
                    _lov = value;
                    GDEDataManager.SetString( _key, lovKey, _lov );
                }
            }
        }
        public string ahe
        {
            get { return _ahe; }
            set
            {
                if ( _ahe != value )
                {
                    _ahe = value;
                    GDEDataManager.SetString( _key, aheKey, _ahe );
                }
            }
        }
        public string eci
        {
            get { return _eci; }
            set
            {
                if ( _eci != value )
                {
                    _eci = value;
                    GDEDataManager.SetString( _key, eciKey, _eci );
                }
            }
        }
        public string cif
        {
            get { return _cif; }
            set
            {
                if ( _cif != value )
                {
                    _cif = value;
                    GDEDataManager.SetString( _key, cifKey, _cif );
                }
            }
        }
        public string hap
        {
            get { return _hap; }
            set
            {
                if ( _hap != value )
                {
                    _hap = value;
                    GDEDataManager.SetString( _key, hapKey, _hap );
                }
            }
        }
        /// <summary>
        /// C# is case-sensitive, so this property name does not clash with the base keyword.
        /// </summary>
        public string Base
        {
            get { return _Base; }
            set
            {
                if ( _Base != value )
                {
                    _Base = value;
                    GDEDataManager.SetString( _key, BaseKey, _Base );
                }
            }
        }
                /// <summary>
                /// Builds a new dictionary describing this item: the schema entry first, then one
                /// Merge per field using that field's ToGDEDict result keyed by its key constant.
                /// Values come through the property getters, so the result reflects the in-memory
                /// fields, not a fresh read from the manager.
                /// </summary>
                public override System.Collections.Generic.Dictionary< string, object > SaveToDict()
        {
            System.Collections.Generic.Dictionary< string, object > result = new System.Collections.Generic.Dictionary< string, object >();
            // Dictionary.Add throws when the key is already present, so this entry goes in first,
            // while the dictionary is still empty.
            result.Add( "_gdeSchema", "upgradeLevels" );
  
                                    // All 26 merges pass true and follow the fields' declaration
                                    // order; each key constant is used once, so no two merges
                                    // share a key.
                                    result.Merge(Level.ToGDEDict(LevelKey),true);
            result.Merge(Count.ToGDEDict(CountKey),true);
            result.Merge(CountDiff.ToGDEDict(CountDiffKey),true);
            result.Merge(Rate.ToGDEDict(RateKey),true);
            result.Merge(Name.ToGDEDict(NameKey),true);
            result.Merge(Category.ToGDEDict(CategoryKey),true);
            result.Merge(RewardString.ToGDEDict(RewardStringKey),true);
            result.Merge(m_ch.ToGDEDict(m_chKey),true);
            result.Merge(m_e.ToGDEDict(m_eKey),true);
            result.Merge(m_ac.ToGDEDict(m_acKey),true);
            result.Merge(m_all.ToGDEDict(m_allKey),true);
            result.Merge(ren.ToGDEDict(renKey),true);
            result.Merge(spa.ToGDEDict(spaKey),true);
            result.Merge(rpl.ToGDEDict(rplKey),true);
            result.Merge(gro.ToGDEDict(groKey),true);
            result.Merge(gre.ToGDEDict(greKey),true);
            result.Merge(gsp.ToGDEDict(gspKey),true);
            result.Merge(grp.ToGDEDict(grpKey),true);
            result.Merge(ggr.ToGDEDict(ggrKey),true);
            result.Merge(awe.ToGDEDict(aweKey),true);
            result.Merge(lov.ToGDEDict(lovKey),true);
            result.Merge(ahe.ToGDEDict(aheKey),true);
            result.Merge(eci.ToGDEDict(eciKey),true);
            result.Merge(cif.ToGDEDict(cifKey),true);
            result.Merge(hap.ToGDEDict(hapKey),true);
            result.Merge(Base.ToGDEDict(BaseKey),true);
            return result;
        }
        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }
                
        /// <summary>
        /// Initialize this instance using the specified dict.
        /// </summary>
        /// <param name="dict">Dict.</param>
        public override void LoadFromDict( string dataKey, Dictionary< string, object > dict )
        {
            // _key is assigned before the branch so both paths, and the LoadFromSavedData call
            // each ends in, work under dataKey.
            _key = dataKey;
            // With no dictionary, the fields are left as they were and LoadFromSavedData passes
            // those existing values to the manager getters.
            if ( dict == null )
            {
                LoadFromSavedData( dataKey );
                return;
            }

                        // Each call writes straight into a backing field through an out parameter,
                        // skipping the setters, so this step makes no SetInt, SetFloat or
                        // SetString calls. Because the callee must assign an out parameter, every
                        // field is assigned here even when its key is absent from dict.
                        dict.TryGetInt(LevelKey, out _Level );
            dict.TryGetInt(CountKey, out _Count );
            dict.TryGetInt(CountDiffKey, out _CountDiff );
            dict.TryGetFloat(RateKey, out _Rate );
            dict.TryGetString(NameKey, out _Name );
            dict.TryGetString(CategoryKey, out _Category );
            dict.TryGetString(RewardStringKey, out _RewardString );
            dict.TryGetString(m_chKey, out _m_ch );
            dict.TryGetString(m_eKey, out _m_e );
            dict.TryGetString(m_acKey, out _m_ac );
            dict.TryGetString(m_allKey, out _m_all );
            dict.TryGetString(renKey, out _ren );
            dict.TryGetString(spaKey, out _spa );
            dict.TryGetString(rplKey, out _rpl );
            dict.TryGetString(groKey, out _gro );
            dict.TryGetString(greKey, out _gre );
            dict.TryGetString(gspKey, out _gsp );
            dict.TryGetString(grpKey, out _grp );
            dict.TryGetString(ggrKey, out _ggr );
            dict.TryGetString(aweKey, out _awe );
            dict.TryGetString(lovKey, out _lov );
            dict.TryGetString(aheKey, out _ahe );
            dict.TryGetString(eciKey, out _eci );
            dict.TryGetString(cifKey, out _cif );
            dict.TryGetString(hapKey, out _hap );
            dict.TryGetString(BaseKey, out _Base );

            // The dictionary values then become the last argument of each manager getter in
            // LoadFromSavedData, so the final field values are whatever the manager returns given
            // them; reading dict after this call would overwrite that result.
            LoadFromSavedData( dataKey );
        }
        /// <summary>
        /// Callable on its own with only a key: it sets _key and refreshes all 26 fields from
        /// GDEDataManager, again assigning backing fields directly so no setter writes back.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        { 
            _key = dataKey;

                        // Each getter receives the field's current value as its last argument,
                        // which after LoadFromDict is the value just read from the dictionary and
                        // on a direct call is whatever the field held before.
                        _Level = GDEDataManager.GetInt( _key, LevelKey, _Level );
            _Count = GDEDataManager.GetInt( _key, CountKey, _Count );
            _CountDiff = GDEDataManager.GetInt( _key, CountDiffKey, _CountDiff );
            // Rate uses GetFloat to match its float field; the other two numeric fields use GetInt
            // and the rest GetString.
            _Rate = GDEDataManager.GetFloat( _key, RateKey, _Rate );
            _Name = GDEDataManager.GetString( _key, NameKey, _Name );
            _Category = GDEDataManager.GetString( _key, CategoryKey, _Category );
            _RewardString = GDEDataManager.GetString( _key, RewardStringKey, _RewardString );
            _m_ch = GDEDataManager.GetString( _key, m_chKey, _m_ch );
            _m_e = GDEDataManager.GetString( _key, m_eKey, _m_e );
            _m_ac = GDEDataManager.GetString( _key, m_acKey, _m_ac );
            _m_all = GDEDataManager.GetString( _key, m_allKey, _m_all );
            _ren = GDEDataManager.GetString( _key, renKey, _ren );
            _spa = GDEDataManager.GetString( _key, spaKey, _spa );
            _rpl = GDEDataManager.GetString( _key, rplKey, _rpl );
            _gro = GDEDataManager.GetString( _key, groKey, _gro );
            _gre = GDEDataManager.GetString( _key, greKey, _gre );
            _gsp = GDEDataManager.GetString( _key, gspKey, _gsp );
            _grp = GDEDataManager.GetString( _key, grpKey, _grp );
            _ggr = GDEDataManager.GetString( _key, ggrKey, _ggr );
            _awe = GDEDataManager.GetString( _key, aweKey, _awe );
            _lov = GDEDataManager.GetString( _key, lovKey, _lov );
            _ahe = GDEDataManager.GetString( _key, aheKey, _ahe );
            _eci = GDEDataManager.GetString( _key, eciKey, _eci );
            _cif = GDEDataManager.GetString( _key, cifKey, _cif );
            _hap = GDEDataManager.GetString( _key, hapKey, _hap );
            _Base = GDEDataManager.GetString( _key, BaseKey, _Base );
        }

        /// <summary>
        /// Produces a new item with the same values but a different key. Each assignment in the
        /// object initializer runs its setter after the constructor, so only values that differ
        /// from the new object's defaults are written to the manager under the clone's _key.
        /// </summary>
        public GDEupgradeLevelsData ShallowClone()
        {
            // A freshly generated GUID string serves as the key, so in practice the clone does not
            // share a key with this item or any other clone.
            string newKey = System.Guid.NewGuid().ToString();
            // Example: if this item has Level 4, Rate 0 and Name null, the initializer calls
            // SetInt with Level 4 but makes no call for Rate or Name, since 0f and null equal the
            // clone's starting values.
            GDEupgradeLevelsData newItem = new GDEupgradeLevelsData(newKey)
            {
                Level = this.Level,
                Count = this.Count,
                CountDiff = this.CountDiff,
                Rate = this.Rate,
                Name = this.Name,
                Category = this.Category,
                RewardString = this.RewardString,
                m_ch = this.m_ch,
                m_e = this.m_e,
                m_ac = this.m_ac,
                m_all = this.m_all,
                ren = this.ren,
                spa = this.spa,
                rpl = this.rpl,
                gro = this.gro,
                gre = this.gre,
                gsp = this.gsp,
                grp = this.grp,
                ggr = this.ggr,
                awe = this.awe,
                lov = this.lov,
                ahe = this.ahe,
                eci = this.eci,
                cif = this.cif,
                hap = this.hap,
                Base = this.Base
            };
        
            // The clone shares only string instances with this item, and C# strings are immutable.
            return newItem;
        }
        /// <summary>
        /// Returns the ShallowClone result unchanged; every field is an int, a float or a string,
        /// so there are no nested objects to copy separately.
        /// </summary>
        public GDEupgradeLevelsData DeepClone()
        {
            GDEupgradeLevelsData newItem = this.ShallowClone();
        
            return newItem;
        }
                /// <summary>
                /// Asks the manager to restore the schema default for Level under _key, then reads
                /// the item's dictionary back and copies the Level entry into _Level. The field is
                /// assigned directly, so no SetInt call follows the reset.
                /// </summary>
                public void Reset_Level()
        {
            GDEDataManager.ResetToDefault( _key, LevelKey );

            Dictionary< string, object > dict;
            // Get fills dict through an out parameter. This reread is what brings _Level in line
            // with the manager after the reset; without it the field would keep its pre-reset
            // value.
            GDEDataManager.Get( _key, out dict );
            dict.TryGetInt( LevelKey, out _Level );
        }
        public void Reset_Count()
        {
            GDEDataManager.ResetToDefault( _key, CountKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetInt( CountKey, out _Count );
        }
        public void Reset_CountDiff()
        {
            GDEDataManager.ResetToDefault( _key, CountDiffKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetInt( CountDiffKey, out _CountDiff );
        }
        /// <summary>
        /// Same three steps as Reset_Level, but reading back with TryGetFloat to match the float
        /// field.
        /// </summary>
        public void Reset_Rate()
        {
            GDEDataManager.ResetToDefault( _key, RateKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetFloat( RateKey, out _Rate );
        }
        /// <summary>
        /// The string resets use TryGetString; every Reset_ method from here to Reset_Base differs
        /// only in the key constant and the field it refills.
        /// </summary>
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault( _key, NameKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( NameKey, out _Name );
        }
        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault( _key, CategoryKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( CategoryKey, out _Category );
        }
        public void Reset_RewardString()
        {
            GDEDataManager.ResetToDefault( _key, RewardStringKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( RewardStringKey, out _RewardString );
        }
        public void Reset_m_ch()
        {
            GDEDataManager.ResetToDefault( _key, m_chKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( m_chKey, out _m_ch );
        }
        public void Reset_m_e()
        {
            GDEDataManager.ResetToDefault( _key, m_eKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( m_eKey, out _m_e );
        }
        public void Reset_m_ac()
        {
            GDEDataManager.ResetToDefault( _key, m_acKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( m_acKey, out _m_ac );
        }
        public void Reset_m_all()
        {
            GDEDataManager.ResetToDefault( _key, m_allKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( m_allKey, out _m_all );
        }
        public void Reset_ren()
        {
            GDEDataManager.ResetToDefault( _key, renKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( renKey, out _ren );
        }
        public void Reset_spa()
        {
            GDEDataManager.ResetToDefault( _key, spaKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( spaKey, out _spa );
        }
        public void Reset_rpl()
        {
            GDEDataManager.ResetToDefault( _key, rplKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( rplKey, out _rpl );
        }
        public void Reset_gro()
        {
            GDEDataManager.ResetToDefault( _key, groKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( groKey, out _gro );
        }
        public void Reset_gre()
        {
            GDEDataManager.ResetToDefault( _key, greKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( greKey, out _gre );
        }
        public void Reset_gsp()
        {
            GDEDataManager.ResetToDefault( _key, gspKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( gspKey, out _gsp );
        }
        public void Reset_grp()
        {
            GDEDataManager.ResetToDefault( _key, grpKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( grpKey, out _grp );
        }
        public void Reset_ggr()
        {
            GDEDataManager.ResetToDefault( _key, ggrKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( ggrKey, out _ggr );
        }
        public void Reset_awe()
        {
            GDEDataManager.ResetToDefault( _key, aweKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( aweKey, out _awe );
        }
        public void Reset_lov()
        {
            GDEDataManager.ResetToDefault( _key, lovKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( lovKey, out _lov );
        }
        public void Reset_ahe()
        {
            GDEDataManager.ResetToDefault( _key, aheKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( aheKey, out _ahe );
        }
        public void Reset_eci()
        {
            GDEDataManager.ResetToDefault( _key, eciKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( eciKey, out _eci );
        }
        public void Reset_cif()
        {
            GDEDataManager.ResetToDefault( _key, cifKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( cifKey, out _cif );
        }
        public void Reset_hap()
        {
            GDEDataManager.ResetToDefault( _key, hapKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( hapKey, out _hap );
        }
        /// <summary>
        /// Like every single-field reset, this touches only BaseKey and leaves the other 25 fields
        /// as they were.
        /// </summary>
        public void Reset_Base()
        {
            GDEDataManager.ResetToDefault( _key, BaseKey );

            Dictionary< string, object > dict;
            GDEDataManager.Get( _key, out dict );
            dict.TryGetString( BaseKey, out _Base );
        }
        
        // Resets all values to the value obtained from the Schema that defines this item.
        public void ResetAll()
        {
            // Get the schema default then store it into the Datamanager.
                                    GDEDataManager.ResetToDefault( _key, NameKey );
            // ResetAll makes the same ResetToDefault call as each Reset_ method, for all 26 keys,
            // but rereads only once at the end instead of after each key.
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            GDEDataManager.ResetToDefault( _key, LevelKey );
            GDEDataManager.ResetToDefault( _key, CountKey );
            GDEDataManager.ResetToDefault( _key, CountDiffKey );
            GDEDataManager.ResetToDefault( _key, RewardStringKey );
            GDEDataManager.ResetToDefault( _key, m_chKey );
            GDEDataManager.ResetToDefault( _key, m_eKey );
            GDEDataManager.ResetToDefault( _key, m_acKey );
            GDEDataManager.ResetToDefault( _key, m_allKey );
            GDEDataManager.ResetToDefault( _key, renKey );
            GDEDataManager.ResetToDefault( _key, spaKey );
            GDEDataManager.ResetToDefault( _key, rplKey );
            GDEDataManager.ResetToDefault( _key, groKey );
            GDEDataManager.ResetToDefault( _key, greKey );
            GDEDataManager.ResetToDefault( _key, gspKey );
            GDEDataManager.ResetToDefault( _key, grpKey );
            GDEDataManager.ResetToDefault( _key, ggrKey );
            GDEDataManager.ResetToDefault( _key, aweKey );
            GDEDataManager.ResetToDefault( _key, lovKey );
            GDEDataManager.ResetToDefault( _key, aheKey );
            GDEDataManager.ResetToDefault( _key, eciKey );
            GDEDataManager.ResetToDefault( _key, cifKey );
            GDEDataManager.ResetToDefault( _key, hapKey );
            GDEDataManager.ResetToDefault( _key, BaseKey );
            // Rate appears last here, unlike its place among the fields; each of the 26 keys
            // appears exactly once in the list.
            GDEDataManager.ResetToDefault( _key, RateKey );
            // Load the data from the DataManager into it's values.
                        Dictionary< string, object > dict;
            // The item's dictionary is fetched once, after every reset call has been made.
            GDEDataManager.Get( _key, out dict );
            // LoadFromDict refreshes every field from that dictionary and then through
            // LoadFromSavedData; if dict comes back null, its null branch still runs
            // LoadFromSavedData.
            LoadFromDict( _key, dict );
        }        int _Level;
        /// <summary>
        /// Backing fields for the properties. Load and reset code assigns them directly to avoid
        /// the setters' manager writes, while the setters and SaveToDict go through the properties.
        /// </summary>
        int _Count;
        int _CountDiff;
        float _Rate;
        /// <summary>
        /// The string fields may hold null, and SaveToDict passes them to ToGDEDict as they are.
        /// </summary>
        string _Name;
        string _Category;
        string _RewardString;
        string _m_ch;
        string _m_e;
        string _m_ac;
        string _m_all;
        string _ren;
        string _spa;
        string _rpl;
        string _gro;
        string _gre;
        string _gsp;
        string _grp;
        string _ggr;
        string _awe;
        string _lov;
        string _ahe;
        string _eci;
        string _cif;
        string _hap;
        string _Base;
        // The Key names for each item to save.
        private static string LevelKey = "Level";
        /// <summary>
        /// Each constant is the name under which a field is stored in the manager and in SaveToDict
        /// output; changing a string changes which stored entry that field reads and writes.
        /// </summary>
        private static string CountKey = "Count";
        private static string CountDiffKey = "CountDiff";
        private static string RateKey = "Rate";
        private static string NameKey = "Name";
        private static string CategoryKey = "Category";
        private static string RewardStringKey = "RewardString";
        private static string m_chKey = "m_ch";
        private static string m_eKey = "m_e";
        private static string m_acKey = "m_ac";
        private static string m_allKey = "m_all";
        private static string renKey = "ren";
        private static string spaKey = "spa";
        private static string rplKey = "rpl";
        private static string groKey = "gro";
        private static string greKey = "gre";
        private static string gspKey = "gsp";
        private static string grpKey = "grp";
        private static string ggrKey = "ggr";
        private static string aweKey = "awe";
        private static string lovKey = "lov";
        private static string aheKey = "ahe";
        private static string eciKey = "eci";
        private static string cifKey = "cif";
        private static string hapKey = "hap";
        /// <summary>
        /// BaseKey completes the set of 26 keys, one per backing field. The field methods use these
        /// constants rather than literals, so each key's text is defined only here.
        /// </summary>
        private static string BaseKey = "Base";
    }
}
