/*
 * Turns keyboard input on the order screen into actions. Arrow and function keys run basket,
 * payment, void, customer and drawer commands directly. Text framed by prefix/suffix keys is
 * buffered in the base class's RecordedData while the shared IsRecordingData flag is on, and both
 * key events toggle that flag. When recording stops, StopRecordingData takes the buffer, or else
 * the basket input box text, and passes it through HandleRecordedData to a chain of handlers until
 * one returns true, so the order of the chain decides which meaning wins.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Keys = System.Windows.Forms.Keys;

namespace ePOS.GUI.MainPanels.Order
{
    partial class OrderUC
    {
        /// <summary>
        /// A prefix/suffix character flips recording: the first one starts it, and the next one
        /// ends it and processes the buffer with no key event, which HandleRecordedData routes to
        /// barcode lookup only. Other characters are appended only while recording. Both cases are
        /// marked handled, so the focused control never receives them.
        /// </summary>
        protected override void KeyPressHandling(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (GUIs.KeyHelper.IsPrefixSuffix_KeyPress(e))
                {
                    if (!base.IsRecordingData)
                    {
                        base.IsRecordingData = true;
                    }
                    else
                    {
                        this.StopRecordingData(null);
                    }
                    e.Handled = true;
                }
                else if (base.IsRecordingData)
                {
                    base.RecordedData += e.KeyChar.ToString();
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // The state is reset on failure so that later keystrokes are not kept flowing into
                // a half-filled buffer.
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                base.IsRecordingData = false;
                base.RecordedData = string.Empty;
            }
        }

        /// <summary>
        /// Shortcuts are tested first, so a mapped key never counts as a prefix/suffix. Setting
        /// SuppressKeyPress also stops the matching KeyPress event, so the same key is not appended
        /// to the buffer by KeyPressHandling.
        /// </summary>
        protected override void KeyDownHandling(object sender, KeyEventArgs e)
        {
            try
            {
                if (this.HandleKeyboardShortcut(e))
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                else if (GUIs.KeyHelper.IsPrefixSuffix_KeyDown(e))
                {
                    // Enter or LineFeed ends input even when recording never started; GetData then
                    // falls back to the basket input box, so typed entries are processed the same
                    // way as scanned ones. The KeyEventArgs is passed on so the terminating key
                    // can pick the handlers.
                    if (e.KeyValue == (int)Keys.LineFeed || e.KeyValue == (int)Keys.Return || base.IsRecordingData)
                    {
                        this.StopRecordingData(e);
                    }
                    else
                    {
                        base.IsRecordingData = true;
                    }
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                base.IsRecordingData = false;
                base.RecordedData = string.Empty;
            }
        }

        /// <summary>
        /// Returns true when the key was consumed. Control variants are taken only when Control is
        /// the sole modifier, because Modifiers is compared for equality; Ctrl+Shift+Up therefore
        /// runs the plain move. Keys not listed, such as F5 and F8, return false so KeyDownHandling
        /// goes on to the prefix/suffix check.
        /// </summary>
        private bool HandleKeyboardShortcut(KeyEventArgs e)
        {
            try
            {
                //arrows
                if (e.KeyCode == Keys.Up)
                {
                    if (e.Modifiers == Keys.Control)
                    {
                        this.Func_BasketMoveUpEnd();
                    }
                    else
                    {
                        this.Func_BasketMoveUp();
                    }
                    return true;
                }

                if (e.KeyCode == Keys.Down)
                {
                    if (e.Modifiers == Keys.Control)
                    {
                        this.Func_BasketMoveDownEnd();
                    }
                    else
                    {
                        this.Func_BasketMoveDown();
                    }
                    return true;
                }

                //function keys
                if (e.KeyCode == Keys.F1)
                {
                    if (e.Modifiers == Keys.Control)
                    {
                        // Ctrl+F1 and plain F1 differ only in the first argument to
                        // Func_ExitOrLogout.
                        this.Func_ExitOrLogout(false, true, false, null);
                    }
                    else
                    {
                        this.Func_ExitOrLogout(true, true, false, null);
                    }
                    return true;
                }

                if (e.KeyCode == Keys.F2)
                {
                    // F2 and F3 add a payment with the cash or credit card payment id as a string.
                    // F4 passes no function and no code.
                    this.Func_Settle((StandardUtilities.FnNumbers?)StandardUtilities.FnNumbers.Payment_Add, StandardDataDb.Entities.Payments.CashId.ToString(),
                        null, null, false);
                    return true;
                }

                if (e.KeyCode == Keys.F3)
                {
                    string paymCode = StandardDataDb.Entities.Payments.CreditCardId.ToString();
                    this.Func_Settle((StandardUtilities.FnNumbers?)StandardUtilities.FnNumbers.Payment_Add, paymCode, null, null, false);
                    return true;
                }

                if (e.KeyCode == Keys.F4)
                {
                    this.Func_Settle(null, null, null, null, false);
                    return true;
                }
                if (e.KeyCode == Keys.F6)
                {
                    this.Func_Article_Void();
                    return true;
                }
                if (e.KeyCode == Keys.F7)
                {
                    this.Func_Receipt_Void();
                    return true;
                }
                if (e.KeyCode == Keys.F9)
                {
                    if (e.Modifiers == Keys.Control)
                    {
                        this.Func_CustomerClear();
                    }
                    else
                    {
                        this.Func_CustomerLookup(null, null, false);
                    }
                    return true;
                }
                if (e.KeyCode == Keys.F10)
                {
                    this.ZeroFunc(false, false);
                    return true;
                }
                if (e.KeyCode == Keys.F11)
                {
                    MainHelper.Func_Misc();
                    return true;
                }
                if (e.KeyCode == Keys.F12)
                {
                    // The reason text is built from the key name, giving "F12 kickout".
                    MainHelper.Func_CashDrawer_KickOut(true, string.Format("{0} kickout", e.KeyCode), null, null);
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                return false;
            }
        }

        /// <summary>
        /// The recorded buffer wins whenever it is non-empty. The input box is read only when the
        /// buffer is empty and a basket control exists, and the cast requires that control to be a
        /// ReceiptBasketCtrl. With no basket, the empty buffer is returned and HandleRecordedData
        /// rejects it.
        /// </summary>
        private string GetData()
        {
            if (!string.IsNullOrEmpty(base.RecordedData) || this.CurrentBasketCtrl == null)
            {
                return base.RecordedData;
            }
            return ((GUIs.Common.Order.ReceiptBasketCtrl)this.CurrentBasketCtrl).InputBox.Text;
        }

        /// <summary>
        /// The flag is turned off before the handlers run, so it is already off during any dialogs
        /// they open. The finally block clears the text and data even if a handler throws, so the
        /// next scan starts from an empty buffer.
        /// </summary>
        private bool StopRecordingData(KeyEventArgs e)
        {
            try
            {
                base.IsRecordingData = false;
                return this.HandleRecordedData(this.GetData(), e, false);
            }
            finally
            {
                this.ZeroTextAndData();
            }
        }

        /// <summary>
        /// forceEnterKey makes the input behave as if Enter ended it. Without it, a null e means
        /// the input came from KeyPressHandling's suffix.
        /// </summary>
        private bool HandleRecordedData(string data, KeyEventArgs e, bool forceEnterKey)
        {
            if (string.IsNullOrEmpty(data))
            {
                return false;
            }

            try
            {
                // Only one trailing '#' is removed, so "123#" becomes "123" and "12##" becomes
                // "12#".
                if (data.EndsWith("#"))
                {
                    data = data.Remove(data.Length - 1, 1);
                }

                // A quantity prefix may consume the whole text, as in "3+", which is reported as
                // handled. With "2*123" the multiplier is applied and "123" goes on to the
                // handlers below.
                data = this.HandleStateFlags(data);
                if (string.IsNullOrEmpty(data))
                {
                    return true;
                }

                // Customer and article prefixes are checked before any key-based routing, so
                // "C123" or "AA..." works whichever key ended the input.
                if (this.HandleCustomer_CC(data)) return true;
                if (this.HandleArticle_AA(data)) return true;

                if (!forceEnterKey && e == null)
                {
                    if (this.HandleBarcode(data, null, null)) return true;
                }
                else if (forceEnterKey || e.KeyValue == (int)Keys.LineFeed || e.KeyValue == (int)Keys.Return)
                {
                    // With Enter, a '%'-wrapped function number is tried first. PLU comes before
                    // barcode, so a numeric string that matches a PLU is rung up by PLU and never
                    // reaches barcode lookup. The VIP card lookups run only if every article
                    // lookup fails.
                    if (this.HandleFunctionByNR(data, true)) return true;
                    if (this.HandlePLU(data, null, null)) return true;
                    if (this.HandleBarcode(data, null, null)) return true;
                    if (this.HandleCustomer_VIPcard(data)) return true;
                    if (this.HandlePriceLevel_VIPcard(data)) return true;
                    if (this.HandleDiscount_VIPcard(data)) return true;
                }
				else if (e.KeyCode == Keys.F12)
                {
                    // F12 passes false, so a function number without '%' around it is accepted
                    // here.
                    if (this.HandleFunctionByNR(data, false))
                    {
                        return true;
                    }
                }
                else if (e.KeyCode == Keys.F11)
                {
                    if (this.HandleBarcode(data, null, null))
                    {
                        return true;
                    }
                }
                else if (e.KeyCode == Keys.F10)
                {
                    if (this.HandlePLU(data, null, null))
                    {
                        return true;
                    }
                }
                else if (e.KeyCode == Keys.F9)
                {
                    if (this.HandlePLU(data, null, null)) return true;
                    if (this.HandleBarcode(data, null, null)) return true;
                    if (this.HandleCustomer_VIPcard(data)) return true;
                    if (this.HandlePriceLevel_VIPcard(data)) return true;
                    if (this.HandleDiscount_VIPcard(data)) return true;
                }
                else if (e.KeyValue == 2 || e.KeyValue == 3)
                {
                    if (this.HandleBarcode(data, null, null))
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                return false;
            }
        }

        /// <summary>
        /// Applies a leading multiplier or a quantity change and returns whatever text is left to
        /// process. "3*123" calls Func_Multiply(3) and returns "123"; "5+" increases by 5 and
        /// returns empty; "+++" increases by 3; "4-" decreases by 4. A count that does not parse
        /// leaves the text unchanged for the other handlers.
        /// </summary>
        private string HandleStateFlags(string data)
        {
            try
            {
                if (string.IsNullOrEmpty(data))
                {
                    return data;
                }

                int index_MULTIPLY = data.IndexOf('*');
                // A '*' in first position is not a multiplier, because the index must be greater
                // than zero. The multiplier is parsed as a decimal, so "1.5*123" is accepted.
                if (index_MULTIPLY > 0)
                {
                    decimal multiply;
                    if (!decimal.TryParse(data.Substring(0, index_MULTIPLY), out multiply))
                    {
                        return data;
                    }


                    this.Func_Multiply(multiply);
                    return data.Substring(index_MULTIPLY + 1);
                }

                // '*' is checked before '+', and '+' before '-'. After a '+' count, the rest of
                // the text is discarded: "5+abc" increases by 5 and returns empty.
                int index_INCREASE = data.IndexOf('+');
                if (index_INCREASE >= 0)
                {
                    if (index_INCREASE > 0)
                    {
                        int increase;
                        if (!int.TryParse(data.Substring(0, index_INCREASE), out increase))
                        {
                            return data;
                        }
                        this.Func_Article_Increase(increase);
                        return string.Empty;
                    }
                    // A leading '+' counts only when every character is '+', one step each. "+5"
                    // is returned unchanged.
                    for (int i = 0; i < data.Length; i++)
                    {
                        if (data[i] != '+')
                        {
                            return data;
                        }
                    }
                    this.Func_Article_Increase(data.Length);
                    return string.Empty;
                }

                if (string.IsNullOrEmpty(data))
                {
                    return data;
                }

                int index_DECREASE = data.IndexOf('-');
                if (index_DECREASE >= 0)
                {
                    if (index_DECREASE > 0)
                    {
                        int decrease;
                        if (!int.TryParse(data.Substring(0, index_DECREASE), out decrease))
                        {
                            return data;
                        }
                        this.Func_Article_Decrease(decrease);
                        return string.Empty;
                    }
                    // As for '+': "---" decreases by 3, while "-5" is returned unchanged and goes
                    // on to the handlers.
                    for (int i = 0; i < data.Length; i++)
                    {
                        if (data[i] != '-')
                        {
                            return data;
                        }
                    }
                    this.Func_Article_Decrease(data.Length);
                    return string.Empty;
                }

                return data;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                return data;
            }
        }

        /// <summary>
        /// When prefixSuffixMustBeSet is true, the text must start and end with '%', as in "%12%".
        /// The opposite flag is passed to Func_FunctionFromText.
        /// </summary>
        private bool HandleFunctionByNR(string strFn, bool prefixSuffixMustBeSet)
        {
            try
            {
                if (string.IsNullOrEmpty(strFn)
                    || (prefixSuffixMustBeSet && (!strFn.StartsWith("%") || !strFn.EndsWith("%"))))
                {
                    return false;
                }

                return MainHelper.Func_FunctionFromText(strFn, !prefixSuffixMustBeSet);
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                return false;
            }
        }

        /// <summary>
        /// The "aa" prefix is matched in any letter case. The rest of the text, which may be empty
        /// for "aa" alone, is passed to the buy lookup.
        /// </summary>
        private bool HandleArticle_AA(string strArticle)
        {
            try
            {
                if (string.IsNullOrEmpty(strArticle) || strArticle.Length < 2 || (strArticle[0] != 'a' && strArticle[0] != 'A') || (strArticle[1] != 'a' && strArticle[1] != 'A'))
                {
                    return false;
                }

                this.Func_Article_Buy_Lookup(strArticle.Substring(2));
                return true;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                return false;
            }
        }

        /// <summary>
        /// "CC" in any case passes the rest as the second argument with true, or null when nothing
        /// follows. A single "C" requires only ASCII digits after it: "C123" looks up "123" with
        /// false. "Cx1" returns false, so later handlers still get the text.
        /// </summary>
        private bool HandleCustomer_CC(string strCustomer)
        {
            try
            {
                if (string.IsNullOrEmpty(strCustomer) || strCustomer.Length < 2 || (strCustomer[0] != 'c' && strCustomer[0] != 'C'))
                {
                    return false;
                }

                if (strCustomer[1] == 'c' || strCustomer[1] == 'C')
                {
                    string vip = strCustomer.Length > 2 ? strCustomer.Remove(0, 2) : null;
                    this.Func_CustomerLookup(null, vip, true);
                    return true;
                }
                
                string id = strCustomer.Remove(0, 1);
                if (!Regex.IsMatch(id, "^[1234567890]+$")) return false;
                this.Func_CustomerLookup(null, id, false);

                return true;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                return false;
            }
        }

        /// <summary>
        /// The text is treated as a customer VIP card and looked up with "*" as the third argument.
        /// Returns false when no customer matches, so the next handler is tried.
        /// </summary>
        private bool HandleCustomer_VIPcard(string strVipdata)
        {
            try
            {
                if (string.IsNullOrEmpty(strVipdata))
                {
                    return false;
                }

                StandardDataDb.Entities.Customers customer = StandardDataDb.Entities.Customers.GetByVIPcard(null, strVipdata, "*");
                if (customer == null)
                {
                    return false;
                }

                this.Func_CustomerLookup(customer, null, false);
                return true;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                return false;
            }
        }

        /// <summary>
        /// Same pattern as the customer lookup, but for price levels and with "@". A match sets the
        /// order's price level.
        /// </summary>
        private bool HandlePriceLevel_VIPcard(string strVipdata)
        {
            try
            {
                if (string.IsNullOrEmpty(strVipdata))
                {
                    return false;
                }

				StandardDataDb.Entities.PriceLevels priceLevel = StandardDataDb.Entities.PriceLevels.GetByVIPcard(null, strVipdata, "@");
                if (priceLevel == null)
                {
                    return false;
                }

                this.Func_PriceLevel_Order_Set(null, priceLevel, true);
                return true;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                return false;
            }
        }

        /// <summary>
        /// Any discount found by VIP card consumes the text, since every path after a successful
        /// lookup returns true.
        /// </summary>
        private bool HandleDiscount_VIPcard(string strVipdata)
        {
            try
            {
                if (string.IsNullOrEmpty(strVipdata))
                {
                    return false;
                }

                StandardDataDb.Entities.Discounts discount = StandardDataDb.Entities.Discounts.GetByVIPcard(null, strVipdata, "@");
                if (discount == null)
                {
                    return false;
                }


                // A discount valid for both the receipt and items asks which one to apply. Closing
                // the popup without a choice still returns true, so the text is not passed to
                // other handlers.
                if (discount.isreceipt && discount.isitems)
                {
                    bool? receiptSelected = GUIs.Common.Popup.YesNoForm.ShowPopup("Which discount type do you want to use?",
                        null, null, "CHECK Discount", "ITEM Discount", false);
                    if (receiptSelected == null) return true;

                    if (receiptSelected.Value)
                    {
                        MainHelper.Func_Receipt_Discount_Predefined(null, discount, true);
                    }
                    else
                    {
                        this.Func_Article_Discount_Predefined(null, discount, true);
                    }
                    return true;
                }

                if (discount.isreceipt)
                {
                    MainHelper.Func_Receipt_Discount_Predefined(null, discount, true);
                    return true;
                }

                if (discount.isitems)
                {
                    this.Func_Article_Discount_Predefined(null, discount, true);
                    return true;
                }

                // A discount marked neither receipt nor items is still reported as handled,
                // without applying anything.
                return true;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                return false;
            }
        }

        /// <summary>
        /// The PLU must parse as an unsigned 32-bit integer, so text with a sign, spaces or letters
        /// returns false. It returns false when no article matches, which lets HandleRecordedData
        /// try barcode lookup next.
        /// </summary>
        private bool HandlePLU(string strPLU, string strPrice, string strQuantity)
        {
            try
            {
                if (StandardPure.StrHelper.IsNOE(strPLU))
                {
                    return false;
                }

                uint pluUint32;
                if (!uint.TryParse(strPLU, out pluUint32))
                {
                    return false;
                }

                StandardDataDb.Entities.Articles article = StandardDataDb.Entities.Articles.GetByPLU(null, (int)pluUint32, "*");
                if (article != null)
                {
                    this.Func_PurchaseRefundArticle(article, null, strPrice, strQuantity,
                        null, StandardDataDb.Entities.RItems.RItemRingupBy.PLU, strPLU, false);
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                return false;
            }
        }

        /// <summary>
        /// The text must be all digits within the ulong range. When custom barcode formats are on
        /// and decoding yields a PLU with a price or a weight, the article is found by that PLU.
        /// Otherwise it is looked up by the full barcode. If nothing is found and QuickScan is
        /// enabled, a dialog is offered.
        /// </summary>
        private bool HandleBarcode(string strBarcode, string strPrice, string strQuantity)
        {
            try
            {
                if (StandardPure.StrHelper.IsNOE(strBarcode))
                {
                    return false;
                }

                ulong barcodeUint64;
                if (!ulong.TryParse(strBarcode, out barcodeUint64))
                {
                    return false;
                }

                bool returnValue = false;

                StandardDataDb.Entities.Articles article = null;
                string strBarcodeFinal = strBarcode;

                int? pluFromBarcode = null;
                decimal? priceFromBarcode = null;
                decimal? weightFromBarcode = null;
                if (StandardDataDb.Entities.AppSetts.CustomBarcodeFormatsEnabled)
                {
                    pluFromBarcode = StandardUtilities.BarcodeHelper.DecodePluWeightPriceBarcode(strBarcode,
                        StandardDataDb.Entities.AppSetts.CustomBarcodeFormats, out priceFromBarcode, out weightFromBarcode);
                }

                decimal? priceFound = null;
                StandardDataDb.Entities.RItems.RItemRingupBy ringupType = StandardDataDb.Entities.RItems.RItemRingupBy.Barcode;
                bool decodedFromBarcode = false;
                // A decoded PLU that carries neither a price nor a weight is ignored, and the
                // plain barcode lookup is used instead.
                if (pluFromBarcode.HasValue)
                {
                    if (priceFromBarcode.HasValue || weightFromBarcode.HasValue)
                    {
                        decodedFromBarcode = true;
                        article = StandardDataDb.Entities.Articles.GetByPLU(null, pluFromBarcode.Value, "*");
                        // Clearing this keeps a decoded price/weight barcode out of the QuickScan
                        // dialog. The original strBarcode is still recorded on the item.
                        strBarcodeFinal = null;
                        if (priceFromBarcode.HasValue)
                        {
                            priceFound = priceFromBarcode;
                            ringupType = StandardDataDb.Entities.RItems.RItemRingupBy.BarcodePrice;
                            // The price is formatted with two decimals (3.5 gives "3.50") and the
                            // weight with up to three ("0.5" or "1.25"). If both are present the
                            // weight's ring-up type wins, while priceFound still carries the
                            // price.
                            strPrice = priceFromBarcode.Value.ToString("0.00");
                        }

                        if (weightFromBarcode.HasValue)
                        {
                            ringupType = StandardDataDb.Entities.RItems.RItemRingupBy.BarcodeWeight;
                            strQuantity = weightFromBarcode.Value.ToString("0.###");
                        }
                    }
                }

                if (!decodedFromBarcode)
                {
                    article = StandardDataDb.Entities.Articles.GetByBarcode(null, (long)barcodeUint64, "*");
                }
                if ((article == null) && (StandardDataDb.Entities.AppSetts.QuickScan_Enabled))
                {
                    // QuickScan is shown only when at least one master article exists. Its save
                    // result becomes the return value even if Buy was not pressed, so a saved but
                    // unbought entry still counts as handled.
                    var dictionary = StandardDataDb.Entities.Articles.ListMasters(null, "*");
                    if ((dictionary != null) && (dictionary.Count > 0))
                    {
                        var quickscanForm = new Forms.QuickScanForm(strBarcodeFinal, priceFromBarcode, dictionary, false);
                        GUIs.GUIsHelper.ShowDialogFormMainAndDispose(quickscanForm, this);
                        returnValue = quickscanForm.IsSaveSuccess;
                        if (quickscanForm.IsBuyButtonPressed)
                        {
                            article = quickscanForm.ResultArticle;
                        }
                    }
                }

                // An article found by lookup, or chosen with Buy in the dialog, is rung up with
                // the ring-up type, price and quantity worked out above.
                if (article != null)
                {
                    returnValue = true;
                    this.Func_PurchaseRefundArticle(article, null, strPrice,
                        strQuantity, priceFound, ringupType, strBarcode, false);
                }

                return returnValue;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OrderUC), false, false);
                return false;
            }
        }
    }
}
