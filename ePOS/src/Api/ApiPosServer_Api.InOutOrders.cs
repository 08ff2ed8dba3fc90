/*
 * Serves JSON streams for a paged receipt list, paged lists of outgoing orders and outgoing
 * payments, and one outgoing order's detail. Every endpoint first authorizes the caller through
 * CheckUser and logs the outcome, and the outgoing-data endpoints also require
 * RequireDebugReadLevel. A list request becomes a half-open UTC date range plus optional joins,
 * which the filter callback passes to EntityListHelper.RunList together with sort, paging and a
 * per-entity Map method. All database work runs inside RunBodyTransaction at ReadUncommitted. Its
 * error handler logs the exception and returns a serialized null, the same body a failed
 * authorization produces.
 */
using DataDb.Api;
using JalsaLix.ApiContracts;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.IO;

namespace ePOS.Api {

  // Read-only list and detail endpoints for receipts, outgoing orders and outgoing payments.
  internal partial class ApiPosServer : IAPIv1 {

    // -------------------------------------------------------------- Receipts
    public Stream GetReceipts(ReceiptListRequest_Api request) {
      // The authorization result is kept and printed into every log line of this call, so the In
      // and Out entries of one request carry the same text.
      RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetReceipts);
      OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
      // A refused caller gets a JSON null of the list type rather than an error object, so the
      // body holds neither items nor a message.
      if (RRHelper.IsNotOk(rrApiAuth))
        return WriteJsonResponse<PagedResult_Api<Receipt_Api>>(null);

      // A null request is replaced by defaults, so every optional filter below is skipped and only
      // sorting and paging apply.
      var req = request ?? new ReceiptListRequest_Api();
      // API sort names map to entity property names, and the lookup ignores case, so "RECEIPT_NR"
      // and "receipt_nr" both sort on nr; "finalized" is the default passed in.
      var sort = EntityListHelper.ResolveSort(req.SortBy, "finalized", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
        { "receipt_finalized", "finalized" },
        { "receipt_nr", "nr" },
        { "receipt_total", "total_brutto" },
      });
      // Only the calendar date of FromDate counts: its time is dropped and the day's start is read
      // as local time, then converted to UTC. A value of 14:30 on day D becomes local 00:00 of D.
      DateTime? fromUtc = req.FromDate == null ? (DateTime?)null : DateTime.SpecifyKind(req.FromDate.Value.Date, DateTimeKind.Local).ToUniversalTime();
      // The upper bound moves to the next local midnight so the whole ToDate day is included under
      // the strict < below. On a UTC+2 host, day D becomes D+1 00:00 local, which is D 22:00 UTC.
      DateTime? toUtc = req.ToDate == null ? (DateTime?)null : DateTime.SpecifyKind(req.ToDate.Value.Date.AddDays(1), DateTimeKind.Local).ToUniversalTime();

