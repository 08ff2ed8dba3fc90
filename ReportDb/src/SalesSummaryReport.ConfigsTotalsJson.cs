/*
 * Exposes the sales summary report's display switches and its scalar totals, and handles JSON
 * export and import of its collected data. Each Show… property reads a boolean app setting through
 * the report's appsetts. ExportDataSectionsToJSON packs each sum collection into a named section,
 * plus a ReportTotals snapshot. ImportDataSectionsFromJSON matches sections back by name, refills
 * the matching collections in place, and copies the snapshot onto this instance through
 * ReportTotals.ApplyTo. The section names and element types used on both sides must agree for a
 * round trip to restore the same data.
 */
using Microsoft.Reporting.WinForms;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandardDataDb;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;


namespace ReportDb.ReportsUI
{
    public partial class SalesSummaryReport: BaseReportUI
    {
        #region CONFIGS


        /// <summary>
        /// Every switch follows one pattern: the key names the section and the A4 or receipt
        /// layout. The GetBool default and the ?? fallback carry the same value, so a missing
        /// _report and a missing setting give the same answer. Nothing is stored, and each read
        /// calls GetBool again.
        /// </summary>
        public bool ShowPriceLevels_Receipt     { get { return _report?.appsetts.GetBool("rset_show_pricelevels_receipt_format"    , true) ?? true; } }
        public bool ShowTaxes_A4                { get { return _report?.appsetts.GetBool("rset_show_taxes_a4_format"               , true) ?? true; } }
        public bool ShowTaxes_Receipt           { get { return _report?.appsetts.GetBool("rset_show_taxes_receipt_format"          , true) ?? true; } }
        public bool ShowCustomers_A4            { get { return _report?.appsetts.GetBool("rset_show_customers_a4_format"           , true) ?? true; } }
        public bool ShowCustomers_Receipt       { get { return _report?.appsetts.GetBool("rset_show_customers_receipt_format"      , true) ?? true; } }
        public bool ShowLabels_A4               { get { return _report?.appsetts.GetBool("rset_show_labels_a4_format"              , true) ?? true; } }
        public bool ShowLabels_Receipt          { get { return _report?.appsetts.GetBool("rset_show_labels_receipt_format"         , true) ?? true; } }
        public bool ShowOnAccountPayments_A4    { get { return _report?.appsetts.GetBool("rset_show_on_account_payments_a4_format" , true) ?? true; } }
        public bool ShowOnAccountPayments_Receipt { get { return _report?.appsetts.GetBool("rset_show_on_account_payments_receipt_format", true) ?? true; } }
        /// <summary>
        /// The _Detail keys are read independently of the matching summary key; nothing here ties
        /// one switch to the other.
        /// </summary>
        public bool ShowOnAccountPayments_Receipt_Detail { get { return _report?.appsetts.GetBool("rset_show_on_account_payments_receipt_format_detail", true) ?? true; } }
        public bool ShowBalancePayments_A4      { get { return _report?.appsetts.GetBool("rset_show_balance_payments_a4_format"    , true) ?? true; } }
        public bool ShowBalancePayments_Receipt { get { return _report?.appsetts.GetBool("rset_show_balance_payments_receipt_format" , true) ?? true; } }
        public bool ShowCashPayments_A4         { get { return _report?.appsetts.GetBool("rset_show_cash_payments_a4_format"       , true) ?? true; } }
        /// <summary>
        /// Cash payments on receipts default to false, unlike most switches, so they stay hidden
        /// unless the setting turns them on. The detail key below shares that default.
        /// </summary>
        public bool ShowCashPayments_Receipt    { get { return _report?.appsetts.GetBool("rset_show_cash_payments_receipt_format"  , false) ?? false; } }
        public bool ShowCashPayments_Receipt_Detail { get { return _report?.appsetts.GetBool("rset_show_cash_payments_receipt_format_detail", false) ?? false; } }
        public bool ShowCCPayments_A4           { get { return _report?.appsetts.GetBool("rset_show_creditcard_payments_a4_format" , true) ?? true; } }
        public bool ShowCCPayments_Receipt      { get { return _report?.appsetts.GetBool("rset_show_creditcard_payments_receipt_format", true) ?? true; } }
        public bool ShowCCPayments_Receipt_Detail { get { return _report?.appsetts.GetBool("rset_show_creditcard_payments_receipt_format_detail", true) ?? true; } }
        public bool ShowZapperPayments_A4       { get { return _report?.appsetts.GetBool("rset_show_zapper_payments_a4_format"     , true) ?? true; } }
        public bool ShowZapperPayments_Receipt  { get { return _report?.appsetts.GetBool("rset_show_zapper_payments_receipt_format", true) ?? true; } }
        public bool ShowZapperPayments_Receipt_Detail { get { return _report?.appsetts.GetBool("rset_show_zapper_payments_receipt_format_detail", true) ?? true; } }
        public bool ShowLoyaltyBoxPayments_A4   { get { return _report?.appsetts.GetBool("rset_show_lb_payments_a4_format"         , true) ?? true; } }
        public bool ShowLoyaltyBoxPayments_Receipt { get { return _report?.appsetts.GetBool("rset_show_lb_payments_receipt_format"    , true) ?? true; } }
        public bool ShowLoyaltyBoxPayments_Receipt_Detail { get { return _report?.appsetts.GetBool("rset_show_lb_payments_receipt_format_detail", true) ?? true; } }
        public bool ShowHmsPayments_A4          { get { return _report?.appsetts.GetBool("rset_show_hms_payments_a4_format"        , true) ?? true; } }
        public bool ShowHmsPayments_Receipt     { get { return _report?.appsetts.GetBool("rset_show_hms_payments_receipt_format"   , true) ?? true; } }
        public bool ShowHmsPayments_Receipt_Detail { get { return _report?.appsetts.GetBool("rset_show_hms_payments_receipt_format_detail", true) ?? true; } }
        public bool ShowEmployees_A4            { get { return _report?.appsetts.GetBool("rset_show_employees_a4_format"           , true) ?? true; } }
        public bool ShowEmployees_Receipt       { get { return _report?.appsetts.GetBool("rset_show_employees_receipt_format"      , true) ?? true; } }
        public bool ShowClockins_A4             { get { return _report?.appsetts.GetBool("rset_show_clockins_a4_format"            , true) ?? true; } }
        public bool ShowClockins_Receipt        { get { return _report?.appsetts.GetBool("rset_show_clockins_receipt_format"       , true) ?? true; } }
        public bool ShowItemDiscounts_A4        { get { return _report?.appsetts.GetBool("rset_show_item_discounts_a4_format"      , true) ?? true; } }
        public bool ShowItemDiscounts_Receipt   { get { return _report?.appsetts.GetBool("rset_show_item_discounts_receipt_format" , true) ?? true; } }
        public bool ShowCheckDiscounts_A4       { get { return _report?.appsetts.GetBool("rset_show_check_discounts_a4_format"     , true) ?? true; } }
        public bool ShowCheckDiscounts_Receipt  { get { return _report?.appsetts.GetBool("rset_show_check_discounts_receipt_format", true) ?? true; } }
        public bool ShowVoidedItems_A4          { get { return _report?.appsetts.GetBool("rset_show_voided_items_a4_format"       , true) ?? true; } }
        public bool ShowVoidedItems_Receipt     { get { return _report?.appsetts.GetBool("rset_show_voided_items_receipt_format"  , true) ?? true; } }
        public bool ShowVoidedItems_Receipt_Detail { get { return _report?.appsetts.GetBool("rset_show_voided_items_receipt_format_detail", true) ?? true; } }
        public bool ShowVoidedItems_BSBP_A4     { get { return _report?.appsetts.GetBool("rset_show_voided_items_bsbp_a4_format"   , true) ?? true; } }
        /// <summary>
        /// The BSBP voided-item switches default to false on receipts but true on A4; the _AR pair
        /// below follows the same split.
        /// </summary>
        public bool ShowVoidedItems_BSBP_Receipt { get { return _report?.appsetts.GetBool("rset_show_voided_items_bsbp_receipt_format", false) ?? false; } }
        public bool ShowVoidedItems_BSBP_AR_A4   { get { return _report?.appsetts.GetBool("rset_show_voided_items_bsbp_ar_a4_format", true) ?? true; } }
        public bool ShowVoidedItems_BSBP_AR_Receipt { get { return _report?.appsetts.GetBool("rset_show_voided_items_bsbp_ar_receipt_format", false) ?? false; } }
        public bool ShowRefunds_A4              { get { return _report?.appsetts.GetBool("rset_show_refunds_a4_format"            , true) ?? true; } }
        public bool ShowRefunds_Receipt         { get { return _report?.appsetts.GetBool("rset_show_refunds_receipt_format"       , true) ?? true; } }
        public bool ShowItemTransfer_A4         { get { return _report?.appsetts.GetBool("rset_show_itemtransfer_a4_format"       , true) ?? true; } }
        public bool ShowItemTransfer_Receipt    { get { return _report?.appsetts.GetBool("rset_show_itemtransfer_receipt_format"  , true) ?? true; } }
        public bool ShowSplitCheck_A4           { get { return _report?.appsetts.GetBool("rset_show_splitcheck_a4_format"       , true) ?? true; } }
        public bool ShowSplitCheck_Receipt      { get { return _report?.appsetts.GetBool("rset_show_splitcheck_receipt_format"    , true) ?? true; } }
        public bool ShowCashupSummary_A4        { get { return _report?.appsetts.GetBool("rset_show_cashup_summary_a4_format"     , true) ?? true; } }
        public bool ShowCashupSummary_Receipt   { get { return _report?.appsetts.GetBool("rset_show_cashup_summary_receipt_format" , true) ?? true; } }
        public bool ShowPaidInOutHistory_A4      { get { return _report?.appsetts.GetBool("rset_show_paidinout_history_a4_format" , true) ?? true; } }
        public bool ShowPaidInOutHistory_Receipt { get { return _report?.appsetts.GetBool("rset_show_paidinout_history_receipt_format" , true) ?? true; } }
        public bool ShowTotals_A4                { get { return _report?.appsetts.GetBool("rset_show_totals_a4_format", true) ?? true; } }
        public bool ShowTotals_Receipt           { get { return _report?.appsetts.GetBool("rset_show_totals_receipt_format", true) ?? true; } }


