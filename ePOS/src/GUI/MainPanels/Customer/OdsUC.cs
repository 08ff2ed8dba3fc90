/*
 * A Windows Forms main panel for ODS mode that shows menu tabs, an ODS panel and a password strip
 * on a black layout. Activation checks the license, reloads the settings, price level, user and
 * menu caches and the ODS data, and resets status and function state. Numbered functions from
 * menus or scanned text go through CallFunction to login, clock, navigation and application
 * helpers. Key handlers collect scanner input between prefix and suffix keys and turn it into a
 * login or a function call. A refresh timer reloads ODS data and raises a table refresh, and an
 * idle timer signs the user out when no function has been called for a while.
 */
using GUIs;
using GUIs.Common.All;
using GUIs.Common.Login;
using GUIs.Manager;
using ePOS.GUI.Controls.Customer;
using ePOS.GUI.Controls.Menu;
using System.ComponentModel;
using System.Windows.Forms;
using static StandardDataDb.Entities.FlexPanels;
using StandardDataDb.Entities;
using System.Collections.Generic;
using StandardPure;
using StandardUtilities;
using StandardDataDb.Provider;
using static StandardDataDb.Entities.Menus;
using System.Web;
using System;
using Krypton.Navigator;
using StandardDataDb;
using Krypton.Toolkit;

namespace ePOS.GUI.MainPanels.Customer;

/// <summary>
/// Builds on MasterUserControl, which supplies the timers, status, recording state, password input
/// and events used here; every override catches its own exceptions and logs them against this type.
/// </summary>
internal class OdsUC : MasterUserControl
{
    /// <summary>
    /// Disposed in Dispose when set.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Root container that holds the ODS panel, the password and status strip and the four menu
    /// tabs, all placed by the resource layout.
    /// </summary>
    private Krypton.Toolkit.KryptonPanel wholePanel;
    /// <summary>
    /// Groups the status label and the password box so they sit together in the layout.
    /// </summary>
    private System.Windows.Forms.Panel panelPassStatus;
    private GUIs.Common.All.StatusLabel statusLabel1;
    /// <summary>
    /// Numeric-only input where a new line does not trigger login itself; Enter reaches Func_Login
    /// through KeyDownHandling and the recorded-data path instead.
    /// </summary>
    private GUIs.Common.Login.PasswordInput passwordInput1;
    /// <summary>
    /// The four menu tabs share one style and differ in MenuType: NavigationRight here, ItemsLeft,
    /// ItemsBottom and ItemsRight on the others.
    /// </summary>
    private ePOS.GUI.Controls.Menu.MenuTab menuTab4;
    private ePOS.GUI.Controls.Menu.MenuTab menuTab3;
    private ePOS.GUI.Controls.Menu.MenuTab clientMenuTab7;
    private ePOS.GUI.Controls.Menu.MenuTab menuTab1;
    /// <summary>
    /// The ODS display area, styled black like the rest of the screen.
    /// </summary>
    private ePOS.GUI.Controls.Customer.OdsPanels odsPanel1;

    /// <summary>
    /// Passes the ODS control mode to the base, then creates the controls, the timers and the login
    /// event wiring.
    /// </summary>
    public OdsUC() : base(StandardDataDb.Entities.FlexPanels.CtrlModes.ODS)
    {
        // The panel is set as current only while InitializeComponent runs and cleared at the end
        // of the constructor; SetFocus and CallFunction check this value, so it must not stay
        // pointing at a screen that is not yet active.
        GUIs.Manager.GuiVars.CurrentMainPanel = this;
        InitializeComponent();
        Text = "ODS";
        Dock = System.Windows.Forms.DockStyle.Fill;

        UsePopupStatusForErrors = false;
        // The key and login events are enabled because this class overrides the key handlers and
        // subscribes to UserLogin and UserLogout below.
        EnableEventKeyPress = true;
        EnableEventKeyDown = true;
        EnableEventUserLogin = true;
        EnableEventUserLogout = true;

        // Refresh runs every 3000 ms (3 seconds) but starts disabled; the tick handler restarts it
        // after each run.
        this.timerRefresh = new System.Windows.Forms.Timer
        {
            Interval = 3000,
            Enabled = false
        };
        // Wired to the override below, which also serves F5 as a manual refresh.
        this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);