      // RunBodyTransaction runs the lambda in a transaction at ReadUncommitted, so a list may
      // include rows that other transactions have not yet committed.
      DbScope dbScopeRoot = new DbScope(default, false);
      return dbScopeRoot.RunBodyTransaction(dbScope => {
        // Each Where in this callback adds a condition to the QueryOver query, and NHibernate
        // combines them with AND.
        var page = EntityListHelper.RunList<Receipts, Receipt_Api>(dbScope, query => {
          // The lower bound is inclusive and the upper bound exclusive, so adjacent day ranges
          // never count a receipt twice.
          if (fromUtc != null)
            query.Where(r => r.finalized >= fromUtc.Value);
          if (toUtc != null)
            query.Where(r => r.finalized < toUtc.Value);
          if (req.PriceLevelId != null)
            query.Where(r => r.pricelvl.id == req.PriceLevelId.Value);
          if (req.ClockinId != null)
            query.Where(r => r.clockin.id == req.ClockinId.Value);
          // The clockin join is added only when a clockin-side filter is present. JoinAlias
          // defaults to an inner join, so once any of these filters is set, receipts without a
          // clockin drop out.
          if (req.UserId != null || req.EodId != null || req.FromEodNr != null || req.ToEodNr != null) {
            // clk is never assigned. It only names the joined clockin inside the lambda
            // expressions.
            Clockins clk = default;
            query.JoinAlias(r => r.clockin, () => clk);
            if (req.UserId != null)
              query.Where(() => clk.user.id == req.UserId.Value);
            // EodId is compared against the clockin's eod id directly, so it needs no extra join.
            if (req.EodId != null)
              query.Where(() => clk.eod.id == req.EodId.Value);
            if (req.FromEodNr != null || req.ToEodNr != null) {
              Eods eod = default;
              // The eods join is chained off the clk alias, so it relies on the clockin join
              // above. It is added only when an eod number bound is given.
              query.JoinAlias(() => clk.eod, () => eod);
              if (req.FromEodNr != null)
                query.Where(() => eod.nr >= req.FromEodNr.Value);
              if (req.ToEodNr != null)
                query.Where(() => eod.nr <= req.ToEodNr.Value);
            }
          }
        }, sort, req.SortDesc, req.PageIndex, req.PageSize, 1000, MapReceipt);

        // Logs the items on this page against the total count of matching rows.
        OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: receipts={page.Items.Count}/{page.TotalCount}");
        return WriteJsonResponse(page);
      }, typeof(ApiPosServer), false, System.Data.IsolationLevel.ReadUncommitted,
        ex => {
          OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
          return WriteJsonResponse<PagedResult_Api<Receipt_Api>>(null);
        });
    }

    // ---------------------------------------------------------------- mapping
    private static OutOrder_Api MapOutOrder(OutOrders r) {
      // Flattens an outgoing order into the list shape. Times become Unix time, and enums are
      // rendered by their ToString names. The exstatus name stays null when no external status is
      // set. out_is_error is true only for Error, because a null nullable enum compares unequal.
      return new OutOrder_Api {
        out_id = EntityHelper.GetId(r),
        out_created = DateHelper.UtcToUnixTime(r.created),
        out_type_name = r.TypeDisplay,
        out_status_name = r.statusEnum.ToString(),
        out_msgtype_name = r.msgtypeEnum.ToString(),
        out_msgname = r.msgname,
        out_msgdate = DateHelper.UtcToUnixTime(r.msgdate),
        out_raw_id = r.RawIdDisplay,
        out_exstatus_name = r.exstatusEnum?.ToString(),
        out_is_error = (r.exstatusEnum == OutOrders.OutOrderExStatus.Error),
        out_eod_nr = r.ReceiptClockinEodNr,
        out_receipt_number = r.ReceiptNumber,
        out_receipt_id = r.ReceiptId,
        out_rawdataformat = r.rawdataformat,
        out_total = r.total_brutto,
        out_tip = r.tip_brutto,
        out_descr = r.descr,
        out_http_status = r.HttpStatusNameWithCode,
      };
    }

    /// <summary>
    /// Detail is built by copying every list field from MapOutOrder and then adding raw data, its
    /// pretty form, HTTP URL and method, and the printed and rlinked times. A field added to
    /// MapOutOrder must also be copied here, or the detail leaves it out.
    /// </summary>
    private static OutOrderDetail_Api MapOutOrderDetail(OutOrders r) {
      OutOrder_Api b = MapOutOrder(r);
      return new OutOrderDetail_Api {
        out_id = b.out_id, out_created = b.out_created, out_type_name = b.out_type_name, out_status_name = b.out_status_name,
        out_msgtype_name = b.out_msgtype_name, out_msgname = b.out_msgname, out_msgdate = b.out_msgdate,
        out_raw_id = b.out_raw_id, out_exstatus_name = b.out_exstatus_name, out_is_error = b.out_is_error,
        out_eod_nr = b.out_eod_nr, out_receipt_number = b.out_receipt_number, out_receipt_id = b.out_receipt_id,
        out_rawdataformat = b.out_rawdataformat, out_total = b.out_total, out_tip = b.out_tip, out_descr = b.out_descr,
        out_http_status = b.out_http_status,
        out_raw_pretty = r.RawDataPretty, out_raw = r.rawdata, out_http_url = r.httpurl, out_http_method = r.httpmethod,
        out_printed = DateHelper.UtcToUnixTime(r.printed), out_rlinked = DateHelper.UtcToUnixTime(r.rlinked),
      };
    }

    /// <summary>
    /// Same mapping as for orders, except that the type name goes through StrHelper.SpaceULcase.
    /// The error flag is tested against the OutOrders status enum. The linked payment id is always
    /// copied, but its name only when HasRPayment is true.
    /// </summary>
    private static OutPayment_Api MapOutPayment(OutPayments r) {
      return new OutPayment_Api {
        out_id = EntityHelper.GetId(r),
        out_created = DateHelper.UtcToUnixTime(r.created),
        out_type_name = StrHelper.SpaceULcase(r.typeEnum.ToString()),
        out_status_name = r.statusEnum.ToString(),
        out_msgtype_name = r.msgtypeEnum.ToString(),
        out_msgname = r.msgname,
        out_msgdate = DateHelper.UtcToUnixTime(r.msgdate),
        out_raw_id = r.RawIdDisplay,
        out_exstatus_name = r.exstatusEnum?.ToString(),
        out_is_error = (r.exstatusEnum == OutOrders.OutOrderExStatus.Error),
        out_eod_nr = r.ReceiptClockinEodNr,
        out_receipt_number = r.ReceiptNumber,
        out_receipt_id = r.ReceiptId,
        out_rawdataformat = r.rawdataformat,
        out_total = r.total_brutto,
        out_tip = r.tip_brutto,
        out_descr = r.descr,
        out_http_status = r.HttpStatusNameWithCode,
        out_rpayment_id = r.RPaymentId,
        out_rpayment_name = r.HasRPayment ? r.RPaymentPaymentName : null,
      };
    }

    /// <summary>
    /// Same copy-then-extend pattern as MapOutOrderDetail, ending with the rplinked time instead of
    /// rlinked.
    /// </summary>
    private static OutPaymentDetail_Api MapOutPaymentDetail(OutPayments r) {
      OutPayment_Api b = MapOutPayment(r);
      return new OutPaymentDetail_Api {
        out_id = b.out_id, out_created = b.out_created, out_type_name = b.out_type_name, out_status_name = b.out_status_name,
        out_msgtype_name = b.out_msgtype_name, out_msgname = b.out_msgname, out_msgdate = b.out_msgdate,
        out_raw_id = b.out_raw_id, out_exstatus_name = b.out_exstatus_name, out_is_error = b.out_is_error,
        out_eod_nr = b.out_eod_nr, out_receipt_number = b.out_receipt_number, out_receipt_id = b.out_receipt_id,
        out_rawdataformat = b.out_rawdataformat, out_total = b.out_total, out_tip = b.out_tip, out_descr = b.out_descr,
        out_http_status = b.out_http_status, out_rpayment_id = b.out_rpayment_id, out_rpayment_name = b.out_rpayment_name,
        out_raw_pretty = r.RawDataPretty, out_raw = r.rawdata, out_http_url = r.httpurl, out_http_method = r.httpmethod,
        out_printed = DateHelper.UtcToUnixTime(r.printed), out_rplinked = DateHelper.UtcToUnixTime(r.rplinked),
      };
    }

    // ------------------------------------------------------------ OutOrders
    public Stream GetOutOrders(OutOrderListRequest_Api request) {
      RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetOutOrders);
      OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
      if (RRHelper.IsNotOk(rrApiAuth))
        return WriteJsonResponse<PagedResult_Api<OutOrder_Api>>(null);
      // Outgoing data needs a second gate beyond endpoint authorization, and failing it returns
      // the same null list.
      if (!RequireDebugReadLevel())
        return WriteJsonResponse<PagedResult_Api<OutOrder_Api>>(null);

      var req = request ?? new OutOrderListRequest_Api();
      // nameof ties the sort map to the DTO and entity property names, so a rename updates the
      // keys while compiling. The default sort is created.
      var sort = EntityListHelper.ResolveSort(req.SortBy, nameof(OutOrders.created), new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
        { nameof(OutOrder_Api.out_created), nameof(OutOrders.created) },
        { nameof(OutOrder_Api.out_msgdate), nameof(OutOrders.msgdate) },
        { nameof(OutOrder_Api.out_total), nameof(OutOrders.total_brutto) },
      });
      // Same local-day-to-UTC conversion as for receipts, applied here to created.
      DateTime? fromUtc = req.FromDate == null ? (DateTime?)null : DateTime.SpecifyKind(req.FromDate.Value.Date, DateTimeKind.Local).ToUniversalTime();
      DateTime? toUtc = req.ToDate == null ? (DateTime?)null : DateTime.SpecifyKind(req.ToDate.Value.Date.AddDays(1), DateTimeKind.Local).ToUniversalTime();

      DbScope dbScopeRoot = new DbScope(default, false);
      return dbScopeRoot.RunBodyTransaction(dbScope => {
        var page = EntityListHelper.RunList<OutOrders, OutOrder_Api>(dbScope, query => {
          if (fromUtc != null)
            query.Where(r => r.created >= fromUtc.Value);
          if (toUtc != null)
            query.Where(r => r.created < toUtc.Value);
          // OrginType matches the order's type column directly, and MsgType does the same for
          // msgtype.
          if (req.OrginType != null)
            query.Where(r => r.type == req.OrginType.Value);
          if (req.MsgType != null)
            query.Where(r => r.msgtype == req.MsgType.Value);
          // exstatus is stored as an int, so the Error enum is cast to compare.
          if (req.ErrorsOnly)
            query.Where(r => r.exstatus == (int)OutOrders.OutOrderExStatus.Error);
          // Filtering by eod number needs three chained inner joins from receipt to clockin to
          // eod. When either bound is set, orders without a receipt, or with a receipt that has no
          // clockin, are excluded.
          if (req.FromEodNr != null || req.ToEodNr != null) {
            Receipts rcpt = default;
            Clockins clk = default;
            Eods eod = default;
            query.JoinAlias(r => r.receipt, () => rcpt)
                 .JoinAlias(() => rcpt.clockin, () => clk)
                 .JoinAlias(() => clk.eod, () => eod);
            if (req.FromEodNr != null)
              query.Where(() => eod.nr >= req.FromEodNr.Value);
            if (req.ToEodNr != null)
              query.Where(() => eod.nr <= req.ToEodNr.Value);
          }
        }, sort, req.SortDesc, req.PageIndex, req.PageSize, 1000, MapOutOrder);

        OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: outorders={page.Items.Count}/{page.TotalCount}");
        return WriteJsonResponse(page);
      }, typeof(ApiPosServer), false, System.Data.IsolationLevel.ReadUncommitted,
        ex => {
          OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
          return WriteJsonResponse<PagedResult_Api<OutOrder_Api>>(null);
        });
    }

    /// <summary>
    /// Returns one outgoing order with its full detail fields, wrapped in EntityResult_Api.
    /// </summary>
    public Stream GetOutOrder(EntityByIdRequest_Api request) {
      RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetOutOrder);
      OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
      if (RRHelper.IsNotOk(rrApiAuth))
        return WriteJsonResponse<EntityResult_Api<OutOrderDetail_Api>>(null);
      if (!RequireDebugReadLevel())
        return WriteJsonResponse<EntityResult_Api<OutOrderDetail_Api>>(null);
      // A missing request or an empty Guid is refused before any transaction opens, and unlike an
      // auth failure the reply carries IsError and a message.
      if (request == null || request.Id == Guid.Empty)
        return WriteJsonResponse(new EntityResult_Api<OutOrderDetail_Api> { IsError = true, Message = "A valid id is required." });

      DbScope dbScopeRoot = new DbScope(default, false);
      return dbScopeRoot.RunBodyTransaction(dbScope => {
        // A null result from Get is reported as "Not found." with IsError set rather than as a
        // null body.
        var entity = OutOrders.Get(dbScope, request.Id, new[] { "*" });
        if (entity == null)
          return WriteJsonResponse(new EntityResult_Api<OutOrderDetail_Api> { IsError = true, Message = "Not found." });
        var item = MapOutOrderDetail(entity);
        // The log line records the id of the order actually returned.
        OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: outorder {EntityHelper.GetId(entity)}");
        return WriteJsonResponse(new EntityResult_Api<OutOrderDetail_Api> { Item = item });
      }, typeof(ApiPosServer), false, System.Data.IsolationLevel.ReadUncommitted,
        ex => {
          OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
          return WriteJsonResponse<EntityResult_Api<OutOrderDetail_Api>>(null);
        });
    }

    // ---------------------------------------------------------- OutPayments
    public Stream GetOutPayments(OutPaymentListRequest_Api request) {
      // Has the same structure as GetOutOrders, but authorizes against the GetOutPayments
      // endpoint.
      RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetOutPayments);
      OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
      if (RRHelper.IsNotOk(rrApiAuth))
        return WriteJsonResponse<PagedResult_Api<OutPayment_Api>>(null);
      if (!RequireDebugReadLevel())
        return WriteJsonResponse<PagedResult_Api<OutPayment_Api>>(null);

      // A null request falls back to defaults, so no filters apply.
      var req = request ?? new OutPaymentListRequest_Api();
      var sort = EntityListHelper.ResolveSort(req.SortBy, nameof(OutPayments.created), new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
        { nameof(OutPayment_Api.out_created), nameof(OutPayments.created) },
        { nameof(OutPayment_Api.out_msgdate), nameof(OutPayments.msgdate) },
        { nameof(OutPayment_Api.out_total), nameof(OutPayments.total_brutto) },
      });
      // The date bounds are converted as in the other lists and compared with created.
      DateTime? fromUtc = req.FromDate == null ? (DateTime?)null : DateTime.SpecifyKind(req.FromDate.Value.Date, DateTimeKind.Local).ToUniversalTime();
      DateTime? toUtc = req.ToDate == null ? (DateTime?)null : DateTime.SpecifyKind(req.ToDate.Value.Date.AddDays(1), DateTimeKind.Local).ToUniversalTime();

      DbScope dbScopeRoot = new DbScope(default, false);
      return dbScopeRoot.RunBodyTransaction(dbScope => {
        var page = EntityListHelper.RunList<OutPayments, OutPayment_Api>(dbScope, query => {
          if (fromUtc != null)
            query.Where(r => r.created >= fromUtc.Value);
          if (toUtc != null)
            query.Where(r => r.created < toUtc.Value);
          // PaymentType matches the payment's type column.
          if (req.PaymentType != null)
            query.Where(r => r.type == req.PaymentType.Value);
          if (req.MsgType != null)
            query.Where(r => r.msgtype == req.MsgType.Value);
          // The errors-only filter reuses the OutOrders status enum, since payments store the same
          // int exstatus codes.
          if (req.ErrorsOnly)
            query.Where(r => r.exstatus == (int)OutOrders.OutOrderExStatus.Error);
          // The receipt-to-clockin-to-eod inner join chain drops payments that have no receipt
          // whenever an eod bound is set. Both bounds are inclusive.
          if (req.FromEodNr != null || req.ToEodNr != null) {
            Receipts rcpt = default;
            Clockins clk = default;
            Eods eod = default;
            query.JoinAlias(r => r.receipt, () => rcpt)
                 .JoinAlias(() => rcpt.clockin, () => clk)
                 .JoinAlias(() => clk.eod, () => eod);
            if (req.FromEodNr != null)
              query.Where(() => eod.nr >= req.FromEodNr.Value);
            if (req.ToEodNr != null)
              query.Where(() => eod.nr <= req.ToEodNr.Value);
          }
        }, sort, req.SortDesc, req.PageIndex, req.PageSize, 1000, MapOutPayment);

        // Logs the page size against the total count of matching payments.
        OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: outpayments={page.Items.Count}/{page.TotalCount}");
        return WriteJsonResponse(page);
      }, typeof(ApiPosServer), false, System.Data.IsolationLevel.ReadUncommitted,
        ex => {
          // Errors return a null paged payment list after the exception is logged.
          OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
          return WriteJsonResponse<PagedResult_Api<OutPayment_Api>>(null);
        });
    }

  }
}
