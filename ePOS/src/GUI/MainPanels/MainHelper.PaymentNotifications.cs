using ePOS.GUI.Forms;
using GUIs;
using GUIs.Common.All;
using GUIs.Common.Popup;
using GUIs.Keyboard.Touch;
using GUIs.Manager;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static StandardDataDb.Translate.Print2String;
using static StandardDataDb.Entities.AppSetts;
using static StandardPure.StrHelper;
using static GUIs.CtrlHelper;

namespace ePOS.GUI.MainPanels
{
    internal partial class MainHelper
    {
        private static async void ProcessLocalPaymentNotifications(object sender, EventArgs e)
        {
            // Payments can be created as soon as Zapper is enable and the server connection is good.
            // The confirmation call should also happen only if wifi is enable and Zapper is up in the number system.
            if (!ApiZapper.IsZapperEnabledAndAuthenticated)
            {
                _localPaymentNotifications.Clear();
                return;
            }
            Receipts lockedReceipt = null;
            try
            {
                foreach (var paymentNotification in _localPaymentNotifications)
                {
                    // If the payment is aready marked as processed (Processed State), don't do anything, but validate how much time have passed.
                    if (paymentNotification.Value.State == LocalPaymentNotificationState.Processed)
                    {
                        // If it has been more than 5 minutes, remove from the list. We can expect to see a duplication after that, but not good to have this memory leak.
                        if (ClockHelper.ClockSqlUTC - paymentNotification.Value.CurrentStateStart > TimeSpan.FromMinutes(5))
                        {
                            _localPaymentNotifications.TryRemove(paymentNotification.Key, out _);
                        }
                        continue;
                    }
                    // Mark this notification as processing so other threads do not process it again.
                    UpdatePaymentNotificationState(paymentNotification.Value, LocalPaymentNotificationState.Processing);
                    // If the receipt is not present in the notification it means we did not find the receipt normally it means the payment is for a different device.
                    // Just confirm the server that we processed it so the screen can be cleaned and print the receipt.
                    if (paymentNotification.Value.Receipt is null)
                    {
                        TraceHelper.Ex(string.Format(@"Received a zapper payment that is not linked to any receipt. Payment ID:{0}, 
                                    POS Reference:{1}, Payment Status:{2}, 
                                    Slip: {3}, Original Request: {4}",
                                        paymentNotification.Value.Notification.PaymentId, paymentNotification.Value.Notification.PosReference, paymentNotification.Value.Notification.PaymentStatus,
                                        paymentNotification.Value.Notification.SlipData, paymentNotification.Value.OriginalRequest));
                        await AcknowledgePaymentNotification(paymentNotification.Value);
                        PrintPaymentNotification(paymentNotification.Value);
                        continue;
                    }

                    // Get details from the Zapper API.
                    var responseGetPayment = await ApiZapper.GetPaymentByIdAsync(paymentNotification.Value.Notification.PaymentId);
                    if (responseGetPayment.IsError || !(responseGetPayment.Tag is ApiZapper.PaymentDetails paymentDetails))
                    {
                        // Give up after a few unsuccessful attempts. The POS will have payment notifications waiting on the server with the payment details already accessible.
                        // Those should be created normally on next reboot.

                        UpdatePaymentNotificationState(paymentNotification.Value, LocalPaymentNotificationState.ProcessingError);
                        TraceHelper.Ex(string.Format("Could not get the payment details from the Zapper server for the following order: \"{0}\" (counter = {1}).", paymentNotification.Value.Receipt.Number, paymentNotification.Value.ProcessingAttempts));
                        PrintPaymentNotification(paymentNotification.Value); // This will ensure the payment slip will only be printed once.
                        if (paymentNotification.Value.ProcessingAttempts > 3)
                        {
                            await AcknowledgePaymentNotification(paymentNotification.Value);
                            ShowMessageToUser("Could not get the payment details from the Zapper server for the following order: \"" + paymentNotification.Value.Receipt.Number + "\".\nPlease create the payment manually based on the printed payment receipt.");
                        }
                        continue;
                    }

                    // Lock the receipt
                    lockedReceipt = Receipts.SetToBusyForZapperAndReturnIt(null, paymentNotification.Value.Receipt.id);
                    if (lockedReceipt is null)
                    {
                        UpdatePaymentNotificationState(paymentNotification.Value, LocalPaymentNotificationState.ProcessingError);
                        // Notify the POS user that it needs to close the order so the payment can be created.
                        // No need to notify it multiple times because this will kep the thread busy However, it won't ensure the user will read this.
                        if (!paymentNotification.Value.CloseReceiptRequested)
                        {
                            ShowMessageToUser("Could not add the Zapper payment to Receipt \"" + paymentNotification.Value.Receipt.Number + "\" automatically because the receipt is in use.\nPlease close the receipt so the payment can be created.");
                            paymentNotification.Value.CloseReceiptRequested = true;
                        }
                        // Printing the receipt and acknowledging the server so this payment can get created later manually, and not stay forever in the local list.
                        if (paymentNotification.Value.ProcessingAttempts > 60) // 60 attempts before giving up.
                        {
                            await AcknowledgePaymentNotification(paymentNotification.Value);
                            PrintPaymentNotification(paymentNotification.Value);
                            ShowMessageToUser("Could not add the Zapper payment to Receipt \"" + paymentNotification.Value.Receipt.Number + "\" automatically because the receipt is in use.\nPlease create the payment manually based on the printed payment receipt.");
                        }
                        continue;
                    }

                    // Make sure we always update that so we unlock the receipt at the end
                    paymentNotification.Value.Receipt = lockedReceipt;

                    // Send the acknowledgement back to the server as soon as possible so if something fail afterwards the server will know we processed the request
                    await AcknowledgePaymentNotification(paymentNotification.Value);

                    // Print payment notification
                    PrintPaymentNotification(paymentNotification.Value);

                    // CREATION OF THE PAYMENT
                    var rrPaymentProcess = DbZapper.ProcessPayment(null, paymentNotification.Value.Receipt, paymentDetails, paymentNotification.Value.OriginalRequest);
                    if (RRHelper.IsNotOk(rrPaymentProcess))
                    {
                        // In this case we expect the payment receipt and notifications should be enough so the user can manually enter the payment. We need to release the Receipt though.
                        ShowMessageToUser("Could not add the Zapper payment to Receipt \"" + paymentNotification.Value.Receipt.Number + "\" automatically.\nError message: " + RRHelper.GetText(rrPaymentProcess) + ".\nPlease create the payment manually based on the printed payment receipt.");
                    }
                    else
                    {
                        if (StrHelper.IsNotNOE(RRHelper.GetText(rrPaymentProcess))) TraceHelper.Ex(RRHelper.GetText(rrPaymentProcess));

                        // Only create the payment adjustment of the setting allows
                        if (!ZapperDisablePaymentAdjustment)
                        {
                            paymentNotification.Value.Receipt = paymentNotification.Value.Receipt.ReGet(null, new[] { "*" });
                            CreatePaymentAdjustmentIfNecessary(paymentNotification.Value.Receipt);
                        }

                        // Finalize the Order
                        paymentNotification.Value.Receipt = paymentNotification.Value.Receipt.ReGet(null, new[] { "*" });
                        if (ZapperAutoFinalizeAfterPayment && paymentNotification.Value.Receipt.IsBaseAmountEqCheckTotal && !paymentNotification.Value.Receipt.IsFinishedStatus)
                        {
                            var rrPaymentFinalize = FinalizeReceiptWithZapperPayment(paymentNotification.Value.Receipt);
                            if (RRHelper.IsNotOkAndTextNotNOE(rrPaymentFinalize))
                            {
                                ShowMessageToUser(RRHelper.GetText(rrPaymentFinalize));
                            }
                        }
                    }

                    // Don't need to update the receipt status as this is a thread and it will manually unlock (next finally)
                    DbLogin.LogoutZapper(null, new List<Receipts> { paymentNotification.Value.Receipt });
                    lockedReceipt = null;
                }

            }
            finally
            {
                if (lockedReceipt is not null)
                    DbLogin.LogoutZapper(null, new List<Receipts> { lockedReceipt });
                // Restart the process that watches for local payment notifications
                _localPaymentProcessor.Interval = 2500;
                _localPaymentProcessor.Start();
            }
        }

