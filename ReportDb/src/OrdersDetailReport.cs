/*
 * Builds a detail listing of active item and modifier lines on purchase and refund receipts,
 * narrowed by the report's filters, for an RDLC report and JSON export. GenerateData empties
 * ItemSums and hands control to the base class. GenerateDataPage fetches one page of item rows
 * through ListData. Generate_Orders turns each row whose receipt status the report includes into a
 * flat OrderItemSum in ItemSums. PrepareCriteria builds the one NHibernate query that both
 * GetDataTotalCount and ListData start from, so the total count and the pages filter alike.
 * SetLocalReport binds this object and ItemSums to the report, and the JSON methods move ItemSums
 * in and out as a single section.
 */
using Microsoft.Reporting.WinForms;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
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

namespace ReportDb.ReportsUI {

    public class OrdersDetailReport : BaseReportUI {

        /// <summary>
        /// Export writes this name and import looks for it, so both must stay equal.
        /// </summary>
        private const string ItemSumsSectionName = "ItemSums";
        /// <summary>
        /// Readonly and only cleared or refilled, never replaced, so the list handed to the report
        /// in SetLocalReport stays the one that is filled.
        /// </summary>
        private readonly List<OrderItemSum> ItemSums = new List<OrderItemSum>();

        public OrdersDetailReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp) : base(report, reportFilters, lp) {
        }

        public override string ReportEmbeddedResource => "ReportDb.rdl.OrdersDetailReport.rdlc";
        public override bool IsFullPreviewAvailable => true;
        public override bool IsReceiptPreviewAvailable => false;

