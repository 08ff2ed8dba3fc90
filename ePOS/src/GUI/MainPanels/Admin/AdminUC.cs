/*
 * Hosts the back-office screens as tabs in the navigator tabControl and drives them from function
 * numbers. CallFunction handles exits and app-wide actions through MainHelper, and sends every
 * GoTo_Admin_* number to ActivateContentPanelByFnNumber. That method reuses a tab already tagged
 * with the number or builds a new panel and passes it to ActivateContentPanelByCtrl, which checks
 * access, activates the panel and adds the tab. The PreActivate/Activate/PreDeactivate/Deactivate
 * overrides require a login, reload caches and devices, open the Welcome tab when none is open,
 * and clear the tabs when leaving. Other code reaches the open panel through
 * GuiVars.CurrentMainPanel, which CtrlToTabs and SetFocus both check.
 */
using ePOS.GUI.Controls.Menu;
using ePOS.GUI.AdminPanels;
using ArticlesMgmtUC = ePOS.GUI.AdminPanels.ArticlesMgmtUC;
using ButtonsMgmtUC = ePOS.GUI.AdminPanels.ButtonsMgmtUC;
using HelpMgmtUC = ePOS.GUI.AdminPanels.HelpMgmtUC;
using PaymentsMgmtUC = ePOS.GUI.AdminPanels.PaymentsMgmtUC;
using ReportsMgmtUC = ePOS.GUI.AdminPanels.ReportsMgmtUC;
using RestaurantMgmtUC = ePOS.GUI.AdminPanels.RestaurantMgmtUC;
using SettingsMgmtUC = ePOS.GUI.AdminPanels.SettingsMgmtUC;
using SupportMgmtUC = ePOS.GUI.AdminPanels.SupportMgmtUC;
using SystemMgmtUC = ePOS.GUI.AdminPanels.SystemMgmtUC;
using GUIs;
using GUIs.Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Krypton.Navigator;
using Devices;
using StandardDataDb;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.FlexPanels;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using Device_LD = Devices.Type.LineDisplay;

namespace ePOS.GUI.MainPanels.Admin
{
    internal partial class AdminUC : MasterUserControl
    {
        /// <summary>
        /// Captions for cbtnHideMenus: navigationOn is shown while the button is checked and the
        /// menus are hidden, navigationOff while it is unchecked and they are shown.
        /// </summary>
        const string navigationOn = "»";
        const string navigationOff = "«";
        #region Func
        /// <summary>
        /// Leaves the back office for GuiVars.WelcomeMainPanel. CallFunction calls it as (true,
        /// true) for Logout, (false, false) for Exit_NoLogout_NoTimeout and (false, true) for
        /// Exit_NoLogout. A false argument sets the matching switch on the welcome panel; a true
        /// argument leaves that switch unchanged rather than clearing it.
        /// </summary>
        void Func_Exit(bool logoutUser, bool enableLogoutTimeout)
        {
            try
            {
                // Both switches are set before ActivateMain below, so they are already in place
                // when the panel changes.
                if (!logoutUser)
                    GuiVars.WelcomeMainPanel.NoLogout = true; //DO NOT RESTORE OUR NO LOGOUT SWITCH HERE !!!
                if (!enableLogoutTimeout)
                    GuiVars.WelcomeMainPanel.NoTimeout = true; //DO NOT RESTORE OUR NO TIMEOUT SWITCH HERE !!!

                // Tabs are closed before the switch. CloseTabControlPagesOneByOne catches its own
                // exceptions, so a failing page does not stop ActivateMain from running.
                CloseTabControlPagesOneByOne();
                GuiVars.FormMain.ActivateMain(GuiVars.WelcomeMainPanel);
            }
            catch (Exception ex)
            {
                // Failures are only traced; if ActivateMain throws, this panel stays on screen.
                TraceHelper.Ex(ex);
            }
        }