        private static void ShowMessageToUser(string message)
        {
            // Trace the error
            TraceHelper.Ex(message);

            // We don't use "GUIsHelper.ShowErrorMessage" here because the user might be at the Login screen and the message would block a whole thread
            ExPopup.ShowPopupBeginIvokeIfRequired("Warning - Zapper payment received but not processed!", message, type: ExPopup.ExPopupType.Warning);
        }

        private static void UpdatePaymentNotificationState(LocalPaymentNotification paymentNotification, LocalPaymentNotificationState newState)
        {
            paymentNotification.State = newState;
            paymentNotification.CurrentStateStart = ClockHelper.ClockSqlUTC;
            if (newState == LocalPaymentNotificationState.ProcessingError) paymentNotification.ProcessingAttempts++;
        }

        // We will use the same call sequence that is used on the API. Rather than having any specific POS logic
        private static void PrintPaymentNotification(
            LocalPaymentNotification paymentNotification)
        {
            if (paymentNotification.NotificationPrinted) return;

            // Updates the notification array to print
            string printableSlip = ZapperPaymentNotificationSlip2String(paymentNotification.Receipt, paymentNotification.Notification.SlipData, Devices.DeviceManager.MyReceiptPrinter?.SupportedLType ?? default(LType));

            // printing of the receipt
            if (Devices.DeviceManager.MyReceiptPrinter is not null)
            {
                paymentNotification.NotificationPrinted = Devices.DeviceManager.MyReceiptPrinter.PrintOut(printableSlip, false);
                return;
            }

            // Virtual Receipt Printer
            if (AppSetts.VirtualPrinterEnabled || DebugHelper.IsDebug)
            {
                if (GuiVars.FormMain is not null)
                    CtrlHelper.SafeBeginInvokeIfRequired(GuiVars.FormMain, () => { ReceiptPreviewForm.ShowPopup("Zapper Payment Receipt", printableSlip); });
                paymentNotification.NotificationPrinted = true;
            }
        }


