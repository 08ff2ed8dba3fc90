/*
 * The partial class is the order screen control: it handles the idle logout timer, fingerprint
 * customer lookup, item tags, moving between receipts or guest seats, the receipt details view,
 * the guest count, and putting orders or items on hold and taking them off. Most handlers read the
 * current receipt from DbVars.receipt, check that it exists and is not finalized, call a DbOrder
 * operation, show any error with SetStatus, and then raise OnReloadBasket so the basket redraws
 * from DbVars.receipt. Exceptions are caught and passed to TraceHelper.Ex, so a failing action
 * leaves the screen running. The tag and navigation handlers call ZeroFunc(forceShowMenu: true) in
 * finally, so it also runs after early returns and cancelled popups. The guest count and hold
 * handlers call MainHelper.CheckLevel before any data change, and a refusal returns without
 * changing anything.
 */
using DPUruNet;
using Equin.ApplicationFramework;
using GUIs;
using Krypton.Toolkit;
using Newtonsoft.Json;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using static GUIs.Common.Order.OrderReceiptBasketCtrl;
using static GUIs.Manager.MainUserControl;
using static StandardDataDb.Entities.AppSetts;
using static StandardDataDb.Entities.EntityHelper;
using static StandardDataDb.Provider.DbVars;
using static StandardPure.MathHelper;
using static StandardUtilities.RRHelper;

namespace ePOS.GUI.MainPanels.Order
{
    internal partial class OrderUC : MasterUserControl
    {
        private IContainer components;
        private KryptonPanel wholePanel;
        private ePOS.GUI.Controls.Menu.MenuTab clientMenuTab1;
        private ePOS.GUI.Controls.Menu.MenuTab clientMenuTab2;
        private ePOS.GUI.Controls.Menu.MenuTab clientMenuTab3;
        private ePOS.GUI.Controls.Menu.MenuTab clientMenuTab4;
        private ePOS.GUI.Controls.Menu.MenuTab clientMenuTab5;
        private ePOS.GUI.Controls.Menu.MenuTab clientMenuTab7;
        private ePOS.GUI.Controls.Menu.MenuTab clientMenuTab6;
        private ePOS.GUI.Controls.Menu.MenuTab menuTab1;
        private ePOS.GUI.Controls.Menu.MenuTab menuTab2;
        private ePOS.GUI.Controls.Menu.MenuTab menuTab3;
        private ePOS.GUI.Controls.Menu.MenuTab menuTab4;
        private Panel panelItems;
        private Panel panelBasket;
        private Panel panelMiddleBasket;
        /// <summary>
        /// Basket control that OnReloadBasket refreshes after each action in this class.
        /// </summary>
        private GUIs.Common.Order.OrderReceiptBasketCtrl basketCtrl;
        private GUIs.Common.All.StatusLabel loginStatus1;

        #region LOGOUT

        /// <summary>
        /// Base-class hook that returns the idle timeout, in seconds, used while the order screen
        /// is showing.
        /// </summary>
        public override int GetLogoutIdle_TimeoutSeconds()
        {
            return LogoutIdle_TimeoutSeconds_OrderScreen;
        }

        /// <summary>
        /// On idle timeout this handler logs out the user but keeps the logout timeout enabled; if
        /// no user is logged in, the timer stays stopped and nothing else happens.
        /// </summary>
        protected override void timerLogout_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer is stopped first, so it cannot tick again while the logout is running.
                StopLogoutTimer();

                if (!IsLoggedIn) return;
                Func_ExitOrLogout(logoutUser: true, enableLogoutTimeout: true);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }

        #endregion

        #region FINGERPRINT

