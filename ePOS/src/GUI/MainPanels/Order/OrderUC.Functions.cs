/*
 * Runs the order screen's receipt actions: voiding the whole order, item discounts, customer
 * selection and the delivery address, instructions and mobile number. Each action starts from the
 * shared DbVars.receipt and stops quietly unless it is present and not finalized. It writes
 * through DbOrder, fires OnReloadBasket so the basket view rebuilds from DbVars.receipt, and calls
 * ZeroFunc in a finally block. External delivery-platform calls (Loop, Uber Eats) run inside a
 * modal ProgressForm whose async Load handler stores its result in pf.rr. The caller reads that
 * result once the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GUIs;
using GUIs.Common.All;
using GUIs.Common.Popup;
using GUIs.Keyboard.Touch;
using GUIs.Manager;
using static GUIs.Manager.MainUserControl;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using ePOS.GUI.AdminPanels;
using ePOS.GUI.AdminPanels.ArticlesMgmtUC;
using ePOS.GUI.Forms;
namespace ePOS.GUI.MainPanels.Order
{
    internal partial class OrderUC : MasterUserControl
    {
        /// <summary>
        /// Voids the open receipt in a fixed order: ask to confirm, cancel the order on Loop or
        /// Uber Eats, void every active item, update the kitchen tables, then void the receipt
        /// itself in the database.
        /// </summary>
        private void Func_Receipt_Void()
        {
            try
            {
                var r = DbVars.receipt;
                // Guard shared by every action here: nothing happens without an open,
                // non-finalized receipt.
                if (!r.IsNotNullAndNotFinalized(false))
                    return;

                // VOID?
                {
                    var r1 = YesNoForm.ShowPopup($"Void order {r.name}?");

                    // A null answer, meaning the popup was closed without a choice, counts as No.
                    if (!(r1 ?? false))
                        return;
                }

                // Loop cancel
                if ((r.loop_orderid.IsNotNOE()) && (r.loop_cancel_outorder == null) && ApiLoop.IsEnabledAndConfigured)
                {
                    bool v;
                    ApiLoop.OrderResponse ar;
                    bool? r1;

                    // Cancel FORM
                    var pf = new ProgressForm(true, false);

                    // The cancel call runs in the form's Load handler so the modal dialog stays up
                    // while the async request is in flight. Close in the finally block ends
                    // ShowDialog even when the request throws, so the UI cannot hang.
                    pf.Load += async (a, b) =>
                    {
                        try
                        {
                            pf.SetProgress("Loop: Canceling Order...", 1, 1);
                            (pf.rr, _, _, _) = await ApiLoop.MainCancelOrderAsync(r);
                        }
                        finally
                        {
                            pf.Close();
                        }
                    };

                    // Show form
                    GUIsHelper.ShowDialogFormMainAndDispose(pf);

                    // OK??
                    v = false;
                    // The cancel counts as done only if pf.rr is OK, its tag is an OrderResponse
                    // and that response carries no error. In every other case v stays false.
                    if ((!pf.rr.IsNotOk()) && ((ar = pf.rr.GetTag() as ApiLoop.OrderResponse) != null))
                    {
                        if (!ApiLoop.IsResponseError(ar))
                            v = true;    // Delete CANCEL OK
                    }

                    if (!v)
                    {
                        // A failed remote cancel does not block the void. The operator can
                        // override it, and No abandons the whole void before any item is touched.
                        r1 = YesNoForm.ShowPopup("Unable to cancel Loop order. Do you want to void order anyway?");

                        if (!(r1 ?? false))
                            return;
                    }
                }

                //
                // Uber Eats UC: Void the order
                //
                if (r.IsUberEatsOrginType)
                {
                    // The remote cancel needs the Uber Eats order GUID. Without it, or when the
                    // API is not configured, the void goes ahead with no remote call and no
                    // prompt.
                    if ((r.orginguid.HasValue) && ApiUberEats.IsEnabledAndConfigured)
                    {
                        // Cancel FORM
                        var pf = new ProgressForm(true, false);

                        // Run form
                        pf.Load += async (a, b) =>
                        {
                            try
                            {
                                // First get Access Token
                                pf.SetProgress("Uber Eats: Canceling Order (retrieving token)...", 1, 2);
                                var at = await ApiUberEats.GetMainAccessTokenAsync();
                                // With no token the cancel endpoint is never called. pf.rr carries
                                // the error, and the finally block still closes the form.
                                if (at.IsNOE())
                                {
                                    pf.rr = new RR("Cannot get Uber Eats token");
                                    return;
                                }

                                // Now Cancel order
                                pf.SetProgress("Uber Eats: Canceling Order (calling cancel endpoint)...", 2, 2);
                                // Sends the fixed reason code "OTHER" with a free-text note. The
                                // result is judged after the dialog closes through its BaseResult
                                // tag.
                                pf.rr = await ApiUberEats.CancelOrderAsync(at, r.orginguid.Value, "OTHER", "Order voided by POS");
                            }
                            finally
                            {
                                pf.Close();
                            }
                        };

                        // Show form
                        GUIsHelper.ShowDialogFormMainAndDispose(pf);

                        // OK??
                        var ok = false;
                        // The same acceptance test as the Loop branch: an OK pf.rr whose tag is a
                        // BaseResult that is not a failure.
                        if ((!pf.rr.IsNotOk()) && (pf.rr.GetTag() is ApiUberEats.BaseResult ar))
                        {
                            // OK??
                            if (!ar.IsFailure())
                                ok = true;
                        }

                        // NOT OK? -> Ask user if wants to void anyway
                        if (!ok)
                        {
                            // As with Loop, the operator can override a failed remote cancel, and
                            // No stops the whole void.
                            var r1 = YesNoForm.ShowPopup("Unable to cancel Uber Eats order. Do you want to void order anyway?");

                            if (!(r1 ?? false))
                                return;
                        }
                    }
                }

                //
                // Before voiding, we have to void all items on Receipt
                //
                RR r2 = null;
                Users exeCaUser = null;
                // Only active parent items are passed. Func_Article_Void_RAW is given parents and
                // handles the rest of the voiding, and it may ask for a supervising user, returned
                // in exeCaUser.
                var l = r.ritems.Where(i => i.IsActiveStatusItemTypeParent).ToList();
                if (l.IsNotNOE())
                {
                    // Void all items
                    r2 = Func_Article_Void_RAW(r, l, out var hasCancelled, out exeCaUser, true, null, true);
                    // hasCancelled means the operator backed out during item voiding, so the
                    // receipt is left unvoided. The finally block still resets the function state.
                    if (hasCancelled)
                        return;

                    // Fire Reload Receipt event
                    OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });

                    // If error, exit
                    if ((r2 != null) && r2.IsError)
                    {
                        // An item-void error stops the flow before the kitchen update and the
                        // receipt void, so a receipt with items that failed to void is never
                        // marked void.
                        SetStatus(r2);
                        return;
                    }
                }

                // Delete/Update Receipt on TABLES for KITCHEN
                MainHelper.SendToKitchen(new List<Receipts>() { r }, null, false, false, true, false);

                // Void Receipt
                r2 = DbOrder.VoidReceipt(null, r, true, exeCaUser);
                // The user returned by the item void (null if there were no items) is passed to
                // VoidReceipt. A failure is only reported; the basket still reloads.
                if (r2.IsNotOk())
                    SetStatus(r2);

                // Fire Reload Receipt event
                OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                // Any exception is only traced, so a half-finished void leaves whatever the
                // earlier steps already stored.
                TraceHelper.Ex(ex);
            }
            finally
            {
                // Unlike the other actions, which pass false, the void calls ZeroFunc with true as
                // its second argument.
                ZeroFunc(true, true);
            }
        }

        /*--------------------------------------------------------------------------------------------*/

        private void Func_Article_Discount_Predefined(string discountStrId = null, Discounts discountEnt = null, bool ignoreVipCardCheck = false)
        {
            // Applies a predefined discount: MainHelper resolves the discount entity, its amount
            // and any customer/address link, then hands off to the percentage or value routine.
            try
            {
                var r = DbVars.receipt;
                if (!r.IsNotNullAndNotFinalized(false))
                    return;

                // A false return or a null discount means nothing was chosen or the check failed,
                // and the method exits without changes.
                if (!MainHelper.Raw_Discount_Predefined(r, true, false, out var d, out var discPerc, out var setCustomerAndAddress, out var customer, out var address, out var exeUser,
                    discountStrId, discountEnt, ignoreVipCardCheck))
                    return;

                if (d is null)
                    return;

                // The same resolved number is used as a percentage or as an amount depending on
                // the discount type. A null number becomes zero, and the handed-off routine then
                // discounts by zero.
                if (d.IsPercentageType)
                    Func_Article_DiscountPercentage(discPerc ?? decimal.Zero, d, setCustomerAndAddress, customer, address, exeUser, FnNumbers.Item_Discount_Percentage);
                else
                    Func_Article_DiscountValue(discPerc ?? decimal.Zero, d, setCustomerAndAddress, customer, address, exeUser, FnNumbers.Item_Discount_Value);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(true, false);
            }
        }

        /// <summary>
        /// Clears discounts on every active item of the receipt, not just the selection, by calling
        /// DiscountItems with a zero amount, a zero percentage and no discount entity.
        /// </summary>
        private void Func_Article_DiscountClearAll(Users exeUser = null)
        {
            try
            {
                // Check if has Receipt
                var r = DbVars.receipt;
                if (!r.IsNotNullAndNotFinalized(false))
                    return;

                // No Items selected? -> Select all
                var l = r?.ritems?.Where(i => i.IsActiveStatus)?.ToList();
                // Any active item counts here, children included, unlike the parent-only filter
                // used in the void.
                if (l.IsNOE())
                {
                    SetStatus("No items", true);
                    return;
                }

                // Remove discount
                var r2 = DbOrder.DiscountItems(null, r, l, decimal.Zero, decimal.Zero, null,
                    false, null, null, true, exeUser,
                    FnNumbers.Item_Discount_ClearAll);

                // Has ERROR?
                if ((r2 != null) && r2.IsError)
                    SetStatus(r2.Text, r2.IsError);

                // Fire Reload Receipt event
                OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(true, false);
            }
        }

        /// <summary>
        /// Applies a percentage discount to the currently selected items. The percentage goes in
        /// the fifth DiscountItems argument, and the amount argument is zero.
        /// </summary>
        private void Func_Article_DiscountPercentage(object valObject, Discounts discount = null,
            bool setCustomerAndAddress = false, Customers customer = null, Addresses address = null, Users exeUser = null,
            FnNumbers fnnr = FnNumbers.Item_Discount_Percentage)
        {
            try
            {
                // Check if has Receipt
                var r = DbVars.receipt;
                // The percentage comes from valObject, or from the current input text when
                // valObject does not convert. If neither yields a decimal, the method returns
                // without a message.
                if (!r.IsNotNullAndNotFinalized(false))
                    return;

                // Check if has TotalControl
                if ((valObject.Object2Decimal() ?? base.GetCurrentInputText().Object2Decimal()) is not decimal a)
                    return;

                // Get selected Items
                var l = base.GetCurrentRItems();
                // Only the items selected in the basket are used. With none selected the operator
                // sees an error status.
                if (l.IsNOE())
                {
                    SetStatus("No items selected", true);
                    return;
                }

                // ALL selected items are blockdiscount
                if (l.Where(i => i.IsActiveStatusItemTypeParent).All(i => i.blockdiscount))
                {
                    // All() is true on an empty sequence. If the selection holds no active parent
                    // item (only children or voided lines), this message is shown too, even though
                    // no item is flagged blockdiscount.
                    SetStatus("All selected items cannot use discount", true);
                    return;
                }

                // Its a YES -> Discount has to have a COMMENT too?
                var comment = (string)null;
                // Asks for a comment only when the discount entity requires one. The prompt prints
                // the value with "0.###", so 12.5 shows as "12.5" and 10 as "10".
                if ((discount?.iscomment ?? false))
                    TouchKeyboardPopup.ShowPopup($"Enter COMMENT for Item Discount {a.ToString("0.###")}% ({discount.name}):", null, out comment);

                // Discount
                var r2 = DbOrder.DiscountItems(null, r, l, decimal.Zero, a, discount,
                    setCustomerAndAddress, customer, address, true, exeUser,
                    fnnr, comment);

                // Has ERROR?
                if (r2.IsNotOk())
                    SetStatus(r2.Text, r2.IsError);

                // Fire Reload Receipt event
                OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(true, false);
            }
        }

        /// <summary>
        /// Same flow as the percentage routine, but the number is an amount: it goes in the fourth
        /// DiscountItems argument, and the percentage argument is zero.
        /// </summary>
        private void Func_Article_DiscountValue(object valObject, Discounts discount = null,
            bool setCustomerAndAddress = false, Customers customer = null, Addresses address = null, Users exeUser = null,
            FnNumbers fnnr = FnNumbers.Item_Discount_Value)
        {
            try
            {
                // Check if has Receipt
                var r = DbVars.receipt;
                if (!r.IsNotNullAndNotFinalized(false))
                    return;

                // Check if has TotalControl
                if ((valObject.Object2Decimal() ?? base.GetCurrentInputText().Object2Decimal()) is not decimal a)
                    return;

                // Get selected Items
                var l = base.GetCurrentRItems();
                if (l.IsNOE())
                {
                    SetStatus("No items selected", true);
                    return;
                }

                // ALL selected items are blockdiscount
                if (l.Where(i => i.IsActiveStatusItemTypeParent).All(i => i.blockdiscount))
                {
                    SetStatus("All selected items cannot use discount", true);
                    return;
                }

                // Its a YES -> Discount has to have a COMMENT too?
                var comment = (string)null;
                // N2 always shows two decimals, so an amount of 5 appears as "5.00" in the prompt.
                if ((discount?.iscomment ?? false))
                    TouchKeyboardPopup.ShowPopup($"Enter COMMENT for Item Discount {a:N2} ({discount.name}):", null, out comment);

                // Discount
                var r2 = DbOrder.DiscountItems(null, r, l, a, decimal.Zero, discount,
                    setCustomerAndAddress, customer, address, true, exeUser,
                    fnnr, comment);

                // Has ERROR?
                if (r2.IsNotOk())
                    SetStatus(r2.Text, r2.IsError);

                // Fire Reload Receipt event
                OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(true, false);
            }
        }

        /// <summary>
        /// Like the percentage routine, but it targets every active item on the receipt instead of
        /// the selection, and it never links a customer or address.
        /// </summary>
        private void Func_Article_DiscountPercentageAll(object valObject, Discounts discount = null, Users exeUser = null)
        {
            try
            {
                // Check if has Receipt
                var r = DbVars.receipt;
                if (!r.IsNotNullAndNotFinalized(false))
                    return;

                // Check if has TotalControl
                if ((valObject.Object2Decimal() ?? base.GetCurrentInputText().Object2Decimal()) is not decimal a)
                    return;

                // Get ALL selected Items
                var l = r?.ritems?.Where(i => i.IsActiveStatus)?.ToList();
                // The basket selection is not consulted, so an empty selection does not stop the
                // discount. Only a receipt with no active items does.
                if (l.IsNOE())
                {
                    SetStatus("No items", true);
                    return;
                }

                // ALL selected items are blockdiscount
                if (l.Where(i => i.IsActiveStatusItemTypeParent).All(i => i.blockdiscount))
                {
                    SetStatus("All selected items cannot use discount", true);
                    return;
                }

                // Its a YES -> Discount has to have a COMMENT too?
                var comment = (string)null;
                // The same "0.###" formatting as the per-item prompt, with "ALL" in the text so
                // the operator can tell the two apart.
                if ((discount?.iscomment ?? false))
                    TouchKeyboardPopup.ShowPopup($"Enter COMMENT for ALL Item Discount {a.ToString("0.###")}% ({discount.name}):", null, out comment);

                // Discount
                var r2 = DbOrder.DiscountItems(null, r, l, decimal.Zero, a, discount,
                    false, null, null, true, exeUser,
                    FnNumbers.Item_Discount_PercentageAll, comment);

                // Has ERROR?
                if ((r2 != null) && r2.IsError)
                    SetStatus(r2.Text, r2.IsError);

                // Fire Reload Receipt event
                OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(true, false);
            }
        }

        /*--------------------------------------------------------------------------------------------*/

        private void Func_CustomerLookup(object customerObj, string strCustomerNr, bool forcePopup)
        {
            // Resolves a customer and an address, then stores both on the receipt. It tries the
            // given object first, then a customer number, and shows the popup when forced or when
            // nothing was found.
            try
            {
                var r = DbVars.receipt;
                if (!r.IsNotNullAndNotFinalized(false))
                    return;

                var c = customerObj as Customers;
                // The number is only tried when no object was given. Text such as "12a" fails
                // TryParse, c stays null, and the popup opens.
                if ((c is null) && (!String.IsNullOrEmpty(strCustomerNr)) && (Int32.TryParse(strCustomerNr, out var nr)))
                    c = Customers.GetByNr(null, nr, new[] { "*" });

                // Show popup or customerNr not OK or not register on DB
                if ((forcePopup) || (c is null))
                {
                    // Use EntityPopup
                    var runh = EntityPopup<Customers>.Popup(null, new CustomersUC(), c ?? r.customer,
                        false, true, true, false, true, false, true, null, true, null, true, false) as RR;
                    // Leaving the popup without a selection returns before the receipt is touched.
                    if (runh.IsNotOk())
                        return;

                    // Get selected customer from popup
                    c = runh.GetTag() as Customers;
                }

                // Get address
                var a = c?.address;
                // With zero or one address the customer's default address is used directly. With
                // more, the form opens preselecting the receipt's current address, and closing it
                // without a choice cancels the change.
                if ((c != null) && (c.AddressesCount > 1))
                {
                    // Use AddressesForm
                    var f = new AddressesForm(c, r.addressid);
                    GUIsHelper.ShowDialogFormMainAndDispose(f, this);
                    if (f.ResultAddress is null)
                        return;

                    a = f.ResultAddress;
                }

                // Set Customer
                var r2 = DbOrder.SetCustomer(null, r, c, a);
                // The chosen customer is passed as selectedObject so the reload can show it.
                if (r2.IsNotOk())
                    SetStatus(r2);

                // Fire Reload Receipt event
                OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt, selectedObject = c });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(true, false);
            }
        }

        /// <summary>
        /// Removes the customer and address from the receipt by passing null for both to
        /// SetCustomer.
        /// </summary>
        private void Func_CustomerClear()
        {
            try
            {
                var r = DbVars.receipt;
                if (!r.IsNotNullAndNotFinalized(false))
                    return;

                // Set Customer
                var r2 = DbOrder.SetCustomer(null, r, null, null);
                if (r2.IsNotOk())
                    SetStatus(r2);

                // Fire Reload Receipt event
                OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(true, false);
            }
        }

        /*--------------------------------------------------------------------------------------------*/

        /// <summary>
        /// Sends the payment link of the open receipt by SMS: the same job as
        /// Func_Order_SnapScanSmsPaymentLink, which does it with the link, SMS and receipt members
        /// that exist.
        /// </summary>
        private void Func_SmsFactory_SendPaymentLink() => Func_Order_SnapScanSmsPaymentLink();

        /*--------------------------------------------------------------------------------------------*/

        private void Func_DeliveryAddress_Set(FnNumbers fnnr)
        {
            // Edits the delivery address through the keyboard popup when fnnr is
            // Delivery_Address_Set. It then pushes the new address to Loop when the receipt is
            // linked to a Loop order.
            try
            {
                // Get Receipt and check if OK
                var r = DbVars.receipt;
                if (!r.IsNotNullAndNotFinalized(false))
                    return;

                // SHOW
                var a = default(string);
                // For any other fnnr, a stays null. Nothing is written, the basket still reloads,
                // and the Loop step below is skipped.
                if (fnnr == FnNumbers.Delivery_Address_Set)
                {
                    // Show value
                    a = r.DeliveryAddress;

                    // Show keyboard POPUP
                    if (!TouchKeyboardPopup.ShowPopup("Delivery Address:", a, out a))
                        return;

                    // SET
                    var r2 = DbOrder.SetDeliveryAddress(null, r, a, false, null);
                    // Cancelling the keyboard popup returns before this point, so the receipt is
                    // left unchanged.
                    if (r2.IsNotOk())
                        SetStatus(r2);
                }

                // Fire Reload Receipt event
                OnReloadBasket(this, new ReloadBasket_Args() { receipt = r });

                // Loop set Delivery Address
                if (((a.IsNotNOE())) && (r.loop_orderid.IsNotNOE()) && ApiLoop.IsEnabledAndConfigured)
                {
                    // Update Loop
                    var pf = new ProgressForm(true, false);

                    // Run form
                    pf.Load += async (sender, e) =>
                    {
                        try
                        {
                            // Reached only when an address was entered, the receipt has a Loop
                            // order id, and Loop is configured. pf.rr is not checked afterwards,
                            // and the basket reloads again once the dialog closes.
                            pf.SetProgress("Loop: Updating Order Delivery Address...", 1, 1);
                            (pf.rr, _, _, _) = await ApiLoop.MainUpdateDeliveryAddressAsync(r);
                        }
                        finally
                        {
                            pf.Close();
                        }
                    };

                    // Show form
                    GUIsHelper.ShowDialogFormMainAndDispose(pf);

                    // Fire Reload Receipt event
                    OnReloadBasket(this, new ReloadBasket_Args() { receipt = r });
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(true, false);
            }
        }

        /// <summary>
        /// Edits the delivery instructions through the keyboard popup.
        /// </summary>
        private void Func_DeliveryInstructions_Set(FnNumbers fnnr)
        {
            try
            {
                // Get Receipt and check if OK
                var r = DbVars.receipt;
                if (!r.IsNotNullAndNotFinalized(false))
                    return;

                // SHOW
                var p = default(string);
                // For any other fnnr, p stays null and SetDeliveryInstructions below receives
                // null. Cancelling the popup returns without writing.
                if (fnnr == FnNumbers.Delivery_Instructions_Set)
                {
                    // Show value
                    p = r.DeliveryInstructions;

                    // Show keyboard POPUP
                    if (!TouchKeyboardPopup.ShowPopup("Delivery Instructions:", p, out p))
                        return;
                }

                // SET
                var r2 = DbOrder.SetDeliveryInstructions(null, r, p, false, null);
                // An error is only reported in the status bar, and the basket reloads either way.
                if (r2.IsNotOk())
                    SetStatus(r2);

                // Fire Reload Receipt event
                OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(true, false);
            }
        }

        /// <summary>
        /// Edits the delivery mobile number in the same way as the instructions.
        /// </summary>
        private void Func_DeliveryMobile_Set(FnNumbers fnnr)
        {
            try
            {
                // Get Receipt and check if OK
                var r = DbVars.receipt;
                if (!r.IsNotNullAndNotFinalized(false))
                    return;

                // SHOW
                var m = default(string);
                // For any other fnnr, m stays null and SetDeliveryMobile receives null. Cancelling
                // the popup returns without writing.
                if (fnnr == FnNumbers.Delivery_Mobile_Set)
                {
                    // Show value
                    m = r.DeliveryMobileNo;

                    // Show keyboard POPUP
                    if (!TouchKeyboardPopup.ShowPopup("Delivery Mobile No:", m, out m))
                        return;
                }

                // SET
                var r2 = DbOrder.SetDeliveryMobile(null, r, m, false, null);
                // As with the instructions, a failed write is shown in the status bar and the
                // basket is reloaded anyway.
                if (r2.IsNotOk())
                    SetStatus(r2);

                // Fire Reload Receipt event
                OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                ZeroFunc(true, false);
            }
        }
    }
}