        public static RR PrintPaymentNotificationCopy(Receipts receipt)
        {
            try
            {
                if (receipt is null) return new RR("Order is not set!");
                if (receipt.rpayments is null || receipt.rpayments.IsEmpty()) return new RR("No payments in this order!");
                if (!receipt.IsFinishedStatus) return new RR("Order is not finished");

                // filter zapper payments. only these will have notifications
                List<ApiZapper.PaymentNotification> paymentNotifications = receipt.rpayments
                    .Where(p => p.IsPaymentTypeZapper)
                    .Select(p => p.Zapper_Notification_Deserialize())
                    .Where(nf => nf is not null)
                    .ToList();
                if (paymentNotifications.IsEmpty()) return new RR("Order has no valid Zapper Payments.");

                foreach (var paymentNotification in paymentNotifications)
                {

                    // Updates the notification array to print
                    string printableSlip = ZapperPaymentNotificationSlip2String(receipt, paymentNotification.SlipData, Devices.DeviceManager.MyReceiptPrinter?.SupportedLType ?? default(LType));

                    // printing of the receipt
                    var printer = Devices.DeviceManager.MyReceiptPrinter;
                    if (printer is not null)
                    {
                        printer.PrintOut(printableSlip, false);
                    }

                    // Virtual Receipt Printer
                    else if ((AppSetts.VirtualPrinterEnabled || DebugHelper.IsDebug) && GuiVars.FormMain is not null)
                    {
                        CtrlHelper.SafeBeginInvokeIfRequired(GuiVars.FormMain, () => { ReceiptPreviewForm.ShowPopup("Zapper Payment Receipt", printableSlip); });

                    }
                }
                return new RR(false);

            }
            catch (Exception err)
            {
                TraceHelper.Ex(err);
                return new RR(err);
            }
        }

        // Confirms the payment notification on the server and marks it as processed.
        private static async Task AcknowledgePaymentNotification(LocalPaymentNotification paymentNotification)
        {
            await ApiZapper.AcknowledgePaymentNotificationAsync(paymentNotification.Notification.PaymentId, ApiZapper.PaymentConfirmationStatus.Successful, String.Empty);
            UpdatePaymentNotificationState(paymentNotification, LocalPaymentNotificationState.Processed);
        }