        #endregion





        #region TOTALS


        // non-sum'up totals

        public decimal AutoGratuityTotalBrutto { get; set; }
        public decimal ManualGratuityTotalBrutto { get; set; }
        public decimal AddlGratuityTotalBrutto { get; set; }
        /// <summary>
        /// This value is derived, not stored: auto 5.00, manual 2.00 and additional 1.00 give 8.00.
        /// It is absent from ReportTotals and recomputes from the three parts after an import.
        /// </summary>
        public decimal GratuityAllTotal { get { return AutoGratuityTotalBrutto + ManualGratuityTotalBrutto + AddlGratuityTotalBrutto; } }


        // unnamed totals


        public decimal                  RevenuesTotalBrutto             { get; set; } = 0;
        public decimal                  RevenuesTotalNetto              { get; set; } = 0;
        public decimal                  RevenuesTotalTaxAmount          { get; set; } = 0;
        public decimal                  RevenuesTotalRoundBrutto        { get; set; } = 0;
        /// <summary>
        /// Only the additional gratuity is added to the revenue brutto and its rounding part; auto
        /// and manual gratuity are not in this sum. Example: brutto 100.00, additional gratuity
        /// 3.00 and rounding 0.02 give 103.02.
        /// </summary>
        public decimal                  RevenuesAllTotal                => RevenuesTotalBrutto + AddlGratuityTotalBrutto + RevenuesTotalRoundBrutto;

