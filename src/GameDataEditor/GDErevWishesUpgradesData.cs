/*
 * Mirrors one stored item of the "revWishesUpgrades" schema: two flags, an integer and five
 * strings, cached in fields and kept in step with GDEDataManager under the item's key.
 * LoadFromDict fills the fields from a given dictionary, and LoadFromSavedData then overlays them
 * with the manager's values, using each field's current value as the default. Setters write
 * changes through with the matching SetBool, SetInt or SetString call. SaveToDict turns the
 * current values into a dictionary tagged with the schema name. Clones take a new GUID key, and
 * resets restore manager defaults before refreshing the fields.
 */
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
  public class GDErevWishesUpgradesData : IGDEData
  {
    /// <summary>
    /// Storage names for the fields, shared by the setters, SaveToDict, both loaders and the reset
    /// methods, so each field is read and written under one name.
    /// </summary>
    static private String ReloadLoveKey = "ReloadLove";
    static private String AchievmentKey = "Achievment";
    static private String IdKey = "Id";
    static private String NameKey = "Name";
    static private String CostKey = "Cost";
    static private String DescriptionKey = "Description";
    static private String WalletSectionKey = "WalletSection";
    static private String GraphicKey = "Graphic";

    /// <summary>
    /// Cached values start as false, 0 and null until a load or a setter fills them.
    /// </summary>
    private Boolean _ReloadLove;
    private Boolean _Achievment;
    private Int32 _Id;
    private String _Name;
    private String _Cost;
    private String _Description;
    private String _WalletSection;
    private String _Graphic;

    public GDErevWishesUpgradesData(string key) : base(key)
    {
      GDEDataManager.RegisterItem(this.SchemaName<GDErevWishesUpgradesData>(), key);
    }

    public Boolean ReloadLove
    {
      get { return _ReloadLove; }
      // Only a change is written through: on a fresh object, setting ReloadLove to false leaves
      // the manager untouched, because false is already the field's value.
      set { if (_ReloadLove != value) { _ReloadLove = value; GDEDataManager.SetBool(this._key, ReloadLoveKey, _ReloadLove); } }
    }

    public Boolean Achievment
    {
      get { return _Achievment; }
      set { if (_Achievment != value) { _Achievment = value; GDEDataManager.SetBool(this._key, AchievmentKey, _Achievment); } }
    }

    public Int32 Id
    {
      get { return _Id; }
      set { if (_Id != value) { _Id = value; GDEDataManager.SetInt(this._key, IdKey, _Id); } }
    }

    public String Name
    {
      get { return _Name; }
      set { if (_Name != value) { _Name = value; GDEDataManager.SetString(this._key, NameKey, _Name); } }
    }

    public String Cost
    {
      get { return _Cost; }
      set { if (_Cost != value) { _Cost = value; GDEDataManager.SetString(this._key, CostKey, _Cost); } }
    }

    public String Description
    {
      get { return _Description; }
      set { if (_Description != value) { _Description = value; GDEDataManager.SetString(this._key, DescriptionKey, _Description); } }
    }

    public String WalletSection
    {
      get { return _WalletSection; }
      set { if (_WalletSection != value) { _WalletSection = value; GDEDataManager.SetString(this._key, WalletSectionKey, _WalletSection); } }
    }

    public String Graphic
    {
      get { return _Graphic; }
      set { if (_Graphic != value) { _Graphic = value; GDEDataManager.SetString(this._key, GraphicKey, _Graphic); } }
    }

    /// <summary>
    /// Starts with the "_gdeSchema" entry naming the schema, then merges in one entry per field,
    /// built by ToGDEDict from the property values.
    /// </summary>
    public override Dictionary<string, object> SaveToDict()
    {
      Dictionary<string, object> dict = new Dictionary<string, object>()
      {
        { "_gdeSchema", "revWishesUpgrades" },
      };

      dict.Merge(true, ReloadLove.ToGDEDict(ReloadLoveKey));
      dict.Merge(true, Achievment.ToGDEDict(AchievmentKey));
      dict.Merge(true, Id.ToGDEDict(IdKey));
      dict.Merge(true, Name.ToGDEDict(NameKey));
      dict.Merge(true, Cost.ToGDEDict(CostKey));
      dict.Merge(true, Description.ToGDEDict(DescriptionKey));
      dict.Merge(true, WalletSection.ToGDEDict(WalletSectionKey));
      dict.Merge(true, Graphic.ToGDEDict(GraphicKey));
      return dict;
    }

    public override void UpdateCustomItems(bool rebuildKeyList)
    {

    }

    /// <summary>
    /// _key is set first because LoadFromSavedData and the setters address the manager through it.
    /// With a null dictionary only saved data is read; otherwise the TryGet results become the
    /// defaults for the saved-data read.
    /// </summary>
    public override void LoadFromDict(string dataKey, Dictionary<string, object> dict = null)
    {
      _key = dataKey;
      if (dict == null) { LoadFromSavedData(dataKey); return; }

      dict.TryGetBool(ReloadLoveKey, out _ReloadLove);
      dict.TryGetBool(AchievmentKey, out _Achievment);
      dict.TryGetInt(IdKey, out _Id);
      dict.TryGetString(NameKey, out _Name);
      dict.TryGetString(CostKey, out _Cost);
      dict.TryGetString(DescriptionKey, out _Description);
      dict.TryGetString(WalletSectionKey, out _WalletSection);
      dict.TryGetString(GraphicKey, out _Graphic);

      LoadFromSavedData(dataKey);
    }

    /// <summary>
    /// Each Get call passes the field's current value as the default, so a field with nothing saved
    /// can keep what LoadFromDict or an earlier load put there.
    /// </summary>
    public override void LoadFromSavedData(string dataKey)
    {
      _key = dataKey;
      _ReloadLove = GDEDataManager.GetBool(this._key, ReloadLoveKey, _ReloadLove);
      _Achievment = GDEDataManager.GetBool(this._key, AchievmentKey, _Achievment);
      _Id = GDEDataManager.GetInt(this._key, IdKey, _Id);
      _Name = GDEDataManager.GetString(this._key, NameKey, _Name);
      _Cost = GDEDataManager.GetString(this._key, CostKey, _Cost);
      _Description = GDEDataManager.GetString(this._key, DescriptionKey, _Description);
      _WalletSection = GDEDataManager.GetString(this._key, WalletSectionKey, _WalletSection);
      _Graphic = GDEDataManager.GetString(this._key, GraphicKey, _Graphic);
    }

    /// <summary>
    /// The new GUID key makes the copy a separate registered item. Because setters skip unchanged
    /// values, fields equal to false, 0 or null are not written under that key: Id 0 is skipped,
    /// while Id 7 is stored.
    /// </summary>
    public GDErevWishesUpgradesData ShallowClone()
    {
      var key = Guid.NewGuid().ToString();
      var clone = new GDErevWishesUpgradesData(key)
      {
        ReloadLove = ReloadLove,
        Achievment = Achievment,
        Id = Id,
        Name = Name,
        Cost = Cost,
        Description = Description,
        WalletSection = WalletSection,
        Graphic = Graphic,

      };

      return clone;
    }

    /// <summary>
    /// All fields are bool, int or string, with no nested items to copy, so the deep copy is the
    /// shallow copy.
    /// </summary>
    public GDErevWishesUpgradesData DeepClone()
    {
      var clone = ShallowClone();


      return clone;
    }

    /// <summary>
    /// Each single-field reset resets one key, fetches the item's dictionary and reads back only
    /// that field, leaving the other cached fields as they were.
    /// </summary>
    public void Reset_ReloadLove()
    {
      GDEDataManager.ResetToDefault(this._key, ReloadLoveKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetBool(ReloadLoveKey, out _ReloadLove);
    }
    public void Reset_Achievment()
    {
      GDEDataManager.ResetToDefault(this._key, AchievmentKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetBool(AchievmentKey, out _Achievment);
    }
    public void Reset_Id()
    {
      GDEDataManager.ResetToDefault(this._key, IdKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetInt(IdKey, out _Id);
    }
    public void Reset_Name()
    {
      GDEDataManager.ResetToDefault(this._key, NameKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(NameKey, out _Name);
    }
    public void Reset_Cost()
    {
      GDEDataManager.ResetToDefault(this._key, CostKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(CostKey, out _Cost);
    }
    public void Reset_Description()
    {
      GDEDataManager.ResetToDefault(this._key, DescriptionKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(DescriptionKey, out _Description);
    }
    public void Reset_WalletSection()
    {
      GDEDataManager.ResetToDefault(this._key, WalletSectionKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(WalletSectionKey, out _WalletSection);
    }
    public void Reset_Graphic()
    {
      GDEDataManager.ResetToDefault(this._key, GraphicKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(GraphicKey, out _Graphic);
    }


    /// <summary>
    /// Resets all eight keys, then LoadFromDict reads the fetched dictionary and overlays saved
    /// data, refreshing every cached field in one pass.
    /// </summary>
    public void ResetAll()
    {
      GDEDataManager.ResetToDefault(this._key, IdKey);
      GDEDataManager.ResetToDefault(this._key, NameKey);
      GDEDataManager.ResetToDefault(this._key, CostKey);
      GDEDataManager.ResetToDefault(this._key, DescriptionKey);
      GDEDataManager.ResetToDefault(this._key, WalletSectionKey);
      GDEDataManager.ResetToDefault(this._key, GraphicKey);
      GDEDataManager.ResetToDefault(this._key, ReloadLoveKey);
      GDEDataManager.ResetToDefault(this._key, AchievmentKey);

      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      LoadFromDict(_key, dataDict);
    }
  }
}
