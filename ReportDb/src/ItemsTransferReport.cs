/*
 * Builds an item-transfer report from security log entries and hands the results to an RDLC
 * layout. GenerateData empties the shared TransferSums list, then defers to the base class. Each
 * GenerateDataPage call loads one ordered page through ListData, which filters with
 * PrepareCriteria, and Generate_SecLogs turns the qualifying entries into flat TransferSum rows.
 * GetDataTotalCount runs the same criteria as a row count. SetLocalReport binds the report and the
 * rows as datasets, and the JSON export and import methods round-trip the same rows under one
 * section name.
 */
using StandardDataDb;
using StandardDataDb.Api;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using Microsoft.Reporting.WinForms;
using NHibernate;
using NHibernate.Criterion;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReportDb.ReportsUI
{
    public class ItemsTransferReport : BaseReportUI
    {
        public ItemsTransferReport(Reports report, List<ReportFilters> reportFilters,
            LocalReport lp) : base(report, reportFilters, lp)
        {
        }

        public override string ReportEmbeddedResource => "ReportDb.rdl.ItemsTransferReport.rdlc";
        public override bool IsFullPreviewAvailable => true;
        public override bool IsReceiptPreviewAvailable => false;
        public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
        {
            lp = base.SetLocalReport(lp, setLocalInstance);
            // The report object is wrapped in a one-element list, so the layout reads its
            // properties as the single row of the "reportDS" dataset.
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<ItemsTransferReport> { this }));

            lp.DataSources.Add(new ReportDataSource("auditDS", TransferSums));

            return lp;
        }
        /// <summary>
        /// A new list is built on every access, so a caller can change the returned list without
        /// affecting later calls.
        /// </summary>
        public static List<ReportFilters.ReportFilterType> SupportedFilterTypes
        {
            get
            {
                return new List<ReportFilters.ReportFilterType>()
                { ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.Employee, ReportFilters.ReportFilterType.OpenEmployee, ReportFilters.ReportFilterType.Revenue_Center, ReportFilters.ReportFilterType.POS_Terminal };
            }
        }

        /// <summary>
        /// 'Feindaten' b.z.w. 'Berichtsdaten'
        /// </summary>
        private const string TransferSumsSectionName = "TransferSums";

        /// <summary>
        /// Shared row store for the report. It is cleared at the start of each generation and by
        /// import, appended to page by page, and read by SetLocalReport and the JSON export.
        /// </summary>
        private readonly List<TransferSum> TransferSums = new List<TransferSum>();
        protected override bool GenerateData()
        {
            try
            {
                // Pages only append, so clearing first keeps rows from an earlier run from showing
                // up twice.
                TransferSums.Clear();
                return base.GenerateData();
            }
            catch (Exception ex)
            {
                // A failure is logged and reported as false instead of propagating.
                TraceHelper.Ex(ex, typeof(ItemsTransferReport));
                return false;
            }
        }
        protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup,
            DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            // Only the day bounds reach the query; fromTime and toTime are not used by this
            // report.
            var seclogs = ListData(eod, clockin, cashup, fromDate, toDate, pageindex, pagesize);
            if (seclogs.IsNOE())
            {
                // A failed ListData returns null, which gives -1 here; an empty page gives 0.
                return seclogs?.Count ?? -1;
            }

            Generate_SecLogs(seclogs);

            // The count covers every entry on the page, including those Generate_SecLogs skips, so
            // it reflects paging progress rather than the number of rows added.
            return seclogs.Count;
        }

        private void Generate_SecLogs(IList<SecLogs> seclogs)
        {
            try
            {
                // An entry becomes a row only if its source receipt passes IsInit and it has a
                // parent log entry.
                foreach (var seclog in seclogs.Where(l => l.receipt.IsInit() && l.parentseclog != null))
                {
                    // The target receipt comes from the entry's receipt item. If the item or its
                    // receipt fails IsInit, receiptTo stays null and every To column of the row
                    // stays null.
                    var receiptTo = (seclog.ritem?.IsInit() == true && seclog.ritem.receipt.IsInit() == true)
                        ? seclog.ritem.receipt
                        : null;
                    var transferSum = new TransferSum(seclog, seclog.receipt, receiptTo);
                    TransferSums.Add(transferSum);
                }
            }
            catch (Exception e)
            {
                // The error is logged and swallowed, so rows added before the failure stay in the
                // list.
                TraceHelper.Ex(e, typeof(ItemsTransferReport));
            }
        }
        /// <summary>
        /// Adds restrictions to cri in place and returns it, so the row count and the paged list
        /// always apply identical filters.
        /// </summary>
        private IQueryOver<SecLogs, SecLogs> PrepareCriteria(ISession isess, IQueryOver<SecLogs, SecLogs> cri,
            Eods eod, Clockins clockin, Cashups cashup,
            DateTime? fromDay, DateTime? toDay)
        {
            cri.Where(l => l.fnnr == (int)FnNumbers.Item_Transfer);
            if (eod != null)
            {
                Clockins As_clockin = null;
                // An end-of-day filter has no direct link to the entry, so it is matched through
                // the entry's clock-in.
                cri.JoinAlias(l => l.clockin, () => As_clockin);
                cri.Where(l => As_clockin.eod == eod);
            }
            if (clockin != null)
            {
                cri.Where(l => l.clockin == clockin);
            }
            if (cashup != null)
            {
                // The cashup is matched through the entry's source receipt in a subquery, so the
                // receipt join of the opening user filter below stays the only one.
                cri.WithSubquery.WhereProperty(l => l.receipt.id).In(QueryOver.Of<Receipts>().Where(r => r.cashup == cashup).Select(r => r.id));
            }
            // Together with the next line this forms a half-open range: an entry created exactly
            // at fromDay is included, and one created exactly at toDay is excluded. Both bounds
            // are converted from local time to UTC first.
            if (fromDay.HasValue) cri.Where(l => l.created >= fromDay.Value.ToUniversalTime().ValidateSqlMin());
            if (toDay.HasValue) cri.Where(l => l.created < toDay.Value.ToUniversalTime().ValidateSqlMax());

            //** tbSession
            Sessions As_session = null;
            // JoinAlias uses an inner join by default, so entries without a session never appear,
            // even when no session-based filter is set.
            cri.JoinAlias(l => l.session, () => As_session);

            //**Revenuecenter
            var revcenters = GetRevCenters();
            if (revcenters.IsNOE() == false)
            {
                // Revenue centers are reached through the session's cash register, which joins the
                // CashRegisters table onto the same criteria.
                cri.JoinQueryOver<CashRegisters>(s => As_session.cashregister).WhereRestrictionOn(c => c.revcenter).IsIn(revcenters);
            }

            //**CashRegister
            var cashregs = GetCashRegisters();
            if (cashregs.IsNOE() == false)
            {
                cri.WhereRestrictionOn(s => As_session.cashregister).IsIn(cashregs);
            }


            //** User
            var users = GetUsers();
            if (users.IsNOE() == false)
            {
                cri.WhereRestrictionOn(s => As_session.user).IsIn(users);
            }
            var openUsers = GetOpenUsers();
            if (openUsers.IsNOE() == false)
            {
                // The open-user filter checks who created the source receipt, not the user on the
                // log entry's own session.
                Receipts As_receipt = null;
                cri.JoinAlias(l => l.receipt, () => As_receipt);
                Sessions As_createsession = null;
                cri.JoinAlias(r => As_receipt.createsession, () => As_createsession);
                cri.WhereRestrictionOn(s => As_createsession.user).IsIn(openUsers);

            }
            return cri;
        }
        protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            // The count runs in its own transaction and yields -1 if it throws.
            return new DbScope().RunBodyTransaction((dbs) => PrepareCriteria(dbs.NhSession, dbs.QueryOver<SecLogs>(QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate).RowCount(), typeof(ItemsTransferReport), false, null, ex => -1);
        }
        private IList<SecLogs> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, int pageindex, int pagesize)
        {
            return new DbScope().RunBodyTransaction((dbs) =>
            {
                var cri = PrepareCriteria(dbs.NhSession, dbs.QueryOver<SecLogs>(QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate)
                    .OrderBy(l => l.idx).Asc;
                // These fetches eagerly load the receipts, article, session and users that the
                // TransferSum constructor reads.
                var query = cri
                    .Fetch(SelectMode.Fetch, s => s.receipt)
                    .Fetch(SelectMode.Fetch, s => s.receipt.desk)
                    .Fetch(SelectMode.Fetch, s => s.ritem)
                    .Fetch(SelectMode.Fetch, s => s.ritem.receipt)
                    .Fetch(SelectMode.Fetch, s => s.ritem.receipt.desk)
                    .Fetch(SelectMode.Fetch, s => s.article)
                    .Fetch(SelectMode.Fetch, s => s.session)
                    .Fetch(SelectMode.Fetch, s => s.session.user)
                    .Fetch(SelectMode.Fetch, s => s.exeuser)
                    .Skip(pageindex * pagesize).Take(pagesize);
                return query.List();
            }, typeof(ItemsTransferReport), false, null, ex =>
            {
                // The failure is recorded on the report, and null is returned, which
                // GenerateDataPage turns into -1.
                FailureException = ex;
                IsFailure = true;
                return null;
            });
        }

        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            return new List<ReportSection>()
            {
                CreateJsonSection(TransferSumsSectionName,TransferSums)
            };
        }
        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            if (reportSections.IsNOE())
            {
                return false;
            }
            // Only JSON or gzipped JSON sections are read, and sections with other names are
            // ignored. The method returns true even when no section matched.
            foreach (var jsonSec in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                if (jsonSec.Name == TransferSumsSectionName)
                {
                    // The list is cleared before deserializing, so a matching section that yields
                    // nothing leaves the report with no rows.
                    TransferSums.Clear();
                    var newSums = DeserializeJsonSection<List<TransferSum>>(jsonSec);
                    if (newSums.IsNotNOE())
                    {
                        TransferSums.AddRange(newSums);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// A flat row shape shared by the layout dataset and the JSON section. The empty
        /// constructor allows it to be created during deserialization.
        /// </summary>
        public class TransferSum
        {
            public TransferSum()
            {
            }
            public TransferSum(SecLogs seclog, Receipts receiptFrom, Receipts receiptTo)
            {
                seclog_created = seclog.createdLocal;
                seclog_ParentId = seclog.ParentId;
                seclog_UserId = seclog.UserId;
                seclog_UserName = seclog.UserReportName;
                seclog_ExeUserName = seclog.ExeUserReportName;
                // Falls back to the log entry's own article name when no receipt-item article name
                // is set.
                seclog_RItemArticleName = seclog.RItemArticleName ?? seclog.ArticleName;
                seclog_FunctionInfoAB = seclog.FunctionInfoAB;
                // receiptFrom is dereferenced directly and must not be null, while receiptTo may
                // be null.
                seclog_FromReceiptNumber = receiptFrom.Number;
                seclog_FromReceiptUrlEntityId = receiptFrom.urlEntityId;
                seclog_ToReceiptNumber = receiptTo?.Number;
                seclog_ToReceiptUrlEntityId = receiptTo?.urlEntityId;
                seclog_FromTabTagTableNrInfo = receiptFrom.TabTagTableNrInfo;
                seclog_ToTabTagTableNrInfo = receiptTo?.TabTagTableNrInfo;
                seclog_comment = seclog.comment;
            }
            public DateTime seclog_created { get; set; }
            public Guid? seclog_ParentId { get; set; }
            public Guid seclog_UserId { get; set; }
            public string seclog_UserName { get; set; }
            public string seclog_ExeUserName { get; set; }
            public string seclog_RItemArticleName { get; set; }
            public string seclog_FunctionInfoAB { get; set; }
            public string seclog_FromReceiptNumber { get; set; }
            public string seclog_FromReceiptUrlEntityId { get; set; }
            public string seclog_ToReceiptNumber { get; set; }
            public string seclog_ToReceiptUrlEntityId { get; set; }
            public string seclog_FromTabTagTableNrInfo { get; set; }
            public string seclog_ToTabTagTableNrInfo { get; set; }
            public string seclog_comment { get; set; }

        }
    }
}
