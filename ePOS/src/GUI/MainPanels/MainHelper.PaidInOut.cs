/*
 * Runs the cashier's Paid In and Paid Out menu actions, reprints a stored paid in/out slip, offers
 * to end another user's inactive session, and talks to the Loyalty Box service behind a modal
 * progress window. Paid In and Paid Out follow the same sequence: check the cash drawer, check the
 * user's permission, ask for an amount and comment, record the cashup log, then show it, print it
 * and open the drawer. The Loyalty Box calls run on a worker thread while the dialog is open, and
 * the result is read once the dialog closes. The file also declares static state for Zapper
 * connection tracking and auto-update progress, plus a table of readable names for security action
 * keys.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ePOS.GUI.AdminPanels;
using GUIs.Common.Popup;
using GUIs.Manager;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace ePOS.GUI.MainPanels
{
    partial class MainHelper
    {
        #region Zapper Connection

        /// <summary>
        /// Both timers are static, so at most one instance of each exists for the whole process;
        /// both start null.
        /// </summary>
        private static System.Timers.Timer _hubConnectionMonitor = null;
        private static System.Timers.Timer _localPaymentProcessor = null;
        /// <summary>
        /// Event payload that carries the new Zapper connection state to subscribers of
        /// ZapperConnectionStateChanged.
        /// </summary>
        public class ZapperStateChangeEventArgs : EventArgs
        {
            public ZapperConnectionState ConnectionState { get; set; }
        }
        /// <summary>
        /// A static event with no subscribers is null, so it must be null-checked before it is
        /// invoked or the call throws.
        /// </summary>
        public static event EventHandler<ZapperStateChangeEventArgs> ZapperConnectionStateChanged = null;

        /// <summary>
        /// Starts true, so the first connection counts as a reconnection after a loss.
        /// </summary>
        private static bool _wasConnectionLostAtSomePoint = true;

        /// <summary>
        /// Five states, from Disabled through to Connected.
        /// </summary>
        public enum ZapperConnectionState { Disabled, Disconnected, Reconnecting, SlowConnection, Connected }

        /// <summary>
        /// Lifecycle stages of one local payment notification; CurrentStateStart records when the
        /// current stage began.
        /// </summary>
        private enum LocalPaymentNotificationState { Received, Processing, ProcessingError, Processed }

        /// <summary>
        /// Holds one payment notification together with its raw request text, the receipt it
        /// matched, its processing stage and its print and close-receipt flags.
        /// </summary>
        private class LocalPaymentNotification
        {
            public string OriginalRequest { get; set; }
            public StandardDataDb.Api.ApiZapper.PaymentNotification Notification { get; set; }
            public Receipts Receipt { get; set; }
            public LocalPaymentNotificationState State { get; set; }
            public DateTime CurrentStateStart { get; set; }
            /// <summary>
            /// Starts at zero for each new notification.
            /// </summary>
            public int ProcessingAttempts { get; set; } = 0;
            public bool NotificationPrinted { get; set; }
            public bool CloseReceiptRequested { get; set; } = false;
        }

        #endregion Zapper Connection

        /// <summary>
        /// Maps security action keys to readable labels; a plain Dictionary&lt;string, string&gt;
        /// compares keys ordinally, so a key that differs only in case is not found.
        /// </summary>
        private static readonly Dictionary<string, string> ActionDefaultDescriptions = new Dictionary<string, string>
        {
            { "secpro_exitapp", "Exit Application" },
            { "secpro_switchdb", "Switch Database" },
            { "secpro_terminateusersession", "Terminate User Session" },
            { "secpro_backoffice", "Enter Backoffice" },
            { "secpro_printexport", "Print / Export" },
            { "secpro_balanceadjustment", "Balance Adjustment" },
            { "secpro_balancepayment", "Balance Payment" },
            { "secpro_opentable", "Open Table" },
            { "secpro_opentab", "Open Tab" },
            { "secpro_movetabletab", "Move Table or Tab" },
            { "secpro_setwaiterarea", "Set Area for Waiter" },
            { "secpro_mergetables", "Merge / Unmerge Tables" },
            { "secpro_split_check", "Split Check" },
            { "secpro_hold_items", "Hold / Unhold Items" },
            { "secpro_change_guestqty", "Change Guest Qty" },
            { "secpro_change_pricelevel", "Change Price Level" },
            { "secpro_enter_settlescreen", "Enter Settlement Screen" },
            { "secpro_foc", "Set / Unset FOC" },
            { "secpro_lb_typing_cardno", "Loyalty Box: Manual Card Number Typing" },
            { "secpro_lb_member_enroll", "Loyalty Box: Member Enrollment / Update" },
            { "secpro_override_credit_limit", "Override Credit Limit" },
            { "secpro_customerlookup_onaccount", "Customer Lookup for On-Account payment" },
            { "secpro_servicecharge_override", "Service Charge Override" },
            { "secpro_ringup_openpricename", "Ring Up Open Price or Open Name item" },
            { "secpro_ringup_usermulti_freemodifs", "Ring Up manually multiplied Free Modifier" },
            { "secpro_ringup_outofstock", "Ring Up Out Of Stock item" },
            { "secpro_set_stockqty", "Set Stock Qty" },
            { "secpro_change_item_price", "Change Item Price" },
            { "secpro_changeitemqtyafterprint", "Change Item Quantity after Print" },
            { "secpro_deleteitemafterprint", "Delete Item after Print" },
            { "secpro_deleteitemaftersend", "Delete Item after Send" },
            { "secpro_deleteitembeforesend", "Delete Item before Send" },
            { "secpro_editmodifsafterprint", "Edit Modifiers after Print" },
            { "secpro_editmodifsaftersend", "Edit Modifiers after Send" },
            { "secpro_editmodifsbeforesend", "Edit Modifiers before Send" },
            { "secpro_refund", "Refund" },
            { "secpro_onlyreceipttype", "Override Restricted Order Type" },
            { "secpro_printguestcheck", "Print Guest Check" },
            { "secpro_reprintguestcheck", "Re-print Guest Check" },
            { "secpro_resendkitchen", "Re-send Kitchen Tickets" },
            { "secpro_printreceiptcopy", "Print Sales Receipt Copy" },
            { "secpro_reorderreceipt", "Re-order Order" },
            { "secpro_endofday", "End Of Day" },
            { "secpro_clockinoutallempl", "Clock In/Out Any Employee" },
            { "secpro_clockin", "Clock In Current Employee" },
            { "secpro_clockout", "Clock Out Current Employee" },
            { "secpro_opencashdrawer", "Open Cash Drawer On Demand" },
            { "secpro_opencashdrawer_afterfinalization", "Open Cash Drawer After Finalization" },
            { "secpro_assigncashdrawer", "Assign / Unassign Cash Drawer" },
            { "secpro_assigncashdrawerforany", "Assign / Unassign / Open Cash Drawer for any employee" },
            { "secpro_transferitems_tomy", "Transfer Items" },
            { "secpro_transferitems_toany", "Transfer Items to any area and any employee" },
            { "secpro_transfertables", "Transfer Tables or Tabs" },
            { "secpro_changepayment", "Change Payment" },
            { "secpro_changesortby", "Change Group By, Sort By or View Mode" },
            { "secpro_enter_kds", "Enter KDS" },
            { "secpro_kds_bump_ticket", "Bump Ticket" },
            { "secpro_kds_recall_ticket", "Recall Ticket" },
            { "secpro_kds_cooking_item", "Change Ticket Item status" },
            { "secpro_kds_recall_item", "Recall Ticket Item" },
            { "secpro_bo_clockin_edit", "Change Clock In/Out Times" }
        };

        #region Autoupdate

        /// <summary>
        /// status starts as an empty string, so subscribers get null only if a raiser sets it to
        /// null.
        /// </summary>
        public class AutoUpdate_Args : EventArgs
        {
            public string status = "";
        }

        /// <summary>
        /// Marked as true when an update is being downloaded to prevent this function being
        /// executed when it shouldn't be.
        /// </summary>
        static bool DownloadLatestUpdateInProgress = false;

        /// <summary>
        /// Static in-progress flags for the backup download and small-image generation, kept
        /// alongside the update flag above.
        /// </summary>
        static bool DownloadLatestBackupInProgress = false;
        static bool GenerateMissingSmallImagesInProgress = false;
        /// <summary>
        /// Raised with an AutoUpdate_Args status text; it stays null until something subscribes.
        /// </summary>
        public static event EventHandler<AutoUpdate_Args> AutoUpdateChanged = null;

        #endregion

        // ==================================== MENU ACTIONS =================================

        public static StandardUtilities.RR Func_PaidIn(object valObject)
        {
            // Returns null when the user cancels or a check fails, returns the cashup RR
            // otherwise, and returns an RR wrapping the exception on error.
            try
            {
                // These out values are required by the validation call's signature and are not
                // read afterwards.
                Devices.Type.CashDrawer usedCd;
                Clockins.DrawerOption clockinOptionUsed;
                Clockins.DrawerOption clockinOption_optional;
                string tuningLabel;

                // The drawer check runs before the permission prompt, so a terminal with no usable
                // drawer stops before anyone is asked to authorise.
                if (CashDrawer_ValidateKickPaidInOut_RAW(null, "Paid In", true, out usedCd, out clockinOptionUsed, out clockinOption_optional, out tuningLabel) == false)
                {
                    return null;
                }

                Users loggedUser;
                // The Paid In, Paid Out and reprint actions all share the secpro_paidinout
                // permission key.
                if (CheckLevel("secpro_paidinout", "Paid In", out loggedUser, true, true, true) == false)
                {
                    return null;
                }

                // The caller's value only pre-fills the popup; the amount the user confirms
                // replaces it.
                var amount = ObjHelper.Object2Decimal(valObject, false);

                string comment = null;
                // When this setting is true, the popup requires a comment before it will accept
                // the amount.
                bool isPaidInDescrRequired = AppSetts.GetCachedBool("paid_in_descr_required", false); // ! using default values; later editable in Settings

                // A null result means the popup was dismissed without confirming.
                DecimalForm res = DecimalForm.ShowPopupExt("Paid In:", "0.00", amount, 0.00M,
                    null, false, true, true, true, null, isPaidInDescrRequired, true);
                if (res == null)
                {
                    return null;
                }
                amount = res.ResultDecimal;
                comment = res.ResultComment;

                if (amount == null)
                {
                    return null;
                }

                // Example: an entry of 0 sets the status "Paid In amount 0.00 cannot be negative
                // or zero!" and returns without recording anything.
                if (amount.Value <= 0)
                {
                    GuiVars.SetActiveStatus(string.Format("Paid In amount {0:N2} cannot be negative or zero!", amount.Value), true);
                    return null;
                }

                // Records a PaidIn log against the current session, clock-in and register.
                var rr = Cashups.SetFloatPaidInOut(
                    null, null, DbVars.session, DbVars.CurrentClockin, DbVars.cashregister,
                    CashupLogs.CashupLogType.PaidIn, amount.Value, comment);

                if (RRHelper.IsOk(rr))
                {
                    // The success tag carries the saved log; if it is missing, the confirmation
                    // and slip are skipped but the drawer still opens.
                    var cupLogL = RRHelper.GetTag(rr) as CashupLogs;
                    if (cupLogL != null)
                    {
                        MsgForm.ShowPopup(string.Format("{0:N2} has been Paid In for {1}", amount.Value, cupLogL.cashup.DrawerPOSDisplay), false, true);

                        // Printing is on unless the paid_inout_print_receipt setting is false, and
                        // the same setting governs Paid Out.
                        if (AppSetts.GetCachedBool("paid_inout_print_receipt", true))
                        {
                            PrintLoop_PaidInOutFloat(cupLogL, Devices.DeviceManager.MyReceiptPrinter);
                        }
                    }

                    // The drawer is opened only after the amount has been recorded successfully.
                    Func_CashDrawer_KickOut(true, "Paid In");
                }
                else
                {
                    // Uses the RR's own message when it has one, or a generic failure text
                    // otherwise.
                    MsgForm.ShowPopup(RRHelper.GetText(rr) ?? "Paid In failure!", true, true);
                }

                return rr;
            }
            catch (Exception ex)
            {
                // The exception is logged and returned as an RR, which lets a caller tell an error
                // apart from a null cancel.
                TraceHelper.Ex(ex, typeof(MainHelper));
                return new RR(ex);
            }
        }

        public static StandardUtilities.RR Func_PaidOut(object valObject)
        {
            // Mirrors Func_PaidIn step for step, but uses the PaidOut log type, the
            // paid_out_descr_required setting and Paid Out wording.
            try
            {
                Devices.Type.CashDrawer usedCd;
                Clockins.DrawerOption clockinOptionUsed;
                Clockins.DrawerOption clockinOption_optional;
                string tuningLabel;

                // The drawer is checked before the permission prompt, as for Paid In.
                if (CashDrawer_ValidateKickPaidInOut_RAW(null, "Paid Out", true, out usedCd, out clockinOptionUsed, out clockinOption_optional, out tuningLabel) == false)
                {
                    return null;
                }

                Users loggedUser;
                if (CheckLevel("secpro_paidinout", "Paid Out", out loggedUser, true, true, true) == false)
                {
                    return null;
                }

                var amount = ObjHelper.Object2Decimal(valObject, false);

                string comment = null;
                bool isPaidOutDescrRequired = AppSetts.GetCachedBool("paid_out_descr_required", false); // ! using default values; later editable in Settings

                DecimalForm res = DecimalForm.ShowPopupExt("Paid Out:", "0.00", amount, 0.00M,
                    null, false, true, true, true, null, isPaidOutDescrRequired, true);
                if (res == null)
                {
                    return null;
                }
                amount = res.ResultDecimal;
                comment = res.ResultComment;

                if (amount == null)
                {
                    return null;
                }

                // Zero and negative entries are rejected here instead of being recorded as a
                // reversed Paid In.
                if (amount.Value <= 0)
                {
                    GuiVars.SetActiveStatus(string.Format("Paid Out amount {0:N2} cannot be negative or zero!", amount.Value), true);
                    return null;
                }

                // The log type is the only value passed here that differs from the Paid In call.
                var rr =
                    Cashups.SetFloatPaidInOut(
                        null,
                        null, DbVars.session, DbVars.CurrentClockin, DbVars.cashregister,
                        CashupLogs.CashupLogType.PaidOut, amount.Value, comment);

                if (RRHelper.IsOk(rr))
                {
                    var cupLogL = RRHelper.GetTag(rr) as CashupLogs;
                    if (cupLogL != null)
                    {
                        MsgForm.ShowPopup(string.Format("{0:N2} has been Paid Out for {1}", amount.Value, cupLogL.cashup.DrawerPOSDisplay), false, true);

                        // The slip is printed only when the saved log came back in the result tag.
                        if (AppSetts.GetCachedBool("paid_inout_print_receipt", true))
                        {
                            PrintLoop_PaidInOutFloat(cupLogL, Devices.DeviceManager.MyReceiptPrinter);
                        }
                    }

                    Func_CashDrawer_KickOut(true, "Paid Out");
                }
                else
                {
                    MsgForm.ShowPopup(RRHelper.GetText(rr) ?? "Paid Out failure!", true, true);
                }

                return rr;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MainHelper));
                return new RR(ex);
            }
        }

        public static StandardUtilities.RR Func_PaidInOut_Reprint(string typeArg1 = null, bool isLastEod = false)
        {
            // Picks an EOD, then a cashup log from that EOD, and prints it marked as a reprint;
            // returns null on success and on cancel.
            try
            {
                bool allow;
                Users loggedUser;
                if ((allow = CheckLevel("secpro_paidinout", "Paid In/Out Reprint", out loggedUser, true, true, true)) == false)
                {
                    return null;
                }

                // typeArg1 is parsed into a nullable log type with null as the fallback, and the
                // result is passed to the log list as its type filter.
                CashupLogs.CashupLogType? logType = StandardUtilities.EnumHelper.ToEnumNullable<CashupLogs.CashupLogType>(typeArg1, null);
                Eods eod = null;

                if (isLastEod)
                {
                    eod = Eods.GetLast(null, Eods.EodType.EOD); // MUST EodType.EOD because only those Eods can have their cashups
                    if (eod == null)
                    {
                        GuiVars.SetActiveStatus("No last EOD found!", true);
                        return null;
                    }
                }
                else
                {
                    // Lets the user pick any EOD from a popup list; closing the popup yields null.
                    eod =
                        EntityPopup<Eods>.Popup("SELECT EOD for Paid In/Out Reprint",
                        new ePOS.GUI.AdminPanels.ReportsMgmtUC.EodsUC(), null, false, false, true, false, true, false, false, null, true, null, true, false) as Eods;
                }

                if (eod == null)
                {
                    return null;
                }

                // Collects the cashups that belong to the chosen EOD; if there are none, nothing
                // can be listed.
                var cupsList = Cashups.ListByStatuses(null, null, eod);
                if (LinqHelper.IsNOE(cupsList))
                {
                    GuiVars.SetActiveStatus(string.Format("No cashups found for EOD #{0}!", eod.nr), true);
                    return null;
                }

                // The log picker is limited to the EOD's cashups and to the optional log type.
                var res = EntityPopup<CashupLogs>.Popup(null,
                    new ePOS.GUI.AdminPanels.ReportsMgmtUC.CashupLogsUC() { searchCashupList = cupsList, searchLogType = logType },
                    null, false, false, true, false, true, false, false, null, true, "&CLOSE", true, false)

                    as CashupLogs;

                if (res == null)
                {
                    return null;
                }

                // The third argument marks this print as a reprint.
                PrintLoop_PaidInOutFloat(res, Devices.DeviceManager.MyReceiptPrinter, true);

                // Returns null even after printing, so a caller cannot tell a finished reprint
                // from a cancel.
                return null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MainHelper));
                return new RR(ex);
            }
        }

        public static bool CanSessionBeTerminated_RAW(Sessions activeSession)
        {
            // Returns true only when all four steps pass: the session is inactive and can be
            // ended, the user confirms, the permission check passes and ForceClose succeeds.
            try
            {
                if (activeSession != null)
                {
                    // The current terminal number and session are passed in so the check is made
                    // relative to this POS.
                    if (activeSession.IsInactiveAndCanBeTerminated(DbVars.CRNR, DbVars.session))
                    {
                        if (YesNoForm.ShowPopup(string.Format("Do you want to terminate inactive user session: {0} (POS #{1})?", activeSession.UserName, activeSession.CRNR)) == true)
                        {
                            Users loggedUser;
                            if (CheckLevel("secpro_terminateusersession", string.Format("Terminate inactive user session: {0} (POS #{1})?", activeSession.UserName, activeSession.CRNR), out loggedUser, true, true, true) == false)
                            {
                                return false;
                            }

                            // If ForceClose fails, the method falls through and returns false
                            // without showing a message.
                            if (Sessions.ForceClose(null, activeSession))
                            {
                                GuiVars.SetActiveStatus("Inactive user session has been terminated. Please try logging in again...");
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(MainHelper));
                // Errors are logged and count as not terminated.
                return false;
            }
        }

        public static async Task<StandardDataDb.LoyaltyBoxService.SaleResponse> CaptureSale(Receipts receipt)
        {
            // Filled by the worker task inside the Shown handler; the method returns it after the
            // dialog closes.
            StandardDataDb.LoyaltyBoxService.SaleResponse apiResp = null;

            using (var pform = new GUIs.Common.All.ProgressForm())
            {
                // The work starts only once the dialog is shown, so the progress text appears
                // before the slow call begins.
                pform.Shown += async (a, b) =>
                {
                    pform.SetProgress($"Sending Loyalty Box purchase {receipt.Number}...", 1);

                    // The service call runs on a thread-pool thread; the await then resumes on the
                    // UI thread for the progress updates and Close.
                    await Task.Run(() =>
                    {
                        apiResp = DataDb.Api.ApiLoyaltyBox.CaptureSale(receipt.lb_foundbyvalue, receipt);
                    });

                    // set preferCompakt to true in serialisazion - prevents null parent record in back office to crash
                    var orderOut = new OutOrders(Receipts.ReceiptOrginType.LoyaltyBox, OutOrders.OutOrderStatus.Finished, receipt, StandardUtilities.XmlHelper.SerializeToXml(apiResp, compressStringGZipInBase64: true), "GZIP_XML", rawIdObj: StandardDataDb.LoyaltyBoxService.LoyaltyBoxHelper.GetTransactionId(apiResp?.identification, receipt), isExStatusError: StandardDataDb.LoyaltyBoxService.LoyaltyBoxHelper.IsError(apiResp)).SetResponseName("Submit");
                    // The response is saved as a finished outbound order before the receipt is
                    // linked to it; a null response is still saved, because the ID lookup uses ?.
                    // on it.
                    orderOut.Save();

                    pform.SetProgress($"Saving Loyalty Box purchase {receipt.Number} result...", 2);
                    // Records the submitted sale against the receipt, using the order that was
                    // just saved.
                    StandardDataDb.Provider.DbLoyaltyBox.SetSubmitSale(null, receipt, orderOut);

                    // Closing the form ends ShowDialog, which lets the method continue to its
                    // return.
                    pform.Close();
                };

                // ShowDialog blocks until the handler calls Close or the user closes the window.
                pform.ShowDialog();
            }

            // This is null if the window was closed before the service call finished.
            return apiResp;
        }

        public static async Task<StandardDataDb.LoyaltyBoxService.LineItemRedemptionResponse> GetDiscounts(Receipts receipt)
        {
            // Asks the service what discounts are available without committing them, and saves
            // nothing locally.
            StandardDataDb.LoyaltyBoxService.LineItemRedemptionResponse apiResp = null;

            using (var pform = new GUIs.Common.All.ProgressForm())
            {
                pform.Shown += async (a, b) =>
                {
                    pform.SetProgress($"Asking Loyalty Box for discounts available...");

                    await Task.Run(() =>
                    {
                        // commitTransaction false makes this a query; ApplyDiscounts repeats the
                        // same call with true to commit.
                        apiResp = DataDb.Api.ApiLoyaltyBox.RedeemDiscount(receipt.lb_foundbyvalue, receipt, commitTransaction: false);
                    });

                    // This is the only close call; if the service call throws, the dialog stays
                    // open until the user closes it.
                    pform.Close();
                };

                pform.ShowDialog();
            }

            return apiResp;
        }

        public static async Task<RR> ApplyDiscounts(Receipts receipt, decimal? discountAmount)
        {
            // Commits the redemption with the service, saves the response as a Redeem order, then
            // applies the discount to the receipt.
            StandardDataDb.LoyaltyBoxService.LineItemRedemptionResponse apiResp = null;

            using (var pform = new GUIs.Common.All.ProgressForm())
            {
                pform.Shown += async (a, b) =>
                {
                    pform.SetProgress($"Applying Loyalty Box discount {discountAmount}...");

                    await Task.Run(() =>
                    {
                        // With commitTransaction true, the service call commits the redemption,
                        // unlike the query in GetDiscounts.
                        apiResp = DataDb.Api.ApiLoyaltyBox.RedeemDiscount(receipt.lb_foundbyvalue, receipt, commitTransaction: true);
                    });

                    pform.Close();
                };

                pform.ShowDialog();
            }

            if (apiResp == null)
            {
                return null; // Close (X) was clicked
            }

            // The discount lines and prices come from the service response; discountAmount only
            // labels the progress text. The response is stored as the receipt's redeem order.
            var orderOut = new OutOrders(Receipts.ReceiptOrginType.LoyaltyBox, OutOrders.OutOrderStatus.Finished, receipt, StandardUtilities.XmlHelper.SerializeToXml(apiResp, compressStringGZipInBase64: true), "GZIP_XML", rawIdObj: StandardDataDb.LoyaltyBoxService.LoyaltyBoxHelper.GetTransactionId(apiResp?.identification, receipt), isExStatusError: StandardDataDb.LoyaltyBoxService.LoyaltyBoxHelper.IsError(apiResp)).SetResponseName("Redeem");
            orderOut.Save();
            // The result comes from applying the response's discount lines to the receipt and
            // linking the saved order; it is passed back to the caller unchanged.
            RR rr = StandardDataDb.Provider.DbLoyaltyBox.ApplyDiscount(null, receipt, orderOut, apiResp);

            return rr;
        }
    }
}
