/*
 * Wraps one "researchDistrict" record, named by a string key, as nine typed fields mirrored in
 * GDEDataManager under that key and a fixed field key. Setters update the backing field and write
 * to the manager, while getters only return the local field. LoadFromDict fills fields from a
 * supplied dictionary and then refreshes them through the manager, LoadFromSavedData does only the
 * manager pass, and SaveToDict rebuilds a schema-tagged dictionary. The Reset methods restore
 * manager defaults and then re-read fields, and the clone methods copy the values under a fresh
 * key.
 */
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
public class GDEresearchDistrictData : IGDEData
{

    /// <summary>
    /// Passes the key to the base type and then registers it under this type's schema name, so
    /// every instance, clones included, is known to the manager once constructed.
    /// </summary>
    public GDEresearchDistrictData(string key)
    : base(key)
    {
        GDEDataManager.RegisterItem(this.SchemaName(), key);
    }

    /// <summary>
    /// Setters, loaders, resets and SaveToDict all share these field keys, so changing one string
    /// moves where that field is written and read on every path at once.
    /// </summary>
    static private string ParentKey = "Parent";
    static private string ActiveKey = "Active";
    static private string NameKey = "Name";
    static private string DescriptionKey = "Description";
    static private string IdeasKey = "Ideas";
    static private string OrigIdeasKey = "OrigIdeas";
    static private string ConditionKey = "Condition";
    static private string CategoryKey = "Category";
    static private string GraphicKey = "Graphic";



    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
    public bool Parent
    {
        get
		{
            return _Parent;
		}

        set
		{
		    // The manager is written only on a real change: if Parent is already true, assigning
		    // true leaves both the field and the manager untouched.
		    if(_Parent != value)
		    {
                _Parent = value;
                GDEDataManager.SetBool(_key, ParentKey, _Parent);
            } 
		}
    }
    /// <summary>
    /// LoadFromDict, LoadFromSavedData and Reset_Parent assign this backing field directly and
    /// bypass the setter, so those paths never write to the manager through it.
    /// </summary>
    private bool _Parent;
    
    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
    public bool Active
    {
        get
		{
            return _Active;
		}

        set
		{
		    if(_Active != value)
		    {
                _Active = value;
                GDEDataManager.SetBool(_key, ActiveKey, _Active);
            } 
		}
    }
    private bool _Active;
    
    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
    public string Name
    {
        get
		{
            return _Name;
		}

        set
		{
		    // String != compares contents and accepts null, so assigning an equal string held in
		    // another instance skips the write, while going from null to "" or back counts as a
		    // change and is written.
		    if(_Name != value)
		    {
                _Name = value;
                GDEDataManager.SetString(_key, NameKey, _Name);
            } 
		}
    }
    private string _Name;
    
    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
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
    private string _Description;
    
    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
    public string Ideas
    {
        get
		{
            return _Ideas;
		}

        set
		{
		    if(_Ideas != value)
		    {
                _Ideas = value;
                GDEDataManager.SetString(_key, IdeasKey, _Ideas);
            } 
		}
    }
    private string _Ideas;
    
    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
    public string OrigIdeas
    {
        get
		{
            return _OrigIdeas;
		}

        set
		{
		    if(_OrigIdeas != value)
		    {
                _OrigIdeas = value;
                GDEDataManager.SetString(_key, OrigIdeasKey, _OrigIdeas);
            } 
		}
    }
    private string _OrigIdeas;
    
    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
    public string Condition
    {
        get
		{
            return _Condition;
		}

        set
		{
		    if(_Condition != value)
		    {
                _Condition = value;
                GDEDataManager.SetString(_key, ConditionKey, _Condition);
            } 
		}
    }
    private string _Condition;
    
    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
    public string Category
    {
        get
		{
            return _Category;
		}

        set
		{
		    if(_Category != value)
		    {
                _Category = value;
                GDEDataManager.SetString(_key, CategoryKey, _Category);
            } 
		}
    }
    private string _Category;
    
    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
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
    private string _Graphic;
    

    /// <summary>
    /// READ-ONLY: Modifying this dictionary does not change the underlying data
    /// </summary>
    public override Dictionary<string, object> SaveToDict()
    {
        var dict = new Dictionary<string, object>();
        // The schema tag goes in first under "_gdeSchema", and then one merge per field follows,
        // each keyed by the same string the manager uses.
        dict.Add("_gdeSchema", "researchDistrict");
        dict.Merge(true,Parent.ToGDEDict(ParentKey));
        dict.Merge(true,Active.ToGDEDict(ActiveKey));
        dict.Merge(true,Name.ToGDEDict(NameKey));
        dict.Merge(true,Description.ToGDEDict(DescriptionKey));
        dict.Merge(true,Ideas.ToGDEDict(IdeasKey));
        dict.Merge(true,OrigIdeas.ToGDEDict(OrigIdeasKey));
        dict.Merge(true,Condition.ToGDEDict(ConditionKey));
        dict.Merge(true,Category.ToGDEDict(CategoryKey));
        dict.Merge(true,Graphic.ToGDEDict(GraphicKey));
        return dict;
    }

    public override void UpdateCustomItems(bool rebuildKeyList)
    {
    }

