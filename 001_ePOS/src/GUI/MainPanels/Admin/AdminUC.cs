using ePOS.GUI.Controls.Menu;
using ePOS.GUI.AdminPanels;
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
using StandardDataDb.Entities.FlexPanels;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using Device_LD = Devices.Type.LineDisplay;

namespace ePOS.GUI.MainPanels.Admin
{
    internal partial class AdminUC : MasterUserControl
    {
        const string navigationOn = "»";
        const string navigationOff = "«";
        #region Func
        /// <summary>
        /// Leaves the back office for the welcome panel. logoutUser = false sets NoLogout and
        /// enableLogoutTimeout = false sets NoTimeout. Neither flag is ever cleared here, so the
        /// welcome panel owns resetting them.
        /// </summary>
        void Func_Exit(bool logoutUser, bool enableLogoutTimeout)
        {
            try
            {
                if (!logoutUser)
                    GuiVars.WelcomeMainPanel.NoLogout = true; //DO NOT RESTORE OUR NO LOGOUT SWITCH HERE !!!
                if (!enableLogoutTimeout)
                    GuiVars.WelcomeMainPanel.NoTimeout = true; //DO NOT RESTORE OUR NO TIMEOUT SWITCH HERE !!!

                CloseTabControlPagesOneByOne();
                GuiVars.FormMain.ActivateMain(GuiVars.WelcomeMainPanel);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }

        /// <summary>
        /// The tab control is disabled while pages are removed, and finally turns it on again even
        /// if a removal throws.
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
                // Walk a snapshot of the pages from last to first. Removing pages from the live
                // collection while stepping forward would shift the indexes and skip every other
                // page. The status counter counts up as i goes down: with 5 pages, i = 4 shows
                // [1/5] and i = 0 shows [5/5].
                for (var i = pages.Count - 1; i >= 0; --i)
                {
                    var page = pages[i];
                    GuiVars.SetActiveStatus($"Closing {page.Text} [{pages.Count - i}/{pages.Count}]...", false);
                    CtrlHelper.PagesRemoveAndDispose(tabControl, page);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                tabControl.Enabled = true;
            }
        }
        #endregion

