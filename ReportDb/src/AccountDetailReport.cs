/*
 * Builds a report of customers' on-account payments. Receipts matching the report filters are
 * loaded page by page, and their active customer payments become RPaymentSum rows. A raw SQL query
 * gives each payment the customer's running balance up to and including that payment. After all
 * pages are loaded, the rows are grouped per customer to set the balance brought forward and
 * carried forward. The single RPaymentSums list then feeds the RDLC data sources, the plain-text
 * report, the totals and the JSON export and import.
 */
using NHibernate;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using StandardDataDb.Translate;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReportDb.ReportsUI
{
    /// <summary>
    /// On Account payments report
    /// </summary>
    public class AccountDetailReport : BaseReportUI
    {
        // Report sections names
        private const string RPaymentSumsSectionName = "RPaymentSums";

        // stored status and type values
        private const int ReceiptStatusActive = 255;
        /// <summary>
        /// These stored values appear both in the NHibernate criteria and inside the raw balance
        /// SQL text, so both queries agree on what counts as active and which receipt types
        /// qualify.
        /// </summary>
        private const int RPaymentStatusActive = 0;
        private const int ReceiptTypeReceipt = 0;
        private const int ReceiptTypeReceiptRefund = 1;
        private const int ReceiptTypePaymentOnAccount = 20;
        private const int ReceiptTypePaymentOnAccountRefund = 21;

        // rpayments
        private readonly List<RPaymentSum> RPaymentSums = new List<RPaymentSum>();

        public AccountDetailReport(Reports report, List<ReportFilters> reportFilters, Microsoft.Reporting.WinForms.LocalReport lp) : base(report, reportFilters, lp)
        { }

        public override string ReportEmbeddedResource
        {
            // The resource name must match the embedded RDLC layout that holds the reportDS and
            // rpaymentsDS datasets bound below.
            get { return "ReportDb.rdl.AccountDetailReport.rdlc"; }
        }
        public override bool IsFullPreviewAvailable => true;
        public override bool IsReceiptPreviewAvailable => true;

        /// <summary>
        /// Adds the two datasets by name after the base setup, so the names must match the dataset
        /// names in the RDLC layout.
        /// </summary>
        public override Microsoft.Reporting.WinForms.LocalReport SetLocalReport(Microsoft.Reporting.WinForms.LocalReport lp, bool setLocalInstance = true)
        {
            lp = base.SetLocalReport(lp, setLocalInstance);
            // A one-element list holding the report itself lets the layout read report-level
            // properties, such as the totals, as a dataset.
            lp.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("reportDS", new List<AccountDetailReport> { this }));
            // The payment rows are bound by reference, so the layout shows whatever RPaymentSums
            // holds when it renders.
            lp.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("rpaymentsDS", RPaymentSums));
            return lp;
        }

        public static List<ReportFilters.ReportFilterType> SupportedFilterTypes
        {
            get
            {
                // Each call returns a new list, so callers can change it without affecting other
                // callers.
                return new List<ReportFilters.ReportFilterType> { ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.Employee, ReportFilters.ReportFilterType.OpenEmployee, ReportFilters.ReportFilterType.Customer, ReportFilters.ReportFilterType.OnAccount, ReportFilters.ReportFilterType.OnAccountCompany, ReportFilters.ReportFilterType.Revenue_Center, ReportFilters.ReportFilterType.POS_Terminal };
            }
        }

        #region Generate & Validate data
        /// <summary>
        /// Generate all data again!
        /// </summary>
        /// <returns></returns>
        protected override bool GenerateData()
        {
            try
            {
                // GenerateDataPage only appends rows, so clearing first stops a rerun from
                // doubling the rows.
                RPaymentSums.Clear();

                if (!base.GenerateData())
                    return false;

                // This runs only after every page has been added, because brought and carried
                // forward need all of a customer's rows, which may span several pages.
                Generate_BalanceBroughtAndCarriedForward();

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(AccountDetailReport));
                return false;
            }
        }

        /// <summary>
        /// Returns -1 when ListData failed (it returns null then), 0 for an empty page, and
        /// otherwise the number of receipts on the page, not the number of payments; fromTime and
        /// toTime are not used here.
        /// </summary>
        protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            // Note: -1 => ERROR!

            // list data rows
            var receipts = ListData(eod, clockin, cashup, fromDate, toDate, pageindex, pagesize);
            if (LinqHelper.IsNOE(receipts))
                return receipts == null ? -1 : receipts.Count;

            // Generate payments
            Generate_RPayments(receipts);

            // return count
            return receipts.Count;
        }
        /// <summary>
        /// The SQL subquery only chooses which receipts to load, but each fetched receipt carries
        /// all its payments. The filters here therefore drop inactive payments, payments without a
        /// customer, and payments outside the chosen on-account customers or companies. An empty
        /// filter list lets everything through.
        /// </summary>
        private void Generate_RPayments(IList<Receipts> receipts)
        {
            try
            {
                // on account customers?
                var onAccounts = GetOnAccounts();

                // on account companies?
                var onAccountCompanies = GetOnAccountCompanies();

                // rpayments
                var rpayments = receipts
                    .SelectMany(r => r.rpayments)
                    .Where(p =>
                        p.IsActiveStatus &&
                        p.customer != null)
                    .Where(p =>
                        LinqHelper.IsNOE(onAccounts) ||
                        onAccounts.Any(c => c.id == p.CustomerId))
                    .Where(p =>
                        LinqHelper.IsNOE(onAccountCompanies) ||
                        onAccountCompanies.Any(c => c.id == p.CompanyId))
                    .ToList();

                // rpayment balances
                var rpaymentBalances = ListData_RPaymentBalances(rpayments);
                // Null comes back only when no payment survived the filters, so nothing is added.
                if (rpaymentBalances == null)
                    return;

                // iterate
                foreach (var rp in rpayments)
                {
                    // A payment missing from the balance map, or whose sum is null, gets 0. For
                    // example, a payment on a receipt that is not finalized is excluded by the
                    // balance SQL's outer where clause and so shows balance 0.
                    var rps = new RPaymentSum(rp, rp.receipt)
                    {
                        rpayment_balance_brutto = rpaymentBalances.TryGetValueOrDefault(rp.id) ?? default
                    };
                    RPaymentSums.Add(rps);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; rows already added for this page stay in the
                // list.
                TraceHelper.Ex(ex, typeof(AccountDetailReport));
            }
        }
        #endregion Generate & Validate data

        #region SQL data

        /// <summary>
        /// Returns null for an empty input; otherwise it maps each payment id to the customer's
        /// running balance up to and including that payment.
        /// </summary>
        private Dictionary<Guid, decimal?> ListData_RPaymentBalances(IList<RPayments> rpayments)
        {
            if (LinqHelper.IsNOE(rpayments))
                return null;

            return new DbScope().RunBody(dbs =>
            {
                // For each listed payment, the correlated subquery sums every active payment of
                // the same customer on an active receipt that comes no later. Receipts are ordered
                // by eodnr, then finalizednr, then finalized, and payments within one receipt by
                // displayweight (less than or equal, so the payment itself counts). Type 20
                // amounts are subtracted and all others added. Example: +100 in eod 5, then a type
                // 20 payment of 40 in eod 6, gives balances 100 and 60.
                var sql = $"select rp.id as 'rpaymentid'," +
                    // from all receipts select correspond payments where totals are OK and addresses are equal with the current payment, where the receipt has lower eodnr or equal eodnr and equal receiptid or lower receiptidx
                    $" (select sum(CASE WHEN xr.{nameof(Receipts.type)}={ReceiptTypePaymentOnAccount} THEN -xrp.{nameof(RPayments.total_brutto)} ELSE xrp.{nameof(RPayments.total_brutto)} END) from {RPayments.TableName} xrp " +
                        $"inner join {Receipts.TableName} xr on xrp.receiptid=xr.id " +
                        $"where (xrp.customerid is not null) and xrp.customerid=rp.customerid and " +
                        $"xr.{nameof(Receipts.status)}={ReceiptStatusActive} and xrp.{nameof(RPayments.status)}={RPaymentStatusActive} and" +
                        $" (xr.eodnr<r.eodnr or (xr.eodnr=r.eodnr and xrp.receiptid!=rp.receiptid and xr.finalizednr<r.finalizednr) or (xr.eodnr=r.eodnr and xrp.receiptid!=rp.receiptid and xr.finalizednr=r.finalizednr and xr.finalized<r.finalized) or (xrp.receiptid=rp.receiptid and xrp.displayweight<=rp.displayweight))) as 'balance'" +
                    // finish: from
                    $" from {RPayments.TableName} rp " +
                    $"inner join {Receipts.TableName} r on rp.receiptid=r.id " +
                    $"where (rp.customerid is not null) and (r.{nameof(Receipts.finalized)} is not null) and r.{nameof(Receipts.status)}={ReceiptStatusActive} and rp.{nameof(RPayments.status)}={RPaymentStatusActive}" +
                    $" and rp.id IN ({string.Join(",", rpayments.Select(rp => $"'{rp.id}'"))})";
                // PostgreSQL form: plain aliases.
                if (SqlHelper.IsPostgreSql(StandardDataDb.Provider.DbVars.CurrentCfgConnectionString))
                    sql = System.Text.RegularExpressions.Regex.Replace(sql, " as '(\\w+)'", " as $1");

                // Column aliases become the property names of Balance_IdAmount; on PostgreSQL the
                // quoted aliases were rewritten first, for example " as 'balance'" becomes " as
                // balance".
                var qlist = dbs.NhSession.CreateSQLQuery(sql)
                    .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean(typeof(Balance_IdAmount)))
                    .List<Balance_IdAmount>();

                // Each id appears once, because the outer query selects payments by id, so
                // ToDictionary meets no duplicate keys.
                return qlist.ToDictionary(x => x.rpaymentid, y => y.balance);
            }, typeof(AccountDetailReport));
        }
        #endregion SQL data

        /// <summary>
        /// Groups rows by customer id and orders each group the same way the balance SQL orders
        /// payments, so the first and last rows are the customer's earliest and latest payments in
        /// the report.
        /// </summary>
        private void Generate_BalanceBroughtAndCarriedForward()
        {
            try
            {
                // group by - customer
                foreach (var g in RPaymentSums.GroupBy(rp => rp.rpayment_CustomerId))
                {
                    // take first&last payment of the grouped entret-es
                    var rpg = g.OrderBy(rp => rp.receipt_EodNr).ThenBy(rp => rp.receipt_finalizednr).ThenBy(rp => rp.receipt_finalized).ThenBy(rp => rp.rpayment_displayweight).ToList();
                    // Removing the first payment's own amount leaves the balance before the report
                    // period. For example, a running balance of 150 after a payment with paid_BP
                    // 50 gives 100 brought forward.
                    var balanceBroughtForward = rpg.First().rpayment_balance_brutto - rpg.First().rpayment_paid_BP_brutto;
                    // The latest running balance is what the customer carries out of the period.
                    var balanceCarriedForward = rpg.Last().rpayment_balance_brutto;

                    // update contribution
                    foreach (var rp in g)
                    {
                        // Every row of the customer gets the same pair, so readers such as
                        // Report2String can take them from any row.
                        rp.customer_balance_brought_forward = balanceBroughtForward;
                        rp.customer_balance_carried_forward = balanceCarriedForward;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(AccountDetailReport));
            }
        }

        #region String Report
        /// <summary>
        /// All data as string - report
        /// </summary>
        /// <returns></returns>
        public override string Report2String(LType ltype)
        {
            // Output lines are 42 characters wide: the label and amount column widths add up to 42
            // after the leading spaces. Returns null on any error.
            try
            {
                var sb = new System.Text.StringBuilder();

                // titles
                sb.Append(base.Report2String(ltype));

                #region RPayments
                // titles
                sb.Append(Print2String.GenTextB("ON ACCOUNT PAYMENTS\n", ltype, true));
                // Ordering by name before grouping keeps the customer groups in name order,
                // because GroupBy keeps the order of first appearance.
                sb.Append("==========================================\n");

                // iterate: group by customer
                foreach (var g in RPaymentSums
                    .OrderBy(rp => rp.rpayment_CustomerName)
                    .GroupBy(rp => rp.rpayment_CustomerId))
                {
                    // get only first for general info!
                    var rp0 = g.First();

                    // title
                    sb.Append(Print2String.GenTextB($"{rp0.rpayment_CustomerName}:\n", ltype, true));
                    // The current balance comes from the customer entity at generation time, not
                    // from the report period.
                    sb.AppendFormat(" {0,-23}{1,18:0.00}\n", "Current Balance", rp0.rpayment_Customer_BalanceSumBrutto);
                    // Brought and carried forward are equal on every row of a group, so the first
                    // row is enough.
                    sb.AppendFormat(" {0,-23}{1,18:0.00}\n", "Balance Brought Forward", rp0.customer_balance_brought_forward);
                    sb.AppendFormat(" {0,-23}{1,18:0.00}\n", "Balance Carried Forward", rp0.customer_balance_carried_forward);
                    // Received sums the sign-adjusted amounts, so amounts from
                    // balance-payment-type receipts count negatively.
                    sb.AppendFormat(" {0,-23}{1,18:0.00}\n", "Received", g.Sum(rp => rp.rpayment_paid_BP_brutto));
                    sb.Append("\n");

                    // order ASC by receipt_eodnr therefore the first eodnr is the earlier than the last one
                    foreach (var rp in g
                        .OrderBy(rp => rp.receipt_EodNr).ThenBy(rp => rp.receipt_finalizednr).ThenBy(rp => rp.receipt_finalized))
                    {
                        // Within a customer, payments are listed by end-of-day number, then
                        // finalized number, then finalized time; payments on the same receipt keep
                        // their order from the list.
                        sb.AppendFormat(" {0:G} (#{1}):\n", rp.receipt_finalized, rp.receipt_Number);
                        sb.AppendFormat("   {0,-10}{1,29}\n", "Employee", rp.receipt_UserName);
                        sb.AppendFormat("   {0,-10}{1,29}\n", "Payment", rp.rpayment_PaymentName);
                        if (!rp.rpayment_descr.IsNOE())
                            sb.AppendFormat("   {0,-10}{1,29}\n", "Notes", rp.rpayment_descr);
                        sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Received", rp.rpayment_paid_BP_brutto);
                        sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Balance", rp.rpayment_balance_brutto);

                        // One space plus 41 dashes makes the separator 42 characters wide.
                        sb.AppendFormat(" {0}\n", new string('-', 41));
                    }

                    // next customer
                    sb.Append("\n\n");
                }

                // group footer
                sb.Append("------------------------------------------\n");
                // The grand total adds all customers; the current balance total counts each
                // customer once (see Customer_BalanceSumBrutto_Total).
                sb.AppendFormat("{0}:\n", "ON ACCOUNT PAYMENTS TOTAL");
                sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Received", RPaymentSums.Sum(g => g.rpayment_paid_BP_brutto));
                sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Current Balance", Customer_BalanceSumBrutto_Total);
                sb.Append("\n\n");
                #endregion RPayments

                // end
                sb.Append(base.Report2String_End(ltype));

                // finish
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Errors are logged, and null stands for a failed rendering.
                TraceHelper.Ex(ex, typeof(AccountDetailReport));
                return null;
            }
        }

        #endregion String Report

        #region Query

        /// <summary>
        /// Adds all filters to the receipt query and returns the same query object, so both the
        /// count query and the paged id query use identical conditions.
        /// </summary>
        private NHibernate.IQueryOver<Receipts, Receipts> PrepareCriteria(NHibernate.ISession isess, NHibernate.IQueryOver<Receipts, Receipts> cri, Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDay, DateTime? toDay)
        {
            #region joins
            // always restrict to active rpayments, through a subquery (see the end)
            // The subquery drops receipts without an active payment that has a customer. Its
            // condition also limits which payments take part in the other restrictions.
            var As_rpayment = NHibernate.Criterion.QueryOver.Of<RPayments>()
                .Where(p => p.status == RPaymentStatusActive && p.customer != null);

            // outer join clockins!
            Clockins As_clockin = null;
            // This alias is needed by the end-of-day filter and the clock-in user filter below.
            cri.JoinAlias(r => r.clockin, () => As_clockin);
            #endregion joins
            #region base filters
            // always restrict to payment on account
            cri.Where(r => (r.type == ReceiptTypePaymentOnAccount || r.type == ReceiptTypePaymentOnAccountRefund || r.type == ReceiptTypeReceipt || r.type == ReceiptTypeReceiptRefund) && r.status == ReceiptStatusActive);

            // additional filters
            if (eod != null)
                cri.Where(r => As_clockin.eod == eod);

            // The clock-in, cash-up and date filters apply only when the value is given; a null
            // value leaves that dimension open.
            if (clockin != null)
                cri.Where(r => r.clockin == clockin);

            if (cashup != null)
                cri.Where(r => r.cashup == cashup);

            // Dates are converted to UTC before comparing with finalized. The start is inclusive
            // and the end exclusive, so a range covering one whole day ends at the next midnight.
            if (fromDay != null)
                cri.Where(r => r.finalized >= DateHelper.ValidateSqlMin(fromDay.Value.ToUniversalTime()));

            if (toDay != null)
                cri.Where(r => r.finalized < DateHelper.ValidateSqlMax(toDay.Value.ToUniversalTime()));
            #endregion base filters
            #region search filters
            // join with sessions
            Sessions As_session = null;
            // The session alias serves the revenue-center and cash-register filters.
            cri.JoinAlias(r => r.session, () => As_session);

            // listify revcenters
            var revCenters = GetRevCenters();
            // The revenue-center filter joins from the session to its cash register.
            if (!LinqHelper.IsNOE(revCenters))
                cri.JoinQueryOver(s => As_session.cashregister)
                    .WhereRestrictionOn(c => c.revcenter).IsIn(revCenters);

            // listify cashregisters
            var cashregisters = GetCashRegisters();
            if (!LinqHelper.IsNOE(cashregisters))
                cri.WhereRestrictionOn(s => As_session.cashregister).IsIn(cashregisters);

            // listify clockin users
            var clockinUsers = GetUsers();
            if (!LinqHelper.IsNOE(clockinUsers))
                cri.WhereRestrictionOn(s => As_clockin.user).IsIn(clockinUsers);

            // listify open users
            var openUsers = GetOpenUsers();
            // The create-session join is added only when open-user filtering is asked for, so
            // unfiltered queries skip it.
            if (!LinqHelper.IsNOE(openUsers))
            {
                Sessions As_createsession = null;
                cri.JoinAlias(r => r.createsession, () => As_createsession);
                cri.WhereRestrictionOn(s => As_createsession.user).IsIn(openUsers);
            }

            // additional filters
            var customers = GetCustomers();
            // This filter checks the receipt's own customer, not the payment's customer.
            if (!LinqHelper.IsNOE(customers))
                cri.WhereRestrictionOn(r => r.customer).IsIn(customers);

            // listify on account customers
            var onAccounts = GetOnAccounts();
            // On-account customer and company filters go into the payment subquery, so a receipt
            // qualifies only if one payment meets every condition at once.
            if (!LinqHelper.IsNOE(onAccounts))
                As_rpayment.WhereRestrictionOn(p => p.customer).IsIn(onAccounts);

            // on account companies?
            var onAccountCompanies = GetOnAccountCompanies();
            if (!LinqHelper.IsNOE(onAccountCompanies))
                As_rpayment.WhereRestrictionOn(p => p.company).IsIn(onAccountCompanies);

            // receipts with such a payment, each once however many it has
            cri.WithSubquery.WhereProperty(r => r.id).In(As_rpayment.Select(p => p.receipt.id));
            #endregion search filters

            return cri;
        }

        /// <summary>
        /// Counts distinct receipts under the shared criteria; the error callback makes a failure
        /// return -1.
        /// </summary>
        protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            return new DbScope().RunBodyTransaction(dbs =>
            {
                // count DISTINCT(receipt)
                return PrepareCriteria(dbs.NhSession, dbs.QueryOver<Receipts>(QueryTimeoutSeconds), eod, clockin, cashup, fromDate, toDate)
                    .Select(NHibernate.Criterion.Projections.CountDistinct<Receipts>(r => r.id))
                    .SingleOrDefault<int>();
            }, typeof(AccountDetailReport), false, null, ex =>
            {
                return -1;
            });
        }

        private IList<Receipts> ListData(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, int pageindex, int pagesize)
        {
            // On failure, the error callback records the exception, sets IsFailure and returns
            // null, which GenerateDataPage reports as -1.
            return new DbScope().RunBodyTransaction(dbs =>
            {
                // detached distinct DISTINCT(receipt)
                var receiptQuery = DbScope.DetachedQueryOver<Receipts>();
                // PrepareCriteria builds up the detached query in place, so its return value is
                // not needed.
                PrepareCriteria(dbs.NhSession, receiptQuery, eod, clockin, cashup, fromDate, toDate);
                // The page is cut on receipt ids ordered by idx. For example, pageindex 2 with
                // pagesize 50 skips 100 ids and takes ids 101 to 150.
                receiptQuery.Select(r => r.id).OrderBy(r => r.idx).Asc.Skip(pageindex * pagesize).Take(pagesize);

                // outer query prepare by id in receipt query
                var queryOuter = dbs.QueryOver<Receipts>(QueryTimeoutSeconds)
                    .WithSubquery.WhereProperty(r => r.id).In(receiptQuery);

                // get query with same prepared criteria
                var rlistQuery = queryOuter.Clone();

                // for each receipt - list first the ritems
                var ritemsQuery = queryOuter.Clone();
                // Receipts and their single-valued references load in one query. The ritems and
                // rpayments collections load in separate future queries, so two collections are
                // not joined in one statement, which would multiply rows. All futures run together
                // when this list is enumerated.
                var rlistFuture = rlistQuery
                    .Fetch(SelectMode.Fetch, r => r.clockin)
                    .Fetch(SelectMode.Fetch, r => r.clockin.user)
                    .Fetch(SelectMode.Fetch, r => r.clockin.eod)
                    .Fetch(SelectMode.Fetch, r => r.customer)
                    .Fetch(SelectMode.Fetch, r => r.desk)
                    .Fetch(SelectMode.Fetch, r => r.createsession)
                    .Fetch(SelectMode.Fetch, r => r.createsession.user)
                    .OrderBy(r => r.idx).Asc
                    .Future();
                // This result is not read directly; it fills the ritems of the receipts loaded in
                // the same session.
                ritemsQuery
                    .Fetch(SelectMode.Fetch, r => r.ritems)
                    .Fetch(SelectMode.Fetch, r => r.ritems.First().article)
                    .Fetch(SelectMode.Fetch, r => r.ritems.First().parentritem)
                    .Fetch(SelectMode.Fetch, r => r.ritems.First().childritems)
                    .Fetch(SelectMode.Fetch, r => r.ritems.First().deletecode)
                    .Future();
                // for each receipt - list first the rpayments
                queryOuter
                    .Fetch(SelectMode.Fetch, r => r.rpayments)
                    .Fetch(SelectMode.Fetch, r => r.rpayments.First().customer)
                    .Fetch(SelectMode.Fetch, r => r.rpayments.First().company)
                    .Future();

                // list!
                return rlistFuture.ToList();
            }, typeof(AccountDetailReport), false, null, ex =>
            {
                // The failure is kept on the report so callers can see it after GenerateData
                // returns false.
                FailureException = ex;
                IsFailure = true;
                return null;
            });
        }
        #endregion Query

        #region Totals
        /// <summary>
        /// Grouping by receipt id counts each receipt once even when it has several payment rows.
        /// </summary>
        public decimal ReceiptTotalBrutto_Total => RPaymentSums.GroupBy(p => p.receipt_id).Select(g => g.First()).Sum(r => r.receipt_total_brutto);
        public decimal ReceiptTotalDiscountBrutto_Total => RPaymentSums.GroupBy(p => p.receipt_id).Select(g => g.First()).Sum(r => r.receipt_total_discount_brutto);
        /// <summary>
        /// Each customer's entity balance is counted once; nulls are skipped, and an empty list
        /// gives 0.
        /// </summary>
        public decimal? Customer_BalanceSumBrutto_Total => RPaymentSums.GroupBy(p => p.rpayment_CustomerId).Select(g => g.First()).Sum(r => r.rpayment_Customer_BalanceSumBrutto);
        #endregion Totals

        #region JSON import/export

        /// <summary>
        /// Export report data as list of ReportSection-s.
        /// </summary>
        /// <returns>List of ReportSection-s</returns>
        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            // Exports only the payment rows; the brought and carried forward values travel inside
            // each row.
            return new List<ReportSection> { CreateJsonSection(RPaymentSumsSectionName, RPaymentSums) };
        }

        /// <summary>
        /// Set data sections from list of ReportSection-s
        /// </summary>
        /// <param name="reportSections">List of ReportSection-s</param>
        /// <returns>True = success</returns>
        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            // validate 
            if (reportSections.IsNOE())
                return false;

            // import data sections            
            foreach (var section in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                if (section.Name == RPaymentSumsSectionName)
                {
                    // Clearing before deserializing makes a repeated section replace earlier data
                    // rather than add to it.
                    RPaymentSums.Clear();
                    var data = DeserializeJsonSection<List<RPaymentSum>>(section);
                    if (data.IsNotNOE())
                        RPaymentSums.AddRange(data);
                }
            }
            // Returns true even when no section named RPaymentSums was found, in which case the
            // rows are left as they were.
            return true;
        }
        #endregion JSON

        /// <summary>
        /// One report row per customer payment, holding payment and receipt values copied at
        /// generation time so the row can be rendered or serialized without the entities.
        /// </summary>
        public class RPaymentSum
        {
            /// <summary>
            /// The parameterless constructor lets deserializers create rows.
            /// </summary>
            public RPaymentSum() { }
            public RPaymentSum(RPayments rpayment, Receipts receipt)
            {
                // rpayment data
                rpayment_CustomerId = rpayment.CustomerId;
                // A customer number, when present, is appended, for example "Name (#12)".
                rpayment_CustomerName = rpayment.CustomerNr != null ? $"{rpayment.CustomerName} (#{rpayment.CustomerNr})" : rpayment.CustomerName;
                rpayment_PaymentName = rpayment.PaymentName_BPDisplay;
                rpayment_paid_brutto = rpayment.ReceivedBrutto;
                // Amounts from receipts of a balance payment type are negated, so they count
                // against the Received totals.
                rpayment_paid_BP_brutto = receipt.IsBalancePaymentType ? -rpayment.ReceivedBrutto : rpayment.ReceivedBrutto;
                rpayment_descr = rpayment.descr;
                rpayment_displayweight = rpayment.displayweight;
                // Null when the payment has no customer.
                rpayment_Customer_BalanceSumBrutto = EntityHelper.GetEntityInit(rpayment.customer)?.BalanceSumBrutto;
                // rpayment_balance_brutto = will be set from outside

                // receipt data
                receipt_TypeDisplay = receipt.TypeDisplay;
                // Falls back to the modified time when the receipt was never finalized, and
                // converts to local time for display.
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                // A null finalized number sorts as 0.
                receipt_finalizednr = receipt.finalizednr ?? 0;
                receipt_id = receipt.id;
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_EodNr = receipt.eodnr;
                receipt_UserName = receipt.ClockinUserReportName;
                receipt_DeskAndSeatName = receipt.DeskAndSeatName;
                receipt_total_brutto = receipt.total_brutto;
                receipt_total_discount_brutto = receipt.total_discount_brutto;
                receipt_ri_total_qty = (decimal)receipt.ri_total_qty;
                // Renders a text preview of the whole receipt without layout codes.
                receipt_Preview = Print2String.Receipt2String(receipt, LType.NONE).Trim();
            }
            #region Data definition
            public Guid? rpayment_CustomerId { get; set; }
            public string rpayment_CustomerName { get; set; }
            public string rpayment_PaymentName { get; set; }
            public decimal rpayment_paid_brutto { get; set; }
            public decimal rpayment_paid_BP_brutto { get; set; }
            public string rpayment_descr { get; set; }
            public int rpayment_displayweight { get; set; }
            public decimal? rpayment_Customer_BalanceSumBrutto { get; set; }
            /// <summary>
            /// Filled in by Generate_RPayments from the balance SQL, and 0 when no balance was
            /// found.
            /// </summary>
            public decimal rpayment_balance_brutto { get; set; }
            public string receipt_TypeDisplay { get; set; }
            public DateTime receipt_finalized { get; set; }
            public int receipt_finalizednr { get; set; }
            public Guid receipt_id { get; set; }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public int receipt_EodNr { get; set; }
            public string receipt_UserName { get; set; }
            public string receipt_DeskAndSeatName { get; set; }
            public decimal receipt_total_brutto { get; set; }
            public decimal receipt_total_discount_brutto { get; set; }
            public decimal receipt_ri_total_qty { get; set; }
            public string receipt_Preview { get; set; }
            /// <summary>
            /// Filled in by Generate_BalanceBroughtAndCarriedForward; equal on every row of the
            /// same customer.
            /// </summary>
            public decimal customer_balance_brought_forward { get; set; }
            public decimal customer_balance_carried_forward { get; set; }
            #endregion Data definition
        }
        /// <summary>
        /// Maps the columns of the balance SQL: column aliases must equal these property names for
        /// AliasToBean to fill them.
        /// </summary>
        private class Balance_IdAmount
        {
            public Guid rpaymentid { get; set; }
            public decimal? balance { get; set; }
            public class Properties
            {
                /// <summary>
                /// The property names as constants.
                /// </summary>
                public const string rpaymentid = nameof(Balance_IdAmount.rpaymentid);
                public const string balance = nameof(Balance_IdAmount.balance);
            }
        }
    }
}