        /// <summary>
        /// Handles a fingerprint scan and looks up the customer it matched; a scan error or an
        /// unknown fingerprint only shows a failure status.
        /// </summary>
        public override void FingerprintCaptured(object sender, Devices.Type.FingerprintReader.FingerprintEntity_Args e)
        {
            try
            {
                if (e == null) return;

                if (e.isError)
                {
                    // UI work is posted through CtrlHelper.BeginInvoke so it runs on this
                    // control's thread and not on the thread that raised the capture event.
                    CtrlHelper.BeginInvoke(this, delegate
                    {
                        SetStatus("Fingerprint reader: scanning error...", isFailure: true);
                    });
                    return;
                }
                // The first Customers entity attached to the scan is used; a null result means no
                // match.
                var customer = e.GetFirst<Customers>();

                if (customer == null)
                {
                    CtrlHelper.BeginInvoke(this, delegate
                    {
                        SetStatus("Fingerprint reader: customer not found...", isFailure: true);
                    });
                    return;
                }
                CtrlHelper.BeginInvoke(this, delegate
                {
                    // The matched customer is passed to the same function path as a manual
                    // Customer_Lookup.
                    CallFunction(customer, FnNumbers.Customer_Lookup);
                });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }

        #endregion

        #region TAGS

        /// <summary>
        /// Applies a text tag to the selected basket items, asking for the text on the touch
        /// keyboard when descr is null or empty.
        /// </summary>
        private void Func_Tag_Item_Set(string descr)
        {
            try
            {
                var receipt = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(receipt)) return;

                // Uses the basket's current selection; an empty or null selection is reported and
                // nothing is tagged.
                var currItems = GetCurrentRItems();
                if (currItems == null || currItems.Count == 0)
                {
                    SetStatus("No items selected", isFailure: true);
                    return;
                }

                if (string.IsNullOrEmpty(descr))
                {
                    // With exactly one item selected, the keyboard opens prefilled with that
                    // item's description; with several items it opens with the empty value passed
                    // in.
                    if (currItems.Count == 1) descr = currItems.First().descr;
                    var ok = GUIs.Keyboard.Touch.TouchKeyboardPopup.ShowPopup("Enter ITEM TAG:", descr, out var txt);
                    // A cancelled keyboard returns without tagging, but the finally block still
                    // runs ZeroFunc.
                    if (!ok) return;

                    descr = txt;
                }

                // The fifth argument carries the tag text; the clear handlers pass null there and
                // use a different FnNumbers value.
                var rr = DbOrder.Tag(null, receipt, true, currItems, descr, FnNumbers.Tag_Item_Set);
                if (rr != null && rr.IsError) SetStatus(rr.Text, rr.IsError);

                OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(forceShowMenu: true);
            }
        }

