namespace ePOS.GUI.MainPanels.Order
{
    partial class OrderUC
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrderUC));
            this.wholePanel = new Krypton.Toolkit.KryptonPanel();
            this.panelItems = new System.Windows.Forms.Panel();
            this.clientMenuTab1 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.clientMenuTab2 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.clientMenuTab3 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.clientMenuTab6 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.clientMenuTab7 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.panelBasket = new System.Windows.Forms.Panel();
            this.panelMiddleBasket = new System.Windows.Forms.Panel();
            this.basketCtrl = new GUIs.Common.Order.OrderReceiptBasketCtrl();
            this.menuTab1 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.menuTab2 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.clientMenuTab5 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.clientMenuTab4 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.menuTab3 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.menuTab4 = new ePOS.GUI.Controls.Menu.MenuTab();
            this.loginStatus1 = new GUIs.Common.All.StatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.wholePanel)).BeginInit();
            this.wholePanel.SuspendLayout();
            this.panelItems.SuspendLayout();
            this.panelBasket.SuspendLayout();
            this.panelMiddleBasket.SuspendLayout();
            this.SuspendLayout();
            // 
            // wholePanel
            // 
            this.wholePanel.Controls.Add(this.panelItems);
            this.wholePanel.Controls.Add(this.panelBasket);
            this.wholePanel.Controls.Add(this.menuTab3);
            this.wholePanel.Controls.Add(this.menuTab4);
            resources.ApplyResources(this.wholePanel, "wholePanel");
            this.wholePanel.Name = "wholePanel";
            this.wholePanel.StateCommon.Color1 = System.Drawing.Color.Black;
            // 
            // panelItems
            // 
            this.panelItems.BackColor = System.Drawing.Color.Black;
            this.panelItems.Controls.Add(this.clientMenuTab1);
            this.panelItems.Controls.Add(this.clientMenuTab2);
            this.panelItems.Controls.Add(this.clientMenuTab3);
            this.panelItems.Controls.Add(this.clientMenuTab6);
            this.panelItems.Controls.Add(this.clientMenuTab7);
            resources.ApplyResources(this.panelItems, "panelItems");
            this.panelItems.Name = "panelItems";
            // 
            // clientMenuTab1
            // 
            this.clientMenuTab1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.clientMenuTab1, "clientMenuTab1");
            this.clientMenuTab1.EditMode = false;
            this.clientMenuTab1.EditModeMultiselect = false;
            this.clientMenuTab1.EnableButtonEditMode = false;
            this.clientMenuTab1.MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsMiddle;
            this.clientMenuTab1.Name = "clientMenuTab1";
            this.clientMenuTab1.TabBarMultiline = Krypton.Navigator.BarMultiline.Singleline;
            this.clientMenuTab1.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Right;
            this.clientMenuTab1.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.clientMenuTab1.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.Context;
            this.clientMenuTab1.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.clientMenuTab1.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab1.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab1.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.clientMenuTab1.TabCheckButtonSelectedBorderWidth = -1;
            this.clientMenuTab1.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.clientMenuTab1.TabColumnGrowWidth = null;
            this.clientMenuTab1.TabHideBarWhenOnePage = false;
            this.clientMenuTab1.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab1.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab1.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.clientMenuTab1.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.clientMenuTab1.TabNavigatorMode = Krypton.Navigator.NavigatorMode.BarCheckButtonGroupOutside;
            this.clientMenuTab1.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab1.TabNextButtonImage")));
            this.clientMenuTab1.TabPageBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.clientMenuTab1.TabPanelBgColor = System.Drawing.Color.Black;
            this.clientMenuTab1.TabPanelPrevNextVisible = true;
            this.clientMenuTab1.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab1.TabPrevButtonImage")));
            this.clientMenuTab1.TabRowGrowHeight = null;
            this.clientMenuTab1.TabStop = false;
            // 
            // clientMenuTab2
            // 
            this.clientMenuTab2.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.clientMenuTab2, "clientMenuTab2");
            this.clientMenuTab2.EditMode = false;
            this.clientMenuTab2.EditModeMultiselect = false;
            this.clientMenuTab2.EnableButtonEditMode = false;
            this.clientMenuTab2.MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsBottom;
            this.clientMenuTab2.Name = "clientMenuTab2";
            this.clientMenuTab2.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.clientMenuTab2.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.clientMenuTab2.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.clientMenuTab2.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.clientMenuTab2.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.clientMenuTab2.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab2.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab2.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.clientMenuTab2.TabCheckButtonSelectedBorderWidth = -1;
            this.clientMenuTab2.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.clientMenuTab2.TabColumnGrowWidth = null;
            this.clientMenuTab2.TabHideBarWhenOnePage = true;
            this.clientMenuTab2.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab2.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab2.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.clientMenuTab2.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.clientMenuTab2.TabNavigatorMode = Krypton.Navigator.NavigatorMode.StackCheckButtonHeaderGroup;
            this.clientMenuTab2.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab2.TabNextButtonImage")));
            this.clientMenuTab2.TabPageBgColor = System.Drawing.Color.Black;
            this.clientMenuTab2.TabPanelBgColor = System.Drawing.Color.Black;
            this.clientMenuTab2.TabPanelPrevNextVisible = false;
            this.clientMenuTab2.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab2.TabPrevButtonImage")));
            this.clientMenuTab2.TabRowGrowHeight = 60;
            this.clientMenuTab2.TabStop = false;
            // 
            // clientMenuTab3
            // 
            this.clientMenuTab3.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.clientMenuTab3, "clientMenuTab3");
            this.clientMenuTab3.EditMode = false;
            this.clientMenuTab3.EditModeMultiselect = false;
            this.clientMenuTab3.EnableButtonEditMode = false;
            this.clientMenuTab3.MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsTop;
            this.clientMenuTab3.Name = "clientMenuTab3";
            this.clientMenuTab3.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.clientMenuTab3.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.clientMenuTab3.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.clientMenuTab3.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.clientMenuTab3.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.clientMenuTab3.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab3.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab3.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.clientMenuTab3.TabCheckButtonSelectedBorderWidth = -1;
            this.clientMenuTab3.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.clientMenuTab3.TabColumnGrowWidth = null;
            this.clientMenuTab3.TabHideBarWhenOnePage = true;
            this.clientMenuTab3.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab3.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab3.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.clientMenuTab3.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.clientMenuTab3.TabNavigatorMode = Krypton.Navigator.NavigatorMode.StackCheckButtonHeaderGroup;
            this.clientMenuTab3.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab3.TabNextButtonImage")));
            this.clientMenuTab3.TabPageBgColor = System.Drawing.Color.Black;
            this.clientMenuTab3.TabPanelBgColor = System.Drawing.Color.Black;
            this.clientMenuTab3.TabPanelPrevNextVisible = false;
            this.clientMenuTab3.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab3.TabPrevButtonImage")));
            this.clientMenuTab3.TabRowGrowHeight = 50;
            this.clientMenuTab3.TabStop = false;
            // 
            // clientMenuTab6
            // 
            this.clientMenuTab6.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.clientMenuTab6, "clientMenuTab6");
            this.clientMenuTab6.EditMode = false;
            this.clientMenuTab6.EditModeMultiselect = false;
            this.clientMenuTab6.EnableButtonEditMode = false;
            this.clientMenuTab6.MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsRight;
            this.clientMenuTab6.Name = "clientMenuTab6";
            this.clientMenuTab6.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.clientMenuTab6.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.clientMenuTab6.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.clientMenuTab6.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.clientMenuTab6.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.clientMenuTab6.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab6.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab6.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.clientMenuTab6.TabCheckButtonSelectedBorderWidth = -1;
            this.clientMenuTab6.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.clientMenuTab6.TabColumnGrowWidth = 50;
            this.clientMenuTab6.TabHideBarWhenOnePage = true;
            this.clientMenuTab6.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab6.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab6.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.clientMenuTab6.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.clientMenuTab6.TabNavigatorMode = Krypton.Navigator.NavigatorMode.StackCheckButtonHeaderGroup;
            this.clientMenuTab6.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab6.TabNextButtonImage")));
            this.clientMenuTab6.TabPageBgColor = System.Drawing.Color.Black;
            this.clientMenuTab6.TabPanelBgColor = System.Drawing.Color.Black;
            this.clientMenuTab6.TabPanelPrevNextVisible = false;
            this.clientMenuTab6.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab6.TabPrevButtonImage")));
            this.clientMenuTab6.TabRowGrowHeight = null;
            this.clientMenuTab6.TabStop = false;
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
            this.clientMenuTab7.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.clientMenuTab7.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab7.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab7.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.clientMenuTab7.TabCheckButtonSelectedBorderWidth = -1;
            this.clientMenuTab7.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.clientMenuTab7.TabColumnGrowWidth = 50;
            this.clientMenuTab7.TabHideBarWhenOnePage = true;
            this.clientMenuTab7.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab7.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab7.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.clientMenuTab7.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.clientMenuTab7.TabNavigatorMode = Krypton.Navigator.NavigatorMode.StackCheckButtonHeaderGroup;
            this.clientMenuTab7.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab7.TabNextButtonImage")));
            this.clientMenuTab7.TabPageBgColor = System.Drawing.Color.Black;
            this.clientMenuTab7.TabPanelBgColor = System.Drawing.Color.Black;
            this.clientMenuTab7.TabPanelPrevNextVisible = false;
            this.clientMenuTab7.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab7.TabPrevButtonImage")));
            this.clientMenuTab7.TabRowGrowHeight = null;
            this.clientMenuTab7.TabStop = false;
            // 
            // panelBasket
            // 
            resources.ApplyResources(this.panelBasket, "panelBasket");
            this.panelBasket.BackColor = System.Drawing.Color.Black;
            this.panelBasket.Controls.Add(this.panelMiddleBasket);
            this.panelBasket.Controls.Add(this.menuTab1);
            this.panelBasket.Controls.Add(this.menuTab2);
            this.panelBasket.Controls.Add(this.clientMenuTab5);
            this.panelBasket.Controls.Add(this.clientMenuTab4);
            this.panelBasket.Name = "panelBasket";
            // 
            // panelMiddleBasket
            // 
            resources.ApplyResources(this.panelMiddleBasket, "panelMiddleBasket");
            this.panelMiddleBasket.Controls.Add(this.basketCtrl);
            this.panelMiddleBasket.Controls.Add(this.loginStatus1);
            this.panelMiddleBasket.Name = "panelMiddleBasket";
            // 
            // basketCtrl
            // 
            resources.ApplyResources(this.basketCtrl, "basketCtrl");
            this.basketCtrl.BackColor = System.Drawing.Color.Black;
            this.basketCtrl.BasketFontSize = 10.5F;
            this.basketCtrl.Name = "basketCtrl";
            this.basketCtrl.PanelColumnHeadersVisible = true;
            this.basketCtrl.PanelColumnSeatVisible = true;
            this.basketCtrl.PanelColumnSentVisible = true;
            this.basketCtrl.PanelCustomerHidden = false;
            this.basketCtrl.PanelDiscountHidden = false;
            this.basketCtrl.PanelGratuityHidden = false;
            this.basketCtrl.PanelHoldHidden = false;
            this.basketCtrl.PanelInputBoxVisible = true;
            this.basketCtrl.PanelLoopHidden = false;
            this.basketCtrl.PanelLoyaltyBoxHidden = false;
            this.basketCtrl.PanelPaymentsHidden = false;
            this.basketCtrl.PanelPriceLevelHidden = false;
            this.basketCtrl.PanelPromisedHidden = false;
            this.basketCtrl.PanelRefundHidden = false;
            this.basketCtrl.PanelSelectedVisible = true;
            this.basketCtrl.PanelShowVoidedHidden = false;
            this.basketCtrl.PanelShowVoidedVisible = false;
            this.basketCtrl.PanelSplitTotalHidden = false;
            this.basketCtrl.PanelTagHidden = false;
            this.basketCtrl.PanelTotalFontSize = 26F;
            this.basketCtrl.PanelTotalHeight = 42;
            this.basketCtrl.PanelTotalVisible = true;
            // 
            // menuTab1
            // 
            this.menuTab1.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.menuTab1, "menuTab1");
            this.menuTab1.EditMode = false;
            this.menuTab1.EditModeMultiselect = false;
            this.menuTab1.EnableButtonEditMode = false;
            this.menuTab1.MenuType = StandardDataDb.Entities.Menus.MenuType.BasketBottom;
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
            this.menuTab1.TabColumnGrowWidth = 50;
            this.menuTab1.TabHideBarWhenOnePage = true;
            this.menuTab1.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.menuTab1.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.menuTab1.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.menuTab1.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.menuTab1.TabNavigatorMode = Krypton.Navigator.NavigatorMode.StackCheckButtonHeaderGroup;
            this.menuTab1.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab1.TabNextButtonImage")));
            this.menuTab1.TabPageBgColor = System.Drawing.Color.Black;
            this.menuTab1.TabPanelBgColor = System.Drawing.Color.Black;
            this.menuTab1.TabPanelPrevNextVisible = false;
            this.menuTab1.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab1.TabPrevButtonImage")));
            this.menuTab1.TabRowGrowHeight = null;
            this.menuTab1.TabStop = false;
            // 
            // menuTab2
            // 
            this.menuTab2.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.menuTab2, "menuTab2");
            this.menuTab2.EditMode = false;
            this.menuTab2.EditModeMultiselect = false;
            this.menuTab2.EnableButtonEditMode = false;
            this.menuTab2.MenuType = StandardDataDb.Entities.Menus.MenuType.BasketTop;
            this.menuTab2.Name = "menuTab2";
            this.menuTab2.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.menuTab2.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.menuTab2.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.menuTab2.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.menuTab2.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.menuTab2.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.menuTab2.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.menuTab2.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.menuTab2.TabCheckButtonSelectedBorderWidth = -1;
            this.menuTab2.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.menuTab2.TabColumnGrowWidth = 50;
            this.menuTab2.TabHideBarWhenOnePage = true;
            this.menuTab2.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.menuTab2.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.menuTab2.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.menuTab2.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.menuTab2.TabNavigatorMode = Krypton.Navigator.NavigatorMode.StackCheckButtonHeaderGroup;
            this.menuTab2.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab2.TabNextButtonImage")));
            this.menuTab2.TabPageBgColor = System.Drawing.Color.Black;
            this.menuTab2.TabPanelBgColor = System.Drawing.Color.Black;
            this.menuTab2.TabPanelPrevNextVisible = false;
            this.menuTab2.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab2.TabPrevButtonImage")));
            this.menuTab2.TabRowGrowHeight = null;
            this.menuTab2.TabStop = false;
            // 
            // clientMenuTab5
            // 
            this.clientMenuTab5.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.clientMenuTab5, "clientMenuTab5");
            this.clientMenuTab5.EditMode = false;
            this.clientMenuTab5.EditModeMultiselect = false;
            this.clientMenuTab5.EnableButtonEditMode = false;
            this.clientMenuTab5.MenuType = StandardDataDb.Entities.Menus.MenuType.BasketRight;
            this.clientMenuTab5.Name = "clientMenuTab5";
            this.clientMenuTab5.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.clientMenuTab5.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.clientMenuTab5.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.clientMenuTab5.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.clientMenuTab5.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.clientMenuTab5.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab5.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab5.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.clientMenuTab5.TabCheckButtonSelectedBorderWidth = -1;
            this.clientMenuTab5.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.clientMenuTab5.TabColumnGrowWidth = null;
            this.clientMenuTab5.TabHideBarWhenOnePage = true;
            this.clientMenuTab5.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab5.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab5.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.clientMenuTab5.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.clientMenuTab5.TabNavigatorMode = Krypton.Navigator.NavigatorMode.StackCheckButtonHeaderGroup;
            this.clientMenuTab5.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab5.TabNextButtonImage")));
            this.clientMenuTab5.TabPageBgColor = System.Drawing.Color.Black;
            this.clientMenuTab5.TabPanelBgColor = System.Drawing.Color.Black;
            this.clientMenuTab5.TabPanelPrevNextVisible = false;
            this.clientMenuTab5.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab5.TabPrevButtonImage")));
            this.clientMenuTab5.TabRowGrowHeight = 50;
            this.clientMenuTab5.TabStop = false;
            // 
            // clientMenuTab4
            // 
            this.clientMenuTab4.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.clientMenuTab4, "clientMenuTab4");
            this.clientMenuTab4.EditMode = false;
            this.clientMenuTab4.EditModeMultiselect = false;
            this.clientMenuTab4.EnableButtonEditMode = false;
            this.clientMenuTab4.MenuType = StandardDataDb.Entities.Menus.MenuType.BasketLeft;
            this.clientMenuTab4.Name = "clientMenuTab4";
            this.clientMenuTab4.TabBarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.clientMenuTab4.TabBarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.clientMenuTab4.TabButtonBgColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(93)))), ((int)(((byte)(219)))));
            this.clientMenuTab4.TabButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.clientMenuTab4.TabCellPadding = new System.Windows.Forms.Padding(0);
            this.clientMenuTab4.TabCheckButtonSelectedBackColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab4.TabCheckButtonSelectedBorderColor = System.Drawing.Color.DarkOrange;
            this.clientMenuTab4.TabCheckButtonSelectedBorderDraw = Krypton.Toolkit.PaletteDrawBorders.All;
            this.clientMenuTab4.TabCheckButtonSelectedBorderWidth = -1;
            this.clientMenuTab4.TabCheckButtonSelectedShortTextColor = System.Drawing.Color.Empty;
            this.clientMenuTab4.TabColumnGrowWidth = null;
            this.clientMenuTab4.TabHideBarWhenOnePage = true;
            this.clientMenuTab4.TabItemMaxSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab4.TabItemMinSize = new System.Drawing.Size(90, 90);
            this.clientMenuTab4.TabItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.clientMenuTab4.TabItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.clientMenuTab4.TabNavigatorMode = Krypton.Navigator.NavigatorMode.StackCheckButtonHeaderGroup;
            this.clientMenuTab4.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab4.TabNextButtonImage")));
            this.clientMenuTab4.TabPageBgColor = System.Drawing.Color.Black;
            this.clientMenuTab4.TabPanelBgColor = System.Drawing.Color.Black;
            this.clientMenuTab4.TabPanelPrevNextVisible = false;
            this.clientMenuTab4.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("clientMenuTab4.TabPrevButtonImage")));
            this.clientMenuTab4.TabRowGrowHeight = 50;
            this.clientMenuTab4.TabStop = false;
            // 
            // menuTab3
            // 
            this.menuTab3.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.menuTab3, "menuTab3");
            this.menuTab3.EditMode = false;
            this.menuTab3.EditModeMultiselect = false;
            this.menuTab3.EnableButtonEditMode = false;
            this.menuTab3.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationBottom;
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
            this.menuTab3.TabNavigatorMode = Krypton.Navigator.NavigatorMode.StackCheckButtonHeaderGroup;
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
            this.menuTab4.MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationTop;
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
            this.menuTab4.TabNavigatorMode = Krypton.Navigator.NavigatorMode.StackCheckButtonHeaderGroup;
            this.menuTab4.TabNextButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab4.TabNextButtonImage")));
            this.menuTab4.TabPageBgColor = System.Drawing.Color.Black;
            this.menuTab4.TabPanelBgColor = System.Drawing.Color.Black;
            this.menuTab4.TabPanelPrevNextVisible = false;
            this.menuTab4.TabPrevButtonImage = ((System.Drawing.Image)(resources.GetObject("menuTab4.TabPrevButtonImage")));
            this.menuTab4.TabRowGrowHeight = 60;
            this.menuTab4.TabStop = false;
            // 
            // loginStatus1
            // 
            this.loginStatus1.BackColor = System.Drawing.Color.Black;
            this.loginStatus1.ColorFailure = System.Drawing.Color.Red;
            this.loginStatus1.ColorSuccess = System.Drawing.Color.Green;
            resources.ApplyResources(this.loginStatus1, "loginStatus1");
            this.loginStatus1.ForeColor = System.Drawing.Color.Green;
            this.loginStatus1.HideWhenEmpty = true;
            this.loginStatus1.Name = "loginStatus1";
            this.loginStatus1.UseMnemonic = false;
            // 
            // OrderUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.wholePanel);
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.Name = "OrderUC";
            ((System.ComponentModel.ISupportInitialize)(this.wholePanel)).EndInit();
            this.wholePanel.ResumeLayout(false);
            this.wholePanel.PerformLayout();
            this.panelItems.ResumeLayout(false);
            this.panelBasket.ResumeLayout(false);
            this.panelBasket.PerformLayout();
            this.panelMiddleBasket.ResumeLayout(false);
            this.panelMiddleBasket.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