        public override object CallFunction(object sender, FnNumbers fnnr, string arg1, string arg2, string arg3, bool yesno)
        {
            try
            {
                // Incomplete and IncompleteEnterPrice return before the confirmation box and
                // before the switch, so the caller goes on with its own work. The finally block
                // still runs on this return.
                if (fnnr == FnNumbers.Incomplete || fnnr == FnNumbers.IncompleteEnterPrice)
                    return null; //CONTINUE WITH FUNCTION !!!!!!!!!!!!!!!!!!!!!

                if (yesno)
                    if (MessageBox.Show($"Are you sure you want to use this function?", "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return null;

                switch (fnnr)
                {
                    // The three exit functions map to flags like this: LogoutUser sets no flag,
                    // FunctionExitNoLogout sets NoLogout and NoTimeout, and FunctionExitNoTimeout
                    // sets only NoLogout.
                    case FnNumbers.LogoutUser: Func_Exit(true, true); break;
                    case FnNumbers.FunctionExitNoLogout: Func_Exit(false, false); break;
                    case FnNumbers.FunctionExitNoTimeout: Func_Exit(false, true); break;
                    case FnNumbers.SmsFactory_GetBalance: MainHelper.Func_SmsFactory_GetBalance(); break;
                    case FnNumbers.ShowMiscActionsPopup: MainHelper.Func_Misc(); break;
                    case FnNumbers.FunctionMinimize: MainHelper.Func_MinimizeApp(); break;
                    case FnNumbers.FunctionQuit: MainHelper.Func_ExitApp(); break;
                    case FnNumbers.SwitchDatabase: MainHelper.Func_Switch_Database(arg1, arg2, arg3); break;
                    case FnNumbers.TextAsFunctionNumber: MainHelper.Func_FunctionFromText(arg1, !StrHelper.IsNOE(arg2)); break;
                    case FnNumbers.TraceFilesSend: MainHelper.Func_Trace_SendFiles(true); break;
                    case FnNumbers.TraceFilesMode: MainHelper.Func_Trace_SwitchMode(); break;
                    case FnNumbers.ArticlesMgmt:
                    case FnNumbers.GroupsMgmt:
                    case FnNumbers.RecipesMgmt:
                    case FnNumbers.CustomersMgmt:
                    case FnNumbers.CompaniesMgmt:
                    case FnNumbers.ImagesMgmt:
                    case FnNumbers.ButtonsAdvancedMgmt:
                    case FnNumbers.UsersMgmt:
                    case FnNumbers.UserJobsMgmt:
                    case FnNumbers.CRsMgmt:
                    case FnNumbers.DeleteCodesMgmt:
                    case FnNumbers.DiscountsMgmt:
                    case FnNumbers.GratuitiesMgmt:
                    case FnNumbers.MenusAdvancedMgmt:
                    case FnNumbers.DisplayGroupsMgmt:
                    case FnNumbers.PeriodsMgmt:
                    case FnNumbers.PriceLevelsMgmt:
                    case FnNumbers.KTicketsMgmt:
                    case FnNumbers.OrderStatesMgmt:
                    case FnNumbers.DesksMgmt:
                    case FnNumbers.RestaurantDesignerMgmt:
                    case FnNumbers.RestaurantLabelsMgmt:
                    case FnNumbers.KitchenNotesMgmt:
                    case FnNumbers.ReportSetsMgmt:
                    case FnNumbers.ReceiptsMgmt:
                    case FnNumbers.AuditTrailMgmt:
                    case FnNumbers.UserSessionsMgmt:
                    case FnNumbers.ClockinsMgmt:
                    case FnNumbers.EodsMgmt:
                    case FnNumbers.CashupsMgmt:
                    case FnNumbers.PaymentsMgmt:
                    case FnNumbers.CurrenciesMgmt:
                    case FnNumbers.BanknotesMgmt:
                    case FnNumbers.TerminalSettings:
                    case FnNumbers.DevGroupsMgmt:
                    case FnNumbers.DevProfilesMgmt:
                    case FnNumbers.StoreSettings:
                    case FnNumbers.PermissionsMgmt:
                    case FnNumbers.RevenueCentersMgmt:
                    case FnNumbers.DepartmentsMgmt:
                    case FnNumbers.SupportSettings:
                    case FnNumbers.MenusMgmt:
                    case FnNumbers.SecurityLevelsMgmt:
                    case FnNumbers.TaxesMgmt:
                    case FnNumbers.NewInstallMgmt:
                    case FnNumbers.WipeOutMgmt:
                    case FnNumbers.ApiAuthsMgmt:
                    case FnNumbers.RunSqlMgmt:
                    case FnNumbers.SyncsMgmt:
                    case FnNumbers.PosPcSyncsMgmt:
                    case FnNumbers.OutOrdersMgmt:
                    case FnNumbers.OutPaymentsMgmt:
                    case FnNumbers.ImportFromJsonMgmt:
                    case FnNumbers.MessagesMgmt:
                    case FnNumbers.HelpMgmt:
                    // This list has to match the cases in ActivateContentPanelByFnNumber. A number
                    // listed here but not there gives a null control and the "unknown panel type"
                    // status.
                    case FnNumbers.WelcomeMgmt: ActivateContentPanelByFnNumber(fnnr); break;
                    case FnNumbers.Incomplete: break;
                    // Incomplete never reaches this case, because it returns earlier.
                    default: SetStatus($"'{fnnr}' function not implemented...", true); break;
                }
                return null;
            }
            catch (Exception ex)
            {
                // The number is logged both as an int and by its name, so values with no defined
                // name can still be identified.
                TraceHelper.Ex($"Exception for fnnr {(int)fnnr} ({fnnr}): arg1='{arg1}', arg2='{arg2}', arg3='{arg3}', yesno={yesno}" + Environment.NewLine + ex);
                return null;
            }
            finally
            {
                // Focus goes back to the current tab's panel after every function except
                // IncompleteEnterPrice, including the early return and the exception path.
                if (fnnr != FnNumbers.IncompleteEnterPrice)
                    SetFocus(); //INFO: Lets set the focus to our admin panel, because we do not want to follow the dialog box etc...
            }
        }

        public AdminUC() : base(CtrlModes.Admin)
        {
            // The designer code runs setters that read GuiVars.CurrentMainPanel, so it points at
            // this panel only while InitializeComponent runs and is set back to null straight
            // after it.
            GuiVars.CurrentMainPanel = this; //IMPORTANT, because in InitializeComponent following sets are invoked !
            InitializeComponent();
            Text = "BACK OFFICE";
            Dock = DockStyle.Fill;
            UsePopupStatusForErrors = true;
            EnableEventKeyPress = false;
            EnableEventKeyDown = false;
            EnableEventUserLogin = false;
            EnableEventUserLogout = false;
            EnableFingerprintReader = false;
            GuiVars.CurrentMainPanel = null; //IMPORTANT, because in InitializeComponent following sets are invoked !
        }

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
                // Existing tabs are cleared only when the current main panel shows no popup form.
                // With a popup open, the tabs stay as they are.
                if (GuiVars.CurrentMainPanel?.PopupForm == null)
                    CtrlHelper.PagesClearAndDispose(tabControl);
                // Settings, users, menus and devices are reloaded on every entry, so the pages see
                // changes made from other panels.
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

        public override bool Activate()
        {
            try
            {
                // Every path pairs this with the ResumeLayout in finally, early returns included.
                CtrlHelper.SuspendLayout(this, true, true);

                // An empty tab control always gets the welcome page, so there is at least one tab
                // after activation.
                if (tabControl.Pages.Count == 0)
                {
                    //Lets create the default Admin Panel: Welcome Page
                    ActivateContentPanelByFnNumber(FnNumbers.WelcomeMgmt);
                }

                // The no-logout exit and the automatic on-screen keyboard apply only in terminal
                // mode.
                btnExitNoLogout.Visible = ArgsHelper.IsMode_Terminal;
                KeyHelper.KeyboardGlobalOn = (ArgsHelper.IsMode_Terminal && Counters.CrKeyboardLocalOnAuto);
                // If this changes Checked, cbtnKeyboard_CheckedChanged runs and writes the value
                // back to Counters.CrKeyboardLocalOnAuto.
                cbtnKeyboard.Checked = KeyHelper.KeyboardGlobalOn;
                SetStatus(string.Empty, false);

                //LineDisplay code (if any...)
                Device_LD.PrintReceipt(DbVars.receipt, null);

                //CustomerDisplay code (if any...)
                DeviceManager.MySecondaryDisplay?.DisplayPopupForm(this, FormMain.me.EPOS_LOGO);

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
                CtrlHelper.ResumeLayout(this, true, true);
            }
        }

        public override bool PreDeactivate()
        {
            try
            {
                // Tabs are torn down only when moving to a main panel that shows no popup form.
                if (GuiVars.NewMainPanel != null && GuiVars.NewMainPanel.PopupForm == null)
                {
                    // The ping runs on a worker thread so that leaving the panel does not wait on
                    // it.
                    Task.Run(() => //Force a ping exchange (after we logged out)
                    {
                        FormMain.me.timerPing_Tick(null, null);
                    });

                    CtrlHelper.PagesClearAndDispose(tabControl);
                }

                //Refresh floor tab because user logout...
                if (GuiVars.WelcomeMainPanel?.CurrentFloorsTab is ePOS.GUI.Controls.Restaurant.FloorsTab floorsTab)
                    floorsTab.IsClearAllControlsInNextEventsRun = true;

                // base.PreDeactivate runs only if the helper returns true, because &&
                // short-circuits.
                return MainHelper.PreDeactivate_GoingToWelcomeMainPanel_RAW() && base.PreDeactivate();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
                GuiVars.SetActiveStatus(ex.ToString(), true);
                return false;
            }
        }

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
        bool ActivateContentPanelByFnNumber(FnNumbers fnnr)
        {
            try
            {
                CtrlHelper.SuspendLayout(this, true, true);

                //Iterate the tabs and check if exists...
                foreach (KryptonPage kpage in tabControl.Pages)
                {
                    // An open page is reused only when it has a child control and its Tag holds
                    // the same function number. So each function opens at most one tab through
                    // this path. The designer's empty welcome page has no tag and is never
                    // matched.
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
                    case FnNumbers.ArticlesMgmt: ctrl = new ArticlesMgmtUC.ArticlesUC(); break;
                    case FnNumbers.CustomersMgmt: ctrl = new ArticlesMgmtUC.CustomersUC(); break;
                    case FnNumbers.CompaniesMgmt: ctrl = new ArticlesMgmtUC.CompaniesUC(); break;
                    case FnNumbers.GroupsMgmt: ctrl = new ArticlesMgmtUC.GroupsUC(); break;
                    case FnNumbers.RecipesMgmt: ctrl = new ArticlesMgmtUC.RecipesUC(); break;
                    case FnNumbers.ImagesMgmt: ctrl = new ArticlesMgmtUC.ImagesUC(); break;
                    case FnNumbers.ButtonsAdvancedMgmt: ctrl = new ButtonsMgmtUC.ModifTemplatesUC(); break;
                    case FnNumbers.UsersMgmt: ctrl = new SystemMgmtUC.UsersUC(); break;
                    case FnNumbers.UserJobsMgmt: ctrl = new SystemMgmtUC.UserJobsUC(); break;
                    case FnNumbers.CRsMgmt: ctrl = new SystemMgmtUC.CRsUC(); break;
                    case FnNumbers.DeleteCodesMgmt: ctrl = new SystemMgmtUC.DeleteCodesUC(); break;
                    case FnNumbers.DiscountsMgmt: ctrl = new SystemMgmtUC.DiscountsUC(); break;
                    case FnNumbers.GratuitiesMgmt: ctrl = new SystemMgmtUC.GratuitiesUC(); break;
                    case FnNumbers.MenusAdvancedMgmt: ctrl = new ButtonsMgmtUC.ScreenMenusUC(); break;
                    case FnNumbers.DisplayGroupsMgmt: ctrl = new RestaurantMgmtUC.DisplayGroupsUC(); break;
                    case FnNumbers.PeriodsMgmt: ctrl = new RestaurantMgmtUC.PeriodsUC(); break;
                    case FnNumbers.PriceLevelsMgmt: ctrl = new RestaurantMgmtUC.PriceLevelsUC(); break;
                    case FnNumbers.KTicketsMgmt: ctrl = new RestaurantMgmtUC.KTicketsUC(); break;
                    case FnNumbers.OrderStatesMgmt: ctrl = new SystemMgmtUC.OrderStatesUC(); break;
                    case FnNumbers.DesksMgmt: ctrl = new RestaurantMgmtUC.DesksUC(); break;
                    case FnNumbers.RestaurantDesignerMgmt: ctrl = new RestaurantMgmtUC.RestaurantDesignerUC(); break;
                    case FnNumbers.RestaurantLabelsMgmt: ctrl = new RestaurantMgmtUC.LabelsUC(); break;
                    case FnNumbers.KitchenNotesMgmt: ctrl = new RestaurantMgmtUC.KitchenNotesUC(); break;
                    case FnNumbers.ReportSetsMgmt: ctrl = new ReportsMgmtUC.ReportSetsUC(); break;
                    case FnNumbers.ReceiptsMgmt: ctrl = new ReportsMgmtUC.ReceiptsUC(); break;
                    case FnNumbers.AuditTrailMgmt: ctrl = new ReportsMgmtUC.AuditTrailUC(); break;
                    case FnNumbers.UserSessionsMgmt: ctrl = new ReportsMgmtUC.UserSessionsUC(); break;
                    case FnNumbers.ClockinsMgmt: ctrl = new ReportsMgmtUC.ClockinsUC(true); break;
                    case FnNumbers.EodsMgmt: ctrl = new ReportsMgmtUC.EodsUC(); break;
                    case FnNumbers.CashupsMgmt: ctrl = new ReportsMgmtUC.CashupsUC(); break;
                    case FnNumbers.PaymentsMgmt: ctrl = new PaymentsMgmtUC.PaymentsUC(); break;
                    case FnNumbers.CurrenciesMgmt: ctrl = new PaymentsMgmtUC.CurrenciesUC(); break;
                    case FnNumbers.BanknotesMgmt: ctrl = new PaymentsMgmtUC.BanknotesUC(); break;
                    case FnNumbers.TerminalSettings: ctrl = new SettingsMgmtUC.TerminalSettingsUC(); break;
                    case FnNumbers.DevGroupsMgmt: ctrl = new SettingsMgmtUC.DevGroupsUC(); break;
                    case FnNumbers.DevProfilesMgmt: ctrl = new SettingsMgmtUC.DevProfilesUC(); break;
                    case FnNumbers.StoreSettings: ctrl = new SettingsMgmtUC.StoreSettingsUC(); break;
                    case FnNumbers.PermissionsMgmt: ctrl = new SettingsMgmtUC.PermissionsUC(); break;
                    case FnNumbers.RevenueCentersMgmt: ctrl = new SettingsMgmtUC.RevCentersUC(); break;
                    case FnNumbers.DepartmentsMgmt: ctrl = new SettingsMgmtUC.DepartmentsUC(); break;
                    case FnNumbers.SupportSettings: ctrl = new SupportMgmtUC.SupportSettingsUC(); break;
                    case FnNumbers.MenusMgmt: ctrl = new ButtonsMgmtUC.MenusUC(); break;
                    case FnNumbers.SecurityLevelsMgmt: ctrl = new SystemMgmtUC.SecProfilesUC(); break;
                    case FnNumbers.TaxesMgmt: ctrl = new SupportMgmtUC.TaxesUC(); break;
                    case FnNumbers.NewInstallMgmt: ctrl = new SupportMgmtUC.NewInstallUC(); break;
                    case FnNumbers.WipeOutMgmt: ctrl = new SupportMgmtUC.WipeOutUC(); break;
                    case FnNumbers.ApiAuthsMgmt: ctrl = new SupportMgmtUC.ApiAuthsUC(); break;
                    case FnNumbers.RunSqlMgmt: ctrl = new SupportMgmtUC.RunSqlUC(); break;
                    case FnNumbers.SyncsMgmt: ctrl = new SupportMgmtUC.SyncsUC(Syncs.SyncRootType.None); break;
                    case FnNumbers.PosPcSyncsMgmt: ctrl = new SupportMgmtUC.SyncsUC(Syncs.SyncRootType.POS_PC_50_30); break;
                    case FnNumbers.OutOrdersMgmt: ctrl = new SettingsMgmtUC.OutOrdersUC(); break;
                    case FnNumbers.OutPaymentsMgmt: ctrl = new SettingsMgmtUC.OutPaymentsUC(); break;
                    case FnNumbers.ImportFromJsonMgmt: ctrl = new SupportMgmtUC.ImportFromJsonUC(); break;
                    case FnNumbers.MessagesMgmt: ctrl = new ReportsMgmtUC.MessagesUC(); break;
                    case FnNumbers.HelpMgmt: ctrl = new HelpMgmtUC.HelpUC(); break;
                    case FnNumbers.WelcomeMgmt: ctrl = new HelpMgmtUC.WelcomeUC(); break;
                    default: break;
                }

                // When no case matched, ctrl is null. The null text is passed on, and
                // ActivateContentPanelByCtrl rejects the null control before it uses the text.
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
        public bool ActivateContentPanelByCtrl(Control ctrl, string tpageText, object tpageTag = null)
        {
            try
            {
                if (ctrl == null)
                {
                    SetStatus($"Unable to create new panel - unknown panel type", true);
                    return false;
                }

                // Detach the control from any former parent before it is wrapped or placed on a
                // new page.
                if (ctrl.Parent != null)
                    ctrl.Parent.Controls.Remove(ctrl);
                var baseCtrl = ctrl as BaseUserControl;
                // A plain Control gets a BaseUserControl wrapper so that the access check and the
                // activation steps below can run on it.
                if (baseCtrl == null)
                {
                    baseCtrl = new BaseUserControl();
                    ctrl.Dock = DockStyle.Fill;
                    baseCtrl.Controls.Add(ctrl);
                }
                // When access is refused, the wrapper or control is disposed and no page is added.
                if (!baseCtrl.HasAccess)
                {
                    SetStatus($"You have no permission to access '{tpageText}' panel", true);
                    baseCtrl.Dispose();
                    return false;
                }

                // Activate runs only if PreActivate returned true.
                if (baseCtrl.PreActivate() && baseCtrl.Activate())
                {
                    //Make sure the page text is different... (there are tab pages baste on titles)
                    var tPageCount = tabControl.Pages.Where(tp => tp.Text.StartsWith(tpageText)).Count();
                    if (tPageCount >= 1)
                        tpageText = $"{tpageText} {tPageCount + 1}";
                    baseCtrl.Text = tpageText;

                    //The content panel must be visible & docked from inside
                    baseCtrl.Visible = true;
                    baseCtrl.Dock = DockStyle.Fill;

                    //Now put content panel into main tabcontrol panel and present it
                    var kpage = KryptonHelper.NewKryptonPageNoMinSize(tpageText, tpageTag);
                    kpage.Controls.Add(baseCtrl);
                    tabControl.Pages.Add(kpage);
                    tabControl.SelectedPage = kpage;

                    return true;
                }
                else
                {
                    // When activation fails, the control is disposed and not added, the same as a
                    // refused access.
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
        public static bool CtrlToTabs(Control ctrl, string tpageText, object tpageTag = null, System.Windows.Forms.Form formToClose = null)
        {
            try
            {
                // This only works while the back office is the current main panel. The form is
                // closed and true is returned whatever ActivateContentPanelByCtrl returns.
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

        private void cbtnKeyboard_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                KeyHelper.KeyboardGlobalOn = cbtnKeyboard.Checked;
                // Changing the button saves the choice, so it becomes the default the next time
                // Activate runs.
                Counters.CrKeyboardLocalOnAuto = KeyHelper.KeyboardGlobalOn; //Save to DB & cache
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }

        private void cbtnHideMenus_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // A disabled menu keeps its current visibility. Only enabled menus follow the
                // switch.
                if (menuTop.Enabled) menuTop.Visible = !cbtnHideMenus.Checked;
                if (menuBottom.Enabled) menuBottom.Visible = !cbtnHideMenus.Checked;
                if (menuLeft.Enabled) menuLeft.Visible = !cbtnHideMenus.Checked;
                if (menuRight.Enabled) menuRight.Visible = !cbtnHideMenus.Checked;
                // The button shows » while the menus are hidden and « while they are shown.
                cbtnHideMenus.Text = cbtnHideMenus.Checked ? navigationOn : navigationOff;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }
    }
}
