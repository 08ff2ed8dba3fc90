/*
 * Builds a report of voided item and modifier lines on finished or voided purchase and refund
 * receipts, split into two lists by whether the whole receipt was voided. PrepareCriteria turns
 * the active filters into one NHibernate query, shared by GetDataTotalCount for the row count and
 * by ListData for one ordered, eagerly fetched page. GenerateDataPage runs a page through
 * Generate_Items, which appends ItemSum rows to ManualItemSums or CheckItemSums. GenerateData
 * empties both lists first, SetLocalReport binds them to the embedded report, and the JSON export
 * and import methods save and restore the same two lists by section name.
 */
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static StandardDataDb.Entities.ReportFilters;
using static StandardDataDb.Entities.RItems;

namespace ReportDb.ReportsUI
{
    public class DeletedItemsReport : BaseReportUI
    {
        /// <summary>
        /// Export and import both match sections by these names, so a renamed constant would no
        /// longer find sections exported under the old name.
        /// </summary>
        private const string ManualItemSumsSectionName = "ManualItemSums";
        private const string CheckItemSumsSectionName = "CheckItemSums";

        public DeletedItemsReport(Reports report, List<ReportFilters> reportFilters
            , Microsoft.Reporting.WinForms.LocalReport lp) : base(report, reportFilters, lp)
        {
        }

        public override string ReportEmbeddedResource { get { return "ReportDb.rdl.DeletedItemsReport.rdlc"; } }
        
        public override bool IsFullPreviewAvailable { get { return true; } }
        public override bool IsReceiptPreviewAvailable { get { return false; } }

