/*
 * Handles the order screen's print, kitchen and payment-link actions, all working on the shared
 * current receipt `DbVars.receipt` and the open receipt list `DbVars.allreceipts`. Guest check
 * printing goes through a permission check, an optional receipt picker, loyalty and auto-print
 * steps, a kitchen send and an optional reprint permission, then prints and may upload line items
 * to Zapper without waiting for it. The kitchen and SnapScan actions end by raising
 * `OnReloadBasket` with the current receipt, and the reload-basket handler shows that receipt on
 * the line display. Each method catches its own exceptions and reports them through `Ex`, so none
 * of them throws to its caller.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ePOS.GUI.Forms;
using GUIs;
using GUIs.Common.Popup;
using GUIs.Manager;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using Users = StandardDataDb.Entities.Users;

#endregion //using

namespace ePOS.GUI.MainPanels.Order
{
    internal partial class OrderUC : MasterUserControl
    {
        #region Private Functions

        /// <summary>
        /// `modesStr` is not read here and is only handed on to `MainHelper.PrintGuestCheck`; the
        /// `user` set by the permission check becomes the user the check is printed under.
        /// </summary>
        private void Func_Order_GuestCheckPrint(string modesStr = null)
        {
            try
            {
                var receipts = DbVars.allreceipts;
                var receipt  = DbVars.receipt;
                if (receipts.IsNOE() || receipt == null) return; // Do nothing if no receipts or receipt.

                //Check Levels
                Users user;
                if (!MainHelper.CheckLevel("secpro_printguestcheck", null, out user)) return;

                // Select Receipts to Print
                IList<Receipts> receiptsToPrint = null;
                // With more than one open receipt the user picks in a dialog: "all" prints every
                // receipt, a single pick prints just that one, and cancelling leaves
                // `receiptsToPrint` null so the method stops at the next check; with one receipt,
                // the current receipt is printed directly.
                if (receipts.Count > 1)
                {
                    OrdersForm ordersFrm = new OrdersForm("Print Guest Check:", receipts, receipt, false);
                    ordersFrm.ShowDialogFormMainAndDispose(this);
                    if (ordersFrm.ResultAll)
                        receiptsToPrint = receipts;
                    else if (ordersFrm.ResultReceipt != null)
                        receiptsToPrint = new List<Receipts> {ordersFrm.ResultReceipt};
                }
                else receiptsToPrint = new List<Receipts> {receipt};

                if (receiptsToPrint == null) return;

                // Loyalty redemption and auto-print orders run on the chosen receipts before
                // anything is printed, so the printed check already reflects them.
                MainHelper.LoyaltyBox_CheckAndRedeemDiscount(receiptsToPrint);
                MainHelper.Loop_CreateAutoPrintOrders(receiptsToPrint);

                // Send To Kitchen After Bill Printing
                bool kitchenSend = AppSetts.GetCachedBool("sendtokitchen_afterfinalization");
                // The last argument is the negation of the setting: with
                // "sendtokitchen_afterfinalization" on it is false, and with it off it is true.
                MainHelper.SendToKitchen(receiptsToPrint, null, true, false, !kitchenSend);

                // Require Re-Print with Manager
                if (receiptsToPrint.Any(r => r.printed != null)) // Reprint Bill
                {
                    Users user_reprint;
                    if (!MainHelper.CheckLevel("secpro_reprintguestcheck", null, out user_reprint)) return;
                    if (user_reprint != null)
                        user = user_reprint;
                }

                // Print Guest Check
                int i;
                // `i` is declared outside the loop so that afterwards `i < receiptsToPrint.Count`
                // tells whether a failed print ended the loop early.
                for (i = 0; i < receiptsToPrint.Count; i++)
                {
                    Receipts r    = receiptsToPrint[i];
                    // The setting counts extra copies, so one more is always printed: a setting of
                    // 1 prints 2 copies, and 0 prints 1.
                    int      copy = AppSetts.GetCachedInt("guestcheck_copiesqty");
                    if (!MainHelper.PrintGuestCheck(r, copy + 1, modesStr, user)) break;

                    // Send Zapper Uploads.
                    if (ApiZapper.IsZapperEnabledAndAuthenticated
                     && AppSetts.ZapperSendLineItemsEnabled
                     && receipt.externalreference.IsNotNOE())
                    {
                        // `UploadItemsToZapper` is `async void`, so the loop goes on to the next
                        // receipt without waiting for the upload to finish or report errors.
                        UploadItemsToZapper(r);
                    }
                }

                // default is to proceed to ...
                if (i < receiptsToPrint.Count || AppSetts.AfterGuestCheckPrint_Behaviour == AppSetts.After_GuestCheckPrint.don_t_change)
                {
                    // ... default to just reload the basket
                    OnReloadBasket(this, new ReloadBasket_Args {receipt = receipt});
                }
                else
                {
                    // `sale` is false for both reference-page behaviours, and `clockOutOrOff` is
                    // false only for the logout variant; for example, `reference_page` gives
                    // sale=false and clockOutOrOff=true.
                    bool sale          = AppSetts.AfterGuestCheckPrint_Behaviour != AppSetts.After_GuestCheckPrint.reference_page           && AppSetts.AfterGuestCheckPrint_Behaviour != AppSetts.After_GuestCheckPrint.logout_and_reference_page;
                    bool clockOutOrOff = AppSetts.AfterGuestCheckPrint_Behaviour != AppSetts.After_GuestCheckPrint.logout_and_reference_page;

                    // ... or proceed to reference page etc
                    Func_ExitOrLogout(sale, clockOutOrOff);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(OrderUC));
            }
        }

        /// <summary>
        /// Sends every open receipt to the kitchen without a permission check, then reloads the
        /// basket on the current receipt.
        /// </summary>
        private void Func_Order_KitchenSend()
        {
            try
            {
                MainHelper.SendToKitchen(DbVars.allreceipts, null, true, false, true);
                OnReloadBasket(this, new ReloadBasket_Args {receipt = DbVars.receipt});
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(OrderUC));
            }
        }

        /// <summary>
        /// Resending needs the "secpro_resendkitchen" permission and calls `SendToKitchen` with the
        /// third and fourth flags swapped compared with a normal send.
        /// </summary>
        private void Func_Order_KitchenReSend()
        {
            try
            {
                Users user;
                if (!MainHelper.CheckLevel("secpro_resendkitchen", null, out user)) return;

                MainHelper.SendToKitchen(DbVars.allreceipts, null, false, true, true);
                OnReloadBasket(this, new ReloadBasket_Args {receipt = DbVars.receipt});
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(OrderUC));
            }
        }

        /// <summary>
        /// Runs as `async void` from the UI; every early return and every exception still reaches
        /// the `finally`, so `ZeroFunc` runs once the method ends.
        /// </summary>
        private async void Func_Order_SnapScanSmsPaymentLink()
        {
            try
            {
                if (!ApiSnapScan.IsEnabledAndConfigured)
                {
                    SetStatus("Snap Scan is not configured!", true, true);
                    return;
                }

                if (!ApiSmsFactory.IsEnabledAndConfigured)
                {
                    SetStatus("SMS Factory is not configured!", true, true);
                    return;
                }

                Receipts receipt = DbVars.receipt;
                // Stops silently when there is no current receipt or `IsNotNullAndNotFinalized`
                // rejects it.
                if (!DbVars.IsNotNullAndNotFinalized(receipt, false)) return;

                // Check SMS Balance
                double? balance = await ApiSmsFactory.GetMainBalanceAsync();
                // A null balance means the balance query failed, and it is reported differently
                // from a zero balance.
                if (!balance.HasValue)
                {
                    SetStatus("Unable to get Remaining SMS Balance. SMS Factory API failure!", true, true);
                    return;
                }

                if (balance <= 0d)
                {
                    SetStatus(string.Format("Remaining SMS Balance is {0:N2}. Please add more credits!", balance), true, true);
                    return;
                }

                // Ask before sending again
                if (receipt.paylinktelsent.HasValue)
                {
                    bool? sendAgain = YesNoForm.ShowPopup(string.Format("Payment link was already sent to {0} on {1:G}.\n\r\n\rDo you want to sent it again?", receipt.paylinktel, receipt.paylinktelsentLocal), null, null, "YES", "NO", false);
                    if (!sendAgain.GetValueOrDefault()) return;
                }

                // Select Phone Number
                string tel = receipt.paylinktel;
                // The number defaults to the one stored on the receipt; for an initialised
                // customer it comes from the customer's address instead, with a picker when there
                // is more than one address, and cancelling the picker aborts the send.
                if (EntityHelper.IsInit(receipt.customer))
                {
                    Addresses address = receipt.customer?.address;
                    if (receipt.customer != null && receipt.customer.AddressesCount > 1)
                    {
                        AddressesForm addressesFrm = new AddressesForm(receipt.customer, receipt.addressid);
                        addressesFrm.ShowDialogFormMainAndDispose(this);
                        if (addressesFrm.ResultAddress == null) return;
                        address = addressesFrm.ResultAddress;
                    }

                    tel = address.tel_clean;
                }

                // The number is parsed to a decimal so the numeric popup can prefill it; text that
                // does not parse gives null, leaving the popup empty.
                decimal? phone = StrHelper.TryParseNullAs<decimal>(tel, decimal.TryParse);
                phone = DecimalForm.ShowPopup(string.Format("Phone Number:\r\n(Remaining SMS Balance {0:N2})", balance), "0", phone, null, null, false, false, true);
                if (!phone.HasValue) return;

                // Formatting as "0" writes only the whole digits, so leading zeros do not survive
                // the round trip: "0821234567" comes back as "821234567".
                tel = phone.Value.ToString("0");
                if (tel.IsNOE()) return;

                // Send Payment Link
                DateTime sentTime = ClockHelper.ClockSqlUTC;
                string   url      = ApiSnapScan.GeneratePaymentUrl(AppSetts.SnapScanMerchantId, receipt, true);
                ApiSmsFactory.SmsResponse response = await ApiSmsFactory.PostMainSmsAsync(tel, Env.E.CompanyName + ": Pay for your order using SnapScan " + url);
                if (response == null)
                {
                    SetStatus("Unable to sent SMS. SMS Factory API failure!", true, true);
                    return;
                }

                // The SMS has already gone out here, so a failure to record it on the receipt is
                // only shown as a status and does not stop the basket reload.
                RR rr = DbOrder.SetPaymentLinkSms(null, receipt, tel, sentTime, true, null);
                if (rr.IsNotOk())
                    SetStatus(rr);

                OnReloadBasket(this, new ReloadBasket_Args {receipt = DbVars.receipt});
                SetStatus(string.Format("Payment link has been sent to {0}\r\n\r\nRemaining SMS Balance: {1:N2}", tel, response.remainingBalance), false, true);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(OrderUC));
            }
            finally
            {
                ZeroFunc(true, false);
            }
        }

        /// <summary>
        /// Maps each receipt line to a Zapper order item and uploads them with the receipt's
        /// external reference and total; it is `async void`, so callers cannot await it and its
        /// errors stay inside its own catch.
        /// </summary>
        private static async void UploadItemsToZapper(Receipts receipt)
        {
            try
            {
                var ritemApiItems = receipt.ritems.Select(ritem => new ApiZapper.OrderItemsItem
                {
                    Name       = ritem.articlename,
                    Ordinality = ritem.displayweight,
                    Quantity   = ritem.total_qty,
                    UnitPrice  = ritem.one_brutto,
                    TotalPrice = ritem.total_brutto
                }).ToList();

                RR rr = await ApiZapper.UploadOrderItemsAsync(receipt.externalreference, receipt.total_brutto, ritemApiItems);
                // An upload outcome is saved as an `OutPayments` record only when the result
                // carries a non-empty string tag, and that record is flagged with whether the
                // upload failed.
                var uuid = rr.GetTag() as string;
                if (uuid.IsNotNOE())
                {
                    new OutPayments(OutPayments.OutPaymentType.Zapper, OutPayments.OutPaymentStatus.Finished, receipt, null, uuid, "JSON", null, rr.IsNotOk())
                        .SetResponseName("Upload Order Items", ClockHelper.ClockSqlUTC)
                        .Save();
                }

                // A failed upload is shown to the operator as an active status and its text is
                // also logged through `Ex`.
                if (rr.IsNotOk())
                {
                    GuiVars.SetActiveStatus("Could not upload the bill items to the Zapper server. Please make sure you have internet access.", true);
                    rr.GetText().Ex(typeof(OrderUC));
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(OrderUC));
            }
        }

        #endregion //Private Functions

        #region Event Functions
        /// <summary>
        /// Puts the reloaded receipt and the selected object on the line display; null event args
        /// are ignored.
        /// </summary>
        private void ClientEvents_ReloadBasket(object sender, ReloadBasket_Args e)
        {
            try
            {
                if (e == null) return;

                Devices.Type.LineDisplay.PrintReceipt(e.receipt, e.selectedObject);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(OrderUC));
            }
        }

        #endregion //Event Functions
    }
}