        #endregion



        #region DATA


        /// <summary>
        /// A flat snapshot of the report's scalar totals, carried as one JSON section. Each total
        /// must appear in the properties, the copying constructor and ApplyTo, or it is lost on a
        /// round trip. Derived totals such as GratuityAllTotal and RevenuesAllTotal are left out
        /// because they rebuild from their stored parts.
        /// </summary>
        private class ReportTotals
        {
            /// <summary>
            /// This constructor lets a JSON deserializer create an empty instance and fill it
            /// through the setters, instead of needing a report.
            /// </summary>
            public ReportTotals() { }

            /// <summary>
            /// It reads the report's current values, so the totals must be computed before it runs.
            /// ExportDataSectionsToJSON creates it while building its section list.
            /// </summary>
            public ReportTotals(SalesSummaryReport r)
            {
                ChangeTotal = r.ChangeTotal;
                CashbackTotal = r.CashbackTotal;
                PurchaseTotalBrutto = r.PurchaseTotalBrutto;
                RefundTotalBrutto = r.RefundTotalBrutto;
                BalancePaymentTotalBrutto = r.BalancePaymentTotalBrutto;
                GuestQtyTotal = r.GuestQtyTotal;
                ReceiptsQtyTotal = r.ReceiptsQtyTotal;
                TotalCommissionBrutto = r.TotalCommissionBrutto;
                AutoGratuityTotalBrutto = r.AutoGratuityTotalBrutto;
                ManualGratuityTotalBrutto = r.ManualGratuityTotalBrutto;
                AddlGratuityTotalBrutto = r.AddlGratuityTotalBrutto;
                RevenuesTotalBrutto = r.RevenuesTotalBrutto;
                RevenuesTotalNetto = r.RevenuesTotalNetto;
                RevenuesTotalTaxAmount = r.RevenuesTotalTaxAmount;
                RevenuesTotalRoundBrutto = r.RevenuesTotalRoundBrutto;
            }

