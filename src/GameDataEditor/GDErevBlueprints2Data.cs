/*
 * Holds one revBlueprints2 record of fourteen fields (four ints, four floats and six strings) as
 * cached values kept in step with GDEDataManager under this item's key. Data comes in through
 * LoadFromDict, which copies a supplied dictionary into the fields and then calls
 * LoadFromSavedData to ask GDEDataManager for each one. Data goes out through the setters, which
 * write single changed values, and through SaveToDict, which builds a full dictionary tagged with
 * the schema name. Each Reset_ method, and ResetAll for every field, restores defaults in
 * GDEDataManager before re-reading, and that order is what lets the cache pick the defaults up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region GDE DATA

namespace GameDataEditor 
{
    /// <summary>
    /// _key comes from the base type and addresses every GDEDataManager call below. The constructor
    /// hands key to the base constructor, and both load methods assign _key again before they read.
    /// </summary>
    public class GDErevBlueprints2Data : IGDEData
    {
        /// <summary>
        /// Cache of the record. Getters return these fields directly, so a value changed in
        /// GDEDataManager by other code shows up here only after a load or a reset on this
        /// instance.
        /// </summary>
        private int _Id;
        private int _Knowhow;
        private int _Time;
        private int _Type;
        private float _HeightMin;
        private float _HeightMax;
        private float _Base;
        private float _Luck;
        private string _Ident;
        private string _Name;
        private string _Size;
        private string _Category;
        private string _Life;
        private string _Cost;
    
        /// <summary>
        /// Keys shared by the setters, SaveToDict, both loads and every reset. A field is found
        /// under the same string in GDEDataManager and in saved dictionaries, so these must stay in
        /// step with the stored data.
        /// </summary>
        private static string IdKey = "Id";
        private static string KnowhowKey = "Knowhow";
        private static string TimeKey = "Time";
        private static string TypeKey = "Type";
        private static string HeightMinKey = "HeightMin";
        private static string HeightMaxKey = "HeightMax";
        private static string BaseKey = "Base";
        private static string LuckKey = "Luck";
        private static string IdentKey = "Ident";
        private static string NameKey = "Name";
        private static string SizeKey = "Size";
        private static string CategoryKey = "Category";
        private static string LifeKey = "Life";
        private static string CostKey = "Cost";
        
        /// <summary>
        /// Registers the key under this type's schema name with GDEDataManager. Until a load or
        /// setter runs, the ints and floats are 0 and the strings are null.
        /// </summary>
        public GDErevBlueprints2Data(string key) : base(key)
        {
            GDEDataManager.RegisterItem(this.SchemaName<GDErevBlueprints2Data>(), key);
        }
        
        
        public int Id
        {
            get { return _Id; }
            // Writes only on a change: setting Id from 3 to 3 makes no SetInt call, while 3 to 4
            // updates the cache and then GDEDataManager. The other int setters behave the same
            // way.
            set 
            {
                if(_Id != value)
                {
                    _Id = value;
                    GDEDataManager.SetInt(_key, IdKey, _Id);
                }
            }
        }
        
        public int Knowhow
        {
            get { return _Knowhow; }
            set 
            {
                if(_Knowhow != value)
                {
                    _Knowhow = value;
                    GDEDataManager.SetInt(_key, KnowhowKey, _Knowhow);
                }
            }
        }
        
        public int Time
        {
            get { return _Time; }
            set 
            {
                if(_Time != value)
                {
                    _Time = value;
                    GDEDataManager.SetInt(_key, TimeKey, _Time);
                }
            }
        }
        
        public int Type
        {
            get { return _Type; }
            set 
            {
                if(_Type != value)
                {
                    _Type = value;
                    GDEDataManager.SetInt(_key, TypeKey, _Type);
                }
            }
        }
        
        public float HeightMin
        {
            get { return _HeightMin; }
            set 
            {
                // Exact float comparison: setting HeightMin from 1.5f to 1.5f writes nothing, but
                // any difference, even in the last bit, writes. NaN never equals itself, so
                // assigning NaN calls SetFloat every time.
                if(_HeightMin != value)
                {
                    _HeightMin = value;
                    GDEDataManager.SetFloat(_key, HeightMinKey, _HeightMin);
                }
            }
        }
        
        public float HeightMax
        {
            get { return _HeightMax; }
            set 
            {
                if(_HeightMax != value)
                {
                    _HeightMax = value;
                    GDEDataManager.SetFloat(_key, HeightMaxKey, _HeightMax);
                }
            }
        }
        
        public float Base
        {
            get { return _Base; }
            set 
            {
                if(_Base != value)
                {
                    _Base = value;
                    GDEDataManager.SetFloat(_key, BaseKey, _Base);
                }
            }
        }
        
        public float Luck
        {
            get { return _Luck; }
            set 
            {
                if(_Luck != value)
                {
                    _Luck = value;
                    GDEDataManager.SetFloat(_key, LuckKey, _Luck);
                }
            }
        }
        
        public string Ident
        {
            get { return _Ident; }
            set 
            {
                // String != compares contents, so an equal string built elsewhere is no change.
                // Null to null is no change either, while null to "" is one and is written.
                if(_Ident != value)
                {
                    _Ident = value;
                    GDEDataManager.SetString(_key, IdentKey, _Ident);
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
                    GDEDataManager.SetString(_key, NameKey, _Name);
                }
            }
        }
        
        public string Size
        {
            get { return _Size; }
            set 
            {
                if(_Size != value)
                {
                    _Size = value;
                    GDEDataManager.SetString(_key, SizeKey, _Size);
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
                    GDEDataManager.SetString(_key, CategoryKey, _Category);
                }
            }
        }
        
        public string Life
        {
            get { return _Life; }
            set 
            {
                if(_Life != value)
                {
                    _Life = value;
                    GDEDataManager.SetString(_key, LifeKey, _Life);
                }
            }
        }
        
        public string Cost
        {
            get { return _Cost; }
            set 
            {
                if(_Cost != value)
                {
                    _Cost = value;
                    GDEDataManager.SetString(_key, CostKey, _Cost);
                }
            }
        }
        
        
        /// <summary>
        /// Entries go in after _gdeSchema in declaration order: ints, then floats, then strings.
        /// Every value comes from the cached fields, so the result reflects this instance, not what
        /// GDEDataManager holds.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("_gdeSchema", "revBlueprints2");
            dict.Merge(true, this.Id.ToGDEDict(IdKey));
            dict.Merge(true, this.Knowhow.ToGDEDict(KnowhowKey));
            dict.Merge(true, this.Time.ToGDEDict(TimeKey));
            dict.Merge(true, this.Type.ToGDEDict(TypeKey));
            dict.Merge(true, this.HeightMin.ToGDEDict(HeightMinKey));
            dict.Merge(true, this.HeightMax.ToGDEDict(HeightMaxKey));
            dict.Merge(true, this.Base.ToGDEDict(BaseKey));
            dict.Merge(true, this.Luck.ToGDEDict(LuckKey));
            dict.Merge(true, this.Ident.ToGDEDict(IdentKey));
            dict.Merge(true, this.Name.ToGDEDict(NameKey));
            dict.Merge(true, this.Size.ToGDEDict(SizeKey));
            dict.Merge(true, this.Category.ToGDEDict(CategoryKey));
            dict.Merge(true, this.Life.ToGDEDict(LifeKey));
            dict.Merge(true, this.Cost.ToGDEDict(CostKey));
            return dict;
        }
        
        /// <summary>
        /// Left empty; all fourteen fields are plain ints, floats or strings, with none referring
        /// to other items.
        /// </summary>
        public override void UpdateCustomItems(bool rebuildKeyList)
        {
        }
        
        /// <summary>
        /// Dictionary first, saved data second: the TryGet calls fill the fields, and
        /// LoadFromSavedData then passes those values to GDEDataManager with each key. Each TryGet
        /// assigns its field through an out parameter, which C# requires the callee to set, so a
        /// field is overwritten even when its key is absent. With a null dictionary only the second
        /// stage runs, on the values already cached.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }
            dict.TryGetInt(IdKey, out _Id);
            dict.TryGetInt(KnowhowKey, out _Knowhow);
            dict.TryGetInt(TimeKey, out _Time);
            dict.TryGetInt(TypeKey, out _Type);
            dict.TryGetFloat(HeightMinKey, out _HeightMin);
            dict.TryGetFloat(HeightMaxKey, out _HeightMax);
            dict.TryGetFloat(BaseKey, out _Base);
            dict.TryGetFloat(LuckKey, out _Luck);
            dict.TryGetString(IdentKey, out _Ident);
            dict.TryGetString(NameKey, out _Name);
            dict.TryGetString(SizeKey, out _Size);
            dict.TryGetString(CategoryKey, out _Category);
            dict.TryGetString(LifeKey, out _Life);
            dict.TryGetString(CostKey, out _Cost);
            LoadFromSavedData(dataKey);
        }
        
        /// <summary>
        /// Asks GDEDataManager for all fourteen fields under dataKey, passing each current value as
        /// the third argument. Reassigning _key here means a call with another key rebinds this
        /// instance to that item.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            _Id = GDEDataManager.GetInt(_key, IdKey, _Id);
            _Knowhow = GDEDataManager.GetInt(_key, KnowhowKey, _Knowhow);
            _Time = GDEDataManager.GetInt(_key, TimeKey, _Time);
            _Type = GDEDataManager.GetInt(_key, TypeKey, _Type);
            _HeightMin = GDEDataManager.GetFloat(_key, HeightMinKey, _HeightMin);
            _HeightMax = GDEDataManager.GetFloat(_key, HeightMaxKey, _HeightMax);
            _Base = GDEDataManager.GetFloat(_key, BaseKey, _Base);
            _Luck = GDEDataManager.GetFloat(_key, LuckKey, _Luck);
            _Ident = GDEDataManager.GetString(_key, IdentKey, _Ident);
            _Name = GDEDataManager.GetString(_key, NameKey, _Name);
            _Size = GDEDataManager.GetString(_key, SizeKey, _Size);
            _Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
            _Life = GDEDataManager.GetString(_key, LifeKey, _Life);
            _Cost = GDEDataManager.GetString(_key, CostKey, _Cost);
        }
        
        /// <summary>
        /// Makes a new item under a fresh Guid key, so it never shares a key with the source. The
        /// initializer's setters run after the constructor, against fields that are still 0, 0f and
        /// null, so only differing values reach GDEDataManager: a Luck of 0f or a null Life is
        /// copied without a write.
        /// </summary>
        public GDErevBlueprints2Data ShallowClone()
        {
            var newKey = System.Guid.NewGuid().ToString();
            var retItem = new GDErevBlueprints2Data(newKey)
            {
                Id = this.Id,
                Knowhow = this.Knowhow,
                Time = this.Time,
                Type = this.Type,
                HeightMin = this.HeightMin,
                HeightMax = this.HeightMax,
                Base = this.Base,
                Luck = this.Luck,
                Ident = this.Ident,
                Name = this.Name,
                Size = this.Size,
                Category = this.Category,
                Life = this.Life,
                Cost = this.Cost
            };
            return retItem;
        }
        
        /// <summary>
        /// Returns ShallowClone's result as is; the fields are value types and immutable strings,
        /// so nothing deeper needs copying.
        /// </summary>
        public GDErevBlueprints2Data DeepClone()
        {
            var retItem = ShallowClone();
            return retItem;
        }
        
        /// <summary>
        /// ResetToDefault must come before Get: the dictionary fetched afterwards holds the
        /// restored default, which TryGetInt then copies into the cache. Swapping the two steps
        /// would leave the old value cached.
        /// </summary>
        public void Reset_Id()
        {
            GDEDataManager.ResetToDefault(_key, IdKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(IdKey, out _Id);
        }
        
        public void Reset_Knowhow()
        {
            GDEDataManager.ResetToDefault(_key, KnowhowKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(KnowhowKey, out _Knowhow);
        }
        
        public void Reset_Time()
        {
            GDEDataManager.ResetToDefault(_key, TimeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(TimeKey, out _Time);
        }
        
        public void Reset_Type()
        {
            GDEDataManager.ResetToDefault(_key, TypeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(TypeKey, out _Type);
        }
        
        /// <summary>
        /// Same reset-then-read steps as Reset_Id, using TryGetFloat to match the float field.
        /// </summary>
        public void Reset_HeightMin()
        {
            GDEDataManager.ResetToDefault(_key, HeightMinKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(HeightMinKey, out _HeightMin);
        }
        
        public void Reset_HeightMax()
        {
            GDEDataManager.ResetToDefault(_key, HeightMaxKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(HeightMaxKey, out _HeightMax);
        }
        
        public void Reset_Base()
        {
            GDEDataManager.ResetToDefault(_key, BaseKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(BaseKey, out _Base);
        }
        
        public void Reset_Luck()
        {
            GDEDataManager.ResetToDefault(_key, LuckKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(LuckKey, out _Luck);
        }
        
        /// <summary>
        /// Same steps for a string field through TryGetString; the remaining Reset_ methods repeat
        /// this pattern with their own key.
        /// </summary>
        public void Reset_Ident()
        {
            GDEDataManager.ResetToDefault(_key, IdentKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(IdentKey, out _Ident);
        }
        
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault(_key, NameKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(NameKey, out _Name);
        }
        
        public void Reset_Size()
        {
            GDEDataManager.ResetToDefault(_key, SizeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(SizeKey, out _Size);
        }
        
        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CategoryKey, out _Category);
        }
        
        public void Reset_Life()
        {
            GDEDataManager.ResetToDefault(_key, LifeKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(LifeKey, out _Life);
        }
        
        public void Reset_Cost()
        {
            GDEDataManager.ResetToDefault(_key, CostKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(CostKey, out _Cost);
        }
        
        /// <summary>
        /// Resets all fourteen keys, in an order unlike the declarations, before a single Get.
        /// LoadFromDict then reloads every field, first from that dictionary and then through
        /// LoadFromSavedData; a null dictionary leaves only the LoadFromSavedData pass.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, IdKey);
            GDEDataManager.ResetToDefault(_key, IdentKey);
            GDEDataManager.ResetToDefault(_key, NameKey);
            GDEDataManager.ResetToDefault(_key, SizeKey);
            GDEDataManager.ResetToDefault(_key, CategoryKey);
            GDEDataManager.ResetToDefault(_key, LifeKey);
            GDEDataManager.ResetToDefault(_key, HeightMinKey);
            GDEDataManager.ResetToDefault(_key, HeightMaxKey);
            GDEDataManager.ResetToDefault(_key, BaseKey);
            GDEDataManager.ResetToDefault(_key, LuckKey);
            GDEDataManager.ResetToDefault(_key, KnowhowKey);
            GDEDataManager.ResetToDefault(_key, TimeKey);
            GDEDataManager.ResetToDefault(_key, TypeKey);
            GDEDataManager.ResetToDefault(_key, CostKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}
#endregion