        // This adjustment is being added because of resturants where the POS creates different totals.
        // On Zapper they would use a bigger value - probably they are only using the first two decimals
        // instead of using all the decimals (e.g. £21.00 instead of £20.94) and there is a difference.
        // This feature is being added so the last payment notification modified will be updated
        // If the difference is small and a new payment is created for the difference
        private static void CreatePaymentAdjustmentIfNecessary(Receipts receipt)
        {
            // Closed Orders should be treated manually. However, in this case, the eviroment was prepared for being automatic.
            if (receipt.IsFinishedStatus || receipt.IsBaseAmountEqCheckTotal) return;
            decimal diff = receipt.total_brutto + receipt.total_round_brutto - receipt.rp_base_brutto;
            // We don't want any accidental negative payment to be added, the customer should take the decision as the purchase is already confirmed by Zapper
            // However, it may be a valid scenario where the tips are duo.
            // Assuming RP_Base_Brutto contains only zapper payments, so the difference should be equal the tip.
            if (diff > Decimal.Zero || Math.Abs(diff) > ZapperMaximumAdjustmentValue) return; // Much money at stake...do manually only


            // Validations passed, time to create the payment adjustment.
            var rrAdjustmentPayment = DbZapper.ProcessAdjustmentPayment(null, receipt, diff);
            if (RRHelper.IsNotOk(rrAdjustmentPayment))
            {
                TraceHelper.Ex(string.Format("Could not create the adjustment payment for the difference ({0}). Error message: {1}", diff, RRHelper.GetText(rrAdjustmentPayment)));
            }
        }

        public static RR FinalizeReceiptWithZapperPayment(Receipts receipt)
        {
            if (receipt is null) return new RR("Cannot auto finalize. The order is not set!");

            // Order must be Purchase Type
            if (!receipt.IsPurchaseType)
                return new RR("Cannot auto finalize order #" + receipt.Number + ". The receipt must be a Purchase type!");

            // Must be paid in full
            if (!receipt.IsBaseAmountEqCheckTotal)
                return new RR("Cannot auto finalize order #" + receipt.Number + ". Base amount does not equal check total!");

            // Tip must be right
            if (!receipt.IsAdequateTotalGratuity)
                return new RR("Cannot auto finalize order #" + receipt.Number + ". Inadequate tip!");

            // If payment is not present, do not allow to finalize automatically
            if (receipt.total_brutto != Decimal.Zero && !receipt.ContainsActiveRPayments)
                return new RR("Cannot auto finalize order #" + receipt.Number + ". Order has no payments!");

            // No mixed payments. Just for security reasons
            if (!receipt.rpayments.All(p => p.IsPaymentTypeZapper))
                return new RR("Cannot auto finalize order #" + receipt.Number + ". Order has mixed payments!");

            // Change should never happen
            if (receipt.rp_cashback_brutto != Decimal.Zero)
                return new RR("Cannot auto finalize order #" + receipt.Number + ". Order cannot have change duo!");

            // Payment changes should never happen
            if (receipt.IsRpChanged)
                return new RR("Cannot auto finalize order #" + receipt.Number + ". Order contains payment changes!");

            // Receipt must have a clockin and a session
            if (receipt.session is null || receipt.clockin is null || receipt.session.user is null)
                return new RR("Cannot auto finalize order #" + receipt.Number + ". Order must have a session and a user!");

            // Waiter must be clockedin. The session might not be touched during the period the POS was offline.
            if (!receipt.clockin.IsClockInOutOrBreakType || receipt.clockin.ended.HasValue)
                return new RR("Cannot auto finalize order #" + receipt.Number + ". User " + receipt.clockin.user.name + " must be clocked in!");

            // Prepare the receipt for the sales receipt printing
            receipt.SetExPrint(Receipts.ReceiptPrintType.SalesReceipt, ClockHelper.ClockSqlUTC, false);


            // Print the sales receipt if necessary
            if (SalesReceipt_PrintEnabled)
            {
                int printLoops = receipt.SalesReceiptCopiesPrintQty + 1;
                bool printResult = true;
                for (int i = 0; i < printLoops; i++)
                {
                    printResult = PrintLoop_Receipt(receipt, Devices.DeviceManager.MyReceiptPrinter, Devices.DeviceManager.MyInvoicePrinter);
                }
                if (!printResult && !YesNoForm.ShowPopup("Receipt Printer error for Sales Receipt " + receipt.Number + "\nDo you want to proceed?").GetValueOrDefault())
                {
                    return new RR("Cannot auto finalize order #" + receipt.Number + ". Could not print the sales receipt!");
                }
            }

            // Finalize the receipt
            // Not performing the security check here
            return DbSettle.FinalizeReceipt(null, false, receipt, DbVars.cashregister, receipt.clockin, receipt.session, receipt.Ex_PrintedUTC.Value, false, null);
        }

