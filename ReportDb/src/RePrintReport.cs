/*
 * Builds a report of security log entries for one fixed function number, paging them out of the
 * database with NHibernate and turning each entry that has a receipt into a flat RePrintSum row.
 * GenerateData empties the collected rows before handing over to the base generation, and
 * GenerateDataPage loads one page through ListData and appends that page's rows. GetDataTotalCount
 * and ListData both build their filters through PrepareCriteria, so counting and paging apply the
 * same restrictions. The collected rows feed the auditDS data source, and they can be exported to
 * or restored from a JSON section.
 */
using Microsoft.Reporting.WinForms;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ReportDb.ReportsUI
{

    public class RePrintReport : BaseReportUI
    {
        /// <summary>
        /// ExportDataSectionsToJSON writes the rows under this name, and ImportDataSectionsFromJSON
        /// only accepts a section with this name, so the two always match.
        /// </summary>
        private const string RePrintSumsSectionName = "RePrintSums";
        /// <summary>
        /// Rows gathered across all pages; the same list instance is bound as the auditDS data
        /// source.
        /// </summary>
        private readonly List<RePrintSum> RePrintSums = new List<RePrintSum>();

        public override string ReportEmbeddedResource => "ReportDb.rdl.RePrintReport.rdlc";
        public override bool IsFullPreviewAvailable => true;
        public override bool IsReceiptPreviewAvailable => false;

        public RePrintReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp)
            : base(report, reportFilters, lp)
        { }

        public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
        {
            lp = base.SetLocalReport(lp, setLocalInstance);

            // The report object is the only row of reportDS, so the RDLC can read its public
            // properties next to the audit rows.
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<RePrintReport> { this }));
            lp.DataSources.Add(new ReportDataSource("auditDS", RePrintSums));

            return lp;
        }

        public static List<ReportFilters.ReportFilterType> SupportedFilterTypes =>
            new List<ReportFilters.ReportFilterType>
            { ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.Employee, ReportFilters.ReportFilterType.OpenEmployee, ReportFilters.ReportFilterType.Revenue_Center, ReportFilters.ReportFilterType.POS_Terminal };

        protected override bool GenerateData()
        {
            try
            {
                // Clearing first makes a rerun start empty instead of appending to rows from an
                // earlier run or an import.
                RePrintSums.Clear();

                return base.GenerateData();
            }
            catch (Exception ex)
            {
                // Any exception is traced and turns into a false result instead of propagating.
                TraceHelper.Ex(ex, typeof(RePrintReport));
                return false;
            }
        }

        protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate,
                    DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            var seclogs = ListData(eod, clockin, cashup, fromDate, toDate, pageindex, pagesize);

            if (seclogs.IsNOE())
            {
                // Inside this branch, a null list gives -1 and an empty page gives 0. ListData
                // returns null after a failure, so the caller can tell a failure from the end of
                // the data.
                return seclogs?.Count() ?? -1;
            }

            Generate_SecLogs(seclogs);

            // This is the number of entries fetched, not the number of rows added, because
            // Generate_SecLogs skips entries whose receipt fails IsInit.
            return seclogs.Count();
        }

        private void Generate_SecLogs(IList<SecLogs> seclogs)
        {
            try
            {
                // Only entries whose receipt passes IsInit become rows; the other entries still
                // count toward the page size.
                foreach (var seclog in seclogs.Where(l => l.receipt.IsInit()))
                {
                    RePrintSums.Add(new RePrintSum(seclog));
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, but rows added before it stay in the list and the
                // page is still counted.
                TraceHelper.Ex(ex, typeof(RePrintReport));
            }
        }

        /// <summary>
        /// Adds every filter to the query it is given and returns that same instance, so the count
        /// query and the detached paging subquery end up with identical restrictions.
        /// </summary>
        private IQueryOver<SecLogs, SecLogs> PrepareCriteria(NHibernate.ISession isess, IQueryOver<SecLogs, SecLogs> cri,
            Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDay, DateTime? toDay)
        {
            // Every other filter is ANDed on top of this fixed function number.
            cri.Where(l => l.fnnr == 15611); //As AB FCTION Receipt

            if (eod != null)
            {
                Clockins As_clockin = null;
                // JoinAlias is an inner join by default, so entries without a clock-in drop out
                // whenever an EOD is given.
                cri.JoinAlias(l => l.clockin, () => As_clockin);

                cri.Where(l => As_clockin.eod == eod);
            }

            if (clockin != null)
            {
                cri.Where(l => l.clockin == clockin);
            }

            if (cashup != null)
            {
                // The cashup is matched through the entry's receipt in a subquery, so the receipt
                // join of the opening user filter below stays the only one.
                cri.WithSubquery.WhereProperty(l => l.receipt.id).In(QueryOver.Of<Receipts>().Where(r => r.cashup == cashup).Select(r => r.id));
            }

            if (fromDay.HasValue)
            {
                // The bound is converted to UTC before the comparison, and the lower bound is
                // inclusive.
                cri.Where(l => l.created >= fromDay.Value.ToUniversalTime().ValidateSqlMin());
            }

            if (toDay.HasValue)
            {
                // The upper bound is exclusive, so a range from one midnight to the next covers
                // exactly one day with no overlap.
                cri.Where(l => l.created < toDay.Value.ToUniversalTime().ValidateSqlMax());
            }

            Sessions As_session = null;
            // This inner join is always added, so entries without a session are never counted or
            // listed, even when no terminal or user filter is set.
            cri.JoinAlias(l => l.session, () => As_session);

            var revcenters = GetRevCenters();
            if (revcenters.IsNOE() == false)
            {
                // The revenue center is reached through the session's cash register with one more
                // join; when a terminal filter is also set, both conditions must hold.
                cri.JoinQueryOver(s => As_session.cashregister).WhereRestrictionOn(c => c.revcenter).IsIn(revcenters);
            }

            var cashregs = GetCashRegisters();
            if (cashregs.IsNOE() == false)
            {
                cri.WhereRestrictionOn(s => As_session.cashregister).IsIn(cashregs);
            }

            var users = GetUsers();
            if (users.IsNOE() == false)
            {
                // This filter uses the user of the entry's own session, while the open-user filter
                // below uses the user of the session that created the receipt.
                cri.WhereRestrictionOn(s => As_session.user).IsIn(users);
            }

            var openusers = GetOpenUsers();
            if (openusers.IsNOE() == false) //restricted to OR Only!
            {
                Receipts As_receipt = null;
                // The receipt is joined only here, so entries without a receipt drop out only when
                // open users are filtered.
                cri.JoinAlias(l => l.receipt, () => As_receipt);

                Sessions As_createsession = null;
                cri.JoinAlias(r => As_receipt.createsession, () => As_createsession);

                cri.WhereRestrictionOn(s => As_createsession.user).IsIn(openusers);
            }

            return cri;
        }

        protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            // Counts the matching entries inside a transaction; an exception gives -1 instead of
            // propagating.
            return new DbScope().RunBodyTransaction(
                dbs =>
                {
                    return PrepareCriteria(dbs.NhSession, dbs.QueryOver<SecLogs>(QueryTimeoutSeconds, false)
                        , eod, clockin, cashup, fromDate, toDate).RowCount();
                },
                typeof(RePrintReport), false, null,
                ex =>
                {
                    return -1;
                });
        }

        private IList<SecLogs> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, int pageindex, int pagesize)
        {
            return new DbScope().RunBodyTransaction(
                dbs =>
                {
                    // The subquery selects only ids ordered by idx and applies Skip and Take. For
                    // example, pageindex 2 with pagesize 100 skips 200 ids and takes the next 100.
                    // This keeps the fetch joins of the outer query from affecting the paging.
                    var subquerlogs = DbScope.DetachedQueryOver<SecLogs>(false);
                    PrepareCriteria(dbs.NhSession, subquerlogs, eod, clockin, cashup, fromDate, toDate);

                    subquerlogs.Select(l => l.id)
                        .OrderBy(l => l.idx).Asc.Skip(pageindex * pagesize).Take(pagesize);

                    // The outer query loads the selected ids together with the receipt, desk,
                    // session, user and exeuser in one query, and sorts by idx again because an IN
                    // list keeps no order.
                    return dbs.QueryOver<SecLogs>(QueryTimeoutSeconds, false)
                        .WithSubquery.WhereProperty(l => l.id).In(subquerlogs)
                        .Fetch(SelectMode.Fetch, s => s.receipt) //1-N, BUT ONLY SINGLE!
                        .Fetch(SelectMode.Fetch, s => s.receipt.desk) //1-N, BUT ONLY SINGLE!
                        .Fetch(SelectMode.Fetch, s => s.session) //1-N, BUT ONLY SINGLE!
                        .Fetch(SelectMode.Fetch, s => s.session.user) //1-N, BUT ONLY SINGLE!
                        .Fetch(SelectMode.Fetch, s => s.exeuser) //1-N, BUT ONLY SINGLE!
                        .OrderBy(l => l.idx).Asc.List();
                },
                typeof(RePrintReport), false, null,
                ex =>
                {
                    // Records the failure and returns null, which GenerateDataPage turns into -1.
                    FailureException = ex;
                    IsFailure = true;
                    return null;
                });
        }

        public class RePrintSum
        {
            /// <summary>
            /// Leaves every property at its default, giving an empty row that can be filled
            /// property by property.
            /// </summary>
            public RePrintSum()
            { }

            public RePrintSum(SecLogs seclog)
            {
                seclog_fnnr = seclog.fnnr;
                seclog_FunctionName = seclog.FunctionName;
                seclog_created = seclog.abtCreatedLocal;
                seclog_UserId = seclog.UserId;
                seclog_UserName = seclog.UserReportName;
                seclog_ExeUserName = seclog.ExeUserReportName;
                seclog_FunctionInfoAB = seclog.FunctionInfoAB;

                seclog_ReceiptPrintedQty = seclog.receipt?.printed_qty ?? 0;
                // Derived from the printed count: 3 prints give 2 reprints. When there is no
                // receipt the printed count is 0, so the reprint count is -1.
                seclog_ReceiptReprintQty = seclog_ReceiptPrintedQty - 1;
                seclog_ReceiptPrintedFirst = seclog.receipt?.printed_firstLocal;
                seclog_ReceiptPrinted = seclog.receipt?.printedLocal;
                seclog_ReceiptId = seclog.ReceiptId;
                seclog_ReceiptNumber = seclog.ReceiptNumber;
                seclog_ReceiptUrlEntityId = seclog.ReceiptUrlEntityId;
                seclog_ReceiptTabTagTableNrInfo = seclog.ReceiptTabTagTableNrInfo;

                seclog_comment = seclog.comment;
            }

            public int seclog_fnnr { get; set; }
            public string seclog_FunctionName { get; set; }
            public DateTime seclog_created { get; set; }
            public Guid seclog_UserId { get; set; }
            public string seclog_UserName { get; set; }
            public string seclog_ExeUserName { get; set; }
            public string seclog_FunctionInfoAB { get; set; }

            public int seclog_ReceiptPrintedQty { get; set; }
            public int? seclog_ReceiptReprintQty { get; set; }
            public DateTime? seclog_ReceiptPrintedFirst { get; set; }
            public DateTime? seclog_ReceiptPrinted { get; set; }
            public Guid? seclog_ReceiptId { get; set; }
            public string seclog_ReceiptNumber { get; set; }
            public string seclog_ReceiptUrlEntityId { get; set; }
            public string seclog_ReceiptTabTagTableNrInfo { get; set; }

            public string seclog_comment { get; set; }
        }

        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            // Only the rows are exported, as one section under RePrintSumsSectionName.
            return new List<ReportSection>
            {
                CreateJsonSection(RePrintSumsSectionName, RePrintSums),
            };
        }

        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            // False is returned only when no sections are given; sections with other names or
            // non-JSON formats are skipped, and the result is still true.
            if (reportSections.IsNOE())
            {
                return false;
            }

            foreach (var reportSection in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                if (reportSection.Name == RePrintSumsSectionName)
                {
                    // Clearing before adding means a later section with the same name replaces the
                    // earlier one instead of appending to it; an empty result leaves the list
                    // empty.
                    RePrintSums.Clear();
                    var list = DeserializeJsonSection<List<RePrintSum>>(reportSection);
                    if (list.IsNotNOE())
                    {
                        RePrintSums.AddRange(list);
                    }
                }
            }

            return true;

        }

    }//Class RePrintReport
}//Namespace
