/*
 * Builds the data for a sales summary report rendered from an embedded RDLC layout through a
 * LocalReport. GenerateData resets the running totals and every section collection, defers to the
 * base class, and then runs the cash-due and end-of-cashup steps. GenerateDataPage takes one page
 * of receipts and cashup logs and passes each receipt through the per-section Generate_ helpers,
 * which add into the shared collections. SetLocalReport binds those collections as named data
 * sources. Dictionary-backed sections are copied into new lists at binding time, while list-backed
 * ones are passed by reference, so dictionary sections show only what was generated before
 * SetLocalReport ran.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Reporting.WinForms;
using StandardDataDb.Entities;
using StandardPure;

#endregion

namespace ReportDb.ReportsUI
{
    public partial class SalesSummaryReport : BaseReportUI
    {
        #region Constant fields

        private const string CashdueSumsSectionName = "CashdueSums";
        private const string PendingSumsSectionName = "PendingSums";

        private const string PaymentSumsSectionName = "PaymentSums";
        private const string TaxSumsSectionName = "TaxSums";
        private const string DepartmentSumsSectionName = "DepartmentSums";
        private const string GroupSumsSectionName = "GroupSums";
        private const string PriceLevelSumsSectionName = "PriceLevelSums";
        private const string CustomerSumsSectionName = "CustomerSums";
        private const string OnAccountSumsSectionName = "OnAccountSums";
        private const string OnAccountPaymentSumsSectionName = "OnAccountPaymentSums";
        private const string BalancePaymentSumsSectionName = "BalancePaymentSums";
        private const string CashPaymentSumsSectionName = "CashPaymentSums";
        private const string CcPaymentSumsSectionName = "CcPaymentSums";
        private const string ZapperPaymentSumsSectionName = "ZapperPaymentSums";
        private const string LbPaymentSumsSectionName = "LbPaymentSums";
        private const string HmsPaymentSumsSectionName = "HmsPaymentSums";
        private const string UserSumsSectionName = "UserSums";
        private const string ClockinSumsSectionName = "ClockinSums";
        private const string DiscountItemSumsSectionName = "DiscountItemSums";
        private const string DiscountCheckSumsSectionName = "DiscountCheckSums";
        private const string VoidItemSumsSectionName = "VoidItemSums";
        private const string RefundSumsSectionName = "RefundSums";
        private const string ItemTransferSumsSectionName = "ItemTransferSums";
        private const string SplitCheckSumsSectionName = "SplitCheckSums";
        private const string CashupSumsSectionName = "CashupSums";
        private const string CashupLogSumsSectionName = "CashupLogSums";
        private const string LabelSumsSectionName = "LabelSums";

        private const string ReportTotalsSectionName = "ReportTotals";

        #endregion

        #region Fields

        /// <summary>
        /// Dictionary fields hold one entry per key and reach the report only through their Values;
        /// list fields hold one entry per added record.
        /// </summary>
        private readonly List<CashdueSum> CashdueSums = new List<CashdueSum>();
        private readonly Dictionary<Guid, PaymentSum> PaymentSums = new Dictionary<Guid, PaymentSum>();
        private readonly Dictionary<Guid, DepartmentSum> DepartmentSums = new Dictionary<Guid, DepartmentSum>();
        private readonly Dictionary<Guid, GroupSum> GroupSums = new Dictionary<Guid, GroupSum>();
        private readonly Dictionary<Guid, PriceLevelSum> PriceLevelSums = new Dictionary<Guid, PriceLevelSum>();
        private readonly Dictionary<Guid, CustomerSum> CustomerSums = new Dictionary<Guid, CustomerSum>();
        private readonly Dictionary<Guid, LabelSum> LabelSums = new Dictionary<Guid, LabelSum>();
        private readonly Dictionary<Guid, OnAccountSum> OnAccountSums = new Dictionary<Guid, OnAccountSum>();
        private readonly List<OnAccountPaymentSum> OnAccountPaymentSums = new List<OnAccountPaymentSum>();
        private readonly List<BalancePaymentSum> BalancePaymentSums = new List<BalancePaymentSum>();
        private readonly List<CashPaymentSum> CashPaymentSums = new List<CashPaymentSum>();
        private readonly List<CcPaymentSum> CcPaymentSums = new List<CcPaymentSum>();
        private readonly List<ZapperPaymentSum> ZapperPaymentSums = new List<ZapperPaymentSum>();
        private readonly List<LbPaymentSum> LbPaymentSums = new List<LbPaymentSum>();
        private readonly List<HmsPaymentSum> HmsPaymentSums = new List<HmsPaymentSum>();
        /// <summary>
        /// Keyed by a decimal value rather than a Guid, so entries whose decimal keys are equal
        /// share one TaxSum.
        /// </summary>
        private readonly Dictionary<decimal, TaxSum> TaxSums = new Dictionary<decimal, TaxSum>();
        private readonly Dictionary<Guid, UserSum> UserSums = new Dictionary<Guid, UserSum>();
        private readonly Dictionary<Guid, ClockinSum> ClockinSums = new Dictionary<Guid, ClockinSum>();
        private readonly List<DiscountItemSum> DiscountItemSums = new List<DiscountItemSum>();
        private readonly List<DiscountCheckSum> DiscountCheckSums = new List<DiscountCheckSum>();
        private readonly List<VoidItemSum> VoidItemSums = new List<VoidItemSum>();
        private readonly List<RefundSum> RefundSums = new List<RefundSum>();
        private readonly List<ItemTransferSum> ItemTransferSums = new List<ItemTransferSum>();
        private readonly List<SplitCheckSum> SplitCheckSums = new List<SplitCheckSum>();
        /// <summary>
        /// Two-level map where each outer key owns its own inner dictionary of CashupSum entries,
        /// so the same inner Guid may appear under different outer keys.
        /// </summary>
        private readonly Dictionary<Guid, Dictionary<Guid, CashupSum>> CashupSums = new Dictionary<Guid, Dictionary<Guid, CashupSum>>();
        private readonly List<CashupLogSum> CashupLogSums = new List<CashupLogSum>();
        /// <summary>
        /// Filled by Generate_PendingSales with one entry per pending receipt that reaches it.
        /// </summary>
        private readonly List<PendingSum> PendingSums = new List<PendingSum>();

        #endregion


        /// <summary>
        /// Passes all arguments straight to the base class; this type adds no construction logic.
        /// </summary>
        public SalesSummaryReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp) : base(report, reportFilters, lp) {}


        #region Properties

        /// <summary>
        /// Manifest resource name of the RDLC layout that the base class is expected to load; it
        /// must match the embedded file's namespace path.
        /// </summary>
        public override string ReportEmbeddedResource => "ReportDb.rdl.SalesSummaryReport.rdlc";

        public override bool IsFullPreviewAvailable => true;

        public override bool IsReceiptPreviewAvailable => true;

        /// <summary>
        /// Lets the base class configure the report first, then registers every section. Each
        /// ReportDataSource name must match a dataset name in the RDLC, or that dataset gets no
        /// data.
        /// </summary>
        public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
        {
            lp = base.SetLocalReport(lp, setLocalInstance);
            // A one-element list holding this instance, so report-level fields can read this
            // object's properties such as the totals reset in GenerateData.
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<SalesSummaryReport> {this}));

            // Three cases for voided items. With ShowVoidedItems_BSBP_A4 off, any item flagged
            // ritem_IsBeforeSendAndBeforePrint is dropped. With both flags on, every item is kept.
            // With only the first flag on, only items with both flags set are dropped. For
            // example, an item with BSBP=true and AR=false is dropped in the first case and kept
            // in the other two.
            var allVoidedItems = !ShowVoidedItems_BSBP_A4 ? VoidItemSums.Where(v => !v.ritem_IsBeforeSendAndBeforePrint).ToList() :
                                 ShowVoidedItems_BSBP_AR_A4 ? VoidItemSums : VoidItemSums.Where(v => !v.ritem_IsBeforeSendAndBeforePrint || !v.ritem_IsAfterReorder).ToList();

            lp.DataSources.Add(new ReportDataSource("cashduesDS", CashdueSums));
            lp.DataSources.Add(new ReportDataSource("pendingsDS", PendingSums));
            lp.DataSources.Add(new ReportDataSource("paymentsDS", PaymentSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("taxesDS", TaxSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("departmentsDS", DepartmentSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("groupsDS", GroupSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("pricelevelsDS", PriceLevelSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("customersDS", CustomerSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("onaccountsDS", OnAccountSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("onaccountpaymentsDS", OnAccountPaymentSums));
            lp.DataSources.Add(new ReportDataSource("balancepaymentsDS", BalancePaymentSums));
            lp.DataSources.Add(new ReportDataSource("cashpaymentsDS", CashPaymentSums));
            lp.DataSources.Add(new ReportDataSource("creditcardsDS", CcPaymentSums));
            lp.DataSources.Add(new ReportDataSource("zapperpaymentsDS", ZapperPaymentSums));
            lp.DataSources.Add(new ReportDataSource("lbpaymentsDS", LbPaymentSums));
            lp.DataSources.Add(new ReportDataSource("hmspaymentsDS", HmsPaymentSums));
            lp.DataSources.Add(new ReportDataSource("usersDS", UserSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("clockinsDS", ClockinSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("discountsDS", DiscountItemSums));
            lp.DataSources.Add(new ReportDataSource("discountscheckDS", DiscountCheckSums));
            lp.DataSources.Add(new ReportDataSource("voiditemsDS", allVoidedItems));
            lp.DataSources.Add(new ReportDataSource("refundsDS", RefundSums));
            lp.DataSources.Add(new ReportDataSource("itemtransferDS", ItemTransferSums));
            lp.DataSources.Add(new ReportDataSource("splitcheckDS", SplitCheckSums));
            // Values of all inner dictionaries are concatenated in the outer dictionary's
            // enumeration order.
            lp.DataSources.Add(new ReportDataSource("cashupsDS", CashupSums.Values.SelectMany(x => x.Values).ToList())); // CashupSums is Nested Dictionary
            lp.DataSources.Add(new ReportDataSource("cashuplogsDS", CashupLogSums));
            lp.DataSources.Add(new ReportDataSource("labelsDS", LabelSums.Values.ToList()));
            return lp;
        }
        #endregion


        #region Filters

        /// <summary>
        /// Declared static with new, so it hides the base member instead of overriding it. Which
        /// list callers get depends on the type they name, and each access builds a fresh list of
        /// these twelve filter types.
        /// </summary>
        public static new List<ReportFilters.ReportFilterType> SupportedFilterTypes => new List<ReportFilters.ReportFilterType>
            { ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.Employee, ReportFilters.ReportFilterType.OpenEmployee, ReportFilters.ReportFilterType.Price_Level, ReportFilters.ReportFilterType.Revenue_Center, ReportFilters.ReportFilterType.POS_Terminal, ReportFilters.ReportFilterType.Order_DayOfWeek, ReportFilters.ReportFilterType.Order_Status };

        #endregion


        #region Data Generation

        /// <summary>
        /// Returns false on base failure or on any exception, so callers see both cases the same
        /// way.
        /// </summary>
        protected override bool GenerateData()
        {
            try
            {
                // These totals and all collections are zeroed before base.GenerateData, so a
                // repeated run starts from zero instead of adding to the previous run's figures.
                ChangeTotal = decimal.Zero;
                CashbackTotal = decimal.Zero;
                PurchaseTotalBrutto = decimal.Zero;
                RefundTotalBrutto = decimal.Zero;
                TotalCommissionBrutto = decimal.Zero;
                RevenuesTotalBrutto = decimal.Zero;
                AutoGratuityTotalBrutto = decimal.Zero;
                ManualGratuityTotalBrutto = decimal.Zero;
                AddlGratuityTotalBrutto = decimal.Zero;

                CashdueSums.Clear();
                PendingSums.Clear();
                PaymentSums.Clear();
                DepartmentSums.Clear();
                GroupSums.Clear();
                PriceLevelSums.Clear();
                CustomerSums.Clear();
                OnAccountSums.Clear();
                OnAccountPaymentSums.Clear();
                BalancePaymentSums.Clear();
                CashPaymentSums.Clear();
                CcPaymentSums.Clear();
                ZapperPaymentSums.Clear();
                LbPaymentSums.Clear();
                HmsPaymentSums.Clear();
                TaxSums.Clear();
                UserSums.Clear();
                ClockinSums.Clear();
                DiscountItemSums.Clear();
                DiscountCheckSums.Clear();
                VoidItemSums.Clear();
                RefundSums.Clear();
                ItemTransferSums.Clear();
                SplitCheckSums.Clear();
                CashupSums.Clear();
                CashupLogSums.Clear();
                LabelSums.Clear();

                // When the base step fails, the cash-due and end-of-cashup steps are skipped and
                // the cleared collections stay empty.
                if (!base.GenerateData()) return false;

                Generate_CashDues();
                Generate_Cashups_End();

                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged rather than rethrown, and the report is reported as not
                // generated.
                TraceHelper.Ex(ex, typeof(SalesSummaryReport), false, false);
                return false;
            }
        }

        /// <summary>
        /// Returns -1 if either query returns null, 0 if both pages are empty, and otherwise the
        /// rows fetched. The count includes receipts later skipped by the day-of-week or status
        /// checks.
        /// </summary>
        protected override int GenerateDataPage(Eods eod, StandardDataDb.Entities.Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            #region Sales

            // A null list is treated as a failed fetch, unlike an empty one.
            var list = ListData(eod, clockin, cashup, fromDate, toDate, fromTime, toTime, pageindex, pagesize);
            if (list == null) return -1;

            #endregion

            #region Cashup Logs

            // Uses the same period, filter and paging arguments as the receipt query.
            var cashuplist = ListDataCashupLogs(eod, clockin, cashup, fromDate, toDate, fromTime, toTime, pageindex, pagesize);
            if (cashuplist == null) return -1;

            #endregion

            // Example: 50 receipts and 3 cashup logs give 53, even if some receipts add nothing to
            // any section.
            var count = list.Count + cashuplist.Count;
            if (count == 0) return 0;

            if (list.Count > 0)
            {
                // Day-of-week filter; it applies only when dow passes IsNotNOE.
                List<DayOfWeek> dow = GetDayOfWeeks();

                foreach (var receipt in list)
                {
                    DayOfWeek? receiptDayofWeek = receipt.finalizedLocal?.DayOfWeek;
                    // Receipts without finalizedLocal have no weekday and are never skipped here.
                    // With dow = {Monday, Tuesday}, a receipt finalized on a Sunday is skipped for
                    // every section, including voids and pending.
                    if (receiptDayofWeek.HasValue && dow.IsNotNOE() && !dow.Contains(receiptDayofWeek.Value)) continue;

                    // ReSharper disable once SuspiciousTypeConversion.Global
                    if (IsContainsFinishedSales && receipt.IsFinishedStatus || IsContainsPendingSales && receipt.IsPendingStatus)
                    {
                        // Reached for finished receipts when finished sales are included, or for
                        // pending receipts when pending sales are included; && binds tighter than
                        // ||, so each flag is paired with its own status test.
                        Generate_Totals(receipt);
                        Generate_Payments(receipt);
                        Generate_Departments(receipt);
                        Generate_Groups(receipt);
                        Generate_PriceLevels(receipt);
                        Generate_Taxes(receipt);
                        Generate_Customers(receipt);
                        Generate_OnAccounts(receipt);
                        Generate_BalancePayments(receipt);
                        Generate_CashPayments(receipt);
                        Generate_CcPayments(receipt);
                        Generate_ZapperPayments(receipt);
                        Generate_LbPayments(receipt);
                        Generate_HmsPayments(receipt);
                        Generate_Users(receipt);
                        Generate_Clockins(receipt);
                        Generate_Discounts(receipt);
                        Generate_Refunds(receipt);
                        Generate_ItemTransfer(receipt);
                        Generate_SplitCheck(receipt);
                        Generate_Cashups(receipt);
                        Generate_Labels(receipt);
                    }

                    // ReSharper disable once SuspiciousTypeConversion.Global
                    if (IsContainsFinishedSales && receipt.IsFinishedOrVoidedStatus || IsContainsPendingSales && receipt.IsPendingStatus)
                    {
                        // Uses IsFinishedOrVoidedStatus, so voided receipts still contribute void
                        // entries although the block above leaves them out of every other section.
                        Generate_VoidItems(receipt);
                    }

                    if (receipt.IsPendingStatus)
                    {
                        // Depends only on the pending status, not on IsContainsPendingSales, so
                        // pending receipts that pass the weekday check are listed even when
                        // pending sales are excluded from the sums.
                        Generate_PendingSales(receipt);
                    }
                }
            }

            if (cashuplist.Count > 0)
            {
                // Receives the whole page of logs at once, unlike the per-receipt helpers above.
                Generate_CashupLogs(cashuplist);
            }

            return count;
        }
        /// <summary>
        /// Wraps the receipt in a PendingSum and appends it. If the constructor throws, the error
        /// is logged and swallowed, so that receipt is missing from the pending list while the rest
        /// of the page continues.
        /// </summary>
        private void Generate_PendingSales(Receipts receipt)
        {
            try
            {
                var pendingSum = new PendingSum(receipt);
                PendingSums.Add(pendingSum);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport), false, false);
            }
        }
        #endregion
    }
}
