/*
 * Defines five item classes that share one pattern: each keeps a few int and string fields and
 * mirrors every field into GDEDataManager under the item's key. The constructor registers the item
 * by schema name and key. Property setters write a value through only when it changes. SaveToDict
 * turns the fields into a tagged dictionary, and LoadFromDict and LoadFromSavedData fill them back
 * in. The clone methods build a new item under a fresh Guid key. The reset methods ask
 * GDEDataManager to restore defaults and then re-read the affected fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// Item of schema "revCitymapRewards" with two int fields (Id, Unlock) and three string fields
    /// (Name, Category, Description); each field also lives in GDEDataManager under this item's
    /// _key plus the field's key constant.
    /// </summary>
    public class GDErevCitymapRewardsData : IGDEData
    {
        /// <summary>
        /// Backing fields are written directly by the load and reset paths, which skips the setters
        /// and so sends nothing back to GDEDataManager; only the public setters store values.
        /// </summary>
        private int _Id;
        private int _Unlock;
        private string _Name;
        private string _Category;
        private string _Description;

        /// <summary>
        /// The base constructor receives the key before registration runs, and RegisterItem pairs
        /// this key with the name that SchemaName() returns for this instance.
        /// </summary>
        public GDErevCitymapRewardsData( string key ) : base( key )
        {
            // Runs for every construction, including the new items made by ShallowClone, so each
            // clone is registered under its own fresh key.
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        /// <summary>
        /// Reading returns the cached field with no manager call; writing stores through
        /// GDEDataManager.SetInt only on change.
        /// </summary>
        public int Id
        {
            set
            {
                // The inequality guard skips the store when nothing changes: setting Id to 7 when
                // _Id is already 7 makes no SetInt call, while 7 to 8 makes exactly one.
                if ( _Id != value )
                {
                    _Id = value;
                    // The field is assigned before SetInt, so the stored value and the cached
                    // value agree once the setter returns normally.
                    GDEDataManager.SetInt( _key, IdKey, _Id );
                }
            }

            get { return _Id; }
        }

        public int Unlock
        {
            set
            {
                if ( _Unlock != value )
                {
                    _Unlock = value;
                    GDEDataManager.SetInt( _key, UnlockKey, _Unlock );
                }
            }

            get { return _Unlock; }
        }

        /// <summary>
        /// String comparison with != is by value in C#, so assigning an equal but separate string
        /// instance does not trigger a store, while changing null to "" or "" to null does.
        /// </summary>
        public string Name
        {
            set
            {
                if ( _Name != value )
                {
                    _Name = value;
                    GDEDataManager.SetString( _key, NameKey, _Name );
                }
            }

            get { return _Name; }
        }

        public string Category
        {
            set
            {
                if ( _Category != value )
                {
                    _Category = value;
                    GDEDataManager.SetString( _key, CategoryKey, _Category );
                }
            }

            get { return _Category; }
        }

        public string Description
        {
            set
            {
                if ( _Description != value )
                {
                    _Description = value;
                    GDEDataManager.SetString( _key, DescriptionKey, _Description );
                }
            }

            get { return _Description; }
        }


        /// <summary>
        /// Builds a fresh dictionary for this item: a "_gdeSchema" marker plus one contribution per
        /// field, each produced by ToGDEDict under the field's key constant and merged in.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();

            // set an entry so we can identify this dictionary as a gde data later
            dict.Add("_gdeSchema", "revCitymapRewards");

            // The fields are serialized through the public getters in declaration order; each
            // Merge call passes true, and the marker added above is already in the dictionary when
            // the merges start.
            dict.Merge(true, Id.ToGDEDict(IdKey));
            dict.Merge(true, Unlock.ToGDEDict(UnlockKey));
            dict.Merge(true, Name.ToGDEDict(NameKey));
            dict.Merge(true, Category.ToGDEDict(CategoryKey));
            dict.Merge(true, Description.ToGDEDict(DescriptionKey));

            return dict;
        }

        /// <summary>
        /// Left empty; this class holds only int and string fields.
        /// </summary>
        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }

        /// <summary>
        /// Loading runs in two stages: values from the supplied dictionary first, then
        /// LoadFromSavedData, which receives those values as the third argument of each GetInt or
        /// GetString call.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;

            // With a null dictionary the first stage is skipped, so the fields keep what they
            // already held before LoadFromSavedData runs.
            if ( dict == null ) {
                LoadFromSavedData( dataKey );
            } else {
                // Because these are out parameters, C# requires TryGetInt and TryGetString to
                // assign the field before returning normally. Every field is therefore overwritten
                // here, even when its key is absent from dict.
                dict.TryGetInt( IdKey, out _Id );
                dict.TryGetInt( UnlockKey, out _Unlock );
                dict.TryGetString( NameKey, out _Name );
                dict.TryGetString( CategoryKey, out _Category );
                dict.TryGetString( DescriptionKey, out _Description );

                // Called in both branches, so _key and every field pass through GDEDataManager at
                // the end of any LoadFromDict call.
                LoadFromSavedData( dataKey );
            }
        }

        /// <summary>
        /// Sets _key first because every Get call below uses it; each field's current value goes in
        /// as the third argument and the returned value replaces the field.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;

            // The order of these reads does not matter; each one touches only its own field and
            // key.
            _Id = GDEDataManager.GetInt( _key, IdKey, _Id );
            _Unlock = GDEDataManager.GetInt( _key, UnlockKey, _Unlock );
            _Name = GDEDataManager.GetString( _key, NameKey, _Name );
            _Category = GDEDataManager.GetString( _key, CategoryKey, _Category );
            _Description = GDEDataManager.GetString( _key, DescriptionKey, _Description );
        }

        /// <summary>
        /// The copy gets a new random key rather than this item's key, so writes to the copy never
        /// land on the original's stored values.
        /// </summary>
        public GDErevCitymapRewardsData ShallowClone()
        {
            // Guid.NewGuid().ToString() yields the standard 36-character hyphenated form, for
            // example 8-4-4-4-12 hex digits, used here as the new item's key.
            string newKey = Guid.NewGuid().ToString();
            // The object initializer runs after the constructor, so each property setter sees the
            // new key. A new item starts with 0 and null fields, so, for example, an Id of 0 or a
            // null Name causes no store call, while an Id of 12 causes one SetInt.
            GDErevCitymapRewardsData newItem = new GDErevCitymapRewardsData( newKey ) {
                Id = this.Id,
                Unlock = this.Unlock,
                Name = this.Name,
                Category = this.Category,
                Description = this.Description,
            };

            // String fields end up referencing the same string instances as the original; C#
            // strings are immutable, so this sharing cannot let one item change the other's text.
            return newItem;
        }

        /// <summary>
        /// Returns the ShallowClone result unchanged; with only int and string fields there is no
        /// nested item for a deeper copy to visit.
        /// </summary>
        public GDErevCitymapRewardsData DeepClone()
        {
            GDErevCitymapRewardsData newItem = ShallowClone();

            return newItem;
        }

        /// <summary>
        /// Each Reset_ method follows the same three steps: restore the field's default in
        /// GDEDataManager, fetch the item's whole dictionary by _key, then read just that one field
        /// back into its backing field.
        /// </summary>
        public void Reset_Id()
        {
            GDEDataManager.ResetToDefault( _key, IdKey );
            // The out variable is declared inline; only the entry for IdKey is read from it, so
            // the other cached fields keep their current values.
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            // Writes _Id directly rather than through the setter, so the refreshed value is not
            // sent back to GDEDataManager.
            dict.TryGetInt( IdKey, out _Id );
        }
        public void Reset_Unlock()
        {
            GDEDataManager.ResetToDefault( _key, UnlockKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetInt( UnlockKey, out _Unlock );
        }
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault( _key, NameKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( NameKey, out _Name );
        }
        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( CategoryKey, out _Category );
        }
        public void Reset_Description()
        {
            GDEDataManager.ResetToDefault( _key, DescriptionKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( DescriptionKey, out _Description );
        }

        /// <summary>
        /// Resets the five keys, in an order different from declaration, then refreshes every field
        /// at once through LoadFromDict instead of five single-field reads.
        /// </summary>
        public void ResetAll()
        {
            // Each reset concerns one field key under this item; the five calls touch distinct
            // keys, so their order does not change the outcome.
            GDEDataManager.ResetToDefault( _key, IdKey );
            GDEDataManager.ResetToDefault( _key, NameKey );
            GDEDataManager.ResetToDefault( _key, UnlockKey );
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            GDEDataManager.ResetToDefault( _key, DescriptionKey );

            // The fetched dictionary feeds LoadFromDict; if it comes back null, LoadFromDict falls
            // through to LoadFromSavedData alone.
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            // LoadFromDict also reassigns _key to the same value and ends in LoadFromSavedData, so
            // each field is read twice: from dict, then through the Get calls.
            this.LoadFromDict( _key, dict );
        }

        /// <summary>
        /// These key names are shared by the setters, SaveToDict, the load methods and the resets
        /// in this class, so changing one string changes where that field is stored and read on
        /// every path. The fields are static and not readonly.
        /// </summary>
        private static string IdKey = "Id";
        private static string UnlockKey = "Unlock";
        private static string NameKey = "Name";
        private static string CategoryKey = "Category";
        private static string DescriptionKey = "Description";
    }

    /// <summary>
    /// Item of schema "revCookieRewards"; it has the same five fields, key names and methods as the
    /// citymap class, differing only in the schema marker and its own type in the clone signatures.
    /// </summary>
    public class GDErevCookieRewardsData : IGDEData
    {
        /// <summary>
        /// Backing fields; load and reset paths assign them directly, bypassing the store in the
        /// setters.
        /// </summary>
        private int _Id;
        private int _Unlock;
        private string _Name;
        private string _Category;
        private string _Description;

        /// <summary>
        /// Registration uses the runtime schema name and this key, and it runs for clones as well.
        /// </summary>
        public GDErevCookieRewardsData( string key ) : base( key )
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        /// <summary>
        /// Writes go to GDEDataManager.SetInt under _key and "Id" only when the new value differs
        /// from the cached one.
        /// </summary>
        public int Id
        {
            set
            {
                // Guard example: 3 to 3 makes no call; 3 to 0 makes one call that stores 0.
                if ( _Id != value )
                {
                    _Id = value;
                    GDEDataManager.SetInt( _key, IdKey, _Id );
                }
            }

            get { return _Id; }
        }

        public int Unlock
        {
            set
            {
                if ( _Unlock != value )
                {
                    _Unlock = value;
                    GDEDataManager.SetInt( _key, UnlockKey, _Unlock );
                }
            }

            get { return _Unlock; }
        }

        /// <summary>
        /// Setting a string equal by value to the current one is a no-op; null and "" count as
        /// different values.
        /// </summary>
        public string Name
        {
            set
            {
                // The same value-equality test applies to Category and Description below.
                if ( _Name != value )
                {
                    _Name = value;
                    GDEDataManager.SetString( _key, NameKey, _Name );
                }
            }

            get { return _Name; }
        }

        public string Category
        {
            set
            {
                if ( _Category != value )
                {
                    _Category = value;
                    GDEDataManager.SetString( _key, CategoryKey, _Category );
                }
            }

            get { return _Category; }
        }

        public string Description
        {
            set
            {
                if ( _Description != value )
                {
                    _Description = value;
                    GDEDataManager.SetString( _key, DescriptionKey, _Description );
                }
            }

            get { return _Description; }
        }


        /// <summary>
        /// The first entry is the schema marker "revCookieRewards"; the field entries follow in
        /// declaration order.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();

            // set an entry so we can identify this dictionary as a gde data later
            dict.Add("_gdeSchema", "revCookieRewards");

            // Each ToGDEDict call works on the value returned by the getter, which is the cached
            // field, not a fresh read from GDEDataManager.
            dict.Merge(true, Id.ToGDEDict(IdKey));
            dict.Merge(true, Unlock.ToGDEDict(UnlockKey));
            dict.Merge(true, Name.ToGDEDict(NameKey));
            dict.Merge(true, Category.ToGDEDict(CategoryKey));
            dict.Merge(true, Description.ToGDEDict(DescriptionKey));

            return dict;
        }

        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }

        /// <summary>
        /// Sets _key before either branch, so the later LoadFromSavedData call and any subsequent
        /// setter writes use dataKey.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;

            if ( dict == null ) {
                LoadFromSavedData( dataKey );
            } else {
                // The out-parameter rule means all five fields are assigned here whether or not
                // dict contains their keys.
                dict.TryGetInt( IdKey, out _Id );
                dict.TryGetInt( UnlockKey, out _Unlock );
                dict.TryGetString( NameKey, out _Name );
                dict.TryGetString( CategoryKey, out _Category );
                dict.TryGetString( DescriptionKey, out _Description );

                // The values just read from dict become the third argument of each GetInt or
                // GetString call in LoadFromSavedData.
                LoadFromSavedData( dataKey );
            }
        }

        /// <summary>
        /// Can also be called alone; then the third arguments are whatever the fields already held,
        /// for example 0 and null on a new item.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;

            // Each result overwrites its field with no change check, so this path never calls
            // SetInt or SetString.
            _Id = GDEDataManager.GetInt( _key, IdKey, _Id );
            _Unlock = GDEDataManager.GetInt( _key, UnlockKey, _Unlock );
            _Name = GDEDataManager.GetString( _key, NameKey, _Name );
            _Category = GDEDataManager.GetString( _key, CategoryKey, _Category );
            _Description = GDEDataManager.GetString( _key, DescriptionKey, _Description );
        }

        /// <summary>
        /// The new key comes from a Guid, so repeated clones each receive a distinct registered
        /// key.
        /// </summary>
        public GDErevCookieRewardsData ShallowClone()
        {
            string newKey = Guid.NewGuid().ToString();
            // The setters run in initializer order; only values differing from the new item's 0 or
            // null start values are stored.
            GDErevCookieRewardsData newItem = new GDErevCookieRewardsData( newKey ) {
                Id = this.Id,
                Unlock = this.Unlock,
                Name = this.Name,
                Category = this.Category,
                Description = this.Description,
            };

            return newItem;
        }

        /// <summary>
        /// Same result as ShallowClone: one new item, one new key, copied field values.
        /// </summary>
        public GDErevCookieRewardsData DeepClone()
        {
            GDErevCookieRewardsData newItem = ShallowClone();

            return newItem;
        }

        /// <summary>
        /// Resets only the Id entry, then re-reads only _Id from the item's dictionary.
        /// </summary>
        public void Reset_Id()
        {
            GDEDataManager.ResetToDefault( _key, IdKey );
            // Fetches the full dictionary for _key even though only one entry is read from it.
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetInt( IdKey, out _Id );
        }
        public void Reset_Unlock()
        {
            GDEDataManager.ResetToDefault( _key, UnlockKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetInt( UnlockKey, out _Unlock );
        }
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault( _key, NameKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( NameKey, out _Name );
        }
        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( CategoryKey, out _Category );
        }
        public void Reset_Description()
        {
            GDEDataManager.ResetToDefault( _key, DescriptionKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( DescriptionKey, out _Description );
        }

        /// <summary>
        /// Restores all five defaults, then reloads every field in one pass.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault( _key, IdKey );
            GDEDataManager.ResetToDefault( _key, NameKey );
            GDEDataManager.ResetToDefault( _key, UnlockKey );
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            GDEDataManager.ResetToDefault( _key, DescriptionKey );

            // The dictionary returned for _key is handed to LoadFromDict, which reads it and then
            // calls LoadFromSavedData.
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            this.LoadFromDict( _key, dict );
        }

        /// <summary>
        /// Storage key names for this class's fields; they match the citymap class's names, but
        /// stored values stay apart because each is paired with its item's _key.
        /// </summary>
        private static string IdKey = "Id";
        private static string UnlockKey = "Unlock";
        private static string NameKey = "Name";
        private static string CategoryKey = "Category";
        private static string DescriptionKey = "Description";
    }

    /// <summary>
    /// Item of schema "revDailyReward" with four fields: the ints Day and Amount and the strings
    /// Category and Description; it has no Id, Unlock or Name.
    /// </summary>
    public class GDErevDailyRewardData : IGDEData
    {
        /// <summary>
        /// Backing fields; the ints start at 0 and the strings at null on a new item.
        /// </summary>
        private int _Day;
        private int _Amount;
        private string _Category;
        private string _Description;

        /// <summary>
        /// Registers this key under the name given by SchemaName() as soon as the item is built.
        /// </summary>
        public GDErevDailyRewardData( string key ) : base( key )
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        /// <summary>
        /// Reading Day returns the cached value; writing stores it under DayKey only when it
        /// changes.
        /// </summary>
        public int Day
        {
            set
            {
                // Guard example: with _Day at 1, setting 1 does nothing and setting 2 makes one
                // SetInt call.
                if ( _Day != value )
                {
                    _Day = value;
                    GDEDataManager.SetInt( _key, DayKey, _Day );
                }
            }

            get { return _Day; }
        }

        /// <summary>
        /// Amount follows the same store-on-change rule, with AmountKey as the storage key.
        /// </summary>
        public int Amount
        {
            set
            {
                if ( _Amount != value )
                {
                    _Amount = value;
                    GDEDataManager.SetInt( _key, AmountKey, _Amount );
                }
            }

            get { return _Amount; }
        }

        /// <summary>
        /// The string setters compare by value, so only a real text change, including a change to
        /// or from null, reaches SetString.
        /// </summary>
        public string Category
        {
            set
            {
                if ( _Category != value )
                {
                    _Category = value;
                    GDEDataManager.SetString( _key, CategoryKey, _Category );
                }
            }

            get { return _Category; }
        }

        public string Description
        {
            set
            {
                if ( _Description != value )
                {
                    _Description = value;
                    GDEDataManager.SetString( _key, DescriptionKey, _Description );
                }
            }

            get { return _Description; }
        }


        /// <summary>
        /// The dictionary carries the "revDailyReward" marker plus entries for the four fields in
        /// declaration order.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();

            // set an entry so we can identify this dictionary as a gde data later
            dict.Add("_gdeSchema", "revDailyReward");

            // Day and Amount go through the int overload of ToGDEDict; Category and Description,
            // below, go through the string overload.
            dict.Merge(true, Day.ToGDEDict(DayKey));
            dict.Merge(true, Amount.ToGDEDict(AmountKey));
            dict.Merge(true, Category.ToGDEDict(CategoryKey));
            dict.Merge(true, Description.ToGDEDict(DescriptionKey));

            return dict;
        }

        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }

        /// <summary>
        /// Follows the same two stages as the other classes, first dict and then saved data, over
        /// the four fields of this schema.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;

            if ( dict == null ) {
                LoadFromSavedData( dataKey );
            } else {
                // All four out assignments happen even when keys are missing from dict, since out
                // parameters must be set.
                dict.TryGetInt( DayKey, out _Day );
                dict.TryGetInt( AmountKey, out _Amount );
                dict.TryGetString( CategoryKey, out _Category );
                dict.TryGetString( DescriptionKey, out _Description );

                LoadFromSavedData( dataKey );
            }
        }

        /// <summary>
        /// Re-reads the four fields through GDEDataManager, passing each current value as the third
        /// argument.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;

            // Only this class's four keys are requested; any other keys under this item are not
            // read.
            _Day = GDEDataManager.GetInt( _key, DayKey, _Day );
            _Amount = GDEDataManager.GetInt( _key, AmountKey, _Amount );
            _Category = GDEDataManager.GetString( _key, CategoryKey, _Category );
            _Description = GDEDataManager.GetString( _key, DescriptionKey, _Description );
        }

        /// <summary>
        /// Creates a new daily-reward item under a new Guid key and copies the four fields into it.
        /// </summary>
        public GDErevDailyRewardData ShallowClone()
        {
            string newKey = Guid.NewGuid().ToString();
            // A Day of 0 or an Amount of 0 on the source makes no store call for that field on the
            // copy, because the copy already holds 0.
            GDErevDailyRewardData newItem = new GDErevDailyRewardData( newKey ) {
                Day = this.Day,
                Amount = this.Amount,
                Category = this.Category,
                Description = this.Description,
            };

            return newItem;
        }

        /// <summary>
        /// Returns ShallowClone's result; the class has no nested items to copy.
        /// </summary>
        public GDErevDailyRewardData DeepClone()
        {
            GDErevDailyRewardData newItem = ShallowClone();

            return newItem;
        }

        /// <summary>
        /// Restores the Day default, then reads it back from the item's dictionary into _Day only.
        /// </summary>
        public void Reset_Day()
        {
            GDEDataManager.ResetToDefault( _key, DayKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetInt( DayKey, out _Day );
        }
        /// <summary>
        /// Same sequence for Amount; the other three cached fields stay as they are.
        /// </summary>
        public void Reset_Amount()
        {
            GDEDataManager.ResetToDefault( _key, AmountKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetInt( AmountKey, out _Amount );
        }
        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( CategoryKey, out _Category );
        }
        public void Reset_Description()
        {
            GDEDataManager.ResetToDefault( _key, DescriptionKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( DescriptionKey, out _Description );
        }

        /// <summary>
        /// Resets the four keys, in the order Day, Category, Amount, Description, then reloads
        /// every field together.
        /// </summary>
        public void ResetAll()
        {
            // Each reset touches a different key, so their order has no effect on the final
            // values.
            GDEDataManager.ResetToDefault( _key, DayKey );
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            GDEDataManager.ResetToDefault( _key, AmountKey );
            GDEDataManager.ResetToDefault( _key, DescriptionKey );

            // The fetched dictionary may be null; LoadFromDict handles that by going straight to
            // LoadFromSavedData.
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            this.LoadFromDict( _key, dict );
        }

        /// <summary>
        /// Key names used on every storage path in this class; renaming one moves where that field
        /// is saved and read.
        /// </summary>
        private static string DayKey = "Day";
        private static string AmountKey = "Amount";
        private static string CategoryKey = "Category";
        private static string DescriptionKey = "Description";
    }

    /// <summary>
    /// Item of schema "revEasterRewards" with the same five fields and behaviour as the citymap and
    /// cookie classes.
    /// </summary>
    public class GDErevEasterRewardsData : IGDEData
    {
        private int _Id;
        private int _Unlock;
        private string _Name;
        private string _Category;
        private string _Description;

        /// <summary>
        /// Constructing the item registers it; a ShallowClone of it therefore registers one more
        /// key each time.
        /// </summary>
        public GDErevEasterRewardsData( string key ) : base( key )
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        /// <summary>
        /// Id is cached in _Id and stored under IdKey when a different value is assigned.
        /// </summary>
        public int Id
        {
            set
            {
                if ( _Id != value )
                {
                    _Id = value;
                    GDEDataManager.SetInt( _key, IdKey, _Id );
                }
            }

            get { return _Id; }
        }

        public int Unlock
        {
            set
            {
                if ( _Unlock != value )
                {
                    _Unlock = value;
                    GDEDataManager.SetInt( _key, UnlockKey, _Unlock );
                }
            }

            get { return _Unlock; }
        }

        /// <summary>
        /// Name follows the string rule: stored only when the new text differs from the cached text
        /// by value.
        /// </summary>
        public string Name
        {
            set
            {
                if ( _Name != value )
                {
                    _Name = value;
                    GDEDataManager.SetString( _key, NameKey, _Name );
                }
            }

            get { return _Name; }
        }

        public string Category
        {
            set
            {
                if ( _Category != value )
                {
                    _Category = value;
                    GDEDataManager.SetString( _key, CategoryKey, _Category );
                }
            }

            get { return _Category; }
        }

        public string Description
        {
            set
            {
                if ( _Description != value )
                {
                    _Description = value;
                    GDEDataManager.SetString( _key, DescriptionKey, _Description );
                }
            }

            get { return _Description; }
        }


        /// <summary>
        /// Marks the result as "revEasterRewards" before adding the five field entries.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();

            // set an entry so we can identify this dictionary as a gde data later
            dict.Add("_gdeSchema", "revEasterRewards");

            // The getters supply the values, so the output reflects the cached fields as they
            // stand at the moment of the call.
            dict.Merge(true, Id.ToGDEDict(IdKey));
            dict.Merge(true, Unlock.ToGDEDict(UnlockKey));
            dict.Merge(true, Name.ToGDEDict(NameKey));
            dict.Merge(true, Category.ToGDEDict(CategoryKey));
            dict.Merge(true, Description.ToGDEDict(DescriptionKey));

            return dict;
        }

        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }

        /// <summary>
        /// _key is set first; dict values, if any, are read and then passed on to
        /// LoadFromSavedData.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;

            if ( dict == null ) {
                LoadFromSavedData( dataKey );
            } else {
                // Every field listed here is overwritten by the out assignment, even if dict lacks
                // its key.
                dict.TryGetInt( IdKey, out _Id );
                dict.TryGetInt( UnlockKey, out _Unlock );
                dict.TryGetString( NameKey, out _Name );
                dict.TryGetString( CategoryKey, out _Category );
                dict.TryGetString( DescriptionKey, out _Description );

                LoadFromSavedData( dataKey );
            }
        }

        /// <summary>
        /// Reads all five fields through GetInt or GetString, using each current value as the third
        /// argument.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;

            _Id = GDEDataManager.GetInt( _key, IdKey, _Id );
            _Unlock = GDEDataManager.GetInt( _key, UnlockKey, _Unlock );
            _Name = GDEDataManager.GetString( _key, NameKey, _Name );
            _Category = GDEDataManager.GetString( _key, CategoryKey, _Category );
            _Description = GDEDataManager.GetString( _key, DescriptionKey, _Description );
        }

        /// <summary>
        /// The copy is a separate registered item under a new key; its initial stores come from the
        /// setters run by the initializer.
        /// </summary>
        public GDErevEasterRewardsData ShallowClone()
        {
            string newKey = Guid.NewGuid().ToString();
            // Only fields whose values differ from 0 or null on the new item cause a store call
            // when the initializer runs.
            GDErevEasterRewardsData newItem = new GDErevEasterRewardsData( newKey ) {
                Id = this.Id,
                Unlock = this.Unlock,
                Name = this.Name,
                Category = this.Category,
                Description = this.Description,
            };

            return newItem;
        }

        /// <summary>
        /// Same as ShallowClone; there is no extra copying step.
        /// </summary>
        public GDErevEasterRewardsData DeepClone()
        {
            GDErevEasterRewardsData newItem = ShallowClone();

            return newItem;
        }

        /// <summary>
        /// Restores the stored Id to its default and refreshes _Id alone from the fetched
        /// dictionary.
        /// </summary>
        public void Reset_Id()
        {
            GDEDataManager.ResetToDefault( _key, IdKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetInt( IdKey, out _Id );
        }
        public void Reset_Unlock()
        {
            GDEDataManager.ResetToDefault( _key, UnlockKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetInt( UnlockKey, out _Unlock );
        }
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault( _key, NameKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( NameKey, out _Name );
        }
        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( CategoryKey, out _Category );
        }
        public void Reset_Description()
        {
            GDEDataManager.ResetToDefault( _key, DescriptionKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( DescriptionKey, out _Description );
        }

        /// <summary>
        /// Restores every field's default, then refreshes all five fields through LoadFromDict.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault( _key, IdKey );
            GDEDataManager.ResetToDefault( _key, NameKey );
            GDEDataManager.ResetToDefault( _key, UnlockKey );
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            GDEDataManager.ResetToDefault( _key, DescriptionKey );

            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            this.LoadFromDict( _key, dict );
        }

        /// <summary>
        /// Per-field storage names for this class, combined with _key on every Get, Set and
        /// ResetToDefault call.
        /// </summary>
        private static string IdKey = "Id";
        private static string UnlockKey = "Unlock";
        private static string NameKey = "Name";
        private static string CategoryKey = "Category";
        private static string DescriptionKey = "Description";
    }

    /// <summary>
    /// Item of schema "revEggRewards" with the same five fields, key names and methods as the other
    /// reward classes, differing in its schema marker and type.
    /// </summary>
    public class GDErevEggRewardsData : IGDEData
    {
        private int _Id;
        private int _Unlock;
        private string _Name;
        private string _Category;
        private string _Description;

        /// <summary>
        /// Registration here runs for every new instance, clones included.
        /// </summary>
        public GDErevEggRewardsData( string key ) : base( key )
        {
            GDEDataManager.RegisterItem(this.SchemaName(), key);
        }

        /// <summary>
        /// The Id setter's guard means repeating an assignment with the same value costs no storage
        /// call.
        /// </summary>
        public int Id
        {
            set
            {
                if ( _Id != value )
                {
                    _Id = value;
                    GDEDataManager.SetInt( _key, IdKey, _Id );
                }
            }

            get { return _Id; }
        }

        public int Unlock
        {
            set
            {
                if ( _Unlock != value )
                {
                    _Unlock = value;
                    GDEDataManager.SetInt( _key, UnlockKey, _Unlock );
                }
            }

            get { return _Unlock; }
        }

        /// <summary>
        /// Name changes, including to or from null, are stored with SetString under NameKey.
        /// </summary>
        public string Name
        {
            set
            {
                if ( _Name != value )
                {
                    _Name = value;
                    GDEDataManager.SetString( _key, NameKey, _Name );
                }
            }

            get { return _Name; }
        }

        public string Category
        {
            set
            {
                if ( _Category != value )
                {
                    _Category = value;
                    GDEDataManager.SetString( _key, CategoryKey, _Category );
                }
            }

            get { return _Category; }
        }

        public string Description
        {
            set
            {
                if ( _Description != value )
                {
                    _Description = value;
                    GDEDataManager.SetString( _key, DescriptionKey, _Description );
                }
            }

            get { return _Description; }
        }


        /// <summary>
        /// Writes the "revEggRewards" marker, then one merged block per field, into a new
        /// dictionary.
        /// </summary>
        public override Dictionary<string, object> SaveToDict()
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();

            // set an entry so we can identify this dictionary as a gde data later
            dict.Add("_gdeSchema", "revEggRewards");

            dict.Merge(true, Id.ToGDEDict(IdKey));
            dict.Merge(true, Unlock.ToGDEDict(UnlockKey));
            dict.Merge(true, Name.ToGDEDict(NameKey));
            dict.Merge(true, Category.ToGDEDict(CategoryKey));
            dict.Merge(true, Description.ToGDEDict(DescriptionKey));

            return dict;
        }

        public override void UpdateCustomItems( bool rebuildKeyList )
        {
        }

        /// <summary>
        /// Loading from a dictionary always finishes with LoadFromSavedData, so the dict values are
        /// only a first pass.
        /// </summary>
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;

            if ( dict == null ) {
                LoadFromSavedData( dataKey );
            } else {
                // The out-parameter rule assigns every field here, so a value loaded earlier does
                // not survive a key missing from dict.
                dict.TryGetInt( IdKey, out _Id );
                dict.TryGetInt( UnlockKey, out _Unlock );
                dict.TryGetString( NameKey, out _Name );
                dict.TryGetString( CategoryKey, out _Category );
                dict.TryGetString( DescriptionKey, out _Description );

                LoadFromSavedData( dataKey );
            }
        }

        /// <summary>
        /// Sets _key, then re-reads the five fields, each with its current value passed as the
        /// third argument.
        /// </summary>
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;

            _Id = GDEDataManager.GetInt( _key, IdKey, _Id );
            _Unlock = GDEDataManager.GetInt( _key, UnlockKey, _Unlock );
            _Name = GDEDataManager.GetString( _key, NameKey, _Name );
            _Category = GDEDataManager.GetString( _key, CategoryKey, _Category );
            _Description = GDEDataManager.GetString( _key, DescriptionKey, _Description );
        }

        /// <summary>
        /// The new key separates the copy's storage from the original's; its fields come over
        /// through the setters.
        /// </summary>
        public GDErevEggRewardsData ShallowClone()
        {
            string newKey = Guid.NewGuid().ToString();
            GDErevEggRewardsData newItem = new GDErevEggRewardsData( newKey ) {
                Id = this.Id,
                Unlock = this.Unlock,
                Name = this.Name,
                Category = this.Category,
                Description = this.Description,
            };

            return newItem;
        }

        /// <summary>
        /// Returns the ShallowClone result as is.
        /// </summary>
        public GDErevEggRewardsData DeepClone()
        {
            GDErevEggRewardsData newItem = ShallowClone();

            return newItem;
        }

        /// <summary>
        /// Resets only the stored Id, then refreshes _Id from the item's dictionary without calling
        /// the setter.
        /// </summary>
        public void Reset_Id()
        {
            GDEDataManager.ResetToDefault( _key, IdKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetInt( IdKey, out _Id );
        }
        public void Reset_Unlock()
        {
            GDEDataManager.ResetToDefault( _key, UnlockKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetInt( UnlockKey, out _Unlock );
        }
        public void Reset_Name()
        {
            GDEDataManager.ResetToDefault( _key, NameKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( NameKey, out _Name );
        }
        public void Reset_Category()
        {
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( CategoryKey, out _Category );
        }
        public void Reset_Description()
        {
            GDEDataManager.ResetToDefault( _key, DescriptionKey );
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            dict.TryGetString( DescriptionKey, out _Description );
        }

        /// <summary>
        /// Restores all five defaults and then reloads every cached field in one call.
        /// </summary>
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault( _key, IdKey );
            GDEDataManager.ResetToDefault( _key, NameKey );
            // The Unlock reset follows Name here, unlike the declaration order; since each reset
            // has its own key, the result does not change.
            GDEDataManager.ResetToDefault( _key, UnlockKey );
            GDEDataManager.ResetToDefault( _key, CategoryKey );
            GDEDataManager.ResetToDefault( _key, DescriptionKey );

            // The dictionary fetched after the resets is what LoadFromDict reads in its first
            // stage.
            GDEDataManager.Get( _key, out Dictionary<string, object> dict );
            this.LoadFromDict( _key, dict );
        }

        /// <summary>
        /// Storage key names for the egg item's fields; every storage path in this class uses them,
        /// so a rename moves the stored data for that field.
        /// </summary>
        private static string IdKey = "Id";
        private static string UnlockKey = "Unlock";
        private static string NameKey = "Name";
        private static string CategoryKey = "Category";
        private static string DescriptionKey = "Description";
    }
}
