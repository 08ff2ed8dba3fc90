/*
 * Builds a discount report from receipts, with one row list for discounted receipt items and one
 * for discounts on whole receipts, and binds both to an RDLC local report. GenerateData empties
 * both lists and then hands over to the base class. GenerateDataPage and GetDataTotalCount
 * override the base class's paging hooks. Both the count and the page query take their filters
 * from PrepareCriteria, so they select the same receipts. Generate_ItemAndChecks turns each loaded
 * receipt into rows. The two lists can also be exported to named JSON sections and restored from
 * them, so a report can be rebuilt without querying again.
 */
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using Newtonsoft.Json;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using StandardDataDb;
using StandardDataDb.Entities;
using static StandardDataDb.Api.ReportObj;
using StandardPure;
using StandardUtilities;

namespace ReportDb.ReportsUI
{
	public class DiscountItemsReport : BaseReportUI
	{
		/// <summary>
		/// Export and import look sections up by these names, so both must use the same constants.
		/// </summary>
		private const string DiscountItemSumsSectionName = "DiscountItemSums";
		private const string DiscountCheckSumsSectionName = "DiscountCheckSums";
		/// <summary>
		/// The lists are readonly because SetLocalReport hands these exact instances to the report,
		/// so they are refilled in place and never replaced.
		/// </summary>
		private readonly List<DiscountItemSum> DiscountItemSums = new List<DiscountItemSum>();
		private readonly List<DiscountCheckSum> DiscountCheckSums = new List<DiscountCheckSum>();

		public DiscountItemsReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp) : base(report, reportFilters, lp) { }

		/// <summary>
		/// A flat row for one discounted receipt item. It copies the receipt header fields so the
		/// report needs no entity navigation.
		/// </summary>
		public class DiscountItemSum
		{
			/// <summary>
			/// The parameterless constructor lets JSON import create rows before setting their
			/// properties.
			/// </summary>
			public DiscountItemSum() { }
			public DiscountItemSum(RItems ritem, Receipts receipt)
			{
				receipt_id = receipt.id;
				receipt_Number = receipt.Number;
				receipt_UrlEntityId = receipt.urlEntityId;
				// An open receipt has no finalized time, so its modified time is used instead,
				// converted to local time for display.
				receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
				receipt_DeskAndSeatName = receipt.DeskAndSeatName;
				receipt_total_brutto = receipt.total_brutto;
				ritem_articlename = ritem.articlename;
				ritem_DiscountId = ritem.DiscountId;
				ritem_DiscountName = ritem.DiscountReceiptName;
				ritem_discount_brutto = ritem.discount_brutto;
				ritem_DiscountUserId = ritem.DiscountUserId;
				ritem_DiscountUserName = ritem.DiscountUserReportName;
				ritem_DiscountExeUserName = ritem.DiscountExeUserReportName;
				ritem_DiscountNameAndComments = StrHelper.JoinNotNOE(": ", ritem.DiscountReceiptName, ritem.discountcomment);
			}
			public Guid receipt_id { get; set; }
			public string receipt_Number { get; set; }
			public string receipt_UrlEntityId { get; set; }
			public DateTime receipt_finalized { get; set; }
			public string receipt_DeskAndSeatName { get; set; }
			public decimal receipt_total_brutto { get; set; }
			public string ritem_articlename { get; set; }
			public Guid? ritem_DiscountId { get; set; }
			public string ritem_DiscountName { get; set; }
			public decimal ritem_discount_brutto { get; set; }
			public Guid? ritem_DiscountUserId { get; set; }
			public string ritem_DiscountUserName { get; set; }
			public string ritem_DiscountExeUserName { get; set; }
			public string ritem_DiscountNameAndComments { get; set; }
		}

		/// <summary>
		/// A flat row for a discount applied to a whole receipt rather than to one item.
		/// </summary>
		public class DiscountCheckSum
		{
			public DiscountCheckSum() { }
			public DiscountCheckSum(Receipts receipt)
			{
				receipt_id = receipt.id;
				receipt_Number = receipt.Number;
				receipt_UrlEntityId = receipt.urlEntityId;
				receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
				receipt_DeskAndSeatName = receipt.DeskAndSeatName;
				receipt_total_brutto = receipt.total_brutto;
				receipt_DiscountId = receipt.DiscountId;
				receipt_DiscountName = receipt.DiscountReceiptName;
				receipt_discount_brutto = receipt.discount_brutto;
				receipt_DiscountUserId = receipt.DiscountUserId;
				receipt_DiscountUserName = receipt.DiscountUserReportName;
				receipt_DiscountExeUserName = receipt.DiscountExeUserReportName;
				receipt_DiscountNameAndComments = StrHelper.JoinNotNOE(": ", receipt.DiscountReceiptName, receipt.discountcomment);
			}
			public Guid receipt_id { get; set; }
			public string receipt_Number { get; set; }
			public string receipt_UrlEntityId { get; set; }
			public DateTime receipt_finalized { get; set; }
			public string receipt_DeskAndSeatName { get; set; }
			public decimal receipt_total_brutto { get; set; }
			public Guid? receipt_DiscountId { get; set; }
			public string receipt_DiscountName { get; set; }
			public decimal receipt_discount_brutto { get; set; }
			public Guid? receipt_DiscountUserId { get; set; }
			public string receipt_DiscountUserName { get; set; }
			public string receipt_DiscountExeUserName { get; set; }
			public string receipt_DiscountNameAndComments { get; set; }
		}

