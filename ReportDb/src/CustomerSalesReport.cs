/*
 * Builds a per-customer, per-department sales summary for a local report, keeping purchases and
 * refunds apart. GenerateData clears both sum tables and then hands control to the base
 * implementation, which calls GetDataTotalCount and GenerateDataPage. GenerateDataPage reads one
 * page of items through ListData and folds it into the tables with Generate_Items. PrepareCriteria
 * holds the single filter and join definition that both the count query and the page query use.
 * SetLocalReport flattens both tables into report data sources, and the JSON export and import
 * move the same tables in and out so a report can be rebuilt without querying again.
 */
using Microsoft.Reporting.WinForms;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using StandardUtilities;
using StandardPure;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ReportDb.ReportsUI
{
    //______________________________________________________________________
    public class CustomerSalesReport : BaseReportUI
    {
        #region Ctor & helper sections
        //__________________________________________________________________
        public CustomerSalesReport(
            Reports report,
            List<ReportFilters> reportFilters,
            LocalReport lp) : base(report, reportFilters, lp) { }

        //__________________________________________________________________ 
        private const string PurchaseSumsSectionName = "PurchaseSums";
        /// <summary>
        /// Section names are shared by the export and the import, so a renamed constant makes
        /// earlier exports unreadable.
        /// </summary>
        private const string RefundSumsSectionName = "RefundSums";

        /// <summary>
        /// Outer key is the customer id, or Guid.Empty for the placeholder customer; the inner key
        /// is the department id.
        /// </summary>
        private readonly Dictionary<Guid, Dictionary<Guid, CustomerDepartmentSum>> PurchaseSums = new Dictionary<Guid, Dictionary<Guid, CustomerDepartmentSum>>();

        private readonly Dictionary<Guid, Dictionary<Guid, CustomerDepartmentSum>> RefundSums = new Dictionary<Guid, Dictionary<Guid, CustomerDepartmentSum>>();
        #endregion Ctor

        #region Report Properties
        //__________________________________________________________________
        public override string ReportEmbeddedResource => "ReportDb.rdl.CustomerSalesReport.rdlc";

        //__________________________________________________________________
        public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
        {
            // The base setup runs first, and this report's own sources are added to the instance
            // it returns.
            lp = base.SetLocalReport(lp, setLocalInstance);

            // The report instance itself becomes a one-row source, so the layout can bind to its
            // properties.
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<CustomerSalesReport>() { this }));

            // Nested tables are flattened to one row per customer and department; two customers
            // with three and one departments give four rows, in dictionary order.
            lp.DataSources.Add(new ReportDataSource("purchaseDS", PurchaseSums.Values.SelectMany(x => x.Values).ToList()));
            lp.DataSources.Add(new ReportDataSource("refundDS", RefundSums.Values.SelectMany(x => x.Values).ToList()));

            return lp;
        }

        //__________________________________________________________________
        public override bool IsFullPreviewAvailable => true;

        //__________________________________________________________________
        public override bool IsReceiptPreviewAvailable => false;

        //__________________________________________________________________
        public static List<ReportFilters.ReportFilterType> SupportedFilterTypes
        {
            get
            {
                // A new list is built on each read, so callers may change it without affecting
                // other readers.
                return new List<ReportFilters.ReportFilterType>()
                { ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.Customer, ReportFilters.ReportFilterType.Department };
            }
        }
        #endregion Report Properties

        #region GenerateData
        //__________________________________________________________________
        protected override bool GenerateData()
        {
            try
            {
                // Both tables are cleared so that a second run starts from zero instead of adding
                // to earlier totals.
                PurchaseSums.Clear();
                RefundSums.Clear();

                return base.GenerateData();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and reported as a false result instead of being thrown.
                TraceHelper.Ex(ex, typeof(CustomerSalesReport));
            }
            return false;
        }
        
        //__________________________________________________________________
        protected override int GenerateDataPage(
            Eods eod,
            Clockins clockin,
            Cashups cashup,
            DateTime? fromDate,
            DateTime? toDate,
            DateTime? fromTime,
            DateTime? toTime,
            int pageindex,
            int pagesize)
        {
            // ListData returns null when the query failed.
            var ritems = ListData(eod, clockin, cashup, fromDate, toDate, pageindex, pagesize);

            // When IsNOE holds, a null list gives -1 and an empty list gives its count of 0.
            if (LinqHelper.IsNOE(ritems))
                return ritems?.Count ?? -1;

            Generate_Items(ritems);

            // Rows may have been read, but a failure in Generate_Items still turns the result into
            // -1.
            return IsFailure ? -1 : ritems.Count;
        }

        //__________________________________________________________________
        private void Generate_Items(IList<RItems> ritems)
        {
            try
            {
                // Only items whose IsActiveStatusItemTypeHasArticle check passes are summed, so
                // the article below can be used.
                foreach(var ritem in ritems.Where(r => r.IsActiveStatusItemTypeHasArticle))
                {
                    // Any receipt that is not IsPurchaseType goes to the refund table; the query
                    // lets through only purchase and refund receipts.
                    var CustomerDepartmentSum_upper  = ritem.receipt.IsPurchaseType ? PurchaseSums : RefundSums;

                    // A receipt without a customer is grouped under Guid.Empty with the name
                    // "<NONE>".
                    var cust = ritem.receipt.customer ?? new Customers() { id = Guid.Empty, name = "<NONE>" };
                    if (!CustomerDepartmentSum_upper.TryGetValue(cust.id, out var dept_sum_dic))
                    {
                        dept_sum_dic = new Dictionary<Guid, CustomerDepartmentSum>();
                        CustomerDepartmentSum_upper.Add(cust.id, dept_sum_dic);
                    }

                    // The department is read from the article, and any exception here is caught
                    // and recorded as a failure.
                    var dept =  ritem.article.department;
                    if (!dept_sum_dic.TryGetValue(dept.id, out var dept_sum))
                    {
                        dept_sum = new CustomerDepartmentSum(cust, dept);
                        dept_sum_dic.Add(dept.id, dept_sum);
                    }

                    // Totals accumulate across pages; items with qty 2, brutto 10, discount 1 and
                    // qty 1, brutto 5, discount 0 give qty 3, brutto 15, discount 1.
                    dept_sum.total_qty += ritem.total_qty;
                    dept_sum.total_brutto += ritem.total_brutto;
                    dept_sum.total_discount_brutto += ritem.discount_brutto;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(CustomerSalesReport));
                // The sums already added stay in the tables, so callers must check IsFailure
                // before using them.
                FailureException = ex;
                IsFailure = true;
            }
        }
        #endregion GenerateData

        #region PrepareCriteria
        //__________________________________________________________________
        private IQueryOver<RItems, RItems> PrepareCriteria(
            ISession isess,
            IQueryOver<RItems, RItems> cri,
            Eods eod,
            Clockins clockin,
            Cashups cashup,
            DateTime? fromDay,
            DateTime? toDay)
        {
            // Note: DB imports may result in open end items.
            //       To report all items, do not check for RItemStati.IsFinished here.
            cri.Where(i => i.status == (byte)RItems.RItemStatus.Active);

            // The alias variable only names the join inside the expressions; it is never assigned.
            Receipts As_receipt = null;
            cri.JoinAlias(i => i.receipt, () => As_receipt);

            Clockins As_clockin = null;
            // The clock-in join goes through the receipt and is needed for the end-of-day filter
            // below.
            cri.JoinAlias(i => As_receipt.clockin, () => As_clockin);

            // Only finished purchase and refund receipts that have a customer are counted.
            cri.Where(i =>
                (As_receipt.type == (byte)Receipts.ReceiptType.Purchase ||
                 As_receipt.type == (byte)Receipts.ReceiptType.Refund) &&
                As_receipt.status == (byte)Receipts.ReceiptStatus.Finished &&
                As_receipt.customer != null
            );

            // Each optional filter is applied only when its argument is given, so a call with
            // every argument null reports all matching items.
            if (eod != null)
                cri.Where(i => As_clockin.eod == eod);

            if (clockin != null)
            {
                cri.Where(i => As_receipt.clockin == clockin);
            }

            if (cashup != null)
            {
                cri.Where(i => As_receipt.cashup == cashup);
            }

            if (fromDay != null)
            {
                // Bounds form a half-open range, inclusive at the start and exclusive at the end,
                // compared in UTC after passing through DateHelper.
                cri.Where(i => As_receipt.finalized >= DateHelper.ValidateSqlMin(((DateTime)fromDay).ToUniversalTime()));
            }

            if (toDay != null)
            {
                cri.Where(i => As_receipt.finalized < DateHelper.ValidateSqlMax(((DateTime)toDay).ToUniversalTime()));
            }

            Articles As_article = null;
            cri.JoinAlias(i => i.article, () => As_article);

            // A department or customer list for which IsNOE holds adds no restriction, and a
            // non-empty one limits results to its members.
            var depts = GetDepartments();
            if (!LinqHelper.IsNOE(depts))
            {
                cri.WhereRestrictionOn(i => As_article.department).IsIn(depts);
            }

            var customers = GetCustomers();
            if (!LinqHelper.IsNOE(customers))
            {
                cri.WhereRestrictionOn(s => As_receipt.customer).IsIn(customers);
            }

            return cri;
        }
        #endregion PrepareCriteria

        #region GetData
        //__________________________________________________________________
        protected override int GetDataTotalCount(
            Eods eod,
            Clockins clockin,
            Cashups cashup,
            DateTime? fromDate,
            DateTime? toDate,
            DateTime? fromTime,
            DateTime? toTime)
        {
            // The count uses the same criteria as the page query, so the total agrees with what
            // the pages return; -1 is returned on an exception.
            return new DbScope().RunBodyTransaction<int>(dbs =>
            {
                var cri = PrepareCriteria(
                    dbs.NhSession,
                    dbs.QueryOver<RItems>(QueryTimeoutSeconds, false),
                    eod,
                    clockin,
                    cashup,
                    fromDate,
                    toDate);

                // RowCount counts item rows, not customer and department groups.
                return cri.RowCount();
            },
            typeof(CustomerSalesReport), false, null,
            ex => -1);
        }

        //__________________________________________________________________
        private IList<RItems> ListData(
            Eods eod,
            Clockins clockin,
            Cashups cashup,
            DateTime? fromDate,
            DateTime? toDate,
            int pageindex,
            int pagesize)
        {
            return new DbScope().RunBodyTransaction<IList<RItems>>(dbs =>
            {
                var cri = PrepareCriteria(
                    dbs.NhSession,
                    dbs.QueryOver<RItems>(QueryTimeoutSeconds, false),
                    eod,
                    clockin,
                    cashup,
                    fromDate,
                    toDate);

                // Ordering by idx keeps pages stable across queries; pageindex 2 with pagesize 500
                // skips 1000 rows and takes the next 500.
                cri
                   .OrderBy(i => i.idx).Asc
                   .Skip(pageindex * pagesize)
                   .Take(pagesize);

                // Receipt, customer and article are loaded in the same query, so Generate_Items
                // can read them after this transaction ends.
                cri.Fetch(SelectMode.Fetch, i => i.receipt);
                cri.Fetch(SelectMode.Fetch, i => i.receipt.customer);
                cri.Fetch(SelectMode.Fetch, i => i.article);

                return cri.List();
            },
            typeof(CustomerSalesReport), false, null,
            ex =>
            {
                // Null is returned with the failure recorded, which makes GenerateDataPage report
                // -1.
                FailureException = ex;
                IsFailure = true;
                return null;
            });
        }
        #endregion GetData

        #region JSON Export/Import
        //__________________________________________________________________
        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            // Both tables are written as separate named sections, even when they are empty.
            return new List<ReportSection>()
            {
                CreateJsonSection(PurchaseSumsSectionName, PurchaseSums),
                CreateJsonSection(RefundSumsSectionName, RefundSums)
            };
        }

        //__________________________________________________________________
        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            // An input for which IsNOE holds returns false, while any other list returns true,
            // even if no section matched.
            if (LinqHelper.IsNOE(reportSections)) return false;

            // Sections in any other raw data format are skipped.
            foreach (var section in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                if (section.Name == PurchaseSumsSectionName)
                {
                    // The readonly table is cleared and refilled in place, so a later matching
                    // section replaces an earlier one.
                    PurchaseSums.Clear();
                    var single = DeserializeJsonSection<Dictionary<Guid, Dictionary<Guid, CustomerDepartmentSum>>>(section);
                    // A section that deserializes to null leaves its table empty.
                    if (single != null)
                    {
                        foreach (var kv in single)
                        {
                            PurchaseSums[kv.Key] = kv.Value;
                        }
                    }
                }
                else if (section.Name == RefundSumsSectionName)
                {
                    RefundSums.Clear();
                    var single = DeserializeJsonSection<Dictionary<Guid, Dictionary<Guid, CustomerDepartmentSum>>>(section);
                    if (single != null)
                    {
                        foreach (var kv in single)
                        {
                            RefundSums[kv.Key] = kv.Value;
                        }
                    }
                }
            }

            return true;
        }

        //__________________________________________________________________
        public class CustomerDepartmentSum
        {
            /// <summary>
            /// A public parameterless constructor lets the JSON import create instances before
            /// setting their properties.
            /// </summary>
            public CustomerDepartmentSum()
            {
            }

            /// <summary>
            /// The needed fields are copied, so each row keeps no reference to the customer or
            /// department entity.
            /// </summary>
            public CustomerDepartmentSum(Customers customer, Departments department)
            {
                customer_id = customer.id;
                customer_name = customer.name;
                customer_nr = customer.nr;
                // Name-with-number and invoice address are joined with a newline through
                // StrHelper.JoinNotNOE into one display text.
                customer_info = StrHelper.JoinNotNOE(Environment.NewLine, customer.NameWithNr, customer.AddressInvoice);

                department_id = department.id;
                department_name = department.name;
            }

            public Guid customer_id { get; set; }
            public string customer_name { get; set; }
            public int? customer_nr { get; set; }
            public string customer_info { get; set; }

            public Guid department_id { get; set; }
            public string department_name { get; set; }

            public int total_qty { get; set; }
            public decimal total_brutto { get; set; }
            public decimal total_discount_brutto { get; set; }
            /// <summary>
            /// The value is computed on each read; brutto 15 with discount 1 gives 14, and it
            /// cannot be set on import.
            /// </summary>
            public decimal total_nodiscount_brutto => total_brutto - total_discount_brutto;
        }
        #endregion JSON Export/Import
    }
}
