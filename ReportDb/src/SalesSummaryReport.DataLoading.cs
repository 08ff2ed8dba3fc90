	/*
	 * Loads one page of receipts or cashup logs for the sales summary report through NHibernate
	 * inside a DbScope transaction, and exposes the totals and section flags the report reads.
	 * ListData pages receipt ids in a detached subquery, then runs four future queries over that
	 * same id set, each eager-loading different related data onto the same receipt objects.
	 * ListDataCashupLogs pages cashup logs directly and fetches only single-valued references.
	 * Both methods store any exception in FailureException, set IsFailure and return null. Payment
	 * totals look up PaymentSums by payment id, and the Show flags read app settings that fall
	 * back to true.
	 */
	using Microsoft.Reporting.WinForms;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace ReportDb.ReportsUI
{
    public partial class SalesSummaryReport : BaseReportUI
	{
		#region DataLoading

		/// <summary>
		/// Loads one page of receipts matching the eod, clockin, cashup, date and time filters, together
		/// with their related entities, inside one transaction.
		/// </summary>
		private IList<Receipts> ListData (Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
		{
			// The error lambda swallows the exception into FailureException and IsFailure, so
			// callers must test for a null result or the flag rather than catch anything.
			return new DbScope ().RunBodyTransaction (
				dbs =>
				{
					// Receipt IDs
					var criteria = DbScope.DetachedQueryOver<Receipts> ();
					// Filters must be applied to the detached criteria before the projection and
					// paging below, because those are built on the same criteria object.
					PrepareCriteria (dbs.NhSession, criteria, eod, clockin, cashup, fromDate, toDate, fromTime, toTime);
					// Paging is done on receipt ids alone, ordered by idx, so that the collection
					// fetch joins below cannot multiply rows and shift Skip and Take. For example,
					// pageindex 2 with pagesize 50 skips 100 ids and takes the next 50.
					criteria.Select (r => r.id).OrderBy (r => r.idx).Asc.Skip (pageindex * pagesize).Take (pagesize);

					// Get Receipts
					// http://www.hibernatingrhinos.com/arch/presentations/nh-tour-part-2-queryover#searching-receipts
					var query = dbs.QueryOver<Receipts> (QueryTimeoutSeconds).WithSubquery.WhereProperty (r => r.id).In (criteria);
					// The clones are taken before any Fetch is added to query, so each clone
					// carries only the id filter and loads just its own collection group.
					var query1 = query.Clone ();
					var query2 = query.Clone ();
					var query3 = query.Clone ();
					// The IN subquery does not order the outer rows, so ordering by idx is applied
					// again here. Future only queues the query; nothing runs yet.
					var receipts = query
						// get additional properties
						.Fetch (SelectMode.Fetch, r => r.clockin)
						.Fetch (SelectMode.Fetch, r => r.clockin.user)
						.Fetch (SelectMode.Fetch, r => r.clockin.userjob)
						.Fetch (SelectMode.Fetch, r => r.voideduser)
						.Fetch (SelectMode.Fetch, r => r.desk)
						.Fetch (SelectMode.Fetch, r => r.customer)
						.Fetch (SelectMode.Fetch, r => r.discount)
						.OrderBy (r => r.idx).Asc
						.Future ();

					// get ritems
					query1
						.Fetch (SelectMode.Fetch, r => r.ritems)
						.Fetch (SelectMode.Fetch, r => r.ritems.First ().article)
						.Fetch (SelectMode.Fetch, r => r.ritems.First ().deletecode)
						.Fetch (SelectMode.Fetch, r => r.ritems.First ().voideduser)
						.Fetch (SelectMode.Fetch, r => r.ritems.First ().voidedexeuser)
						.Fetch (SelectMode.Fetch, r => r.ritems.First ().discount)
						.Future ();

					// get rpayments
					query2
						.Fetch (SelectMode.Fetch, r => r.rpayments)
						.Fetch (SelectMode.Fetch, r => r.rpayments.First ().customer)
						.Future ();

					// get seclogs
					query3
						.Fetch (SelectMode.Fetch, r => r.seclogs)
						.Fetch (SelectMode.Fetch, r => r.seclogs.First ().receipt)
						.Fetch (SelectMode.Fetch, r => r.seclogs.First ().receipt.desk)
						.Fetch (SelectMode.Fetch, r => r.seclogs.First ().ritem)
						.Fetch (SelectMode.Fetch, r => r.seclogs.First ().ritem.receipt)
						.Fetch (SelectMode.Fetch, r => r.seclogs.First ().ritem.receipt.desk)
						.Fetch (SelectMode.Fetch, r => r.seclogs.First ().article)
						.Fetch (SelectMode.Fetch, r => r.seclogs.First ().session)
						.Fetch (SelectMode.Fetch, r => r.seclogs.First ().session.user)
						.Fetch (SelectMode.Fetch, r => r.seclogs.First ().exeuser)
						.Future ();

					// Enumerating the future runs all four queued queries as one batch. The
					// session maps every row to the same receipt instances, so the returned list
					// also has ritems, rpayments and seclogs loaded.
					return receipts.ToList ();
				},
				typeof (SalesSummaryReport), false, null,
				ex =>
				{
					// The same failure handling as in ListData: the exception is kept and null
					// returned instead of a list.
					FailureException = ex;
					IsFailure = true;
					return null;
				});
		}

		private IList<CashupLogs> ListDataCashupLogs (Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
		{
			return new DbScope ().RunBodyTransaction (
				dbs =>
				{
					// Cashup Logs
					var query = PrepareCriteriaCashupLogs (dbs.NhSession, dbs.QueryOver<CashupLogs> (QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate, fromTime, toTime);
					// Unlike ListData, paging is applied directly here, since only single-valued
					// references are fetched below and these do not add rows per log. Pageindex 0
					// takes the first pagesize logs by nr.
					query.OrderBy (l => l.nr).Asc.Skip (pageindex * pagesize).Take (pagesize);

					// List runs the query at once rather than deferring it as a future.
					var cashuplogs = query
						.Fetch (SelectMode.Fetch, l => l.createsession)
						.Fetch (SelectMode.Fetch, l => l.createsession.user)
						.Fetch (SelectMode.Fetch, l => l.cashup)
						.Fetch (SelectMode.Fetch, l => l.cashup.drawercr)
						.Fetch (SelectMode.Fetch, l => l.cashup.floatcashuplog)
						.List ();

					return cashuplogs;
				},
				typeof (SalesSummaryReport), false, null,
				ex =>
				{
					FailureException = ex;
					IsFailure = true;
					return null;
				});
		}
		#endregion

		#region Data

		/// <summary>
		/// Plain settable totals with no logic in this file; they hold whatever the caller assigns.
		/// </summary>
		public decimal ChangeTotal { get; set; }
		public decimal CashbackTotal { get; set; }
		public decimal PurchaseTotalBrutto { get; set; }
		public decimal RefundTotalBrutto { get; set; }
		public decimal BalancePaymentTotalBrutto { get; set; }
		public int GuestQtyTotal { get; set; }
		public int ReceiptsQtyTotal { get; set; }

		public decimal? CashAmountTotal
		{
			get
			{
				// Passing null as the default means a payment type with no entry in PaymentSums
				// gives null rather than 0, so the report can tell an absent payment type from a
				// zero amount. The properties below follow the same pattern, each for its own
				// payment id.
				var sum = PaymentSums.TryGetValueOrDefault (Payments.CashId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? CreditCardAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.CreditCardId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? OnAccountAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.OnAccountId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? GuestAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.GuestId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? EftAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.EftId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? UberEatsAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.UberEatsId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? MrDeliveryAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.MrDeliveryId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? BoltAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.BoltId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? ZapperAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.ZapperId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? SnapScanAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.SnapScanId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? OnlineCashAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.OnlineCashId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? OnlineCreditCardAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.OnlineCreditCardId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? OnlinePaymentAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.OnlinePaymentId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? OnlineLoyaltyAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.OnlineLoyaltyId, null);
				return sum?.amount_brutto;
			}
		}
		public decimal? OnlinePromoCodeAmountTotal
		{
			get
			{
				var sum = PaymentSums.TryGetValueOrDefault (Payments.OnlinePromoCodeId, null);
				return sum?.amount_brutto;
			}
		}

		public decimal? VoidsTotal
		{
			get
			{
				// Null is returned instead of 0 when VoidItemSums fails IsNotNOE.
				if (!VoidItemSums.IsNotNOE ())
					return null;
				// Adds the gross total of each voided item, e.g. voids of 10.00 and 5.50 give
				// 15.50.
				return VoidItemSums.Sum (v =>  v.ritem_total_brutto);
			}
		}
		public decimal TotalCommissionBrutto { get; set; }

		/// <summary>
		/// When _report is null, the ?? gives true; otherwise the setting is read with true as its
		/// default, so a section is shown unless the setting turns it off. The flags below follow
		/// the same rule.
		/// </summary>
		public bool ShowPendingSales_A4 => _report?.appsetts.GetBool ("rset_show_pending_sales_a4_format", true) ?? true;
		public bool ShowPendingSales_Receipt => _report?.appsetts.GetBool ("rset_show_pending_sales_receipt_format", true) ?? true;

		public bool ShowPayments_A4 => _report?.appsetts.GetBool ("rset_show_payments_a4_format", true) ?? true;
		public bool ShowPayments_Receipt => _report?.appsetts.GetBool ("rset_show_payments_receipt_format", true) ?? true;

		public bool ShowDepartments_A4 => _report?.appsetts.GetBool ("rset_show_departments_a4_format", true) ?? true;
		public bool ShowDepartments_Receipt => _report?.appsetts.GetBool ("rset_show_departments_receipt_format", true) ?? true;

		public bool ShowGroups_A4 => _report?.appsetts.GetBool ("rset_show_groups_a4_format", true) ?? true;
		public bool ShowGroups_Receipt => _report?.appsetts.GetBool ("rset_show_groups_receipt_format", true) ?? true;

		/// <summary>
		/// Price levels have only an A4 flag here, with no receipt-format counterpart.
		/// </summary>
		public bool ShowPriceLevels_A4 => _report?.appsetts.GetBool ("rset_show_pricelevels_a4_format", true) ?? true;
		#endregion
	}
}
