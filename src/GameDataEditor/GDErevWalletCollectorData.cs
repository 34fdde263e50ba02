/*
 * Mirrors one stored item of the "revWalletCollector" schema, which has four string fields, and
 * keeps it in step with GDEDataManager under the item's key. LoadFromDict fills the fields from a
 * given dictionary, and LoadFromSavedData then overlays them with the values the manager holds.
 * Each setter writes a changed value back to the manager. SaveToDict builds a fresh dictionary
 * tagged with the schema name. The reset methods restore manager defaults before refreshing the
 * cached fields.
 */
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
  public class GDErevWalletCollectorData : IGDEData
  {
    /// <summary>
    /// Storage names for the fields, used by the setters, SaveToDict, both loaders and the resets,
    /// so each field is read and written under one name.
    /// </summary>
    static private String NameKey = "Name";
    static private String DescriptionKey = "Description";
    static private String WalletSectionKey = "WalletSection";
    static private String GraphicKey = "Graphic";

    private String _Name;
    private String _Description;
    private String _WalletSection;
    private String _Graphic;

    public GDErevWalletCollectorData(string key) : base(key)
    {
      GDEDataManager.RegisterItem(this.SchemaName<GDErevWalletCollectorData>(), key);
    }

    public String Name
    {
      get { return _Name; }
      // Writes through only on a change; string comparison is by content, so assigning "Coin" over
      // an equal "Coin" stores nothing.
      set { if (_Name != value) { _Name = value; GDEDataManager.SetString(this._key, NameKey, _Name); } }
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

    public override Dictionary<string, object> SaveToDict()
    {
      Dictionary<string, object> dict = new Dictionary<string, object>()
      {
        { "_gdeSchema", "revWalletCollector" },
      };

      dict.Merge(true, Name.ToGDEDict(NameKey));
      dict.Merge(true, Description.ToGDEDict(DescriptionKey));
      dict.Merge(true, WalletSection.ToGDEDict(WalletSectionKey));
      dict.Merge(true, Graphic.ToGDEDict(GraphicKey));
      return dict;
    }

    public override void UpdateCustomItems(bool rebuildKeyList)
    {

    }

    /// <summary>
    /// A null dictionary goes straight to saved data. Otherwise the TryGet calls fill the fields,
    /// and LoadFromSavedData then passes those values as defaults, so a saved value for the key
    /// takes precedence over the dictionary value.
    /// </summary>
    public override void LoadFromDict(string dataKey, Dictionary<string, object> dict = null)
    {
      _key = dataKey;
      if (dict == null) { LoadFromSavedData(dataKey); return; }

      dict.TryGetString(NameKey, out _Name);
      dict.TryGetString(DescriptionKey, out _Description);
      dict.TryGetString(WalletSectionKey, out _WalletSection);
      dict.TryGetString(GraphicKey, out _Graphic);

      LoadFromSavedData(dataKey);
    }

    public override void LoadFromSavedData(string dataKey)
    {
      _key = dataKey;
      _Name = GDEDataManager.GetString(this._key, NameKey, _Name);
      _Description = GDEDataManager.GetString(this._key, DescriptionKey, _Description);
      _WalletSection = GDEDataManager.GetString(this._key, WalletSectionKey, _WalletSection);
      _Graphic = GDEDataManager.GetString(this._key, GraphicKey, _Graphic);
    }

    /// <summary>
    /// The new GUID key is registered by the constructor. The initializer then runs each setter
    /// against the clone's null fields, so only non-null values are written under that key.
    /// </summary>
    public GDErevWalletCollectorData ShallowClone()
    {
      var key = Guid.NewGuid().ToString();
      var clone = new GDErevWalletCollectorData(key)
      {
        Name = Name,
        Description = Description,
        WalletSection = WalletSection,
        Graphic = Graphic,

      };

      return clone;
    }

    public GDErevWalletCollectorData DeepClone()
    {
      var clone = ShallowClone();


      return clone;
    }

    /// <summary>
    /// Resets the stored value first, then reads the item's dictionary back so the cached field
    /// matches the reset value; the other fields are untouched.
    /// </summary>
    public void Reset_Name()
    {
      GDEDataManager.ResetToDefault(this._key, NameKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(NameKey, out _Name);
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
    /// Resets every field's key, then runs one LoadFromDict pass to refresh all cached fields at
    /// once.
    /// </summary>
    public void ResetAll()
    {
      GDEDataManager.ResetToDefault(this._key, NameKey);
      GDEDataManager.ResetToDefault(this._key, DescriptionKey);
      GDEDataManager.ResetToDefault(this._key, WalletSectionKey);
      GDEDataManager.ResetToDefault(this._key, GraphicKey);

      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      LoadFromDict(_key, dataDict);
    }
  }
}