    public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
    {
        _key = dataKey;
        // With no dictionary, fields keep their current values and only the manager's saved data
        // is consulted.
        if (dict == null)
        {
            LoadFromSavedData(dataKey);
            return;
        }
        // Each TryGet writes straight into its backing field, so these values become the fields'
        // current values before the saved-data pass below.
        dict.TryGetBool(ParentKey, out _Parent);
        dict.TryGetBool(ActiveKey, out _Active);
        dict.TryGetString(NameKey, out _Name);
        dict.TryGetString(DescriptionKey, out _Description);
        dict.TryGetString(IdeasKey, out _Ideas);
        dict.TryGetString(OrigIdeasKey, out _OrigIdeas);
        dict.TryGetString(ConditionKey, out _Condition);
        dict.TryGetString(CategoryKey, out _Category);
        dict.TryGetString(GraphicKey, out _Graphic);
        // Runs after the dictionary pass, so each manager getter receives the dictionary value as
        // its third argument, and its result replaces the field.
        LoadFromSavedData(dataKey);
    }

    /// <summary>
    /// Rebinds to dataKey and refreshes every field from the manager, passing each field's present
    /// value as the getter's third argument.
    /// </summary>
    public override void LoadFromSavedData(string dataKey)
    {
        _key = dataKey;
        _Parent = GDEDataManager.GetBool(_key, ParentKey, _Parent);
        _Active = GDEDataManager.GetBool(_key, ActiveKey, _Active);
        _Name = GDEDataManager.GetString(_key, NameKey, _Name);
        _Description = GDEDataManager.GetString(_key, DescriptionKey, _Description);
        _Ideas = GDEDataManager.GetString(_key, IdeasKey, _Ideas);
        _OrigIdeas = GDEDataManager.GetString(_key, OrigIdeasKey, _OrigIdeas);
        _Condition = GDEDataManager.GetString(_key, ConditionKey, _Condition);
        _Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
        _Graphic = GDEDataManager.GetString(_key, GraphicKey, _Graphic);
    }

    public GDEresearchDistrictData ShallowClone()
    {
        // A new GUID string gives the copy its own key, so its writes land on a manager entry
        // separate from the original's.
        string key = System.Guid.NewGuid().ToString();
        // The initializer runs after the constructor has registered the new key, and every
        // assignment goes through a setter. A fresh object starts with false and null fields, so
        // only differing values are written: Active true and Name "X" are written, but Parent
        // false is not.
        return new GDEresearchDistrictData(key)
        {
            Parent = this.Parent,
            Active = this.Active,
            Name = this.Name,
            Description = this.Description,
            Ideas = this.Ideas,
            OrigIdeas = this.OrigIdeas,
            Condition = this.Condition,
            Category = this.Category,
            Graphic = this.Graphic,
        };
    }

    /// <summary>
    /// Returns the shallow copy as it is, because all fields here are bools and strings and hold no
    /// nested data to copy further.
    /// </summary>
    public GDEresearchDistrictData DeepClone()
    {
        GDEresearchDistrictData obj = ShallowClone();

        return obj;
    }

    public void Reset_Parent()
    {
        // The default is restored in the manager first because the next two lines read the value
        // back from there. The field is then set through the out parameter rather than the setter,
        // so no second write follows.
        GDEDataManager.ResetToDefault(_key, ParentKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetBool(ParentKey, out _Parent);
    }
    public void Reset_Active()
    {
        GDEDataManager.ResetToDefault(_key, ActiveKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetBool(ActiveKey, out _Active);
    }
    public void Reset_Name()
    {
        GDEDataManager.ResetToDefault(_key, NameKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(NameKey, out _Name);
    }
    public void Reset_Description()
    {
        GDEDataManager.ResetToDefault(_key, DescriptionKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(DescriptionKey, out _Description);
    }
    public void Reset_Ideas()
    {
        GDEDataManager.ResetToDefault(_key, IdeasKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(IdeasKey, out _Ideas);
    }
    public void Reset_OrigIdeas()
    {
        GDEDataManager.ResetToDefault(_key, OrigIdeasKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(OrigIdeasKey, out _OrigIdeas);
    }
    public void Reset_Condition()
    {
        GDEDataManager.ResetToDefault(_key, ConditionKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(ConditionKey, out _Condition);
    }
    public void Reset_Category()
    {
        GDEDataManager.ResetToDefault(_key, CategoryKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(CategoryKey, out _Category);
    }
    public void Reset_Graphic()
    {
        GDEDataManager.ResetToDefault(_key, GraphicKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(GraphicKey, out _Graphic);
    }

    public void ResetAll()
    {
        GDEDataManager.ResetToDefault(_key, NameKey);
        GDEDataManager.ResetToDefault(_key, ParentKey);
        GDEDataManager.ResetToDefault(_key, DescriptionKey);
        GDEDataManager.ResetToDefault(_key, IdeasKey);
        GDEDataManager.ResetToDefault(_key, OrigIdeasKey);
        GDEDataManager.ResetToDefault(_key, ConditionKey);
        GDEDataManager.ResetToDefault(_key, ActiveKey);
        GDEDataManager.ResetToDefault(_key, CategoryKey);
        GDEDataManager.ResetToDefault(_key, GraphicKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        // Reloads through LoadFromDict, whose null branch still reads saved data if Get supplies
        // no dictionary. Otherwise the fetched values are read and then passed through
        // LoadFromSavedData.
        LoadFromDict(_key, dict);
    }
}
}
