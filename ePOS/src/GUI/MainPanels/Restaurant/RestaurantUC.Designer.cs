namespace ePOS.GUI.MainPanels.Restaurant
{
    partial class RestaurantUC {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestaurantUC));
            this.floorsTab1 = new ePOS.GUI.Controls.Restaurant.FloorsTab();
            this.panelPassStatus = new System.Windows.Forms.Panel();
            this.loginStatus1 = new GUIs.Common.All.StatusLabel();
            this.passwordInput1 = new GUIs.Common.Login.PasswordInput();
            this.menuTab1 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.menuTab4 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.menuTab3 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.clientMenuTab7 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.panelPassStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // floorsTab1
            // 
            this.floorsTab1.BackColor = System.Drawing.Color.Black;
            this.floorsTab1.DictDeskReceipts = null;
            this.floorsTab1.DictTabReceipts = null;
            resources.ApplyResources(this.floorsTab1, "floorsTab1");
            this.floorsTab1.Name = "floorsTab1";
            this.floorsTab1.PanelViewModeVisible = true;
            this.floorsTab1.StartupGroupByLastId = null;
            this.floorsTab1.StartupGroupByMode = null;
            this.floorsTab1.StartupSortByMode = null;
            this.floorsTab1.StartupViewArea = null;
            this.floorsTab1.StartupViewMode = null;
            this.floorsTab1.TablesTabsAlwaysEnabled = false;
            this.floorsTab1.TabPageBgColor = System.Drawing.Color.Black;
            this.floorsTab1.TabPanelBgColor = System.Drawing.Color.Black;
            this.floorsTab1.UpdateUserHistoryViewMode = true;
            this.floorsTab1.ClickingViewModes += new System.ComponentModel.CancelEventHandler(this.OnClickingViewModes);
            // 
            // panelPassStatus
            // 
            this.panelPassStatus.Controls.Add(this.loginStatus1);
            this.panelPassStatus.Controls.Add(this.passwordInput1);
            resources.ApplyResources(this.panelPassStatus, "panelPassStatus");
            this.panelPassStatus.Name = "panelPassStatus";
            // 
            // loginStatus1
            // 
            this.loginStatus1.BackColor = System.Drawing.Color.Black;
            this.loginStatus1.ColorFailure = System.Drawing.Color.Red;
            this.loginStatus1.ColorSuccess = System.Drawing.Color.Green;
            resources.ApplyResources(this.loginStatus1, "loginStatus1");
            this.loginStatus1.ForeColor = System.Drawing.Color.Green;
            this.loginStatus1.HideWhenEmpty = false;
            this.loginStatus1.Name = "loginStatus1";
            this.loginStatus1.UseMnemonic = false;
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
            // menuTab1
            // 
            this.menuTab1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.menuTab1, "menuTab1");
            this.menuTab1.EditMode = false;
            this.menuTab1.EditModeMultiselect = false;
            this.menuTab1.EnableButtonEditMode = false;
            this.menuTab1.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationBottom;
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
            // menuTab3
            // 
            this.menuTab3.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.menuTab3, "menuTab3");
            this.menuTab3.EditMode = false;
            this.menuTab3.EditModeMultiselect = false;
            this.menuTab3.EnableButtonEditMode = false;
            this.menuTab3.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationTop;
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
            this.clientMenuTab7.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationLeft;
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
            // RestaurantUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.floorsTab1);
            this.Controls.Add(this.panelPassStatus);
            this.Controls.Add(this.menuTab1);
            this.Controls.Add(this.clientMenuTab7);
            this.Controls.Add(this.menuTab3);
            this.Controls.Add(this.menuTab4);
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.Name = "RestaurantUC";
            this.panelPassStatus.ResumeLayout(false);
            this.panelPassStatus.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ePOS.GUI.Controls.Restaurant.FloorsTab floorsTab1;
        private System.Windows.Forms.Panel panelPassStatus;
        private GUIs.Common.All.StatusLabel loginStatus1;
        private GUIs.Common.Login.PasswordInput passwordInput1;
        private ePOS.GUI.Controls.Menu.MenuTab menuTab4;
        private ePOS.GUI.Controls.Menu.MenuTab menuTab3;
        private ePOS.GUI.Controls.Menu.MenuTab clientMenuTab7;
        private ePOS.GUI.Controls.Menu.MenuTab menuTab1;
    }
}
