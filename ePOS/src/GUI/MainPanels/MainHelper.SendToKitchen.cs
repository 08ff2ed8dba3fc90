/*
 * Sends the unsent kitchen work of a set of orders to device-group printers and records each
 * printed batch as a kitchen ticket. SendToKitchen may ask for bill tags and print sales receipts
 * for acknowledged online orders. Then, for each qualifying receipt, it handles voids, modifier
 * changes and new items in that order, each through SendToKitchen_Print_RAW once per device group.
 * Everything collected is stored in one database call, which the user may retry. The logout path
 * runs this send before leaving the panel, and PrintGuestCheck prints a single receipt and marks
 * it printed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GUIs.Common.Popup;
using GUIs.Manager;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardDataDb.Translate;
using StandardPure;
using StandardUtilities;
using Devices;
using Devices.Type;
using ePOS.GUI.Forms;

namespace ePOS.GUI.MainPanels
{
    partial class MainHelper
    {
        //###############################################################################################################

        public static bool SendToKitchen(IList<Receipts> receipts, List<Receipts> emptyReceiptsToDelete, bool promptForTag = true, bool reSendKitchen = false, bool printKichenReceipts = true, bool printOnlineSalesReceipts = false)
        {
            try
            {
                // A null or empty receipt list is reported as a failure, so callers get false
                // rather than a no-op success.
                if (receipts.IsNOE()) return false;

                // The connection is checked before any prompt or print; a non-null result from
                // CurrentCfgCheckConnection counts as no connection.
                if (!DbVars.CurrentCfgIsConnected || DbVars.CurrentCfgCheckConnection() != null) return false;

                if (promptForTag)
                {
                    // Tags are only asked for untagged purchase receipts whose price level asks at
                    // close. Receipts already queued for deletion are skipped, and the `!= true`
                    // comparison lets a null deletion list mean nothing is queued.
                    foreach (Receipts r in receipts.Where(r => r.IsPurchaseType && !r.IsRpChanged && r.descr == null && r.PriceLevelIsAskForTag_AtClose && emptyReceiptsToDelete?.Any(dr => dr.id == r.id) != true))
                    {
                        Func_Tag_Bill_Set(r, null, false);
                    }
                }

                // The connection is checked again after the tag step, so printing never starts if
                // it dropped in the meantime.
                if (!DbVars.CurrentCfgIsConnected) return false;

                // This one timestamp is shared by every slip, ticket and database update in this
                // call, so their times match.
                DateTime clockSql = ClockHelper.ClockSqlUTC;
                Dictionary<DevGroups, List<Printer>> devGroups = DeviceManager.MyDevGroups;
                Printer receiptPrinter = DeviceManager.MyReceiptPrinter;
                Printer invoicePrinter = DeviceManager.MyInvoicePrinter;
                CashRegisters cashRegister = DbVars.cashregister;

                if (printOnlineSalesReceipts)
                {
                    // Only online receipts with printed == null qualify, and SetPrinted runs only
                    // after a successful print. A failed print therefore leaves the receipt to be
                    // tried again on a later call.
                    foreach (Receipts r in receipts.Where(r => r.IsAnyOnlineOrginType && r.IsAcknowledgedOrginStatus && r.printed == null))
                    {
                        r.SetExPrint(Receipts.ReceiptPrintType.SalesReceipt, clockSql);
                        if (PrintLoop_Receipt(r, receiptPrinter, invoicePrinter))
                        {
                            DbOrder.SetPrinted(null, r, clockSql);
                        }
                    }
                }

                // With kitchen printing off the call succeeds here; online sales receipts have
                // already been handled.
                if (!printKichenReceipts) return true;

                // These lists gather items by kind for the single database call at the end. An
                // item enters them only if SendToKitchen_Print_RAW reported it printed.
                List<KTickets> kticketsToSave = new List<KTickets>();
                List<RItems> kticketsSentRItems = new List<RItems>();
                List<RItems> kticketsVoidedRItems = new List<RItems>();
                List<RItems> kticketsChangedRItems = new List<RItems>();
                bool printReceiptVoidSlipSetting = AppSetts.PrintReceiptVoidSlip;
                bool printReceiptVoidSlipForBsBp = AppSetts.PrintReceiptVoidSlipForBsBp;
                List<RItems> postVoidedRItems = new List<RItems>();
                List<RItems> postChangedRItems = new List<RItems>();

                // Without reSendKitchen only pending receipts qualify; with it, any unchanged
                // purchase receipt in kitchen print mode is sent again.
                foreach (Receipts r in receipts.Where(r => r.IsPurchaseType && !r.IsRpChanged && (reSendKitchen || r.IsPendingStatus) && r.PriceLevelIsPrintKitchenMode))
                {
                    // Only parent items are selected; their modifiers are attached under them when
                    // the tickets are built.
                    List<RItems> voidItems = r.ritems.Where(i => i.IsParent && i.IsReadyForKitchenVoidPrint()).ToList();
                    List<RItems> receiptVoidItems = r.ritems.Where(i => i.IsParent && i.IsReadyForReceiptVoidPrint(printReceiptVoidSlipForBsBp)).ToList();
                    // The SelectMany reads the list it adds to, but ToList copies the children
                    // first, so the list is not changed while it is being enumerated. Children are
                    // only taken from parents that qualified themselves.
                    receiptVoidItems.AddRange(receiptVoidItems.SelectMany(i => i.childritems).Where(c => c.IsReadyForReceiptVoidPrint(printReceiptVoidSlipForBsBp)).ToList());

                    if (voidItems.IsNotNOE())
                    {
                        // Each device group gets its own slip and ticket, in displayweight order.
                        // An article mapped to two groups appears on both.
                        foreach (DevGroups devGroup in devGroups.Keys.OrderBy(g => g.displayweight))
                        {
                            List<RItems> voids2DevGroup = voidItems.Where(i => i.article.article2devgroups.Any(d => d.devgroup.id == devGroup.id)).ToList();
                            if (voids2DevGroup.Count == 0) continue;

                            List<Printer> devGroupPrinters = devGroups[devGroup];
                            // Only the items that at least one printer accepted go into the ticket
                            // and the voided list.
                            List<RItems> printedVoids = SendToKitchen_Print_RAW(r, voids2DevGroup, KTickets.KTicketType.Void, devGroup, devGroupPrinters, clockSql);

                            kticketsVoidedRItems.AddRange(printedVoids);

                            // Every ticket takes the next number from the receipt. For example, a
                            // receipt at kticketnr 3 that produces void slips for two groups gets
                            // tickets 4 and 5, and later change or send tickets continue from 5.
                            KTickets kticketVoid = new KTickets(KTickets.KTicketType.Void, KTickets.KTicketStatus.Sent, r, ++r.kticketnr, clockSql, cashRegister);
                            foreach (RItems voidRitem in printedVoids)
                            {
                                KRItems kritemVoid = new KRItems(null, KRItems.KRItemType.Void, KRItems.KRItemStatus.Sent, kticketVoid, voidRitem);
                                // Each item's modifiers go under it, as the slip lists them.
                                foreach (RItems child in voidRitem.childritems.Where(c => c.iskitchenprint && c.IsVoidedStatus && c.kitchenprinted != null))
                                    kritemVoid.childkritems.Add(new KRItems(kritemVoid, KRItems.KRItemType.Void, KRItems.KRItemStatus.Sent, kticketVoid, child));
                                kticketVoid.kritems.Add(kritemVoid);
                            }
                            kticketsToSave.Add(kticketVoid);
                        }
                    }

                    // The receipt-printer void slip is independent of the kitchen voids above and
                    // uses its own selection, which includes children.
                    if (printReceiptVoidSlipSetting && receiptVoidItems.IsNotNOE())
                    {
                        PrintLoop_ReceiptVoidSlip(r, receiptVoidItems, clockSql, receiptPrinter);
                        postVoidedRItems.AddRange(receiptVoidItems);
                    }



                    // Modifier changes are handled after voids and before new items, so tickets
                    // are numbered in that order for each group.
                    List<RItems> modChanges = r.ritems.Where(i => i.IsParent && i.IsReadyForKitchenModifierChangePrint()).ToList();
                    if (modChanges.IsNotNOE())
                    {
                        foreach (DevGroups devGroup in devGroups.Keys.OrderBy(g => g.displayweight))
                        {
                            List<RItems> changes2DevGroup = modChanges.Where(i => i.article.article2devgroups.Any(d => d.devgroup.id == devGroup.id)).ToList();
                            if (changes2DevGroup.Count == 0) continue;

                            List<Printer> devGroupPrinters = devGroups[devGroup];
                            List<RItems> printedChanges = SendToKitchen_Print_RAW(r, changes2DevGroup, KTickets.KTicketType.Change, devGroup, devGroupPrinters, clockSql);

                            kticketsChangedRItems.AddRange(printedChanges);

                            KTickets kticketChange = new KTickets(KTickets.KTicketType.Change, KTickets.KTicketStatus.Sent, r, ++r.kticketnr, clockSql, cashRegister);
                            foreach (RItems changeRitem in printedChanges)
                            {
                                KRItems kritemChange = new KRItems(null, KRItems.KRItemType.Change, KRItems.KRItemStatus.Sent, kticketChange, changeRitem);
                                // Active children are listed as changes. Voided children that
                                // reached the kitchen but whose void has not been printed there
                                // are listed as Void.
                                foreach (RItems child in changeRitem.childritems.Where(c => c.iskitchenprint && (c.IsActiveStatus || c.IsVoidedStatus_KitchenPrinted_NotVoidKitchenPrinted)))
                                    kritemChange.childkritems.Add(new KRItems(kritemChange, child.IsVoidedStatus ? KRItems.KRItemType.Void : KRItems.KRItemType.Change, KRItems.KRItemStatus.Sent, kticketChange, child));
                                kticketChange.kritems.Add(kritemChange);
                            }
                            kticketsToSave.Add(kticketChange);
                        }

                        // The change slip on the receipt printer is governed by the same setting
                        // as the void slip.
                        if (printReceiptVoidSlipSetting)
                        {
                            PrintLoop_ReceiptChangeSlip(r, modChanges, clockSql, receiptPrinter);
                            postChangedRItems.AddRange(modChanges);
                        }
                    }

                    // Held items stay out of the kitchen until the hold is released.
                    List<RItems> news = r.ritems.Where(i => !i.IsKitchenHold && i.IsParent && i.IsReadyForKitchenPrint(reSendKitchen)).ToList();
                    if (news.IsNotNOE())
                    {
                        foreach (DevGroups devGroup in devGroups.Keys.OrderBy(g => g.displayweight))
                        {
                            List<RItems> news2DevGroup = news.Where(i => i.article.article2devgroups.Any(d => d.devgroup.id == devGroup.id)).ToList();
                            if (news2DevGroup.Count == 0) continue;

                            List<Printer> devGroupPrinters = devGroups[devGroup];
                            // A resend is recorded as ReSent so the kitchen ticket shows it is a
                            // repeat.
                            KTickets.KTicketType kTicketType = reSendKitchen ? KTickets.KTicketType.ReSent : KTickets.KTicketType.Sent;

                            List<RItems> printedNews = SendToKitchen_Print_RAW(r, news2DevGroup, kTicketType, devGroup, devGroupPrinters, clockSql);

                            kticketsSentRItems.AddRange(printedNews);

                            KTickets kticketNews = new KTickets(kTicketType, KTickets.KTicketStatus.Sent, r, ++r.kticketnr, clockSql, cashRegister);
                            foreach (RItems printedNewRItem in printedNews)
                            {
                                KRItems kritemNews = new KRItems(null, KRItems.KRItemType.Sent, KRItems.KRItemStatus.Sent, kticketNews, printedNewRItem);
                                foreach (RItems child in printedNewRItem.childritems.Where(c => c.iskitchenprint && c.IsActiveStatus))
                                    kritemNews.childkritems.Add(new KRItems(kritemNews, KRItems.KRItemType.Sent, KRItems.KRItemStatus.Sent, kticketNews, child));
                                kticketNews.kritems.Add(kritemNews);
                            }
                            kticketsToSave.Add(kticketNews);
                        }
                    }
                }

                bool sent;

                // The loop ends only on success or when the user declines to retry. Declining
                // returns false and leaves the items unmarked, which is why the message warns that
                // a later send will print them again.
                do
                {
                    sent = DbRestaurant.SetKitchenPrintedAndCreateKitchenTickets(null, clockSql, kticketsToSave, kticketsSentRItems, kticketsVoidedRItems, kticketsChangedRItems, postVoidedRItems, postChangedRItems, reSendKitchen);
                    if (!sent)
                    {
                        string message = "Unable to finalize Kitchen Sent - database is not responding...\nDo you want to try again? (YES is recommended)\n\nIf you cancel, this will result in DUPLICATE KITCHEN RECEIPTS for:\n" + StrHelper.JoinNotNOE("\n", kticketsVoidedRItems.Select(i => " - Void: " + i.articlename)) + StrHelper.JoinNotNOE("\n", kticketsChangedRItems.Select(i => " - Change: " + i.articlename)) + StrHelper.JoinNotNOE("\n", kticketsSentRItems.Select(i => " - " + i.articlename));
                        TraceHelper.Ex(message, typeof(MainHelper));

                        bool? tryAgain = YesNoForm.ShowPopup(message, Color.Red, null, "YES", "NO");
                        TraceHelper.Ex("Unable to finalize Kitchen Sent - USER CHOSE TO " + (tryAgain == true ? "" : "NOT") + " TRY AGAIN", typeof(MainHelper));
                        // Closing the popup (null) counts the same as NO.
                        if (tryAgain != true) break;
                    }
                } while (!sent);

                return sent;

            }
            catch (Exception exp)
            {
                // Slips printed before an exception stay printed, but no database update from this
                // call is guaranteed to have happened.
                TraceHelper.Ex(exp, typeof(MainHelper));
                return false;
            }
        }

        /// <summary>
        /// Returns the items counted as printed for one device group. With no printers, every item
        /// counts, after an optional preview when the virtual kitchen printer is enabled. With
        /// printers, an item counts once any printer finishes all of its copies.
        /// </summary>
        private static List<RItems> SendToKitchen_Print_RAW(Receipts receipt, List<RItems> ritemsToPrint, KTickets.KTicketType slipType, DevGroups devGroup, List<Printer> devGroupPrinters, DateTime printedUTC)
        {
            List<RItems> printed = new List<RItems>();

            if (devGroupPrinters.Count == 0)
            {
                if (AppSetts.VirtualKitchenPrinterEnabled)
                {
                    // The preview always renders copy 1 with no printer language, since no real
                    // device is involved.
                    string virtualSlipStr = Print2String.KitchenReceipt2String(receipt: receipt, kitchenRItems: ritemsToPrint, slipType: slipType, devGroup: devGroup, printedUTC: printedUTC, currentCopyNumber: 1, ltype: LType.NONE);
                    ReceiptPreviewForm.ShowPopup(devGroup.name, virtualSlipStr);
                }

                // Items count as printed even when no preview is shown, so a group without
                // printers still gets its ticket.
                printed.AddRange(ritemsToPrint);
            }
            else
            {
                foreach (Printer printer in devGroupPrinters)
                {
                    bool printOut = true;
                    bool popupPrinterError = false;
                    int printQtyCounter = 1;

                    // Prints devGroup.printqty copies on this printer. With printqty 2, copy 1
                    // succeeds and the counter becomes 2, copy 2 succeeds and it becomes 3, and
                    // the loop ends. A failure asks the user; YES retries the same copy number,
                    // anything else stops. Because this is a do-while, at least one copy is
                    // printed even when printqty is 0.
                    do
                    {
                        string slipStr = Print2String.KitchenReceipt2String(receipt, ritemsToPrint, slipType, devGroup, printedUTC, printQtyCounter, printer.SupportedLType);
                        printOut = printer.PrintOut(slipStr, false);
                        if (!printOut)
                        {
                            bool? tryAgain = YesNoForm.ShowPopup($"{slipType} Slip: Kitchen Printer {printer.devname} error for Order {receipt.Number}\nDo you want to try again?");
                            popupPrinterError = tryAgain == true;
                        }
                        else
                        {
                            printQtyCounter++;
                        }
                    } while ((!printOut && popupPrinterError) || (printOut && printQtyCounter <= devGroup.printqty));

                    // If a later copy fails and the user gives up, this printer adds nothing, even
                    // though earlier copies came out.
                    if (printOut)
                    {
                        foreach (RItems ritem in ritemsToPrint)
                        {
                            // The Contains check stops an item from being added twice when several
                            // printers in the group succeed.
                            if (!printed.Contains(ritem))
                            {
                                printed.Add(ritem);
                            }
                        }
                    }
                }
            }

            return printed;
        }

        //###############################################################################################################

        public static bool PreDeactivate_GoingToWelcomeMainPanel_RAW()
        {
            try
            {
                // The panel being left is read from GuiVars.NewMainPanel. Only the welcome panel
                // and restaurant mode need this work; any other panel lets the switch go ahead at
                // once.
                MainUserControl oldMainPanel = GuiVars.NewMainPanel;
                if (oldMainPanel == null || (!oldMainPanel.IsWelcomeMainPanel && oldMainPanel.CtrlMode != FlexPanels.CtrlModes.Restaurant)) return true;


                // Without a database connection the switch is still allowed, and nothing is sent
                // or deleted.
                if (!DbVars.CurrentCfgIsConnected || DbVars.CurrentCfgCheckConnection() != null) return true;

                List<Receipts> receiptsToVoidOrDelete = null;

                if (!oldMainPanel.SilentLogout)
                {
                    if (oldMainPanel.IsWelcomeMainPanel && DbVars.allreceipts.IsNotNOE())
                    {
                        // Empty pending orders are gathered to be deleted or voided on logout.
                        receiptsToVoidOrDelete = DbVars.allreceipts.Where(r => r.IsPendingStatus && r.IsEmptyForVoidOrDelete()).ToList();
                        // When automatic deletion is off the user decides. Closing the popup
                        // returns false and cancels the switch, while NO keeps the orders by
                        // clearing the list.
                        if (receiptsToVoidOrDelete.Count > 0 && !AppSetts.AutoDeleteOrderWhenEmpty)
                        {
                            bool? doDelete = YesNoForm.ShowPopup($"Delete {receiptsToVoidOrDelete.Count} empty orders?");
                            if (doDelete == null) return false;
                            if (doDelete == false) receiptsToVoidOrDelete = null;
                        }
                    }

                    // Nothing is sent when the app started in payment-change mode.
                    if (!DbVars.StartupIsPaymentChange)
                    {
                        if (oldMainPanel.CtrlMode == FlexPanels.CtrlModes.Restaurant)
                        {
                            LoyaltyBox_CheckAndRedeemDiscount(DbVars.allreceipts);
                        }

                        // When the send-after-finalization setting is on, kitchen printing is
                        // skipped here and SendToKitchen only does its tag step. Its result is not
                        // checked, so a failed send does not block leaving.
                        bool sendToKitchenAfterFin = AppSetts.GetCachedBool("sendtokitchen_afterfinalization");
                        SendToKitchen(DbVars.allreceipts, receiptsToVoidOrDelete, promptForTag: oldMainPanel.IsWelcomeMainPanel, printKichenReceipts: !sendToKitchenAfterFin);
                    }
                }

                // Only the welcome panel ends the session. It either logs out or just deactivates
                // the receipts, passing the deletion list in both cases.
                if (oldMainPanel.IsWelcomeMainPanel)
                {
                    if (!oldMainPanel.NoLogout)
                    {
                        DbLogin.Logout(null, receiptsToVoidOrDelete);
                    }
                    else
                    {
                        DbRestaurant.DeactivateReceipts(null, DbVars.allreceipts, true, receiptsToVoidOrDelete, DbVars.user);
                    }
                }

                return true;

            }
            catch (Exception exp)
            {
                TraceHelper.Ex(exp, typeof(MainHelper));
                return false;
            }
        }

        //###############################################################################################################
        public static bool PrintGuestCheck(Receipts receipt, int printQty, string modesStr = null, Users exeUser = null)
        {
            try
            {
                // Each failure shows the reason in the status bar and returns false without
                // printing.
                if (receipt == null)
                {
                    GuiVars.SetActiveStatus("Order is not set", true);
                    return false;
                }
                if (receipt.ritems == null)
                {
                    GuiVars.SetActiveStatus("No items", true);
                    return false;
                }

                // Totals are recalculated before the print data is set, so the check shows current
                // amounts.
                receipt.CalculateTotalsForRitemsReceiptAndUpdate(null, false);
                receipt.SetExPrint(Receipts.ReceiptPrintType.SalesReceipt, ClockHelper.ClockSqlUTC, false, modesStr);


                bool hardPrinted = true;
                // Only the last attempt's result is kept. For example, with printQty 2, a failed
                // first print and a successful second give true. With printQty 0 the loop is
                // skipped, hardPrinted stays true, and the receipt is still marked printed.
                for (int i = 0; i < printQty; i++)
                {
                    hardPrinted = PrintLoop_Receipt(receipt, DeviceManager.MyReceiptPrinter, DeviceManager.MyInvoicePrinter);
                }
                if (!hardPrinted) return false;

                // The printed time is taken from receipt.Ex_PrintedUTC, so the stored time matches
                // the one used for the print.
                RR rr = DbOrder.SetPrinted(null, receipt, receipt.Ex_PrintedUTC.Value, exeUser);
                // A null result from SetPrinted is treated as success.
                if (rr != null && rr.IsError)
                {
                    GuiVars.SetActiveStatus(rr.Text, rr.IsError);
                    return false;
                }

                return true;
            }
            catch (Exception exp)
            {
                TraceHelper.Ex(exp, typeof(MainHelper));
                return false;
            }
        }
        //###############################################################################################################
    }
}