        /// <summary>
        /// Selects the first tab, disables the navigator, copies Pages into a list and removes the
        /// tabs from last to first, showing progress in the status line; the navigator is enabled
        /// again in finally.
        /// </summary>
        void CloseTabControlPagesOneByOne()
        {
            try
            {
                //Set focus on first page if we have already some pages
                if (tabControl.Pages.Count > 0)
                    tabControl.SelectedIndex = 0;
                //Do not allow nav. bar buttons while removing pages
                tabControl.Enabled = false;

                //Close pages one by one, otherwise some pages could be skipped... if we simply remove them...
                var pages = tabControl.Pages.ToList();
                // The loop walks the copied list, not tabControl.Pages, so removing a tab never
                // shifts the indexes still to be visited.
                for (var i = pages.Count - 1; i >= 0; --i)
                {
                    var page = pages[i];
                    // The counter rises while i falls. For 3 pages: i=2 shows "[1/3]", i=1 shows
                    // "[2/3]", i=0 shows "[3/3]".
                    GuiVars.SetActiveStatus($"Closing {page.Text} [{pages.Count - i}/{pages.Count}]...", false);
                    // Each page goes through CtrlHelper.PagesRemoveAndDispose on its own rather
                    // than being removed in one bulk call.
                    CtrlHelper.PagesRemoveAndDispose(tabControl, page);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                // Runs even after an exception, so the navigator is never left disabled.
                tabControl.Enabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Runs a function number with up to three text arguments and an optional yes/no
        /// confirmation. Every path returns null; only the side effects count.
        /// </summary>
        public override object CallFunction(object sender, FnNumbers fnnr, string arg1, string arg2, string arg3, bool yesno)
        {
            try
            {
                // The finally block still runs after this return: NotSet is followed by SetFocus,
                // while NotSetNonFocus skips it.
                if (fnnr == FnNumbers.NotSet || fnnr == FnNumbers.NotSetNonFocus)
                    return null; //CONTINUE WITH FUNCTION !!!!!!!!!!!!!!!!!!!!!

                // When yesno is set and the user does not answer Yes, nothing runs and null is
                // returned; focus is still reset in finally.
                if (yesno)
                    if (MessageBox.Show($"Are you sure you want to use this function?", "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return null;

                switch (fnnr)
                {
                    // Logout closes tabs with logout and timeout both left enabled; the two
                    // Exit_NoLogout variants keep the user logged in.
                    case FnNumbers.Logout: Func_Exit(true, true); break;
                    case FnNumbers.Exit_NoLogout_NoTimeout: Func_Exit(false, false); break;
                    case FnNumbers.Exit_NoLogout: Func_Exit(false, true); break;
                    case FnNumbers.SmsFactory_GetBalance: MainHelper.Func_SmsFactory_GetBalance(); break;
                    case FnNumbers.Miscellaneous_Popup: MainHelper.Func_Misc(); break;
                    case FnNumbers.Minimize_Application: MainHelper.Func_MinimizeApp(); break;
                    case FnNumbers.Exit_Application: MainHelper.Func_ExitApp(); break;
                    case FnNumbers.Switch_Database: MainHelper.Func_Switch_Database(arg1, arg2, arg3); break;
                    // arg2 acts only as a flag: the second argument is the negation of
                    // StrHelper.IsNOE(arg2), and arg3 is not passed on.
                    case FnNumbers.Function_FromText: MainHelper.Func_FunctionFromText(arg1, !StrHelper.IsNOE(arg2)); break;
                    case FnNumbers.Trace_SendFiles: MainHelper.Func_Trace_SendFiles(true); break;
                    case FnNumbers.Trace_SwitchMode: MainHelper.Func_Trace_SwitchMode(); break;
                    // Every GoTo_Admin_* number falls through to ActivateContentPanelByFnNumber. A
                    // number added here also needs a case in that method's switch; otherwise ctrl
                    // stays null and an "unknown panel type" status is shown.
                    case FnNumbers.GoTo_Admin_Items:
                    case FnNumbers.GoTo_Admin_Groups:
                    case FnNumbers.GoTo_Admin_Recipes:
                    case FnNumbers.GoTo_Admin_Customers:
                    case FnNumbers.GoTo_Admin_Companies:
                    case FnNumbers.GoTo_Admin_Images:
                    case FnNumbers.GoTo_Admin_Modifiers:
                    case FnNumbers.GoTo_Admin_Users:
                    case FnNumbers.GoTo_Admin_UserJobs:
                    case FnNumbers.GoTo_Admin_POS:
                    case FnNumbers.GoTo_Admin_DeleteCodes:
                    case FnNumbers.GoTo_Admin_Discounts:
                    case FnNumbers.GoTo_Admin_Gratuities:
                    case FnNumbers.GoTo_Admin_Menus_All:
                    case FnNumbers.GoTo_Admin_DisplayGroups:
                    case FnNumbers.GoTo_Admin_Periods:
                    case FnNumbers.GoTo_Admin_PriceLevels:
                    case FnNumbers.GoTo_Admin_KTickets:
                    case FnNumbers.GoTo_Admin_OrderStates:
                    case FnNumbers.GoTo_Admin_Tables:
                    case FnNumbers.GoTo_Admin_RDesigner:
                    case FnNumbers.GoTo_Admin_Labels:
                    case FnNumbers.GoTo_Admin_KitchenNotes:
                    case FnNumbers.GoTo_Admin_Reports:
                    case FnNumbers.GoTo_Admin_Transactions:
                    case FnNumbers.GoTo_Admin_AuditTrail:
                    case FnNumbers.GoTo_Admin_UserSessions:
                    case FnNumbers.GoTo_Admin_Clockins:
                    case FnNumbers.GoTo_Admin_Eods:
                    case FnNumbers.GoTo_Admin_Cashups:
                    case FnNumbers.GoTo_Admin_Payments:
                    case FnNumbers.GoTo_Admin_Currencies:
                    case FnNumbers.GoTo_Admin_Denominations:
                    case FnNumbers.GoTo_Admin_TerminalSettings:
                    case FnNumbers.GoTo_Admin_PrinterGroups:
                    case FnNumbers.GoTo_Admin_DevProfiles:
                    case FnNumbers.GoTo_Admin_StoreSettings:
                    case FnNumbers.GoTo_Admin_Permissions:
                    case FnNumbers.GoTo_Admin_RevCenters:
                    case FnNumbers.GoTo_Admin_Departments:
                    case FnNumbers.GoTo_Admin_SupportSettings:
                    case FnNumbers.GoTo_Admin_Menus:
                    case FnNumbers.GoTo_Admin_SecProfiles:
                    case FnNumbers.GoTo_Admin_Taxes:
                    case FnNumbers.GoTo_Admin_NewInstall:
                    case FnNumbers.GoTo_Admin_WipeOut:
                    case FnNumbers.GoTo_Admin_ApiAuths:
                    case FnNumbers.GoTo_Admin_RunSql:
                    case FnNumbers.GoTo_Admin_Syncs_Multisite:
                    case FnNumbers.GoTo_Admin_Syncs_Import:
                    case FnNumbers.GoTo_Admin_OutOrders:
                    case FnNumbers.GoTo_Admin_OutPayments:
                    case FnNumbers.GoTo_Admin_ImportFromJson:
                    case FnNumbers.GoTo_Admin_Messages:
                    case FnNumbers.GoTo_Admin_Help:
                    case FnNumbers.GoTo_Admin_Welcome: ActivateContentPanelByFnNumber(fnnr); break;
                    case FnNumbers.NotSet: break;
                    // Numbers with no case here only raise an error status; nothing throws.
                    default: SetStatus($"'{fnnr}' function not implemented...", true); break;
                }
                return null;
            }
            catch (Exception ex)
            {
                // Logs the number both as an int and as its name, together with all arguments, so
                // the failing call can be traced.
                TraceHelper.Ex($"Exception for fnnr {(int)fnnr} ({fnnr}): arg1='{arg1}', arg2='{arg2}', arg3='{arg3}', yesno={yesno}" + Environment.NewLine + ex);
                return null;
            }
            finally
            {
                // Runs on every path except NotSetNonFocus, including the early returns and the
                // exception path.
                if (fnnr != FnNumbers.NotSetNonFocus)
                    SetFocus(); //INFO: Lets set the focus to our admin panel, because we do not want to follow the dialog box etc...
            }
        }

        /// <summary>
        /// Creates the panel in CtrlModes.Admin. Key, key-down, login/logout and fingerprint events
        /// of the base control are turned off for this panel.
        /// </summary>
        public AdminUC() : base(CtrlModes.Admin)
        {
            GuiVars.CurrentMainPanel = this; //IMPORTANT, because in InitializeComponent following sets are invoked !
            InitializeComponent();
            Text = "BACK OFFICE";
            Dock = DockStyle.Fill;
            // Errors shown through SetStatus use the popup status form instead of the inline
            // label.
            UsePopupStatusForErrors = true;
            EnableEventKeyPress = false;
            EnableEventKeyDown = false;
            EnableEventUserLogin = false;
            EnableEventUserLogout = false;
            EnableFingerprintReader = false;
            // Reset right after construction, so CtrlToTabs and SetFocus do not treat this panel
            // as current until GuiVars.CurrentMainPanel is set to it again.
            GuiVars.CurrentMainPanel = null; //IMPORTANT, because in InitializeComponent following sets are invoked !
        }

        /// <summary>
        /// Runs before activation. It refuses when nobody is logged in, clears old tabs unless the
        /// current panel shows a popup form, and reloads the settings, users and menus caches and
        /// the devices before the base check. Any exception returns false and puts the full
        /// exception text in the status line.
        /// </summary>
        public override bool PreActivate()
        {
            try
            {
                if (!DbVars.IsLoggedIn)
                {
                    GuiVars.SetActiveStatus("You must be logged in!", true);
                    return false;
                }

                GuiVars.SetActiveStatus("Loading Back Office...", false);
                // The ?. also makes this true when there is no current panel. Tabs are kept only
                // when a current panel exists and shows a popup form.
                if (GuiVars.CurrentMainPanel?.PopupForm == null)
                    CtrlHelper.PagesClearAndDispose(tabControl);
                AppSetts.ReloadCache(null, AppSetts.PreCachedListVid, true);
                Users.ReloadCache(null, Users.PreCachedListVid, true);
                Menus.ReloadCache(null, Menus.PreCachedListVid, true);
                DeviceManager.ReloadDevices(null, false, DeviceManager.LastDevRemoteVid);

                return base.PreActivate();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                GuiVars.SetActiveStatus(ex.ToString(), true);
                return false;
            }
        }

        /// <summary>
        /// Shows the panel with layout suspended. It opens the Welcome tab only when no tabs
        /// remain, so tabs kept by PreActivate survive. It also sets terminal-only controls and the
        /// keyboard state, refreshes the line display and customer display, and raises OnActivate
        /// before base.Activate.
        /// </summary>
        public override bool Activate()
        {
            try
            {
                CtrlHelper.SuspendLayout(this, true, true);

                if (tabControl.Pages.Count == 0)
                {
                    //Lets create the default Admin Panel: Welcome Page
                    ActivateContentPanelByFnNumber(FnNumbers.GoTo_Admin_Welcome);
                }

                // The no-logout exit button is shown only in terminal mode.
                btnExitNoLogout.Visible = ArgsHelper.IsMode_Terminal;
                // Outside terminal mode the keyboard is always off, whatever the counter holds. In
                // terminal mode it follows Counters.CrKeyboardLocalOnAuto.
                KeyHelper.KeyboardGlobalOn = (ArgsHelper.IsMode_Terminal && Counters.CrKeyboardLocalOnAuto);
                // When this changes Checked, cbtnKeyboard_CheckedChanged runs and writes the same
                // value back to the counter.
                cbtnKeyboard.Checked = KeyHelper.KeyboardGlobalOn;
                SetStatus(string.Empty, false);

                //LineDisplay code (if any...)
                Device_LD.PrintReceipt(DbVars.receipt, null);

                //CustomerDisplay code (if any...)
                DeviceManager.MySecondaryDisplay?.DisplayPopupForm(this, FormMain.me.EPOS_LOGO);

                // Raised before base.Activate, so subscribers run while layout is still suspended.
                OnActivate(this, new EventArgs());

                return base.Activate();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return false;
            }
            finally
            {
                // Layout is resumed on every path, including an exception or a false result.
                CtrlHelper.ResumeLayout(this, true, true);
            }
        }

        /// <summary>
        /// Runs before leaving the panel. When the next main panel is not a popup, it starts a
        /// background ping and clears the tabs. It then marks the welcome floor tab to clear its
        /// controls on its next events run.
        /// </summary>
        public override bool PreDeactivate()
        {
            try
            {
                if (GuiVars.NewMainPanel != null && GuiVars.NewMainPanel.PopupForm == null)
                {
                    // Fire-and-forget on a thread-pool thread: timerPing_Tick runs off the UI
                    // thread and its result is not awaited.
                    Task.Run(() => //Force a ping exchange (after we logged out)
                    {
                        FormMain.me.timerPing_Tick(null, null);
                    });

                    CtrlHelper.PagesClearAndDispose(tabControl);
                }

                //Refresh floor tab because user logout...
                if (GuiVars.WelcomeMainPanel?.CurrentFloorsTab is ePOS.GUI.Controls.Restaurant.FloorsTab floorsTab)
                    floorsTab.IsClearAllControlsInNextEventsRun = true;

                // && short-circuits: if the MainHelper check returns false, base.PreDeactivate is
                // never called.
                return MainHelper.PreDeactivate_GoingToWelcomeMainPanel_RAW() && base.PreDeactivate();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                GuiVars.SetActiveStatus(ex.ToString(), true);
                return false;
            }
        }

        /// <summary>
        /// Raises OnDeactivate and calls the base with layout suspended; ResumeLayout runs in
        /// finally on every path.
        /// </summary>
        public override bool Deactivate()
        {
            try
            {
                SuspendLayout();

                OnDeactivate(this, new EventArgs());

                return base.Deactivate();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return false;
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Passes focus on to the selected tab's panel, but only while the app is neither starting
        /// nor closing and this panel is the current main panel.
        /// </summary>
        public override void SetFocus()
        {
            try
            {
                //We are controlling the main program! The server can be on another MainPanel (synchronization etc.)
                if (!DbVars.IsStartingAppInProgress && !DbVars.IsClosingAppInProgress && GuiVars.CurrentMainPanel == this)
                    GetCurrentPanel()?.SetFocus();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }

        #region ActivateContentPanelByFnNumber
        /// <summary>
        /// Opens the admin screen for fnnr. It first looks for a tab with content whose Tag equals
        /// fnnr and selects it. Otherwise it builds the matching control and passes fnnr on as the
        /// tab tag, so later calls with the same number find that tab again. Layout is resumed in
        /// finally, including after the early return.
        /// </summary>
        bool ActivateContentPanelByFnNumber(FnNumbers fnnr)
        {
            try
            {
                CtrlHelper.SuspendLayout(this, true, true);

                //Iterate the tabs and check if exists...
                foreach (KryptonPage kpage in tabControl.Pages)
                {
                    // Tabs with no child controls are never reused; a new tab is built for that
                    // number instead.
                    if (kpage.HasChildren && kpage.Tag is FnNumbers tag && tag == fnnr)
                    {
                        tabControl.SelectedPage = kpage;
                        return true;
                    }
                }

                //Lets create a new page
                BaseUserControl ctrl = default;
                switch (fnnr)
                {
                    case FnNumbers.GoTo_Admin_Items: ctrl = new ArticlesMgmtUC.ArticlesUC(); break;
                    case FnNumbers.GoTo_Admin_Customers: ctrl = new ArticlesMgmtUC.CustomersUC(); break;
                    case FnNumbers.GoTo_Admin_Companies: ctrl = new ArticlesMgmtUC.CompaniesUC(); break;
                    case FnNumbers.GoTo_Admin_Groups: ctrl = new ArticlesMgmtUC.GroupsUC(); break;
                    case FnNumbers.GoTo_Admin_Recipes: ctrl = new ArticlesMgmtUC.RecipesUC(); break;
                    case FnNumbers.GoTo_Admin_Images: ctrl = new ArticlesMgmtUC.ImagesUC(); break;
                    case FnNumbers.GoTo_Admin_Modifiers: ctrl = new ButtonsMgmtUC.ModifTemplatesUC(); break;
                    case FnNumbers.GoTo_Admin_Users: ctrl = new SystemMgmtUC.UsersUC(); break;
                    case FnNumbers.GoTo_Admin_UserJobs: ctrl = new SystemMgmtUC.UserJobsUC(); break;
                    case FnNumbers.GoTo_Admin_POS: ctrl = new SystemMgmtUC.CRsUC(); break;
                    case FnNumbers.GoTo_Admin_DeleteCodes: ctrl = new SystemMgmtUC.DeleteCodesUC(); break;
                    case FnNumbers.GoTo_Admin_Discounts: ctrl = new SystemMgmtUC.DiscountsUC(); break;
                    case FnNumbers.GoTo_Admin_Gratuities: ctrl = new SystemMgmtUC.GratuitiesUC(); break;
                    case FnNumbers.GoTo_Admin_Menus_All: ctrl = new ButtonsMgmtUC.ScreenMenusUC(); break;
                    case FnNumbers.GoTo_Admin_DisplayGroups: ctrl = new RestaurantMgmtUC.DisplayGroupsUC(); break;
                    case FnNumbers.GoTo_Admin_Periods: ctrl = new RestaurantMgmtUC.PeriodsUC(); break;
                    case FnNumbers.GoTo_Admin_PriceLevels: ctrl = new RestaurantMgmtUC.PriceLevelsUC(); break;
                    case FnNumbers.GoTo_Admin_KTickets: ctrl = new RestaurantMgmtUC.KTicketsUC(); break;
                    case FnNumbers.GoTo_Admin_OrderStates: ctrl = new SystemMgmtUC.OrderStatesUC(); break;
                    case FnNumbers.GoTo_Admin_Tables: ctrl = new RestaurantMgmtUC.DesksUC(); break;
                    case FnNumbers.GoTo_Admin_RDesigner: ctrl = new RestaurantMgmtUC.RestaurantDesignerUC(); break;
                    case FnNumbers.GoTo_Admin_Labels: ctrl = new RestaurantMgmtUC.LabelsUC(); break;
                    case FnNumbers.GoTo_Admin_KitchenNotes: ctrl = new RestaurantMgmtUC.KitchenNotesUC(); break;
                    case FnNumbers.GoTo_Admin_Reports: ctrl = new ReportsMgmtUC.ReportSetsUC(); break;
                    case FnNumbers.GoTo_Admin_Transactions: ctrl = new ReportsMgmtUC.ReceiptsUC(); break;
                    case FnNumbers.GoTo_Admin_AuditTrail: ctrl = new ReportsMgmtUC.AuditTrailUC(); break;
                    case FnNumbers.GoTo_Admin_UserSessions: ctrl = new ReportsMgmtUC.UserSessionsUC(); break;
                    // Only the clock-ins screen takes a constructor argument here; it is passed
                    // true.
                    case FnNumbers.GoTo_Admin_Clockins: ctrl = new ReportsMgmtUC.ClockinsUC(true); break;
                    case FnNumbers.GoTo_Admin_Eods: ctrl = new ReportsMgmtUC.EodsUC(); break;
                    case FnNumbers.GoTo_Admin_Cashups: ctrl = new ReportsMgmtUC.CashupsUC(); break;
                    case FnNumbers.GoTo_Admin_Payments: ctrl = new PaymentsMgmtUC.PaymentsUC(); break;
                    case FnNumbers.GoTo_Admin_Currencies: ctrl = new PaymentsMgmtUC.CurrenciesUC(); break;
                    case FnNumbers.GoTo_Admin_Denominations: ctrl = new PaymentsMgmtUC.BanknotesUC(); break;
                    case FnNumbers.GoTo_Admin_TerminalSettings: ctrl = new SettingsMgmtUC.TerminalSettingsUC(); break;
                    case FnNumbers.GoTo_Admin_PrinterGroups: ctrl = new SettingsMgmtUC.DevGroupsUC(); break;
                    case FnNumbers.GoTo_Admin_DevProfiles: ctrl = new SettingsMgmtUC.DevProfilesUC(); break;
                    case FnNumbers.GoTo_Admin_StoreSettings: ctrl = new SettingsMgmtUC.StoreSettingsUC(); break;
                    case FnNumbers.GoTo_Admin_Permissions: ctrl = new SettingsMgmtUC.PermissionsUC(); break;
                    case FnNumbers.GoTo_Admin_RevCenters: ctrl = new SettingsMgmtUC.RevCentersUC(); break;
                    case FnNumbers.GoTo_Admin_Departments: ctrl = new SettingsMgmtUC.DepartmentsUC(); break;
                    case FnNumbers.GoTo_Admin_SupportSettings: ctrl = new SupportMgmtUC.SupportSettingsUC(); break;
                    case FnNumbers.GoTo_Admin_Menus: ctrl = new ButtonsMgmtUC.MenusUC(); break;
                    case FnNumbers.GoTo_Admin_SecProfiles: ctrl = new SystemMgmtUC.SecProfilesUC(); break;
                    case FnNumbers.GoTo_Admin_Taxes: ctrl = new SupportMgmtUC.TaxesUC(); break;
                    case FnNumbers.GoTo_Admin_NewInstall: ctrl = new SupportMgmtUC.NewInstallUC(); break;
                    case FnNumbers.GoTo_Admin_WipeOut: ctrl = new SupportMgmtUC.WipeOutUC(); break;
                    case FnNumbers.GoTo_Admin_ApiAuths: ctrl = new SupportMgmtUC.ApiAuthsUC(); break;
                    case FnNumbers.GoTo_Admin_RunSql: ctrl = new SupportMgmtUC.RunSqlUC(); break;
                    // Multisite and Import use the same SyncsUC type but different function
                    // numbers, so each gets its own tab.
                    case FnNumbers.GoTo_Admin_Syncs_Multisite: ctrl = new SupportMgmtUC.SyncsUC(Syncs.SyncRootType.Multisite); break;
                    case FnNumbers.GoTo_Admin_Syncs_Import: ctrl = new SupportMgmtUC.SyncsUC(Syncs.SyncRootType.Import); break;
                    case FnNumbers.GoTo_Admin_OutOrders: ctrl = new SettingsMgmtUC.OutOrdersUC(); break;
                    case FnNumbers.GoTo_Admin_OutPayments: ctrl = new SettingsMgmtUC.OutPaymentsUC(); break;
                    case FnNumbers.GoTo_Admin_ImportFromJson: ctrl = new SupportMgmtUC.ImportFromJsonUC(); break;
                    case FnNumbers.GoTo_Admin_Messages: ctrl = new ReportsMgmtUC.MessagesUC(); break;
                    case FnNumbers.GoTo_Admin_Help: ctrl = new HelpMgmtUC.HelpUC(); break;
                    case FnNumbers.GoTo_Admin_Welcome: ctrl = new HelpMgmtUC.WelcomeUC(); break;
                    // An unknown number leaves ctrl null; ActivateContentPanelByCtrl then reports
                    // the unknown panel type.
                    default: break;
                }

                // The control's own Text becomes the tab title; when ctrl is null the title is
                // null as well.
                return ActivateContentPanelByCtrl(ctrl, ctrl?.Text, fnnr);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return false;
            }
            finally
            {
                CtrlHelper.ResumeLayout(this, true, true);
            }
        }
        /// <summary>
        /// Puts any control into a new tab. Non-BaseUserControl controls are wrapped in a new
        /// docked BaseUserControl. The wrapper must pass HasAccess, then PreActivate, then
        /// Activate. The title gets a number suffix when it already exists, and the new tab is
        /// selected. If any check fails, the wrapper is disposed and false is returned.
        /// </summary>
        public bool ActivateContentPanelByCtrl(Control ctrl, string tpageText, object tpageTag = null)
        {
            try
            {
                if (ctrl == null)
                {
                    SetStatus($"Unable to create new panel - unknown panel type", true);
                    return false;
                }

                // Detaching lets a control that lives elsewhere, such as inside a form handed over
                // by CtrlToTabs, be moved into a tab.
                if (ctrl.Parent != null)
                    ctrl.Parent.Controls.Remove(ctrl);
                var baseCtrl = ctrl as BaseUserControl;
                if (baseCtrl == null)
                {
                    baseCtrl = new BaseUserControl();
                    ctrl.Dock = DockStyle.Fill;
                    baseCtrl.Controls.Add(ctrl);
                }
                // When ctrl was wrapped, the access check is that of the plain BaseUserControl
                // wrapper, not of ctrl itself.
                if (!baseCtrl.HasAccess)
                {
                    SetStatus($"You have no permission to access '{tpageText}' panel", true);
                    baseCtrl.Dispose();
                    return false;
                }

                // Activate runs only if PreActivate returned true; either failure leads to the
                // else branch.
                if (baseCtrl.PreActivate() && baseCtrl.Activate())
                {
                    //Make sure the page text is different... (there are tab pages baste on titles)
                    var tPageCount = tabControl.Pages.Where(tp => tp.Text.StartsWith(tpageText)).Count();
                    // Counts existing titles that start with the text. For example, with "Items"
                    // and "Items 2" open, the count is 2 and the new tab becomes "Items 3". Any
                    // title beginning with "Items" is counted too.
                    if (tPageCount >= 1)
                        tpageText = $"{tpageText} {tPageCount + 1}";
                    // The panel's Text is set after the suffix is added, so it matches the tab
                    // title.
                    baseCtrl.Text = tpageText;

                    //The content panel must be visible & docked from inside
                    baseCtrl.Visible = true;
                    baseCtrl.Dock = DockStyle.Fill;

                    //Now put content panel into main tabcontrol panel and present it
                    var kpage = KryptonHelper.NewKryptonPageNoMinSize(tpageText, tpageTag);
                    // The panel is the first child of the tab, which is where GetCurrentPanel
                    // looks for it.
                    kpage.Controls.Add(baseCtrl);
                    tabControl.Pages.Add(kpage);
                    tabControl.SelectedPage = kpage;

                    return true;
                }
                else
                {
                    SetStatus($"Cannot activate '{tpageText}' panel", true);
                    baseCtrl.Dispose();
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return false;
            }
        }
        /// <summary>
        /// Lets other code open a control as an admin tab. It works only while an AdminUC is the
        /// current main panel. In that case it returns true and closes formToClose whether or not
        /// the tab was created; otherwise it returns false and leaves the form open.
        /// </summary>
        public static bool CtrlToTabs(Control ctrl, string tpageText, object tpageTag = null, System.Windows.Forms.Form formToClose = null)
        {
            try
            {
                if (GuiVars.CurrentMainPanel is AdminUC adminUC)
                {
                    adminUC.ActivateContentPanelByCtrl(ctrl, tpageText, tpageTag);
                    formToClose?.Close();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Returns the first child of the selected tab as a BaseUserControl. It returns null when
        /// no tab is selected, when the tab is empty, or when that child is not a BaseUserControl.
        /// </summary>
        BaseUserControl GetCurrentPanel()
        {
            try
            {
                //MUST BE DONE LIKE THAT: The 'SelectedPage' should be the same as one of the 'Page' objects on the TabControl.Pages collection
                if (tabControl.SelectedPage != null && tabControl.SelectedPage.HasChildren)
                    return tabControl.SelectedPage.Controls[0] as BaseUserControl;
                return null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                return null;
            }
        }

        /// <summary>
        /// Turns the global on-screen keyboard on or off as the button is toggled, and stores the
        /// choice in Counters.CrKeyboardLocalOnAuto, which Activate reads back in terminal mode.
        /// </summary>
        private void cbtnKeyboard_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                KeyHelper.KeyboardGlobalOn = cbtnKeyboard.Checked;
                Counters.CrKeyboardLocalOnAuto = KeyHelper.KeyboardGlobalOn; //Save to DB & cache
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }

        /// <summary>
        /// Checked hides the four navigation menus and unchecked shows them. Disabled menus keep
        /// their current visibility.
        /// </summary>
        private void cbtnHideMenus_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (menuTop.Enabled) menuTop.Visible = !cbtnHideMenus.Checked;
                if (menuBottom.Enabled) menuBottom.Visible = !cbtnHideMenus.Checked;
                if (menuLeft.Enabled) menuLeft.Visible = !cbtnHideMenus.Checked;
                if (menuRight.Enabled) menuRight.Visible = !cbtnHideMenus.Checked;
                // The caption follows the state: "»" while the menus are hidden, "«" while they
                // are shown.
                cbtnHideMenus.Text = cbtnHideMenus.Checked ? navigationOn : navigationOff;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }
    }
}
