/*
 * Builds an item sales report that totals sold and refunded items and modifiers per article from
 * receipt line rows in the database. PrepareCriteria turns the active report filters into one
 * NHibernate query. GetDataTotalCount counts its rows, and ListData reads one page of them.
 * GenerateDataPage hands each page to Generate_Items, which adds it into four dictionaries keyed
 * by article id: purchase items, purchase modifiers, refund items and refund modifiers.
 * GenerateData clears those dictionaries before the base run, and the filled dictionaries then
 * feed the RDLC data sources, the fixed-width receipt text, and JSON sections that can be exported
 * and imported back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Newtonsoft.Json;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.ReportFilters;
using StandardDataDb.Translate;
using StandardPure;
using NHibernate.Criterion;
using NHibernate.Transform;
using NHibernate;
using StandardUtilities;

namespace ReportDb.ReportsUI
{
    /// <summary>
    /// Holds the per-article totals between data generation and output; the same instance is also
    /// bound as the single row of the report header data source.
    /// </summary>
    public class ItemSalesReport : BaseReportUI
    {
        /// <summary>
        /// Section names under which ExportDataSectionsToJSON writes each dictionary;
        /// ImportDataSectionsFromJSON matches incoming sections against these same names, so
        /// renaming one stops data exported under the old name from being matched.
        /// </summary>
        private const string PurchaseSumsSectionName = "PurchaseSums";
        private const string PurchaseModifsSumsSectionName = "PurchaseModifsSums";
        private const string RefundSumsSectionName = "RefundSums";
        private const string RefundModifsSumsSectionName = "RefundModifsSums";

        /// <summary>
        /// Totals keyed by article id: purchase items here, then purchase modifiers, refund items
        /// and refund modifiers. The instances are readonly and reused; GenerateData and ImportInto
        /// clear them in place rather than replacing them.
        /// </summary>
        private readonly Dictionary<Guid, ArticleSum> PurchaseSums = new Dictionary<Guid, ArticleSum>();
        private readonly Dictionary<Guid, ArticleSum> PurchaseModifsSums = new Dictionary<Guid, ArticleSum>();
        private readonly Dictionary<Guid, ArticleSum> RefundSums = new Dictionary<Guid, ArticleSum>();
        private readonly Dictionary<Guid, ArticleSum> RefundModifsSums = new Dictionary<Guid, ArticleSum>();

        public ItemSalesReport(StandardDataDb.Entities.Reports report, List<ReportFilters> reportFilters,
            Microsoft.Reporting.WinForms.LocalReport lp)
            : base(report, reportFilters, lp)
        {
        }

        public override string ReportEmbeddedResource
        {
            // Name of the embedded RDLC layout; it has to declare the five data sources that
            // SetLocalReport adds.
            get { return "ReportDb.rdl.ItemSalesReport.rdlc"; }
        }

        public override bool IsFullPreviewAvailable
        {
            get { return true; }
        }

        public override bool IsReceiptPreviewAvailable
        {
            get { return true; }
        }

        public override Microsoft.Reporting.WinForms.LocalReport SetLocalReport(Microsoft.Reporting.WinForms.LocalReport lp, bool setLocalInstance = true)
        {
            // Data sources are added after the base setup. Each ToList takes a snapshot of the
            // dictionary values at this moment, so this must run after GenerateData or an import,
            // or the tables show empty or stale rows.
            lp = base.SetLocalReport(lp, setLocalInstance);

            // reportDS binds this object itself as a one-row source, so report expressions can
            // read its public properties.
            lp.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("reportDS", new List<ItemSalesReport> { this }));
            lp.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("purchaseDS", PurchaseSums.Values.ToList()));
            lp.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("purchasemodifDS", PurchaseModifsSums.Values.ToList()));
            lp.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("refundDS", RefundSums.Values.ToList()));
            lp.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("refundmodifDS", RefundModifsSums.Values.ToList()));

            return lp;
        }

        public static List<ReportFilterType> SupportedFilterTypes
        {
            get
            {
                // A new list is built on every access, so a caller changing it does not affect
                // later reads; seventeen filter types are listed.
                return new List<ReportFilterType>()
                { ReportFilterType.Date_Range, ReportFilterType.Time_Range, ReportFilterType.EOD_Range, ReportFilterType.Clockin_No, ReportFilterType.Cashup, ReportFilterType.Employee, ReportFilterType.OpenEmployee, ReportFilterType.Customer, ReportFilterType.OnAccount, ReportFilterType.Department, ReportFilterType.Report_Group, ReportFilterType.Item, ReportFilterType.Price_Level, ReportFilterType.Revenue_Center, ReportFilterType.POS_Terminal, ReportFilterType.Order_DayOfWeek, ReportFilterType.Order_Status };
            }
        }

        protected override bool GenerateData()
        {
            try
            {
                // Sums are cleared first because Generate_Items only adds onto existing entries;
                // without this a second run would add onto the previous run's totals.
                PurchaseSums.Clear();
                PurchaseModifsSums.Clear();
                RefundSums.Clear();
                RefundModifsSums.Clear();

                return base.GenerateData();
            }
            catch (Exception exc)
            {
                // Any exception, including one from the base run, is logged and reported as false.
                TraceHelper.Ex(exc, typeof(ItemSalesReport));
                return false;
            }
        }

        protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            // Returns -1 when ListData failed and gave null, otherwise the number of rows the
            // query returned, so an empty page gives 0. The count is of rows read, not of rows
            // that pass the filters in Generate_Items.
            var ritems = ListData(eod, clockin, cashup, fromDate, toDate, fromTime, toTime, pageindex, pagesize);
            if (LinqHelper.IsNOE(ritems))
                return (ritems == null ? -1 : ritems.Count());

            Generate_Items(ritems);
            return ritems.Count;
        }

        /// <summary>
        /// Adds each qualifying row's totals into one of the four dictionaries, chosen by row kind
        /// and receipt type. Exceptions are logged and swallowed, so a row that throws keeps the
        /// totals of earlier rows and leaves the rest of the page unadded.
        /// </summary>
        void Generate_Items(IList<RItems> ritems)
        {
            try
            {
                // A null or empty day list means no weekday filter.
                List<DayOfWeek> wdays = GetDayOfWeeks();

                // Repeats the query's item/modifier and active checks, and also keeps only rows
                // with HasArticle true, before ArticleId.Value and article are used below.
                foreach (var it in ritems.Where(i => i.IsItemOrModifierType && i.IsActiveStatus && i.HasArticle))
                {
                    // check active states
                    if (!((IsContainsFinishedSales && it.receipt.IsFinishedStatus) || (IsContainsPendingSales && it.receipt.IsPendingStatus)))
                        continue;
                    
                    // check day of weeks
                    DayOfWeek? wday = it.receipt.finalizedLocal?.DayOfWeek;
                    // The weekday comes from the receipt's local finalized time, while the query's
                    // time filters compare UTC values; a receipt with no finalized time skips the
                    // weekday check and is kept.
                    if (wday != null)
                    {
                        // selecting specific days
                        if (LinqHelper.IsNotNOE(wdays)
                            && !wdays.Contains(wday.Value))
                            continue;
                    }

                    // Item rows go to the item dictionaries; every other row that got this far is
                    // a modifier.
                    if (it.IsItemType)
                    {
                        // ITEMS - LIST

                        // purchase or refund related
                        ArticleSum artSum;
                        // Any receipt type other than purchase is summed as a refund; the query
                        // returns only purchase and refund receipts.
                        if (it.receipt.IsPurchaseType)
                        {
                            // The first row of an article creates its entry, copying name and
                            // group from the article; later rows of the same article only add to
                            // it.
                            if (!PurchaseSums.TryGetValue(it.ArticleId.Value, out artSum))
                            {
                                artSum = new ArticleSum(it.article);
                                PurchaseSums.Add(it.ArticleId.Value, artSum);
                            }
                        }
                        else
                        {
                            if (!RefundSums.TryGetValue(it.ArticleId.Value, out artSum))
                            {
                                artSum = new ArticleSum(it.article);
                                RefundSums.Add(it.ArticleId.Value, artSum);
                            }
                        }

                        // Totals are plain sums over all rows of the article. Example: rows with
                        // qty 2, brutto 5.00 and qty 1, brutto 2.50 give total_qty 3 and
                        // total_brutto 7.50.
                        artSum.total_qty += it.total_qty;
                        artSum.total_netto += it.total_netto;
                        artSum.total_taxamount += it.total_taxamount;
                        artSum.total_brutto += it.total_brutto;
                        artSum.total_measure += it.total_measure;
                        // A missing cost counts as zero, so the cost total covers only rows that
                        // carry a cost.
                        artSum.total_cost_brutto += it.total_cost_brutto ?? 0;
                    }
                    else
                    {
                        // MODIFIERS - LIST

                        // purchase or refund related
                        ArticleSum artsum;
                        // Modifier rows split by receipt type the same way, into the two modifier
                        // dictionaries.
                        if (it.receipt.IsPurchaseType)
                        {
                            if (!PurchaseModifsSums.TryGetValue(it.ArticleId.Value, out artsum))
                            {
                                artsum = new ArticleSum(it.article);
                                PurchaseModifsSums.Add(it.ArticleId.Value, artsum);
                            }
                        }
                        else
                        {
                            if (!RefundModifsSums.TryGetValue(it.ArticleId.Value, out artsum))
                            {
                                artsum = new ArticleSum(it.article);
                                RefundModifsSums.Add(it.ArticleId.Value, artsum);
                            }
                        }

                        // Accumulates the same six totals as for items.
                        artsum.total_qty += it.total_qty;
                        artsum.total_netto += it.total_netto;
                        artsum.total_taxamount += it.total_taxamount;
                        artsum.total_brutto += it.total_brutto;
                        artsum.total_measure += it.total_measure;
                        artsum.total_cost_brutto += it.total_cost_brutto ?? 0;
                    }
                }
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(ItemSalesReport));
            }
        }

        /// <summary>
        /// Renders the sums as fixed-width receipt text in four blocks, purchase items, purchase
        /// modifiers, refund items and refund modifiers, between the base header and trailer.
        /// Returns null if anything throws.
        /// </summary>
        public override string Report2String(LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                // RECEIPT HEADER
                sb.Append(base.Report2String(ltype));

                // PURCHASES
                sb.Append(Print2String.GenText("PURCHASES\n", ltype, LAlign.center, LFontSize.width_height_x2, true));
                // Rule lines are 42 characters, matching the column widths 22 + 8 + 12 used by
                // every row below.
                sb.Append("==========================================\n");
                sb.Append("\n");

                // ITEMS - LIST
                sb.Append(Print2String.GenTextB("ITEMS (incl modifiers)\n", ltype, true));
                sb.Append("------------------------------------------\n");
                // Header row: name left-aligned in 22, Qty and Total right-aligned in 8 and 12.
                sb.Append(string.Format("{0,-22}{1,8}{2,12}\n", "Name", "Qty", "Total"));
                sb.Append("------------------------------------------\n");
                // Sorting by group name before GroupBy puts groups in name order, because GroupBy
                // keeps the order in which each key first appears; two groups sharing a name but
                // with different ids still print separately.
                foreach (var byg in PurchaseSums.Values.OrderBy(a => a.group_name).GroupBy(x => x.group_id))
                {
                    // Bold group line with the group's summed measure and brutto. The Qty column
                    // shows total_measure, not total_qty; the 0.### format prints up to three
                    // decimals, so 2.5 shows as 2.5 and 3 as 3.
                    sb.Append(Print2String.GenTextB(string.Format("{0,-22}{1,8:0.###}{2,12:0.00}\n",
                        StrHelper.Truncate(byg.First().group_name, 22),
                        byg.Sum(a => a.total_measure),
                        byg.Sum(a => a.total_brutto)), ltype, true));
                    // Articles are indented two spaces and truncated to 20 characters so their
                    // columns line up under the 22-wide name header.
                    foreach (var it in byg.OrderBy(a => a.article_name))
                    {
                        sb.AppendFormat("  {0,-20}{1,8:0.###}{2,12:0.00}\n",
                            StrHelper.Truncate(it.article_name, 20),
                            it.total_measure,
                            it.total_brutto);
                    }
                    sb.Append("\n");
                }
                sb.Append("------------------------------------------\n");
                // The total line spans 29 + 13 = 42 characters and sums brutto over every article
                // in PurchaseSums.
                sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n"
                        , "TOTAL"
                        , PurchaseSums.Values.Sum(a => a.total_brutto)), ltype, true));
                sb.Append("\n");
                sb.Append("\n");

                // MODIFIERS - LIST
                sb.Append(Print2String.GenTextB("MODIFIERS\n", ltype, true));
                sb.Append("------------------------------------------\n");
                sb.Append(string.Format("{0,-22}{1,8}{2,12}\n", "Name", "Qty", "Total"));
                sb.Append("------------------------------------------\n");
                // Same layout as the item block, over the purchase modifier sums.
                foreach (var byg in PurchaseModifsSums.Values.OrderBy(a => a.group_name).GroupBy(x => x.group_id))
                {
                    sb.Append(Print2String.GenTextB(string.Format("{0,-22}{1,8:0.###}{2,12:0.00}\n",
                        StrHelper.Truncate(byg.First().group_name, 22),
                        byg.Sum(a => a.total_measure),
                        byg.Sum(a => a.total_brutto)), ltype, true));
                    foreach (var it in byg.OrderBy(a => a.article_name))
                    {
                        sb.AppendFormat("  {0,-20}{1,8:0.###}{2,12:0.00}\n",
                            StrHelper.Truncate(it.article_name, 20),
                            it.total_measure,
                            it.total_brutto);
                    }
                    sb.Append("\n");
                }
                sb.Append("------------------------------------------\n");
                sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n"
                        , "TOTAL"
                        , PurchaseModifsSums.Values.Sum(a => a.total_brutto)), ltype, true));
                sb.Append("\n");
                sb.Append("\n");

                // REFUNDS
                sb.Append(Print2String.GenText("REFUNDS\n", ltype, LAlign.center, LFontSize.width_height_x2, true));
                sb.Append("==========================================\n");
                sb.Append("\n");

                //ITEMS - LIST
                sb.Append(Print2String.GenTextB("ITEMS (incl modifiers)\n", ltype, true));
                sb.Append("------------------------------------------\n");
                sb.Append(string.Format("{0,-22}{1,8}{2,12}\n", "Name", "Qty", "Total"));
                sb.Append("------------------------------------------\n");
                foreach (var byg in RefundSums.Values.OrderBy(a => a.group_name).GroupBy(x => x.group_id))
                {
                    sb.Append(Print2String.GenTextB(string.Format("{0,-22}{1,8:0.###}{2,12:0.00}\n",
                        StrHelper.Truncate(byg.First().group_name, 22),
                        byg.Sum(a => a.total_measure),
                        byg.Sum(a => a.total_brutto)), ltype, true));
                    foreach (var it in byg.OrderBy(a => a.article_name))
                    {
                        sb.AppendFormat("  {0,-20}{1,8:0.###}{2,12:0.00}\n",
                            StrHelper.Truncate(it.article_name, 20),
                            it.total_measure,
                            it.total_brutto);
                    }
                    sb.Append("\n");
                }
                sb.Append("------------------------------------------\n");
                sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n"
                        , "TOTAL"
                        , RefundSums.Values.Sum(a => a.total_brutto)), ltype, true));
                sb.Append("\n");
                sb.Append("\n");

                // MODIFIERS LIST
                sb.Append(Print2String.GenTextB("MODIFIERS\n", ltype, true));
                sb.Append("------------------------------------------\n");
                sb.Append(string.Format("{0,-22}{1,8}{2,12}\n", "Name", "Qty", "Total"));
                sb.Append("------------------------------------------\n");
                // Refund modifiers use the identical group, article and total layout.
                foreach (var byg in RefundModifsSums.Values.OrderBy(a => a.group_name).GroupBy(x => x.group_id))
                {
                    sb.Append(Print2String.GenTextB(string.Format("{0,-22}{1,8:0.###}{2,12:0.00}\n",
                        StrHelper.Truncate(byg.First().group_name, 22),
                        byg.Sum(a => a.total_measure),
                        byg.Sum(a => a.total_brutto)), ltype, true));
                    foreach (var it in byg.OrderBy(a => a.article_name))
                    {
                        sb.AppendFormat("  {0,-20}{1,8:0.###}{2,12:0.00}\n",
                            StrHelper.Truncate(it.article_name, 20),
                            it.total_measure,
                            it.total_brutto);
                    }
                    sb.Append("\n");
                }
                sb.Append("------------------------------------------\n");
                sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n"
                        , "TOTAL"
                        , RefundModifsSums.Values.Sum(a => a.total_brutto)), ltype, true));
                sb.Append("\n");
                sb.Append("\n");

                // REPORT TRAILER
                sb.Append(base.Report2String_End(ltype));

                return sb.ToString();
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(ItemSalesReport));
                // null, not an empty string, is what a caller gets on failure.
                return null;
            }
        }

        /// <summary>
        /// Adds every active filter to the given query as AND conditions and returns the same query
        /// object, so GetDataTotalCount and ListData count and page over identical rows. A null or
        /// empty filter list adds no condition.
        /// </summary>
        private IQueryOver<RItems, RItems> PrepareCriteria(ISession isess, IQueryOver<RItems, RItems> cri, Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDay, DateTime? toDay, DateTime? fromTime, DateTime? toTime)
        {
            // purchases only (contains modifiers too)
            cri.Where(i => (i.type == (int)RItems.RItemType.Item || i.type == (int)RItems.RItemType.Modifier) && i.status == (int)RItems.RItemStatus.Active);

            // join receipt
            Receipts As_receipt = null;
            // JoinAlias makes an inner join by default, so only rows with a receipt, and below
            // that a receipt with a clockin, are returned.
            cri.JoinAlias(i => i.receipt, () => As_receipt);

            // join receipt.clockin
            Clockins As_clockin = null;
            cri.JoinAlias(i => As_receipt.clockin, () => As_clockin);
            // Keeps only finished or pending purchase and refund receipts; Generate_Items then
            // narrows this by the report's finished and pending flags.
            cri.Where(i => (As_receipt.type == (int)Receipts.ReceiptType.Purchase || As_receipt.type == (int)Receipts.ReceiptType.Refund)
                && (As_receipt.status == (int)Receipts.ReceiptStatus.Finished || As_receipt.status == (int)Receipts.ReceiptStatus.Pending));

            // Each given EOD, clockin or cashup adds an equality filter; an EOD is matched through
            // the receipt's clockin.
            if (eod != null) cri.Where(i => As_clockin.eod == eod);
            if (clockin != null) cri.Where(i => As_receipt.clockin == clockin);
            if (cashup != null) cri.Where(i => As_receipt.cashup == cashup);
            // Dates are converted to UTC before comparing with finalized; the range includes
            // fromDay and excludes toDay.
            if (fromDay != null) cri.Where(i => As_receipt.finalized >= fromDay.Value.ToUniversalTime().ValidateSqlMin());
            if (toDay != null) cri.Where(i => As_receipt.finalized < toDay.Value.ToUniversalTime().ValidateSqlMax());
            DateTime? fromTimeUTC = fromTime.ToUniversalTime();
            DateTime? toTimeUTC = toTime.ToUniversalTime();
            // A start time later than the end time is read as a range across midnight, and its
            // parts are joined with OR. Example: 22:00 to 02:00 keeps finalized hours 22 and 23
            // and hours 0 and 1; the last clause would need a minute below 0, so hour 2 is never
            // added. Only hour and minute are compared, so seconds are ignored.
            if (fromTimeUTC.HasValue && toTimeUTC.HasValue && fromTimeUTC.Value.TimeOfDay > toTimeUTC.Value.TimeOfDay)
            {
                cri.Where(l => As_receipt.finalized.Value.Hour > fromTimeUTC.Value.Hour
                    || (As_receipt.finalized.Value.Hour == fromTimeUTC.Value.Hour && As_receipt.finalized.Value.Minute >= fromTimeUTC.Value.Minute)
                    || As_receipt.finalized.Value.Hour < toTimeUTC.Value.Hour
                    || (As_receipt.finalized.Value.Hour == toTimeUTC.Value.Hour && As_receipt.finalized.Value.Minute < toTimeUTC.Value.Minute));
            }
            else
            {
                // Otherwise each bound applies on its own: from is inclusive to the minute and to
                // is exclusive. Example: 09:00 to 17:00 keeps 09:00 through 16:59.
                if (fromTimeUTC.HasValue)
                {
                    cri.Where(l => As_receipt.finalized.Value.Hour > fromTimeUTC.Value.Hour
                        || (As_receipt.finalized.Value.Hour == fromTimeUTC.Value.Hour && As_receipt.finalized.Value.Minute >= fromTimeUTC.Value.Minute));
                }
                if (toTimeUTC.HasValue)
                {
                    cri.Where(l => As_receipt.finalized.Value.Hour < toTimeUTC.Value.Hour
                        || (As_receipt.finalized.Value.Hour == toTimeUTC.Value.Hour && As_receipt.finalized.Value.Minute < toTimeUTC.Value.Minute));
                }
            }

            // join receipt.pricelvl
            var pl = GetPriceLevels();
            // Price level filter on the receipt itself.
            if (LinqHelper.IsNotNOE(pl))
                cri.WhereRestrictionOn(p => As_receipt.pricelvl).IsIn(pl);

            // join ringup_session
            var rc = GetRevCenters();
            var cashreg = GetCashRegisters();
            // The ringup session is joined only when a revenue center or register filter is set.
            if (LinqHelper.IsNotNOE(rc) || LinqHelper.IsNotNOE(cashreg))
            {
                Sessions As_ringup_session = null;
                cri.JoinAlias(i => i.ringup_session, () => As_ringup_session);
                // Revenue centers are matched through the session's cash register; with both lists
                // set, both conditions must hold.
                if (LinqHelper.IsNotNOE(rc))
                    cri.JoinQueryOver<CashRegisters>(r => As_ringup_session.cashregister).WhereRestrictionOn(c => c.revcenter).IsIn(rc);

                if (LinqHelper.IsNotNOE(cashreg))
                    cri.WhereRestrictionOn(i => As_ringup_session.cashregister).IsIn(cashreg);
            }

            // join clockin.user
            List<Users> excludeOpenUsers = GetOpenUsers();
            List<Users> excludeCloseUsers = GetUsers();
            // Both lists keep only the listed users: GetUsers matches the clockin's user,
            // GetOpenUsers the user of the receipt's creating session, and with both set a row
            // must match both.
            if (LinqHelper.IsNotNOE(excludeCloseUsers) || LinqHelper.IsNotNOE(excludeOpenUsers))
            {
                if (LinqHelper.IsNotNOE(excludeCloseUsers))
                    cri.WhereRestrictionOn(i => As_clockin.user).IsIn(excludeCloseUsers);

                if (LinqHelper.IsNotNOE(excludeOpenUsers))
                {
                    Sessions As_createsession = null;
                    cri.JoinAlias(r => As_receipt.createsession, () => As_createsession);
                    cri.WhereRestrictionOn(r => As_createsession.user).IsIn(excludeOpenUsers);
                }
            }

            // join receipt.payments 
            List<Customers> excludeOnAccounts = GetOnAccounts();
            if (LinqHelper.IsNotNOE(excludeOnAccounts))
            {
                // A subquery on active payments keeps receipts that have at least one such
                // payment to a listed customer, each item row once however many they have.
                cri.WithSubquery.WhereProperty(i => As_receipt.id).In(QueryOver.Of<RPayments>().Where(p => p.status == (int)RPayments.RPaymentStatus.Active)
                    .WhereRestrictionOn(p => p.customer).IsIn(excludeOnAccounts).Select(p => p.receipt.id));
            }
            // Matches the receipt's own customer, separate from the payment-based filter above;
            // with both set, both must match.
            List<Customers> customers = GetCustomers();
            if (LinqHelper.IsNotNOE(customers))
            {
                cri.WhereRestrictionOn(i => As_receipt.customer).IsIn(customers);
            }

            // join article
            List<Articles> articles = GetArticles();
            // The article filter compares the row's article reference directly, with no join.
            if (LinqHelper.IsNotNOE(articles))
                cri.WhereRestrictionOn(i => i.article).IsIn(articles);

            // join article.group
            List<Departments> departments = GetDepartments();
            List<Groups> groups = GetGroups();
            // The article is joined only when a department or group filter needs its fields.
            if (LinqHelper.IsNotNOE(departments) || LinqHelper.IsNotNOE(groups))
            {
                Articles As_article = null;
                cri.JoinAlias(i => i.article, () => As_article);
                if (LinqHelper.IsNotNOE(departments))
                    cri.WhereRestrictionOn(i => As_article.department).IsIn(departments);

                if (LinqHelper.IsNotNOE(groups))
                    cri.WhereRestrictionOn(i => As_article.group).IsIn(groups);
            }

            return cri;
        }

        protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            // Counts all rows the filters match, ignoring paging; returns -1 if the transaction
            // body throws.
            return new DbScope().RunBodyTransaction(dbs =>
            {
                var cri = PrepareCriteria(dbs.NhSession, dbs.QueryOver<RItems>(QueryTimeoutSeconds, false), eod, clockin, cashup, fromDate, toDate, fromTime, toTime);

                return cri.RowCount();

            }, typeof(ItemSalesReport), false, null, ex =>
            {
                return -1;
            });
        }

        private IList<StandardDataDb.Entities.RItems> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            return new DbScope().RunBodyTransaction(dbs =>
            {
                var cri = PrepareCriteria(dbs.NhSession, dbs.QueryOver<RItems>(QueryTimeoutSeconds, false), eod, clockin, cashup, fromDate, toDate, fromTime, toTime);

                // Ordering by idx before Skip and Take keeps pages stable, so consecutive page
                // indexes neither repeat nor skip rows. Example: pageindex 2 with pagesize 500
                // reads rows 1000 to 1499.
                cri.OrderBy(i => i.idx).Asc.Skip(pageindex * pagesize).Take(pagesize);

                // Receipt and article are fetched in the same query because Generate_Items reads
                // both on every row. DistinctRootEntity removes duplicate roots in memory after
                // paging, so a page with duplicates can hold fewer rows than pagesize.
                var ritems = cri
                    .Fetch(SelectMode.Fetch, i => i.receipt)
                    .Fetch(SelectMode.Fetch, i => i.article)
                    .TransformUsing(Transformers.DistinctRootEntity)
                    .List();

                return ritems;
            }, typeof(ItemSalesReport), false, null, ex =>
            {
                // The failure is recorded on the report and null is returned, which
                // GenerateDataPage turns into -1.
                FailureException = ex;
                IsFailure = true;
                return null;
            });
        }

        // SERIALIZED STATE
        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            // Each dictionary goes into its own named section, in this order.
            return new List<ReportSection> {
                CreateJsonSection(PurchaseSumsSectionName, PurchaseSums),
                CreateJsonSection(PurchaseModifsSumsSectionName, PurchaseModifsSums),
                CreateJsonSection(RefundSumsSectionName, RefundSums),
                CreateJsonSection(RefundModifsSumsSectionName, RefundModifsSums)
            };
        }

        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            // Returns false only for a null or empty list, otherwise true even when nothing
            // matched. Sections in other formats or with unknown names are skipped, and a
            // dictionary with no matching section keeps its current contents.
            if (LinqHelper.IsNOE(reportSections))
                return false;

            foreach (var s in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                if (s.Name == PurchaseSumsSectionName) ImportInto(PurchaseSums, s);
                else if (s.Name == PurchaseModifsSumsSectionName) ImportInto(PurchaseModifsSums, s);
                else if (s.Name == RefundSumsSectionName) ImportInto(RefundSums, s);
                else if (s.Name == RefundModifsSumsSectionName) ImportInto(RefundModifsSums, s);
            }

            return true;
        }

        private static void ImportInto(Dictionary<Guid, ArticleSum> target, ReportSection s)
        {
            // Clears first, so a section that deserializes to null leaves the target empty.
            // Entries are copied into the existing dictionary because the fields are readonly; if
            // two sections share a name, the later one wins.
            target.Clear();
            var d = DeserializeJsonSection<Dictionary<Guid, ArticleSum>>(s);
            if (d != null)
                foreach (var kv in d) target[kv.Key] = kv.Value;
        }

        /// <summary>
        /// One row of per-article totals, used as dictionary value, report data source row and JSON
        /// payload.
        /// </summary>
        public class ArticleSum
        {
            public ArticleSum()
            {
            }

            /// <summary>
            /// Copies identity and grouping from the article; all totals start at zero.
            /// </summary>
            public ArticleSum(Articles article)
            {
                article_id = article.id;
                article_name = article.name;
                group_id = article.GroupId;
                group_name = article.GroupName;
                article_QtySum = article.QtySum;
            }

            public Guid article_id { get; set; }
            public string article_name { get; set; }

            public Guid group_id { get; set; }
            public string group_name { get; set; }

            public decimal? article_QtySum { get; set; }

            /// <summary>
            /// total_qty is an integer sum of row quantities, while total_measure is a decimal sum
            /// and is what Report2String prints in the Qty column.
            /// </summary>
            public int total_qty { get; set; }
            public decimal total_brutto { get; set; }
            public decimal total_netto { get; set; }
            public decimal total_taxamount { get; set; }
            public decimal total_measure { get; set; }
            public decimal total_cost_brutto { get; set; }
            /// <summary>
            /// Computed on read, not stored. Example: brutto 12.50 and cost 7.20 give 5.30; rows
            /// without a cost add no cost, so they add their full brutto here.
            /// </summary>
            public decimal total_gross_profit_brutto => total_brutto - total_cost_brutto;
        }
    }
}
