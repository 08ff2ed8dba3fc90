/*
 * Loading, numbering, total recalculation, searching and aggregate queries for receipts, written
 * as NHibernate QueryOver code on the receipt entity. Most methods wrap the caller's DbScope in a
 * new DbScope and run their work through RunBody, RunBodyAsync or RunBodyTransaction. Numbering
 * methods take the next counter from the end-of-day record (Eods) before stamping the receipt.
 * Total recalculation works from the items upward: child modifier items first, then their parent
 * items, then the receipt. Only changed items are written back, and the receipt is written back
 * when changed or when asked to always update.
 */
using StandardDataDb.Provider;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using NHibernate.Criterion;
using NHibernate.Transform;
using StandardPure;
using StandardUtilities;

namespace StandardDataDb.Entities {
    public partial class Receipts : BaseEntity<Receipts> {

        #region GET METHODS
        /// <summary>
        /// A null or empty id array returns an empty list without querying. A null result from
        /// ListIsInSplit also becomes an empty list, so callers always get a list.
        /// </summary>
        public static List<Receipts> ListEntitiesForSync(DbScope dbScope, Syncs.SyncRootType? rootType, Guid[] ids, params String[] eagerProperties) {
            if (LinqHelper.IsNOE(ids))
                return new List<Receipts>();

            return ListIsInSplit(dbScope, ids, eagerProperties: eagerProperties)?.ToList() ?? new List<Receipts>();
        }

        /// <summary>
        /// Reloads this receipt by its own id through Get, passing on the same eager property
        /// names.
        /// </summary>
        public override Receipts ReGet(DbScope dbScope, params string[] eagerProperties) {
            return Get(dbScope, id, eagerProperties);
        }

        /// <summary>
        /// Async form of ReGet; reloads by id through GetAsync.
        /// </summary>
        public override async Task<Receipts> ReGetAsync(DbScope dbScope, params string[] eagerProperties) {
            return await GetAsync(dbScope, id, eagerProperties);
        }

