/*
 * Serves the online-order part of the POS API, plus a status probe. Each endpoint first runs
 * CheckLevel against the caller's operation context and logs the result. It returns null when
 * authorisation fails. PostOrder validates the request, then, in one database transaction, checks
 * for a duplicate ExternalId, fills in missing prices, resolves an operator, session and clock-in,
 * and books a pending purchase receipt with its items and modifiers. After the transaction it may
 * push the order to the Loop API and records the response as an OutOrders row. GetOrders reads
 * back non-voided receipts of the caller's origin type by receipt id or origin id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Timers;
using DataDb.Api;
using JalsaLix.ApiContracts;
using JalsaLix.ApiContracts.MobileReports;
using JalsaLix.ApiContracts.OnlineOrder;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using static StandardDataDb.Entities.Receipts;

namespace ePOS.Api
{
  internal partial class ApiPosServer : IAPIv1 {

    #region IApiZNTC

    /// <summary>
    /// Returns a snapshot of application, database-check and host state for monitoring. Any
    /// exception is logged and gives a null result, the same as a failed authorisation.
    /// </summary>
    public async Task<Hello_Api> Hello()
    {
      RR rrApiAuth = null;
      try {
        rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.Hello, ApiEndpoints.Hello);
        OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false, null);
        if (RRHelper.IsNotOk(rrApiAuth))
          return null;

        // Task.FromResult is already completed, so the await returns at once; the method does no
        // asynchronous work.
        return await Task.FromResult(new Hello_Api {
          app_name = AppHelper.APPNAME,
          app_version = VersionHelper.AppVersionStringV,
          app_current_date = DateHelper.LocalToUnixTime(ClockHelper.Clock),
          app_current_date_string = ClockHelper.Clock.ToString("G"),
          company_name = Env.E.CompanyName,
          autoupdate_enabled = AppSetts.AutoUpdateEnabled,
          autoupdate_groupname = AppSetts.AutoUpdateGroupName,
          wcfping_result = ApiHelper.WCF_Ping_LastResult,
          db_isconnected = DbVars.CurrentCfgIsConnected,
          db_connection_status = DbVars.CurrentCfgIsConnected ? "connected" : "disconnected",
          db_connection_error = DbVars.CurrentCfgLastConnectionError,
          db_checkdb_last_messagetext = string.Format("{0:G} {1}", DateHelper.ToLocalTime(AppSetts.DbccCheckdb_LastPerformedUTC), AppSetts.DbccCheckdb_LastMessageText),
          db_checkdb_max_level = AppSetts.DbccCheckdb_MaxLevel,
          db_checkdb_max_state = AppSetts.DbccCheckdb_MaxState,
          locale_symbol = System.Globalization.CultureInfo.CurrentCulture.Name,
          os_machinename = Environment.MachineName,
          os_version = Environment.OSVersion.ToString()});
      }
      catch (Exception ex) {
        OnApiLogEx(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
        return null;
      }
    }

    #endregion IApiZNTC

    #region OnlineOrder

    /// <summary>
    /// Books an online order and returns the stored order or an error response. A null result means
    /// authorisation failed; configuration and argument problems come back as responses with
    /// DBError or InvalidArguments.
    /// </summary>
    private async Task<PostOrder_ApiResponse> OnlineOrder_PostOrder(PostOrderRequest_Api orderApi)
    {
      PostOrder_ApiResponse apiResp = null;
      Receipts dbReceipt = null;
      // This is the code the transaction's error handler puts on exception responses; nothing here
      // assigns it, so they carry the enum's default value.
      var exErrorCode = default(PostOrder_ApiResponse.PostOrderErrorCode);
      var rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.OnlineOrder, ApiEndpoints.PostOrder);
      // The ?. operators are needed because orderApi is only checked for null further down.
      OnApiLog(string.Format("In: {0}: ValidateOnly={1}, ExternalId={2}, Items={3}", RRHelper.GetText(rrApiAuth), orderApi?.ValidateOnly, orderApi?.ExternalId, orderApi?.Items?.Count), false, null);
      if (RRHelper.IsNotOk(rrApiAuth))
        return null;

      // The full request is traced as indented JSON only once authorisation has succeeded.
      TraceHelper.Info("In: " + RRHelper.GetText(rrApiAuth) + ": " + JsonV1Helper.SerializeToJsonPretty(orderApi), typeof(ApiPosServer));
      if (DbVars.cfg == null)
        return new PostOrder_ApiResponse(OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + ": PostOrder: no database set", typeof(ApiPosServer)), PostOrder_ApiResponse.PostOrderErrorCode.DBError);
      if (!AppSetts.OOApi_Enabled)
        return new PostOrder_ApiResponse(OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + ": Online Order API disabled", typeof(ApiPosServer)), PostOrder_ApiResponse.PostOrderErrorCode.DBError);
      if (orderApi == null || orderApi.Items.IsNOE())
        return new PostOrder_ApiResponse(OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + ": PostOrder: no items", typeof(ApiPosServer)), PostOrder_ApiResponse.PostOrderErrorCode.InvalidArguments);

      // The authorised endpoint record, when present, sets the origin type written on the receipt
      // and the OutOrders row, which is the type GetOrders filters by; without one, OnlineOrder is
      // used.
      ApiAuths endp = RRHelper.GetTag(rrApiAuth) as ApiAuths;
      var endpOrgintypeEnum = ReceiptOrginType.OnlineOrder;
      if (endp != null)
        endpOrgintypeEnum = endp.orgintypeEnum;

      // dbReceipt is assigned inside this lambda and read after it returns. It stays null for
      // duplicate, rejected and validate-only requests, which keeps the follow-up step from
      // running for them. Exceptions in the body become an error response carrying the logged
      // text.
      apiResp = await new DbScope(null).RunBodyTransactionAsync(async (dbScope) => {
        OutOrders outOrderResp;
        Users operLogged = null;
        Articles itemDb = null;

        // req
        OnApiLog(string.Format("In: {0}: {1}={2}", RRHelper.GetText(rrApiAuth), nameof(orderApi.ExternalId), orderApi.ExternalId), false, null);
        // Duplicate check on ExternalId, kept as the raw id of the stored response (OutOrders).
        outOrderResp = orderApi.ExternalId == null ? null : dbScope.QueryOver<OutOrders>().Where(o => o.rawidstr == orderApi.ExternalId).Take(1).SingleOrDefault();
        // A repeated ExternalId returns the earlier stored response unchanged, so a retried post
        // books nothing twice. A null ExternalId skips this check.
        if (outOrderResp != null) {
          var apiRespExist = Newtonsoft.Json.JsonConvert.DeserializeObject<PostOrder_ApiResponse>(outOrderResp.rawdata);
          OnApiLog(string.Format("Out: {0} ({1}) is duplicate found - id={2}, orderId={3}", RRHelper.GetText(rrApiAuth), "PostOrder", outOrderResp.id, apiRespExist?.OrderId), false, null);
          return apiRespExist;
        }

        // req.Items
        foreach (var item in orderApi?.Items ?? Enumerable.Empty<OrderItem_Api>()) {
          // price
          item.ItemPrice2 = item.ItemPrice2 ?? 0;
          item.ItemPrice3 = item.ItemPrice3 ?? 0;
          // A missing total becomes unit price times quantity: ItemPrice 2.50 with Quantity 4
          // gives ItemPriceTotal 10.00. A total sent by the caller is kept as sent.
          item.ItemPriceTotal = item.ItemPriceTotal ?? (item.ItemPrice * item.Quantity);
          item.ItemPrice2Total = item.ItemPrice2Total ?? (item.ItemPrice2 * item.Quantity);
          item.ItemPrice3Total = item.ItemPrice3Total ?? (item.ItemPrice3 * item.Quantity);
          OnApiLog(string.Format("In: {0}:   item: MenuItemIdx={1}, ItemOrginIdx={2}, Quantity={3}, ItemCode={4}, ItemBarcode={5}, Price1={6}<>Total={7}, Price2={8}<>Total={9}, Price3={10}<>Total={11}",
            RRHelper.GetText(rrApiAuth), item?.MenuItemIdx, item?.ItemOrginIdx, item?.Quantity,
            item?.ItemOnlineCode, item?.ItemPlu, item?.ItemPrice, item?.ItemPriceTotal, item?.ItemPrice2, item?.ItemPrice2Total, item?.ItemPrice3, item?.ItemPrice3Total), false, null);
          // This first pass only validates. An item without MenuItemIdx ends the whole request
          // with InvalidArguments before any session or receipt is created.
          if (item?.MenuItemIdx == null) {
            if (itemDb == null) {
              var itemErrNone = dbReceipt == null ?
                new Articles() {
                  id = Guid.Empty,
                  name = item.ItemName,
                  isprint = true,
                  plu = item.ItemPlu,
                  barcode = StrHelper.TryParseNullAs<long>(item.ItemBarcode, long.TryParse),
                  recommended_brutto = (decimal)item.ItemPrice,
                } :
                itemDb;
              OnApiLog(string.Format("In: {0}:   item ({1}) error: not found", RRHelper.GetText(rrApiAuth), nameof(item.MenuItemIdx)), false, null);
              if (itemErrNone != null) {
                _ = itemErrNone.Save(dbScope);
              }
              return new PostOrder_ApiResponse(OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + ": PostOrder: no items", typeof(ApiPosServer)), PostOrder_ApiResponse.PostOrderErrorCode.InvalidArguments);
            }
          }

          // req.Items.Modifiers
          foreach (var modifApi in item?.Modifiers ?? Enumerable.Empty<OrderModifItem_Api>()) {
            // price
            modifApi.ModifItemPrice2 = modifApi.ModifItemPrice2 ?? 0;
            modifApi.ModifItemPrice3 = modifApi.ModifItemPrice3 ?? 0;
            modifApi.ModifItemPriceTotal = modifApi.ModifItemPriceTotal ?? (modifApi.ModifItemPrice * modifApi.Quantity);
            modifApi.ModifItemPrice2Total = modifApi.ModifItemPrice2Total ?? (modifApi.ModifItemPrice2 * modifApi.Quantity);
            modifApi.ModifItemPrice3Total = modifApi.ModifItemPrice3Total ?? (modifApi.ModifItemPrice3 * modifApi.Quantity);
            OnApiLog(string.Format("In: {0}:     modif: MenuItemIdx={1}, ModifItemActIdx={2}, ModifItemOrginIdx={3}, Quantity={4}, ItemCode={5}, ItemBarcode={6}, Price1={7}<>Total={8}, Price2={9}<>Total={10}, Price3={11}<>Total={12}, ParentIdx={13}",
              RRHelper.GetText(rrApiAuth), modifApi?.MenuItemIdx, modifApi?.ModifItemActIdx, modifApi?.ModifItemOrginIdx, modifApi?.Quantity,
              modifApi?.ItemOnlineCode, modifApi?.ItemPlu, modifApi?.ModifItemPrice, modifApi?.ModifItemPriceTotal, modifApi?.ModifItemPrice2, modifApi?.ModifItemPrice2Total, modifApi?.ModifItemPrice3, modifApi?.ModifItemPrice3Total, modifApi?.ModifItem_ParentIdx), false, null);
            // A modifier must carry an action index or a parent index; one with neither rejects
            // the whole order.
            if ((modifApi?.ModifItemActIdx == null) && (modifApi?.ModifItem_ParentIdx == null)) {  // modifierOnly or Removed-Ingredients
              OnApiLog(string.Format("In: {0}:     modif ({1}) error: no ModifItemIdx", RRHelper.GetText(rrApiAuth), nameof(modifApi.ModifItemActIdx)), false, null);
              return new PostOrder_ApiResponse(OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + ": PostOrder: no items", typeof(ApiPosServer)), PostOrder_ApiResponse.PostOrderErrorCode.InvalidArguments);
            }
          }
        }
        // Operator lookup order: the configured online-order user first, then the active user with
        // number 1. SingleOrDefault throws if a lookup matches more than one row.
        if (operLogged == null)
          operLogged = AppSetts.OOApi_Orders_User;
        if (operLogged == null)
          operLogged = dbScope.QueryOver<Users>().Where(x => x.nr == 1 && x.isactive).SingleOrDefault();
        // The session and clock-in need an operator, so when none is found the request ends with
        // DBError.
        if (operLogged == null) {
          OnApiLog(string.Format("In: {0}: operator not found: {1}", RRHelper.GetText(rrApiAuth), "ooapi_orders_userid"), false, null);
          return new PostOrder_ApiResponse(OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + ": PostOrder: no warehouse", typeof(ApiPosServer)), PostOrder_ApiResponse.PostOrderErrorCode.DBError);
        }
        // A validate-only order is checked only: nothing is booked.
        if (orderApi.ValidateOnly)
          return new PostOrder_ApiResponse("Validation Success!");

        // The order is booked on a closed internal session and the operator's clock-in (opened when
        // none is active), at the delivery price level.
        var session = new Sessions(Sessions.SessionType.Internal, DbVars.cashregister, operLogged, Sessions.SessionStatus.Closed, dbScope.CreatedUTC);
        // The session is saved first so that the clock-in and receipt created below can refer to
        // it.
        session.Save(dbScope);
        // When ReloadActiveClockins reports no active clock-in, a new clock-in on this session is
        // created with the configured job.
        var clockin = operLogged.ReloadActiveClockins(dbScope) ? operLogged.ActiveClockInOut
          : DbLogin.CreateUserClockin_RAW(dbScope, null, Eods.EodType.EOD, Clockins.ClockinType.ClockInOut, session, operLogged, AppSetts.OOApi_Orders_UserJob);
        // A configured delivery price level wins; otherwise the cached delivery price level is
        // used.
        var priceLevel = AppSetts.OOApi_Orders_DeliveryPl ?? PriceLevels.GetCachedOrGet(dbScope, PriceLevels.DeliveryId);
        var orderNew = new Receipts(dbScope, ReceiptType.Purchase, priceLevel, session, clockin, null, true, DbVars.CRNR);
        dbReceipt = orderNew;
        // The origin is the caller's origin type; the ExternalId is stored as the receipt's origin
        // id, where GetOrderByExternalId and GetOrdersByX look it up. The order is taken as it is
        // posted, so it is stored acknowledged and the terminal may open it.
        dbReceipt.statusEnum = ReceiptStatus.Pending;
        dbReceipt.orgintypeEnum = endpOrgintypeEnum;
        // Only a numeric ExternalId is kept: "1042" gives orginid 1042, while "A1" leaves it null,
        // so that order cannot be found by origin id.
        dbReceipt.orginid = StrHelper.TryParseNullAs<int>(orderApi.ExternalId, int.TryParse);
        dbReceipt.orginstatusEnum = ReceiptOrginStatus.Acknowledged;
        // The receipt header is stored before the item loop; totals are calculated and it is saved
        // again at the end.
        _ = await dbReceipt.SaveAsync(dbScope);
        OnApiLog(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), dbReceipt == null ? "dbReceipt is null" : dbReceipt.ToString()), false, null);

        // req.Items
        foreach (var orderItem in orderApi?.Items ?? Enumerable.Empty<OrderItem_Api>()) {
          // req.Items | price
          orderItem.ItemPrice2 = orderItem.ItemPrice2 ?? 0;
          // These are the same defaults as in the validation pass. The ?? operators keep what that
          // pass already filled, so nothing changes the second time.
          orderItem.ItemPrice3 = orderItem.ItemPrice3 ?? 0;
          orderItem.ItemPriceTotal = orderItem.ItemPriceTotal ?? (orderItem.ItemPrice * orderItem.Quantity);
          orderItem.ItemPrice2Total = orderItem.ItemPrice2Total ?? (orderItem.ItemPrice2 * orderItem.Quantity);
          orderItem.ItemPrice3Total = orderItem.ItemPrice3Total ?? (orderItem.ItemPrice3 * orderItem.Quantity);
          OnApiLog(string.Format("In: {0}: {1} item: plu={2}, qty={3}, code={4}, idx={5}", RRHelper.GetText(rrApiAuth), "new", orderItem.ItemPlu, orderItem.Quantity, orderItem.ItemOnlineCode, orderItem.MenuItemIdx), false, null);

          // req.Items | item: by menu item index, then by id, PLU and barcode
          var iDb = (await dbScope.QueryOver<MenuItems>().Where(i => i.idx == orderItem.MenuItemIdx).Fetch(SelectMode.Fetch, i => i.article).Take(1).SingleOrDefaultAsync())?.article;
          OnApiLog(string.Format("In: {0}: find: {1}", RRHelper.GetText(rrApiAuth), iDb), false, null);
          if (iDb == null && orderItem.MenuItemId != null)
            iDb = dbScope.QueryOver<Articles>().Where(i => i.id == orderItem.MenuItemId.Value).SingleOrDefault();
          if (iDb == null && orderItem.ItemPlu != null)
            iDb = dbScope.QueryOver<Articles>().Where(i => i.plu == orderItem.ItemPlu).SingleOrDefault();
          // A barcode that does not parse as a long becomes null and skips the barcode lookup.
          long? barcode = StrHelper.TryParseNullAs<long>(orderItem.ItemBarcode, long.TryParse);
          if (iDb == null && barcode != null)
            iDb = dbScope.QueryOver<Articles>().Where(i => i.barcode == barcode).SingleOrDefault();
          OnApiLog(string.Format("In: {0}: find: {1}", RRHelper.GetText(rrApiAuth), iDb), false, null);
          // An item that cannot be found is logged as an error and skipped, so the order can
          // be saved with fewer lines than were requested.
          if (iDb == null) {
            OnApiLog(string.Format("In: {0}: item error: code={1}", RRHelper.GetText(rrApiAuth), orderItem.DisplayId()), true, null);
            continue;
          }

          // req.Items.Modifiers
          var modifRItems = new List<RItems>();
          // Modifiers are built as receipt lines but not saved here. They are handed to
          // RItemPurchaseOrRefund_RAW together with their parent item.
          foreach (var modifApi in orderItem?.Modifiers ?? Enumerable.Empty<OrderModifItem_Api>()) {
            // req.Items.Modifiers | price
            modifApi.ModifItemPrice2 = modifApi.ModifItemPrice2 ?? 0;
            modifApi.ModifItemPrice3 = modifApi.ModifItemPrice3 ?? 0;
            modifApi.ModifItemPriceTotal = modifApi.ModifItemPriceTotal ?? (modifApi.ModifItemPrice * modifApi.Quantity);
            modifApi.ModifItemPrice2Total = modifApi.ModifItemPrice2Total ?? (modifApi.ModifItemPrice2 * modifApi.Quantity);
            modifApi.ModifItemPrice3Total = modifApi.ModifItemPrice3Total ?? (modifApi.ModifItemPrice3 * modifApi.Quantity);
            OnApiLog(string.Format("In: {0}:   new modif: plu={1}, qty={2}, {3}", RRHelper.GetText(rrApiAuth), modifApi.ItemPlu, modifApi.Quantity, modifApi.ModifItemPrice), false, null);

            // A modifier's article comes from its action's modifier item, failing that from its
            // PLU. It may stay null, and the line is still created under the modifier's own name.
            var modifAct = modifApi.ModifItemActIdx == null ? null : dbScope.QueryOver<ModifItemActs>().Where(m => m.idx == modifApi.ModifItemActIdx).Take(1).SingleOrDefault();
            var modifArticle = modifAct?.modifitem?.article ?? (modifApi.ItemPlu == null ? null : dbScope.QueryOver<Articles>().Where(a => a.plu == modifApi.ItemPlu).SingleOrDefault());
            // The tax rate falls back from the article's price at the receipt's price level to the
            // default tax rate, then to zero.
            var dbModif = new RItems(RItems.RItemType.Item, null, dbReceipt, null, session, modifArticle, modifApi.Name ?? modifArticle?.name, modifApi.Tag, false,
                                     (decimal)modifApi.ModifItemPrice, modifArticle?.GetPrice(dbReceipt.pricelvl, true)?.TaxRate ?? AppSetts.DefaultTax?.rate ?? decimal.Zero, (decimal)modifApi.Quantity);
            // Totals are computed for each modifier before it is passed on with its parent item.
            dbModif.CalculateTotals();
            OnApiLog(string.Format("In: {0}: save: {1}", RRHelper.GetText(rrApiAuth), dbModif), false, null);
            modifRItems.Add(dbModif);
          }

          // req.Items | save
          DbOrder.RItemPurchaseOrRefund_RAW(dbScope, dbReceipt, null, session, orderItem.ItemName ?? orderItem.Name, orderItem.Tag, iDb, null, modifRItems,
                                            (decimal)orderItem.ItemPrice, (decimal)orderItem.Quantity, iDb.GetPrice(dbReceipt.pricelvl)?.TaxRate ?? AppSetts.DefaultTax?.rate ?? decimal.Zero,
                                            decimal.Zero, null, AppSetts.Receipt_GroupByMode, null, false, null, null, 0, false, AppSetts.SplitItemsWhenBuy, out _,
                                            ringupBy: RItems.RItemRingupBy.Web, ringupData: orderItem.ItemOnlineCode);
        }

        // req
        dbReceipt.CalculateTotals();
        // Totals are recalculated over all added lines and the receipt is saved again.
        dbReceipt.Save(dbScope);
        // isbusy is cleared on the in-memory receipt; the follow-up step clears it again and
        // writes it with UpdateAsync.
        dbReceipt.isbusy = false;
        // A successful response carries the booked receipt in the same shape GetOrders returns.
        return new PostOrder_ApiResponse(null, null, null, Create_GetOrderApiResponse(dbReceipt));
      }, typeof(ApiPosServer), false, null, err => new PostOrder_ApiResponse(OnApiLogEx(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), err), typeof(ApiPosServer)), exErrorCode));
      // The follow-up work runs after the transaction has finished. Its failures are logged and
      // never change the response already built.
      try {
        // LoopSend
        if ((orderApi != null) && !orderApi.ValidateOnly && (apiResp != null) && !apiResp.IsError && (dbReceipt != null)) {
          // The order is pushed to the Loop API only when Loop is enabled and configured and the
          // receipt qualifies. A Loop error is only logged.
          if (ApiLoop.IsEnabledAndConfigured && dbReceipt.IsLoopAutoCreate && dbReceipt.Loop_IsValidForCreate()) {
            OnApiLog("Out: " + RRHelper.GetText(rrApiAuth) + ": Loop API Create for #" + dbReceipt?.Number + "...", false, null);
            var respLoop = await ApiLoop.MainCreateOrderAsync((DbScope)null, dbReceipt);
            var respO = respLoop.Item2;
            var isErr = ApiLoop.IsResponseError(respO);
            OnApiLog("Out: " + RRHelper.GetText(rrApiAuth) + ": Loop order: id=" + respO?.id + ", status=" + respO?.status, isErr, null);
          }
          // update isbusy
          dbReceipt.isbusy = false;
          await dbReceipt.UpdateAsync(null);
          // The OutOrders row stores the serialized response with the ExternalId, which is what
          // the duplicate check of a later post finds.
          await new OutOrders(endpOrgintypeEnum, OutOrders.OutOrderStatus.Finished, dbReceipt, StandardUtilities.JsonV1Helper.SerializeToJsonNone(apiResp), "JSON", orderApi.ExternalId, apiResp.IsError, EntityHelper.GetIdNullable(endp))
            .SetResponseName("PostOrder", ClockHelper.ClockSqlUTC).SaveAsync(null);
        }
      }
      catch (Exception ex) {
        // The exception is logged only; the booked order's response is still returned below.
        OnApiLogEx(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
      }

      return apiResp;
    }

    /// <summary>
    /// Returns non-voided receipts of the caller's origin type whose receipt id is in extIds or
    /// whose origin id is in orderIds, ordered by origin id. A database error is logged and gives
    /// null.
    /// </summary>
    private async Task<GetOrders_ApiResponse> OnlineOrder_GetOrders(string[] extIds, int[] orderIds)
    {
      var rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.OnlineOrder, ApiEndpoints.GetOrdersByX);
      OnApiLog(string.Format("In: {0}: Ids={1}, OrderNumbers={2}", RRHelper.GetText(rrApiAuth), extIds == null ? null : string.Join(",", extIds), orderIds == null ? null : string.Join(",", orderIds)), false, null);
      if (RRHelper.IsNotOk(rrApiAuth))
        return null;

      ApiAuths endp = RRHelper.GetTag(rrApiAuth) as ApiAuths;
      var endpOrgintypeEnum = ReceiptOrginType.OnlineOrder;
      if (endp != null)
        endpOrgintypeEnum = endp.orgintypeEnum;
      // extIds are taken as receipt Guids: entries that do not parse are dropped and duplicates
      // removed, so ["x", g, g] becomes [g].
      var idsUq = (extIds ?? Enumerable.Empty<string>())
        .Select(s => Guid.TryParse(s, out var g) ? g : Guid.Empty)
        .Where(g => g != Guid.Empty)
        .Distinct()
        .ToList();
      var orginIdsUq = (orderIds ?? Enumerable.Empty<int>()).Distinct().ToList();
      // Task.Run moves the synchronous transaction off the calling thread.
      var respres = await Task.Run(() => new DbScope(null).RunBodyTransaction(dbScope => {
        var queryEnabledOrgintypes = dbScope.QueryOver<Receipts>().Where(r => r.orgintype == (int)endpOrgintypeEnum && r.status != (int)ReceiptStatus.Voided);
        // The two id lists are OR-ed together; an empty list adds no condition.
        var disj = Restrictions.Disjunction();
        if (idsUq.IsNotNOE())
          disj.Add(Restrictions.On<Receipts>(r => r.id).IsIn(idsUq));
        if (orginIdsUq.IsNotNOE())
          disj.Add(Restrictions.On<Receipts>(r => r.orginid).IsIn(orginIdsUq));
        IList<Receipts> res = queryEnabledOrgintypes.Where(disj).EagerLoad("@").OrderBy(r => r.orginid).Asc.List();
        var resp = new GetOrders_ApiResponse() { Orders = new List<GetOrder_ApiResponse>() };
        if (res != null)
          foreach (var r in res) {
            resp.Orders.Add(Create_GetOrderApiResponse(r));
          }
        OnApiLog(string.Format("Out: {0}: Orders={1}, {2}", RRHelper.GetText(rrApiAuth), resp?.Orders?.Count, endpOrgintypeEnum), false, null);
        return resp;
      }, exceptionBody: err => {
        OnApiLogEx(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), err), typeof(ApiPosServer));
        return null;
      }));
      return respres;
    }

    #endregion OnlineOrder

    #region service

    private enum SettAccess
    {
      Manager,
      Support
    }

    #endregion service
  }
}
