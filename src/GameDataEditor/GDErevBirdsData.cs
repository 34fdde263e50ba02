/*
 * Wraps one "revBirds" record as a bool, two ints, a float and four strings, each mirrored in
 * GDEDataManager under the item key and a fixed field key. Setters update the backing field and
 * write to the manager only when the value changes, while getters return the local field. Loading
 * reads dictionary values first and then saved data through the manager. SaveToDict rebuilds a
 * schema-tagged dictionary, and the Reset methods restore manager defaults before re-reading the
 * affected fields. ShallowClone and DeepClone both give a copy under a new GUID key.
 */
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
public class GDErevBirdsData : IGDEData
{

    /// <summary>
    /// Registers the key under this type's schema name after the base constructor, so clones are
    /// registered too.
    /// </summary>
    public GDErevBirdsData(string key)
    : base(key)
    {
        GDEDataManager.RegisterItem(this.SchemaName(), key);
    }

    /// <summary>
    /// Setters, loaders, resets and SaveToDict all share these field keys, so changing one string
    /// moves where that field is stored on every path.
    /// </summary>
    static private string ExtraKey = "Extra";
    static private string IdKey = "Id";
    static private string CostKey = "Cost";
    static private string RewardValueKey = "RewardValue";
    static private string NameKey = "Name";
    static private string DescriptionKey = "Description";
    static private string RewardKindKey = "RewardKind";
    static private string GraphicKey = "Graphic";



    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
    public bool Extra
    {
        get
		{
            return _Extra;
		}

        set
		{
		    if(_Extra != value)
		    {
                _Extra = value;
                GDEDataManager.SetBool(_key, ExtraKey, _Extra);
            } 
		}
    }
    private bool _Extra;
    
    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
    public int Id
    {
        get
		{
            return _Id;
		}

        set
		{
		    if(_Id != value)
		    {
                _Id = value;
                GDEDataManager.SetInt(_key, IdKey, _Id);
            } 
		}
    }
    private int _Id;
    
    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
    public int Cost
    {
        get
		{
            return _Cost;
		}

        set
		{
		    if(_Cost != value)
		    {
                _Cost = value;
                GDEDataManager.SetInt(_key, CostKey, _Cost);
            } 
		}
    }
    private int _Cost;
    