        /// <summary>
        /// With no eager names, one SingleOrDefault query returns the receipt or null. Otherwise
        /// ritems and rpayments each get their own cloned query registered as a future. These run
        /// in the same batch as the main FutureValue query, which keeps the two collections out of
        /// the main query's eager list. Example: eagerProperties {"*"} gives two future queries for
        /// the collections and a main query loaded with {"@"}.
        /// </summary>
        public static Receipts Get(DbScope dbScope, Guid id, params String[] eagerProperties) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs => {
                var queryFetch = dbs.QueryOver<Receipts>().Where(r => r.id == id);
                if (LinqHelper.IsNotNOE(eagerProperties)) {
                    var newEagerProperties = eagerProperties.ToList();
                    // Matches a request for "ritems" or for "*".
                    if (Egr.IsEagerProperty(eagerProperties, "*", "ritems")) {
                        queryFetch.Clone().EagerLoad("ritems").Future();
                        // Removed so the main query's EagerLoad does not fetch the collection a
                        // second time.
                        newEagerProperties.Remove("ritems");
                    }
                    if (Egr.IsEagerProperty(eagerProperties, "*", "rpayments")) {
                        queryFetch.Clone().EagerLoad("rpayments").Future();
                        newEagerProperties.Remove("rpayments");
                    }
                    // "*" is swapped for "@". Any "@" already present is removed first, so "@"
                    // ends up in the list exactly once.
                    if (Egr.IsEagerProperty(eagerProperties, "*")) {
                        newEagerProperties.Remove("*");
                        newEagerProperties.Remove("@");
                        newEagerProperties.Add("@");
                    }
                    // Reading the FutureValue sends the main query together with the futures
                    // registered above.
                    return queryFetch.EagerLoad(newEagerProperties.ToArray()).FutureValue().Value;
                } else {
                    return queryFetch.SingleOrDefault(); ;
                }
            });
        }

        /// <summary>
        /// Async twin of Get with the same eager handling. The result is awaited through
        /// GetValueAsync or SingleOrDefaultAsync.
        /// </summary>
        public static async Task<Receipts> GetAsync(DbScope dbScope, Guid id, params String[] eagerProperties) {
            dbScope = new DbScope(dbScope);
            return await dbScope.RunBodyAsync(async dbs => {
                var queryFetch = dbs.QueryOver<Receipts>().Where(r => r.id == id);
                if (LinqHelper.IsNotNOE(eagerProperties)) {
                    var newEagerProperties = eagerProperties.ToList();
                    if (Egr.IsEagerProperty(eagerProperties, "*", "ritems")) {
                        queryFetch.Clone().EagerLoad("ritems").Future();
                        newEagerProperties.Remove("ritems");
                    }
                    if (Egr.IsEagerProperty(eagerProperties, "*", "rpayments")) {
                        queryFetch.Clone().EagerLoad("rpayments").Future();
                        newEagerProperties.Remove("rpayments");
                    }
                    if (Egr.IsEagerProperty(eagerProperties, "*")) {
                        newEagerProperties.Remove("*");
                        newEagerProperties.Remove("@");
                        newEagerProperties.Add("@");
                    }
                    return await queryFetch.EagerLoad(newEagerProperties.ToArray()).FutureValue().GetValueAsync();
                } else {
                    return await queryFetch.SingleOrDefaultAsync();
                }
            });
        }
        #endregion

        #region BUSINESS METHODS
        /// <summary>
        /// Takes the next receipt number from the open end-of-day record and stamps it on this
        /// receipt. The receipt also gets that record's nr as eodnr and the given cash register
        /// number as crnr. Everything runs in a transaction body, and the receipt is saved only
        /// when saveOrUpdateReceipt is true. The body returns true.
        /// </summary>
        public virtual bool SetNextNumber(DbScope dbScope, Eods openEod, int? crNr, bool saveOrUpdateReceipt = false) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs => {
                // A null result means the increment came back empty. The counter is then raised on
                // the passed-in openEod instance instead, which changes the caller's object.
                var eod = Eods.IncreaseReceiptNrByOne(dbs, openEod.id);
                if (eod == null) {
                    eod = openEod;
                    eod.receiptnr = ++eod.receiptnr; //provily to return nr even if not saved to DB                
                }
                this.nr = eod.receiptnr;
                this.eodnr = eod.nr;
                this.crnr = crNr;
                // With the cached setting random_orderno on, the plain counter value is replaced
                // by a scrambled number. eodnr and crnr are kept as they are.
                if(AppSetts.GetCachedBool("random_orderno")) {
                    this.nr = GenerateRandomReceiptNr(eod.receiptnr);
                }
                // An existing splitnr is kept, so renumbering never moves a receipt to another
                // split group. GetFinalizedTotal and GetMaxGuestNr select by this value.
                if (this.splitnr == null) {
                    this.splitnr = Guid.NewGuid();
                }
                if (saveOrUpdateReceipt) {
                    this.SaveOrUpdate(dbs);
                }
                return true;
            });
        }

        /// <summary>
        /// Recalculates cached totals in memory for active parent items and their active modifier
        /// children, with no database access. Children are recalculated before their parent. An
        /// item goes into the returned list only when at least one of seven cached fields changed
        /// after CalculateTotals, so an unchanged receipt yields an empty list.
        /// </summary>
        public virtual List<RItems> CalculateTotalsForActiveRItems(bool warnTraceLogs = false) {
            var modifiedItems = new List<RItems>();
            foreach (RItems ri in ritems.Where(i => i.IsActiveStatusItemTypeParent)) {
                foreach (RItems childRi in ri.childritems.Where(c => c.IsActiveStatus && c.IsModifierType)) {
                    // Snapshot of the seven cached values, taken before recalculation so the
                    // comparison below can see the difference.
                    var childRiOldCachedValues = new { childRi.total_brutto, childRi.total_netto, childRi.child_total_brutto, childRi.child_total_netto, childRi.child_total_qty, childRi.one_netto, childRi.discount_brutto };
                    childRi.CalculateTotals();
                    if (childRiOldCachedValues.total_brutto != childRi.total_brutto || childRiOldCachedValues.total_netto != childRi.total_netto || childRiOldCachedValues.child_total_brutto != childRi.child_total_brutto || childRiOldCachedValues.child_total_netto != childRi.child_total_netto || childRiOldCachedValues.child_total_qty != childRi.child_total_qty || childRiOldCachedValues.one_netto != childRi.one_netto || childRiOldCachedValues.discount_brutto != childRi.discount_brutto) {
                        modifiedItems.Add(childRi);
                        if (warnTraceLogs) {
                            // Logs only the brutto total, before and after, formatted to two
                            // decimals, tagged with the receipt number and id.
                            TraceHelper.Info($"RITEM RECALC {childRi.name}: {childRiOldCachedValues.total_brutto:0.00} ==> {childRi.total_brutto:0.00} (ritem {childRi.typeEnum} {childRi.id}; receipt {Number} {id})", typeof(DbRestaurant));
                        }
                    }
                }
                // Same snapshot-and-compare for the parent, done after its children were
                // recalculated.
                var riOldCachedValues = new { ri.total_brutto, ri.total_netto, ri.child_total_brutto, ri.child_total_netto, ri.child_total_qty, ri.one_netto, ri.discount_brutto };
                ri.CalculateTotals();
                if (riOldCachedValues.total_brutto != ri.total_brutto || riOldCachedValues.total_netto != ri.total_netto || riOldCachedValues.child_total_brutto != ri.child_total_brutto || riOldCachedValues.child_total_netto != ri.child_total_netto || riOldCachedValues.child_total_qty != ri.child_total_qty || riOldCachedValues.one_netto != ri.one_netto || riOldCachedValues.discount_brutto != ri.discount_brutto) {
                    modifiedItems.Add(ri);
                    if (warnTraceLogs) {
                        TraceHelper.Info($"RITEM RECALC {ri.name}: {riOldCachedValues.total_brutto:0.00} ==> {ri.total_brutto:0.00} (ritem {ri.typeEnum} {ri.id}; receipt {Number} {id})", typeof(DbRestaurant));
                    }
                }
            }
            return modifiedItems;
        }

        /// <summary>
        /// In one transaction body it recalculates items with trace logging and updates only the
        /// changed items. It then recalculates the receipt's own totals. The receipt is updated
        /// always when updateReceiptOnlyIfModified is false. Otherwise it is updated only when some
        /// item changed or one of the seven receipt totals differs from its snapshot.
        /// </summary>
        public virtual bool CalculateTotalsForRitemsReceiptAndUpdate(DbScope dbScope, bool updateReceiptOnlyIfModified = false) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs => {
                var modifiedItems = CalculateTotalsForActiveRItems(warnTraceLogs: true);
                foreach (RItems r in modifiedItems) {
                    r.Update(dbs);
                }

                //Update receipt if any changes
                var oldReceiptCashedValues = new { total_brutto, total_netto, total_gratuity_brutto, total_discount_brutto, ri_total_brutto, ri_total_netto, ri_total_qty };
                CalculateTotals();
                if (!updateReceiptOnlyIfModified || LinqHelper.IsNotNOE(modifiedItems) || (oldReceiptCashedValues.total_brutto != total_brutto || oldReceiptCashedValues.total_netto != total_netto || oldReceiptCashedValues.total_gratuity_brutto != total_gratuity_brutto || oldReceiptCashedValues.total_discount_brutto != total_discount_brutto || oldReceiptCashedValues.ri_total_brutto != ri_total_brutto || oldReceiptCashedValues.ri_total_netto != ri_total_netto || oldReceiptCashedValues.ri_total_qty != ri_total_qty)) {
                    this.Update(dbs);
                }
                return true;
            });
        }

        /// <summary>
        /// Hides the counter inside a larger number. The digit count of receiptNr is placed in
        /// front of its digits. These characters then overwrite a random number: first at positions
        /// 0, 2, 4 and so on, then at 1, 3 and so on. Example: 42 gives "242", which is 3
        /// characters, so a 6-digit random such as 583917 is used. Positions 0, 2 and 4 then become
        /// 2, 4 and 2, giving 284927. Any exception is logged and the plain receiptNr is returned.
        /// </summary>
        private int GenerateRandomReceiptNr(int receiptNr) {
            int randomReceiptNr;
            try {
                var orderNr = receiptNr;

                var orderNrString = orderNr.ToString();
                var orderNrLength = orderNrString.Length;
                var orderNrLengthString = orderNrLength.ToString();
                var orderNrLengthStringFinal = orderNrLengthString + orderNrString;
                var orderNrLengthStringFinalChars = orderNrLengthStringFinal.ToCharArray();

                // Combined strings of up to 3 characters (1- or 2-digit numbers) use a 6-digit
                // random number; longer ones use 8 digits. Example: 1234 gives "41234", so an
                // 8-digit random such as 56789012 becomes 44182032.
                var randomNumber = orderNrLengthStringFinalChars.Length <= 3 ? RandomHelper.GetRandomNumber(100000, 999999) : RandomHelper.GetRandomNumber(10000000, 99999999);
                // Padding matters only when the combined string is longer than the random one.
                // Every position is then overwritten by the two loops, so no space remains.
                var randomNumberString = randomNumber.ToString().PadLeft(orderNrLengthStringFinalChars.Length);
                var randomNumberChars = randomNumberString.ToCharArray();

                var index = 0;
                //even positions in the random string
                for (var i = 0; i < randomNumberChars.Length; i += 2) {
                    if (index >= orderNrLengthStringFinalChars.Length) {
                        break;
                    }
                    randomNumberChars[i] = orderNrLengthStringFinalChars[index++];
                }
                //odd positions in the random string
                for (var i = 1; i < randomNumberChars.Length; i += 2) {
                    if (index >= orderNrLengthStringFinalChars.Length) {
                        break;
                    }
                    randomNumberChars[i] = orderNrLengthStringFinalChars[index++];
                }
                // For receipt numbers of 9 or more digits the result has 10 or more digits and
                // starts with 9 or 1. It exceeds Int32, so TryParse fails and the plain receiptNr
                // is returned.
                randomReceiptNr = Int32.TryParse(new string(randomNumberChars), out var outNr) ? outNr : receiptNr;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(Receipts));
                randomReceiptNr = receiptNr;
            }
            return randomReceiptNr;
        }

        /// <summary>
        /// In a transaction body, raises the finalized counter of the end-of-day record reached
        /// through this receipt's clockin. It then sets the status, the finalized UTC time and
        /// finalizednr from that counter.
        /// </summary>
        public virtual bool SetFinalized(DbScope dbScope, ReceiptStatus receiptStatus, DateTime finalizedUTC, bool saveOrUpdateReceipt = false) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs => {
                var eod = Eods.IncreaseFinalizedNrByOne(dbs, clockin.EodId);
                statusEnum = receiptStatus;
                finalized = finalizedUTC;
                finalizednr = eod.finalizednr;
                // Commission goes to the closing user only for purchase or refund receipts with an
                // initialized session, and only when the OrderCommission setting is ClosingUser.
                if (IsPurchaseOrRefundType && EntityHelper.IsInit(session) && AppSetts.OrderCommission == ReceiptCommissionType.ClosingUser) {
                    commuser = session.user;
                    commtypeEnum = ReceiptCommissionType.ClosingUser;
                }
                if (saveOrUpdateReceipt) {
                    this.SaveOrUpdate(dbs);
                }
                return true;
            });
        } 
        #endregion

        #region SEARCH METHODS
        /// <summary>
        /// Builds one QueryOver from the set fields of SearchOptions; null fields add no condition.
        /// clockin is always joined. The end-of-day and session joins are added only when a filter
        /// needs them.
        /// </summary>
        public static IList<Receipts> List(DbScope dbScope, SearchOptions opt, int? timeoutSeconds = null) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs => {
                var query = dbs.QueryOver<Receipts>(timeoutSeconds);

                Clockins As_clockin = null;
                query.JoinAlias(r => r.clockin, () => As_clockin);

                if (opt.fromEod != null || opt.toEod != null) {
                    Eods As_eod = null;
                    // JoinAlias uses an inner join by default, so receipts are filtered through
                    // their clockin's end-of-day record.
                    query.JoinAlias(r => As_clockin.eod, () => As_eod);

                    bool containsPreOrder = LinqHelper.IsNotNOE(opt.statusList) && opt.statusList.Contains(ReceiptStatus.PreOrder);
                    if (opt.fromEod != null) {
                        if (containsPreOrder) {
                            // When PreOrder is among the requested statuses, rows whose end-of-day
                            // record has type 100 pass the number bound whatever their nr.
                            query.Where(r => As_eod.type == 100 || As_eod.nr >= opt.fromEod.nr);
                        } else {
                            query.Where(r => As_eod.nr >= opt.fromEod.nr);
                        }
                    }
                    if (opt.toEod != null) {
                        if (containsPreOrder) {
                            query.Where(r => As_eod.type == 100 || As_eod.nr <= opt.toEod.nr);
                        } else {
                            query.Where(r => As_eod.nr <= opt.toEod.nr);
                        }
                    }
                }

                if (opt.fromFinalized.HasValue) {
                    // The from bound is inclusive and the to bound exclusive. Both are converted
                    // to UTC and passed through DateHelper before comparison.
                    query.Where(r => r.finalized >= DateHelper.ValidateSqlMin(opt.fromFinalized.Value.ToUniversalTime()));
                }
                if (opt.toFinalized.HasValue) {
                    query.Where(r => r.finalized < DateHelper.ValidateSqlMax(opt.toFinalized.Value.ToUniversalTime()));
                }

                if (opt.id.HasValue) {
                    // Matches the receipt's own id or its orginguid.
                    query.Where(r => r.id == opt.id || r.orginguid == opt.id);
                }
                if (opt.idx.HasValue) {
                    // One numeric value is tried against idx, nr and orginid.
                    query.Where(r => r.idx == opt.idx || r.nr == opt.idx || r.orginid == opt.idx);
                }
                if (opt.number_eodnr.HasValue) {
                    query.Where(r => r.eodnr == opt.number_eodnr);
                }
                if (opt.number_crnr.HasValue) {
                    query.Where(r => r.crnr == opt.number_crnr);
                }
                if (opt.number_nr.HasValue) {
                    query.Where(r => r.nr == opt.number_nr);
                }
                if (opt.session != null) {
                    query.Where(r => r.session == opt.session);
                }
                if (opt.clockin != null) {
                    query.Where(r => r.clockin == opt.clockin);
                }
                if (opt.cashup != null) {
                    query.Where(r => r.cashup == opt.cashup);
                }
                if (LinqHelper.IsNotNOE(opt.statusList)) {
                    // status is stored as an int, so the enum list is cast before IsIn.
                    query.WhereRestrictionOn(r => r.status).IsIn(opt.statusList.Cast<int>().ToList());
                }
                if (opt.pricelvl != null) {
                    query.Where(r => r.pricelvl == opt.pricelvl);
                }

                if (opt.cr != null || opt.user != null) {
                    Sessions As_createsession = null;
                    // These aliases are inner joins. When cr or user is given, receipts without a
                    // createsession drop out, and with user also those without a session.
                    query.JoinAlias(r => r.createsession, () => As_createsession);
                    if (opt.cr != null) {
                        query.Where(r => As_createsession.cashregister == opt.cr);
                    }
                    if (opt.user != null) {
                        Sessions As_session = null;
                        query.JoinAlias(r => r.session, () => As_session);
                        // The user may match the clockin user, the current session user or the
                        // creating session user.
                        query.Where(r => As_clockin.user == opt.user || As_session.user == opt.user || As_createsession.user == opt.user);
                    }
                }

                // A receipt matches when its own customer or the customer of any of its payments
                // matches. The payments are checked by subquery, so no payment rows are joined.
                if (opt.customer != null) {
                    var paymentReceiptIds = QueryOver.Of<RPayments>()
                        .Where(rp => rp.customer == opt.customer)
                        .Select(rp => rp.receipt.id);
                    query.Where(Restrictions.Or(
                        Subqueries.WhereProperty<Receipts>(r => r.id).In(paymentReceiptIds),
                        Restrictions.Where<Receipts>(r => r.customer == opt.customer)));
                }
                if (opt.desk != null) {
                    query.Where(r => r.desk == opt.desk);
                }
                if(opt.maxResults.HasValue) {
                    // Take limits SQL rows. DistinctRootEntity then removes repeated roots in
                    // memory, after the limit has been applied.
                    query.Take(opt.maxResults.Value);
                }

                // The newest finalized receipts come first.
                return query
                    .EagerLoad("@")
                    .TransformUsing(Transformers.DistinctRootEntity)
                    .OrderBy(r => r.finalized).Desc.List();
            });
        }
        #endregion

        #region OTHER STATIC METHODS
        public static bool HasReceipts(DbScope dbScope, Sessions session) {
            // True when at least one receipt references the session.
            return RowCountWhere(dbScope, r => r.session == session) > 0;
        }

        public static bool HasReceipts(DbScope dbScope, Cashups cashup) {
            // True when at least one receipt references the cashup.
            return RowCountWhere(dbScope, r => r.cashup == cashup) > 0;
        }

        /// <summary>
        /// Gathers initialized customers from the receipts and from their payments, loads them
        /// again by id in one query, and copies both balance sums onto the instances the receipts
        /// hold. It returns true for empty input or when no customer is referenced. It returns
        /// false when no customer row comes back or an exception is logged.
        /// </summary>
        public static bool RefreshCustomerBalances(DbScope dbScope, IEnumerable<Receipts> receipts) {
            try {
                if (LinqHelper.IsNOE(receipts)) {
                    return true;
                }

                // Union removes repeats with default equality. The query is deferred and runs
                // again on each enumeration below.
                var receiptCustomers = receipts
                    .Where(r => EntityHelper.IsInit(r.customer)).Select(r => r.customer)
                    .Union(receipts.Where(r => EntityHelper.IsInitNotEmpty(r.rpayments)).SelectMany(r => r.rpayments).Where(rp => EntityHelper.IsInit(rp.customer)).Select(rp => rp.customer));
                if (LinqHelper.IsNOE(receiptCustomers)) {
                    return true;
                }

                var customers = Customers.ListIsIn(dbScope, receiptCustomers.Select(c => c.id));
                if (LinqHelper.IsNOE(customers)) {
                    return false;
                }

                foreach (Customers receiptCustomer in receiptCustomers) {
                    var customerBalance = customers.FirstOrDefault(c => c.id == receiptCustomer.id);
                    // Customers without a matching loaded row keep their old balance values.
                    if (customerBalance != null) {
                        receiptCustomer.BalanceSumBrutto = customerBalance.BalanceSumBrutto;
                        receiptCustomer.BalanceDailySumBrutto = customerBalance.BalanceDailySumBrutto;
                    }
                }
                return true;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(Receipts));
                return false;
            }
        }

        /// <summary>
        /// Sums ri_total_brutto over finished receipts of one split group.
        /// </summary>
        public static decimal GetFinalizedTotal(DbScope dbScope, Guid splitNr) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs => {
                var query = dbs.QueryOver<Receipts>().Where(r => r.status==(int)ReceiptStatus.Finished && r.splitnr == splitNr)
                    .Select(Projections.Sum<Receipts>(r => r.ri_total_brutto));
                return query.SingleOrDefault<decimal>();
            });
        }

        /// <summary>
        /// Highest guestnr among all receipts of the split group, whatever their status.
        /// </summary>
        public static int GetMaxGuestNr(DbScope dbScope, Guid splitNr) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs => {
                var query = dbs.QueryOver<Receipts>().Where(r => r.splitnr == splitNr)
                    .Select(Projections.Max<Receipts>(r => r.guestnr));
                return query.SingleOrDefault<int>();
            });
        }

        public static Receipts GetByOrginGuid(DbScope dbScope, ReceiptOrginType orginType, Guid orginGuid) {
            // When several receipts share the origin, the one with the latest created value is
            // returned.
            return GetOneWhere(dbScope, r => r.orgintype == (int)orginType && r.orginguid == orginGuid, r => r.created, orderByAscending: false);
        }

        /// <summary>
        /// Totals hotel postings from finished purchase and refund receipts finalized within one
        /// day either side of clockUTC, a 48-hour window. Only active payments of type HMS_Hotelier
        /// with a selected posting count. Results are grouped by posting and summed into new
        /// RPayments objects where only those two properties are set.
        /// </summary>
        public static IList<RPayments> GetDailyTotals(DbScope dbScope, DateTime clockUTC) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(dbs => {
                var query = dbs.QueryOver<RPayments>();

                Receipts As_receipt = null;
                query.JoinAlias(rp => rp.receipt, () => As_receipt);

                Payments As_payment = null;
                query.JoinAlias(rp => rp.payment, () => As_payment);

                // Used only to name the projection aliases that AliasToBean maps onto RPayments
                // properties.
                RPayments dummyEnt = null;

                var a = query
                    .Where(rp => (As_receipt.type == (int)ReceiptType.Purchase || As_receipt.type == (int)ReceiptType.Refund)
                        && As_receipt.status == (int)ReceiptStatus.Finished
                        && As_receipt.finalized >= clockUTC.AddDays(-1) && As_receipt.finalized < clockUTC.AddDays(1)
                        && rp.status == (int)RPayments.RPaymentStatus.Active && As_payment.type == (int)Payments.PaymentType.HMS_Hotelier && rp.hms_selected_posting != null)
                    .Select(
                        Projections.Group<RPayments>(rp => rp.hms_selected_posting).WithAlias(() => dummyEnt.hms_selected_posting),
                        Projections.Sum<RPayments>(rp => rp.total_currency_brutto).WithAlias(() => dummyEnt.total_currency_brutto)
                    )
                    .TransformUsing(Transformers.AliasToBean<RPayments>())
                    .List<RPayments>();

                return a;
            });
        }
        #endregion

        #region COPY RECEIPT
        /// <summary>
        /// Optionally writes a security log entry with the receipt's quantity and brutto total. It
        /// then stamps the copy time, raises copies_qty by one and saves, all inside the same
        /// RunBodyTransaction body.
        /// </summary>
        public static bool ReceiptCopy(DbScope dbScope, Receipts receipt, DateTime copiedUTC, bool handleAuditTrail = true, Users exeUser = null) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(dbs => {
                if (handleAuditTrail) {
                    SecLogs.WriteLog(dbs, fnNr: FnNumbers.Receipt_Copy, exeUser: exeUser, session: DbVars.session, clockin: DbVars.CurrentClockin, receipt: receipt, tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C");
                }
                receipt.copied = copiedUTC;
                receipt.copies_qty++;
                receipt.SaveOrUpdate(dbs);
                return true;
            });
        }
        #endregion

        #region SIMPLE LISTS
        public static IList<Receipts> ListPending(DbScope dbScope, IsolationLevel? isolationLevel = null, params String[] eagerProperties) {
            // Pending purchases, refunds and balance payments, ordered by created.
            return ListByTypeAndStatus(dbScope, isolationLevel, new List<ReceiptType> { ReceiptType.Purchase, ReceiptType.Refund, ReceiptType.BalancePayment }, new List<ReceiptStatus> { ReceiptStatus.Pending }, null, false, r => r.created, true, eagerProperties);
        }
        public static IList<Receipts> ListFinishedOpenEod(DbScope dbScope, IsolationLevel? isolationLevel = null, params String[] eagerProperties) {
            // Finished purchases, ordered by created.
            return ListByTypeAndStatus(dbScope, isolationLevel, new List<ReceiptType> { ReceiptType.Purchase }, new List<ReceiptStatus> { ReceiptStatus.Finished }, null, true, r => r.created, true, eagerProperties);
        }


        #endregion
    }
}
