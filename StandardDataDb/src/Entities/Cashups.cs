/*
 * Stores cash-drawer reconciliation records through NHibernate and moves each one through three
 * states: Active, then CheckedOut, then Counted. The static operations wrap the caller's DbScope
 * and reload the cashup inside a transaction. They then check its current status and either change
 * it and call Update, or return an RR carrying a message. Expected drawer amounts come from the
 * active payments of finished receipts linked to the cashup, adjusted for cashback, plus the float
 * (or the cash declared by the previous counted cashup) and paid-in/out logs. List-style queries
 * share EagerLoad and FutureCashupsCollections_RAW, which split collection fetches into separate
 * batched future queries.
 */
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using StandardUtilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using StandardPure;
using System.Net.Http.Headers;
using System.Net.Http;
using Azure.Messaging.ServiceBus;
using NHibernate.Util;
using StandardDataDb.Provider;
using NHibernate.Mapping;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// Declares the concrete HashSet types behind the two ISet collections so a DataContract-style
    /// serializer can handle them.
    /// </summary>
    [KnownType(typeof(HashSet<CashupLogs>))]
    [KnownType(typeof(HashSet<CashupPayments>))]
    public class Cashups : BaseEntity<Cashups>
    {
        /// <summary>
        /// The numeric values are what gets persisted in status and compared in every query here,
        /// so renumbering them changes the meaning of stored rows. The transitions coded in this
        /// file are Active to CheckedOut, CheckedOut (or Counted, when counting again) to Counted,
        /// Counted back to CheckedOut, and CheckedOut or Counted back to Active.
        /// </summary>
        public enum CashupStatus
        {
            Active = 0,
            CheckedOut = 10,
            Counted = 255
        }

        /// <summary>
        /// These strings double as eager-load keys in EagerLoad and FutureCashupsCollections_RAW
        /// and as the property name tested in TruncateSaveOrUpdate, so each must match its mapped
        /// property name exactly.
        /// </summary>
        public class Properties
        {
            public const string id = "id";

            public const string nr = "nr";
            public const string status = "status";
            public const string draweroption = "draweroption";
            public const string checkedout = "checkedout";
            public const string counted = "counted";
            public const string comment = "comment";
            public const string createsession = "createsession";
            public const string createclockin = "createclockin";
            public const string checkedoutsession = "checkedoutsession";
            public const string checkedoutclockin = "checkedoutclockin";
            public const string countedsession = "countedsession";
            public const string countedclockin = "countedclockin";
            public const string drawercr = "drawercr";
            public const string floatcashuplog = "floatcashuplog";
            public const string cashuplogs = "cashuplogs";
            public const string cashuppayments = "cashuppayments";
        }

        /// <summary>
        /// Filter for the List(DbScope, SearchOptions) overload; a null eod or user adds no
        /// condition for it.
        /// </summary>
        public class SearchOptions : BaseSearchOptions
        {
            public Eods eod;

            public Users user;
            /// <summary>
            /// If any of the three flags has a value, only statuses whose flag is true go into the
            /// IsIn list, so a flag set to false only excludes that status.
            /// </summary>
            public bool? statusActive;
            public bool? statusCheckedOut;
            public bool? statusCounted;
        }


        /// <summary>
        /// Needs no database scope, which lets NHibernate and the static constructor use it; it
        /// starts Active with empty sets so later Add calls never meet a null collection.
        /// </summary>
        public Cashups()
        {
            statusEnum = CashupStatus.Active;

            cashuplogs = new HashSet<CashupLogs>();
            cashuppayments = new HashSet<CashupPayments>();
        }

        /// <summary>
        /// initNr takes the next number from the shared counter, and passing false leaves nr at 0.
        /// initFloat adds a Float log only when a fixed startup amount is configured; otherwise
        /// floatcashuplog stays null and the float is settled later from the previous cashup's
        /// declared cash.
        /// </summary>
        public Cashups(DbScope dbScope, Clockins.DrawerOption drawerOption, CashRegisters drawerCr, Sessions createSession, Clockins createClockin, bool initNr = true, bool initFloat = true)
            : this()
        {

            this.draweroptionEnum = drawerOption;
            this.drawercr = drawerCr;
            createsession = createSession;
            createclockin = createClockin;

            if (initNr)
            {
                // Cashups of the same drawer are ordered by nr: GetLast picks the highest, and the
                // "previous" queries compare with nr less than this one.
                nr = Counters.IncreaseValueIntByOne(dbScope, Counters.CashupNumberId);
            }

            if (initFloat)
            {
                if (AppSetts.Cashup_StartupFloat_FixedAmount.HasValue)
                {
                    // The log is kept both as the dedicated float reference and in the log
                    // collection, so the float is visible wherever either is read.
                    var clog = new CashupLogs(dbScope, this, createSession, createClockin, CashupLogs.CashupLogType.Float, AppSetts.Cashup_StartupFloat_FixedAmount.Value, "default float (set automatically)", true);

                    this.floatcashuplog = clog;
                    this.cashuplogs.Add(clog);
                }
            }
        }

        /// <summary>
        /// These statics are copied onto BaseEntity&lt;Cashups&gt; in the static constructor so
        /// generic base code sees this entity's table, class name and type.
        /// </summary>
        public static string TableName;

        public static string[] VidTableNames;
        public static string ClassName;
        public static DbFactory.EntityValueType EntityType;

        static Cashups()
        {
            TableName = "cashups";
            VidTableNames = new[]
            {
                TableName
            };
            ClassName = "Cashups";
            EntityType = DbFactory.EntityValueType.Cashups;

            // The shared instance is built with the parameterless constructor, which touches no
            // database.
            Ent = new Cashups();


            BaseEntity<Cashups>.TableName = TableName;
            BaseEntity<Cashups>.VidTableNames = VidTableNames;
            BaseEntity<Cashups>.ClassName = ClassName;
            BaseEntity<Cashups>.EntityType = EntityType;



        }

        /// <summary>
        /// With register nr 3 and cashup nr 12 this reads "POS #3: &lt;drawer option name&gt;
        /// (#12)"; without a loaded register it is just the option name and number. It appears in
        /// messages and audit logs.
        /// </summary>
        public override string name
        {
            get
            {
                return string.Format("{0} (#{1})", DrawerPOSDisplay, nr);
            }
        }

        public virtual int nr { get; set; }
        /// <summary>
        /// status and draweroption are the persisted int forms behind statusEnum and
        /// draweroptionEnum. An int outside the enum still casts but matches none of the
        /// Is...Status checks, so the status-changing methods then return a null RR.
        /// </summary>
        public virtual int status { get; set; }
        public virtual int draweroption { get; set; }
        /// <summary>
        /// Both are set from dbs.CreatedUTC by the status methods; checkedoutLocal and countedLocal
        /// give converted values for display.
        /// </summary>
        public virtual DateTime? checkedout { get; set; }
        public virtual DateTime? counted { get; set; }
        public virtual string comment { get; set; }
        /// <summary>
        /// Each session/clockin pair records who did the step; queries tie a cashup to an EOD only
        /// through createclockin.eod.
        /// </summary>
        public virtual Sessions createsession { get; set; }
        public virtual Clockins createclockin { get; set; }
        public virtual Sessions checkedoutsession { get; set; }
        public virtual Clockins checkedoutclockin { get; set; }
        public virtual Sessions countedsession { get; set; }
        public virtual Clockins countedclockin { get; set; }
        public virtual CashRegisters drawercr { get; set; }
        /// <summary>
        /// Null means no float has been recorded yet; GetDrawerCurrentCashAmount then insists
        /// earlier cashups be counted, and SetCountedStatus fills it in.
        /// </summary>
        public virtual CashupLogs floatcashuplog { get; set; }

        /// <summary>
        /// Loaded eagerly only when All or the collection's name is requested; otherwise
        /// EntityHelper.IsInit can reject it, and the totals below return null.
        /// </summary>
        public virtual ISet<CashupLogs> cashuplogs { get; set; }
        public virtual ISet<CashupPayments> cashuppayments { get; set; }



        #region Not mapped properties

        /// <summary>
        /// Ignored by both Newtonsoft and System.Text.Json because these are unmapped values
        /// derived from mapped fields.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual CashupStatus statusEnum
        {
            get
            {
                return (CashupStatus)status;
            }
            set
            {
                status = (int)value;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsActiveStatus
        {
            get
            {
                return statusEnum == CashupStatus.Active;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsCheckedOutStatus
        {
            get
            {
                return statusEnum == CashupStatus.CheckedOut;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsCountedStatus
        {
            get
            {
                return statusEnum == CashupStatus.Counted;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Clockins.DrawerOption draweroptionEnum
        {
            get
            {
                return (Clockins.DrawerOption)draweroption;
            }
            set
            {
                draweroption = (int)value;
            }
        }

        /// <summary>
        /// Yields null unless EntityHelper.IsInit accepts drawercr, which DrawerPOSDisplay uses to
        /// drop the "POS #n:" prefix.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? DrawerCrNr
        {

            get
            {
                if (EntityHelper.IsInit(drawercr))
                {
                    return drawercr.nr;
                }

                return null;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DrawerOptionName
        {
            get
            {
                return StrHelper.SpaceULcase(draweroptionEnum.ToString());
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string StatusName
        {
            get
            {
                return StrHelper.SpaceULcase(statusEnum.ToString());
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DrawerPOSDisplay
        {
            get
            {
                if (DrawerCrNr.HasValue == false)
                {
                    return DrawerOptionName;
                }
                else
                {
                    return string.Format("POS #{0}: {1}", DrawerCrNr, DrawerOptionName);
                }
            }
        }

        /// <summary>
        /// The three log totals return null, not 0, when the collection isn't initialised or holds
        /// no log of that kind, so callers apply ?? 0. For example, paid-in logs of 20 and 5 give
        /// 25.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? PaidInCashupLogsTotalBrutto
        {
            get
            {
                if (EntityHelper.IsInit(cashuplogs) && cashuplogs.Any(cl => cl.IsPaidInType))
                {
                    return cashuplogs.Where(cl => cl.IsPaidInType).Sum(cl => cl.total_brutto);
                }

                return null;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? PaidOutCashupLogsTotalBrutto
        {
            get
            {
                if (EntityHelper.IsInit(cashuplogs) && cashuplogs.Any(cl => cl.IsPaidOutType))
                {
                    return cashuplogs.Where(cl => cl.IsPaidOutType).Sum(cl => cl.total_brutto);
                }

                return null;
            }
        }

        /// <summary>
        /// Sums the signed amounts. Paid-out logs saved by SetFloatPaidInOut are negated there, so
        /// in/out logs of +50 and -20 net to 30. This is the total added to expected cash.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? PaidInOutCashupLogsTotalBrutto
        {
            get
            {
                if (EntityHelper.IsInit(cashuplogs) && cashuplogs.Any(cl => cl.IsPaidInOutType))
                {
                    return cashuplogs.Where(cl => cl.IsPaidInOutType).Sum(cl => cl.total_brutto);
                }

                return null;
            }
        }

        /// <summary>
        /// Null here makes GetExpectedPaymentAmounts fall back to previousDeclaredCash, and then to
        /// 0.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? FloatCashupLogTotalBrutto
        {
            get
            {
                if (EntityHelper.IsInit(floatcashuplog))
                {
                    return floatcashuplog.total_brutto;
                }

                return null;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string FloatCashupLogComment
        {
            get
            {
                if (EntityHelper.IsInit(floatcashuplog))
                {
                    return floatcashuplog.comment;
                }

                return null;
            }
        }

        /// <summary>
        /// The three user-name properties return null rather than reading a session that
        /// EntityHelper.IsInit rejects.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CreateSessionUserName
        {
            get
            {
                if (EntityHelper.IsInit(createsession))
                {
                    return createsession.UserName;
                }

                return null;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CheckedoutSessionUserName
        {
            get
            {
                if (EntityHelper.IsInit(checkedoutsession))
                {
                    return checkedoutsession.UserName;
                }

                return null;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CountedSessionUserName
        {
            get
            {
                if (EntityHelper.IsInit(countedsession))
                {
                    return countedsession.UserName;
                }

                return null;
            }
        }

        /// <summary>
        /// Used in the closed-EOD message of BackToActiveStatus.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? CreateEodNr
        {
            get
            {
                if (EntityHelper.IsInit(createclockin))
                {
                    return createclockin.EodNr;
                }

                return null;
            }
        }

        /// <summary>
        /// checkedout and counted hold UTC from dbs.CreatedUTC; these convert them with
        /// DateHelper.ToLocalTime for display.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? checkedoutLocal
        {
            get
            {
                return DateHelper.ToLocalTime(checkedout);
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? countedLocal
        {
            get
            {
                return DateHelper.ToLocalTime(counted);
            }
        }


        #endregion

        /// <summary>
        /// Only the outgoing value in fields is shortened to 128 characters; the comment property
        /// keeps its full text, and a null comment stays null.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == Properties.comment)
            {
                fields[idx] = comment?.Truncate(128);
            }

            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// Single joins the one-valued references: register, float log, the three sessions with
        /// their users, and the create clockin with its EOD. Each collection fetch sets
        /// isTransformToRoot, because a collection join returns one row per child and the base
        /// receives that flag.
        /// </summary>
        public override bool EagerLoad(IQueryOver<Cashups, Cashups> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            if (Egr.IsEagerProperty(eagerProperties, Egr.Single))
            {

                cri
                    .Fetch(SelectMode.Fetch, c => c.drawercr)
                    .Fetch(SelectMode.Fetch, c => c.floatcashuplog)
                    .Fetch(SelectMode.Fetch, c => c.createsession)
                    .Fetch(SelectMode.Fetch, c => c.createsession.user)
                    .Fetch(SelectMode.Fetch, c => c.createclockin)
                    .Fetch(SelectMode.Fetch, c => c.createclockin.eod)
                    .Fetch(SelectMode.Fetch, c => c.checkedoutsession)
                    .Fetch(SelectMode.Fetch, c => c.checkedoutsession.user)
                    .Fetch(SelectMode.Fetch, c => c.countedsession)
                    .Fetch(SelectMode.Fetch, c => c.countedsession.user);

            }

            if (Egr.IsEagerProperty(eagerProperties, Egr.All, Properties.cashuplogs))
            {
                isTransformToRoot = true;

                // The First() calls are only expression paths naming the collection element's
                // properties; they are not executed.
                cri
                    .Fetch(SelectMode.Fetch, c => c.cashuplogs)
                    .Fetch(SelectMode.Fetch, c => c.cashuplogs.First().createsession)
                    .Fetch(SelectMode.Fetch, c => c.cashuplogs.First().createsession.user);
            }

            if (Egr.IsEagerProperty(eagerProperties, Egr.All, Properties.cashuppayments))
            {
                isTransformToRoot = true;

                cri
                    .Fetch(SelectMode.Fetch, c => c.cashuppayments)
                    .Fetch(SelectMode.Fetch, c => c.cashuppayments.First().payment);
            }

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        /// <summary>
        /// Lists every cashup in ascending nr order, with collections loaded through the future
        /// queries when requested.
        /// </summary>
        public static IList<Cashups> List(DbScope dbScope, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs =>
            {
                return FutureCashupsCollections_RAW(dbs.QueryOver<Cashups>().OrderBy(e=>e.nr).Asc, eagerProperties).ToList();
            });

        }

        /// <summary>
        /// Registers one cloned future query per requested collection, each fetching only that
        /// collection, and then queues the main query as well. All are sent as one batch when the
        /// result is enumerated. Logs and payments are never joined in one SQL statement, which
        /// avoids a logs-times-payments product of rows. For example, ["All"] yields two clone
        /// futures and a main query with ["Single"], while ["cashuplogs"] yields one clone and a
        /// main query with no eager keys.
        /// </summary>
        public static IFutureEnumerable<Cashups> FutureCashupsCollections_RAW(IQueryOver<Cashups, Cashups> cri, params string[] eagerProperties)
        {

            var epA = (eagerProperties ?? new string[] { }).ToList();

            // The clones are registered before the main Future, and the caller enumerates only the
            // main result; the clones fill the collections of the same entities in the session.
            if (Egr.IsEagerProperty(eagerProperties, Egr.All, Properties.cashuplogs))
            {
                cri.Clone().EagerLoad(Properties.cashuplogs).Future();
                epA.Remove(Properties.cashuplogs);
            }

            if (Egr.IsEagerProperty(eagerProperties, Egr.All, Properties.cashuppayments))
            {
                cri.Clone().EagerLoad(Properties.cashuppayments).Future();
                epA.Remove(Properties.cashuppayments);
            }

            // All is swapped for exactly one Single, since the collections are already covered by
            // the clones.
            if (Egr.IsEagerProperty(eagerProperties, Egr.All))
            {
                epA.Remove(Egr.All);
                epA.Remove(Egr.Single);
                epA.Add(Egr.Single);
            }

            // A null eagerProperties has become an empty list above, so this still works.
            return cri.EagerLoad(epA.ToArray()).Future();
        }

        /// <summary>
        /// A null or empty ids array returns an empty list without touching the database.
        /// </summary>
        public static List<Cashups> ListEntitiesForSync(DbScope dbScope, Syncs.SyncRootType? rootType, Guid[] ids, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            if (ids.IsNOE())
            {
                return new List<Cashups>();
            }

            return dbScope.RunBody(dbs =>
            {
                return FutureCashupsCollections_RAW(dbs.QueryOver<Cashups>(null, true).WhereRestrictionOn(c => c.id).IsIn(ids), eagerProperties).ToList();
            });

        }

        /// <summary>
        /// The most recent Active cashup for this drawer option and register, restricted to the EOD
        /// when one is given.
        /// </summary>
        public static Cashups GetActive(DbScope dbScope, Eods eod, Clockins.DrawerOption drawerOption, CashRegisters drawerCr, params string[] eagerProperties)
        {
            return GetLast(dbScope, eod, drawerOption, drawerCr, new List<CashupStatus> { CashupStatus.Active }, eagerProperties);
        }

        /// <summary>
        /// Builds a subquery that picks the id of the highest-nr matching cashup, then loads that
        /// single row with the requested eager properties. Because the limit of one applies inside
        /// the subquery to ids, it cannot cut off rows that an outer collection fetch join
        /// produces.
        /// </summary>
        public static Cashups GetLast(DbScope dbScope, Eods eod, Clockins.DrawerOption drawerOption, CashRegisters drawerCr, IList<CashupStatus> cashupStatuses, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs =>
            {
                // Drawer option and register always filter; with a null eod, cashups from every
                // EOD compete.
                var subQ = QueryOver.Of<Cashups>().Where(c => c.draweroption == (int)drawerOption && c.drawercr == drawerCr);

                if (eod != null)
                {
                    subQ
                        .JoinQueryOver(c => c.createclockin)
                        .Where(c => c.eod == eod);
                }

                // A null or empty status list means any status.
                if (cashupStatuses.IsNotNOE())
                {
                    var csInt = cashupStatuses.Select(x => (int)x).ToList();
                    subQ.Where(Restrictions.On<Cashups>(c => c.status).IsIn(csInt));
                }

                subQ
                    .Select(c => c.id)
                    .OrderBy(c => c.nr).Desc
                    .Take(1);


                // SingleOrDefault returns null when nothing matches.
                var cri = dbs.QueryOver<Cashups>().WithSubquery.WhereProperty(r => r.id).Eq(subQ);
                return EntityHelper.EagerLoad(cri, eagerProperties).SingleOrDefault();
            });
        }

        /// <summary>
        /// Finds the latest cashup of the drawer in any status. If it has no float yet, every
        /// earlier cashup of the drawer must be counted, and the last counted one's declared cash
        /// becomes the starting amount. The expected cash in the default currency is then summed
        /// from GetExpectedPaymentAmounts. For example, a previous declared 100, cash sales 250 and
        /// 10 cashback given on a card payment give 340 plus any paid-in/out total.
        /// </summary>
        public static RR GetDrawerCurrentCashAmount(DbScope dbScope
            , Eods eod
            , Clockins.DrawerOption drawerOption
            , CashRegisters drawerCr
            , out Cashups outActiveCashup
            , out decimal? outCashAmountInDefaultCurrency
            , out decimal? outPreviousDeclaredCash
            , out decimal outCashOrdersInDefaultCurrencyTotal
            , out decimal outCashbackTotal
            )
        {
            // The out parameters can't be assigned inside the lambda, so the locals are captured
            // and copied out afterwards. On an early error return they keep null or 0, though the
            // found cashup may already be set.
            dbScope = new DbScope(dbScope);
            Cashups activeCashupOut = null;

            decimal? cashAmountInDefaultCurrency = null;
            decimal? previousDeclaredCash = null;
            decimal cashOrdersTotal = 0;
            decimal cashbackTotal = 0;
            var res = dbScope.RunBody(dbs =>
            {
                var cu = GetLast(dbs
                    , eod
                    , drawerOption
                    , drawerCr
                    , new List<CashupStatus> { Cashups.CashupStatus.Active, Cashups.CashupStatus.CheckedOut, Cashups.CashupStatus.Counted }//avtive, checkedout and counted
                    , Egr.All);

                // The second RR argument marks an error, since the success path passes false;
                // drawerCr may be null here.
                if (cu == null)
                {
                    return new RR($"No Cashup for POS #{drawerCr?.nr}: {StrHelper.SpaceULcase(drawerOption.ToString())}", true);
                }

                activeCashupOut = cu;

                // A cashup that already has a float needs neither the earlier-cashup check nor a
                // previous declared amount.
                if (cu.floatcashuplog == null)
                {
                    var prevCashupsNotCounted = GetPreviousOfTheSameTypeNotCounted(dbs, cu.nr, cu.draweroptionEnum, cu.drawercr);
                    if (prevCashupsNotCounted.IsNotNOE())
                    {
                        return new RR($"All {prevCashupsNotCounted.Count} previous cashups for {cu.DrawerPOSDisplay} must be counted first", true);
                    }

                    // This returns 0 when no earlier counted cashup exists, so
                    // previousDeclaredCash is non-null from here on and the message shows 0.00.
                    previousDeclaredCash = GetPreviousOfTheSameTypeDeclaredCash(dbs, cu.nr, cu.draweroptionEnum, cu.drawercr);
                }

                var expectedPaymentAmounts = GetExpectedPaymentAmounts(dbs, cu, previousDeclaredCash, out cashOrdersTotal, out cashbackTotal);
                // Only cash in the default currency counts as drawer cash; the float and
                // paid-in/out amounts are already folded into the cash entry.
                cashAmountInDefaultCurrency = expectedPaymentAmounts.Where(d => d.Key.IsTypeCash && d.Key.IsDefaultCurrency).Sum(d => d.Value);

                return new RR(previousDeclaredCash.HasValue ? $"Cash declared from previous cashup {previousDeclaredCash:N2}" : null, false);//ok
            }, exceptionBody: ex =>
            {
                return new RR(ex);
            });

            outActiveCashup = activeCashupOut;
            outCashAmountInDefaultCurrency = cashAmountInDefaultCurrency;
            outPreviousDeclaredCash = previousDeclaredCash;
            outCashOrdersInDefaultCurrencyTotal = cashOrdersTotal;
            outCashbackTotal = cashbackTotal;
            return res;
        }

        /// <summary>
        /// An empty status list lists every status. The eod filter uses an inner join on
        /// createclockin, so cashups without a create clockin are excluded whenever an eod is
        /// given. Results are ordered by nr ascending before the collection futures are attached.
        /// </summary>
        public static IList<Cashups> ListByStatuses(DbScope dbScope
            , IList<CashupStatus> cashupStatuses
            , Eods eod = null
            , params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                var cri = dbs.QueryOver<Cashups>();

                if (cashupStatuses.IsNotNOE())
                {
                    var csInt = cashupStatuses.Select(x => (int)x).ToList();
                    cri.Where(Restrictions.On<Cashups>(c => c.status).IsIn(csInt));
                }

                if (eod != null)
                {
                    cri
                        .JoinQueryOver(c => c.createclockin)
                        .Where(c => c.eod == eod);
                }

                cri = cri.OrderBy(c => c.nr).Asc;
                return FutureCashupsCollections_RAW(cri, eagerProperties).ToList();
            });
        }

        /// <summary>
        /// Cashups not yet counted, meaning Active and CheckedOut.
        /// </summary>
        public static IList<Cashups> ListNonCounted(DbScope dbScope
            , Eods eod = null
            , params string[] eagerProperties)
        {
            return ListByStatuses(dbScope, new List<CashupStatus> { CashupStatus.Active, CashupStatus.CheckedOut }, eod, eagerProperties);
        }

        //method could return NULL if there was exception.
        public static Dictionary<Payments, decimal> GetExpectedPaymentAmounts(DbScope dbScope
            , Cashups cashup
            , decimal? previousDeclaredCash
            , out decimal outCashOrdersInDefaultCurrencyTotal
            , out decimal outCashbackTotal)
        {
            // The running totals live in locals captured by the lambda and are copied to the out
            // parameters after RunBody, because out parameters cannot be used inside a lambda. On
            // failure they hold whatever the body had assigned, starting from 0.
            dbScope = new DbScope(dbScope);

            decimal cashOrdersTotal = 0;
            decimal cashbackTotal = 0;
            var resDict = dbScope.RunBody(dbs =>
            {


                // Sums receipt payments rather than receipts, so a split-paid receipt adds to each
                // payment type it used.
                var q = dbs.QueryOver<RPayments>();

                Receipts As_receipt = null;
                q.JoinAlias(rp => rp.receipt, () => As_receipt);

                // Only finished purchase, refund and balance-payment receipts of this cashup
                // count, and only payment lines still Active.
                q.Where(rp => As_receipt.cashup == cashup
                    && (As_receipt.type == (int)Receipts.ReceiptType.Purchase || As_receipt.type == (int)Receipts.ReceiptType.Refund || As_receipt.type == (int)Receipts.ReceiptType.BalancePayment)
                    && As_receipt.status == (int)Receipts.ReceiptStatus.Finished
                    && rp.status == (int)RPayments.RPaymentStatus.Active);

                // Produces one row per payment id: index 1 is the summed currency amount and index
                // 2 is the summed cashback.
                var tempRes = q
                    .SelectList(list => list
                    .SelectGroup(rp => rp.payment.id)
                    .Select(Projections.Sum<RPayments>(r => r.total_currency_brutto))
                    .Select(Projections.Sum<RPayments>(r => r.cashback_brutto))
                    ).List<object[]>();


                var expectedAmounts = tempRes.ToDictionary(aObj => (Guid)aObj[0], aObj => (decimal)aObj[1]);
                var cashbackTotals = tempRes.ToDictionary(aObj => (Guid)aObj[0], aObj => (decimal)aObj[2]);


                // The cash entry is created at 0 when no cash was taken, so the float and
                // paid-in/out amounts still have an entry to land on.
                if (!expectedAmounts.ContainsKey(Payments.CashId))//for sure CASH type exits
                {
                    expectedAmounts.Add(Payments.CashId, 0);
                }

                // The returned dictionary holds only payment ids that ListIsIn finds.
                var paymentsRes = BaseEntity<Payments>.ListIsIn(dbs, expectedAmounts.Keys.ToList());//find all payment types for the given cashup
                decimal cbv;
                foreach (var paymentItem in paymentsRes)
                {
                    // Cashback on cash in the default currency reduces that entry itself. Cashback
                    // on any other payment type, including cash in another currency, was paid out
                    // of the drawer, so it reduces the cash entry and is added to
                    // outCashbackTotal. For example, card 200 with 20 cashback plus cash 300
                    // leaves cash at 280, card at 200, and a cashback total of 20.
                    if (paymentItem.IsTypeCash && paymentItem.IsDefaultCurrency)
                    {
                        expectedAmounts[paymentItem.id] -= cashbackTotals.TryGetValueOrDefault(paymentItem.id, 0);
                    }
                    else
                    {
                        cbv = cashbackTotals.TryGetValueOrDefault(paymentItem.id, 0);
                        expectedAmounts[Payments.CashId] -= cbv;
                        cashbackTotal += cbv;
                    }
                }

                // Taken after every cashback adjustment but before the float is added; in the
                // example above, and when Payments.CashId is the default-currency cash type, this
                // is 280.
                cashOrdersTotal = paymentsRes.Where(p => p.IsTypeCash && p.IsDefaultCurrency).Sum(p => expectedAmounts[p.id]);

                var dvl = expectedAmounts[Payments.CashId];
                // The float log wins, then the previous declared cash, then 0, and the paid-in/out
                // net is added on top. In the example, a float of 100 and a net of 30 bring cash
                // to 410.
                expectedAmounts[Payments.CashId] = dvl + (cashup.FloatCashupLogTotalBrutto ?? previousDeclaredCash ?? 0) + (cashup.PaidInOutCashupLogsTotalBrutto ?? 0);
                return paymentsRes.ToDictionary(p => p, p => expectedAmounts[p.id]);

            }, exceptionBody: ex =>
            {
                return null;
            });

            outCashOrdersInDefaultCurrencyTotal = cashOrdersTotal;
            outCashbackTotal = cashbackTotal;
            return resDict;
        }

        /// <summary>
        /// Earlier-numbered cashups of the same drawer that are not counted, oldest first; a
        /// non-empty result blocks GetDrawerCurrentCashAmount.
        /// </summary>
        public static IList<Cashups> GetPreviousOfTheSameTypeNotCounted(DbScope dbScope, int cashupNr, Clockins.DrawerOption drawerOption, CashRegisters drawerCr)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs =>
            {
                return dbs.QueryOver<Cashups>()
                    .Where(c => c.draweroption == (int)drawerOption && c.drawercr == drawerCr && c.status != (int)CashupStatus.Counted && c.nr < cashupNr)
                    .OrderBy(c => c.nr).Asc
                    .List();
            });
        }

        /// <summary>
        /// Reads the counted cash of the highest-numbered counted cashup below cashupNr for the
        /// same drawer. That value comes from its CashupPayments row for Payments.CashId.
        /// </summary>
        public static decimal GetPreviousOfTheSameTypeDeclaredCash(DbScope dbScope, int cashupNr, Clockins.DrawerOption drawerOption, CashRegisters drawerCr)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {
                var q = dbs.QueryOver<CashupPayments>().Select(cp => cp.total_brutto);

                Cashups As_cashup = null;
                q.JoinAlias(cp => cp.cashup, () => As_cashup);
                // Load gives a reference to the cash payment by id for comparison without fetching
                // it.
                q.Where(cp => As_cashup.draweroption == (int)drawerOption && As_cashup.drawercr == drawerCr && As_cashup.status == (int)CashupStatus.Counted && As_cashup.nr < cashupNr && cp.payment == dbs.Load<Payments>(Payments.CashId));
                // SingleOrDefault<decimal> returns 0, not null, when no such cashup or cash row
                // exists.
                return q.OrderBy(cp => As_cashup.nr).Desc.Take(1).SingleOrDefault<decimal>();
            });
        }

        /// <summary>
        /// Only an Active cashup can be checked out. The other statuses return an error RR, and a
        /// success returns the updated cashup as the RR payload.
        /// </summary>
        public static RR ApplyCheckedOutStatus(DbScope dbScope, Cashups cashup, Sessions userSession, Clockins userClockin)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs =>
            {
                RR rr = null;
                // Works on the instance ReGet returns for this transaction, not the caller's
                // object, so the status check and update see this scope's state.
                cashup = cashup.ReGet(dbs, Egr.All);
                if (cashup.IsActiveStatus)
                {
                    cashup.SetCheckedOutStatus(userSession, userClockin, dbs.CreatedUTC);

                    cashup.Update(dbs);
                    rr = new RR(null, false, cashup);
                }
                else if (cashup.IsCheckedOutStatus)
                {
                    rr = new RR($"Cashup is already checked out!", true);
                }
                else if (cashup.IsCountedStatus)
                {
                    rr = new RR($"Cashup is already checked out and counted!", true);
                }

                return rr;

            }, exceptionBody: ex =>
            {
                return new RR(ex);
            });

        }

        /// <summary>
        /// Changes only the object in memory; the caller must Update it for the change to persist.
        /// </summary>
        public virtual void SetCheckedOutStatus(Sessions userSession, Clockins userClockin, DateTime checkedoutUTC)
        {
            statusEnum = CashupStatus.CheckedOut;
            checkedoutsession = userSession;
            checkedoutclockin = userClockin;
            checkedout = checkedoutUTC;
        }

        /// <summary>
        /// Counting is allowed from CheckedOut, or from Counted when fnNr is
        /// CashDrawer_Count_Again. Active cashups must be checked out first. With handleAuditTrail,
        /// a security log entry named after the cashup is written in the same transaction.
        /// </summary>
        public static RR ApplyCountedStatus(DbScope dbScope
            , Cashups cashup
            , StandardUtilities.FnNumbers fnNr
            , Sessions userSession
            , Clockins userClockin
            , List<CashupPayments> cashupPayments
            , decimal? previousDeclaredCash
            , string diffComment
            , bool handleAuditTrail = false
            , Users exeUser = null
            )
        {

            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs =>
            {
                RR rr = null;
                cashup = cashup.ReGet(dbs, Egr.All);

                if (cashup.IsCheckedOutStatus || (fnNr == FnNumbers.CashDrawer_Count_Again && cashup.IsCountedStatus))
                {
                    cashup.SetCountedStatus(dbs, userSession, userClockin, dbs.CreatedUTC, cashupPayments, previousDeclaredCash, diffComment);

                    cashup.Update(dbs);

                    if (handleAuditTrail)
                    {
                        SecLogs.WriteLog(dbs
                            , fnNr
                            , null
                            , DbVars.session
                            , DbVars.CurrentClockin
                            , null, null, null, null
                            , cashup.name, null, null, null, null
                            , null, null, null, null, null
                            , null, null, null, null, null
                            , exeUser: exeUser
                        );
                    }


                    rr = new RR(null, false, cashup);
                }
                else if (cashup.IsActiveStatus)
                {
                    rr = new RR($"Cashup is active. Please check-out the drawer first!", true);
                }
                else if (cashup.IsCountedStatus)
                {
                    rr = new RR($"Cashup is already counted!", true);
                }

                return rr;

            }, exceptionBody: ex =>
            {
                return new RR(ex);
            });

        }

        /// <summary>
        /// Stamps the counted step and replaces the counted payments with the given list. It
        /// creates a Float log from the previous declared cash (or 0) when none exists, and
        /// overwrites comment even with null. The caller must Update.
        /// </summary>
        public virtual void SetCountedStatus(DbScope dbScope, Sessions userSession, Clockins userClockin, DateTime countedUTC, List<CashupPayments> cashupPayments, decimal? previousDeclaredCash, string diffComment)
        {
            statusEnum = CashupStatus.Counted;
            countedsession = userSession;
            countedclockin = userClockin;
            counted = countedUTC;

            // Clearing first means a recount replaces the earlier counted rows instead of adding
            // to them; each new row gets its back-reference to this cashup.
            cashuppayments.Clear();
            foreach (var cp in cashupPayments)
            {
                cp.cashup = this;
                cashuppayments.Add(cp);
            }

            // Storing the deducted amount as the float makes later expected-amount calculations
            // use this log instead of looking up the previous cashup again.
            if (floatcashuplog == null)
            {
                var clog = new CashupLogs(dbScope, this, userSession, userClockin, CashupLogs.CashupLogType.Float, previousDeclaredCash ?? 0, "auto deducted from previous cashup", true);

                this.floatcashuplog = clog;
                this.cashuplogs.Add(clog);
            }

            comment = diffComment;
        }

        /// <summary>
        /// Records a Float, PaidIn or PaidOut log on a cashup. When no cashup is given, it uses the
        /// clockin drawer's active cashup or creates and saves a new one. Only an Active cashup
        /// accepts the log, and a failed DbVars.ValidateCurrent result is returned unchanged.
        /// </summary>
        public static RR SetFloatPaidInOut(DbScope dbScope, Cashups cashup, Sessions userSession, Clockins userClockin, CashRegisters userCr, CashupLogs.CashupLogType logType, decimal floatpaidinoutAmount, string logComment)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs =>
            {
                RR rr = DbVars.ValidateCurrent(dbs, false, true, userClockin);
                if (rr.IsOk())
                {
                    if (cashup != null)
                    {
                        cashup = cashup.ReGet(dbs, Egr.All);
                    }
                    else if (userClockin != null)
                    {
                        if (userClockin.draweroptionEnum.HasValue)
                        {
                            // Public cash drawers use the register passed by the caller; otherwise
                            // the clockin's own register is used.
                            var uCr = (userClockin.IsPublicCashDrawer ? userCr : userClockin.drawercr);

                            if (uCr != null)
                            {
                                cashup = GetActive(dbs, userClockin.eod, userClockin.draweroptionEnum.Value, uCr, Egr.All);
                                if (cashup == null)
                                {
                                    // A new cashup draws the next number and gets the configured
                                    // startup float, if there is one, before it is saved.
                                    cashup = new Cashups(dbs,
                                        userClockin.draweroptionEnum.Value,
                                        uCr,
                                        userSession,
                                        userClockin,
                                        true, true);//createsession, createclocking, initNr, initFloat
                                    cashup.Save(dbs);
                                }
                            }
                        }
                    }

                    // Null here means no cashup was passed and the clockin was null, had no drawer
                    // option, or resolved to no register.
                    if (cashup == null)
                    {
                        rr = new RR($"Not possible to create new Cashup!", true);
                    }
                    else if (cashup.IsActiveStatus)
                    {
                        // Signs are normalised so callers may pass either sign: Float and PaidIn
                        // become positive and PaidOut negative, so 25 or -25 both give -25 for
                        // PaidOut. Other types keep the given sign.
                        if (logType == CashupLogs.CashupLogType.Float)
                        {
                            floatpaidinoutAmount = Math.Abs(floatpaidinoutAmount);
                        }
                        else if (logType == CashupLogs.CashupLogType.PaidIn)
                        {
                            floatpaidinoutAmount = Math.Abs(floatpaidinoutAmount);
                        }
                        else if (logType == CashupLogs.CashupLogType.PaidOut)
                        {
                            floatpaidinoutAmount = -Math.Abs(floatpaidinoutAmount);
                        }

                        var log = new CashupLogs(dbs, cashup, userSession, userClockin, logType, floatpaidinoutAmount, logComment, true);
                        log.Save(dbs);

                        // The newest Float log becomes the cashup's float reference, replacing any
                        // earlier one.
                        if (log.typeEnum == CashupLogs.CashupLogType.Float)
                        {
                            cashup.floatcashuplog = log;
                        }

                        cashup.Update(dbs);
                        rr = new RR(null, false, log);
                    }
                    else if (cashup.IsCheckedOutStatus)
                    {
                        rr = new RR($"Cashup is already checked out!", true);
                    }
                    else if (cashup.IsCountedStatus)
                    {
                        rr = new RR($"Cashup is counted!", true);
                    }
                }
                return rr;
            }, exceptionBody: ex =>
            {
                return new RR(ex);
            });
        }

        /// <summary>
        /// Refuses when another Active cashup exists for the same EOD and drawer, or when that EOD
        /// has ended. Otherwise it clears the counted payments of a CheckedOut or Counted cashup
        /// and makes it Active again. The checked-out and counted stamps and the float are left as
        /// they are.
        /// </summary>
        public static RR BackToActiveStatus(DbScope dbScope, Cashups cashup, bool handleAuditTrail = false, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs =>
            {
                RR rr = null;
                cashup = cashup.ReGet(dbs, Egr.All);

                // This check runs first, before the closed-EOD and status checks.
                var lastCashup = GetActive(dbs, cashup.createclockin.eod, cashup.draweroptionEnum, cashup.drawercr);
                if (lastCashup != null)
                {
                    rr = new RR($"Active Cashup {lastCashup.name} already exists!", true);
                }
                else if (EntityHelper.IsInit(cashup.createclockin) && EntityHelper.IsInit(cashup.createclockin.eod) && cashup.createclockin.eod.ended != null)
                {
                    rr = new RR($"Cashup EOD #{cashup.CreateEodNr} is closed!", true);
                }
                else if (cashup.IsCheckedOutStatus || cashup.IsCountedStatus)
                {
                    cashup.cashuppayments.Clear();
                    cashup.statusEnum = Cashups.CashupStatus.Active;
                    cashup.Update(dbs);

                    if (handleAuditTrail)
                    {
                        SecLogs.WriteLog(dbs
                            , FnNumbers.CashDrawer_BackTo_Active
                            , null
                            , session: DbVars.session
                            , clockin: DbVars.CurrentClockin
                            , avaluestr: cashup.name
                            , exeUser: exeUser
                        );
                    }

                    rr = new RR(null, false, cashup);
                }
                else if (cashup.IsActiveStatus)
                {
                    rr = new RR($"Cashup is already active!", true);
                }

                return rr;
            }, exceptionBody: ex =>
            {
                return new RR(ex);
            });

        }

        /// <summary>
        /// Only Counted goes back to CheckedOut; the counted payments are cleared so a recount
        /// starts empty, and the counted stamps are left in place.
        /// </summary>
        public static RR BackToCheckOutStatus(DbScope dbScope, Cashups cashup, bool handleAuditTrail = false, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs =>
            {
                RR rr = null;
                cashup = cashup.ReGet(dbs, Egr.All);
                if (cashup.IsCountedStatus)
                {
                    cashup.cashuppayments.Clear();
                    cashup.statusEnum = Cashups.CashupStatus.CheckedOut;
                    cashup.Update(dbs);

                    if (handleAuditTrail)
                    {
                        SecLogs.WriteLog(dbs
                            , FnNumbers.CashDrawer_BackTo_CheckOut
                            , null
                            , session: DbVars.session
                            , clockin: DbVars.CurrentClockin
                            , avaluestr: cashup.name
                            , exeUser: exeUser
                        );
                    }

                    rr = new RR(null, false, cashup);
                }
                else if (cashup.IsCheckedOutStatus)
                {
                    rr = new RR($"Cashup is already checked out!", true);
                }
                else if (cashup.IsActiveStatus)
                {
                    rr = new RR($"Cashup is active! Please use check out function", true);
                }

                return rr;
            }, exceptionBody: ex =>
            {
                return new RR(ex);
            });
        }



        /// <summary>
        /// Left joins keep cashups whose checked-out or counted session is empty as candidates for
        /// the user match.
        /// </summary>
        public static IList<Cashups> List(DbScope dbScope, Cashups.SearchOptions opt, int? timeoutSeconds = null)
        {
            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
            {




                var q = dbs.QueryOver<Cashups>(timeoutSeconds);

                // The status list is built only when at least one flag has a value; see
                // SearchOptions for how false is treated.
                if (opt.statusActive.HasValue || opt.statusCheckedOut.HasValue || opt.statusCounted.HasValue)
                {
                    var cslist = new List<int>();
                    if (opt.statusActive == true)
                    {
                        cslist.Add((int)CashupStatus.Active);
                    }
                    if (opt.statusCheckedOut == true)
                    {
                        cslist.Add((int)CashupStatus.CheckedOut);
                    }
                    if (opt.statusCounted == true)
                    {
                        cslist.Add((int)CashupStatus.Counted);
                    }

                    q.WhereRestrictionOn(r => r.status).IsIn(cslist);
                }


                // A user matches when they own the create, checked-out or counted session.
                if (opt.user != null)
                {

                    Sessions As_createsession = null;
                    q.Left.JoinAlias(e => e.createsession, () => As_createsession);

                    Sessions As_checkedoutsession = null;
                    q.Left.JoinAlias(e => e.checkedoutsession, () => As_checkedoutsession);

                    Sessions As_countedsession = null;
                    q.Left.JoinAlias(e => e.countedsession, () => As_countedsession);

                    q.Where(r => As_createsession.user == opt.user || As_checkedoutsession.user == opt.user || As_countedsession.user == opt.user);
                }

                // Matches by the EOD of the clockin that created the cashup.
                if (opt.eod != null)
                {
                    Clockins As_createclockin = null;
                    q.Left.JoinAlias(e => e.createclockin, () => As_createclockin);

                    q.Where(e => As_createclockin.eod == opt.eod);
                }

                // Take and OrderBy go into the same SQL statement, so the limit keeps the highest
                // numbers whatever order they are added in.
                if (opt.maxResults.HasValue)
                {
                    q.Take(opt.maxResults.Value);
                }

                return q
                    .EagerLoad(Egr.Single)
                    .OrderBy(e => e.nr).Desc
                    .List();



            });

        }


        #region Serialization

        /// <summary>
        /// Newtonsoft calls these ShouldSerialize methods by naming convention and leaves out each
        /// reference that EntityHelper.IsInit rejects.
        /// </summary>
        public virtual bool ShouldSerializecreatesession()
        {
            return EntityHelper.IsInit(createsession);
        }
        public virtual bool ShouldSerializecreateclockin()
        {
            return EntityHelper.IsInit(createclockin);
        }
        public virtual bool ShouldSerializecheckedoutsession()
        {
            return EntityHelper.IsInit(checkedoutsession);
        }
        public virtual bool ShouldSerializecheckedoutclockin()
        {
            return EntityHelper.IsInit(checkedoutclockin);
        }
        public virtual bool ShouldSerializecountedsession()
        {
            return EntityHelper.IsInit(countedsession);
        }
        public virtual bool ShouldSerializecountedclockin()
        {
            return EntityHelper.IsInit(countedclockin);
        }
        public virtual bool ShouldSerializedrawercr()
        {
            return EntityHelper.IsInit(drawercr);
        }
        public virtual bool ShouldSerializefloatcashuplog()
        {
            return EntityHelper.IsInit(floatcashuplog);
        }
        public virtual bool ShouldSerializecashuplogs()
        {
            return EntityHelper.IsInit(cashuplogs);
        }
        public virtual bool ShouldSerializecashuppayments()
        {
            return EntityHelper.IsInit(cashuppayments);
        }
        /// <summary>
        /// Changes the entity itself, so after serialization the rejected references read as null
        /// in memory as well.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializecreatesession())
            {
                createsession = null;
            }
            if (!ShouldSerializecreateclockin())
            {
                createclockin = null;
            }
            if (!ShouldSerializecheckedoutsession())
            {
                checkedoutsession = null;
            }
            if (!ShouldSerializecheckedoutclockin())
            {
                checkedoutclockin = null;
            }
            if (!ShouldSerializecountedsession())
            {
                countedsession = null;
            }
            if (!ShouldSerializecountedclockin())
            {
                countedclockin = null;
            }
            if (!ShouldSerializedrawercr())
            {
                drawercr = null;
            }
            if (!ShouldSerializefloatcashuplog())
            {
                floatcashuplog = null;
            }
            if (!ShouldSerializecashuplogs())
            {
                cashuplogs = null;
            }
            if (!ShouldSerializecashuppayments())
            {
                cashuppayments = null;
            }

            base.OnSerializing();
        }

        #endregion

    }
}
