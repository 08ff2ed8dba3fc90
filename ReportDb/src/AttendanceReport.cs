/*
 * Builds an attendance report from clock-in records of the clock-in/out and break types,
 * flattening each fetched row into a ClockinSum kept in LogSums. GenerateData empties LogSums
 * before deferring to the base class. GetDataTotalCount and GenerateDataPage serve counting and
 * paging, and both query through PrepareCriteria, so the count and the pages apply the same
 * filters. The single LogSums list then feeds the RDLC data sources, the plain-text output of
 * Report2String and JSON export, and ImportDataSectionsFromJSON can refill it in place of a
 * database run.
 */
using Microsoft.Reporting.WinForms;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using StandardDataDb.Translate;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ReportDb.ReportsUI
{
    public class AttendanceReport : BaseReportUI
    {
        private const string LogSumsSectionName = "LogSums";

        /// <summary>
        /// Shared result rows for every output path; they are appended page by page and cleared
        /// only by GenerateData or by importing a LogSums section.
        /// </summary>
        private readonly List<ClockinSum> LogSums = new List<ClockinSum>();

        public AttendanceReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp)
        : base(report, reportFilters, lp)
        {

        }


        public override string ReportEmbeddedResource => @"ReportDb.rdl.AttendanceReport.rdlc";
        public override bool IsFullPreviewAvailable => true;
        public override bool IsReceiptPreviewAvailable => true;

        public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
        {
            lp = base.SetLocalReport(lp, setLocalInstance);


            // "reportDS" wraps this report object in a one-item list so the RDLC can bind to its
            // public properties as a single row, while "logsDS" binds one row per ClockinSum.
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<AttendanceReport> { this }));

            lp.DataSources.Add(new ReportDataSource("logsDS", LogSums));

            return lp;
        }

        /// <summary>
        /// A new list is built on each access, so callers may change it without affecting other
        /// callers.
        /// </summary>
        public static List<ReportFilters.ReportFilterType> SupportedFilterTypes =>
          new List<ReportFilters.ReportFilterType>
           { ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.Employee, ReportFilters.ReportFilterType.Clockin_Type };


        protected override bool GenerateData()
        {
            try
            {

                // Clearing first keeps a second generation run from duplicating rows left by the
                // previous one.
                LogSums.Clear();
                return base.GenerateData();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(AttendanceReport));
                return false;
            }
        }

        protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            var logs = ListData(eod, fromDate, toDate, pageindex, pagesize);

            if (logs.IsNOE())
            {
                // ListData returns null when its query fails, which becomes -1 here; a non-null
                // empty page returns its count of 0.
                return logs == null ? -1 : logs.Count;
            }

            Generate_Logs(logs);


            // The count covers fetched rows, not added ones: a page of 50 holding 3 auto-EOD rows
            // adds 47 sums but still returns 50.
            return logs.Count;

        }

        private void Generate_Logs(IList<Clockins> logs)
        {
            try
            {
                // Rows belonging to Users.AutoEodUserId are dropped; any exception is logged and
                // swallowed, so the page's return value does not reflect it.
                LogSums.AddRange(logs.Where(l => l.UserId != Users.AutoEodUserId).Select(l => new ClockinSum(l)));
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(AttendanceReport));
            }
        }

        public override string Report2String(LType ltype)
        {
            try
            {
                var sb = new StringBuilder();
                sb.Append(base.Report2String(ltype));

                sb.Append(Print2String.GenTextB("DURATION TOTALS\n", ltype, true));
                sb.Append("==========================================\n");
                // Sorting by idx before grouping makes users appear in the order of their earliest
                // entry.
                foreach (var group in LogSums.OrderBy(l => l.idx).GroupBy(l => l.UserId))
                {
                    sb.AppendFormat("{0}:\n", group.First().UserReportName);

                    // Hours come from TotalHours cast to int rather than Hours, so totals over a
                    // day stay whole: 1 day 3 h 5 min gives "27h 05m".
                    var sumBreack = new TimeSpan(group.Sum(l => l.DurationHmm_Break.Ticks));
                    // The doubled braces leave the composite format "{0,-21}{1,18}", a label
                    // left-aligned in 21 characters and a value right-aligned in 18, so 3 + 21 +
                    // 18 = 42 characters per line.
                    sb.AppendFormat($"   {{0,-21}}{{1,18}}\n", "Total Break", $"{(int)sumBreack.TotalHours}h {sumBreack.Minutes:00}m");

                    var sumClokIn = new TimeSpan(group.Sum(l => l.DurationHmm_ClockInOut.Ticks));
                    sb.AppendFormat($"   {{0,-21}}{{1,18}}\n", "Total Clock In/Out", $"{(int)sumClokIn.TotalHours}h {sumClokIn.Minutes:00}m");

                    var sum = new TimeSpan(group.Sum(l => l.DurationHmm.Ticks));
                    sb.AppendFormat($"   {{0,-21}}{{1,18}}\n", "Total", $"{(int)sum.TotalHours}h {sum.Minutes:00}m");

                    sb.Append("------------------------------------------\n");
                }

                sb.Append("\n\n");

                sb.Append(Print2String.GenTextB("CLOCK IN/OUT & BREAKS HISTORY\n", ltype, true));
                sb.Append("==========================================\n");
                // Unlike the totals, history keeps LogSums' stored order, which is idx order per
                // page after a database run, or the imported order.
                foreach (var item in LogSums)
                {
                    sb.AppendFormat("{0}:\n", item.UserReportName);

                    sb.AppendFormat($"   {{0,-21}}{{1,18}}\n", "Job", item.UserJobName);

                    sb.AppendFormat($"   {{0,-21}}{{1,18}}\n", "Type", item.TypeDisplay);

                    // ":g" is the culture's short date and time; a null endedLocal prints as
                    // blanks because composite formatting renders null as an empty string.
                    sb.AppendFormat($"   {{0,-21}}{{1,18:g}}\n", "Start", item.startedLocal);

                    sb.AppendFormat($"   {{0,-21}}{{1,18:g}}\n", "End", item.endedLocal);

                    sb.AppendFormat($"   {{0,-21}}{{1,18}}\n", "Duration", item.DurationHmmDisplay);

                    sb.Append("------------------------------------------\n");
                }

                sb.Append("\n\n");

                sb.Append(Report2String_End(ltype));

                return sb.ToString();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(AttendanceReport));
                // Failures are logged and yield null rather than a partial text.
                return null;
            }
        }

        private IQueryOver<Clockins, Clockins> PrepareCriteria(ISession isess, IQueryOver<Clockins, Clockins> cri,
            Eods eod,
            DateTime? fromDay, DateTime? toDay)
        {
            // Only the clock-in/out and break types are ever read, whatever the filters hold.
            cri.Where(l => l.type == (int)Clockins.ClockinType.ClockInOut || l.type == (int)Clockins.ClockinType.Break);

            if (eod != null)
            {
                cri.Where(l => l.eod == eod);
            }

            if (fromDay.HasValue)
            {
                // The date range is half-open on the start time only: rows with started >= from
                // and started < to are kept, so an entry that began before the range is excluded
                // even if it ended inside it.
                cri.Where(l => l.started >= DateHelper.ValidateSqlMin(fromDay.Value.ToUniversalTime())); ;
            }

            if (toDay.HasValue)
            {
                cri.Where(l => l.started < DateHelper.ValidateSqlMax(toDay.Value.ToUniversalTime()));
            }

            //Clockin Type
            var ctypes = GetClockinTypes();
            // Narrowing happens only when exactly one of the two types is selected; selecting
            // both, neither, or only other types leaves both types in.
            if (!ctypes.IsNOE() && !(ctypes.Contains(Clockins.ClockinType.ClockInOut) && ctypes.Contains(Clockins.ClockinType.Break)))
            {
                if (ctypes.Contains(Clockins.ClockinType.ClockInOut))
                    cri.Where(l => l.type == (int)Clockins.ClockinType.ClockInOut);
                else if (ctypes.Contains(Clockins.ClockinType.Break))
                    cri.Where(l => l.type == (int)Clockins.ClockinType.Break);
            }

            //User fullnames
            var users = GetUsers();
            // With no selected users every user is included.
            if (!users.IsNOE())
                cri.WhereRestrictionOn(l => l.user).IsIn(users);

            return cri;
        }


        protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            // Counting uses the same criteria as ListData, and any database error is reported as
            // -1 instead of throwing.
            return new DbScope().RunBodyTransaction(

                      dbs =>
                      {
                          var cri = PrepareCriteria(dbs.NhSession, dbs.QueryOver<Clockins>(QueryTimeoutSeconds, false), eod, fromDate, toDate);

                          return cri.RowCount();
                      }

                  , typeof(AttendanceReport)
                  , false
                  , null
                  , ex =>
                  {
                      return -1;
                  }
                  );
        }

        private IList<Clockins> ListData(Eods eod, DateTime? fromDay, DateTime? toDay, int pageindex, int pagesize)
        {
            return new DbScope().RunBodyTransaction(

                      dbs =>
                      {
                          var cri = PrepareCriteria(dbs.NhSession, dbs.QueryOver<Clockins>(QueryTimeoutSeconds, false), eod, fromDay, toDay);

                          // Ordering by idx keeps the Skip/Take pages consistent from one call to
                          // the next; pageindex is zero-based, so page 2 of size 100 skips 200
                          // rows. User and user job are fetched in the same query because
                          // ClockinSum copies their names.
                          return cri.OrderBy(l => l.idx).Asc
                          .Fetch(SelectMode.Fetch, l => l.user)
                          .Fetch(SelectMode.Fetch, l => l.userjob)
                          .Skip(pageindex * pagesize)
                          .Take(pagesize)
                          .List();
                      }

                  , typeof(AttendanceReport)
                  , false
                  , null
                  , ex =>
                  {
                      // The failure is recorded on the report before returning null, which
                      // GenerateDataPage then turns into -1.
                      FailureException = ex;
                      IsFailure = true;
                      return null;
                  }
                  );
        }

        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            return new List<ReportSection>
            {
                CreateJsonSection(LogSumsSectionName, LogSums)
            };
        }
        /// <summary>
        /// Returns false only for a null or empty list; otherwise true, even when no section
        /// matched, in which case LogSums is left as it was.
        /// </summary>
        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            if (reportSections.IsNOE())
                return false;

            // Only sections in JSON or gzipped JSON format are considered; sections in other
            // formats are ignored.
            var sections = reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()).ToList();

            foreach (var section in sections)
            {
                if (section.Name == LogSumsSectionName)
                {
                    // LogSums is replaced only when a section with its name appears; a section
                    // that deserializes to nothing leaves the list empty.
                    LogSums.Clear();
                    var section_data = DeserializeJsonSection<List<ClockinSum>>(section);
                    if (section_data.IsNotNOE())
                        LogSums.AddRange(section_data);
                }
            }

            return true;
        }

        #region Support Classes

        /// <summary>
        /// Flat copy of one clock-in row holding plain values for binding, text output and JSON;
        /// the parameterless constructor allows deserialization, and the other copies values once
        /// so later output reads no entity state.
        /// </summary>
        public class ClockinSum
        {
            public ClockinSum() { }
            public ClockinSum(Clockins clockin)
            {
                this.idx = clockin.idx;
                this.UserId = clockin.UserId;
                this.UserName = clockin.UserName;
                this.UserReportName = clockin.UserReportName;
                this.UserJobName = clockin.UserJobName;
                this.TypeDisplay = clockin.TypeDisplay;
                this.IsClockInOutType = clockin.IsClockInOutType;
                this.startedLocal = clockin.startedLocal;
                this.endedLocal = clockin.endedLocal;
                this.DurationHmm = clockin.DurationHmm;
                this.DurationHmmDisplay = clockin.DurationHmmDisplay;
                this.DurationHmm_Break = clockin.DurationHmm_Break;
                this.DurationHmm_ClockInOut = clockin.DurationHmm_ClockInOut;
                this.DurationHmm_ClockInOut_NoBreak = clockin.DurationHmm_ClockInOut_NoBreak;
            }

            public int idx { get; set; }
            public Guid UserId { get; set; }
            public string UserName { get; set; }
            public string UserReportName { get; set; }
            public string UserJobName { get; set; }
            public string TypeDisplay { get; set; }
            public bool IsClockInOutType { get; set; }
            public DateTime startedLocal { get; set; }
            public DateTime? endedLocal { get; set; }
            public TimeSpan DurationHmm { get; set; }
            public string DurationHmmDisplay { get; set; }
            public TimeSpan DurationHmm_Break { get; set; }
            public TimeSpan DurationHmm_ClockInOut { get; set; }
            public TimeSpan DurationHmm_ClockInOut_NoBreak { get; set; }
        }

        #endregion
    }
}
