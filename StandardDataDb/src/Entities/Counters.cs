/*
 * Stores named settings and counters as rows that are either global (no cash register) or tied to
 * one cash register, each row holding one typed value in its int, decimal, bool, date or id
 * columns. Reads go through a static in-memory cache, where a register's row is checked first and
 * the global row of the same name is the fallback. ReloadCache fills that cache: it loads every
 * row into a pre-cache list when the remote version stamp changes, and later swaps it into
 * CachedList and rebuilds both name indexes. Writes and deletes run in their own transactions and
 * keep the indexes in step with the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using Newtonsoft.Json;
using StandardPure;
using StandardUtilities;
using static StandardDataDb.DbFactory;
using StandardDataDb.Provider;

namespace StandardDataDb.Entities;

/// <summary>
/// Entity for one named value, optionally owned by a cash register; CashupNumberId and EodNumberId
/// identify fixed rows meant for IncreaseValueIntByOne.
/// </summary>
public class Counters : BaseEntity<Counters>
{
    public static string TableName = "counters";
    public const string IdField = "id";
    public const string ValueIntField = "valueint";
    public static string[] VidTableNames = [TableName];
    public static string ClassName = nameof(Counters);

    public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Counters;

    #region static known ids

    public static readonly Guid CashupNumberId = new Guid("FA20D324-1A68-4141-BED8-4390F669558B");
    public static readonly Guid EodNumberId = new Guid("EC8CFDC2-DE4E-4E96-9327-B73653DECE9F");
    #endregion

    #region Static cache

    /// <summary>
    /// Global rows (cashregister null) keyed by name; GetCached falls back to this after the
    /// per-register index.
    /// </summary>
    private static readonly Dictionary<string, Counters> CachedIndexed = new();
    /// <summary>
    /// Per-register rows, keyed first by register id and then by name; an inner dictionary is
    /// created when a register's first row is cached.
    /// </summary>
    private static readonly Dictionary<Guid, Dictionary<string, Counters>> CachedIndexedCr = new();
    public static ObservableRangeCollection<Counters> CachedList = new();
    /// <summary>
    /// Version stamp of the rows now applied to CachedList; ReloadCache compares it with
    /// PreCachedListVid to decide whether to rebuild.
    /// </summary>
    public static CacheVid CachedListVid = new(-65535L, default(Guid));

    /// <summary>
    /// Rows loaded by ReloadCache but not yet applied; reset to null once they are copied into
    /// CachedList.
    /// </summary>
    private static IList<Counters> PreCachedList = null;
    public static CacheVid PreCachedListVid = new(-65535L, default(Guid));
    #endregion

    #region Constructors

    /// <summary>
    /// Copies this type's table name, class name and entity type into the generic base so that
    /// shared BaseEntity code works with Counters without an instance.
    /// </summary>
    static Counters()
    {
        BaseEntity<Counters>.Ent = new Counters();
        BaseEntity<Counters>.TableName = TableName;
        BaseEntity<Counters>.VidTableNames = VidTableNames;
        BaseEntity<Counters>.ClassName = ClassName;
        BaseEntity<Counters>.EntityType = EntityType;
    }

    public Counters()
    {
    }

    /// <summary>
    /// Creates an unsaved row; a null register makes it a global setting.
    /// </summary>
    public Counters(string sname, CashRegisters cr = null) : this()
    {
        name = sname;
        cashregister = cr;
    }


    #endregion


    /// <summary>
    /// Setting names used by the per-register properties below.
    /// </summary>
    public class Names
    {
        public const string restaurant_mode_show = "restaurant_mode_show";
        public const string restaurant_mode_groupby = "restaurant_mode_groupby";
        public const string restaurant_mode_groupby_lastid = "restaurant_mode_groupby_lastid";
        public const string restaurant_mode_os_lastid = "restaurant_mode_os_lastid";
        public const string restaurant_mode_sortby = "restaurant_mode_sortby";
        public const string restaurant_mode_view = "restaurant_mode_view";
        public const string capslock = "capslock";
        public const string keyboard_show_auto = "keyboard_show_auto";
    }

    #region Properties

    public class Properties
    {
        public const string id = "id";
        public const string name = "name";        
        public const string crid = nameof(crid);
        public const string valueint = nameof(valueint);
        public const string valuedec = nameof(valuedec);
        public const string valuebool = nameof(valuebool);
        public const string valuedate = nameof(valuedate);
        public const string valueid = nameof(valueid);
        public const string valueidtype = nameof(valueidtype);
        public const string valueidtable = nameof(valueidtable);
        public const string cashregister = nameof(cashregister);
    }

    /// <summary>
    /// Only one of the value columns is meant to be filled; SetSetting writes all of them at once
    /// and nulls the ones not given.
    /// </summary>
    public virtual int? valueint { get; set; }
    public virtual decimal? valuedec { get; set; }
    public virtual bool? valuebool { get; set; }
    public virtual DateTime? valuedate { get; set; }
    public virtual Guid? valueid { get; set; }

    /// <summary>
    /// Entity type and table name of the row that valueid refers to, so the id can be resolved
    /// without knowing its type in advance.
    /// </summary>
    public virtual int? valueidtype { get; set; }
    public virtual string valueidtable { get; set; }

    public virtual CashRegisters cashregister { get; set; }


    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual EntityValueType? valueidtypeEnum
    {
        get => (EntityValueType?)valueidtype;
        set => valueidtype = (int?)value;
    }

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual bool IsCashRegisterSetting => cashregister != null;

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual bool IsGlobalSetting => cashregister == null;

    /// <summary>
    /// Null when no register is set or when EntityHelper.IsInit reports that the register reference
    /// is not loaded.
    /// </summary>
    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual int? CrNr => EntityHelper.IsInit(cashregister) ? cashregister.nr : null;

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual Guid? CrId => EntityHelper.GetIdNullable(cashregister);

    /// <summary>
    /// Stores the id, entity type and table of val in one step; a null val clears all three.
    /// Returns this so calls can be chained.
    /// </summary>
    public virtual Counters SetValueId<TEnt>(TEnt val) where TEnt : BaseEntity<TEnt>
    {
        valueid = EntityHelper.GetIdNullable(val);
        valueidtypeEnum = val?.EntEntityType;
        valueidtable = val?.EntTableName;
        return this;
    }


    // per register only
    public static UserHistories.FloorModeShow CrShowMode
    {
        // Reads through GetCached without isExact, so a global row named restaurant_mode_show is
        // used when the current register has none, and 0 is passed to ToEnum when neither exists.
        get => EnumHelper.ToEnum(Counters.GetCachedInt(Names.restaurant_mode_show, 0, DbVars.cashregister), UserHistories.FloorModeShow.Buttons);
        // Passes a null scope, so the write runs in a new DbScope built from null and stores a row
        // for the current register only.
        set => Counters.SetInt(null, Names.restaurant_mode_show, (int)value, DbVars.cashregister);
    }

    public static UserHistories.FloorModeGroupBy CrGroupByMode
    {
        get => EnumHelper.ToEnum(Counters.GetCachedInt(Names.restaurant_mode_groupby, 0, DbVars.cashregister), UserHistories.FloorModeGroupBy.None);
        set => Counters.SetInt(null, Names.restaurant_mode_groupby, (int)value, DbVars.cashregister);
    }

    /// <summary>
    /// The getter yields null both when no row exists and when the row holds no id.
    /// </summary>
    public static Guid? CrGroupByLastId
    {
        get => Counters.GetCachedIdNullable(Names.restaurant_mode_groupby_lastid, null, DbVars.cashregister);
        set => Counters.SetId(null, Names.restaurant_mode_groupby_lastid, value, null, null, DbVars.cashregister);
    }

    public static Guid? CrOrderStateLastId
    {
        get => Counters.GetCachedIdNullable(Names.restaurant_mode_os_lastid, null, DbVars.cashregister);
        set => Counters.SetId(null, Names.restaurant_mode_os_lastid, value, null, null, DbVars.cashregister);
    }

    public static UserHistories.FloorModeSortBy CrSortByMode
    {
        get => EnumHelper.ToEnum(Counters.GetCachedInt(Names.restaurant_mode_sortby, 0, DbVars.cashregister), UserHistories.FloorModeSortBy.Open_Time);
        set => Counters.SetInt(null, Names.restaurant_mode_sortby, (int)value, DbVars.cashregister);
    }

    public static UserHistories.FloorModeView CrViewMode
    {
        get => EnumHelper.ToEnum(Counters.GetCachedInt(Names.restaurant_mode_view, 0, DbVars.cashregister), UserHistories.FloorModeView.All);
        set => Counters.SetInt(null, Names.restaurant_mode_view, (int)value, DbVars.cashregister);
    }

    public static bool CrCapsLock
    {
        get => Counters.GetCachedBool(Names.capslock, false, DbVars.cashregister);
        set => Counters.SetBool(null, Names.capslock, value, DbVars.cashregister);
    }

    public static bool CrKeyboardLocalOnAuto
    {
        // Defaults to true, unlike CrCapsLock, so automatic keyboard display stays on until a row
        // stores false.
        get => Counters.GetCachedBool(Names.keyboard_show_auto, true, DbVars.cashregister);
        set => Counters.SetBool(null, Names.keyboard_show_auto, value, DbVars.cashregister);
    }
    #endregion

    #region Gets
    /// <summary>
    /// True only when a row for exactly this register (or exactly global, when cr is null) is
    /// cached; a global row does not count for a register.
    /// </summary>
    public static bool IsCachedExact(string sname, CashRegisters cr = null)
    {
        return GetCached(sname, cr, true) != null;
    }

    /// <summary>
    /// With cr given, the register's index is checked first; for example, capslock is true for the
    /// register and false globally, so the register's row is returned. If the register has no such
    /// row, isExact returns null, and otherwise the global row is returned. An empty or null name
    /// always gives null.
    /// </summary>
    public static Counters GetCached(string sname, CashRegisters cr = null, bool isExact = false)
    {
        if (string.IsNullOrEmpty(sname))
            return null;

        Counters counter = null;
        if (cr != null)
        {
            if (CachedIndexedCr.TryGetValue(cr.id, out var crIndex))
            {
                if (crIndex.TryGetValue(sname, out counter))
                    return counter;
            }

            if (isExact)
                return null;
        }

        if (!CachedIndexed.TryGetValue(sname, out counter))
            return null;

        return counter;
    }

    /// <summary>
    /// The default covers both a missing row and a row whose valueint is null; for example, a row
    /// with valueint null and default 5 gives 5.
    /// </summary>
    public static int GetCachedInt(string sname, int defaultValue = 0, CashRegisters cr = null)
    {
        return GetCached(sname, cr)?.valueint ?? defaultValue;
    }

    /// <summary>
    /// Unlike GetCachedInt, an existing row with null valueint gives null; the default applies only
    /// when no row is found.
    /// </summary>
    public static int? GetCachedIntNullable(string sname, int? defaultValue = null, CashRegisters cr = null)
    {
        var ret = GetCached(sname, cr);
        return ret != null ? ret.valueint : defaultValue;
    }

    public static decimal GetCachedDecimal(string sname, decimal defaultValue = 0, CashRegisters cr = null)
    {
        return GetCached(sname, cr)?.valuedec ?? defaultValue;
    }

    public static decimal? GetCachedDecimalNullable(string sname, decimal? defaultValue = null, CashRegisters cr = null)
    {
        var ret = GetCached(sname, cr);
        return ret != null ? ret.valuedec : defaultValue;
    }

    public static bool GetCachedBool(string sname, bool defaultValue = false, CashRegisters cr = null)
    {
        return GetCached(sname, cr)?.valuebool ?? defaultValue;
    }

    public static bool? GetCachedBoolNullable(string sname, bool? defaultValue = null, CashRegisters cr = null)
    {
        var ret = GetCached(sname, cr);
        return ret != null ? ret.valuebool : defaultValue;
    }

    public static DateTime GetCachedDateTime(string sname, DateTime defaultValue = default, CashRegisters cr = null)
    {
        return GetCached(sname, cr)?.valuedate ?? defaultValue;
    }

    public static DateTime? GetCachedDateTimeNullable(string sname, DateTime? defaultValue = null, CashRegisters cr = null)
    {
        var ret = GetCached(sname, cr);
        return ret != null ? ret.valuedate : defaultValue;
    }


    public static Guid GetCachedId(string sname, Guid defaultValue = default, CashRegisters cr = null)
    {
        return GetCached(sname, cr)?.valueid ?? defaultValue;
    }

    public static Guid? GetCachedIdNullable(string sname, Guid? defaultValue = null, CashRegisters cr = null)
    {
        var ret = GetCached(sname, cr);
        return ret != null ? ret.valueid : defaultValue;
    }
    #endregion

    #region Sets
    /// <summary>
    /// Every Set* overload goes through SetSetting, which overwrites all value columns; SetInt on a
    /// row that held a decimal therefore clears the decimal. A null val still saves a row rather
    /// than deleting it.
    /// </summary>
    public static bool SetInt(DbScope dbScope, string sname, int? val, CashRegisters cr = null)
    {
        return SetSetting(dbScope, sname, cr, val, null, null, null, null, null, null);
    }

    public static bool SetDecimal(DbScope dbScope, string sname, decimal? val, CashRegisters cr = null)
    {
        return SetSetting(dbScope, sname, cr, null, val, null, null, null, null, null);
    }

    public static bool SetBool(DbScope dbScope, string sname, bool? val, CashRegisters cr = null)
    {
        return SetSetting(dbScope, sname, cr, null, null, val, null, null, null, null);
    }

    public static bool SetDateTime(DbScope dbScope, string sname, DateTime? val, CashRegisters cr = null)
    {
        return SetSetting(dbScope, sname, cr, null, null, null, val, null, null, null);
    }


    public static bool SetId(DbScope dbScope, string sname, Guid? val, EntityValueType? valIdType = null, string valIdTable = null, CashRegisters cr = null)
    {
        return SetSetting(dbScope, sname, cr, null, null, null, null, val, valIdType, valIdTable);
    }

    /// <summary>
    /// Takes the id from val and the type and table from BaseEntity&lt;TEnt&gt;, so a null val
    /// stores a null id but still records the type.
    /// </summary>
    public static bool SetId<TEnt>(DbScope dbScope, string sname, TEnt val, CashRegisters cr = null) where TEnt : BaseEntity<TEnt>
    {
        return SetSetting(dbScope, sname, cr, null, null, null, null, EntityHelper.GetIdNullable(val), BaseEntity<TEnt>.EntityType, BaseEntity<TEnt>.TableName);
    }
    #endregion

    /// <summary>
    /// Cuts strings to their column limits (name 128, valueidtable 64) and rounds valuedate to SQL
    /// precision before the base class handles the remaining fields.
    /// </summary>
    public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
    {
        if (propertyName == Properties.name)
        {
            fields[idx] = name?.Truncate(128);
        }

        else if (propertyName == Properties.valueidtable)
        {
            fields[idx] = valueidtable?.Truncate(64);
        }

        else if (propertyName == Properties.valuedate)
            fields[idx] = valuedate?.ToSqlDateTimePrecision();


        base.TruncateSaveOrUpdate(propertyName, fields, idx);
    }


    /// <summary>
    /// Increments in a single UPDATE statement and returns the new value through SQL Server's
    /// OUTPUT clause, so concurrent callers each get a distinct number without a read-then-write.
    /// The :utc parameter belongs to the fragment built by SQL_ForVidAdd1ModifiedUTC. When no row
    /// has this id, the list is empty and 0 is returned. The cache is not updated.
    /// </summary>
    public static int IncreaseValueIntByOne(DbScope dbScope, Guid counterId)
    {
        dbScope = new DbScope(dbScope);
        return dbScope.RunBodyTransaction(dbs =>
        {
            var sql =
                $"UPDATE {TableName} SET valueint = (1 + valueint), {SQL_ForVidAdd1ModifiedUTC(null)} OUTPUT INSERTED.valueint WHERE id = :cid";
            return dbs.CreateSQLQuery(sql).SetParameter("cid", counterId).SetParameter("utc", dbs.CreatedUTC).List<int>().FirstOrDefault();
        }, typeof(Counters));
    }


    /// <summary>
    /// Matches the register exactly; a null cr matches only global rows and never falls back. If
    /// duplicate rows exist, the most recently created one is returned.
    /// </summary>
    public static Counters GetExact(DbScope dbScope, string sname, CashRegisters cr, params string[] eagerProperties)
    {
        dbScope = new DbScope(dbScope);
        return dbScope.RunBody((dbs) =>
        {
            var q = dbs.QueryOver<Counters>()
                .Where(x => x.name == sname);
            if (cr != null)
                q = q.Where(x => x.cashregister == cr);
            else
                q = q.Where(x => x.cashregister == null);

            return EntityHelper.EagerLoad(q, eagerProperties).OrderBy(x => x.created).Desc.Take(1).SingleOrDefault();
        }, typeof(Counters));
    }

    /// <summary>
    /// Rows are returned oldest first, so when ReloadCache builds its indexes, a later duplicate
    /// name overwrites an earlier one and the newest row wins, matching GetExact.
    /// </summary>
    public static IList<Counters> List(DbScope dbScope, params string[] eagerProperties)
    {
        dbScope = new DbScope(dbScope);
        return dbScope.RunBody((dbs) =>
        {
            var q = EntityHelper.EagerLoad(dbs.QueryOver<Counters>().Where(x => x.name != null), eagerProperties)
                .OrderBy(x => x.created).Asc;
            return q.List();
        }, typeof(Counters));
    }

    /// <summary>
    /// Lets a caller choose between writing and deleting with one signature; the value arguments
    /// are ignored when isDelete is true.
    /// </summary>
    public static bool SetSettingOrDeleteExact(
        DbScope dbScope,
        bool isDelete,
        string sname, CashRegisters cr,
        int? valInt,
        decimal? valDecimal,
        bool? valBool,
        DateTime? valDate,
        Guid? valId,
        EntityValueType? valIdType,
        string valIdTable)
    {
        if (!isDelete)
            return SetSetting(dbScope, sname, cr, valInt, valDecimal, valBool, valDate, valId, valIdType, valIdTable);

        return DeleteExactSetting(dbScope, sname, cr);
    }

    /// <summary>
    /// Returns false for an empty name without opening a transaction. Otherwise it returns whatever
    /// the transaction body yields.
    /// </summary>
    static bool SetSetting(
        DbScope dbScope,
        string sname, CashRegisters cr,
        int? valInt,
        decimal? valDecimal,
        bool? valBool,
        DateTime? valDate,
        Guid? valId,
        EntityValueType? valIdType,
        string valIdTable)
    {
        if (string.IsNullOrEmpty(sname))
            return false;

        dbScope = new DbScope(dbScope);
        var ret = dbScope.RunBodyTransaction(dbs =>
        {
            var isCached = true;
            // The exact lookup ensures that a register write never updates the global row found by
            // fallback.
            var c = GetCached(sname, cr, true);
            if (c == null)
            {
                isCached = false;
                // A row missing from the cache may still exist in the table, so the database is
                // checked before a new row is created; this avoids inserting a duplicate name.
                c = GetExact(dbs, sname, cr, "@") ?? new Counters(sname, cr);
            }

            c.valueint = valInt;
            c.valuedec = valDecimal;
            c.valuebool = valBool;
            // Rounded here as well as in TruncateSaveOrUpdate, so the cached object matches what
            // is stored.
            c.valuedate = valDate?.ToSqlDateTimePrecision();
            c.valueid = valId;
            c.valueidtypeEnum = valIdType;
            c.valueidtable = valIdTable;
            c.SaveOrUpdate(dbs);

            // Only rows that were not in the cache are added, so the same object stays in the
            // index and a cached row is not added twice. Dictionary.Add is safe here because the
            // exact cache lookup above found no entry under this key.
            if (!isCached)
            {
                if (cr != null)
                {
                    if (!CachedIndexedCr.TryGetValue(cr.id, out var crIndex))
                    {
                        crIndex = new Dictionary<string, Counters>();
                        CachedIndexedCr.Add(cr.id, crIndex);
                    }

                    crIndex.Add(sname, c);
                }
                else
                {
                    CachedIndexed.Add(sname, c);
                }
            }

            return true;
        }, typeof(Counters));

        return ret;
    }

    /// <summary>
    /// Deletes every row with this name for exactly this register, or only global rows when cr is
    /// null; a global row is left in place when a register row is deleted. The cache entry is
    /// removed before the SQL runs.
    /// </summary>
    public static bool DeleteExactSetting(DbScope dbScope, string sname, CashRegisters cr = null)
    {
        if (string.IsNullOrEmpty(sname))
            return false;

        dbScope = new DbScope(dbScope);
        return dbScope.RunBodyTransaction(dbs =>
        {
            if (cr != null)
            {
                if (CachedIndexedCr.TryGetValue(cr.id, out var crIndex))
                    crIndex.Remove(sname);

                var q = $"delete from {TableName} where name = :p1 and crid = :p2";
                dbs.CreateSQLQuery(q)
                    .SetParameter("p1", sname).SetParameter("p2", cr.id)
                    .ExecuteUpdate();
            }
            else
            {
                if (CachedIndexed.ContainsKey(sname))
                    CachedIndexed.Remove(sname);

                var q = $"delete from {TableName} where name = :p1 and crid is null";
                dbs.CreateSQLQuery(q)
                    .SetParameter("p1", sname)
                    .ExecuteUpdate();
            }

            return true;
        }, typeof(Counters));
    }

    /// <summary>
    /// Runs in two phases. The list is loaded from the database when no version was passed in or
    /// when the remote version differs from the pre-cache version. It is applied to the live cache
    /// only when applyPreCache is set, so a caller can load early and apply later. Any exception is
    /// traced and reported as false.
    /// </summary>
    public static bool ReloadCache(DbScope dbScope, CacheVid remoteVid, bool applyPreCache)
    {
        try
        {
            var isRemoteVidMissing = remoteVid == null;
            // When no version is passed, the latest one is fetched, and the list is always
            // reloaded in this case.
            if (remoteVid == null) remoteVid = RefreshLastRemoteVid(dbScope);

            if (isRemoteVidMissing || PreCachedListVid.NotEq(remoteVid))
            {
                PreCachedList = List(dbScope, "@");
                PreCachedListVid.Update(remoteVid);
            }

            if (applyPreCache && PreCachedList != null)
            {
                // Skips the rebuild when the loaded rows already match the version in CachedList.
                if (PreCachedListVid.NotEq(CachedListVid))
                {
                    CachedList.ResetRange(PreCachedList);
                    CachedListVid.Update(remoteVid);

                    // Both indexes are rebuilt from scratch, so rows deleted from the table also
                    // disappear from the cache.
                    CachedIndexed.Clear();
                    CachedIndexedCr.Clear();
                    // Groups register rows by register id; this requires each row's cashregister
                    // reference to be non-null, which IsCashRegisterSetting guarantees.
                    foreach (var g in CachedList.Where(s => s.IsCashRegisterSetting).GroupBy(s => s.cashregister.id))
                    {
                        var gr = new Dictionary<string, Counters>();
                        CachedIndexedCr.Add(g.Key, gr);
                        foreach (var c in g)
                        {
                            gr[c.name] = c;
                        } 
                    }
                    foreach (var c in CachedList.Where(s => s.IsGlobalSetting))
                    {
                        CachedIndexed[c.name] = c;
                    }

                    // Releases the pre-cache list; a later call with applyPreCache and no version
                    // change finds it null and does nothing.
                    PreCachedList = null;
                    PreCachedListVid.Update(remoteVid);
                }
            }

            return true;
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(Counters), false);
            return false;
        }
    }
}
