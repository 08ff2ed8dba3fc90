/*
 * Defines a persisted ticket entity mapped through NHibernate to the "ktickets" table. Type and
 * status are stored as ints and read through enum wrappers. The entity also holds sent, bumped and
 * recalled timestamps, references to a receipt, cash registers and users, and a set of KRItems.
 * Many read-only, JSON-ignored properties flatten those references to numbers and strings, and
 * they return null instead of touching references that are not initialized. The static helpers
 * build QueryOver criteria inside a DbScope. ListActiveForKds and GetSplit pass their criteria to
 * FutureKTicketsKRItems_RAW, which batches an optional kritems fetch with the main query. List
 * turns a SearchOptions into filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using NHibernate.Criterion;
using Newtonsoft.Json;
using NHibernate;
using StandardPure;
using StandardUtilities;
using System.Text.Json.Serialization;
using static StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// KnownType lets DataContractSerializer resolve the runtime HashSet&lt;KRItems&gt; that sits
    /// behind the ISet-typed kritems property.
    /// </summary>
    [KnownType(typeof(HashSet<KRItems>))]
    public class KTickets : BaseEntity<KTickets>
    {
        /// <summary>
        /// Defaults both type and status to their zero-valued Sent members. It creates an empty
        /// kritems set so that a new ticket can take items, and so that IsDestinedForCR sees an
        /// initialized collection.
        /// </summary>
        public KTickets()
        {
            status = (int)KTicketStatus.Sent;
            type = (int)KTicketType.Sent;
            kritems = new HashSet<KRItems>();
        }

        /// <summary>
        /// Chains to this() first, so the kritems set exists and the Sent defaults are then
        /// overwritten by the given type and status. sentUTC is stored unchanged, and sentLocal and
        /// TicketWaitTime treat it as UTC, so callers must pass a UTC time.
        /// </summary>
        public KTickets(KTicketType kticketType, KTicketStatus kticketStatus, Receipts receipt, int? number, DateTime sentUTC, CashRegisters createdCR)
            : this()
        {
            typeEnum = kticketType;
            statusEnum = kticketStatus;
            this.receipt = receipt;
            nr = number;
            sent = sentUTC;
            createdcr = createdCR;
        }

        /// <summary>
        /// KTickets declares its own statics that hide the base class's statics of the same names.
        /// Base code that reads BaseEntity&lt;KTickets&gt;.TableName and the others therefore only
        /// sees these values because the static constructor copies them across at the end.
        /// TableName must be set before VidTableNames, which is built from it.
        /// </summary>
        static KTickets()
        {
            TableName = "ktickets";
            VidTableNames = new string[] { TableName };
            ClassName = "KTickets";
            EntityType = EntityValueType.KTickets;

            Ent = new KTickets();
            BaseEntity<KTickets>.TableName = KTickets.TableName;
            BaseEntity<KTickets>.VidTableNames = KTickets.VidTableNames;
            BaseEntity<KTickets>.ClassName = KTickets.ClassName;
            BaseEntity<KTickets>.EntityType = KTickets.EntityType;
        }

        /// <summary>
        /// Assigned only by the static constructor above.
        /// </summary>
        public static string TableName;
        public static string[] VidTableNames;
        public static string ClassName;
        public static EntityValueType EntityType;

        /// <summary>
        /// type and status hold the stored int values, and typeEnum and statusEnum only cast them.
        /// Any int is accepted: a stored type of 3 gives a KTicketType that none of the Is*Type
        /// checks matches.
        /// </summary>
        public virtual int type { get; set; }
        public virtual int status { get; set; }
        public virtual int? nr { get; set; }
        public virtual DateTime sent { get; set; }
        public virtual DateTime? bumped { get; set; }
        public virtual DateTime? recalled { get; set; }
        public virtual Receipts receipt { get; set; }
        public virtual CashRegisters createdcr { get; set; }
        public virtual CashRegisters bumpedcr { get; set; }
        public virtual Users bumpeduser { get; set; }
        public virtual Users bumpedexeuser { get; set; }
        public virtual CashRegisters recalledcr { get; set; }
        public virtual Users recalleduser { get; set; }
        public virtual Users recalledexeuser { get; set; }
        public virtual ISet<KRItems> kritems { get; set; }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual KTicketType typeEnum
        {
            get { return (KTicketType)type; }
            set { type = (int)value; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual KTicketStatus statusEnum
        {
            get { return (KTicketStatus)status; }
            set { status = (int)value; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual bool IsSentType
        {
            get { return typeEnum == KTicketType.Sent; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual bool IsVoidType
        {
            get { return typeEnum == KTicketType.Void; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual bool IsChangeType
        {
            get { return typeEnum == KTicketType.Change; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual bool IsReSentType
        {
            get { return typeEnum == KTicketType.ReSent; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual bool IsSentStatus
        {
            get { return statusEnum == KTicketStatus.Sent; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual bool IsBumpedStatus
        {
            get { return statusEnum == KTicketStatus.Bumped; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual bool IsRecalledStatus
        {
            get { return statusEnum == KTicketStatus.Recalled; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual string StatusDisplay
        {
            // For a status with no named enum member, ToString gives the digits, so the display
            // shows the number.
            get { return StrHelper.SpaceULcase(statusEnum.ToString()); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual string TypeDisplay
        {
            get { return StrHelper.SpaceULcase(typeEnum.ToString()); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual int? CreatedCrNr
        {
            // Returns null when IsInit rejects createdcr, so a ticket loaded without this
            // reference yields null instead of reading the register. The other CrNr and UserName
            // properties follow the same pattern through IsInit or GetNameInit.
            get { return !EntityHelper.IsInit(createdcr) ? null : (int?)createdcr.nr; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual int? BumpedCrNr
        {
            get { return !EntityHelper.IsInit(bumpedcr) ? null : (int?)bumpedcr.nr; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual string BumpedUserName
        {
            get { return EntityHelper.GetNameInit(bumpeduser); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual string BumpedExeUserName
        {
            get { return EntityHelper.GetNameInit(bumpedexeuser); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual int? RecalledCrNr
        {
            get { return !EntityHelper.IsInit(recalledcr) ? null : (int?)recalledcr.nr; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual string RecalledUserName
        {
            get { return EntityHelper.GetNameInit(recalleduser); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual string RecalledExeUserName
        {
            get { return EntityHelper.GetNameInit(recalledexeuser); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual string Number
        {
            // C# concatenates a null int? as an empty string. With receipt nr 12 and ticket nr 3
            // the result is "12-3"; with no initialized receipt it is "-3"; with both null it is
            // "-".
            get { return (ReceiptNr + "-" + nr); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual TimeSpan TicketWaitTime
        {
            // Both times are truncated to whole seconds before subtracting, so the span is always
            // whole seconds. For example, sent 10:00:05.9 with a clock time of 10:01:07.2 gives
            // 00:01:02.
            get { return (DateHelper.TruncateToSeconds(ClockHelper.ClockSqlUTC) - DateHelper.TruncateToSeconds(sent)); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual DateTime sentLocal
        {
            // DateTime.ToLocalTime treats a value of Kind Unspecified as UTC and returns a value
            // of Kind Local unchanged.
            get { return sent.ToLocalTime(); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual DateTime? bumpedLocal
        {
            get { return DateHelper.ToLocalTime(bumped); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual DateTime? recalledLocal
        {
            get { return DateHelper.ToLocalTime(recalled); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual Guid ReceiptId
        {
            get { return EntityHelper.GetId(receipt); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual string ReceiptNumber
        {
            // Each receipt-derived property below returns null when the receipt is not
            // initialized, so reading it on a ticket loaded without its receipt does not reach
            // into the reference.
            get { return EntityHelper.IsInit(receipt) ? receipt.Number : null; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual string ReceiptStatusDisplay
        {
            get { return EntityHelper.IsInit(receipt) ? receipt.StatusDisplay : null; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual string ReceiptTypeDisplay
        {
            get { return EntityHelper.IsInit(receipt) ? receipt.TypeDisplay : null; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual string ReceiptPriceLevelName
        {
            get { return EntityHelper.IsInit(receipt) ? receipt.PriceLevelName : null; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual int? ReceiptEodNr
        {
            get { return EntityHelper.IsInit(receipt) ? (int?)receipt.eodnr : null; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual int? ReceiptNr
        {
            get { return EntityHelper.IsInit(receipt) ? receipt.nr : null; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual string ReceiptDescr
        {
            get { return EntityHelper.IsInit(receipt) ? receipt.descr : null; }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        [System.Text.Json.Serialization.JsonIgnoreAttribute]
        public virtual decimal? ReceiptTotalBrutto
        {
            get { return EntityHelper.IsInit(receipt) ? (decimal?)receipt.total_brutto : null; }
        }

        /// <summary>
        /// "*" or "kritems" adds the item collection and its nested graph as joined fetches. The
        /// First() calls only name a path through a collection element for NHibernate; they are
        /// never executed. Because joining a collection returns one row per item, isTransformToRoot
        /// is set to true before it is handed to the base.
        /// </summary>
        public override bool EagerLoad(NHibernate.IQueryOver<KTickets, KTickets> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            if (Egr.IsEagerProperty(eagerProperties, "*", "kritems"))
            {
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, d => d.kritems)
                    .Fetch(SelectMode.Fetch, d => d.kritems.First().childkritems)
                    .Fetch(SelectMode.Fetch, d => d.kritems.First().ritem)
                    .Fetch(SelectMode.Fetch, d => d.kritems.First().ritem.receipt)
                    .Fetch(SelectMode.Fetch, d => d.kritems.First().ritem.pricelvl)
                    .Fetch(SelectMode.Fetch, d => d.kritems.First().ritem.article)
                    .Fetch(SelectMode.Fetch, d => d.kritems.First().ritem.article.article2devgroups)
                    .Fetch(SelectMode.Fetch, d => d.kritems.First().ritem.article.article2devgroups.First().devgroup)
                    .Fetch(SelectMode.Fetch, d => d.kritems.First().ritem.article.article2devgroups.First().devgroup.devconf2devgroups)
                    .Fetch(SelectMode.Fetch, d => d.kritems.First().ritem.parentritem)
                    .Fetch(SelectMode.Fetch, d => d.kritems.First().ritem.childritems)
                    .Fetch(SelectMode.Fetch, d => d.kritems.First().ritem.deletecode)
                    ;
            }

            // "@" fetches only single-valued references, which do not multiply rows, so the flag
            // is left as it was.
            if (Egr.IsEagerProperty(eagerProperties, "@", null))
            {
                cri
                    .Fetch(SelectMode.Fetch, d => d.createdcr)
                    .Fetch(SelectMode.Fetch, d => d.bumpedcr)
                    .Fetch(SelectMode.Fetch, d => d.bumpeduser)
                    .Fetch(SelectMode.Fetch, d => d.bumpedexeuser)
                    .Fetch(SelectMode.Fetch, d => d.recalledcr)
                    .Fetch(SelectMode.Fetch, d => d.recalleduser)
                    .Fetch(SelectMode.Fetch, d => d.recalledexeuser)
                    .Fetch(SelectMode.Fetch, d => d.receipt)
                    .Fetch(SelectMode.Fetch, d => d.receipt.session)
                    .Fetch(SelectMode.Fetch, d => d.receipt.session.user)
                    .Fetch(SelectMode.Fetch, d => d.receipt.customer)
                    .Fetch(SelectMode.Fetch, d => d.receipt.desk)
                    .Fetch(SelectMode.Fetch, d => d.receipt.pricelvl)
                    ;
            }

            // The base runs last and receives the flag as possibly changed by the kritems branch.
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        public static IFutureEnumerable<KTickets> FutureKTicketsKRItems_RAW(NHibernate.IQueryOver<KTickets, KTickets> cri, params string[] eagerProperties)
        {
            if (Egr.IsEagerProperty(eagerProperties, "*", "kritems"))
            {
                cri.Clone().EagerLoad("kritems").Future();
            }

            return cri.EagerLoad("@").OrderBy(t => t.sent).Asc.Future();
        }

        /// <summary>
        /// Selects tickets whose status is Sent or Recalled, so Bumped tickets and any other stored
        /// value are left out.
        /// </summary>
        public static IList<KTickets> ListActiveForKds(DbScope dbScope, bool openEod, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs =>
            {
                var cri = dbs.QueryOver<KTickets>().Where(t => t.status == (int)KTicketStatus.Sent || t.status == (int)KTicketStatus.Recalled);

                if (openEod)
                {
                    // JoinQueryOver makes inner joins, so with openEod only tickets whose receipt
                    // has a clockin linked to an eod with a null ended value are returned.
                    cri
                        .JoinQueryOver(t => t.receipt)
                        .JoinQueryOver(r => r.clockin)
                        .JoinQueryOver(c => c.eod)
                        .Where(e => e.ended == null);
                }

                // ToList enumerates the future, which sends the batched queries.
                return FutureKTicketsKRItems_RAW(cri, eagerProperties).ToList();
            });
        }

        public static KTickets GetSplit(DbScope dbScope, Guid id, params string[] eagerProperties)
        {
            // The scope wrapper is created even when the empty-id check returns null without
            // querying.
            dbScope = new DbScope(dbScope);
            if (id == Guid.Empty) return null;
            // FirstOrDefault yields null when no ticket has this id.
            return dbScope.RunBody(dbs => FutureKTicketsKRItems_RAW(dbs.QueryOver<KTickets>().Where(t => t.id == id), eagerProperties).FirstOrDefault());
        }

        /// <summary>
        /// Counts every ticket of the receipt whose status is not Bumped. For example, three
        /// tickets of which one is Bumped gives 2.
        /// </summary>
        public static int CountNotBumpedByReceipt(DbScope dbScope, Receipts receipt)
        {
            return RowCountWhere(dbScope, k => (k.receipt == receipt) && (k.status != (int)KTicketStatus.Bumped));
        }

        /// <summary>
        /// Receipt and clockin are joined as inner joins even when no filter uses them, so tickets
        /// lacking either never appear. Each option adds an AND condition, and the alternatives
        /// inside one condition are ORed.
        /// </summary>
        public static IList<KTickets> List(DbScope dbScope, SearchOptions opt, int? timeoutSeconds = null)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs =>
            {
                var cri = dbs.QueryOver<KTickets>(timeoutSeconds);

                Receipts As_receipt = null;
                cri.JoinAlias(t => t.receipt, () => As_receipt);
                Clockins As_clockin = null;
                cri.JoinAlias(t => As_receipt.clockin, () => As_clockin);

                // The eod join is added only when a range is given, and both eod number bounds are
                // inclusive.
                if (opt.fromEod != null || opt.toEod != null)
                {
                    Eods As_eod = null;
                    cri.JoinAlias(t => As_clockin.eod, () => As_eod);

                    if (opt.fromEod != null)
                    {
                        cri.Where(t => As_eod.nr >= opt.fromEod.nr);
                    }
                    if (opt.toEod != null)
                    {
                        cri.Where(t => As_eod.nr <= opt.toEod.nr);
                    }
                }

                if (opt.fromFinalized != null)
                {
                    // A ticket passes when any one of the four timestamps is on or after the
                    // bound. A null bumped or recalled compares as unknown in SQL and does not
                    // match. The lower bound is inclusive and the upper bound below is exclusive.
                    var optFromFinalizedUtc = DateHelper.ValidateSqlMin(opt.fromFinalized.Value.ToUniversalTime());
                    cri.Where(t => As_receipt.finalized >= optFromFinalizedUtc || t.sent >= optFromFinalizedUtc || t.bumped >= optFromFinalizedUtc || t.recalled >= optFromFinalizedUtc);
                }

                if (opt.toFinalized != null)
                {
                    var optToFinalizedUtc = DateHelper.ValidateSqlMax(opt.toFinalized.Value.ToUniversalTime());
                    // This OR is separate from the one above, so a ticket can meet the lower bound
                    // through one timestamp and the upper bound through another.
                    cri.Where(t => As_receipt.finalized < optToFinalizedUtc || t.sent < optToFinalizedUtc || t.bumped < optToFinalizedUtc || t.recalled < optToFinalizedUtc);
                }

                if (opt.receipt != null)
                {
                    cri.Where(t => t.receipt == opt.receipt);
                }

                // Applied only when IsNOE is false for the list; each status is cast to its stored
                // int for the IN clause.
                if (!opt.statusList.IsNOE())
                {
                    cri.WhereRestrictionOn(t => t.status).IsIn(opt.statusList.Cast<int>().ToList());
                }

                if (opt.pricelvl != null)
                {
                    cri.Where(t => As_receipt.pricelvl == opt.pricelvl);
                }

                // The create-session alias is an inner join added only for these filters, so
                // receipts without a create session drop out whenever cr or user is given.
                if (opt.cr != null || opt.user != null)
                {
                    Sessions As_createsession = null;
                    cri.JoinAlias(t => As_receipt.createsession, () => As_createsession);

                    if (opt.cr != null)
                    {
                        // Matches the register of the creating session or any of the ticket's
                        // created, bumped or recalled registers.
                        cri.Where(t => As_createsession.cashregister == opt.cr || t.createdcr == opt.cr || t.bumpedcr == opt.cr || t.recalledcr == opt.cr);
                    }

                    if (opt.user != null)
                    {
                        // The current-session join is added only for the user filter. The user
                        // matches through the clockin, the current session or the creating
                        // session.
                        Sessions As_session = null;
                        cri.JoinAlias(t => As_receipt.session, () => As_session);
                        cri.Where(t => As_clockin.user == opt.user || As_session.user == opt.user || As_createsession.user == opt.user);
                    }
                }

                if (opt.customer != null)
                {
                    Receipts As_subreceipt = null;
                    RPayments As_rpayment = null;
                    // Both aliases are inner joins, so only tickets whose receipt has at least one
                    // payment row can satisfy either customer condition.
                    var customerTicketIds = QueryOver.Of<KTickets>()
                        .JoinAlias(t => t.receipt, () => As_subreceipt)
                        .JoinAlias(t => As_subreceipt.rpayments, () => As_rpayment)
                        .Where(t => (As_rpayment.customer == opt.customer) || (As_subreceipt.customer == opt.customer))
                        .Select(t => t.id);
                    cri.WithSubquery.WhereProperty(t => t.id).In(customerTicketIds);
                }

                if (opt.desk != null)
                {
                    cri.Where(t => As_receipt.desk == opt.desk);
                }

                // NHibernate applies the row limit to the final SQL after ORDER BY, so this keeps
                // the newest tickets by sent.
                if (opt.maxResults != null)
                {
                    cri.Take(opt.maxResults.Value);
                }

                // Sorted newest first, unlike the oldest-first order used by
                // FutureKTicketsKRItems_RAW.
                return cri.EagerLoad("@").OrderBy(t => t.sent).Desc.List();
            });
        }

        /// <summary>
        /// Returns false when kritems is not initialized, and does not load it. Any exception is
        /// passed to Ex and also yields false.
        /// </summary>
        public virtual bool IsDestinedForCR(CashRegisters cr)
        {
            try
            {
                return EntityHelper.IsInit(kritems) && kritems.Any(i => i.IsDestinedForCR(cr));
            }
            catch (Exception ex) { ex.Ex(typeof(KTickets)); return false; }
        }

        /// <summary>
        /// Returns null, not an empty list, when kritems is not initialized or an exception occurs.
        /// It returns an empty list when the items are loaded but none match, so callers must
        /// handle both.
        /// </summary>
        public virtual List<KRItems> GetDestinedKRItemsForCR(CashRegisters cr)
        {
            try
            {
                return EntityHelper.IsInit(kritems) ? kritems.Where(i => i.IsDestinedForCR(cr)).ToList() : null;
            }
            catch (Exception ex) { ex.Ex(typeof(KTickets)); return null; }
        }

        /// <summary>
        /// These values are what the status column stores: Sent 0, Bumped 16, Recalled 128.
        /// Changing them would make existing rows read as other statuses.
        /// </summary>
        public enum KTicketStatus
        {
            Sent = 0x00,
            Bumped = 0x10,
            Recalled = 0x80
        }

        /// <summary>
        /// Stored type values are Sent 0, Void 1, Change 5 and ReSent 10.
        /// </summary>
        public enum KTicketType
        {
            Sent = 0x00,
            Void = 0x01,
            Change = 0x05,
            ReSent = 0x0a
        }

        /// <summary>
        /// String names for building criteria by name; each must match its mapped property or
        /// column name, so renaming a property means updating this class too.
        /// </summary>
        public class Properties
        {
            public const String id = "id";
            public const String status = "status";
            public const String type = "type";
            public const String nr = "nr";
            public const String createdcr = "createdcr";
            public const String receiptid = "receiptid";
            public const String sent = "sent";
            public const String bumped = "bumped";
            public const String recalled = "recalled";
            public const String bumpedcr = "bumpedcr";
            public const String bumpeduser = "bumpeduser";
            public const String bumpedexeuser = "bumpedexeuser";
            public const String recalledcr = "recalledcr";
            public const String recalleduser = "recalleduser";
            public const String recalledexeuser = "recalledexeuser";
            public const String receipt = "receipt";
            public const String kritems = "kritems";
        }

        /// <summary>
        /// Filters read by List; each field left null, or the list left empty, adds no condition.
        /// </summary>
        public class SearchOptions : BaseSearchOptions
        {
            public Receipts receipt;
            public Eods fromEod;
            public Eods toEod;
            public DateTime? fromFinalized;
            public DateTime? toFinalized;
            public List<KTicketStatus> statusList;
            public CashRegisters cr;
            public Users user;
            public Customers customer;
            public Desks desk;
            public PriceLevels pricelvl;
        }
    }
}
