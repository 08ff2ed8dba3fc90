/*
 * Web service handlers for revenue centers and payments, each following one flow. The handler
 * checks the caller with CheckUser and logs the call, then requires write level for changes and
 * checks the request. The database work runs in a DbScope transaction whose exceptionBody logs the
 * full exception but returns only a generic message. MapPayment turns a payment entity into its
 * API shape, and ApplyPaymentEditable copies a request back onto an entity. Create and update
 * share ApplyPaymentEditable and answer with MapPayment of the saved entity, so the gratuity
 * percentage is scaled the same way in both directions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq.Expressions;
using System.ServiceModel;
using System.ServiceModel.Channels;

using DataDb;
using DataDb.Api;
using ePOS;
using JalsaLix.ApiContracts;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace ePOS.Api
{
	internal partial class ApiPosServer
	{
		#region Revenue Centers

		/// <summary>
		/// The checks run cheapest first: authentication, then write permission, then the id, so a
		/// rejected call never opens a transaction.
		/// </summary>
		public Stream DeleteRevenueCenter(EntityDeleteRequest_Api request)
		{
			RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteRevenueCenter);
			OnApiLog("In: " + rrApiAuth.GetText(), false);
			// On failed authentication the response is written from null rather than from an error
			// result carrying a message.
			if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(null); }

			if (!RequireWriteLevel()) { return WriteJsonResponse(new EntityResult_Api<RevenueCenter_Api>{ IsError=true, Message="You do not have permission to delete revenue centers." }); }

			// Guid.Empty counts as no id, so a request whose id was never set is refused before
			// the database is touched.
			if (request == null || request.Id == Guid.Empty) { return WriteJsonResponse(new EntityResult_Api<RevenueCenter_Api>{ IsError=true, Message="A valid revenue center id is required." }); }

			return new DbScope().RunBodyTransaction(dbScope =>
			{
				RevCenters ent = RevCenters.Get(dbScope, request.Id);
				// An id with no row gives an empty result without IsError, so deleting twice looks
				// to the caller the same as one successful delete.
				if (ent == null) { return WriteJsonResponse(new EntityResult_Api<RevenueCenter_Api>()); }

				DbRR delRr = ent.Delete(dbScope);
				// The entity's own failure message is passed through when there is one; otherwise
				// the generic text is used.
				if (delRr.IsNotOk()) { return WriteJsonResponse(new EntityResult_Api<RevenueCenter_Api>{ IsError=true, Message=delRr.GetMessage()??"Delete failed." }); }

				OnApiLog($"Out: {rrApiAuth.GetText()}: deleted revcenter {ent.GetId()} by user {CurrentUser?.UserId}", false);
				return WriteJsonResponse(new EntityResult_Api<RevenueCenter_Api>());
			}, callerType: typeof(ApiPosServer),
			exceptionBody: ex => { OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer)); return WriteJsonResponse(new EntityResult_Api<RevenueCenter_Api>{ IsError=true, Message="Delete failed." }); });
		}

		#endregion

		#region Payments

		/// <summary>
		/// Builds the API view of a payment. The type is sent both as its raw value and as a
		/// readable enum name, and the currency and security profile ids are null when unset.
		/// </summary>
		private static Payment_Api MapPayment(Payments p)
		{
			// The stored gratuity reduction is a fraction and is sent as a percentage: 0.15
			// becomes 15, and null stays null.
			return new Payment_Api
			{
				payment_id = p.GetId(),
				payment_name = p.name,
				payment_is_active = p.isactive,
				payment_display_weight = p.displayweight,
				payment_type = p.type,
				payment_type_name = p.typeEnum.ToString().SpaceULcase(),
				payment_is_system = p.IsSystemId,
				payment_currency_id = p.currency?.GetId(),
				payment_currency_name = p.CurrencyNameWithSymbol,
				payment_is_visible = p.isvisible,
				payment_allow_cashback = p.allowcashback,
				payment_excess_mode = p.excessmode,
				payment_is_round = p.isround,
				payment_open_cash_drawer = p.isopencash,
				payment_open_drawer_a = p.isopendrawera,
				payment_open_drawer_b = p.isopendrawerb,
				payment_open_drawer_c = p.isopendrawerc,
				payment_open_drawer_d = p.isopendrawerd,
				payment_secprofile_id = p.secprofile?.GetId(),
				payment_secprofile_name = p.SecProfileName,
				payment_max_amount = p.maxamount,
				payment_min_amount = p.minamount,
				payment_backcolor = p.backcolor,
				payment_vipcard_required = p.vipcard_required,
				payment_gratuity_reduction_pct = p.tipreduct_rate==null? (decimal?)null : p.tipreduct_rate.Value * 100m,
				payment_print_copies = p.printqty,
				payment_payfast = p.IsIntegrationTypePayFast
			};
		}

		/// <summary>
		/// Copies every editable field from the request onto the entity, so whatever the request
		/// holds, defaults included, replaces the stored value. It never saves; the caller persists
		/// the entity inside its own transaction.
		/// </summary>
		private static void ApplyPaymentEditable(DbScope dbScope, Payments ent, Payment_Api req)
		{
			ent.name = req.payment_name;
			ent.isactive = req.payment_is_active;
			ent.displayweight = req.payment_display_weight;
			ent.type = req.payment_type;
			ent.isvisible = req.payment_is_visible;
			ent.allowcashback = req.payment_allow_cashback;
			ent.excessmode = req.payment_excess_mode;
			ent.isround = req.payment_is_round;
			ent.isopencash = req.payment_open_cash_drawer;
			ent.isopendrawera = req.payment_open_drawer_a;
			ent.isopendrawerb = req.payment_open_drawer_b;
			ent.isopendrawerc = req.payment_open_drawer_c;
			ent.isopendrawerd = req.payment_open_drawer_d;
			ent.maxamount = req.payment_max_amount;
			ent.minamount = req.payment_min_amount;
			ent.backcolor = req.payment_backcolor;
			ent.vipcard_required = req.payment_vipcard_required;
			// This is the inverse of the MapPayment scaling: a request value of 15 is stored as
			// 0.15.
			ent.tipreduct_rate = req.payment_gratuity_reduction_pct == null ? (decimal?)null : req.payment_gratuity_reduction_pct.Value / 100m;
			ent.printqty = req.payment_print_copies;
			// True sets the PayFast integration. False sets no integration type at all, clearing
			// whatever type was set before.
			ent.integrationtypeEnum = req.payment_payfast ? (Payments.IntegrationType?)Payments.IntegrationType.PayFast : null;
			// Currency is replaced only when an id is given; a null id leaves the current currency
			// unchanged.
			if (req.payment_currency_id != null) { ent.currency = Currencies.Get(dbScope, req.payment_currency_id.Value); }
			// Unlike currency, a null security profile id clears the link.
			ent.secprofile = req.payment_secprofile_id == null ? null : SecProfiles.Get(dbScope, req.payment_secprofile_id.Value);
		}

		/// <summary>
		/// Lists payments one page at a time. A null request falls back to a new default request,
		/// so paging and filters take that type's defaults.
		/// </summary>
		public Stream GetPayments(EntityListRequest_Api request)
		{
			RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetPayments);
			OnApiLog("In: " + rrApiAuth.GetText(), false);
			if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<PagedResult_Api<Payment_Api>>(null); }

			EntityListRequest_Api req = request ?? new EntityListRequest_Api();
			// The map translates API field names to entity property names, matched without regard
			// to case, and displayweight is passed as the default sort.
			string sort = EntityListHelper.ResolveSort(req.SortBy, "displayweight", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "payment_name", "name" }, { "payment_display_weight", "displayweight" } });

			// This read-only listing runs at ReadUncommitted, so it does not wait on rows locked
			// by other transactions but may see changes that are not yet committed.
			return new DbScope().RunBodyTransaction(
				dbScope =>
				{
					PagedResult_Api<Payment_Api> page = EntityListHelper.RunList<Payments, Payment_Api>(
						dbScope,
						q => {
							// Inactive payments are hidden unless IncludeInactive is set.
							if (!req.IncludeInactive) { q.Where(x => x.isactive == true); }
							// A blank or whitespace search adds no filter; otherwise the name must
							// contain the text somewhere.
							if (!string.IsNullOrWhiteSpace(req.Search)) { q.WhereRestrictionOn(x => x.name).IsLike(req.Search, MatchMode.Anywhere); }
						},
						sort, req.SortDesc, req.PageIndex, req.PageSize, 1000, MapPayment);

					// Logs the number of items on this page against the total across all pages.
					OnApiLog($"Out: {rrApiAuth.GetText()}: payments={page.Items.Count}/{page.TotalCount}", false);
					return WriteJsonResponse(page);
				},
				callerType: typeof(ApiPosServer), isolationLevel: IsolationLevel.ReadUncommitted,
				exceptionBody: ex => { OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer)); return WriteJsonResponse<PagedResult_Api<Payment_Api>>(null); });
		}

		/// <summary>
		/// Creates a new payment from the request, saves it in a transaction and returns it mapped
		/// back, so the response shows the values as stored, including the round-tripped gratuity.
		/// </summary>
		public Stream CreatePayment(Payment_Api request)
		{
			RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreatePayment);
			OnApiLog("In: " + rrApiAuth.GetText(), false);
			if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<EntityResult_Api<Payment_Api>>(null); }
			if (!RequireWriteLevel()) { return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message="You do not have permission to create payments." }); }
			if (request == null) { return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message="Request is required." }); }

			return new DbScope().RunBodyTransaction(dbScope =>
			{
				Payments ent = new Payments();
				ApplyPaymentEditable(dbScope, ent, request);
				DbRR saveRr = ent.Save(dbScope);
				// On failure, the result code and message are logged before the error goes back to
				// the caller.
				if (saveRr.IsNotOk()) { OnApiLog($"Out: {rrApiAuth.GetText()}: create FAILED ({saveRr.GetResult()}): {saveRr.GetMessage()}", false); return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message=saveRr.GetMessage()??"Create failed." }); }
				OnApiLog($"Out: {rrApiAuth.GetText()}: created payment {ent.GetId()} by user {CurrentUser?.UserId}", false);
				return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ Item = MapPayment(ent) });
			}, callerType: typeof(ApiPosServer),
			exceptionBody: ex => { OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer)); return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message="Create failed." }); });
		}

		/// <summary>
		/// Unlike create, update needs an existing id, reports a missing row as an error, and
		/// persists with Update rather than Save.
		/// </summary>
		public Stream UpdatePayment(Payment_Api request)
		{
			RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdatePayment);
			OnApiLog("In: " + rrApiAuth.GetText(), false);
			if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<EntityResult_Api<Payment_Api>>(null); }
			if (!RequireWriteLevel()) { return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message="You do not have permission to edit payments." }); }
			if (request == null || request.payment_id == Guid.Empty) { return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message="A valid payment id is required." }); }

			return new DbScope().RunBodyTransaction(dbScope =>
			{
				Payments ent = Payments.Get(dbScope, request.payment_id);
				// Unlike the delete handlers, a missing payment is reported as an error here.
				if (ent == null) { return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message="Payment not found." }); }

				ApplyPaymentEditable(dbScope, ent, request);
				DbRR saveRr = ent.Update(dbScope);
				if (saveRr.IsNotOk()) { OnApiLog($"Out: {rrApiAuth.GetText()}: update {ent.GetId()} FAILED ({saveRr.GetResult()}): {saveRr.GetMessage()}", false); return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message=saveRr.GetMessage()??"Update failed." }); }
				OnApiLog($"Out: {rrApiAuth.GetText()}: updated payment {ent.GetId()} by user {CurrentUser?.UserId}", false);
				return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ Item = MapPayment(ent) });
			}, callerType: typeof(ApiPosServer),
			exceptionBody: ex => { OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer)); return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message="Update failed." }); });
		}

		/// <summary>
		/// Follows the same flow as DeleteRevenueCenter, but also logs the result code and message
		/// when the delete is refused.
		/// </summary>
		public Stream DeletePayment(EntityDeleteRequest_Api request)
		{
			RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeletePayment);
			OnApiLog("In: " + rrApiAuth.GetText(), false);
			if (rrApiAuth.IsNotOk()) { return WriteJsonResponse<EntityResult_Api<Payment_Api>>(null); }
			if (!RequireWriteLevel()) { return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message="You do not have permission to delete payments." }); }
			if (request == null || request.Id == Guid.Empty) { return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message="A valid payment id is required." }); }

			return new DbScope().RunBodyTransaction(dbScope =>
			{
				Payments ent = Payments.Get(dbScope, request.Id);
				// A missing row returns an empty result that is not an error, matching the revenue
				// center delete.
				if (ent == null) { return WriteJsonResponse(new EntityResult_Api<Payment_Api>()); }

				DbRR delRr = ent.Delete(dbScope);
				if (delRr.IsNotOk()) { OnApiLog($"Out: {rrApiAuth.GetText()}: delete {ent.GetId()} FAILED ({delRr.GetResult()}): {delRr.GetMessage()}", false); return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message=delRr.GetMessage()??"Delete failed." }); }
				OnApiLog($"Out: {rrApiAuth.GetText()}: deleted payment {ent.GetId()} by user {CurrentUser?.UserId}", false);
				return WriteJsonResponse(new EntityResult_Api<Payment_Api>());
			}, callerType: typeof(ApiPosServer),
			exceptionBody: ex => { OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer)); return WriteJsonResponse(new EntityResult_Api<Payment_Api>{ IsError=true, Message="Delete failed." }); });
		}

		#endregion
	}
}
