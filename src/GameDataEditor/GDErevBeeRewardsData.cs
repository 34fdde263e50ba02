/*
 * Wraps one "revBeeRewards" record as two ints and three strings kept in step with GDEDataManager
 * under the item's key. Setters write through to the manager only when a value changes.
 * LoadFromDict reads a supplied dictionary and then refreshes from saved data, while
 * LoadFromSavedData reads from the manager alone. SaveToDict emits a schema-tagged dictionary, the
 * Reset methods restore defaults and re-read, and ShallowClone copies the values under a new GUID
 * key.
 */
using System.Collections.Generic;
using GameDataEditor;

namespace GameDataEditor
{
public class GDErevBeeRewardsData : IGDEData
{

    /// <summary>
    /// Registers the key under this type's schema name right after the base constructor runs, and
    /// this happens for each clone as well.
    /// </summary>
    public GDErevBeeRewardsData(string key)
    : base(key)
    {
        GDEDataManager.RegisterItem(this.SchemaName(), key);
    }

    /// <summary>
    /// The setters, loaders, resets and SaveToDict all share these field keys, so editing one
    /// changes where that field is stored on every path.
    /// </summary>
    static private string IdKey = "Id";
    static private string UnlockKey = "Unlock";
    static private string NameKey = "Name";
    static private string CategoryKey = "Category";
    static private string DescriptionKey = "Description";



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
		    // Plain int comparison: assigning 5 when Id is already 5 skips the manager write.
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
    public int Unlock
    {
        get
		{
            return _Unlock;
		}

        set
		{
		    if(_Unlock != value)
		    {
                _Unlock = value;
                GDEDataManager.SetInt(_key, UnlockKey, _Unlock);
            } 
		}
    }
    private int _Unlock;
    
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
    /// READ-ONLY: Modifying this dictionary does not change the underlying data
    /// </summary>
    public override Dictionary<string, object> SaveToDict()
    {
        // Built fresh on each call from the current fields, with the schema tag first and then one
        // merged entry per field key.
        var dict = new Dictionary<string, object>();
        dict.Add("_gdeSchema", "revBeeRewards");
        dict.Merge(true,Id.ToGDEDict(IdKey));
        dict.Merge(true,Unlock.ToGDEDict(UnlockKey));
        dict.Merge(true,Name.ToGDEDict(NameKey));
        dict.Merge(true,Category.ToGDEDict(CategoryKey));
        dict.Merge(true,Description.ToGDEDict(DescriptionKey));
        return dict;
    }

    public override void UpdateCustomItems(bool rebuildKeyList)
    {
    }

    public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
    {
        _key = dataKey;
        // A null dictionary skips the TryGet pass, so fields keep their current values and only
        // saved data is consulted.
        if (dict == null)
        {
            LoadFromSavedData(dataKey);
            return;
        }
        dict.TryGetInt(IdKey, out _Id);
        dict.TryGetInt(UnlockKey, out _Unlock);
        dict.TryGetString(NameKey, out _Name);
        dict.TryGetString(CategoryKey, out _Category);
        dict.TryGetString(DescriptionKey, out _Description);
        // Saved data is read after the dictionary, with each dictionary value passed to the
        // manager's getter, and the field ends up holding whatever the getter returns.
        LoadFromSavedData(dataKey);
    }

    public override void LoadFromSavedData(string dataKey)
    {
        _key = dataKey;
        _Id = GDEDataManager.GetInt(_key, IdKey, _Id);
        _Unlock = GDEDataManager.GetInt(_key, UnlockKey, _Unlock);
        _Name = GDEDataManager.GetString(_key, NameKey, _Name);
        _Category = GDEDataManager.GetString(_key, CategoryKey, _Category);
        _Description = GDEDataManager.GetString(_key, DescriptionKey, _Description);
    }

    public GDErevBeeRewardsData ShallowClone()
    {
        // The fresh GUID key keeps the copy's setter writes off the original's entry. A new object
        // starts at 0 and null, so the initializer below writes only values that differ: Id 0 is
        // skipped, but Id 7 is written.
        string key = System.Guid.NewGuid().ToString();
        return new GDErevBeeRewardsData(key)
        {
            Id = this.Id,
            Unlock = this.Unlock,
            Name = this.Name,
            Category = this.Category,
            Description = this.Description,
        };
    }

    /// <summary>
    /// Returns the ShallowClone result unchanged, since ints and strings need no further copying.
    /// </summary>
    public GDErevBeeRewardsData DeepClone()
    {
        GDErevBeeRewardsData obj = ShallowClone();

        return obj;
    }

    public void Reset_Id()
    {
        // Resets the value in the manager first, then fetches the item's dictionary and reads the
        // field from it. The field is set directly, so the setter does not write again.
        GDEDataManager.ResetToDefault(_key, IdKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(IdKey, out _Id);
    }
    public void Reset_Unlock()
    {
        GDEDataManager.ResetToDefault(_key, UnlockKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetInt(UnlockKey, out _Unlock);
    }
    public void Reset_Name()
    {
        GDEDataManager.ResetToDefault(_key, NameKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(NameKey, out _Name);
    }
    public void Reset_Category()
    {
        GDEDataManager.ResetToDefault(_key, CategoryKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(CategoryKey, out _Category);
    }
    public void Reset_Description()
    {
        GDEDataManager.ResetToDefault(_key, DescriptionKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        dict.TryGetString(DescriptionKey, out _Description);
    }

    public void ResetAll()
    {
        GDEDataManager.ResetToDefault(_key, IdKey);
        GDEDataManager.ResetToDefault(_key, NameKey);
        GDEDataManager.ResetToDefault(_key, UnlockKey);
        GDEDataManager.ResetToDefault(_key, CategoryKey);
        GDEDataManager.ResetToDefault(_key, DescriptionKey);
        Dictionary<string, object> dict;
        GDEDataManager.Get(_key, out dict);
        // Reloads through LoadFromDict, whose null branch falls back to saved data if Get returns
        // no dictionary.
        LoadFromDict(_key, dict);
    }
}
}