        public override Microsoft.Reporting.WinForms.LocalReport SetLocalReport(Microsoft.Reporting.WinForms.LocalReport lp, bool setLocalInstance = true)
        {
            lp = base.SetLocalReport(lp, setLocalInstance);
            // The report object itself is wrapped in a one-element list so the report definition
            // can read its header values; the three data source names must match the dataset names
            // in the embedded definition.
            lp.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("reportDS", new List<DeletedItemsReport>() { this }));
            lp.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("manualitemsDS", ManualItemSums));
            lp.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("checkitemsDS", CheckItemSums));
            return lp;
        }

        public static List<ReportFilterType> SupportedFilterTypes { get { return new List<ReportFilterType> { ReportFilterType.Date_Range, ReportFilterType.Time_Range, ReportFilterType.EOD_Range, ReportFilterType.Clockin_No, ReportFilterType.Cashup, ReportFilterType.Employee, ReportFilterType.OpenEmployee, ReportFilterType.Customer, ReportFilterType.OnAccount, ReportFilterType.Department, ReportFilterType.Report_Group, ReportFilterType.Item, ReportFilterType.Price_Level, ReportFilterType.Revenue_Center, ReportFilterType.POS_Terminal }; } }

        protected override bool GenerateData()
        {
            try
            {
                // Generate_Items only appends, so without clearing here a second run would list
                // every line twice.
                ManualItemSums.Clear();
                CheckItemSums.Clear();
                return base.GenerateData();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DeletedItemsReport));
                return false;
            }
        }

        protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup
            , DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime
            , int pageindex, int pagesize)
        {
            // ListData returns null when the query failed, giving -1 here, while an empty page
            // gives 0; the count returned is the size of the fetched page, not the number of rows
            // kept by Generate_Items.
            var ritems = ListData(eod, clockin, cashup, fromDate, toDate, pageindex, pagesize);
            if (ritems == null || ritems.IsNOE())
                return ritems == null ? -1 : ritems.Count;

            Generate_Items(ritems);

            return ritems.Count;
        }

        private void Generate_Items(IList<RItems> ritems)
        {
            try
            {
                // Only item or modifier lines whose own status is voided become rows; other
                // fetched lines still count toward the page size returned above.
                foreach (var ritem in ritems.Where(r => r.IsItemOrModifierType && r.IsVoidedStatus))
                {
                    var newline = new ItemSum(ritem);

                    // Lines on a receipt that is itself voided go to CheckItemSums, and lines
                    // removed from a receipt that is not voided go to ManualItemSums.
                    if (ritem.receipt.IsVoidedStatus)
                    {
                        CheckItemSums.Add(newline);
                    }
                    else
                    {
                        ManualItemSums.Add(newline);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows added before an exception stay in the lists, and GenerateDataPage still
                // returns the full page count.
                TraceHelper.Ex(ex, typeof(DeletedItemsReport));
            }
        }

        /// <summary>
        /// Flat row shape used both as a report dataset and as the JSON section payload; the
        /// parameterless constructor and settable properties let deserialized sections rebuild
        /// rows.
        /// </summary>
        public class ItemSum
        {
            public ItemSum() { }
            /// <summary>
            /// Reads ritem.receipt, so the receipt must be loaded; ListData fetches it in the same
            /// query as the line.
            /// </summary>
            public ItemSum(RItems ritem)
            {
                receipt_id = ritem.ReceiptId;
                receipt_Number = ritem.ReceiptNumber;
                receipt_UrlEntityId = ritem.ReceiptUrlEntityId;
                receipt_total_brutto = ritem.receipt.total_brutto;

                ritem_id = ritem.id;
                ritem_TypeDisplay = ritem.TypeDisplay;
                ritem_type = ritem.type;
                ritem_articlename = ritem.articlename;
                // Falls back to the modified time when no void time is stored, then converts to
                // local time for display.
                ritem_voided = (ritem.voided ?? ritem.modified).ToLocalTime();
                ritem_DeleteCodeName = ritem.DeleteCodeName;
                ritem_voidedcomment = ritem.voidedcomment;
                ritem_DeleteCodeNameAndComment = StrHelper.JoinNotNOE("\n", ritem.DeleteCodeName, ritem.voidedcomment);
                ritem_total_qty = ritem.total_qty;
                // The children's gross is taken off the undiscounted line gross: a line of 12.00
                // with 2.00 of child lines shows 10.00.
                ritem_total_brutto = ritem.total_brutto_no_discount - ritem.child_total_brutto;
                ritem_VoidedUserName = ritem.VoidedUserReportName;
                ritem_VoidedExeUserName = ritem.VoidedExeUserReportName;
                // "P" marks a printed line; an unprinted line gets null.
                ritem_isprinted = (ritem.printed == null ? null : "P");
                // Concatenating null strings yields empty text, so a line with only a void kitchen
                // print gives "V", and a line with none of the three gives "" rather than null.
                ritem_iskitchenprinted = (ritem.kitchenprinted == null ? null : "S")
                    + (ritem.voidkitchenprinted == null ? null : "V")
                    + (ritem.reorderritemid == null ? null : "r");
            }
            public Guid receipt_id { get; set; }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public decimal receipt_total_brutto { get; set; }

            public Guid ritem_id { get; set; }
            public string ritem_TypeDisplay { get; set; }
            public int ritem_type { get; set; }
            public string ritem_articlename { get; set; }
            public DateTime ritem_voided { get; set; }
            public string ritem_DeleteCodeName { get; set; }
            public string ritem_voidedcomment { get; set; }
            public string ritem_DeleteCodeNameAndComment { get; set; }
            public int ritem_total_qty { get; set; }
            public decimal ritem_total_brutto { get; set; }
            public string ritem_VoidedUserName { get; set; }
            public string ritem_VoidedExeUserName { get; set; }
            public string ritem_isprinted { get; set; }
            public string ritem_iskitchenprinted { get; set; }
        }

        /// <summary>
        /// Readonly references, so both lists are cleared and refilled in place by generation or by
        /// JSON import.
        /// </summary>
        private readonly List<ItemSum> ManualItemSums = new List<ItemSum>();
        private readonly List<ItemSum> CheckItemSums = new List<ItemSum>();

        private IQueryOver<RItems, RItems> PrepareCriteria(ISession isess, IQueryOver<RItems, RItems> cri
            , Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDay, DateTime? toDay)
        {
            Receipts As_receipt = null;
            // JoinAlias makes an inner join by default, so lines whose receipt has no clockin
            // never appear.
            cri.JoinAlias(i => i.receipt, () => As_receipt);
            Clockins As_clockin = null;
            cri.JoinAlias(r => As_receipt.clockin, () => As_clockin);

            // Base conditions that hold for every filter set: voided lines on purchase or refund
            // receipts that are finished or voided.
            cri.Where(i => i.status == (int)RItemStatus.Voided);
            cri.Where(i => ((As_receipt.type == (int)Receipts.ReceiptType.Purchase || As_receipt.type == (int)Receipts.ReceiptType.Refund)
                && (As_receipt.status == (int)Receipts.ReceiptStatus.Finished || As_receipt.status == (int)Receipts.ReceiptStatus.Voided)));

            if (eod != null)
                cri.Where(r => As_clockin.eod == eod);
            if (clockin != null)
                cri.Where(r => As_receipt.clockin == clockin);
            if (cashup != null)
                cri.Where(r => As_receipt.cashup == cashup);
            // The lower bound is inclusive and the upper bound exclusive on the receipt's
            // finalized time, with both converted to UTC first.
            if (fromDay != null)
                cri.Where(i => As_receipt.finalized >= DateHelper.ValidateSqlMin(((DateTime)fromDay).ToUniversalTime()));
            if (toDay != null)
                cri.Where(i => As_receipt.finalized < DateHelper.ValidateSqlMax(((DateTime)toDay).ToUniversalTime()));

            var pricelvls = GetPriceLevels();
            if (pricelvls.IsNotNOE())
                cri.WhereRestrictionOn(p => As_receipt.pricelvl).IsIn(pricelvls);

            var revenuecenters = GetRevCenters();
            var cashreg = GetCashRegisters();
            // The ringup session is joined only when a revenue center or register filter is set,
            // because an inner join would otherwise drop lines with no session.
            if (revenuecenters.IsNotNOE() || cashreg.IsNotNOE())
            {
                Sessions As_ringup_session = null;
                cri.JoinAlias(i => i.ringup_session, () => As_ringup_session);

                // Adds a further join to the session's cash register so its revenue center can be
                // filtered.
                if (!revenuecenters.IsNOE())
                    cri.JoinQueryOver<CashRegisters>(s => As_ringup_session.cashregister)
                        .WhereRestrictionOn(c => c.revcenter).IsIn(revenuecenters);
                if (!cashreg.IsNOE())
                    cri.WhereRestrictionOn(i => As_ringup_session.cashregister).IsIn(cashreg);
            }

            // The employee filter matches the clockin user, while the open-employee filter below
            // matches the user of the session that created the receipt.
            var user = GetUsers();
            if (user.IsNotNOE())
                cri.WhereRestrictionOn(s => As_clockin.user).IsIn(user);

            var openUser = GetOpenUsers();
            if (openUser.IsNotNOE())
            {
                Sessions As_createsession = null;
                cri.JoinAlias(r => As_receipt.createsession, () => As_createsession);

                cri.WhereRestrictionOn(s => As_createsession.user).IsIn(openUser);
            }

            var onaccounts = GetOnAccounts();
            if (onaccounts.IsNotNOE())
            {
                // A subquery on open payments to listed customers, so a receipt with several of
                // them still returns each line once, in RowCount and in the pages.
                cri.WithSubquery.WhereProperty(i => As_receipt.id).In(QueryOver.Of<RPayments>().Where(p => p.status == (int)RPayments.RPaymentStatus.Active)
                    .WhereRestrictionOn(p => p.customer).IsIn(onaccounts).Select(p => p.receipt.id));
            }
            
            // Filters on the receipt's own customer, separately from the on-account payment
            // subquery above.
            var customers = GetCustomers();
            if (customers.IsNotNOE())
                cri.WhereRestrictionOn(s => As_receipt.customer).IsIn(customers);

            var articles = GetArticles();
            // The article filter compares the foreign key directly and needs no join.
            if (articles.IsNotNOE())
                cri.WhereRestrictionOn(i => i.article).IsIn(articles);

            var depts = GetDepartments();
            var grps = GetGroups();
            // The article is joined only for department or group filters, so lines without an
            // article survive when neither is set.
            if (depts.IsNotNOE() || grps.IsNotNOE())
            {
                Articles As_article = null;
                cri.JoinAlias(i => i.article, () => As_article);
                if (depts.IsNotNOE())
                    cri.WhereRestrictionOn(i => As_article.department).IsIn(depts);
                if (grps.IsNotNOE())
                    cri.WhereRestrictionOn(i => As_article.group).IsIn(grps);
            }

            return cri;
        }

        protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            // Uses the same criteria as ListData so the total and the pages agree; any failure
            // returns -1.
            return new DbScope().RunBodyTransaction<int>(dbs =>
            {
                var cri = PrepareCriteria(dbs.NhSession, dbs.QueryOver<RItems>(QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate);
                return cri.RowCount();
            }, typeof(DeletedItemsReport), false, null, ex => { return -1; });
        }

        private IList<RItems> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, int pageindex, int pagesize)
        {
            return new DbScope().RunBodyTransaction<IList<RItems>>(dbs =>
            {
                var cri = PrepareCriteria(dbs.NhSession, dbs.QueryOver<RItems>(QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate);

                // Ordering by idx keeps Skip and Take stable between pages; pageindex is
                // zero-based, so page 2 with size 500 skips 1000 lines. The fetches load the
                // receipt, both users and the delete code in this query for the ItemSum
                // constructor.
                return cri.OrderBy(i => i.idx).Asc
                    .Fetch(SelectMode.Fetch, i => i.receipt).Fetch(SelectMode.Fetch, i => i.voideduser)
                        .Fetch(SelectMode.Fetch, i => i.voidedexeuser).Fetch(SelectMode.Fetch, i => i.deletecode)
                    .Skip(pageindex * pagesize).Take(pagesize)
                    .List();
            }, typeof(DeletedItemsReport), false, null, ex =>
            {
                // Records the failure on the report and returns null, which GenerateDataPage
                // reports as -1.
                FailureException = ex;
                IsFailure = true;
                return null;
            });
        }

        /// <summary>
        /// Each list is written as its own named section for ImportDataSectionsFromJSON to read
        /// back.
        /// </summary>
        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            return new List<ReportSection>
            {
                CreateJsonSection(ManualItemSumsSectionName, ManualItemSums),
                CreateJsonSection(CheckItemSumsSectionName, CheckItemSums)
            };
        }

        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            // A null or empty list returns false; otherwise the result is true even when no
            // section matched.
            if (reportSections.IsNOE())
                return false;

            // Only JSON or gzip JSON sections are read. A list is cleared only when its section is
            // present, so a missing section leaves the earlier contents in place.
            foreach (var section in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                if (section.Name == ManualItemSumsSectionName)
                {
                    ManualItemSums.Clear();
                    var sum = DeserializeJsonSection<List<ItemSum>>(section);
                    if (sum.IsNotNOE())
                        ManualItemSums.AddRange(sum);
                }
                else if (section.Name == CheckItemSumsSectionName)
                {
                    CheckItemSums.Clear();
                    var sum = DeserializeJsonSection<List<ItemSum>>(section);
                    if (sum.IsNotNOE())
                        CheckItemSums.AddRange(sum);
                }
            }

            return true;
        }
    }
}