		/// <summary>
		/// The name of the RDLC layout embedded in the assembly.
		/// </summary>
		public override string ReportEmbeddedResource => "ReportDb.rdl.DiscountItemsReport.rdlc";

		public override bool IsFullPreviewAvailable => true;
		public override bool IsReceiptPreviewAvailable => false;

		public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
		{
			lp = base.SetLocalReport(lp, setLocalInstance);
			// The data source names must match the datasets in the RDLC. The report object itself
			// goes in as a one-item list so the layout can bind its properties.
			lp.DataSources.Add(new ReportDataSource("reportDS", new List<DiscountItemsReport> { this }));
			lp.DataSources.Add(new ReportDataSource("discountitemsDS", DiscountItemSums));
			lp.DataSources.Add(new ReportDataSource("discountchecksDS", DiscountCheckSums));
			return lp;
		}

		/// <summary>
		/// The filter types this report offers in its filter UI.
		/// </summary>
		public static List<ReportFilters.ReportFilterType> SupportedFilterTypes => new List<ReportFilters.ReportFilterType>
		{ ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.Employee, ReportFilters.ReportFilterType.OpenEmployee, ReportFilters.ReportFilterType.Revenue_Center, ReportFilters.ReportFilterType.POS_Terminal };

		protected override bool GenerateData()
		{
			try
			{
				// Clearing first stops rows from a previous run from piling up on the next one.
				DiscountItemSums.Clear();
				DiscountCheckSums.Clear();
				return base.GenerateData();
			}
			catch (Exception ex)
			{
				// Failures are logged through Ex and reported as false rather than rethrown.
				ex.Ex(typeof(DiscountItemsReport));
				return false;
			}
		}

		protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime,
			int pageindex, int pagesize)
		{
			var receipts = ListData(eod, clockin, cashup, fromDate, toDate, pageindex, pagesize);
			// A null list means ListData failed and gives -1, while an empty page gives 0.
			if (receipts.IsNOE())
				return receipts?.Count ?? -1;
			foreach (var receipt in receipts)
				Generate_ItemAndChecks(receipt);
			return receipts.Count();
		}

        private void Generate_ItemAndChecks(Receipts receipt)
		{
			try
			{
				// Only active item-type rows with a nonzero discount count, so negative discount
				// amounts are included as well.
				var discountItems = receipt.ritems.Where(r => r.IsItemType && r.IsActiveStatus && r.discount_brutto != 0.0M);
				foreach (var discountItem in discountItems)
				{
					var reportRow = new DiscountItemSum(discountItem, receipt);
					DiscountItemSums.Add(reportRow);
				}

				// A receipt-level discount is recorded separately from item discounts, so one
				// receipt can produce rows in both lists.
				if (receipt.discount_brutto != 0.0M)
				{
					var reportRow = new DiscountCheckSum(receipt);
					DiscountCheckSums.Add(reportRow);
				}
			}
			catch (Exception ex)
			{
				// An error on one receipt is logged and the page goes on. Any item rows already
				// added for that receipt are kept.
				ex.Ex(typeof(DiscountItemsReport));
			}
		}

		/// <summary>
		/// Applies all report filters to either a live or a detached query. That lets the row count
		/// and the page query select exactly the same receipts.
		/// </summary>
		private NHibernate.IQueryOver<Receipts, Receipts> PrepareCriteria(NHibernate.ISession isess, NHibernate.IQueryOver<Receipts, Receipts> cri,
			Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDay, DateTime? toDay)
		{
			Clockins As_clockin = null;
			// JoinAlias makes an inner join by default, so receipts without a clockin are left
			// out.
			cri.JoinAlias(r => r.clockin, () => As_clockin);
			// Only receipts that have a nonzero total discount can produce rows, which keeps pages
			// from filling with receipts that add nothing.
			cri.Where(r => ((r.type == 0) || (r.type == 1)) && r.status != (int)Receipts.ReceiptStatus.Deleted && (r.total_discount_brutto != 0M));
			if (eod != null)
				cri.Where(r => As_clockin.eod == eod);
			if (clockin != null)
				cri.Where(r => r.clockin == clockin);
			if (cashup != null)
				cri.Where(r => r.cashup == cashup);
			// Dates are converted to UTC and clamped to the SQL range. The lower bound is
			// inclusive and the upper bound exclusive.
			if (fromDay.HasValue)
				cri.Where(r => r.finalized >= DateHelper.ValidateSqlMin(fromDay.Value.ToUniversalTime()));
			if (toDay.HasValue)
				cri.Where(r => r.finalized < DateHelper.ValidateSqlMax(toDay.Value.ToUniversalTime()));

			CashRegisters As_cashregister = null;
			Sessions As_session = null;
			cri.JoinAlias(r => r.session, () => As_session);
			var revcenters = GetRevCenters();
			// Revenue centers are reached through the session's cash register, so this adds a join
			// only when that filter is set.
			if (revcenters.IsNotNOE())
				cri.JoinQueryOver(s => As_session.cashregister, () => As_cashregister).WhereRestrictionOn(c => c.revcenter).IsIn(revcenters);
			var cashregisters = GetCashRegisters();
			if (cashregisters.IsNotNOE())
				cri.WhereRestrictionOn(s => As_session.cashregister).IsIn(cashregisters);
			var usersFilter = GetUsers();
			if (usersFilter.IsNotNOE())
				cri.WhereRestrictionOn(s => As_clockin.user).IsIn(usersFilter);
			var openUsersFilter = GetOpenUsers();
			// Open-employee filtering matches the user of the session that created the receipt,
			// not the clocked-in user.
			if (openUsersFilter.IsNotNOE())
			{
				Sessions As_createsession = null;
				cri.JoinAlias(r => r.createsession, () => As_createsession);
				cri.WhereRestrictionOn(s => As_createsession.user).IsIn(openUsersFilter);
			}

			return cri;
		}

		protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
		{
			return new DbScope().RunBodyTransaction(delegate (DbScope dbs)
			{
				// Returns -1 on any exception, which callers can tell apart from a real count of
				// zero.
				return ((NHibernate.IQueryOver<Receipts>)PrepareCriteria(dbs.NhSession,
					dbs.QueryOver<Receipts>(QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate))
					.RowCount();
			}, typeof(DiscountItemsReport),
			exceptionBody: ex => -1);
		}

		/// <summary>
		/// Pages in two steps. A subquery picks one page of receipt ids ordered by idx, and the
		/// outer query loads those receipts with eager fetches. Fetching the ritems collection
		/// multiplies rows, so paging on ids keeps page sizes right. DistinctRootEntity folds the
		/// duplicate roots back into single receipts.
		/// </summary>
		private IList<Receipts> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate,
			int pageindex, int pagesize)
		{
			return new DbScope().RunBodyTransaction(delegate (DbScope dbs)
			{
				var idsCri = DbScope.DetachedQueryOver<Receipts>();
				PrepareCriteria(dbs.NhSession, idsCri, eod, clockin, cashup, fromDate, toDate);
				// For example, pageindex 2 with pagesize 50 skips 100 ids and takes the next 50.
				idsCri.Select(r => r.id).OrderBy(r => r.idx).Asc.Skip(pageindex * pagesize).Take(pagesize);
				return dbs.QueryOver<Receipts>(QueryTimeoutSeconds)
					.WithSubquery.WhereProperty(r => r.id).In(idsCri)
					.Fetch(SelectMode.Fetch, r => r.discountuser)
					.Fetch(SelectMode.Fetch, r => r.discountexeuser)
					.Fetch(SelectMode.Fetch, r => r.discount)
					.Fetch(SelectMode.Fetch, r => r.desk)
					.Fetch(SelectMode.Fetch, r => r.ritems)
					.Fetch(SelectMode.Fetch, r => r.ritems.First().discountuser)
					.Fetch(SelectMode.Fetch, r => r.ritems.First().discountexeuser)
					.Fetch(SelectMode.Fetch, r => r.ritems.First().discount)
					.OrderBy(r => r.idx).Asc
					.TransformUsing(Transformers.DistinctRootEntity)
					.List();
			}, typeof(DiscountItemsReport),
			exceptionBody: ex =>
			{
				// On failure the report is marked failed and null is returned, which
				// GenerateDataPage turns into -1.
				this.FailureException = ex;
				this.IsFailure = true;
				return null;
			});
		}

		public override List<ReportSection> ExportDataSectionsToJSON()
		{
			// Each list is written as its own named section for later import.
			return new()
			{
				CreateJsonSection(DiscountItemSumsSectionName, DiscountItemSums),
				CreateJsonSection(DiscountCheckSumsSectionName, DiscountCheckSums),
			};
		}

		public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
		{
			// Returns false when there is nothing to import.
			if (reportSections.IsNOE())
				return false;

			// Sections that are neither JSON nor gzip JSON, or whose names match neither constant,
			// are skipped. A list with no matching section keeps its current rows.
			foreach (var section in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
			{
				if (section.Name == DiscountItemSumsSectionName)
				{
					// The list is cleared before deserializing, so an empty or null section leaves
					// it empty rather than stale.
					DiscountItemSums.Clear();
					var restord = DeserializeJsonSection<List<DiscountItemSum>>(section);
					if (restord.IsNotNOE()) DiscountItemSums.AddRange(restord);
				}
				else if (section.Name == DiscountCheckSumsSectionName)
				{
					DiscountCheckSums.Clear();
					var restord = DeserializeJsonSection<List<DiscountCheckSum>>(section);
					if (restord.IsNotNOE()) DiscountCheckSums.AddRange(restord);
				}
			}

			return true;
		}

	}
}
