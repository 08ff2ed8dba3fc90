/*
 * Shows a tabbed navigator holding payment buttons, a summary panel, the order basket and a
 * loyalty page, and keeps the loyalty page in step with the current receipt. The constructor
 * subscribes to the main panel's activation and basket-reload events. Both handlers funnel into
 * Reload, which deserializes the receipt's loyalty balance enquiry into the labels. Dispose
 * removes both subscriptions.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using StandardPure;

using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.LoyaltyBoxService;
using StandardDataDb.Provider;
using static Krypton.Toolkit.KryptonCustomPaletteBase;
using GUIs.Manager;
using Krypton.Toolkit;

namespace GUIs.Common.Settle
{
    public partial class PaymentNavigator : UserControl
    {
        //Vars

        protected MainUserControl OwnerMainPanel;

        /// <summary>
        /// Only the main panel current at construction is followed; a later change of
        /// GuiVars.CurrentMainPanel does not re-hook the events.
        /// </summary>
        public PaymentNavigator()
        {
            InitializeComponent();
            if (GUIsHelper.IsDesignerMode) return; // Prevent from executing code in designer

            if (GuiVars.CurrentMainPanel != null)
            {
                this.OwnerMainPanel = (MainUserControl)GuiVars.CurrentMainPanel;
                this.OwnerMainPanel.ActivateMainPanel += Events_ActivateMainPanel;
                this.OwnerMainPanel.ReloadBasket += Events_ReloadBasket;
            }

        }

        private void Events_ActivateMainPanel(object sender, EventArgs e)
        {
            try
            {
                // Activation always returns to the default page before reloading from the global
                // DbVars.receipt.
                this.tabRight.SelectedPage = this.pageDefault;
                this.Reload(DbVars.receipt);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(PaymentNavigator)); }
        }
        private void Events_ReloadBasket(object sender, MainUserControl.ReloadBasket_Args e)
        {
            try
            {
                // Null arguments leave the labels showing the previous receipt's data.
                if (e == null) return;

                //Reload
                this.Reload(e.receipt);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(PaymentNavigator)); }
        }
        private void Reload(Receipts receipt)
        {
            try
            {
                CtrlHelper.SuspendLayout(this, true, true);
                // With a null receipt, sr is null and every ?. chain below yields null, so the
                // labels receive null text.
                var sr = receipt?.LoyaltyBox_BalanceEnq_Deserialize();

                //Set
                this.lFirstName.Text = sr?.customerInfo?.GetFullName();
                // Both labels walk the same balances in the same order, one line each. For codes A
                // and B with amounts 5 and 7, the labels read "A:\nB:\n" and "5\n7\n".
                this.lPointsLabel.Text = StrHelper.Join("", sr?.balances?.Select(b => b.valueCode + ":\n")?.ToArray());
                this.lPoints.Text = StrHelper.Join("", sr?.balances?.Select(b => $"{LoyaltyBoxHelper.BalanceAmountToDecimal(b)}\n")?.ToArray());
                this.lAddress1.Text = sr?.customerInfo?.address1;
                this.lAddress2.Text = sr?.customerInfo?.address2;

                this.lAddressCity.Text = sr?.customerInfo?.city;
                this.lAddressPostal.Text = sr?.customerInfo?.postal;
                this.lAddressState.Text = sr?.customerInfo?.state;
                this.lAddressCountry.Text = LoyaltyBoxHelper.Country2Name(sr?.customerInfo?.country);
                this.lEmail.Text = sr?.customerInfo?.email;
                this.lPhoneNo.Text = sr?.customerInfo?.phone;
                this.lBirthday.Text = LoyaltyBoxHelper.Birthday2Readable(sr?.customerInfo?.birthday);
                this.lGender.Text = sr?.customerInfo?.gender;
                this.lExpire.Text = sr?.expirationDate;

                // The loyalty tab stays shown only while IsError reports no error for the
                // deserialized response.
                this.pageLoyaltyBox.Visible = !sr.IsError();
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(PaymentNavigator)); }
            finally
            {
                // Runs even when filling the labels throws, so every suspend is paired with a
                // resume.
                CtrlHelper.ResumeLayout(this, true, true);
            }
        }



        private void tabRight_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Any mouse release on the tab strip counts as user activity and restarts the
                // logout timer.
                GuiVars.CurrentMainPanel?.SetFocusAndRestartLogoutTimer(true, true);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(PaymentNavigator)); }
        }

        protected override void Dispose(bool disposing)
        {
            // Unhooks regardless of disposing, so the longer-lived main panel no longer holds or
            // calls this control.
            if (this.OwnerMainPanel != null)
            {
                this.OwnerMainPanel.ActivateMainPanel -= Events_ActivateMainPanel;
                this.OwnerMainPanel.ReloadBasket -= Events_ReloadBasket;
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
