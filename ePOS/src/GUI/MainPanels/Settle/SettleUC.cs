/*
 * Runs the settlement screen, where the current order is paid and closed. PreActivate decides
 * whether the screen may open at all: it checks the license, POS number, login and clock-in, and
 * loads orders when entry comes from the welcome panel. After that, keyboard shortcuts, scanner
 * data buffered between prefix and suffix keys, fingerprint matches and menu buttons all reach
 * CallFunction or the payment methods directly. Func_Payment_AddEdit and Func_Payment_Remove
 * change payments on the shared DbVars.receipt, and FinalizeSalesReceipt_RAW validates, prints and
 * closes it. The payment-change approver and logs live on this panel, are passed into every
 * DbSettle call, and are cleared when the panel deactivates.
 */
using ePOS.GUI.AdminPanels;
using ePOS.GUI.AdminPanels.ArticlesMgmtUC;
using ePOS.GUI.AdminPanels.ReportsMgmtUC;
using ePOS.GUI.Controls.Menu;
using ePOS.GUI.Forms;
using Devices;
using static Devices.Type.FingerprintReader;
using GUIs;
using GUIs.Common;
using GUIs.Common.All;
using GUIs.Common.Login;
using GUIs.Common.Popup;
using GUIs.Manager;
using GUIs.Common.Settle;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardDataDb.LoyaltyBoxService;
using StandardDataDb.Provider;
using Provider = StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ePOS.GUI.MainPanels.Settle
{
    /// <summary>
    /// Works only on the global DbVars.receipt and DbVars.allreceipts. Every payment or finalize
    /// action ends with ZeroFunc(true, false), so function state is reset whether the action
    /// succeeds, is cancelled or throws.
    /// </summary>
    internal class SettleUC : MasterUserControl
    {
        /// <summary>
        /// Passed to DbSettle.FinalizeReceipt as the user who approved payment changes. This class
        /// only reads it and resets it to null in Deactivate.
        /// </summary>
        public Users PaymentChangeExeUser = null;
        /// <summary>
        /// Passed to AddEditPayment, Unpayment and FinalizeReceipt so that payment changes on this
        /// visit can be logged under them. It starts null and is reset in Deactivate.
        /// </summary>
        public List<SecLogs> PaymentChangeChildLogs = null;

        /// <summary>
        /// Gives this screen its own idle timeout setting instead of the base default.
        /// </summary>
        public override int GetLogoutIdle_TimeoutSeconds()
        {
            return AppSetts.LogoutIdle_TimeoutSeconds_SettleScreen;
        }

        /// <summary>
        /// Fires after idle time on this screen and leaves it through Func_Cancel. When the user is
        /// already logged out, the handler returns with the timer still stopped. CallFunction
        /// restarts the timer after later actions.
        /// </summary>
        protected override void timerLogout_Tick(Object sender, EventArgs e)
        {
            try
            {
                // Stopped before anything else so the tick cannot fire again while Func_Cancel
                // switches panels.
                this.StopLogoutTimer();
                if (!DbVars.IsLoggedIn)
                    return;
                // The idle timeout leaves the screen the same way the cancel key does.
                this.Func_Cancel();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
            }
        }

        /// <summary>
        /// Turns a fingerprint match into an on-account payment for the matched customer. All UI
        /// work is queued through CtrlHelper.BeginInvoke on this control instead of running inside
        /// the event handler. A null argument is ignored silently.
        /// </summary>
        public override void FingerprintCaptured(Object sender, FingerprintEntity_Args e)
        {
            try
            {
                if (e == null)
                    return;
                if (e.isError)
                    GUIs.CtrlHelper.BeginInvoke(this, () =>
                    {
                        this.SetStatus("Fingerprint reader: scanning error...", true);
                    });
                else
                {
                    // Takes the first match that is a customer; any other kind of match leads to
                    // the not-found status.
                    Customers customer = e.GetFirst<Customers>();
                    if (customer == null)
                        GUIs.CtrlHelper.BeginInvoke(this, () =>
                        {
                            this.SetStatus("Fingerprint reader: customer not found...", true);
                        });
                    else
                        GUIs.CtrlHelper.BeginInvoke(this, () =>
                        {
                            // An account payment for the customer identified by fingerprint.
                            this.CallFunction(customer, FnNumbers.Payment_Add, Payments.OnAccountId.ToString(), null, customer.id.ToString(), false);
                        });
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
            }
        }

        /// <summary>
        /// Handles the character path of scanner input. The prefix/suffix key toggles recording,
        /// and while recording is on every character is appended to RecordedData and marked
        /// handled, so it does not reach the focused input.
        /// </summary>
        protected override void KeyPressHandling(Object sender, KeyPressEventArgs e)
        {
            try
            {
                if (GUIs.KeyHelper.IsPrefixSuffix_KeyPress(e))
                {
                    // The prefix/suffix key toggles recording: the first press starts it, the
                    // second ends it and processes the data.
                    if (!this.IsRecordingData)
                        this.IsRecordingData = true;
                    else
                        this.StopRecordingData(null);
                    e.Handled = true;
                    return;
                }
                // Outside a recording, characters pass through to the focused control untouched.
                if (!this.IsRecordingData)
                    return;
                // Example: a scanner sending prefix, "C123", then suffix builds RecordedData
                // "C123", which is handled when the second prefix press stops recording.
                this.RecordedData += e.KeyChar.ToString();
                e.Handled = true;
            }
            catch (Exception ex)
            {
                // On failure the buffer is dropped and recording is turned off, so the next prefix
                // key starts a clean recording.
                ex.Ex(typeof(SettleUC));
                this.IsRecordingData = false;
                this.RecordedData = String.Empty;
            }
        }

        /// <summary>
        /// Key-down path. Function-key shortcuts are tried first, and only when none matches is the
        /// prefix/suffix handling used. A matched key sets SuppressKeyPress, which in WinForms
        /// stops the KeyPress event for that key, so KeyPressHandling does not toggle recording a
        /// second time.
        /// </summary>
        protected override void KeyDownHandling(Object sender, KeyEventArgs e)
        {
            try
            {
                // Because shortcuts come first, an F-key listed in HandleKeyboardShortcut always
                // runs its function, even while recording is on.
                if (this.HandleKeyboardShortcut(e))
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    return;
                }

                // Passing e on to StopRecordingData lets HandleRecordedData choose its branch from
                // the key that ended the recording.
                if (GUIs.KeyHelper.IsPrefixSuffix_KeyDown(e))
                {
                    // Enter or LineFeed always ends recording rather than starting it.
                    if (e.KeyValue != (Int32)Keys.LineFeed &&
                        e.KeyValue != (Int32)Keys.Return &&
                        !this.IsRecordingData)
                        this.IsRecordingData = true;
                    else
                        this.StopRecordingData(e);
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
                this.IsRecordingData = false;
                this.RecordedData = String.Empty;
            }
        }

        /// <summary>
        /// Maps F1 to F7, F11 and F12 to screen functions and returns true when the key was used.
        /// Other keys, and any key whose handler throws, return false, so KeyDownHandling goes on
        /// to the prefix/suffix check.
        /// </summary>
        private bool HandleKeyboardShortcut(KeyEventArgs e)
        {
            try
            {
                //Cancel
                if (e.KeyCode == Keys.F1)
                {
                    this.Func_Cancel();
                    return true;
                }

                //Cash
                if (e.KeyCode == Keys.F2)
                {
                    // Adds a payment without a sender or preset amount. The payment type is found
                    // from the id string, and the amount is asked for in the payment dialog.
                    this.Func_Payment_AddEdit(null, FnNumbers.Payment_Add, Payments.CashId.ToString(), null, null);
                    return true;
                }

                //Credit
                if (e.KeyCode == Keys.F3)
                {
                    // Same path as cash, with the credit-card payment type id.
                    this.Func_Payment_AddEdit(null, FnNumbers.Payment_Add, Payments.CreditCardId.ToString(), null, null);
                    return true;
                }

                //Finalize
                if (e.KeyCode == Keys.F4)
                {
                    // Finalizes directly, without the confirmation that auto-finalize in
                    // Func_Payment_AddEdit can show.
                    this.Func_Finalize();
                    return true;
                }

                //Tip
                if (e.KeyCode == Keys.F5)
                {
                    // The predefined tip is called with no argument here, while menu calls through
                    // CallFunction pass arg1.
                    MainHelper.Func_Receipt_Tip_Predefined(FnNumbers.Receipt_Tip_Predefined, null);
                    return true;
                }

                //Discount
                if (e.KeyCode == Keys.F6)
                {
                    // Called with all arguments empty, unlike the CallFunction route, which passes
                    // arg1 as the first argument.
                    MainHelper.Func_Receipt_Discount_Predefined(null, null, false);
                    return true;
                }

                //Remove
                if (e.KeyCode == Keys.F7)
                {
                    // Removes whichever payment line is selected in the payment lines control.
                    this.Func_Payment_Remove();
                    return true;
                }

                //Func
                if (e.KeyCode == Keys.F11)
                {
                    // Opens the miscellaneous function popup.
                    MainHelper.Func_Misc();
                    return true;
                }

                //Kickout
                if (e.KeyCode == Keys.F12)
                {
                    // The kick-out reason includes the key name, giving "F12 kickout".
                    MainHelper.Func_CashDrawer_KickOut(true, String.Format("{0} kickout", e.KeyCode));
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
                return false;
            }
        }

        /// <summary>
        /// Scanner data wins; typed input in the password box is used only when nothing was
        /// recorded.
        /// </summary>
        private String GetData()
        {
            // When CurrentPasswordInput is null, RecordedData is returned even if it is empty, so
            // HandleRecordedData gets nothing to process.
            if (!String.IsNullOrEmpty(this.RecordedData) || this.CurrentPasswordInput == null)
                return this.RecordedData;
            return this.CurrentPasswordInput.Text;
        }

        /// <summary>
        /// Ends a recording and processes its data. Recording is switched off first, so the next
        /// prefix key starts a new recording, and the finally block wipes buffer and input even
        /// when handling fails.
        /// </summary>
        private bool StopRecordingData(KeyEventArgs e)
        {
            try
            {
                this.IsRecordingData = false;
                return this.HandleRecordedData(this.GetData(), e, false);
            }
            finally
            {
                // Always clears the recorded data and input, even when handling throws.
                this.ZeroTextAndData();
            }
        }

        /// <summary>
        /// Decides what scanned or typed data means. A customer code starting with 'C' is tried
        /// first, whatever key ended the input. The other interpretations depend on the ending key:
        /// Enter tries a '%'-wrapped function code and then a VIP card, F12 tries an unwrapped
        /// function code, and F9 tries only a VIP card. Example: "%12%" ended with Enter fails the
        /// customer check, because its first character is '%', and then runs as a function text.
        /// </summary>
        private bool HandleRecordedData(String data, KeyEventArgs e, bool forceEnterKey)
        {
            // Empty input counts as not handled.
            if (String.IsNullOrEmpty(data))
                return false;
            try
            {
                // A trailing '#' terminator is dropped; a lone "#" counts as handled and does
                // nothing.
                if (data.EndsWith("#"))
                    data = data.Remove(data.Length - 1, 1);
                if (String.IsNullOrEmpty(data))
                    return true;

                if (this.HandleCustomer_CC(data))
                    return true;

                // Without an Enter, F12 or F9 terminator, only the customer-code prefix is tried.
                if (forceEnterKey || e != null)
                {
                    // When forceEnterKey is true, short-circuit evaluation means e is never read,
                    // so e may be null on that path. Callers here always pass false.
                    if (forceEnterKey || e.KeyValue == (Int32)Keys.LineFeed || e.KeyValue == (Int32)Keys.Return)
                    {
                        if (this.HandleFunctionByNR(data, true))
                            return true;

                        if (this.HandleCustomer_VIPcard(data))
                            return true;
                    }
                    else if (e.KeyCode == Keys.F12)
                    {
                        if (this.HandleFunctionByNR(data, false))
                            return true;
                    }
                    else if (e.KeyCode == Keys.F9)
                    {
                        if (this.HandleCustomer_VIPcard(data))
                            return true;
                    }
                }
                // Unrecognized data returns false, and StopRecordingData still clears it.
                return false;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
                return false;
            }
        }

        /// <summary>
        /// Runs a function given as text. With prefixSuffixMustBeSet true, "%12%" passes the
        /// wrapper check and "12" is rejected. The second argument to Func_FunctionFromText is true
        /// only when no wrapper was required, as on the F12 path.
        /// </summary>
        private bool HandleFunctionByNR(String strFn, bool prefixSuffixMustBeSet)
        {
            try
            {
                if (String.IsNullOrEmpty(strFn))
                    return false;
                // Enter-terminated function codes must be wrapped in '%'; with F12 they need no
                // wrapper.
                if (prefixSuffixMustBeSet && (!strFn.StartsWith("%") || !strFn.EndsWith("%")))
                    return false;
                // The text is passed on unchanged, including any '%' characters.
                return MainHelper.Func_FunctionFromText(strFn, prefixSuffixMustBeSet == false);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
                return false;
            }
        }

        /// <summary>
        /// Reads the two customer-code forms from scanned text. Input shorter than two characters,
        /// or not starting with 'c' or 'C', is not a customer code, and false lets
        /// HandleRecordedData try other meanings.
        /// </summary>
        private bool HandleCustomer_CC(String strCustomer)
        {
            try
            {
                if (String.IsNullOrEmpty(strCustomer) ||
                    strCustomer.Length < 2 ||
                    (strCustomer[0] != 'c' &&
                    strCustomer[0] != 'C'))
                    return false;

                // "CC<nr>" forces the customer popup; "C<digits>" adds an account payment
                // directly. Example: "C123" selects customer 123.
                if (strCustomer[1] == 'c' ||
                    strCustomer[1] == 'C')
                {
                    Int32 customerNr;
                    // "CC" alone gives TryParse a null string, which fails, so the code is
                    // rejected. "CC42" parses 42. Int32.TryParse here also accepts a sign or
                    // surrounding spaces, unlike the digits-only check of the single-C form below.
                    if (!Int32.TryParse(strCustomer.Length > 2 ? strCustomer.Remove(0, 2) : null, out customerNr))
                        return false;
                    Customers customer = Customers.GetByNr(null, customerNr, "*");
                    if (customer == null)
                        return false;
                    // The true argument forces the customer popup in Func_Payment_AddEdit, with
                    // the looked-up customer as its starting selection.
                    this.Func_Payment_AddEdit(null, FnNumbers.Payment_Add, Payments.OnAccountId.ToString(), null, customer, true);
                    return true;
                }

                String subst = strCustomer.Remove(0, 1);
                // Only ASCII digits may follow the single 'C', so "C12a" and "C-1" are rejected.
                // TryParse then rejects values too large for Int32, such as "C99999999999".
                if (!Regex.IsMatch(subst, @"^[1234567890]+$"))
                    return false;
                Int32 nr;
                if (!Int32.TryParse(subst, out nr))
                    return false;
                Customers entcustomer = Customers.GetByNr(null, nr, "*");
                if (entcustomer == null)
                    return false;
                // false skips the customer popup, since the customer is already known.
                this.Func_Payment_AddEdit(null, FnNumbers.Payment_Add, Payments.OnAccountId.ToString(), null, entcustomer, false);
                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
                return false;
            }
        }

        /// <summary>
        /// Treats the whole scanned string as a VIP card value. A match adds an on-account payment
        /// for that customer without the popup.
        /// </summary>
        private bool HandleCustomer_VIPcard(String strVipdata)
        {
            try
            {
                if (String.IsNullOrEmpty(strVipdata))
                    return false;
                Customers customer = Customers.GetByVIPcard(null, strVipdata);
                if (customer == null)
                    return false;
                this.Func_Payment_AddEdit(null, FnNumbers.Payment_Add, Payments.OnAccountId.ToString(), null, customer, false);
                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
                return false;
            }
        }

        /// <summary>
        /// Controls built by InitializeComponent; their sizes and positions come from the resource
        /// file.
        /// </summary>
        private Krypton.Toolkit.KryptonPanel wholePanel;
        private ePOS.GUI.Controls.Menu.MenuTab menuTab4;
        private ePOS.GUI.Controls.Menu.MenuTab menuTab1;
        private ePOS.GUI.Controls.Menu.MenuTab clientMenuTab7;
        private ePOS.GUI.Controls.Menu.MenuTab menuTab2;
        private System.Windows.Forms.Panel panelPassStatus;
        private GUIs.Common.All.StatusLabel statusLabel1;
        private GUIs.Common.Login.PasswordInput passwordInput1;
        private GUIs.Common.Settle.PaymentNavigator paymentNavigator1;
        private GUIs.Common.Settle.PaymentLines paymentLines1;

        /// <summary>
        /// Builds the settlement panel in Settlement mode. Key-press, key-down and fingerprint
        /// events are enabled, while user login and logout events are off for this screen. The
        /// logout timer is created disabled, so no idle cancel fires until StartLogoutTimer runs.
        /// </summary>
        public SettleUC()
            : base(FlexPanels.CtrlModes.Settlement)
        {
            // Set only during construction so child controls can find this panel; cleared once
            // construction is done.
            GUIs.Manager.GuiVars.CurrentMainPanel = this;

            // Runs while CurrentMainPanel points at this panel.
            this.InitializeComponent();

            this.Text = "SETTLE";
            this.Dock = System.Windows.Forms.DockStyle.Fill;

            // Errors on this screen are shown through the popup status.
            this.UsePopupStatusForErrors = true;
            this.EnableEventKeyPress = true;
            this.EnableEventKeyDown = true;
            this.EnableEventUserLogin = false;
            this.EnableEventUserLogout = false;
            this.EnableFingerprintReader = true;

            // A 15000 ms tick interval. Each tick goes to timerLogout_Tick, which cancels the
            // screen.
            this.timerLogout = new System.Windows.Forms.Timer() 
            {
                Interval = 15000, Enabled = false,
            };
            this.timerLogout.Tick += this.timerLogout_Tick;

            GUIs.Manager.GuiVars.CurrentMainPanel = null;
        }

        /// <summary>
        /// Gatekeeper for entering the screen: any failed check sets a status and returns false,
        /// and the screen is not shown. The order matters. License, POS number, login and current
        /// validation come first. Clock-in prompts, order loading and cache refresh follow, only on
        /// entry from the welcome panel. Then come checks that an order exists, drawer validation,
        /// confirmations for held items and an unprinted guest check, and the entry permission,
        /// before currencies and payments are reloaded and base.PreActivate has the final say.
        /// </summary>
        public override bool PreActivate()
        {
            RR rr = null;
            bool res = false;
            try
            {
                if (DbVars.CR_LicenseValidationRR.IsNotOk())
                {
                    GUIs.Manager.GuiVars.SetActiveStatus(DbVars.CR_LicenseValidationRR.Text, true);
                    return false;
                }
                if (!DbVars.CRNR.HasValue)
                {
                    GUIs.Manager.GuiVars.SetActiveStatus("POS number must be set!", true);
                    return false;
                }
                if (!DbVars.IsLoggedIn)
                {
                    GUIs.Manager.GuiVars.SetActiveStatus("You must be logged in!", true);
                    return false;
                }
                // Validates the current session against the current clock-in before anything is
                // loaded.
                rr = DbVars.ValidateCurrent(null, true, true, DbVars.CurrentClockin);
                if (rr.IsNotOk())
                {
                    GUIs.Manager.GuiVars.SetActiveStatus(rr);
                    return false;
                }

                // Clock-in prompts, order activation and cache refresh run only when entering from
                // the welcome panel.
                if (GUIs.Manager.GuiVars.CurrentMainPanel == GUIs.Manager.GuiVars.WelcomeMainPanel)
                {
                    if (DbVars.user.IsClockedOut || DbVars.user.IsOnBreak)
                    {
                        // With clockin_automatically on, neither prompt is shown and the clock
                        // action runs at once; the flag is also passed to that action.
                        Boolean choice = AppSetts.GetCachedBool("clockin_automatically", false, null, null, null);
                        if (DbVars.user.IsOnBreak)
                        {
                            if (choice || YesNoForm.ShowPopup("You are on break...\n\nDo you want to End Break now?", null, null, "YES", "NO", false) == true)
                                MainHelper.Func_Clock_Break_End(null, choice);
                        }
                        else if (DbVars.user.IsClockedOut)
                        {
                            if (choice || YesNoForm.ShowPopup("You are not clocked in...\n\nDo you want to Clock IN now?", null, null, "YES", "NO", false) == true)
                                MainHelper.Func_Clock_In(null, choice);
                        }
                        // Stays blocked when the user declined or the clock action failed.
                        if (DbVars.user.IsClockedOut || DbVars.user.IsOnBreak)
                            return false;
                    }
                    
                    // Orders are loaded only when none are loaded, so returning from the order
                    // screen keeps the orders already being worked on. The startup values choose
                    // what to activate, and the receipt type defaults to Purchase.
                    if (DbVars.allreceipts == null || DbVars.allreceipts.Count == 0)
                    {
                        // True when the app was started for a specific customer.
                        Boolean resultsAreCustomers = DbVars.StartupCustomer != null;
                        RR_Entity<List<Receipts>> rrall = DbRestaurant.ActivateReceipts
                            (null, DbVars.CurrentClockin, DbVars.session, null,
                             DbVars.StartupReceiptId, null, false, resultsAreCustomers, DbVars.StartupReceiptType ?? Receipts.ReceiptType.Purchase, DbVars.StartupReceiptPriceLevel);
                        // Assigned before the error check so a failed activation still replaces
                        // the list.
                        DbVars.allreceipts = rrall.Entity;
                        if (rrall.IsNotOk())
                        {
                            GUIs.Manager.GuiVars.SetActiveStatus(rrall.GetText(), true);
                            return false;
                        }
                        if (DbVars.allreceipts != null)
                        {
                            // The first activated order becomes current. An empty list leaves
                            // DbVars.receipt unchanged, and the order check below catches a
                            // missing order.
                            DbVars.receipt = DbVars.allreceipts.FirstOrDefault();
                        }
                    }

                    //Refresh Cache
                    {
                        // Settings, price levels, menus and devices are reloaded only on entry
                        // from the welcome panel.
                        AppSetts.ReloadCache(null, AppSetts.PreCachedListVid, true);
                        PriceLevels.ReloadCache(null, PriceLevels.PreCachedListVid, true);
                        Menus.ReloadCache(null, Menus.PreCachedListVid, true);
                        DeviceManager.ReloadDevices(null, false, DeviceManager.LastDevRemoteVid);
                    }
                }

                // Applies to both entry paths: with no current order or no order list the screen
                // stays closed.
                if (DbVars.receipt == null || DbVars.allreceipts.IsNOE())
                {
                    GUIs.Manager.GuiVars.SetActiveStatus("Order is not set!", true);
                    return false;
                }

                // Cash drawer validation can veto entry; no status is set by this method in that
                // case.
                if (!MainHelper.CashDrawer_ValidateSettle_RAW())
                    return false;

                // Each confirmation continues only on an explicit YES, since any result other than
                // true returns false.
                if (DbVars.receipt.IsAnyRItemKitchenHold)
                {
                    if (YesNoForm.ShowPopup("The order contains held items.\nAre you sure you want to settle this order?", null, null, "YES", "NO", false) != true)
                        return false;
                }

                // The unprinted-guest-check warning applies only to purchase or refund orders and
                // only when its setting is on.
                if (DbVars.receipt.IsPurchaseOrRefundType && DbVars.receipt.printed == null && AppSetts.WarnGuestNotPrintedForSettlement)
                {
                    if (YesNoForm.ShowPopup("Guest Check has not been printed.\nAre you sure you want to settle this order?", null, null, "YES", "NO", false) != true)
                        return false;
                }

                // Entering the settle screen needs the secpro_enter_settlescreen permission. The
                // approving user is not used afterwards.
                Users secuser;
                if (!MainHelper.CheckLevel("secpro_enter_settlescreen", null,
                    out secuser, true, true, true))
                        return false;

                // Currencies and payment types are reloaded on every entry, unlike the
                // welcome-only caches above.
                Currencies.ReloadCache(null, Currencies.PreCachedListVid, true);
                Payments.ReloadCache(null, Payments.PreCachedListVid, true);

                MainHelper.UberEats_WarnIfCancelled(DbVars.receipt);
                // Customer balances for all loaded orders are refreshed before base.PreActivate
                // runs.
                Receipts.RefreshCustomerBalances(null, DbVars.allreceipts);

                return res = base.PreActivate();
            }
            catch (Exception ex)
            {
                // On failure the full exception text is shown as the active status and entry is
                // refused.
                ex.Ex(typeof(SettleUC));
                GUIs.Manager.GuiVars.SetActiveStatus(ex.ToString(), true);
                return false;
            }
        }

        /// <summary>
        /// Prepares the screen each time it is shown. Layout is suspended for the whole setup and
        /// resumed in the finally block, even when a step throws. Function state and status are
        /// cleared, the line display shows the current order and the secondary display shows the
        /// logo.
        /// </summary>
        public override bool Activate()
        {
            try
            {
                GUIs.CtrlHelper.SuspendLayout(this, true, true);
                // The global keyboard is on only in terminal mode with the automatic
                // local-keyboard counter set; otherwise it is turned off.
                GUIs.KeyHelper.KeyboardGlobalOn = ArgsHelper.IsMode_Terminal && Counters.CrKeyboardLocalOnAuto;
                this.ZeroFunc(false, false);
                this.SetStatus(String.Empty, false);

                Devices.Type.LineDisplay.PrintReceipt(DbVars.receipt, null);
                // Skipped when no secondary display is configured.
                DeviceManager.MySecondaryDisplay?.DisplayPopupForm(this, FormMain.me.EPOS_LOGO);

                // Listeners get OnActivate before base.Activate runs.
                this.OnActivate(this, new EventArgs());
                return base.Activate();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
                return false;
            }
            finally
            {
                GUIs.CtrlHelper.ResumeLayout(this, true, true);
            }
        }
        
        /// <summary>
        /// Runs a startup function passed to the screen, but only Payment_Add; any other startup
        /// function number is ignored. The null sender means the payment type is taken from
        /// StartupFnArg1 as an id string.
        /// </summary>
        public override bool PostActivate()
        {
            try
            {
                if (this.StartupFnNr.HasValue)
                {
                    if (this.StartupFnNr.Value == FnNumbers.Payment_Add)
                    {
                        this.CallFunction(null, this.StartupFnNr.Value, this.StartupFnArg1, this.StartupFnArg2);
                    }
                }
                return base.PostActivate();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
                GUIs.Manager.GuiVars.SetActiveStatus(ex.ToString(), true);
                return false;
            }
        }

        /// <summary>
        /// Raises OnDeactivate and drops the payment-change approval state, so it cannot carry over
        /// to the next order settled on this screen.
        /// </summary>
        public override bool Deactivate()
        {
            try
            {
                this.SuspendLayout();
                this.OnDeactivate(this, new EventArgs());
                // Payment-change approvals apply only to the current visit to this screen.
                this.PaymentChangeExeUser = null;
                this.PaymentChangeChildLogs = null;
                return base.Deactivate();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
                return false;
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// The welcome-panel check can stop the switch away from this screen.
        /// </summary>
        public override bool PreDeactivate()
        {
            try
            {
                if (!MainHelper.PreDeactivate_GoingToWelcomeMainPanel_RAW())
                    return false;

                return base.PreDeactivate();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
                return false;
            }
        }

        /// <summary>
        /// Puts keyboard focus on the password input, so typed data lands where GetData reads it
        /// when no scanner data was recorded. Nothing happens while the app is starting or closing,
        /// or when another panel is current.
        /// </summary>
        public override void SetFocus()
        {
            try
            {
                if (!DbVars.IsStartingAppInProgress &&
                    !DbVars.IsClosingAppInProgress &&
                    GUIs.Manager.GuiVars.CurrentMainPanel == this &&
                    this.CurrentPasswordInput != null)
                {
                    this.Focus();
                    this.ActiveControl = this.CurrentPasswordInput;
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
            }
        }

        /// <summary>
        /// Holds designer components for disposal.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes designer components only on an explicit dispose, then lets the base class
        /// release the rest.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: four menu tabs with different MenuType values, the payment lines and
        /// navigator, and a strip with the status label and password input. The password input
        /// takes numeric keyboard input and does not log in on a newline.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettleUC));
            this.wholePanel = new Krypton.Toolkit.KryptonPanel();
            this.paymentLines1 = new GUIs.Common.Settle.PaymentLines();
            this.paymentNavigator1 = new GUIs.Common.Settle.PaymentNavigator();
            this.panelPassStatus = new System.Windows.Forms.Panel();
            this.statusLabel1 = new GUIs.Common.All.StatusLabel();
            this.passwordInput1 = new GUIs.Common.Login.PasswordInput();
            this.menuTab2 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.clientMenuTab7 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.menuTab1 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.menuTab4 = new ePOS.GUI.Controls.Menu.MenuTab();
            ((System.ComponentModel.ISupportInitialize)(this.wholePanel)).BeginInit();
            this.wholePanel.SuspendLayout();
            this.panelPassStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // wholePanel
            // 
            this.wholePanel.Controls.Add(this.paymentLines1);
            this.wholePanel.Controls.Add(this.paymentNavigator1);
            this.wholePanel.Controls.Add(this.panelPassStatus);
            this.wholePanel.Controls.Add(this.menuTab2);
            this.wholePanel.Controls.Add(this.clientMenuTab7);
            this.wholePanel.Controls.Add(this.menuTab1);
            this.wholePanel.Controls.Add(this.menuTab4);
            resources.ApplyResources(this.wholePanel, "wholePanel");
            this.wholePanel.Name = "wholePanel";
            this.wholePanel.StateCommon.Color1 = System.Drawing.Color.Black;
            // 
            // paymentLines1
            // 
            resources.ApplyResources(this.paymentLines1, "paymentLines1");
            this.paymentLines1.BackColor = System.Drawing.Color.Black;
            this.paymentLines1.Name = "paymentLines1";
            // 
            // paymentNavigator1
            // 
            resources.ApplyResources(this.paymentNavigator1, "paymentNavigator1");
            this.paymentNavigator1.BackColor = System.Drawing.Color.Black;
            this.paymentNavigator1.Name = "paymentNavigator1";
            // 
            // panelPassStatus
            // 
            this.panelPassStatus.Controls.Add(this.statusLabel1);
            this.panelPassStatus.Controls.Add(this.passwordInput1);
            resources.ApplyResources(this.panelPassStatus, "panelPassStatus");
            this.panelPassStatus.Name = "panelPassStatus";
            // 
            // statusLabel1
            // 
            resources.ApplyResources(this.statusLabel1, "statusLabel1");
            this.statusLabel1.BackColor = System.Drawing.Color.Black;
            this.statusLabel1.ColorFailure = System.Drawing.Color.Red;
            this.statusLabel1.ColorSuccess = System.Drawing.Color.Green;
            this.statusLabel1.ForeColor = System.Drawing.Color.Green;
            this.statusLabel1.HideWhenEmpty = false;
            this.statusLabel1.Name = "statusLabel1";
            this.statusLabel1.UseMnemonic = false;
            // 
            // passwordInput1
            // 
            resources.ApplyResources(this.passwordInput1, "passwordInput1");
            this.passwordInput1.NewLineKeyPressCallsLogin = false;
            this.passwordInput1.KeyboardCheckGlobalFirst = true;
            this.passwordInput1.KeyboardISACTIVE = false;
            this.passwordInput1.KeyboardLocalOn = true;
            this.passwordInput1.KeyboardUseNumericOnly = true;
            this.passwordInput1.KeyboardUseNumericTextMode = false;
            this.passwordInput1.Name = "passwordInput1";
            this.passwordInput1.OmitAutomaticUppercase = true;
            this.passwordInput1.OmitNewLineChars = false;
            this.passwordInput1.StateCommon.Back.Color1 = System.Drawing.Color.Black;
            this.passwordInput1.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.None;
            this.passwordInput1.StateCommon.Content.Color1 = System.Drawing.Color.White;
            this.passwordInput1.StateCommon.Content.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            // 
            // menuTab2
            // 
            this.menuTab2.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.menuTab2, "menuTab2");
            this.menuTab2.EditMode = false;
            this.menuTab2.EditModeMultiselect = false;
            this.menuTab2.EnableButtonEditMode = false;
            this.menuTab2.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationBottom;
            this.menuTab2.Name = "menuTab2";
            this.menuTab2.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.menuTab2.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.menuTab2.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.menuTab2.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.menuTab2.TabCellPadding = new System.Windows.Forms.Padding(1);
            this.menuTab2.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.menuTab2.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.menuTab2.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.menuTab2.TabCheckButtonSelectedBorderWidth = -1;
            this.menuTab2.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.menuTab2.TabColumnGrowWidth = 90;
            this.menuTab2.TabHideBarWhenOnePage = true;
            this.menuTab2.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.menuTab2.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.menuTab2.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.menuTab2.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.menuTab2.TabNavigatorMode = Krypton.Navigator.NavigatorMode.Panel;
            this.menuTab2.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab2.TabNextButtonImage")));
            this.menuTab2.TabPageBgColor = System.Drawing.Color.Black;
            this.menuTab2.TabPanelBgColor = System.Drawing.Color.Black;
            this.menuTab2.TabPanelPrevNextVisible = false;
            this.menuTab2.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab2.TabPrevButtonImage")));
            this.menuTab2.TabRowGrowHeight = null;
            this.menuTab2.TabStop = false;
            // 
            // clientMenuTab7
            // 
            this.clientMenuTab7.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.clientMenuTab7, "clientMenuTab7");
            this.clientMenuTab7.EditMode = false;
            this.clientMenuTab7.EditModeMultiselect = false;
            this.clientMenuTab7.EnableButtonEditMode = false;
            this.clientMenuTab7.MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsLeft;
            this.clientMenuTab7.Name = "clientMenuTab7";
            this.clientMenuTab7.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.clientMenuTab7.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.clientMenuTab7.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.clientMenuTab7.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.clientMenuTab7.TabCellPadding = new System.Windows.Forms.Padding(1);
            this.clientMenuTab7.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab7.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab7.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.clientMenuTab7.TabCheckButtonSelectedBorderWidth = -1;
            this.clientMenuTab7.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.clientMenuTab7.TabColumnGrowWidth = 90;
            this.clientMenuTab7.TabHideBarWhenOnePage = true;
            this.clientMenuTab7.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab7.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab7.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.clientMenuTab7.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.clientMenuTab7.TabNavigatorMode = Krypton.Navigator.NavigatorMode.Panel;
            this.clientMenuTab7.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab7.TabNextButtonImage")));
            this.clientMenuTab7.TabPageBgColor = System.Drawing.Color.Black;
            this.clientMenuTab7.TabPanelBgColor = System.Drawing.Color.Black;
            this.clientMenuTab7.TabPanelPrevNextVisible = false;
            this.clientMenuTab7.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab7.TabPrevButtonImage")));
            this.clientMenuTab7.TabRowGrowHeight = null;
            this.clientMenuTab7.TabStop = false;
            // 
            // menuTab1
            // 
            this.menuTab1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.menuTab1, "menuTab1");
            this.menuTab1.EditMode = false;
            this.menuTab1.EditModeMultiselect = false;
            this.menuTab1.EnableButtonEditMode = false;
            this.menuTab1.MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsRight;
            this.menuTab1.Name = "menuTab1";
            this.menuTab1.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.menuTab1.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.menuTab1.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.menuTab1.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.menuTab1.TabCellPadding = new System.Windows.Forms.Padding(1);
            this.menuTab1.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.menuTab1.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.menuTab1.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.menuTab1.TabCheckButtonSelectedBorderWidth = -1;
            this.menuTab1.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.menuTab1.TabColumnGrowWidth = null;
            this.menuTab1.TabHideBarWhenOnePage = true;
            this.menuTab1.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.menuTab1.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.menuTab1.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.menuTab1.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.menuTab1.TabNavigatorMode = Krypton.Navigator.NavigatorMode.Panel;
            this.menuTab1.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab1.TabNextButtonImage")));
            this.menuTab1.TabPageBgColor = System.Drawing.Color.Black;
            this.menuTab1.TabPanelBgColor = System.Drawing.Color.Black;
            this.menuTab1.TabPanelPrevNextVisible = false;
            this.menuTab1.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab1.TabPrevButtonImage")));
            this.menuTab1.TabRowGrowHeight = 60;
            this.menuTab1.TabStop = false;
            // 
            // menuTab4
            // 
            this.menuTab4.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.menuTab4, "menuTab4");
            this.menuTab4.EditMode = false;
            this.menuTab4.EditModeMultiselect = false;
            this.menuTab4.EnableButtonEditMode = false;
            this.menuTab4.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationTop;
            this.menuTab4.Name = "menuTab4";
            this.menuTab4.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.menuTab4.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.menuTab4.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.menuTab4.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.menuTab4.TabCellPadding = new System.Windows.Forms.Padding(1);
            this.menuTab4.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.menuTab4.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.menuTab4.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.menuTab4.TabCheckButtonSelectedBorderWidth = -1;
            this.menuTab4.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.menuTab4.TabColumnGrowWidth = null;
            this.menuTab4.TabHideBarWhenOnePage = true;
            this.menuTab4.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.menuTab4.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.menuTab4.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.menuTab4.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.menuTab4.TabNavigatorMode = Krypton.Navigator.NavigatorMode.Panel;
            this.menuTab4.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab4.TabNextButtonImage")));
            this.menuTab4.TabPageBgColor = System.Drawing.Color.Black;
            this.menuTab4.TabPanelBgColor = System.Drawing.Color.Black;
            this.menuTab4.TabPanelPrevNextVisible = false;
            this.menuTab4.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab4.TabPrevButtonImage")));
            this.menuTab4.TabRowGrowHeight = 60;
            this.menuTab4.TabStop = false;
            // 
            // SettleUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.wholePanel);
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.Name = "SettleUC";
            ((System.ComponentModel.ISupportInitialize)(this.wholePanel)).EndInit();
            this.wholePanel.ResumeLayout(false);
            this.panelPassStatus.ResumeLayout(false);
            this.panelPassStatus.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Finalizes the current order and then reloads the basket, whether finalizing succeeded or
        /// not. The reload reads DbVars.receipt after finalizing, which may already be the next
        /// order chosen in OrdersForm.
        /// </summary>
        private void Func_Finalize()
        {
            try
            {
                // Snapshot of the order list before finalizing; it is not used afterwards.
                List<Receipts> allreceipts = new List<Receipts>(DbVars.allreceipts);
                // The boolean result is not checked; failures are already reported through
                // SetStatus or popups inside.
                this.FinalizeSalesReceipt_RAW();

                this.OnReloadBasket(this, new ReloadBasket_Args()
                {
                    receipt = DbVars.receipt
                });
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
            }
            finally
            {
                this.ZeroFunc(true, false);
            }
        }

        /// <summary>
        /// Closes the current order. Each step can stop the process with false, and steps already
        /// done, such as printing or external postings, stay done. Order of steps: balance, tip,
        /// payment and item checks, the HMS-type rule, validation, first-time clock-in transfer,
        /// drawer check, print stamp, first-time refund, loyalty, loop and kitchen steps, external
        /// postings, drawer and printing, the database finalize, the change popup and the choice of
        /// the next order.
        /// </summary>
        private bool FinalizeSalesReceipt_RAW()
        {
            try
            {
                if (DbVars.receipt == null)
                {
                    this.SetStatus("Order is not set!", true);
                    return false;
                }

                var receipt = DbVars.receipt;

                // Captured before any change so that clock-in transfer, loyalty, loop and kitchen
                // steps run only the first time an order is finalized.
                bool rpfinalized = receipt.IsRpChangedOrFinalized;

                // The base-equals-total and tip checks apply only to purchase and refund orders;
                // other order types skip them.
                if (receipt.IsPurchaseOrRefundType && !receipt.IsBaseAmountEqCheckTotal)
                {
                    this.SetStatus("Base amount does not equal check total!", true);
                    return false;
                }
                if (receipt.IsPurchaseOrRefundType && !receipt.IsAdequateTotalGratuity)
                {
                    this.SetStatus("Inadequate tip!", true);
                    return false;
                }

                // A zero-total order may be finalized without payments.
                if (receipt.total_brutto != 0m && !receipt.ContainsActiveRPayments)
                {
                    this.SetStatus("Order has no payments!", true);
                    return false;
                }

                if (receipt.IsPurchaseOrRefundType && !receipt.ContainsActiveRItems)
                {
                    this.SetStatus("Order has no items!", true);
                    return false;
                }

                // HMS payments cannot be refunded and at most one is allowed per order.
                Int32 countHms = receipt.rpayments.Count(p => p.IsActiveStatus && p.IsPaymentTypeHMS);
                // Example: a refund with one active HMS-type payment is refused, and a purchase
                // with two such payments is refused.
                if (countHms >= 1)
                {
                    if (receipt.IsRefundType)
                    {
                        this.SetStatus("Refund not supported for HMS payment!", true);
                        return false;
                    }
                    else if (countHms > 1)
                    {
                        this.SetStatus("Order cannot have more than one HMS payment!", true);
                        return false;
                    }
                }

                // Validates without a clock-in, unlike PreActivate, which passes the current one.
                RR rr = DbVars.ValidateCurrent(null, true, true, null);
                if (rr.IsNotOk())
                {
                    GUIs.Manager.GuiVars.SetActiveStatus(rr);
                    return false;
                }


                if (!rpfinalized)
                {
                    // Read once and reused for both the end-of-day prompt and the owner clock-in
                    // below.
                    Boolean clockin_automatically = AppSetts.GetCachedBool("clockin_automatically", false, null, null, null);
                    if (!MainHelper.PromptForClockinWhenEodChanged_RAW(clockin_automatically))
                        return false;

                    // The order moves to the finalizing user's clock-in only when the setting is
                    // on and that user is clocked in; otherwise the original owner keeps it.
                    Clockins rClockin = (AppSetts.GetCachedBool("transfer_order_touserwhofinalizes", false, null, null, null) && DbVars.CurrentClockin != null ? DbVars.CurrentClockin : receipt.clockin);

                    // Compared below with the EOD of the chosen clock-in.
                    Eods currEod = DbVars.OpenEod;
                    // If the owner's clock-in belongs to a closed EOD, the owner must be clocked
                    // in again so the order lands in the open EOD.
                    if (rClockin.EodId != currEod.GetId())
                    {
                        // The owner is fetched again through ReGet before their clock state is
                        // checked.
                        Users rUser = rClockin.user.ReGet();
                        if (rUser.IsClockedOut)
                        {
                            if (!clockin_automatically)
                                if (YesNoForm.ShowPopup("Order owner " + rUser.name + " not clocked in (previous EOD was closed)." +
                                    "\n\nDo you want to Clock IN " + rUser.name + " now?", null, null, "YES", "NO", false) != true)
                                    return false;

                            // A failed clock-in stops finalization before the order's clock-in is
                            // changed.
                            if (!MainHelper.Func_Clock_In(rUser, clockin_automatically))
                                return false;
                        }
                        // The order moves to the owner's active clock-in, which after the clock-in
                        // above belongs to the open EOD.
                        if (Provider.DbSettle.UpdateReceiptClockin(null, receipt, rUser.ActiveClockInOut).IsNotOk())
                            return false;
                    }
                    else if (rClockin.id != receipt.clockin.id)
                    {
                        // Same EOD but a different clock-in happens when the transfer setting
                        // picked the finalizing user's clock-in.
                        if (Provider.DbSettle.UpdateReceiptClockin(null, receipt, rClockin).IsNotOk())
                            return false;
                    }
                }

                // The drawer is validated again, after the clock-in steps and before the receipt
                // is stamped.
                if (!MainHelper.CashDrawer_ValidateSettle_RAW())
                    return false;

                // Stamps the sales-receipt print type with the current SQL UTC clock;
                // FinalizeReceipt later reads that stamp from Ex_PrintedUTC.
                receipt.SetExPrint(Receipts.ReceiptPrintType.SalesReceipt, ClockHelper.ClockSqlUTC, false);

                if (!rpfinalized)
                {
                    // A failed refund step stops finalization before loyalty, loop and kitchen
                    // steps.
                    if (!MainHelper.Zapper_FinalizeRefund())
                        return false;

                    // The loyalty submission result is not checked, so it never blocks
                    // finalization.
                    MainHelper.LoyaltyBox_SubmitPurchase(receipt);

                    // The flags passed here are fixed for finalization.
                    if (receipt.IsLoopAutoCreate)
                        MainHelper.Func_Loop_CreateOrder(receipt, false, true, false, true);

                    // Sends all loaded orders, not only the one being finalized, when the setting
                    // is on.
                    if (AppSetts.GetCachedBool("sendtokitchen_afterfinalization", false, null, null, null))
                        MainHelper.SendToKitchen(DbVars.allreceipts, null, true, false, true, false);
                }

                // External postings for Q2B and Hotelier are submitted before printing; a failure
                // stops finalization before the drawer opens.
                if (MainHelper.Q2B_SubmitOrCancelPayments(receipt).IsNotOk())
                    return false;

                if (MainHelper.Hotelier_SubmitOrCancelPayments(receipt).IsNotOk())
                    return false;

                // Only active payment lines are handed to the drawer kick-out in both timing
                // branches.
                List<RPayments> allActiveRpayments = receipt.rpayments.Where(p => p.IsActiveStatus).ToList();
                
                // The drawer opens exactly once, before or after printing depending on the
                // setting.
                if (AppSetts.OpenCashDrawerBeforeStartsPrinting)
                    MainHelper.Func_CashDrawer_KickOut(false, null, allActiveRpayments);
                
                if (AppSetts.SalesReceipt_PrintEnabled)
                {
                    // SalesReceiptCopiesPrintQty counts extra copies; the original is added on
                    // top. Example: 1 copy gives 2 prints.
                    Int32 printQty = receipt.SalesReceiptCopiesPrintQty + 1;

                    // When the print prompt is answered NO, printing is skipped but finalization
                    // continues.
                    if (!AppSetts.SalesReceipt_PrintPrompt || YesNoForm.ShowPopup("Do you want to print Sales Receipt?", null, null, "YES", "NO", false) == true)
                    {
                        // A print failure asks whether to go on; any answer other than YES stops
                        // before the drawer opens and before the database finalize.
                        if (!this.PrintSalesReceipt(receipt, printQty))
                        {
                            if (YesNoForm.ShowPopup("Receipt Printer error for Sales Receipt " + receipt.Number +
                                "\nDo you want to proceed?", null, null, "YES", "NO", false) != true)
                                return false;
                        }
                    }
                }

                if (!AppSetts.OpenCashDrawerBeforeStartsPrinting)
                    MainHelper.Func_CashDrawer_KickOut(false, null, allActiveRpayments);

                // Ex_PrintedUTC is set a few lines above by SetExPrint, so Value does not throw
                // here.
                RR transactionRR = Provider.DbSettle.FinalizeReceipt(null, rpfinalized, receipt,
                    DbVars.cashregister, DbVars.CurrentClockin, DbVars.session,
                    receipt.Ex_PrintedUTC.Value, true, this.PaymentChangeExeUser, this.PaymentChangeChildLogs);
                // Only an error result stops here. A null result counts as success and
                // finalization goes on.
                if (transactionRR != null && transactionRR.IsError)
                {
                    this.SetStatus(transactionRR.Text, transactionRR.IsError);
                    return false;
                }

                // The change popup appears only for non-zero cashback and only when the setting is
                // on.
                if (receipt.rp_cashback_brutto != 0m)
                    if (AppSetts.DisplayChangeAfterSettle)
                        MsgForm.ShowPopup(String.Format("CHANGE DUE:\n{0:N2}", receipt.rp_cashback_brutto));

                if (DbVars.receipt != null)
                {
                    // With several split orders, the user picks the next one to work on after
                    // finalizing.
                    if (DbVars.allreceipts != null && DbVars.allreceipts.Count > 1)
                    {
                        // Closing OrdersForm without a selection leaves the finalized order as
                        // current.
                        OrdersForm form = new OrdersForm(DbVars.allreceipts, DbVars.receipt);
                        form.ShowDialogFormMainAndDispose(this);
                        if (form.ResultReceipt != null)
                            DbVars.receipt = form.ResultReceipt;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
                return false;
            }
        }

        /// <summary>
        /// Leaves the screen, used by F1, the Logout function and the idle timer. Pending purchase
        /// and refund orders go back to the order panel, and every other case calls
        /// TryReloadAfterCrash and then switches to the welcome panel.
        /// </summary>
        private void Func_Cancel()
        {
            try
            {
                // Pending purchase or refund orders go back to the order screen; anything else
                // reloads state and returns to the welcome panel.
                if (DbVars.receipt != null && DbVars.receipt.IsPurchaseOrRefundType && DbVars.receipt.IsPendingStatus)
                {
                    GUIs.Manager.GuiVars.FormMain.ActivateMain(FormMain.me.ucOrder);
                }
                else
                {
                    DbVars.TryReloadAfterCrash(null, false, true);
                    GUIs.Manager.GuiVars.FormMain.ActivateMain(GUIs.Manager.GuiVars.WelcomeMainPanel);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
            }
        }

        /// <summary>
        /// Prints the sales receipt printQty times on the configured receipt and invoice printers.
        /// Example: printQty 3 calls PrintLoop_Receipt three times. A printQty of 0 prints nothing
        /// and returns true.
        /// </summary>
        private bool PrintSalesReceipt(Receipts receipt, Int32 printQty)
        {
            try
            {
                Boolean isOk = true;
                for (Int32 i = 0; i < printQty; i++)
                {
                    // Only the last print's result is returned, so earlier failures are hidden by
                    // a later success.
                    isOk = MainHelper.PrintLoop_Receipt(receipt, DeviceManager.MyReceiptPrinter, DeviceManager.MyInvoicePrinter);
                }
                return isOk;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
                return false;
            }
        }

        /// <summary>
        /// Prints a guest check for an order that is not finalized. The print permission is always
        /// needed, and the reprint permission is also needed once the order has been printed. A
        /// missing order returns without a status.
        /// </summary>
        private void Func_Order_GuestCheckPrint()
        {
            try
            {
                Receipts receipt = DbVars.receipt;
                if (receipt == null)
                    return;

                if (receipt.IsFinalized)
                {
                    this.SetStatus("Cannot print guest check for finalized order!", true);
                    return;
                }

                Users user;
                if (!MainHelper.CheckLevel("secpro_printguestcheck", null,
                    out user, true, true, true))
                        return;

                // An already printed guest check also needs the reprint permission; that approver
                // is then recorded as the printing user.
                if (receipt.printed != null)
                {
                    Users user2;
                    if (!MainHelper.CheckLevel("secpro_reprintguestcheck", null,
                        out user2, true, true, true))
                            return;
                    if (user2 != null)
                        user = user2;
                }

                // The setting counts extra copies; one original is always printed.
                Int32 printqty = AppSetts.GetCachedInt("guestcheck_copiesqty", 0, null, null, null);
                // Example: guestcheck_copiesqty 2 prints 3 guest checks, recorded under the
                // approving user.
                MainHelper.PrintGuestCheck(receipt, printqty + 1, null, user);

                // The basket is reloaded so the new printed state shows.
                this.OnReloadBasket(this, new ReloadBasket_Args() { receipt = receipt });
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
            }
        }

        /// <summary>
        /// Central dispatcher for menu buttons, startup functions, fingerprint matches and function
        /// text. It always returns null. The finally block restarts the idle timer and refocuses
        /// the input even after an early return such as NotSet.
        /// </summary>
        public override Object CallFunction(Object sender, FnNumbers fnnr, String arg1 = null, String arg2 = null, String arg3 = null, Boolean yesno = false)
        {
            try
            {
                // Stopped during the function and restarted in the finally block only while this
                // panel is still the current one.
                this.StopLogoutTimer();

                if (fnnr == FnNumbers.NotSet ||
                    fnnr == FnNumbers.NotSetNonFocus)
                {
                    return null;
                }

                // This confirmation uses a standard MessageBox, and any answer other than Yes
                // stops the function.
                if (yesno)
                    if (MessageBox.Show("Are you sure you want to use this function?", "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return null;

                switch (fnnr)
                {
                    //Entering office payment
                    case FnNumbers.Payment_Add:
                    case FnNumbers.Payment_Edit_Total:
                    case FnNumbers.Payment_Edit_Tip:
                    case FnNumbers.Payment_Edit_Cashback:
                    case FnNumbers.Payment_Edit_Base:
                        // forceCustomerPopup is always false on this route. arg3 carries the
                        // customer as text, such as the fingerprint's customer id, and
                        // Func_Payment_AddEdit resolves it through Customers.GetByObject.
                        this.Func_Payment_AddEdit(sender, fnnr, arg1, arg2, arg3, false);
                        break;


                    //Removing payment
                    case FnNumbers.Payment_Remove:
                        this.Func_Payment_Remove();
                        break;

                    case FnNumbers.Order_GuestCheckPrint:
                        this.Func_Order_GuestCheckPrint();
                        break;

                    //Adding predefined tip %
                    case FnNumbers.Receipt_Tip_Predefined:
                        // arg1 is passed through as the tip argument.
                        MainHelper.Func_Receipt_Tip_Predefined(fnnr, arg1);
                        break;


                    //Adding predefined discount %
                    case FnNumbers.Receipt_Discount_Predefined:
                        // arg1 is passed as the first argument to the predefined discount.
                        MainHelper.Func_Receipt_Discount_Predefined(arg1, null, false);
                        break;


                    //service charge
                    case FnNumbers.ServiceCharge_Clear:
                    case FnNumbers.ServiceCharge_Percentage:
                    case FnNumbers.ServiceCharge_Amount:
                        // The three service-charge functions share one handler, which tells them
                        // apart by fnnr.
                        MainHelper.Func_ServiceChargeOverride_SetClear(fnnr, arg1);
                        break;


                    //Surcharge
                    case FnNumbers.Surcharge_Percentage:
                    case FnNumbers.Surcharge_Amount:
                        // The sender and all three arguments are passed through for the surcharge.
                        MainHelper.Func_Surcharge(sender, fnnr, arg1, arg2, arg3);
                        break;


                    //Surcharge Clear
                    case FnNumbers.Surcharge_ClearAll:
                        MainHelper.Func_Surcharge_Clear(null);
                        break;


                    //Cash drawer KickOut This.POS
                    case FnNumbers.CashDrawer_KickOut:
                        // Unlike F12, no reason text is passed here.
                        MainHelper.Func_CashDrawer_KickOut(true);
                        break;

                    //Cancel
                    case FnNumbers.Logout:
                        // Logout on this screen leaves the screen through Func_Cancel; it does not
                        // log out directly.
                        this.Func_Cancel();
                        break;
                    // Same path as F4.
                    case FnNumbers.Finalize:
                        this.Func_Finalize();
                        break;

                    //Func
                    case FnNumbers.Miscellaneous_Popup:
                        MainHelper.Func_Misc();
                        break;

                    case FnNumbers.Function_FromText:
                        // The second argument is true when arg2 is not empty.
                        MainHelper.Func_FunctionFromText(arg1, (StrHelper.IsNOE(arg2) == false));
                        break;

                    //Send log files
                    case FnNumbers.Trace_SendFiles:
                        MainHelper.Func_Trace_SendFiles(true);
                        break;
                    //Trace mode switch
                    case FnNumbers.Trace_SwitchMode:
                        MainHelper.Func_Trace_SwitchMode();
                        break;

                    default:
                        // Unknown function numbers only show a status with the enum name.
                        this.SetStatus(String.Format("'{0}' function not implemented...", fnnr), true);
                        break;
                }
                return null;
            }
            catch (Exception ex)
            {
                {
                    // Arguments are logged with the exception so the failing function call can be
                    // traced.
                    String areg = String.Format("Exception for fnnr {0} ({1}): arg1='{2}', arg2='{3}', arg3='{4}', yesno={5}", (Int32)fnnr, fnnr.ToString(), arg1, arg2, arg3, yesno);
                    (areg + Environment.NewLine + ex.ToString()).Ex(typeof(SettleUC));
                }
                return null;
            }
            finally
            {
                // Func_Cancel or Func_Finalize may have switched panels, so the idle timer
                // restarts only while this panel is still current.
                if (GUIs.Manager.GuiVars.CurrentMainPanel == this)
                    this.StartLogoutTimer();
                // NotSetNonFocus is the only function number that skips the refocus.
                if (fnnr != FnNumbers.NotSetNonFocus)
                    this.SetFocus();
            }
        }

        /// <summary>
        /// Adds or edits one payment line on the current order. First the payment type is resolved
        /// and checked against its integration settings, then the customer is resolved. For adds
        /// come the permission check, the HMS-type exclusivity rule, an optional customer lookup,
        /// the loyalty member check, an optional surcharge and a pre-post. For edits come the
        /// saved-line check and the dialog's starting amount. After OnePaymentForm, limit overrides
        /// are collected into seclogs, DbSettle.AddEditPayment saves the line, failed adds are
        /// rolled back, and a fully paid order may finalize automatically.
        /// </summary>
        private void Func_Payment_AddEdit(Object sender, FnNumbers fnnr, String strPaymentId, Object amountObject = null, Object customerObj = null, Boolean forceCustomerPopup = false)
        {
            try
            {
                Receipts receipt = DbVars.receipt;
                if (receipt == null)
                {
                    this.SetStatus("Order is not set!", true);
                    return;
                }

                // Captured before any change and passed unchanged to every DbSettle call in this
                // method.
                bool rpfinalized = receipt.IsRpChangedOrFinalized;

                if (fnnr == FnNumbers.Payment_Add &&
                    receipt.IsPurchaseOrRefundType)
                {
                    // Purchases are fully paid when the rest due is zero or below; refunds carry
                    // negative totals, so they are fully paid when the rest due is zero or above.
                    if ((receipt.IsPurchaseType && receipt.total_rest_brutto <= 0m) ||
                        (receipt.IsRefundType && receipt.total_rest_brutto >= 0m))
                    {
                        // Purchases and refunds only. Declining leaves the method before anything
                        // is added.
                        if (YesNoForm.ShowPopup("Check already paid in full!\nAre you sure you want to add another payment?") != true)
                            return;
                    }
                }

                RPayments rpayment = null;
                Payments payment = null;
                // A sender that is null or not a Control leaves both payment and rpayment null.
                Control ctrlSender = sender as Control;
                if (ctrlSender != null)
                {
                    // The sender's Tag may hold either a payment type (add) or an existing payment
                    // line (edit); only one of the two casts succeeds.
                    payment = ctrlSender.Tag as Payments;
                    rpayment = ctrlSender.Tag as RPayments;
                }

                Guid guid;
                // A payment taken from the sender's Tag wins over the id argument; the payment
                // line's own type is the last fallback.
                if (payment == null && !String.IsNullOrEmpty(strPaymentId) && Guid.TryParse(strPaymentId, out guid))
                    payment = Payments.GetOrCachedById(null, guid, "*");

                if (payment == null && rpayment != null)
                    payment = rpayment.payment;

                if (payment == null)
                {
                    this.SetStatus("Payment not found!", true);
                    return;
                }
                // Disabled payment types are refused for both add and edit.
                if (payment.isactive == false)
                {
                    this.SetStatus(String.Format("Payment {0} is disabled!", payment.name), true);
                    return;
                }

                // Only one integration check applies, chosen by the first matching payment type in
                // this chain.
                if (payment.IsTypeLoyaltyBox)
                {
                    if (!LoyaltyBoxHelper.IsEnabledAndConfigured)
                    {
                        this.SetStatus("LoyaltyBox is disabled or not configured!", true);
                        return;
                    }
                }
                else if (payment.IsTypeHMS_Micros)
                {
                    if (!AppSetts.MicrosEnabled)
                    {
                        this.SetStatus("HMS Micros is disabled!", true);
                        return;
                    }
                }
                else if (payment.IsTypeHMS_Q2B)
                {
                    if (!ApiQ2B.IsEnabledAndConfigured)
                    {
                        this.SetStatus("Q2B is disabled and not configured!", true);
                        return;
                    }
                }
                else if (payment.IsTypeHMS_Hotelier)
                {
                    if (!ApiHotelier.IsEnabledAndConfigured)
                    {
                        this.SetStatus("Hotelier is disabled or not configured!", true);
                        return;
                    }
                }
                else if (payment.IsTypeCreditCard && payment.IsIntegrationTypePayFast)
                {
                    if (receipt.IsRefundType)
                    {
                        this.SetStatus("PayFast refund not supported!", true);
                        return;
                    }
                    if (!ApiOneScan.IsEnabledAndConfigured)
                    {
                        this.SetStatus("PayFast is disabled or not configured!", true);
                        return;
                    }
                }

                // A customer object passed in directly is used as it is.
                Customers customer = customerObj as Customers;
                // Customer resolution order: explicit customer object, then lookup by object, then
                // the edited line's customer, then the order's customer for balance-payment
                // orders.
                if (customer == null)
                {
                    // Any other non-null object, such as an id string from the fingerprint path,
                    // is resolved through Customers.GetByObject; a failed lookup leaves customer
                    // null.
                    if (customerObj != null)
                        customer = Customers.GetByObject(null, customerObj);
                    else if (rpayment != null)
                        customer = rpayment.customer;
                    else if (receipt.IsBalancePaymentType)
                        customer = receipt.customer;
                }
                Decimal? amount = null;
                
                bool manual = false;
                bool res = true;
                RItems surchargeRItem = null;
                List<SecLogs> seclogs = new List<SecLogs>();
                // Each CheckLevel below overwrites this with its approver; the value is not used
                // afterwards.
                Users user;

                if (fnnr == FnNumbers.Payment_Add)
                {
                    SecLogs sl;
                    // Adding needs the payment type's own security profile. An approval log, when
                    // returned, is timestamped and collected for AddEditPayment.
                    if (!MainHelper.CheckLevel(payment.secprofile, String.Format("Add {0} payment", payment.name),
                        out user, out sl, fnnr, true, true, true))
                            return;

                    if (sl != null)
                    {
                        sl.avaluedate = ClockHelper.ClockSqlUTC;
                        seclogs.Add(sl);
                    }

                    // On-account payments are refused on balance-payment orders.
                    if (receipt.IsBalancePaymentType && payment.IsTypeOnAccount)
                    {
                        this.SetStatus(payment.typeDisplay + " payment not allowed for " + receipt.TypeDisplay + "!", true);
                        return;
                    }
                    // HMS payments must be the only active payment on the order; this is checked
                    // both for a new HMS payment and for existing ones.
                    if (receipt.ContainsActiveRPayments)
                    {
                        // Example: an existing active card payment plus a new HMS-type payment is
                        // refused, and an existing active HMS-type payment plus new cash is
                        // refused.
                        if (payment.IsTypeHMS ||
                            (receipt.rpayments.Any(p => p.IsActiveStatus &&
                                p.IsPaymentTypeHMS)))
                        {
                            this.SetStatus("Cannot combine other payments with HMS payment!", true);
                            return;
                        }
                    }

                    if (payment.IsTypeOnAccount)
                    {
                        // The popup is shown when forced (the "cc" card prefix) or when no
                        // customer is known yet.
                        if (forceCustomerPopup || customer == null)
                        {
                            Boolean popupResultIsYes = false;
                            // Payment types that require a VIP card open the scan form first;
                            // other types go straight to the customer lookup.
                            if (payment.vipcard_required)
                            {
                                // The lambda lets the scan form turn each scanned card value into
                                // a customer.
                                ScanVipCardForm formVip = new ScanVipCardForm(payment.name + ": Scan Customer Card", null, vipCard => { return Customers.GetByVIPcard(null, vipCard); }, true, null);
                                formVip.ShowDialogFormMainAndDispose();
                                customer = formVip.ResultEnt as Customers;
                                popupResultIsYes = formVip.ResultPopupClicked;
                            }
                            else
                            {
                                popupResultIsYes = true;
                            }

                            // A cancelled scan skips the lookup, so customer stays whatever the
                            // scan returned, possibly null.
                            if (popupResultIsYes)
                            {
                                SecLogs sl2;
                                if (!MainHelper.CheckLevel("secpro_customerlookup_onaccount", $"Customer Lookup for {payment.name} payment",
                                    out user, out sl2, fnnr, true, true, true))
                                        return;
                                if (sl2 != null)
                                {
                                    sl2.avaluedate = ClockHelper.ClockSqlUTC;
                                    seclogs.Add(sl2);
                                }

                                // The lookup starts from the scanned customer, or the order's
                                // customer if no card was scanned.
                                customer = EntityPopup<Customers>.Popup(null, new CustomersUC(), customer ?? receipt.customer, false, true, true, false, true, false, false, null, true, null, true, false) as StandardDataDb.Entities.Customers;
                            }

                            // Without a customer the add stops here, before anything has been
                            // saved.
                            if (customer == null)
                                return;
                            // The balance is refreshed so the credit-limit checks below use
                            // current figures.
                            customer.RefreshBalance(null);
                        }
                    }

                    if (payment.IsTypeLoyaltyBox && receipt.lb_foundbyvalue.IsNOE())
                    {
                        // The member prompt must set lb_foundbyvalue, or the add stops.
                        MainHelper.Func_LoyaltyBox_Set_Member();
                        if (receipt.lb_foundbyvalue.IsNOE())
                            return;
                    }

                    // A surcharge is added only while the order's payments are not yet finalized;
                    // if the user cancels the surcharge, the payment is not added.
                    if (payment.issurcharge && !rpfinalized)
                    {
                        // The surcharge line comes back as the result tag; a null tag means it was
                        // cancelled.
                        surchargeRItem = MainHelper.Func_Surcharge(null,
                            (payment.IsSurchargePercentageType ? FnNumbers.Surcharge_Percentage : FnNumbers.Surcharge_Amount),
                            null, null, null, payment, true, true).GetTag() as RItems;
                        if (surchargeRItem == null)
                            return;
                    }

                    // The pre-post check runs after the surcharge is added so a failure here can
                    // remove that surcharge again.
                    RR precheck = Provider.DbSettle.PrePostPayment(null, rpfinalized, receipt, payment);
                    if (precheck.IsNotOk())
                    {
                        // The surcharge is removed again when the pre-post fails; surchargeRItem
                        // is null when none was added.
                        MainHelper.Func_Surcharge_Remove(surchargeRItem);
                        this.SetStatus(precheck);
                        return;
                    }

                    // A preset amount from the caller makes the dialog open in manual mode;
                    // without one, amount stays null and manual is false.
                    amount = amountObject.Object2Decimal();
                    manual = amount != null;
                }
                else
                {
                    // Edits need an existing line from the sender's Tag; without one the method
                    // returns silently.
                    if (rpayment == null)
                        return;
                    // Once payments are finalized, only lines not yet saved (id still empty) may
                    // be edited.
                    if (rpfinalized)
                    {
                        // An id equal to default(Guid) marks a line that has not been saved yet.
                        if (rpayment.id != default(Guid))
                        {
                            this.SetStatus("Cannot edit completed payment! Please remove it and add a new one", true);
                            return;
                        }
                    }
                    if (rpayment.IsPaymentTypeHMS)
                    {
                        this.SetStatus("Editing '" + rpayment.PaymentName + "' not allowed! Please remove it and add a new one...", true);
                        return;
                    }

                    // The edit dialog starts from the field that the function number targets.
                    if (fnnr == FnNumbers.Payment_Edit_Total)
                        amount = rpayment.total_currency_brutto;
                    else if (fnnr == FnNumbers.Payment_Edit_Tip)
                        amount = rpayment.tip_brutto;
                    else if (fnnr == FnNumbers.Payment_Edit_Cashback)
                        amount = rpayment.cashback_brutto;
                    else if (fnnr == FnNumbers.Payment_Edit_Base)
                        amount = rpayment.base_brutto;
                }

                // Filled by PrepareRPaymentFields_RAW from the confirmed amount and used by the
                // limit checks below.
                decimal topaybrutto = 0m;
                decimal cashbackbrutto = 0m;
                decimal tipbrutto = 0m;
                decimal basebrutto = 0m;
                decimal totalbrutto = 0m;

                Decimal? zapperRefundTotal = null;
                Int32? zapperRefundInt = null;
                String zapperRefundStr = null;

                // For a refund with an enabled IsTypeZapper payment, the user may pick the
                // original payment so the refund is tied to its external code and number.
                if (fnnr == FnNumbers.Payment_Add && receipt.IsRefundType && payment.IsTypeZapper && ApiZapper.IsZapperEnabledAndAuthenticated)
                {
                    if (YesNoForm.ShowPopup("Do you want to process a refund via the Zapper server? You will need to select the specific payment to refund.") == true)
                    {
                        RPayments rp = EntityPopup<RPayments>.Popup("SELECT THE PAYMENT", new RPaymentsUC() { searchZapperAutoPayments = true }, null, false, false, true) as RPayments;
                        // Picking no payment sets res to false, which skips the amount dialog and,
                        // on this add path, triggers the rollback below.
                        if (rp == null)
                            res = false;
                        else
                        {
                            zapperRefundInt = rp.externalint;
                            zapperRefundStr = rp.externalcode;
                            zapperRefundTotal = rp.total_brutto;
                        }
                    }
                }

                OutPayments lyHmsOutPayment = null;
                String hmsAccountId = null;
                String hmsSelectedPosting = null;

                if (res)
                {
                    // The dialog opens with the prepared amount, manual flag and customer, and
                    // returns the confirmed amount and any external posting details.
                    ePOS.GUI.Forms.OnePaymentForm onepaymentform = new ePOS.GUI.Forms.OnePaymentForm(fnnr,
                        receipt, payment, rpayment, amount, manual, customer);
                    onepaymentform.ShowDialogFormMainAndDispose(this);
                    // When ResultAmount is null, nothing is posted below, and for adds the
                    // rollback runs.
                    amount = onepaymentform.ResultAmount;
                    hmsAccountId = onepaymentform.ResultHmsAccountId;
                    hmsSelectedPosting = onepaymentform.ResultHmsSelectedPosting;
                    lyHmsOutPayment = onepaymentform.ResultLyHmsOutPayment;
                    // Caps the refund to the total of the Zapper payment chosen above. The refund
                    // fields are only set when the user picked a payment in the refund branch.
                    if (fnnr == FnNumbers.Payment_Add && receipt.IsPurchaseOrRefundType && payment.IsTypeZapper && ApiZapper.IsZapperEnabledAndAuthenticated && zapperRefundStr.IsNotNOE() && zapperRefundInt.HasValue && zapperRefundTotal.HasValue)
                    {
                        // Example: a selected payment total of 50.00 with a refund amount of
                        // -60.00 compares 60.00 against 50.00 and refuses the refund.
                        if (amount != null && Math.Abs((decimal)amount) > zapperRefundTotal.Value)
                        {
                            res = false;
                            this.SetStatus("The refund value cannot be bigger than the total paid amount from the selected payment. Please select another payment or change the refund amount.", true);
                        }
                    }

                }

                if (res && amount != null)
                {
                    // Splits the confirmed amount into to-pay, cashback, tip, base and total parts
                    // for this function number and payment type.
                    Provider.DbSettle.PrepareRPaymentFields_RAW(fnnr, amount.Value, payment, receipt, rpayment,
                            out topaybrutto, out cashbackbrutto, out tipbrutto, out basebrutto, out totalbrutto);

                    // Credit limits are checked only for on-account payments with a known customer
                    // that has at least one limit set.
                    if (payment.IsTypeOnAccount && customer != null)
                    {
                        if (customer.CreditMaxExe != null || customer.CreditMaxDailyExe != null)
                        {
                            // Sums this customer's other active payments on the order plus the one
                            // being entered; the payment being edited is excluded by id so its old
                            // amount is not counted twice. Example: an existing 20.00 line for
                            // this customer plus a new base of 30.00 and tip of 5.00 gives 55.00.
                            decimal ordersaldo = receipt.rpayments.Where(p => p.IsActiveStatus && p.CustomerId == customer.id && p.id != rpayment.GetId())
                                .Sum(p => p.base_brutto + p.tip_brutto) + basebrutto + tipbrutto;

                            //Credit limit
                            decimal sumfinal = ordersaldo + (customer.BalanceSumBrutto ?? 0);
                            // The credit limit applies only when CreditMaxExe is set;
                            // GetValueOrDefault alone would compare against zero. Example: a
                            // balance of 100.00 plus an order total of 55.00 gives 155.00, and
                            // against a limit of 150.00 an override is needed.
                            if (res && sumfinal > customer.CreditMaxExe.GetValueOrDefault() && customer.CreditMaxExe != null)
                            {
                                SecLogs sl;
                                res = MainHelper.CheckLevel("secpro_override_credit_limit", String.Format("Override Customer Credit Limit {0:N2} for {1} (new balance {2:N2})", customer.CreditMaxExe, customer.name, sumfinal),
                                    out user, out sl, fnnr, true, true, true);
                                if (sl != null)
                                {
                                    sl.avaluedate = ClockHelper.ClockSqlUTC;
                                    seclogs.Add(sl);
                                }
                            }

                            //Daily credit limit
                            decimal sumfinal2 = ordersaldo + (customer.BalanceDailySumBrutto ?? 0);
                            // The daily limit uses the daily balance instead of the overall one.
                            // The res guard skips this check once the credit-limit override has
                            // been refused, so only one refusal is prompted.
                            if (res && sumfinal2 > customer.CreditMaxDailyExe.GetValueOrDefault() && customer.CreditMaxDailyExe != null)
                            {
                                SecLogs sl;
                                res = MainHelper.CheckLevel("secpro_override_credit_limit",
                                    String.Format("Override Customer Daily Credit Limit {0:N2} for {1} (new daily balance {2:N2})", customer.CreditMaxDailyExe, customer.name, sumfinal2),
                                    out user, out sl, fnnr, true, true, true);
                                if (sl != null)
                                {
                                    sl.avaluedate = ClockHelper.ClockSqlUTC;
                                    seclogs.Add(sl);
                                }
                            }
                        }
                    }

                    //Payment limit
                    if (res)
                    {
                        // The absolute value makes refund amounts, which are negative, compare
                        // against the same max and min as purchases. Example: a base of -40.00 and
                        // a tip of 0 give 40.00.
                        decimal topaymax = Math.Abs(basebrutto + tipbrutto);
                        // A per-payment maxamount takes precedence; the app-wide setting applies
                        // only when the payment has none.
                        Decimal? minmax = payment.maxamount ?? AppSetts.GetCachedDecimalNullable("payments_max_amount", null, null, null, null);
                        // Example: no per-payment maxamount and a payments_max_amount setting of
                        // 500.00 mean a base of 600.00 needs an override approval.
                        if (minmax != null && topaymax > minmax.Value)
                        {
                            SecLogs sl;
                            res = MainHelper.CheckLevel("secpro_override_credit_limit", String.Format("Override Max payment limit {0:N2} for {1}", minmax, payment.name),
                                out user, out sl, fnnr, true, true, true);
                            if (sl != null)
                            {
                                sl.avaluedate = ClockHelper.ClockSqlUTC;
                                seclogs.Add(sl);
                            }
                        }

                        // Example: a minimum of 1.00 and a payment of 0.50 need an override; the
                        // same permission is used as for the credit limits.
                        Decimal? minmin = payment.minamount ?? AppSetts.GetCachedDecimalNullable("payments_min_amount", null, null, null, null);
                        // A refused max override leaves res false, but this min check still runs
                        // and can set res back to true.
                        if (minmin != null && topaymax < minmin.Value)
                        {
                            SecLogs sl;
                            res = MainHelper.CheckLevel("secpro_override_credit_limit", String.Format("Override Min payment limit {0:N2} for {1}", minmin, payment.name),
                                out user, out sl, fnnr, true, true, true);
                            if (sl != null)
                            {
                                sl.avaluedate = ClockHelper.ClockSqlUTC;
                                seclogs.Add(sl);
                            }
                        }
                    }
                }

                RR rrf = null;
                // Adds post only when every check passed and an amount was confirmed.
                if (fnnr == FnNumbers.Payment_Add)
                {
                    if (res && amount != null)
                    {
                        rrf = Provider.DbSettle.AddEditPayment(null, rpfinalized, receipt, fnnr,
                            payment, rpayment, amount.Value, customer, surchargeRItem, lyHmsOutPayment,
                            seclogs, this.PaymentChangeChildLogs, zapperRefundStr, zapperRefundInt, hmsAccountId, hmsSelectedPosting);

                        // The new line is taken from the result tag for the card-execution step
                        // below.
                        rpayment = rrf.GetTagAs<RPayments>();
                    }
                    // This rolls back the pre-post and any surcharge added for this payment when
                    // the dialog was cancelled, an override was refused or the add failed. rrf is
                    // null when no add was attempted; IsNotOk is then called on null.
                    if (res == false || amount == null || rrf.IsNotOk())
                    {
                        Provider.DbSettle.PrePostPayment(null, rpfinalized, receipt, null);
                        MainHelper.Func_Surcharge_Remove(surchargeRItem);
                    }
                }
                else
                {
                    if (res == false || amount == null)
                        return;
                    // Edits keep the line's existing external code and number.
                    rrf = Provider.DbSettle.AddEditPayment(null, rpfinalized, receipt, fnnr,
                        payment, rpayment, amount.Value, customer, surchargeRItem, lyHmsOutPayment,
                        seclogs, this.PaymentChangeChildLogs, rpayment?.externalcode, rpayment?.externalint);
                }
                // A failure only sets the status. The basket is reloaded either way and selects
                // the result's tagged object.
                if (rrf.IsNotOk())
                    this.SetStatus(rrf);
                this.OnReloadBasket(this, new ReloadBasket_Args() { receipt = receipt, selectedObject = rrf.GetTag() });

                if (rrf.IsOk())
                {
                    // A PayFast card payment is added first as "not sent", then this form performs
                    // it; only on success is the line marked Paid and saved.
                    if (fnnr == FnNumbers.Payment_Add &&
                        rpayment != null &&
                        rpayment.IsPaymentTypeCreditCard &&
                        rpayment.IsIntegrationTypePayFast &&
                        rpayment.IsApiStatusPayNotSent)
                    {
                        OneScanPaymentForm formPf = new OneScanPaymentForm(receipt, rpayment);
                        formPf.ShowDialogFormMainAndDispose(this);
                        if (formPf.ResultRR.IsNotOk())
                            return;

                        // The status is saved directly on the entity, and the basket is reloaded
                        // with this line selected.
                        rpayment.apistatus_payEnum = StandardDataDb.Entities.RPayments.RPaymentApiStatus.Sent;
                        rpayment.Update();
                        this.OnReloadBasket(this, new ReloadBasket_Args() { receipt = receipt, selectedObject = rpayment });
                    }

                    // Auto-finalize once the base matches the check total and the tip is adequate,
                    // after an optional confirmation.
                    if (rrf.IsOk() &&
                        receipt.IsPurchaseOrRefundType && receipt.IsBaseAmountEqCheckTotal && receipt.IsAdequateTotalGratuity)
                    {
                        // JoinNotNOE leaves out the null parts. Example: with no charge and no
                        // manual tip, the message holds only the change due line and the question.
                        String msg = StrHelper.JoinNotNOE("\n",
                            (receipt.charge_brutto != 0m ? String.Format("{0}: {1:N2}\n", receipt.PriceLevelChargeText, receipt.charge_brutto) : null),
                            (receipt.ManualGratuityPaidBrutto != 0m ? String.Format("TIP FOR EMPLOYEE: {0:N2}\n\n", receipt.ManualGratuityPaidBrutto) : null),
                            String.Format("CHANGE DUE:\n{0:n2}\n", receipt.rp_cashback_brutto),
                            "Finalize settlement?");

                        // Without the confirmation setting, finalization starts at once.
                        if (AppSetts.DisplayConfirmationBeforeSettle)
                            if (YesNoForm.ShowPopup(msg) != true)
                                return;

                        // Func_Finalize resets function state itself, and the finally block here
                        // resets it again.
                        this.Func_Finalize();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
            }
            finally
            {
                this.ZeroFunc(true, false);
            }
        }

        /// <summary>
        /// Deletes the payment line selected in the payment lines control after a confirmation. The
        /// confirmation text depends on whether the line came from an external system or was posted
        /// to the hotel system. A cancel request goes to the hotel system before the local line is
        /// removed.
        /// </summary>
        private void Func_Payment_Remove()
        {
            try
            {
                Receipts receipt = DbVars.receipt;
                if (receipt == null)
                {
                    this.SetStatus("Order is not set!", true);
                    return;
                }

                bool rpfinalized = receipt.IsRpChangedOrFinalized;

                // No payment lines control or no selection means nothing happens.
                RPayments rpayment = this.CurrentPaymentLines?.CurrentRPayment;
                // Inactive lines cannot be removed again.
                if (rpayment == null || rpayment.IsActiveStatus == false)
                    return;

                // Externally created payments and HMS Micros postings get their own warnings; for
                // Micros a reversal posting is made before the line is removed.
                if (rpayment.externalcode.IsNotNOE() || rpayment.externalint != null)
                {
                    // Any answer other than YES leaves the payment in place.
                    if (YesNoForm.ShowPopup("This payment was created automatically by an external payment system!\n" +
                        String.Format("Are you sure you want to delete {0}?\n{1:N2}", rpayment.PaymentName, rpayment.total_brutto)) != true)
                        return;
                }
                else if (rpayment.IsPaymentTypeHMS_Micros && rpayment.hms_account_id.IsNotNOE())
                {
                    if (YesNoForm.ShowPopup("This payment was posted to the Hotel Management System under room number \"" + rpayment.hms_account_id + "\".\n" +
                        "Another posting will be done now to revert the payment.\n" +
                        String.Format("Are you sure you want to delete {0}?\n{1:N2}", rpayment.PaymentName, rpayment.total_brutto)) != true)
                        return;
                }
                else
                {
                    // Ordinary lines get a plain delete confirmation with name and total.
                    if (YesNoForm.ShowPopup(String.Format("Delete {0}?\n{1:N2}", rpayment.PaymentName, rpayment.total_brutto)) != true)
                        return;
                }

                // Stops if the HMS cancellation fails, so the local line is never removed while
                // the hotel posting stays.
                if (MainHelper.Micros_CancelPayment(receipt, rpayment, DbVars.user).IsNotOk())
                    return;

                // An error result is shown as status. A null result is treated as success.
                RR rr = Provider.DbSettle.Unpayment(null, rpfinalized, receipt, rpayment, true, null, this.PaymentChangeChildLogs);
                if (rr != null && rr.IsError)
                    this.SetStatus(rr.Text, rr.IsError);
                // The basket is reloaded whether or not Unpayment succeeded.
                this.OnReloadBasket(this, new ReloadBasket_Args() { receipt = receipt });

            }
            catch (Exception ex)
            {
                ex.Ex(typeof(SettleUC));
            }
            finally
            {
                this.ZeroFunc(true, false);
            }
        }
    }
}
