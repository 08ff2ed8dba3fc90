/*
 * Totals finished purchase and refund receipts twice: once per end-of-day record (EodSum) and once
 * per business day (DailySum) whose boundary is shifted by a configured day-start time.
 * GenerateData clears both dictionaries and reads the day-start offset before handing over to the
 * base class. Each page passed to GenerateDataPage is fetched by ListData, whose filters come from
 * PrepareCriteria, and every receipt is folded into both sums. The collected totals then feed the
 * RDLC data sources, the plain-text receipt layout and the JSON section export and import.
 */
using NHibernate;
using NHibernate.Criterion;
using Newtonsoft.Json;
using Microsoft.Reporting.WinForms;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using StandardDataDb.Translate;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static StandardDataDb.Entities.ReportFilters;
using System.Text;

namespace ReportDb.ReportsUI
{
	public class EodRangeReport : BaseReportUI
	{	
		/// <summary>
		/// EodSums is keyed by the receipt's ClockinEodId, so it holds one entry per EOD met.
		/// DailySums is keyed by the shifted calendar date that Generate_Daily computes.
		/// </summary>
		private Dictionary<Guid, EodSum> EodSums = new Dictionary<Guid, EodSum>();
		private Dictionary<DateTime, DailySum> DailySums = new Dictionary<DateTime, DailySum>();

		public EodRangeReport(StandardDataDb.Entities.Reports report, List<ReportFilters> reportFilters, Microsoft.Reporting.WinForms.LocalReport lp) : base(report, reportFilters, lp)
		{
		}

		public override string ReportEmbeddedResource { get { return "ReportDb.rdl.EodRangeReport.rdlc"; } }

		public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
		{
			 lp = base.SetLocalReport(lp, setLocalInstance);

			// The report object itself is a one-row source so the RDLC can bind report-level
			// properties. eodsDS receives a list built from the current EodSums values.
			lp.DataSources.Add(new ReportDataSource("reportDS", new List<EodRangeReport> { this }));
			lp.DataSources.Add(new ReportDataSource("eodsDS", EodSums.Values.ToList()));

			return lp;
		}

		override public bool IsFullPreviewAvailable { get { return true; } }
		override public bool IsReceiptPreviewAvailable { get { return true; } }
		public static List<ReportFilterType> SupportedFilterTypes { get {
			return new List<ReportFilterType> { ReportFilterType.Date_Range, ReportFilterType.Time_Range, ReportFilterType.EOD_Range, ReportFilterType.Clockin_No, ReportFilterType.Cashup, ReportFilterType.Employee, ReportFilterType.OpenEmployee, ReportFilterType.Revenue_Center, ReportFilterType.POS_Terminal };
		} }

		/// <summary>
		/// Minutes after midnight at which a business day begins, for example 360 for 06:00.
		/// GenerateData sets it and Generate_Daily reads it.
		/// </summary>
		int _dayStartMinutes = 0;
		protected override bool GenerateData()
        {
            try
            {
				// Without clearing, a second generation would add every receipt on top of the
				// previous run's totals.
				EodSums.Clear();
				DailySums.Clear();
				var dayStart = AppSetts.ReportDayStartTimeExe;
				_dayStartMinutes = dayStart.HasValue ? (int)dayStart.Value.TimeOfDay.TotalMinutes : 0;
				return base.GenerateData();
			}
            catch(Exception ex)
            {
				TraceHelper.Ex(ex, typeof(EodRangeReport));
				return false;
			}
		}
        protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
		{
			var data_rows = ListData(eod, clockin, cashup, fromDate, toDate, pageindex, pagesize);			
			// ListData returns null on a database failure, which is reported as -1. An empty page
			// returns 0.
			if (LinqHelper.IsNOE(data_rows)) return data_rows == null ? -1 : data_rows.Count;
			foreach (var receipt in data_rows)
            {
				Generate_Eod(receipt);
				Generate_Daily(receipt);
			}
			return data_rows.Count;
        }