    /// <summary>
    /// READ-ONLY: Modify at your own risk!
    /// </summary>
    public float RewardValue
    {
        get
		{
            return _RewardValue;
		}

        set
		{
		    // Exact float comparison: assigning 1.5f over 1.5f skips the write, but any tiny
		    // difference is written. NaN never equals itself, so assigning NaN writes on every
		    // call.
		    if(_RewardValue != value)
		    {
                _RewardValue = value;
                GDEDataManager.SetFloat(_key, RewardValueKey, _RewardValue);
            } 
		}
    }
    private float _RewardValue;
    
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
    public string RewardKind
    {
        get
		{
            return _RewardKind;
		}

        set
		{
		    if(_RewardKind != value)
		    {
                _RewardKind = value;
                GDEDataManager.SetString(_key, RewardKindKey, _RewardKind);
            } 
		}
    }
    private string _RewardKind;
    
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
        // Built fresh on each call, with the schema tag first and then one merge per field.
        var dict = new Dictionary<string, object>();
        dict.Add("_gdeSchema", "revBirds");
        dict.Merge(true,Extra.ToGDEDict(ExtraKey));
        dict.Merge(true,Id.ToGDEDict(IdKey));
        dict.Merge(true,Cost.ToGDEDict(CostKey));
        dict.Merge(true,RewardValue.ToGDEDict(RewardValueKey));
        dict.Merge(true,Name.ToGDEDict(NameKey));
        dict.Merge(true,Description.ToGDEDict(DescriptionKey));
        dict.Merge(true,RewardKind.ToGDEDict(RewardKindKey));
        dict.Merge(true,Graphic.ToGDEDict(GraphicKey));
        return dict;
    }

    public override void UpdateCustomItems(bool rebuildKeyList)
    {
    }

    public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
    {
        _key = dataKey;
        if (dict == null)
        {
            LoadFromSavedData(dataKey);
            return;
        }
        // TryGet results go straight into the backing fields and bypass the setters, so this pass
        // writes nothing to the manager.
        dict.TryGetBool(ExtraKey, out _Extra);
        dict.TryGetInt(IdKey, out _Id);
        dict.TryGetInt(CostKey, out _Cost);
        dict.TryGetFloat(RewardValueKey, out _RewardValue);
        dict.TryGetString(NameKey, out _Name);
        dict.TryGetString(DescriptionKey, out _Description);
        dict.TryGetString(RewardKindKey, out _RewardKind);
        dict.TryGetString(GraphicKey, out _Graphic);
        // The saved-data pass then asks the manager for each field, handing it the dictionary
        // value just read, and keeps what the manager returns.
        LoadFromSavedData(dataKey);
    }

    public override void LoadFromSavedData(string dataKey)
    {
        _key = dataKey;
        _Extra = GDEDataManager.GetBool(_key, ExtraKey, _Extra);
        _Id = GDEDataManager.GetInt(_key, IdKey, _Id);
        _Cost = GDEDataManager.GetInt(_key, CostKey, _Cost);
        // Uses GetFloat with the current RewardValue passed in, matching the SetFloat that the
        // setter uses.
        _RewardValue = GDEDataManager.GetFloat(_key, RewardValueKey, _RewardValue);
        _Name = GDEDataManager.GetString(_key, NameKey, _Name);
        _Description = GDEDataManager.GetString(_key, DescriptionKey, _Description);
        _RewardKind = GDEDataManager.GetString(_key, RewardKindKey, _RewardKind);
        _Graphic = GDEDataManager.GetString(_key, GraphicKey, _Graphic);
    }

    public GDErevBirdsData ShallowClone()
    {
        string key = System.Guid.NewGuid().ToString();
        // These setters run after registration under the new key. From a fresh object's false, 0,
        // 0f and null, only differing values are written: Cost 0 is skipped, while RewardValue
        // 2.5f is written.
        return new GDErevBirdsData(key)
        {
            Extra = this.Extra,
            Id = this.Id,
            Cost = this.Cost,
            RewardValue = this.RewardValue,
            Name = this.Name,
            Description = this.Description,
            RewardKind = this.RewardKind,
            Graphic = this.Graphic,
        };
    }

    /// <summary>
    /// Returns the shallow copy unchanged, since bool, int, float and string fields carry no nested
    /// data to duplicate.
    /// </summary>
    public GDErevBirdsData DeepClone()
    {
        GDErevBirdsData obj = ShallowClone();

        return obj;
    }

    public void Reset_Extra()
    {
        // The reset must come before the Get below so that the re-read sees the restored default.
        // The field is assigned through the out parameter rather than the setter, so the manager
        // is not written again.
        GDEDataManager.ResetToDefault(_key, ExtraKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetBool(ExtraKey, out _Extra);
    }
    public void Reset_Id()
    {
        GDEDataManager.ResetToDefault(_key, IdKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(IdKey, out _Id);
    }
    public void Reset_Cost()
    {
        GDEDataManager.ResetToDefault(_key, CostKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(CostKey, out _Cost);
    }
    public void Reset_RewardValue()
    {
        GDEDataManager.ResetToDefault(_key, RewardValueKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetFloat(RewardValueKey, out _RewardValue);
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
    public void Reset_RewardKind()
    {
        GDEDataManager.ResetToDefault(_key, RewardKindKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(RewardKindKey, out _RewardKind);
    }
    public void Reset_Graphic()
    {
        GDEDataManager.ResetToDefault(_key, GraphicKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(GraphicKey, out _Graphic);
    }

    /// <summary>
    /// Resets all eight keys, in an order unlike their declarations, before a single fetch.
    /// Reloading through LoadFromDict reuses its null fallback to saved data.
    /// </summary>
    public void ResetAll()
    {
        GDEDataManager.ResetToDefault(_key, IdKey);
        GDEDataManager.ResetToDefault(_key, NameKey);
        GDEDataManager.ResetToDefault(_key, DescriptionKey);
        GDEDataManager.ResetToDefault(_key, RewardKindKey);
        GDEDataManager.ResetToDefault(_key, RewardValueKey);
        GDEDataManager.ResetToDefault(_key, CostKey);
        GDEDataManager.ResetToDefault(_key, GraphicKey);
        GDEDataManager.ResetToDefault(_key, ExtraKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        LoadFromDict(_key, dict);
    }
}
}