            /// <summary>
            /// Every copied total on the target report is overwritten, with no merging. A total
            /// missing from the JSON keeps its default of zero in this object and so resets the
            /// report's value to zero.
            /// </summary>
            public void ApplyTo(SalesSummaryReport r)
            {
                r.ChangeTotal = ChangeTotal;
                r.CashbackTotal = CashbackTotal;
                r.PurchaseTotalBrutto = PurchaseTotalBrutto;
                r.RefundTotalBrutto = RefundTotalBrutto;
                r.BalancePaymentTotalBrutto = BalancePaymentTotalBrutto;
                r.GuestQtyTotal = GuestQtyTotal;
                r.ReceiptsQtyTotal = ReceiptsQtyTotal;
                r.TotalCommissionBrutto = TotalCommissionBrutto;
                r.AutoGratuityTotalBrutto = AutoGratuityTotalBrutto;
                r.ManualGratuityTotalBrutto = ManualGratuityTotalBrutto;
                r.AddlGratuityTotalBrutto = AddlGratuityTotalBrutto;
                r.RevenuesTotalBrutto = RevenuesTotalBrutto;
                r.RevenuesTotalNetto = RevenuesTotalNetto;
                r.RevenuesTotalTaxAmount = RevenuesTotalTaxAmount;
                r.RevenuesTotalRoundBrutto = RevenuesTotalRoundBrutto;
            }

