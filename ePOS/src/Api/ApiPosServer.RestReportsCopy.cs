/*
 * Serves several endpoints of the POS API: one stores Uber Eats opening hours in the app settings,
 * one lists end-of-day records through a shared paging helper, and the rest build mobile report
 * lists (end-of-day sales summaries, users, voided items, online orders, group sales and item
 * sales). Every endpoint follows the same path: check the caller's access level, open a persister
 * scope, query, map entities to API DTOs, log, and write JSON. A failed access check or any
 * exception ends in an early response (the auth result, an error object or a null payload) instead
 * of a thrown error. The mobile list endpoints share one sort-and-page convention:
 * GetCustomSortValues turns the sort string into key and direction pairs, each recognised key
 * re-sorts the list, and Skip/Take then cuts the page.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using DataDb.Api;
using NHibernate.Type;
using NHibernate.Transform;
using NHibernate.Criterion;
using JalsaLix.ApiContracts;
using JalsaLix.ApiContracts.OnlineOrder;
using NHibernate;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using static StandardDataDb.Api.ApiUberEats;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        /// <summary>
        /// Replaces the stored Uber Eats availability with the days and periods in the request
        /// body, then answers with MapUberEatsHours, so the caller sees the stored form rather than
        /// its own input.
        /// </summary>
        public Stream G_UberEats_Hours_GetPut_PUT()
        {
            // Writing hours needs the WritePricesAll level; on failure the auth result itself is
            // serialized as the response.
            var rrApiAuth = ApiAuthAccess(StandardDataDb.Entities.Users.WebService_SecurLevels.WritePricesAll);
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse(rrApiAuth);

            try
            {
                // A missing or unreadable body gives null here and is answered with an error
                // object before any database scope is opened.
                var request = ReadJsonRequest<UberEatsHours_Api>();
                if (request == null)
                    return WriteJsonResponse(new EntityResult_Api<UberEatsHours_Api> { IsError = true, Message = "Missing request body." });

                using (var dbScope = _persister.OpenReadWriteScope())
                {
                    var list = new List<MenuServiceAvailability>();

                    // The loop runs over _ueDays, not over the request, so the order and set of
                    // stored days follow that collection; a request day whose day_of_week is not
                    // in it is dropped.
                    foreach (var (dow, _) in _ueDays)
                    {
                        // If the request repeats a day_of_week, only the first entry is used.
                        var day = request?.days?.FirstOrDefault(d => d.day_of_week == dow);
                        // Null period entries are filtered out, so a day whose periods are all
                        // null counts as having none.
                        var periods = day?.periods?.Where(p => p != null).ToList();

                        // A day with no periods gets no MenuServiceAvailability at all; it is left
                        // out of the list instead of being stored with an empty period list.
                        if (periods == null || periods.Count == 0)
                            continue; // no availability rules for this day

                        var msa = new MenuServiceAvailability(dow);
                        foreach (var p in periods)
                        {
                            // Start and end go through NormalizeHhmm with whole-day bounds
                            // ("00:00" for start, "23:59" for end) as the second argument, so the
                            // stored strings are whatever that helper returns, not the raw request
                            // text.
                            msa.time_periods.Add(new MenuTimePeriod
                            {
                                start_time = NormalizeHhmm(p.start_time, "00:00"),
                                end_time = NormalizeHhmm(p.end_time, "23:59")
                            });
                        }
                        list.Add(msa);
                    }

                    // The whole setting is overwritten. For example, a request with Monday holding
                    // two periods and Tuesday holding none stores one entry (Monday with two
                    // periods), and an empty days list stores an empty list.
                    AppSetts.UberEats_Menu_Availability = list;
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: set Uber Eats hours ({list.Count} day(s)) by user {CurrentUser?.UserId}");


                    // Echo back what we accepted (normalized)
                    return WriteJsonResponse(new EntityResult_Api<UberEatsHours_Api> { Item = MapUberEatsHours() });
                }
            }
            catch (Exception ex)
            {
                // The exception is logged in full, but the caller only receives the generic "Save
                // failed." message.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<UberEatsHours_Api> { IsError = true, Message = "Save failed." });
            }
        }

        /// <summary>
        /// Returns a paged list of end-of-day records whose type is 0, with optional number search,
        /// sorting and paging done by EntityListHelper.RunList.
        /// </summary>
        public Stream POS_Eods_ListV1_GET(EntityListRequest_Api req)
        {
            var rrApiAuth = ApiAuthAccess(Users.WebService_SecurLevels.ReadReports);
            // Unlike the hours endpoint, a failed access check here answers with a null paged
            // result, not with the auth result.
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse((JalsaLix.ApiContracts.PagedResult_Api<JalsaLix.ApiContracts.Eod_Api>)null);

            try
            {
                // With no sort column the list is sorted by eod_ended. Descending is the inverse
                // of SortAscending, so a request that leaves SortAscending false gets newest
                // first.
                var sort = req.SortColumn ?? "eod_ended";
                var desc = !req.SortAscending;

                using (var dbScope = _persister.OpenReadScope())
                {
                    // RunList applies the filter, sort and paging and maps each entity with
                    // MapToApi; a requested page size above 1000 is passed with that maximum for
                    // the helper to enforce.
                    var res = EntityListHelper.RunList<
                        StandardDataDb.Entities.Eods,
                        JalsaLix.ApiContracts.Eod_Api
                    >(
                        dbScope: dbScope,
                        filter: q =>
                        {
                            // Only type 0 records are listed, the same filter the mobile
                            // end-of-day report uses.
                            q.Where(e => e.type == 0);

                            // Search only filters when it parses as an integer, then as an exact
                            // match on nr. For example "42" keeps only record 42, while "abc" or
                            // an empty search leaves every type 0 record in the result.
                            if (int.TryParse(req.Search, out var nr))  // search by number
                                q.Where(e => e.nr == nr);
                        },
                        sort: sort,
                        sortDesc: desc,
                        pageIndex: req.PageIndex,
                        pageSize: req.PageSize,
                        maxPageSize: 1000,
                        map: e => e.MapToApi()
                    );

                    // Logs the number of items on this page against the total count across all
                    // pages.
                    OnApiLog($@"Out: {RRHelper.GetText(rrApiAuth)}: eods={res.Items.Count}/{res.TotalCount}");
                    return WriteJsonResponse(res);
                }
            }
            catch (Exception ex)
            {
                OnApiLogEx($@"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse((JalsaLix.ApiContracts.PagedResult_Api<JalsaLix.ApiContracts.Eod_Api>)null);
            }
        }

        //   Server side endpoints for retrieving 'Mobile Reports'

        public Stream MobileApp_Reports_Eods_GetV1_POST(int pageIdx, int pageSize, string sort)
        {
            // Builds one sales summary per end-of-day record for the mobile app: the records are
            // paged in the database, then receipt totals for just that page are summed in a second
            // grouped query.
            var rrApiAuth = ApiAuthAccess(Users.WebService_SecurLevels.ReadReports);
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Eods_Api>)null);

            try
            {
                // A page size of 0 becomes 5 here, so unlike the other mobile endpoints zero never
                // means the whole list. For example pageIdx 2 with pageSize 0 skips 10 records and
                // takes 5.
                if (pageSize == 0) pageSize = 5;
                using (IDbScope dbScope = _persister.OpenReadScope())
                {
                    IQueryOver<StandardDataDb.Entities.Eods, StandardDataDb.Entities.Eods> eodsQuery =
                        dbScope.QueryOver<StandardDataDb.Entities.Eods>()
                            .Where(e => e.type == 0);

                    // Tracks whether any sort key was recognised; if none was, the default order
                    // below is applied.
                    bool canSortEods = false;
                    StandardDataDb.Entities.Clockins As_clockin = null; // Never used! Just for Linq-to-NHQL
                    // Unrecognised keys are ignored. Each recognised one adds an SQL ORDER BY
                    // term, so unlike the in-memory sorts in the other endpoints, several keys
                    // combine as primary and secondary orders in the order given.
                    List<KeyValuePair<String, Boolean>> customSortValues = GetCustomSortValues(sort);
                    if(!customSortValues.IsNOE())foreach (KeyValuePair<string, bool> pair in customSortValues)
                    {
                        if (pair.Key.Equals("eod_nr", StringComparison.OrdinalIgnoreCase))
                        {
                            // The Order is added on the underlying criteria with the mapped
                            // property name, and pair.Value is NHibernate's ascending flag, so
                            // true means ascending.
                            eodsQuery.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("nr", pair.Value));
                            canSortEods = true;
                        }
                        else if (pair.Key.Equals("eod_started", StringComparison.OrdinalIgnoreCase))
                        {
                            eodsQuery.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("started", pair.Value));
                            canSortEods = true;
                        }
                        else if (pair.Key.Equals("eod_ended", StringComparison.OrdinalIgnoreCase))
                        {
                            eodsQuery.UnderlyingCriteria.AddOrder(new NHibernate.Criterion.Order("ended", pair.Value));
                            canSortEods = true;
                        }
                    }
                    if (!canSortEods) eodsQuery.OrderBy(e => e.nr).Desc(); // Default order, last EOD first

                    // Paging happens in the database, after the ordering, so each page is a stable
                    // slice of the sorted records.
                    IList<StandardDataDb.Entities.Eods> eodsResult = eodsQuery.Skip(pageIdx * pageSize).Take(pageSize).List();
                    // An empty page, including a page index past the end, is answered with null
                    // rather than an empty list.
                    if (eodsResult.IsNOE()) return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Eods_Api>)null);

                    // Only receipts of type 0 or 1 with status 255 or 0 enter the totals.
                    IQueryOver<StandardDataDb.Entities.Receipts, StandardDataDb.Entities.Receipts> receiptsQuery =
                        dbScope.QueryOver<StandardDataDb.Entities.Receipts>()
                        .Where(r => ((r.type == 0 || r.type == 1) // Should be sales or refunds
                        && (r.status == 255 || r.status == 0))); // Should be closed
                    // Receipts reach their end-of-day record through their clockin, so the join
                    // alias is needed both for the filter and for grouping by the record's id.
                    receiptsQuery.JoinAlias(r => r.clockin, () => As_clockin);
                    // Restricts receipts to the records on the current page, so totals are
                    // computed only for the rows that will be returned.
                    receiptsQuery.WhereRestrictionOn(r => As_clockin.eod).IsIn(eodsResult.ToList());

                    JalsaLix.ApiContracts.MobileReports.Eods_Api dummyEnt = null; // Just for Linq-to-NHQL
                    // Groups by end-of-day id and fills Eods_Api through AliasToBean. The brutto
                    // and netto sums cover every matched receipt, while the three SQL CASE sums
                    // count only receipts with status 255. Those fragments use the C# property
                    // names as column names, so renaming a property or column changes the SQL.
                    IList<JalsaLix.ApiContracts.MobileReports.Eods_Api> salesPerEodResult = receiptsQuery
                        .Select(
                            Projections.Group<StandardDataDb.Entities.Receipts>(r => As_clockin.eod.id).WithAlias(() => dummyEnt.eod_id),
                            Projections.Sum<StandardDataDb.Entities.Receipts>(r => r.total_brutto).WithAlias(() => dummyEnt.total_brutto),
                            Projections.Sum<StandardDataDb.Entities.Receipts>(r => r.total_netto).WithAlias(() => dummyEnt.total_netto),
                            Projections.SqlProjection($"sum(CASE WHEN {nameof(StandardDataDb.Entities.Receipts.status)}={255} THEN {nameof(StandardDataDb.Entities.Receipts.total_brutto)} ELSE 0 END) as sales_closedBruttoXYZ", new[] { "sales_closedBruttoXYZ" }, new IType[] { NHibernateUtil.Decimal }).WithAlias(() => dummyEnt.total_brutto_closed),
                            Projections.SqlProjection($"sum(CASE WHEN {nameof(StandardDataDb.Entities.Receipts.status)}={255} THEN {nameof(StandardDataDb.Entities.Receipts.total_netto)} ELSE 0 END) as sales_closedNettoXYZ", new[] { "sales_closedNettoXYZ" }, new IType[] { NHibernateUtil.Decimal }).WithAlias(() => dummyEnt.total_netto_closed),
                            Projections.Sum<StandardDataDb.Entities.Receipts>(r => r.guestsqty).WithAlias(() => dummyEnt.total_guest_qty),
                            Projections.SqlProjection($"sum(CASE WHEN {nameof(StandardDataDb.Entities.Receipts.status)}={255} THEN {nameof(StandardDataDb.Entities.Receipts.guestsqty)} ELSE 0 END) as guestqty_closedXYZ", new[] { "guestqty_closedXYZ" }, new IType[] { NHibernateUtil.Int32 }).WithAlias(() => dummyEnt.total_guest_qty_closed),
                            Projections.Count<StandardDataDb.Entities.Receipts>(r => r.id).WithAlias(() => dummyEnt.total_receipts_qty)
                        )
                        .TransformUsing(Transformers.AliasToBean<JalsaLix.ApiContracts.MobileReports.Eods_Api>())
                        .List<JalsaLix.ApiContracts.MobileReports.Eods_Api>();

                    Boolean useNetFigures = AppSetts.MobileApp_SalesSummaryReport_UseNetFigures;
                    List<JalsaLix.ApiContracts.MobileReports.Eods_Api> resultDtos = new List<JalsaLix.ApiContracts.MobileReports.Eods_Api>(eodsResult.Count);
                    foreach (StandardDataDb.Entities.Eods eod in eodsResult)
                    {
                        // A record with no matching receipts has no grouped row; it gets a fresh
                        // DTO whose totals stay at their defaults, so it still appears in the
                        // list.
                        JalsaLix.ApiContracts.MobileReports.Eods_Api salesPerEod = salesPerEodResult?.FirstOrDefault(s => s.eod_id == eod.id);
                        if (salesPerEod == null) salesPerEod = new JalsaLix.ApiContracts.MobileReports.Eods_Api { eod_id = eod.id };

                        salesPerEod.eod_nr = eod.nr;
                        // A record with no end time is reported as open, any other as closed.
                        salesPerEod.eod_status = (eod.ended == null ? "open" : "closed");
                        salesPerEod.eod_started = DateHelper.UtcToUnixTime(eod.started);
                        salesPerEod.eod_ended = DateHelper.UtcToUnixTime(eod.ended);

                        // With net figures switched on, the gross fields are overwritten with the
                        // net sums, so clients reading the gross fields see net values; the net
                        // fields themselves are unchanged.
                        if(useNetFigures)
                        {
                            salesPerEod.total_brutto = salesPerEod.total_netto;
                            salesPerEod.total_brutto_closed = salesPerEod.total_netto_closed;
                        }
                        
                        // Results keep the order of the paged records, not the order of the
                        // grouped query.
                        resultDtos.Add(salesPerEod);
                    }

                    OnApiLog($@"Out: {RRHelper.GetText(rrApiAuth)}: eods={resultDtos.Count}");
                    return WriteJsonResponse(resultDtos);
                }
            }
            catch (Exception ex)
            {
                OnApiLogEx($@"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Eods_Api>)null);
            }
        }

        /// <summary>
        /// Lists the users returned for an end-of-day record or cash-up, collapsed to one entry per
        /// user id, sorted and paged in memory.
        /// </summary>
        public Stream MobileApp_Reports_Users_GetV1_POST(int pageIdx, int pageSize, string sort, System.Guid eodId, System.Guid cashupId)
        {
            var rrApiAuth = ApiAuthAccess(Users.WebService_SecurLevels.ReadReports);
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Users_Api>)null);

            try
            {
                using (IDbScope dbScope = _persister.OpenReadScope())
                {
                    IList<StandardDataDb.Entities.Users> result = dbScope.GetUsers4Mobile_Query(eodId, cashupId).List();
                    if (result.IsNOE()) return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Users_Api>)null);

                    List<JalsaLix.ApiContracts.MobileReports.Users_Api> resultDtos = new List<JalsaLix.ApiContracts.MobileReports.Users_Api>(result.Count);
                    foreach (StandardDataDb.Entities.Users user in result)
                    {
                        // A user id already in the list is skipped, so a user returned more than
                        // once by the query still appears once.
                        JalsaLix.ApiContracts.MobileReports.Users_Api uSum = resultDtos.FirstOrDefault(u => u.user_id == user.id);
                        if (uSum == null)
                        {
                            // The name and surname are joined with "+" and the markers then turn
                            // into spaces. For example Ann with a null surname gives "Ann+", then
                            // "Ann " and finally "Ann"; a null name with surname Lee gives "Lee";
                            // both null give an empty string. A "+" inside a real name also
                            // becomes a space.
                            uSum = new JalsaLix.ApiContracts.MobileReports.Users_Api { user_id = user.id, user_nr = user.nr, user_name = $@"{user.name}+{user.surname}".Replace("++", "+").Replace("+", " ").Trim() };
                            resultDtos.Add(uSum);
                        }
                    }

                    // sorted points at the same list as resultDtos, so Sort reorders that list in
                    // place.
                    List<JalsaLix.ApiContracts.MobileReports.Users_Api> sorted = resultDtos;
                    List<KeyValuePair<string, bool>> customSortValues = GetCustomSortValues(sort);
                    if(!customSortValues.IsNOE())foreach (KeyValuePair<string, bool> pair in customSortValues)
                    {
                        // Only user_name is a recognised key here. List.Sort is not stable, so
                        // when keys repeat, the last one decides the order.
                        if (pair.Key.EqualsIgnoreAll("user_name")) sorted.Sort(new UserComparer_Mobile(pair.Value));
                    }
                    // Paging happens after sorting. When both page index and page size are 0 the
                    // whole list is returned; pageIdx 1 with pageSize 10 returns entries 10 to 19,
                    // and a size of 0 with a non-zero index returns an empty list.
                    if (!sorted.IsNOE() && !(pageIdx == 0 && pageSize == 0)) sorted = sorted.Skip(pageIdx * pageSize).Take(pageSize).ToList();

                    OnApiLog($@"Out: {RRHelper.GetText(rrApiAuth)}: users={sorted.Count}");
                    return WriteJsonResponse(sorted);
                }
            }
            catch (Exception ex)
            {
                OnApiLogEx($@"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Users_Api>)null);
            }
        }

        /// <summary>
        /// Lists voided items for an end-of-day record or cash-up with quantity, user, reason,
        /// vat-exclusive value and time, sorted and paged in memory.
        /// </summary>
        public Stream MobileApp_Reports_VoidsitemsV1_GET(int pageIdx, int pageSize, string sort, System.Guid eodId, System.Guid cashupId)
        {
            var rrApiAuth = ApiAuthAccess(Users.WebService_SecurLevels.ReadReports);
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.VoidItems_Api>)null);

            try
            {
                using (IDbScope dbScope = _persister.OpenReadScope())
                {
                    IList<StandardDataDb.Entities.VoidItems> result = dbScope.GetVoidItems4Mobile_Query(eodId, cashupId).List();
                    if (result.IsNOE()) return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.VoidItems_Api>)null);

                    List<JalsaLix.ApiContracts.MobileReports.VoidItems_Api> resultDtos = new List<JalsaLix.ApiContracts.MobileReports.VoidItems_Api>(result.Count);
                    foreach (StandardDataDb.Entities.VoidItems voidedItem in result)
                    {
                        JalsaLix.ApiContracts.MobileReports.VoidItems_Api vItem = new JalsaLix.ApiContracts.MobileReports.VoidItems_Api { voidItemTxt = voidedItem.item };

                        vItem.qty = voidedItem.qty;
                        // A void with no creating user or no reason leaves those DTO fields at
                        // their defaults instead of failing.
                        if (voidedItem.createdby != null)
                        {
                            vItem.user_id = voidedItem.createdby.id;
                            vItem.user_nr = voidedItem.createdby.nr;
                            vItem.user_name = voidedItem.createdby.userdisp;
                        }
                        if (voidedItem.voidreason != null)
                        {
                            vItem.voidreason_id = voidedItem.voidreason.id;
                            vItem.voidreason_nr = voidedItem.voidreason.nr;
                            vItem.voidreason_txt = voidedItem.voidreason.name;
                        }
                        // The reported price is the vat-exclusive value of the void.
                        vItem.price = voidedItem.vatexclusivevalue;
                        vItem.timestamp = DateHelper.UtcToUnixTime(voidedItem.createdon);

                        resultDtos.Add(vItem);
                    }

                    List<JalsaLix.ApiContracts.MobileReports.VoidItems_Api> sorted = resultDtos;
                    List<KeyValuePair<String, Boolean>> customSortValues = GetCustomSortValues(sort);
                    if(!customSortValues.IsNOE())foreach (KeyValuePair<string, bool> pair in customSortValues)
                    {
                        // Three sort keys are recognised. Each re-sorts the whole list with an
                        // unstable sort, so the last recognised key sets the final order and
                        // earlier keys are not kept as tie-breakers.
                        if (pair.Key.EqualsIgnoreAll("void_user_name")) sorted.Sort(new VoidItemUserComparer_Mobile(pair.Value));
                        else if (pair.Key.EqualsIgnoreAll("void_reason")) sorted.Sort(new VoidItemReasonComparer_Mobile(pair.Value));
                        else if (pair.Key.EqualsIgnoreAll("void_timestamp")) sorted.Sort(new VoidItemTimestampComparer_Mobile(pair.Value));
                    }
                    if (!sorted.IsNOE() && !(pageIdx == 0 && pageSize == 0)) sorted = sorted.Skip(pageIdx * pageSize).Take(pageSize).ToList();

                    OnApiLog($@"Out: {RRHelper.GetText(rrApiAuth)}: voids={sorted.Count}");
                    return WriteJsonResponse(sorted);
                }
            }
            catch (Exception ex)
            {
                OnApiLogEx($@"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.VoidItems_Api>)null);
            }
        }

        /// <summary>
        /// Lists online orders selected by mode and by end-of-day record or cash-up, with customer
        /// details, total price and item-level reductions, sorted and paged in memory.
        /// </summary>
        public Stream MobileApp_Reports_Orders_GetV1_POST(int pageIdx, int pageSize, string sort, string mode, System.Guid eodId, System.Guid cashupId)
        {
            var rrApiAuth = ApiAuthAccess(Users.WebService_SecurLevels.ReadReports);
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Orders_Api>)null);

            try
            {
                using (IDbScope dbScope = _persister.OpenReadScope())
                {
                    // The mode string is passed straight to the query builder; this method does
                    // not check it.
                    IList<StandardDataDb.Entities.Onlineorders> result = dbScope.GetOrders4Mobile_Query(mode, eodId, cashupId).List();
                    if (result.IsNOE()) return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Orders_Api>)null);

                    List<JalsaLix.ApiContracts.MobileReports.Orders_Api> resultDtos = new List<JalsaLix.ApiContracts.MobileReports.Orders_Api>(result.Count);
                    foreach (StandardDataDb.Entities.Onlineorders order in result)
                    {
                        JalsaLix.ApiContracts.MobileReports.Orders_Api oSum = new JalsaLix.ApiContracts.MobileReports.Orders_Api { order_id = order.id };

                        oSum.order_id = order.id;
                        oSum.order_nr = order.received_nr;
                        oSum.order_source = order.receivedby.name;
                        oSum.order_status = EnumExt.ToText(order.status);
                        oSum.order_timestamp = DateHelper.UtcToUnixTime(order.received_on);
                        // The receiving user may be null, in which case the three user fields stay
                        // null.
                        oSum.order_user_id = order.received_by?.id;
                        oSum.order_user_nr = order.received_by?.nr;
                        oSum.order_user_name = order.received_by?.name;
                        oSum.name = order.customer;
                        // The address comes from the first invoice entry; an order without
                        // invoices gets a null address.
                        oSum.address = order.invoicess.FirstOrDefault()?.address;
                        oSum.phone = order.contact_phone;
                        oSum.email = order.contact_mail;
                        oSum.custsince = order.customer_since;
                        oSum.custroles = order.customer_tags;
                        oSum.custdesc = order.customer_desc;
                        oSum.custnr = order.customer_nr;
                        oSum.customer_id = order.customer_id;
                        oSum.qty = order.quantity;

                        // The price is taken from TotalRealPrice, while reductions are computed
                        // separately below.
                        oSum.price = order.TotalRealPrice;

                        // The receipt printer is passed to the discount computation only when the
                        // PrinterCU_VatTotalV2 setting is on; otherwise null is passed.
                        var printer = AppSetts.PrinterCU_VatTotalV2 ? PrinterProf.ReceiptPrinter : null;
                        bool reductionsAllowed = true;
                        // Reductions are always allowed in this computation, so the result does
                        // not depend on any per-order or per-user setting.
                        var calc = DiscountComputer.ComputeOnlineOrderDiscounts(order, printer, reductionsAllowed);

                        oSum.reductions = calc.ItemReductionAmount; // only item-level discounts

                        resultDtos.Add(oSum);
                    }

                    List<JalsaLix.ApiContracts.MobileReports.Orders_Api> sorted = resultDtos;
                    List<KeyValuePair<String, Boolean>> customSortValues = GetCustomSortValues(sort);
                    // Seven sort keys are recognised, each re-sorting the whole list with its own
                    // comparer; because List.Sort is not stable, the last recognised key sets the
                    // final order.
                    if(!customSortValues.IsNOE()) { 
                        foreach (KeyValuePair<string, bool> pair in customSortValues)
                        {
                            if (pair.Key.EqualsIgnoreAll("order_nr")) sorted.Sort(new OrderComparer_Mobile(pair.Value));
                            else if (pair.Key.EqualsIgnoreAll("order_source")) sorted.Sort(new OrderSourceComparer_Mobile(pair.Value));
                            else if (pair.Key.EqualsIgnoreAll("order_status_txt")) sorted.Sort(new OrderStatusComparer_Mobile(pair.Value));
                            else if (pair.Key.EqualsIgnoreAll("order_timestamp")) sorted.Sort(new OrderTimestampComparer_Mobile(pair.Value));
                            else if (pair.Key.EqualsIgnoreAll("order_user_name")) sorted.Sort(new OrderUserComparer_Mobile(pair.Value));
                            else if (pair.Key.EqualsIgnoreAll("order_name")) sorted.Sort(new OrderCustomerComparer_Mobile(pair.Value));
                            else if (pair.Key.EqualsIgnoreAll("order_actions")) sorted.Sort(new OrderActionsComparer_Mobile(pair.Value));
                        }
                    }

                    // The same in-memory paging rule applies: both 0 returns everything, otherwise
                    // pageIdx times pageSize entries are skipped.
                    if (!sorted.IsNOE() && !(pageIdx == 0 && pageSize == 0)) sorted = sorted.Skip(pageIdx * pageSize).Take(pageSize).ToList();

                    OnApiLog($@"Out: {RRHelper.GetText(rrApiAuth)}: users={sorted.Count}");
                    return WriteJsonResponse(sorted);
                }
            }
            catch (Exception ex)
            {
                OnApiLogEx($@"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Orders_Api>)null);
            }
        }

        /// <summary>
        /// Lists sales per group for an end-of-day record or cash-up. The query yields Articles
        /// entities whose nr, name, qty and netto fill each group row.
        /// </summary>
        public Stream MobileApp_Reports_GroupItemSales_GetV1_POST(int pageIdx, int pageSize, string sort, System.Guid eodId, System.Guid cashupId)
        {
            var rrApiAuth = ApiAuthAccess(Users.WebService_SecurLevels.ReadReports);
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Group_ItemSales_Api>)null);

            try
            {
                using (IDbScope dbScope = _persister.OpenReadScope())
                {
                    IList<StandardDataDb.Entities.Articles> result = dbScope.GetGroupItemSales4Mobile_Query(eodId, cashupId).List();
                    if (result.IsNOE()) return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Group_ItemSales_Api>)null);

                    List<JalsaLix.ApiContracts.MobileReports.Group_ItemSales_Api> resultDtos = new List<JalsaLix.ApiContracts.MobileReports.Group_ItemSales_Api>(result.Count);
                    foreach (StandardDataDb.Entities.Articles article in result)
                    {
                        JalsaLix.ApiContracts.MobileReports.Group_ItemSales_Api gSum = new JalsaLix.ApiContracts.MobileReports.Group_ItemSales_Api { group_nr = article.nr, group_txt = article.name };
                        gSum.qty = article.qty;
                        // The group total is the netto value taken from the query result.
                        gSum.total = article.netto;

                        resultDtos.Add(gSum);
                    }

                    List<JalsaLix.ApiContracts.MobileReports.Group_ItemSales_Api> sorted = resultDtos;
                    List<KeyValuePair<String, Boolean>> customSortValues = GetCustomSortValues(sort);
                    if(!customSortValues.IsNOE())foreach (KeyValuePair<string, bool> pair in customSortValues)
                    {
                        // Sort keys group_txt, item_qty and item_total are recognised; item_qty
                        // and item_total use the same comparers as the item sales endpoint.
                        if (pair.Key.EqualsIgnoreAll("group_txt")) sorted.Sort(new GroupComparer_Mobile(pair.Value));
                        else if (pair.Key.EqualsIgnoreAll("item_qty")) sorted.Sort(new ItemSalesQtyComparer_Mobile(pair.Value));
                        else if (pair.Key.EqualsIgnoreAll("item_total")) sorted.Sort(new ItemSalesTotalComparer_Mobile(pair.Value));
                    }
                    // The list is paged in memory after sorting; when both paging values are 0 the
                    // full list is returned.
                    if (!sorted.IsNOE() && !(pageIdx == 0 && pageSize == 0)) sorted = sorted.Skip(pageIdx * pageSize).Take(pageSize).ToList();

                    OnApiLog($@"Out: {RRHelper.GetText(rrApiAuth)}: users={sorted.Count}");
                    return WriteJsonResponse(sorted);
                }
            }
            catch (Exception ex)
            {
                OnApiLogEx($@"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Group_ItemSales_Api>)null);
            }
        }

        /// <summary>
        /// Lists item sales for an end-of-day record or cash-up, narrowed by groupId, with one row
        /// per returned Items entity.
        /// </summary>
        public Stream MobileApp_Reports_ItemSales_GetV1_POST(int pageIdx, int pageSize, string sort, System.Guid eodId, System.Guid cashupId, System.Guid groupId)
        {
            var rrApiAuth = ApiAuthAccess(Users.WebService_SecurLevels.ReadReports);
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Article_ItemSales_Api>)null);

            try
            {
                using (IDbScope dbScope = _persister.OpenReadScope())
                {
                    IList<StandardDataDb.Entities.Items> result = dbScope.GetArticleItemSales4Mobile_Query(eodId, cashupId, groupId).List();
                    if (result.IsNOE()) return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Article_ItemSales_Api>)null);

                    List<JalsaLix.ApiContracts.MobileReports.Article_ItemSales_Api> resultDtos = new List<JalsaLix.ApiContracts.MobileReports.Article_ItemSales_Api>(result.Count);
                    foreach (StandardDataDb.Entities.Items item in result)
                    {
                        // The item number comes from the linked article, while the text comes from
                        // the item's own itemname.
                        JalsaLix.ApiContracts.MobileReports.Article_ItemSales_Api iSum = new JalsaLix.ApiContracts.MobileReports.Article_ItemSales_Api { item_nr = item.article.nr, item_txt = item.itemname };
                        iSum.qty = item.qty;
                        iSum.total = item.netto;

                        resultDtos.Add(iSum);
                    }

                    List<JalsaLix.ApiContracts.MobileReports.Article_ItemSales_Api> sorted = resultDtos;
                    List<KeyValuePair<String, Boolean>> customSortValues = GetCustomSortValues(sort);
                    if(!customSortValues.IsNOE())foreach (KeyValuePair<string, bool> pair in customSortValues)
                    {
                        // Sort keys item_txt, item_qty and item_total are recognised; each
                        // re-sorts the whole list, so the last recognised key decides the order.
                        if (pair.Key.EqualsIgnoreAll("item_txt")) sorted.Sort(new ItemNameComparer_Mobile(pair.Value));
                        else if (pair.Key.EqualsIgnoreAll("item_qty")) sorted.Sort(new ItemSalesQtyComparer_Mobile(pair.Value));
                        else if (pair.Key.EqualsIgnoreAll("item_total")) sorted.Sort(new ItemSalesTotalComparer_Mobile(pair.Value));
                    }
                    // The list is paged in memory after sorting, and both paging values at 0
                    // return the full list.
                    if (!sorted.IsNOE() && !(pageIdx == 0 && pageSize == 0)) sorted = sorted.Skip(pageIdx * pageSize).Take(pageSize).ToList();

                    OnApiLog($@"Out: {RRHelper.GetText(rrApiAuth)}: users={sorted.Count}");
                    return WriteJsonResponse(sorted);
                }
            }
            catch (Exception ex)
            {
                OnApiLogEx($@"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse((System.Collections.Generic.IList<JalsaLix.ApiContracts.MobileReports.Article_ItemSales_Api>)null);
            }
        }
    }
}
