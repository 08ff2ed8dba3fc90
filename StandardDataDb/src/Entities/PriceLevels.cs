/*
 * Defines the price level entity: its NHibernate-mapped fields, fixed system ids, a process-wide
 * cache, and the rules for saving, deleting, syncing and serializing it. ReloadCache loads every
 * level with all eager relations into a pre-cache, then swaps it into CachedList and CachedDict.
 * The GetCached* helpers read those cached structures first and fall back to database queries. A
 * save goes through ValidateSaveOrUpdate, PreSaveOrUpdateActions and PreSaveOrUpdateQueries. A
 * delete passes ValidateDelete and then runs PreDeleteQueries to clear rows that reference the
 * level. Sync imports go through PreSyncSaveOrUpdate, which first stores missing related entities
 * and resolves clashes on card data.
 */
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.Encodings.Web;
using System.Text.Json.Serialization;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// The data contract serializer needs these KnownType entries to accept the HashSet instances
    /// that back the childpricelvls and displaygroups sets.
    /// </summary>
    [KnownType(typeof(HashSet<PriceLevels>))]
    [KnownType(typeof(HashSet<Periods>))]
    public class PriceLevels : BaseEntity<PriceLevels>
    {
        /// <summary>
        /// Values are stored as plain ints in the type column and cast through typeEnum. An int
        /// with no matching member still casts, but it fails every Is*Type check.
        /// </summary>
        public enum PriceLevelType
        {
            EatIn = 10,
            Takeaway = 20,
            Delivery = 30,
            Modifier = 90,
            Cost = 200
        }

        /// <summary>
        /// Stored as an int in printkitchenmode and read through printkitchenmodeEnum. The
        /// constructor defaults it to Print.
        /// </summary>
        public enum PriceLevelPrintMode
        {
            Print = 0,
            NoPrint = 1
        }

        #region static

        /// <summary>
        /// The same value is copied into BaseEntity&lt;PriceLevels&gt; by the static constructor,
        /// and the raw SQL in this class builds on it.
        /// </summary>
        public static string TableName = "pricelvls";
        /// <summary>
        /// Passed to the base class as VidTableNames, together with this entity's own table. It
        /// lists the link, display group, display entry and period tables alongside it.
        /// </summary>
        public static string[] VidTableNames = new string[] { TableName, PriceLevel2DisplayGroups.TableName, DisplayGroups.TableName, DisplayEnts.TableName, Periods.TableName };
        public static string ClassName = "PriceLevels";

        /// <summary>
        /// The static fields below are copied into the base class, which reads them. SoftDelete
        /// lets isdeleted mark removed rows, which PreSaveOrUpdateActions clears for system levels.
        /// </summary>
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.PriceLevels;
        public static bool SoftDelete = true;
        public static bool DataSync = true;

        /// <summary>
        /// These fixed ids mark the system price levels. IsSystemId marks most of them as
        /// undeletable, and PreSaveOrUpdateActions forces the type on the eat-in, takeaway,
        /// delivery, modifier and cost ones.
        /// </summary>
        public static Guid EatInId = new Guid("61fdef3a-0f33-4986-b6d6-2f9fd7e0aab4");
        public static Guid TakeawayId = new Guid("a56ac31e-4dff-4a98-b3c3-c493c892a110");
        public static Guid DeliveryId = new Guid("1e1b3505-28bd-428e-9520-0e1966da30c7");
        public static Guid DriveUpId = new Guid("07FE01EC-5EA8-4A13-97BF-35DAD64E811F");
        public static Guid UberEatsId = new Guid("6F04D42F-6225-4F4E-910D-BDFC7F3EC5DA");
        public static Guid OrderInId = new Guid("EEBDD5A8-B311-4D13-A700-5FDC5E8B1D6C");
        public static Guid MrDeliveryId = new Guid("90F9F334-D2E8-49C9-976C-1996B12DA4F9");
        public static Guid BoltId = new Guid("6365B4C1-85BB-4A5E-B0A0-2E9945E649D9");
        public static Guid OnlineEatInId = new Guid("6450CD21-8095-476D-BFCC-FBF678A76656");
        public static Guid OnlineTakeawayId = new Guid("040EFAF5-B4A9-4695-AB68-2C351C28C9F7");
        public static Guid OnlineDeliveryId = new Guid("1C744BC3-D156-499C-B5D4-5B97183CC142");
        public static Guid ModifierId = new Guid("0DEE9896-427D-4C94-A3A7-718E4748828D");
        public static Guid CostId = new Guid("A64296BE-9AA9-435F-AA23-444BBAC34E43");

        /// <summary>
        /// CachedList, CachedDict and CachedListVid together form the applied cache. ReloadCache
        /// replaces all three together, so they stay consistent with each other.
        /// GetCachedMainActive, GetCachedOrGet and the GetCached* helpers read from them.
        /// </summary>
        public static ObservableRangeCollection<PriceLevels> CachedList = new ObservableRangeCollection<PriceLevels>();
        /// <summary>
        /// Both vids start at the same initial value. That way the first ReloadCache call with an
        /// explicit vid compares against a known state.
        /// </summary>
        public static CacheVid CachedListVid = new CacheVid(-65535L, Guid.Empty);
        public static Dictionary<Guid, PriceLevels> CachedDict = new Dictionary<Guid, PriceLevels>();

        /// <summary>
        /// Holds a list that has been loaded but not yet applied. ReloadCache sets it back to null
        /// once it has been copied into CachedList, so a non-null value means an update is pending.
        /// </summary>
        private static IList<PriceLevels> PreCachedList = null;
        public static CacheVid PreCachedListVid = new CacheVid(-65535L, Guid.Empty);

        /// <summary>
        /// Runs before the first use of any PriceLevels static member. It registers this type's
        /// table, sync and soft-delete settings, plus a prototype instance, with the generic base
        /// class that the inherited queries depend on.
        /// </summary>
        static PriceLevels()
        {
            BaseEntity<PriceLevels>.Ent = new PriceLevels();
            BaseEntity<PriceLevels>.TableName = TableName;
            BaseEntity<PriceLevels>.VidTableNames = VidTableNames;
            BaseEntity<PriceLevels>.ClassName = ClassName;
            BaseEntity<PriceLevels>.EntityType = EntityType;
            BaseEntity<PriceLevels>.SoftDelete = SoftDelete;
            BaseEntity<PriceLevels>.DataSync = DataSync;
        }

        /// <summary>
        /// Holds mapped property and column names as constants. Code such as EagerLoad and
        /// Articles.Properties references them through Egr to name eager relations.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string parentid = "parentid";
            public const string name = "name";
            public const string type = "type";
            public const string descr = "descr";
            public const string isasknewtab = "isasknewtab";
            public const string isasknewtable = "isasknewtable";
            public const string isprintguestcheck = "isprintguestcheck";
            public const string isprintsalesreceipt = "isprintsalesreceipt";
            public const string isprintkitchen = "isprintkitchen";
            public const string printkitchenmode = "printkitchenmode";
            public const string isaskcustomer = "isaskcustomer";
            public const string iscustomerrequired = "iscustomerrequired";
            public const string iscustomerfees = "iscustomerfees";
            public const string isasktag_tab = "isasktab_tab";
            public const string isasktag_table = "isasktab_table";
            public const string isasktag_start_tab = "isasktag_start_tab";
            public const string isasktag_start_table = "isasktag_start_table";
            public const string backcolor = "backcolor";
            public const string printsuffix = "printsuffix";
            public const string printprefix = "printprefix";
            public const string printsuffix_nl = "printsuffix_nl";
            public const string printkitchensuffix = "printkitchensuffix";
            public const string printkitchenprefix = "printkitchenprefix";
            public const string printkitchensuffix_nl = "printkitchensuffix_nl";
            public const string ischarge = "ischarge";
            public const string chargetext = "chargetext";
            public const string charge_rate = "charge_rate";
            public const string charge_brutto = "charge_brutto";
            public const string chargetrigger_guestqty = "chargetrigger_guestqty";
            public const string chargetrigger_amount = "chargetrigger_amount";
            public const string tiptext = "tiptext";
            public const string isdiscount = "isdiscount";
            public const string discount_rate = "discount_rate";
            public const string discount_brutto = "discount_brutto";
            public const string discounttrigger_guestqty = "discounttrigger_guestqty";
            public const string discounttrigger_amount = "discounttrigger_amount";
            public const string vipcard = "vipcard";
            public const string vipcard_required = "vipcard_required";
            public const string comm_rate = "comm_rate";
            public const string comm_prio = "comm_prio";
            public const string isfoc = "isfoc";
            public const string hms_nr = "hms_nr";
            public const string grid_idx = "grid_idx";
            public const string loop_autocreate = "loop_autocreate";
            public const string displayweight = "displayweight";
            public const string isactive = "isactive";
            public const string isdeleted = "isdeleted";
            public const string parentpricelvl = "parentpricelvl";
            public const string secprofile = "secprofile";

            /// <summary>
            /// These two are collection relations rather than columns. EagerLoad matches them
            /// against eagerProperties.
            /// </summary>
            public const string childpricelvls = "childpricelvls";
            public const string displaygroups = "displaygroups";
        }

        #endregion


        #region Properties

        /// <summary>
        /// Holds the raw int of PriceLevelType. Code should read and write it through typeEnum;
        /// List and HasModifiers query it as an int.
        /// </summary>
        public virtual int type { get; set; }
        public virtual string descr { get; set; }
        public virtual bool isasknewtab { get; set; }
        public virtual bool isasknewtable { get; set; }
        public virtual bool isprintguestcheck { get; set; }
        public virtual bool isprintsalesreceipt { get; set; }
        public virtual bool isprintkitchen { get; set; }
        public virtual int printkitchenmode { get; set; }
        public virtual bool isaskcustomer { get; set; }
        public virtual bool iscustomerrequired { get; set; }
        public virtual bool iscustomerfees { get; set; }
        public virtual bool isasktag_tab { get; set; }
        public virtual bool isasktag_table { get; set; }
        public virtual bool isasktag_start_tab { get; set; }
        public virtual bool isasktag_start_table { get; set; }     
        public virtual bool ischarge { get; set; }
        public virtual string chargetext { get; set; }
        public virtual decimal charge_rate { get; set; }
        public virtual decimal charge_brutto { get; set; }
        public virtual int? chargetrigger_guestqty { get; set; }
        public virtual decimal? chargetrigger_amount { get; set; }
        public virtual string tiptext { get; set; }
        public virtual bool isdiscount { get; set; }
        public virtual decimal discount_rate { get; set; }
        public virtual decimal discount_brutto { get; set; }
        public virtual int? discounttrigger_guestqty { get; set; }
        public virtual decimal? discounttrigger_amount { get; set; }
        public virtual int? backcolor { get; set; }
        public virtual string printsuffix { get; set; }
        public virtual string printprefix { get; set; }
        public virtual bool printsuffix_nl { get; set; }
        public virtual string printkitchensuffix { get; set; }
        public virtual string printkitchenprefix { get; set; }
        public virtual bool printkitchensuffix_nl { get; set; }
        public virtual string vipcard { get; set; }
        public virtual bool vipcard_required { get; set; }
        public virtual decimal? comm_rate { get; set; }
        public virtual int comm_prio { get; set; }
        public virtual bool? isfoc { get; set; }
        public virtual int? hms_nr { get; set; }
        public virtual int? grid_idx { get; set; }
        public virtual bool loop_autocreate { get; set; }
        public virtual bool isactive { get; set; }

        /// <summary>
        /// In the database this is stored as the parentid column; PreDeleteQueries clears that
        /// column on children when their parent is deleted. IsCircularParent and
        /// GetCachedVisibleFor walk this chain upward.
        /// </summary>
        public virtual PriceLevels parentpricelvl { get; set; }
        public virtual SecProfiles secprofile { get; set; }
        public virtual ISet<PriceLevels> childpricelvls { get; set; }
        public virtual ISet<DisplayGroups> displaygroups { get; set; }

        /// <summary>
        /// Each computed property below carries both the Newtonsoft and System.Text.Json ignore
        /// attributes, so neither serializer writes it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual PriceLevelType typeEnum { get { return (PriceLevelType)this.type; } set { this.type = (int)value; } }
        /// <summary>
        /// Builds a readable label from the enum member name using StrHelper.SpaceULcase.
        /// Validation messages show this label.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual string typeDisplay { get { return StrHelper.SpaceULcase(typeEnum.ToString()); } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsEatInType { get { return this.typeEnum == PriceLevelType.EatIn; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsTakeawayType { get { return this.typeEnum == PriceLevelType.Takeaway; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsDeliveryType { get { return this.typeEnum == PriceLevelType.Delivery; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsModifierType { get { return this.typeEnum == PriceLevelType.Modifier; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsCostType { get { return this.typeEnum == PriceLevelType.Cost; } }

        /// <summary>
        /// Matches the three types that the isMainType filter of List selects in the database.
        /// GetCachedMainActive uses it to pick order-entry levels from the cache.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsMainType
        {
            get
            {
                return this.IsEatInType || this.IsTakeawayType || this.IsDeliveryType;
            }
        }

        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemEatIn { get { return this.id == EatInId; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemTakeaway { get { return this.id == TakeawayId; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemDelivery { get { return this.id == DeliveryId; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemDriveUp { get { return this.id == DriveUpId; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemUberEats { get { return this.id == UberEatsId; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemOrderIn { get { return this.id == OrderInId; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemMrDelivery { get { return this.id == MrDeliveryId; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemBolt { get { return this.id == BoltId; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemOnlineEatIn { get { return this.id == OnlineEatInId; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemOnlineTakeaway { get { return this.id == OnlineTakeawayId; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemOnlineDelivery { get { return this.id == OnlineDeliveryId; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemModifier { get { return this.id == ModifierId; } }
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemCost { get { return this.id == CostId; } }

        /// <summary>
        /// Decides whether ValidateDelete refuses a delete and whether PreSaveOrUpdateActions
        /// undoes a soft delete. It ORs the individual fixed-id checks listed here; DriveUpId is
        /// not among them.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsSystemId { get { return this.IsSystemEatIn || this.IsSystemTakeaway || this.IsSystemDelivery
            || this.IsSystemUberEats || this.IsSystemOrderIn || this.IsSystemMrDelivery || this.IsSystemBolt
            || this.IsSystemOnlineEatIn || this.IsSystemOnlineTakeaway || this.IsSystemOnlineDelivery
            || this.IsSystemModifier || this.IsSystemCost; } }

        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual PriceLevelPrintMode printkitchenmodeEnum { get { return (PriceLevelPrintMode)this.printkitchenmode; } set { this.printkitchenmode = (int)value; } }

        /// <summary>
        /// Returns the parent's name through EntityHelper.GetNameInit, so it works on a parent that
        /// is null or not loaded.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual string ParentName { get { return EntityHelper.GetNameInit(this.parentpricelvl); } }

        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual string SecProfileName { get { return EntityHelper.GetNameInit(this.secprofile); } }

        /// <summary>
        /// True only when card data is present (not null or empty) and the required flag is also
        /// set.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual bool IsVipCardAndRequired { get { return StrHelper.IsNotNOE(this.vipcard) && this.vipcard_required; } }

        /// <summary>
        /// Joins the initialized groups as "name: entries" and skips empty parts; for example,
        /// groups A and B give "A: x, B: y". If displaygroups is not initialized, GetInitOrEmpty
        /// keeps it from failing.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore][JsonIgnore]
        public virtual string DisplayGroupsDisplayNames
        {
            get
            {
                return StrHelper.JoinNotNOE(", ", EntityHelper.GetInitOrEmpty(this.displaygroups).Where(g => EntityHelper.IsInit(g)).Select(g => g.name + ": " + g.DisplayEntsDisplay));
            }
        }

        #endregion


        /// <summary>
        /// Sets defaults for a new level: an active eat-in level that asks on new tab but not on
        /// new table, prints on every channel, has no charge or discount, and uses
        /// DefaultCommPriority. Both collections start as empty sets rather than null.
        /// </summary>
        public PriceLevels()
        {
            this.typeEnum = PriceLevelType.EatIn;
            this.isasknewtab = true;
            this.isasknewtable = false;

            this.isprintguestcheck = true;
            this.isprintsalesreceipt = true;
            this.isprintkitchen = true;
            this.printkitchenmodeEnum = PriceLevelPrintMode.Print;
            this.isaskcustomer = false;
            this.iscustomerrequired = false;
            this.iscustomerfees = false;

            this.isasktag_tab = true;
            this.isasktag_table = false;
            this.isasktag_start_tab = false;
            this.isasktag_start_table = false;

            this.ischarge = false;
            this.isdiscount = false;

            this.printsuffix_nl = false;
            this.printkitchensuffix_nl = false;

            this.comm_prio = PriceLevels.DefaultCommPriority;
            this.vipcard_required = false;
            this.loop_autocreate = false;

            this.isactive = true;
            this.isdeleted = false;

            this.childpricelvls = new HashSet<PriceLevels>();
            this.displaygroups = new HashSet<DisplayGroups>();
        }

        /// <summary>
        /// Queries the current maximum displayweight and adds one, which places the new level after
        /// all existing ones; for example, a maximum of 7 gives 8.
        /// </summary>
        public PriceLevels(DbScope dbScope, bool setMaxDisplayWeight)
            : this()
        {
            if (setMaxDisplayWeight)
            {
                this.displayweight = BaseEntity<PriceLevels>.GetMaxDisplayweight(dbScope);
                this.displayweight = this.displayweight + 1;
            }
        }

        #region Cache

        /// <summary>
        /// The default comm_prio that the parameterless constructor assigns.
        /// </summary>
        public const int DefaultCommPriority = 5;

        /// <summary>
        /// Returns false, after logging, if any step throws. That includes ToDictionary when two
        /// cached levels share an id. A null dbScope is passed through unchanged to
        /// RefreshLastRemoteVid and List.
        /// </summary>
        public static bool ReloadCache(DbScope dbScope, CacheVid remoteVid, bool applyPreCache = true)
        {
            try
            {
                // With a null remoteVid, the method refreshes the vid from the store and always
                // reloads the pre-cache, whatever PreCachedListVid holds.
                bool initReload = remoteVid == null;
                if (remoteVid == null)
                {
                    remoteVid = RefreshLastRemoteVid(dbScope); //refresh Vid of last known remote value to reliably compare in next steps
                }
                // Loads from the database only on an initial reload or when the pre-cache vid
                // differs from the remote one. Otherwise an existing pre-cached list is kept.
                if (initReload || PreCachedListVid.NotEq(remoteVid))
                {
                    PreCachedList = PriceLevels.List(dbScope, eagerProperties: "*");
                    PreCachedListVid.Update(remoteVid);
                }
                // Applies the pre-cache only if it is present and newer than the applied cache.
                // When applyPreCache is false, a list can be loaded now and swapped in by a later
                // call.
                if (applyPreCache && PreCachedList != null && PreCachedListVid.NotEq(CachedListVid))
                {
                    CachedList.ResetRange(PreCachedList);
                    // Rebuilds the dictionary from the new list so that lookups by id match
                    // CachedList. Duplicate ids throw at this point, which leads to the false
                    // return.
                    CachedDict = CachedList.ToDictionary(p => p.id, p => p);
                    CachedListVid.Update(remoteVid);

                    // Clearing the list and aligning both vids with remoteVid means a repeat call
                    // with the same vid skips both steps.
                    PreCachedList = null;
                    PreCachedListVid.Update(remoteVid);
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(PriceLevels));
                return false;
            }
        }

        /// <summary>
        /// Returns cached levels that are active, of a main type, and allowed for the current
        /// context. The list is then narrowed to those that ask on a new tab or on a new table, as
        /// chosen by the flag. The clock argument overrides the time from GetVarsForIsAllowed.
        /// </summary>
        public static IList<PriceLevels> GetCachedMainActive(bool isTabOtherwiseTable, DateTime? clock = null)
        {
            int? crNr;
            PriceLevels pl;
            UserJobs usrJob;
            Users usr;
            Desks desk;
            DateTime clk;
            string siteTag;
            string siteName;
            DisplayGroups.GetVarsForIsAllowed(out crNr, out pl, out usrJob, out usr, out desk, out clk, out siteTag, out siteName);

            // Passing a non-null vid skips RefreshLastRemoteVid and the forced initial load. With
            // applyPreCache set, this call swaps a pending pre-cached list into CachedList before
            // the filter runs.
            ReloadCache(/*dbScope: Main*/null, PriceLevels.PreCachedListVid, applyPreCache: true);

            var list = CachedList?.Where(p => p.isactive && p.IsMainType && p.IsAllowed(crNr, pl, usrJob, usr, desk, clock ?? clk, siteTag, siteName)).ToList();
            if (list.IsNotNOE())
            {
                if (isTabOtherwiseTable)
                {
                    list = list.Where(p => p.isasknewtab).ToList();
                }
                else
                {
                    list = list.Where(p => p.isasknewtable).ToList();
                }
            }
            return list;
        }

        #endregion Cache

        #region Truncated setters, eager

        /// <summary>
        /// Cuts text fields to their column sizes before they are written: 128 characters for
        /// names, texts and print affixes, and 256 for vipcard. For example, a 200-character descr
        /// is stored as its first 128 characters. The base call still runs for every property.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == "name")
            {
                fields[idx] = this.name?.Truncate(128);
            }
            else if (propertyName == "descr")
            {
                fields[idx] = this.descr?.Truncate(128);
            }
            else if (propertyName == "chargetext")
            {
                fields[idx] = this.chargetext?.Truncate(128);
            }
            else if (propertyName == "tiptext")
            {
                fields[idx] = this.tiptext?.Truncate(128);
            }
            else if (propertyName == "printsuffix")
            {
                fields[idx] = this.printsuffix?.Truncate(128);
            }
            else if (propertyName == "printprefix")
            {
                fields[idx] = this.printprefix?.Truncate(128);
            }
            else if (propertyName == "printkitchensuffix")
            {
                fields[idx] = this.printkitchensuffix?.Truncate(128);
            }
            else if (propertyName == "printkitchenprefix")
            {
                fields[idx] = this.printkitchenprefix?.Truncate(128);
            }
            else if (propertyName == "vipcard")
            {
                // TrimEmpty2Null is applied only after the cut, so card data that is blank after
                // trimming is stored as null.
                fields[idx] = this.vipcard?.Truncate(256)?.TrimEmpty2Null();
            }

            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// Adds fetches for the relations named in eagerProperties. secprofile is fetched as a
        /// single reference, and childpricelvls and displaygroups are fetched as collections.
        /// </summary>
        public override bool EagerLoad(IQueryOver<PriceLevels, PriceLevels> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            if (Egr.IsEagerProperty(eagerProperties, Egr.Single, Properties.secprofile)) cri.Fetch(SelectMode.Fetch, d => d.secprofile);
            if (Egr.IsEagerProperty(eagerProperties, Egr.All, Properties.childpricelvls))
            {
                // A collection join returns one row per child, which repeats the root level.
                // Setting isTransformToRoot tells the base call to handle that.
                isTransformToRoot = true;
                PriceLevels As_childpl = null;
                // Uses a left join, so levels without children still load. Deleted children are
                // filtered out in the join condition.
                cri.Left.JoinQueryOver<PriceLevels>(p => p.childpricelvls, () => As_childpl, p => p.isdeleted == false);
            }
            if (Egr.IsEagerProperty(eagerProperties, Egr.All, Properties.displaygroups))
            {
                isTransformToRoot = true;
                // Fetches the whole chain in one query: display groups, their entries, and each
                // entry's price level, user job, user and period. IsAllowed and
                // DisplayGroupsDisplayNames need this chain without further loads.
                cri.Fetch(SelectMode.Fetch, d => d.displaygroups)
                    .Fetch(SelectMode.Fetch, d => d.displaygroups.First().displayents)
                    .Fetch(SelectMode.Fetch, d => d.displaygroups.First().displayents.First().pricelvl)
                    .Fetch(SelectMode.Fetch, d => d.displaygroups.First().displayents.First().userjob)
                    .Fetch(SelectMode.Fetch, d => d.displaygroups.First().displayents.First().user)
                    .Fetch(SelectMode.Fetch, d => d.displaygroups.First().displayents.First().period);
            }
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        #endregion Truncated setters, eager


        #region Statics Get

        /// <summary>
        /// Falls back to a database Get only on a cache miss. A cache hit ignores eagerProperties
        /// and returns the shared cached instance.
        /// </summary>
        public static PriceLevels GetCachedOrGet(DbScope dbScope, Guid id, params string[] eagerProperties)
        {
            PriceLevels pl = CachedDict?.TryGetValueOrDefault(id);
            if (pl == null)
            {
                pl = PriceLevels.Get(dbScope, id, eagerProperties);
            }
            return pl;
        }

        /// <summary>
        /// Uses the first cached level with that grid index, in CachedList order, before it
        /// queries. PreSaveOrUpdateQueries keeps each grid index on a single stored row.
        /// </summary>
        public static PriceLevels GetCachedOrGetByGridIdx(DbScope dbScope, int gridIdx, params string[] eagerProperties)
        {
            PriceLevels pl = CachedList?.FirstOrDefault(p => p.grid_idx == gridIdx);
            if (pl == null)
            {
                pl = PriceLevels.GetByGridIdx(dbScope, gridIdx, eagerProperties);
            }
            return pl;
        }

        #endregion Statics Get


        #region Statics List

        /// <summary>
        /// Calls the full overload with every filter off. The result is sorted by displayweight a
        /// second time in memory, and a null result passes through as null.
        /// </summary>
        public static IList<PriceLevels> List(DbScope dbScope, params string[] eagerProperties)
        {
            IList<PriceLevels> list = List(dbScope, false, false, null, null, null, eagerProperties);
            return list == null ? null : list.OrderBy(p => p.displayweight).ToList();
        }

        /// <summary>
        /// Type filters combine with OR: both flags select the three main types plus Modifier, and
        /// neither flag applies no type filter. The nullable flags each add an equality condition
        /// only when they are set. Results are ordered by displayweight.
        /// </summary>
        public static IList<PriceLevels> List(DbScope dbScope, bool isMainType, bool isModifierType, bool? isTable = null, bool? isTab = null, bool? isActive = null, params string[] eagerProperties)
        {
            // Wraps the caller's scope in a new DbScope before RunBody executes the query body.
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody((dbs) =>
            {
                IQueryOver<PriceLevels, PriceLevels> cri = dbs.QueryOver<PriceLevels>();

                if (isMainType || isModifierType)
                {
                    List<PriceLevelType> plTypes = new List<PriceLevelType>();
                    if (isMainType)
                    {
                        plTypes.Add(PriceLevelType.EatIn);
                        plTypes.Add(PriceLevelType.Takeaway);
                        plTypes.Add(PriceLevelType.Delivery);
                    }
                    if (isModifierType)
                    {
                        plTypes.Add(PriceLevelType.Modifier);
                    }

                    cri.Where(p => p.type.IsIn(plTypes.Select(t => (int)t).ToArray()));
                }

                if (isTable != null) cri.Where(p => p.isasknewtable == isTable.Value);
                if (isTab != null) cri.Where(p => p.isasknewtab == isTab.Value);
                if (isActive != null) cri.Where(p => p.isactive == isActive.Value);

                return (cri.EagerLoad(eagerProperties).OrderBy(p => p.displayweight).Asc).List();
            }, typeof(PriceLevels));
        }

        #endregion Statics List


        #region Statics Other

        /// <summary>
        /// Walks the parent chain and collects the ids it has visited. It returns true as soon as
        /// an id repeats and false when it reaches a parent that is not initialized. For example,
        /// A→B→A visits A, then B, then finds A again and returns true.
        /// </summary>
        public static bool IsCircularParent(PriceLevels pl, PriceLevels overrideParentPl = null, List<Guid> checkedPlIds = null)
        {
            try
            {
                if (!EntityHelper.IsInit(pl)) return false;
                if (checkedPlIds == null)
                {
                    checkedPlIds = new List<Guid>();
                }
                else if (checkedPlIds.Contains(pl.id))
                {
                    return true;
                }
                checkedPlIds.Add(pl.id);

                // overrideParentPl replaces only the first parent. The recursive call omits it, so
                // later steps follow the stored parentpricelvl links.
                return IsCircularParent(overrideParentPl ?? pl.parentpricelvl, checkedPlIds: checkedPlIds);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(PriceLevels));
                return false;
            }
        }

        /// <summary>
        /// Passes the IsUniqueWhere result for modifier levels under parentPl other than omitId.
        /// ValidateSaveOrUpdate rejects a modifier with "Another Modifier already set!" when this
        /// result is false.
        /// </summary>
        public static bool HasModifiers(DbScope dbScope, PriceLevels parentPl, Guid omitId)
        {
            return PriceLevels.IsUniqueWhere(dbScope, p => p.type == (int)PriceLevelType.Modifier && p.parentpricelvl == parentPl && p.id != omitId);
        }

        /// <summary>
        /// Returns false without querying for a level with an empty id. Otherwise it negates
        /// IsUniqueWhere over rows whose parent is pl.
        /// </summary>
        public static bool HasChilds(DbScope dbScope, PriceLevels pl)
        {
            var plId = EntityHelper.GetId(pl);
            if (plId != Guid.Empty)
            {
                return !PriceLevels.IsUniqueWhere(dbScope, p => p.parentpricelvl == pl);
            }
            return false;
        }

        /**
         * returns the cached modifier child of the pl that has 'plId'
         */
        public static PriceLevels GetCachedModifier(
            Guid plId,
            Dictionary<Guid, PriceLevels> priceLvlsDict = null)
        {
            // Defaults to CachedDict. Callers can pass another dictionary to resolve against a
            // different set of levels.
            priceLvlsDict ??= CachedDict;
            var pl = priceLvlsDict?.TryGetValueOrDefault(plId);
            // Returns null when the level is unknown or its children are not loaded. Otherwise it
            // returns the first child whose type is Modifier.
            if (pl == null || !pl.childpricelvls.IsInit())
            {
                return null;
            }
            return pl.childpricelvls.FirstOrDefault(p => p.IsModifierType);
        }

        /**
         * returns a cached pl that has 'plId' if isAllowed; 
         * otherwise its parent (until is found)
         */
        public static PriceLevels GetCachedVisibleFor(
            Guid plId,
            int? crNr,
            PriceLevels pl,
            UserJobs usrJob,
            Users usr,
            Desks desk,
            DateTime clock,
            string siteTag,
            string siteName,
            Dictionary<Guid, PriceLevels> priceLvlsDict = null)
        {
            // Starts at plId and moves up one parent per recursion until a level passes IsAllowed.
            // For example, if child C is not allowed but its parent P is, the result is P. It
            // returns null when the id is not in the dictionary or when the top of the chain is
            // reached without a match.
            priceLvlsDict ??= CachedDict;
            var pl2 = priceLvlsDict?.TryGetValueOrDefault(plId);
            if (pl2 == null)
            {
                return null;
            }
            if (pl2.IsAllowed(crNr, pl, usrJob, usr, desk, clock, siteTag, siteName))
            {
                return pl2;
            }
            if (pl2.parentpricelvl != null)
            {
                return PriceLevels.GetCachedVisibleFor(pl2.parentpricelvl.id, crNr, pl, usrJob, usr, desk, clock, siteTag, siteName, priceLvlsDict);
            }
            return null;
        }

        #endregion Statics Other


        #region Statics Get per

        /// <summary>
        /// When several rows match, GetOneWhere with displayweight ordering picks one
        /// deterministically.
        /// </summary>
        public static PriceLevels GetByGridIdx(DbScope dbScope, int gridIdx, params string[] eagerProperties)
        {
            return PriceLevels.GetOneWhere(dbScope, p => p.grid_idx == gridIdx, p => p.displayweight, eagerProperties: eagerProperties);
        }

        /// <summary>
        /// Returns null for null or empty card data without querying, so an empty value never
        /// matches rows that lack card data.
        /// </summary>
        public static PriceLevels GetByVIPcard(DbScope dbScope, string vipcard, params string[] eagerProperties)
        {
            if (string.IsNullOrEmpty(vipcard))
            {
                return null;
            }
            return PriceLevels.GetOneWhere(dbScope, p => p.vipcard == vipcard, p => p.displayweight, eagerProperties: eagerProperties);
        }

        #endregion Statics Get per

        #region Save/Validation

        /// <summary>
        /// A null propertyName validates every rule. A named property checks only its own rule. A
        /// null formattedValue means the current field value is checked, and a formattedValue that
        /// is not a string counts as empty.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
        {
            if (propertyName == null || propertyName == "name")
            {
                if (string.IsNullOrEmpty(formattedValue == null ? this.name : formattedValue as string))
                {
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
            }
            if (propertyName == null || propertyName == "vipcard")
            {
                string val = formattedValue == null ? this.vipcard : formattedValue as string;
                // Card data must be unique among levels other than this one. Empty card data is
                // exempt.
                if (StrHelper.IsNotNOE(val) && !PriceLevels.IsCardDataUnique(dbScope, val, this.id))
                {
                    return new DbRR(this, "Card Data must be unique!", DbRR.DbResult.ERROR_INVALID);
                }
            }
            // The checks run in this order: a circular chain, a parent that is a Modifier or Cost
            // level, a second modifier under the same parent, and children linked to a Modifier or
            // Cost level. The first failure is returned.
            if (propertyName == null || propertyName == "parentpricelvl")
            {
                if (IsCircularParent(this))
                {
                    return new DbRR(this, "Circular reference!", DbRR.DbResult.ERROR_INVALID);
                }
                if (this.parentpricelvl != null)
                {
                    if (this.parentpricelvl.IsModifierType || this.parentpricelvl.IsCostType)
                    {
                        return new DbRR(this, $@"Cannot link to {this.parentpricelvl.typeDisplay}!", DbRR.DbResult.ERROR_INVALID);
                    }
                }
                if (this.IsModifierType && this.parentpricelvl != null && !HasModifiers(dbScope, this.parentpricelvl, this.id))
                {
                    return new DbRR(this, "Another Modifier already set!", DbRR.DbResult.ERROR_INVALID);
                }
                if (this.IsModifierType || this.IsCostType)
                {
                    if (HasChilds(dbScope, this))
                    {
                        return new DbRR(this, $@"Other cannot link to {this.typeDisplay}!", DbRR.DbResult.ERROR_INVALID);
                    }
                }
            }
            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }

        /// <summary>
        /// Blocks deletion of levels whose id IsSystemId recognizes, before the base validation
        /// runs.
        /// </summary>
        public override DbRR ValidateDelete(DbScope dbScope)
        {
            if (this.IsSystemId)
            {
                return new DbRR(this, "Cannot remove system price levels", DbRR.DbResult.ERROR_INVALID);
            }
            return base.ValidateDelete(dbScope);
        }

        /// <summary>
        /// Runs before each save. It undoes a soft delete on system levels and forces their type to
        /// match their fixed id, so edits cannot change what those levels are.
        /// </summary>
        public override void PreSaveOrUpdateActions(DbScope dbScope)
        {
            if (this.IsSystemId)
            {
                this.isdeleted = false; //restore, if deleted, at any user saveupdate!
            }
            if (this.IsSystemEatIn || this.IsSystemOnlineEatIn) this.typeEnum = PriceLevelType.EatIn;
            else if (this.IsSystemTakeaway || this.IsSystemOnlineTakeaway) this.typeEnum = PriceLevelType.Takeaway;
            else if (this.IsSystemDelivery || this.IsSystemOnlineDelivery) this.typeEnum = PriceLevelType.Delivery;
            else if (this.IsSystemModifier) this.typeEnum = PriceLevelType.Modifier;
            else if (this.IsSystemCost) this.typeEnum = PriceLevelType.Cost;

            base.PreSaveOrUpdateActions(dbScope);
        }

        /// <summary>
        /// When this level has a grid index, any other row with the same index is cleared first,
        /// which keeps each index on one row. For example, saving with grid_idx 3 sets grid_idx to
        /// null on every other row holding 3, and bumps their vid and modified time.
        /// </summary>
        public override IList<IQuery> PreSaveOrUpdateQueries(DbScope dbScope)
        {
            if (this.grid_idx != null)
            {
                return new List<IQuery> {
                    dbScope.CreateSQLQuery("update " + PriceLevels.TableName
                            + " set grid_idx = :pnew, " + SQL_ForVidAdd1ModifiedUTC()
                            + " where grid_idx = :pold and id != :tid")
                        .SetParameter<int?>("pnew", null)
                        .SetParameter<int>("pold", (int)this.grid_idx)
                        .SetParameter<Guid>("tid", this.id)
                        .SetParameter<DateTime>("utc", dbScope.CreatedUTC)
                };
            }
            return null;
        }

        /// <summary>
        /// <para>HQL, SQL</para>
        /// </summary>
        public override IList<IQuery> PreDeleteQueries(DbScope dbScope)
        {
            // Detaches children by clearing their parentid, then deletes prices, display entries
            // and display group links that reference this level. The update is SQL on the table;
            // the deletes are HQL on the mapped classes.
            return new List<IQuery>
            {
                dbScope.CreateSQLQuery("update " + PriceLevels.TableName
                            + " set parentid = :pnew, " + SQL_ForVidAdd1ModifiedUTC() + " where parentid = :pold")
                        .SetParameter<Guid?>("pnew", null)
                        .SetParameter<Guid>("pold", this.id)
                        .SetParameter<DateTime>("utc", dbScope.CreatedUTC),
                dbScope.CreateQuery("delete from " + Prices.ClassName + " where pricelvl = :pold")
                        .SetParameter<PriceLevels>("pold", this),
                dbScope.CreateQuery("delete from " + DisplayEnts.ClassName + " where pricelvl = :pold")
                        .SetParameter<PriceLevels>("pold", this),
                dbScope.CreateQuery("delete from " + PriceLevel2DisplayGroups.ClassName + " m where m.pricelvl = :pold")
                        .SetParameter<PriceLevels>("pold", this)
            };
        }

        /// <summary>
        /// Removes all prices with specified 'pl' price level.
        /// </summary>
        /// <param name="dbScope">Db scope instance</param>
        /// <param name="pl">Price Level to remove</param>
        public static int DeletePrices(DbScope dbScope, PriceLevels pl)
        {
            // Returns -1 for a null level or when the transaction body throws. Otherwise it
            // returns the number of articles that lost at least one price, not the number of
            // prices removed. For example, three articles where two held prices for pl give 2.
            if (pl == null)
            {
                return -1;
            }
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction((dbs) =>
            {
                IList<Articles> artList = Articles.ListItemsByPriceLevel(dbs, pl, eagerProperties: Articles.Properties.prices);
                if (LinqHelper.IsNOE(artList))
                {
                    return 0;
                }
                int count = 0;
                foreach (Articles art in artList)
                {
                    if (EntityHelper.IsInit(art.prices))
                    {
                        // Removes every price an article holds for this level, in case there is
                        // more than one. Each price is removed from the collection before it is
                        // deleted.
                        var price = art.prices.Where(p => p.PriceLevelId == pl.id).ToList();
                        if (LinqHelper.IsNotNOE(price))
                        {
                            foreach (Prices p in price)
                            {
                                art.prices.Remove(p);
                                p.Delete(dbs);
                            }
                            art.modified = dbs.CreatedUTC;
                            art.Update(dbs);
                            count++;
                        }
                    }
                }
                return count;
            }, typeof(PriceLevels), false, null, ex => -1);
        }

        /// <summary>
        /// Copies prices from fromPl Price Level to toPl Price Level for all articles
        /// </summary>
        /// <param name="dbScope">Db scope instance</param>
        /// <param name="fromPl">Copy prices from this Price Level</param>
        /// <param name="toPl">Copy prices to this Price Level</param>
        /// <param name="overridePrices">
        /// <list type="bullet">
        /// <item><description><see langword="true"/> if override prices of toPl (at destination Price Level)</description></item>
        /// <item><description><see langword="false"/> if copy prices only if inexisting prices at toPl (at destination Price Level)</description></item>
        /// </list>
        /// </param>
        public static int CopyPrices(DbScope dbScope, PriceLevels fromPl, PriceLevels toPl, bool overridePrices)
        {
            // Returns -1 for a null argument or on failure. Otherwise it returns the number of
            // articles that received a copied price. Only the first source price of each article
            // is used.
            if (fromPl == null || toPl == null)
            {
                return -1;
            }
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction((dbs) =>
            {
                IList<Articles> artList = Articles.ListItemsByPriceLevel(dbs, fromPl, eagerProperties: Articles.Properties.prices);
                if (LinqHelper.IsNOE(artList))
                {
                    return 0;
                }
                int count = 0;
                foreach (Articles art in artList)
                {
                    if (EntityHelper.IsInit(art.prices))
                    {
                        var priceSour = art.prices.FirstOrDefault(p => p.PriceLevelId == fromPl.id);
                        if (priceSour != null)
                        {
                            var priceDest = art.prices.FirstOrDefault(p => p.PriceLevelId == toPl.id);
                            // With overridePrices, an existing destination price is deleted so
                            // that a copy replaces it. Without it, the existing price is kept and
                            // the article is not counted.
                            if (priceDest != null && overridePrices)
                            {
                                art.prices.Remove(priceDest);
                                priceDest.Delete(dbs);
                                priceDest = null;
                            }
                            if (priceDest == null)
                            {
                                // The copy takes no id, so it is saved as a new row. Its level is
                                // switched to toPl before it is added to the article.
                                priceDest = priceSour.ShallowCopyNoId();
                                priceDest.pricelvl = toPl;
                                art.prices.Add(priceDest);
                                art.modified = dbs.CreatedUTC;
                                art.Update(dbs);
                                count++;
                            }
                        }
                    }
                }
                return count;
            }, typeof(PriceLevels), false, null, ex => -1);
        }

        /// <summary>
        /// Checks IsUniqueWhere for rows that hold this card data, leaving out the given id so a
        /// level does not clash with its own stored value.
        /// </summary>
        public static bool IsCardDataUnique(DbScope dbScope, string data, Guid omitCustomerId)
        {
            return PriceLevels.IsUniqueWhere(dbScope, c => c.vipcard == data && c.id != omitCustomerId);
        }

        /// <summary>
        /// A level without initialized display groups, or with none that is both initialized and
        /// active, is allowed everywhere. Otherwise at least one active group must allow the given
        /// context.
        /// </summary>
        public virtual bool IsAllowed(int? crNr, PriceLevels pl, UserJobs usrJob, Users usr, Desks desk, DateTime clock, string siteTag, string siteName)
        {
            var dgNoNull = this.displaygroups.IsInitNotEmpty();
            if (!dgNoNull)
            {
                return true;
            }
            var dgNonEmpty = displaygroups.Where(g => EntityHelper.IsInit(g) && g.isactive);
            if (LinqHelper.IsNOE(dgNonEmpty))
            {
                return true;
            }
            return dgNonEmpty.Any(dg => dg.IsAllowed(crNr, pl, usrJob, usr, desk, clock, siteTag, siteName));
        }

        /// <summary>
        /// Prepares an incoming level before a sync save. It rewrites its display group links,
        /// stores any missing group, parent or security profile first, and resolves card data
        /// clashes.
        /// </summary>
        public override DbRR PreSyncSaveOrUpdate(DbScope dbScope, Syncs sync) //pre save objs which don't retain belonging on sync
        {
            if (this.displaygroups.IsInit())
            {
                if (displaygroups.All(d => EntityHelper.IsInit(d)))
                {
                    // Deletes the existing link rows first, so the save that follows writes
                    // exactly the incoming set of display groups.
                    dbScope.CreateSQLQuery("DELETE FROM " + PriceLevel2DisplayGroups.TableName + " WHERE pricelvlid = :aid")
                        .SetParameter<Guid>("aid", this.id)
                        .ExecuteUpdate();

                    var displayGroupsList = displaygroups.Distinct().ToList();
                    if (displayGroupsList.IsNotNOE())
                    {
                        // Only groups not yet stored, deleted ones included, are saved by sync.
                        // The first failure stops processing and is returned.
                        var existingDbIds = DisplayGroups.ListExistById(dbScope, displayGroupsList.Select(i => i.id).ToList(), true);

                        foreach (var displayGroup in displayGroupsList.Where(i => !existingDbIds.Contains(i.id)))
                        {
                            var rr = displayGroup.SaveSync(dbScope, sync);
                            if (rr.IsNotOk())
                            {
                                return rr;
                            }
                        }
                    }
                }
                else
                {
                    // If any group is not initialized, or the set itself is not, displaygroups is
                    // set to null instead. The link rows are then not touched.
                    this.displaygroups = null;
                }
            }
            else
            {
                this.displaygroups = null;
            }

            // The parent and security profile are saved first when they are missing, so the
            // references from this level can be stored.
            if (this.parentpricelvl.IsInit())
            {
                if (!IsExistById(dbScope, this.parentpricelvl.id, true))
                {
                    var rr = this.parentpricelvl.SaveSync(dbScope, sync);
                    if (rr.IsNotOk())
                    {
                        return rr;
                    }
                }
            }

            if (this.secprofile.IsInit())
            {
                if (!BaseEntity<SecProfiles>.IsExistById(dbScope, this.secprofile.id, true))
                {
                    var rr = this.secprofile.SaveSync(dbScope, sync);
                    if (rr.IsNotOk())
                    {
                        return rr;
                    }
                }
            }


            // When card data clashes with another level, a higher-priority sync clears it from the
            // other non-deleted rows and keeps it here. Otherwise the incoming level loses its
            // card data.
            if (this.vipcard.IsNotNOE() && !PriceLevels.IsCardDataUnique(dbScope, this.vipcard, this.id))
            {
                if (sync.HasHigherPriority())
                {
                    dbScope.CreateSQLQuery($@"UPDATE {PriceLevels.TableName} SET vipcard = null, " + SQL_ForVidAdd1ModifiedUTC()
                            + $@" WHERE vipcard = :cvnr AND isdeleted = :del")
                        .SetParameter<string>("cvnr", this.vipcard)
                        .SetParameter<bool>("del", false)
                        .SetParameter<DateTime>("utc", dbScope.CreatedUTC)
                        .ExecuteUpdate();
                }
                else
                {
                    this.vipcard = null;
                }
            }

            return base.PreSyncSaveOrUpdate(dbScope, sync);
        }

        /// <summary>
        /// Registers a future list of all levels with single-reference eager loading. It then
        /// builds one future per id, deleted levels included.
        /// </summary>
        public static List<PriceLevels> ListEntitiesForSync(DbScope dbScope, Syncs.SyncRootType? rootType, Guid[] ids,
            params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs =>
            {
                PriceLevels.ListFuture(dbs, null, true, Egr.Single);

                // Calling ToList before reading Value queues every future first, so NHibernate can
                // run them together. Ids that resolve to nothing are dropped.
                return ids.Select(id => PriceLevels.GetFutureIncDeleted(dbs, id, eagerProperties))
                    .Where(f => f != null)
                    .ToList()
                    .Select(f => f.Value)
                    .Where(e => e != null).ToList();
            }, typeof(Articles));
        }

        #endregion Save/Validation


        #region Serialization

        /// <summary>
        /// The Newtonsoft ShouldSerialize convention uses these methods to leave out relations that
        /// are not initialized. childpricelvls is never written.
        /// </summary>
        public virtual bool ShouldSerializeparentpricelvl()
        {
            return EntityHelper.IsInit(this.parentpricelvl);
        }

        public virtual bool ShouldSerializesecprofile()
        {
            return EntityHelper.IsInit(this.secprofile);
        }

        public virtual bool ShouldSerializedisplaygroups()
        {
            return this.displaygroups.IsInitNotEmpty();
        }

        public virtual bool ShouldSerializechildpricelvls()
        {
            return false;
        }

        /// <summary>
        /// Mutates the entity before serialization by setting to null every relation its
        /// ShouldSerialize method rejects. childpricelvls is always set to null here, so an
        /// instance serialized this way loses that set.
        /// </summary>
        public override void OnSerializing()
        {
            if (!this.ShouldSerializeparentpricelvl()) this.parentpricelvl = null;
            if (!this.ShouldSerializesecprofile()) this.secprofile = null;
            if (!this.ShouldSerializedisplaygroups()) this.displaygroups = null;
            if (!this.ShouldSerializechildpricelvls()) this.childpricelvls = null;

            base.OnSerializing();
        }

        #endregion Serialization


        #region Helpers

        /// <summary>
        /// Filters price levels for searches. A level passes DoFilter when it is not in the
        /// excluded list and is not a cost level while cost levels are excluded.
        /// </summary>
        public class SearchOptions : BaseSearchOptions
        {
            public List<PriceLevels> exclPriceLevels;
            public bool exclCostPrice;

            /// <summary>
            /// An empty but non-null exclusion list still counts as not empty here, even though
            /// DoFilter then excludes nothing by it.
            /// </summary>
            public bool IsEmpty()
            {
                return this.exclPriceLevels == null
                    && !this.exclCostPrice;
            }

            public bool DoFilter(PriceLevels pl)
            {
                try
                {
                    // Comparison is by id, so excluded entries only need matching ids. If the
                    // check throws, for example on a null pl, the level is logged and kept.
                    return (this.exclPriceLevels.IsNOE() || exclPriceLevels.All(e => e.id != pl.id))
                        && (!this.exclCostPrice || !pl.IsCostType);
                }
                catch (Exception ex)
                {
                    TraceHelper.Ex(ex, typeof(PriceLevels.SearchOptions));
                    return true;
                }
            }
        }

        #endregion Helpers
    }
}