        private void Generate_Eod(Receipts receipt)
        {
            try
            {
				EodSum eodsum;
				// The first receipt of an EOD creates its entry from receipt.clockin.eod, which
				// ListData fetches eagerly. An exception is logged and the rest of that receipt's
				// additions are skipped.
				if (!EodSums.TryGetValue(receipt.ClockinEodId, out eodsum))
				{
					eodsum = new EodSum(receipt.clockin.eod);
					EodSums.Add(receipt.ClockinEodId, eodsum);
				}

				eodsum.total_brutto += receipt.total_brutto;
				eodsum.total_netto += receipt.total_netto;
				eodsum.total_taxamount += receipt.total_taxamount;
				eodsum.total_discount_brutto += receipt.total_discount_brutto;
				eodsum.total_gratuity_brutto += receipt.total_gratuity_brutto;
				eodsum.total_receipts_count++;
			}
            catch (Exception ex)
            {
				TraceHelper.Ex(ex, typeof(EodRangeReport));
            }
        }

		private void Generate_Daily(Receipts receipt)
        {
            try
            {
				// A receipt without a local finalize time still counts toward its EOD but not
				// toward any day.
				if (!receipt.finalizedLocal.HasValue)
					return;
				
				// With a 06:00 start, a receipt finalized at 02:30 becomes 20:30 of the previous
				// date. It therefore lands in the previous day's bucket, whose window runs from
				// 06:00 that day to 06:00 the next.
				var finalized = receipt.finalizedLocal.Value.AddMinutes(-_dayStartMinutes);
				var day = finalized.Date; 
				DailySum dailysum;
				if (!DailySums.TryGetValue(day, out dailysum))
				{
					var dayStart = day.AddMinutes(_dayStartMinutes);
					dailysum = new DailySum(day, dayStart);
					DailySums.Add(day, dailysum);
				}

				dailysum.total_brutto += receipt.total_brutto;
				dailysum.total_netto += receipt.total_netto;
				dailysum.total_taxamount += receipt.total_taxamount;
				dailysum.total_discount_brutto += receipt.total_discount_brutto;
				dailysum.total_gratuity_brutto += receipt.total_gratuity_brutto;
				dailysum.total_receipts_count++;
			}
            catch (Exception ex)
            {
				TraceHelper.Ex(ex, typeof(EodRangeReport));
            }
        }

		override public string Report2String(LType ltype)
		{
			try
			{
				var strb = new StringBuilder();
				strb.Append(base.Report2String(ltype));

				strb.Append(Print2String.GenTextB("EODs:\n", ltype, true));
				strb.Append("==========================================\n");
				// Sorting by eod_nr makes the printed order independent of the order in which
				// receipts arrived.
				foreach (var eodsum in EodSums.Values.OrderBy(u=>u.eod_nr))
                {
					strb.AppendFormat("EOD #{0}:\n", eodsum.eod_nr);
					// Each row is a 20-character left-aligned label followed by a 22-character
					// right-aligned value. G prints the general date and time.
					strb.AppendFormat("{0,-20}{1,22:G}\n", "   Start:", eodsum.eod_started);
					strb.AppendFormat("{0,-20}{1,22:G}\n", "   End:", eodsum.eod_ended);
					// Casting TotalHours keeps hours past 24, so a duration of 26 hours 5 minutes
					// prints "26h 05m".
					strb.AppendFormat("{0,-20}{1,22}\n", "   Duration:", string.Format("{0}h {1:00}m", (int)eodsum.eod_DurationHmm.TotalHours, eodsum.eod_DurationHmm.Minutes));
					strb.AppendFormat("{0,-20}{1,22}\n", "   Orders:", eodsum.total_receipts_count);
					strb.AppendFormat("{0,-20}{1,22:0.00}\n", "   Discount:", eodsum.total_discount_brutto);
					strb.AppendFormat("{0,-20}{1,22:0.00}\n", "   Gratuity:", eodsum.total_gratuity_brutto);
					strb.AppendFormat("{0,-20}{1,22:0.00}\n", "   Total excl VAT:", eodsum.total_netto);
					strb.AppendFormat("{0,-20}{1,22:0.00}\n", "   VAT:", eodsum.total_taxamount);
					strb.AppendFormat("{0,-20}{1,22:0.00}\n", "   Total:", eodsum.total_brutto);
					strb.Append("\n");

				}
				strb.Append("\n\n");

				strb.Append(base.Report2String_End(ltype));
				return strb.ToString();
			} catch (Exception ex)
            {
				TraceHelper.Ex(ex, typeof(EodRangeReport));
				// Callers receive null rather than a partial text when formatting fails.
				return null;
            }
		}

