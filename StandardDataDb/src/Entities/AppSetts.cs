/*
 * Keeps the named settings in memory and reads and writes them by scope. ReloadCache stages the
 * database rows in PreCachedList, then swaps them into CachedList and rebuilds CachedIndexed, a
 * map from each name to its rows. Every GetCached getter reads only that map, so until a reload
 * has been applied each getter returns its default. SetSetting and DeleteExactSetting change the
 * database and edit the map in place, while CachedList keeps its rows until the next applied
 * reload. The named properties at the end wrap these getters and setters for one setting each,
 * most of them at global scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using Newtonsoft.Json;
using StandardDataDb.Api;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using static StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// One named setting. A row holds one value (string, int, decimal, bool, date, entity id or
    /// security profile) and may be narrowed to a register, a job or a user; rows of an API auth
    /// or a report belong to that owner only. The whole table is cached, and a lookup takes the
    /// narrowest row that fits the asked scope: user before job before register before global.
    /// </summary>
    public class AppSetts : BaseEntity<AppSetts>
    {
        /// <summary>
        /// The static constructor copies these values into BaseEntity&lt;AppSetts&gt;. Reassigning
        /// one of these public fields after that has run does not change the value the base class
        /// was given.
        /// </summary>
        public static string TableName = "appsetts";
        public static string[] VidTableNames = [TableName];
        public static string ClassName = nameof(AppSetts);
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.AppSetts;
        public static bool DataSync = true;

        #region Static cache

        /// <summary>
        /// The name-to-rows index behind every GetCached lookup. A reload replaces the whole
        /// dictionary, while SetSetting appends to a name's list and DeleteExactSetting removes
        /// from it, so between reloads this map and CachedList can hold different rows.
        /// </summary>
        private static Dictionary<string, List<AppSetts>> CachedIndexed = new();
        /// <summary>
        /// Holds the rows of the last applied reload. SetSetting and DeleteExactSetting do not add
        /// rows to it or remove rows from it.
        /// </summary>
        public static ObservableRangeCollection<AppSetts> CachedList = new();
        /// <summary>
        /// Starts at a version that never matches a real one, so the first reload always fetches
        /// and applies.
        /// </summary>
        public static CacheVid CachedListVid = new(-65535L, default(Guid));

        /// <summary>
        /// Rows that are loaded but not yet applied. ReloadCache sets it back to null after a swap,
        /// and PreCachedListVid records which version it holds.
        /// </summary>
        private static IList<AppSetts> PreCachedList = null;
        public static CacheVid PreCachedListVid = new(-65535L, default(Guid));

        /// <summary>
        /// Raised after a reload has swapped a new list into the cache.
        /// </summary>
        public static event Action OnAfterApplyPreCacheEvent;
        #endregion

        #region Constructors

        /// <summary>
        /// Runs on the first use of AppSetts itself, such as a static member or a constructor.
        /// Touching BaseEntity&lt;AppSetts&gt; statics alone does not run it, so the base values
        /// below exist only once AppSetts has been used.
        /// </summary>
        static AppSetts()
        {
            BaseEntity<AppSetts>.Ent = new AppSetts();
            BaseEntity<AppSetts>.TableName = TableName;
            BaseEntity<AppSetts>.VidTableNames = VidTableNames;
            BaseEntity<AppSetts>.ClassName = ClassName;
            BaseEntity<AppSetts>.EntityType = EntityType;
            BaseEntity<AppSetts>.DataSync = DataSync;
        }

        public AppSetts()
        {
        }

        /// <summary>
        /// Builds an unsaved row narrowed to the given scope. Every value column stays null until
        /// SetSetting fills it.
        /// </summary>
        public AppSetts(string sname, CashRegisters cr = null, UserJobs uj = null, Users u = null) : this()
        {
            name = sname;
            cashregister = cr;
            userjob = uj;
            user = u;
        }

        /// <summary>
        /// Builds a row owned by a report. List skips rows that have a report, so such rows never
        /// enter the cache and no GetCached getter sees them.
        /// </summary>
        public AppSetts(string sname, Reports r) : this()
        {
            name = sname;
            report = r;
        }
        #endregion

        #region Enums

        /// <summary>
        /// The numbers are what gets stored: Receipt_GroupByMode casts the int column to this enum,
        /// so renumbering a member changes how existing rows read.
        /// </summary>
        public enum ReceiptGroupByMode
        {
            Consolidate = 0,
            ARTICLE_PRICE_EXTRAVID = 1,
            ReportGroup = 2,
        }

        /// <summary>
        /// Read by AfterSettle_Behaviour. The values jump from 2 to 10, so a stored int from 3 to 9
        /// casts to a value that equals none of the named members.
        /// </summary>
        public enum After_Settle
        {
            None = 0,
            LogoutSilently = 1,
            LogoutSilently_FreshOrder_WithinTimeout = 2,
            ContinueOrderInWaitStaffArea = 10,
        }

        /// <summary>
        /// Value 0, don_t_change, is also what AfterGuestCheckPrint_Behaviour returns when no row
        /// fits.
        /// </summary>
        public enum After_GuestCheckPrint
        {
            don_t_change = 0,
            reference_page = 1,
            logout_and_reference_page = 2,
        }
        #endregion

        #region Properties

        /// <summary>
        /// Property name strings that EagerLoad and TruncateSaveOrUpdate compare against. Each one
        /// must equal the name of the mapped property it stands for.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string valuestr = nameof(valuestr);
            public const string valueint = nameof(valueint);
            public const string valuedec = nameof(valuedec);
            public const string valuebool = nameof(valuebool);
            public const string valuedate = nameof(valuedate);
            public const string valueid = nameof(valueid);
            public const string valueidtype = nameof(valueidtype);
            public const string valueidtable = nameof(valueidtable);
            public const string valuesecprofile = nameof(valuesecprofile);
            public const string cashregister = nameof(cashregister);
            public const string userjob = nameof(userjob);
            public const string user = nameof(user);
            public const string apiauth = nameof(apiauth);
            public const string report = nameof(report);
        }

        /// <summary>
        /// Value columns. SetSetting writes all of them at once and leaves every one but the given
        /// kind null, so a row written through the setters carries one kind of value.
        /// </summary>
        public virtual string valuestr { get; set; }
        public virtual int? valueint { get; set; }
        public virtual decimal? valuedec { get; set; }
        public virtual bool? valuebool { get; set; }
        public virtual DateTime? valuedate { get; set; }
        /// <summary>
        /// Read by GetCachedId and GetCachedEntity. When the value is written through
        /// SetId&lt;TEnt&gt;, valueidtype and valueidtable record which entity class and table the
        /// id belongs to.
        /// </summary>
        public virtual Guid? valueid { get; set; }
        public virtual int? valueidtype { get; set; }
        public virtual string valueidtable { get; set; }
        public virtual SecProfiles valuesecprofile { get; set; }

        /// <summary>
        /// Scope columns: a null column means the row is not narrowed on it. GetCached reads the id
        /// of each one long after the load, which is why the reload asks for them to be fetched
        /// with the row.
        /// </summary>
        public virtual CashRegisters cashregister { get; set; }
        public virtual UserJobs userjob { get; set; }
        public virtual Users user { get; set; }
        /// <summary>
        /// Rows with an API auth are excluded by both List and QueryExact. They are therefore
        /// invisible to every getter here and are never touched by SetSetting or
        /// DeleteExactSetting.
        /// </summary>
        public virtual ApiAuths apiauth { get; set; }
        public virtual Reports report { get; set; }

        /// <summary>
        /// A cast view of valueidtype. Both JSON attributes keep it out of serialized output, so
        /// only the int column is written.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual EntityValueType? valueidtypeEnum
        {
            get => (EntityValueType?)valueidtype;
            set => valueidtype = (int?)value;
        }

        /// <summary>
        /// Neither register, job nor user: the row applies everywhere.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsGlobalSetting => cashregister == null && userjob == null && user == null;

        /// <summary>
        /// True for any row with a register, including rows also narrowed to a job or a user;
        /// IsGlobalSetting is false for all of those.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsCashRegisterSetting => cashregister != null;

        #endregion

        #region Security profile setting names

        /// <summary>
        /// Names of settings whose rows hold a security profile. HasLevelCurrents takes one of
        /// these names and compares that profile with the current level.
        /// </summary>
        public const string SECPRO_BO_AUDITTRIAL = "secpro_bo_audittrial";
        public const string SECPRO_BO_CUSTOMERS = "secpro_bo_customers";
        public const string SECPRO_BO_FLOORDESIGNER = "secpro_bo_floordesigner";
        public const string SECPRO_BO_GRATUITY = "secpro_bo_gratuity";
        public const string SECPRO_BO_IMAGES = "secpro_bo_images";
        public const string SECPRO_BO_ITEMS = "secpro_bo_items";
        public const string SECPRO_BO_PAYMENTS = "secpro_bo_payments";
        public const string SECPRO_BO_POSTERMINALS = "secpro_bo_posterminals";
        public const string SECPRO_BO_REPORTS_VIEW = "secpro_bo_reports_view";
        public const string SECPRO_BO_STORESETTINGS = "secpro_bo_storesettings";
        public const string SECPRO_BO_SUPPORTSETTINGS = "secpro_bo_supportsettings";
        public const string SECPRO_BO_USERS = "secpro_bo_users";
        #endregion

        #region Gets

        /// <summary>
        /// The cached row for the name that fits the scope best: a row's register, job and user
        /// must each be unset or equal to the one asked for, and of the fitting rows the one set
        /// for a user wins, then for a job, then for a register, then the global one. fResetCache
        /// reloads the cache first. A null or empty name gives null.
        /// </summary>
        public static AppSetts GetCached(string sname, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null, bool fResetCache = false)
        {
            // This check runs before any reload, so a null name returns null even when fResetCache
            // is set.
            if (string.IsNullOrEmpty(sname))
                return null;

            // The reload fetches the latest version and reads the rows. When that version equals
            // the one already applied, the rows are not swapped in, so this does not bring in new
            // values while the version is unchanged.
            if (fResetCache)
                ReloadCache(null, null, true);

            // A name with no rows at all gives null. Before the first applied reload, that is
            // every name.
            if (!CachedIndexed.TryGetValue(sname, out var rows))
                return null;

            // The asked scope as ids. Rows are compared by id, so two different objects for the
            // same register still match.
            Guid? crId = EntityHelper.GetIdNullable(cashRegister);
            Guid? ujId = EntityHelper.GetIdNullable(userjobs);
            Guid? uId = EntityHelper.GetIdNullable(user);

            AppSetts best = null;
            int bestRank = -1;
            foreach (var s in rows)
            {
                // A row narrowed to a register, job or user is skipped unless it is narrowed to
                // the one asked for. An unset column fits any request, and a set column never fits
                // a request that leaves that argument null.
                if (s.cashregister != null && s.cashregister.id != crId) continue;
                if (s.userjob != null && s.userjob.id != ujId) continue;
                if (s.user != null && s.user.id != uId) continue;

                // The weights 4, 2 and 1 make any user row outrank any row without a user, and any
                // job row outrank a row with only a register. Example: rows global (0), register R
                // (1), job J (2), R with J (3) and user U (4). Asking for R and J with no user
                // skips the user row and returns the R-with-J row, rank 3.
                int rank = (s.user != null ? 4 : 0) + (s.userjob != null ? 2 : 0) + (s.cashregister != null ? 1 : 0);
                // The comparison is strictly greater, so among rows of equal rank the first in the
                // list wins. Reloaded lists are oldest first, and rows added by SetSetting go to
                // the end.
                if (rank > bestRank)
                {
                    best = s;
                    bestRank = rank;
                }
            }
            return best;
        }

        /// <summary>
        /// Only the row set for exactly this register, job and user (all three may be null).
        /// </summary>
        public static AppSetts GetCachedExact(string sname, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            // Unlike GetCached, each column must equal the asked id, and null matches only null.
            // Asking with no register finds only rows that have no register.
            if (string.IsNullOrEmpty(sname) || !CachedIndexed.TryGetValue(sname, out var rows))
                return null;

            // Returns the first match, so with duplicates it is the earliest in cache order.
            // GetExact, which reads the database, returns the newest instead.
            return rows.FirstOrDefault(s => s.cashregister?.id == EntityHelper.GetIdNullable(cashRegister)
                && s.userjob?.id == EntityHelper.GetIdNullable(userjobs)
                && s.user?.id == EntityHelper.GetIdNullable(user));
        }

        public static string GetCachedStr(string sname, string defaultValue = null, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            // A fitting row whose valuestr is null also falls back to defaultValue, as in every
            // non-nullable getter here. The Nullable variants return null for such a row.
            return GetCached(sname, cashRegister, userjobs, user)?.valuestr ?? defaultValue;
        }

        public static int GetCachedInt(string sname, int defaultValue = 0, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            return GetCached(sname, cashRegister, userjobs, user)?.valueint ?? defaultValue;
        }

        /// <summary>
        /// A row with a null value gives null; the default is used only when no row fits.
        /// </summary>
        public static int? GetCachedIntNullable(string sname, int? defaultValue = null, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            var ret = GetCached(sname, cashRegister, userjobs, user);
            return ret != null ? ret.valueint : defaultValue;
        }

        public static decimal GetCachedDecimal(string sname, decimal defaultValue = 0, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            // Example: GetCachedDecimal(name, 5) returns 5 for a fitting row that holds only an
            // int, because valuedec is null on that row.
            return GetCached(sname, cashRegister, userjobs, user)?.valuedec ?? defaultValue;
        }

        public static decimal? GetCachedDecimalNullable(string sname, decimal? defaultValue = null, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            var ret = GetCached(sname, cashRegister, userjobs, user);
            return ret != null ? ret.valuedec : defaultValue;
        }

        public static bool GetCachedBool(string sname, bool defaultValue = false, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            return GetCached(sname, cashRegister, userjobs, user)?.valuebool ?? defaultValue;
        }

        public static DateTime GetCachedDateTime(string sname, DateTime defaultValue = default, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            // With no fitting row, or a row without a date, this returns DateTime.MinValue unless
            // another default is passed.
            return GetCached(sname, cashRegister, userjobs, user)?.valuedate ?? defaultValue;
        }

        public static DateTime? GetCachedDateTimeNullable(string sname, DateTime? defaultValue = null, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            var ret = GetCached(sname, cashRegister, userjobs, user);
            return ret != null ? ret.valuedate : defaultValue;
        }

        public static Guid GetCachedId(string sname, Guid defaultValue = default, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            return GetCached(sname, cashRegister, userjobs, user)?.valueid ?? defaultValue;
        }

        public static Guid? GetCachedIdNullable(string sname, Guid? defaultValue = null, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            var ret = GetCached(sname, cashRegister, userjobs, user);
            return ret != null ? ret.valueid : defaultValue;
        }

        public static SecProfiles GetCachedSecProfile(string sname, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            // Has no default parameter. Null means either no fitting row or a row without a
            // profile, and HasLevelCurrents treats both as no restriction.
            return GetCached(sname, cashRegister, userjobs, user)?.valuesecprofile;
        }

        /// <summary>
        /// The entity whose id the global setting holds, read from the database; null when the
        /// setting is missing, holds no id, or the row is gone.
        /// </summary>
        private static TEnt GetCachedEntity<TEnt>(string sname) where TEnt : BaseEntity<TEnt>
        {
            // No scope is passed, so only global rows count. Get runs again on every call; nothing
            // is kept between reads of the entity properties.
            Guid? entId = GetCachedIdNullable(sname);
            return entId == null ? null : BaseEntity<TEnt>.Get(null, entId.Value);
        }

        /// <summary>
        /// True when no security profile is set for the name in the current scope, or when the
        /// current level reaches the profile's weight. The scope is the given register, job and
        /// user, each falling back to the current one.
        /// </summary>
        public static bool HasLevelCurrents(string secProName, CashRegisters cashRegister = null, UserJobs userjobs = null, Users user = null)
        {
            // Each null argument falls back to the current register, job or user in DbVars. A row
            // set for the signed-in user therefore outranks a job row, and both outrank a global
            // one.
            var secPro = GetCachedSecProfile(secProName, cashRegister ?? DbVars.cashregister, userjobs ?? DbVars.CurrentUserJob, user ?? DbVars.user);
            // Example: a profile with displayweight 50 admits a CurrentLevel of 50 or more and
            // refuses 49.
            return secPro == null || DbVars.CurrentLevel >= secPro.displayweight;
        }

        /// <summary>
        /// The drawer option of the register's public cash drawer setting, or null when unset.
        /// </summary>
        public static Clockins.DrawerOption? GetPublicCashDrawerForCr(CashRegisters cr)
        {
            // Scoped to cr only, so a row for that register beats the global row, and rows
            // narrowed to a job or user never fit. The stored int is cast straight to
            // DevAppTarget2.
            var target = (DevConfs.DevAppTarget2?)GetCachedIntNullable("publiccashdrawer", null, cr);
            switch (target)
            {
                case DevConfs.DevAppTarget2.CashDrawerA: return Clockins.DrawerOption.CashDrawerA;
                case DevConfs.DevAppTarget2.CashDrawerB: return Clockins.DrawerOption.CashDrawerB;
                case DevConfs.DevAppTarget2.CashDrawerC: return Clockins.DrawerOption.CashDrawerC;
                case DevConfs.DevAppTarget2.CashDrawerD: return Clockins.DrawerOption.CashDrawerD;
                case null: return null;
                // Every other value, including one that names no member of the enum, maps to the
                // shared PublicCashDrawer option.
                default: return Clockins.DrawerOption.PublicCashDrawer;
            }
        }

        /// <summary>
        /// Multisite sync is on and its service bus settings are all filled in.
        /// </summary>
        public static bool IsMultisiteEnabledAndConfigured(string tableName = null)
        {
            // Needs the enabled flag plus three strings that each pass IsNotNOE. MultisitePassword
            // is not part of the check.
            return MultisiteEnabled
                && MultisiteNamespace.IsNotNOE()
                && MultisiteSharedAccessKey.IsNotNOE()
                && MultisiteSubscriptionName.IsNotNOE();
        }

        /// <summary>
        /// The table's rows are sent to the other sites: multisite is configured and the table's
        /// send flag (multisite_send_TABLE) is on.
        /// </summary>
        public static bool IsMultisiteTableSend(string tableName)
        {
            // For TableName "appsetts" this reads the global bool named multisite_send_appsetts.
            // If there is no such row, the table is not sent.
            return IsMultisiteEnabledAndConfigured(tableName) && GetCachedBool("multisite_send_" + tableName, false);
        }

        /// <summary>
        /// The table's rows are taken from the other sites: multisite is configured and the table's
        /// receive flag (multisite_recv_TABLE) is on.
        /// </summary>
        public static bool IsMultisiteTableRecv(string tableName)
        {
            return IsMultisiteEnabledAndConfigured(tableName) && GetCachedBool("multisite_recv_" + tableName, false);
        }

        public static bool IsMultisiteReadyForTable(string tableName)
        {
            // True when either direction is on for the table, each direction still requiring the
            // multisite configuration.
            return IsMultisiteTableSend(tableName) || IsMultisiteTableRecv(tableName);
        }
        #endregion

        #region Sets

        public static bool SetStr(DbScope dbScope, string sname, string val, CashRegisters cr = null, UserJobs uj = null, Users u = null)
        {
            // Each typed setter puts its value in its own slot and null in all the others. So
            // SetStr on a name that held an int leaves that int null.
            return SetSetting(dbScope, sname, cr, uj, u, val, null, null, null, null, null, null, null, null);
        }

        public static bool SetInt(DbScope dbScope, string sname, int? val, CashRegisters cr = null, UserJobs uj = null, Users u = null)
        {
            return SetSetting(dbScope, sname, cr, uj, u, null, val, null, null, null, null, null, null, null);
        }

        public static bool SetDecimal(DbScope dbScope, string sname, decimal? val, CashRegisters cr = null, UserJobs uj = null, Users u = null)
        {
            return SetSetting(dbScope, sname, cr, uj, u, null, null, val, null, null, null, null, null, null);
        }

        public static bool SetBool(DbScope dbScope, string sname, bool? val, CashRegisters cr = null, UserJobs uj = null, Users u = null)
        {
            return SetSetting(dbScope, sname, cr, uj, u, null, null, null, val, null, null, null, null, null);
        }

        public static bool SetDateTime(DbScope dbScope, string sname, DateTime? val, CashRegisters cr = null, UserJobs uj = null, Users u = null)
        {
            return SetSetting(dbScope, sname, cr, uj, u, null, null, null, null, val, null, null, null, null);
        }

        public static bool SetId(DbScope dbScope, string sname, Guid? val, EntityValueType? valIdType = null, string valIdTable = null, CashRegisters cr = null, UserJobs uj = null, Users u = null)
        {
            // valIdType and valIdTable default to null here. SetId<TEnt> below fills them from the
            // entity class instead.
            return SetSetting(dbScope, sname, cr, uj, u, null, null, null, null, null, val, valIdType, valIdTable, null);
        }

        public static bool SetId<TEnt>(DbScope dbScope, string sname, TEnt val, CashRegisters cr = null, UserJobs uj = null, Users u = null) where TEnt : BaseEntity<TEnt>
        {
            // The entity type and table name come from TEnt's BaseEntity statics, not from the
            // value passed in.
            return SetSetting(dbScope, sname, cr, uj, u, null, null, null, null, null, EntityHelper.GetIdNullable(val), BaseEntity<TEnt>.EntityType, BaseEntity<TEnt>.TableName, null);
        }

        public static bool SetSecProfile(DbScope dbScope, string sname, SecProfiles val, CashRegisters cr = null, UserJobs uj = null, Users u = null)
        {
            return SetSetting(dbScope, sname, cr, uj, u, null, null, null, null, null, null, null, null, val);
        }

        public static bool SetSettingOrDeleteExact(
            DbScope dbScope,
            bool isDelete,
            string sname, CashRegisters cr, UserJobs uj, Users u,
            string valStr,
            int? valInt,
            decimal? valDecimal,
            bool? valBool,
            DateTime? valDate,
            Guid? valId,
            EntityValueType? valIdType,
            string valIdTable,
            SecProfiles valSecProfile)
        {
            // isDelete decides between writing and removing the exact-scope row. The value
            // arguments only matter when writing.
            if (!isDelete)
                return SetSetting(dbScope, sname, cr, uj, u, valStr, valInt, valDecimal, valBool, valDate, valId, valIdType, valIdTable, valSecProfile);

            return DeleteExactSetting(dbScope, sname, cr, uj, u);
        }

        /// <summary>
        /// Writes the row set for exactly this scope, creating it when missing. Every value column
        /// is overwritten, so writing one kind of value clears the others. The cache holds the row
        /// at once.
        /// </summary>
        static bool SetSetting(
            DbScope dbScope,
            string sname, CashRegisters cr, UserJobs uj, Users u,
            string valStr,
            int? valInt,
            decimal? valDecimal,
            bool? valBool,
            DateTime? valDate,
            Guid? valId,
            EntityValueType? valIdType,
            string valIdTable,
            SecProfiles valSecProfile)
        {
            // An empty name writes nothing and returns false without opening a scope.
            if (string.IsNullOrEmpty(sname))
                return false;

            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs =>
            {
                var isCached = true;
                // The cached row is preferred, so it is changed in place and every later lookup
                // sees the new values without a reload.
                var s = GetCachedExact(sname, cr, uj, u);
                if (s == null)
                {
                    isCached = false;
                    // The database is asked only when the cache has no exact row, and it returns
                    // the newest row for that scope. "@" is passed so the row's scope references
                    // can be read later from the cache. If no row exists, a new one is built.
                    s = GetExact(dbs, sname, cr, uj, u, "@") ?? new AppSetts(sname, cr, uj, u);
                }

                s.valuestr = valStr;
                s.valueint = valInt;
                s.valuedec = valDecimal;
                s.valuebool = valBool;
                // Rounded the same way TruncateSaveOrUpdate rounds, so the cached copy holds the
                // same date that is stored.
                s.valuedate = valDate?.ToSqlDateTimePrecision();
                s.valueid = valId;
                s.valueidtypeEnum = valIdType;
                s.valueidtable = valIdTable;
                s.valuesecprofile = valSecProfile;
                s.SaveOrUpdate(dbs);

                // A row found in the database or newly created is added to its name's list, and
                // the list is created for a first-time name. CachedList is left as it is.
                if (!isCached)
                {
                    if (!CachedIndexed.TryGetValue(sname, out var rows))
                    {
                        rows = new List<AppSetts>();
                        CachedIndexed.Add(sname, rows);
                    }
                    rows.Add(s);
                }

                return true;
            }, typeof(AppSetts));
        }

        /// <summary>
        /// Deletes every row of the name set for exactly this scope (all three may be null).
        /// </summary>
        public static bool DeleteExactSetting(DbScope dbScope, string sname, CashRegisters cr = null, UserJobs uj = null, Users u = null)
        {
            if (string.IsNullOrEmpty(sname))
                return false;

            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs =>
            {
                // Rows matching exactly are removed from the cache first, using the same
                // null-matches-null rule as GetCachedExact. A broader row of the same name stays
                // and can still answer GetCached.
                if (CachedIndexed.TryGetValue(sname, out var rows))
                    rows.RemoveAll(s => s.cashregister?.id == EntityHelper.GetIdNullable(cr)
                        && s.userjob?.id == EntityHelper.GetIdNullable(uj)
                        && s.user?.id == EntityHelper.GetIdNullable(u));

                // Every matching database row is deleted, not just the newest, so duplicates of
                // one scope go together.
                foreach (var s in ListExact(dbs, sname, cr, uj, u))
                    s.Delete(dbs, true);

                return true;
            }, typeof(AppSetts));
        }
        #endregion

        #region Query Helpers

        private static IQueryOver<AppSetts, AppSetts> QueryExact(DbScope dbs, string sname, CashRegisters cr, UserJobs uj, Users u)
        {
            // Rows owned by an API auth or a report never match.
            var q = dbs.QueryOver<AppSetts>().Where(x => x.name == sname && x.apiauth == null && x.report == null);
            // A null argument demands a null column, so the query covers exactly one scope. It
            // never widens to global rows the way GetCached does.
            q = cr != null ? q.Where(x => x.cashregister == cr) : q.Where(x => x.cashregister == null);
            q = uj != null ? q.Where(x => x.userjob == uj) : q.Where(x => x.userjob == null);
            q = u != null ? q.Where(x => x.user == u) : q.Where(x => x.user == null);
            return q;
        }

        private static IList<AppSetts> ListExact(DbScope dbs, string sname, CashRegisters cr, UserJobs uj, Users u)
        {
            return QueryExact(dbs, sname, cr, uj, u).List();
        }

        /// <summary>
        /// The newest row of the name set for exactly this scope, or null.
        /// </summary>
        public static AppSetts GetExact(DbScope dbScope, string sname, CashRegisters cr, UserJobs uj, Users u, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody((dbs) =>
            {
                // Orders by created, newest first, and takes at most one row.
                return EntityHelper.EagerLoad(QueryExact(dbs, sname, cr, uj, u), eagerProperties)
                    .OrderBy(x => x.created).Desc.Take(1).SingleOrDefault();
            }, typeof(AppSetts));
        }

        /// <summary>
        /// Every setting that is not owned by an API auth or a report, oldest first.
        /// </summary>
        public static IList<AppSetts> List(DbScope dbScope, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody((dbs) =>
            {
                // Rows with a null name are left out, as are owned rows. Only the rows this
                // returns can reach the cache.
                var q = EntityHelper.EagerLoad(dbs.QueryOver<AppSetts>().Where(x => x.name != null && x.apiauth == null && x.report == null), eagerProperties)
                    .OrderBy(x => x.created).Asc;
                return q.List();
            }, typeof(AppSetts));
        }

        public static new CacheVid RefreshLastRemoteVid(DbScope dbScope = null)
        {
            // The new keyword hides the inherited static. This version only forwards, so both
            // calls give the same version.
            return BaseEntity<AppSetts>.RefreshLastRemoteVid(dbScope);
        }

        public static void ReloadCache()
        {
            // Fetches the current version and applies it in one call.
            ReloadCache(null, null, true);
        }

        /// <summary>
        /// Loads the list into a pre-cache and, with applyPreCache, swaps it into the cache, as the
        /// other cached entities do. Returns false only when an exception was caught and logged.
        /// </summary>
        public static bool ReloadCache(DbScope dbScope, CacheVid remoteVid, bool applyPreCache = true)
        {
            try
            {
                var isRemoteVidMissing = remoteVid == null;
                // With no version given, the latest one is fetched and the rows are read again
                // whatever PreCachedListVid holds.
                if (remoteVid == null) remoteVid = RefreshLastRemoteVid(dbScope);

                // With a version given, rows are read only when the staged version differs from
                // it, so repeated calls for one version cost one query.
                if (isRemoteVidMissing || PreCachedListVid.NotEq(remoteVid))
                {
                    PreCachedList = List(dbScope, "@");
                    PreCachedListVid.Update(remoteVid);
                }

                // Staged rows are applied only when their version differs from the applied one.
                // Example: applied 7 and staged 7 swaps nothing, even if the rows were just read
                // again; staged 8 is swapped in.
                if (applyPreCache && PreCachedList != null && PreCachedListVid.NotEq(CachedListVid))
                {
                    // The index lists built below keep CachedList's order, which for loaded rows
                    // is oldest first. GetCached settles ties by that order.
                    CachedList.ResetRange(PreCachedList);
                    CachedListVid.Update(remoteVid);

                    // The index is built in a new dictionary and assigned in one step, so a reader
                    // sees either the old map or the complete new one.
                    var indexed = new Dictionary<string, List<AppSetts>>();
                    foreach (var g in CachedList.GroupBy(s => s.name))
                        indexed[g.Key] = g.ToList();
                    CachedIndexed = indexed;

                    // Dropping the staged list means a later call cannot apply anything until new
                    // rows have been loaded.
                    PreCachedList = null;
                    PreCachedListVid.Update(remoteVid);

                    // Handlers run after both CachedList and CachedIndexed hold the new rows. An
                    // exception from a handler is caught below and makes the call return false,
                    // even though the swap has already happened.
                    OnAfterApplyPreCacheEvent?.Invoke();
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(AppSetts), false);
                return false;
            }
        }

        /// <summary>
        /// "@" fetches the security profile value and the register, job and user the row is set
        /// for, so the cached rows can be read after their session is closed.
        /// </summary>
        public override bool EagerLoad(IQueryOver<AppSetts, AppSetts> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            if (eagerProperties.IsEagerProperty(Egr.Single, Properties.valuesecprofile))
                cri.Fetch(SelectMode.Fetch, s => s.valuesecprofile);
            if (eagerProperties.IsEagerProperty(Egr.Single, Properties.cashregister))
                cri.Fetch(SelectMode.Fetch, s => s.cashregister);
            if (eagerProperties.IsEagerProperty(Egr.Single, Properties.userjob))
                cri.Fetch(SelectMode.Fetch, s => s.userjob);
            if (eagerProperties.IsEagerProperty(Egr.Single, Properties.user))
                cri.Fetch(SelectMode.Fetch, s => s.user);

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        /// <summary>
        /// Trims the name to 128 characters, valueidtable to 64, and rounds the date to SQL
        /// precision, before the base class writes the fields.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            // The stored values come from this entity's own properties, not from fields[idx]. For
            // example, a 130-character name is stored as its first 128 characters.
            if (propertyName == Properties.name)
                fields[idx] = name?.Truncate(128);
            else if (propertyName == Properties.valueidtable)
                fields[idx] = valueidtable?.Truncate(64);
            else if (propertyName == Properties.valuedate)
                fields[idx] = valuedate?.ToSqlDateTimePrecision();

            // The base class still receives every property, whether it was changed here or not.
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }
        #endregion

        #region Named settings

        /// <summary>
        /// Scoped to the current register through DbVars, so a register row beats the global text.
        /// LineDisplayWelcomeText below reads the same name at global scope only.
        /// </summary>
        public static string CrLineDisplayWelcomeText => GetCachedStr("linedisplaywelcometext", null, DbVars.cashregister);

        /// <summary>
        /// The connection string is returned only while the enabled flag is on. Turning the flag
        /// off hides a stored string without deleting it; the cold-storage property below works the
        /// same way.
        /// </summary>
        public static string AzureHotBlobConnString_EnabledOrDefault => GetCachedBool("azurehotblob_enabled", false) ? GetCachedStr("azurehotblobconnstring") : null;

        public static string AzureColdBlobConnString_EnabledOrDefault => GetCachedBool("azurecoldblob_enabled", false) ? GetCachedStr("azurecoldblobconnstring") : null;

        /// <summary>
        /// All three conditions must hold: the flag is on, and the namespace and the key each pass
        /// IsNotNOE.
        /// </summary>
        public static bool AzureRelayEnabledAndConfigured => AzureRelayEnabled && AzureRelayNamespace.IsNotNOE() && AzureRelaySharedAccessKey.IsNotNOE();

        /// <summary>
        /// Needs four conditions, so a missing site id or key alone makes the check false.
        /// </summary>
        public static bool DirectoryHeartbeatConfigured => DirectoryHeartbeatEnabled && DirectoryBaseUrl.IsNotNOE() && DirectorySiteId.IsNotNOE() && DirectoryPosKey.IsNotNOE();

        public static bool EmailSmtpEnabledAndConfigured => GetCachedBool("emailsmtpenabled", false) && EmailSmtpHost.IsNotNOE();

        /// <summary>
        /// Needs the flag, the key and the sender address; the SMTP check above needs only the flag
        /// and the host.
        /// </summary>
        public static bool SendGridEnabledAndConfigured => GetCachedBool("sendgridenabled", false) && SendGridApiKey.IsNotNOE() && SendGridEmailFrom.IsNotNOE();

        /// <summary>
        /// Getters that pass no scope see only global rows. A row set for a register, job or user
        /// is skipped when those arguments are null, so per-register values of these names are
        /// never read here.
        /// </summary>
        public static string SiteNameExe => GetCachedStr("sitename");

        /// <summary>
        /// Null when unset. Only the date column is read, so a row of this name that holds a string
        /// also gives null.
        /// </summary>
        public static DateTime? ReportDayStartTimeExe => GetCachedDateTimeNullable("reportdaystarttime");

        /// <summary>
        /// Stored as JSON in the string value.
        /// </summary>
        public static ApiGloriaFood.GfMapping GloriaFood_Mapping
        {
            get
            {
                // Empty or missing text gives null. Otherwise the JSON is deserialized on every
                // read, so changing the returned object has no effect until it is assigned back.
                var json = GetCachedStr("gloriafood_mapping");
                return json.IsNOE() ? null : JsonConvert.DeserializeObject<ApiGloriaFood.GfMapping>(json);
            }
            // Assigning null stores a row with all values null rather than deleting the row; the
            // getter then returns null again.
            set => SetStr(null, "gloriafood_mapping", value == null ? null : JsonConvert.SerializeObject(value));
        }

        /// <summary>
        /// The printer groups whose ids the setting holds, comma separated.
        /// </summary>
        public static IList<DevGroups> GloriaFood_Orders_DevGroups
        {
            get
            {
                // Example: "A, ,B" splits into three parts. The blank part trims to nothing and
                // fails to parse, as does B if it is not a Guid; both are dropped, leaving A.
                var ids = (GetCachedStr("gloriafood_orders_devgroupids") ?? "")
                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => Guid.TryParse(s.Trim(), out var g) ? g : Guid.Empty)
                    .Where(g => g != Guid.Empty)
                    .ToList();
                // With no ids there is no query and the result is an empty list. Otherwise the
                // groups are read from the database on every access.
                return ids.Count == 0 ? new List<DevGroups>() : DevGroups.ListIsIn(null, ids);
            }
        }

        /// <summary>
        /// Stored as JSON in the string value.
        /// </summary>
        public static List<ApiUberEats.MenuServiceAvailability> UberEats_Menu_Availability
        {
            get
            {
                var json = GetCachedStr("ubereats_menu_availability");
                // Same rules as the mapping above: null for empty text, and a new list on each
                // read.
                return json.IsNOE() ? null : JsonConvert.DeserializeObject<List<ApiUberEats.MenuServiceAvailability>>(json);
            }
            // Storing null keeps the row with a null string, and reads then return null.
            set => SetStr(null, "ubereats_menu_availability", value == null ? null : JsonConvert.SerializeObject(value));
        }

        /// <summary>
        /// Cast from the int column, so an unset row or a stored null reads as don_t_change.
        /// </summary>
        public static After_GuestCheckPrint AfterGuestCheckPrint_Behaviour => (After_GuestCheckPrint)GetCachedInt("afterguestcheckprint_behaviour", (int)After_GuestCheckPrint.don_t_change);

        /// <summary>
        /// With no row, or a row holding no int, this returns LogoutSilently (value 1).
        /// </summary>
        public static After_Settle AfterSettle_Behaviour => (After_Settle)GetCachedInt("aftersettle_behaviour", (int)After_Settle.LogoutSilently);

        public static int? ApiPosHttpPort
        {
            // Has no default: null means no port is set for this endpoint.
            get => GetCachedIntNullable("apiposhttpport");
            set => SetInt(null, "apiposhttpport", value);
        }

        public static int? ApiServiceHttpPort
        {
            // Never null on read: unset and stored null both read as 3928, the port used in
            // ApiPosHelper's example. Setting null stores null.
            get => GetCachedIntNullable("apiservicehttpport") ?? 3928;
            set => SetInt(null, "apiservicehttpport", value);
        }

        public static bool ArticlePluIncremental
        {
            // As with every bool flag below, a missing row and a row holding no bool both read as
            // false.
            get => GetCachedBool("articlepluincremental", false);
            set => SetBool(null, "articlepluincremental", value);
        }

        public static bool ArticlePluMandatory
        {
            get => GetCachedBool("articleplumandatory", false);
            set => SetBool(null, "articleplumandatory", value);
        }

        public static bool AutoDeleteOrderWhenEmpty
        {
            get => GetCachedBool("autodeleteorderwhenempty", false);
            set => SetBool(null, "autodeleteorderwhenempty", value);
        }

        public static bool AutoUpdateEnabled
        {
            get => GetCachedBool("autoupdateenabled", false);
            set => SetBool(null, "autoupdateenabled", value);
        }

        public static string AutoUpdateGroupName
        {
            get => GetCachedStr("autoupdategroupname");
            set => SetStr(null, "autoupdategroupname", value);
        }

        public static bool AzureRelayEnabled
        {
            get => GetCachedBool("azurerelayenabled", false);
            set => SetBool(null, "azurerelayenabled", value);
        }

        public static string AzureRelayNamespace
        {
            get => GetCachedStr("azurerelaynamespace");
            set => SetStr(null, "azurerelaynamespace", value);
        }

        public static string AzureRelaySharedAccessKey
        {
            get => GetCachedStr("azurerelaysharedaccesskey");
            set => SetStr(null, "azurerelaysharedaccesskey", value);
        }

        public static bool Backup_DbccCheckdb_Enabled
        {
            get => GetCachedBool("backup_dbcccheckdb_enabled", false);
            set => SetBool(null, "backup_dbcccheckdb_enabled", value);
        }

        public static bool Backup_EOD_Enabled
        {
            get => GetCachedBool("backup_eod_enabled", false);
            set => SetBool(null, "backup_eod_enabled", value);
        }

        public static string Backup_LastFileName
        {
            get => GetCachedStr("backup_lastfilename");
            set => SetStr(null, "backup_lastfilename", value);
        }

        public static DateTime? Backup_LastPerformedUTC
        {
            // Nullable, so unset reads as null. The value is rounded to SQL precision on write, so
            // a time read back can differ from the one set below that precision.
            get => GetCachedDateTimeNullable("backup_lastperformedutc");
            set => SetDateTime(null, "backup_lastperformedutc", value);
        }

        public static bool Backup_RebuildIndexes_Enabled
        {
            get => GetCachedBool("backup_rebuildindexes_enabled", false);
            set => SetBool(null, "backup_rebuildindexes_enabled", value);
        }

        public static bool Backup_TruncateLog
        {
            get => GetCachedBool("backup_truncatelog", false);
            set => SetBool(null, "backup_truncatelog", value);
        }

        public static bool CapsLock_Remember
        {
            get => GetCachedBool("capslock_remember", false);
            set => SetBool(null, "capslock_remember", value);
        }

        public static string CashDrawerKick1Command
        {
            get => GetCachedStr("cashdrawerkick1command");
            set => SetStr(null, "cashdrawerkick1command", value);
        }

        public static decimal? Cashup_StartupFloat_FixedAmount
        {
            // Null when unset, so a missing amount can be told apart from an amount of 0.
            get => GetCachedDecimalNullable("cashup_startupfloat_fixedamount");
            set => SetDecimal(null, "cashup_startupfloat_fixedamount", value);
        }

        public static bool Confirm_Items_Void
        {
            get => GetCachedBool("confirm_items_void", false);
            set => SetBool(null, "confirm_items_void", value);
        }

        public static bool CrQRCodePrinting_Disabled
        {
            get => GetCachedBool("crqrcodeprinting_disabled", false);
            set => SetBool(null, "crqrcodeprinting_disabled", value);
        }

        public static string CustomBarcodeFormats
        {
            get => GetCachedStr("custombarcodeformats");
            set => SetStr(null, "custombarcodeformats", value);
        }

        public static bool CustomBarcodeFormatsEnabled
        {
            get => GetCachedBool("custombarcodeformatsenabled", false);
            set => SetBool(null, "custombarcodeformatsenabled", value);
        }

        public static bool Database_AutoClose_Off
        {
            get => GetCachedBool("database_autoclose_off", false);
            set => SetBool(null, "database_autoclose_off", value);
        }

        public static string DbccCheckdb_LastMessageText
        {
            get => GetCachedStr("dbcccheckdb_lastmessagetext");
            set => SetStr(null, "dbcccheckdb_lastmessagetext", value);
        }

        public static DateTime DbccCheckdb_LastPerformedUTC
        {
            // Non-nullable: unset reads as DateTime.MinValue rather than null, unlike
            // Backup_LastPerformedUTC.
            get => GetCachedDateTime("dbcccheckdb_lastperformedutc");
            set => SetDateTime(null, "dbcccheckdb_lastperformedutc", value);
        }

        public static int? DbccCheckdb_MaxLevel
        {
            get => GetCachedIntNullable("dbcccheckdb_maxlevel");
            set => SetInt(null, "dbcccheckdb_maxlevel", value);
        }

        public static int? DbccCheckdb_MaxState
        {
            get => GetCachedIntNullable("dbcccheckdb_maxstate");
            set => SetInt(null, "dbcccheckdb_maxstate", value);
        }

        public static string DbccCheckdb_NotificationEmails
        {
            get => GetCachedStr("dbcccheckdb_notificationemails");
            set => SetStr(null, "dbcccheckdb_notificationemails", value);
        }

        public static bool DeductCommission_When_ClockOut
        {
            get => GetCachedBool("deductcommission_when_clockout", false);
            set => SetBool(null, "deductcommission_when_clockout", value);
        }

        /// <summary>
        /// Entity settings have no setter here; they are written with SetId&lt;TEnt&gt;. Each read
        /// runs a database Get for the stored global id.
        /// </summary>
        public static Taxes DefaultTax => GetCachedEntity<Taxes>("defaulttaxid");

        public static string DirectoryBaseUrl
        {
            get => GetCachedStr("directorybaseurl");
            set => SetStr(null, "directorybaseurl", value);
        }

        public static bool DirectoryHeartbeatEnabled
        {
            get => GetCachedBool("directoryheartbeatenabled", false);
            set => SetBool(null, "directoryheartbeatenabled", value);
        }

        public static bool DirectoryLicenseSyncEnabled
        {
            get => GetCachedBool("directorylicensesyncenabled", false);
            set => SetBool(null, "directorylicensesyncenabled", value);
        }

        public static string DirectoryPosKey
        {
            get => GetCachedStr("directoryposkey");
            set => SetStr(null, "directoryposkey", value);
        }

        public static bool DirectorySettingsSyncEnabled
        {
            get => GetCachedBool("directorysettingssyncenabled", false);
            set => SetBool(null, "directorysettingssyncenabled", value);
        }

        public static string DirectorySiteId
        {
            get => GetCachedStr("directorysiteid");
            set => SetStr(null, "directorysiteid", value);
        }

        public static bool DisplayChangeAfterSettle
        {
            get => GetCachedBool("displaychangeaftersettle", false);
            set => SetBool(null, "displaychangeaftersettle", value);
        }

        public static bool DisplayConfirmationBeforeSettle
        {
            get => GetCachedBool("displayconfirmationbeforesettle", false);
            set => SetBool(null, "displayconfirmationbeforesettle", value);
        }

        public static string EmailSmtpHost
        {
            get => GetCachedStr("emailsmtphost");
            set => SetStr(null, "emailsmtphost", value);
        }

        public static string EmailSmtpPass
        {
            get => GetCachedStr("emailsmtppass");
            set => SetStr(null, "emailsmtppass", value);
        }

        /// <summary>
        /// Read-only. Gives 0 when unset or when the row holds no int.
        /// </summary>
        public static int EmailSmtpPort => GetCachedInt("emailsmtpport", 0);

        public static bool EmailSmtpSsl
        {
            get => GetCachedBool("emailsmtpssl", false);
            set => SetBool(null, "emailsmtpssl", value);
        }

        public static string EmailSmtpUser
        {
            get => GetCachedStr("emailsmtpuser");
            set => SetStr(null, "emailsmtpuser", value);
        }

        public static bool EodAutoCashupCheckout
        {
            get => GetCachedBool("eodautocashupcheckout", false);
            set => SetBool(null, "eodautocashupcheckout", value);
        }

        public static bool EodAutoCashupCount
        {
            get => GetCachedBool("eodautocashupcount", false);
            set => SetBool(null, "eodautocashupcount", value);
        }

        public static bool EodAutoEmplClockOut
        {
            get => GetCachedBool("eodautoemplclockout", false);
            set => SetBool(null, "eodautoemplclockout", value);
        }

        /// <summary>
        /// Read-only. Null when unset or when the row holds no date.
        /// </summary>
        public static DateTime? EodAutoNotRunAfterTime => GetCachedDateTimeNullable("eodautonotrunaftertime");

        public static int? EodAutoNotRunInHours
        {
            get => GetCachedIntNullable("eodautonotruninhours");
            set => SetInt(null, "eodautonotruninhours", value);
        }

        public static Payments EodAutoSettleOpenTo => GetCachedEntity<Payments>("eodautosettleopentoid");

        public static bool EodIgnoreNotCountedCashups
        {
            get => GetCachedBool("eodignorenotcountedcashups", false);
            set => SetBool(null, "eodignorenotcountedcashups", value);
        }

        public static bool EodIgnoreOpenReceipts
        {
            get => GetCachedBool("eodignoreopenreceipts", false);
            set => SetBool(null, "eodignoreopenreceipts", value);
        }

        public static bool FingerprintReaderUseFirst
        {
            get => GetCachedBool("fingerprintreaderusefirst", false);
            set => SetBool(null, "fingerprintreaderusefirst", value);
        }

        /// <summary>
        /// Image settings behave like other entity settings: null when unset or when the stored id
        /// points to no row.
        /// </summary>
        public static Images Form_Icon_Image => GetCachedEntity<Images>("form_icon_imageid");

        public static bool GloriaFood_Enabled
        {
            get => GetCachedBool("gloriafood_enabled", false);
            set => SetBool(null, "gloriafood_enabled", value);
        }

        public static Payments GloriaFood_Orders_Cash => GetCachedEntity<Payments>("gloriafood_orders_cashid");

        public static Payments GloriaFood_Orders_CreditCard => GetCachedEntity<Payments>("gloriafood_orders_creditcardid");

        public static Departments GloriaFood_Orders_Department => GetCachedEntity<Departments>("gloriafood_orders_departmentid");

        public static int? GloriaFood_Orders_FullyPaid
        {
            get => GetCachedIntNullable("gloriafood_orders_fullypaid");
            set => SetInt(null, "gloriafood_orders_fullypaid", value);
        }

        public static Groups GloriaFood_Orders_Group => GetCachedEntity<Groups>("gloriafood_orders_groupid");

        public static bool GloriaFood_Orders_IsCreateMissingAdds
        {
            get => GetCachedBool("gloriafood_orders_iscreatemissingadds", false);
            set => SetBool(null, "gloriafood_orders_iscreatemissingadds", value);
        }

        public static Payments GloriaFood_Orders_Online => GetCachedEntity<Payments>("gloriafood_orders_onlineid");

        public static int GloriaFood_Orders_PreOrderCreateMinutes => GetCachedInt("gloriafood_orders_preordercreateminutes", 0);

        public static Taxes GloriaFood_Orders_Tax => GetCachedEntity<Taxes>("gloriafood_orders_taxid");

        public static Users GloriaFood_Orders_User => GetCachedEntity<Users>("gloriafood_orders_userid");

        public static UserJobs GloriaFood_Orders_UserJob => GetCachedEntity<UserJobs>("gloriafood_orders_userjobid");

        public static string GloriaFood_RestaurantKey
        {
            get => GetCachedStr("gloriafood_restaurantkey");
            set => SetStr(null, "gloriafood_restaurantkey", value);
        }

        public static string GoogleApiKey
        {
            get => GetCachedStr("googleapikey");
            set => SetStr(null, "googleapikey", value);
        }

        public static bool GoogleEnabled
        {
            get => GetCachedBool("googleenabled", false);
            set => SetBool(null, "googleenabled", value);
        }

        public static bool GroupNrMandatory
        {
            get => GetCachedBool("groupnrmandatory", false);
            set => SetBool(null, "groupnrmandatory", value);
        }

        public static bool GuestCheck_Consolidate
        {
            get => GetCachedBool("guestcheck_consolidate", false);
            set => SetBool(null, "guestcheck_consolidate", value);
        }

        public static bool GuestCheck_GroupBy
        {
            get => GetCachedBool("guestcheck_groupby", false);
            set => SetBool(null, "guestcheck_groupby", value);
        }

        public static bool GuestCheck_Logotype_Enabled
        {
            get => GetCachedBool("guestcheck_logotype_enabled", false);
            set => SetBool(null, "guestcheck_logotype_enabled", value);
        }

        /// <summary>
        /// Defaults to 1 guest when unset; GuestQty_MaxValue below defaults to 99 the same way.
        /// </summary>
        public static int GuestQty_DefaultValue => GetCachedInt("guestqty_defaultvalue", 1);

        public static int GuestQty_MaxValue => GetCachedInt("guestqty_maxvalue", 99);

        public static bool HotelierEnabled
        {
            get => GetCachedBool("hotelierenabled", false);
            set => SetBool(null, "hotelierenabled", value);
        }

        public static string HotelierHost
        {
            get => GetCachedStr("hotelierhost");
            set => SetStr(null, "hotelierhost", value);
        }

        /// <summary>
        /// Read-only. Gives 0 when unset.
        /// </summary>
        public static int HotelierPort => GetCachedInt("hotelierport", 0);

        public static int? HotelierSiteId
        {
            get => GetCachedIntNullable("hoteliersiteid");
            set => SetInt(null, "hoteliersiteid", value);
        }

        public static bool IncludeDrawerFloatInCashDue
        {
            get => GetCachedBool("includedrawerfloatincashdue", false);
            set => SetBool(null, "includedrawerfloatincashdue", value);
        }

        public static DateTime IndexRebuild_LastPerformedUTC
        {
            // Like the check-database time above, unset reads as DateTime.MinValue, not null.
            get => GetCachedDateTime("indexrebuild_lastperformedutc");
            set => SetDateTime(null, "indexrebuild_lastperformedutc", value);
        }

        public static Images Invoice_Logotype => GetCachedEntity<Images>("invoice_logotypeid");

        /// <summary>
        /// Cast from the int column; unset gives NotSet.
        /// </summary>
        public static RItems.RItemCommissionType ItemCommission => (RItems.RItemCommissionType)GetCachedInt("itemcommission", (int)RItems.RItemCommissionType.NotSet);

        /// <summary>
        /// Defaults to 4 columns here and 2 rows below when unset.
        /// </summary>
        public static int KdsColumns => GetCachedInt("kdscolumns", 4);

        public static int KdsRows => GetCachedInt("kdsrows", 2);

        public static bool KdsShowAllTickets
        {
            get => GetCachedBool("kdsshowalltickets", false);
            set => SetBool(null, "kdsshowalltickets", value);
        }

        public static bool KitchenReceipt_Consolidate
        {
            get => GetCachedBool("kitchenreceipt_consolidate", false);
            set => SetBool(null, "kitchenreceipt_consolidate", value);
        }

        public static bool KitchenReceipt_GroupBy
        {
            get => GetCachedBool("kitchenreceipt_groupby", false);
            set => SetBool(null, "kitchenreceipt_groupby", value);
        }

        public static bool KitchenReceipt_ItemSpace
        {
            get => GetCachedBool("kitchenreceipt_itemspace", false);
            set => SetBool(null, "kitchenreceipt_itemspace", value);
        }

        public static bool LabelPluIncremental
        {
            get => GetCachedBool("labelpluincremental", false);
            set => SetBool(null, "labelpluincremental", value);
        }

        public static bool LabelPluMandatory
        {
            get => GetCachedBool("labelplumandatory", false);
            set => SetBool(null, "labelplumandatory", value);
        }

        public static bool LabelPopupEnabled
        {
            get => GetCachedBool("labelpopupenabled", false);
            set => SetBool(null, "labelpopupenabled", value);
        }

        public static string LanguageChangeCode
        {
            get => GetCachedStr("languagechangecode");
            set => SetStr(null, "languagechangecode", value);
        }

        public static string LicensePOS_SupportedVersion
        {
            get => GetCachedStr("licensepos_supportedversion");
            set => SetStr(null, "licensepos_supportedversion", value);
        }

        public static string LineDisplayBlinkText
        {
            get => GetCachedStr("linedisplayblinktext");
            set => SetStr(null, "linedisplayblinktext", value);
        }

        public static bool LineDisplayBlinkText_Enabled
        {
            get => GetCachedBool("linedisplayblinktext_enabled", false);
            set => SetBool(null, "linedisplayblinktext_enabled", value);
        }

        /// <summary>
        /// Defaults to 2 seconds when unset.
        /// </summary>
        public static int LineDisplayBlinkText_IntervalSeconds => GetCachedInt("linedisplayblinktext_intervalseconds", 2);

        public static string LineDisplayWelcomeText
        {
            get => GetCachedStr("linedisplaywelcometext");
            set => SetStr(null, "linedisplaywelcometext", value);
        }

        /// <summary>
        /// The three idle timeouts are read-only and each defaults to 0 seconds.
        /// </summary>
        public static int LogoutIdle_TimeoutSeconds_OrderScreen => GetCachedInt("logoutidle_timeoutseconds_orderscreen", 0);

        public static int LogoutIdle_TimeoutSeconds_SettleScreen => GetCachedInt("logoutidle_timeoutseconds_settlescreen", 0);

        public static int LogoutIdle_TimeoutSeconds_WelcomeScreen => GetCachedInt("logoutidle_timeoutseconds_welcomescreen", 0);

        public static string Loop_ApiKey
        {
            get => GetCachedStr("loop_apikey");
            set => SetStr(null, "loop_apikey", value);
        }

        public static string Loop_ApiProdAdminUrl
        {
            get => GetCachedStr("loop_apiprodadminurl");
            set => SetStr(null, "loop_apiprodadminurl", value);
        }

        public static string Loop_ApiProdFleetUrl
        {
            get => GetCachedStr("loop_apiprodfleeturl");
            set => SetStr(null, "loop_apiprodfleeturl", value);
        }

        public static string Loop_ApiProdUrl
        {
            get => GetCachedStr("loop_apiprodurl");
            set => SetStr(null, "loop_apiprodurl", value);
        }

        public static string Loop_BranchId
        {
            get => GetCachedStr("loop_branchid");
            set => SetStr(null, "loop_branchid", value);
        }

        public static int Loop_CollectionTimeMinutes => GetCachedInt("loop_collectiontimeminutes", 0);

        public static int Loop_DeliveryTimeMinutes => GetCachedInt("loop_deliverytimeminutes", 0);

        public static bool Loop_Enabled
        {
            get => GetCachedBool("loop_enabled", false);
            set => SetBool(null, "loop_enabled", value);
        }

        public static string LoyaltyBox_ClientId
        {
            get => GetCachedStr("loyaltybox_clientid");
            set => SetStr(null, "loyaltybox_clientid", value);
        }

        public static bool LoyaltyBox_Enabled
        {
            get => GetCachedBool("loyaltybox_enabled", false);
            set => SetBool(null, "loyaltybox_enabled", value);
        }

        public static string LoyaltyBox_LocationId
        {
            get => GetCachedStr("loyaltybox_locationid");
            set => SetStr(null, "loyaltybox_locationid", value);
        }

        public static string LoyaltyBox_Password
        {
            get => GetCachedStr("loyaltybox_password");
            set => SetStr(null, "loyaltybox_password", value);
        }

        /// <summary>
        /// The address of the loyalty provider's service; unset means no address.
        /// </summary>
        public static string LoyaltyBox_ServiceUrl => GetCachedStr("loyaltybox_serviceurl");

        public static string LoyaltyBox_Username
        {
            get => GetCachedStr("loyaltybox_username");
            set => SetStr(null, "loyaltybox_username", value);
        }

        public static bool LoyaltyCodeUnique
        {
            get => GetCachedBool("loyaltycodeunique", false);
            set => SetBool(null, "loyaltycodeunique", value);
        }

        /// <summary>
        /// Gives 0 when unset. Only the decimal column counts, so a limit stored as an int reads as
        /// 0.
        /// </summary>
        public static decimal MaxItemPrice => GetCachedDecimal("maxitemprice", 0);

        public static decimal MaxMultiplication => GetCachedDecimal("maxmultiplication", 0);

        /// <summary>
        /// Defaults to 5 by 5 when unset; the modifier grid further down has the same defaults.
        /// </summary>
        public static int MenuCatDefaultCols => GetCachedInt("menucatdefaultcols", 5);

        public static int MenuCatDefaultRows => GetCachedInt("menucatdefaultrows", 5);

        public static bool MenuItemButtonDisplayPrice
        {
            get => GetCachedBool("menuitembuttondisplayprice", false);
            set => SetBool(null, "menuitembuttondisplayprice", value);
        }

        public static bool MenuItemButtonDisplayQty
        {
            get => GetCachedBool("menuitembuttondisplayqty", false);
            set => SetBool(null, "menuitembuttondisplayqty", value);
        }

        public static decimal? MenuItemDefaultExtraFontSize
        {
            // Nullable, so an unset font size reads as null rather than 0.
            get => GetCachedDecimalNullable("menuitemdefaultextrafontsize");
            set => SetDecimal(null, "menuitemdefaultextrafontsize", value);
        }

        public static decimal? MenuItemDefaultFontSize
        {
            get => GetCachedDecimalNullable("menuitemdefaultfontsize");
            set => SetDecimal(null, "menuitemdefaultfontsize", value);
        }

        public static string MicrosAddress
        {
            get => GetCachedStr("microsaddress");
            set => SetStr(null, "microsaddress", value);
        }

        public static bool MicrosEnabled
        {
            get => GetCachedBool("microsenabled", false);
            set => SetBool(null, "microsenabled", value);
        }

        /// <summary>
        /// Read-only. Gives 0 when unset or when the row holds no int.
        /// </summary>
        public static int MicrosPort => GetCachedInt("microsport", 0);

        public static bool MobileApp_SalesSummaryReport_UseNetFigures
        {
            get => GetCachedBool("mobileapp_salessummaryreport_usenetfigures", false);
            set => SetBool(null, "mobileapp_salessummaryreport_usenetfigures", value);
        }

        public static int ModifCatDefaultCols => GetCachedInt("modifcatdefaultcols", 5);

        public static int ModifCatDefaultRows => GetCachedInt("modifcatdefaultrows", 5);

        public static decimal? ModifItemDefaultExtraFontSize
        {
            get => GetCachedDecimalNullable("modifitemdefaultextrafontsize");
            set => SetDecimal(null, "modifitemdefaultextrafontsize", value);
        }

        public static decimal? ModifItemDefaultFontSize
        {
            get => GetCachedDecimalNullable("modifitemdefaultfontsize");
            set => SetDecimal(null, "modifitemdefaultfontsize", value);
        }

        public static bool MultisiteEnabled
        {
            get => GetCachedBool("multisiteenabled", false);
            set => SetBool(null, "multisiteenabled", value);
        }

        public static string MultisiteNamespace
        {
            get => GetCachedStr("multisitenamespace");
            set => SetStr(null, "multisitenamespace", value);
        }

        public static string MultisitePassword
        {
            get => GetCachedStr("multisitepassword");
            set => SetStr(null, "multisitepassword", value);
        }

        public static string MultisiteSharedAccessKey
        {
            get => GetCachedStr("multisitesharedaccesskey");
            set => SetStr(null, "multisitesharedaccesskey", value);
        }

        public static string MultisiteSubscriptionName
        {
            get => GetCachedStr("multisitesubscriptionname");
            set => SetStr(null, "multisitesubscriptionname", value);
        }

        public static bool OnlineReportsPingV1
        {
            get => GetCachedBool("onlinereportspingv1", false);
            set => SetBool(null, "onlinereportspingv1", value);
        }

        public static bool OOApi_Enabled
        {
            get => GetCachedBool("ooapi_enabled", false);
            set => SetBool(null, "ooapi_enabled", value);
        }

        public static bool OOApi_GetMenu_ItemsOnlyWithPrice
        {
            get => GetCachedBool("ooapi_getmenu_itemsonlywithprice", false);
            set => SetBool(null, "ooapi_getmenu_itemsonlywithprice", value);
        }

        public static Payments OOApi_Orders_Cash => GetCachedEntity<Payments>("ooapi_orders_cashid");

        public static Payments OOApi_Orders_CreditCard => GetCachedEntity<Payments>("ooapi_orders_creditcardid");

        /// <summary>
        /// Each order kind has its own price level setting, and each one gives null from
        /// GetCachedEntity when it holds no id.
        /// </summary>
        public static PriceLevels OOApi_Orders_DeliveryPl => GetCachedEntity<PriceLevels>("ooapi_orders_deliveryplid");

        public static PriceLevels OOApi_Orders_DriveUpPl => GetCachedEntity<PriceLevels>("ooapi_orders_driveupplid");

        public static PriceLevels OOApi_Orders_EatInPl => GetCachedEntity<PriceLevels>("ooapi_orders_eatinplid");

        public static bool OOApi_Orders_IgnoreQty
        {
            get => GetCachedBool("ooapi_orders_ignoreqty", false);
            set => SetBool(null, "ooapi_orders_ignoreqty", value);
        }

        public static Payments OOApi_Orders_Loyalty => GetCachedEntity<Payments>("ooapi_orders_loyaltyid");

        public static Payments OOApi_Orders_OnlinePayment => GetCachedEntity<Payments>("ooapi_orders_onlinepaymentid");

        public static Payments OOApi_Orders_PromoCode => GetCachedEntity<Payments>("ooapi_orders_promocodeid");

        public static PriceLevels OOApi_Orders_TakeawayPl => GetCachedEntity<PriceLevels>("ooapi_orders_takeawayplid");

        public static Users OOApi_Orders_User => GetCachedEntity<Users>("ooapi_orders_userid");

        public static UserJobs OOApi_Orders_UserJob => GetCachedEntity<UserJobs>("ooapi_orders_userjobid");

        public static bool OpenCashDrawerBeforeStartsPrinting
        {
            get => GetCachedBool("opencashdrawerbeforestartsprinting", false);
            set => SetBool(null, "opencashdrawerbeforestartsprinting", value);
        }

        /// <summary>
        /// Cast from the int column; unset gives NotSet.
        /// </summary>
        public static Receipts.ReceiptCommissionType OrderCommission => (Receipts.ReceiptCommissionType)GetCachedInt("ordercommission", (int)Receipts.ReceiptCommissionType.NotSet);

        /// <summary>
        /// Three order state entities are read by id, and each is null when its setting holds no id
        /// or the row is gone.
        /// </summary>
        public static OrderStates OrderState_for_Bumped => GetCachedEntity<OrderStates>("orderstate_for_bumpedid");

        public static OrderStates OrderState_for_Finalized => GetCachedEntity<OrderStates>("orderstate_for_finalizedid");

        public static OrderStates OrderState_for_New => GetCachedEntity<OrderStates>("orderstate_for_newid");

        public static bool OrderStates_Enabled
        {
            get => GetCachedBool("orderstates_enabled", false);
            set => SetBool(null, "orderstates_enabled", value);
        }

        public static string PhoneChangeCode
        {
            get => GetCachedStr("phonechangecode");
            set => SetStr(null, "phonechangecode", value);
        }

        public static bool PrinterCU_VatTotalV2
        {
            get => GetCachedBool("printercu_vattotalv2", false);
            set => SetBool(null, "printercu_vattotalv2", value);
        }

        public static bool PrintReceiptVoidSlip
        {
            get => GetCachedBool("printreceiptvoidslip", false);
            set => SetBool(null, "printreceiptvoidslip", value);
        }

        public static bool PrintReceiptVoidSlipForBsBp
        {
            get => GetCachedBool("printreceiptvoidslipforbsbp", false);
            set => SetBool(null, "printreceiptvoidslipforbsbp", value);
        }

        /// <summary>
        /// Global scope only, with no mapping. GetPublicCashDrawerForCr reads the same name per
        /// register and maps it to a drawer option.
        /// </summary>
        public static DevConfs.DevAppTarget2? PublicCashDrawer => (DevConfs.DevAppTarget2?)GetCachedIntNullable("publiccashdrawer");

        public static string Q2bApiPassword
        {
            get => GetCachedStr("q2bapipassword");
            set => SetStr(null, "q2bapipassword", value);
        }

        public static string Q2bApiUsername
        {
            get => GetCachedStr("q2bapiusername");
            set => SetStr(null, "q2bapiusername", value);
        }

        public static int? Q2bApiVenueId
        {
            get => GetCachedIntNullable("q2bapivenueid");
            set => SetInt(null, "q2bapivenueid", value);
        }

        public static bool Q2bEnabled
        {
            get => GetCachedBool("q2benabled", false);
            set => SetBool(null, "q2benabled", value);
        }

        public static bool QuickScan_Enabled
        {
            get => GetCachedBool("quickscan_enabled", false);
            set => SetBool(null, "quickscan_enabled", value);
        }

        /// <summary>
        /// Gives Consolidate (value 0) when unset.
        /// </summary>
        public static ReceiptGroupByMode Receipt_GroupByMode => (ReceiptGroupByMode)GetCachedInt("receipt_groupbymode", (int)ReceiptGroupByMode.Consolidate);

        public static Images Receipt_Logotype1 => GetCachedEntity<Images>("receipt_logotype1id");

        public static bool Receipt_Logotype1_Convert1bit
        {
            get => GetCachedBool("receipt_logotype1_convert1bit", false);
            set => SetBool(null, "receipt_logotype1_convert1bit", value);
        }

        /// <summary>
        /// Read-only. Gives 0 when unset.
        /// </summary>
        public static int ReceiptPrinterCodePage => GetCachedInt("receiptprintercodepage", 0);

        public static string ReceiptPrinterCodePageEscCmd
        {
            get => GetCachedStr("receiptprintercodepageesccmd");
            set => SetStr(null, "receiptprintercodepageesccmd", value);
        }

        public static string ReceiptPrinterLogotype1Command
        {
            get => GetCachedStr("receiptprinterlogotype1command");
            set => SetStr(null, "receiptprinterlogotype1command", value);
        }

        public static bool RestaurantShowPopupWhenLoggedOut
        {
            get => GetCachedBool("restaurantshowpopupwhenloggedout", false);
            set => SetBool(null, "restaurantshowpopupwhenloggedout", value);
        }

        /// <summary>
        /// The three colour settings are read-only ints and null when unset. The minute thresholds
        /// below have setters; the colours do not.
        /// </summary>
        public static int? RestaurantWarnColorFirst => GetCachedIntNullable("restaurantwarncolorfirst");

        public static int? RestaurantWarnColorSecond => GetCachedIntNullable("restaurantwarncolorsecond");

        public static bool RestaurantWarnColorsEnabled
        {
            get => GetCachedBool("restaurantwarncolorsenabled", false);
            set => SetBool(null, "restaurantwarncolorsenabled", value);
        }

        public static int? RestaurantWarnColorThird => GetCachedIntNullable("restaurantwarncolorthird");

        public static int? RestaurantWarnMinutesFirst
        {
            get => GetCachedIntNullable("restaurantwarnminutesfirst");
            set => SetInt(null, "restaurantwarnminutesfirst", value);
        }

        public static int? RestaurantWarnMinutesSecond
        {
            get => GetCachedIntNullable("restaurantwarnminutessecond");
            set => SetInt(null, "restaurantwarnminutessecond", value);
        }

        public static int? RestaurantWarnMinutesThird
        {
            get => GetCachedIntNullable("restaurantwarnminutesthird");
            set => SetInt(null, "restaurantwarnminutesthird", value);
        }

        /// <summary>
        /// Gives 0 when unset. Only the decimal column is read.
        /// </summary>
        public static decimal RoundValue => GetCachedDecimal("roundvalue", 0);

        public static bool RoundValueAlwaysEnabled
        {
            get => GetCachedBool("roundvaluealwaysenabled", false);
            set => SetBool(null, "roundvaluealwaysenabled", value);
        }

        public static bool RoundValueDown
        {
            get => GetCachedBool("roundvaluedown", false);
            set => SetBool(null, "roundvaluedown", value);
        }

        public static bool SalesReceipt_Consolidate
        {
            get => GetCachedBool("salesreceipt_consolidate", false);
            set => SetBool(null, "salesreceipt_consolidate", value);
        }

        public static bool SalesReceipt_GroupBy
        {
            get => GetCachedBool("salesreceipt_groupby", false);
            set => SetBool(null, "salesreceipt_groupby", value);
        }

        public static bool SalesReceipt_Logotype_Enabled
        {
            get => GetCachedBool("salesreceipt_logotype_enabled", false);
            set => SetBool(null, "salesreceipt_logotype_enabled", value);
        }

        public static bool SalesReceipt_PrintEnabled
        {
            get => GetCachedBool("salesreceipt_printenabled", false);
            set => SetBool(null, "salesreceipt_printenabled", value);
        }

        public static bool SalesReceipt_PrintPrompt
        {
            get => GetCachedBool("salesreceipt_printprompt", false);
            set => SetBool(null, "salesreceipt_printprompt", value);
        }

        public static string SendGridApiKey
        {
            get => GetCachedStr("sendgridapikey");
            set => SetStr(null, "sendgridapikey", value);
        }

        public static string SendGridEmailFrom
        {
            get => GetCachedStr("sendgridemailfrom");
            set => SetStr(null, "sendgridemailfrom", value);
        }

        public static string SiteTag
        {
            get => GetCachedStr("sitetag");
            set => SetStr(null, "sitetag", value);
        }

        public static string SmsFactoryApiKey
        {
            get => GetCachedStr("smsfactoryapikey");
            set => SetStr(null, "smsfactoryapikey", value);
        }

        public static string SmsFactoryClientId
        {
            get => GetCachedStr("smsfactoryclientid");
            set => SetStr(null, "smsfactoryclientid", value);
        }

        public static bool SmsFactoryEnabled
        {
            get => GetCachedBool("smsfactoryenabled", false);
            set => SetBool(null, "smsfactoryenabled", value);
        }

        public static string SnapScanApiKey
        {
            get => GetCachedStr("snapscanapikey");
            set => SetStr(null, "snapscanapikey", value);
        }

        public static bool SnapScanEnabled
        {
            get => GetCachedBool("snapscanenabled", false);
            set => SetBool(null, "snapscanenabled", value);
        }

        public static string SnapScanMerchantId
        {
            get => GetCachedStr("snapscanmerchantid");
            set => SetStr(null, "snapscanmerchantid", value);
        }

        public static bool SplitItemsWhenBuy
        {
            get => GetCachedBool("splititemswhenbuy", false);
            set => SetBool(null, "splititemswhenbuy", value);
        }

        /// <summary>
        /// Thumbnails default to 128 by 128 when unset.
        /// </summary>
        public static int ThumbnailImageMaxHeight => GetCachedInt("thumbnailimagemaxheight", 128);

        public static int ThumbnailImageMaxWidth => GetCachedInt("thumbnailimagemaxwidth", 128);

        public static string UberEats_ClientId
        {
            get => GetCachedStr("ubereats_clientid");
            set => SetStr(null, "ubereats_clientid", value);
        }

        public static string UberEats_ClientSecret
        {
            get => GetCachedStr("ubereats_clientsecret");
            set => SetStr(null, "ubereats_clientsecret", value);
        }

        public static bool UberEats_Enabled
        {
            get => GetCachedBool("ubereats_enabled", false);
            set => SetBool(null, "ubereats_enabled", value);
        }

        public static bool UberEats_HandleFullyPaid_Enabled
        {
            get => GetCachedBool("ubereats_handlefullypaid_enabled", false);
            set => SetBool(null, "ubereats_handlefullypaid_enabled", value);
        }

        public static bool UberEats_Menu_EnableItemInstructions
        {
            get => GetCachedBool("ubereats_menu_enableiteminstructions", false);
            set => SetBool(null, "ubereats_menu_enableiteminstructions", value);
        }

        public static bool UberEats_Menu_EnableSync
        {
            get => GetCachedBool("ubereats_menu_enablesync", false);
            set => SetBool(null, "ubereats_menu_enablesync", value);
        }

        public static bool UberEats_Menu_OutOfStock_EnableSync
        {
            get => GetCachedBool("ubereats_menu_outofstock_enablesync", false);
            set => SetBool(null, "ubereats_menu_outofstock_enablesync", value);
        }

        /// <summary>
        /// An entity setting: null when unset or when the stored id points to no row.
        /// </summary>
        public static PriceLevels UberEats_Menu_PriceLevel => GetCachedEntity<PriceLevels>("ubereats_menu_pricelevelid");

        public static bool UberEats_NewOrders_State_Accepted
        {
            get => GetCachedBool("ubereats_neworders_state_accepted", false);
            set => SetBool(null, "ubereats_neworders_state_accepted", value);
        }

        public static bool UberEats_NewOrders_State_Created
        {
            get => GetCachedBool("ubereats_neworders_state_created", false);
            set => SetBool(null, "ubereats_neworders_state_created", value);
        }

        public static int UberEats_NewOrdersPickupTime_Min => GetCachedInt("ubereats_neworderspickuptime_min", 0);

        /// <summary>
        /// Defaults to 60 seconds when unset, while the pickup time above defaults to 0 minutes.
        /// </summary>
        public static int UberEats_NewOrdersTimer_Seconds => GetCachedInt("ubereats_neworderstimer_seconds", 60);

        public static Payments UberEats_Orders_Payment => GetCachedEntity<Payments>("ubereats_orders_paymentid");

        public static Users UberEats_Orders_User => GetCachedEntity<Users>("ubereats_orders_userid");

        public static UserJobs UberEats_Orders_UserJob => GetCachedEntity<UserJobs>("ubereats_orders_userjobid");

        public static string UberEats_StoreId
        {
            get => GetCachedStr("ubereats_storeid");
            set => SetStr(null, "ubereats_storeid", value);
        }

        public static bool VirtualKitchenPrinterEnabled
        {
            get => GetCachedBool("virtualkitchenprinterenabled", false);
            set => SetBool(null, "virtualkitchenprinterenabled", value);
        }

        public static bool VirtualPrinterEnabled
        {
            get => GetCachedBool("virtualprinterenabled", false);
            set => SetBool(null, "virtualprinterenabled", value);
        }

        public static bool WarnGuestNotPrintedForSettlement
        {
            get => GetCachedBool("warnguestnotprintedforsettlement", false);
            set => SetBool(null, "warnguestnotprintedforsettlement", value);
        }

        /// <summary>
        /// A read-only flag, false when unset.
        /// </summary>
        public static bool ZapperAutoFinalizeAfterPayment => GetCachedBool("zapperautofinalizeafterpayment", false);

        public static string ZapperCurrencyIso
        {
            get => GetCachedStr("zappercurrencyiso");
            set => SetStr(null, "zappercurrencyiso", value);
        }

        public static bool ZapperDisablePaymentAdjustment => GetCachedBool("zapperdisablepaymentadjustment", false);

        public static bool ZapperEnabled
        {
            get => GetCachedBool("zapperenabled", false);
            set => SetBool(null, "zapperenabled", value);
        }

        /// <summary>
        /// Cast from the int column; unset gives Uninitialized.
        /// </summary>
        public static ApiZapper.ZapperInitState ZapperInitializationState => (ApiZapper.ZapperInitState)GetCachedInt("zapperinitializationstate", (int)ApiZapper.ZapperInitState.Uninitialized);

        public static int? ZapperMainSiteId
        {
            get => GetCachedIntNullable("zappermainsiteid");
            set => SetInt(null, "zappermainsiteid", value);
        }

        /// <summary>
        /// The largest difference that is adjusted by an automatic payment; 0 (unset) leaves every
        /// difference to be handled by hand.
        /// </summary>
        public static decimal ZapperMaximumAdjustmentValue => GetCachedDecimal("zappermaximumadjustmentvalue", 0);

        public static int? ZapperMerchantId
        {
            get => GetCachedIntNullable("zappermerchantid");
            set => SetInt(null, "zappermerchantid", value);
        }

        public static Guid? ZapperPosKey
        {
            // A Guid setting. SetId is called without an entity type or table, so valueidtype and
            // valueidtable stay null.
            get => GetCachedIdNullable("zapperposkey");
            set => SetId(null, "zapperposkey", value);
        }

        public static Guid? ZapperPosToken
        {
            get => GetCachedIdNullable("zapperpostoken");
            set => SetId(null, "zapperpostoken", value);
        }

        public static bool ZapperSendLineItemsEnabled
        {
            get => GetCachedBool("zappersendlineitemsenabled", false);
            set => SetBool(null, "zappersendlineitemsenabled", value);
        }

        public static bool ZapperShowReceiptNrAsDescr
        {
            get => GetCachedBool("zappershowreceiptnrasdescr", false);
            set => SetBool(null, "zappershowreceiptnrasdescr", value);
        }

        public static string ZapperSiteName
        {
            get => GetCachedStr("zappersitename");
            set => SetStr(null, "zappersitename", value);
        }

        public static bool ZapperSplitBillFunctionEnabled
        {
            get => GetCachedBool("zappersplitbillfunctionenabled", false);
            set => SetBool(null, "zappersplitbillfunctionenabled", value);
        }

        public static int? ZapperTaskId
        {
            get => GetCachedIntNullable("zappertaskid");
            set => SetInt(null, "zappertaskid", value);
        }

        /// <summary>
        /// Null when unset, not 0.
        /// </summary>
        public static decimal? ZapperTipFunctionDefaultPercentage
        {
            get => GetCachedDecimalNullable("zappertipfunctiondefaultpercentage");
            set => SetDecimal(null, "zappertipfunctiondefaultpercentage", value);
        }

        public static bool ZapperTipFunctionEnabled
        {
            get => GetCachedBool("zappertipfunctionenabled", false);
            // The last flag follows the same pattern: global scope, and false when unset or when
            // the row holds no bool.
            set => SetBool(null, "zappertipfunctionenabled", value);
        }

        #endregion
    }
}
