/*
 * Builds an item history report by querying item rows of receipts with NHibernate, narrowing them
 * by the report's filters, and flattening each kept row into an RItemSum for the RDLC layout and
 * for JSON export. GenerateDataPage and GetDataTotalCount both build their query through
 * PrepareCriteria, so the page and the count use the same filters. ItemSums is the shared result.
 * GenerateData clears it, each page appends to it, ImportDataSectionsFromJSON replaces it, and
 * SetLocalReport binds it as the "ritemsDS" data source.
 */
using Microsoft.Reporting.WinForms;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.ReportFilters;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace ReportDb.ReportsUI
{
    public class ItemHistoryReport : BaseReportUI
    {
        /// <summary>
        /// Used by both export and import, so a section written by ExportDataSectionsToJSON is
        /// found again on import only while this name stays the same.
        /// </summary>
        const string ItemSumsSectionName = "ItemSums";
        /// <summary>
        /// The list instance is never replaced, only cleared and refilled. Rows accumulate across
        /// all pages of one generation run.
        /// </summary>
        readonly List<RItemSum> ItemSums = new();

        public ItemHistoryReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp) : base(report, reportFilters, lp)
        { }

        /// <summary>
        /// Built from the class name, giving "ReportDb.rdl.ItemHistoryReport.rdlc", so renaming the
        /// class changes which embedded layout is loaded.
        /// </summary>
        public override string ReportEmbeddedResource => "ReportDb.rdl." + typeof(ItemHistoryReport).Name + ".rdlc";

        public override bool IsFullPreviewAvailable => true;
        public override bool IsReceiptPreviewAvailable => false;

        public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
        {
            lp = base.SetLocalReport(lp, setLocalInstance);
            // The report object itself is the single row of "reportDS", so the layout can read its
            // properties. The data source names must match the dataset names in the RDLC
            // definition.
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<ItemHistoryReport> { this }));
            lp.DataSources.Add(new ReportDataSource("ritemsDS", ItemSums));
            return lp;
        }

        public static List<ReportFilterType> SupportedFilterTypes =>
        [ ReportFilterType.Date_Range, ReportFilterType.Time_Range, ReportFilterType.EOD_Range, ReportFilterType.Clockin_No, ReportFilterType.Cashup, ReportFilterType.Employee, ReportFilterType.OpenEmployee, ReportFilterType.RingUpEmployee, ReportFilterType.Customer, ReportFilterType.OnAccount, ReportFilterType.Department, ReportFilterType.Report_Group, ReportFilterType.Item, ReportFilterType.Price_Level, ReportFilterType.Revenue_Center, ReportFilterType.POS_Terminal, ReportFilterType.Order_Status ];
        protected override bool GenerateData()
        {
            try
            {
                // Clearing first keeps a repeated generation from appending to the previous
                // results. Any exception is logged and reported as false.
                ItemSums.Clear();
                return base.GenerateData();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ItemHistoryReport));
                return false;
            }
        }

        /// <summary>
        /// Returns -1 when ListData failed and returned null, and 0 for an empty page. Otherwise it
        /// returns the number of rows fetched, which includes rows that Generate_Items later skips.
        /// </summary>
        protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            var ritems = ListData(eod, clockin, cashup, fromDate, toDate, fromTime, toTime, pageindex, pagesize);
            if (LinqHelper.IsNOE(ritems)) return ritems?.Count ?? -1;
            Generate_Items(ritems);
            return ritems.Count;
        }

        void Generate_Items(IList<RItems> ritems)
        {
            try
            {
                // Type and status are checked again here on the loaded entities, even though the
                // query already restricts them.
                foreach (var ritem in ritems.Where(i => i.IsItemOrModifierType && i.IsActiveStatus))
                {
                    // A row is kept only if its receipt's state is one the report includes.
                    // Finished receipts are kept when finished sales are included, and pending
                    // ones when pending sales are included. A receipt that is neither finished nor
                    // pending is always dropped.
                    if ((IsContainsFinishedSales && ritem.receipt.IsFinishedStatus) ||
                        (IsContainsPendingSales && ritem.receipt.IsPendingStatus))
                    {
                        RItemSum rsum = new(ritem);
                        ItemSums.Add(rsum);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception part way through is logged and swallowed, so rows added before it
                // stay in ItemSums.
                TraceHelper.Ex(ex, typeof(ItemHistoryReport));
            }
        }

        /// <summary>
        /// Adds joins and restrictions to cri in place and returns the same object. Each filter
        /// adds a restriction only when its value or list is present, so an empty filter does not
        /// narrow the result.
        /// </summary>
        IQueryOver<RItems, RItems> PrepareCriteria(ISession isess, IQueryOver<RItems, RItems> cri,
            Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDay, DateTime? toDay, DateTime? fromTime, DateTime? toTime)
        {
            cri.Where(i => (i.type == 0 || i.type == 1) && i.status == 0);

            Receipts receipt = null;
            // JoinAlias defaults to an inner join, so only items that have a receipt can match.
            // Later restrictions refer to this alias.
            cri.JoinAlias(i => i.receipt, () => receipt);

            Clockins rclockin = null;
            // This is also an inner join, so receipts without a clockin are left out. The EOD and
            // user filters read this alias.
            cri.JoinAlias(i => receipt.clockin, () => rclockin);

            cri.Where(i => (receipt.type == 0 || receipt.type == 1) &&
                (receipt.status == 255 || receipt.status == 0));

            if (eod != null) cri.Where(i => rclockin.eod == eod);
            if (clockin != null) cri.Where(i => receipt.clockin == clockin);
            if (cashup != null) cri.Where(i => receipt.cashup == cashup);
            // The day range is half-open: from is inclusive and to is exclusive. Both are
            // converted to UTC and passed through DateHelper. A range from one midnight to the
            // next covers exactly one day.
            if (fromDay != null) cri.Where(i => receipt.finalized >= DateHelper.ValidateSqlMin(fromDay.Value.ToUniversalTime()));
            if (toDay != null) cri.Where(i => receipt.finalized < DateHelper.ValidateSqlMax(toDay.Value.ToUniversalTime()));
            // The time of day is compared in UTC as well. A window whose from is later than its
            // to wraps past midnight, so a receipt matches after from OR before to.
            DateTime? fromTimeUTC = fromTime.ToUniversalTime();
            DateTime? toTimeUTC = toTime.ToUniversalTime();
            // Only hour and minute are compared, and the to minute is exclusive. With a UTC window
            // of 22:00 to 06:00, a receipt at 23:15 matches the first branch, one at 05:59 matches
            // the second, and one at 12:00 matches neither.
            if (fromTimeUTC.HasValue && toTimeUTC.HasValue && fromTimeUTC.Value.TimeOfDay > toTimeUTC.Value.TimeOfDay)
                cri.Where(i => (receipt.finalized.Value.Hour > fromTimeUTC.Value.Hour || receipt.finalized.Value.Hour == fromTimeUTC.Value.Hour && receipt.finalized.Value.Minute >= fromTimeUTC.Value.Minute)
                    || (receipt.finalized.Value.Hour < toTimeUTC.Value.Hour || receipt.finalized.Value.Hour == toTimeUTC.Value.Hour && receipt.finalized.Value.Minute < toTimeUTC.Value.Minute));
            else
            {
                // When the window does not wrap, both restrictions apply together. A window of
                // 09:00 to 17:00 matches 09:00 through 16:59, and equal from and to times match
                // nothing.
                if (fromTimeUTC.HasValue) cri.Where(i => receipt.finalized.Value.Hour > fromTimeUTC.Value.Hour || receipt.finalized.Value.Hour == fromTimeUTC.Value.Hour && receipt.finalized.Value.Minute >= fromTimeUTC.Value.Minute);
                if (toTimeUTC.HasValue) cri.Where(i => receipt.finalized.Value.Hour < toTimeUTC.Value.Hour || receipt.finalized.Value.Hour == toTimeUTC.Value.Hour && receipt.finalized.Value.Minute < toTimeUTC.Value.Minute);
            }
            
            var priceLevels = GetPriceLevels();
            if (!priceLevels.IsNOE()) cri.WhereRestrictionOn(p => receipt.pricelvl).IsIn(priceLevels);
            var revCenters = GetRevCenters();
            var cashregs = GetCashRegisters();
            var ringupUsers = GetRingUpUsers();
            // The ringup session join is added only when one of these three filters is set, so
            // items without a ringup session are not dropped otherwise.
            if (revCenters.IsNotNOE() || cashregs.IsNotNOE() || ringupUsers.IsNotNOE())
            {
                Sessions ringup_session = null;
                cri.JoinAlias(i => i.ringup_session, () => ringup_session);
                // Joins on into the session's cash register to restrict on its revenue center.
                if (!revCenters.IsNOE()) cri.JoinQueryOver(s => ringup_session.cashregister).WhereRestrictionOn(c => c.revcenter).IsIn(revCenters);
                if (!cashregs.IsNOE()) cri.WhereRestrictionOn(i => ringup_session.cashregister).IsIn(cashregs);
                if (!ringupUsers.IsNOE()) cri.WhereRestrictionOn(i => ringup_session.user).IsIn(ringupUsers);
            }

            var users = GetUsers();
            // Here the user filter matches the clockin's user. Ringup users match the ringup
            // session's user, and open users match the receipt's create session user.
            if (!users.IsNOE()) cri.WhereRestrictionOn(i => rclockin.user).IsIn(users);

            var openUsers = GetOpenUsers();
            if (!openUsers.IsNOE())
            {
                Sessions createsession = null;
                // This inner join on the create session is added only when open users are
                // filtered.
                cri.JoinAlias(r => receipt.createsession, () => createsession);
                cri.WhereRestrictionOn(s => createsession.user).IsIn(openUsers);
            }

            var custs1 = GetOnAccounts();
            if (!custs1.IsNOE())
            {
                // A subquery on active payments (status 0) to listed customers, so a receipt with
                // several such payments still yields each of its item rows once, in the pages and
                // the count.
                cri.WithSubquery.WhereProperty(i => receipt.id).In(QueryOver.Of<RPayments>().Where(p => p.status == 0)
                    .WhereRestrictionOn(p => p.customer).IsIn(custs1).Select(p => p.receipt.id));
            }

            var custs2 = GetCustomers();
            // This filters on the receipt's own customer, whereas the on-account filter above goes
            // through the receipt's payments.
            if (!custs2.IsNOE()) cri.WhereRestrictionOn(s => receipt.customer).IsIn(custs2);

            var articles = GetArticles();
            if (!articles.IsNOE()) cri.WhereRestrictionOn(i => i.article).IsIn(articles);

            var departments = GetDepartments();
            var groups = GetGroups();
            if (!departments.IsNOE() || !groups.IsNOE())
            {
                Articles article = null;
                // The article alias is joined once and shared by the department and group
                // restrictions.
                cri.JoinAlias(i => i.article, () => article);
                if (!departments.IsNOE()) cri.WhereRestrictionOn(i => article.department).IsIn(departments);
                if (!groups.IsNOE()) cri.WhereRestrictionOn(i => article.group).IsIn(groups);
            }
            return cri;
        }

        /// <summary>
        /// Uses the same criteria as ListData without ordering or paging, and returns -1 if the
        /// query throws.
        /// </summary>
        protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            return new DbScope().RunBodyTransaction(dbs =>
            {
                return PrepareCriteria(dbs.NhSession,
                    dbs.QueryOver<RItems>(QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate, fromTime, toTime)
                    .RowCount();
            }, typeof(ItemHistoryReport), exceptionBody: ex => -1);
        }

        /// <summary>
        /// Ordering by idx keeps the pages stable from one call to the next. The receipt, article
        /// and ringup session with its user and cash register are fetched in the same query, so
        /// RItemSum can read them without further loads. For example, page index 2 with page size
        /// 100 skips 200 rows and takes the next 100.
        /// </summary>
        IList<RItems> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            return new DbScope().RunBodyTransaction(dbs =>
            {
                return PrepareCriteria(dbs.NhSession,
                    dbs.QueryOver<RItems>(QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate, fromTime, toTime)
                    .OrderBy(i => i.idx).Asc
                    .Fetch(SelectMode.Fetch, i => i.receipt)
                    .Fetch(SelectMode.Fetch, i => i.article)
                    .Fetch(SelectMode.Fetch, i => i.ringup_session)
                    .Fetch(SelectMode.Fetch, i => i.ringup_session.user)
                    .Fetch(SelectMode.Fetch, i => i.ringup_session.cashregister)
                    .TransformUsing(Transformers.DistinctRootEntity)
                    .Skip(pageindex * pagesize).Take(pagesize)
                    .List();
            }, typeof(ItemHistoryReport), exceptionBody: ex =>
            {
                // The failure is recorded on the report, and the null result becomes -1 in
                // GenerateDataPage.
                FailureException = ex;
                IsFailure = true;
                return null;
            });
        }

        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            List<ReportSection> ex = new()
            {
                CreateJsonSection(ItemSumsSectionName, ItemSums)
            };
            return ex;
        }

        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            // Returns false only for a null or empty list. Otherwise it returns true even when no
            // section matches, and in that case ItemSums keeps its current rows.
            if (reportSections.IsNOE()) return false;
            foreach (var section in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                if (section.Name == ItemSumsSectionName)
                {
                    // A matching section replaces the current rows, and if it deserializes to
                    // nothing, ItemSums is left empty.
                    ItemSums.Clear();
                    var items = DeserializeJsonSection<List<RItemSum>>(section);
                    if (items.IsNotNOE()) ItemSums.AddRange(items);
                }
            }
            return true;
        }

        /// <summary>
        /// A flat row that copies the receipt and item values the layout needs. The parameterless
        /// constructor lets Newtonsoft rebuild rows on JSON import.
        /// </summary>
        public class RItemSum
        {
            public RItemSum() { }

            public RItemSum(RItems ritem)
            {
                receipt_id = ritem.ReceiptId;
                receipt_Number = ritem.ReceiptNumber;
                receipt_UrlEntityId = ritem.ReceiptUrlEntityId;
                receipt_total_brutto = ritem.receipt.total_brutto;

                ritem_id = ritem.id;
                ritem_parentid = ritem.ParentRItemId;
                ritem_TypeDisplay = ritem.TypeDisplay;
                ritem_type = ritem.type;
                ritem_displayweight = ritem.displayweight;
                ritem_articlename = ritem.articlename;
                ritem_RingupSessionUserId = ritem.RingupSessionUserId;
                ritem_RingupSessionUserName = ritem.RingupSessionUserName;
                ritem_RingupSessionCRNR = ritem.RingupSessionCRNR;
                // Takes the item's local creation time, unlike the UTC comparisons used when
                // filtering.
                ritem_created = ritem.createdLocal;
                ritem_total_measure = ritem.total_measure;
                ritem_total_brutto = ritem.total_brutto;
                // The price before discount, without child rows. For example, 12.00 without
                // discount less 2.00 for children gives 10.00.
                ritem_total_base_brutto = ritem.total_brutto_no_discount - ritem.child_total_brutto;
                // A zero discount is stored as null, and any nonzero discount is kept as it is.
                ritem_discount_brutto = ritem.discount_brutto == 0 ? null : ritem.discount_brutto;
            }

            public Guid receipt_id { get; set; }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public decimal receipt_total_brutto { get; set; }

            public Guid ritem_id { get; set; }
            public Guid? ritem_parentid { get; set; }
            public string ritem_TypeDisplay { get; set; }
            public int ritem_type { get; set; }
            public int ritem_displayweight { get; set; }
            public string ritem_articlename { get; set; }
            public Guid? ritem_RingupSessionUserId { get; set; }
            public string ritem_RingupSessionUserName { get; set; }
            public int? ritem_RingupSessionCRNR { get; set; }
            public DateTime ritem_created { get; set; }
            public decimal ritem_total_measure { get; set; }
            public decimal ritem_total_brutto { get; set; }
            public decimal ritem_total_base_brutto { get; set; }
            public decimal? ritem_discount_brutto { get; set; }
        }
    }
}
