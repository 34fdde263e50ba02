/*
 * Mirrors one stored item of the "shop" schema: two flags and seven strings, cached in fields and
 * kept in step with GDEDataManager under the item's key. LoadFromDict fills the fields from a
 * given dictionary, and LoadFromSavedData then overlays them with the manager's values. Setters
 * send each change straight back, and SaveToDict turns the current values into a dictionary tagged
 * with the schema name. Cost, Currency and Bonus are held as plain strings, and this type does no
 * parsing of them. Clones take a new GUID key, and resets restore manager defaults before
 * refreshing the fields.
 */
using System;
using System.Collections.Generic;

namespace GameDataEditor
{
  public class GDEshopData : IGDEData
  {
    /// <summary>
    /// Storage names for the fields, shared by the setters, SaveToDict, both loaders and the reset
    /// methods, so each field is read and written under one name.
    /// </summary>
    static private String AgainKey = "Again";
    static private String ActiveKey = "Active";
    static private String NameKey = "Name";
    static private String CategoryKey = "Category";
    static private String CostKey = "Cost";
    static private String CurrencyKey = "Currency";
    static private String BonusKey = "Bonus";
    static private String BonusStringKey = "BonusString";
    static private String GraphicKey = "Graphic";

    private Boolean _Again;
    private Boolean _Active;
    private String _Name;
    private String _Category;
    private String _Cost;
    private String _Currency;
    private String _Bonus;
    private String _BonusString;
    private String _Graphic;

    /// <summary>
    /// The base constructor receives the key, and RegisterItem then records it under this type's
    /// schema name; ShallowClone relies on this to register its new key.
    /// </summary>
    public GDEshopData(string key) : base(key)
    {
      GDEDataManager.RegisterItem(this.SchemaName<GDEshopData>(), key);
    }

    public Boolean Again
    {
      get { return _Again; }
      // Write-through happens only on a change, so setting Again to false on a fresh object stores
      // nothing.
      set { if (_Again != value) { _Again = value; GDEDataManager.SetBool(this._key, AgainKey, _Again); } }
    }

    public Boolean Active
    {
      get { return _Active; }
      set { if (_Active != value) { _Active = value; GDEDataManager.SetBool(this._key, ActiveKey, _Active); } }
    }

    public String Name
    {
      get { return _Name; }
      set { if (_Name != value) { _Name = value; GDEDataManager.SetString(this._key, NameKey, _Name); } }
    }

    public String Category
    {
      get { return _Category; }
      set { if (_Category != value) { _Category = value; GDEDataManager.SetString(this._key, CategoryKey, _Category); } }
    }

    public String Cost
    {
      get { return _Cost; }
      // Cost is compared as text, so "10" and "10.0" count as different and both trigger a write,
      // while assigning "10" again does not.
      set { if (_Cost != value) { _Cost = value; GDEDataManager.SetString(this._key, CostKey, _Cost); } }
    }

    public String Currency
    {
      get { return _Currency; }
      set { if (_Currency != value) { _Currency = value; GDEDataManager.SetString(this._key, CurrencyKey, _Currency); } }
    }

    public String Bonus
    {
      get { return _Bonus; }
      set { if (_Bonus != value) { _Bonus = value; GDEDataManager.SetString(this._key, BonusKey, _Bonus); } }
    }

    public String BonusString
    {
      get { return _BonusString; }
      set { if (_BonusString != value) { _BonusString = value; GDEDataManager.SetString(this._key, BonusStringKey, _BonusString); } }
    }

    public String Graphic
    {
      get { return _Graphic; }
      set { if (_Graphic != value) { _Graphic = value; GDEDataManager.SetString(this._key, GraphicKey, _Graphic); } }
    }

    /// <summary>
    /// The result holds the schema marker plus one merged entry for each of the nine fields, taken
    /// from the cached properties rather than from the manager.
    /// </summary>
    public override Dictionary<string, object> SaveToDict()
    {
      Dictionary<string, object> dict = new Dictionary<string, object>()
      {
        { "_gdeSchema", "shop" },
      };

      dict.Merge(true, Again.ToGDEDict(AgainKey));
      dict.Merge(true, Active.ToGDEDict(ActiveKey));
      dict.Merge(true, Name.ToGDEDict(NameKey));
      dict.Merge(true, Category.ToGDEDict(CategoryKey));
      dict.Merge(true, Cost.ToGDEDict(CostKey));
      dict.Merge(true, Currency.ToGDEDict(CurrencyKey));
      dict.Merge(true, Bonus.ToGDEDict(BonusKey));
      dict.Merge(true, BonusString.ToGDEDict(BonusStringKey));
      dict.Merge(true, Graphic.ToGDEDict(GraphicKey));
      return dict;
    }

    /// <summary>
    /// The body is empty, so calling this changes nothing whatever rebuildKeyList is.
    /// </summary>
    public override void UpdateCustomItems(bool rebuildKeyList)
    {

    }

