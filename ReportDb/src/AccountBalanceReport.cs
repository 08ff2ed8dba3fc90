/*
 * Builds an on-account balance report. For each page of customers it records the customer's
 * balance and an aged analysis of unpaid charges, then hands both lists to an RDLC local report, a
 * fixed-width text printout or JSON sections. GenerateData clears the two lists and defers to the
 * base class. GenerateDataPage loads one page of customers through ListData, filtered by
 * PrepareCriteria, and appends results via Generate_Customers and Generate_Aged. Generate_Aged
 * reads per-day charge and payment totals with raw SQL and spreads outstanding charges into age
 * buckets. CustomerSums and AgedSums are shared state, read later by SetLocalReport, Report2String
 * and ExportDataSectionsToJSON, or refilled by ImportDataSectionsFromJSON.
 */
using Microsoft.Reporting.WinForms;
using NHibernate;
using NHibernate.Criterion.Lambda;
using NHibernate.Linq;
using NHibernate.Transform;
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
    public class AccountBalanceReport : BaseReportUI
    {
        #region FIELDS / SECTIONS
        /// <summary>
        /// Section names are used by both export and import, so a JSON round trip only restores a
        /// list when these strings match on both sides.
        /// </summary>
        private const string AgedSumsSectionName = "AgedSums";
        private const string CustomerSumsSectionName = "CustomerSums";

        /// <summary>
        /// Filled page by page during generation and cleared at the start of each run. A customer
        /// without transactions or with a zero aged total gets no entry here, so this list can be
        /// shorter than CustomerSums.
        /// </summary>
        private readonly List<AgedSum> AgedSums = new List<AgedSum>();
        private readonly List<CustomerSum> CustomerSums = new List<CustomerSum>();
        #endregion

        #region TYPES / AUX TYPES

        #region CLASS CustomerSum
        /// <summary>
        /// Flat snapshot of a customer's balance fields, copied from the entity so the report and
        /// JSON export work without a live NHibernate object.
        /// </summary>
        public class CustomerSum
        {
            public CustomerSum() { }

            public CustomerSum(Customers customer)
            {
                customer_id = customer.id;
                customer_name = customer.name;
                customer_CompanyName = customer.CompanyName;
                customer_nr = customer.nr;
                customer_BalanceSumBrutto = customer.BalanceSumBrutto;
                customer_BalanceDailySumBrutto = customer.BalanceDailySumBrutto;
            }

            #region PROPERTIES
            public Guid customer_id { get; set; }
            public string customer_name { get; set; }
            public string customer_CompanyName { get; set; }
            public int? customer_nr { get; set; }
            public decimal? customer_BalanceSumBrutto { get; set; }
            public decimal? customer_BalanceDailySumBrutto { get; set; }
            #endregion
        }
        #endregion

        #region CLASS AgedSum
        /// <summary>
        /// One row of the aged analysis. The four buckets add up to aged_total. aged_current can go
        /// negative when payments exceed all charges.
        /// </summary>
        public class AgedSum
        {
            public Guid customer_id { get; set; }
            public int? customer_nr { get; set; }
            public string customer_name { get; set; }
            public decimal aged_older { get; set; }
            public decimal aged_60 { get; set; }
            public decimal aged_30 { get; set; }
            public decimal aged_current { get; set; }
            public decimal aged_total { get; set; }
        }
        #endregion

        #region CLASS AgedTxRow
        /// <summary>
        /// Target of the AliasToBean transformer in ListData_AgedTxRows. Property names must equal
        /// the SQL column aliases, or the values are not filled in.
        /// </summary>
        public class AgedTxRow
        {
            #region Properties
            /// <summary>
            /// Constants that mirror the property names and the SQL aliases they must match.
            /// </summary>
            public class Properties
            {
                public const string customerid = "customerid";
                public const string txdate = "txdate";
                public const string charges_brutto = "charges_brutto";
                public const string payments_brutto = "payments_brutto";
            }
            #endregion

            public Guid customerid { get; set; }
            public DateTime? txdate { get; set; }
            public decimal charges_brutto { get; set; }
            public decimal payments_brutto { get; set; }
        }
        #endregion

        #endregion

        #region CONSTRUCTOR
        public AccountBalanceReport(Reports report,
            List<ReportFilters> reportFilters,
            LocalReport lp
            ) : base(report, reportFilters, lp)
        { }
        #endregion

        #region REPORT / LOCAL REPORT
        public override string ReportEmbeddedResource => "ReportDb.rdl.AccountBalanceReport.rdlc";

        public override bool IsFullPreviewAvailable => true;

        public override bool IsReceiptPreviewAvailable => true;

        /// <summary>
        /// The base setup runs first. The three data source names must match the datasets in the
        /// embedded RDLC. reportDS wraps this instance as a single-row list, and ToList hands the
        /// report new lists rather than the fields themselves.
        /// </summary>
        public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
        {
            lp = base.SetLocalReport(lp, setLocalInstance);
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<AccountBalanceReport> { this }));
            lp.DataSources.Add(new ReportDataSource("customersDS", CustomerSums.ToList()));
            lp.DataSources.Add(new ReportDataSource("agedDS", AgedSums.ToList()));
            return lp;
        }

        /// <summary>
        /// Builds a new list on every access, so callers may change the result without affecting
        /// other callers.
        /// </summary>
        public static List<ReportFilters.ReportFilterType> SupportedFilterTypes => new List<ReportFilters.ReportFilterType> { ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.OnAccount, ReportFilters.ReportFilterType.OnAccountCompany };
        #endregion

        #region GEN DATA
        /// <summary>
        /// Both lists are cleared before base.GenerateData so rows appended by Generate_Customers
        /// and Generate_Aged don't pile up over repeated runs. Any exception is logged and reported
        /// as false.
        /// </summary>
        protected override bool GenerateData()
        {
            try
            {
                CustomerSums.Clear();
                AgedSums.Clear();
                return base.GenerateData();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(AccountBalanceReport));
                return false;
            }
        }

        /// <summary>
        /// Handles one page. The time, EOD, clock-in and cashup arguments are not used here; only
        /// customer filters from PrepareCriteria narrow the data.
        /// </summary>
        protected override int GenerateDataPage(Eods eod,
            Clockins clockin,
            Cashups cashup,
            DateTime? fromDate,
            DateTime? toDate,
            DateTime? fromTime,
            DateTime? toTime,
            int pageindex,
            int pagesize)
        {
            IList<Customers> customers = ListData(pageindex, pagesize);
            if (customers.IsNOE())
            {
                // A null list (ListData failed) yields -1. Any other list caught by IsNOE yields
                // its count.
                return customers?.Count ?? -1;
            }
            // Balances are collected before the aged analysis, but both use the same page of
            // customers.
            Generate_Customers(customers);
            Generate_Aged(customers);
            return customers.Count;
        }

        /// <summary>
        /// Adds only customers whose IsBalanceNull is false. An exception is logged and leaves
        /// whatever was already added in place.
        /// </summary>
        private void Generate_Customers(IList<Customers> customers)
        {
            try
            {
                foreach (Customers c in customers)
                {
                    if (!c.IsBalanceNull)
                    {
                        CustomerSums.Add(new CustomerSum(c));
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(AccountBalanceReport));
            }
        }
        #endregion

        #region REPORT / OVERRIDEN STRING CONTENT
        /// <summary>
        /// Text layout is 42 characters wide: name column 30 plus amount 12, total label 26 plus
        /// 16, and aged header 10 plus four columns of 8. Returns null if any step throws.
        /// </summary>
        public override string Report2String(LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(base.Report2String(ltype));
                sb.Append(Print2String.GenTextB("ON ACCOUNTS\n", ltype, bold: true));
                sb.Append("==========================================\n");
                // Sorted by name for printing only; the stored order stays the paging order.
                foreach (CustomerSum c in CustomerSums.OrderBy(c => c.customer_name))
                {
                    string customerName = c.customer_nr.HasValue
                        ? string.Format("{0} (#{1})", c.customer_name, c.customer_nr)
                        : c.customer_name;
                    sb.AppendFormat("{0,-30}{1,12:0.00}\n", customerName, c.customer_BalanceSumBrutto);
                }
                sb.Append("------------------------------------------\n");
                // Sum over decimal? skips null balances, so customers without a value add nothing
                // to the total.
                sb.AppendFormat("{0,-26}{1,16:0.00}\n", "ON ACCOUNT BALANCE TOTAL",
                    CustomerSums.Sum(c => c.customer_BalanceSumBrutto));
                sb.Append("\n\n");
                // The aged block is printed only when at least one customer produced a nonzero
                // aged total.
                if (AgedSums.Count > 0)
                {
                    sb.Append(Print2String.GenTextB("AGED ANALYSIS\n", ltype, bold: true));
                    sb.Append("==========================================\n");
                    sb.AppendFormat("{0,10}{1,8}{2,8}{3,8}{4,8}\n", "Older", "60", "30", "Current", "Total");
                    sb.Append("------------------------------------------\n");
                    foreach (AgedSum a in AgedSums.OrderBy(a => a.customer_name))
                    {
                        string customerName = a.customer_nr.HasValue
                            ? string.Format("{0} (#{1})", a.customer_name, a.customer_nr)
                            : a.customer_name;
                        sb.AppendFormat("{0}\n", customerName);
                        // Each customer takes two lines: the name, then the five amounts aligned
                        // under the header columns.
                        sb.AppendFormat("{0,10:0.00}{1,8:0.00}{2,8:0.00}{3,8:0.00}{4,8:0.00}\n",
                            a.aged_older, a.aged_60, a.aged_30, a.aged_current, a.aged_total);
                    }
                    sb.Append("------------------------------------------\n");
                    sb.AppendFormat("{0,10:0.00}{1,8:0.00}{2,8:0.00}{3,8:0.00}{4,8:0.00}\n",
                        AgedSums.Sum(a => a.aged_older),
                        AgedSums.Sum(a => a.aged_60),
                        AgedSums.Sum(a => a.aged_30),
                        AgedSums.Sum(a => a.aged_current),
                        AgedSums.Sum(a => a.aged_total));
                    sb.Append("\n\n");
                }
                sb.Append(Report2String_End(ltype));
                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(AccountBalanceReport));
                return null;
            }
        }
        #endregion

        #region REPORT / INTERNAL DATA
        /// <summary>
        /// Both filters are optional and combine as AND. With no on-account customers and no
        /// companies chosen, every customer matches. isess is not read.
        /// </summary>
        private IQueryOver<Customers, Customers> PrepareCriteria(ISession isess,
            IQueryOver<Customers, Customers> cri)
        {
            // applied on-account customers ?
            List<Customers> custlist = GetOnAccounts();
            if (custlist.IsNotNOE())
            {
                // Limits the query to the ids of the on-account customers returned by
                // GetOnAccounts.
                cri
                    .WhereRestrictionOn(c => c.id)
                        .IsIn(custlist.Select(f => f.id).ToList());
            }
            // applied on-account companies ?
            List<Companies> complist = GetOnAccountCompanies();
            if (complist.IsNotNOE())
            {
                cri
                    .WhereRestrictionOn(c => c.company)
                        .IsIn(complist);
            }
            return cri;
        }
        #endregion

        #region REPORT / DATA VOLUMEN
        /// <summary>
        /// Counts rows with the same criteria used for paging, so the count and the pages agree.
        /// Any exception gives -1.
        /// </summary>
        protected override int GetDataTotalCount(Eods eod,
            Clockins clockin,
            Cashups cashup,
            DateTime? fromDate,
            DateTime? toDate,
            DateTime? fromTime,
            DateTime? toTime)
        {
            return new DbScope().RunBodyTransaction((dbs) =>
            {
                return PrepareCriteria(dbs.NhSession, dbs.QueryOver<Customers>(QueryTimeoutSeconds))
                    .RowCount();
            },
                callerType: typeof(AccountBalanceReport),
                exceptionBody: (ex) => -1);
        }
        #endregion

        #region REPORT / INTERNAL DATA LISTING
        /// <summary>
        /// Ordering by idx keeps page boundaries stable between calls. The company is fetched
        /// eagerly with each customer. Page 2 with size 50 skips 100 rows and takes the next 50.
        /// </summary>
        private IList<Customers> ListData(int pageindex, int pagesize)
        {
            return new DbScope().RunBodyTransaction((dbs) =>
                PrepareCriteria(dbs.NhSession, dbs.QueryOver<Customers>(QueryTimeoutSeconds))
                    .OrderBy(c => c.idx).Asc
                        .Fetch(SelectMode.Fetch, c => c.company)
                    .Skip(pageindex * pagesize)
                    .Take(pagesize)
                    .List()
            ,
                callerType: typeof(AccountBalanceReport),
                exceptionBody: (ex) =>
                {
                    // Marks the report as failed and returns null, which GenerateDataPage turns
                    // into -1.
                    FailureException = ex;
                    IsFailure = true;
                    return null;
                });
        }
        #endregion

        #region GEN AGED ANALYSIS
        /// <summary>
        /// All payments of a customer are pooled and used up against charges from the oldest date
        /// onward. Only the unpaid part of each charge is bucketed by its age in days: up to 30 is
        /// current, 31 to 60 goes to aged_30, 61 to 90 to aged_60, beyond that to aged_older.
        /// Example: charges 100 (95 days ago), 50 (40 days) and 30 (10 days) with payments 120. The
        /// 100 is fully covered, 20 goes to the 50 leaving 30 in aged_30, and 30 goes to current,
        /// for a total of 60.
        /// </summary>
        private void Generate_Aged(IList<Customers> customers)
        {
            try
            {
                if (customers.IsNOE())
                {
                    return;
                }
                IList<AgedTxRow> txrows = ListData_AgedTxRows(customers);
                if (txrows.IsNOE())
                {
                    return;
                }
                // Age is measured from the UTC calendar date. txdate is already a date without
                // time, since the SQL converts finalized to a date.
                DateTime today = DateTime.UtcNow.Date;
                foreach (Customers customer in customers)
                {
                    // Rows with no date sort as DateTime.MinValue, so they are paid off first.
                    List<AgedTxRow> custrows = txrows
                        .Where(t => t.customerid == customer.id)
                        .OrderBy(t => t.txdate ?? DateTime.MinValue)
                        .ToList();
                    if (custrows.Count == 0)
                    {
                        continue;
                    }
                    // adjust payments first to remove as much debt as possible,
                    // then assign remaining charges per period
                    decimal rem = custrows.Sum(t => t.payments_brutto);
                    AgedSum capsum = new AgedSum
                    {
                        customer_id = customer.id,
                        customer_nr = customer.nr,
                        customer_name = customer.name
                    };
                    foreach (AgedTxRow t in custrows)
                    {
                        // The covered amount can't exceed the remaining payments, so rem never
                        // drops below zero.
                        decimal covered = Math.Min(t.charges_brutto, rem);
                        rem -= covered;
                        decimal uncovered = t.charges_brutto - covered;
                        if (uncovered <= 0)
                        {
                            continue;
                        }
                        // A missing date counts as int.MaxValue days and always lands in
                        // aged_older.
                        int days = t.txdate.HasValue ? (today - t.txdate.Value.Date).Days : int.MaxValue;
                        if (days <= 30)
                        {
                            capsum.aged_current += uncovered;
                        }
                        else if (days <= 60)
                        {
                            capsum.aged_30 += uncovered;
                        }
                        else if (days <= 90)
                        {
                            capsum.aged_60 += uncovered;
                        }
                        else
                        {
                            capsum.aged_older += uncovered;
                        }
                    }
                    // sum aged amounts
                    if (rem > 0)
                    {
                        // Payments left after all charges are a credit. It is taken off the
                        // current bucket, which can make it negative; 150 paid against 100 charged
                        // gives current -50 and total -50.
                        capsum.aged_current -= rem;
                    }
                    capsum.aged_total = capsum.aged_older + capsum.aged_60
                        + capsum.aged_30 + capsum.aged_current;
                    // Customers whose buckets cancel to zero are left out of the aged list.
                    if (capsum.aged_total == 0)
                    {
                        continue;
                    }
                    // A total that differs from the stored balance is only logged. The row is
                    // still added.
                    if (capsum.aged_total != customer.BalanceSumBrutto.GetValueOrDefault())
                    {
                        TraceHelper.Info(
                            $"Aged analysis mismatch for '{customer.name}': aged total={capsum.aged_total} balance={customer.BalanceSumBrutto}",
                            typeof(AccountBalanceReport));
                    }
                    AgedSums.Add(capsum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(AccountBalanceReport));
            }
        }

        /// <summary>
        /// Returns one row per customer and date with the sum of positive signed amounts as charges
        /// and the sum of negated negative amounts as payments. Rows of receipt type 20 get their
        /// total negated before this split. Runs without a transaction, unlike ListData.
        /// </summary>
        private IList<AgedTxRow> ListData_AgedTxRows(IList<Customers> customers)
        {
            return new DbScope().RunBody((dbs) =>
            {
                string sql = "select "
                        + "x.customerid as 'customerid', "
                        + "x.txdate as 'txdate', "
                        + "sum(case when x.signed > 0 then x.signed else 0 end) as 'charges_brutto', "
                        + "sum(case when x.signed < 0 then -x.signed else 0 end) as 'payments_brutto' "
                    + "from (select "
                        + "rp.customerid as customerid, "
                        + "convert(date, r.finalized) as txdate,"
                        + string.Format(" CASE WHEN r.{0}={1} THEN -rp.{2} ELSE rp.{3} END as signed ",
                            "type", 20,
                            "total_brutto", "total_brutto")
                    + "from " + RPayments.TableName
                        + " rp inner join " + Receipts.TableName + " r on rp.receiptid=r.id "
                    + string.Format("where r.{0}={1} and rp.{2}={3}",
                        "status", 255,
                        "status", 0)
                        + " and rp.customerid IN (:customerids)) x"
                    + " group by x.customerid, x.txdate";
                // PostgreSQL form: plain aliases and cast(... as date) instead of convert(date, ...).
                if (SqlHelper.IsPostgreSql(StandardDataDb.Provider.DbVars.CurrentCfgConnectionString))
                    sql = System.Text.RegularExpressions.Regex.Replace(sql, " as '(\\w+)'", " as $1").Replace("convert(date, r.finalized)", "cast(r.finalized as date)");
                // The customer ids are bound as a parameter list for IN. AliasToBean fills
                // AgedTxRow through the column aliases named in the SQL.
                return dbs.NhSession.CreateSQLQuery(sql)
                    .SetParameterList("customerids", customers.Select((c) => c.id).ToList())
                    .SetResultTransformer(Transformers.AliasToBean<AgedTxRow>())
                    .List<AgedTxRow>();
            },
                callerType: typeof(AccountBalanceReport),
                exceptionBody: (ex) =>
                {
                    // Same failure handling as ListData. A null result makes Generate_Aged return
                    // without adding rows.
                    FailureException = ex;
                    IsFailure = true;
                    return null;
                });
        }
        #endregion

        #region JSON GENERATION
        /// <summary>
        /// Exports the two lists under their section names. The base report data is not part of
        /// these sections.
        /// </summary>
        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            return new List<ReportSection>
            {
                CreateJsonSection(CustomerSumsSectionName, CustomerSums),
                CreateJsonSection(AgedSumsSectionName, AgedSums)
            };
        }

        /// <summary>
        /// Only JSON or gzip JSON sections are read. Each recognised section clears its list before
        /// adding, so a list whose section is missing keeps its old contents. Returns true even
        /// when no section name matched.
        /// </summary>
        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            if (reportSections.IsNOE())
            {
                return false;
            }
            foreach (ReportSection rs
                in reportSections.Where(s => s.IsRawDataFormatJson()
                    || s.IsRawDataFormatGzipJson()))
            {
                if (rs.Name == CustomerSumsSectionName)
                {
                    CustomerSums.Clear();
                    List<CustomerSum> sums = DeserializeJsonSection<List<CustomerSum>>(rs);
                    if (sums.IsNotNOE())
                    {
                        CustomerSums.AddRange(sums);
                    }
                }
                else if (rs.Name == AgedSumsSectionName)
                {
                    AgedSums.Clear();
                    List<AgedSum> sums = DeserializeJsonSection<List<AgedSum>>(rs);
                    if (sums.IsNotNOE())
                    {
                        AgedSums.AddRange(sums);
                    }
                }
            }
            return true;
        }
        #endregion
    }
}