            /// <summary>
            /// Property names mirror the report's own, so each line in the constructor and in
            /// ApplyTo pairs up one to one.
            /// </summary>
            public decimal ChangeTotal { get; set; }
            public decimal CashbackTotal { get; set; }
            public decimal PurchaseTotalBrutto { get; set; }
            public decimal RefundTotalBrutto { get; set; }
            public decimal BalancePaymentTotalBrutto { get; set; }
            public int GuestQtyTotal { get; set; }
            public int ReceiptsQtyTotal { get; set; }
            public decimal TotalCommissionBrutto { get; set; }
            public decimal AutoGratuityTotalBrutto { get; set; }
            public decimal ManualGratuityTotalBrutto { get; set; }
            public decimal AddlGratuityTotalBrutto { get; set; }
            public decimal RevenuesTotalBrutto { get; set; }
            public decimal RevenuesTotalNetto { get; set; }
            public decimal RevenuesTotalTaxAmount { get; set; }
            public decimal RevenuesTotalRoundBrutto { get; set; }
        }

        /// <summary>
        /// Holds the name and brutto amount of one cash-due line, stored in the CashdueSums list.
        /// </summary>
        public class CashdueSum
        {
            public string name { get; set; }
            public decimal amount_brutto { get; set; }
        }

        /// <summary>
        /// Holds the totals for one payment type; PaymentSums stores these keyed by Guid.
        /// </summary>
        public class PaymentSum
        {
            public PaymentSum() { }

            /// <summary>
            /// Only identity and display fields come from the Payments entity; every amount and qty
            /// starts at zero.
            /// </summary>
            public PaymentSum(Payments payment)
            {
                id = payment.id;
                name = payment.name;
                displayweight = payment.displayweight;
                // The entity's cash flag is stored as a plain value alongside the totals.
                payment_IsTypeCash = payment.IsTypeCash;
            }

            public Guid id { get; set; }
            public string name { get; set; }
            public int displayweight { get; set; }
            public bool payment_IsTypeCash { get; set; }
            /// <summary>
            /// The value comes from three stored parts: base 50.00, tip 5.00 and cashback 20.00
            /// give 75.00. With no setter, it is written to JSON but rebuilt from the parts on
            /// import instead of being read back. tipreduct_brutto does not enter this sum.
            /// </summary>
            public decimal amount_brutto { get { return base_brutto + tip_brutto + cashback_brutto; } }
            /// <summary>
            /// It is set on its own and not checked against amount_brutto, so the two can differ.
            /// </summary>
            public decimal total_brutto { get; set; }
            public decimal base_brutto { get; set; }
            public decimal cashback_brutto { get; set; }
            public decimal tip_brutto { get; set; }

            /// <summary>
            /// It is kept apart from tip_brutto and is not subtracted anywhere in this type.
            /// </summary>
            public decimal tipreduct_brutto { get; set; }
            public int qty { get; set; }
        }

        public partial class DepartmentSum
        {
            /// <summary>
            /// Both department fields stay at their defaults, which deserialization then fills.
            /// </summary>
            public DepartmentSum() { }

            /// <summary>
            /// Only id and name are taken from the Departments entity; other fields keep their
            /// defaults.
            /// </summary>
            public DepartmentSum(StandardDataDb.Entities.Departments department)
            {
                department_id = department.id;
                department_name = department.name;
            }
        }


        #endregion



        #region JSON


