/*
 * Maps a row of the "kritems" table as an NHibernate entity tied to one KTickets and one RItems,
 * with parent/child links between items. The type and status are stored as raw ints and read
 * through enum wrappers. Each of the four steps (cooking, prepared, recalled sent, recalled
 * cooking) has a timestamp, a cash register and two users, which the read-only display properties
 * flatten into names and numbers. The static constructor copies the table and class names into
 * BaseEntity<KRItems> before first use. EagerLoad, ListByKTicket and IsDestinedForCR build on
 * those mappings for fetching, listing by ticket and routing items to a register.
 */
using NHibernate;
using NHibernate.Criterion.Lambda;
using NHibernate.Linq;
using Newtonsoft.Json;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// Lets a DataContract serializer resolve the concrete HashSet&lt;KRItems&gt; that the
    /// constructors put behind the ISet-typed childkritems.
    /// </summary>
    [KnownType(typeof(HashSet<KRItems>))]
    public class KRItems : BaseEntity<KRItems>
    {
        /// <summary>
        /// String names of the mapped properties, spelled exactly as the properties below, so
        /// queries and eager-property lists can refer to them without literals.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string status = "status";
            public const string type = "type";
            public const string ritemid = "ritemid";
            public const string cooking = "cooking";
            public const string prepared = "prepared";
            public const string recalledsent = "recalledsent";
            public const string recalledcooking = "recalledcooking";
            public const string cookingcr = "cookingcr";
            public const string cookinguser = "cookinguser";
            public const string cookingexeuser = "cookingexeuser";
            public const string preparedcr = "preparedcr";
            public const string prepareduser = "prepareduser";
            public const string preparedexeuser = "preparedexeuser";
            public const string recalledsentcr = "recalledsentcr";
            public const string recalledsentuser = "recalledsentuser";
            public const string recalledsentexeuser = "recalledsentexeuser";
            public const string recalledcookingcr = "recalledcookingcr";
            public const string recalledcookinguser = "recalledcookinguser";
            public const string recalledcookingexeuser = "recalledcookingexeuser";
            public const string kticket = "kticket";
            public const string ritem = "ritem";
            public const string parentkritem = "parentkritem";
        }

        /// <summary>
        /// Stored in status as ints 0, 16 and 32; any other int casts to an unnamed value, which
        /// makes every Is*Status false and StatusSymbol "?".
        /// </summary>
        public enum KRItemStatus
        {
            Sent,
            Cooking = 16,
            Prepared = 32,
        }

        /// <summary>
        /// Stored in type as ints 0, 1 and 5.
        /// </summary>
        public enum KRItemType
        {
            Sent,
            Void,
            Change = 5,
        }

        /// <summary>
        /// These public statics are copied into the base class only once, in the static
        /// constructor, so reassigning them later does not reach BaseEntity&lt;KRItems&gt;.
        /// </summary>
        public static string TableName = "kritems";
        public static string[] VidTableNames = { TableName };
        public static string ClassName = "KRItems";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.KRItems;
        /// <summary>
        /// Runs before the first use of KRItems and fills the per-closed-type statics of
        /// BaseEntity&lt;KRItems&gt; together with the shared Ent instance, so base-class helpers
        /// see this entity's table, class name and value type.
        /// </summary>
        static KRItems()
        {
            Ent = new KRItems();

            BaseEntity<KRItems>.TableName = KRItems.TableName;
            BaseEntity<KRItems>.VidTableNames = KRItems.VidTableNames;
            BaseEntity<KRItems>.ClassName = KRItems.ClassName;
            BaseEntity<KRItems>.EntityType = KRItems.EntityType;
        }

        /// <summary>
        /// Starts every item as type Sent and status Sent with an empty child set, so HasChilds and
        /// child additions need no null handling.
        /// </summary>
        public KRItems()
            : base()
        {
            status = (int)KRItemStatus.Sent;
            type = (int)KRItemType.Sent;
            childkritems = new HashSet<KRItems>();
        }

        /// <summary>
        /// Chains to the default constructor first so childkritems is created; passing null for
        /// parentKRitem makes the item a root (IsParent true).
        /// </summary>
        public KRItems(KRItems parentKRitem, KRItemType kritemType, KRItemStatus kritemStatus, KTickets kticket, RItems ritem)
            : this()
        {
            this.parentkritem = parentKRitem;
            this.typeEnum = kritemType;
            this.statusEnum = kritemStatus;
            this.kticket = kticket;
            this.ritem = ritem;
        }


        public virtual int type { get; set; }
        public virtual int status { get; set; }

        /// <summary>
        /// Nullable timestamps; IsRecalledSent and IsRecalledCooking depend only on whether the
        /// recalled values are set, not on status.
        /// </summary>
        public virtual System.DateTime? cooking { get; set; }
        public virtual System.DateTime? prepared { get; set; }

        public virtual System.DateTime? recalledsent { get; set; }
        public virtual System.DateTime? recalledcooking { get; set; }


        public virtual KTickets kticket { get; set; }
        public virtual RItems ritem { get; set; }
        public virtual KRItems parentkritem { get; set; }

        /// <summary>
        /// The register and user pairs for each step are read by the matching *CrNr and *UserName
        /// properties further down.
        /// </summary>
        public virtual CashRegisters cookingcr { get; set; }
        public virtual Users cookinguser { get; set; }
        public virtual Users cookingexeuser { get; set; }

        public virtual CashRegisters preparedcr { get; set; }
        public virtual Users prepareduser { get; set; }
        public virtual Users preparedexeuser { get; set; }

        public virtual CashRegisters recalledsentcr { get; set; }
        public virtual Users recalledsentuser { get; set; }
        public virtual Users recalledsentexeuser { get; set; }

        public virtual CashRegisters recalledcookingcr { get; set; }
        public virtual Users recalledcookinguser { get; set; }
        public virtual Users recalledcookingexeuser { get; set; }


        /// <summary>
        /// HasChilds is false both when this set is null and when it is empty.
        /// </summary>
        public virtual ISet<KRItems> childkritems { get; set; }


        /// <summary>
        /// Ignored by both Newtonsoft and System.Text.Json, so only the raw type and status ints
        /// are serialized.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual KRItemType typeEnum { get { return (KRItemType)type; } set { this.type = (int)value; } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual KRItemStatus statusEnum { get { return (KRItemStatus)status; } set { this.status = (int)value; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string StatusDisplay { get { return StrHelper.SpaceULcase(statusEnum.ToString()); } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string TypeDisplay { get { return StrHelper.SpaceULcase(typeEnum.ToString()); } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSentType { get { return this.typeEnum == KRItemType.Sent; } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsVoidType { get { return this.typeEnum == KRItemType.Void; } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsChangeType { get { return this.typeEnum == KRItemType.Change; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSentStatus { get { return this.statusEnum == KRItemStatus.Sent; } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsCookingStatus { get { return this.statusEnum == KRItemStatus.Cooking; } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPreparedStatus { get { return this.statusEnum == KRItemStatus.Prepared; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsRecalledSent { get { return recalledsent.HasValue; } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsRecalledCooking { get { return recalledcooking.HasValue; } }

        /// <summary>
        /// True for any item without a parent, including one that has no children.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsParent { get { return this.parentkritem == null; } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsChild { get { return this.parentkritem != null; } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool HasChilds { get { return this.childkritems != null && !childkritems.IsEmpty(); } }

        /// <summary>
        /// Examples: status Sent with recalledsent set gives ".*", Sent without it gives ".";
        /// Cooking gives "C" or "C*" by recalledcooking; Prepared gives "P" whatever the recall
        /// fields hold; an unnamed status value gives "?".
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string StatusSymbol { get { return this.IsSentStatus ? "." + (this.IsRecalledSent ? "*" : "") : this.IsCookingStatus ? "C" + (this.IsRecalledCooking ? "*" : "") : this.IsPreparedStatus ? "P" : "?"; } }

        /// <summary>
        /// Returns null instead of reading nr when EntityHelper.IsInit rejects the register
        /// reference; the other three *CrNr properties follow the same pattern for their own
        /// registers.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual int? CookingCrNr
        {
            get
            {
                if (!EntityHelper.IsInit(cookingcr))
                    return null;
                return cookingcr.nr;
            }
        }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string CookingUserName { get { return EntityHelper.GetNameInit(cookinguser); } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string CookingExeUserName { get { return EntityHelper.GetNameInit(cookingexeuser); } }


        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual int? PreparedCrNr
        {
            get
            {
                if (!EntityHelper.IsInit(preparedcr))
                    return null;
                return preparedcr.nr;
            }
        }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string PreparedUserName { get { return EntityHelper.GetNameInit(prepareduser); } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string PreparedExeUserName { get { return EntityHelper.GetNameInit(preparedexeuser); } }


        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual int? RecalledSentCrNr
        {
            get
            {
                if (!EntityHelper.IsInit(recalledsentcr))
                    return null;
                return recalledsentcr.nr;
            }
        }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string RecalledSentUserName { get { return EntityHelper.GetNameInit(recalledsentuser); } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string RecalledSentExeUserName { get { return EntityHelper.GetNameInit(recalledsentexeuser); } }


        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual int? RecalledCookingCrNr
        {
            get
            {
                if (!EntityHelper.IsInit(recalledcookingcr))
                    return null;
                return recalledcookingcr.nr;
            }
        }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string RecalledCookingUserName { get { return EntityHelper.GetNameInit(recalledcookinguser); } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string RecalledCookingExeUserName { get { return EntityHelper.GetNameInit(recalledcookingexeuser); } }


        /// <summary>
        /// Local-time views of the stored timestamps, converted through the ToLocalTime extension
        /// on nullable DateTime.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? cookingLocal { get { return cooking.ToLocalTime(); } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? preparedLocal { get { return prepared.ToLocalTime(); } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? recalledsentLocal { get { return recalledsent.ToLocalTime(); } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? recalledcookingLocal { get { return recalledcooking.ToLocalTime(); } }


        /// <summary>
        /// Each RItem* pass-through yields null when EntityHelper.IsInit rejects ritem, so callers
        /// get null rather than a read of ritem.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string RItemArticleName { get { return !EntityHelper.IsInit(ritem) ? null : ritem.articlename; } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string RItemKitchenName { get { return !EntityHelper.IsInit(ritem) ? null : ritem.kitchenname; } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string RItemDeleteCodeName { get { return !EntityHelper.IsInit(ritem) ? null : ritem.DeleteCodeName; } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string RItemArticleDevGroupNames { get { return !EntityHelper.IsInit(ritem) ? null : ritem.ArticleDevGroupNames; } }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string RItemReceiptNumber { get { return !EntityHelper.IsInit(ritem) ? null : ritem.ReceiptNumber; } }


        /// <summary>
        /// Adds fetch joins chosen by eagerProperties, then hands the query and the possibly raised
        /// isTransformToRoot flag to the base implementation.
        /// </summary>
        public override bool EagerLoad(IQueryOver<KRItems, KRItems> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            // The "@" selector fetches the ticket and all twelve register and user references;
            // these are single-valued, so the flag is left unchanged.
            if (Egr.IsEagerProperty(eagerProperties, "@", null))
            {
                cri = cri
                    .Fetch(SelectMode.Fetch, d => d.kticket)
                    .Fetch(SelectMode.Fetch, d => d.cookingcr)
                    .Fetch(SelectMode.Fetch, d => d.cookinguser)
                    .Fetch(SelectMode.Fetch, d => d.cookingexeuser)
                    .Fetch(SelectMode.Fetch, d => d.preparedcr)
                    .Fetch(SelectMode.Fetch, d => d.prepareduser)
                    .Fetch(SelectMode.Fetch, d => d.preparedexeuser)
                    .Fetch(SelectMode.Fetch, d => d.recalledsentcr)
                    .Fetch(SelectMode.Fetch, d => d.recalledsentuser)
                    .Fetch(SelectMode.Fetch, d => d.recalledsentexeuser)
                    .Fetch(SelectMode.Fetch, d => d.recalledcookingcr)
                    .Fetch(SelectMode.Fetch, d => d.recalledcookinguser)
                    .Fetch(SelectMode.Fetch, d => d.recalledcookingexeuser)
                    ;
            }

            // Selected by "*" or by naming "ritem". Fetching the collections article2devgroups and
            // childritems repeats the root row once per joined child, so the flag is raised to ask
            // the base for root-entity results.
            if (Egr.IsEagerProperty(eagerProperties, "*", "ritem"))
            {
                isTransformToRoot = true;
                cri = cri
                    .Fetch(SelectMode.Fetch, d => d.ritem)
                    .Fetch(SelectMode.Fetch, d => d.ritem.receipt)
                    .Fetch(SelectMode.Fetch, d => d.ritem.pricelvl)
                    .Fetch(SelectMode.Fetch, d => d.ritem.article)
                    .Fetch(SelectMode.Fetch, d => d.ritem.article.article2devgroups)
                    .Fetch(SelectMode.Fetch, d => d.ritem.parentritem)
                    .Fetch(SelectMode.Fetch, d => d.ritem.childritems)
                    .Fetch(SelectMode.Fetch, d => d.ritem.deletecode)
                    ;
            }

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        /// <summary>
        /// Returns the items of one ticket ordered by their RItems displayweight.
        /// </summary>
        public static IList<KRItems> ListByKTicket(DbScope dbScope, KTickets kticket, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                IQueryOver<KRItems, KRItems> qiKRItems = dbs.QueryOver<KRItems>().Where(i => i.kticket == kticket);

                RItems As_ritem = null;
                // JoinAlias uses an inner join by default, so items without an ritem are left out
                // of the result; the alias exists for the OrderBy below.
                qiKRItems.JoinAlias(i => i.ritem, () => As_ritem);

                // The eager properties are applied before ordering and listing, so fetched
                // associations arrive in the same query.
                qiKRItems.EagerLoad(eagerProperties);
                // Ascending displayweight; items with equal weights come back in no defined order.
                return qiKRItems.OrderBy(i => As_ritem.displayweight).Asc.List();
            });
        }


        /// <summary>
        /// True only when ritem is initialized, is not itself a child, is active or voided, and
        /// some device group of its article has a device-configuration link whose cashregister id
        /// equals cr.id. A child ritem, or one with uninitialized article or group collections,
        /// always yields false. For example, an active root ritem whose article sits in a group
        /// linked to register id 3 matches a cr with id 3 and no other.
        /// </summary>
        public virtual bool IsDestinedForCR(CashRegisters cr)
        {
            try
            {
                return EntityHelper.IsInit(ritem) && !ritem.IsChild &&
                    (ritem.IsActiveStatus || ritem.IsVoidedStatus) &&
                    EntityHelper.IsInit(ritem.article) && EntityHelper.IsInit(ritem.article.article2devgroups) &&
                    ritem.article.article2devgroups.Any(adg =>
                        EntityHelper.IsInit(adg.devgroup) && EntityHelper.IsInit(adg.devgroup.devconf2devgroups) &&
                        adg.devgroup.devconf2devgroups.Any(dg => dg.cashregister != null && dg.cashregister.id == cr.id)
                    );
            }
            catch (Exception ex) { ex.Ex(typeof(KRItems)); return false; }
        }
    }
}
