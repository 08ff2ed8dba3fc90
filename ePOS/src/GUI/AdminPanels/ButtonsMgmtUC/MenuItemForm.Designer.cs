using System;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    partial class MenuItemForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuItemForm));
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panelMain = new Krypton.Toolkit.KryptonPanel();
            this.tabCtrl = new Krypton.Navigator.KryptonNavigator();
            this.tpageItem = new Krypton.Navigator.KryptonPage();
            this.kryptonPanel2 = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel16 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPriceLvlClear = new Krypton.Toolkit.KryptonButton();
            this.cbPriceLvl = new GUIs.Raw.EntityDropButton();
            this.bIsPriceLvl = new Krypton.Toolkit.KryptonCheckBox();
            this.cbArticle = new GUIs.Raw.EntityDropButton();
            this.tbArticleQty = new GUIs.Keyboard.DecimalTextBoxKB();
            this.btnArticleClear = new Krypton.Toolkit.KryptonButton();
            this.bArticleOverrideQty = new Krypton.Toolkit.KryptonCheckBox();
            this.bArticleOverridePrice = new Krypton.Toolkit.KryptonCheckBox();
            this.tbArticlePriceBrutto = new GUIs.Keyboard.CurrencyTextBoxKB();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.bOutOfStock = new Krypton.Toolkit.KryptonCheckBox();
            this.btnModifTempClear = new Krypton.Toolkit.KryptonButton();
            this.cbModifTemp = new GUIs.Raw.EntityDropButton();
            this.bIsModifTemp = new Krypton.Toolkit.KryptonCheckBox();
            this.tpageCategory = new Krypton.Navigator.KryptonPage();
            this.kryptonPanel3 = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.btnCategoryClear = new Krypton.Toolkit.KryptonButton();
            this.cbCategory = new GUIs.Raw.EntityDropButton();
            this.tableLayoutPanel17 = new System.Windows.Forms.TableLayoutPanel();
            this.rbLinkModeComboPopups = new System.Windows.Forms.RadioButton();
            this.rbLinkModeGoTo = new System.Windows.Forms.RadioButton();
            this.rbLinkModeEmbed = new System.Windows.Forms.RadioButton();
            this.kryptonLabel12 = new Krypton.Toolkit.KryptonLabel();
            this.tpageItemAsModif = new Krypton.Navigator.KryptonPage();
            this.kryptonPanel6 = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.bModifPrintReceipt = new Krypton.Toolkit.KryptonCheckBox();
            this.bModifPrintKitchen = new Krypton.Toolkit.KryptonCheckBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.bModifPrintAddCost = new Krypton.Toolkit.KryptonCheckBox();
            this.cbArticleModif = new GUIs.Raw.EntityDropButton();
            this.tbModifQty = new GUIs.Keyboard.DecimalTextBoxKB();
            this.btnArticleModifClear = new Krypton.Toolkit.KryptonButton();
            this.bModifOverrideQty = new Krypton.Toolkit.KryptonCheckBox();
            this.bModifOverridePrice = new Krypton.Toolkit.KryptonCheckBox();
            this.tbModifPriceBrutto = new GUIs.Keyboard.CurrencyTextBoxKB();
            this.tpageLabel = new Krypton.Navigator.KryptonPage();
            this.kryptonPanel7 = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel18 = new System.Windows.Forms.TableLayoutPanel();
            this.btnLabelClear = new Krypton.Toolkit.KryptonButton();
            this.cbLabel = new GUIs.Raw.EntityDropButton();
            this.tpageKitchenNote = new Krypton.Navigator.KryptonPage();
            this.kryptonPanel4 = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.btnKitchenNoteClear = new Krypton.Toolkit.KryptonButton();
            this.cbKitchenNote = new GUIs.Raw.EntityDropButton();
            this.tpageSurcharge = new Krypton.Navigator.KryptonPage();
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel15 = new System.Windows.Forms.TableLayoutPanel();
            this.tableScValue = new System.Windows.Forms.TableLayoutPanel();
            this.lScValueSymbol = new System.Windows.Forms.Label();
            this.lScValue = new System.Windows.Forms.Label();
            this.tbScValue = new GUIs.Keyboard.DecimalTextBoxKB();
            this.tableScMinMax = new System.Windows.Forms.TableLayoutPanel();
            this.tbScMaxValue = new GUIs.Keyboard.DecimalTextBoxKB();
            this.lScMaxValueSymbol = new System.Windows.Forms.Label();
            this.lScMinValueSymbol = new System.Windows.Forms.Label();
            this.lScMinValue = new System.Windows.Forms.Label();
            this.lScMaxValue = new System.Windows.Forms.Label();
            this.tbScMinValue = new GUIs.Keyboard.DecimalTextBoxKB();
            this.tableLayoutPanel13 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSurchargeClear = new Krypton.Toolkit.KryptonButton();
            this.cbSurcharge = new GUIs.Raw.EntityDropButton();
            this.tableScMode = new System.Windows.Forms.TableLayoutPanel();
            this.rbScPercentage = new System.Windows.Forms.RadioButton();
            this.rbScAmount = new System.Windows.Forms.RadioButton();
            this.tpageFunction = new Krypton.Navigator.KryptonPage();
            this.kryptonPanel5 = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPredefinedFunctions = new Krypton.Toolkit.KryptonButton();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.cbFunctionNr = new GUIs.Keyboard.KryptonComboBoxKB();
            this.tbFnArg3 = new GUIs.Keyboard.TextBoxKB();
            this.tbFnArg2 = new GUIs.Keyboard.TextBoxKB();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbFnArg1 = new GUIs.Keyboard.TextBoxKB();
            this.bFnYesNo = new System.Windows.Forms.CheckBox();
            this.gbCustomStyles = new Krypton.Toolkit.KryptonGroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panelImage = new Krypton.Toolkit.KryptonPanel();
            this.pbImage = new GUIs.Raw.FastPictureBox();
            this.btnClearImage = new Krypton.Toolkit.KryptonButton();
            this.btnClearExtraFontColor = new Krypton.Toolkit.KryptonButton();
            this.tbExtraName = new GUIs.Keyboard.TextBoxKB();
            this.kryptonLabel7 = new Krypton.Toolkit.KryptonLabel();
            this.bOverrideImage = new Krypton.Toolkit.KryptonCheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbtnExtraFontStyleUnderline = new Krypton.Toolkit.KryptonCheckButton();
            this.cbtnExtraFontStyleItalic = new Krypton.Toolkit.KryptonCheckButton();
            this.cbtnExtraFontStyleBold = new Krypton.Toolkit.KryptonCheckButton();
            this.kryptonLabel10 = new Krypton.Toolkit.KryptonLabel();
            this.pbExtraFontColor = new System.Windows.Forms.PictureBox();
            this.kryptonLabel11 = new Krypton.Toolkit.KryptonLabel();
            this.tbExtraFontSize = new GUIs.Keyboard.DecimalTextBoxKB();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClearFontColor = new Krypton.Toolkit.KryptonButton();
            this.btnClearBorderColor = new Krypton.Toolkit.KryptonButton();
            this.btnClearBackColor = new Krypton.Toolkit.KryptonButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbtnFontStyleUnderline = new Krypton.Toolkit.KryptonCheckButton();
            this.cbtnFontStyleItalic = new Krypton.Toolkit.KryptonCheckButton();
            this.cbtnFontStyleBold = new Krypton.Toolkit.KryptonCheckButton();
            this.tbBorderWidth = new GUIs.Keyboard.NumericTextBoxKB();
            this.kryptonLabel1 = new Krypton.Toolkit.KryptonLabel();
            this.pbBackColor = new System.Windows.Forms.PictureBox();
            this.pbBorderColor = new System.Windows.Forms.PictureBox();
            this.kryptonLabel2 = new Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new Krypton.Toolkit.KryptonLabel();
            this.pbFontColor = new System.Windows.Forms.PictureBox();
            this.kryptonLabel5 = new Krypton.Toolkit.KryptonLabel();
            this.tbFontSize = new GUIs.Keyboard.DecimalTextBoxKB();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel14 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOK = new Krypton.Toolkit.KryptonButton();
            this.btnCancel = new Krypton.Toolkit.KryptonButton();
            this.tableRowColSpan = new System.Windows.Forms.TableLayoutPanel();
            this.kryptonLabel8 = new Krypton.Toolkit.KryptonLabel();
            this.tbRowSpan = new GUIs.Keyboard.NumericTextBoxKB();
            this.kryptonLabel9 = new Krypton.Toolkit.KryptonLabel();
            this.tbColSpan = new GUIs.Keyboard.NumericTextBoxKB();
            this.gbName = new Krypton.Toolkit.KryptonGroupBox();
            this.bDisplayGroup = new Krypton.Toolkit.KryptonCheckBox();
            this.cbDisplayGroup = new GUIs.Raw.EntityDropButton();
            this.panelPreview = new System.Windows.Forms.Panel();
            this.bCustomStyles = new Krypton.Toolkit.KryptonCheckBox();
            this.bActive = new Krypton.Toolkit.KryptonCheckBox();
            this.tbName = new GUIs.Keyboard.TextBoxKB();
            this.bOverrideText = new Krypton.Toolkit.KryptonCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).BeginInit();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabCtrl)).BeginInit();
            this.tabCtrl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageItem)).BeginInit();
            this.tpageItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
            this.kryptonPanel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel16.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageCategory)).BeginInit();
            this.tpageCategory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel3)).BeginInit();
            this.kryptonPanel3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageItemAsModif)).BeginInit();
            this.tpageItemAsModif.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel6)).BeginInit();
            this.kryptonPanel6.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageLabel)).BeginInit();
            this.tpageLabel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel7)).BeginInit();
            this.kryptonPanel7.SuspendLayout();
            this.tableLayoutPanel18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageKitchenNote)).BeginInit();
            this.tpageKitchenNote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel4)).BeginInit();
            this.kryptonPanel4.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageSurcharge)).BeginInit();
            this.tpageSurcharge.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.tableLayoutPanel15.SuspendLayout();
            this.tableScValue.SuspendLayout();
            this.tableScMinMax.SuspendLayout();
            this.tableLayoutPanel13.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            this.tableScMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageFunction)).BeginInit();
            this.tpageFunction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel5)).BeginInit();
            this.kryptonPanel5.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbFunctionNr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCustomStyles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCustomStyles.Panel)).BeginInit();
            this.gbCustomStyles.Panel.SuspendLayout();
            this.gbCustomStyles.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelImage)).BeginInit();
            this.panelImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbExtraFontColor)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBackColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBorderColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFontColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.tableLayoutPanel14.SuspendLayout();
            this.tableRowColSpan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbName.Panel)).BeginInit();
            this.gbName.Panel.SuspendLayout();
            this.gbName.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // panelMain
            // 
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Controls.Add(this.tabCtrl);
            this.panelMain.Controls.Add(this.gbCustomStyles);
            this.panelMain.Controls.Add(this.panelButtons);
            this.panelMain.Controls.Add(this.gbName);
            this.panelMain.Name = "panelMain";
            // 
            // tabCtrl
            // 
            this.tabCtrl.AllowPageReorder = false;
            // 
            // 
            // 
            this.tabCtrl.Bar.BarMapExtraText = Krypton.Navigator.MapKryptonPageText.Title;
            this.tabCtrl.Bar.BarMapImage = ((Krypton.Navigator.MapKryptonPageImage)(resources.GetObject("tabCtrl.Bar.BarMapImage")));
            this.tabCtrl.Bar.BarMapText = Krypton.Navigator.MapKryptonPageText.TextTitle;
            this.tabCtrl.Bar.BarMultiline = Krypton.Navigator.BarMultiline.Singleline;
            this.tabCtrl.Bar.BarOrientation = Krypton.Toolkit.VisualOrientation.Top;
            this.tabCtrl.Bar.CheckButtonStyle = Krypton.Toolkit.ButtonStyle.Standalone;
            this.tabCtrl.Bar.ItemAlignment = Krypton.Toolkit.RelativePositionAlign.Near;
            this.tabCtrl.Bar.ItemMaximumSize = new System.Drawing.Size(200, 200);
            this.tabCtrl.Bar.ItemMinimumSize = new System.Drawing.Size(90, 20);
            this.tabCtrl.Bar.ItemOrientation = Krypton.Toolkit.ButtonOrientation.Auto;
            this.tabCtrl.Bar.ItemSizing = Krypton.Navigator.BarItemSizing.SameHeight;
            this.tabCtrl.Bar.TabBorderStyle = Krypton.Toolkit.TabBorderStyle.RoundedOutsizeMedium;
            this.tabCtrl.Bar.TabStyle = Krypton.Toolkit.TabStyle.HighProfile;
            // 
            // 
            // 
            this.tabCtrl.Button.ButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.NextPrevious;
            this.tabCtrl.Button.CloseButtonAction = Krypton.Navigator.CloseButtonAction.RemovePageAndDispose;
            this.tabCtrl.Button.CloseButtonDisplay = Krypton.Navigator.ButtonDisplay.Hide;
            this.tabCtrl.Button.ContextButtonAction = Krypton.Navigator.ContextButtonAction.SelectPage;
            this.tabCtrl.Button.ContextButtonDisplay = Krypton.Navigator.ButtonDisplay.Hide;
            this.tabCtrl.Button.ContextMenuMapImage = Krypton.Navigator.MapKryptonPageImage.Small;
            this.tabCtrl.Button.ContextMenuMapText = Krypton.Navigator.MapKryptonPageText.TextTitle;
            this.tabCtrl.Button.NextButtonAction = Krypton.Navigator.DirectionButtonAction.ModeAppropriateAction;
            this.tabCtrl.Button.NextButtonDisplay = Krypton.Navigator.ButtonDisplay.Logic;
            this.tabCtrl.Button.PreviousButtonAction = Krypton.Navigator.DirectionButtonAction.ModeAppropriateAction;
            this.tabCtrl.Button.PreviousButtonDisplay = Krypton.Navigator.ButtonDisplay.Logic;
            this.tabCtrl.ControlKryptonFormFeatures = false;
            resources.ApplyResources(this.tabCtrl, "tabCtrl");
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.NavigatorMode = Krypton.Navigator.NavigatorMode.BarTabGroup;
            this.tabCtrl.Owner = null;
            this.tabCtrl.PageBackStyle = Krypton.Toolkit.PaletteBackStyle.ControlClient;
            this.tabCtrl.Pages.AddRange(new Krypton.Navigator.KryptonPage[] {
            this.tpageItem,
            this.tpageCategory,
            this.tpageItemAsModif,
            this.tpageLabel,
            this.tpageKitchenNote,
            this.tpageSurcharge,
            this.tpageFunction});
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.StateCommon.Tab.Content.LongText.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.tabCtrl.SelectedPageChanged += new System.EventHandler(this.tabCtrl_SelectedPageChanged);
            // 
            // tpageItem
            // 
            this.tpageItem.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageItem.Controls.Add(this.kryptonPanel2);
            this.tpageItem.Flags = 65534;
            this.tpageItem.LastVisibleSet = true;
            resources.ApplyResources(this.tpageItem, "tpageItem");
            this.tpageItem.Name = "tpageItem";
            this.tpageItem.UniqueName = "357A80CD507F495E959E5BF0A73E20AB";
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.kryptonPanel2, "kryptonPanel2");
            this.kryptonPanel2.Name = "kryptonPanel2";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel16, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.cbArticle, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.tbArticleQty, 7, 0);
            this.tableLayoutPanel4.Controls.Add(this.btnArticleClear, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.bArticleOverrideQty, 6, 0);
            this.tableLayoutPanel4.Controls.Add(this.bArticleOverridePrice, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.tbArticlePriceBrutto, 4, 0);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel9, 0, 2);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // tableLayoutPanel16
            // 
            resources.ApplyResources(this.tableLayoutPanel16, "tableLayoutPanel16");
            this.tableLayoutPanel4.SetColumnSpan(this.tableLayoutPanel16, 8);
            this.tableLayoutPanel16.Controls.Add(this.btnPriceLvlClear, 1, 0);
            this.tableLayoutPanel16.Controls.Add(this.cbPriceLvl, 1, 0);
            this.tableLayoutPanel16.Controls.Add(this.bIsPriceLvl, 1, 0);
            this.tableLayoutPanel16.Name = "tableLayoutPanel16";
            // 
            // btnPriceLvlClear
            // 
            resources.ApplyResources(this.btnPriceLvlClear, "btnPriceLvlClear");
            this.btnPriceLvlClear.Name = "btnPriceLvlClear";
            this.btnPriceLvlClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnPriceLvlClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnPriceLvlClear.Values.Text = resources.GetString("btnPriceLvlClear.Values.Text");
            this.btnPriceLvlClear.Click += new System.EventHandler(this.btnPriceLvlClear_Click);
            // 
            // cbPriceLvl
            // 
            resources.ApplyResources(this.cbPriceLvl, "cbPriceLvl");
            this.cbPriceLvl.Name = "cbPriceLvl";
            this.cbPriceLvl.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbPriceLvl.StateCommon.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.cbPriceLvl.TagRawBaseEntity = null;
            this.cbPriceLvl.UseMnemonic = false;
            this.cbPriceLvl.Values.Text = resources.GetString("cbPriceLvl.Values.Text");
            this.cbPriceLvl.Click += new System.EventHandler(this.cbPriceLvl_Click);
            // 
            // bIsPriceLvl
            // 
            resources.ApplyResources(this.bIsPriceLvl, "bIsPriceLvl");
            this.bIsPriceLvl.Checked = true;
            this.bIsPriceLvl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bIsPriceLvl.Name = "bIsPriceLvl";
            this.bIsPriceLvl.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.bIsPriceLvl.Values.Text = resources.GetString("bIsPriceLvl.Values.Text");
            this.bIsPriceLvl.CheckedChanged += new System.EventHandler(this.bIsPriceLvl_CheckedChanged);
            // 
            // cbArticle
            // 
            resources.ApplyResources(this.cbArticle, "cbArticle");
            this.cbArticle.Name = "cbArticle";
            this.cbArticle.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbArticle.StateCommon.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.cbArticle.TagRawBaseEntity = null;
            this.cbArticle.UseMnemonic = false;
            this.cbArticle.Values.Text = resources.GetString("cbArticle.Values.Text");
            this.cbArticle.Click += new System.EventHandler(this.cbArticle_Click);
            // 
            // tbArticleQty
            // 
            this.tbArticleQty.AllowDecimalSeparator = true;
            this.tbArticleQty.AllowGroupSeparator = false;
            this.tbArticleQty.AllowHiddenBarcodeData = true;
            this.tbArticleQty.AllowNegativeSign = false;
            this.tbArticleQty.AllowSpace = false;
            resources.ApplyResources(this.tbArticleQty, "tbArticleQty");
            this.tbArticleQty.Decimal = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tbArticleQty.DecimalMax = null;
            this.tbArticleQty.DecimalMin = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.tbArticleQty.KeyboardCheckGlobalFirst = true;
            this.tbArticleQty.KeyboardISACTIVE = true;
            this.tbArticleQty.KeyboardLocalOn = true;
            this.tbArticleQty.KeyboardUseNumericOnly = true;
            this.tbArticleQty.KeyboardUseNumericTextMode = false;
            this.tbArticleQty.Name = "tbArticleQty";
            this.tbArticleQty.OmitAutomaticUppercase = false;
            this.tbArticleQty.OmitNewLineChars = false;
            this.tbArticleQty.TextFormat = "0.###";
            this.tbArticleQty.TextChanged += new System.EventHandler(this.tbArticleQty_TextChanged);
            // 
            // btnArticleClear
            // 
            resources.ApplyResources(this.btnArticleClear, "btnArticleClear");
            this.btnArticleClear.Name = "btnArticleClear";
            this.btnArticleClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnArticleClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnArticleClear.Values.Text = resources.GetString("btnArticleClear.Values.Text");
            this.btnArticleClear.Click += new System.EventHandler(this.btnArticleClear_Click);
            // 
            // bArticleOverrideQty
            // 
            resources.ApplyResources(this.bArticleOverrideQty, "bArticleOverrideQty");
            this.bArticleOverrideQty.Name = "bArticleOverrideQty";
            this.bArticleOverrideQty.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bArticleOverrideQty.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bArticleOverrideQty.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.bArticleOverrideQty.Values.Text = resources.GetString("bArticleOverrideQty.Values.Text");
            this.bArticleOverrideQty.CheckedChanged += new System.EventHandler(this.bArticleOverrideQty_CheckedChanged);
            this.bArticleOverrideQty.EnabledChanged += new System.EventHandler(this.bArticleOverrideQty_CheckedChanged);
            // 
            // bArticleOverridePrice
            // 
            resources.ApplyResources(this.bArticleOverridePrice, "bArticleOverridePrice");
            this.bArticleOverridePrice.Name = "bArticleOverridePrice";
            this.bArticleOverridePrice.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bArticleOverridePrice.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bArticleOverridePrice.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.bArticleOverridePrice.Values.Text = resources.GetString("bArticleOverridePrice.Values.Text");
            this.bArticleOverridePrice.CheckedChanged += new System.EventHandler(this.bArticleOverridePrice_CheckedChanged);
            this.bArticleOverridePrice.EnabledChanged += new System.EventHandler(this.bArticleOverridePrice_CheckedChanged);
            // 
            // tbArticlePriceBrutto
            // 
            this.tbArticlePriceBrutto.AllowDecimalSeparator = true;
            this.tbArticlePriceBrutto.AllowGroupSeparator = false;
            this.tbArticlePriceBrutto.AllowHiddenBarcodeData = true;
            this.tbArticlePriceBrutto.AllowNegativeSign = false;
            this.tbArticlePriceBrutto.AllowSpace = false;
            resources.ApplyResources(this.tbArticlePriceBrutto, "tbArticlePriceBrutto");
            this.tbArticlePriceBrutto.Decimal = null;
            this.tbArticlePriceBrutto.DecimalMax = null;
            this.tbArticlePriceBrutto.DecimalMin = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbArticlePriceBrutto.KeyboardCheckGlobalFirst = true;
            this.tbArticlePriceBrutto.KeyboardISACTIVE = true;
            this.tbArticlePriceBrutto.KeyboardLocalOn = true;
            this.tbArticlePriceBrutto.KeyboardUseNumericOnly = true;
            this.tbArticlePriceBrutto.KeyboardUseNumericTextMode = false;
            this.tbArticlePriceBrutto.Name = "tbArticlePriceBrutto";
            this.tbArticlePriceBrutto.OmitAutomaticUppercase = false;
            this.tbArticlePriceBrutto.OmitNewLineChars = false;
            this.tbArticlePriceBrutto.TextFormat = "0.00";
            this.tbArticlePriceBrutto.TextChanged += new System.EventHandler(this.tbArticlePriceBrutto_TextChanged);
            // 
            // tableLayoutPanel9
            // 
            resources.ApplyResources(this.tableLayoutPanel9, "tableLayoutPanel9");
            this.tableLayoutPanel4.SetColumnSpan(this.tableLayoutPanel9, 8);
            this.tableLayoutPanel9.Controls.Add(this.bOutOfStock, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.btnModifTempClear, 2, 0);
            this.tableLayoutPanel9.Controls.Add(this.cbModifTemp, 2, 0);
            this.tableLayoutPanel9.Controls.Add(this.bIsModifTemp, 2, 0);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            // 
            // bOutOfStock
            // 
            resources.ApplyResources(this.bOutOfStock, "bOutOfStock");
            this.bOutOfStock.Name = "bOutOfStock";
            this.bOutOfStock.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic);
            this.bOutOfStock.Values.Text = resources.GetString("bOutOfStock.Values.Text");
            this.bOutOfStock.CheckedChanged += new System.EventHandler(this.bOutOfStock_CheckedChanged);
            // 
            // btnModifTempClear
            // 
            resources.ApplyResources(this.btnModifTempClear, "btnModifTempClear");
            this.btnModifTempClear.Name = "btnModifTempClear";
            this.btnModifTempClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnModifTempClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnModifTempClear.Values.Text = resources.GetString("btnModifTempClear.Values.Text");
            this.btnModifTempClear.Click += new System.EventHandler(this.btnModifTempClear_Click);
            // 
            // cbModifTemp
            // 
            resources.ApplyResources(this.cbModifTemp, "cbModifTemp");
            this.cbModifTemp.Name = "cbModifTemp";
            this.cbModifTemp.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbModifTemp.StateCommon.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.cbModifTemp.TagRawBaseEntity = null;
            this.cbModifTemp.UseMnemonic = false;
            this.cbModifTemp.Values.Text = resources.GetString("cbModifTemp.Values.Text");
            this.cbModifTemp.Click += new System.EventHandler(this.cbModifTemp_Click);
            // 
            // bIsModifTemp
            // 
            resources.ApplyResources(this.bIsModifTemp, "bIsModifTemp");
            this.bIsModifTemp.Checked = true;
            this.bIsModifTemp.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bIsModifTemp.Name = "bIsModifTemp";
            this.bIsModifTemp.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.bIsModifTemp.Values.Text = resources.GetString("bIsModifTemp.Values.Text");
            this.bIsModifTemp.CheckedChanged += new System.EventHandler(this.bIsModifTemp_CheckedChanged);
            // 
            // tpageCategory
            // 
            this.tpageCategory.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageCategory.Controls.Add(this.kryptonPanel3);
            this.tpageCategory.Flags = 65534;
            this.tpageCategory.LastVisibleSet = true;
            resources.ApplyResources(this.tpageCategory, "tpageCategory");
            this.tpageCategory.Name = "tpageCategory";
            this.tpageCategory.UniqueName = "E795E7C728194E7D22A65E3FCB3B872C";
            // 
            // kryptonPanel3
            // 
            this.kryptonPanel3.Controls.Add(this.tableLayoutPanel5);
            resources.ApplyResources(this.kryptonPanel3, "kryptonPanel3");
            this.kryptonPanel3.Name = "kryptonPanel3";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.btnCategoryClear, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.cbCategory, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel17, 3, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // btnCategoryClear
            // 
            resources.ApplyResources(this.btnCategoryClear, "btnCategoryClear");
            this.btnCategoryClear.Name = "btnCategoryClear";
            this.btnCategoryClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnCategoryClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnCategoryClear.Values.Text = resources.GetString("btnCategoryClear.Values.Text");
            this.btnCategoryClear.Click += new System.EventHandler(this.btnCategoryClear_Click);
            // 
            // cbCategory
            // 
            resources.ApplyResources(this.cbCategory, "cbCategory");
            this.cbCategory.Name = "cbCategory";
            this.cbCategory.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbCategory.StateCommon.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.cbCategory.TagRawBaseEntity = null;
            this.cbCategory.UseMnemonic = false;
            this.cbCategory.Values.Text = resources.GetString("cbCategory.Values.Text");
            this.cbCategory.Click += new System.EventHandler(this.cbCategory_Click);
            // 
            // tableLayoutPanel17
            // 
            resources.ApplyResources(this.tableLayoutPanel17, "tableLayoutPanel17");
            this.tableLayoutPanel17.Controls.Add(this.rbLinkModeComboPopups, 0, 5);
            this.tableLayoutPanel17.Controls.Add(this.rbLinkModeGoTo, 0, 2);
            this.tableLayoutPanel17.Controls.Add(this.rbLinkModeEmbed, 0, 4);
            this.tableLayoutPanel17.Controls.Add(this.kryptonLabel12, 0, 1);
            this.tableLayoutPanel17.Name = "tableLayoutPanel17";
            // 
            // rbLinkModeComboPopups
            // 
            resources.ApplyResources(this.rbLinkModeComboPopups, "rbLinkModeComboPopups");
            this.rbLinkModeComboPopups.Name = "rbLinkModeComboPopups";
            this.rbLinkModeComboPopups.UseVisualStyleBackColor = true;
            // 
            // rbLinkModeGoTo
            // 
            resources.ApplyResources(this.rbLinkModeGoTo, "rbLinkModeGoTo");
            this.rbLinkModeGoTo.Checked = true;
            this.rbLinkModeGoTo.Name = "rbLinkModeGoTo";
            this.rbLinkModeGoTo.TabStop = true;
            this.rbLinkModeGoTo.UseVisualStyleBackColor = true;
            // 
            // rbLinkModeEmbed
            // 
            resources.ApplyResources(this.rbLinkModeEmbed, "rbLinkModeEmbed");
            this.rbLinkModeEmbed.Name = "rbLinkModeEmbed";
            this.rbLinkModeEmbed.UseVisualStyleBackColor = true;
            // 
            // kryptonLabel12
            // 
            resources.ApplyResources(this.kryptonLabel12, "kryptonLabel12");
            this.kryptonLabel12.Name = "kryptonLabel12";
            this.kryptonLabel12.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel12.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.kryptonLabel12.Values.Text = resources.GetString("kryptonLabel12.Values.Text");
            // 
            // tpageItemAsModif
            // 
            this.tpageItemAsModif.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageItemAsModif.Controls.Add(this.kryptonPanel6);
            this.tpageItemAsModif.Flags = 65534;
            this.tpageItemAsModif.LastVisibleSet = true;
            resources.ApplyResources(this.tpageItemAsModif, "tpageItemAsModif");
            this.tpageItemAsModif.Name = "tpageItemAsModif";
            this.tpageItemAsModif.UniqueName = "B4C04CA8D08844964CBF61570B0E37BC";
            // 
            // kryptonPanel6
            // 
            this.kryptonPanel6.Controls.Add(this.tableLayoutPanel6);
            resources.ApplyResources(this.kryptonPanel6, "kryptonPanel6");
            this.kryptonPanel6.Name = "kryptonPanel6";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel7, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel8, 0, 0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.bModifPrintReceipt, 2, 0);
            this.tableLayoutPanel7.Controls.Add(this.bModifPrintKitchen, 1, 0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // bModifPrintReceipt
            // 
            resources.ApplyResources(this.bModifPrintReceipt, "bModifPrintReceipt");
            this.bModifPrintReceipt.Checked = true;
            this.bModifPrintReceipt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bModifPrintReceipt.Name = "bModifPrintReceipt";
            this.bModifPrintReceipt.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bModifPrintReceipt.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bModifPrintReceipt.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.bModifPrintReceipt.ThreeState = true;
            this.bModifPrintReceipt.Values.Text = resources.GetString("bModifPrintReceipt.Values.Text");
            this.bModifPrintReceipt.CheckStateChanged += new System.EventHandler(this.bModifPrintReceipt_CheckStateChanged);
            // 
            // bModifPrintKitchen
            // 
            resources.ApplyResources(this.bModifPrintKitchen, "bModifPrintKitchen");
            this.bModifPrintKitchen.Checked = true;
            this.bModifPrintKitchen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bModifPrintKitchen.Name = "bModifPrintKitchen";
            this.bModifPrintKitchen.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bModifPrintKitchen.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bModifPrintKitchen.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.bModifPrintKitchen.ThreeState = true;
            this.bModifPrintKitchen.Values.Text = resources.GetString("bModifPrintKitchen.Values.Text");
            this.bModifPrintKitchen.CheckStateChanged += new System.EventHandler(this.bModifPrintKitchen_CheckStateChanged);
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.bModifPrintAddCost, 5, 0);
            this.tableLayoutPanel8.Controls.Add(this.cbArticleModif, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.tbModifQty, 8, 0);
            this.tableLayoutPanel8.Controls.Add(this.btnArticleModifClear, 1, 0);
            this.tableLayoutPanel8.Controls.Add(this.bModifOverrideQty, 7, 0);
            this.tableLayoutPanel8.Controls.Add(this.bModifOverridePrice, 3, 0);
            this.tableLayoutPanel8.Controls.Add(this.tbModifPriceBrutto, 4, 0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // bModifPrintAddCost
            // 
            resources.ApplyResources(this.bModifPrintAddCost, "bModifPrintAddCost");
            this.bModifPrintAddCost.Checked = true;
            this.bModifPrintAddCost.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bModifPrintAddCost.Name = "bModifPrintAddCost";
            this.bModifPrintAddCost.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bModifPrintAddCost.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.bModifPrintAddCost.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.bModifPrintAddCost.Values.Text = resources.GetString("bModifPrintAddCost.Values.Text");
            // 
            // cbArticleModif
            // 
            resources.ApplyResources(this.cbArticleModif, "cbArticleModif");
            this.cbArticleModif.Name = "cbArticleModif";
            this.cbArticleModif.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbArticleModif.StateCommon.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.cbArticleModif.TagRawBaseEntity = null;
            this.cbArticleModif.UseMnemonic = false;
            this.cbArticleModif.Values.Text = resources.GetString("cbArticleModif.Values.Text");
            this.cbArticleModif.TagChanged += new System.EventHandler(this.cbArticleModif_TagChanged);
            this.cbArticleModif.Click += new System.EventHandler(this.cbArticleModif_Click);
            // 
            // tbModifQty
            // 
            this.tbModifQty.AllowDecimalSeparator = true;
            this.tbModifQty.AllowGroupSeparator = false;
            this.tbModifQty.AllowHiddenBarcodeData = true;
            this.tbModifQty.AllowNegativeSign = false;
            this.tbModifQty.AllowSpace = false;
            resources.ApplyResources(this.tbModifQty, "tbModifQty");
            this.tbModifQty.Decimal = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tbModifQty.DecimalMax = null;
            this.tbModifQty.DecimalMin = null;
            this.tbModifQty.KeyboardCheckGlobalFirst = true;
            this.tbModifQty.KeyboardISACTIVE = true;
            this.tbModifQty.KeyboardLocalOn = true;
            this.tbModifQty.KeyboardUseNumericOnly = true;
            this.tbModifQty.KeyboardUseNumericTextMode = false;
            this.tbModifQty.Name = "tbModifQty";
            this.tbModifQty.OmitAutomaticUppercase = false;
            this.tbModifQty.OmitNewLineChars = false;
            this.tbModifQty.TextFormat = "0.###";
            this.tbModifQty.TextChanged += new System.EventHandler(this.tbModifQty_TextChanged);
            // 
            // btnArticleModifClear
            // 
            resources.ApplyResources(this.btnArticleModifClear, "btnArticleModifClear");
            this.btnArticleModifClear.Name = "btnArticleModifClear";
            this.btnArticleModifClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnArticleModifClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnArticleModifClear.Values.Text = resources.GetString("btnArticleModifClear.Values.Text");
            this.btnArticleModifClear.Click += new System.EventHandler(this.btnArticleModifClear_Click);
            // 
            // bModifOverrideQty
            // 
            resources.ApplyResources(this.bModifOverrideQty, "bModifOverrideQty");
            this.bModifOverrideQty.Name = "bModifOverrideQty";
            this.bModifOverrideQty.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bModifOverrideQty.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bModifOverrideQty.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.bModifOverrideQty.Values.Text = resources.GetString("bModifOverrideQty.Values.Text");
            this.bModifOverrideQty.CheckedChanged += new System.EventHandler(this.bModifOverrideQty_CheckedChanged);
            // 
            // bModifOverridePrice
            // 
            resources.ApplyResources(this.bModifOverridePrice, "bModifOverridePrice");
            this.bModifOverridePrice.Name = "bModifOverridePrice";
            this.bModifOverridePrice.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bModifOverridePrice.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bModifOverridePrice.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.bModifOverridePrice.Values.Text = resources.GetString("bModifOverridePrice.Values.Text");
            this.bModifOverridePrice.CheckedChanged += new System.EventHandler(this.bModifOverridePrice_CheckedChanged);
            // 
            // tbModifPriceBrutto
            // 
            this.tbModifPriceBrutto.AllowDecimalSeparator = true;
            this.tbModifPriceBrutto.AllowGroupSeparator = false;
            this.tbModifPriceBrutto.AllowHiddenBarcodeData = true;
            this.tbModifPriceBrutto.AllowNegativeSign = false;
            this.tbModifPriceBrutto.AllowSpace = false;
            resources.ApplyResources(this.tbModifPriceBrutto, "tbModifPriceBrutto");
            this.tbModifPriceBrutto.Decimal = null;
            this.tbModifPriceBrutto.DecimalMax = null;
            this.tbModifPriceBrutto.DecimalMin = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbModifPriceBrutto.KeyboardCheckGlobalFirst = true;
            this.tbModifPriceBrutto.KeyboardISACTIVE = true;
            this.tbModifPriceBrutto.KeyboardLocalOn = true;
            this.tbModifPriceBrutto.KeyboardUseNumericOnly = true;
            this.tbModifPriceBrutto.KeyboardUseNumericTextMode = false;
            this.tbModifPriceBrutto.Name = "tbModifPriceBrutto";
            this.tbModifPriceBrutto.OmitAutomaticUppercase = false;
            this.tbModifPriceBrutto.OmitNewLineChars = false;
            this.tbModifPriceBrutto.TextFormat = "0.00";
            this.tbModifPriceBrutto.TextChanged += new System.EventHandler(this.tbModifPriceBrutto_TextChanged);
            // 
            // tpageLabel
            // 
            this.tpageLabel.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageLabel.Controls.Add(this.kryptonPanel7);
            this.tpageLabel.Flags = 65534;
            this.tpageLabel.LastVisibleSet = true;
            resources.ApplyResources(this.tpageLabel, "tpageLabel");
            this.tpageLabel.Name = "tpageLabel";
            this.tpageLabel.UniqueName = "60c1f11901c9427aba319f3cba33f4bd";
            // 
            // kryptonPanel7
            // 
            this.kryptonPanel7.Controls.Add(this.tableLayoutPanel18);
            resources.ApplyResources(this.kryptonPanel7, "kryptonPanel7");
            this.kryptonPanel7.Name = "kryptonPanel7";
            // 
            // tableLayoutPanel18
            // 
            this.tableLayoutPanel18.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel18, "tableLayoutPanel18");
            this.tableLayoutPanel18.Controls.Add(this.btnLabelClear, 1, 0);
            this.tableLayoutPanel18.Controls.Add(this.cbLabel, 0, 0);
            this.tableLayoutPanel18.Name = "tableLayoutPanel18";
            // 
            // btnLabelClear
            // 
            resources.ApplyResources(this.btnLabelClear, "btnLabelClear");
            this.btnLabelClear.Name = "btnLabelClear";
            this.btnLabelClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnLabelClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnLabelClear.Values.Text = resources.GetString("btnLabelClear.Values.Text");
            this.btnLabelClear.Click += new System.EventHandler(this.btnLabelClear_Click);
            // 
            // cbLabel
            // 
            resources.ApplyResources(this.cbLabel, "cbLabel");
            this.cbLabel.Name = "cbLabel";
            this.cbLabel.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbLabel.StateCommon.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.cbLabel.TagRawBaseEntity = null;
            this.cbLabel.UseMnemonic = false;
            this.cbLabel.Values.Text = resources.GetString("cbLabel.Values.Text");
            this.cbLabel.Click += new System.EventHandler(this.cbLabel_Click);
            // 
            // tpageKitchenNote
            // 
            this.tpageKitchenNote.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageKitchenNote.Controls.Add(this.kryptonPanel4);
            this.tpageKitchenNote.Flags = 65534;
            this.tpageKitchenNote.LastVisibleSet = true;
            resources.ApplyResources(this.tpageKitchenNote, "tpageKitchenNote");
            this.tpageKitchenNote.Name = "tpageKitchenNote";
            this.tpageKitchenNote.UniqueName = "55116625A1AE44F4719114A8CDA0DEA6";
            // 
            // kryptonPanel4
            // 
            this.kryptonPanel4.Controls.Add(this.tableLayoutPanel10);
            resources.ApplyResources(this.kryptonPanel4, "kryptonPanel4");
            this.kryptonPanel4.Name = "kryptonPanel4";
            // 
            // tableLayoutPanel10
            // 
            this.tableLayoutPanel10.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel10, "tableLayoutPanel10");
            this.tableLayoutPanel10.Controls.Add(this.btnKitchenNoteClear, 1, 0);
            this.tableLayoutPanel10.Controls.Add(this.cbKitchenNote, 0, 0);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            // 
            // btnKitchenNoteClear
            // 
            resources.ApplyResources(this.btnKitchenNoteClear, "btnKitchenNoteClear");
            this.btnKitchenNoteClear.Name = "btnKitchenNoteClear";
            this.btnKitchenNoteClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnKitchenNoteClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnKitchenNoteClear.Values.Text = resources.GetString("btnKitchenNoteClear.Values.Text");
            this.btnKitchenNoteClear.Click += new System.EventHandler(this.btnKitchenNoteClear_Click);
            // 
            // cbKitchenNote
            // 
            resources.ApplyResources(this.cbKitchenNote, "cbKitchenNote");
            this.cbKitchenNote.Name = "cbKitchenNote";
            this.cbKitchenNote.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbKitchenNote.StateCommon.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.cbKitchenNote.TagRawBaseEntity = null;
            this.cbKitchenNote.UseMnemonic = false;
            this.cbKitchenNote.Values.Text = resources.GetString("cbKitchenNote.Values.Text");
            this.cbKitchenNote.Click += new System.EventHandler(this.cbKitchenNote_Click);
            // 
            // tpageSurcharge
            // 
            this.tpageSurcharge.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageSurcharge.Controls.Add(this.kryptonPanel1);
            this.tpageSurcharge.Flags = 65534;
            this.tpageSurcharge.LastVisibleSet = true;
            resources.ApplyResources(this.tpageSurcharge, "tpageSurcharge");
            this.tpageSurcharge.Name = "tpageSurcharge";
            this.tpageSurcharge.UniqueName = "91BFBE715CCB4E9B83A77432896E8715";
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.tableLayoutPanel15);
            this.kryptonPanel1.Controls.Add(this.tableLayoutPanel13);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // tableLayoutPanel15
            // 
            this.tableLayoutPanel15.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel15, "tableLayoutPanel15");
            this.tableLayoutPanel15.Controls.Add(this.tableScValue, 0, 0);
            this.tableLayoutPanel15.Controls.Add(this.tableScMinMax, 0, 1);
            this.tableLayoutPanel15.Name = "tableLayoutPanel15";
            // 
            // tableScValue
            // 
            resources.ApplyResources(this.tableScValue, "tableScValue");
            this.tableScValue.Controls.Add(this.lScValueSymbol, 3, 0);
            this.tableScValue.Controls.Add(this.lScValue, 1, 0);
            this.tableScValue.Controls.Add(this.tbScValue, 2, 0);
            this.tableScValue.Name = "tableScValue";
            // 
            // lScValueSymbol
            // 
            resources.ApplyResources(this.lScValueSymbol, "lScValueSymbol");
            this.lScValueSymbol.BackColor = System.Drawing.Color.Transparent;
            this.lScValueSymbol.ForeColor = System.Drawing.Color.Black;
            this.lScValueSymbol.Name = "lScValueSymbol";
            // 
            // lScValue
            // 
            resources.ApplyResources(this.lScValue, "lScValue");
            this.lScValue.BackColor = System.Drawing.Color.Transparent;
            this.lScValue.ForeColor = System.Drawing.Color.Black;
            this.lScValue.Name = "lScValue";
            // 
            // tbScValue
            // 
            this.tbScValue.AllowDecimalSeparator = true;
            this.tbScValue.AllowGroupSeparator = false;
            this.tbScValue.AllowHiddenBarcodeData = true;
            this.tbScValue.AllowNegativeSign = false;
            this.tbScValue.AllowSpace = false;
            resources.ApplyResources(this.tbScValue, "tbScValue");
            this.tbScValue.Decimal = null;
            this.tbScValue.DecimalMax = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbScValue.DecimalMin = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbScValue.KeyboardCheckGlobalFirst = true;
            this.tbScValue.KeyboardISACTIVE = true;
            this.tbScValue.KeyboardLocalOn = true;
            this.tbScValue.KeyboardUseNumericOnly = true;
            this.tbScValue.KeyboardUseNumericTextMode = false;
            this.tbScValue.Name = "tbScValue";
            this.tbScValue.OmitAutomaticUppercase = false;
            this.tbScValue.OmitNewLineChars = false;
            this.tbScValue.TextFormat = "0.###";
            this.tbScValue.TextChanged += new System.EventHandler(this.tbScValue_TextChanged);
            // 
            // tableScMinMax
            // 
            resources.ApplyResources(this.tableScMinMax, "tableScMinMax");
            this.tableScMinMax.Controls.Add(this.tbScMaxValue, 6, 0);
            this.tableScMinMax.Controls.Add(this.lScMaxValueSymbol, 7, 0);
            this.tableScMinMax.Controls.Add(this.lScMinValueSymbol, 3, 0);
            this.tableScMinMax.Controls.Add(this.lScMinValue, 1, 0);
            this.tableScMinMax.Controls.Add(this.lScMaxValue, 5, 0);
            this.tableScMinMax.Controls.Add(this.tbScMinValue, 2, 0);
            this.tableScMinMax.Name = "tableScMinMax";
            // 
            // tbScMaxValue
            // 
            this.tbScMaxValue.AllowDecimalSeparator = true;
            this.tbScMaxValue.AllowGroupSeparator = false;
            this.tbScMaxValue.AllowHiddenBarcodeData = true;
            this.tbScMaxValue.AllowNegativeSign = false;
            this.tbScMaxValue.AllowSpace = false;
            resources.ApplyResources(this.tbScMaxValue, "tbScMaxValue");
            this.tbScMaxValue.Decimal = null;
            this.tbScMaxValue.DecimalMax = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbScMaxValue.DecimalMin = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbScMaxValue.KeyboardCheckGlobalFirst = true;
            this.tbScMaxValue.KeyboardISACTIVE = true;
            this.tbScMaxValue.KeyboardLocalOn = true;
            this.tbScMaxValue.KeyboardUseNumericOnly = true;
            this.tbScMaxValue.KeyboardUseNumericTextMode = false;
            this.tbScMaxValue.Name = "tbScMaxValue";
            this.tbScMaxValue.OmitAutomaticUppercase = false;
            this.tbScMaxValue.OmitNewLineChars = false;
            this.tbScMaxValue.TextFormat = "0.###";
            // 
            // lScMaxValueSymbol
            // 
            resources.ApplyResources(this.lScMaxValueSymbol, "lScMaxValueSymbol");
            this.lScMaxValueSymbol.BackColor = System.Drawing.Color.Transparent;
            this.lScMaxValueSymbol.ForeColor = System.Drawing.Color.Black;
            this.lScMaxValueSymbol.Name = "lScMaxValueSymbol";
            // 
            // lScMinValueSymbol
            // 
            resources.ApplyResources(this.lScMinValueSymbol, "lScMinValueSymbol");
            this.lScMinValueSymbol.BackColor = System.Drawing.Color.Transparent;
            this.lScMinValueSymbol.ForeColor = System.Drawing.Color.Black;
            this.lScMinValueSymbol.Name = "lScMinValueSymbol";
            // 
            // lScMinValue
            // 
            resources.ApplyResources(this.lScMinValue, "lScMinValue");
            this.lScMinValue.BackColor = System.Drawing.Color.Transparent;
            this.lScMinValue.ForeColor = System.Drawing.Color.Black;
            this.lScMinValue.Name = "lScMinValue";
            // 
            // lScMaxValue
            // 
            resources.ApplyResources(this.lScMaxValue, "lScMaxValue");
            this.lScMaxValue.BackColor = System.Drawing.Color.Transparent;
            this.lScMaxValue.ForeColor = System.Drawing.Color.Black;
            this.lScMaxValue.Name = "lScMaxValue";
            // 
            // tbScMinValue
            // 
            this.tbScMinValue.AllowDecimalSeparator = true;
            this.tbScMinValue.AllowGroupSeparator = false;
            this.tbScMinValue.AllowHiddenBarcodeData = true;
            this.tbScMinValue.AllowNegativeSign = false;
            this.tbScMinValue.AllowSpace = false;
            resources.ApplyResources(this.tbScMinValue, "tbScMinValue");
            this.tbScMinValue.Decimal = null;
            this.tbScMinValue.DecimalMax = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.tbScMinValue.DecimalMin = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.tbScMinValue.KeyboardCheckGlobalFirst = true;
            this.tbScMinValue.KeyboardISACTIVE = true;
            this.tbScMinValue.KeyboardLocalOn = true;
            this.tbScMinValue.KeyboardUseNumericOnly = true;
            this.tbScMinValue.KeyboardUseNumericTextMode = false;
            this.tbScMinValue.Name = "tbScMinValue";
            this.tbScMinValue.OmitAutomaticUppercase = false;
            this.tbScMinValue.OmitNewLineChars = false;
            this.tbScMinValue.TextFormat = "0.###";
            // 
            // tableLayoutPanel13
            // 
            this.tableLayoutPanel13.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel13, "tableLayoutPanel13");
            this.tableLayoutPanel13.Controls.Add(this.tableLayoutPanel12, 0, 0);
            this.tableLayoutPanel13.Controls.Add(this.tableScMode, 0, 1);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            // 
            // tableLayoutPanel12
            // 
            resources.ApplyResources(this.tableLayoutPanel12, "tableLayoutPanel12");
            this.tableLayoutPanel12.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel12.Controls.Add(this.btnSurchargeClear, 1, 0);
            this.tableLayoutPanel12.Controls.Add(this.cbSurcharge, 0, 0);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            // 
            // btnSurchargeClear
            // 
            resources.ApplyResources(this.btnSurchargeClear, "btnSurchargeClear");
            this.btnSurchargeClear.Name = "btnSurchargeClear";
            this.btnSurchargeClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnSurchargeClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSurchargeClear.Values.Text = resources.GetString("btnSurchargeClear.Values.Text");
            this.btnSurchargeClear.Click += new System.EventHandler(this.btnSurchargeClear_Click);
            // 
            // cbSurcharge
            // 
            resources.ApplyResources(this.cbSurcharge, "cbSurcharge");
            this.cbSurcharge.Name = "cbSurcharge";
            this.cbSurcharge.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbSurcharge.StateCommon.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.cbSurcharge.TagRawBaseEntity = null;
            this.cbSurcharge.UseMnemonic = false;
            this.cbSurcharge.Values.Text = resources.GetString("cbSurcharge.Values.Text");
            this.cbSurcharge.Click += new System.EventHandler(this.cbSurcharge_Click);
            // 
            // tableScMode
            // 
            resources.ApplyResources(this.tableScMode, "tableScMode");
            this.tableScMode.Controls.Add(this.rbScPercentage, 1, 0);
            this.tableScMode.Controls.Add(this.rbScAmount, 2, 0);
            this.tableScMode.Name = "tableScMode";
            // 
            // rbScPercentage
            // 
            resources.ApplyResources(this.rbScPercentage, "rbScPercentage");
            this.rbScPercentage.Checked = true;
            this.rbScPercentage.Name = "rbScPercentage";
            this.rbScPercentage.TabStop = true;
            this.rbScPercentage.UseVisualStyleBackColor = true;
            this.rbScPercentage.CheckedChanged += new System.EventHandler(this.rbScPercentage_CheckedChanged);
            // 
            // rbScAmount
            // 
            resources.ApplyResources(this.rbScAmount, "rbScAmount");
            this.rbScAmount.Name = "rbScAmount";
            this.rbScAmount.UseVisualStyleBackColor = true;
            // 
            // tpageFunction
            // 
            this.tpageFunction.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.tpageFunction.Controls.Add(this.kryptonPanel5);
            this.tpageFunction.Flags = 65534;
            this.tpageFunction.LastVisibleSet = true;
            resources.ApplyResources(this.tpageFunction, "tpageFunction");
            this.tpageFunction.Name = "tpageFunction";
            this.tpageFunction.UniqueName = "B98FE8B0B9DF4B3D9886E0B46816539C";
            // 
            // kryptonPanel5
            // 
            this.kryptonPanel5.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.kryptonPanel5, "kryptonPanel5");
            this.kryptonPanel5.Name = "kryptonPanel5";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.btnPredefinedFunctions, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel11, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // btnPredefinedFunctions
            // 
            resources.ApplyResources(this.btnPredefinedFunctions, "btnPredefinedFunctions");
            this.btnPredefinedFunctions.Name = "btnPredefinedFunctions";
            this.btnPredefinedFunctions.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnPredefinedFunctions.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnPredefinedFunctions.Values.Image = global::ePOS.Properties.Resources.magic32;
            this.btnPredefinedFunctions.Values.Text = resources.GetString("btnPredefinedFunctions.Values.Text");
            this.btnPredefinedFunctions.Click += new System.EventHandler(this.btnPredefinedFunctions_Click);
            // 
            // tableLayoutPanel11
            // 
            resources.ApplyResources(this.tableLayoutPanel11, "tableLayoutPanel11");
            this.tableLayoutPanel11.Controls.Add(this.cbFunctionNr, 1, 0);
            this.tableLayoutPanel11.Controls.Add(this.tbFnArg3, 3, 1);
            this.tableLayoutPanel11.Controls.Add(this.tbFnArg2, 3, 0);
            this.tableLayoutPanel11.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel11.Controls.Add(this.label4, 2, 1);
            this.tableLayoutPanel11.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel11.Controls.Add(this.tbFnArg1, 1, 2);
            this.tableLayoutPanel11.Controls.Add(this.bFnYesNo, 3, 2);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            // 
            // cbFunctionNr
            // 
            resources.ApplyResources(this.cbFunctionNr, "cbFunctionNr");
            this.cbFunctionNr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFunctionNr.DropDownWidth = 209;
            this.cbFunctionNr.IntegralHeight = false;
            this.cbFunctionNr.KeyboardCheckGlobalFirst = true;
            this.cbFunctionNr.KeyboardLocalOn = true;
            this.cbFunctionNr.Name = "cbFunctionNr";
            this.tableLayoutPanel11.SetRowSpan(this.cbFunctionNr, 2);
            this.cbFunctionNr.StateCommon.ComboBox.Content.Font = new System.Drawing.Font("Verdana", 8.25F);
            // 
            // tbFnArg3
            // 
            resources.ApplyResources(this.tbFnArg3, "tbFnArg3");
            this.tbFnArg3.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tbFnArg3.KeyboardCheckGlobalFirst = true;
            this.tbFnArg3.KeyboardISACTIVE = true;
            this.tbFnArg3.KeyboardLocalOn = true;
            this.tbFnArg3.KeyboardUseNumericOnly = false;
            this.tbFnArg3.KeyboardUseNumericTextMode = false;
            this.tbFnArg3.Name = "tbFnArg3";
            this.tbFnArg3.OmitAutomaticUppercase = false;
            this.tbFnArg3.OmitNewLineChars = false;
            // 
            // tbFnArg2
            // 
            resources.ApplyResources(this.tbFnArg2, "tbFnArg2");
            this.tbFnArg2.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tbFnArg2.KeyboardCheckGlobalFirst = true;
            this.tbFnArg2.KeyboardISACTIVE = true;
            this.tbFnArg2.KeyboardLocalOn = true;
            this.tbFnArg2.KeyboardUseNumericOnly = false;
            this.tbFnArg2.KeyboardUseNumericTextMode = false;
            this.tbFnArg2.Name = "tbFnArg2";
            this.tbFnArg2.OmitAutomaticUppercase = false;
            this.tbFnArg2.OmitNewLineChars = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Name = "label5";
            this.tableLayoutPanel11.SetRowSpan(this.label5, 2);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // tbFnArg1
            // 
            resources.ApplyResources(this.tbFnArg1, "tbFnArg1");
            this.tbFnArg1.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tbFnArg1.KeyboardCheckGlobalFirst = true;
            this.tbFnArg1.KeyboardISACTIVE = true;
            this.tbFnArg1.KeyboardLocalOn = true;
            this.tbFnArg1.KeyboardUseNumericOnly = false;
            this.tbFnArg1.KeyboardUseNumericTextMode = false;
            this.tbFnArg1.Name = "tbFnArg1";
            this.tbFnArg1.OmitAutomaticUppercase = false;
            this.tbFnArg1.OmitNewLineChars = false;
            // 
            // bFnYesNo
            // 
            resources.ApplyResources(this.bFnYesNo, "bFnYesNo");
            this.bFnYesNo.BackColor = System.Drawing.Color.Transparent;
            this.bFnYesNo.Name = "bFnYesNo";
            this.bFnYesNo.UseVisualStyleBackColor = false;
            // 
            // gbCustomStyles
            // 
            resources.ApplyResources(this.gbCustomStyles, "gbCustomStyles");
            this.gbCustomStyles.Name = "gbCustomStyles";
            // 
            // gbCustomStyles.Panel
            // 
            this.gbCustomStyles.Panel.Controls.Add(this.tableLayoutPanel2);
            this.gbCustomStyles.Panel.Controls.Add(this.tableLayoutPanel1);
            this.gbCustomStyles.StateCommon.Content.Image.ImageH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.gbCustomStyles.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.gbCustomStyles.StateCommon.Content.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.gbCustomStyles.Values.Heading = resources.GetString("gbCustomStyles.Values.Heading");
            this.gbCustomStyles.Values.Image = global::ePOS.Properties.Resources.styleset16;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.panelImage, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.btnClearExtraFontColor, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.tbExtraName, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.kryptonLabel7, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.bOverrideImage, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.panel1, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.kryptonLabel10, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.pbExtraFontColor, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.kryptonLabel11, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.tbExtraFontSize, 1, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // panelImage
            // 
            resources.ApplyResources(this.panelImage, "panelImage");
            this.tableLayoutPanel2.SetColumnSpan(this.panelImage, 2);
            this.panelImage.Controls.Add(this.pbImage);
            this.panelImage.Controls.Add(this.btnClearImage);
            this.panelImage.Name = "panelImage";
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage.EnableGrayscale = false;
            resources.ApplyResources(this.pbImage, "pbImage");
            this.pbImage.Name = "pbImage";
            this.pbImage.TabStop = false;
            this.pbImage.AfterImageChanged += new System.EventHandler<System.EventArgs>(this.pbImage_AfterImageChanged);
            this.pbImage.Click += new System.EventHandler(this.pbImage_Click);
            // 
            // btnClearImage
            // 
            resources.ApplyResources(this.btnClearImage, "btnClearImage");
            this.btnClearImage.Name = "btnClearImage";
            this.btnClearImage.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnClearImage.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnClearImage.Values.Text = resources.GetString("btnClearImage.Values.Text");
            this.btnClearImage.Click += new System.EventHandler(this.btnClearImage_Click);
            // 
            // btnClearExtraFontColor
            // 
            resources.ApplyResources(this.btnClearExtraFontColor, "btnClearExtraFontColor");
            this.btnClearExtraFontColor.Name = "btnClearExtraFontColor";
            this.btnClearExtraFontColor.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnClearExtraFontColor.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnClearExtraFontColor.Values.Text = resources.GetString("btnClearExtraFontColor.Values.Text");
            this.btnClearExtraFontColor.Click += new System.EventHandler(this.btnClearExtraFontColor_Click);
            // 
            // tbExtraName
            // 
            resources.ApplyResources(this.tbExtraName, "tbExtraName");
            this.tbExtraName.BackColor = System.Drawing.SystemColors.HighlightText;
            this.tableLayoutPanel2.SetColumnSpan(this.tbExtraName, 2);
            this.tbExtraName.KeyboardCheckGlobalFirst = true;
            this.tbExtraName.KeyboardISACTIVE = true;
            this.tbExtraName.KeyboardLocalOn = true;
            this.tbExtraName.KeyboardUseNumericOnly = false;
            this.tbExtraName.KeyboardUseNumericTextMode = false;
            this.tbExtraName.Name = "tbExtraName";
            this.tbExtraName.OmitAutomaticUppercase = false;
            this.tbExtraName.OmitNewLineChars = false;
            this.tbExtraName.TextChanged += new System.EventHandler(this.tbExtraName_TextChanged);
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(this.kryptonLabel7, "kryptonLabel7");
            this.kryptonLabel7.Name = "kryptonLabel7";
            this.kryptonLabel7.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // bOverrideImage
            // 
            resources.ApplyResources(this.bOverrideImage, "bOverrideImage");
            this.bOverrideImage.Name = "bOverrideImage";
            this.bOverrideImage.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.bOverrideImage.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bOverrideImage.Values.Text = resources.GetString("bOverrideImage.Values.Text");
            this.bOverrideImage.CheckedChanged += new System.EventHandler(this.bOverrideImage_CheckedChanged);
            this.bOverrideImage.EnabledChanged += new System.EventHandler(this.bOverrideImage_CheckedChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.cbtnExtraFontStyleUnderline);
            this.panel1.Controls.Add(this.cbtnExtraFontStyleItalic);
            this.panel1.Controls.Add(this.cbtnExtraFontStyleBold);
            this.panel1.Name = "panel1";
            // 
            // cbtnExtraFontStyleUnderline
            // 
            resources.ApplyResources(this.cbtnExtraFontStyleUnderline, "cbtnExtraFontStyleUnderline");
            this.cbtnExtraFontStyleUnderline.Name = "cbtnExtraFontStyleUnderline";
            this.cbtnExtraFontStyleUnderline.Values.Image = global::ePOS.Properties.Resources.underline16;
            this.cbtnExtraFontStyleUnderline.Values.Text = resources.GetString("cbtnExtraFontStyleUnderline.Values.Text");
            this.cbtnExtraFontStyleUnderline.Click += new System.EventHandler(this.cbtnExtraFontStyleUnderline_Click);
            // 
            // cbtnExtraFontStyleItalic
            // 
            resources.ApplyResources(this.cbtnExtraFontStyleItalic, "cbtnExtraFontStyleItalic");
            this.cbtnExtraFontStyleItalic.Name = "cbtnExtraFontStyleItalic";
            this.cbtnExtraFontStyleItalic.Values.Image = global::ePOS.Properties.Resources.italic16;
            this.cbtnExtraFontStyleItalic.Values.Text = resources.GetString("cbtnExtraFontStyleItalic.Values.Text");
            this.cbtnExtraFontStyleItalic.Click += new System.EventHandler(this.cbtnExtraFontStyleItalic_Click);
            // 
            // cbtnExtraFontStyleBold
            // 
            resources.ApplyResources(this.cbtnExtraFontStyleBold, "cbtnExtraFontStyleBold");
            this.cbtnExtraFontStyleBold.Name = "cbtnExtraFontStyleBold";
            this.cbtnExtraFontStyleBold.Values.Image = global::ePOS.Properties.Resources.bold16;
            this.cbtnExtraFontStyleBold.Values.Text = resources.GetString("cbtnExtraFontStyleBold.Values.Text");
            this.cbtnExtraFontStyleBold.Click += new System.EventHandler(this.cbtnExtraFontStyleBold_Click);
            // 
            // kryptonLabel10
            // 
            resources.ApplyResources(this.kryptonLabel10, "kryptonLabel10");
            this.kryptonLabel10.Name = "kryptonLabel10";
            this.kryptonLabel10.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel10.Values.Text = resources.GetString("kryptonLabel10.Values.Text");
            // 
            // pbExtraFontColor
            // 
            this.pbExtraFontColor.BackColor = System.Drawing.Color.Transparent;
            this.pbExtraFontColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbExtraFontColor, "pbExtraFontColor");
            this.pbExtraFontColor.Name = "pbExtraFontColor";
            this.pbExtraFontColor.TabStop = false;
            this.pbExtraFontColor.Click += new System.EventHandler(this.pbExtraFontColor_Click);
            // 
            // kryptonLabel11
            // 
            resources.ApplyResources(this.kryptonLabel11, "kryptonLabel11");
            this.kryptonLabel11.Name = "kryptonLabel11";
            this.kryptonLabel11.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel11.Values.Text = resources.GetString("kryptonLabel11.Values.Text");
            // 
            // tbExtraFontSize
            // 
            this.tbExtraFontSize.AllowDecimalSeparator = true;
            this.tbExtraFontSize.AllowGroupSeparator = false;
            this.tbExtraFontSize.AllowHiddenBarcodeData = true;
            this.tbExtraFontSize.AllowNegativeSign = false;
            this.tbExtraFontSize.AllowSpace = false;
            resources.ApplyResources(this.tbExtraFontSize, "tbExtraFontSize");
            this.tbExtraFontSize.Decimal = null;
            this.tbExtraFontSize.DecimalMax = new decimal(new int[] {
            128,
            0,
            0,
            0});
            this.tbExtraFontSize.DecimalMin = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tbExtraFontSize.KeyboardCheckGlobalFirst = true;
            this.tbExtraFontSize.KeyboardISACTIVE = true;
            this.tbExtraFontSize.KeyboardLocalOn = true;
            this.tbExtraFontSize.KeyboardUseNumericOnly = true;
            this.tbExtraFontSize.KeyboardUseNumericTextMode = false;
            this.tbExtraFontSize.Name = "tbExtraFontSize";
            this.tbExtraFontSize.OmitAutomaticUppercase = false;
            this.tbExtraFontSize.OmitNewLineChars = false;
            this.tbExtraFontSize.TextFormat = "0.##";
            this.tbExtraFontSize.TextChanged += new System.EventHandler(this.tbExtraFontSize_TextChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnClearFontColor, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.btnClearBorderColor, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnClearBackColor, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.tbBorderWidth, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.kryptonLabel1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.pbBackColor, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.pbBorderColor, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.kryptonLabel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.kryptonLabel3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.kryptonLabel4, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.pbFontColor, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.kryptonLabel5, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tbFontSize, 1, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnClearFontColor
            // 
            resources.ApplyResources(this.btnClearFontColor, "btnClearFontColor");
            this.btnClearFontColor.Name = "btnClearFontColor";
            this.btnClearFontColor.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnClearFontColor.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnClearFontColor.Values.Text = resources.GetString("btnClearFontColor.Values.Text");
            this.btnClearFontColor.Click += new System.EventHandler(this.btnClearFontColor_Click);
            // 
            // btnClearBorderColor
            // 
            resources.ApplyResources(this.btnClearBorderColor, "btnClearBorderColor");
            this.btnClearBorderColor.Name = "btnClearBorderColor";
            this.btnClearBorderColor.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnClearBorderColor.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnClearBorderColor.Values.Text = resources.GetString("btnClearBorderColor.Values.Text");
            this.btnClearBorderColor.Click += new System.EventHandler(this.btnClearBorderColor_Click);
            // 
            // btnClearBackColor
            // 
            resources.ApplyResources(this.btnClearBackColor, "btnClearBackColor");
            this.btnClearBackColor.Name = "btnClearBackColor";
            this.btnClearBackColor.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnClearBackColor.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnClearBackColor.Values.Text = resources.GetString("btnClearBackColor.Values.Text");
            this.btnClearBackColor.Click += new System.EventHandler(this.btnClearColor_Click);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.cbtnFontStyleUnderline);
            this.panel2.Controls.Add(this.cbtnFontStyleItalic);
            this.panel2.Controls.Add(this.cbtnFontStyleBold);
            this.panel2.Name = "panel2";
            // 
            // cbtnFontStyleUnderline
            // 
            resources.ApplyResources(this.cbtnFontStyleUnderline, "cbtnFontStyleUnderline");
            this.cbtnFontStyleUnderline.Name = "cbtnFontStyleUnderline";
            this.cbtnFontStyleUnderline.Values.Image = global::ePOS.Properties.Resources.underline16;
            this.cbtnFontStyleUnderline.Values.Text = resources.GetString("cbtnFontStyleUnderline.Values.Text");
            this.cbtnFontStyleUnderline.Click += new System.EventHandler(this.cbtnFontStyleUnderline_Click);
            // 
            // cbtnFontStyleItalic
            // 
            resources.ApplyResources(this.cbtnFontStyleItalic, "cbtnFontStyleItalic");
            this.cbtnFontStyleItalic.Name = "cbtnFontStyleItalic";
            this.cbtnFontStyleItalic.Values.Image = global::ePOS.Properties.Resources.italic16;
            this.cbtnFontStyleItalic.Values.Text = resources.GetString("cbtnFontStyleItalic.Values.Text");
            this.cbtnFontStyleItalic.Click += new System.EventHandler(this.cbtnFontStyleItalic_Click);
            // 
            // cbtnFontStyleBold
            // 
            resources.ApplyResources(this.cbtnFontStyleBold, "cbtnFontStyleBold");
            this.cbtnFontStyleBold.Name = "cbtnFontStyleBold";
            this.cbtnFontStyleBold.Values.Image = global::ePOS.Properties.Resources.bold16;
            this.cbtnFontStyleBold.Values.Text = resources.GetString("cbtnFontStyleBold.Values.Text");
            this.cbtnFontStyleBold.Click += new System.EventHandler(this.cbtnFontStyleBold_Click);
            // 
            // tbBorderWidth
            // 
            this.tbBorderWidth.AllowDecimalSeparator = false;
            this.tbBorderWidth.AllowGroupSeparator = false;
            this.tbBorderWidth.AllowHiddenBarcodeData = true;
            this.tbBorderWidth.AllowNegativeSign = false;
            this.tbBorderWidth.AllowSpace = false;
            resources.ApplyResources(this.tbBorderWidth, "tbBorderWidth");
            this.tbBorderWidth.Decimal = null;
            this.tbBorderWidth.DecimalMax = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.tbBorderWidth.DecimalMin = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.tbBorderWidth.KeyboardCheckGlobalFirst = true;
            this.tbBorderWidth.KeyboardISACTIVE = true;
            this.tbBorderWidth.KeyboardLocalOn = true;
            this.tbBorderWidth.KeyboardUseNumericOnly = true;
            this.tbBorderWidth.KeyboardUseNumericTextMode = false;
            this.tbBorderWidth.Name = "tbBorderWidth";
            this.tbBorderWidth.OmitAutomaticUppercase = false;
            this.tbBorderWidth.OmitNewLineChars = false;
            this.tbBorderWidth.TextFormat = "0";
            this.tbBorderWidth.TextChanged += new System.EventHandler(this.tbBorderWidth_TextChanged);
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // pbBackColor
            // 
            this.pbBackColor.BackColor = System.Drawing.Color.Transparent;
            this.pbBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbBackColor, "pbBackColor");
            this.pbBackColor.Name = "pbBackColor";
            this.pbBackColor.TabStop = false;
            this.pbBackColor.Click += new System.EventHandler(this.pbColorBg_Click);
            // 
            // pbBorderColor
            // 
            this.pbBorderColor.BackColor = System.Drawing.Color.Transparent;
            this.pbBorderColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbBorderColor, "pbBorderColor");
            this.pbBorderColor.Name = "pbBorderColor";
            this.pbBorderColor.TabStop = false;
            this.pbBorderColor.Click += new System.EventHandler(this.pbBorderColor_Click);
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // pbFontColor
            // 
            this.pbFontColor.BackColor = System.Drawing.Color.Transparent;
            this.pbFontColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbFontColor, "pbFontColor");
            this.pbFontColor.Name = "pbFontColor";
            this.pbFontColor.TabStop = false;
            this.pbFontColor.Click += new System.EventHandler(this.pbFontColor_Click);
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // tbFontSize
            // 
            this.tbFontSize.AllowDecimalSeparator = true;
            this.tbFontSize.AllowGroupSeparator = false;
            this.tbFontSize.AllowHiddenBarcodeData = true;
            this.tbFontSize.AllowNegativeSign = false;
            this.tbFontSize.AllowSpace = false;
            resources.ApplyResources(this.tbFontSize, "tbFontSize");
            this.tbFontSize.Decimal = null;
            this.tbFontSize.DecimalMax = new decimal(new int[] {
            128,
            0,
            0,
            0});
            this.tbFontSize.DecimalMin = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tbFontSize.KeyboardCheckGlobalFirst = true;
            this.tbFontSize.KeyboardISACTIVE = true;
            this.tbFontSize.KeyboardLocalOn = true;
            this.tbFontSize.KeyboardUseNumericOnly = true;
            this.tbFontSize.KeyboardUseNumericTextMode = false;
            this.tbFontSize.Name = "tbFontSize";
            this.tbFontSize.OmitAutomaticUppercase = false;
            this.tbFontSize.OmitNewLineChars = false;
            this.tbFontSize.TextFormat = "0.##";
            this.tbFontSize.TextChanged += new System.EventHandler(this.tbFontSize_TextChanged);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.tableLayoutPanel14);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // tableLayoutPanel14
            // 
            this.tableLayoutPanel14.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel14, "tableLayoutPanel14");
            this.tableLayoutPanel14.Controls.Add(this.btnOK, 2, 0);
            this.tableLayoutPanel14.Controls.Add(this.btnCancel, 0, 0);
            this.tableLayoutPanel14.Controls.Add(this.tableRowColSpan, 1, 0);
            this.tableLayoutPanel14.Name = "tableLayoutPanel14";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnOK.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 16F, System.Drawing.FontStyle.Bold);
            this.btnOK.Values.Text = resources.GetString("btnOK.Values.Text");
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnCancel.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.btnCancel.Values.Text = resources.GetString("btnCancel.Values.Text");
            // 
            // tableRowColSpan
            // 
            resources.ApplyResources(this.tableRowColSpan, "tableRowColSpan");
            this.tableRowColSpan.Controls.Add(this.kryptonLabel8, 0, 0);
            this.tableRowColSpan.Controls.Add(this.tbRowSpan, 1, 1);
            this.tableRowColSpan.Controls.Add(this.kryptonLabel9, 0, 1);
            this.tableRowColSpan.Controls.Add(this.tbColSpan, 1, 0);
            this.tableRowColSpan.Name = "tableRowColSpan";
            // 
            // kryptonLabel8
            // 
            resources.ApplyResources(this.kryptonLabel8, "kryptonLabel8");
            this.kryptonLabel8.Name = "kryptonLabel8";
            this.kryptonLabel8.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel8.Values.Text = resources.GetString("kryptonLabel8.Values.Text");
            // 
            // tbRowSpan
            // 
            this.tbRowSpan.AllowDecimalSeparator = false;
            this.tbRowSpan.AllowGroupSeparator = false;
            this.tbRowSpan.AllowHiddenBarcodeData = true;
            this.tbRowSpan.AllowNegativeSign = false;
            this.tbRowSpan.AllowSpace = false;
            resources.ApplyResources(this.tbRowSpan, "tbRowSpan");
            this.tbRowSpan.Decimal = null;
            this.tbRowSpan.DecimalMax = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.tbRowSpan.DecimalMin = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.tbRowSpan.KeyboardCheckGlobalFirst = true;
            this.tbRowSpan.KeyboardISACTIVE = true;
            this.tbRowSpan.KeyboardLocalOn = true;
            this.tbRowSpan.KeyboardUseNumericOnly = true;
            this.tbRowSpan.KeyboardUseNumericTextMode = false;
            this.tbRowSpan.Name = "tbRowSpan";
            this.tbRowSpan.OmitAutomaticUppercase = false;
            this.tbRowSpan.OmitNewLineChars = false;
            this.tbRowSpan.TextFormat = "0";
            // 
            // kryptonLabel9
            // 
            resources.ApplyResources(this.kryptonLabel9, "kryptonLabel9");
            this.kryptonLabel9.Name = "kryptonLabel9";
            this.kryptonLabel9.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.kryptonLabel9.Values.Text = resources.GetString("kryptonLabel9.Values.Text");
            // 
            // tbColSpan
            // 
            this.tbColSpan.AllowDecimalSeparator = false;
            this.tbColSpan.AllowGroupSeparator = false;
            this.tbColSpan.AllowHiddenBarcodeData = true;
            this.tbColSpan.AllowNegativeSign = false;
            this.tbColSpan.AllowSpace = false;
            resources.ApplyResources(this.tbColSpan, "tbColSpan");
            this.tbColSpan.Decimal = null;
            this.tbColSpan.DecimalMax = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.tbColSpan.DecimalMin = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.tbColSpan.KeyboardCheckGlobalFirst = true;
            this.tbColSpan.KeyboardISACTIVE = true;
            this.tbColSpan.KeyboardLocalOn = true;
            this.tbColSpan.KeyboardUseNumericOnly = true;
            this.tbColSpan.KeyboardUseNumericTextMode = false;
            this.tbColSpan.Name = "tbColSpan";
            this.tbColSpan.OmitAutomaticUppercase = false;
            this.tbColSpan.OmitNewLineChars = false;
            this.tbColSpan.TextFormat = "0";
            // 
            // gbName
            // 
            resources.ApplyResources(this.gbName, "gbName");
            this.gbName.Name = "gbName";
            // 
            // gbName.Panel
            // 
            this.gbName.Panel.Controls.Add(this.bDisplayGroup);
            this.gbName.Panel.Controls.Add(this.cbDisplayGroup);
            this.gbName.Panel.Controls.Add(this.panelPreview);
            this.gbName.Panel.Controls.Add(this.bCustomStyles);
            this.gbName.Panel.Controls.Add(this.bActive);
            this.gbName.Panel.Controls.Add(this.tbName);
            this.gbName.Panel.Controls.Add(this.bOverrideText);
            this.gbName.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gbName.Values.Heading = resources.GetString("gbName.Values.Heading");
            // 
            // bDisplayGroup
            // 
            resources.ApplyResources(this.bDisplayGroup, "bDisplayGroup");
            this.bDisplayGroup.Name = "bDisplayGroup";
            this.bDisplayGroup.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.bDisplayGroup.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bDisplayGroup.Values.Text = resources.GetString("bDisplayGroup.Values.Text");
            this.bDisplayGroup.CheckedChanged += new System.EventHandler(this.bDisplayGroup_CheckedChanged);
            // 
            // cbDisplayGroup
            // 
            resources.ApplyResources(this.cbDisplayGroup, "cbDisplayGroup");
            this.cbDisplayGroup.Name = "cbDisplayGroup";
            this.cbDisplayGroup.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbDisplayGroup.TagRawBaseEntity = null;
            this.cbDisplayGroup.Values.Text = resources.GetString("cbDisplayGroup.Values.Text");
            this.cbDisplayGroup.Click += new System.EventHandler(this.cbDisplayGroup_Click);
            // 
            // panelPreview
            // 
            resources.ApplyResources(this.panelPreview, "panelPreview");
            this.panelPreview.BackColor = System.Drawing.Color.Transparent;
            this.panelPreview.Name = "panelPreview";
            // 
            // bCustomStyles
            // 
            resources.ApplyResources(this.bCustomStyles, "bCustomStyles");
            this.bCustomStyles.Name = "bCustomStyles";
            this.bCustomStyles.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.bCustomStyles.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bCustomStyles.Values.Image = global::ePOS.Properties.Resources.styleset16;
            this.bCustomStyles.Values.Text = resources.GetString("bCustomStyles.Values.Text");
            this.bCustomStyles.CheckedChanged += new System.EventHandler(this.bCustomStyle_CheckedChanged);
            // 
            // bActive
            // 
            resources.ApplyResources(this.bActive, "bActive");
            this.bActive.Name = "bActive";
            this.bActive.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bActive.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bActive.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bActive.Values.Text = resources.GetString("bActive.Values.Text");
            this.bActive.CheckedChanged += new System.EventHandler(this.bActive_CheckedChanged);
            // 
            // tbName
            // 
            this.tbName.AcceptsReturn = true;
            this.tbName.BackColor = System.Drawing.SystemColors.HighlightText;
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.KeyboardCheckGlobalFirst = true;
            this.tbName.KeyboardISACTIVE = true;
            this.tbName.KeyboardLocalOn = true;
            this.tbName.KeyboardUseNumericOnly = false;
            this.tbName.KeyboardUseNumericTextMode = false;
            this.tbName.Name = "tbName";
            this.tbName.OmitAutomaticUppercase = false;
            this.tbName.OmitNewLineChars = false;
            this.tbName.TextChanged += new System.EventHandler(this.tbName_TextChanged);
            // 
            // bOverrideText
            // 
            resources.ApplyResources(this.bOverrideText, "bOverrideText");
            this.bOverrideText.Name = "bOverrideText";
            this.bOverrideText.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic);
            this.bOverrideText.Values.Text = resources.GetString("bOverrideText.Values.Text");
            this.bOverrideText.CheckedChanged += new System.EventHandler(this.bOverrideText_CheckedChanged);
            this.bOverrideText.EnabledChanged += new System.EventHandler(this.bOverrideText_CheckedChanged);
            // 
            // MenuItemForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MenuItemForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).EndInit();
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabCtrl)).EndInit();
            this.tabCtrl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tpageItem)).EndInit();
            this.tpageItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
            this.kryptonPanel2.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel16.ResumeLayout(false);
            this.tableLayoutPanel16.PerformLayout();
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageCategory)).EndInit();
            this.tpageCategory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel3)).EndInit();
            this.kryptonPanel3.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel17.ResumeLayout(false);
            this.tableLayoutPanel17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageItemAsModif)).EndInit();
            this.tpageItemAsModif.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel6)).EndInit();
            this.kryptonPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageLabel)).EndInit();
            this.tpageLabel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel7)).EndInit();
            this.kryptonPanel7.ResumeLayout(false);
            this.tableLayoutPanel18.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tpageKitchenNote)).EndInit();
            this.tpageKitchenNote.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel4)).EndInit();
            this.kryptonPanel4.ResumeLayout(false);
            this.tableLayoutPanel10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tpageSurcharge)).EndInit();
            this.tpageSurcharge.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.tableLayoutPanel15.ResumeLayout(false);
            this.tableScValue.ResumeLayout(false);
            this.tableScValue.PerformLayout();
            this.tableScMinMax.ResumeLayout(false);
            this.tableScMinMax.PerformLayout();
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableScMode.ResumeLayout(false);
            this.tableScMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpageFunction)).EndInit();
            this.tpageFunction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel5)).EndInit();
            this.kryptonPanel5.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbFunctionNr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCustomStyles.Panel)).EndInit();
            this.gbCustomStyles.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbCustomStyles)).EndInit();
            this.gbCustomStyles.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelImage)).EndInit();
            this.panelImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbExtraFontColor)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbBackColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBorderColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFontColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.tableLayoutPanel14.ResumeLayout(false);
            this.tableLayoutPanel14.PerformLayout();
            this.tableRowColSpan.ResumeLayout(false);
            this.tableRowColSpan.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbName.Panel)).EndInit();
            this.gbName.Panel.ResumeLayout(false);
            this.gbName.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbName)).EndInit();
            this.gbName.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