    /// <summary>
    /// Example: with Name "Sword" in the dictionary and "Shield" saved for this key, _Name ends as
    /// "Shield"; if the manager hands back the passed default, it stays "Sword".
    /// </summary>
    public override void LoadFromDict(string dataKey, Dictionary<string, object> dict = null)
    {
      _key = dataKey;
      if (dict == null) { LoadFromSavedData(dataKey); return; }

      dict.TryGetBool(AgainKey, out _Again);
      dict.TryGetBool(ActiveKey, out _Active);
      dict.TryGetString(NameKey, out _Name);
      dict.TryGetString(CategoryKey, out _Category);
      dict.TryGetString(CostKey, out _Cost);
      dict.TryGetString(CurrencyKey, out _Currency);
      dict.TryGetString(BonusKey, out _Bonus);
      dict.TryGetString(BonusStringKey, out _BonusString);
      dict.TryGetString(GraphicKey, out _Graphic);

      LoadFromSavedData(dataKey);
    }

    /// <summary>
    /// Sets _key itself because it is also the path taken directly when LoadFromDict gets no
    /// dictionary.
    /// </summary>
    public override void LoadFromSavedData(string dataKey)
    {
      _key = dataKey;
      _Again = GDEDataManager.GetBool(this._key, AgainKey, _Again);
      _Active = GDEDataManager.GetBool(this._key, ActiveKey, _Active);
      _Name = GDEDataManager.GetString(this._key, NameKey, _Name);
      _Category = GDEDataManager.GetString(this._key, CategoryKey, _Category);
      _Cost = GDEDataManager.GetString(this._key, CostKey, _Cost);
      _Currency = GDEDataManager.GetString(this._key, CurrencyKey, _Currency);
      _Bonus = GDEDataManager.GetString(this._key, BonusKey, _Bonus);
      _BonusString = GDEDataManager.GetString(this._key, BonusStringKey, _BonusString);
      _Graphic = GDEDataManager.GetString(this._key, GraphicKey, _Graphic);
    }

    /// <summary>
    /// The copy shares no key with this item, so later setters on either object write to separate
    /// entries. Active true is stored under the new key, while Again false is not written because
    /// it equals the clone's starting value.
    /// </summary>
    public GDEshopData ShallowClone()
    {
      var key = Guid.NewGuid().ToString();
      var clone = new GDEshopData(key)
      {
        Again = Again,
        Active = Active,
        Name = Name,
        Category = Category,
        Cost = Cost,
        Currency = Currency,
        Bonus = Bonus,
        BonusString = BonusString,
        Graphic = Graphic,

      };

      return clone;
    }

    /// <summary>
    /// Only bool and string fields exist, so the deep copy is the shallow copy.
    /// </summary>
    public GDEshopData DeepClone()
    {
      var clone = ShallowClone();


      return clone;
    }

    /// <summary>
    /// Each single-field reset resets one key, fetches the item's dictionary and reads back only
    /// that field, leaving the other cached fields as they were.
    /// </summary>
    public void Reset_Again()
    {
      GDEDataManager.ResetToDefault(this._key, AgainKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetBool(AgainKey, out _Again);
    }
    public void Reset_Active()
    {
      GDEDataManager.ResetToDefault(this._key, ActiveKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetBool(ActiveKey, out _Active);
    }
    public void Reset_Name()
    {
      GDEDataManager.ResetToDefault(this._key, NameKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(NameKey, out _Name);
    }
    public void Reset_Category()
    {
      GDEDataManager.ResetToDefault(this._key, CategoryKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(CategoryKey, out _Category);
    }
    public void Reset_Cost()
    {
      GDEDataManager.ResetToDefault(this._key, CostKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(CostKey, out _Cost);
    }
    public void Reset_Currency()
    {
      GDEDataManager.ResetToDefault(this._key, CurrencyKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(CurrencyKey, out _Currency);
    }
    public void Reset_Bonus()
    {
      GDEDataManager.ResetToDefault(this._key, BonusKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(BonusKey, out _Bonus);
    }
    public void Reset_BonusString()
    {
      GDEDataManager.ResetToDefault(this._key, BonusStringKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(BonusStringKey, out _BonusString);
    }
    public void Reset_Graphic()
    {
      GDEDataManager.ResetToDefault(this._key, GraphicKey);
      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      dataDict.TryGetString(GraphicKey, out _Graphic);
    }


    /// <summary>
    /// Covers all nine keys, so the LoadFromDict call at the end refreshes every cached field; a
    /// field added to the class needs its key reset here as well.
    /// </summary>
    public void ResetAll()
    {
      GDEDataManager.ResetToDefault(this._key, NameKey);
      GDEDataManager.ResetToDefault(this._key, CategoryKey);
      GDEDataManager.ResetToDefault(this._key, CostKey);
      GDEDataManager.ResetToDefault(this._key, CurrencyKey);
      GDEDataManager.ResetToDefault(this._key, AgainKey);
      GDEDataManager.ResetToDefault(this._key, BonusKey);
      GDEDataManager.ResetToDefault(this._key, BonusStringKey);
      GDEDataManager.ResetToDefault(this._key, GraphicKey);
      GDEDataManager.ResetToDefault(this._key, ActiveKey);

      Dictionary<string, System.Object> dataDict;
      GDEDataManager.Get(_key, out dataDict);
      LoadFromDict(_key, dataDict);
    }
  }
}
