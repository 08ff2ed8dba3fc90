/*
 * Shows a text summary of a receipt and refreshes it when the owning main panel fires
 * ActivateMainPanel, using the current DbVars.receipt, or ReloadBasket, using the receipt carried
 * in its arguments. Both paths go through Reload. Reload clears the label and text box, then
 * writes either a column-aligned money breakdown for purchase or refund receipts or customer
 * contact details and balances for other receipts. Errors are logged through TraceHelper and not
 * rethrown.
 */
using StandardUtilities;
using StandardPure;
using Utilities;
using GUIs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using Krypton.Toolkit;
using GUIs.Manager;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using static GUIs.Manager.MainUserControl;

namespace GUIs.Common.Settle
{
    public partial class SummaryPanel : UserControl
    {
        #region Fields & Properties

        /// <summary>
        /// Set only outside designer mode when a main panel exists; Dispose uses it to detach both
        /// handlers.
        /// </summary>
        protected MainUserControl OwnerMainPanel;

        #endregion Fields & Properties


        #region Constructor

        public SummaryPanel()
        {
            InitializeComponent();

            if (!GUIsHelper.IsDesignerMode && GuiVars.CurrentMainPanel != null)
            {
                this.OwnerMainPanel = GuiVars.CurrentMainPanel;

                this.OwnerMainPanel.ActivateMainPanel += this.Events_ActivateMainPanel;
                this.OwnerMainPanel.ReloadBasket += this.Events_ReloadBasket;
            }
        }
        private void Events_ActivateMainPanel(object sender, EventArgs e)
        {
            try
            {
                this.Reload(DbVars.receipt);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SummaryPanel));
            }
        }
        private void Events_ReloadBasket(object sender, ReloadBasket_Args e)
        {
            try
            {
                // Missing arguments keep whatever summary is already shown, whereas a null receipt
                // passed to Reload clears it.
                if (e == null) { return; }
                this.Reload(e.receipt);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SummaryPanel));
            }
        }

        #endregion Constructor


        #region Methods

        private void Reload(Receipts receipt)
        {
            try
            {
                this.SuspendLayout(true, true);

                // Cleared first so that a null receipt, or an exception before the new text is
                // assigned, leaves no stale summary from the previous receipt.
                this.lSummary.Text = null;
                this.tbSummary.Text = null;

                if (receipt == null) { return; }

                var sb = new StringBuilder();

                if (receipt.IsPurchaseOrRefundType)
                {
                    // Each row pads the label left-aligned to 16 characters and right-aligns the
                    // amount in 12 with two decimals; under a culture with comma grouping, 1234.5
                    // becomes "    1,234.50", ending at column 28.
                    sb.Append($"{"SUBTOTAL:",-16}{receipt.ri_total_brutto,12:N2}\r\n");
                    // Optional rows such as discount, tip, charge and rounding are written only
                    // when non-zero.
                    if(receipt.discount_brutto != 0) { sb.Append($"{"DISCOUNT:",-16}{receipt.discount_brutto,12:N2}\r\n"); }
                    if(receipt.loyalty_discount_brutto != 0) { sb.Append($"{"DISC. LOYALTY:",-16}{receipt.loyalty_discount_brutto,12:N2}\r\n"); }
                    sb.Append($"{" TAX:",-16}{receipt.total_taxamount,12:N2}\r\n");
                    sb.Append($"{"",-16}{"------------",12}\r\n");
                    sb.Append($"{"TOTAL:",-16}{receipt.total_brutto,12:N2}\r\n");
                    if (receipt.tip_brutto != 0) { sb.Append($"{receipt.PriceLevelTipText.ToUpper() + ":",-16}{receipt.tip_brutto,12:N2}\r\n"); }
                    // Widths 18 and 10 still add up to 28, so the amount ends in the same column
                    // while the longer charge name gets two more characters.
                    if (receipt.charge_brutto != 0) { sb.Append($"{receipt.PriceLevelChargeText.ToUpper() + ":",-18}{receipt.charge_brutto,10:N2}\r\n"); }
                    if (receipt.total_round_brutto != 0) { sb.Append($"{"ROUNDING:",-16}{receipt.total_round_brutto,12:N2}\r\n"); }
                    sb.Append($"{"",-16}{"------------",12}\r\n");
                    sb.Append($"{"TOTAL DUE:",-16}{receipt.total_due_brutto,12:N2}\r\n");
                    sb.Append("\r\n");
                    sb.Append($"{"TOTAL BASE:",-16}{receipt.rp_base_brutto,12:N2}\r\n");
                    sb.Append($"{"BALANCE:",-16}{receipt.BalanceTotalBrutto,12:N2}\r\n");
                }
                else
                {
                    // With a name of Ann and customer number 42 this gives "Ann (#42)".
                    var name = StrHelper.JoinNotNOE(" ", receipt.DeliveryCustomerName, receipt.CustomerNr.HasValue ? $"(#{receipt.CustomerNr})" : null);
                    if (name.IsNotNOE()) { sb.Append(name + "\r\n"); }

                    var mobileNo = receipt.DeliveryMobileNo;
                    if (mobileNo.IsNotNOE()) { sb.Append("Tel: " + mobileNo + "\r\n"); }

                    var address = receipt.DeliveryAddress;
                    if (address.IsNotNOE()) { sb.Append(address + "\r\n"); }

                    // Shows balances if we're working with a receipt that has a customer assigned 
                    if (EntityHelper.IsInit(receipt.customer))
                    {
                        // Only active payments made by the receipt's own customer adjust the
                        // displayed balance.
                        var rpayments = receipt.rpayments.Where(p => p.IsActiveStatus && p.CustomerId == receipt.CustomerId).ToList();

                        if (receipt.customer.BalanceSumBrutto.HasValue || rpayments.IsNotNOE())
                        {
                            // Payments add to the shown balance, or subtract on a balance-payment
                            // receipt; a stored balance of 100 and one payment of 20 shows 120, or
                            // 80 on a balance-payment receipt.
                            var balanceDueCorrentionBrutto = rpayments.Sum(p => receipt.IsBalancePaymentType ? -p.ReceivedBrutto : p.ReceivedBrutto);

                            // A missing stored balance counts as zero, so a customer with only
                            // payments on this receipt still gets a figure.
                            sb.Append($"Current Balance: {receipt.customer.BalanceSumBrutto.GetValueOrDefault() + balanceDueCorrentionBrutto:N2} Due\r\n");
                            sb.Append($"Current Daily Balance: {receipt.customer.BalanceDailySumBrutto.GetValueOrDefault() + balanceDueCorrentionBrutto:N2} Due\r\n");
                        }
                    }
                }

                // Trailing line breaks are trimmed so the read-only box does not end with an empty
                // line.
                this.tbSummary.Text = sb.ToString().TrimEnd('\r', '\n');
                this.lSummary.Text = $"Receipt #" + receipt.Number;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SummaryPanel));
            }
            finally
            {
                this.ResumeLayout(true, true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Detaching stops the main panel from keeping this control alive and calling Reload on
            // it after disposal.
            if (this.OwnerMainPanel != null)
            {
                this.OwnerMainPanel.ActivateMainPanel -= this.Events_ActivateMainPanel;
                this.OwnerMainPanel.ReloadBasket -= this.Events_ReloadBasket;
            }

            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methods
    }
}