		private NHibernate.IQueryOver<Receipts, Receipts> PrepareCriteria(NHibernate.ISession isess, NHibernate.IQueryOver<Receipts, Receipts> cri, Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDay, DateTime? toDay)
		{
			Clockins As_clockin = null;
			// The clockin alias lets the EOD and employee filters test clockin columns. Only
			// Purchase or Refund receipts with Finished status qualify.
			cri.JoinAlias(r => r.clockin, () => As_clockin)
				.Where(r => (r.type == (Int32)Receipts.ReceiptType.Purchase || r.type == (Int32)Receipts.ReceiptType.Refund) && r.status == (Int32)Receipts.ReceiptStatus.Finished);
			
			if (eod != null)
				cri.Where(r => As_clockin.eod == eod);

			if (clockin != null)
				cri.Where(r => r.clockin == clockin);

			if (cashup != null)
				cri.Where(r => r.cashup == cashup);
			
			// The lower bound is inclusive and the upper bound exclusive. Both are converted to
			// UTC and passed through DateHelper's SQL min and max validation before comparison
			// with finalized.
			if (fromDay.HasValue)
				cri.Where(r => r.finalized >= DateHelper.ValidateSqlMin(((DateTime)fromDay).ToUniversalTime()));
			if (toDay.HasValue)
				cri.Where(r => r.finalized < DateHelper.ValidateSqlMax(((DateTime)toDay).ToUniversalTime()));

			Sessions As_session = null;
			cri.JoinAlias(r => r.session, () => As_session);
			// Each list filter is applied only when its list is non-empty. An empty or null list
			// leaves that dimension unrestricted.
			var revcenters = GetRevCenters();
			if (!LinqHelper.IsNOE(revcenters))
            {
				// The revenue center is reached through the receipt's session and then that
				// session's cash register.
				cri.JoinQueryOver(s => As_session.cashregister)
					.WhereRestrictionOn(c => c.revcenter).IsIn(revcenters);
			}
			var cashregs = GetCashRegisters();
			if (!LinqHelper.IsNOE(cashregs))
			{
				cri.WhereRestrictionOn(s => As_session.cashregister)
					.IsIn(cashregs);
			}

			var userids = GetUsers();
			if (!LinqHelper.IsNOE(userids))
            {
				cri.WhereRestrictionOn(s => As_clockin.user)
					.IsIn(userids);
			}
			var openids = GetOpenUsers();
			if (!LinqHelper.IsNOE(openids))
			{
				// The open-employee filter matches the user of the session that created the
				// receipt. The employee filter above matches the clockin's user instead.
				Sessions As_createsession = null;
				cri.JoinAlias(r => r.createsession, () => As_createsession);
				cri.WhereRestrictionOn(s => As_createsession.user)
					.IsIn(openids);
			}

			return cri;
		}

		/// <summary>
		/// The count uses the same PrepareCriteria filters as ListData, so the total matches the
		/// rows that paging returns. An exception yields -1.
		/// </summary>
		protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
			return new DbScope().RunBodyTransaction(dbs =>
			{
				var cri = PrepareCriteria(dbs.NhSession, dbs.QueryOver<Receipts>(QueryTimeoutSeconds, false), eod, clockin, cashup, fromDate, toDate);

				return cri.RowCount();

			}, typeof(EodRangeReport), exceptionBody: (ex) => -1);
		}