        #region REFUND

        public static bool Zapper_FinalizeRefund()
        {
            // Validations before sending the refund
            if (!DbVars.receipt.IsRefundType || !ApiZapper.IsZapperEnabledAndAuthenticated)
                return true;
            // Consider only active payments where refund should be requested. Zapper logido open the integration page to create a refund.You should use that or even reject the transaction
            // If there is more than 1, it should have failed before reaching this point.
            if (!DbVars.receipt.rpayments.Any(rp => rp.IsActiveStatus && rp.IsPaymentTypeZapper && rp.externalint.HasValue))
                return true;
            // Sending one request at time
            foreach (RPayments zapperPayment in DbVars.receipt.rpayments.Where(rp => rp.IsPaymentTypeZapper && rp.externalint.HasValue && rp.IsActiveStatus).ToList())
            {
                // I really don't like async methods runinng synchronously on the UI...
                // It would be better to raise an event (like a progress bar per line updating the sats image)
                // and another to execute the process afterwards.
                // However, we don't have this in the POS. So the only way to refund is synchronously.
                // Otherwise, we would need to hide the total and force the refund later.
                var pform = new ProgressForm(true, false);
                pform.Load += async (a, b) =>
                {
                    try
                    {
                        pform.SetProgress("Requesting payment refund from Zapper...", 1, 1);
                        // Needs to be positive
                        pform.rr = await ApiZapper.RefundPaymentAsync(zapperPayment.externalint.GetValueOrDefault(), Math.Abs(zapperPayment.total_brutto));
                    }
                    finally
                    {
                        pform.Close();
                    }
                };
                GUIsHelper.ShowDialogFormMainAndDispose(pform);

                if (RRHelper.IsOk(pform.rr))
                {
                    // This can be used later to finalize the receipt only if this payment is refunded.
                    zapperPayment.externalrefundsuccess = true;

                }
                else
                {
                    zapperPayment.externalrefundsuccess = false;

                    // Showing a log, however, the user obviously ignored.
                    if (!YesNoForm.ShowPopup("Could not process the refund in the Zapper servers. Are you sure you want to continue?\nYou can cancel and try again later.").GetValueOrDefault())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        #region SENDER ARTICLE / MENUITEM / OTHER ENTITY

        public static Articles Sender2Article(object sender, out MenuItems menuItem,
                                               string strArticleId = null, string articleEgr = null,
                                               string strMenuItemId = null, string menuitemEgr = null)
        {
            menuItem = Sender2Entity<MenuItems>(sender, strMenuItemId, menuitemEgr);
            return menuItem?.article
                 ?? Sender2Entity<Articles>(sender, strArticleId, articleEgr);
        }

        /// <summary>
        /// The entity a function was called with: the sender itself, or the Tag of the button that
        /// was pressed.
        /// </summary>
        private static TEnt Sender2Ent<TEnt>(object sender) where TEnt : BaseEntity<TEnt>
        {
            return sender as TEnt ?? (sender as System.Windows.Forms.Control)?.Tag as TEnt;
        }

        public static TEnt Sender2Entity<TEnt>(object sender,
                                               string strEntId = null, string entEgr = null)
                                               where TEnt : BaseEntity<TEnt>
        {
            TEnt ent = Sender2Ent<TEnt>(sender);
            if (ent is null && StrHelper.IsNotNOE(strEntId)) ent = BaseEntity<TEnt>.GetFromObj(null, strEntId, new[] { entEgr });
            return ent;
        }

        #endregion

        #region Tag_Bill

        public static void Func_Tag_Bill_Set(
            Receipts receipt, string descr, bool reloadBasket)
        {
            try
            {
                if (!DbVars.IsNotNullAndNotFinalized(receipt)) return;

                if (StrHelper.IsNOE(descr))
                    if (!TouchKeyboardPopup.ShowPopup("Enter CHECK TAG:", receipt.descr, out descr))
                        return;

                var rr = DbOrder.Tag(null, receipt, false, null, descr, FnNumbers.Tag_Order_Set, true);
                if (rr is not null && rr.IsError)
                    GuiVars.SetActiveStatus(rr.Text, rr.IsError);
                if (reloadBasket) GuiVars.CurrentMainPanel.OnReloadBasket(GuiVars.CurrentMainPanel,
                                    new MainUserControl.ReloadBasket_Args { receipt = receipt });
            }
            catch (Exception e)
            {
                TraceHelper.Ex(e);
            }
            finally
            {
                GuiVars.CurrentMainPanel.ZeroFunc();
            }
        }

        public static void Func_Tag_Bill_Clear()
        {
            try
            {
                var receipt = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(receipt)) return;

                var rr = DbOrder.Tag(null, receipt, false, null, null, FnNumbers.Tag_Order_Clear, true);
                if (rr is not null && rr.IsError)
                    GuiVars.SetActiveStatus(rr.Text, rr.IsError);
                GuiVars.CurrentMainPanel.OnReloadBasket(GuiVars.CurrentMainPanel,
                                                        new MainUserControl.ReloadBasket_Args { receipt = DbVars.receipt });
            }
            catch (Exception e)
            {
                TraceHelper.Ex(e);
            }
            finally
            {
                GuiVars.CurrentMainPanel.ZeroFunc();
            }
        }

        #endregion

        #region Discounts

        public static void Func_Receipt_Discount_Predefined(
            string discountStrId = null, Discounts discountEnt = null, bool ignoreVipCardCheck = false)
        {
            try
            {
                var receipt = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(receipt)) return;
                #region Pre-Steps...
                if (!Raw_Discount_Predefined(receipt, false, true,
                          out Discounts discount, out decimal? disValue,
                          out bool useInReports, out Customers customer, out Addresses address, out Users discUser,
                          discountStrId, discountEnt, ignoreVipCardCheck))
                    return;
                if (discount is null) return;
                #endregion

                RR rr = null;
                if (discount.IsPercentageType)
                {
                    string comment = null;
                    if (discount is not null && discount.iscomment)
                        TouchKeyboardPopup.ShowPopup(
                            string.Format("Enter COMMENT for Order Discount {0:0.###}% ({1}):", disValue, discount.name), null, out comment);
                    rr = DbOrder.DiscountReceipt(
                              null, receipt, decimal.Zero, disValue.GetValueOrDefault(), discount, useInReports, customer, address, true, discUser,
                              comment);
                }
                else
                {
                    string comment = null;
                    if (discount is not null && discount.iscomment)
                        TouchKeyboardPopup.ShowPopup(
                            string.Format("Enter COMMENT for Order Discount {0:N2} ({1}):", disValue, discount.name), null, out comment);
                    rr = DbOrder.DiscountReceipt(
                              null, receipt, disValue.GetValueOrDefault(), decimal.Zero, discount, useInReports, customer, address, true, discUser,
                              comment);
                }

                if (rr is not null && rr.IsError)
                    GuiVars.SetActiveStatus(rr.Text, rr.IsError);
                GuiVars.CurrentMainPanel.OnReloadBasket(GuiVars.CurrentMainPanel,
                                                        new MainUserControl.ReloadBasket_Args { receipt = DbVars.receipt });
            }
            catch (Exception e)
            {
                TraceHelper.Ex(e);
            }
            finally
            {
                GuiVars.CurrentMainPanel.ZeroFunc();
            }
        }

        #endregion
    }
}
