/*
 * Builds one payment button per active, visible payment method and rebuilds the whole set each
 * time the owning main panel fires ActivateMainPanel. The designer's sample button is never shown
 * itself; it serves as the size and style template for every generated FunctionButton. Receipts
 * that are not a purchase or refund type get only cash and credit card buttons.
 */
using StandardUtilities;
using StandardPure;
using Utilities;
using GUIs;
using Krypton.Navigator;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Krypton.Toolkit;
using GUIs.Manager;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using GUIs.Common.All;

namespace GUIs.Common.Settle
{
    public partial class PaymentButtons : UserControl
    {
        #region Fields & Properties

        /// <summary>
        /// Main panel current at construction, kept so Dispose can detach the handler subscribed to
        /// it. It stays null in designer mode or when no main panel exists, and then no reload ever
        /// runs.
        /// </summary>
        protected MainUserControl OwnerMainPanel;

        #endregion Fields & Properties


        #region Constructor

        public PaymentButtons()
        {
            InitializeComponent();

            if (!GUIsHelper.IsDesignerMode && GuiVars.CurrentMainPanel != null)
            {
                this.OwnerMainPanel = GuiVars.CurrentMainPanel;

                this.OwnerMainPanel.ActivateMainPanel += Events_ReloadButtons;
            }
        }
        private void Events_ReloadButtons(object sender, EventArgs e)
        {
            try
            {
                this.SuspendLayout(true, true);

                // The template is taken out of the panel before the clear below so it is not swept
                // away with the old buttons; it stays referenced here and Dispose releases it.
                this.flowButtons.Controls.Remove(this.btnSample);
                CtrlHelper.ControlsClearAndDispose(this.flowButtons);

                var payments = Payments.CachedList.Where(p => p.isactive && p.isvisible).ToList();
                if(payments.IsNotNOE())
                {

                    // Allow only "Cash" & "Credit Card", when iy isn't a Purchase/Refund type or receipt
                    if (!DbVars.receipt.IsPurchaseOrRefundType)
                    {
                        payments = payments.Where(p => p.IsTypeCash || p.IsTypeCreditCard).ToList();

                    }

                    foreach (var p in payments)
                    {
                        var btn = new FunctionButton(p, this.btnSample)
                        {
                            Size = this.btnSample.Size,
                            Margin = new Padding(3)
                        };
                        // Disallowed payments stay in the list but cannot be clicked.
                        btn.Enabled = btn.IsFunctionAllowed;
                        this.flowButtons.Controls.Add(btn);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(PaymentButtons));
            }
            finally
            {
                this.ResumeLayout(true, true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (this.OwnerMainPanel != null)
            {
                this.OwnerMainPanel.ActivateMainPanel -= this.Events_ReloadButtons;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                // After the first reload the template is no longer a child control, so
                // base.Dispose would not release it.
                this.btnSample?.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Constructor
    }
}
