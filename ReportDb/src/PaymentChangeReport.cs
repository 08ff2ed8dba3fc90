/*
 * Builds a report of security-log entries whose function number is 871, 874 or 875, narrowed by
 * the report's date, shift, cashup, user, revenue-center and terminal filters. GenerateData clears
 * the shared PaymentChangeSums list before base generation, and each GenerateDataPage call appends
 * one flattened PaymentChangeSum per fetched entry that has a receipt. Each page first selects the
 * ids of one page of entries, then loads those entries with their receipt, session, users, payment
 * and child entries in one query. The rows reach the report through the "auditDS" data source and
 * can be exported to, or replaced from, a single JSON section.
 */
using Microsoft.Reporting.WinForms;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using NHibernate.Linq;
using NHibernate.SqlCommand;
using NHibernate.Transform;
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
    public class PaymentChangeReport : BaseReportUI
    {
        /// <summary>
        /// The export and the import both use this name, so a report exported here is matched again
        /// on import.
        /// </summary>
        private const string PaymentChangeSumsSectionName = "PaymentChangeSums";
        /// <summary>
        /// Cleared and refilled in place rather than replaced, so the field keeps a single list
        /// instance throughout.
        /// </summary>
        private readonly List<PaymentChangeSum> PaymentChangeSums = new List<PaymentChangeSum>();

        public PaymentChangeReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp)
            : base(report, reportFilters, lp)
        { }

        #region Constructor Implementation
        public override String ReportEmbeddedResource => "ReportDb.rdl.PaymentChangeReport.rdlc";
        public override Boolean IsFullPreviewAvailable => true;
        public override Boolean IsReceiptPreviewAvailable => false;
        #endregion

        #region SetLocalReport Implementation

        /// <summary>
        /// Binds two data sources: "reportDS" holds this report object as its only row, and
        /// "auditDS" holds the generated rows. The names must match the dataset names in the
        /// embedded report definition.
        /// </summary>
        public override LocalReport SetLocalReport(LocalReport lp, Boolean setLocalInstance = true)
        {
            lp = base.SetLocalReport(lp, setLocalInstance);
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<PaymentChangeReport>()
            {
                this
            }));
            lp.DataSources.Add(new ReportDataSource("auditDS", PaymentChangeSums));
            return lp;
        }
        #endregion

        #region Filter Implementation
        /// <summary>
        /// A new list is built on each access, so callers can change it without touching other
        /// callers.
        /// </summary>
        public static List<ReportFilters.ReportFilterType> SupportedFilterTypes => new List<ReportFilters.ReportFilterType>()
        { ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.Employee, ReportFilters.ReportFilterType.OpenEmployee, ReportFilters.ReportFilterType.Revenue_Center, ReportFilters.ReportFilterType.POS_Terminal };
        #endregion

        #region GenerateData
        /// <summary>
        /// Clearing first stops a second generation run from appending duplicate rows. Any
        /// exception is logged and reported as false.
        /// </summary>
        protected override Boolean GenerateData()
        {
            try
            {
                PaymentChangeSums.Clear();
                return base.GenerateData();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(PaymentChangeReport));
                return false;
            }
        }
        #endregion

        #region GenerateDataPage
        /// <summary>
        /// Returns -1 when the query failed and gave null, and 0 for an empty page. Otherwise it
        /// returns the number of fetched entries, which still counts entries without a receipt even
        /// though they add no rows.
        /// </summary>
        protected override Int32 GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            var seclogs = ListData(eod, clockin, cashup, fromDate, toDate, pageindex, pagesize);
            if (LinqHelper.IsNOE(seclogs))
                return seclogs?.Count ?? -1;
            Generate_SecLogs(seclogs);
            return seclogs.Count;
        }

        private void Generate_SecLogs(IList<SecLogs> seclogs)
        {
            try
            {
                // Only entries with a loaded receipt become rows; the others are silently skipped.
                foreach (var seclog in seclogs.Where(l => l.receipt.IsInit()))
                {
                    PaymentChangeSums.Add(new PaymentChangeSum(seclog));
                }
            }
            catch (Exception ex)
            {
                // An exception part-way through is logged and swallowed, so the rows added before
                // it stay in the list.
                TraceHelper.Ex(ex, typeof(PaymentChangeReport));
            }
        }

        /// <summary>
        /// Adds restrictions to the given query and returns it. The count query and the paged id
        /// subquery both use it, so the total count and the pages cover the same entries.
        /// </summary>
        private IQueryOver<SecLogs, SecLogs> PrepareCriteria(
            ISession isess,
            IQueryOver<SecLogs, SecLogs> cri,
            Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDay, DateTime? toDay)
        {
            cri.Where(l => l.fnnr == 871 || l.fnnr == 874 || l.fnnr == 875);
            if (eod != null)
            {
                // The alias variable stays null; NHibernate reads the lambda only to name the
                // join.
                Clockins As_clockin = null;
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
                // join of the opening-user filter below stays the only one.
                cri.WithSubquery.WhereProperty(l => l.receipt.id).In(QueryOver.Of<Receipts>().Where(r => r.cashup == cashup).Select(r => r.id));
            }

            // Both bounds are converted to UTC before comparison. The lower bound is inclusive and
            // the upper bound exclusive, so a range from one midnight to the next covers exactly
            // one day.
            if (fromDay.HasValue)
                cri.Where(l => l.created >= DateHelper.ValidateSqlMin(fromDay.Value.ToUniversalTime()));
            if (toDay.HasValue)
                cri.Where(l => l.created < DateHelper.ValidateSqlMax(toDay.Value.ToUniversalTime()));

            // JoinAlias defaults to an inner join, so entries without a session are excluded even
            // when no session-based filter is set.
            Sessions As_session = null;
            cri.JoinAlias(l => l.session, () => As_session);

            var revcenters = GetRevCenters();
            // Revenue centers are reached through a further join from the session to its cash
            // register.
            if (!LinqHelper.IsNOE(revcenters))
                cri.JoinQueryOver(s => As_session.cashregister).WhereRestrictionOn(c => c.revcenter).IsIn(revcenters);
            var cashregisters = GetCashRegisters();
            if (!LinqHelper.IsNOE(cashregisters))
                cri.WhereRestrictionOn(s => As_session.cashregister).IsIn(cashregisters);
            var users = GetUsers();
            if (!LinqHelper.IsNOE(users))
                cri.WhereRestrictionOn(s => As_session.user).IsIn(users);

            var users2 = GetOpenUsers();
            // These are inner joins too, so while this filter is active, entries without a receipt
            // or without a creating session on that receipt drop out.
            if (!LinqHelper.IsNOE(users2))
            {
                Receipts As_receipt = null;
                cri.JoinAlias(l => l.receipt, () => As_receipt);
                Sessions As_createsession = null;
                cri.JoinAlias(r => As_receipt.createsession, () => As_createsession);
                cri.WhereRestrictionOn(s => As_createsession.user).IsIn(users2);
            }

            return cri;
        }

        /// <summary>
        /// Counts with the same criteria as the pages; any exception yields -1.
        /// </summary>
        protected override Int32 GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate,
                                                   DateTime? fromTime, DateTime? toTime)
        {
            Int32 result = new DbScope().RunBodyTransaction<Int32>(dbs => PrepareCriteria(
                                                              dbs.NhSession,
                                                              dbs.QueryOver<SecLogs>(QueryTimeoutSeconds),
                                                              eod, clockin, cashup, fromDate, toDate).RowCount(),
                                                          typeof(PaymentChangeReport), false, null,
                                                          ex => -1
            );
            return result;
        }

        /// <summary>
        /// Paging is done on ids in a subquery. If Skip and Take ran on the fetch query, the joined
        /// child collection would multiply rows and cut entries short. DistinctRootEntity then
        /// collapses the repeated roots that the collection fetch produces.
        /// </summary>
        private IList<SecLogs> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, Int32 pageindex, Int32 pagesize)
        {
            IList<SecLogs> result = new DbScope().RunBodyTransaction<IList<SecLogs>>(dbs =>
            {
                var qo = DbScope.DetachedQueryOver<SecLogs>();
                PrepareCriteria(dbs.NhSession,
                                qo,
                                eod, clockin, cashup, fromDate, toDate);
                // Ordering by idx keeps pages stable. For example, pageindex 2 with pagesize 100
                // skips 200 ids and takes the next 100.
                qo.Select(l => l.id).OrderBy(l => l.idx).Asc
                    .Skip(pageindex * pagesize).Take(pagesize);

                // The IN subquery does not preserve order, so the outer query sorts by idx again.
                var list = dbs.QueryOver<SecLogs>(QueryTimeoutSeconds)
                    .WithSubquery.WhereProperty(l => l.id).In(qo)
                        .Fetch(SelectMode.Fetch, s => s.receipt)
                        .Fetch(SelectMode.Fetch, s => s.receipt.desk)
                        .Fetch(SelectMode.Fetch, s => s.session)
                        .Fetch(SelectMode.Fetch, s => s.session.user)
                        .Fetch(SelectMode.Fetch, s => s.exeuser)
                        .Fetch(SelectMode.Fetch, s => s.rpayment)
                        .Fetch(SelectMode.Fetch, s => s.childseclogs)
                        .Fetch(SelectMode.Fetch, s => s.childseclogs.First().receipt)
                        .Fetch(SelectMode.Fetch, s => s.childseclogs.First().receipt.desk)
                        .Fetch(SelectMode.Fetch, s => s.childseclogs.First().session)
                        .Fetch(SelectMode.Fetch, s => s.childseclogs.First().session.user)
                        .Fetch(SelectMode.Fetch, s => s.childseclogs.First().exeuser)
                        .Fetch(SelectMode.Fetch, s => s.childseclogs.First().rpayment)
                        .TransformUsing(Transformers.DistinctRootEntity)
                        .OrderBy(l => l.idx).Asc.List();
                return list;
            },
            typeof(PaymentChangeReport), false, null,
            ex =>
            {
                // The failure is recorded on the report and null is returned, which
                // GenerateDataPage turns into -1.
                FailureException = ex;
                IsFailure = true;
                return null;
            }
            );
            return result;
        }
        #endregion

        #region ExportDataSectionsToJSON
        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            return new List<ReportSection>() { CreateJsonSection(PaymentChangeSumsSectionName, PaymentChangeSums) };
        }
        #endregion

        #region ImportDataSectionsFromJSON
        /// <summary>
        /// Returns false only when no sections are given. Sections in other formats or with other
        /// names are ignored, and a matching section replaces all current rows.
        /// </summary>
        public override Boolean ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            if (LinqHelper.IsNOE(reportSections))
                return false;
            foreach (var section in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                switch (section.Name)
                {
                    case PaymentChangeSumsSectionName:
                        PaymentChangeSums.Clear();
                        List<PaymentChangeSum> pcss = DeserializeJsonSection<List<PaymentChangeSum>>(section);
                        // A null or empty deserialized list leaves the rows empty, because the
                        // list was already cleared.
                        if (LinqHelper.IsNotNOE(pcss))
                        {
                            PaymentChangeSums.AddRange(pcss);
                        }
                        break;

                    default:
                        break;
                }
            }
            return true;
        }
        #endregion

        #region Data
        /// <summary>
        /// A flat row holding plain values copied from a log entry, so the report and the JSON
        /// round trip need no database entities. The parameterless constructor lets the JSON
        /// deserializer build instances.
        /// </summary>
        public class PaymentChangeSum
        {
            public PaymentChangeSum(SecLogs seclog)
            {
                this.seclog_fnnr = seclog.fnnr;
                this.seclog_FunctionName = seclog.FunctionName;
                this.seclog_created = seclog.abtCreatedLocal;
                this.seclog_ParentId = seclog.ParentId;
                // Uses the parent's value date when a parent is loaded, otherwise the entry's own
                // value date. If that is null, it uses the created time from the same source. For
                // example, with a parent loaded whose value date is null, the parent's created
                // time is used.
                this.seclog_ParentCreated = (seclog.parentseclog.IsInit() ? seclog.parentseclog.avaluedateLocal : seclog.avaluedateLocal) ?? (seclog.parentseclog.IsInit() ? seclog.parentseclog.createdLocal : seclog.createdLocal);
                this.seclog_type = seclog.type;
                this.seclog_RPaymentPaymentName = seclog.rpayment.IsInit() ? seclog.rpayment.PaymentName : null;
                this.seclog_RPaymentStatusDisplay = seclog.rpayment.IsInit() ? seclog.rpayment.StatusDisplay : null;
                // Amounts of payments without an active status are negated. An active payment of
                // 10 and an inactive one of 10 therefore sum to 0. Without a payment, the amount
                // is zero.
                this.seclog_RpReceivedBrutto = seclog.rpayment.IsInit() ? (seclog.rpayment.IsActiveStatus ? seclog.rpayment.ReceivedBrutto : -seclog.rpayment.ReceivedBrutto) : decimal.Zero;
                this.seclog_RpBaseBrutto = seclog.rpayment.IsInit() ? (seclog.rpayment.IsActiveStatus ? seclog.rpayment.base_brutto : -seclog.rpayment.base_brutto) : decimal.Zero;
                this.seclog_RpTipBrutto = seclog.rpayment.IsInit() ? (seclog.rpayment.IsActiveStatus ? seclog.rpayment.tip_brutto : -seclog.rpayment.tip_brutto) : decimal.Zero;
                // The same sign rule is applied over the child entries; children without a payment
                // are skipped, and no children gives zero.
                this.seclog_ChildsSumRpReceivedBrutto = seclog.childseclogs.IsInitNotEmpty() ? seclog.childseclogs.Where(c => c.rpayment.IsInit()).Sum(c => c.rpayment.IsActiveStatus ? c.rpayment.ReceivedBrutto : -c.rpayment.ReceivedBrutto) : decimal.Zero;
                this.seclog_ChildsQty = (decimal)seclog.ChildsQty;
                this.seclog_DisplayWeight = (decimal)seclog.displayweight;
                this.seclog_UserId = seclog.UserId;
                this.seclog_UserName = seclog.UserReportName;
                this.seclog_ExeUserName = seclog.ExeUserReportName;
                this.seclog_FunctionInfoAB = seclog.FunctionInfoAB;
                this.seclog_ReceiptId = seclog.ReceiptId;
                // Null-conditional, so the constructor also handles entries without a receipt,
                // although Generate_SecLogs passes only entries that have one.
                this.seclog_ReceiptNumber = seclog.receipt?.Number;
                this.seclog_ReceiptUrlEntityId = seclog.receipt?.urlEntityId;
                this.seclog_ReceiptTabTagTableNrInfo = seclog.receipt?.TabTagTableNrInfo;
                this.seclog_comment = seclog.comment;
            }

            public PaymentChangeSum()
            {
            }

            public Int32 seclog_fnnr { get; set; }
            public String seclog_FunctionName { get; set; }
            public DateTime seclog_created { get; set; }
            public Guid? seclog_ParentId { get; set; }
            public DateTime seclog_ParentCreated { get; set; }
            public Int32 seclog_type { get; set; }
            public String seclog_RPaymentPaymentName { get; set; }
            public String seclog_RPaymentStatusDisplay { get; set; }
            public decimal seclog_RpReceivedBrutto { get; set; }
            public decimal seclog_RpBaseBrutto { get; set; }
            public decimal seclog_RpTipBrutto { get; set; }
            public decimal seclog_ChildsSumRpReceivedBrutto { get; set; }
            public decimal seclog_ChildsQty { get; set; }
            public decimal seclog_DisplayWeight { get; set; }
            public Guid seclog_UserId { get; set; }
            public String seclog_UserName { get; set; }
            public String seclog_ExeUserName { get; set; }
            public String seclog_FunctionInfoAB { get; set; }
            public Guid? seclog_ReceiptId { get; set; }
            public String seclog_ReceiptNumber { get; set; }
            public String seclog_ReceiptUrlEntityId { get; set; }
            public String seclog_ReceiptTabTagTableNrInfo { get; set; }
            public String seclog_comment { get; set; }
        }
        #endregion
    }
}
