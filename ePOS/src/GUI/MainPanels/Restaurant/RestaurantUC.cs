/*
 * Drives the restaurant floor screen. It turns key input, card-reader captures, fingerprints and
 * button presses into actions on tables, tabs, customers and sessions. Keys are buffered in
 * IsRecordingData and RecordedData, then StopRecordingData passes the text to HandleRecordedData,
 * which tries customer codes, function numbers, VIP cards and finally login. Buttons and clicks
 * enter through CallFunction, which dispatches to the Func_ methods, MainHelper and the admin
 * popups. A restaurant mode such as merge, unmerge, waiter area or move changes what a table or
 * tab click means, and any other function resets it. Many actions hand off by setting DbVars
 * startup values and then calling ActivateMain.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using StandardPure;
using StandardUtilities;
using GUIs;
using GUIs.Common;
using GUIs.Common.All;
using GUIs.Common.Login;
using GUIs.Common.Popup;
using GUIs.Common.Restaurant;
using GUIs.Manager;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using Krypton.Toolkit;
using ePOS.GUI.Controls.Menu;
using ePOS.GUI.Controls.Restaurant;
using ePOS.GUI.Forms;
using ePOS.GUI.AdminPanels;
using ePOS.GUI.AdminPanels.ArticlesMgmtUC;
using ButtonsMgmtUC = ePOS.GUI.AdminPanels.ButtonsMgmtUC;
using SystemMgmtUC = ePOS.GUI.AdminPanels.SystemMgmtUC;
using RestaurantMgmtUC = ePOS.GUI.AdminPanels.RestaurantMgmtUC;
using ReportsMgmtUC = ePOS.GUI.AdminPanels.ReportsMgmtUC;
using PaymentsMgmtUC = ePOS.GUI.AdminPanels.PaymentsMgmtUC;
using SettingsMgmtUC = ePOS.GUI.AdminPanels.SettingsMgmtUC;
using SupportMgmtUC = ePOS.GUI.AdminPanels.SupportMgmtUC;
using HelpMgmtUC = ePOS.GUI.AdminPanels.HelpMgmtUC;

namespace ePOS.GUI.MainPanels.Restaurant
{
    internal partial class RestaurantUC : MasterUserControl {
        /// <summary>
        /// Holds the move form between its dialog shows while the user picks a source or
        /// destination on the floor, and is null when no move is in progress. Func_Table_Move
        /// creates and disposes it. The table and tab click handlers feed picks into it through
        /// SetSource and SetDestinationTable while the move modes are active.
        /// </summary>
        private MoveTableTabForm CurrentMoveTableTabForm;

        /// <summary>
        /// Card readers and scanners wrap their data in a prefix and suffix key. The first marker
        /// starts recording and the second ends it and processes the captured text. Every key in
        /// between is swallowed so it never reaches the focused control.
        /// </summary>
        protected override void KeyPressHandling(object sender, KeyPressEventArgs e) {
            // IsRecordingData and RecordedData are shared with KeyDownHandling, so a capture
            // started by a marker seen in one handler can be ended by a marker seen in the other.
            try {
                #region self
                if (KeyHelper.IsPrefixSuffix_KeyPress(e)) {
                    // The first marker only sets the flag. RecordedData is not cleared here,
                    // because StopRecordingData empties it through ZeroTextAndData after every
                    // capture, so each recording starts from an empty buffer.
                    if (IsRecordingData == false) {
                        IsRecordingData = true;
                    }
                    else {
                        // A key press has no KeyEventArgs, so HandleRecordedData gets null here.
                        // With no key information only the customer 'C' codes can act on the data;
                        // function codes, VIP cards and login need Enter, F12 or F9 from the
                        // key-down path.
                        StopRecordingData(null);
                    }
                    // The marker character itself is consumed, so it never shows up in the
                    // password box or in the recorded text.
                    e.Handled = true;
                    return;
                }

                if (IsRecordingData)
                {
                    // Characters are appended one at a time as they arrive. For example, a reader
                    // that sends prefix, '4', '2', suffix leaves RecordedData as "42" when
                    // StopRecordingData runs.
                    RecordedData += e.KeyChar;
                    e.Handled = true;
                    return;
                }
                #endregion
            }
            catch (Exception ex) {
                // On any error the capture is abandoned and the buffer emptied, so the next marker
                // starts a fresh recording instead of appending to half-captured data.
                TraceHelper.Ex(ex, typeof(RestaurantUC));
                IsRecordingData = false;
                RecordedData = string.Empty;
            }
        }
        protected override void KeyDownHandling(object sender, KeyEventArgs e) {
            try {
                #region self
                // Shortcuts are checked before the prefix test, so F1 to F4 and F11 keep working
                // even while data is being recorded.
                if (HandleKeyboardShortcut(e)) {
                    // SuppressKeyPress also stops the matching KeyPress event, so a shortcut key
                    // is neither added to RecordedData nor typed into the password box.
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    return;
                }

                if (KeyHelper.IsPrefixSuffix_KeyDown(e)) {
                    // Enter (10 or 13) never starts a recording. It always ends one, so typing a
                    // PIN and pressing Enter is handled the same way as a reader suffix.
                    if (e.KeyValue != 10 && e.KeyValue != 13 && !IsRecordingData) {
                        // Any other prefix/suffix key starts a recording only when none is
                        // running. A second such key, or Enter at any time, ends the capture in
                        // the else branch.
                        IsRecordingData = true;
                    }
                    else {
                        // The key event is passed on here, unlike the key-press path, so
                        // HandleRecordedData can read which key ended the capture and choose its
                        // handlers by it.
                        StopRecordingData(e);
                    }
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    return;
                }
                #endregion
            }
            catch (Exception ex) {
                // Same recovery as the key-press path: the flag and buffer are reset, so a failure
                // cannot leave the panel stuck in recording mode.
                TraceHelper.Ex(ex, typeof(RestaurantUC));
                IsRecordingData = false;
                RecordedData = string.Empty;
            }
        }
        /// <summary>
        /// F1 logs out (Ctrl+F1 clocks out), F2 opens the login popup (Ctrl+F2 clocks in), F3
        /// starts a new tab, F4 opens a table by number, and F11 opens the misc functions. Returns
        /// true only when the key was consumed.
        /// </summary>
        private bool HandleKeyboardShortcut(KeyEventArgs e) {
            try {
                if (e.KeyCode == Keys.F1) {
                    // Only the exact Control modifier selects the clock variants. Ctrl+Shift+F1,
                    // for instance, has Modifiers not equal to Control and falls through to the
                    // plain logout.
                    if (e.Modifiers == Keys.Control) {
                        MainHelper.Func_Clock_Out(null);
                    }
                    else {
                        Func_Logout();
                    }
                    // Returning true makes KeyDownHandling mark the key handled and suppress its
                    // key press, so nothing reaches the prefix/suffix test.
                    return true;
                }

                if (e.KeyCode == Keys.F2) {
                    if (e.Modifiers == Keys.Control) {
                        MainHelper.Func_Clock_In(null);
                    }
                    else {
                        Func_LoginPopup();
                    }
                    return true;
                }

                if (e.KeyCode == Keys.F3) {
                    Func_Tab_New();
                    return true;
                }

                // A null table number is passed, the same value PostActivate uses to open a table
                // after a finished table order.
                if (e.KeyCode == Keys.F4) {
                    Func_Table_OpenBy_No(null);
                    return true;
                }

                if (e.KeyCode == Keys.F11) {
                    MainHelper.Func_Misc();
                    return true;
                }
                // Any other key returns false, so KeyDownHandling goes on to the prefix/suffix
                // test.
                return false;
            }
            catch (Exception ex) {
                // An exception inside a shortcut action is logged and the key is reported as not
                // consumed, so it then goes through the prefix/suffix test like any other key.
                TraceHelper.Ex(ex, typeof(RestaurantUC));
                return false;
            }
        }

        /// <summary>
        /// Recorded reader data takes priority over what was typed into the password box. Falls
        /// back to the typed text only when nothing was recorded.
        /// </summary>
        private string GetData()
        {
            // Example: if a card swipe left "9001" in RecordedData while "12" was typed in the
            // password box, "9001" is returned and the typed text is ignored.
            if (string.IsNullOrEmpty(RecordedData) == false)
            {
                return RecordedData;
            }
            //
            if (CurrentPasswordInput != null)
            {
                // The password box is read at call time, so the text typed before Enter was
                // pressed is what gets handled.
                return CurrentPasswordInput.Text;
            }
            //
            return RecordedData;
        }
        /// <summary>
        /// The password text and recorded data are always cleared in finally, even if handling
        /// throws, so a PIN or card number never stays on screen or in memory for the next user.
        /// </summary>
        private bool StopRecordingData(KeyEventArgs e) {
            try {
                // The flag is cleared before the data is handled, so recording is already off
                // whatever the handlers go on to do.
                IsRecordingData = false;
                // forceEnterKey is false here, so the Enter-only handlers run only when e carries
                // Enter. A capture ended from the key-press path therefore reaches only the
                // customer code check.
                return HandleRecordedData(GetData(), e, false);
            }
            finally {
                ZeroTextAndData();
            }
        }
        /// <summary>
        /// Resolution order matters: customer code first, then, on Enter, a function code, customer
        /// VIP card, price-level VIP card, and finally login. The first handler that accepts the
        /// data wins. For example, "C123" looks up customer number 123 and is never tried as a PIN.
        /// </summary>
        private bool HandleRecordedData(string data, KeyEventArgs e, bool forceEnterKey) {
            // Null or empty data returns false, meaning nothing was consumed.
            if (string.IsNullOrEmpty(data)) {
                return false;
            }
            try {
                //correct ewise next wont work
                if (data.EndsWith("#")) {
                    // Only one trailing '#' is removed: "1234#" becomes "1234", and "12##" becomes
                    // "12#".
                    data = data.Remove(data.Length - 1, 1);
                }
                //
                if (string.IsNullOrEmpty(data)) {
                    // Data that was only "#" is empty after the removal. It is reported as
                    // handled, so no lookup or login is tried with an empty string.
                    return true;
                }
                //
                if (HandleCustomer_CC(data)) {
                    // A customer code is accepted whatever key ended the capture, even when there
                    // is no key information at all.
                    return true;
                }
                //
                if (forceEnterKey || (e != null)) {
                    //if enter pressed
                    if (forceEnterKey || (e.KeyValue == 10) || (e.KeyValue == 13)) {
                        //func
                        if (HandleFunctionByNR(data, true)) {
                            // For example "%25%" is passed whole to the function helper, while
                            // "25" without percent signs fails here and falls through to the VIP
                            // card checks and then login.
                            return true;
                        }
                        //vip
                        if (HandleCustomer_VIPcard(data)) {
                            // The whole text is tried as a customer VIP card before the
                            // price-level card, so a text that matches both selects the customer.
                            return true;
                        }
                        //vip
                        if (HandlePriceLevel_VIPcard(data)) {
                            return true;
                        }
                        //login
                        Func_Login(data, null);
                        // Login is the last resort and the data counts as handled even when the
                        // PIN is wrong, because Func_Login puts the failure text in the status
                        // itself.
                        return true;
                    }
                    //if F12 pressed
                    if (e.KeyCode == Keys.F12) {
                        //func
                        if (HandleFunctionByNR(data, false)) {
                            // With F12 the percent wrapping is optional, so plain "25" is passed
                            // to the function helper as well as "%25%".
                            return true;
                        }
                    }
                    else if (e.KeyCode == Keys.F9) {
                        //vip
                        if (HandleCustomer_VIPcard(data)) {
                            return true;
                        }
                        //vip
                        if (HandlePriceLevel_VIPcard(data)) {
                            // F9 tries only the two VIP card lookups, customer before price level.
                            // Unlike Enter it never falls back to login.
                            return true;
                        }
                    }
                }
                // Reached with no key information, with a key other than Enter, F12 or F9, or when
                // F12 or F9 found no match; false tells the caller the data was not used.
                return false;
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
                return false;
            }
        }
        /// <summary>
        /// On Enter the text must be wrapped in '%', as in "%25%". Without the wrapping it is
        /// accepted only when prefixSuffixMustBeSet is false. The second argument tells the helper
        /// whether the wrapping was absent.
        /// </summary>
        private bool HandleFunctionByNR(string strFn, bool prefixSuffixMustBeSet) {
            try {
                if (string.IsNullOrEmpty(strFn) ||
                    (prefixSuffixMustBeSet && (!strFn.StartsWith("%") || !strFn.EndsWith("%")))
                ) {
                    // Example: "%25" with prefixSuffixMustBeSet true fails because it does not end
                    // with '%', and so does "25%", which does not start with one.
                    return false;
                }
                // The text is passed on unchanged, with any '%' signs still attached.
                return MainHelper.Func_FunctionFromText(strFn, !prefixSuffixMustBeSet);
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
                return false;
            }
        }

        /// <summary>
        /// "CC" or "cc" opens the customer popup, searching for the rest of the text, or with no
        /// search when the text is exactly "CC". "C" followed by digits only, as in "C42", looks up
        /// customer number 42. Anything else starting with C is left to the later handlers.
        /// </summary>
        private bool HandleCustomer_CC(string strCustomer) {
            try {
                if (string.IsNullOrEmpty(strCustomer) || (strCustomer.Length < 2) || ((strCustomer[0] != 'c') && (strCustomer[0] != 'C'))) {
                    // Texts shorter than two characters are rejected first, which also keeps the
                    // second-character check below in range. A lone "C" is therefore not a
                    // customer code and goes on to the later handlers.
                    return false;
                }
                string strPara;
                //take if without CC
                if ((strCustomer[1] == 'c') || (strCustomer[1] == 'C')) {
                    // Example: "CCsmith" searches for "smith", while "CC" gives a null search
                    // string.
                    strPara = ( strCustomer.Length > 2 ? strCustomer.Remove( 0, 2 ) : null );
                    // forcePopup is true, so the popup opens even when the search text is a
                    // customer number. "CC42" still looks up customer 42, but shows the popup with
                    // that customer preselected instead of selecting it directly.
                    Func_CustomerLookup(null, strPara, true);
                    return true;
                }
                //take if NR
                string paraNr = strCustomer.Remove(0, 1);
                // Digits only; any other character, even in "C4A", is rejected here so the text
                // can still be tried as a card or PIN.
                if (!System.Text.RegularExpressions.Regex.IsMatch(paraNr, "^[1234567890]+$")) {
                    return false;
                }
                // forcePopup is false here, so a number that exists selects that customer without
                // a popup; "C42" for a missing customer 42 falls back to the popup.
                Func_CustomerLookup(null, paraNr, false);
                return true;
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
                return false;
            }
        }
        /// <summary>
        /// Treats the whole text as a customer VIP card. On a match the customer is selected
        /// through Func_CustomerLookup, which may still ask for an address. Returns false when no
        /// customer has that card, letting the caller try the price-level card next.
        /// </summary>
        private bool HandleCustomer_VIPcard(string strVipdata) {
            try {
                if (string.IsNullOrEmpty(strVipdata)) {
                    return false;
                }
                Customers customerByVIPcard = Customers.GetByVIPcard(null, strVipdata, "*");
                // Passing the found customer object skips the number parsing in
                // Func_CustomerLookup, and forcePopup false means no popup opens.
                if (customerByVIPcard != null) {
                    Func_CustomerLookup(customerByVIPcard, null, false);
                    return true;
                }
                return false;
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
                return false;
            }
        }
        /// <summary>
        /// Same lookup pattern as the customer card, but against price levels. It runs only after
        /// the customer card found nothing, and a match starts a new tab at once instead of just
        /// selecting something.
        /// </summary>
        private bool HandlePriceLevel_VIPcard(string strVipdata) {
            try {
                if (string.IsNullOrEmpty(strVipdata)) {
                    return false;
                }
                // A matching price-level card becomes the startup price level and opens a new tab
                // with it immediately.
                PriceLevels priceLevelByVIPcard = PriceLevels.GetByVIPcard(null, strVipdata, "@");
                if (priceLevelByVIPcard != null) {
                    DbVars.StartupReceiptPriceLevel = priceLevelByVIPcard;
                    Func_Tab_New();
                    return true;
                }
                return false;
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
                return false;
            }
        }

        /// <summary>
        /// Resolves a customer from an object, a number string, or the popup. A number that does
        /// not parse or is not found falls back to the popup preselected with the current startup
        /// customer. Cancelling the popup or the address choice leaves the startup customer and
        /// address unchanged.
        /// </summary>
        private void Func_CustomerLookup(object customerObj, string strCustomerNr, bool forcePopup) {
            try {
                Customers result = (customerObj as Customers);
                int paraNr;
                // A customer object passed in wins; only without one is the number string parsed.
                // Example: "42" parses and is looked up, while "4x" fails TryParse and leaves
                // result null, which opens the popup.
                if ((result == null) && !string.IsNullOrEmpty(strCustomerNr) && int.TryParse(strCustomerNr, out paraNr)) {
                    result = Customers.GetByNr(null, paraNr, "*");
                }
                if (forcePopup || (result == null)) {
                    // The popup starts with the found customer, or with the current startup
                    // customer when nothing was found, so the user can confirm or change it.
                    RR rr = EntityPopup<Customers>.Popup(null, new CustomersUC(), (result ?? DbVars.StartupCustomer), false, true, true, false, true, false, true, null, true, null, true, false) as RR;
                    if (rr.IsNotOk()) {
                        return;
                    }
                    // The chosen customer comes back as the RR tag. A tag that is not a Customers
                    // object gives null, which is later stored as the startup customer with no
                    // address.
                    result = rr.GetTag() as Customers;
                }
                // The customer's default address is the starting choice, and it stays null when no
                // customer was chosen.
                Addresses defaultAddress = (result != null ? result.address : null);
                // The address form is shown only for customers with more than one address. A
                // single-address customer takes its default address directly.
                if ((result != null) && (result.AddressesCount > 1)) {
                    // The address id of the order currently loaded is passed when there is one,
                    // otherwise the default value of that id.
                    AddressesForm addresses = new AddressesForm(result, (DbVars.receipt != null ? DbVars.receipt.addressid : default));
                    GUIsHelper.ShowDialogFormMainAndDispose(addresses, this);
                    if (addresses.ResultAddress == null) {
                        return;
                    }
                    defaultAddress = addresses.ResultAddress;
                }
                // Customer and address are written together at the end, so the startup values
                // never hold a new customer paired with the previous customer's address.
                DbVars.StartupCustomer = result;
                DbVars.StartupAddress = defaultAddress;
                if (result != null) {
                    // No status message is shown when the selection left no customer.
                    SetStatus("Customer " + result.name + " selected");
                }
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }

        /// <summary>
        /// Prints a customer's account balance. The customer is picked from a list that reloads on
        /// activation, RefreshBalance runs on it, and the balance receipt goes to this terminal's
        /// receipt printer. Cancelling the pick prints nothing.
        /// </summary>
        private void Func_Balance_Print() {
            try {
                // Here the popup result is cast straight to Customers, so a cancelled popup and a
                // result that is not a customer both give null.
                Customers customer = EntityPopup<Customers>.Popup(null, new CustomersUC() { ForceReloadOnActivate = true }, null, false, true, true, false, true, false, false, null, true, null, true, false) as Customers;
                if (customer == null) {
                    return;
                }
                //
                customer.RefreshBalance(null);
                MainHelper.PrintLoop_BalanceReceipt(customer, Devices.DeviceManager.MyReceiptPrinter);
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
        /// <summary>
        /// The permission check runs after the customer is picked so the prompt can name that
        /// customer. The guest count is set to 0 because a balance payment is not a table sale.
        /// </summary>
        private void Func_Balance_Payment() {
            try {
                Customers customer = EntityPopup<Customers>.Popup(null, new CustomersUC() { ForceReloadOnActivate = true }, null, false, true, true, false, true, false, false, null, true, null, true, false) as Customers;
                if (customer == null) {
                    return;
                }
                Users exeUser;
                if (!MainHelper.CheckLevel("secpro_balancepayment", "Balance Payment for " + customer.name, out exeUser)) {
                    return;
                }
                //
                customer.RefreshBalance(null);
                // The settle screen is given a balance-payment receipt type, the customer and no
                // guests. All three are set before ActivateMain, so they are in place when that
                // screen activates.
                DbVars.StartupReceiptType = Receipts.ReceiptType.BalancePayment;
                DbVars.StartupCustomer = customer;
                DbVars.StartupGuestsQty = 0;
                GuiVars.FormMain.ActivateMain(FormMain.me.ucSettle);
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
        private void Func_Receipt_PaymentChange() {
            try {
                // Only finished orders are listed, with the copy, invoice and kitchen re-send
                // buttons hidden, since the pick is only used to choose whose payments change.
                Receipts receipt = EntityPopup<Receipts>.Popup(null, new ReportsMgmtUC.ReceiptsUC() {
                    initFinishedOnly = true,
                    initReceiptCopyBtnVisible = false,
                    initPrintInvoiceBtnVisible = false,
                    initKitchenReSendBtnVisible = false,
                }, null, false, true, true, false, true, false, false, null, true, null, true, false) as Receipts;
                if (receipt == null) {
                    return;
                }
                //
                Users exeUser;
                if (!MainHelper.CheckLevel("secpro_changepayment", "Change Payments for Order # " + receipt.Number, out exeUser)) {
                    return;
                }
                //
                DbVars.StartupIsPaymentChange = true;
                DbVars.StartupReceiptId = receipt.id;
                //
                FormMain.me.ucSettle.PaymentChangeExeUser = exeUser;
                FormMain.me.ucSettle.PaymentChangeChildLogs = new List<SecLogs>();
                GuiVars.FormMain.ActivateMain(FormMain.me.ucSettle);
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
        /// <summary>
        /// modeStr "last" re-orders the customer's most recent finished purchase without showing
        /// the receipt list. A priceLevelIdStr that is not a GUID is ignored and means no
        /// price-level filter.
        /// </summary>
        private void Func_Receipt_ReOrder(Receipts receiptToReOrder = null, bool promptForCustomer = false, string modeStr = null, string priceLevelIdStr = null) {
            try {
                Users exeUser;
                // Permission is checked before anything is picked, with no subject text, because
                // neither the customer nor the receipt is known yet.
                if (!MainHelper.CheckLevel("secpro_reorderreceipt", null, out exeUser)) {
                    return;
                }
                //
                bool modeLast = (modeStr != null ? (modeStr.ToLower() == "last") : false);
                //
                Customers customer = null;
                if (promptForCustomer) {
                    // The customer comes from the receipt passed in if it has one, else from the
                    // order currently loaded.
                    customer = (receiptToReOrder != null ? receiptToReOrder.customer : null) ?? DbVars.receipt?.customer;
                    // With "last" mode and a customer already known from the receipt or the
                    // current order, the customer popup is skipped.
                    if ((customer == null) || !modeLast) {
                        customer = EntityPopup<Customers>.Popup(null, new CustomersUC(), customer, false, true, true, false, true, false, false, null, true, null, true, false) as Customers;
                        if (customer == null) {
                            return;
                        }
                    }
                }
                //
                PriceLevels priceLevel = (Guid.TryParse(priceLevelIdStr, out Guid plid) ? PriceLevels.Get(null, plid) : null);
                //
                if (modeLast) {
                    // Without the customer prompt, customer is null here and the lookup runs with
                    // no customer passed.
                    Guid lastReceiptId = Receipts.GetLastFinishedPurchaseReceiptId(null, priceLevel, customer);
                    // An empty Guid from the lookup means no purchase was found. It becomes null
                    // without a second database call, and the status then reports the failure.
                    receiptToReOrder = (lastReceiptId != default ? Receipts.Get(null, lastReceiptId, "ritems", "@") : null);
                    if (receiptToReOrder == null) {
                        GuiVars.SetActiveStatus("Unable to get the last finished purchase", true);
                        return;
                    }
                }
                if (receiptToReOrder == null) {
                    // The list is prefiltered by the customer and price level found above, either
                    // of which may be null, and shows finished orders only.
                    receiptToReOrder = EntityPopup<Receipts>.Popup("Select an order to re-order", new ReportsMgmtUC.ReceiptsUC() {
                        searchCustomer = customer,
                        searchPriceLevel = priceLevel,
                        initFinishedOnly = true,
                        initReceiptCopyBtnVisible = false,
                        initPrintInvoiceBtnVisible = false,
                        initKitchenReSendBtnVisible = false,
                    }, null, false, false, true, false, true, false, false, null, true, null, true, false) as Receipts;
                    if (receiptToReOrder == null) {
                        return;
                    }
                    // The picked row is reloaded with its items, because the list entry may not
                    // carry them and the re-order copies them.
                    receiptToReOrder = Receipts.Get(null, receiptToReOrder.id, "ritems", "@");
                    if (receiptToReOrder == null) {
                        return;
                    }
                }
                //
                RR rr = DbRestaurant.ReOrderReceipt(null, receiptToReOrder, true, true, exeUser);
                if (rr.IsNotOk()) {
                    // Example: a failure on order 105 with server text "Item inactive" shows
                    // "Unable to re-order order #105", then a blank line, then "Item inactive".
                    string str = "Unable to re-order order #" + receiptToReOrder.Number;
                    if (!StrHelper.IsNOE(rr.GetText())) {
                        str += "\n\n" + rr.GetText();
                    }
                    GuiVars.SetActiveStatus(str, true);
                    return;
                }
                // The tables are refreshed before asking to open the new order, so the new order
                // already shows on the floor.
                timerRefresh_Tick(null, null);
                //
                Receipts newReceipt = rr.GetTag() as Receipts;
                // The new receipt is the RR tag. Without it the re-order has still run and the
                // tables are already refreshed, but nothing can be opened.
                if (newReceipt == null) {
                    return;
                }
                // GetValueOrDefault turns a dialog closed without an answer into No, so the new
                // order is then left unopened.
                if (YesNoForm.ShowPopup("Do you want to open the created order?").GetValueOrDefault()) {
                    DbVars.StartupDesk = newReceipt.desk;
                    // A table order is opened through its desk, so the receipt id is cleared; a
                    // tab is opened by its receipt id.
                    DbVars.StartupReceiptId = (newReceipt.desk != null ? null : newReceipt.id);
                    GuiVars.FormMain.ActivateMain(FormMain.me.ucOrder);
                }
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
        private void Func_Receipt_Search() {
            try {
                // Opens the order list for browsing only. The popup's result is not used, so
                // nothing is loaded afterwards.
                EntityPopup<Receipts>.Popup("Order lookup", new ReportsMgmtUC.ReceiptsUC() {
                    initReceiptCopyBtnVisible = false,
                    initKitchenReSendBtnVisible = false,
                }, null, false, false, true, false, true, false, false, null, false, "&CLOSE", true, false);
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }

        /// <summary>
        /// May be called from the reader's thread, so every UI update is marshalled with
        /// BeginInvoke. A recognised user is logged in by id through CallFunction, which bypasses
        /// the password.
        /// </summary>
        public override void FingerprintCaptured(object sender, Devices.Type.FingerprintReader.FingerprintEntity_Args e) {
            try {
                // A null event is ignored silently, with no status message.
                if (e == null) {
                    return;
                }
                if (e.isError) {
                    // Error and not-found messages are queued on the UI thread and shown as error
                    // statuses.
                    CtrlHelper.BeginInvoke(this, () => {
                        SetStatus("Fingerprint reader: scanning error...", true);
                    });
                    return;
                }
                // Only the first matched user is used.
                Users user = e.GetFirst<Users>();
                if (user == null) {
                    CtrlHelper.BeginInvoke(this, () => {
                        SetStatus("Fingerprint reader: user not found...", true);
                    });
                    return;
                }
                CtrlHelper.BeginInvoke(this, () => {
                    // The user id goes in as arg2, which CallFunction hands to Func_Login as
                    // strUserId.
                    CallFunction(null, FnNumbers.Login, null, user.id.ToString(), null, false);
                });
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }

        private void Func_Report_Flash() {
            try {
                GUIsHelper.ShowDialogFormMainAndDispose(new ReportSetsForm(), this);
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
            finally {
                // ZeroFunc runs in finally whether the report form closed normally or failed.
                ZeroFunc();
            }
        }
        /// <summary>
        /// End of day is blocked, in order, by open tables and tabs, then by drawer cashups not
        /// counted, then by employees still clocked in. Each check can be turned off by a setting,
        /// and the same settings are passed to EodClose so the server applies the same rules.
        /// </summary>
        private void Func_End_Of_Day() {
            try {
                // Checked before the EOD is reloaded, so a logged-out terminal makes no EOD
                // lookups.
                if (!DbVars.IsLoggedIn) {
                    SetStatus("You must be logged in!", true);
                    return;
                }
                // The open EOD is reloaded here instead of read from cache, so the checks below
                // use its current state.
                Eods eodOpen = DbVars.ReloadOpenEod();
                if (eodOpen == null) {
                    SetStatus("There is no active EOD to close!", true);
                    return;
                }
                Users eodCloseExeUser;
                // The permission prompt names the EOD number, for example "Close End Of Day #57".
                if (!MainHelper.CheckLevel("secpro_endofday", string.Format("Close End Of Day #{0}", eodOpen.nr), out eodCloseExeUser)) {
                    return;
                }
                //
                if (AppSetts.EodIgnoreOpenReceipts == false) {
                    // Refresh first so the pending-order counts are current and not up to 5
                    // seconds old.
                    timerRefresh_Tick(null, null);
                    // PendingReceipts covers both tables and tabs; the message then splits the
                    // count into tables and tabs from the two pending dictionaries.
                    if (DbVars.PendingReceipts.IsNotNOE()) {
                        if (CurrentFloorsTab is FloorsTab floorsTab) {
                            // The floor switches to its tabs page so the open orders blocking the
                            // close can be reached.
                            floorsTab.SelectTabsPage();
                        }
                        SetStatus(
                                (string.Format(
                                        "There are {0} open Tables and {1} open Tabs, please close them first...",
                                        DbVars.PendingDictDeskReceipts.Count,
                                        DbVars.PendingDictTabReceipts.Count
                                )), false, true
                        );
                        return;
                    }
                }
                //
                if (AppSetts.EodIgnoreNotCountedCashups == false) {
                    // Only cashups of the EOD being closed are listed.
                    IList<Cashups> cashupsNonCounted = Cashups.ListNonCounted(null, eodOpen, "@");
                    if (cashupsNonCounted.IsNotNOE()) {
                        // Active cashups that would be checked out automatically, or inactive ones
                        // that would be counted automatically, are not counted as blockers. For
                        // example, with 3 uncounted cashups, 1 of them active, and auto-count on
                        // but auto-checkout off, corCheckout is 1 and corCount is 0, so closing is
                        // still blocked.
                        int corCheckout = (AppSetts.EodAutoCashupCheckout ? 0 : cashupsNonCounted.Count(c => c.IsActiveStatus));
                        // corCount subtracts corCheckout, so an active cashup already counted as a
                        // checkout blocker is not counted twice. With 3 uncounted, 1 active,
                        // auto-checkout on and auto-count off, corCheckout is 0 and corCount is 3,
                        // so the close is blocked.
                        int corCount = (AppSetts.EodAutoCashupCount ? 0 : (cashupsNonCounted.Count - corCheckout));
                        if ((corCheckout > 0) || (corCount > 0)) {
                            // The message lists each uncounted cashup's drawer on its own line
                            // under the count.
                            SetStatus(
                                    (string.Format(
                                            "There is {0} not counted drawer cashups. Please count them first:\n",
                                            cashupsNonCounted.Count
                                    ))
                                    + string.Join("\n", cashupsNonCounted.Select(c => c.DrawerPOSDisplay)), true, true
                            );
                            return;
                        }
                    }
                }
                //
                if (AppSetts.EodAutoEmplClockOut == false) {
                    // Skipped when employees are clocked out automatically, since EodClose
                    // receives that setting too.
                    int clockedInCount = Clockins.GetClockedInCount(null);
                    if (clockedInCount > 0) {
                        if (!YesNoForm.ShowPopup(string.Format("{0} employees are clocked in. Do you want to clock them out?", clockedInCount)).GetValueOrDefault()) {
                            // Declining to clock employees out stops the whole close.
                            return;
                        }
                        // The employee screen is shown repeatedly until nobody is clocked in or
                        // the user leaves it; then the close continues either way.
                        while (MainHelper.Func_Empl()) {
                            clockedInCount = Clockins.GetClockedInCount(null);
                            if (clockedInCount <= 0) {
                                break;
                            }
                        }
                    }
                }
                //
                if (YesNoForm.ShowPopup(string.Format("End Of Day #{0} was run {1} ago.\n\nDo you want to close it now?", eodOpen.nr, eodOpen.DurationHmmDisplay)).GetValueOrDefault() == false) {
                    // A final confirmation shows how long the EOD has been running before anything
                    // is closed.
                    return;
                }
                //
                RR rrEod = DbLogin.EodClose(null, DbVars.session, DbVars.CurrentClockin, AppSetts.EodIgnoreOpenReceipts, AppSetts.EodAutoSettleOpenTo, AppSetts.EodAutoEmplClockOut, AppSetts.EodIgnoreNotCountedCashups, AppSetts.EodAutoCashupCheckout, AppSetts.EodAutoCashupCount);
                // A failed close shows the RR and stops before reports, logout and backup.
                if (rrEod.IsNotOk()) {
                    SetStatus(rrEod);
                    return;
                }
                //
                Eods newEod = rrEod.GetTag() as Eods;
                // A successful result with no EOD in its tag is reported the same way and also
                // stops before reports, logout and backup.
                if (newEod == null) {
                    SetStatus(rrEod);
                    return;
                }
                //
                List<ReportDb.ReportsUI.BaseReportUI> reports = ReportDb.ReportsUI.BaseReportUI.CreateRunAt(null, true, false, false, StandardDataDb.Entities.Reports.ReportType.Sales_Summary, "Sales Summary", string.Format("for EOD #{0}", newEod.nr), false, new ReportFilters(ReportFilters.ReportFilterType.EOD, new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.EOD, newEod, null)));
                // Only reports with RunVisible set are offered. When none are, no print prompt
                // appears, and one Yes previews every visible report in turn.
                if (reports.Any(r => r.RunVisible)) {
                    if (YesNoForm.ShowPopup(string.Format("Print Sales Summary for End Of Day #{0}?", newEod.nr)).GetValueOrDefault()) {
                        foreach (ReportDb.ReportsUI.BaseReportUI report in reports.Where(r => r.RunVisible)) {
                            ReportPreviewForm.Popup(report, false, false, true);
                        }
                    }
                }
                //
                Func_Logout();
                //
                if (AppSetts.Backup_EOD_Enabled) {
                    // The backup runs only when enabled for the EOD and only after the user has
                    // been logged out; the status shows its start and end.
                    SetStatus("Database backup in progress...");
                    DbSupport.PerformDefaultBackup(true, AppSetts.Backup_TruncateLog, AppSetts.Backup_DbccCheckdb_Enabled, AppSetts.DbccCheckdb_NotificationEmails, AppSetts.Backup_RebuildIndexes_Enabled);
                    SetStatus("Database backup done");
                }
                //
                FormMain.me.RefreshCurrents(DbVars.ReloadOpenEod());
                // The status is set after RefreshCurrents so the message from the close is not
                // overwritten.
                SetStatus(rrEod.GetText() ?? string.Format("End Of Day #{0} has been closed", newEod.nr), false, true);
                //
                MainHelper.InstallNewVersionIfDownloaded(false);
            }
            catch (Exception ex) {
                // Any exception is logged, and ZeroFunc in finally still runs on that path and on
                // every early return.
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
            finally {
                ZeroFunc();
            }
        }

        private void Func_Tab_New(Receipts.ReceiptType? receiptType = null) {
            try {
                // Guid.Empty is set for a new tab, while opening a table sets null and an existing
                // tab sets its own id. Writing the receipt type each time also clears a type left
                // from an earlier call, such as a balance payment or refund.
                DbVars.StartupReceiptId = Guid.Empty;
                DbVars.StartupReceiptType = receiptType;
                GuiVars.FormMain.ActivateMain(FormMain.me.ucOrder);
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
        /// <summary>
        /// The sender may be a receipt or a tab control. A tab control is resolved through its
        /// receipt id, first from the cached pending tabs, then from the database.
        /// </summary>
        private void Func_Tab_OpenBy_ID(object sender) {
            try {
                if (!DbVars.IsLoggedIn) {
                    return;
                }
                //
                Receipts tab = (sender as Receipts);
                if (tab == null) {
                    // A sender that is neither a receipt nor a TabCtrl leaves the id empty and is
                    // reported as a layout error.
                    Guid receiptId = Guid.Empty;
                    if (sender is TabCtrl ctrl) {
                        receiptId = ctrl.ReceiptId;
                    }
                    if (receiptId == Guid.Empty) {
                        SetStatus("Tab is not set, layout error...", true);
                        return;
                    }
                    // The cached pending tabs are tried first to avoid a query. A tab not found in
                    // either place is ignored without a message.
                    tab = DbVars.PendingDictTabReceipts?.TryGetValueOrDefault(receiptId) ?? Receipts.Get(null, receiptId, "@");
                    if (tab == null) {
                        return;
                    }
                }
                //
                if (CurrentRestaurantMode == null) {  //normal mode
                    if (tab == null) {
                        SetStatus("Tab does not exist!", true);
                        return;
                    }
                    // The status names the tab before the screen switch, so the user sees what is
                    // loading.
                    SetStatus(string.Concat("Loading ", tab.TabTagTableNrInfo, "..."));
                    DbVars.StartupReceiptId = tab.id;
                    // The desk is cleared so a table picked earlier does not make the order screen
                    // open that table instead of this tab.
                    DbVars.StartupDesk = null;
                    //
                    if (tab.IsBalancePaymentType) {
                        // Balance-payment receipts go to the settle screen, and every other tab
                        // opens on the order screen.
                        GuiVars.FormMain.ActivateMain(FormMain.me.ucSettle);
                    }
                    else {
                        GuiVars.FormMain.ActivateMain(FormMain.me.ucOrder);
                    }
                }
                //
                else if (CurrentRestaurantMode == FnNumbers.Move_SelectSource) { //mode is move table
                    // In move mode, clicking a tab sets it as the source only when the move form
                    // was opened for tabs; clicks on tabs are ignored while moving a table.
                    if ((tab != null) && (CurrentMoveTableTabForm != null) && !CurrentMoveTableTabForm.IsMoveTable) {
                        // The mode is reset first, then Func_Table_Move reopens the kept form with
                        // this tab set as the source.
                        SetRestaurantMode(null, true);
                        CurrentMoveTableTabForm.SetSource(tab);
                        Func_Table_Move(false, true);
                    }
                }
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
        /// <summary>
        /// The sender may be a receipt, a desk, or a table control. One click is interpreted
        /// according to the current restaurant mode.
        /// </summary>
        private void Func_Table_OpenBy_ID(object sender) {
            try {
                if (!DbVars.IsLoggedIn) {
                    return;
                }
                Receipts receipt = null;
                Desks desk = null;
                if (sender is Receipts rec) {
                    desk = rec.desk;
                    // A receipt sender also supplies its desk, and a desk sender has no receipt.
                    receipt = rec;
                }
                else {
                    desk = (sender as Desks);
                }
                if (desk == null) {
                    // A TableCtrl is handled only when the sender is neither a receipt nor a desk;
                    // any other sender type is ignored.
                    TableCtrl ctrl = (sender as TableCtrl);
                    if (ctrl == null) {
                        return;
                    }
                    receipt = ctrl.CurrentReceipt;
                    // The desk is looked up in order: from the control's current receipt,
                    // initialised through EntityHelper, then in the cached desk dictionary, then
                    // in the database.
                    desk = (receipt != null ? EntityHelper.GetEntityInit<Desks>(receipt.desk) : null)
                           ?? (DbVars.CurrentDictDesks?.TryGetValueOrDefault(ctrl.DeskId))
                           ?? Desks.Get(null, ctrl.DeskId, "*");
                    if (desk == null) {
                        SetStatus("Table does not exist, please check your layout...", true);
                        return;
                    }
                }
                //
                if (CurrentRestaurantMode == null) {  //normal mode
                    // A merged child table always opens its parent. A receipt that is still
                    // pending is not passed on, so the order screen loads the table's current
                    // order.
                    DbVars.StartupDesk = (desk.parentdesk ?? desk);
                    DbVars.StartupReceiptId = ((receipt == null) || receipt.IsPendingStatus ? null : receipt.id);
                    SetStatus(string.Concat("Loading Table ", DbVars.StartupDesk.name, "..."));
                    GuiVars.FormMain.ActivateMain(FormMain.me.ucOrder);
                }
                //
                else if (CurrentRestaurantMode == FnNumbers.Table_Merge) { //mode is merge tables
                    // The first table clicked becomes the master, and only a table that is not
                    // itself merged into another can be the master. Clicking the master again ends
                    // merge mode.
                    if (RestaurantModeMasterDesk == null) {
                        if (desk.parentdesk == null) {
                            // A table that is itself merged into another is ignored as master, and
                            // the status keeps asking for a master table.
                            RestaurantModeMasterDesk = desk;
                            SetStatus(string.Concat("Select tables to merge to table '", desk.name, "'.\nClick master table to finish"));
                        }
                    }
                    else if (desk.id == RestaurantModeMasterDesk.id) {
                        SetRestaurantMode(null, true);
                    }
                    else {
                        // Each further click merges that table into the master. Merge mode is not
                        // left, so several tables can be merged in one pass, and the result text
                        // is shown in a popup.
                        RR rr = DbRestaurant.MergeUnmergeTable(null, RestaurantModeMasterDesk, desk, FnNumbers.Table_Merge, true, RestaurantModeExeUser);
                        OnRestaurantModeChanged(null, null);
                        if (rr != null) {
                            MsgForm.ShowPopup(rr.Text, rr.IsError);
                        }
                    }
                }
                //
                else if (CurrentRestaurantMode == FnNumbers.Table_Unmerge) { //mode is unmerge tables
                    // Clicking a table that is not merged ends unmerge mode.
                    if (desk.parentdesk == null) {
                        // Unmerge mode also ends on any table that is not merged, not only on a
                        // specific one.
                        SetRestaurantMode(null, true);
                    }
                    else {
                        // No master is passed, since unmerging needs only the child table.
                        RR rr = DbRestaurant.MergeUnmergeTable(null, null, desk, FnNumbers.Table_Unmerge, true, RestaurantModeExeUser);
                        OnRestaurantModeChanged(null, null);
                        if (rr != null) {
                            MsgForm.ShowPopup(rr.Text, rr.IsError);
                        }
                    }
                }
                //
                else if (CurrentRestaurantMode == FnNumbers.Table_LinkUser) { //waiter area
                    if (RestaurantModeMasterUser != null) {
                        // Each click links the clicked table to the employee chosen in
                        // Func_Table_LinkUser, and the mode stays on so more tables can be
                        // clicked. With no employee chosen, clicks do nothing.
                        RR rr = DbRestaurant.SetWaiterArea(null, RestaurantModeMasterUser, null, desk, FnNumbers.Table_LinkUser, true, RestaurantModeExeUser);
                        OnRestaurantModeChanged(null, null);
                        if (rr != null) {
                            MsgForm.ShowPopup(rr.Text, rr.IsError);
                        }
                    }
                }
                //
                else if (CurrentRestaurantMode == FnNumbers.Move_SelectSource) { //mode is move table
                    // The source receipt is found through the executive desk id, so clicking any
                    // part of a merged group finds its single order.
                    Receipts receiptFrom = DbVars.PendingDictDeskReceipts?.TryGetValueOrDefault(desk.ExecutiveDeskId);
                    // Clicking an empty table, or any table while the form is moving a tab, is
                    // ignored and move mode stays on.
                    if ((receiptFrom != null) && (CurrentMoveTableTabForm != null) && CurrentMoveTableTabForm.IsMoveTable) {
                        SetRestaurantMode(null, true);
                        CurrentMoveTableTabForm.SetSource(receiptFrom);
                        Func_Table_Move(true, true);
                    }
                }
                //
                else if (CurrentRestaurantMode == FnNumbers.Move_SelectDestination) { //mode is move table
                    Receipts receiptTo = DbVars.PendingDictDeskReceipts?.TryGetValueOrDefault(desk.ExecutiveDeskId);
                    if (CurrentMoveTableTabForm != null) {
                        // The mode is reset before the form reopens, so the next click is handled
                        // normally.
                        SetRestaurantMode(null, true);
                        // The destination is always the parent of a merged table. The destination
                        // receipt may be null when the table is empty.
                        CurrentMoveTableTabForm.SetDestinationTable((desk.parentdesk ?? desk), receiptTo);
                        Func_Table_Move(true, true);
                    }
                }
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
        private void Func_Table_OpenBy_No(object objTableNo) {
            try {
                // When no table comes back from the helper nothing happens and no status is shown.
                Desks desk = MainHelper.Raw_Table_Open_By_No(objTableNo);
                if (desk == null) {
                    return;
                }
                // Opening by number is permission-checked per table, while opening through a
                // layout click relies on the layout shown to the user.
                if (!DbFn.IsFunctionAllowed(CtrlMode, DbVars.user, FnNumbers.Table_OpenBy_ID, desk.id.ToString(), null, null)) {
                    // A refused table shows an error status and nothing is opened.
                    SetStatus("You are not allowed to access table " + desk.name, true);
                    return;
                }
                //
                DbVars.StartupDesk = (desk.parentdesk ?? desk);
                // The receipt id is cleared, so a value left from an earlier action is not carried
                // over to this table.
                DbVars.StartupReceiptId = null;
                SetStatus("Loading Table " + DbVars.StartupDesk.name + "...");
                GuiVars.FormMain.ActivateMain(FormMain.me.ucOrder);
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }

        private void Func_Table_Merge() {
            try {
                if (CurrentRestaurantMode == FnNumbers.Table_Merge) {
                    // Calling the function again while in merge mode simply ends the mode, with no
                    // permission check.
                    SetRestaurantMode(null, true);
                }
                else {
                    Users mergeExeUser;
                    // Merge and unmerge share the same permission key; only the prompt text
                    // differs.
                    if (!MainHelper.CheckLevel("secpro_mergetables", "Merge Tables", out mergeExeUser)) {
                        return;
                    }
                    SetStatus("Select master table");
                    // The approving user is kept in RestaurantModeExeUser and is passed with every
                    // merge made while the mode lasts.
                    RestaurantModeExeUser = mergeExeUser;
                    SetRestaurantMode(FnNumbers.Table_Merge);
                }
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
        private void Func_Table_Unmerge() {
            try {
                if (CurrentRestaurantMode == FnNumbers.Table_Unmerge) {
                    SetRestaurantMode(null, true);
                }
                else {
                    Users unmergeExeUser;
                    if (!MainHelper.CheckLevel("secpro_mergetables", "Unmerge Tables", out unmergeExeUser)) {
                        return;
                    }
                    SetStatus("Select table to unmerge.\nClick any unmerged table to finish");
                    RestaurantModeExeUser = unmergeExeUser;
                    SetRestaurantMode(FnNumbers.Table_Unmerge);
                }
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }

        /// <summary>
        /// modeStr "ALL" or "NONE" links or unlinks every table at once for the chosen employee. An
        /// empty modeStr enters click-to-link mode. Any other value does nothing after the employee
        /// and permission are chosen.
        /// </summary>
        private void Func_Table_LinkUser(string modeStr) {
            try {
                // As with merge, a second call while the mode is on only ends it.
                if (CurrentRestaurantMode == FnNumbers.Table_LinkUser) {
                    SetRestaurantMode(null, true);
                }
                else {
                    //pick user
                    IList<Users> listAll = Users.List(null, true, null, "@", "desks", "clockins");
                    if (listAll == null) {
                        return;
                    }
                    EmployessForm form = new EmployessForm("SELECT EMPLOYEE FOR SETTING WAITER AREA", null, listAll, false);
                    GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                    // Cancelling the form, or closing it with no user picked, stops before any
                    // permission prompt.
                    if (!form.ResultSuccess || (form.ResultUser == null)) {
                        return;
                    }
                    Users userSelected = form.ResultUser;
                    // When the chosen employee is the one logged in, the session user object is
                    // used instead of the list copy.
                    if (userSelected.id == DbVars.user.id) {
                        userSelected = DbVars.user;
                    }
                    //check level
                    Users levelExeUser;
                    if (!MainHelper.CheckLevel("secpro_setwaiterarea", "Set waiter area for " + userSelected.name, out levelExeUser)) {
                        return;
                    }
                    // The chosen employee and the approving user are stored before the mode
                    // branch, so click-to-link mode and the bulk call both read them from these
                    // fields.
                    RestaurantModeMasterUser = userSelected;
                    RestaurantModeExeUser = levelExeUser;
                    if (string.IsNullOrEmpty(modeStr)) {
                        SetStatus(string.Concat("Select tables to link with ", userSelected.name, ".\nClick 'MISC' button to finish"));
                        SetRestaurantMode(FnNumbers.Table_LinkUser);
                    }
                    else if ((modeStr == "ALL") || (modeStr == "NONE")) {
                        // ALL or NONE applies in one call with no desk, and the mode is reset at
                        // once, so no table clicks are expected.
                        RR rr = DbRestaurant.SetWaiterArea(null, RestaurantModeMasterUser, modeStr, null, FnNumbers.Table_LinkUser, true, RestaurantModeExeUser);
                        SetRestaurantMode(null, true);
                        OnRestaurantModeChanged(null, null);
                        if (rr != null) {
                            MsgForm.ShowPopup(rr.Text, rr.IsError);
                        }
                    }
                }
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }

        /// <summary>
        /// The move form is kept alive between clicks while picking source or destination on the
        /// floor. showExistingForm reopens it with the picks it already holds; a fresh start
        /// disposes any old instance first.
        /// </summary>
        private void Func_Table_Move(bool moveTableMode, bool showExistingForm) {
            try {
                if (!DbVars.IsLoggedIn) {
                    return;
                }
                // A fresh start disposes any form left from an earlier move before a new one is
                // built with the requested table or tab mode.
                if (!showExistingForm && (CurrentMoveTableTabForm != null)) {
                    CurrentMoveTableTabForm.Dispose();
                    CurrentMoveTableTabForm = null;
                }
                if (CurrentMoveTableTabForm == null) {
                    CurrentMoveTableTabForm = new MoveTableTabForm(moveTableMode);
                }
                // Shown modal, so this method waits here until the user finishes, cancels or asks
                // for a pick on the floor.
                CurrentMoveTableTabForm.ShowDialog(this);
                // The form asked for a pick on the floor. If it already has a source, the next
                // click chooses the destination, otherwise the next click chooses the source. The
                // form is deliberately not disposed here.
                if (CurrentMoveTableTabForm.ResultEnableMoveMode) {
                    // The flag is reset so the next return from ShowDialog is not taken as another
                    // pick request.
                    CurrentMoveTableTabForm.ResultEnableMoveMode = false;
                    // A desk or a receipt as source means a source is already set.
                    if ((CurrentMoveTableTabForm.ResultDeskFrom != null) || (CurrentMoveTableTabForm.ResultReceiptFrom != null)) {
                        SetStatus("Select destination TABLE.\nClick 'MISC' button to cancel");
                        SetRestaurantMode(FnNumbers.Move_SelectDestination);
                    }
                    else {
                        SetStatus("Select source TABLE.\nClick 'MISC' button to cancel");
                        SetRestaurantMode(FnNumbers.Move_SelectSource);
                    }
                    return;
                }
                // A cancelled form skips the move and goes straight to disposal.
                if (CurrentMoveTableTabForm.ResultSuccess) {
                    string strInfoFrom = null;
                    if (CurrentMoveTableTabForm.ResultDeskFrom != null) {
                        // Example: moving table 12 to a tab named "Bar" gives the prompt text
                        // "Move Table 12 -> Tab 'Bar'".
                        strInfoFrom = string.Format("Table {0}", CurrentMoveTableTabForm.ResultDeskFrom.nr);
                    }
                    else if (CurrentMoveTableTabForm.ResultReceiptFrom != null) {
                        strInfoFrom = "Tab '" + CurrentMoveTableTabForm.ResultReceiptFrom.descr + "'";
                    }
                    //
                    string strInfoTo = null;
                    if (CurrentMoveTableTabForm.ResultDeskTo != null) {
                        strInfoTo = string.Format("Table {0}", CurrentMoveTableTabForm.ResultDeskTo.nr);
                    }
                    else {
                        // Without a destination table the target is a tab, named by the
                        // description entered in the form.
                        strInfoTo = $"Tab '{CurrentMoveTableTabForm.ResultReceiptDescrTo}'";
                    }
                    //
                    Users moveExeUser;
                    if (MainHelper.CheckLevel("secpro_movetabletab", "Move " + strInfoFrom + " -> " + strInfoTo, out moveExeUser)) {
                        RR rr = DbRestaurant.MoveTableOrTab(null,
                                                                               CurrentMoveTableTabForm.ResultDeskFrom, CurrentMoveTableTabForm.ResultDeskReceiptsFrom, CurrentMoveTableTabForm.ResultReceiptFrom,
                                                                               CurrentMoveTableTabForm.ResultDeskTo, CurrentMoveTableTabForm.ResultReceiptDescrTo,
                                                                               CurrentMoveTableTabForm.IsMoveTable ? FnNumbers.Table_Move : FnNumbers.Tab_Move, true,
                                                                               moveExeUser ?? CurrentMoveTableTabForm.ResultAuditTrailExeUser
                        );
                        if (rr != null) {
                            SetStatus(rr);
                        }
                        // The tables are refreshed after the move call, so the floor shows the
                        // moved order.
                        timerRefresh_Tick(null, null);
                    }
                }
                // Reached after a completed move, a cancel or a refused permission, so the form
                // does not carry its picks into the next move.
                CurrentMoveTableTabForm.Dispose();
                CurrentMoveTableTabForm = null;
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
        private void Func_Table_Transfer_Empl() {
            try {
                // The true flag given to the form is passed again to TransferBetweenUsers for
                // tables; the tab version passes false to both.
                TransferUserForm form = new TransferUserForm(true);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                if (form.ResultSuccess && (form.ResultUserFrom != null) && (form.ResultUserTo != null)) {
                    Users userFrom = form.ResultUserFrom, userTo = form.ResultUserTo;
                    List<Receipts> tabs = form.ResultTabs;
                    List<Desks> tables = form.ResultTables;
                    Users exeUser;
                    // Tables and tabs use the same permission key, and only the prompt text
                    // differs.
                    if (!MainHelper.CheckLevel("secpro_transfertables", "Transfer Tables: " + userFrom.name + " -> " + userTo.name, out exeUser)) {
                        return;
                    }
                    RR rr = DbRestaurant.TransferBetweenUsers(null, userFrom, userTo, tabs, tables, true, true, exeUser);
                    if (rr != null) {
                        SetStatus(rr.Text, rr.IsError);
                    }
                    // The refresh runs whatever the transfer result was, as long as permission was
                    // given.
                    timerRefresh_Tick(null, null);
                }
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
        private void Func_Tab_Transfer_Empl() {
            try {
                TransferUserForm form = new TransferUserForm(false);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                if (form.ResultSuccess && (form.ResultUserFrom != null) && (form.ResultUserTo != null)) {
                    Users userFrom = form.ResultUserFrom, userTo = form.ResultUserTo;
                    List<Receipts> tabs = form.ResultTabs;
                    List<Desks> tables = form.ResultTables;
                    Users exeUser;
                    if (!MainHelper.CheckLevel("secpro_transfertables", "Transfer Tabs: " + userFrom.name + " -> " + userTo.name, out exeUser)) {
                        return;
                    }
                    RR rr = DbRestaurant.TransferBetweenUsers(null, userFrom, userTo, tabs, tables, false, true, exeUser);
                    if (rr != null) {
                        SetStatus(rr.Text, rr.IsError);
                    }
                    timerRefresh_Tick(null, null);
                }
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }

        private void Func_LoginPopup() {
            try { 
                // Only an OK result continues to the after-login step.
                if (FormMain.LoginPopup() == DialogResult.OK) {
                    After_Login_Success();
                }
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
        private void After_Login_Success() {
            // The switch to the order screen needs a logged-in user who is clocked in and the
            // cached setting turned on; the setting is looked up for this register, the current
            // job and the user.
            if ((DbVars.user != null) && DbVars.user.IsClockedIn && AppSetts.GetCachedBool("taketo_orderscreen_after_logon", false, DbVars.cashregister, DbVars.CurrentUserJob, DbVars.user)) {
                Func_Tab_New();
            }
        }
        
        /// <summary>
        /// A valid user id takes priority and logs in with no password, as for fingerprints. An id
        /// that does not parse leaves the password in use. Any existing session is logged out
        /// before the attempt.
        /// </summary>
        private bool Func_Login(string strPassword, string strUserId) {
            try {
                SetStatus("Authentication in progress...");
                Guid? userId = null;
                // Example: ("1234", null) uses the PIN "1234"; (null, null) takes the PIN from the
                // password box; (null, a valid id) logs in by id with no password.
                if (StrHelper.IsNOE(strUserId)) {
                    if (StrHelper.IsNOE(strPassword)) {
                        strPassword = CurrentPasswordInput?.Text;
                    }
                }
                else {
                    if (Guid.TryParse(strUserId, out Guid g)) {
                        userId = g;
                        strPassword = null;
                    }
                }
                //
                DbLogin.Logout(null);
                // DbLogin.Logout runs before the attempt, so a failed attempt still leaves the
                // terminal logged out.
                DbLogin.LoginPosResult res = DbLogin.Login(strPassword, userId, DbVars.cashregister, DbVars.session);
                // The password box is cleared after every attempt, whether it succeeded or not.
                SetPassword(string.Empty);
                SetStatus(res.GetText(), res.IsNotOk());
                if (res.IsOk()) {
                    After_Login_Success();
                }
                else {
                    // On failure, the user is offered the option to end a session that is busy
                    // elsewhere.
                    MainHelper.CanSessionBeTerminated_RAW(res?.BusySession);
                }
                // The return value matches the result shown in the status.
                return res.IsOk();
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
                return false;
            }
        }
        private void Func_Logout() {
            try {
                SetStatus(string.Empty);
                DbLogin.Logout(null);
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }

        /// <summary>
        /// The timer is stopped during the reload so slow database calls do not stack up ticks, and
        /// it is restarted in finally even after an error. Reads are uncommitted so the refresh
        /// does not wait on locks.
        /// </summary>
        public override void timerRefresh_Tick(object sender, EventArgs e) {
            try {
                // Stopping first also means a direct call from another method restarts the
                // 5-second wait from zero.
                timerRefresh.Stop();
                if (!DbVars.CurrentCfgIsConnected) {
                    // When not connected nothing reloads, but finally still starts the timer, so
                    // polling goes on until the connection is back.
                    return;
                }
                //
                DbVars.ReloadRestaurantVars(null, System.Data.IsolationLevel.ReadUncommitted, AppSetts.OrderStates_Enabled);
                // Tables are redrawn from the freshly reloaded restaurant data.
                OnRefreshTables(this, null);
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
            finally {
                timerRefresh.Start();
            }
        }
        /// <summary>
        /// The logout timer fires only once and is restarted only by the next function call.
        /// </summary>
        protected override void timerLogout_Tick(object sender, EventArgs e) {
            try {
                // The timer is stopped before the login check, so even when nobody is logged in it
                // does not tick again.
                StopLogoutTimer();
                if (!DbVars.IsLoggedIn) {
                    return;
                }
                Func_Logout();
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
        private void OnClickingViewModes(object sender, CancelEventArgs e) {
            // A handler that already cancelled wins and no permission prompt appears; a null event
            // is ignored.
            if (e != null && !e.Cancel && !MainHelper.CheckLevel("secpro_changesortby", null, out _)) {
                e.Cancel = true;
                // After a refusal focus returns to the password box and the idle countdown
                // restarts.
                SetFocusAndRestartLogoutTimer();
            }
        }

        /// <summary>
        /// Central dispatcher for every screen function. The logout timer is stopped for the
        /// duration and restarted in finally only while this panel is still the current main panel,
        /// so a function that switches screens does not leave a logout timer running here.
        /// </summary>
        public override object CallFunction(object sender, FnNumbers fnnr, string arg1, string arg2, string arg3, bool yesno) {
            try {
                // The idle countdown is paused while any function runs, even long ones such as End
                // Of Day.
                StopLogoutTimer();
                //
                if ((fnnr == FnNumbers.NotSet) || (fnnr == FnNumbers.NotSetNonFocus)) {
                    // Both not-set numbers return at once; finally still restarts the logout timer
                    // and, for NotSet, sets focus.
                    return null;
                }
                //special cases
                if (CurrentRestaurantMode.HasValue && (fnnr != FnNumbers.Table_OpenBy_ID) && (fnnr != FnNumbers.Table_Merge) && (fnnr != FnNumbers.Table_Unmerge) && (fnnr != FnNumbers.Table_LinkUser) && (fnnr != FnNumbers.Move_SelectSource) && (fnnr != FnNumbers.Move_SelectDestination)) {
                    SetRestaurantMode(null, true);
                    return null;
                }
                //check yesno
                if (yesno && (MessageBox.Show("Are you sure you want to use this function?", "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)) {
                    return null;
                }
                //
                switch (fnnr) {
                    //login/logout
                    case FnNumbers.Login_Popup:
                        Func_LoginPopup();
                        break;
                    case FnNumbers.Login:
                        // arg1 is the password and arg2 the user id.
                        Func_Login(arg1, arg2);
                        break;
                    case FnNumbers.Logout:
                        Func_Logout();
                        break;
                    //clockin/out
                    case FnNumbers.Clock_In:
                        MainHelper.Func_Clock_In(null);
                        break;
                    case FnNumbers.Clock_Out:
                        MainHelper.Func_Clock_Out(null);
                        break;
                    case FnNumbers.Clock_Break_Start:
                        MainHelper.Func_Clock_Break_Start(null);
                        break;
                    case FnNumbers.Clock_Break_End:
                        MainHelper.Func_Clock_Break_End(null);
                        break;
                    case FnNumbers.Employess_Popup:
                        MainHelper.Func_Empl();
                        break;

                    //tables: open
                    case FnNumbers.Table_OpenBy_ID:
                        // The click's sender, a receipt, desk or table control, is passed through
                        // unchanged.
                        Func_Table_OpenBy_ID(sender);
                        break;
                    case FnNumbers.Tab_OpenBy_ID:
                        Func_Tab_OpenBy_ID(sender);
                        break;
                    case FnNumbers.Table_OpenBy_No:
                        // arg1 carries the table number.
                        Func_Table_OpenBy_No(arg1);
                        break;
                    //tables: new
                    case FnNumbers.Order_Add:
                        Func_Tab_New();
                        break;
                    case FnNumbers.Receipt_Refund:
                        // A refund starts as a new tab with the Refund receipt type.
                        Func_Tab_New(Receipts.ReceiptType.Refund);
                        break;
                    case FnNumbers.Table_Merge:
                        Func_Table_Merge();
                        break;
                    case FnNumbers.Table_Unmerge:
                        Func_Table_Unmerge();
                        break;
                    case FnNumbers.Table_LinkUser:
                        // arg1 is the mode string: empty, "ALL" or "NONE".
                        Func_Table_LinkUser(arg1);
                        break;
                    //move tables/tab
                    case FnNumbers.Table_Move:
                        // Buttons always start a fresh move form; the click handlers pass
                        // showExistingForm true instead.
                        Func_Table_Move(true, false);
                        break;
                    case FnNumbers.Tab_Move:
                        Func_Table_Move(false, false);
                        break;
                    //reassign table/tab
                    case FnNumbers.Table_Transfer_Empl:
                        Func_Table_Transfer_Empl();
                        break;
                    case FnNumbers.Tab_Transfer_Empl:
                        Func_Tab_Transfer_Empl();
                        break;
                    //reports
                    case FnNumbers.Report_Flash:
                        Func_Report_Flash();
                        break;
                    //end of day
                    case FnNumbers.End_Of_Day:
                        Func_End_Of_Day();
                        break;
                    //cash related
                    case FnNumbers.Float_Enter:
                        MainHelper.Func_CashDrawer_Float(arg1);
                        break;
                    case FnNumbers.PaidIn_Enter:
                        MainHelper.Func_PaidIn(arg1);
                        break;
                    case FnNumbers.PaidOut_Enter:
                        MainHelper.Func_PaidOut(arg1);
                        break;
                    case FnNumbers.PaidInOut_Reprint:
                        MainHelper.Func_PaidInOut_Reprint(arg1);
                        break;
                    //misc
                    case FnNumbers.Receipt_Invoice:
                        MainHelper.Func_Receipt_Invoice(null, arg1, arg2);
                        break;
                    case FnNumbers.Receipt_Copy:
                        MainHelper.Func_Receipt_Copy(null, arg1, arg2);
                        break;
                    case FnNumbers.Receipt_Search:
                        Func_Receipt_Search();
                        break;
                    case FnNumbers.Receipt_ReOrder:
                        // arg1 is the mode, for example "last", and arg2 the price-level id; the
                        // customer version below also prompts for a customer.
                        Func_Receipt_ReOrder(null, false, arg1, arg2);
                        break;
                    case FnNumbers.Receipt_Customer_ReOrder:
                        Func_Receipt_ReOrder(null, true, arg1, arg2);
                        break;
                    case FnNumbers.Recipe_Lookup:
                        MainHelper.Func_Recipes_Search();
                        break;
                    case FnNumbers.Item_Qty_Edit_Click:
                    case FnNumbers.Item_Qty_Edit:
                        MainHelper.Func_Article_Qty_Edit_Lookup(null, arg1);
                        break;
                    case FnNumbers.MenuItem_OutOfStock_Edit_Click:
                    case FnNumbers.MenuItem_OutOfStock_Edit:
                        MainHelper.Func_MenuItem_OutOfStock_Edit_Lookup(null, null, arg1);
                        break;
                    case FnNumbers.MenuItem_OutOfStock_ClearAll:
                        MainHelper.Func_MenuItem_OutOfStock_ClearAll();
                        break;
                    case FnNumbers.Item_Qty_ClearAll:
                        MainHelper.Func_Article_Qty_ClearAll();
                        break;
                    case FnNumbers.Customer_Lookup:
                        // Any non-empty arg3 forces the customer popup; arg1 is the customer
                        // number.
                        Func_CustomerLookup(null, arg1, !StrHelper.IsNOE(arg3));
                        break;
                    case FnNumbers.SmsFactory_GetBalance:
                        MainHelper.Func_SmsFactory_GetBalance();
                        break;
                    case FnNumbers.Balance_Print:
                        Func_Balance_Print();
                        break;
                    case FnNumbers.Balance_Payment:
                        Func_Balance_Payment();
                        break;
                    case FnNumbers.Receipt_PaymentChange:
                        Func_Receipt_PaymentChange();
                        break;
                    //cashdrawer
                    case FnNumbers.CashDrawer_KickOut:
                        MainHelper.Func_CashDrawer_KickOut(true);
                        break;
                    case FnNumbers.CashDrawer_Assign:
                        MainHelper.Func_CashDrawer_AssignPopup();
                        break;
                    case FnNumbers.CashDrawer_History:
                        MainHelper.Func_CashDrawer_History();
                        break;
                    case FnNumbers.CashDrawer_Cashup:
                        // The function number itself is passed to the cashup helper.
                        MainHelper.Func_CashDrawer_Cashup(null, fnnr);
                        break;
                    case FnNumbers.CashDrawer_Checkout:
                        MainHelper.Func_CashDrawer_Checkout(null);
                        break;
                    //hidden function
                    case FnNumbers.Miscellaneous_Popup:
                        MainHelper.Func_Misc();
                        break;
                    case FnNumbers.GoTo_Admin:
                        MainHelper.Func_GoTo_Admin(false);
                        break;
                    case FnNumbers.GoTo_KDS:
                        MainHelper.Func_GoTo_KDS();
                        break;
                    case FnNumbers.GoTo_ODS:
                        MainHelper.Func_GoTo_ODS();
                        break;
                    case FnNumbers.Exit_Application:
                        MainHelper.Func_ExitApp();
                        break;
                    case FnNumbers.Minimize_Application:
                        MainHelper.Func_MinimizeApp();
                        break;
                    case FnNumbers.Switch_Database:
                        MainHelper.Func_Switch_Database(arg1, arg2, arg3);
                        break;
                    case FnNumbers.Function_FromText:
                        // Any non-empty arg2 lets the function text go without its '%' wrapping.
                        MainHelper.Func_FunctionFromText(arg1, !StrHelper.IsNOE(arg2));
                        break;
                    case FnNumbers.Trace_SendFiles:
                        MainHelper.Func_Trace_SendFiles(true);
                        break;
                    case FnNumbers.Trace_SwitchMode:
                        MainHelper.Func_Trace_SwitchMode();
                        break;
                    //admin
                    case FnNumbers.GoTo_Admin_Items:
                        // Each admin case opens a new instance of its screen with PopupEdit.
                        new ArticlesUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Customers:
                        new CustomersUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Companies:
                        new CompaniesUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Groups:
                        new GroupsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Recipes:
                        new RecipesUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Images:
                        new ImagesUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Modifiers:
                        new ButtonsMgmtUC.ModifTemplatesUC().PopupEdit();
                        break;
                    //
                    case FnNumbers.GoTo_Admin_Users:
                        new SystemMgmtUC.UsersUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_UserJobs:
                        new SystemMgmtUC.UserJobsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_POS:
                        new SystemMgmtUC.CRsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_DeleteCodes:
                        new SystemMgmtUC.DeleteCodesUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Discounts:
                        new SystemMgmtUC.DiscountsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Gratuities:
                        new SystemMgmtUC.GratuitiesUC().PopupEdit();
                        break;
                    //
                    case FnNumbers.GoTo_Admin_Menus:
                        new ButtonsMgmtUC.ScreenMenusUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Periods:
                        new RestaurantMgmtUC.PeriodsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_DisplayGroups:
                        new RestaurantMgmtUC.DisplayGroupsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_PriceLevels:
                        new RestaurantMgmtUC.PriceLevelsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_KTickets:
                        new RestaurantMgmtUC.KTicketsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_OrderStates:
                        new SystemMgmtUC.OrderStatesUC().PopupEdit();
                        break;
                    //
                    case FnNumbers.GoTo_Admin_Tables:
                        new RestaurantMgmtUC.DesksUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_RDesigner:
                        new RestaurantMgmtUC.RestaurantDesignerUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Labels:
                        new RestaurantMgmtUC.LabelsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_KitchenNotes:
                        new RestaurantMgmtUC.KitchenNotesUC().PopupEdit();
                        break;
                    //reports
                    case FnNumbers.GoTo_Admin_Reports:
                        new ReportsMgmtUC.ReportSetsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Transactions:
                        new ReportsMgmtUC.ReceiptsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_AuditTrail:
                        new ReportsMgmtUC.AuditTrailUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_UserSessions:
                        new ReportsMgmtUC.UserSessionsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Clockins:
                        new ReportsMgmtUC.ClockinsUC(true).PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Eods:
                        new ReportsMgmtUC.EodsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Cashups:
                        new ReportsMgmtUC.CashupsUC().PopupEdit();
                        break;
                    //payments
                    case FnNumbers.GoTo_Admin_Payments:
                        new PaymentsMgmtUC.PaymentsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Currencies:
                        new PaymentsMgmtUC.CurrenciesUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Denominations:
                        new PaymentsMgmtUC.BanknotesUC().PopupEdit();
                        break;
                    //settings
                    case FnNumbers.GoTo_Admin_TerminalSettings:
                        new SettingsMgmtUC.TerminalSettingsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_PrinterGroups:
                        new SettingsMgmtUC.DevGroupsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_DevProfiles:
                        new SettingsMgmtUC.DevProfilesUC().PopupEdit();
                        break;
                    //
                    case FnNumbers.GoTo_Admin_StoreSettings:
                        new SettingsMgmtUC.StoreSettingsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Permissions:
                        new SettingsMgmtUC.PermissionsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Departments:
                        new SettingsMgmtUC.DepartmentsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_RevCenters:
                        new SettingsMgmtUC.RevCentersUC().PopupEdit();
                        break;
                    //support
                    case FnNumbers.GoTo_Admin_SupportSettings:
                        new SupportMgmtUC.SupportSettingsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Menus_All:
                        new ButtonsMgmtUC.MenusUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_SecProfiles:
                        new SystemMgmtUC.SecProfilesUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Taxes:
                        new SupportMgmtUC.TaxesUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_NewInstall:
                        new SupportMgmtUC.NewInstallUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_WipeOut:
                        new SupportMgmtUC.WipeOutUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_ApiAuths:
                        new SupportMgmtUC.ApiAuthsUC().PopupEdit();
                        break;
                    //
                    case FnNumbers.GoTo_Admin_OutOrders:
                        new SettingsMgmtUC.OutOrdersUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_OutPayments:
                        new SettingsMgmtUC.OutPaymentsUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_RunSql:
                        new SupportMgmtUC.RunSqlUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Messages:
                        new ReportsMgmtUC.MessagesUC().PopupEdit();
                        break;
                    //help
                    case FnNumbers.GoTo_Admin_Help:
                        new HelpMgmtUC.HelpUC().PopupEdit();
                        break;
                    case FnNumbers.GoTo_Admin_Welcome:
                        new HelpMgmtUC.WelcomeUC().PopupEdit();
                        break;
                    //noop
                    case FnNumbers.NotSet:
                        break;
                    //
                    default:
                        // Unknown numbers show an error status naming the function instead of
                        // failing silently.
                        SetStatus(string.Format("'{0}' function not implemented...", fnnr), true);
                        break;
                }
                return null;
            }
            catch (Exception ex) {
                // The function number and all arguments are logged with the exception so a failing
                // button can be traced to its configuration.
                TraceHelper.Ex(string.Format("Exception for fnnr {0} ({1}): arg1='{2}', arg2='{3}', arg3='{4}', yesno={5}", (int) fnnr, fnnr, arg1, arg2, arg3, yesno) + Environment.NewLine + ex, typeof(RestaurantUC));
                // The exception is swallowed after logging, so the caller always gets null.
                return null;
            }
            finally {
                if (GuiVars.CurrentMainPanel == this) {
                    StartLogoutTimer();
                }
                // Focus is not pulled back to the password box after a fingerprint event, so a
                // scan arriving in the background does not steal focus.
                if (fnnr != FnNumbers.NotSetNonFocus) {
                    SetFocus();
                }
            }
        }

        /// <summary>
        /// The panel is registered as the current main panel while the designer runs, so child
        /// controls built during InitializeComponent can see it, and it is cleared afterwards.
        /// </summary>
        public RestaurantUC()
                : base(StandardDataDb.Entities.FlexPanels.CtrlModes.Restaurant) {
			GuiVars.CurrentMainPanel = this;
            InitializeComponent();
            Text = "RESTAURANT";
			Dock = DockStyle.Fill;
            // These flags switch on the key, login, logout, clock and fingerprint events this
            // panel handles.
            UsePopupStatusForErrors = true;
            EnableEventKeyPress = true;
            EnableEventKeyDown = true;
            EnableEventUserLogin = true;
            EnableEventUserLogout = true;
            EnableEventUserClockInOut = true;
            EnableFingerprintReader = true;
            //timers
            timerRefresh = new Timer();
            // Tables refresh every 5 seconds; an idle user is logged out after 15 seconds.
            timerRefresh.Interval = 5000;
            timerRefresh.Enabled = false;
            // Both are Windows Forms timers, so their ticks run on the UI thread and can update
            // controls directly.
            timerRefresh.Tick += this.timerRefresh_Tick;
            //
            timerLogout = new Timer();
            timerLogout.Interval = 15000;
            // Created stopped; CallFunction's finally starts it through StartLogoutTimer.
            timerLogout.Enabled = false;
            timerLogout.Tick += this.timerLogout_Tick;
            //
			GuiVars.CurrentMainPanel = null;
        }

        public override bool PreActivate() {
            try {
                // Activation is refused until a terminal number is set. A fingerprint reader that
                // fails to open only shows a warning.
                if (!DbVars.CRNR.HasValue) {
                    // The error is shown and activation is refused, so the floor never loads
                    // without a terminal number.
                    GuiVars.SetActiveStatus("POS number must be set!", true);
                    return false;
                }
                //
                if ((Devices.DeviceManager.MyFingerprintReader != null) && !Devices.DeviceManager.MyFingerprintReader.Open()) {
                    GuiVars.SetActiveStatus("Cannot open fingerprint reader", true);
                }
                //
                if ((DbVars.receipt != null) && DbVars.receipt.IsPendingStatus && (CurrentFloorsTab is FloorsTab floorsTab)) {
                    floorsTab.ReceiptsUcSelectReceipt = DbVars.receipt;
                }
                //
                AppSetts.ReloadCache(null, AppSetts.PreCachedListVid, true);
                PriceLevels.ReloadCache(null, PriceLevels.PreCachedListVid, true);
                Users.ReloadCache(null, Users.PreCachedListVid, true);
                Currencies.ReloadCache(null, Currencies.PreCachedListVid, true);
                Menus.ReloadCache(null, Menus.PreCachedListVid, true);
                Devices.DeviceManager.ReloadDevices(null, false, Devices.DeviceManager.LastDevRemoteVid);
                //
                return base.PreActivate();
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
                GuiVars.SetActiveStatus(ex.ToString(), true);
                return false;
            }
        }
        public override bool Activate() {
            try {
                // Layout is suspended for the whole reload and resumed in finally, even when
                // activation fails.
                CtrlHelper.SuspendLayout(this, true, true);
                //
                KeyHelper.KeyboardGlobalOn = ( ArgsHelper.IsMode_Terminal && Counters.CrKeyboardLocalOnAuto );
                //
                DbRestaurant.DeactivateReceipts(null, DbVars.allreceipts, true, null, null, true);
                SetPassword(string.Empty);
                // The reload here is called directly and not through timerRefresh_Tick, so
                // activation does not start the refresh timer.
                DbVars.ReloadRestaurantVars(null, System.Data.IsolationLevel.ReadUncommitted, AppSetts.OrderStates_Enabled);
                floorsTab1.ReloadFloors();
                SetStatus(string.Empty);
                //
                Devices.Type.LineDisplay.PrintReceipt(DbVars.receipt, null);
                Devices.DeviceManager.MySecondaryDisplay?.DisplayPopupForm(this, FormMain.me.EPOS_LOGO);
                //
                OnActivate(this, new EventArgs());
                // Exceptions are logged and make activation return false; layout is still resumed.
                return base.Activate();
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
                return false;
            }
            finally {
                CtrlHelper.ResumeLayout(this, true, true);
            }
        }
        /// <summary>
        /// With StartNewOrder set, the next order follows the last finished one: a new tab after a
        /// tab, or the table prompt after a table order.
        /// </summary>
        public override bool PostActivate() {
            if (StartNewOrder && DbVars.IsLoggedIn) {
                // No last finished receipt, or one without a desk, starts a new tab; a finished
                // table order opens a table by number.
                if (DbVars.lastFinishedReceipt?.desk == null) {
                    Func_Tab_New();
                }
                else {
                    Func_Table_OpenBy_No(null);
                }
            }
            return base.PostActivate();
        }
        public override bool Deactivate() {
            try {
                // Layout is suspended while deactivation handlers run and resumed in finally.
                SuspendLayout();
                OnDeactivate(this, new EventArgs());
                return base.Deactivate();
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
                return false;
            }
            finally {
                ResumeLayout();
            }
        }

        public override void SetFocus() {
            try {
                // Focus is not taken during app start or shutdown, or while another panel is
                // current.
                if (!DbVars.IsStartingAppInProgress && !DbVars.IsClosingAppInProgress && (GuiVars.CurrentMainPanel == this) && (CurrentPasswordInput != null)) {
                    Focus();
                    // Focus goes to the panel first and then to the password box, so typed keys
                    // and reader data reach this screen.
                    ActiveControl = CurrentPasswordInput;
                }
            }
            catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(RestaurantUC));
            }
        }
    }
}
