/*
 * Runs a kitchen display panel: a black full-screen layout of ticket lines, four menu tabs and a
 * password/status strip, with user actions routed through CallFunction and through keyboard and
 * fingerprint input. Activation checks the license and POS number, reloads caches and devices,
 * then loads the KDS variables. Each KDS action (bump, recall, item status change) checks a
 * permission with MainHelper.CheckLevel, calls DbKds, shows only a failed result, and then calls
 * timerRefresh_Tick directly. That refresh reloads the KDS variables and raises OnRefreshTables
 * with the object to select. The inherited IsRecordingData and RecordedData are filled by the key
 * handlers and consumed by StopRecordingData, which turns finished input into a login or a
 * function call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.FlexPanels;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using GUIs;
using GUIs.Common.Kitchen;
using GUIs.Keyboard;
using GUIs.Manager;
using DataDb;
using StandardDataDb;
using Devices;
using Devices.Type;
using GUIs.Common.All;
using GUIs.Common.Login;
using System.Media;
using GUIs.Common;
using static GUIs.Common.Kitchen.TicketLines;
using System.Linq;


namespace ePOS.GUI.MainPanels.Kitchen
{
    /// <summary>
    /// Main panel for KDS mode; the class is not partial, so timerRefresh, timerLogout,
    /// IsRecordingData, RecordedData, CurrentTicketLines and CurrentPasswordInput are all inherited
    /// from MasterUserControl.
    /// </summary>
    internal class KdsUC : MasterUserControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Root container; it holds every other control and is the only child added to this
        /// control.
        /// </summary>
        private Krypton.Toolkit.KryptonPanel wholePanel;
        private GUIs.Common.Kitchen.TicketLines ticketLines1;
        /// <summary>
        /// Holds statusLabel1 and passwordInput1, so the status text and the PIN box are laid out
        /// together.
        /// </summary>
        private System.Windows.Forms.Panel panelPassStatus;
        private GUIs.Common.All.StatusLabel statusLabel1;
        private GUIs.Common.Login.PasswordInput passwordInput1;
        /// <summary>
        /// The four tabs are configured alike and differ in MenuType: menuTab1 NavigationLeft,
        /// menuTab3 ItemsTop, menuTab4 ItemsBottom and clientMenuTab7 ItemsRight; only menuTab1 and
        /// clientMenuTab7 grow by column width 90, and the other two grow by row height 60.
        /// </summary>
        private ePOS.GUI.Controls.Menu.MenuTab menuTab4;
        private ePOS.GUI.Controls.Menu.MenuTab menuTab3;
        private ePOS.GUI.Controls.Menu.MenuTab clientMenuTab7;
        private ePOS.GUI.Controls.Menu.MenuTab menuTab1;

        /// <summary>
        /// Both timers are created disabled. In this file the refresh timer is started only in the
        /// finally of timerRefresh_Tick, so polling begins once that method has first been called.
        /// The logout timer starts only through StartLogoutTimer after a function call.
        /// </summary>
        public KdsUC() : base(CtrlModes.KDS)
        {
            // Set as the current main panel only while the designer controls are built, then
            // cleared; SetFocus acts only when this panel is current.
            GuiVars.CurrentMainPanel = this;

            // Calls this class's InitializeComponent, which hides the base one with new, so only
            // the controls declared here are built by this call.
            InitializeComponent();
            Text = @"KDS";
            Dock = DockStyle.Fill;

            // These flags pair with the overrides below: key press and key down events feed
            // KeyPressHandling and KeyDownHandling, and the fingerprint reader feeds
            // FingerprintCaptured, while base user login/logout events stay off.
            base.UsePopupStatusForErrors = true;
            EnableEventKeyPress = true;
            EnableEventKeyDown = true;
            EnableEventUserLogin = false;
            EnableEventUserLogout = false;
            EnableFingerprintReader = true;

            // Refresh every 3 s; timerRefresh_Tick restarts it itself, so ticks never overlap
            // while a refresh runs.
            timerRefresh = new Timer { Interval = 3000, Enabled = false };
            timerRefresh.Tick += timerRefresh_Tick;

            // After 15 s without a function call a logged-in user is logged out.
            timerLogout = new Timer { Interval = 15000, Enabled = false };
            timerLogout.Tick += timerLogout_Tick;

            GuiVars.CurrentMainPanel = null;
        }

        /// <summary>
        /// Builds the control tree: child controls are added to wholePanel, which is then added to
        /// this control. Bounds, docking and images come from the resource file through
        /// ApplyResources. Layout stays suspended until every child is in place and is resumed in
        /// the finally-free tail, inner containers first.
        /// </summary>
        new private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KdsUC));
            this.wholePanel = new Krypton.Toolkit.KryptonPanel();
            this.ticketLines1 = new GUIs.Common.Kitchen.TicketLines();
            this.menuTab1 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.menuTab4 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.menuTab3 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.clientMenuTab7 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.panelPassStatus = new System.Windows.Forms.Panel();
            this.statusLabel1 = new GUIs.Common.All.StatusLabel();
            this.passwordInput1 = new GUIs.Common.Login.PasswordInput();
            ((System.ComponentModel.ISupportInitialize)(this.wholePanel)).BeginInit();
            this.wholePanel.SuspendLayout();
            this.panelPassStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // wholePanel
            // 
            this.wholePanel.Controls.Add(this.ticketLines1);
            this.wholePanel.Controls.Add(this.panelPassStatus);
            this.wholePanel.Controls.Add(this.menuTab1);
            this.wholePanel.Controls.Add(this.clientMenuTab7);
            this.wholePanel.Controls.Add(this.menuTab3);
            this.wholePanel.Controls.Add(this.menuTab4);
            resources.ApplyResources(this.wholePanel, "wholePanel");
            this.wholePanel.Name = "wholePanel";
            this.wholePanel.StateCommon.Color1 = System.Drawing.Color.Black;
            // 
            // ticketLines1
            // 
            this.ticketLines1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.ticketLines1, "ticketLines1");
            this.ticketLines1.Name = "ticketLines1";
            // 
            // menuTab1
            // 
            this.menuTab1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.menuTab1, "menuTab1");
            this.menuTab1.EditMode = false;
            this.menuTab1.EditModeMultiselect = false;
            this.menuTab1.EnableButtonEditMode = false;
            this.menuTab1.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationLeft;
            this.menuTab1.Name = "menuTab1";
            this.menuTab1.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.menuTab1.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.menuTab1.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.menuTab1.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.menuTab1.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.menuTab1.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.menuTab1.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.menuTab1.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.menuTab1.TabCheckButtonSelectedBorderWidth = -1;
            this.menuTab1.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.menuTab1.TabColumnGrowWidth = 90;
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
            this.menuTab1.TabRowGrowHeight = null;
            this.menuTab1.TabStop = false;
            // 
            // menuTab4
            // 
            this.menuTab4.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.menuTab4, "menuTab4");
            this.menuTab4.EditMode = false;
            this.menuTab4.EditModeMultiselect = false;
            this.menuTab4.EnableButtonEditMode = false;
            this.menuTab4.MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsBottom;
            this.menuTab4.Name = "menuTab4";
            this.menuTab4.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.menuTab4.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.menuTab4.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.menuTab4.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.menuTab4.TabCellPadding = new System.Windows.Forms.Padding(0);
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
            // menuTab3
            // 
            this.menuTab3.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.menuTab3, "menuTab3");
            this.menuTab3.EditMode = false;
            this.menuTab3.EditModeMultiselect = false;
            this.menuTab3.EnableButtonEditMode = false;
            this.menuTab3.MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsTop;
            this.menuTab3.Name = "menuTab3";
            this.menuTab3.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.menuTab3.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.menuTab3.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.menuTab3.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.menuTab3.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.menuTab3.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.menuTab3.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.menuTab3.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.menuTab3.TabCheckButtonSelectedBorderWidth = -1;
            this.menuTab3.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.menuTab3.TabColumnGrowWidth = null;
            this.menuTab3.TabHideBarWhenOnePage = true;
            this.menuTab3.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.menuTab3.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.menuTab3.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.menuTab3.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.menuTab3.TabNavigatorMode = Krypton.Navigator.NavigatorMode.Panel;
            this.menuTab3.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab3.TabNextButtonImage")));
            this.menuTab3.TabPageBgColor = System.Drawing.Color.Black;
            this.menuTab3.TabPanelBgColor = System.Drawing.Color.Black;
            this.menuTab3.TabPanelPrevNextVisible = false;
            this.menuTab3.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab3.TabPrevButtonImage")));
            this.menuTab3.TabRowGrowHeight = 60;
            this.menuTab3.TabStop = false;
            // 
            // clientMenuTab7
            // 
            this.clientMenuTab7.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.clientMenuTab7, "clientMenuTab7");
            this.clientMenuTab7.EditMode = false;
            this.clientMenuTab7.EditModeMultiselect = false;
            this.clientMenuTab7.EnableButtonEditMode = false;
            this.clientMenuTab7.MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsRight;
            this.clientMenuTab7.Name = "clientMenuTab7";
            this.clientMenuTab7.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.clientMenuTab7.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.clientMenuTab7.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.clientMenuTab7.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.clientMenuTab7.TabCellPadding = new System.Windows.Forms.Padding(0);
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
            // panelPassStatus
            // 
            this.panelPassStatus.Controls.Add(this.statusLabel1);
            this.panelPassStatus.Controls.Add(this.passwordInput1);
            resources.ApplyResources(this.panelPassStatus, "panelPassStatus");
            this.panelPassStatus.Name = "panelPassStatus";
            // 
            // statusLabel1
            // 
            this.statusLabel1.BackColor = System.Drawing.Color.Black;
            this.statusLabel1.ColorFailure = System.Drawing.Color.Red;
            this.statusLabel1.ColorSuccess = System.Drawing.Color.Green;
            resources.ApplyResources(this.statusLabel1, "statusLabel1");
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
            // KdsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.wholePanel);
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.Name = "KdsUC";
            ((System.ComponentModel.ISupportInitialize)(this.wholePanel)).EndInit();
            this.wholePanel.ResumeLayout(false);
            this.panelPassStatus.ResumeLayout(false);
            this.panelPassStatus.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Only the designer container is disposed here; child controls in Controls are disposed by
        /// the Control base implementation through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns false to block activation. Any exception is traced, shown as the active status
        /// and also blocks it, so a panel with failed setup never becomes active.
        /// </summary>
        public override bool PreActivate()
        {
            try
            {
                // A failed license check or a missing POS number blocks activation; an unopenable
                // fingerprint reader only shows a status and activation continues.
                if (RRHelper.IsNotOk(DbVars.CR_LicenseValidationRR))
                {
                    // The license result's own text is shown as the reason for refusing.
                    GuiVars.SetActiveStatus(DbVars.CR_LicenseValidationRR.Text, true);
                    return false;
                }

                if (!DbVars.CRNR.HasValue)
                {
                    GuiVars.SetActiveStatus("POS number must be set!", true);
                    return false;
                }

                // A reader that is present but fails to open only sets a status; a missing reader
                // (null) is skipped without any message.
                if (DeviceManager.MyFingerprintReader != null && !DeviceManager.MyFingerprintReader.Open())
                {
                    GuiVars.SetActiveStatus("Cannot open fingerprint reader", true);
                }

                // Caches and devices are reloaded before base activation so the panel starts with
                // current settings, users and menus.
                AppSetts.ReloadCache(null, AppSetts.PreCachedListVid, true);
                PriceLevels.ReloadCache(null, PriceLevels.PreCachedListVid, true);
                Users.ReloadCache(null, Users.PreCachedListVid, true);
                Menus.ReloadCache(null, Menus.PreCachedListVid, true);
                DeviceManager.ReloadDevices(null, false, DeviceManager.LastDevRemoteVid);

                return base.PreActivate();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
                GuiVars.SetActiveStatus(ex.ToString(), true);
                return false;
            }
        }

        /// <summary>
        /// Layout of the panel and its children stays suspended for the whole activation and is
        /// resumed in finally, even when an exception makes it return false.
        /// </summary>
        public override bool Activate()
        {
            try
            {
                CtrlHelper.SuspendLayout(this, true, true);

                // The global keyboard is turned on only in terminal mode with automatic local
                // keyboard enabled.
                KeyHelper.KeyboardGlobalOn = ArgsHelper.IsMode_Terminal && Counters.CrKeyboardLocalOnAuto;

                ZeroFunc(false, false);
                SetStatus(string.Empty);

                // The customer-facing line display and the secondary display are refreshed on
                // activation; the null-conditional skips the secondary display when none is
                // configured.
                LineDisplay.PrintReceipt(DbVars.receipt, null);
                DeviceManager.MySecondaryDisplay?.DisplayPopupForm(this, FormMain.me.EPOS_LOGO);
                // Loads KDS variables before the first refresh; timerRefresh_Tick reloads them
                // again on every tick.
                DbVars.ReloadKDSVars(null);

                // The activate event is raised before base activation, while layout is still
                // suspended.
                OnActivate(this, new EventArgs());
                return base.Activate();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
                return false;
            }
            finally
            {
                CtrlHelper.ResumeLayout(this, true, true);
            }
        }

        /// <summary>
        /// Mirrors Activate: the deactivate event comes before base deactivation, an exception
        /// returns false, and layout is resumed in finally.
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
                TraceHelper.Ex(ex, typeof(KdsUC));
                return false;
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Exceptions are traced only, so a focus failure never interrupts the caller, which is
        /// usually the finally of CallFunction.
        /// </summary>
        public override void SetFocus()
        {
            try
            {
                // Focus is not moved during app start-up or shutdown, or when another panel is
                // current.
                if (!DbVars.IsStartingAppInProgress && !DbVars.IsClosingAppInProgress && GuiVars.CurrentMainPanel == this)
                {
                    if (CurrentPasswordInput != null)
                    {
                        // The panel is focused first, so that setting ActiveControl then moves
                        // keyboard input into the password box inside it.
                        Focus();
                        ActiveControl = CurrentPasswordInput;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        /// <summary>
        /// Reached through the Login_Popup function; errors are traced and nothing is shown to the
        /// user.
        /// </summary>
        private void Func_LoginPopup()
        {
            try
            {
                FormMain.LoginPopup();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        /// <summary>
        /// Logs in either by password or by user identity. Fingerprint captures arrive with a null
        /// password and the user id in strUserId. Completed keyboard or scanner input arrives with
        /// the data as password and no id. Example: the Login function with arg1 "" and arg2 ""
        /// finds strPassword empty, reads the password box, and logs in with its text.
        /// </summary>
        private void Func_Login(string strPassword, string strUserId)
        {
            try
            {
                // Shown at once and replaced below by the login result text.
                SetStatus("Authentication in progress...");

                Guid? tmpGuid = null;
                DbLogin.LoginPosResult rr;

                // With no user id, the password comes from the argument or, if that is empty, from
                // the password box.
                if (string.IsNullOrEmpty(strUserId))
                {
                    if (string.IsNullOrEmpty(strPassword) && CurrentPasswordInput != null)
                        strPassword = CurrentPasswordInput.Text;
                }
                else
                {
                    // A user id that parses as a Guid logs in by identity only and the password is
                    // dropped; an id that fails to parse falls back to password login with
                    // whatever password was passed.
                    if (Guid.TryParse(strUserId, out Guid userGuid))
                    {
                        tmpGuid = userGuid;
                        strPassword = null;
                    }
                }

                // Any current session is closed before the new login, so a failed login leaves
                // nobody logged in.
                DbLogin.Logout(null, null);
                // The login is made against this register and the current session; tmpGuid is
                // non-null only for a parsed user id.
                rr = DbLogin.Login(strPassword, tmpGuid, DbVars.cashregister, DbVars.session);

                // The password box is cleared whatever the login result, so a PIN never remains on
                // screen.
                SetPassword(string.Empty);
                // The result text is shown in the failure colour when the result is not OK.
                SetStatus(RRHelper.GetText(rr), RRHelper.IsNotOk(rr));
                // The session returned as busy, if any, is handed on to decide whether it can be
                // ended.
                MainHelper.CanSessionBeTerminated_RAW(rr?.BusySession);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        /// <summary>
        /// Used by the Logout function and by the auto-logout timer; the status is cleared before
        /// logging out.
        /// </summary>
        private void Func_Logout()
        {
            try
            {
                SetStatus(string.Empty);

                DbLogin.Logout(null, null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        #region ABSTRACT METHODS IMPLEMENTATION ===================================================
        /// <summary>
        /// Central dispatch for function numbers coming from menu buttons, fingerprint logins and
        /// function text. The meaning of the arguments depends on fnnr: for Login, arg1 is the
        /// password and arg2 the user id; for Switch_Database, arg1 to arg3 are server, database
        /// and profile. Every path returns null.
        /// </summary>
        public override object CallFunction(object sender, FnNumbers fnnr, string arg1, string arg2, string arg3, bool yesno)
        {
            try
            {
                // The logout timer is stopped while a function runs and restarted in finally only
                // if this panel is still the main one, so a function that navigates away leaves no
                // pending auto-logout here.
                StopLogoutTimer();

                // Nr01 and NotSet return before the confirmation prompt; Nr01 also skips the
                // refocus in finally.
                if (fnnr == FnNumbers.NotSet || fnnr == FnNumbers.NotSetNonFocus)
                    return null;

                // When yesno is set, anything other than an explicit Yes cancels the function.
                if (yesno && MessageBox.Show("Are you sure you want to use this function?", "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return null;

                // Numbers without a case fall to default and show a "not implemented" status in
                // the failure colour instead of throwing.
                switch (fnnr)
                {
                    //LOGIN
                    case FnNumbers.Login_Popup:
                        Func_LoginPopup();
                        break;
                    // Fingerprint login uses this case with arg2 set to the user id.
                    case FnNumbers.Login:
                        Func_Login(arg1, arg2);
                        break;
                    case FnNumbers.Logout:
                        Func_Logout();
                        break;

                    //TIME RELATED
                    case FnNumbers.Clock_In:
                        MainHelper.Func_Clock_In(null, false);
                        break;
                    case FnNumbers.Clock_Out:
                        MainHelper.Func_Clock_Out(null);
                        break;
                    case FnNumbers.Clock_Break_Start:
                        MainHelper.Func_Clock_Break_Start(null);
                        break;
                    case FnNumbers.Clock_Break_End:
                        MainHelper.Func_Clock_Break_End(null, false);
                        break;


                    //APP
                    case FnNumbers.Employess_Popup:
                        MainHelper.Func_Empl();
                        break;

                    //TICKET LINES
                    case FnNumbers.Basket_Up:
                        MainHelper.Func_TicketLines_BasketMoveUp(this);
                        break;
                    case FnNumbers.Basket_Down:
                        MainHelper.Func_TicketLines_BasketMoveDown(this);
                        break;
                    case FnNumbers.Basket_Up_End:
                        MainHelper.Func_TicketLines_BasketMoveUpEnd(this);
                        break;
                    case FnNumbers.Basket_Down_End:
                        MainHelper.Func_TicketLines_BasketMoveDownEnd(this);
                        break;
                    case FnNumbers.Basket_Select_All:
                        MainHelper.Func_TicketLines_Basket_Select_All(this);
                        break;
                    case FnNumbers.Basket_Select_None:
                        MainHelper.Func_TicketLines_Basket_Select_None(this);
                        break;

                    //KDS
                    case FnNumbers.KDS_Bump_Ticket:
                        Func_KDS_Bump_Ticket();
                        break;
                    case FnNumbers.KDS_Recall_Tickets:
                        Func_KDS_Recall_Tickets();
                        break;
                    case FnNumbers.KDS_Recall_Last_Ticket:
                        Func_KDS_Recall_Last_Ticket();
                        break;
                    case FnNumbers.KDS_SetItem_Cooking:
                        Func_KDS_SetItem_Cooking();
                        break;
                    case FnNumbers.KDS_SetItem_Prepared:
                        Func_KDS_SetItem_Prepared();
                        break;
                    case FnNumbers.KDS_SetItem_RecallToCooking:
                        Func_KDS_SetItem_RecallToCooking();
                        break;
                    case FnNumbers.KDS_SetItem_RecallToSent:
                        Func_KKDS_SetItem_RecallToSent();
                        break;
                    case FnNumbers.KDS_Settings:
                        Func_Bump_Settings();
                        break;
                    // Order_Popup expects the clicked FunctionButton as sender; Func_Seat_Popup
                    // reads its Tag.
                    case FnNumbers.Order_Popup:
                        Func_Seat_Popup(sender);
                        break;
                    case FnNumbers.Flag_Bump_ShowAllTickets:
                        MainHelper.Func_Flag_Bump_ShowAllTickets(this);
                        break;
                    case FnNumbers.Flag_Bump_ShowAllTicketItems:
                        MainHelper.Func_Flag_Bump_ShowAllTicketItems(this);
                        break;


                    //MISC FUNCTIONS
                    case FnNumbers.Miscellaneous_Popup:
                        MainHelper.Func_Misc();
                        break;
                    case FnNumbers.GoTo_Admin:
                        MainHelper.Func_GoTo_Admin(false);
                        break;
                    case FnNumbers.GoTo_Restaurant:
                        MainHelper.Func_GoTo_Restaurant();
                        break;
                    case FnNumbers.Exit_Application:
                        MainHelper.Func_ExitApp();
                        break;
                    case FnNumbers.Minimize_Application:
                        MainHelper.Func_MinimizeApp();
                        break;

                    case FnNumbers.Switch_Database:
                        MainHelper.Func_Switch_Database(arg1, arg2, arg3); // server, db, profile
                        break;
                    case FnNumbers.Function_FromText:
                        MainHelper.Func_FunctionFromText(arg1, !StrHelper.IsNOE(arg2)); // force "%" check?
                        break;

                    case FnNumbers.Trace_SendFiles:
                        MainHelper.Func_Trace_SendFiles(true);
                        break;

                    case FnNumbers.Trace_SwitchMode:
                        MainHelper.Func_Trace_SwitchMode();
                        break;

                    case FnNumbers.NotSet:
                        break;
                    default:
                        SetStatus(string.Format("'{0}' function not implemented...", fnnr), true);
                        break;
                }

                return null;
            }
            catch (Exception ex)
            {
                // The function number and all arguments are logged with the exception; the caller
                // always receives null, even on failure.
                TraceHelper.Ex(string.Format("Exception for fnnr {0} ({1}): arg1='{2}', arg2='{3}', arg3='{4}', yesno={5}", (int)fnnr, fnnr, arg1, arg2, arg3, yesno) + Environment.NewLine + ex, typeof(KdsUC));
                return null;
            }
            finally
            {
                if (GuiVars.CurrentMainPanel == this)
                    StartLogoutTimer();

                // Refocusing returns keyboard input to the password box after every function
                // except Nr01.
                if (fnnr != FnNumbers.NotSetNonFocus)
                    SetFocus();
            }
        }

        #region CUSTOM KDS FUNCTIONS
        /// <summary>
        /// Reached through the KDS_Bump_Ticket function and F1. When no ticket line is selected, a
        /// status is shown and nothing is sent to the database.
        /// </summary>
        private void Func_KDS_Bump_Ticket()
        {
            try
            {
                // Bumping needs a selected ticket line whose Tag is a ticket; a line without one
                // is ignored silently.
                TicketLine tl = CurrentTicketLines?.CurrentTicketLine;
                if (tl == null)
                {
                    SetStatus("Ticket is not selected", true);
                    return;
                }

                KTickets ticket = tl.Tag as KTickets;
                if (ticket == null)
                    return;

                // Permission is checked before the database call; userApproval carries any
                // authorizing user into the bump.
                if (!MainHelper.CheckLevel("secpro_kds_bump_ticket", $"Bump Ticket #{ticket.Number}", out var userApproval, true, true, true))
                    return;

                RR rr;

                // normal mode
                {
                    rr = DbKds.BumpTicket(null, ticket, DbVars.cashregister, DbVars.user, userApproval);
                }

                // A successful bump shows nothing; only a failed result replaces the status.
                if (RRHelper.IsNotOk(rr))
                    SetStatus(rr);

                // An immediate refresh runs after the bump even if it failed, so the screen
                // matches the database.
                timerRefresh_Tick(this, null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        /// <summary>
        /// Reached through KDS_Recall_Tickets and F2. Unlike bump, it does not need a selected
        /// line, because the ticket is chosen in the picker.
        /// </summary>
        private void Func_KDS_Recall_Tickets()
        {
            try
            {
                // Only bumped tickets are offered for recall; closing the picker without a choice
                // does nothing.
                KTickets ticket = ePOS.GUI.AdminPanels.EntityPopup<KTickets>.Popup(null, new ePOS.GUI.AdminPanels.RestaurantMgmtUC.KTicketsUC { searchBumpedOnly = true }, null, false, false, true, false, true, false, false, null, true, null, true, false) as KTickets;
                if (ticket == null)
                    return;

                if (!MainHelper.CheckLevel("secpro_kds_recall_ticket", $"Recall Ticket #{ticket.Number}", out var userApproval, true, true, true))
                    return;

                // The picked ticket is recalled for this register and user, with any approving
                // user from CheckLevel.
                RR rr = DbKds.RecallTicket(null, ticket, DbVars.cashregister, DbVars.user, userApproval);
                if (RRHelper.IsNotOk(rr))
                    SetStatus(rr);

                // The recalled ticket, taken from the result tag, is passed as the refresh sender
                // so the refresh can select it; it is null if the recall failed.
                KTickets recalledTicket = RRHelper.GetTag(rr) as KTickets;
                timerRefresh_Tick(recalledTicket, null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        /// <summary>
        /// Reached through KDS_Recall_Last_Ticket and F3; no ticket selection is needed, and the
        /// permission key is the same one used for recalling a chosen ticket.
        /// </summary>
        private void Func_KDS_Recall_Last_Ticket()
        {
            try
            {
                if (!MainHelper.CheckLevel("secpro_kds_recall_ticket", $"Recall Last Ticket for KDS #{DbVars.CRNR}", out var userApproval, true, true, true))
                    return;

                // The cash register is passed twice, so the last ticket is looked up for this same
                // station.
                RR rr = DbKds.RecallLastTicket(null, DbVars.cashregister, DbVars.cashregister, DbVars.user, userApproval);
                if (RRHelper.IsNotOk(rr))
                    SetStatus(rr);

                // The ticket in the result tag becomes the selection target for the refresh; it is
                // null when the result carries no ticket.
                KTickets ticket = RRHelper.GetTag(rr) as KTickets;
                timerRefresh_Tick(ticket, null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        /// <summary>
        /// The four SetItem wrappers map onto Func_KDS_SetItem_RAW: Cooking and Prepared as forward
        /// steps, and Cooking and Sent as recalls. Each one traces its own exceptions, because the
        /// RAW method has no try/catch.
        /// </summary>
        private void Func_KDS_SetItem_Cooking()
        {
            try
            {
                Func_KDS_SetItem_RAW(KRItems.KRItemStatus.Cooking, false);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        private void Func_KDS_SetItem_Prepared()
        {
            try
            {
                Func_KDS_SetItem_RAW(KRItems.KRItemStatus.Prepared, false);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        private void Func_KDS_SetItem_RecallToCooking()
        {
            try
            {
                Func_KDS_SetItem_RAW(KRItems.KRItemStatus.Cooking, true);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        /// <summary>
        /// Reached through KDS_SetItem_RecallToSent; it recalls the selected items back to Sent.
        /// </summary>
        private void Func_KKDS_SetItem_RecallToSent()
        {
            try
            {
                Func_KDS_SetItem_RAW(KRItems.KRItemStatus.Sent, true);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        /// <summary>
        /// Checks run in order (selected line, non-empty item selection in its basket, ticket tag,
        /// permission), and each failure stops before DbKds.SetItems. Example: selected items with
        /// display weights 30, 10 and 20 are sent as 10, 20, 30. Exceptions propagate to the
        /// calling wrapper.
        /// </summary>
        private void Func_KDS_SetItem_RAW(KRItems.KRItemStatus setStatus, bool isRecall)
        {
            if (CurrentTicketLines == null || CurrentTicketLines.CurrentTicketLine == null)
            {
                SetStatus("Ticket is not selected", true);
                return;
            }

            // Selected items are sent in display-weight order, not selection order.
            List<KRItems> items = CurrentTicketLines.CurrentTicketLine.BasketCtrl.CurrentKRItems.OrderBy(i => i.displayweight).ToList();
            // An empty selection stops here with a status, before any permission prompt.
            if (LinqHelper.IsNOE(items))
            {
                SetStatus("No items selected", true);
                return;
            }

            // A line without a ticket in its Tag is ignored silently, as in bump.
            KTickets ticket = CurrentTicketLines.CurrentTicketLine.Tag as KTickets;
            if (ticket == null)
                return;

            if (!MainHelper.CheckLevel(
                isRecall ? "secpro_kds_recall_item" : "secpro_kds_cooking_item",
                isRecall ? $"Recall Ticket #{ticket.Number} Items to {setStatus}" : $"Change Ticket #{ticket.Number} Items status to {setStatus}",
                out var userApproval, true, true, true))
                return;

            // isRecall selects both the permission key and the recall behaviour; the same target
            // status can mean a forward step or a recall.
            RR rr = DbKds.SetItems(null, ticket, items, setStatus, isRecall, DbVars.cashregister, DbVars.user, userApproval);
            
            // Only a failed result is shown; success leaves the status as it was.
            if (RRHelper.IsNotOk(rr))
                SetStatus(rr);

            // Passes this panel as the refresh sender, as bump does, rather than a particular
            // ticket.
            timerRefresh_Tick(this, null);
        }

        /// <summary>
        /// Reached through KDS_Settings. The settings form is shown modally over the main form and
        /// disposed afterwards; changed settings reach this panel when the next refresh reloads the
        /// KDS variables.
        /// </summary>
        private void Func_Bump_Settings()
        {
            try
            {
                GUIsHelper.ShowDialogFormMainAndDispose(new GUI.Forms.KdsSettingsForm(), this);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        /// <summary>
        /// Reached through Order_Popup with the clicked button as sender; it makes that button's
        /// ticket line the active one.
        /// </summary>
        private void Func_Seat_Popup(object sender)
        {
            try
            {
                // The seat button's Tag must hold a ticket line; any other sender is ignored.
                FunctionButton btn = sender as FunctionButton;
                if (btn == null)
                    return;
                TicketLine tl = btn.Tag as TicketLine;
                if (tl == null)
                    return;
                CurrentTicketLines?.ActivateTicketLine(tl);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }
        #endregion

        /// <summary>
        /// Runs on the 3 s timer and is called directly by KDS functions and F5. Because the timer
        /// is stopped and started again, a direct call also restarts the full interval, so a manual
        /// refresh is not followed at once by a timed one.
        /// </summary>
        public override void timerRefresh_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer is stopped during the refresh and always restarted in finally, even
                // when disconnected or on error, so polling resumes once the connection returns.
                timerRefresh.Stop();

                // When disconnected, nothing is reloaded, but finally still restarts the timer, so
                // polling continues until the connection is back.
                if (!DbVars.CurrentCfgIsConnected)
                    return;

                DbVars.ReloadKDSVars(null);
                // The sender becomes the object to select after refresh: a recalled ticket, or
                // this panel when no particular ticket is wanted.
                OnRefreshTables(this, new RefreshTables_Args { selectedObject = sender });
            }
            catch (Exception ex)
            {
                // Unlike most handlers here, a refresh error is shown in the status as well as
                // traced.
                SetStatus(ex);
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
            finally
            {
                timerRefresh.Start();
            }
        }

        /// <summary>
        /// Fires 15 s after the last function call restarted the timer, and logs out through the
        /// same path as the Logout function.
        /// </summary>
        protected override void timerLogout_Tick(object sender, EventArgs e)
        {
            try
            {
                StopLogoutTimer();

                // The logout timer is stopped first, so it fires at most once per start; when
                // nobody is logged in it simply stays off.
                if (!DbVars.IsLoggedIn)
                    return;

                Func_Logout();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        /// <summary>
        /// A matched user is logged in through CallFunction with the id as arg2 and yesno false, so
        /// no confirmation is asked, and the logout timer restart and refocus in its finally apply.
        /// </summary>
        public override void FingerprintCaptured(object sender, Devices.Type.FingerprintReader.FingerprintEntity_Args e)
        {
            try
            {
                if (e == null)
                    return;

                // The reader event may come from another thread, so status updates and login are
                // marshalled to the UI thread.
                if (e.isError)
                    CtrlHelper.BeginInvoke(this, () => { SetStatus("Fingerprint reader: scanning error...", true); });
                else
                {
                    // The first Users entry attached to the capture is taken; none means the
                    // finger matched no user.
                    Users user = e.GetFirst<Users>();
                    if (user == null)
                        CtrlHelper.BeginInvoke(this, () => { SetStatus("Fingerprint reader: user not found...", true); });
                    else
                        CtrlHelper.BeginInvoke(this, () => { CallFunction(null, FnNumbers.Login, null, user.id.ToString(), null, false); });
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
            }
        }

        /// <summary>
        /// Works together with KeyDownHandling: keys detected there as prefix/suffix are suppressed
        /// and never reach here, and this method catches prefix/suffix characters that arrive only
        /// as key presses.
        /// </summary>
        protected override void KeyPressHandling(object sender, KeyPressEventArgs e)
        {
            try
            {
                // A prefix/suffix character toggles recording: the first starts it, the next one
                // ends it and submits what was collected. Recorded characters are swallowed so
                // they don't reach the focused input.
                if (KeyHelper.IsPrefixSuffix_KeyPress(e))
                {
                    if (!IsRecordingData)
                        IsRecordingData = true;
                    else
                        StopRecordingData(null);

                    e.Handled = true;
                }
                else if (IsRecordingData)
                {
                    // Only characters arriving while recording are kept; ordinary typing passes
                    // through untouched.
                    RecordedData += e.KeyChar;
                    // Example: a scanner sends prefix, '1', '2', '3', suffix. RecordedData becomes
                    // "123", and the suffix calls StopRecordingData(null), which submits "123" as
                    // a login password.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // On any failure the capture state is reset so a broken scan does not merge with
                // the next one.
                TraceHelper.Ex(ex, typeof(KdsUC));
                IsRecordingData = false;
                RecordedData = string.Empty;
            }
        }

        /// <summary>
        /// Runs before the key press for the same key; setting SuppressKeyPress stops the matching
        /// KeyPress event, so a handled key is not recorded twice.
        /// </summary>
        protected override void KeyDownHandling(object sender, KeyEventArgs e)
        {
            try
            {
                // Shortcuts are checked before scanner prefix/suffix keys, so a key claimed as a
                // shortcut can never start or stop a scan capture.
                if (HandleKeyboardShortcut(e))
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                else if (KeyHelper.IsPrefixSuffix_KeyDown(e))
                {
                    // Enter (10 or 13) never starts recording; it, or a second prefix/suffix key
                    // while recording, ends the capture and submits it.
                    if (e.KeyValue != 10 && e.KeyValue != 13 && !IsRecordingData)
                        IsRecordingData = true;
                    else
                        StopRecordingData(e);

                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
                IsRecordingData = false;
                RecordedData = string.Empty;
            }
        }

        /// <summary>
        /// Fixed key map: F1 bump, F2 recall picker, F3 recall last, F5 refresh, F11 and F12 switch
        /// panels, and the arrow and page keys move the selection. These call the methods directly
        /// and bypass CallFunction, so they neither stop nor restart the logout timer and do not
        /// refocus; permission checks inside the KDS methods still apply.
        /// </summary>
        private bool HandleKeyboardShortcut(KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.F1)
                {
                    Func_KDS_Bump_Ticket();
                    return true;
                }
                else if (e.KeyCode == Keys.F2)
                {
                    Func_KDS_Recall_Tickets();
                    return true;
                }
                else if (e.KeyCode == Keys.F3)
                {
                    Func_KDS_Recall_Last_Ticket();
                    return true;
                }
                else if (e.KeyCode == Keys.F5)
                {
                    timerRefresh_Tick(this, null);
                    return true;
                }
                else if (e.KeyCode == Keys.F11)
                {
                    MainHelper.Func_GoTo_ODS();
                    return true;
                }
                else if (e.KeyCode == Keys.F12)
                {
                    MainHelper.Func_GoTo_Restaurant();
                    return true;
                }
                else if (e.KeyCode == Keys.Up)
                {
                    // Selection moves do nothing when there are no current ticket lines, yet the
                    // key still counts as handled.
                    CurrentTicketLines?.MakeSelected_MoveUp();
                    return true;
                }
                else if (e.KeyCode == Keys.Down)
                {
                    CurrentTicketLines?.MakeSelected_MoveDown();
                    return true;
                }
                else if (e.KeyCode == Keys.Left)
                {
                    CurrentTicketLines?.MakeSelected_MoveLeft();
                    return true;
                }
                else if (e.KeyCode == Keys.Right)
                {
                    CurrentTicketLines?.MakeSelected_MoveRight();
                    return true;
                }
                else if (e.KeyCode == Keys.Next)
                {
                    CurrentTicketLines?.MakeSelected_MovePageDown();
                    return true;
                }
                else if (e.KeyCode == Keys.Prior)
                {
                    CurrentTicketLines?.MakeSelected_MovePageUp();
                    return true;
                }
                // Any other key returns false, so KeyDownHandling can then test it as a scanner
                // prefix/suffix key.
                return false;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
                return false;
            }
        }

        /// <summary>
        /// Source for a completed scan or entry: characters recorded between prefix and suffix
        /// keys, falling back to the password box text only when nothing was recorded.
        /// </summary>
        private string GetData()
        {
            if (string.IsNullOrEmpty(RecordedData))
                if (CurrentPasswordInput != null)
                    return CurrentPasswordInput.Text;

            // When both sources are empty, RecordedData is returned as it is, and
            // HandleRecordedData then returns false for it.
            return RecordedData;
        }

        /// <summary>
        /// A null key event means the suffix arrived through KeyPressHandling and is passed on as
        /// forceEnterKey. Recording is switched off before the data is handled, and the text and
        /// data are cleared afterwards, so each capture is handled once.
        /// </summary>
        private bool StopRecordingData(KeyEventArgs e)
        {
            try
            {
                IsRecordingData = false;
                return HandleRecordedData(GetData(), e, e == null);
            }
            finally
            {
                // Always runs, even if login or function dispatch throws, so a half-captured scan
                // or typed PIN never leaks into the next attempt.
                ZeroTextAndData();
            }
        }

        /// <summary>
        /// Returns true when the input was consumed (a login attempt, a bare "#", or a function
        /// run) and false for empty data, any other terminating key, a function text that was not
        /// run, or an exception.
        /// </summary>
        private bool HandleRecordedData(string data, KeyEventArgs e, bool forceEnterKey)
        {
            if (string.IsNullOrEmpty(data))
                return false;

            try
            {
                // One trailing "#" is treated as a terminator and stripped; "1234#" becomes
                // "1234". If only "#" was entered, the result is empty and the input counts as
                // handled without logging in.
                if (data.EndsWith("#"))
                    data = data.Remove(data.Length - 1, 1);

                if (string.IsNullOrEmpty(data))
                    return true;


                // A key-press suffix arrives with a null key event and forceEnterKey set, so
                // recorded data from that path is submitted as Enter submits it.
                if (forceEnterKey || e != null)
                {
                    // ENTER/RETURN - IMPLEMENT LOGIN 
                    if (forceEnterKey || e.KeyValue == 10 || e.KeyValue == 13)
                    {
                        // The login outcome does not change the return value; the attempt itself
                        // counts as handled.
                        Func_Login(data, null);
                        return true;
                    }
                    else if (e.KeyCode == Keys.F12)
                    {
                        // F12 as the terminating key runs the recorded text as a function number
                        // instead of a login; the "%" wrapper is not required on this path.
                        if (HandleFunctionByNR(data, false))
                            return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
                return false;
            }
        }

        /// <summary>
        /// The flag passed to Func_FunctionFromText is the inverse of prefixSuffixMustBeSet, as in
        /// the Function_FromText case, where a non-empty arg2 sets it. Example: "42" with the flag
        /// false is passed on as is, while with the flag true it returns false without calling
        /// MainHelper.
        /// </summary>
        private bool HandleFunctionByNR(string strFn, bool prefixSuffixMustBeSet)
        {
            try
            {
                // When prefixSuffixMustBeSet is true, text must both start and end with "%", e.g.
                // "%42%"; otherwise any non-empty text is passed on.
                if (string.IsNullOrEmpty(strFn) || (prefixSuffixMustBeSet && (!strFn.StartsWith("%") || !strFn.EndsWith("%"))))
                    return false;

                return MainHelper.Func_FunctionFromText(strFn, !prefixSuffixMustBeSet);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KdsUC));
                return false;
            }
        }
        #endregion
    }
}