        /// <summary>
        /// One section is built per sum collection, each under the same constant name the import
        /// switch tests. The last section wraps a fresh ReportTotals snapshot, so totals must be
        /// final before export. Collections are passed as they are, and an empty one still yields a
        /// section.
        /// </summary>
        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            // Sections appear in the list in this order. Import matches by name, so it does not
            // depend on the order.
            return new List<ReportSection>()
            {
                CreateJsonSection(CashdueSumsSectionName, CashdueSums),
                CreateJsonSection(PendingSumsSectionName, PendingSums),
                CreateJsonSection(PaymentSumsSectionName, PaymentSums),
                CreateJsonSection(TaxSumsSectionName, TaxSums),
                CreateJsonSection(DepartmentSumsSectionName, DepartmentSums),
                CreateJsonSection(GroupSumsSectionName, GroupSums),
                CreateJsonSection(PriceLevelSumsSectionName, PriceLevelSums),
                CreateJsonSection(CustomerSumsSectionName, CustomerSums),
                CreateJsonSection(OnAccountSumsSectionName, OnAccountSums),
                CreateJsonSection(OnAccountPaymentSumsSectionName, OnAccountPaymentSums),
                CreateJsonSection(BalancePaymentSumsSectionName, BalancePaymentSums),
                CreateJsonSection(CashPaymentSumsSectionName, CashPaymentSums),
                CreateJsonSection(CcPaymentSumsSectionName, CcPaymentSums),
                CreateJsonSection(ZapperPaymentSumsSectionName, ZapperPaymentSums),
                CreateJsonSection(LbPaymentSumsSectionName, LbPaymentSums),
                CreateJsonSection(HmsPaymentSumsSectionName, HmsPaymentSums),
                CreateJsonSection(UserSumsSectionName, UserSums),
                CreateJsonSection(ClockinSumsSectionName, ClockinSums),
                CreateJsonSection(DiscountItemSumsSectionName, DiscountItemSums),
                CreateJsonSection(DiscountCheckSumsSectionName, DiscountCheckSums),
                CreateJsonSection(VoidItemSumsSectionName, VoidItemSums),
                CreateJsonSection(RefundSumsSectionName, RefundSums),
                CreateJsonSection(ItemTransferSumsSectionName, ItemTransferSums),
                CreateJsonSection(SplitCheckSumsSectionName, SplitCheckSums),
                CreateJsonSection(CashupSumsSectionName, CashupSums),
                CreateJsonSection(CashupLogSumsSectionName, CashupLogSums),
                CreateJsonSection(LabelSumsSectionName, LabelSums),
                CreateJsonSection(ReportTotalsSectionName, new ReportTotals(this)),
            };
        }

        /// <summary>
        /// Restores report data from the given sections. It returns false only when
        /// LinqHelper.IsNOE holds for the input; otherwise it returns true, even when no section
        /// matched.
        /// </summary>
        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            if (LinqHelper.IsNOE(reportSections)) { return false; }