        /// <summary>
        /// Removes the tag from the selected items only; see Func_Tag_Item_Clear_All for every
        /// item.
        /// </summary>
        private void Func_Tag_Item_Clear()
        {
            try
            {
                var receipt = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(receipt)) return;

                var currItems = GetCurrentRItems();
                if (currItems == null || currItems.Count == 0)
                {
                    SetStatus("No items selected", isFailure: true);
                    return;
                }

                var rr = DbOrder.Tag(null, receipt, true, currItems, null, FnNumbers.Tag_Item_Clear);
                if (rr != null && rr.IsError) SetStatus(rr.Text, rr.IsError);

                OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(forceShowMenu: true);
            }
        }

        /// <summary>
        /// Clears tags on every active item of the receipt, whatever is selected.
        /// </summary>
        private void Func_Tag_Item_Clear_All()
        {
            try
            {
                var receipt = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(receipt)) return;

                // The null-conditional lets a receipt with no ritems collection fall through to
                // the IsNOE check instead of throwing.
                var list = receipt.ritems?.Where(i => i.IsActiveStatus).ToList();
                if (list.IsNOE())
                {
                    SetStatus("No items", isFailure: true);
                    return;
                }

                var rr = DbOrder.Tag(null, DbVars.receipt, true, list, null, FnNumbers.Tag_Item_Clear_All);
                if (rr != null && rr.IsError) SetStatus(rr.Text, rr.IsError);

                OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(forceShowMenu: true);
            }
        }

        #endregion

        #region ORDERS POPUP

        /// <summary>
        /// Opens the orders picker only when more than one receipt is loaded; with a single receipt
        /// it does nothing except reset the function state in finally.
        /// </summary>
        private void Func_Order_Popup()
        {
            try
            {
                if (allreceipts == null || receipt == null) return;
                if (allreceipts.Count > 1)
                {
                    var form = new ePOS.GUI.Forms.OrdersForm(allreceipts, DbVars.receipt);
                    GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                    // A null ResultReceipt means the picker closed without a choice, so the
                    // current receipt and basket stay as they are.
                    if (form.ResultReceipt != null)
                    {
                        DbVars.receipt = form.ResultReceipt;
                        OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(forceShowMenu: true);
            }
        }

        /// <summary>
        /// Moves forward: between receipts when more than one is loaded or the receipt is split,
        /// otherwise between guest seats of a single receipt.
        /// </summary>
        private void Func_Order_Next()
        {
            try
            {
                if (allreceipts == null || receipt == null) return;
                if (allreceipts.Count > 1 || receipt.splitted != null)
                {
                    // A current receipt that is not in allreceipts gives -1, and the handler
                    // returns without changing anything.
                    int i = allreceipts.IndexOf(DbVars.receipt);
                    if (i < 0) return;

                    // Wraps to the first receipt: with 3 receipts and the current one at index 2,
                    // ++i gives 3, which is not below Count, so i becomes 0.
                    if (++i >= allreceipts.Count) i = 0;
                    DbVars.receipt = allreceipts[i];
                }
                else
                {
                    // Seat navigation needs at least two guests.
                    if (receipt.guestsqty <= 1) return;
                    var currItems = GetCurrentRItems();
                    if (currItems == null) return;
                    // The seat number advances only when every selected item is already on the
                    // current seat; otherwise the selected items are moved to the current seat and
                    // the number stays. An empty selection makes All true, so the seat still
                    // advances but no SetSeat call is made.
                    if (currItems.All(r => r.seatnr == CurrentGuestNr))
                    {
                        // Wraps past the last guest: with guestsqty 4 and CurrentGuestNr 4, it
                        // becomes 5, which exceeds 4, so it resets to 1.
                        if (++CurrentGuestNr > receipt.guestsqty) CurrentGuestNr = 1;
                    }
                    if (currItems.Count > 0)
                    {
                        // Assigns the selected items to the seat CurrentGuestNr now holds.
                        var rr = DbOrder.SetSeat(null, receipt, currItems, CurrentGuestNr, FnNumbers.Order_Next);
                        if (rr != null && rr.IsError) SetStatus(rr.Text, rr.IsError);
                    }
                }
                OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(forceShowMenu: true);
            }
        }

        /// <summary>
        /// Mirror of Func_Order_Next that steps backward through receipts or seats.
        /// </summary>
        private void Func_Order_Prev()
        {
            try
            {
                if (allreceipts == null || receipt == null) return;
                if (allreceipts.Count > 1 || receipt.splitted != null)
                {
                    int i = allreceipts.IndexOf(DbVars.receipt);
                    if (i < 0) return;

                    // Wraps to the last receipt: from index 0, --i gives -1, so i becomes Count -
                    // 1.
                    if (--i < 0) i = allreceipts.Count - 1;
                    DbVars.receipt = allreceipts[i];
                }
                else
                {
                    if (receipt.guestsqty <= 1) return;
                    var currItems = GetCurrentRItems();
                    if (currItems == null) return;
                    if (currItems.All(r => r.seatnr == CurrentGuestNr))
                    {
                        // Wraps below the first guest: from seat 1 it drops to 0, so it resets to
                        // guestsqty.
                        if (--CurrentGuestNr <= 0) CurrentGuestNr = receipt.guestsqty;
                    }
                    if (currItems.Count > 0)
                    {
                        var rr = DbOrder.SetSeat(null, receipt, currItems, CurrentGuestNr, FnNumbers.Order_Prev);
                        if (rr != null && rr.IsError) SetStatus(rr.Text, rr.IsError);
                    }
                }
                OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(forceShowMenu: true);
            }
        }

        #endregion

        #region INFO

        /// <summary>
        /// Shows the receipt details dialog, with the customer editable; it runs even on a
        /// finalized receipt and does not reload the basket afterwards.
        /// </summary>
        private void Func_Order_Info()
        {
            try
            {
                var receipt = DbVars.receipt;
                if (receipt == null) return;

                var form = new ePOS.GUI.Forms.ReceiptDetailsForm(receipt, editCustomer: true);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }

        #endregion

        #region GUEST QTY

        /// <summary>
        /// Asks for a new guest count, checks permission, and stores it; unlike the navigation
        /// handlers it does not call ZeroFunc afterwards.
        /// </summary>
        private void Func_Guest_Qty()
        {
            const int minValue = 1;
            try
            {
                var receipt = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(receipt)) return;

                // The popup limits the value to between minValue (1) and GuestQty_MaxValue,
                // starting from the current guest count.
                var value = GUIs.Common.Popup.DecimalForm.ShowPopup(ePOS.Properties.Resources.tr_Number_of_guests_, "0", receipt.guestsqty,
                    minValue, GuestQty_MaxValue, false, true, true);
                // The popup returns a nullable decimal: null means cancelled, and the int cast
                // drops any fraction, so 3.7 would become 3.
                var qty = value == null ? (int?)null : (int)value.Value;
                if (qty == null) return;

                // The text records both the old and the new count for the permission check.
                string caseText = $"Change Guest Qty from {receipt.guestsqty} to {qty}";
                if (!MainHelper.CheckLevel("secpro_change_guestqty", caseText, out var user)) return;

                var rr = DbOrder.ChangeGuestQty(null, receipt, qty.Value, true, user);
                if (rr != null && rr.IsError) SetStatus(rr.Text, rr.IsError);

                OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }

        #endregion

        #region HOLD

        /// <summary>
        /// Puts one receipt, or every loaded receipt when holdAllReceipts is true, on kitchen hold
        /// after one permission check for the whole batch.
        /// </summary>
        private void Func_Hold_Order(bool holdAllReceipts = false)
        {
            try
            {
                var receipts = !holdAllReceipts ? new List<Receipts> { DbVars.receipt } : DbVars.allreceipts;
                // Keeps only receipts that are initialized, not finalized and not already held, so
                // receipts already on hold are skipped and not counted.
                var list = receipts?.Where(r => r.IsInit() && DbVars.IsNotNullAndNotFinalized(r, false) && r.iskitchenhold == false).ToList();
                if (list.IsNOE()) return;

                // With holdAllReceipts the prompt shows how many orders passed the filter.
                if (!MainHelper.CheckLevel("secpro_hold_items",
                            holdAllReceipts ? $"Hold ALL {list.Count} Orders" : "Hold Order", out var user)) return;

                // The loop stops at the first error, so receipts before the failing one stay held
                // and the rest are left unchanged.
                foreach (var receipt in list)
                {
                    var rr = DbOrder.HoldReceiptAndRItems(null, receipt, true, null, null, true, user);
                    if (rr != null && rr.IsError)
                    {
                        SetStatus(rr.Text, rr.IsError);
                        break;
                    }
                }

                // forceClearRows asks the basket to rebuild its rows, because the hold state of
                // the whole receipt changed.
                OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt, forceClearRows = true });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }

        /// <summary>
        /// Reverse of Func_Hold_Order: only receipts currently held are released, using the same
        /// permission key.
        /// </summary>
        private void Func_Unhold_Order(bool unholdAllReceipts = false)
        {
            try
            {
                var receipts = !unholdAllReceipts ? new List<Receipts> { DbVars.receipt } : DbVars.allreceipts;
                var list = receipts?.Where(r => r.IsInit() && DbVars.IsNotNullAndNotFinalized(r, false) && r.iskitchenhold == true).ToList();
                if (list.IsNOE()) return;

                if (!MainHelper.CheckLevel("secpro_hold_items",
                            unholdAllReceipts ? $"Unhold ALL {list.Count} Orders" : "Unhold Order", out var user)) return;

                foreach (var receipt in list)
                {
                    var rr = DbOrder.HoldReceiptAndRItems(null, receipt, false, null, null, true, user);
                    if (rr != null && rr.IsError)
                    {
                        SetStatus(rr.Text, rr.IsError);
                        break;
                    }
                }

                OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt, forceClearRows = true });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }

        /// <summary>
        /// Lets the user pick which items to hold from a dialog, out of parent items that are ready
        /// for kitchen print and not held yet.
        /// </summary>
        private void Func_Hold_Items()
        {
            try
            {
                var receipt = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(receipt) || !receipt.ContainsActiveRItems) return;

                // Child items are excluded, so the dialog only offers parent items.
                var allItems = receipt.ritems.Where(i => !i.IsKitchenHold && i.IsParent && i.IsReadyForKitchenPrint(false)).ToList();
                if (allItems.Count == 0)
                {
                    SetStatus("No items available for hold!", isFailure: true);
                    return;
                }

                // Permission is checked only after there is something to hold, so an empty receipt
                // never asks for a login.
                if (!MainHelper.CheckLevel("secpro_hold_items", "Hold Items", out var user)) return;

                var currentItems = GetCurrentRItems();
                List<RItems> currentItemsToInitSelection = null;
                if (currentItems != null && currentItems.Count > 0)
                {
                    // Preselects the part of the current basket selection that passes the same
                    // filter, so items that could not be held are not preselected.
                    currentItemsToInitSelection = currentItems.Where(i => !i.IsKitchenHold && i.IsParent && i.IsReadyForKitchenPrint(false)).ToList();
                }

                var form = new ePOS.GUI.Forms.HoldItemsForm(true, allItems, currentItemsToInitSelection);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                var resultRItems = form.ResultRItems;
                // A dialog closed with no items chosen changes nothing and does not reload the
                // basket.
                if (resultRItems.IsNotNOE())
                {
                    // Chosen items go in the fourth argument (items to hold); the unhold handler
                    // passes its items in the fifth argument instead.
                    var rr = DbOrder.HoldReceiptAndRItems(null, receipt, null, resultRItems, null, true, user);
                    if (rr.IsNotOk()) SetStatus(rr);

                    OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }

        /// <summary>
        /// Mirror of Func_Hold_Items that offers only held parent items and releases the chosen
        /// ones.
        /// </summary>
        private void Func_Unhold_Items()
        {
            try
            {
                var receipt = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(receipt) || !receipt.ContainsActiveRItems) return;

                var allItems = receipt.ritems.Where(i => i.IsKitchenHold && i.IsParent && i.IsReadyForKitchenPrint(false)).ToList();
                if (allItems.Count == 0)
                {
                    SetStatus("No items available for unhold!", isFailure: true);
                    return;
                }

                if (!MainHelper.CheckLevel("secpro_hold_items", "Unhold Items", out var user)) return;

                var currentItems = GetCurrentRItems();
                List<RItems> currentItemsToInitSelection = null;
                if (currentItems != null && currentItems.Count > 0)
                {
                    currentItemsToInitSelection = currentItems.Where(i => i.IsKitchenHold && i.IsParent && i.IsReadyForKitchenPrint(false)).ToList();
                }

                var form = new ePOS.GUI.Forms.HoldItemsForm(false, allItems, currentItemsToInitSelection);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                var resultRItems = form.ResultRItems;
                if (resultRItems.IsNotNOE())
                {
                    var rr = DbOrder.HoldReceiptAndRItems(null, receipt, null, null, resultRItems, true, user);
                    if (rr.IsNotOk()) SetStatus(rr);

                    OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }

        #endregion
    }
}
