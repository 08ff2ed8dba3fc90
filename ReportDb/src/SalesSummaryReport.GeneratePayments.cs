/*
 * Walks one receipt at a time and adds its payments, voided items and label articles into
 * report-wide collections shared across calls: the ZapperPaymentSums, LbPaymentSums,
 * HmsPaymentSums and VoidItemSums collections, the PaymentSums and LabelSums dictionaries keyed by
 * id, and the ChangeTotal and CashbackTotal totals. Each method catches and traces its own
 * exceptions, so a failure partway through a receipt keeps whatever that call had already added
 * and does not stop the other methods.
 */
using System;
using System.Linq;
using StandardDataDb;
using System.Runtime.CompilerServices;
using StandardDataDb.Entities;
using StandardUtilities;
using StandardPure;

namespace ReportDb.ReportsUI
{
    public partial class SalesSummaryReport : BaseReportUI
    {
        /// <summary>
        /// Adds one ZapperPaymentSum per active Zapper payment instead of merging them, so a
        /// receipt with two such payments yields two entries.
        /// </summary>
        private void Generate_ZapperPayments(Receipts receipt)
        {
            try
            {
                // Receipts that are neither purchases nor refunds add nothing here.
                if(!receipt.IsPurchaseOrRefundType)
                    return;
                foreach (var rPayment in receipt.rpayments.Where(p => p.IsActiveStatus).Where(p => p.IsPaymentTypeZapper))
                {
                    var zapperPaymentSum = (new ZapperPaymentSum(rPayment, receipt));
                    ZapperPaymentSums.Add(zapperPaymentSum);
                }
            }
            catch (Exception ex)
            {
                // Entries added before the exception stay in ZapperPaymentSums.
                TraceHelper.Ex(ex, typeof(SalesSummaryReport), false, false);
            }
        }
        
        private void Generate_LbPayments(Receipts receipt)
        {
            try
            {
                if(!receipt.IsPurchaseOrRefundType)
                    return;
                // The same per-payment pattern as the Zapper method, filtered to active LoyaltyBox
                // payments.
                foreach (var rPayment in receipt.rpayments.Where(p => p.IsActiveStatus).Where(p=>p.IsPaymentTypeLoyaltyBox))
                {
                    var lbPaymentSum = (new LbPaymentSum(rPayment,receipt));
                    LbPaymentSums.Add(lbPaymentSum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport), false, false);
            }
        }
        
        private void Generate_HmsPayments(Receipts receipt)
        {
            try
            {
                if(!receipt.IsPurchaseOrRefundType)
                    return;
                // The same per-payment pattern, filtered to active HMS payments.
                foreach (var rPayment in receipt.rpayments.Where(p => p.IsActiveStatus).Where(p=>p.IsPaymentTypeHMS))
                {
                    var hmsPaymentSum = (new HmsPaymentSum(rPayment,receipt));
                    HmsPaymentSums.Add(hmsPaymentSum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport), false, false);
            }
        }
        
        private void Generate_Payments(Receipts receipt)
        {
            try
            {
                // Only change and cashback totals depend on the receipt type; the payment loop
                // below runs for every receipt passed in.
                if (receipt.IsPurchaseOrRefundType)
                {
                    ChangeTotal += receipt.total_change_brutto;
                    CashbackTotal += receipt.total_cashback_brutto;
                }

                foreach (var rPayment in receipt.rpayments.Where(p => p.IsActiveStatus))
                {
                    // Creates the per-payment bucket the first time that PaymentId is seen, so
                    // later receipts add into the same PaymentSum.
                    if (PaymentSums.TryGetValue(rPayment.PaymentId, out var paymentSum) == false)
                    {
                        paymentSum = new PaymentSum(rPayment.payment);
                        PaymentSums.Add(rPayment.PaymentId, paymentSum);
                    }

                    // Cashback taken on a non-cash payment is credited to that payment and debited
                    // from the cash bucket; a card payment with 20 cashback gives card +20 and
                    // cash −20.
                    if (rPayment.IsPaymentTypeCash == false)
                    {
                        paymentSum.cashback_brutto += rPayment.cashback_brutto;
                        if (PaymentSums.TryGetValue(Payments.CashId, out var paymentCashSum) == false)
                        {
                            // Creates the cash bucket through Payments.Get when no cash payment
                            // has been summed yet, so the debit below has a bucket to go into.
                            paymentCashSum = new PaymentSum(Payments.Get(null,Payments.CashId));
                            PaymentSums.Add(Payments.CashId, paymentCashSum);
                        }

                        paymentCashSum.cashback_brutto -= rPayment.cashback_brutto;
                    }

                    paymentSum.base_brutto += rPayment.base_brutto;
                    paymentSum.tip_brutto += rPayment.tip_brutto;
                    paymentSum.total_brutto += rPayment.total_brutto;
                    paymentSum.tipreduct_brutto += rPayment.tipreduct_brutto;
                    // Counts payment lines, not receipts, so a receipt split over two payments of
                    // one type adds 2.
                    paymentSum.qty++;
                }
            }
            catch (Exception ex)
            { TraceHelper.Ex(ex, typeof(SalesSummaryReport), false, false); }
        }
        
        private void Generate_VoidItems(Receipts receipt)
        {
            try
            {
                if(!receipt.IsPurchaseOrRefundType)
                    return;
                // Takes item and modifier lines that are voided, whatever their price.
                foreach (var r in receipt.ritems.Where(p => p.IsItemOrModifierType).Where(p => p.IsVoidedStatus))
                {
                    var VoidItemSum = (new VoidItemSum(r, receipt));
                    VoidItemSums.Add(VoidItemSum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport), false, false);
            }
        }
        private void Generate_Labels(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType)
                {
                    return;
                }
                var itemRItems = receipt.GetActiveLabelsRItems(true);
                if(itemRItems.IsNOE())
                    return;
                // Keeps the first article for each id, so a label applied twice on one receipt is
                // counted once for that receipt.
                var articles = itemRItems.Select(r => r.article).GroupBy(a => a.id).Select(a => a.First()).ToList();
                foreach (var article in articles)
                {
                    if (LabelSums.TryGetValue(article.id, out var labelSum) == false)
                    {
                        labelSum = new LabelSum(article);
                        LabelSums.Add(article.id, labelSum);
                    }
                    labelSum.total_count++;
                    // Adds whole-receipt totals to every label found, so a receipt of 50 carrying
                    // labels A and B adds 50 to each. The label totals together can therefore be
                    // more than the receipt totals.
                    labelSum.total_brutto += receipt.total_brutto;
                    labelSum.total_netto += receipt.total_netto;
                    labelSum.total_taxamount += receipt.total_taxamount;
                    labelSum.total_discount_brutto += receipt.discount_brutto;
                }
            }
            catch (Exception ex)
            { 
                TraceHelper.Ex(ex, typeof(SalesSummaryReport), false, false);
            }
        }
    }
}
