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
    /// Health check for authorised callers, reporting application, database, checkdb and machine
    /// status. Returns null both when the auth check fails and when building the payload throws, so
    /// callers cannot tell those apart from the result alone.
    /// </summary>
    public async Task<Hello_Api> Hello()
    {
      RR rrApiAuth = null;
      try {
        // Declared outside the try so the catch can still log the caller text; it stays null if
        // CheckLevel itself throws.
        rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.Hello, ApiEndpoints.Hello);
        OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false, null);
        if (RRHelper.IsNotOk(rrApiAuth))
          return null;

        // Task.FromResult only wraps a value built synchronously; nothing here actually waits.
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
    /// Turns one online order into a DeliveryNote receipt inside a database transaction, then
    /// optionally forwards it to the loop service and records an OutOrders row. An ExternalId
    /// already seen returns the stored response instead of creating a second receipt.
    /// </summary>
    private async Task<PostOrder_ApiResponse> OnlineOrder_PostOrder(PostOrderRequest_Api orderApi)
    {
      PostOrder_ApiResponse apiResp = null;
      // Declared outside the transaction lambda so the loop-send step after it can reach the
      // receipt created inside.
      Receipts dbReceipt = null;
      // Never reassigned, so a failing transaction reports the enum's default error code.
      var exErrorCode = default(PostOrder_ApiResponse.PostOrderErrorCode);
      var rrApiAuth = CheckLevel(OperationContext.Current, ApiGroups.OnlineOrder, ApiEndpoints.PostOrder);
      OnApiLog(string.Format("In: {0}: ValidateOnly={1}, ExternalId={2}, Items={3}", RRHelper.GetText(rrApiAuth), orderApi?.ValidateOnly, orderApi?.ExternalId, orderApi?.Items?.Count), false, null);
      if (RRHelper.IsNotOk(rrApiAuth))
        return null;

      // Logs the full request body as JSON before any validation, so rejected requests are also
      // traced.
      TraceHelper.Info("In: " + RRHelper.GetText(rrApiAuth) + ": " + JsonV1Helper.SerializeToJsonPretty(orderApi), typeof(ApiPosServer));
      if (DbVars.cfg == null)
        return new PostOrder_ApiResponse(OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + ": PostOrder: no database set", typeof(ApiPosServer)), PostOrder_ApiResponse.PostOrderErrorCode.DBError);
      if (!AppSetts.OOApi_Enabled)
        return new PostOrder_ApiResponse(OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + ": Online Order API disabled", typeof(ApiPosServer)), PostOrder_ApiResponse.PostOrderErrorCode.DBError);
      // Null or empty Items is rejected before any database work is started.
      if (orderApi == null || orderApi.Items.IsNOE())
        return new PostOrder_ApiResponse(OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + ": PostOrder: no items", typeof(ApiPosServer)), PostOrder_ApiResponse.PostOrderErrorCode.InvalidArguments);

      ApiAuths endp = RRHelper.GetTag(rrApiAuth) as ApiAuths;
      // Caller endpoints without an ApiAuths tag fall back to the generic origin type; this value
      // both stamps the receipt and scopes GetOrders.
      var endpOrgintypeEnum = ReceiptOrginType.OnlineOrder;
      if (endp != null)
        endpOrgintypeEnum = endp.orgintypeEnum;

      apiResp = await new DbScope(null).RunBodyTransactionAsync(async (dbScope) => {
        OutOrders outOrderResp;
        StaffOperators operLogged = null;
        MenuItems itemDb = null;

        // req
        OnApiLog(string.Format("In: {0}: {1}={2}", RRHelper.GetText(rrApiAuth), nameof(orderApi.ExternalId), orderApi.ExternalId), false, null);
        // Duplicate check on ExternalId; single quotes are doubled because the value is placed
        // into a raw filter string. A null ExternalId gives an empty literal.
        outOrderResp = (await OutOrders.LoadByFilterAsync(dbScope, string.Format("[orderapikey] = '{0}'", orderApi.ExternalId?.Replace("'", "''"))))?.FirstOrDefault();
        if (outOrderResp != null) {
          // The earlier response is recovered from the stored response message and returned
          // unchanged, so repeated posts get the same answer without touching receipts.
          var apiRespExist = Api23.ExtractTag<PostOrder_ApiResponse>(outOrderResp.responsemsg);
          OnApiLog(string.Format("Out: {0} ({1}) is duplicate found - id={2}, orderId={3}", RRHelper.GetText(rrApiAuth), "PostOrder", outOrderResp.id, apiRespExist?.OrderId), false, null);
          return apiRespExist;
        }

        // req.Items
        foreach (var item in orderApi?.Items ?? Enumerable.Empty<OrderItem_Api>()) {
          // price
          item.ItemPrice2 = item.ItemPrice2 ?? 0;
          // First pass only validates. Missing secondary prices become 0 and missing totals become
          // unit price times quantity, for example price 2.50 and quantity 4 give a total of
          // 10.00.
          item.ItemPrice3 = item.ItemPrice3 ?? 0;
          item.ItemPriceTotal = item.ItemPriceTotal ?? (item.ItemPrice * item.Quantity);
          item.ItemPrice2Total = item.ItemPrice2Total ?? (item.ItemPrice2 * item.Quantity);
          item.ItemPrice3Total = item.ItemPrice3Total ?? (item.ItemPrice3 * item.Quantity);
          OnApiLog(string.Format("In: {0}:   item: MenuItemIdx={1}, ItemOrginIdx={2}, Quantity={3}, ItemCode={4}, ItemBarcode={5}, Price1={6}<>Total={7}, Price2={8}<>Total={9}, Price3={10}<>Total={11}",
            RRHelper.GetText(rrApiAuth), item?.MenuItemIdx, item?.ItemOrginIdx, item?.Quantity,
            item?.ItemOnlineCode, item?.ItemPlu, item?.ItemPrice, item?.ItemPriceTotal, item?.ItemPrice2, item?.ItemPrice2Total, item?.ItemPrice3, item?.ItemPrice3Total), false, null);
          // An item without MenuItemIdx aborts the whole order with InvalidArguments. Since
          // dbReceipt and itemDb are still null here, a placeholder MenuItems row with an empty id
          // is built from the request fields.
          if (item?.MenuItemIdx == null) {
            if (itemDb == null) {
              var itemErrNone = dbReceipt == null ?
                new MenuItems() {
                  id = Guid.Empty,
                  itemname = item.ItemName,
                  IsReceiptPrintingGroupR = true,
                  plu = item.ItemPlu,
                  _menuitemsdepartments = Guid.Empty,
                  barcode = item.ItemBarcode,
                  priceG = item.ItemPrice,
                  price2G = item.ItemPrice2 ?? 0.00,
                  price3G = item.ItemPrice3 ?? 0.00,
                  discpercG = 0,
                } :
                (await new DataDbProcessDocument(dbReceipt).CreateItemBlockingOpen(item.ItemPlu, item.Quantity, false, dbScope))?.FirstOrDefault()?.itemEntity;
              OnApiLog(string.Format("In: {0}:   item ({1}) error: not found", RRHelper.GetText(rrApiAuth), nameof(item.MenuItemIdx)), false, null);
              if (itemErrNone != null) {
                // Department falls back from the terminal default, to the company default, then to
                // Guid.Empty.
                itemErrNone._menuitemsdepartments = AppSetts.TerminalConfiguration._menuitemsdepartments_Default ?? StandardUtilities.Env.E.Company._menuitemsdepartments_Default ?? Guid.Empty;
                // Category 1 when the item carries modifiers, otherwise 3.
                itemErrNone.itemcat = (((item.Modifiers ?? Enumerable.Empty<OrderModifItem_Api>()).Count()) > 0) ? 1 : 3;
                // The save result is discarded; the order is rejected either way.
                _ = itemErrNone.Save(dbScope, true, default);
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
            // A modifier needs either its own index or a parent index; having neither rejects the
            // whole order.
            if ((modifApi?.ModifItemActIdx == null) && (modifApi?.ModifItem_ParentIdx == null)) {  // modifierOnly or Removed-Ingredients
              OnApiLog(string.Format("In: {0}:     modif ({1}) error: no ModifItemIdx", RRHelper.GetText(rrApiAuth), nameof(modifApi.ModifItemActIdx)), false, null);
              return new PostOrder_ApiResponse(OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + ": PostOrder: no items", typeof(ApiPosServer)), PostOrder_ApiResponse.PostOrderErrorCode.InvalidArguments);
            }
          }
        }
        // Operator lookup order: configured default name first, then the active operator with code
        // 1. SingleOrDefault throws if a lookup matches more than one row.
        if (operLogged == null)
          operLogged = dbScope.QueryOver<StaffOperators>().Where(x => x.name == AppSetts.PosDocApiDefOperator).SingleOrDefault();
        if (operLogged == null)
          operLogged = dbScope.QueryOver<StaffOperators>().Where(x => x.code == 1 && x.arhiv == false).SingleOrDefault();
        if (operLogged == null) {
          OnApiLog(string.Format("In: {0}: operator not found: id={1},name={2}", RRHelper.GetText(rrApiAuth), AppSetts.PosDocApiDefOperatorIdAsGuid, AppSetts.PosDocApiDefOperator), false, null);
          // The message text says warehouse, but this branch is reached when no operator is found.
          return new PostOrder_ApiResponse(OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + ": PostOrder: no warehouse", typeof(ApiPosServer)), PostOrder_ApiResponse.PostOrderErrorCode.DBError);
        }

        var orderNew = new Receipts();
        dbReceipt = orderNew;
        // Warehouse, price list and payment mode are all inherited from the chosen operator.
        dbReceipt._staffoperators = operLogged.id;
        dbReceipt._warehouses = operLogged._warehouses;
        dbReceipt._pricelist = operLogged._pricelist;
        dbReceipt._paymentmodes = operLogged._paymentmodes;
        dbReceipt.orderapikey = orderApi.ExternalId;
        dbReceipt._preceipt_bill = null;
        dbReceipt.status = AppSetts.PostReceipts_StatusMinDefGuid;
        // Forces the receipt type to DeliveryNote and the origin to the caller's origin type; the
        // ExternalId is stored so later duplicate checks find it.
        await dbReceipt.Start2ForEditAsync(dbScope, operLogged, dbReceipt._pricelist ?? Guid.Empty, forceReceiptTypeEnum: ReceiptTypes.DeliveryNote, forceOrginTypeEnum: endpOrgintypeEnum, orderapikey: orderApi.ExternalId);
        _ = await dbReceipt.SaveAsync(dbScope, true);
        OnApiLog(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), dbReceipt == null ? "dbReceipt is null" : dbReceipt.ToString()), false, null);

        // req.Items
        foreach (var orderItem in orderApi?.Items ?? Enumerable.Empty<OrderItem_Api>()) {
          // req.Items | price
          orderItem.ItemPrice2 = orderItem.ItemPrice2 ?? 0;
          // Second pass repeats the defaults, which changes nothing for items that already went
          // through the first pass.
          orderItem.ItemPrice3 = orderItem.ItemPrice3 ?? 0;
          orderItem.ItemPriceTotal = orderItem.ItemPriceTotal ?? (orderItem.ItemPrice * orderItem.Quantity);
          orderItem.ItemPrice2Total = orderItem.ItemPrice2Total ?? (orderItem.ItemPrice2 * orderItem.Quantity);
          orderItem.ItemPrice3Total = orderItem.ItemPrice3Total ?? (orderItem.ItemPrice3 * orderItem.Quantity);

          var newGuid = Guid.NewGuid();
          var itemLoopApi = new LoopApi_ReceiptItems(orderItem, dbReceipt.orginagent, newGuid);
          OnApiLog(string.Format("In: {0}: {1} item: plu={2}, qty={3}, code={4}, itemIds id={5}, idx={6}", RRHelper.GetText(rrApiAuth), "new", itemLoopApi.plu, itemLoopApi.quantity, itemLoopApi.code, newGuid, orderItem.MenuItemIdx), false, null);

          // An item that cannot be converted is logged as an error and skipped, so the order can
          // be saved with fewer lines than were requested.
          var dbItem = await LoopApi.ToReceiptItemAsync(dbScope, itemLoopApi, dbReceipt, dbReceipt.orginCarrierOut, false, null);
          if (dbItem == null) {
            OnApiLog(string.Format("In: {0}: {1} item error: go to next", RRHelper.GetText(rrApiAuth), "new"), true, null);
            continue;
          }

          // req.Items | item
          var iDb = await dbScope.QueryOver<MenuItems>().Where(i => i.idx == orderItem.MenuItemIdx).Fetch(SelectMode.FetchLazyProperties, i => i.grp, i => i.photo).TakeFirstOrDefaultAsync();
          OnApiLog(string.Format("In: {0}: find: {1}", RRHelper.GetText(rrApiAuth), iDb), false, null);
          if (iDb == null)
            iDb = dbScope.QueryOver<MenuItems>().WhereRestrictionOn(i => i.id).IsIn(itemLoopApi.t_posItemsArray.Where(x => x != null).ToList()).Fetch(SelectMode.FetchLazyProperties, i => i.grp, i => i.photo).SingleOrDefault();
          if (iDb == null)
            iDb = dbScope.QueryOver<MenuItems>().WhereRestrictionOn(i => i.plu).IsIn(itemLoopApi.t_posPluArray.Where(x => x != null).ToList()).Fetch(SelectMode.FetchLazyProperties, i => i.grp, i => i.photo).SingleOrDefault();
          if (iDb == null)
            iDb = dbScope.QueryOver<MenuItems>().WhereRestrictionOn(i => i.barcode).IsIn(itemLoopApi.t_posCodesArray.Where(x => x != null).ToList()).Fetch(SelectMode.FetchLazyProperties, i => i.grp, i => i.photo).SingleOrDefault();
          OnApiLog(string.Format("In: {0}: find: {1}", RRHelper.GetText(rrApiAuth), iDb), false, null);
          if (iDb != null) {
            itemLoopApi.t_posItemDb = iDb;
          } else {
            // When no menu item is found the line is still added, only without a linked menu item.
            OnApiLog(string.Format("In: {0}: item error: format={1},text={2}", RRHelper.GetText(rrApiAuth), itemLoopApi.PosFormatTypeEnum, itemLoopApi.code), false, null);
          }

          // req.Items | save
          OnApiLog(string.Format("In: {0}: save item: id={1}, {2}", RRHelper.GetText(rrApiAuth), newGuid, itemLoopApi), false, null);
          _ = await Api23.ReceiptItemAddAsync(dbScope, dbReceipt, itemLoopApi);

          // req.Items.Modifiers
          foreach (var modifApi in orderItem?.Modifiers ?? Enumerable.Empty<OrderModifItem_Api>()) {
            // req.Items.Modifiers | price
            modifApi.ModifItemPrice2 = modifApi.ModifItemPrice2 ?? 0;
            modifApi.ModifItemPrice3 = modifApi.ModifItemPrice3 ?? 0;
            modifApi.ModifItemPriceTotal = modifApi.ModifItemPriceTotal ?? (modifApi.ModifItemPrice * modifApi.Quantity);
            modifApi.ModifItemPrice2Total = modifApi.ModifItemPrice2Total ?? (modifApi.ModifItemPrice2 * modifApi.Quantity);
            modifApi.ModifItemPrice3Total = modifApi.ModifItemPrice3Total ?? (modifApi.ModifItemPrice3 * modifApi.Quantity);

            var newGuidModif = Guid.NewGuid();
            var itemModifLoopApi = new LoopApi_RItemModifItems(modifApi, dbReceipt.orginagent, newGuidModif);
            // Modifiers take the generic group of their parent's menu item, or null when that item
            // was not found.
            itemModifLoopApi.t_itemGenericGroupId = itemLoopApi.t_posItemDb?._menugrp;
            OnApiLog(string.Format("In: {0}:   new modif: plu={1}, qty={2}, {3}", RRHelper.GetText(rrApiAuth), itemModifLoopApi.plu, itemModifLoopApi.quantity, modifApi.ModifItemPrice), false, null);

            var dbModif = await LoopApi.ToReceiptModifAsync(dbScope, itemModifLoopApi, null, dbReceipt, itemLoopApi, dbReceipt.orginCarrierOut, false, null);
            itemModifLoopApi.t_posModifItemDb = dbModif;
            if (dbModif != null) {
              // Marked as not yet received so downstream processing picks it up.
              dbModif.isreceived = false; // to process
            }

            OnApiLog(string.Format("In: {0}: save: id={1}, {2}", RRHelper.GetText(rrApiAuth), newGuidModif, dbModif), false, null);
            // dbModif may be null here; it is passed to the save as is.
            _ = await dbScope.SaveWithTransactionAsync(dbModif, false);
            _ = await Api23.ReceiptModifAddAsync(dbScope, dbReceipt, itemLoopApi, itemModifLoopApi);
          }
        }

        // req
        _ = await dbReceipt.ProcessLoadedAsync(dbScope, true);
        // Cleared before the response is built so the returned order does not show as busy.
        dbReceipt.isbusy = false;
        return new PostOrder_ApiResponse(null, null, null, Create_GetOrderApiResponse(dbReceipt));
      }, typeof(ApiPosServer), false, null, err => new PostOrder_ApiResponse(OnApiLogEx(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), err), typeof(ApiPosServer)), exErrorCode));
      try {
        // LoopSend
        if ((orderApi != null) && !orderApi.ValidateOnly && (apiResp != null) && !apiResp.IsError && (dbReceipt != null)) {
          if (ApiLoop.IsEnabledAndConfigured && dbReceipt.IsLoopAutoCreate && dbReceipt.Loop_IsValidForCreate()) {
            OnApiLog("Out: " + RRHelper.GetText(rrApiAuth) + ": Loop API Create for #" + dbReceipt?.Number + "...", false, null);
            var respLoop = await ApiLoop.MainCreateOrderAsync((DbScope)null, dbReceipt);
            var respO = respLoop.Item2;
            var isErr = ApiLoop.IsResponseError(respO);
            OnApiLog("Out: " + RRHelper.GetText(rrApiAuth) + ": Loop order: id=" + respO?.id + ", status=" + respO?.status, isErr, null);
          }
          // update isbusy
          dbReceipt.isbusy = false;
          // isbusy is set again and persisted, because the in-transaction change is not saved
          // after ProcessLoadedAsync.
          await dbReceipt.UpdateAsync(null);
          // Stores the serialized response so a later post with the same ExternalId can return it.
          await new OutOrders(endpOrgintypeEnum, OutOrders.OutOrderStatus.success, dbReceipt, StandardUtilities.JsonV1Helper.SerializeToJsonNone(apiResp), "JSON", orderApi.ExternalId, apiResp.IsError, EntityHelper.GetIdNullable(endp))
            .SetResponseName("PostOrder", ClockHelper.ClockSqlUTC).SaveAsync(null);
        }
      }
      catch (Exception ex) {
        OnApiLogEx(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
      }

      return apiResp;
    }

    /// <summary>
    /// Returns the caller's own non-cancelled receipts that match either receipt ids or origin ids,
    /// ordered by origin id. Returns null on auth failure or a database error.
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
      // Strings that are not GUIDs are dropped without notice; duplicates are removed.
      var idsUq = (extIds ?? Enumerable.Empty<string>())
        .Select(s => Guid.TryParse(s, out var g) ? g : Guid.Empty)
        .Where(g => g != Guid.Empty)
        .Distinct()
        .ToList();
      var orginIdsUq = (orderIds ?? Enumerable.Empty<int>()).Distinct().ToList();
      var respres = await Task.Run(() => new DbScope(null).RunBodyTransaction(dbScope => {
        // Limited to the caller's origin type, so one platform never sees another's orders.
        var queryEnabledOrgintypes = dbScope.QueryOver<Receipts>().Where(r => r.orgintype == (int)endpOrgintypeEnum && r.status != (int)ReceiptStatus.Voided);
        // Ids and origin ids are OR-ed. With both lists empty the disjunction has no terms.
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
      }, err => {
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