		private IList<Receipts> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, int pageindex, int pagesize)
        {
			return new DbScope().RunBodyTransaction(dbs =>
			{
				var cri = PrepareCriteria(dbs.NhSession, dbs.QueryOver<Receipts>(QueryTimeoutSeconds, false), eod, clockin, cashup, fromDate, toDate);

				// Ordering by idx keeps page boundaries stable. For example, page index 2 with
				// size 500 skips 1000 rows and takes the next 500.
				cri.OrderBy(r => r.idx).Asc
				.Fetch(SelectMode.Fetch, r => r.clockin)
				.Fetch(SelectMode.Fetch, r => r.clockin.eod)
					.Skip(pageindex * pagesize).Take(pagesize);

				// On failure the exception is recorded in FailureException, IsFailure is set and
				// null is returned, which GenerateDataPage turns into -1.
				return cri.List();
			}, typeof(EodRangeReport), exceptionBody: (ex) => { FailureException = ex; IsFailure = true; return null; });
        }

        /// <summary>
        /// The section names are the same constants that ImportDataSectionsFromJSON matches on, so
        /// an export can be read back.
        /// </summary>
        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            return new List<ReportSection>(){
				CreateJsonSection(EodSumsSectionName, EodSums),
				CreateJsonSection(DailySumsSectionName, DailySums),
			};
        }

		private const string EodSumsSectionName = "EodSums";
		private const string DailySumsSectionName = "DailySums";

		/// <summary>
		/// Returns false only for a null or empty list. Sections with other names or non-JSON
		/// formats are ignored, leaving the matching dictionary as it was.
		/// </summary>
		public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
		{
			if (LinqHelper.IsNOE(reportSections)) return false;
            foreach (var section in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
				if (section.Name == EodSumsSectionName) EodSums = DeserializeJsonSection<Dictionary<Guid, EodRangeReport.EodSum>>(section);
				else if (section.Name == DailySumsSectionName) DailySums = DeserializeJsonSection<Dictionary<DateTime, DailySum>>(section);
			}

			return true;
		}

		/// <summary>
		/// Holds a copy of the EOD's header fields plus running totals. The parameterless
		/// constructor allows an instance to be built without an Eods entity.
		/// </summary>
		public class EodSum
		{
			public EodSum() { }
			public EodSum(Eods e) : this()
            {
				eod_id = e.id;
				eod_nr = e.nr;
				eod_started = e.startedLocal;
				eod_ended = e.endedLocal;
				eod_DurationHmm = e.DurationHmm;
				eod_UrlEntityId = e.urlEntityId;
			}
			public Guid eod_id { get; set; }
			public int eod_nr { get; set; }
			public DateTime eod_started { get; set; }
			public DateTime? eod_ended { get; set; }
			public TimeSpan eod_DurationHmm { get; set; }

			public decimal total_brutto { get; set; }
			public decimal total_netto { get; set; }
			public decimal total_taxamount { get; set; }
			public decimal total_discount_brutto { get; set; }
			public decimal total_gratuity_brutto { get; set; }
			public int total_receipts_count { get; set; }
			public string eod_UrlEntityId { get; set; }
		}

		/// <summary>
		/// day is the shifted date used as the key. day_start adds the offset back, and day_end
		/// lies exactly one day later, so each window spans 24 hours.
		/// </summary>
		public class DailySum
        {
			public DailySum() { }
            public DailySum(DateTime day, DateTime dayStart) : this()
            {
				this.day = day;
				day_start = dayStart;
				day_end = dayStart.AddDays(1);
			}
            
			public DateTime day { get; set; }

			public DateTime day_start { get; set; }
			public DateTime day_end { get; set; }

			public decimal total_brutto { get; set; }
			public decimal total_netto { get; set; }
			public decimal total_taxamount { get; set; }
			public decimal total_discount_brutto { get; set; }
			public decimal total_gratuity_brutto { get; set; }
			public int total_receipts_count { get; set; }
		}
	}
}