        // Idle sign-out fires after 15000 ms (15 seconds) without a function call; CallFunction
        // stops and restarts it.
        this.timerLogout = new System.Windows.Forms.Timer
        {
            Interval = 15000,
            Enabled = false
        };
        // Wired to the override below, which logs out only when a user is signed in.
        this.timerLogout.Tick += new System.EventHandler(this.timerLogout_Tick);

        // Login and logout share one handler because both only need to show or hide the status
        // strip to match the login state.
        UserLogin += Events_ReloadLogin;
        UserLogout += Events_ReloadLogin;
        // Cleared so this instance is not treated as the active main panel until it is really
        // activated.
        GUIs.Manager.GuiVars.CurrentMainPanel = null;
    }

    /// <summary>
    /// Returns false to stop activation; the license check runs before any cache reload, so an
    /// unlicensed terminal does no cache reload work.
    /// </summary>
    public override bool PreActivate()
    {
        try
        {
            // The license result is a shared value in DbVars; only its failure state and Text are
            // used here.
            if (StandardUtilities.RRHelper.IsNotOk(StandardDataDb.Provider.DbVars.CR_LicenseValidationRR))
            {
                GUIs.Manager.GuiVars.SetActiveStatus(StandardDataDb.Provider.DbVars.CR_LicenseValidationRR.Text);
                // A failed license check blocks activation and leaves its text as the active
                // status, so the screen never opens unlicensed.
                return false;
            }

            // Caches are force-reloaded on every activation so settings, price levels, users and
            // menus changed elsewhere take effect before the screen shows.
            StandardDataDb.Entities.AppSetts.ReloadCache(null, StandardDataDb.Entities.AppSetts.PreCachedListVid, true);
            StandardDataDb.Entities.PriceLevels.ReloadCache(null, StandardDataDb.Entities.PriceLevels.PreCachedListVid, true);
            StandardDataDb.Entities.Users.ReloadCache(null, StandardDataDb.Entities.Users.PreCachedListVid, true);
            StandardDataDb.Entities.Menus.ReloadCache(null, StandardDataDb.Entities.Menus.PreCachedListVid, true);

            // When all reloads succeed, the base decides the final answer.
            return base.PreActivate();
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
            GUIs.Manager.GuiVars.SetActiveStatus(ex.ToString());
            // Any reload failure shows the full exception text as active status and refuses
            // activation.
            return false;
        }
    }

    /// <summary>
    /// Resets keyboard, function and status state, loads ODS data and raises OnActivate before the
    /// base activation; an exception logs and returns false.
    /// </summary>
    public override bool Activate()
    {
        try
        {
            // Layout stays suspended while activation resets state, and the finally block resumes
            // it even if activation throws.
            GUIs.CtrlHelper.SuspendLayout(this, true);

            // Overwritten on every activation, so the global keyboard is on only in terminal mode
            // with the counter's auto setting, and off otherwise.
            GUIs.KeyHelper.KeyboardGlobalOn = StandardUtilities.ArgsHelper.IsMode_Terminal && StandardDataDb.Entities.Counters.CrKeyboardLocalOnAuto;
            // Clears any pending function state left from earlier use of the screen.
            ZeroFunc(false);
            // Called with no text, which resets the status line on entry.
            SetStatus();

            // Loading here means the screen has ODS data at once rather than after the first
            // refresh tick.
            DbVars.ReloadODSVars(null); //NOT Localize -> dbScope must be empty for NEW connection

            // Raised before base.Activate, so listeners see the state already reset above.
            OnActivate(this, new EventArgs());

            return base.Activate();
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));

            return false;
        }
        finally
        {
            GUIs.CtrlHelper.ResumeLayout(this, true);
        }
    }

    /// <summary>
    /// Raises OnDeactivate and then lets the base finish; failures log and return false while
    /// layout is still resumed.
    /// </summary>
    public override bool Deactivate()
    {
        try
        {
            this.SuspendLayout();

            OnDeactivate(this, new EventArgs());

            return base.Deactivate();
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));

            return false;
        }
        finally
        {
            this.ResumeLayout();
        }
    }

    /// <summary>
    /// Places keyboard focus on the password box so typed and scanned keys reach this screen.
    /// </summary>
    public override void SetFocus()
    {
        try
        {
            // Focus is not moved during startup or shutdown, when another panel is current, or
            // when there is no password box to receive input.
            if (DbVars.IsStartingAppInProgress || DbVars.IsClosingAppInProgress || (GUIs.Manager.GuiVars.CurrentMainPanel != this) || (CurrentPasswordInput == null))
                return;

            // The control takes focus first so that setting ActiveControl moves focus inside it.
            this.Focus();
            this.ActiveControl = CurrentPasswordInput;
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
        }
    }

    /// <summary>
    /// Keeps the main form's status strip visible only while a user is logged in; the static
    /// FormMain.me instance must exist.
    /// </summary>
    private void Events_ReloadLogin(object sender, EventArgs e)
    {
        try
        {
            FormMain.me.statusStrip.Visible = DbVars.IsLoggedIn;
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
        }
    }

    /// <summary>
    /// Unsubscribes before disposing so a later login or logout cannot call into this control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The handlers are detached before disposal so the login events no longer reach a disposed
        // control.
        this.UserLogin -= Events_ReloadLogin;
        this.UserLogout -= Events_ReloadLogin;

        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OdsUC));
        this.wholePanel = new Krypton.Toolkit.KryptonPanel();
        this.panelPassStatus = new System.Windows.Forms.Panel();
        this.statusLabel1 = new GUIs.Common.All.StatusLabel();
        this.passwordInput1 = new GUIs.Common.Login.PasswordInput();
        this.menuTab1 = new ePOS.GUI.Controls.Menu.MenuTab();
        this.clientMenuTab7 = new ePOS.GUI.Controls.Menu.MenuTab();
        this.menuTab3 = new ePOS.GUI.Controls.Menu.MenuTab();
        this.menuTab4 = new ePOS.GUI.Controls.Menu.MenuTab();
        this.odsPanel1 = new ePOS.GUI.Controls.Customer.OdsPanels();
        ((System.ComponentModel.ISupportInitialize)(this.wholePanel)).BeginInit();
        this.wholePanel.SuspendLayout();
        this.panelPassStatus.SuspendLayout();
        this.SuspendLayout();
        // 
        // wholePanel
        // 
        this.wholePanel.Controls.Add(this.odsPanel1);
        this.wholePanel.Controls.Add(this.panelPassStatus);
        this.wholePanel.Controls.Add(this.menuTab1);
        this.wholePanel.Controls.Add(this.clientMenuTab7);
        this.wholePanel.Controls.Add(this.menuTab3);
        this.wholePanel.Controls.Add(this.menuTab4);
        resources.ApplyResources(this.wholePanel, "wholePanel");
        this.wholePanel.Name = "wholePanel";
        this.wholePanel.StateCommon.Color1 = System.Drawing.Color.Black;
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
        this.passwordInput1.KeyboardCheckGlobalFirst = true;
        this.passwordInput1.KeyboardISACTIVE = false;
        this.passwordInput1.KeyboardLocalOn = true;
        this.passwordInput1.KeyboardUseNumericOnly = true;
        this.passwordInput1.KeyboardUseNumericTextMode = false;
        this.passwordInput1.Name = "passwordInput1";
        this.passwordInput1.NewLineKeyPressCallsLogin = false;
        this.passwordInput1.OmitAutomaticUppercase = true;
        this.passwordInput1.OmitNewLineChars = false;
        this.passwordInput1.StateCommon.Back.Color1 = System.Drawing.Color.Black;
        this.passwordInput1.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.None;
        this.passwordInput1.StateCommon.Content.Color1 = System.Drawing.Color.White;
        this.passwordInput1.StateCommon.Content.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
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
        // clientMenuTab7
        // 
        this.clientMenuTab7.BackColor = System.Drawing.Color.Black;
        resources.ApplyResources(this.clientMenuTab7, "clientMenuTab7");
        this.clientMenuTab7.EditMode = false;
        this.clientMenuTab7.EditModeMultiselect = false;
        this.clientMenuTab7.EnableButtonEditMode = false;
        this.clientMenuTab7.MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsBottom;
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
        // menuTab3
        // 
        this.menuTab3.BackColor = System.Drawing.Color.Black;
        resources.ApplyResources(this.menuTab3, "menuTab3");
        this.menuTab3.EditMode = false;
        this.menuTab3.EditModeMultiselect = false;
        this.menuTab3.EnableButtonEditMode = false;
        this.menuTab3.MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsLeft;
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
        // menuTab4
        // 
        this.menuTab4.BackColor = System.Drawing.Color.Black;
        resources.ApplyResources(this.menuTab4, "menuTab4");
        this.menuTab4.EditMode = false;
        this.menuTab4.EditModeMultiselect = false;
        this.menuTab4.EnableButtonEditMode = false;
        this.menuTab4.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationRight;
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
        // odsPanel1
        // 
        this.odsPanel1.BackColor = System.Drawing.Color.Black;
        resources.ApplyResources(this.odsPanel1, "odsPanel1");
        this.odsPanel1.Name = "odsPanel1";
        // 
        // $this
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Black;
        this.Controls.Add(this.wholePanel);
        this.Cursor = System.Windows.Forms.Cursors.Cross;
        this.Name = "OdsUC";
        ((System.ComponentModel.ISupportInitialize)(this.wholePanel)).EndInit();
        this.wholePanel.ResumeLayout(false);
        this.panelPassStatus.ResumeLayout(false);
        this.panelPassStatus.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    #region SPECIFIC

    #region Functions Calls

    /// <summary>
    /// Opens the shared login popup; failures are only logged.
    /// </summary>
    private void Func_LoginPopup()
    {
        try
        {
            FormMain.LoginPopup();
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
        }
    }

    /// <summary>
    /// Decides what to log in with, ends any old session, logs in, clears the password box and
    /// shows the result. With strUserId "abc", which is not a Guid, the given password is used;
    /// with both arguments empty, the password box text is read.
    /// </summary>
    private void Func_Login(string strPassword, string strUserId)
    {
        try
        {
            SetStatus("Authentication in progress...");
            System.Guid? userId = null;
            // A user id that parses as a Guid takes priority and the password is dropped; an id
            // that does not parse leaves the password as given.
            if (!string.IsNullOrEmpty(strUserId))
            {
                if (System.Guid.TryParse(strUserId, out System.Guid temp))
                {
                    userId = temp;
                    strPassword = null;
                }
            }
            else if (string.IsNullOrEmpty(strPassword) && (CurrentPasswordInput != null))
            {
                strPassword = CurrentPasswordInput.Text;
            }

            // Any existing session is closed first, so a new login always replaces the previous
            // user.
            StandardDataDb.Provider.DbLogin.Logout(null);
            // Login is tied to the current cash register and session from DbVars.
            var loginResult = StandardDataDb.Provider.DbLogin.Login(strPassword, userId, StandardDataDb.Provider.DbVars.cashregister, StandardDataDb.Provider.DbVars.session);

            // The typed password is cleared whatever the result, so it does not stay on screen
            // after a failed attempt.
            base.SetPassword(string.Empty);
            // The result text is shown, marked as failure when the result is not OK.
            SetStatus(StandardUtilities.RRHelper.GetText(loginResult), RRHelper.IsNotOk(loginResult));
            // Passes the busy session from the result, or null when there is no result, to the
            // session termination check.
            MainHelper.CanSessionBeTerminated_RAW(loginResult?.BusySession);
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
        }
    }

    /// <summary>
    /// Clears the status before ending the session; the login events then update the status strip.
    /// </summary>
    private void Func_Logout()
    {
        try
        {
            SetStatus();
            StandardDataDb.Provider.DbLogin.Logout(null);
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
        }
    }

    /// <summary>
    /// Handles one numbered function and always returns null. The idle timer is paused for the
    /// call, cancelled confirmations and unset numbers return early, and finally still restarts the
    /// timer and refocuses.
    /// </summary>
    public override object CallFunction(object sender, StandardUtilities.FnNumbers fnnr, string arg1, string arg2, string arg3, bool yesno)
    {
        try
        {
            // Any function call counts as activity, so the idle sign-out countdown stops here and
            // restarts in finally.
            StopLogoutTimer();

            // Both unset values return at once, yet finally still runs; NotSetNonFocus also skips
            // the refocus.
            if ((fnnr == StandardUtilities.FnNumbers.NotSet) || (fnnr == StandardUtilities.FnNumbers.NotSetNonFocus))
                return null;

            // Functions flagged with yesno need explicit confirmation; any answer but Yes cancels
            // with no effect.
            if (yesno && (MessageBox.Show("Are you sure you want to use this function?", "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes))
                return null;

            #region Functions

            // Each known number calls a local or MainHelper routine; an unknown one only writes a
            // status message and does not throw.
            switch (fnnr)
            {
                case StandardUtilities.FnNumbers.Login_Popup:                    Func_LoginPopup(); break;//95005
                case StandardUtilities.FnNumbers.Login:                         Func_Login(arg1, arg2); break;//95001
                case StandardUtilities.FnNumbers.Logout:                        Func_Logout(); break;//95002
                case StandardUtilities.FnNumbers.Clock_In:                       MainHelper.Func_Clock_In(null); break;//94001
                case StandardUtilities.FnNumbers.Clock_Out:                      MainHelper.Func_Clock_Out(null); break;//94002
                case StandardUtilities.FnNumbers.Clock_Break_Start:               MainHelper.Func_Clock_Break_Start(null); break;//94005
                case StandardUtilities.FnNumbers.Clock_Break_End:                 MainHelper.Func_Clock_Break_End(null); break;//94006
                case StandardUtilities.FnNumbers.Employess_Popup:               MainHelper.Func_Empl(); break;//15505
                case StandardUtilities.FnNumbers.Miscellaneous_Popup:                          MainHelper.Func_Misc(); break;//15500
                case StandardUtilities.FnNumbers.GoTo_Admin:                    MainHelper.Func_GoTo_Admin(); break;//95100
                case StandardUtilities.FnNumbers.GoTo_Restaurant:               MainHelper.Func_GoTo_Restaurant(); break;//95102
                case StandardUtilities.FnNumbers.GoTo_KDS:                      MainHelper.Func_GoTo_KDS(); break;//95111
                case StandardUtilities.FnNumbers.Exit_Application:               MainHelper.Func_ExitApp(); break;//9999
                case StandardUtilities.FnNumbers.Minimize_Application:           MainHelper.Func_MinimizeApp(); break;//9997
                // All three arguments pass through unchanged to the database switch.
                case StandardUtilities.FnNumbers.Switch_Database:                 MainHelper.Func_Switch_Database(arg1, arg2, arg3); break;//7255
                // The second argument becomes true when arg2 holds any text.
                case StandardUtilities.FnNumbers.Function_FromText:                     MainHelper.Func_FunctionFromText(arg1, !StrHelper.IsNOE(arg2)); break;//8555
                case StandardUtilities.FnNumbers.Trace_SendFiles:          MainHelper.Func_Trace_SendFiles(true); break;//85005
                case StandardUtilities.FnNumbers.Trace_SwitchMode:              MainHelper.Func_Trace_SwitchMode(); break;//85006
                case StandardUtilities.FnNumbers.NotSet:                                  break;//0
                default: SetStatus($"'{fnnr}' function not implemented..."); break;
            }

            #endregion

            return null;
        }
        catch (System.Exception ex)
        {
            // The log line records the function number, its name and every argument, so a failing
            // call can be traced.
            StandardPure.TraceHelper.Ex($"Exception for fnnr {(long)fnnr} ({fnnr}): arg1='{arg1}', arg2='{arg2}', arg3='{arg3}', yesno={yesno}{System.Environment.NewLine}{ex}", typeof(OdsUC));
            return null;
        }
        finally
        {
            // The idle timer restarts only while this screen is current, so a function that
            // switched screens leaves it stopped.
            if (GUIs.Manager.GuiVars.CurrentMainPanel == this)
                StartLogoutTimer();

            // NoFunMP skips the focus reset so focus stays where the caller put it.
            if (fnnr != StandardUtilities.FnNumbers.NotSetNonFocus)
                SetFocus();
        }
    }

    #endregion

    #endregion

    #region KEYBOARD

    /// <summary>
    /// Builds RecordedData from characters between scanner prefix and suffix keys; other keys pass
    /// through untouched.
    /// </summary>
    protected override void KeyPressHandling(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        try
        {
            // A prefix/suffix key toggles recording: the first one starts capturing scanned
            // characters and the second ends the capture and processes it.
            if (GUIs.KeyHelper.IsPrefixSuffix_KeyPress(e))
            {
                if (!IsRecordingData)
                    IsRecordingData = true;
                else
                    StopRecordingData(null);

                e.Handled = true;
            }
            else if (IsRecordingData)
            {
                // While recording, characters are captured and swallowed so scanner input never
                // reaches the focused control.
                RecordedData += e.KeyChar.ToString();
                e.Handled = true;
            }
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
            // On error, recording is cancelled and its data dropped so the next scan starts clean.
            IsRecordingData = false;
            RecordedData = string.Empty;
        }
    }

    /// <summary>
    /// Runs shortcuts first, then handles prefix and suffix keys, suppressing them so they do not
    /// also raise a KeyPress.
    /// </summary>
    protected override void KeyDownHandling(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        try
        {
            // Shortcuts are checked before scanner prefix/suffix detection, so F5, F11 and F12
            // always act as shortcuts here.
            if (HandleKeyboardShortcut(e))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (GUIs.KeyHelper.IsPrefixSuffix_KeyDown(e))
            {
                // Enter (10 or 13) always ends recording, even when none has started, so the typed
                // password can be submitted.
                if ((e.KeyValue != 10) && (e.KeyValue != 13) && !IsRecordingData)
                    IsRecordingData = true;
                else
                    StopRecordingData(e);

                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
            // Same reset as in KeyPressHandling, so a failed key event leaves no half-recorded
            // data.
            IsRecordingData = false;
            RecordedData = string.Empty;
        }
    }

    /// <summary>
    /// Returns true when the key was a shortcut and has been consumed; any other key returns false
    /// and goes on to scanner handling.
    /// </summary>
    private bool HandleKeyboardShortcut(KeyEventArgs e)
    {
        try
        {
            if (e.KeyCode == Keys.F5)
            {
                // F5 runs the refresh at once; the tick handler restarts the timer, so the next
                // automatic refresh comes a full 3 seconds later.
                timerRefresh_Tick(this, null);
                return true;
            }

            if (e.KeyCode == Keys.F11)
            {
                MainHelper.Func_GoTo_KDS();
                return true;
            }

            if (e.KeyCode == Keys.F12)
            {
                MainHelper.Func_GoTo_Restaurant();
                return true;
            }

            return false;

        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
            return false;
        }
    }

    /// <summary>
    /// Scanned data takes priority; with nothing recorded, the password box text is used instead.
    /// </summary>
    private string GetData() => string.IsNullOrEmpty(RecordedData) ? (CurrentPasswordInput == null ? RecordedData : CurrentPasswordInput.Text) : RecordedData;

    /// <summary>
    /// A null e means the suffix came through KeyPress, so forceEnterKey is true and the data
    /// always goes to login.
    /// </summary>
    private bool StopRecordingData(System.Windows.Forms.KeyEventArgs e)
    {
        try
        {
            IsRecordingData = false;
            return HandleRecordedData(GetData(), e, e == null);
        }
        finally
        {
            // Text and recorded data are cleared even if handling throws, so a failed scan never
            // leaks into the next input.
            ZeroTextAndData();
        }
    }

    /// <summary>
    /// Returns true when the data was consumed. For "1234#" with Enter, the '#' is dropped and
    /// "1234" goes to Func_Login as a password; empty data returns false.
    /// </summary>
    private bool HandleRecordedData(string data, KeyEventArgs e, bool forceEnterKey)
    {
        if (string.IsNullOrEmpty(data))
            return false;

        try
        {
            // A single trailing '#' is stripped; data that was only '#' counts as handled but does
            // nothing.
            if (data.EndsWith("#"))
                data = data.Remove(data.Length - 1, 1);

            if (string.IsNullOrEmpty(data))
                return true;

            // Without an Enter key or a key event, the data is ignored and false is returned.
            if (forceEnterKey || (e != null))
            {
                // Enter submits the data as a password; F12 treats it as a function number
                // instead.
                if (forceEnterKey || (e.KeyValue == 10) || (e.KeyValue == 13))
                {
                    Func_Login(data, null);
                    return true;
                }
                else if ((e.KeyCode == Keys.F12))
                {
                    if (HandleFunctionByNR(data, false))
                        return true;
                }
            }

            return false;
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
            return false;
        }
    }

    /// <summary>
    /// Runs text as a function through MainHelper; the flag passed on is the inverse of
    /// prefixSuffixMustBeSet.
    /// </summary>
    private bool HandleFunctionByNR(string strFn, bool prefixSuffixMustBeSet)
    {
        try
        {
            // When prefixSuffixMustBeSet is true, text must be wrapped in '%' on both sides or it
            // is rejected.
            if (string.IsNullOrEmpty(strFn) || (prefixSuffixMustBeSet && (!strFn.StartsWith("%") || !strFn.EndsWith("%"))))
                return false;

            // From HandleRecordedData this is called with false, so plain text is accepted and
            // true is passed on.
            return MainHelper.Func_FunctionFromText(strFn, !prefixSuffixMustBeSet);
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
            return false;
        }
    }

    #endregion

    #region timerRefresh_Tick

    /// <summary>
    /// Reloads ODS data and raises OnRefreshTables with the sender as the selected object, which is
    /// this control when F5 calls it.
    /// </summary>
    public override void timerRefresh_Tick(object sender, EventArgs e)
    {
        try
        {
            // The timer stops during the refresh so a slow reload cannot overlap the next tick;
            // finally restarts it, even after an error or while disconnected.
            timerRefresh.Stop();

            // While disconnected nothing reloads, but finally still restarts the timer, so polling
            // resumes once the connection returns.
            if (!StandardDataDb.Provider.DbVars.CurrentCfgIsConnected)
                return;

            StandardDataDb.Provider.DbVars.ReloadODSVars(null); //NOT Localize -> dbScope must be empty for NEW connection
            // Listeners on RefreshTables update their tables from the data just reloaded.
            OnRefreshTables(this, new RefreshTables_Args() { selectedObject = sender });
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
        }
        finally
        {
            timerRefresh.Start();
        }
    }

    #endregion

    /// <summary>
    /// Runs after the idle interval with no function call; it does not restart itself, and the next
    /// CallFunction does that.
    /// </summary>
    protected override void timerLogout_Tick(object sender, EventArgs e)
    {
        try
        {
            // The idle timer is one-shot: it stops first, and logout only happens if someone is
            // signed in.
            StopLogoutTimer();

            if (!StandardDataDb.Provider.DbVars.IsLoggedIn)
                return;

            // Uses the same logout path as the Logout function, including the status reset.
            Func_Logout();
        }
        catch (System.Exception ex)
        {
            StandardPure.TraceHelper.Ex(ex, typeof(OdsUC));
        }
    }

}