            // Sections whose raw format is neither JSON nor gzip JSON are skipped without notice.
            // Both accepted formats go through DeserializeJsonSection.
            foreach (ReportSection s in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                // Unknown names fall to default and are ignored. A collection whose section is
                // absent keeps what it held before. One whose section appears twice ends with the
                // later section's data, because each import clears the target first.
                switch (s.Name)
                {
                    // List sections come back as JSON arrays in their serialized order; dictionary
                    // sections are restored by key.
                    case CashdueSumsSectionName:        ImportListInto<CashdueSum>(CashdueSums, s);             break;
                    case PendingSumsSectionName:        ImportListInto<PendingSum>(PendingSums, s);             break;
                    case PaymentSumsSectionName:        ImportDictInto<Guid, PaymentSum>(PaymentSums, s);       break;
                    // TaxSums is keyed by decimal rather than Guid, so its JSON property names
                    // must parse as decimals.
                    case TaxSumsSectionName:            ImportDictInto<decimal, TaxSum>(TaxSums, s);            break;
                    case DepartmentSumsSectionName:     ImportDictInto<Guid, DepartmentSum>(DepartmentSums, s); break;
                    case GroupSumsSectionName:          ImportDictInto<Guid, GroupSum>(GroupSums, s);           break;
                    case PriceLevelSumsSectionName:     ImportDictInto<Guid, PriceLevelSum>(PriceLevelSums, s); break;
                    case CustomerSumsSectionName:       ImportDictInto<Guid, CustomerSum>(CustomerSums, s);     break;
                    case OnAccountSumsSectionName:      ImportDictInto<Guid, OnAccountSum>(OnAccountSums, s);   break;
                    case OnAccountPaymentSumsSectionName: ImportListInto<OnAccountPaymentSum>(OnAccountPaymentSums, s); break;
                    case BalancePaymentSumsSectionName: ImportListInto<BalancePaymentSum>(BalancePaymentSums, s); break;
                    case CashPaymentSumsSectionName:    ImportListInto<CashPaymentSum>(CashPaymentSums, s);     break;
                    case CcPaymentSumsSectionName:      ImportListInto<CcPaymentSum>(CcPaymentSums, s);         break;
                    case ZapperPaymentSumsSectionName:  ImportListInto<ZapperPaymentSum>(ZapperPaymentSums, s); break;
                    case LbPaymentSumsSectionName:      ImportListInto<LbPaymentSum>(LbPaymentSums, s);         break;
                    case HmsPaymentSumsSectionName:     ImportListInto<HmsPaymentSum>(HmsPaymentSums, s);       break;
                    case UserSumsSectionName:           ImportDictInto<Guid, UserSum>(UserSums, s);             break;
                    case ClockinSumsSectionName:        ImportDictInto<Guid, ClockinSum>(ClockinSums, s);       break;
                    case DiscountItemSumsSectionName:   ImportListInto<DiscountItemSum>(DiscountItemSums, s);   break;
                    case DiscountCheckSumsSectionName:  ImportListInto<DiscountCheckSum>(DiscountCheckSums, s); break;
                    case VoidItemSumsSectionName:       ImportListInto<VoidItemSum>(VoidItemSums, s);           break;
                    case RefundSumsSectionName:         ImportListInto<RefundSum>(RefundSums, s);               break;
                    case ItemTransferSumsSectionName:   ImportListInto<ItemTransferSum>(ItemTransferSums, s);   break;
                    case SplitCheckSumsSectionName:     ImportListInto<SplitCheckSum>(SplitCheckSums, s);       break;
                    // CashupSums holds a Guid-keyed dictionary inside each entry. Each inner
                    // dictionary is taken whole from the JSON, not merged with an existing one.
                    case CashupSumsSectionName:         ImportDictInto<Guid, Dictionary<Guid, CashupSum>>(CashupSums, s); break;
                    case CashupLogSumsSectionName:      ImportListInto<CashupLogSum>(CashupLogSums, s);         break;
                    case LabelSumsSectionName:          ImportDictInto<Guid, LabelSum>(LabelSums, s);           break;
                    case ReportTotalsSectionName:
                        // Totals are applied only when the section deserializes to an object; a
                        // null result leaves every current total unchanged.
                        var t = DeserializeJsonSection<ReportTotals>(s);
                        if (t != null) { t.ApplyTo(this); }
                        break;
                    default: break;
                }
            }
            return true;
        }

        /// <summary>
        /// The caller's list instance is refilled rather than replaced, so the field keeps pointing
        /// at the same object. Clearing comes first, so a section that deserializes to null or to
        /// an empty list leaves the list empty instead of holding old rows.
        /// </summary>
        private static void ImportListInto<T>(List<T> target, ReportSection s)
        {
            target.Clear();
            List<T> list = DeserializeJsonSection<List<T>>(s);
            if (LinqHelper.IsNotNOE(list)) { target.AddRange(list); }
        }

        /// <summary>
        /// Dictionaries follow the same refill-in-place rule as ImportListInto: target is cleared,
        /// then each deserialized entry is copied in by key. A null result leaves target empty.
        /// </summary>
        private static void ImportDictInto<TKey, TVal>(Dictionary<TKey, TVal> target, ReportSection s)
        {
            target.Clear();
            Dictionary<TKey, TVal> dict = DeserializeJsonSection<Dictionary<TKey, TVal>>(s);
            // The indexer assigns rather than calling Add, so copying never throws on a key that
            // is already present.
            if (dict != null) { foreach (var kv in dict) { target[kv.Key] = kv.Value; } }
        }


        #endregion
    }
}
