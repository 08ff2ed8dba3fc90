namespace ePOS.GUI.MainPanels.Admin
{
    partial class AdminUC
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminUC));
            this.pCenter = new Krypton.Toolkit.KryptonPanel();
            this.tabControl = new Krypton.Navigator.KryptonNavigator();
            this.tpageWelcome = new Krypton.Navigator.KryptonPage();
            this.pTop = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnExitNoLogout = new GUIs.Common.All.FunctionButton();
            this.functionButton1 = new GUIs.Common.All.FunctionButton();
            this.functionButton78 = new GUIs.Common.All.FunctionButton();
            this.functionButton66 = new GUIs.Common.All.FunctionButton();
            this.adminStatus1 = new GUIs.Common.All.StatusLabel();
            this.functionButton33 = new GUIs.Common.All.FunctionButton();
            this.cbtnKeyboard = new GUIs.Raw.FastKryptonCheckButton();
            this.cbtnHideMenus = new GUIs.Raw.FastKryptonCheckButton();
            this.menuLeft = new ePOS.GUI.Controls.Menu.MenuTab();
            this.menuRight = new ePOS.GUI.Controls.Menu.MenuTab();
            this.menuTop = new ePOS.GUI.Controls.Menu.MenuTab();
            this.menuBottom = new ePOS.GUI.Controls.Menu.MenuTab();
            ((System.ComponentModel.ISupportInitialize)(this.pCenter)).BeginInit();
            this.pCenter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageWelcome)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pTop)).BeginInit();
            this.pTop.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pCenter
            // 
            this.pCenter.Controls.Add(this.tabControl);
            resources.ApplyResources(this.pCenter, "pCenter");
            this.pCenter.Name = "pCenter";
            this.pCenter.StateCommon.Color1 = System.Drawing.Color.White;
            // 
            // tabControl
            // 
            this.tabControl.Bar.BarMapExtraText = Krypton.Navigator.MapKryptonPageText.None;
            this.tabControl.Bar.BarMapImage = ((Krypton.Navigator.MapKryptonPageImage)(resources.GetObject("tabControl.Bar.BarMapImage")));
            this.tabControl.Bar.BarMapText = Krypton.Navigator.MapKryptonPageText.TextTitle;
            this.tabControl.Bar.BarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.tabControl.Bar.BarOrientation = Krypton.Toolkit.VisualOrientation.Top;
            this.tabControl.Bar.CheckButtonStyle = Krypton.Toolkit.ButtonStyle.Standalone;
            this.tabControl.Bar.ItemAlignment = Krypton.Toolkit.RelativePositionAlign.Near;
            this.tabControl.Bar.ItemMaximumSize = new System.Drawing.Size(200, 200);
            this.tabControl.Bar.ItemMinimumSize = new System.Drawing.Size(100, 30);
            this.tabControl.Bar.ItemOrientation = Krypton.Toolkit.ButtonOrientation.Auto;
            this.tabControl.Bar.ItemSizing = Krypton.Navigator.BarItemSizing.SameHeight;
            this.tabControl.Bar.TabBorderStyle = Krypton.Toolkit.TabBorderStyle.RoundedOutsizeMedium;
            this.tabControl.Bar.TabStyle = Krypton.Toolkit.TabStyle.HighProfile;
            this.tabControl.ControlKryptonFormFeatures = false;
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.NavigatorMode = Krypton.Navigator.NavigatorMode.BarTabGroup;
            this.tabControl.Owner = null;
            this.tabControl.PageBackStyle = Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this.tabControl.Pages.AddRange(new Krypton.Navigator.KryptonPage[] {
            this.tpageWelcome});
            this.tabControl.SelectedIndex = 0;
            // 
            // tpageWelcome
            // 
            this.tpageWelcome.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageWelcome.Flags = 65534;
            this.tpageWelcome.LastVisibleSet = true;
            resources.ApplyResources(this.tpageWelcome, "tpageWelcome");
            this.tpageWelcome.Name = "tpageWelcome";
            this.tpageWelcome.StateCommon.Page.Color1 = System.Drawing.Color.White;
            this.tpageWelcome.UniqueName = "6B3B1029ED634839E184410F4DD6EFED";
            // 
            // pTop
            // 
            this.pTop.BackColor = System.Drawing.Color.White;
            this.pTop.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.pTop, "pTop");
            this.pTop.Name = "pTop";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnExitNoLogout, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.functionButton1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.functionButton78, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.functionButton66, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.adminStatus1, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.functionButton33, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbtnKeyboard, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbtnHideMenus, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnExitNoLogout
            // 
            resources.ApplyResources(this.btnExitNoLogout, "btnExitNoLogout");
            this.btnExitNoLogout.BgColor = System.Drawing.Color.Blue;
            this.btnExitNoLogout.CheckPermission = true;
            this.btnExitNoLogout.CheckPermissionAsFn = null;
            this.btnExitNoLogout.EditMode = false;
            this.btnExitNoLogout.FunctionArg1 = "";
            this.btnExitNoLogout.FunctionArg2 = "";
            this.btnExitNoLogout.FunctionArg3 = "";
            this.btnExitNoLogout.FunctionNumber = StandardUtilities.FnNumbers.Exit_NoLogout;
            this.btnExitNoLogout.FunctionYesOrNo = false;
            this.btnExitNoLogout.ImageName = "unlock_white32.png";
            this.btnExitNoLogout.LastArticleIsStock = false;
            this.btnExitNoLogout.LastArticlePrice = null;
            this.btnExitNoLogout.LastArticleQty = null;
            this.btnExitNoLogout.Name = "btnExitNoLogout";
            this.btnExitNoLogout.OriginalBackImage = null;
            this.btnExitNoLogout.OriginalExtraText = null;
            this.btnExitNoLogout.OriginalImage = global::ePOS.Properties.Resources.unlock_white32;
            this.btnExitNoLogout.OriginalText = "NO LOGOUT";
            this.btnExitNoLogout.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.btnExitNoLogout.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.btnExitNoLogout.OverrideDefault.Border.Color1 = System.Drawing.Color.Red;
            this.btnExitNoLogout.OverrideDefault.Border.Color2 = System.Drawing.Color.Red;
            this.btnExitNoLogout.OverrideDefault.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnExitNoLogout.ReloadTextAndImageOnSizeChanged = true;
            this.btnExitNoLogout.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.btnExitNoLogout.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.btnExitNoLogout.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            this.btnExitNoLogout.StateCommon.Border.Color1 = System.Drawing.Color.Red;
            this.btnExitNoLogout.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnExitNoLogout.StateCommon.Border.Width = 2;
            this.btnExitNoLogout.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.btnExitNoLogout.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold);
            this.btnExitNoLogout.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnExitNoLogout.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnExitNoLogout.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.btnExitNoLogout.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnExitNoLogout.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnExitNoLogout.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnExitNoLogout.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.btnExitNoLogout.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnExitNoLogout.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnExitNoLogout.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnExitNoLogout.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 0, 229);
            this.btnExitNoLogout.TabStop = false;
            this.btnExitNoLogout.TextWrapping = true;
            this.btnExitNoLogout.UseMnemonic = false;
            this.btnExitNoLogout.UseSmartMouseDown = false;
            this.btnExitNoLogout.Values.ExtraText = resources.GetString("btnExitNoLogout.Values.ExtraText");
            this.btnExitNoLogout.Values.Image = ((System.Drawing.Image)(resources.GetObject("btnExitNoLogout.Values.Image")));
            this.btnExitNoLogout.Values.Text = resources.GetString("btnExitNoLogout.Values.Text");
            // 
            // functionButton1
            // 
            resources.ApplyResources(this.functionButton1, "functionButton1");
            this.functionButton1.BgColor = System.Drawing.Color.FromArgb(68, 102, 221);
            this.functionButton1.CheckPermission = true;
            this.functionButton1.CheckPermissionAsFn = null;
            this.functionButton1.EditMode = false;
            this.functionButton1.FunctionArg1 = null;
            this.functionButton1.FunctionArg2 = null;
            this.functionButton1.FunctionArg3 = null;
            this.functionButton1.FunctionNumber = StandardUtilities.FnNumbers.GoTo_Admin_Help;
            this.functionButton1.FunctionYesOrNo = false;
            this.functionButton1.ImageName = "";
            this.functionButton1.LastArticleIsStock = false;
            this.functionButton1.LastArticlePrice = null;
            this.functionButton1.LastArticleQty = null;
            this.functionButton1.Name = "functionButton1";
            this.functionButton1.OriginalBackImage = null;
            this.functionButton1.OriginalExtraText = null;
            this.functionButton1.OriginalImage = null;
            this.functionButton1.OriginalText = null;
            this.functionButton1.OverrideDefault.Back.Color1 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.functionButton1.OverrideDefault.Back.Color2 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.functionButton1.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton1.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.functionButton1.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.functionButton1.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            this.functionButton1.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton1.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.functionButton1.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton1.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton1.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.functionButton1.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton1.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.functionButton1.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton1.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.functionButton1.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton1.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.functionButton1.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.functionButton1.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(61, 91, 198);
            this.functionButton1.TabStop = false;
            this.functionButton1.TextWrapping = true;
            this.functionButton1.UseMnemonic = false;
            this.functionButton1.UseSmartMouseDown = false;
            this.functionButton1.Values.ExtraText = resources.GetString("functionButton1.Values.ExtraText");
            this.functionButton1.Values.Text = resources.GetString("functionButton1.Values.Text");
            // 
            // functionButton78
            // 
            resources.ApplyResources(this.functionButton78, "functionButton78");
            this.functionButton78.BgColor = System.Drawing.Color.Red;
            this.functionButton78.CheckPermission = true;
            this.functionButton78.CheckPermissionAsFn = null;
            this.functionButton78.EditMode = false;
            this.functionButton78.FunctionArg1 = null;
            this.functionButton78.FunctionArg2 = null;
            this.functionButton78.FunctionArg3 = null;
            this.functionButton78.FunctionNumber = StandardUtilities.FnNumbers.Exit_Application;
            this.functionButton78.FunctionYesOrNo = false;
            this.functionButton78.ImageName = "exit_white32.png";
            this.functionButton78.LastArticleIsStock = false;
            this.functionButton78.LastArticlePrice = null;
            this.functionButton78.LastArticleQty = null;
            this.functionButton78.Name = "functionButton78";
            this.functionButton78.OriginalBackImage = null;
            this.functionButton78.OriginalExtraText = null;
            this.functionButton78.OriginalImage = global::ePOS.Properties.Resources.exit_white32;
            this.functionButton78.OriginalText = "EXIT APP";
            this.functionButton78.OverrideDefault.Back.Color1 = System.Drawing.Color.Red;
            this.functionButton78.OverrideDefault.Back.Color2 = System.Drawing.Color.Red;
            this.functionButton78.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton78.StateCommon.Back.Color1 = System.Drawing.Color.Red;
            this.functionButton78.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.functionButton78.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            this.functionButton78.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton78.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.functionButton78.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton78.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton78.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.functionButton78.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton78.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.functionButton78.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton78.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.functionButton78.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton78.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.functionButton78.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.functionButton78.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(229, 0, 0);
            this.functionButton78.TabStop = false;
            this.functionButton78.TextWrapping = true;
            this.functionButton78.UseMnemonic = false;
            this.functionButton78.UseSmartMouseDown = false;
            this.functionButton78.Values.ExtraText = resources.GetString("functionButton78.Values.ExtraText");
            this.functionButton78.Values.Image = ((System.Drawing.Image)(resources.GetObject("functionButton78.Values.Image")));
            this.functionButton78.Values.Text = resources.GetString("functionButton78.Values.Text");
            // 
            // functionButton66
            // 
            resources.ApplyResources(this.functionButton66, "functionButton66");
            this.functionButton66.BgColor = System.Drawing.Color.Blue;
            this.functionButton66.CheckPermission = true;
            this.functionButton66.CheckPermissionAsFn = null;
            this.functionButton66.EditMode = false;
            this.functionButton66.FunctionArg1 = "";
            this.functionButton66.FunctionArg2 = "";
            this.functionButton66.FunctionArg3 = "";
            this.functionButton66.FunctionNumber = StandardUtilities.FnNumbers.Logout;
            this.functionButton66.FunctionYesOrNo = false;
            this.functionButton66.ImageName = "lock_white24.png";
            this.functionButton66.LastArticleIsStock = false;
            this.functionButton66.LastArticlePrice = null;
            this.functionButton66.LastArticleQty = null;
            this.functionButton66.Name = "functionButton66";
            this.functionButton66.OriginalBackImage = null;
            this.functionButton66.OriginalExtraText = null;
            this.functionButton66.OriginalImage = global::ePOS.Properties.Resources.lock_white24;
            this.functionButton66.OriginalText = "LOGOUT";
            this.functionButton66.OverrideDefault.Back.Color1 = System.Drawing.Color.Blue;
            this.functionButton66.OverrideDefault.Back.Color2 = System.Drawing.Color.Blue;
            this.functionButton66.OverrideDefault.Border.Color1 = System.Drawing.Color.Red;
            this.functionButton66.OverrideDefault.Border.Color2 = System.Drawing.Color.Red;
            this.functionButton66.OverrideDefault.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.functionButton66.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton66.StateCommon.Back.Color1 = System.Drawing.Color.Blue;
            this.functionButton66.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.functionButton66.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            this.functionButton66.StateCommon.Border.Color1 = System.Drawing.Color.Red;
            this.functionButton66.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.functionButton66.StateCommon.Border.Width = 2;
            this.functionButton66.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton66.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold);
            this.functionButton66.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton66.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton66.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.functionButton66.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton66.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.functionButton66.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton66.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.functionButton66.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton66.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.functionButton66.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.functionButton66.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(0, 0, 229);
            this.functionButton66.TabStop = false;
            this.functionButton66.TextWrapping = true;
            this.functionButton66.UseMnemonic = false;
            this.functionButton66.UseSmartMouseDown = false;
            this.functionButton66.Values.ExtraText = resources.GetString("functionButton66.Values.ExtraText");
            this.functionButton66.Values.Image = ((System.Drawing.Image)(resources.GetObject("functionButton66.Values.Image")));
            this.functionButton66.Values.Text = resources.GetString("functionButton66.Values.Text");
            // 
            // adminStatus1
            // 
            resources.ApplyResources(this.adminStatus1, "adminStatus1");
            this.adminStatus1.BackColor = System.Drawing.Color.Transparent;
            this.adminStatus1.ColorFailure = System.Drawing.Color.Red;
            this.adminStatus1.ColorSuccess = System.Drawing.Color.Green;
            this.adminStatus1.ForeColor = System.Drawing.Color.Green;
            this.adminStatus1.HideWhenEmpty = false;
            this.adminStatus1.Name = "adminStatus1";
            this.adminStatus1.UseMnemonic = false;
            // 
            // functionButton33
            // 
            resources.ApplyResources(this.functionButton33, "functionButton33");
            this.functionButton33.BgColor = System.Drawing.Color.DarkOrange;
            this.functionButton33.CheckPermission = true;
            this.functionButton33.CheckPermissionAsFn = null;
            this.functionButton33.EditMode = false;
            this.functionButton33.FunctionArg1 = null;
            this.functionButton33.FunctionArg2 = null;
            this.functionButton33.FunctionArg3 = null;
            this.functionButton33.FunctionNumber = StandardUtilities.FnNumbers.Miscellaneous_Popup;
            this.functionButton33.FunctionYesOrNo = false;
            this.functionButton33.ImageName = "gears_white32.png";
            this.functionButton33.LastArticleIsStock = false;
            this.functionButton33.LastArticlePrice = null;
            this.functionButton33.LastArticleQty = null;
            this.functionButton33.Name = "functionButton33";
            this.functionButton33.OriginalBackImage = null;
            this.functionButton33.OriginalExtraText = null;
            this.functionButton33.OriginalImage = global::ePOS.Properties.Resources.gears_white32;
            this.functionButton33.OriginalText = "MISC";
            this.functionButton33.OverrideDefault.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.functionButton33.OverrideDefault.Back.Color2 = System.Drawing.Color.DarkOrange;
            this.functionButton33.ReloadTextAndImageOnSizeChanged = true;
            this.functionButton33.StateCommon.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.functionButton33.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.functionButton33.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterMiddle;
            this.functionButton33.StateCommon.Content.LongText.Color1 = System.Drawing.Color.White;
            this.functionButton33.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.functionButton33.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton33.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.functionButton33.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.functionButton33.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.functionButton33.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.functionButton33.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.functionButton33.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.functionButton33.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.functionButton33.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.functionButton33.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.functionButton33.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(229, 126, 0);
            this.functionButton33.TabStop = false;
            this.functionButton33.TextWrapping = true;
            this.functionButton33.UseMnemonic = false;
            this.functionButton33.UseSmartMouseDown = false;
            this.functionButton33.Values.ExtraText = resources.GetString("functionButton33.Values.ExtraText");
            this.functionButton33.Values.Image = ((System.Drawing.Image)(resources.GetObject("functionButton33.Values.Image")));
            this.functionButton33.Values.Text = resources.GetString("functionButton33.Values.Text");
            // 
            // cbtnKeyboard
            // 
            resources.ApplyResources(this.cbtnKeyboard, "cbtnKeyboard");
            this.cbtnKeyboard.BgColor = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnKeyboard.BgColorChecked = System.Drawing.Color.DarkOrange;
            this.cbtnKeyboard.BorderColor = System.Drawing.Color.Empty;
            this.cbtnKeyboard.BorderColorChecked = System.Drawing.Color.Empty;
            this.cbtnKeyboard.BorderWidthChecked = -1;
            this.cbtnKeyboard.EditMode = false;
            this.cbtnKeyboard.Name = "cbtnKeyboard";
            this.cbtnKeyboard.OriginalBackImage = null;
            this.cbtnKeyboard.OriginalExtraText = "";
            this.cbtnKeyboard.OriginalImage = global::ePOS.Properties.Resources.keyboard_white32;
            this.cbtnKeyboard.OriginalText = "ON-SCREEN KEYBOARD";
            this.cbtnKeyboard.OverrideDefault.Back.Color1 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnKeyboard.OverrideDefault.Back.Color2 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnKeyboard.ReloadTextAndImageOnSizeChanged = true;
            this.cbtnKeyboard.StateCheckedNormal.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnKeyboard.StateCheckedPressed.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnKeyboard.StateCheckedTracking.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnKeyboard.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnKeyboard.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.cbtnKeyboard.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.cbtnKeyboard.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbtnKeyboard.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.cbtnKeyboard.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.cbtnKeyboard.StateNormal.Back.Color1 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnKeyboard.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnKeyboard.StateTracking.Back.Color1 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnKeyboard.TextWrapping = true;
            this.cbtnKeyboard.Values.Image = ((System.Drawing.Image)(resources.GetObject("cbtnKeyboard.Values.Image")));
            this.cbtnKeyboard.Values.Text = resources.GetString("cbtnKeyboard.Values.Text");
            this.cbtnKeyboard.CheckedChanged += new System.EventHandler(this.cbtnKeyboard_CheckedChanged);
            // 
            // cbtnHideMenus
            // 
            this.cbtnHideMenus.BgColor = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnHideMenus.BgColorChecked = System.Drawing.Color.DarkOrange;
            this.cbtnHideMenus.BorderColor = System.Drawing.Color.Empty;
            this.cbtnHideMenus.BorderColorChecked = System.Drawing.Color.Empty;
            this.cbtnHideMenus.BorderWidthChecked = -1;
            this.cbtnHideMenus.EditMode = false;
            resources.ApplyResources(this.cbtnHideMenus, "cbtnHideMenus");
            this.cbtnHideMenus.Name = "cbtnHideMenus";
            this.cbtnHideMenus.OriginalBackImage = null;
            this.cbtnHideMenus.OriginalExtraText = null;
            this.cbtnHideMenus.OriginalImage = null;
            this.cbtnHideMenus.OriginalText = "«";
            this.cbtnHideMenus.OverrideDefault.Back.Color1 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnHideMenus.OverrideDefault.Back.Color2 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnHideMenus.ReloadTextAndImageOnSizeChanged = true;
            this.cbtnHideMenus.StateCheckedNormal.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnHideMenus.StateCheckedPressed.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnHideMenus.StateCheckedTracking.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnHideMenus.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnHideMenus.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Solid;
            this.cbtnHideMenus.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.cbtnHideMenus.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 22F, System.Drawing.FontStyle.Bold);
            this.cbtnHideMenus.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.cbtnHideMenus.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.cbtnHideMenus.StateNormal.Back.Color1 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnHideMenus.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnHideMenus.StateTracking.Back.Color1 = System.Drawing.Color.FromArgb(68, 102, 221);
            this.cbtnHideMenus.TextWrapping = true;
            this.cbtnHideMenus.Values.ExtraText = resources.GetString("cbtnHideMenus.Values.ExtraText");
            this.cbtnHideMenus.Values.Text = resources.GetString("cbtnHideMenus.Values.Text");
            this.cbtnHideMenus.CheckedChanged += new System.EventHandler(this.cbtnHideMenus_CheckedChanged);
            // 
            // menuLeft
            // 
            this.menuLeft.BackColor = System.Drawing.Color.FromArgb(187, 206, 230);
            resources.ApplyResources(this.menuLeft, "menuLeft");
            this.menuLeft.EditMode = false;
            this.menuLeft.EditModeMultiselect = false;
            this.menuLeft.EnableButtonEditMode = false;
            this.menuLeft.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationLeft;
            this.menuLeft.Name = "menuLeft";
            this.menuLeft.TabBarMultiline = Krypton.Navigator.BarMultiline.Singleline;
            this.menuLeft.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.menuLeft.TabButtonBgColor = System.Drawing.Color.FromArgb(52, 93, 219);
            this.menuLeft.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.Context;
            this.menuLeft.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.menuLeft.TabCheckButtonSelectedBackColor = System.Drawing.Color.Empty;
            this.menuLeft.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.menuLeft.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.LeftRight;
            this.menuLeft.TabCheckButtonSelectedBorderWidth = 6;
            this.menuLeft.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.White;
            this.menuLeft.TabColumnGrowWidth = null;
            this.menuLeft.TabHideBarWhenOnePage = true;
            this.menuLeft.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.menuLeft.TabItemMinSize = new System.Drawing.Size(90, 46);
            this.menuLeft.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.Auto;
            this.menuLeft.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.menuLeft.TabNavigatorMode = Krypton.Navigator.NavigatorMode.BarCheckButtonGroupOutside;
            this.menuLeft.TabNextButtonImage = global::ePOS.Properties.Resources.down_alt;
            this.menuLeft.TabPageBgColor = System.Drawing.Color.Empty;
            this.menuLeft.TabPanelBgColor = System.Drawing.Color.Empty;
            this.menuLeft.TabPanelPrevNextVisible = false;
            this.menuLeft.TabPrevButtonImage = global::ePOS.Properties.Resources.up_alt;
            this.menuLeft.TabRowGrowHeight = null;
            this.menuLeft.TabStop = false;
            // 
            // menuRight
            // 
            this.menuRight.BackColor = System.Drawing.Color.FromArgb(187, 206, 230);
            resources.ApplyResources(this.menuRight, "menuRight");
            this.menuRight.EditMode = false;
            this.menuRight.EditModeMultiselect = false;
            this.menuRight.EnableButtonEditMode = false;
            this.menuRight.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationRight;
            this.menuRight.Name = "menuRight";
            this.menuRight.TabBarMultiline = Krypton.Navigator.BarMultiline.Singleline;
            this.menuRight.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Right;
            this.menuRight.TabButtonBgColor = System.Drawing.Color.FromArgb(52, 93, 219);
            this.menuRight.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.menuRight.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.menuRight.TabCheckButtonSelectedBackColor = System.Drawing.Color.Empty;
            this.menuRight.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.menuRight.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.LeftRight;
            this.menuRight.TabCheckButtonSelectedBorderWidth = 6;
            this.menuRight.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.White;
            this.menuRight.TabColumnGrowWidth = null;
            this.menuRight.TabHideBarWhenOnePage = true;
            this.menuRight.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.menuRight.TabItemMinSize = new System.Drawing.Size(90, 46);
            this.menuRight.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.Auto;
            this.menuRight.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.menuRight.TabNavigatorMode = Krypton.Navigator.NavigatorMode.BarCheckButtonGroupOutside;
            this.menuRight.TabNextButtonImage = global::ePOS.Properties.Resources.down_alt;
            this.menuRight.TabPageBgColor = System.Drawing.Color.Empty;
            this.menuRight.TabPanelBgColor = System.Drawing.Color.Empty;
            this.menuRight.TabPanelPrevNextVisible = false;
            this.menuRight.TabPrevButtonImage = global::ePOS.Properties.Resources.up_alt;
            this.menuRight.TabRowGrowHeight = null;
            this.menuRight.TabStop = false;
            // 
            // menuTop
            // 
            this.menuTop.BackColor = System.Drawing.Color.FromArgb(187, 206, 230);
            resources.ApplyResources(this.menuTop, "menuTop");
            this.menuTop.EditMode = false;
            this.menuTop.EditModeMultiselect = false;
            this.menuTop.EnableButtonEditMode = false;
            this.menuTop.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationTop;
            this.menuTop.Name = "menuTop";
            this.menuTop.TabBarMultiline = Krypton.Navigator.BarMultiline.Singleline;
            this.menuTop.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Top;
            this.menuTop.TabButtonBgColor = System.Drawing.Color.FromArgb(52, 93, 219);
            this.menuTop.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.menuTop.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.menuTop.TabCheckButtonSelectedBackColor = System.Drawing.Color.Empty;
            this.menuTop.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.menuTop.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.LeftRight;
            this.menuTop.TabCheckButtonSelectedBorderWidth = 6;
            this.menuTop.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.White;
            this.menuTop.TabColumnGrowWidth = null;
            this.menuTop.TabHideBarWhenOnePage = true;
            this.menuTop.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.menuTop.TabItemMinSize = new System.Drawing.Size(90, 46);
            this.menuTop.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.Auto;
            this.menuTop.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.menuTop.TabNavigatorMode = Krypton.Navigator.NavigatorMode.BarCheckButtonGroupOutside;
            this.menuTop.TabNextButtonImage = global::ePOS.Properties.Resources.down_alt;
            this.menuTop.TabPageBgColor = System.Drawing.Color.Empty;
            this.menuTop.TabPanelBgColor = System.Drawing.Color.Empty;
            this.menuTop.TabPanelPrevNextVisible = false;
            this.menuTop.TabPrevButtonImage = global::ePOS.Properties.Resources.up_alt;
            this.menuTop.TabRowGrowHeight = null;
            this.menuTop.TabStop = false;
            // 
            // menuBottom
            // 
            this.menuBottom.BackColor = System.Drawing.Color.FromArgb(187, 206, 230);
            resources.ApplyResources(this.menuBottom, "menuBottom");
            this.menuBottom.EditMode = false;
            this.menuBottom.EditModeMultiselect = false;
            this.menuBottom.EnableButtonEditMode = false;
            this.menuBottom.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationBottom;
            this.menuBottom.Name = "menuBottom";
            this.menuBottom.TabBarMultiline = Krypton.Navigator.BarMultiline.Singleline;
            this.menuBottom.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Bottom;
            this.menuBottom.TabButtonBgColor = System.Drawing.Color.FromArgb(52, 93, 219);
            this.menuBottom.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.menuBottom.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.menuBottom.TabCheckButtonSelectedBackColor = System.Drawing.Color.Empty;
            this.menuBottom.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.menuBottom.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.LeftRight;
            this.menuBottom.TabCheckButtonSelectedBorderWidth = 6;
            this.menuBottom.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.White;
            this.menuBottom.TabColumnGrowWidth = null;
            this.menuBottom.TabHideBarWhenOnePage = true;
            this.menuBottom.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.menuBottom.TabItemMinSize = new System.Drawing.Size(90, 46);
            this.menuBottom.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.Auto;
            this.menuBottom.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.menuBottom.TabNavigatorMode = Krypton.Navigator.NavigatorMode.BarCheckButtonGroupOutside;
            this.menuBottom.TabNextButtonImage = global::ePOS.Properties.Resources.down_alt;
            this.menuBottom.TabPageBgColor = System.Drawing.Color.Empty;
            this.menuBottom.TabPanelBgColor = System.Drawing.Color.Empty;
            this.menuBottom.TabPanelPrevNextVisible = false;
            this.menuBottom.TabPrevButtonImage = global::ePOS.Properties.Resources.up_alt;
            this.menuBottom.TabRowGrowHeight = null;
            this.menuBottom.TabStop = false;
            // 
            // AdminUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.pCenter);
            this.Controls.Add(this.menuLeft);
            this.Controls.Add(this.menuRight);
            this.Controls.Add(this.menuTop);
            this.Controls.Add(this.menuBottom);
            this.Controls.Add(this.pTop);
            this.Name = "AdminUC";
            ((System.ComponentModel.ISupportInitialize)(this.pCenter)).EndInit();
            this.pCenter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tpageWelcome)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pTop)).EndInit();
            this.pTop.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Krypton.Toolkit.KryptonPanel pTop;
        private Krypton.Toolkit.KryptonPanel pCenter;
        private GUIs.Common.All.StatusLabel adminStatus1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private GUIs.Common.All.FunctionButton functionButton66;
        private GUIs.Common.All.FunctionButton functionButton78;
        private ePOS.GUI.Controls.Menu.MenuTab menuLeft;
        private ePOS.GUI.Controls.Menu.MenuTab menuRight;
        private ePOS.GUI.Controls.Menu.MenuTab menuTop;
        private ePOS.GUI.Controls.Menu.MenuTab menuBottom;
        private GUIs.Common.All.FunctionButton functionButton33;
        private GUIs.Common.All.FunctionButton functionButton1;
        private Krypton.Navigator.KryptonNavigator tabControl;
        private Krypton.Navigator.KryptonPage tpageWelcome;
        private GUIs.Raw.FastKryptonCheckButton cbtnKeyboard;
        private GUIs.Raw.FastKryptonCheckButton cbtnHideMenus;
        private GUIs.Common.All.FunctionButton btnExitNoLogout;
    }
}
