/*
 * Turns function-button numbers from the order screen into actions, and rings up a single article,
 * with the confirmation, quantity, price and stock checks that needs. CallFunction stops the
 * logout timer and may ask for a yes/no confirmation. It then hands the arguments to a handler on
 * this control or on MainHelper. Its finally block restarts the timer and restores focus.
 * Func_PurchaseRefundArticle works on the shared DbVars.receipt: it resolves the article, fixes
 * quantity, price level and price, runs the out-of-stock prompts and the modifier step, then books
 * the line through DbOrder.ArticlePurchaseOrRefund and reloads the basket. The two
 * PromptOutOfStock methods return false when the user declines or fails the security check, and
 * that ends the ring-up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GUIs;
using GUIs.Common;
using GUIs.Common.All;
using GUIs.Common.Popup;
using GUIs.Manager;
using System.Data.Common;
using StandardDataDb.Provider;
using StandardDataDb.Entities;
using StandardUtilities;
using StandardDataDb;
using StandardPure;
using System.Data.SqlClient;
using System.Dynamic;
using System.Data;
using Utilities;
using ePOS.GUI.Forms;
using GUIs.Keyboard.Touch;
using Devices;
using static Devices.Type.Scale;

namespace ePOS.GUI.MainPanels.Order
{
    internal partial class OrderUC : MasterUserControl
    {
        #pragma warning disable 4014

        /// <summary>
        /// Every path here returns null, including the exception path, so callers get no result
        /// object and no exception. arg1 to arg3 are raw strings whose meaning depends on fnnr, and
        /// each handler parses them itself. yesno turns on a confirmation dialog before any
        /// dispatch.
        /// </summary>
        public override object CallFunction(object sender, FnNumbers fnnr,
                                            string arg1 = null, string arg2 = null, string arg3 = null, bool yesno = false)
        {
            try
            {
                // The logout timer stays stopped while a handler runs, because handlers may open
                // modal dialogs. The finally block restarts it only under the condition checked
                // there.
                StopLogoutTimer();

                // Both "not set" values leave before the confirmation and the switch. The finally
                // block still runs, so NotSet still takes focus and NotSetNonFocus does not.
                if (fnnr == FnNumbers.NotSet
                    || fnnr == FnNumbers.NotSetNonFocus)
                {
                    return null;
                }

                // Any answer other than Yes returns without calling a handler. For Settlement and
                // Payment_Add the same flag is also forwarded to Func_Settle.
                if (yesno
                    && System.Windows.Forms.MessageBox.Show("Are you sure you want to use this function?", "?", System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                {
                    return null;
                }

                // Some cases call methods on this control and others call MainHelper. A few share
                // one handler and pass fnnr along so that the handler can tell which function was
                // pressed.
                switch (fnnr)
                {
                    //==

                    case FnNumbers.Zero:
                        // Zero and Text_Clear both call ZeroFunc with (false, false). The ring-up
                        // path below calls it with (true, true).
                        ZeroFunc(false, false);
                        break;

                    case FnNumbers.Text_Clear:
                        ZeroFunc(false, false);
                        break;

                    case FnNumbers.Text_AddSeparator:
                        // Text_AddSeparator passes arg1 to Func_Text_Set, not to Func_Text_Add.
                        Func_Text_Set(arg1);
                        break;

                    case FnNumbers.Text_Add:
                        Func_Text_Add(arg1);
                        break;

                    case FnNumbers.Text_Insert:
                        Func_Text_Insert(arg1);
                        break;

                    case FnNumbers.Text_Enter:
                        Func_Text_Enter();
                        break;

                    case FnNumbers.Text_Backspace:
                        Func_Text_Backspace();
                        break;

                    //==

                    case FnNumbers.Basket_Up:
                        Func_BasketMoveUp();
                        break;

                    case FnNumbers.Basket_Down:
                        Func_BasketMoveDown();
                        break;

                    case FnNumbers.Basket_Up_End:
                        Func_BasketMoveUpEnd();
                        break;

                    case FnNumbers.Basket_Down_End:
                        Func_BasketMoveDownEnd();
                        break;

                    case FnNumbers.Basket_Keyboard:
                        Func_Basket_Keyboard();
                        break;

                    case FnNumbers.Basket_Select_All:
                        Func_BasketSelectAll();
                        break;

                    case FnNumbers.Basket_Select_None:
                        Func_BasketSelectNone();
                        break;

                    //==

                    case FnNumbers.Order_Popup:
                        Func_Order_Popup();
                        break;

                    case FnNumbers.Order_Next:
                        Func_Order_Next();
                        break;

                    case FnNumbers.Order_Prev:
                        Func_Order_Prev();
                        break;

                    case FnNumbers.Order_Info:
                        Func_Order_Info();
                        break;

                    //==

                    case FnNumbers.Receipt_Refund:
                        Func_Receipt_Refund();
                        break;

                    //==

                    case FnNumbers.Item_Buy_ID:
                        // Passing sender lets the article be resolved from the pressed button.
                        // arg1 is the article id, arg2 an optional price and arg3 an optional
                        // quantity. ringupBarcodePrice is null, and ringupBy gets
                        // default(RItems.RItemRingupBy) rather than being left at its null
                        // default.
                        Func_PurchaseRefundArticle(sender, arg1, arg2, arg3, null, default(RItems.RItemRingupBy));
                        break;

                    case FnNumbers.Item_Buy_Barcode:
                        // Barcode and PLU purchases take the same three raw arguments as the ID
                        // purchase, but their own handlers do the parsing.
                        Func_Article_Buy_Barcode(arg1, arg2, arg3);
                        break;
                        
                    case FnNumbers.Item_Buy_PLU:
                        Func_Article_Buy_PLU(arg1, arg2, arg3);
                        break;

                    case FnNumbers.Item_Buy_Lookup:
                        Func_Article_Buy_Lookup(arg1);
                        break;

                    case FnNumbers.FreeModif_MenuItem_Buy_ID:
                        Func_FreeModif_PurchaseRefund_ID(sender, arg1, arg2, arg3);
                        break;

                    case FnNumbers.FreeModif_Remove:
                        Func_FreeModif_Remove();
                        break;

                    case FnNumbers.Modif_Tag:
                        Func_Modif_Tag(null);
                        break;

                    //==

                    case FnNumbers.Item_Increase:
                        Func_Article_Increase(arg1);
                        break;

                    case FnNumbers.Item_Decrease:
                        Func_Article_Decrease(arg1);
                        break;

                    case FnNumbers.Item_ReOrder:
                        Func_Article_ReOrder();
                        break;

                    case FnNumbers.Receipt_ReOrder:
                        // Both re-order functions use one handler. The boolean is false here and
                        // true for the customer variant below.
                        Func_Receipt_ReOrder(null, false, arg1, arg2);
                        break;

                    case FnNumbers.Receipt_Customer_ReOrder:
                        Func_Receipt_ReOrder(null, true, arg1, arg2);
                        break;

                    case FnNumbers.Item_Edit_Modifiers:
                        Func_Article_Edit_Modifiers();
                        break;

                    case FnNumbers.Item_Edit_Price:
                        Func_Article_Edit_Price();
                        break;

                    case FnNumbers.Item_Qty_Edit:
                        // Here the lookup runs with a null article and arg1. The ring-up path
                        // passes the article itself when stock quantity mode is on.
                        MainHelper.Func_Article_Qty_Edit_Lookup(null, arg1);
                        break;

                    case FnNumbers.Item_Qty_Edit_Click:
                        Func_Article_Qty_Edit_Click();
                        break;

                    case FnNumbers.MenuItem_OutOfStock_Edit:
                        MainHelper.Func_MenuItem_OutOfStock_Edit_Lookup(null, null, arg1);
                        break;

                    case FnNumbers.MenuItem_OutOfStock_Edit_Click:
                        Func_MenuItem_OutOfStock_Edit_Click();
                        break;

                    case FnNumbers.MenuItem_OutOfStock_ClearAll:
                        MainHelper.Func_MenuItem_OutOfStock_ClearAll();
                        break;

                    case FnNumbers.Item_Qty_ClearAll:
                        MainHelper.Func_Article_Qty_ClearAll();
                        break;

                    case FnNumbers.Flag_Multiply:
                        Func_Multiply(arg1);
                        break;

                    //==

                    case FnNumbers.Item_Discount_Predefined:
                        Func_Article_Discount_Predefined(arg1);
                        break;

                    case FnNumbers.Item_Discount_ClearAll:
                        Func_Article_DiscountClearAll();
                        break;

                    case FnNumbers.Item_Discount_Percentage:
                        Func_Article_DiscountPercentage(arg1);
                        break;

                    case FnNumbers.Item_Discount_Value:
                        Func_Article_DiscountValue(arg1);
                        break;

                    case FnNumbers.Item_Discount_PercentageAll:
                        Func_Article_DiscountPercentageAll(arg1);
                        break;

                    case FnNumbers.Item_Void:
                        Func_Article_Void();
                        break;

                    case FnNumbers.Order_Void:
                        Func_Receipt_Void();
                        break;

                    //==

                    case FnNumbers.Receipt_Tip_Predefined:
                        // The tip handler gets fnnr as well as arg1, unlike the discount handler
                        // below it.
                        MainHelper.Func_Receipt_Tip_Predefined(fnnr, arg1);
                        break;

                    case FnNumbers.Receipt_Discount_Predefined:
                        MainHelper.Func_Receipt_Discount_Predefined(arg1);
                        break;

                    // The three service-charge labels have no statements of their own, so they
                    // fall through to one call that receives fnnr and acts on the value that was
                    // pressed.
                    case FnNumbers.ServiceCharge_Clear:
                        // all handled in one function

                    case FnNumbers.ServiceCharge_Percentage:
                        // all handled in one function

                    case FnNumbers.ServiceCharge_Amount:
                        // all handled in one function

                        MainHelper.Func_ServiceChargeOverride_SetClear(fnnr, arg1);
                        break;

                    // Percentage and amount surcharges share one handler that receives fnnr,
                    // sender and all three arguments.
                    case FnNumbers.Surcharge_Percentage:
                    case FnNumbers.Surcharge_Amount:
                        MainHelper.Func_Surcharge(sender, fnnr, arg1, arg2, arg3);
                        break;

                    case FnNumbers.Surcharge_ClearAll:
                        MainHelper.Func_Surcharge_Clear();
                        break;

                    //==

                    case FnNumbers.Receipt_Invoice:
                        MainHelper.Func_Receipt_Invoice(null, arg1);
                        break;

                    case FnNumbers.Receipt_Copy:
                        MainHelper.Func_Receipt_Copy(null, arg1);
                        break;

                    case FnNumbers.Recipe_Lookup:
                        MainHelper.Func_Recipes_Search();
                        break;

                    //==

                    case FnNumbers.Split_Check:
                        Func_Split_Check();
                        break;

                    case FnNumbers.Guest_Qty:
                        Func_Guest_Qty();
                        break;

                    case FnNumbers.Hold_Order:
                        // The hold flag is true whenever arg1 is neither null nor empty, so the
                        // content of arg1 is never read, only whether it is present.
                        Func_Hold_Order(StrHelper.IsNotNOE(arg1));
                        break;

                    case FnNumbers.Unhold_Order:
                        Func_Unhold_Order(StrHelper.IsNotNOE(arg1));
                        break;

                    case FnNumbers.Hold_Items:
                        Func_Hold_Items();
                        break;

                    case FnNumbers.Unhold_Items:
                        Func_Unhold_Items();
                        break;

                    case FnNumbers.Kitchen_Note_Search:
                        Func_Kitchen_Note_Search();
                        break;

                    case FnNumbers.Kitchen_Note_ID:
                        Func_Kitchen_Note_Id(sender, arg1);
                        break;

                    case FnNumbers.Label_Search:
                        Func_Label_Search(sender, arg1);
                        break;

                    case FnNumbers.Label_ID:
                        Func_Label_Id(sender, arg1);
                        break;

                    //==

                    case FnNumbers.Item_Transfer:
                        Func_Transfer_Items();
                        break;

                    case FnNumbers.Tag_Order_Set:
                        MainHelper.Func_Tag_Bill_Set(DbVars.receipt, arg1, true);
                        break;

                    case FnNumbers.Tag_Order_Clear:
                        MainHelper.Func_Tag_Bill_Clear();
                        break;

                    case FnNumbers.Tag_Item_Set:
                        Func_Tag_Item_Set(arg1);
                        break;

                    case FnNumbers.Tag_Item_Clear:
                        Func_Tag_Item_Clear();
                        break;

                    case FnNumbers.Tag_Item_Clear_All:
                        Func_Tag_Item_Clear_All();
                        break;

                    //==

                    case FnNumbers.FOC_Item_Set:
                        Func_FOC_Item_Set();
                        break;

                    case FnNumbers.FOC_Item_Clear:
                        Func_FOC_Item_Clear();
                        break;

                    case FnNumbers.FOC_Order_Set:
                        Func_FOC_Order_Set();
                        break;

                    case FnNumbers.FOC_Order_Clear:
                        Func_FOC_Order_Clear();
                        break;

                    //==

                    case FnNumbers.Customer_Lookup:
                        // The third argument is true when arg3 is non-empty. Any text, even "0",
                        // counts as true.
                        Func_CustomerLookup(sender, arg1, !StrHelper.IsNOE(arg3));
                        break;

                    case FnNumbers.Customer_Clear:
                        Func_CustomerClear();
                        break;

                    case FnNumbers.SmsFactory_SendPaymentLink:
                        Func_SmsFactory_SendPaymentLink();
                        break;

                    case FnNumbers.SmsFactory_GetBalance:
                        MainHelper.Func_SmsFactory_GetBalance();
                        break;

                    //==

                    case FnNumbers.Delivery_Address_Set:
                    // Each delivery field has Set and Clear numbers that fall through to one
                    // handler, and fnnr tells it whether to set or clear.
                    case FnNumbers.Delivery_Address_Clear:
                        Func_DeliveryAddress_Set(fnnr);
                        break;

                    case FnNumbers.Delivery_Instructions_Set:
                    case FnNumbers.Delivery_Instructions_Clear:
                        Func_DeliveryInstructions_Set(fnnr);
                        break;

                    case FnNumbers.Delivery_Mobile_Set:
                    case FnNumbers.Delivery_Mobile_Clear:
                        Func_DeliveryMobile_Set(fnnr);
                        break;

                    case FnNumbers.Delivery_CustomerName_Set:
                    case FnNumbers.Delivery_CustomerName_Clear:
                        Func_DeliveryCustomerName_Set(fnnr);
                        break;

                    case FnNumbers.OrderState_Set:
                        Func_OrderState_Set(arg1);
                        break;

                    case FnNumbers.LoyaltyBox_Set_Member:
                        MainHelper.Func_LoyaltyBox_Set_Member();
                        break;

                    case FnNumbers.LoyaltyBox_Clear_Member:
                        MainHelper.Func_LoyaltyBox_Clear_Member();
                        break;

                    case FnNumbers.Loop_CreateOrder:
                        MainHelper.Func_Loop_CreateOrder(DbVars.receipt);
                        break;

                    case FnNumbers.Loop_CancelOrder:
                        MainHelper.Func_Loop_CancelOrder();
                        break;

                    case FnNumbers.Loop_UpdateDeliveryAddress:
                        MainHelper.Func_Loop_UpdateDeliveryAddress();
                        break;

                    //==

                    case FnNumbers.PriceLevel_Order_Set:
                        Func_PriceLevel_Order_Set(arg1);
                        break;

                    case FnNumbers.PriceLevel_Order_Clear:
                        Func_PriceLevel_Order_Clear();
                        break;

                    //==

                    case FnNumbers.PriceLevel_Item_Set:
                        Func_PriceLevel_Item_Set(arg1);
                        break;

                    case FnNumbers.PriceLevel_Item_Clear:
                        Func_PriceLevel_Item_Clear();
                        break;

                    case FnNumbers.TakeAway_Set:
                        // Take-away goes through the item price-level handler, which takes a
                        // string id, so TakeawayId is converted with ToString. Unset is the same
                        // call as PriceLevel_Item_Clear.
                        Func_PriceLevel_Item_Set(PriceLevels.TakeawayId.ToString());
                        break;

                    case FnNumbers.TakeAway_Unset:
                        Func_PriceLevel_Item_Clear();
                        break;

                    case FnNumbers.CashDrawer_KickOut:
                        MainHelper.Func_CashDrawer_KickOut(true, null, null, null);
                        break;

                    //==

                    case FnNumbers.Settlement:
                    // Settlement and Payment_Add share Func_Settle. It gets fnnr to tell them
                    // apart, the three arguments and the yesno flag that was already used for the
                    // confirmation above.
                    case FnNumbers.Payment_Add:
                        Func_Settle(fnnr, arg1, arg2, arg3, yesno);
                        break;

                    case FnNumbers.Logout:
                        // Logout differs from Exit_NoLogout only in the first flag, and
                        // Exit_NoLogout differs from Exit_NoLogout_NoTimeout only in the second.
                        // The third flag is false in all three.
                        Func_ExitOrLogout(true, true, false, arg1);
                        break;

                    case FnNumbers.Exit_NoLogout_NoTimeout:
                        Func_ExitOrLogout(false, false, false, arg1);
                        break;

                    case FnNumbers.Exit_NoLogout:
                        Func_ExitOrLogout(false, true, false, arg1);
                        break;

                    case FnNumbers.Order_GuestCheckPrint:
                        Func_Order_GuestCheckPrint(arg1);
                        break;

                    case FnNumbers.Order_KitchenSend:
                        Func_Order_KitchenSend();
                        break;

                    case FnNumbers.Order_KitchenReSend:
                        Func_Order_KitchenReSend();
                        break;

                    //==

                    case FnNumbers.Miscellaneous_Popup:
                        MainHelper.Func_Misc();
                        break;

                    case FnNumbers.Function_FromText:
                        // The second argument is true when arg2 is non-empty, so the text of arg2
                        // is not read.
                        MainHelper.Func_FunctionFromText(arg1, !StrHelper.IsNOE(arg2));
                        break;

                    case FnNumbers.Trace_SendFiles:
                        MainHelper.Func_Trace_SendFiles();
                        break;

                    case FnNumbers.Trace_SwitchMode:
                        MainHelper.Func_Trace_SwitchMode();
                        break;

                    //==

                    case FnNumbers.NotSet:
                        break;

                    default:
                        // An unmapped fnnr does not throw. It puts the enum name into the status
                        // line with the error flag set.
                        SetStatus(string.Format("'{0}' function not implemented...", fnnr), true);
                        break;
                }

                return null;
            }
            catch (Exception ex)
            {
                // The trace records fnnr both as a number and as a name, plus every argument, so a
                // failing button can be found from the log. The exception is then swallowed.
                TraceHelper.Ex(
                    $"Exception for fnnr {(int)fnnr} ({fnnr.ToString()}): arg1='{arg1}', arg2='{arg2}', arg3='{arg3}', yesno={yesno}\r\n{ex}",
                    typeof(OrderUC)
                );

                return null;
            }
            finally
            {
                // The timer restarts only if this control is still the current main panel after
                // the handler ran. An exit or logout handler may have switched panels.
                if (GuiVars.CurrentMainPanel == this)
                {
                    StartLogoutTimer();
                }
                // NotSetNonFocus is the only value that skips restoring focus, which lets a caller
                // run a function without pulling focus back to this control.
                if (fnnr != FnNumbers.NotSetNonFocus)
                {
                    SetFocus();
                }
            }
        }

        /// <summary>
        /// Quantity and price arrive as strings and are parsed invariantly. When either is null or
        /// unparsable, the method falls back: quantity comes from the scale, manual entry or
        /// Multiplication, and price from the price tables. Every early return still reaches the
        /// finally block, so ZeroFunc(true, true) runs whether the line is booked, rejected or
        /// fails.
        /// </summary>
        private void Func_PurchaseRefundArticle(object sender, string strArticleId, string strPrice, string strQuantity,
                                                decimal? ringupBarcodePrice = null, RItems.RItemRingupBy? ringupBy = null, string ringupData = null,
                                                bool forceIsScale = false)
        {
            try
            {
                Receipts receipt = DbVars.receipt;
                // With no receipt, or a finalized one, the method returns quietly with no status
                // message.
                if (!DbVars.IsNotNullAndNotFinalized(receipt))
                {
                    return;
                }

                // menuItem comes back through the out parameter and may be null. The later steps
                // check for null each time they read its price level, quantity, out-of-stock flag
                // or modifier template.
                var article = MainHelper.Sender2Article(sender, out var menuItem, strArticleId, "@");
                if (article == null)
                {
                    SetStatus("Item not found", true);
                    return;
                }

                if (!article.isactive)
                {
                    SetStatus(article.name + " is disabled", true);
                    return;
                }

                // Kitchen-note and label articles are never booked here. They go to their own
                // handlers with the article as sender and a null id.
                if (article.IsKitchenNoteType)
                {
                    Func_Kitchen_Note_Id(article, null);
                    return;
                }

                if (article.IsLabelType)
                {
                    Func_Label_Id(article, null);
                    return;
                }

                // In stock-quantity mode, pressing an item edits its stock quantity and does not
                // sell it.
                if (IsStockQtyMode)
                {
                    MainHelper.Func_Article_Qty_Edit_Lookup(article, null);
                    return;
                }

                // Out-of-stock editing needs a menu item. When menuItem is null in that mode,
                // execution falls through and the article is rung up normally.
                if (IsOutOfStockMode
                    && menuItem != null)
                {
                    MainHelper.Func_MenuItem_OutOfStock_Edit_Lookup(sender as FunctionButton, menuItem);
                    return;
                }

                // allow ringing up one type on only one type
                var onlyReceiptTypeEnum = article.OnlyReceiptTypeEnumExe;
                if (onlyReceiptTypeEnum != null
                    && receipt.typeEnum != onlyReceiptTypeEnum.Value)
                {
                    if (!MainHelper.CheckLevel(
                        "secpro_onlyreceipttype",
                        $"'{article.name}' is restricted to " + article.OnlyReceiptTypeExeDisplay + " only",
                        out _
                    ))
                    {
                        return;
                    }
                }

                // 20181214: input multiplying on non-scale item and ask for weight on scale one!
                decimal qty = 1;
                // For scale articles, qty is a weight. It comes from the scale when a reading is
                // OK, otherwise from manual entry.
                if (article.isscale)
                {
                    ScaleResult scaleResult = null;
                    if (DeviceManager.MyScale != null)
                    {
                        // The loop repeats until a reading is OK. A Yes answer reads again, a
                        // Cancel result leaves the loop for manual entry, and any other result
                        // aborts the whole ring-up.
                        do
                        {
                            scaleResult = DeviceManager.MyScale.GetWeight();
                            if (scaleResult != null && scaleResult.IsOK)
                            {
                                break;
                            }
                            var resYesNo = YesNoForm.ShowPopupYesNo(((scaleResult != null) ? scaleResult.GetStatus() : "Scale not connected!") + " Do you want try again?", null, "ENTER WEIGHT MANUALLY", "YES", "NO", false);

                            if (resYesNo == YesNoForm.YesNoResult.Cancel)
                            {
                                break;
                            }
                            if (resYesNo != YesNoForm.YesNoResult.Yes)
                            {
                                return;
                            }
                        }
                        while (true);
                    }

                    // This is reached when no scale is configured or the loop ended without an OK
                    // reading. The "Scale not configured!" prefix appears only in the first case.
                    if (scaleResult == null || (!scaleResult.IsOK))
                    {
                        var dec = DecimalForm.ShowPopup(
                            (DeviceManager.MyScale == null ? "Scale not configured!\n\n" : "") +
                            "Enter weight manually (in kg)\nfor \"" + article.name + "\"",
                            "0.###",
                            (decimal?)null,
                            (decimal?)0m,
                            null,
                            true,
                            true,
                            true
                        );


                        // A null or non-positive weight aborts, so a scale article is never booked
                        // with a zero or negative quantity.
                        if (dec == null || dec <= 0)
                        {
                            return;
                        }

                        qty = dec.Value;
                    }
                    else
                    {
                        qty = scaleResult.kg;
                    }
                }
                else
                {
                    // For a non-scale article, an explicit quantity wins over the current
                    // multiplier. For example, "2.5" gives 2.5, and null gives Multiplication,
                    // which could be 3.
                    qty = (strQuantity.TryParseNullAsInvariantDecimal() ?? this.Multiplication);
                }

                // pricelvl
                var pricelvl = receipt.PriceLevelVisibleForCurrents;
                if (pricelvl.GetIdNullable() == receipt.PriceLevelId)
                {
                    pricelvl = null;
                }
                if (menuItem?.pricelvl != null)
                {
                    pricelvl = menuItem.pricelvl;
                }

                // price
                Prices price = menuItem?.GetPrice(pricelvl ?? receipt.pricelvl) ?? article.GetPrice(pricelvl ?? receipt.pricelvl) ?? new Prices();
                if (price.TaxRate == null)
                {
                    SetStatus(article.name + " has no Tax", true);
                    return;
                }

                decimal atPrice;
                var parsedPrice = strPrice.TryParseNullAsInvariantDecimal();
                // An explicit price argument overwrites brutto and skips the open-price prompt,
                // even for an open-price item.
                if (parsedPrice != null)
                {
                    atPrice = parsedPrice.Value;
                    price.brutto = atPrice;
                }
                else if (price.isopenprice)
                {
                    // An open-price item without an explicit price first needs the
                    // "secpro_ringup_openpricename" level.
                    if (!MainHelper.CheckLevel(
                        "secpro_ringup_openpricename",
                        $"Ring up Open Price '{article.name}' item",
                        out _
                    ))
                    {
                        return;
                    }

                    // The form starts from the current brutto and quantity and is told whether
                    // this is a scale line, which includes the forceIsScale case. It can change
                    // both values.
                    var openPriceForm = new OpenPriceForm(article.name, price.brutto, qty, article.isscale || forceIsScale);
                    openPriceForm.ShowDialogFormMainAndDispose(this);

                    decimal? resultPrice = openPriceForm.ResultPrice;
                    decimal? resultQty = openPriceForm.ResultQty;
                    // The user must supply both a price and a quantity in the form. If either is
                    // missing the ring-up is abandoned.
                    if (resultPrice != null && resultQty != null)
                    {
                        price.brutto = resultPrice.Value;
                        qty = resultQty.Value;
                    }
                    else
                    {
                        return;
                    }
                }
                // This check comes after the explicit-price and open-price steps, so it only
                // catches items left with no brutto from any source.
                if (price.brutto == null)
                {
                    SetStatus(article.name + " has no Price", true);
                    return;
                }

                // multiplier from menu item
                if (!article.isscale
                    && menuItem != null
                    && menuItem.Quantity != 1)
                {
                    qty *= menuItem.Quantity;
                }


                // The stock check sees the final quantity. A false result means the user declined
                // or failed the security check. purchaseOutOfStock is later passed to DbOrder.
                if (!PromptOutOfStock_SingleArticle(
                    receipt,
                    article, menuItem,
                    qty,
                    out var purchaseOutOfStock,
                    out var exeUser
                ))
                {
                    return;
                }

                string receiptName = article.ReceiptName;
                // An open-name item needs the same security profile as an open price, then a name
                // typed on the touch keyboard. Cancelling the keyboard aborts.
                if (article.isopenname)
                {
                    if (!MainHelper.CheckLevel(
                        "secpro_ringup_openpricename",
                        $"Ring up Open Name '{receiptName}' item",
                        out _
                    ))
                    {
                        return;
                    }

                    if (!(TouchKeyboardPopup.ShowPopup("Enter Item NAME:", receiptName, out receiptName)))
                    {
                        return;
                    }
                }

                // The modifier template comes from the menu item when one exists, otherwise from
                // the article.
                Guid? modifTempExeId = (menuItem != null ? menuItem.ModifTempExeId : article.ModifTempId);

                // The modifier step gets the final name, price and quantity. It returns the chosen
                // template and modifier acts, plus its own out-of-stock flag. A false result
                // aborts.
                if (!HandleArticleModifiers_RAW(
                    true,
                    receiptName,
                    modifTempExeId,
                    receipt, pricelvl,
                    price.brutto.Value, qty,
                    null,
                    out var modifTemp,
                    out var modifItemActs,
                    out var purchaseOutOfStock_Modifs
                ))
                {
                    return;
                }

                // Once an out-of-stock sale has been approved for the article or by the modifier
                // step, the modifier-act stock prompt below is skipped.
                purchaseOutOfStock |= purchaseOutOfStock_Modifs;

                if (!purchaseOutOfStock
                    && !PromptOutOfStock_ModifItemActs(
                        receipt,
                        modifItemActs,
                        qty,
                        out purchaseOutOfStock
                    ))
                {
                    return;
                }

                // Every value worked out above goes into one call. Grouping mode and split-on-buy
                // come from AppSetts, and the barcode price, ringup-by and ringup-data values pass
                // through unchanged from the caller.
                var rr = DbOrder.ArticlePurchaseOrRefund(
                    null,
                    receipt,
                    pricelvl,
                    DbVars.session,
                    receiptName,
                    article,
                    modifTemp,
                    modifItemActs,
                    price.brutto.Value,
                    qty,
                    price.TaxRate.Value,
                    #region
                    null,
                    AppSetts.Receipt_GroupByMode,
                    #endregion
                    menuItem,
                    false,
                    null,
                    null,
                    0,
                    forceIsScale,
                    AppSetts.SplitItemsWhenBuy,
                    purchaseOutOfStock,
                    ringupBarcodePrice,
                    ringupBy,
                    ringupData
                );
                // A failed result is shown in the status line, but the basket is still reloaded,
                // with the result's tag as the selected object.
                if (rr.IsNotOk())
                {
                    SetStatus(rr);
                }

                this.OnReloadBasket(this, new ReloadBasket_Args()
                {
                    receipt = receipt,
                    selectedObject = rr.GetTag()
                });
            }
            catch (Exception ex)
            {
                // Exceptions are only traced, and the finally block still clears the input state.
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
            finally
            {
                this.ZeroFunc(true, true);
            }
        }

        /// <summary>
        /// Returns true to let the ring-up continue and false to abort it. purchaseOutOfStock
        /// becomes true only after the user confirms and passes the security check. exeUser is
        /// whoever CheckLevel returns.
        /// </summary>
        private bool PromptOutOfStock_SingleArticle(
            Receipts receipt,
            Articles article, MenuItems menuItem,
            decimal buytotal_measure,
            out bool purchaseOutOfStock,
            out Users exeUser
        )
        {
            purchaseOutOfStock = false;
            exeUser = null;

            // Only purchase-type receipts are checked, so other receipt types always pass with no
            // flag.
            if (!receipt.IsPurchaseType)
            {
                return true;
            }

            // The stock sum is refreshed with ReadUncommitted right before the comparison.
            article.RefreshQtySum(null, IsolationLevel.ReadUncommitted);
            var qtyParnt = article.QtySum;
            // This triggers for a stock article whose known sum is below the quantity, for example
            // sum 3 and buy 5 but not buy 3, or for a menu item marked out of stock. An article
            // with a null sum triggers only through the menu-item flag.
            if ((article.isstock && qtyParnt != null && buytotal_measure > qtyParnt.Value)
                || (menuItem != null && menuItem.isoutofstock == true))
            {
                // When no cached "secpro_ringup_outofstock" profile exists for this register, job
                // and user, no prompt is shown and the method returns true with purchaseOutOfStock
                // still false.
                if (AppSetts.GetCachedSecProfile("secpro_ringup_outofstock", DbVars.cashregister, DbVars.CurrentUserJob, DbVars.user) != null)
                {
                    // The wording uses "is" when the menu item is flagged and "will be" when the
                    // sale would exceed stock. The stock line is built only when the sum is known,
                    // and the quantity line only when the quantity is not 1.
                    if (GUIs.Common.Popup.YesNoForm.ShowPopup(
                        StrHelper.JoinNotNOE(
                            "\n",
                            new string[]
                            {
                                "'" + article.name + "' " +
                                ((menuItem != null && menuItem.isoutofstock == true) ? "is" : "will be") +
                                " Out Of Stock!",
                                " ",
                                "Are you sure you want to ring it up?",
                                (qtyParnt != null ? ($"Current Stock Qty = {qtyParnt:0.###}") : null),
                                (buytotal_measure != 1 ? ($"Ring up Qty {buytotal_measure:0.###}") : null)
                            }
                        ),
                        null,
                        null,
                        "YES",
                        "NO",
                        false
                    ) != true)
                    {
                        return false;
                    }

                    // The security prompt calls the line a free-modifier when the menu item's
                    // fnnrIsModifier is true, and an item otherwise.
                    string action = (menuItem?.fnnrIsModifier == true ? "free-modifier" : "item");
                    if (!MainHelper.CheckLevel(
                        "secpro_ringup_outofstock",
                        StrHelper.JoinNotNOE(
                            "\n",
                            new string[]
                            {
                                "Ring up Out Of Stock " + action +
                                " '" + article.name + "'",
                                (qtyParnt != null ? ($"Current Stock Qty {qtyParnt:0.###}") : null),
                                (buytotal_measure != 1 ? ($"Ring up Qty {buytotal_measure:0.###}") : null)
                            }
                        ),
                        out exeUser
                    ))
                    {
                        return false;
                    }

                    purchaseOutOfStock = true;
                }

            }

            return true;
        }

        /// <summary>
        /// Follows the same confirm-then-CheckLevel pattern for the modifier acts from the modifier
        /// step, but returns no user.
        /// </summary>
        private bool PromptOutOfStock_ModifItemActs(
            Receipts receipt,
            IList<(ModifItemActs actModifier, decimal? buyModifierPrice)> buyModifItemActs,
            decimal buytotal_measure,
            out bool purchaseOutOfStock
        )
        {
            purchaseOutOfStock = false;

            if (!receipt.IsPurchaseType)
            {
                return true;
            }

            // A null result means no modifier act is short of stock for this quantity, so the
            // method returns true with no flag. Otherwise the result's text appears in both
            // prompts.
            var rr = DbOrder.CheckOutOfStock_BuyModifItemActs(null, buyModifItemActs, buytotal_measure, IsolationLevel.ReadUncommitted);
            if (rr == null)
            {
                return true;
            }

            // As for single articles, the prompt appears only when the cached out-of-stock profile
            // exists. Otherwise the method returns true with purchaseOutOfStock false.
            if (AppSetts.GetCachedSecProfile("secpro_ringup_outofstock", DbVars.cashregister, DbVars.CurrentUserJob, DbVars.user) != null)
            {
                bool? isAnswered = GUIs.Common.Popup.YesNoForm.ShowPopup(
                    StrHelper.JoinNotNOE(
                        "\n",
                        new string[]
                        {
                            rr.GetText(),
                            " ",
                            "Are you sure you want to ring it up?"
                        }
                    ),
                    null,
                    null,
                    "YES",
                    "NO",
                    false
                );
                // A closed or unanswered dialog counts the same as No.
                if (isAnswered != true)
                {
                    return false;
                }

                if (!MainHelper.CheckLevel(
                    "secpro_ringup_outofstock",
                    StrHelper.JoinNotNOE(
                        "\n",
                        new string[]
                        {
                            "Ring up Out Of Stock modifier(s):",
                            " ",
                            rr.GetText()
                        }
                    ),
                    out _
                ))
                {
                    return false;
                }

                purchaseOutOfStock = true;
            }

            return true;
        }
        #pragma warning restore 4014
    }
}
