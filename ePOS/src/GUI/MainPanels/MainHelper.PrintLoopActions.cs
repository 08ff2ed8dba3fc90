/*
 * Turns business records (receipts, customer and loyalty balances, drawer logs, void and change
 * slips, clock-ins, out-payments) into printer text and sends them to the receipt printer,
 * retrying while the user agrees. When no printer is given, a preview popup is shown instead if
 * virtual printing or debug mode is on. The same class also switches the main panel (admin, KDS,
 * ODS, restaurant) behind permission checks, and runs receipt invoice and copy actions. It also
 * parses and dispatches function commands from text, and updates the basket highlighting when
 * split modes change. Every public action catches its own exceptions and reports them through the
 * Ex extension instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

using Krypton.Toolkit;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.LoyaltyBoxService;
using StandardDataDb.Provider;
using StandardDataDb.Translate;
using GUIs;
using GUIs.Common.All;
using GUIs.Common.Order;
using GUIs.Common.Popup;
using GUIs.Manager;
using GUIs.Raw;
using Devices;
using Devices.Type;
using ePOS.GUI.Forms;
using StandardPure;
using StandardUtilities;
using ReportDb.ReportsUI;
using ePOS.GUI.AdminPanels.ReportsMgmtUC;
using ePOS.GUI.AdminPanels;

namespace ePOS.GUI.MainPanels
{
    internal partial class MainHelper
    {
        #region static function : prints

        #region business classes

        /// <summary>Main print Loop for business classes</summary>
        public static bool PrintLoop_Receipt(Receipts receipt, Printer receiptPrinter, Printer invoicePrinter = null)
        {
            try
            {
                // Report ui instead
                if (invoicePrinter != null)
                {
                    // When an invoice printer is passed, the invoice is shown as a report preview
                    // and the printer object itself is never used; this branch runs before the
                    // receipt-printer check, so it wins even when receiptPrinter is also set.
                    ReportPreviewForm.Popup(
                        ReportDb.ReportsUI.BaseReportUIHelper.CreateInvoiceReportUI(receipt));
                    return true;
                }

                // With no receipt printer the method returns true only when a preview can stand in
                // for the printout (virtual printer setting or debug build); otherwise false tells
                // the caller nothing was printed.
                if (receiptPrinter == null)
                {
                    if (AppSetts.VirtualPrinterEnabled || DebugHelper.IsDebug)
                    {
                        var formMain = GuiVars.FormMain;
                        if (formMain != null)
                        {
                            // The preview is queued onto the main form's UI thread, so this method
                            // may be called from a background thread; with no main form the
                            // preview is skipped but true is still returned.
                            CtrlHelper.SafeBeginInvokeIfRequired(formMain, new MethodInvoker(() => ReceiptPreviewForm.ShowPopup(receipt)), true);
                        }
                        return true;
                    }
                    return false;
                }

                // Because && binds tighter than ||, the logo prints for an Invoice when the
                // guest-check logo setting is on, or for a SalesReceipt or Invoice when the
                // sales-receipt logo setting is on. Example: an Invoice with the guest-check
                // setting off but the sales-receipt setting on still gets the logo.
                var withlogotype = receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.Invoice && AppSetts.GuestCheck_Logotype_Enabled ||
                                  (receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.SalesReceipt || receipt.Ex_ReceiptPrintTypeEnum == Receipts.ReceiptPrintType.Invoice) && AppSetts.SalesReceipt_Logotype_Enabled;
                bool retValue = false;
                bool loop = false;

                // The text is rebuilt on each pass using the printer's SupportedLType, so the
                // layout matches the target device. The loop repeats only while the print failed
                // and the user answered yes; a first-time success leaves loop false and exits at
                // once.
                do
                {
                    retValue = receiptPrinter.PrintOut(
                        data: Print2String.Receipt2String(receipt, receiptPrinter.SupportedLType),
                        printLogo: withlogotype);

                    if (!retValue)
                    {
                        // Only an explicit true from the Yes/No popup continues the loop; false or
                        // null (dialog dismissed) ends it.
                        loop = YesNoForm.ShowPopup(
                            text: receipt.Ex_ReceiptPrintTypeEnum.ToString().SpaceULcase() + " #" + receipt.Number + " printing error for '" + receiptPrinter.devname + "'\nDo you want to try again?") == true;
                    }
                } while (!retValue & loop);

                // True is returned once the loop ends, so false from this method comes only from
                // the missing-printer case or from an exception.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from formatting, printing or the popup is logged through Ex and
                // reported as false.
                ex.Ex(typeof(MainHelper));
                return false;
            }
        }


        /// <summary>Main print Loop for business classes - CustomerBalance</summary>
        public static bool PrintLoop_BalanceReceipt(Customers customer, Printer receiptPrinter)
        {
            try
            {
                if (receiptPrinter == null)
                {
                    if (AppSetts.VirtualPrinterEnabled || DebugHelper.IsDebug)
                    {
                        // The preview uses LType.NONE because there is no device whose
                        // SupportedLType could be asked.
                        ReceiptPreviewForm.ShowPopup("Customer Balance", Print2String.Receipt2String_CustomerBalance(customer, LType.NONE));
                        return true;
                    }
                    return false;
                }

                // The logo flag comes from a cached setting with a default of true when the key is
                // absent; the same key is also read by the loyalty-box balance slip.
                bool withlogotype = AppSetts.GetCachedBool("balanceslip_printlogotype1", true);
                bool retValue = false;
                bool loop = false;

                do
                {
                    // Same retry pattern as the receipt loop: print, and on failure ask the user
                    // whether to try again.
                    retValue = receiptPrinter.PrintOut(Print2String.Receipt2String_CustomerBalance(customer, receiptPrinter.SupportedLType), withlogotype);
                    if (!retValue)
                    {
                        loop = YesNoForm.ShowPopup("Customer Balance printing error for " + receiptPrinter.devname + "\nDo you want to try again?") == true;
                    }
                } while (!retValue & loop);

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return false;
            }
        }

        
        /// <summary>Main print Loop for loyalty box sale response</summary>
        public static bool PrintLoop_LoyaltyBox_BalanceReceipt(SaleResponse lbSaleResp, Printer receiptPrinter)
        {
            try
            {
                if (receiptPrinter == null)
                {
                    if (AppSetts.VirtualPrinterEnabled || DebugHelper.IsDebug)
                    {
                        // Preview text is built from the sale response alone; nothing is read back
                        // from the loyalty service here.
                        ReceiptPreviewForm.ShowPopup("Loyalty Box Balance", Print2String.Receipt2String_LoyaltyBoxBalance(lbSaleResp, LType.NONE));
                        return true;
                    }
                    return false;
                }

                // Shares the customer-balance slip's logo setting.
                bool withlogotype = AppSetts.GetCachedBool("balanceslip_printlogotype1", true);
                bool retValue = false;
                bool loop = false;

                do
                {
                    retValue = receiptPrinter.PrintOut(Print2String.Receipt2String_LoyaltyBoxBalance(lbSaleResp, receiptPrinter.SupportedLType), withlogotype);
                    if (!retValue)
                    {
                        loop = YesNoForm.ShowPopup("Loyalty Box Balance printing error for " + receiptPrinter.devname + "\nDo you want to try again?") == true;
                    }
                } while (!retValue & loop);

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return false;
            }
        }


        /// <summary>Main print Loop for Paid In/Out/Float logs</summary>
        public static bool PrintLoop_PaidInOutFloat(CashupLogs cashupLog, Printer receiptPrinter, bool isRePrint = false)
        {
            try
            {
                if (receiptPrinter == null)
                {
                    if (AppSetts.VirtualPrinterEnabled || DebugHelper.IsDebug)
                    {
                        // isRePrint is passed to both the preview and the printed text, so a
                        // reprint renders the same way on screen and on paper.
                        ReceiptPreviewForm.ShowPopup("Drawer Slip", Print2String.Receipt2String_PaidInOutFloat(cashupLog, LType.NONE, isRePrint));
                        return true;
                    }
                    return false;
                }

                // The drawer slip has its own logo setting, defaulting to true.
                bool withlogotype = AppSetts.GetCachedBool("paidinoutfloatslip_printlogotype1", true);
                bool retValue = false;
                bool loop = false;

                do
                {
                    retValue = receiptPrinter.PrintOut(Print2String.Receipt2String_PaidInOutFloat(cashupLog, receiptPrinter.SupportedLType, isRePrint), withlogotype);
                    if (!retValue)
                    {
                        loop = YesNoForm.ShowPopup("Drawer Slip printing error for " + receiptPrinter.devname + "\nDo you want to try again?") == true;
                    }
                } while (!retValue & loop);

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return false;
            }
        }


        /// <summary>Main print Loop for receipt voids</summary>
        static bool PrintLoop_ReceiptVoidSlip(Receipts receipt, List<RItems> ritemsToPrint, DateTime printedUTC, Printer receiptPrinter)
        {
            try
            {
                if (receiptPrinter == null)
                {
                    if (AppSetts.VirtualPrinterEnabled || DebugHelper.IsDebug)
                    {
                        // The items list and printed time are handed to the formatter unchanged;
                        // which lines appear on the slip is decided by the caller.
                        ReceiptPreviewForm.ShowPopup("Receipt Void Slip", Print2String.Receipt2String_VoidSlip(receipt, ritemsToPrint, printedUTC, LType.NONE));
                        return true;
                    }
                    return false;
                }

                // Unlike most slips here, void slips default to no logo when the setting is
                // missing.
                bool withlogotype = AppSetts.GetCachedBool("voidslip_printlogotype1", false);
                bool retValue = false;
                bool loop = false;

                do
                {
                    retValue = receiptPrinter.PrintOut(Print2String.Receipt2String_VoidSlip(receipt, ritemsToPrint, printedUTC, receiptPrinter.SupportedLType), withlogotype);
                    if (!retValue)
                    {
                        loop = YesNoForm.ShowPopup("Receipt Void Slip printing error for " + receiptPrinter.devname + "\nDo you want to try again?") == true;
                    }
                } while (!retValue & loop);

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return false;
            }
        }


        /// <summary>Main print Loop for receipt changes</summary>
        static bool PrintLoop_ReceiptChangeSlip(Receipts receipt, List<RItems> ritemsToPrint, DateTime printedUTC, Printer receiptPrinter)
        {
            try
            {
                if (receiptPrinter == null)
                {
                    if (AppSetts.VirtualPrinterEnabled || DebugHelper.IsDebug)
                    {
                        // Mirrors the void slip path but uses the change-slip formatter and title.
                        ReceiptPreviewForm.ShowPopup("Receipt Change Slip", Print2String.Receipt2String_ChangeSlip(receipt, ritemsToPrint, printedUTC, LType.NONE));
                        return true;
                    }
                    return false;
                }

                // Change slips also default to no logo.
                bool withlogotype = AppSetts.GetCachedBool("changeslip_printlogotype1", false);
                bool retValue = false;
                bool loop = false;

                do
                {
                    retValue = receiptPrinter.PrintOut(Print2String.Receipt2String_ChangeSlip(receipt, ritemsToPrint, printedUTC, receiptPrinter.SupportedLType), withlogotype);
                    if (!retValue)
                    {
                        loop = YesNoForm.ShowPopup("Receipt Change Slip printing error for " + receiptPrinter.devname + "\nDo you want to try again?") == true;
                    }
                } while (!retValue & loop);

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return false;
            }
        }


        /// <summary>Main print Loop for clockin out</summary>
        public static bool PrintLoop_ClockInOut(bool isClockOut, Clockins clockin, Printer receiptPrinter)
        {
            try
            {
                // The label is computed once and reused in the preview title and in the retry
                // prompt.
                string stringIsClockOut = isClockOut ? "Clock Out" : "Clock In";

                if (receiptPrinter == null)
                {
                    if (AppSetts.VirtualPrinterEnabled || DebugHelper.IsDebug)
                    {
                        ReceiptPreviewForm.ShowPopup(stringIsClockOut + " Slip", Print2String.ClockInOut2String(isClockOut, clockin, true, LType.NONE));
                        return true;
                    }
                    return false;
                }

                bool withlogotype = AppSetts.GetCachedBool("clockinslip_printlogotype1", true);
                bool retValue = false;
                bool loop = false;

                do
                {
                    retValue = receiptPrinter.PrintOut(Print2String.ClockInOut2String(isClockOut, clockin, true, receiptPrinter.SupportedLType), withlogotype);
                    if (!retValue)
                    {
                        loop = YesNoForm.ShowPopup(stringIsClockOut + " Slip printing error for " + receiptPrinter.devname + "\nDo you want to try again?") == true;
                    }
                } while (!retValue & loop);

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return false;
            }
        }


        /// <summary>Main print Loop for outpayment</summary>
        public static bool PrintLoop_OutPayment(OutPayments outPayment, Printer receiptPrinter)
        {
            try
            {
                if (receiptPrinter == null)
                {
                    if (AppSetts.VirtualPrinterEnabled || DebugHelper.IsDebug)
                    {
                        // The title is built from the payment's type enum, so the popup reads like
                        // "<type> Payment".
                        ReceiptPreviewForm.ShowPopup(outPayment.typeEnum + " Payment", Print2String.OutPayment2String(outPayment, true, LType.NONE));
                        return true;
                    }
                    return false;
                }

                // Out-payment slips never print a logo; there is no setting for it.
                bool withlogotype = false;
                bool retValue = false;
                bool loop = false;

                do
                {
                    retValue = receiptPrinter.PrintOut(Print2String.OutPayment2String(outPayment, true, receiptPrinter.SupportedLType), withlogotype);
                    if (!retValue)
                    {
                        loop = YesNoForm.ShowPopup(outPayment.typeEnum + " Payment printing error for " + receiptPrinter.devname + "\nDo you want to try again?") == true;
                    }
                } while (!retValue & loop);

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return false;
            }
        }
        #endregion
        #endregion

        #region static function : Main UC & Button actions

        #region Main UC actions

        /// <summary>Go to Admin Uc (new solution)</summary>
        public static bool Func_GoTo_Admin(bool logoutWhenNoPermission = false)
        {
            try
            {
                // CheckLevel both checks the back-office permission and returns the user who
                // passed it, which is then written to the security log.
                if (CheckLevel("secpro_backoffice", null, out Users userLookup) == false)
                {
                    if (logoutWhenNoPermission)
                    {
                        // The optional logout ends the session when access is refused.
                        DbLogin.Logout(null);
                    }
                    return false;
                }

                // log
                new SecLogs(FnNumbers.GoTo_Admin, DbVars.session, DbVars.CurrentClockin, null, userLookup).Save(null);

                // The log entry is saved before the panel is activated, so an access is logged
                // even if activation then fails; the method's result is the activation result.
                return GuiVars.FormMain.ActivateMain(FormMain.me.ucAdmin);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return false;
            }
        }


        /// <summary>Go to KDS Uc</summary>
        public static void Func_GoTo_KDS()
        {
            try
            {
                // KDS and ODS are guarded by the same permission key and differ only in the label
                // shown to the user.
                if (CheckLevel("secpro_enter_kds", "Enter KDS", out _) == false)
                {
                    return;
                }

                // The welcome panel is set before activation so that later returns to the welcome
                // screen land on the KDS.
                GuiVars.WelcomeMainPanel = FormMain.me.ucKds;
                GuiVars.FormMain.ActivateMain(FormMain.me.ucKds);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
        }


        /// <summary>Go to ODS Uc</summary>
        public static void Func_GoTo_ODS()
        {
            try
            {
                if (CheckLevel("secpro_enter_kds", "Enter ODS", out _) == false)
                {
                    return;
                }

                GuiVars.WelcomeMainPanel = FormMain.me.ucOds;
                GuiVars.FormMain.ActivateMain(FormMain.me.ucOds);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
        }


        /// <summary>Go to Restaurant Uc</summary>
        public static void Func_GoTo_Restaurant()
        {
            try
            {
                // No permission check is made for the restaurant panel.
                GuiVars.WelcomeMainPanel = FormMain.me.ucRestaurant;
                GuiVars.FormMain.ActivateMain(FormMain.me.ucRestaurant);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
        }
        #endregion

        #region Business actions shortcuts

        /// <summary>Popup message</summary>
        public static void Func_Misc()
        {
            try
            {
                // The dialog is shown modally and disposed by the helper; its result properties
                // are read only after it has closed.
                var popupForm = new MiscForm().Reload();
                GUIsHelper.ShowDialogFormMainAndDispose(popupForm);

                // call last entry's function if needed
                var fb = popupForm.ResultFnButton;
                // A follow-up function runs only when the dialog reports success and a function
                // button was chosen.
                if (popupForm.ResultSuccess && fb != null)
                {
                    FnNumbers? fn = fb.FunctionNumber;
                    var arg1 = fb.FunctionArg1;
                    var arg2 = fb.FunctionArg2;
                    var arg3 = fb.FunctionArg3;
                    var yesno = fb.FunctionYesOrNo;

                    // Buttons without a function number do nothing, and nothing is dispatched when
                    // no main panel is current.
                    if (fn.HasValue)
                        GuiVars.CurrentMainPanel?.CallFunction(fb, fn.Value, arg1, arg2, arg3, yesno);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
        }


        /// <summary>Print out invoice for a finished purchase. Can limit by pricelevel</summary>
        public static void Func_Receipt_Invoice(Receipts receiptToInvoice = null, string modeStr = null, string priceLevelIdStr = null)
        {
            try
            {
                // The mode match is case-insensitive, so "Last" and "LAST" also select the most
                // recent finished purchase.
                var isLast = modeStr?.ToLower() == "last";
                // A null or unparsable price level id yields a null price level, which is passed
                // on as the search or lookup filter.
                var PriceLevelGuid = Guid.TryParse(priceLevelIdStr, out Guid guid) ? PriceLevels.Get(null, guid) : null;

                if (isLast)
                {
                    var lastId = Receipts.GetLastFinishedPurchaseReceiptId(null, receiptPriceLevel: PriceLevelGuid);
                    // A default id means no matching receipt was found; otherwise the receipt is
                    // loaded fresh by id.
                    receiptToInvoice = lastId != default ? Receipts.Get(null, lastId, "*") : null;

                    if (receiptToInvoice == null)
                    {
                        GuiVars.SetActiveStatus("Unable to get the last finished purchase", true);
                        return;
                    }
                }

                // With no receipt given and not in "last" mode, the user picks one from a list
                // limited to finished receipts, with its copy, invoice and kitchen-resend buttons
                // hidden.
                if (receiptToInvoice == null)
                {
                    var uc = new ReceiptsUC
                    {
                        searchPriceLevel = PriceLevelGuid,
                        initFinishedOnly = true,
                        initReceiptCopyBtnVisible = false,
                        initPrintInvoiceBtnVisible = false,
                        initKitchenReSendBtnVisible = false
                    };

                    // A cancelled popup returns null, which ends the action without a message.
                    receiptToInvoice = EntityPopup<Receipts>.Popup(null, uc, null, false, true, true, false, true, false, false, null, true, null, true, false)
                        as Receipts;

                    if (receiptToInvoice == null)
                    {
                        return;
                    }

                    // important - reload receipt again
                    receiptToInvoice = Receipts
                        .Get(null, receiptToInvoice.id, "*");

                    if (receiptToInvoice == null)
                    {
                        return;
                    }

                }

                // The invoice is shown as a report preview rather than sent to the receipt
                // printer.
                ReportPreviewForm.Popup(
                    ReportDb.ReportsUI.BaseReportUIHelper.CreateInvoiceReportUI(receiptToInvoice));

            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
        }


        /// <summary>Copy a finished receipt. Can limit by pricelevel</summary>
        public static void Func_Receipt_Copy(Receipts receiptToCopy = null, string modeStr = null, string priceLevelIdStr = null)
        {
            // The copy permission is checked before any receipt lookup, and the user it returns is
            // recorded as the one performing the copy.
            try
            {
                // #1 check the user
                if (CheckLevel("secpro_printreceiptcopy", null, out Users userLookup) == false)
                {
                    return;
                }


                // Receipt selection follows the same rules as the invoice action: "last" mode, the
                // price-level filter, the picker popup and the reload by id.
                var isLast = modeStr?.ToLower() == "last";
                var PriceLevelGuid = Guid.TryParse(priceLevelIdStr, out Guid guid) ? PriceLevels.Get(null, guid) : null;

                if (isLast)
                {
                    var lastId = Receipts.GetLastFinishedPurchaseReceiptId(null, receiptPriceLevel: PriceLevelGuid);
                    receiptToCopy = lastId != default ? Receipts.Get(null, lastId, "*") : null;

                    if (receiptToCopy == null)
                    {
                        GuiVars.SetActiveStatus("Unable to get the last finished purchase", true);
                        return;
                    }
                }

                if (receiptToCopy == null)
                {
                    var uc = new ReceiptsUC
                    {
                        searchPriceLevel = PriceLevelGuid,
                        initFinishedOnly = true,
                        initReceiptCopyBtnVisible = false,
                        initPrintInvoiceBtnVisible = false,
                        initKitchenReSendBtnVisible = false
                    };

                    receiptToCopy = EntityPopup<Receipts>.Popup(null, uc, null, false, true, true, false, true, false, false, null, true, null, true, false)
                        as Receipts;

                    if (receiptToCopy == null)
                    {
                        return;
                    }

                    // important - reload receipt again
                    receiptToCopy = Receipts.Get(null, receiptToCopy.id, "*");
                    if (receiptToCopy == null)
                    {
                        return;
                    }
                }

                // The copy timestamp comes from the database clock in UTC, not from the local
                // machine clock.
                var rr = PerformReceiptCopy(receiptToCopy, ClockHelper.ClockSqlUTC, userLookup);
                // PerformReceiptCopy signals success with a null result, so only a non-null
                // failure reaches the status message.
                if (rr.IsNotOk())
                {
                    // The status line always names the receipt number and appends the error text
                    // on a new paragraph when there is any.
                    GuiVars.SetActiveStatus("Error - unable to copy receipt " + receiptToCopy.Number + (rr.GetText().IsNotNOE() ? "\n\n" + rr.GetText() : null), true);
                    return;
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
        }

        /// <summary>
        /// Prints a finished receipt again as a sales receipt and records the copy in the database.
        /// It returns null on success or an RR error for an unset receipt, an unfinished receipt, a
        /// print failure, a failed update or an exception.
        /// </summary>
        public static RR PerformReceiptCopy(Receipts receipt, DateTime copiedUTC, Users exeUser)
        {
            try
            {
                // #1 check the order & params
                if (receipt == null)
                {
                    return new RR("Order is not set!", true);
                }

                // Only finished receipts can be copied.
                if (receipt.IsFinishedStatus == false)
                {
                    return new RR("Order is not finished", true);
                }


                // #2 print the bill out
                receipt.SetExPrint(Receipts.ReceiptPrintType.SalesReceipt, copiedUTC, true, null);
                // The receipt printer comes from the device manager and no invoice printer is
                // passed, so the report-preview branch of the print loop never runs here.
                if (PrintLoop_Receipt(receipt, DeviceManager.MyReceiptPrinter))
                {
                    // save
                    var updated = Receipts.ReceiptCopy(null, receipt, copiedUTC, true, exeUser);
                    // The copy is saved only after the print loop reports success.
                    if (updated == false)
                    {
                        return new RR("Database error - cannot update receipt #" + receipt.Number, true);
                    }
                }
                else //PRINTERROR
                {
                    return new RR("Printing error", true);
                }

                // Null is the success value expected by callers such as Func_Receipt_Copy.
                return null;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return new RR(ex);
            }
        }


        /// <summary>Function from text</summary>
        /// <returns>Returns true if it is a function</returns>
        public static bool Func_FunctionFromText(string cmdText, bool canignorePrefixSuffix)
        {
            try
            {
                // Null or empty text is not a command.
                if (string.IsNullOrEmpty(cmdText))
                {
                    return false;
                }

                // Named form: "%%Name;arg1;arg2;arg3;yesno%%". The text is split on ';', and the
                // function name is the first segment with '%' characters trimmed from its ends.
                if (cmdText.StartsWith("%%") && cmdText.EndsWith("%%"))
                {
                    var cmdtextTranslate = cmdText.Split(';');
                    if (cmdtextTranslate.Length > 0)
                    {
                        // The name is parsed case-insensitively; a name that is not a FnNumbers
                        // member makes Enum.Parse throw, which is caught below, so the method
                        // returns false.
                        var fn = (FnNumbers)Enum.Parse(typeof(FnNumbers), cmdtextTranslate[0].Trim(new[] { '%' }), ignoreCase: true);
                        var arg1 = cmdtextTranslate.Length > 1 ? cmdtextTranslate[1] : null;
                        var arg2 = cmdtextTranslate.Length > 2 ? cmdtextTranslate[2] : null;
                        var arg3 = cmdtextTranslate.Length > 3 ? cmdtextTranslate[3] : null;
                        // The yes/no flag is set only when a fifth segment exists and equals "1".
                        var yesno = cmdtextTranslate.Length > 4 && cmdtextTranslate[4] == "1";

                        // Dispatch goes to the current main panel without a source button; true is
                        // returned even when no panel is current.
                        GuiVars.CurrentMainPanel?.CallFunction(null, fn, arg1, arg2, arg3, yesno);
                        return true;
                    }
                }
                else
                {
                    // The numeric form is "%nr;a1;a2;a3;yesno%", where yesno is empty or "1". With
                    // canignorePrefixSuffix false the '%' delimiters are required; with true they are
                    // optional. For example, "12;a;b;;1" matches only in the second case.
                    var regex = System.Text.RegularExpressions.Regex.Match(cmdText,
                        !canignorePrefixSuffix
                        ? "^%(?<fnnr>[1234567890]+);(?<arg1>.*);(?<arg2>.*);(?<arg3>.*);(?<yesno>1?)%$"
                        : "^%?(?<fnnr>[1234567890]+);(?<arg1>.*);(?<arg2>.*);(?<arg3>.*);(?<yesno>1?)%?$");

                    // The groups are greedy, so extra semicolons end up in arg1. Example:
                    // "%5;a;b;c;d;1%" gives arg1 "a;b", arg2 "c", arg3 "d" and yesno "1".
                    if (regex.Success)
                    {
                        // The digits are cast straight to FnNumbers without checking that the
                        // value is defined; a run of digits too long for int makes int.Parse
                        // throw, and the method returns false.
                        var fn = (FnNumbers)int.Parse(regex.Groups["fnnr"].Value);
                        // A command that names this function itself is reported as handled but is
                        // not dispatched.
                        if (fn == FnNumbers.Function_FromText)
                        {
                            return true;
                        }

                        var arg1 = regex.Groups["arg1"].Value;
                        var arg2 = regex.Groups["arg2"].Value;
                        var arg3 = regex.Groups["arg3"].Value;
                        // In this form unused arguments are empty strings, whereas the named form
                        // passes null for missing ones.
                        var yesno = regex.Groups["yesno"].Value == "1";

                        GuiVars.CurrentMainPanel?.CallFunction(null, fn, arg1, arg2, arg3, yesno);
                        return true;
                    }
                }

            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }

            // Reached when the text matches neither form or an exception was caught.
            return false;
        }
        #endregion

        #region Split splits related actions

        /// <summary>Generic select flag change</summary>
        public static void Func_Flag_Split_Select(MainUserControl uc)
        {
            try
            {
                // Without split lines or a current basket line nothing is highlighted, but the
                // finally block still raises the mode change.
                if (uc.CurrentSplitLines == null)
                {
                    return;
                }

                if (uc.CurrentSplitLines.CurrentBasketLine == null)
                {
                    return;
                }

                // Entering select mode selects the first basket row. Leaving it clears highlights
                // only when combine mode is also off, so combine's highlight-all is kept.
                if (uc.IsSelectMode)
                {
                    uc.CurrentSplitLines.CurrentBasketLine.BasketCtrl.Dgv.SelectFirstRow();
                }
                else if (!uc.IsCombineMode)
                {
                    uc.CurrentSplitLines.CurrentBasketLine.BasketCtrl.HighlightNone();
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
            finally
            {
                // OnSplitModeChanged runs on every exit path, including the early returns and
                // caught exceptions, so listeners always see the mode change.
                uc.OnSplitModeChanged(null, null);
            }
        }


        /// <summary>Generic combine flag change</summary>
        public static void Func_Flag_Split_Combine(MainUserControl uc)
        {
            try
            {
                if (uc.CurrentSplitLines == null)
                {
                    return;
                }

                if (uc.CurrentSplitLines.CurrentBasketLine == null)
                {
                    return;
                }

                // Combine mode highlights every row. Turning it off clears highlights only when
                // select mode is not active.
                if (uc.IsCombineMode)
                {
                    uc.CurrentSplitLines.CurrentBasketLine.BasketCtrl.HighlightAll();
                }
                else if (!uc.IsSelectMode)
                {
                    uc.CurrentSplitLines.CurrentBasketLine.BasketCtrl.HighlightNone();
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
            finally
            {
                uc.OnSplitModeChanged(null, null);
            }
        }


        /// <summary>Generic split item</summary>
        public static void Func_Flag_Split_SplitItem(MainUserControl uc)
        {
            try
            {
                if (uc.CurrentSplitLines == null)
                {
                    return;
                }

                if (uc.CurrentSplitLines.CurrentBasketLine == null)
                {
                    return;
                }

                // Highlights are cleared when split-item mode is switched off; switching it on
                // leaves them as they are.
                if (!uc.IsSplitItemMode)
                {
                    uc.CurrentSplitLines.CurrentBasketLine.BasketCtrl.HighlightNone();
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
            finally
            {
                uc.OnSplitModeChanged(null, null);
            }
        }


        /// <summary>Generic unsplit item</summary>
        public static void Func_Flag_Split_UnsplitItem(MainUserControl uc)
        {
            try
            {
                if (uc.CurrentSplitLines == null)
                {
                    return;
                }

                if (uc.CurrentSplitLines.CurrentBasketLine == null)
                {
                    return;
                }

                // The opposite of split-item: highlights are cleared when unsplit mode is switched
                // on.
                if (uc.IsUnsplitItemMode)
                {
                    uc.CurrentSplitLines.CurrentBasketLine.BasketCtrl.HighlightNone();
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
            finally
            {
                // As in the other split handlers, the change is raised even when no basket line
                // exists.
                uc.OnSplitModeChanged(null, null);
            }
        }
        #endregion

        #endregion
    }
}