        /// <summary>
        /// "reportDS" holds this object as a one-element list, so the report can read totals such
        /// as ReceiptTotalBrutto_Total; "ritemsDS" holds the rows. The names must match the
        /// datasets in the embedded rdlc.
        /// </summary>
        public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true) {
            lp = base.SetLocalReport(lp, setLocalInstance);
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<OrdersDetailReport> { this }));
            lp.DataSources.Add(new ReportDataSource("ritemsDS", ItemSums));
            return lp;
        }

        /// <summary>
        /// A new list is built on each read.
        /// </summary>
        public static List<ReportFilters.ReportFilterType> SupportedFilterTypes => new List<ReportFilters.ReportFilterType> { ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.Employee, ReportFilters.ReportFilterType.OpenEmployee, ReportFilters.ReportFilterType.Customer, ReportFilters.ReportFilterType.OnAccount, ReportFilters.ReportFilterType.Department, ReportFilters.ReportFilterType.Report_Group, ReportFilters.ReportFilterType.Item, ReportFilters.ReportFilterType.Price_Level, ReportFilters.ReportFilterType.Revenue_Center, ReportFilters.ReportFilterType.POS_Terminal, ReportFilters.ReportFilterType.Order_Status };

        /// <summary>
        /// Clearing first keeps a regenerated report from stacking rows on top of the previous run;
        /// any exception is logged and reported as false.
        /// </summary>
        protected override bool GenerateData() {
            try {
                //reset output collections
                ItemSums.Clear();

                return base.GenerateData();
            } catch (Exception ex) {
                ex.Ex(typeof(OrdersDetailReport));
                return false;
            }
        }

        /// <summary>
        /// Returns how many rows the query yielded, not how many were kept. When IsNOE holds it
        /// returns the Count, or -1 for null, which ListData returns after a failure.
        /// </summary>
        protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize) {
            //get collections
            var collection_ritems = ListData(eod, clockin, cashup, fromDate, toDate, fromTime, toTime, pageindex, pagesize);

            if (collection_ritems.IsNOE()) return collection_ritems?.Count ?? -1;

            Generate_Orders(collection_ritems);

            return collection_ritems.Count;
        }

        /// <summary>
        /// Re-checks type and status in memory and keeps a row only if its receipt is finished and
        /// finished sales are included, or pending and pending sales are included. For example, a
        /// pending receipt is skipped when IsContainsPendingSales is false. If an exception occurs,
        /// it is logged and the rows added before it stay.
        /// </summary>
        private void Generate_Orders(IList<RItems> ritems) {
            try {
                foreach (var ritem in ritems.Where(i => i.IsActiveStatus && i.IsItemOrModifierType)) {
                    if (IsContainsFinishedSales && ritem.receipt.IsFinishedStatus
                        || IsContainsPendingSales && ritem.receipt.IsPendingStatus) {
                        var ritemsum = new OrderItemSum(ritem, ritem.receipt);
                        ItemSums.Add(ritemsum);
                    }
                }

            } catch (Exception e) {
                e.Ex(typeof(OrdersDetailReport));
                return;
            }
        }

        private IQueryOver<RItems, RItems> PrepareCriteria(NHibernate.ISession isess, IQueryOver<RItems, RItems> cri, Eods eod, Clockins clockin, Cashups cashup,
            DateTime? fromDay, DateTime? toDay, DateTime? fromTime, DateTime? toTime) {

            // Successive Where calls on the same QueryOver are combined with AND.
            cri.Where(i => (i.type == (int)RItems.RItemType.Item || i.type == (int)RItems.RItemType.Modifier) && i.status == (int)RItems.RItemStatus.Active);

            // JoinAlias defaults to an inner join, so items whose receipt has no clockin never
            // appear.
            Receipts As_receipt = null;
            cri.JoinAlias(i => i.receipt, () => As_receipt);
            Clockins As_clockin = null;
            cri.JoinAlias(i => As_receipt.clockin, () => As_clockin);

            // The query admits both finished and pending receipts. The choice between them is made
            // later in Generate_Orders, so the count can include rows that never reach ItemSums.
            cri.Where(i => (As_receipt.type == (int)Receipts.ReceiptType.Purchase || As_receipt.type == (int)Receipts.ReceiptType.Refund) && (As_receipt.status == (int)Receipts.ReceiptStatus.Finished || As_receipt.status == (int)Receipts.ReceiptStatus.Pending));

            // The end-of-day filter goes through the receipt's clockin, not the receipt itself.
            if (!(eod is null)) {
                cri.Where(i => As_clockin.eod == eod);
            }
            if (!(clockin is null)) {
                cri.Where(i => As_receipt.clockin == clockin);
            }
            if (!(cashup is null)) {
                cri.Where(i => As_receipt.cashup == cashup);
            }

            // Dates are converted to UTC and passed through DateHelper. The from bound is
            // inclusive and the to bound exclusive.
            if (fromDay.HasValue) {
                cri.Where(i => As_receipt.finalized >= DateHelper.ValidateSqlMin(fromDay.Value.ToUniversalTime()));
            }
            if (toDay.HasValue) {
                cri.Where(i => As_receipt.finalized < DateHelper.ValidateSqlMax(toDay.Value.ToUniversalTime()));
            }
            // The time of day is compared in UTC as well. A window whose from is later than its to
            // wraps past midnight, so a receipt matches after from OR before to.
            var fromTimeUTC = fromTime.ToUniversalTime();
            var toTimeUTC = toTime.ToUniversalTime();
            // Only hour and minute are compared, so seconds are ignored: with to at 02:00, a
            // receipt at 01:59:59 matches and 02:00:30 does not. Equal from and to falls to the
            // else branch and matches nothing, for example at least 10:00 and also before 10:00.
            if (fromTimeUTC.HasValue && toTimeUTC.HasValue && fromTimeUTC.Value.TimeOfDay > toTimeUTC.Value.TimeOfDay) {
                cri.Where(i => (As_receipt.finalized.Value.Hour > fromTimeUTC.Value.Hour || As_receipt.finalized.Value.Hour == fromTimeUTC.Value.Hour && As_receipt.finalized.Value.Minute >= fromTimeUTC.Value.Minute)
                    || (As_receipt.finalized.Value.Hour < toTimeUTC.Value.Hour || As_receipt.finalized.Value.Hour == toTimeUTC.Value.Hour && As_receipt.finalized.Value.Minute < toTimeUTC.Value.Minute));
            } else {
                // Without wrap-around, both bounds must hold.
                if (fromTimeUTC.HasValue) {
                    cri.Where(i => As_receipt.finalized.Value.Hour > fromTimeUTC.Value.Hour || As_receipt.finalized.Value.Hour == fromTimeUTC.Value.Hour && As_receipt.finalized.Value.Minute >= fromTimeUTC.Value.Minute);
                }
                if (toTimeUTC.HasValue) {
                    cri.Where(i => As_receipt.finalized.Value.Hour < toTimeUTC.Value.Hour || As_receipt.finalized.Value.Hour == toTimeUTC.Value.Hour && As_receipt.finalized.Value.Minute < toTimeUTC.Value.Minute);
                }
            }

            // Restricts on the receipt's price level.
            var wp_pr = GetPriceLevels();
            if (!wp_pr.IsNOE()) {
                cri.WhereRestrictionOn(p => As_receipt.pricelvl).IsIn(wp_pr);
            }

            var wp_rc = GetRevCenters();
            var wp_cr = GetCashRegisters();
            // The ring-up session is joined only when a revenue-center or register filter is set,
            // because this inner join would drop items without a ring-up session. Both filters can
            // apply together.
            if (wp_rc.IsNotNOE() || wp_cr.IsNotNOE()) {
                Sessions As_ringup_session = null;
                cri.JoinAlias(i => i.ringup_session, () => As_ringup_session);
                if (!wp_rc.IsNOE()) {
                    cri.JoinQueryOver(s => As_ringup_session.cashregister).WhereRestrictionOn(c => c.revcenter).IsIn(wp_rc);
                }
                if (!wp_cr.IsNOE()) {
                    cri.WhereRestrictionOn(i => As_ringup_session.cashregister).IsIn(wp_cr);
                }
            }

            // The employee filter matches the user on the receipt's clockin.
            var wp_user = GetUsers();
            if (!wp_user.IsNOE()) {
                cri.WhereRestrictionOn(i => As_clockin.user).IsIn(wp_user);
            }
            // The open-employee filter matches the user of the session that created the receipt.
            var wp_user_open = GetOpenUsers();
            if (!wp_user_open.IsNOE()) {//User that opened receipt (createsession)
                Sessions As_createsession = null;
                cri.JoinAlias(r => As_receipt.createsession, () => As_createsession);
                cri.WhereRestrictionOn(s => As_createsession.user).IsIn(wp_user_open);
            }

            var wp_onaccounts_customers = GetOnAccounts();
            if (!wp_onaccounts_customers.IsNOE()) {//Customers on account
                // A subquery on valid payments to listed customers, so a receipt with several
                // such payments still yields each of its item rows once, in the pages and the count.
                cri.WithSubquery.WhereProperty(i => As_receipt.id).In(QueryOver.Of<RPayments>().Where(p => p.status == (int)RPayments.RPaymentStatus.Active)
                    .WhereRestrictionOn(p => p.customer).IsIn(wp_onaccounts_customers).Select(p => p.receipt.id));
            }
            // This restricts on the receipt's own customer, unlike the on-account filter above,
            // which goes through payments.
            var wp_customers = GetCustomers();
            if (!wp_customers.IsNOE()) {//Customers who made purchase
                cri.WhereRestrictionOn(s => As_receipt.customer).IsIn(wp_customers);
            }

            // The item filter is matched directly on the line's article.
            var wp_articles = GetArticles();
            if (!wp_articles.IsNOE()) {
                cri.WhereRestrictionOn(i => i.article).IsIn(wp_articles);
            }

            // The article is joined only when a department or group filter needs it.
            var wp_departments = GetDepartments();
            var wp_groups = GetGroups();
            if (!wp_departments.IsNOE() || !wp_groups.IsNOE()) {
                Articles As_article = null;
                cri.JoinAlias(i => i.article, () => As_article);
                if (!wp_departments.IsNOE()) {
                    cri.WhereRestrictionOn(i => As_article.department).IsIn(wp_departments);
                }
                if (!wp_groups.IsNOE()) {
                    cri.WhereRestrictionOn(i => As_article.group).IsIn(wp_groups);
                }
            }

            return cri;
        }

        /// <summary>
        /// Counts rows with the same criteria but without paging or fetching; a failure yields -1.
        /// </summary>
        protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime) {
            return new DbScope().RunBodyTransaction(dbs => {
                //chose on which field to filter
                var cri = PrepareCriteria(dbs.NhSession, dbs.QueryOver<RItems>(QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate, fromTime, toTime);

                return cri.RowCount();
            }, typeof(OrdersDetailReport), exceptionBody: ex => {
                return -1;
            });
        }

        private IList<RItems> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize) {
            return new DbScope().RunBodyTransaction(dbs => {
                //chose on which field to filter
                var cri = PrepareCriteria(dbs.NhSession, dbs.QueryOver<RItems>(QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate, fromTime, toTime);
                // Ordering by idx keeps page boundaries stable between calls. With pageindex 2 and
                // pagesize 500, rows 1000 to 1499 are taken.
                cri.OrderBy(i => i.idx).Asc.Skip(pageindex * pagesize).Take(pagesize);

                //join
                return cri
                    .Fetch(SelectMode.Fetch, i => i.receipt)
                    .Fetch(SelectMode.Fetch, i => i.receipt.clockin)
                    .Fetch(SelectMode.Fetch, i => i.receipt.clockin.eod)
                    .Fetch(SelectMode.Fetch, i => i.receipt.clockin.user)
                    .TransformUsing(Transformers.DistinctRootEntity)
                    .List();
            }, typeof(OrdersDetailReport), exceptionBody: ex => {
                // Records the failure for the base class; the null return is what GenerateDataPage
                // turns into -1.
                FailureException = ex;
                IsFailure = true;
                return null;
            });
        }

        /// <summary>
        /// Every row copies its receipt's totals, so rows are grouped by receipt and only the first
        /// of each group is summed. A receipt of 30 with three lines adds 30, not 90.
        /// </summary>
        public decimal ReceiptTotalBrutto_Total => ItemSums.GroupBy(p => p.receipt_id).Select(g => g.First()).Sum(r => r.receipt_total_brutto);
        public decimal ReceiptTotalDiscountBrutto_Total => ItemSums.GroupBy(p => p.receipt_id).Select(g => g.First()).Sum(r => r.receipt_total_discount_brutto);

        /// <summary>
        /// All rows go into one section.
        /// </summary>
        public override List<ReportSection> ExportDataSectionsToJSON() {
            var sections = new List<ReportSection> {
                CreateJsonSection(ItemSumsSectionName, ItemSums)
            };
            return sections;
        }

        /// <summary>
        /// Returns false for a null or empty list, and true otherwise, even if no section matched.
        /// Sections in other formats or with other names are ignored. ItemSums is cleared only when
        /// a matching section is found.
        /// </summary>
        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections) {
            if (reportSections.IsNOE()) return false;

            foreach (var section in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson())) {
                if (section.Name == ItemSumsSectionName) {
                    ItemSums.Clear();
                    var list = DeserializeJsonSection<List<OrderItemSum>>(section);
                    if (list.IsNotNOE()) {
                        ItemSums.AddRange(list);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A flat row copying receipt and item values, so the report and the JSON need no entities.
        /// The parameterless constructor serves deserialization.
        /// </summary>
        public class OrderItemSum {
            public OrderItemSum() {
            }

            /// <summary>
            /// Receipt values come from the receipt argument; Generate_Orders passes the item's own
            /// receipt.
            /// </summary>
            public OrderItemSum(RItems ritem, Receipts receipt) {
                receipt_id = receipt.id;
                receipt_Number = receipt.Number;
                receipt_finalizednr = receipt.finalizednr;
                receipt_finalized = receipt.finalized;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_UserName = receipt.ClockinUserReportName;
                receipt_total_netto = receipt.total_netto;
                receipt_total_taxamount = receipt.total_taxamount;
                receipt_total_brutto = receipt.total_brutto;
                receipt_total_discount_brutto = receipt.total_discount_brutto;

                ritem_id = ritem.id;
                ritem_TypeDisplay = ritem.TypeDisplay;
                ritem_type = ritem.type;
                ritem_articlename = ritem.articlename;
                // The quantity is taken from total_measure.
                ritem_total_qty = ritem.total_measure;
                ritem_total_netto = ritem.total_netto;
                ritem_total_taxamount = ritem.total_taxamount;
                ritem_total_brutto = ritem.total_brutto;
                ritem_displayweight = ritem.displayweight;
            }

            public Guid receipt_id { get; set; }
            public string receipt_Number { get; set; }
            public int? receipt_finalizednr { get; set; }
            public DateTime? receipt_finalized { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
            public decimal receipt_total_netto { get; set; }
            public decimal receipt_total_taxamount { get; set; }
            public decimal receipt_total_brutto { get; set; }
            public decimal receipt_total_discount_brutto { get; set; }

            public Guid ritem_id { get; set; }
            public string ritem_TypeDisplay { get; set; }
            public int ritem_type { get; set; }
            public string ritem_articlename { get; set; }
            public decimal ritem_total_qty { get; set; }
            public decimal ritem_total_netto { get; set; }
            public decimal ritem_total_taxamount { get; set; }
            public decimal ritem_total_brutto { get; set; }
            public int ritem_displayweight { get; set; }

        }

    }
}
