namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    partial class ScreenMenusUC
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenMenusUC));
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.tabControl = new Krypton.Navigator.KryptonNavigator();
            this.btnExpertMode = new Krypton.Navigator.ButtonSpecNavigator();
            this.tpageMain = new Krypton.Navigator.KryptonPage();
            this.kryptonPanel9 = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPosMenu = new ScreenMenuButton();
            this.tableOnline = new System.Windows.Forms.TableLayoutPanel();
            this.btnUberMenu = new ScreenMenuButton();
            this.btnOnlineMenu = new ScreenMenuButton();
            this.tpageRestaurant = new Krypton.Navigator.KryptonPage();
            this.kryptonPanel3 = new Krypton.Toolkit.KryptonPanel();
            this.kryptonGroupBox2 = new Krypton.Toolkit.KryptonGroupBox();
            this.panelRestNavs = new Krypton.Toolkit.KryptonPanel();
            this.pictureBox1 = new ScreenMenuPictureBox();
            this.pbRestLeft = new ScreenMenuPictureBox();
            this.pbRestRight = new ScreenMenuPictureBox();
            this.pbRestBottom = new ScreenMenuPictureBox();
            this.pbRestTop = new ScreenMenuPictureBox();
            this.pbRestMisc = new ScreenMenuPictureBox();
            this.kryptonLabel2 = new Krypton.Toolkit.KryptonLabel();
            this.tpageOrder = new Krypton.Navigator.KryptonPage();
            this.kryptonPanel2 = new Krypton.Toolkit.KryptonPanel();
            this.kryptonGroupBox1 = new Krypton.Toolkit.KryptonGroupBox();
            this.pbOrderMisc = new ScreenMenuPictureBox();
            this.kryptonLabel3 = new Krypton.Toolkit.KryptonLabel();
            this.kryptonPanel7 = new Krypton.Toolkit.KryptonPanel();
            this.pictureBox5 = new ScreenMenuPictureBox();
            this.pbOrderBasketTop = new ScreenMenuPictureBox();
            this.pbOrderBasketRight = new ScreenMenuPictureBox();
            this.pbOrderItemsMiddle = new ScreenMenuPictureBox();
            this.pbOrderBottom = new ScreenMenuPictureBox();
            this.tpageSettle = new Krypton.Navigator.KryptonPage();
            this.kryptonPanel5 = new Krypton.Toolkit.KryptonPanel();
            this.kryptonGroupBox3 = new Krypton.Toolkit.KryptonGroupBox();
            this.kryptonPanel8 = new Krypton.Toolkit.KryptonPanel();
            this.pictureBox2 = new ScreenMenuPictureBox();
            this.pbSettleBottom = new ScreenMenuPictureBox();
            this.pbSettleMisc = new ScreenMenuPictureBox();
            this.kryptonLabel4 = new Krypton.Toolkit.KryptonLabel();
            this.tpageAdmin = new Krypton.Navigator.KryptonPage();
            this.kryptonPanel4 = new Krypton.Toolkit.KryptonPanel();
            this.kryptonGroupBox4 = new Krypton.Toolkit.KryptonGroupBox();
            this.kryptonLabel1 = new Krypton.Toolkit.KryptonLabel();
            this.kryptonPanel6 = new Krypton.Toolkit.KryptonPanel();
            this.pictureBox3 = new ScreenMenuPictureBox();
            this.pbAdminRight = new ScreenMenuPictureBox();
            this.pbAdminBottom = new ScreenMenuPictureBox();
            this.pbAdminTop = new ScreenMenuPictureBox();
            this.pbAdminLeft = new ScreenMenuPictureBox();
            this.pbAdminMisc = new ScreenMenuPictureBox();
            this.tpageAll = new Krypton.Navigator.KryptonPage();
            this.menusUC = new MenusUC();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageMain)).BeginInit();
            this.tpageMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel9)).BeginInit();
            this.kryptonPanel9.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableOnline.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageRestaurant)).BeginInit();
            this.tpageRestaurant.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel3)).BeginInit();
            this.kryptonPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2.Panel)).BeginInit();
            this.kryptonGroupBox2.Panel.SuspendLayout();
            this.kryptonGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelRestNavs)).BeginInit();
            this.panelRestNavs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRestLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRestRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRestBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRestTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRestMisc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpageOrder)).BeginInit();
            this.tpageOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
            this.kryptonPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1.Panel)).BeginInit();
            this.kryptonGroupBox1.Panel.SuspendLayout();
            this.kryptonGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbOrderMisc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel7)).BeginInit();
            this.kryptonPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOrderBasketTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOrderBasketRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOrderItemsMiddle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOrderBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpageSettle)).BeginInit();
            this.tpageSettle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel5)).BeginInit();
            this.kryptonPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox3.Panel)).BeginInit();
            this.kryptonGroupBox3.Panel.SuspendLayout();
            this.kryptonGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel8)).BeginInit();
            this.kryptonPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSettleBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSettleMisc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpageAdmin)).BeginInit();
            this.tpageAdmin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel4)).BeginInit();
            this.kryptonPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox4.Panel)).BeginInit();
            this.kryptonGroupBox4.Panel.SuspendLayout();
            this.kryptonGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel6)).BeginInit();
            this.kryptonPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdminRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdminBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdminTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdminLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdminMisc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpageAll)).BeginInit();
            this.tpageAll.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.tabControl);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // tabControl
            // 
            this.tabControl.AllowPageReorder = false;
            this.tabControl.Bar.BarMapExtraText = Krypton.Navigator.MapKryptonPageText.None;
            this.tabControl.Bar.BarMapImage = ((Krypton.Navigator.MapKryptonPageImage)(resources.GetObject("tabControl.Bar.BarMapImage")));
            this.tabControl.Bar.BarMapText = Krypton.Navigator.MapKryptonPageText.Text;
            this.tabControl.Bar.BarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.tabControl.Bar.BarOrientation = Krypton.Toolkit.VisualOrientation.Top;
            this.tabControl.Bar.CheckButtonStyle = Krypton.Toolkit.ButtonStyle.Standalone;
            this.tabControl.Bar.ItemAlignment = Krypton.Toolkit.RelativePositionAlign.Near;
            this.tabControl.Bar.ItemMaximumSize = new System.Drawing.Size(200, 200);
            this.tabControl.Bar.ItemMinimumSize = new System.Drawing.Size(60, 36);
            this.tabControl.Bar.ItemOrientation = Krypton.Toolkit.ButtonOrientation.Auto;
            this.tabControl.Bar.ItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.tabControl.Bar.TabBorderStyle = Krypton.Toolkit.TabBorderStyle.RoundedOutsizeMedium;
            this.tabControl.Bar.TabStyle = Krypton.Toolkit.TabStyle.HighProfile;
            this.tabControl.Button.ButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.None;
            this.tabControl.Button.ButtonSpecs.Add(this.btnExpertMode);
            this.tabControl.Button.CloseButtonAction = Krypton.Navigator.CloseButtonAction.RemovePageAndDispose;
            this.tabControl.Button.CloseButtonDisplay = Krypton.Navigator.ButtonDisplay.Hide;
            this.tabControl.Button.ContextButtonAction = Krypton.Navigator.ContextButtonAction.SelectPage;
            this.tabControl.Button.ContextButtonDisplay = Krypton.Navigator.ButtonDisplay.Logic;
            this.tabControl.Button.ContextMenuMapImage = Krypton.Navigator.MapKryptonPageImage.Small;
            this.tabControl.Button.ContextMenuMapText = Krypton.Navigator.MapKryptonPageText.TextTitle;
            this.tabControl.Button.NextButtonAction = Krypton.Navigator.DirectionButtonAction.ModeAppropriateAction;
            this.tabControl.Button.NextButtonDisplay = Krypton.Navigator.ButtonDisplay.Logic;
            this.tabControl.Button.PreviousButtonAction = Krypton.Navigator.DirectionButtonAction.ModeAppropriateAction;
            this.tabControl.Button.PreviousButtonDisplay = Krypton.Navigator.ButtonDisplay.Logic;
            this.tabControl.ControlKryptonFormFeatures = false;
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.NavigatorMode = Krypton.Navigator.NavigatorMode.BarTabGroup;
            this.tabControl.Owner = null;
            this.tabControl.PageBackStyle = (Krypton.Toolkit.PaletteBackStyle)19;
            this.tabControl.Pages.AddRange(new Krypton.Navigator.KryptonPage[] {
            this.tpageMain,
            this.tpageRestaurant,
            this.tpageOrder,
            this.tpageSettle,
            this.tpageAdmin,
            this.tpageAll});
            this.tabControl.SelectedIndex = 0;
            this.tabControl.StateCommon.Tab.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            // 
            // btnExpertMode
            // 
            resources.ApplyResources(this.btnExpertMode, "btnExpertMode");
            this.btnExpertMode.Image = global::ePOS.Properties.Resources.carousel32;
            this.btnExpertMode.UniqueName = "44C92E7F299047CCB79904116498BAFD";
            this.btnExpertMode.Click += new System.EventHandler(this.btnExpertMode_Click);
            // 
            // tpageMain
            // 
            this.tpageMain.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageMain.Controls.Add(this.kryptonPanel9);
            this.tpageMain.Flags = 65534;
            this.tpageMain.ImageSmall = global::ePOS.Properties.Resources.home_16;
            this.tpageMain.LastVisibleSet = true;
            resources.ApplyResources(this.tpageMain, "tpageMain");
            this.tpageMain.Name = "tpageMain";
            this.tpageMain.StateCommon.Tab.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.tpageMain.UniqueName = "6443D4C63BA04AB5898269969416A920";
            // 
            // kryptonPanel9
            // 
            this.kryptonPanel9.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.kryptonPanel9, "kryptonPanel9");
            this.kryptonPanel9.Name = "kryptonPanel9";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnPosMenu, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableOnline, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnPosMenu
            // 
            resources.ApplyResources(this.btnPosMenu, "btnPosMenu");
            this.btnPosMenu.BgColor = System.Drawing.Color.Empty;
            this.btnPosMenu.EditMode = false;
            this.btnPosMenu.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Order;
            this.btnPosMenu.Menu_Id = null;
            this.btnPosMenu.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsMiddle;
            this.btnPosMenu.Name = "btnPosMenu";
            this.btnPosMenu.OriginalBackImage = null;
            this.btnPosMenu.OriginalExtraText = "POS Menu";
            this.btnPosMenu.OriginalImage = global::ePOS.Properties.Resources.menu_orderItemsMiddle;
            this.btnPosMenu.OriginalText = "";
            this.btnPosMenu.ReloadTextAndImageOnSizeChanged = true;
            this.btnPosMenu.StateCommon.Border.Color1 = System.Drawing.Color.Blue;
            this.btnPosMenu.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnPosMenu.StateCommon.Border.Width = 3;
            this.btnPosMenu.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnPosMenu.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnPosMenu.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnPosMenu.StateCommon.Content.ShortText.MultiLine = Krypton.Toolkit.InheritBool.True;
            this.btnPosMenu.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(255, 228, 138);
            this.btnPosMenu.TextWrapping = true;
            this.btnPosMenu.UseMnemonic = false;
            this.btnPosMenu.Values.ExtraText = resources.GetString("btnPosMenu.Values.ExtraText");
            this.btnPosMenu.Values.Image = global::ePOS.Properties.Resources.menu_orderItemsMiddle;
            this.btnPosMenu.Values.Text = resources.GetString("btnPosMenu.Values.Text");
            this.btnPosMenu.Click += new System.EventHandler(this.btnMenuButton_Click);
            // 
            // tableOnline
            // 
            resources.ApplyResources(this.tableOnline, "tableOnline");
            this.tableOnline.Controls.Add(this.btnUberMenu, 1, 0);
            this.tableOnline.Controls.Add(this.btnOnlineMenu, 0, 0);
            this.tableOnline.Name = "tableOnline";
            // 
            // btnUberMenu
            // 
            resources.ApplyResources(this.btnUberMenu, "btnUberMenu");
            this.btnUberMenu.BgColor = System.Drawing.Color.Empty;
            this.btnUberMenu.EditMode = false;
            this.btnUberMenu.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Online;
            this.btnUberMenu.Menu_Id = null;
            this.btnUberMenu.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsMiddle;
            this.btnUberMenu.Name = "btnUberMenu";
            this.btnUberMenu.OriginalBackImage = null;
            this.btnUberMenu.OriginalExtraText = "Uber Menu";
            this.btnUberMenu.OriginalImage = global::ePOS.Properties.Resources.ubereats_logo_64w;
            this.btnUberMenu.OriginalText = "";
            this.btnUberMenu.ReloadTextAndImageOnSizeChanged = true;
            this.btnUberMenu.StateCommon.Border.Color1 = System.Drawing.Color.Green;
            this.btnUberMenu.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnUberMenu.StateCommon.Border.Width = 1;
            this.btnUberMenu.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnUberMenu.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnUberMenu.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnUberMenu.StateCommon.Content.ShortText.MultiLine = Krypton.Toolkit.InheritBool.True;
            this.btnUberMenu.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(255, 228, 138);
            this.btnUberMenu.TextWrapping = true;
            this.btnUberMenu.UseMnemonic = false;
            this.btnUberMenu.Values.ExtraText = resources.GetString("btnUberMenu.Values.ExtraText");
            this.btnUberMenu.Values.Image = global::ePOS.Properties.Resources.ubereats_logo_64w;
            this.btnUberMenu.Values.Text = resources.GetString("btnUberMenu.Values.Text");
            this.btnUberMenu.Click += new System.EventHandler(this.btnMenuButton_Click);
            // 
            // btnOnlineMenu
            // 
            resources.ApplyResources(this.btnOnlineMenu, "btnOnlineMenu");
            this.btnOnlineMenu.BgColor = System.Drawing.Color.Empty;
            this.btnOnlineMenu.EditMode = false;
            this.btnOnlineMenu.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Online;
            this.btnOnlineMenu.Menu_Id = null;
            this.btnOnlineMenu.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsMiddle;
            this.btnOnlineMenu.Name = "btnOnlineMenu";
            this.btnOnlineMenu.OriginalBackImage = null;
            this.btnOnlineMenu.OriginalExtraText = "Online Menu";
            this.btnOnlineMenu.OriginalImage = global::ePOS.Properties.Resources.network;
            this.btnOnlineMenu.OriginalText = "";
            this.btnOnlineMenu.ReloadTextAndImageOnSizeChanged = true;
            this.btnOnlineMenu.StateCommon.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.btnOnlineMenu.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnOnlineMenu.StateCommon.Border.Width = 2;
            this.btnOnlineMenu.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnOnlineMenu.StateCommon.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
            this.btnOnlineMenu.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnOnlineMenu.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btnOnlineMenu.StateCommon.Content.ShortText.MultiLine = Krypton.Toolkit.InheritBool.True;
            this.btnOnlineMenu.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(255, 228, 138);
            this.btnOnlineMenu.TextWrapping = true;
            this.btnOnlineMenu.UseMnemonic = false;
            this.btnOnlineMenu.Values.ExtraText = resources.GetString("btnOnlineMenu.Values.ExtraText");
            this.btnOnlineMenu.Values.Image = global::ePOS.Properties.Resources.network;
            this.btnOnlineMenu.Values.Text = resources.GetString("btnOnlineMenu.Values.Text");
            this.btnOnlineMenu.Click += new System.EventHandler(this.btnMenuButton_Click);
            // 
            // tpageRestaurant
            // 
            this.tpageRestaurant.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageRestaurant.Controls.Add(this.kryptonPanel3);
            this.tpageRestaurant.Flags = 65534;
            this.tpageRestaurant.LastVisibleSet = true;
            resources.ApplyResources(this.tpageRestaurant, "tpageRestaurant");
            this.tpageRestaurant.Name = "tpageRestaurant";
            this.tpageRestaurant.UniqueName = "A25E30D743874416DDAF148B68937074";
            // 
            // kryptonPanel3
            // 
            this.kryptonPanel3.Controls.Add(this.kryptonGroupBox2);
            resources.ApplyResources(this.kryptonPanel3, "kryptonPanel3");
            this.kryptonPanel3.Name = "kryptonPanel3";
            // 
            // kryptonGroupBox2
            // 
            resources.ApplyResources(this.kryptonGroupBox2, "kryptonGroupBox2");
            this.kryptonGroupBox2.Name = "kryptonGroupBox2";
            this.kryptonGroupBox2.Panel.Controls.Add(this.panelRestNavs);
            this.kryptonGroupBox2.Panel.Controls.Add(this.pbRestMisc);
            this.kryptonGroupBox2.Panel.Controls.Add(this.kryptonLabel2);
            this.kryptonGroupBox2.Values.Heading = resources.GetString("kryptonGroupBox2.Values.Heading");
            // 
            // panelRestNavs
            // 
            resources.ApplyResources(this.panelRestNavs, "panelRestNavs");
            this.panelRestNavs.Controls.Add(this.pictureBox1);
            this.panelRestNavs.Controls.Add(this.pbRestLeft);
            this.panelRestNavs.Controls.Add(this.pbRestRight);
            this.panelRestNavs.Controls.Add(this.pbRestBottom);
            this.panelRestNavs.Controls.Add(this.pbRestTop);
            this.panelRestNavs.Name = "panelRestNavs";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.EnableGrayscale = true;
            this.pictureBox1.Image = global::ePOS.Properties.Resources.menu_restFloor;
            this.pictureBox1.Menu_CtrlMode = null;
            this.pictureBox1.Menu_Id = null;
            this.pictureBox1.Menu_MenuType = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // pbRestLeft
            // 
            this.pbRestLeft.BackColor = System.Drawing.Color.Transparent;
            this.pbRestLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbRestLeft, "pbRestLeft");
            this.pbRestLeft.EnableGrayscale = true;
            this.pbRestLeft.Image = global::ePOS.Properties.Resources.menu_restLeft;
            this.pbRestLeft.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Restaurant;
            this.pbRestLeft.Menu_Id = null;
            this.pbRestLeft.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationLeft;
            this.pbRestLeft.Name = "pbRestLeft";
            this.pbRestLeft.TabStop = false;
            this.pbRestLeft.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbRestLeft.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbRestLeft.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // pbRestRight
            // 
            this.pbRestRight.BackColor = System.Drawing.Color.Transparent;
            this.pbRestRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbRestRight, "pbRestRight");
            this.pbRestRight.EnableGrayscale = true;
            this.pbRestRight.Image = global::ePOS.Properties.Resources.menu_restLeft;
            this.pbRestRight.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Restaurant;
            this.pbRestRight.Menu_Id = null;
            this.pbRestRight.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationRight;
            this.pbRestRight.Name = "pbRestRight";
            this.pbRestRight.TabStop = false;
            this.pbRestRight.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbRestRight.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbRestRight.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // pbRestBottom
            // 
            this.pbRestBottom.BackColor = System.Drawing.Color.Transparent;
            this.pbRestBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbRestBottom, "pbRestBottom");
            this.pbRestBottom.EnableGrayscale = true;
            this.pbRestBottom.Image = global::ePOS.Properties.Resources.menu_restBottom;
            this.pbRestBottom.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Restaurant;
            this.pbRestBottom.Menu_Id = null;
            this.pbRestBottom.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationBottom;
            this.pbRestBottom.Name = "pbRestBottom";
            this.pbRestBottom.TabStop = false;
            this.pbRestBottom.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbRestBottom.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbRestBottom.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // pbRestTop
            // 
            this.pbRestTop.BackColor = System.Drawing.Color.Transparent;
            this.pbRestTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbRestTop, "pbRestTop");
            this.pbRestTop.EnableGrayscale = true;
            this.pbRestTop.Image = global::ePOS.Properties.Resources.menu_restBottom;
            this.pbRestTop.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Restaurant;
            this.pbRestTop.Menu_Id = null;
            this.pbRestTop.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationTop;
            this.pbRestTop.Name = "pbRestTop";
            this.pbRestTop.TabStop = false;
            this.pbRestTop.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbRestTop.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbRestTop.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // pbRestMisc
            // 
            resources.ApplyResources(this.pbRestMisc, "pbRestMisc");
            this.pbRestMisc.BackColor = System.Drawing.Color.Transparent;
            this.pbRestMisc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbRestMisc.EnableGrayscale = true;
            this.pbRestMisc.Image = global::ePOS.Properties.Resources.menu_restMisc;
            this.pbRestMisc.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Restaurant;
            this.pbRestMisc.Menu_Id = null;
            this.pbRestMisc.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.Miscellaneous;
            this.pbRestMisc.Name = "pbRestMisc";
            this.pbRestMisc.TabStop = false;
            this.pbRestMisc.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbRestMisc.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbRestMisc.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // tpageOrder
            // 
            this.tpageOrder.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageOrder.Controls.Add(this.kryptonPanel2);
            this.tpageOrder.Flags = 65534;
            this.tpageOrder.LastVisibleSet = true;
            resources.ApplyResources(this.tpageOrder, "tpageOrder");
            this.tpageOrder.Name = "tpageOrder";
            this.tpageOrder.UniqueName = "74A2A7742B7C44E47DAD4E9E386C9AB1";
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Controls.Add(this.kryptonGroupBox1);
            resources.ApplyResources(this.kryptonPanel2, "kryptonPanel2");
            this.kryptonPanel2.Name = "kryptonPanel2";
            // 
            // kryptonGroupBox1
            // 
            resources.ApplyResources(this.kryptonGroupBox1, "kryptonGroupBox1");
            this.kryptonGroupBox1.Name = "kryptonGroupBox1";
            this.kryptonGroupBox1.Panel.Controls.Add(this.pbOrderMisc);
            this.kryptonGroupBox1.Panel.Controls.Add(this.kryptonLabel3);
            this.kryptonGroupBox1.Panel.Controls.Add(this.kryptonPanel7);
            this.kryptonGroupBox1.Values.Heading = resources.GetString("kryptonGroupBox1.Values.Heading");
            // 
            // pbOrderMisc
            // 
            resources.ApplyResources(this.pbOrderMisc, "pbOrderMisc");
            this.pbOrderMisc.BackColor = System.Drawing.Color.Transparent;
            this.pbOrderMisc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbOrderMisc.EnableGrayscale = true;
            this.pbOrderMisc.Image = global::ePOS.Properties.Resources.menu_orderMisc;
            this.pbOrderMisc.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Order;
            this.pbOrderMisc.Menu_Id = null;
            this.pbOrderMisc.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.Miscellaneous;
            this.pbOrderMisc.Name = "pbOrderMisc";
            this.pbOrderMisc.TabStop = false;
            this.pbOrderMisc.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbOrderMisc.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbOrderMisc.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonPanel7
            // 
            resources.ApplyResources(this.kryptonPanel7, "kryptonPanel7");
            this.kryptonPanel7.Controls.Add(this.pictureBox5);
            this.kryptonPanel7.Controls.Add(this.pbOrderBasketTop);
            this.kryptonPanel7.Controls.Add(this.pbOrderBasketRight);
            this.kryptonPanel7.Controls.Add(this.pbOrderItemsMiddle);
            this.kryptonPanel7.Controls.Add(this.pbOrderBottom);
            this.kryptonPanel7.Name = "kryptonPanel7";
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.EnableGrayscale = true;
            this.pictureBox5.Image = global::ePOS.Properties.Resources.menu_orderBasket;
            this.pictureBox5.Menu_CtrlMode = null;
            this.pictureBox5.Menu_Id = null;
            this.pictureBox5.Menu_MenuType = null;
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // pbOrderBasketTop
            // 
            this.pbOrderBasketTop.BackColor = System.Drawing.Color.Transparent;
            this.pbOrderBasketTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbOrderBasketTop, "pbOrderBasketTop");
            this.pbOrderBasketTop.EnableGrayscale = true;
            this.pbOrderBasketTop.Image = global::ePOS.Properties.Resources.menu_orderBasketTop;
            this.pbOrderBasketTop.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Order;
            this.pbOrderBasketTop.Menu_Id = null;
            this.pbOrderBasketTop.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.BasketTop;
            this.pbOrderBasketTop.Name = "pbOrderBasketTop";
            this.pbOrderBasketTop.TabStop = false;
            this.pbOrderBasketTop.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbOrderBasketTop.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbOrderBasketTop.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // pbOrderBasketRight
            // 
            this.pbOrderBasketRight.BackColor = System.Drawing.Color.Transparent;
            this.pbOrderBasketRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbOrderBasketRight, "pbOrderBasketRight");
            this.pbOrderBasketRight.EnableGrayscale = true;
            this.pbOrderBasketRight.Image = global::ePOS.Properties.Resources.menu_orderBasketRight;
            this.pbOrderBasketRight.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Order;
            this.pbOrderBasketRight.Menu_Id = null;
            this.pbOrderBasketRight.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.BasketRight;
            this.pbOrderBasketRight.Name = "pbOrderBasketRight";
            this.pbOrderBasketRight.TabStop = false;
            this.pbOrderBasketRight.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbOrderBasketRight.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbOrderBasketRight.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // pbOrderItemsMiddle
            // 
            this.pbOrderItemsMiddle.BackColor = System.Drawing.Color.Transparent;
            this.pbOrderItemsMiddle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbOrderItemsMiddle, "pbOrderItemsMiddle");
            this.pbOrderItemsMiddle.EnableGrayscale = true;
            this.pbOrderItemsMiddle.Image = global::ePOS.Properties.Resources.menu_orderItemsMiddle;
            this.pbOrderItemsMiddle.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Order;
            this.pbOrderItemsMiddle.Menu_Id = null;
            this.pbOrderItemsMiddle.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.ItemsMiddle;
            this.pbOrderItemsMiddle.Name = "pbOrderItemsMiddle";
            this.pbOrderItemsMiddle.TabStop = false;
            this.pbOrderItemsMiddle.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbOrderItemsMiddle.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbOrderItemsMiddle.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // pbOrderBottom
            // 
            this.pbOrderBottom.BackColor = System.Drawing.Color.Transparent;
            this.pbOrderBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbOrderBottom, "pbOrderBottom");
            this.pbOrderBottom.EnableGrayscale = true;
            this.pbOrderBottom.Image = global::ePOS.Properties.Resources.menu_orderBottom;
            this.pbOrderBottom.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Order;
            this.pbOrderBottom.Menu_Id = null;
            this.pbOrderBottom.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationBottom;
            this.pbOrderBottom.Name = "pbOrderBottom";
            this.pbOrderBottom.TabStop = false;
            this.pbOrderBottom.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbOrderBottom.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbOrderBottom.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // tpageSettle
            // 
            this.tpageSettle.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageSettle.Controls.Add(this.kryptonPanel5);
            this.tpageSettle.Flags = 65534;
            this.tpageSettle.LastVisibleSet = true;
            resources.ApplyResources(this.tpageSettle, "tpageSettle");
            this.tpageSettle.Name = "tpageSettle";
            this.tpageSettle.UniqueName = "C3BA747F91924E0FE89942E5EB762836";
            // 
            // kryptonPanel5
            // 
            this.kryptonPanel5.Controls.Add(this.kryptonGroupBox3);
            resources.ApplyResources(this.kryptonPanel5, "kryptonPanel5");
            this.kryptonPanel5.Name = "kryptonPanel5";
            // 
            // kryptonGroupBox3
            // 
            resources.ApplyResources(this.kryptonGroupBox3, "kryptonGroupBox3");
            this.kryptonGroupBox3.Name = "kryptonGroupBox3";
            this.kryptonGroupBox3.Panel.Controls.Add(this.kryptonPanel8);
            this.kryptonGroupBox3.Panel.Controls.Add(this.pbSettleMisc);
            this.kryptonGroupBox3.Panel.Controls.Add(this.kryptonLabel4);
            this.kryptonGroupBox3.Values.Heading = resources.GetString("kryptonGroupBox3.Values.Heading");
            // 
            // kryptonPanel8
            // 
            resources.ApplyResources(this.kryptonPanel8, "kryptonPanel8");
            this.kryptonPanel8.Controls.Add(this.pictureBox2);
            this.kryptonPanel8.Controls.Add(this.pbSettleBottom);
            this.kryptonPanel8.Name = "kryptonPanel8";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.EnableGrayscale = true;
            this.pictureBox2.Image = global::ePOS.Properties.Resources.menu_settlePays;
            this.pictureBox2.Menu_CtrlMode = null;
            this.pictureBox2.Menu_Id = null;
            this.pictureBox2.Menu_MenuType = null;
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pbSettleBottom
            // 
            this.pbSettleBottom.BackColor = System.Drawing.Color.Transparent;
            this.pbSettleBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbSettleBottom, "pbSettleBottom");
            this.pbSettleBottom.EnableGrayscale = true;
            this.pbSettleBottom.Image = global::ePOS.Properties.Resources.menu_settleBottom;
            this.pbSettleBottom.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Settlement;
            this.pbSettleBottom.Menu_Id = null;
            this.pbSettleBottom.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationBottom;
            this.pbSettleBottom.Name = "pbSettleBottom";
            this.pbSettleBottom.TabStop = false;
            this.pbSettleBottom.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbSettleBottom.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbSettleBottom.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // pbSettleMisc
            // 
            resources.ApplyResources(this.pbSettleMisc, "pbSettleMisc");
            this.pbSettleMisc.BackColor = System.Drawing.Color.Transparent;
            this.pbSettleMisc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbSettleMisc.EnableGrayscale = true;
            this.pbSettleMisc.Image = global::ePOS.Properties.Resources.menu_adminMisc;
            this.pbSettleMisc.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Settlement;
            this.pbSettleMisc.Menu_Id = null;
            this.pbSettleMisc.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.Miscellaneous;
            this.pbSettleMisc.Name = "pbSettleMisc";
            this.pbSettleMisc.TabStop = false;
            this.pbSettleMisc.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbSettleMisc.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbSettleMisc.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // tpageAdmin
            // 
            this.tpageAdmin.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageAdmin.Controls.Add(this.kryptonPanel4);
            this.tpageAdmin.Flags = 65534;
            this.tpageAdmin.LastVisibleSet = true;
            resources.ApplyResources(this.tpageAdmin, "tpageAdmin");
            this.tpageAdmin.Name = "tpageAdmin";
            this.tpageAdmin.UniqueName = "47A5421EFBD348F55DAD81CFEA3F0D1E";
            // 
            // kryptonPanel4
            // 
            this.kryptonPanel4.Controls.Add(this.kryptonGroupBox4);
            resources.ApplyResources(this.kryptonPanel4, "kryptonPanel4");
            this.kryptonPanel4.Name = "kryptonPanel4";
            // 
            // kryptonGroupBox4
            // 
            resources.ApplyResources(this.kryptonGroupBox4, "kryptonGroupBox4");
            this.kryptonGroupBox4.Name = "kryptonGroupBox4";
            this.kryptonGroupBox4.Panel.Controls.Add(this.kryptonLabel1);
            this.kryptonGroupBox4.Panel.Controls.Add(this.kryptonPanel6);
            this.kryptonGroupBox4.Panel.Controls.Add(this.pbAdminMisc);
            this.kryptonGroupBox4.Values.Heading = resources.GetString("kryptonGroupBox4.Values.Heading");
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonPanel6
            // 
            resources.ApplyResources(this.kryptonPanel6, "kryptonPanel6");
            this.kryptonPanel6.Controls.Add(this.pictureBox3);
            this.kryptonPanel6.Controls.Add(this.pbAdminRight);
            this.kryptonPanel6.Controls.Add(this.pbAdminBottom);
            this.kryptonPanel6.Controls.Add(this.pbAdminTop);
            this.kryptonPanel6.Controls.Add(this.pbAdminLeft);
            this.kryptonPanel6.Name = "kryptonPanel6";
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.EnableGrayscale = true;
            this.pictureBox3.Image = global::ePOS.Properties.Resources.menu_adminMiddle;
            this.pictureBox3.Menu_CtrlMode = null;
            this.pictureBox3.Menu_Id = null;
            this.pictureBox3.Menu_MenuType = null;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // pbAdminRight
            // 
            this.pbAdminRight.BackColor = System.Drawing.Color.Transparent;
            this.pbAdminRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbAdminRight, "pbAdminRight");
            this.pbAdminRight.EnableGrayscale = true;
            this.pbAdminRight.Image = global::ePOS.Properties.Resources.menu_adminRight;
            this.pbAdminRight.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Admin;
            this.pbAdminRight.Menu_Id = null;
            this.pbAdminRight.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationRight;
            this.pbAdminRight.Name = "pbAdminRight";
            this.pbAdminRight.TabStop = false;
            this.pbAdminRight.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbAdminRight.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbAdminRight.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // pbAdminBottom
            // 
            this.pbAdminBottom.BackColor = System.Drawing.Color.Transparent;
            this.pbAdminBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbAdminBottom, "pbAdminBottom");
            this.pbAdminBottom.EnableGrayscale = true;
            this.pbAdminBottom.Image = global::ePOS.Properties.Resources.menu_adminBottom;
            this.pbAdminBottom.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Admin;
            this.pbAdminBottom.Menu_Id = null;
            this.pbAdminBottom.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationBottom;
            this.pbAdminBottom.Name = "pbAdminBottom";
            this.pbAdminBottom.TabStop = false;
            this.pbAdminBottom.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbAdminBottom.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbAdminBottom.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // pbAdminTop
            // 
            this.pbAdminTop.BackColor = System.Drawing.Color.Transparent;
            this.pbAdminTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbAdminTop, "pbAdminTop");
            this.pbAdminTop.EnableGrayscale = true;
            this.pbAdminTop.Image = global::ePOS.Properties.Resources.menu_adminTop;
            this.pbAdminTop.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Admin;
            this.pbAdminTop.Menu_Id = null;
            this.pbAdminTop.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationTop;
            this.pbAdminTop.Name = "pbAdminTop";
            this.pbAdminTop.TabStop = false;
            this.pbAdminTop.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbAdminTop.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbAdminTop.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // pbAdminLeft
            // 
            this.pbAdminLeft.BackColor = System.Drawing.Color.Transparent;
            this.pbAdminLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbAdminLeft, "pbAdminLeft");
            this.pbAdminLeft.EnableGrayscale = true;
            this.pbAdminLeft.Image = global::ePOS.Properties.Resources.menu_adminLeft;
            this.pbAdminLeft.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Admin;
            this.pbAdminLeft.Menu_Id = null;
            this.pbAdminLeft.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.NavigationLeft;
            this.pbAdminLeft.Name = "pbAdminLeft";
            this.pbAdminLeft.TabStop = false;
            this.pbAdminLeft.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbAdminLeft.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbAdminLeft.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // pbAdminMisc
            // 
            resources.ApplyResources(this.pbAdminMisc, "pbAdminMisc");
            this.pbAdminMisc.BackColor = System.Drawing.Color.Transparent;
            this.pbAdminMisc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbAdminMisc.EnableGrayscale = true;
            this.pbAdminMisc.Image = global::ePOS.Properties.Resources.menu_adminMisc;
            this.pbAdminMisc.Menu_CtrlMode = StandardDataDb.Entities.FlexPanels.CtrlModes.Admin;
            this.pbAdminMisc.Menu_Id = null;
            this.pbAdminMisc.Menu_MenuType = StandardDataDb.Entities.Menus.MenuType.Miscellaneous;
            this.pbAdminMisc.Name = "pbAdminMisc";
            this.pbAdminMisc.TabStop = false;
            this.pbAdminMisc.Click += new System.EventHandler(this.btnMenuButton_Click);
            this.pbAdminMisc.MouseLeave += new System.EventHandler(this.pb_MouseLeave);
            this.pbAdminMisc.MouseHover += new System.EventHandler(this.pb_MouseHover);
            // 
            // tpageAll
            // 
            this.tpageAll.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageAll.Controls.Add(this.menusUC);
            this.tpageAll.Flags = 65534;
            this.tpageAll.LastVisibleSet = true;
            resources.ApplyResources(this.tpageAll, "tpageAll");
            this.tpageAll.Name = "tpageAll";
            this.tpageAll.StateCommon.Tab.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic);
            this.tpageAll.UniqueName = "82A52310E0D5456BB4A8C78ABAFD090A";
            // 
            // menusUC
            // 
            this.menusUC.AddButtonVisible = false;
            resources.ApplyResources(this.menusUC, "menusUC");
            this.menusUC.DefaultButtonVisible = false;
            this.menusUC.DeleteButtonVisible = false;
            this.menusUC.DgvAllowUserToDeleteRows = false;
            this.menusUC.DuplicateButtonVisible = false;
            this.menusUC.EditButtonVisible = true;
            this.menusUC.EnableShowHideDgvColumns = true;
            this.menusUC.FingerprintEnabled = false;
            this.menusUC.Name = "menusUC";
            this.menusUC.SelectionModeEnabled = false;
            this.menusUC.SelectionModeMultiple = false;
            // 
            // ScreenMenusUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "ScreenMenusUC";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tpageMain)).EndInit();
            this.tpageMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel9)).EndInit();
            this.kryptonPanel9.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableOnline.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tpageRestaurant)).EndInit();
            this.tpageRestaurant.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel3)).EndInit();
            this.kryptonPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2.Panel)).EndInit();
            this.kryptonGroupBox2.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).EndInit();
            this.kryptonGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelRestNavs)).EndInit();
            this.panelRestNavs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRestLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRestRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRestBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRestTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRestMisc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpageOrder)).EndInit();
            this.tpageOrder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
            this.kryptonPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1.Panel)).EndInit();
            this.kryptonGroupBox1.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).EndInit();
            this.kryptonGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbOrderMisc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel7)).EndInit();
            this.kryptonPanel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOrderBasketTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOrderBasketRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOrderItemsMiddle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOrderBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpageSettle)).EndInit();
            this.tpageSettle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel5)).EndInit();
            this.kryptonPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox3.Panel)).EndInit();
            this.kryptonGroupBox3.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox3)).EndInit();
            this.kryptonGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel8)).EndInit();
            this.kryptonPanel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSettleBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSettleMisc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpageAdmin)).EndInit();
            this.tpageAdmin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel4)).EndInit();
            this.kryptonPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox4.Panel)).EndInit();
            this.kryptonGroupBox4.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox4)).EndInit();
            this.kryptonGroupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel6)).EndInit();
            this.kryptonPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdminRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdminBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdminTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdminLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbAdminMisc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpageAll)).EndInit();
            this.tpageAll.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Navigator.KryptonNavigator tabControl;
        private Krypton.Navigator.KryptonPage tpageAll;
        private Krypton.Navigator.KryptonPage tpageOrder;
        private Krypton.Navigator.KryptonPage tpageRestaurant;
        private Krypton.Navigator.KryptonPage tpageAdmin;
        private Krypton.Toolkit.KryptonPanel kryptonPanel2;
        private Krypton.Toolkit.KryptonPanel kryptonPanel3;
        private Krypton.Toolkit.KryptonPanel kryptonPanel4;
        private Krypton.Navigator.KryptonPage tpageSettle;
        private Krypton.Toolkit.KryptonPanel kryptonPanel5;
        private Krypton.Toolkit.KryptonPanel panelRestNavs;
        private ScreenMenuPictureBox pictureBox1;
        private ScreenMenuPictureBox pbRestLeft;
        private ScreenMenuPictureBox pbRestRight;
        private ScreenMenuPictureBox pbRestTop;
        private ScreenMenuPictureBox pbRestBottom;
        private ScreenMenuPictureBox pbRestMisc;
        private ScreenMenuPictureBox pbAdminMisc;
        private Krypton.Toolkit.KryptonPanel kryptonPanel6;
        private ScreenMenuPictureBox pictureBox3;
        private ScreenMenuPictureBox pbAdminLeft;
        private ScreenMenuPictureBox pbAdminRight;
        private ScreenMenuPictureBox pbAdminBottom;
        private ScreenMenuPictureBox pbAdminTop;
        private Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ScreenMenuPictureBox pbOrderMisc;
        private Krypton.Toolkit.KryptonPanel kryptonPanel7;
        private ScreenMenuPictureBox pbOrderItemsMiddle;
        private ScreenMenuPictureBox pictureBox5;
        private ScreenMenuPictureBox pbOrderBottom;
        private ScreenMenuPictureBox pbOrderBasketTop;
        private ScreenMenuPictureBox pbOrderBasketRight;
        private Krypton.Toolkit.KryptonGroupBox kryptonGroupBox1;
        private Krypton.Toolkit.KryptonGroupBox kryptonGroupBox2;
        private Krypton.Toolkit.KryptonGroupBox kryptonGroupBox3;
        private Krypton.Toolkit.KryptonPanel kryptonPanel8;
        private ScreenMenuPictureBox pictureBox2;
        private ScreenMenuPictureBox pbSettleBottom;
        private ScreenMenuPictureBox pbSettleMisc;
        private Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private Krypton.Toolkit.KryptonGroupBox kryptonGroupBox4;
        private MenusUC menusUC;
        private Krypton.Navigator.KryptonPage tpageMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ScreenMenuButton btnPosMenu;
        private Krypton.Navigator.ButtonSpecNavigator btnExpertMode;
        private ScreenMenuButton btnOnlineMenu;
        private System.Windows.Forms.TableLayoutPanel tableOnline;
        private ScreenMenuButton btnUberMenu;
    }
}
