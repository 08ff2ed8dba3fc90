/*
 * Answers the mobile report endpoints of the POS API with JSON streams: a page of cash-up
 * summaries, and for one cash-up its per-user sales, finished receipts as void or order rows, item
 * groups and articles. Each endpoint first checks the caller's level for its own endpoint in the
 * MobileReports group. If that check fails it writes a null JSON body without opening a database
 * scope; otherwise it runs its queries in one DbScope transaction at ReadUncommitted, whose
 * exception handler logs and again answers null. Paged receipt and cash-up endpoints pick a page
 * of ids in a detached subquery with Skip/Take, then load the full rows whose id is in that page,
 * applying the same ordering to both queries. Endpoints taking an end-of-day id resolve it to a
 * cash-up through GetNVL_Cashup_Guid, and payment totals are summed into records built by
 * Create_CashupPaymentsApi_FromPayment.
 */
using DataDb;
using DataDb.Api;
using JalsaLix.ApiContracts.MobileReports;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        /// <summary>
        /// Returns one zero-based page of cash-ups, each with its receipt totals and a per-payment
        /// breakdown. Of the parsed sort keys only cashup_nr, cashup_counted and cashup_checkedout
        /// are used; any other key is ignored.
        /// </summary>
        public Stream GetCashupsSummary(int pageIdx, int pageSize, string sort)
        {
            // CheckLevel gets the WCF OperationContext.Current of this call, which is only set
            // while the operation is being served; the returned RR also supplies the text for
            // every log line of this call.
            RR rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.MobileReports, ApiEndpoints.GetCashupsSummary);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            // A rejected caller gets the same null body as an error or an empty page.
            if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<IList<Cashups_Api>>(null); };

            // The trailing arguments choose ReadUncommitted isolation, so totals may include rows
            // from transactions not yet committed, and give the handler that logs and answers null
            // when the body throws.
            return new DbScope().RunBodyTransaction((dbScope) =>
            {
                #region Normalize params

                // Only zero falls back to 5; any other value, negative included, is used as given.
                if (pageSize == 0) { pageSize = 5; }

                #endregion

                #region Cashups Query
                // Detached subquery of cash-up ids; it carries the ordering and the paging, and
                // the outer query is restricted to the ids it returns.
                var cashupsIdQo = DbScope.DetachedQueryOver<Cashups>().Select(c => c.id);

                // Outer query for the full cash-up rows. An IN subquery does not carry its order
                // to the outer query, so each ordering is added to both queries.
                var cashupsQo = dbScope.QueryOver<Cashups>();
                var isSortApplied = false;
                // Each entry pairs a client sort key with the flag passed as the ascending
                // argument of NHibernate's Order; entries are added in list order, so the first
                // recognized key is the primary sort.
                var customSortList = GetCustomSortValues(sort);
                if (!LinqHelper.IsNOE(customSortList))
                {
                    foreach (var customSort in customSortList)
                    {
                        // Keys are matched ignoring case and map to entity properties: cashup_nr
                        // to nr, cashup_counted to counted, cashup_checkedout to checkedout.
                        if (customSort.Key.Equals("cashup_nr", StringComparison.OrdinalIgnoreCase))
                        {
                            cashupsIdQo.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("nr", customSort.Value));
                            cashupsQo.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("nr", customSort.Value));
                            isSortApplied = true;
                        }
                        else if (customSort.Key.Equals("cashup_counted", StringComparison.OrdinalIgnoreCase))
                        {
                            cashupsIdQo.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("counted", customSort.Value));
                            cashupsQo.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("counted", customSort.Value));
                            isSortApplied = true;
                        }
                        else if (customSort.Key.Equals("cashup_checkedout", StringComparison.OrdinalIgnoreCase))
                        {
                            cashupsIdQo.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("checkedout", customSort.Value));
                            cashupsQo.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("checkedout", customSort.Value));
                            isSortApplied = true;
                        }
                    }
                }
                // With no recognized key the cash-ups are listed by descending nr, newest number
                // first.
                if (!isSortApplied)
                {
                    cashupsIdQo.OrderBy(c => c.nr).Desc();
                    cashupsQo.OrderBy(c => c.nr).Desc();
                }

                // Paging counts ids only. For pageIdx 2 and pageSize 5 the subquery skips 10 ids
                // and takes 5, giving the 11th to 15th cash-ups in sort order.
                cashupsIdQo.Skip(pageIdx * pageSize).Take(pageSize);
                cashupsQo.WithSubquery.WhereProperty(c => c.id).In(cashupsIdQo);

                // Loads the page through Cashups.FutureCashupsCollections_RAW with the prepared
                // outer query; this list also bounds the receipt and payment queries below.
                var cupsQuery_RAW = Cashups.FutureCashupsCollections_RAW(cashupsQo, "*");
                var cups = cupsQuery_RAW.ToList();
                // An empty page is answered with a null body, not an empty array.
                if (LinqHelper.IsNOE(cups))
                {
                    return WriteJsonResponse<IList<Cashups_Api>>(null);
                }
                #endregion

                #region Receipts
                
                // Only used inside the WithAlias expressions to name the Cashups_Api properties
                // that AliasToBean fills; it is never dereferenced.
                Cashups_Api dummyC = null;
                // One aggregate row per cash-up over finished purchase, balance-payment and refund
                // receipts: summed total_brutto, summed guestsqty and the receipt count. A cash-up
                // without such receipts produces no row here.
                var cashupsReceiptsQ = dbScope.QueryOver<Receipts>()
                    .Where(r => (r.type == (int)Receipts.ReceiptType.Purchase || r.type == (int)Receipts.ReceiptType.BalancePayment || r.type == (int)Receipts.ReceiptType.Refund))
                    .Where(r => r.status == (int)Receipts.ReceiptStatus.Finished)
                    .WhereRestrictionOn(r => r.cashup).IsIn(cups)//do not use c => c.Contains(r.cashup)) because it will reevaluate c for each r
                    .SelectList(select => select
                        .SelectGroup(r => r.cashup.id).WithAlias(() => dummyC.cashup_id)
                        .Select(Projections.Sum<Receipts>(r => r.total_brutto).WithAlias(() => dummyC.total_brutto))
                        .Select(Projections.Sum<Receipts>(r => r.guestsqty).WithAlias(() => dummyC.total_guest_qty))
                        .Select(Projections.Count<Receipts>(r => r.id).WithAlias(() => dummyC.total_receipts_qty))
                    )
                    .TransformUsing(NHibernate.Transform.Transformers.AliasToBean<Cashups_Api>())
                    ;
                // Rows come back as Cashups_Api objects; they become the returned items after the
                // cash-up fields are copied onto them.
                var cashupsReceipts = cashupsReceiptsQ.List<Cashups_Api>();
                #endregion

                #region Payments
                // Maps each cash-up id of the page to its payment records keyed by payment id;
                // filled while composing and then updated by the receipt-payment loop.
                var cashupsPayments = new Dictionary<Guid, Dictionary<Guid, CashupPayments_Api>>();
                #endregion

                #region Compose Result
                // Result follows the order of cups, which is the requested sort.
                var result = new List<Cashups_Api>(cups.Count);
                foreach (var cashup in cups)
                {
                    Cashups_Api day = null;
                    // Since the aggregate groups by cash-up id, at most one row can match here.
                    if (cashupsReceipts != null) { day = cashupsReceipts.FirstOrDefault(s => s.cashup_id == cashup.id); }
                    // Cash-ups without qualifying receipts still appear, with the totals of a
                    // fresh object.
                    if (day == null) { day = new Cashups_Api() { cashup_id = cashup.id }; }

                    day.cashup_nr = cashup.nr;
                    day.cashup_name = cashup.DrawerPOSDisplay;
                    day.cashup_status = cashup.StatusName;
                    day.cashup_comment = cashup.comment;
                    day.cashup_eod_nr = cashup.CreateEodNr;

                    day.cashup_created_by = cashup.CreateSessionUserName;

                    // checkedout and counted are converted with UtcToUnixTime, so they are treated
                    // as UTC timestamps.
                    day.cashup_checkedout = cashup.checkedout.UtcToUnixTime();
                    day.cashup_checkedout_by = cashup.CheckedoutSessionUserName;
                    day.cashup_counted = cashup.counted.UtcToUnixTime();
                    day.cashup_counted_by = cashup.CountedSessionUserName;

                    // Seeded from the cash-up's own cashuppayments, which carry the declared total
                    // per payment; Dictionary.Add throws if two of them share a payment id.
                    var cashupPayments = new Dictionary<Guid, CashupPayments_Api>();
                    foreach (var cp in cashup.cashuppayments)
                    {
                        var payment_api = Create_CashupPaymentsApi_FromPayment(cp.payment);
                        payment_api.declared_total_brutto = cp.total_brutto;
                        // Only the cash payment receives the cash-up's float and paid-in/paid-out
                        // log totals.
                        if (cp.PaymentId == Payments.CashId)
                        {
                            payment_api.cash_cashuplogs_float_brutto = cashup.FloatCashupLogTotalBrutto;
                            payment_api.cash_cashuplogs_total_paidinsouts_brutto = cashup.PaidInOutCashupLogsTotalBrutto;
                        }
                        cashupPayments.Add(cp.PaymentId, payment_api);
                    }
                    // Stored under the cash-up id so the payment loop can find it from a receipt's
                    // cash-up.
                    cashupsPayments.Add(day.cashup_id, cashupPayments);

                    result.Add(day);
                }
                //Fetch payments info
                Receipts receipt_01_c01_01 = null;
                // Every active receipt payment of the same receipts the aggregate counted (same
                // types, status and cash-ups), joined to its receipt so the filters can reach the
                // receipt's columns.
                var cashupsPaymentsQ = dbScope.QueryOver<RPayments>()
                    .Where(rp => rp.status == (int)RPayments.RPaymentStatus.Active)
                    .JoinAlias(rp => rp.receipt, () => receipt_01_c01_01)
                .WhereRestrictionOn(rp => receipt_01_c01_01.cashup).IsIn(cups)
                .Where(rp => (receipt_01_c01_01.type == (int)Receipts.ReceiptType.Purchase || receipt_01_c01_01.type == (int)Receipts.ReceiptType.BalancePayment || receipt_01_c01_01.type == (int)Receipts.ReceiptType.Refund))
                .Where(rp => receipt_01_c01_01.status == (int)Receipts.ReceiptStatus.Finished)
                ;
                foreach (var rPayment in cashupsPaymentsQ.List())
                {
                    var cashupId = rPayment.receipt.cashup.id;
                    // The IsIn filter keeps each receipt's cash-up within cups, and every cash-up
                    // in cups got an entry above, so this lookup finds one.
                    var paymentsDict = cashupsPayments[cashupId];
                    CashupPayments_Api cashupPaymentInfo;
                    // A payment not declared on the cash-up gets a fresh record on first use, its
                    // amounts starting from their defaults.
                    if (!paymentsDict.TryGetValue(rPayment.PaymentId, out cashupPaymentInfo))
                    {
                        cashupPaymentInfo = Create_CashupPaymentsApi_FromPayment(rPayment.payment);
                        paymentsDict.Add(rPayment.PaymentId, cashupPaymentInfo);
                    }

                    // Base amounts are split: balance-payment receipts add to
                    // payment_base_bp_brutto, purchases and refunds to payment_base_brutto.
                    if (rPayment.receipt.IsBalancePaymentType)
                    {
                        cashupPaymentInfo.payment_base_bp_brutto = cashupPaymentInfo.payment_base_bp_brutto + rPayment.base_brutto;
                    }
                    else
                    {
                        cashupPaymentInfo.payment_base_brutto = cashupPaymentInfo.payment_base_brutto + rPayment.base_brutto;
                    }

                    // Cashback on a non-cash payment is added to that payment and subtracted from
                    // the cash record, which is created first if missing. Example: a card payment
                    // with cashback 20 adds 20 to the card's payment_cashback_brutto and, with no
                    // other cashback, leaves the cash record at -20.
                    if (!rPayment.IsPaymentTypeCash)
                    {
                        cashupPaymentInfo.payment_cashback_brutto = cashupPaymentInfo.payment_cashback_brutto + rPayment.cashback_brutto;
                        CashupPayments_Api cashPaymentInfo;
                        if(!paymentsDict.TryGetValue(Payments.CashId, out cashPaymentInfo)){
                            // The cash payment entity comes from Payments.GetOrCachedById, called
                            // with a null scope rather than the current dbScope.
                            var paymentCashRaw = Payments.GetOrCachedById(dbScope: null, id: Payments.CashId);
                            cashPaymentInfo = Create_CashupPaymentsApi_FromPayment(paymentCashRaw);
                            paymentsDict.Add(Payments.CashId, cashPaymentInfo);
                        }
                        cashPaymentInfo.payment_cashback_brutto = cashPaymentInfo.payment_cashback_brutto - rPayment.cashback_brutto;
                    }
                    // Tip, total and currency total are added for every payment, cash or not.
                    cashupPaymentInfo.payment_tip_brutto = cashupPaymentInfo.payment_tip_brutto + rPayment.tip_brutto;
                    cashupPaymentInfo.payment_total_brutto = cashupPaymentInfo.payment_total_brutto + rPayment.total_brutto;
                    cashupPaymentInfo.payment_total_currency_brutto = cashupPaymentInfo.payment_total_currency_brutto + rPayment.total_currency_brutto;
                }
                //Compose payments info for cashups
                foreach (var cashup in result)
                {
                    // Each item of result has an entry, since one was added for every cash-up
                    // while composing.
                    var cashupPaymentsDict = cashupsPayments[cashup.cashup_id];
                    // Payments are listed by ascending payment_displayweight; ties keep the
                    // dictionary's enumeration order.
                    var cashupPayments = cashupPaymentsDict
                        .Values
                        .OrderBy(p => p.payment_displayweight)
                        .ToList();
                    cashup.cashup_payments = cashupPayments;

                }

                OnApiLog($"Out: {rrApiAuth.GetText()}: cashups={result.Count}");
                return WriteJsonResponse(result);
                #endregion
            }
                , typeof(ApiPosServer)
                , useNoCascadeFactory: false
                , isolationLevel: IsolationLevel.ReadUncommitted
                , exceptionBody: (ex) =>
                {
                    // Logs the auth text with the full exception; the caller then gets a null
                    // body.
                    OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse<IList<Cashups_Api>>(null);
                });
        }

        /// <summary>
        /// Builds an empty per-payment record that only identifies the payment by id, name, display
        /// weight and default-currency flag; every amount stays at its default for the callers to
        /// add up. payment's members are read directly, so it must not be null.
        /// </summary>
        public CashupPayments_Api Create_CashupPaymentsApi_FromPayment(Payments payment)
        {
            var r = new CashupPayments_Api()
            {
                payment_id = payment.id,
                payment_name = payment.name,
                payment_displayweight=payment.displayweight,
                payment_IsDefaultCurrency=payment.IsDefaultCurrency
            };
            return r;
        }

        /// <summary>
        /// Returns the sales of one cash-up grouped per user, each row carrying that user's payment
        /// breakdown; the cash-up is the given one, or is resolved from eodId when cashupId is
        /// empty.
        /// </summary>
        public Stream GetUsersSummary(Guid eodId, Guid cashupId, int pageIdx, int pageSize, string sort)
        {
            RR rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.MobileReports, ApiEndpoints.GetUsersSummary);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<IList<Users_Api>>(null); };

            return new DbScope().RunBodyTransaction((dbScope) =>
            {
                #region Normalize Params
                // Resolved inside the transaction because resolving from the end of day queries
                // the database; a non-empty cashupId is kept and eodId then has no effect.
                cashupId = GetNVL_Cashup_Guid(dbScope, cashupId, eodId);
                #endregion

                #region Receipts Query
                // Same receipt selection as the cash-up summary (purchase, balance payment,
                // refund; finished), limited to one cash-up.
                var receiptsQ = dbScope.QueryOver<Receipts>()
                   .Where(r => (r.type == (int)Receipts.ReceiptType.Purchase || r.type == (int)Receipts.ReceiptType.BalancePayment || r.type == (int)Receipts.ReceiptType.Refund))
                   .Where(r => r.status == (int)Receipts.ReceiptStatus.Finished)
                   .Where(r => r.cashup.id == cashupId)                   
                ;
                Clockins clockin = null; Users user = null;
                // JoinAlias makes inner joins, so receipts lacking a clock-in or user drop out;
                // the variable names clockin and user become the criteria aliases that the string
                // paths "user.id" and "user.name" refer to.
                receiptsQ = receiptsQ.JoinAlias(r => r.clockin, () => clockin).JoinAlias(() => clockin.user, () => user);
                Users_Api dummyU = null;
                // Each of these both groups by and outputs a user column, under user_id and
                // user_name.
                var groupFields = new List<NHibernate.Criterion.IProjection>()
                        {
                            NHibernate.Criterion.Projections.GroupProperty("user.id").WithAlias(() => dummyU.user_id),
                            NHibernate.Criterion.Projections.GroupProperty("user.name").WithAlias(() => dummyU.user_name)
                        };


                var receiptsUsers_q = receiptsQ.SelectList(select =>
                {
                    foreach (var field in groupFields)
                    {
                        select.Select(field);
                    }
                    // The user's id is grouped once more and also written to the row's id
                    // property.
                    select.SelectGroup(() => user.id).WithAlias(() => dummyU.id); //add always
                    select.Select(Projections.Sum<Receipts>(r => r.total_brutto).WithAlias(() => dummyU.total_brutto));
                    select.Select(Projections.Sum<Receipts>(r => r.guestsqty).WithAlias(() => dummyU.total_guest_qty));

                    select.Select(Projections.Count<Receipts>(r => r.id).WithAlias(() => dummyU.total_receipts_qty));
                    // Rows are grouped by user and also by receipt type, receipt status and
                    // customer id, so one user can yield several rows, for example one for
                    // purchases and one for refunds, each with its own sums and count.
                    select.Select(Projections.Group<Receipts>(r => r.type).WithAlias(() => dummyU.receipt_type));
                    select.Select(Projections.Group<Receipts>(r => r.status).WithAlias(() => dummyU.receipt_status));
                    select.Select(Projections.Group<Receipts>(r => r.customer.id).WithAlias(() => dummyU.id_dg));                    
                    return select;
                })
                    .TransformUsing(NHibernate.Transform.Transformers.AliasToBean<Users_Api>());
                ;
                // Aggregate rows become Users_Api objects and are returned as they come, with no
                // explicit order.
                var receiptsUsersQLastResult = receiptsUsers_q.List<Users_Api>();
                #endregion               

                #region Payments Query
                // Maps a user id to one UserPayments_Api whose payments dictionary is keyed by
                // payment id.
                var cashupsPayments = new Dictionary<Guid, UserPayments_Api>();
                Receipts receipt_01_c01_01 = null;
                var paymentsQ = dbScope.QueryOver<RPayments>();
                    paymentsQ = paymentsQ.Where(rp => rp.status == (int)RPayments.RPaymentStatus.Active);
                    paymentsQ=paymentsQ.JoinAlias(rp => rp.receipt, () => receipt_01_c01_01);                
                    // dbScope.Load gives a Cashups reference for the id, so it can be placed in
                    // IsIn without loading the cash-up row; the other filters match the receipts
                    // query.
                    paymentsQ=paymentsQ.WhereRestrictionOn(rp => receipt_01_c01_01.cashup).IsIn(new List<Cashups> { dbScope.Load<Cashups>(cashupId) })
                    .Where(rp => (receipt_01_c01_01.type == (int)Receipts.ReceiptType.Purchase || receipt_01_c01_01.type == (int)Receipts.ReceiptType.BalancePayment || receipt_01_c01_01.type == (int)Receipts.ReceiptType.Refund))
                    .Where(rp => receipt_01_c01_01.status == (int)Receipts.ReceiptStatus.Finished)
                ;
                
                #endregion

                #region Compose the result
                var result = new List<Users_Api>(receiptsUsersQLastResult.Count);
                foreach (var row in receiptsUsersQLastResult)
                {
                    // Only the first row of a user creates the entry; later rows of the same user
                    // reuse it.
                    var userPayments = new UserPayments_Api() { user_id = row.user_id, };
                    userPayments.user_name = row.user_name;
                    result.Add(row);
                    if (!cashupsPayments.ContainsKey(userPayments.user_id))
                    {
                        cashupsPayments.Add(key: userPayments.user_id, value: userPayments);
                    }
                }
                foreach (var rPayment in paymentsQ.List())
                {
                    // The payment's user is reached through receipt, clockin and user, the path
                    // the receipts query joined on.
                    var userId = rPayment.receipt.clockin.user.id;
                    var paymentsDict = cashupsPayments[userId];
                    CashupPayments_Api userPaymentInfo;
                    // Same accumulation as in GetCashupsSummary but per user, and records start
                    // empty because no declared totals are seeded here.
                    if (!paymentsDict.payments.TryGetValue(rPayment.PaymentId, out userPaymentInfo))
                    {
                        userPaymentInfo = Create_CashupPaymentsApi_FromPayment(rPayment.payment);
                        paymentsDict.payments.Add(rPayment.PaymentId, userPaymentInfo);
                    }

                    if (rPayment.receipt.IsBalancePaymentType)
                    {
                        userPaymentInfo.payment_base_bp_brutto = userPaymentInfo.payment_base_bp_brutto + rPayment.base_brutto;
                    }
                    else
                    {
                        userPaymentInfo.payment_base_brutto = userPaymentInfo.payment_base_brutto + rPayment.base_brutto;
                    }

                    // As in the cash-up summary, non-cash cashback is added here and subtracted
                    // from this user's cash record.
                    if (!rPayment.IsPaymentTypeCash)
                    {
                        userPaymentInfo.payment_cashback_brutto = userPaymentInfo.payment_cashback_brutto + rPayment.cashback_brutto;
                        CashupPayments_Api cashPaymentInfo;                        
                        if (!paymentsDict.payments.TryGetValue(Payments.CashId, out cashPaymentInfo))
                        {
                            var paymentCashRaw = Payments.GetOrCachedById(dbScope: null, id: Payments.CashId);
                            cashPaymentInfo = Create_CashupPaymentsApi_FromPayment(paymentCashRaw);
                            paymentsDict.payments.Add(Payments.CashId, cashPaymentInfo);
                        }
                        cashPaymentInfo.payment_cashback_brutto = cashPaymentInfo.payment_cashback_brutto - rPayment.cashback_brutto;
                    }
                    userPaymentInfo.payment_tip_brutto = userPaymentInfo.payment_tip_brutto + rPayment.tip_brutto;
                    userPaymentInfo.payment_total_brutto = userPaymentInfo.payment_total_brutto + rPayment.total_brutto;

                    userPaymentInfo.payment_total_currency_brutto = userPaymentInfo.payment_total_currency_brutto + rPayment.total_currency_brutto;
                }
                //Compose payments info for cashups
                foreach (var cInfo in result)
                {
                    // Rows of the same user get lists over the same record objects, so the payment
                    // totals are per user, not per row: a user with a purchase row and a refund
                    // row shows the same payments on both.
                    var userPaymentsDict = cashupsPayments[cInfo.user_id];
                    var payments = userPaymentsDict
                        .payments
                        .Values
                        .OrderBy(p => p.payment_displayweight)
                        .ToList();
                    cInfo.user_payments = payments;
                }

                OnApiLog($"Out: {rrApiAuth.GetText()}: users={result.Count}");
                return WriteJsonResponse(result);
                #endregion
            }
                , typeof(ApiPosServer)
                , useNoCascadeFactory: false
                , isolationLevel: IsolationLevel.ReadUncommitted
                , exceptionBody: (ex) =>
                {
                    // Logs the auth text with the exception; the caller gets a null body.
                    OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}");
                    return WriteJsonResponse<IList<Users_Api>>(null);
                });
        }

        /// <summary>
        /// Returns one page of a cash-up's finished receipts as void-report rows. Unlike the sales
        /// endpoints no receipt type is filtered, and pageSize is not normalized.
        /// </summary>
        public Stream GetVoidItemsSummary(Guid eodId, Guid cashupId, int pageIdx, int pageSize, string sort)
        {
            RR rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.MobileReports, ApiEndpoints.GetVoidItemsSummary);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<IList<VoidItems_Api>>(null); };

            return new DbScope().RunBodyTransaction((dbScope) =>
            {
                #region Normalize Params
                cashupId = GetNVL_Cashup_Guid(dbScope, cashupId, eodId);
                #endregion

                #region Receipts Query
                // Id subquery restricted only by finished status and cash-up; it carries ordering
                // and paging.
                var receiptsIdQ = DbScope.DetachedQueryOver<Receipts>()
                    .Where(r => r.status == (int)Receipts.ReceiptStatus.Finished)
                    .Where(r => r.cashup.id == cashupId)
                    .Select(r => r.id)
                ;
                var receiptsQ = dbScope.QueryOver<Receipts>()
                    ;
                bool sortIsApplied = false;
                var customSortList = GetCustomSortValues(sort);
                if (!LinqHelper.IsNOE(customSortList))
                {
                    foreach (var customSort in customSortList)
                    {
                        // Keys are matched ignoring case: void_receipt sorts by receiptname and
                        // void_amount by total_receipt_net; matching keys are added in list order.
                        if (customSort.Key.Equals("void_receipt", StringComparison.OrdinalIgnoreCase))//item receipts only!
                        {
                            receiptsIdQ.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("receiptname", customSort.Value));
                            receiptsQ.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("receiptname", customSort.Value));
                            sortIsApplied = true;
                        }
                        else if (customSort.Key.Equals("void_amount", StringComparison.OrdinalIgnoreCase))
                        {
                            receiptsIdQ.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("total_receipt_net", customSort.Value));
                            receiptsQ.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("total_receipt_net", customSort.Value));
                            sortIsApplied = true;
                        }                        
                    }
                }
                if (!sortIsApplied)
                {
                    // Default order is descending by a raw SQL CASE that, depending on the
                    // isvoiditem_void and isvoiditem_correction flags, chooses the voiding user
                    // joined with the custom reason, the correction reason, or the custom reason.
                    // Its columns are addressed through the alias t0_, so that alias must name the
                    // receipts table in the generated SQL.
                    receiptsIdQ
                        .OrderBy
                            (
                                Projections.SqlFunction(
                                    "Case (1) when t0_.isvoiditem_void=1 THEN convert(varchar(50), CONCAT(t0_.voiditem_voiding_user ,t0_.voiditem_custom_reason)) when t0_.isvoiditem_correction=1 then t0_.voiditem_correction_reason else t0_.voiditem_custom_reason END"
                                    , NHibernate.NHibernateUtil.String)
                            )
                        .Desc()
                        ;
                    // The same expression is repeated on the outer query, because the IN filter
                    // does not keep the subquery's order.
                    receiptsQ
                        .OrderBy
                            (
                                Projections.SqlFunction(
                                    "Case (1) when t0_.isvoiditem_void=1 THEN convert(varchar(50), CONCAT(t0_.voiditem_voiding_user ,t0_.voiditem_custom_reason)) when t0_.isvoiditem_correction=1 then t0_.voiditem_correction_reason else t0_.voiditem_custom_reason END"
                                    , NHibernate.NHibernateUtil.String)
                            )
                        .Desc()
                        ;
                }

                // For pageIdx 1 and pageSize 20 this skips 20 ids and takes the next 20.
                receiptsIdQ
                    .Skip(pageIdx * pageSize)
                    .Take(pageSize);

                receiptsQ
                    .WithSubquery
                    .WhereProperty(r => r.id)
                    .In(receiptsIdQ);
                #endregion
                // Full receipts of the page, ordered as set above.
                var receipts = receiptsQ.List();

                #region Compose the result
                var result = new List<VoidItems_Api>(receipts.Count);
                foreach (var receipt in receipts)
                {
                    var v = new VoidItems_Api();
                    v.receipt_id = receipt.id;
                    // A missing receipt number or print number becomes 0 through
                    // GetValueOrDefault.
                    v.receipt_nr = receipt.nr.GetValueOrDefault();
                    // receipt_number_id carries the receipt id, the same value as receipt_id.
                    v.receipt_number_id = receipt.id;
                    v.receipt_print_nr = receipt.finalizednr.GetValueOrDefault();

                    v.receipt_datetime_open = receipt.created.UtcToUnixTime();
                    v.receipt_datetime_closed = receipt.finalized.UtcToUnixTime();

                    v.void_reason = receipt.voidedcomment;

                    // Quantity is the receipt's ri_total_qty and amount its total_brutto, so each
                    // row covers a whole receipt.
                    v.void_qty = receipt.ri_total_qty;
                    v.void_amount = receipt.total_brutto;
                    // Without a voiding user the id falls back to the default Guid, and the name
                    // comes from EntityHelper.GetNameInit.
                    v.void_user_id = EntityHelper.GetIdNullable(receipt.voideduser).GetValueOrDefault();
                    v.void_user_name= EntityHelper.GetNameInit(receipt.voideduser);

                    result.Add(v);
                }
                #endregion

                OnApiLog($"Out: {rrApiAuth.GetText()}: users={result.Count}");
                return WriteJsonResponse(result);
            }
                , typeof(ApiPosServer)
                , useNoCascadeFactory: false
                , isolationLevel: IsolationLevel.ReadUncommitted
                , exceptionBody: (ex) =>
                {
                    OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}");
                    return WriteJsonResponse<IList<VoidItems_Api>>(null);
                });
        }

        /// <summary>
        /// Returns one page of a cash-up's finished receipts as order rows; mode chooses receipts
        /// with a desk, without a desk, or all.
        /// </summary>
        public Stream GetOrdersSummary(Guid eodId, Guid cashupId, string mode, int pageIdx, int pageSize, string sort)
        {
            RR rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.MobileReports, ApiEndpoints.GetOrdersSummary);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<IList<Orders_Api>>(null); };
            return new DbScope().RunBodyTransaction((dbScope) =>
            {
                #region Normalize Params
                cashupId = GetNVL_Cashup_Guid(dbScope, cashupId, eodId);
                // mode may be null. Matching ignores case: "basket" gives false, "tableplan" gives
                // true, and anything else leaves null, which adds no desk filter. Example:
                // "TablePlan" yields true and keeps only receipts with a desk.
                mode = mode?.ToLower();
                bool? selectedDestOrder = null;
                if (string.Equals(mode, "basket", StringComparison.OrdinalIgnoreCase)) 
                {
                    selectedDestOrder = false;
                } else if (string.Equals(mode, "tableplan", StringComparison.OrdinalIgnoreCase))
                {
                    selectedDestOrder = true;
                }
                #endregion

                #region Receipts Query
                var receiptsCountQ = DbScope.DetachedQueryOver<Receipts>()
                        .Where(r => r.status == (int)Receipts.ReceiptStatus.Finished)
                        .Where(r => r.cashup.id == cashupId)
                        .Select(r => r.id)
                        ;
                // The desk filter goes on the id subquery only; the outer query is limited to
                // those ids, so it inherits the filter.
                if (selectedDestOrder == true) receiptsCountQ.Where(r => r.desk != null);
                else if (selectedDestOrder == false) receiptsCountQ.Where(r => r.desk == null);
                var receiptsQ = dbScope.QueryOver<Receipts>()
                    ;
                var isSortApplied = false;
                var customSortList = GetCustomSortValues(sort);
                if (!LinqHelper.IsNOE(customSortList))
                {
                    foreach (var customSort in customSortList)
                    {
                        // order_name sorts by receiptname and order_status by printstatus;
                        // matching ignores case and keys are added in list order.
                        if (customSort.Key.Equals("order_name", StringComparison.OrdinalIgnoreCase))
                        {
                            receiptsCountQ.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("receiptname", customSort.Value));
                            receiptsQ.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("receiptname", customSort.Value));
                            isSortApplied = true;
                        }
                        else if (customSort.Key.Equals("order_status", StringComparison.OrdinalIgnoreCase))
                        {
                            receiptsCountQ.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("printstatus", customSort.Value));
                            receiptsQ.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("printstatus", customSort.Value));
                            isSortApplied = true;
                        }                        
                    }
                }
                // Without a recognized key, orders come by descending nr.
                if (!isSortApplied)
                {
                    receiptsCountQ
                        .OrderBy(r => r.nr)
                        .Desc()
                        ;
                    receiptsQ
                        .OrderBy(r => r.nr)
                        .Desc()
                        ;
                }

                // Skip and Take on the id subquery select the page; for pageIdx 3 and pageSize 10
                // that is ids 31 to 40.
                receiptsCountQ
                    .Skip(pageIdx * pageSize)
                    .Take(pageSize);

                // Restricts the outer query to that page of ids.
                receiptsQ
                    .WithSubquery
                    .WhereProperty(r => r.id)
                    .In(receiptsCountQ);
                #endregion
                var receipts = receiptsQ.List();

                #region Compose the result

                var result = new List<Orders_Api>(receipts.Count);
                foreach (var receipt in receipts)
                {
                    var v = new Orders_Api();
                    v.receipt_id = receipt.id;

                    v.order_id = receipt.id;
                    // A missing nr or finalizednr becomes 0.
                    v.order_nr = receipt.nr.GetValueOrDefault();
                    var selectedOrderPrintNr = receipt.finalizednr.GetValueOrDefault();
                    v.order_print_nr = selectedOrderPrintNr;
                    v.order_status = receipt.status;
                    // order_status holds the raw status number and order_status_name the text of
                    // statusEnum.
                    v.order_status_name = receipt.statusEnum.ToString();
                    v.order_name = receipt.descr;

                    result.Add(v);
                }

                OnApiLog($"Out: {rrApiAuth.GetText()}: orders={result.Count}");
                return WriteJsonResponse(result);
                #endregion
            }
                , typeof(ApiPosServer)
                , useNoCascadeFactory: false
                , isolationLevel: IsolationLevel.ReadUncommitted
                , exceptionBody: (ex) =>
                {
                    OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}");
                    return WriteJsonResponse<IList<Orders_Api>>(null);
                });
        }

        /// <summary>
        /// Returns the sales of one cash-up per article group, adding a row for items whose article
        /// has no group; the whole grouped list is loaded and then paged in memory.
        /// </summary>
        public Stream GetGroupsSummary(Guid eodId, Guid cashupId, int pageIdx, int pageSize, string sort)
        {
            RR rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.MobileReports, ApiEndpoints.GetGroupsSummary);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<IList<Group_ItemSales_Api>>(null); };

            return new DbScope().RunBodyTransaction((dbScope) =>
            {
                #region Normalize Params
                cashupId = GetNVL_Cashup_Guid(dbScope, cashupId, eodId);
                #endregion

                #region Special Items
                // Detached list of article ids whose items are left out of the sums;
                // specialItemArticleQ is the same query object under a second name.
                var specialItemFoodItemIdQ = DbScope.DetachedQueryOver<Articles>()
                    .Where(fi => fi.id == Guid.Empty)
                    .Select(fi => fi.id)
                    ;
                var specialItemArticleQ = specialItemFoodItemIdQ
                    ;
                #endregion

                #region Receipts Query
                Articles ri_Article = null;
                // Ids of the cash-up's finished purchase and refund receipts; balance payments are
                // not counted in item sales.
                var receiptsQ = DbScope.DetachedQueryOver<Receipts>()
                    .Where(r => (r.type == (int)Receipts.ReceiptType.Purchase || r.type == (int)Receipts.ReceiptType.Refund))
                    .Where(r => r.status == (int)Receipts.ReceiptStatus.Finished)
                    .Where(r => r.cashup.id == cashupId)
                    .Where(r => r.nr != null)//to exclude "cancelled" in database
                    .Select(r => r.id)
                ;
                // Active items of those receipts, left-joined to their article so that articles
                // without a group reach the sums with a null group id.
                var receiptsItemsQ = dbScope.QueryOver<RItems>()
                    .Where(ri => ri.status == (int)RItems.RItemStatus.Active)
                    .WithSubquery.WhereProperty(x => x.receipt.id).In(receiptsQ)                    
                    .WithSubquery.WhereProperty(x => x.article.id).NotIn(specialItemArticleQ)
                    .JoinAlias(ri => ri.article, () => ri_Article, NHibernate.SqlCommand.JoinType.LeftOuterJoin)
                ;
                Group_ItemSales_Api dummyG = null;
                // Groups by the article's group id and name, summing quantity and gross amount.
                // SelectList sets the projection on the criteria receiptsItemsQ also uses, which
                // is why the unassigned query below clears orders on receiptsItemsQ before reusing
                // it.
                var receiptsItemsGrpQ = receiptsItemsQ
                    .SelectList(select => select
                       .SelectGroup(ri => ri_Article.group.id).WithAlias(() => dummyG.group_id)
                       .Select(Projections.Group<RItems>(ri => ri_Article.group.name).WithAlias(() => dummyG.group_name))
                       .SelectSum(ri => ri.total_qty).WithAlias(() => dummyG.group_qty)
                       .SelectSum(ri => ri.total_brutto).WithAlias(() => dummyG.group_amount)
                    )
                    .TransformUsing(NHibernate.Transform.Transformers.AliasToBean<Group_ItemSales_Api>());

                bool sortIsApplied = false;
                var customSortList = GetCustomSortValues(sort);
                if (!LinqHelper.IsNOE(customSortList))
                {
                    foreach (var customSort in customSortList)
                    {
                        // Only group_name is used, mapped to the property name; the loop stops at
                        // the first match.
                        if (customSort.Key.Equals("group_name", StringComparison.OrdinalIgnoreCase))
                        {
                            receiptsItemsGrpQ.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("name", customSort.Value));
                            sortIsApplied = true;
                            break;
                        }
                    }
                }
                if (!sortIsApplied)
                {
                    // Default is ascending by group id.
                    receiptsItemsGrpQ.OrderBy(() => ri_Article.group.id).Asc();
                }
                #endregion

                // Loads every group row of the cash-up; paging is done on this list below.
                var receiptsG = receiptsItemsGrpQ.List<Group_ItemSales_Api>();

                #region Compose the result
                #region fetch unassigned groups
                Group_ItemSales_Api unassignedG = null;
                bool unassignedGrpStayEmpty = false;
                Group_ItemSales_Api receiptsItemsGrp_unassignedQ = null;
                // A row with a null group id means the grouped query already produced the
                // unassigned group.
                foreach (var rg in receiptsG)
                {
                    if (rg.group_id == null) { unassignedG = rg; break; }
                }
                if (unassignedG == null)
                {
                    // Orders added for the grouped query are cleared, since the reuse swaps in an
                    // ungrouped projection that has no group column to order by.
                    receiptsItemsQ.UnderlyingCriteria.ClearOrders();
                    var emptyGuid = Guid.Empty;
                    // Adds a null-group filter and replaces the projection: a constant empty Guid
                    // as group_id, the text No group assigned as name, and sums over the matching
                    // items, giving one row.
                    var receiptsItemsQ_unassigned = receiptsItemsQ
                        .Where(ri => ri_Article.group.id == null)//fetch unassigned id
                        .SelectList(select =>
                        {
                            return select
                            .Select(NHibernate.Criterion.Projections.Cast(NHibernate.NHibernateUtil.Guid, NHibernate.Criterion.Projections.Constant(emptyGuid))).WithAlias(() => dummyG.group_id)
                            .Select(NHibernate.Criterion.Projections.Cast(NHibernate.NHibernateUtil.String, NHibernate.Criterion.Projections.Constant("No group assigned"))).WithAlias(() => dummyG.group_name)
                            .SelectSum(ri => ri.total_qty).WithAlias(() => dummyG.group_qty)
                            .SelectSum(ri => ri.total_brutto).WithAlias(() => dummyG.group_amount);
                        })
                        .TransformUsing(NHibernate.Transform.Transformers.AliasToBean<Group_ItemSales_Api>())
                        ;
                    receiptsItemsGrp_unassignedQ = receiptsItemsQ_unassigned.SingleOrDefault<Group_ItemSales_Api>();
                    // Zero quantity together with zero amount marks the computed row as empty, so
                    // it is not shown.
                    if (receiptsItemsGrp_unassignedQ.group_qty == 0
                        && receiptsItemsGrp_unassignedQ.group_amount == 0)
                    {
                        unassignedGrpStayEmpty = true;
                    }
                }

                // Whenever an unassigned row is in the list, one less row is taken per page.
                // Example: pageSize 10 with an unassigned row gives totalTake 9, so pageIdx 2
                // starts at 18 and returns the 19th to 27th rows.
                int totalTake = pageSize;
                // The start is set once the number of rows per page is known, and it is then
                // clamped at 0.
                int start;
                if (unassignedG == null)
                {
                    if (receiptsItemsGrp_unassignedQ != null && !unassignedGrpStayEmpty)//time to flush it
                    {
                        // A non-empty computed row is appended at the end of the list and from
                        // then on counts as the unassigned row.
                        receiptsG.Add(receiptsItemsGrp_unassignedQ);
                        unassignedG = receiptsItemsGrp_unassignedQ;
                        totalTake--;
                    }
                }
                else { totalTake--; }
                start = pageIdx * totalTake;
                if (start < 0) { start = 0; }
                // Pages in memory; with pageSize 0 and an unassigned row totalTake is -1, and LINQ
                // Take with a count below 1 returns no rows.
                var result = receiptsG.Skip(start).Take(totalTake).ToList();
                var unassignedGrpIdx = result.IndexOf(unassignedG);
                // When the unassigned row is in the page but not first, it is removed and then
                // inserted again at its former index, or appended if that index lies past the
                // shortened list.
                if (unassignedGrpIdx > 0)
                {
                    result.Remove(unassignedG);
                    if (unassignedGrpIdx > result.Count)
                    {
                        result.Add(unassignedG);
                    }
                    else
                    {
                        result.Insert(unassignedGrpIdx, unassignedG);
                    }
                }
                #endregion
                // Logs the row count of the returned page.
                OnApiLog($"Out: {rrApiAuth.GetText()}: groupss={result.Count}");
                return WriteJsonResponse(result);
                #endregion
            }
                , typeof(ApiPosServer)
                , useNoCascadeFactory: false
                , isolationLevel: IsolationLevel.ReadUncommitted
                , exceptionBody: (ex) =>
                {
                    OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}");
                    return WriteJsonResponse<IList<Group_ItemSales_Api>>(null);
                });
        }

        /// <summary>
        /// Returns the sales per article of one group within a cash-up; an empty groupId selects
        /// items whose article has no group, the same empty Guid that GetGroupsSummary puts on its
        /// computed unassigned row.
        /// </summary>
        public Stream GetItemsSummary(Guid eodId, Guid cashupId, Guid groupId, int pageIdx, int pageSize, string sort)
        {
            RR rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.MobileReports, ApiEndpoints.GetItemsSummary);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<IList<Article_ItemSales_Api>>(null); };

            return new DbScope().RunBodyTransaction((dbScope) =>
            {
                #region Normalize Params
                cashupId = GetNVL_Cashup_Guid(dbScope, cashupId, eodId);
                #endregion

                #region Special Items
                // Same exclusion list of article ids as in GetGroupsSummary.
                var specialItemFoodItemIdQ = DbScope.DetachedQueryOver<Articles>()
                    .Where(fi => fi.id == Guid.Empty)
                    .Select(fi => fi.id)
                ;
                #endregion

                #region Receipts Query
                Articles ri_Article = null;
                // Same receipt selection as the groups summary: finished purchases and refunds of
                // the cash-up that have an nr.
                var receiptsQ = DbScope.DetachedQueryOver<Receipts>()
                    .Where(r => (r.type == (int)Receipts.ReceiptType.Purchase || r.type == (int)Receipts.ReceiptType.Refund))
                    .Where(r => r.status == (int)Receipts.ReceiptStatus.Finished)
                    .Where(r => r.cashup.id == cashupId)
                    .Where(r => r.nr != null)//to exclude "cancelled" in database
                    .Select(r => r.id)
                ;
                var receiptsItemsQ = dbScope.QueryOver<RItems>()
                    .Where(ri => ri.status == (int)RItems.RItemStatus.Active)
                    .WithSubquery.WhereProperty(x => x.receipt.id).In(receiptsQ)
                    .JoinAlias(ri => ri.article, () => ri_Article, NHibernate.SqlCommand.JoinType.LeftOuterJoin)
                ;
                // Where adds the group condition to receiptsItemsQ itself, so its return value
                // need not be kept.
                if (groupId == Guid.Empty)
                {
                    receiptsItemsQ.Where(ri => ri_Article.group.id == null);
                }
                else
                {
                    receiptsItemsQ.Where(ri => ri_Article.group.id == groupId);
                }
                // Items whose article is in the exclusion list are left out.
                receiptsItemsQ
                    .WithSubquery.WhereProperty(ri => ri_Article.id).NotIn(specialItemFoodItemIdQ)
                ;

                Article_ItemSales_Api dummyA = null;
                // One row per article: grouped by article id and name, summing quantity and gross
                // amount.
                var receiptsItemsArtQ = receiptsItemsQ
                    .SelectList(select => select
                       .SelectGroup(ri => ri.article.id).WithAlias(() => dummyA.article_id)
                       .Select(Projections.Group<RItems>(ri => ri_Article.name).WithAlias(() => dummyA.article_name))
                       .SelectSum(ri => ri.total_qty).WithAlias(() => dummyA.article_qty)
                       .SelectSum(ri => ri.total_brutto).WithAlias(() => dummyA.article_amount)
                    )
                    .TransformUsing(NHibernate.Transform.Transformers.AliasToBean<Article_ItemSales_Api>());

                bool sortIsApplied = false;
                var customSortList = GetCustomSortValues(sort);
                if (!LinqHelper.IsNOE(customSortList))
                {
                    foreach (var customSort in customSortList)
                    {
                        if (customSort.Key.Equals("article_name", StringComparison.OrdinalIgnoreCase))
                        {
                            // article_name sorts by the property description; only the first
                            // matching key is used.
                            receiptsItemsArtQ.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("description", customSort.Value));
                            sortIsApplied = true;
                            break;
                        }
                    }
                }
                if (!sortIsApplied)
                {
                    // Default is ascending by article id.
                    receiptsItemsArtQ.OrderBy(ri => ri.article.id).Asc();
                }
                #endregion

                var receiptsA = receiptsItemsArtQ.List<Article_ItemSales_Api>();

                #region Compose the result
                // Every row of the query is returned, in the query's order.
                var result = new List<Article_ItemSales_Api>();
                foreach (var row in receiptsA)
                {
                    result.Add(row);
                }
                #endregion
                OnApiLog($"Out: {rrApiAuth.GetText()}: groupss={result.Count}");
                return WriteJsonResponse(result);
            }
                , typeof(ApiPosServer)
                , useNoCascadeFactory: false
                , isolationLevel: IsolationLevel.ReadUncommitted
                , exceptionBody: (ex) =>
                {
                    OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}");
                    return WriteJsonResponse<IList<Article_ItemSales_Api>>(null);
                });
        }

        /// <summary>
        /// Chooses the cash-up a report works on. A non-empty cashupId is returned as is, and so is
        /// an empty one when eodId is empty too.
        /// </summary>
        private static Guid GetNVL_Cashup_Guid(DbScope dbScope, Guid cashupId, Guid eodId)
        {
            // No cash-up given: the cash-up of the end of day's last finished receipt.
            if (cashupId != Guid.Empty || eodId == Guid.Empty) return cashupId;
            // Load returns a proxy, and reading nr loads the end of day, which fails for an
            // unknown eodId; receipts are then matched by that number through eodnr, not by the
            // end of day's id.
            int eodNr = dbScope.Load<Eods>(eodId).nr;
            // Among that end of day's receipts that have a cash-up, the one with the latest
            // finalized time decides; if none match, SingleOrDefault returns the default Guid.
            return dbScope.QueryOver<Receipts>().Where(r => r.eodnr == eodNr && r.cashup != null)
                .OrderBy(r => r.finalized).Desc.Select(r => r.cashup.id).Take(1).SingleOrDefault<Guid>();
        }
    }
}
