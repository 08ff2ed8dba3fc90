using System.Collections.Generic;
using System.Windows.Forms;
using GUIs.Common.Admin;
using GUIs.Raw;
using ePOS.Properties;
using StandardDataDb.Entities;
using StandardUtilities;
using Krypton.Toolkit;
using GUIs.Keyboard;
using System.ComponentModel;
using GUIs;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC
{
    internal partial class ArticlesUC : ePOS.GUI.AdminPanels.ArticlesMgmtUC.VS.VSArticlesUC
    {
        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArticlesUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectDevGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSetModifTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemSetGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSetDepartment = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSetRetailTax = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSetTakeawayTax = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.itemSendToMenuCat = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSendToModifCat = new System.Windows.Forms.ToolStripMenuItem();
            this.itemfreeSendToMenuCat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.itemScaleEnable = new System.Windows.Forms.ToolStripMenuItem();
            this.itemScaleDisable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.btnDuplicate = new Krypton.Toolkit.KryptonButton();
            this.btnNew = new Krypton.Toolkit.KryptonButton();
            this.btnEdit = new Krypton.Toolkit.KryptonButton();
            this.btnDelete = new Krypton.Toolkit.KryptonButton();
            this.bActions = new Krypton.Toolkit.KryptonCheckBox();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.col_ImageBitmap = new System.Windows.Forms.DataGridViewImageColumn();
            this.col_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_receiptname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kitchenname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_barcode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_plu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_isopenname = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_isopenprice = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_retail_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_retail_netto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_retail_taxrate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_retail_taxamount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_GroupName = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.col_ModifTempName = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.col_AllDevGroupsNames = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.col_DevGroup0Name = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.col_DevGroup1Name = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.col_DevGroup2Name = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.col_DevGroup3Name = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.col_DevGroup4Name = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.col_RecipeName = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.col_DepartmentName = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.col_displayname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_takeaway_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_takeaway_netto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_takeaway_taxrate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_takeaway_taxamount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_DeliveryPriceBrutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_DeliveryPriceNetto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_DeliveryPriceTaxRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_DeliveryPriceTaxAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_modif_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Custom1PriceBrutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Custom2PriceBrutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Custom3PriceBrutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Custom4PriceBrutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Custom5PriceBrutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_iscomm = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_CommValueDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comm_prio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_isscale = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_descr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_printdescr = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isdescrkitchenprint = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.displaydescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_cost_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_cost_netto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_cost_taxrate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_cost_taxamount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_recommended_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_isstock = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_QtySum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_QtyPending = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_ismaster = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_isconsolidate = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_blockdiscount = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_blockfraction = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isalcohol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.freemodif_maxqty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_HasImage = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_expirydate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrginTypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.orgincode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.loyaltycode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DriveUpPriceBrutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UberEatsPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrderInPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MrDeliveryPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BoltPriceBrutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OnlineEatInPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OnlineTakeawayPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OnlineDeliveryPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OnlyReceiptTypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_modified = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_created = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_isactive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.pAll = new Krypton.Toolkit.KryptonPanel();
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.panelActions = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.bQuickScan = new Krypton.Toolkit.KryptonCheckBox();
            this.btnPrintExport = new Krypton.Toolkit.KryptonButton();
            this.gbSearch = new Krypton.Toolkit.KryptonGroupBox();
            this.pAdvancedSearch = new Krypton.Toolkit.KryptonPanel();
            this.kryptonPanel3 = new Krypton.Toolkit.KryptonPanel();
            this.bAdvScale = new System.Windows.Forms.CheckBox();
            this.bAdvStock = new System.Windows.Forms.CheckBox();
            this.bAdvMasterArticle = new System.Windows.Forms.CheckBox();
            this.bAdvTakeAway = new System.Windows.Forms.CheckBox();
            this.bAdvOpenprice = new System.Windows.Forms.CheckBox();
            this.kryptonPanel4 = new Krypton.Toolkit.KryptonPanel();
            this.btnAdvPrinterGroupClear = new Krypton.Toolkit.KryptonButton();
            this.cbAdvPrinterGroup = new GUIs.Raw.EntityDropButton();
            this.label8 = new System.Windows.Forms.Label();
            this.btnAdvModiferTempClear = new Krypton.Toolkit.KryptonButton();
            this.cbAdvModiferTemp = new GUIs.Raw.EntityDropButton();
            this.label7 = new System.Windows.Forms.Label();
            this.btnAdvTaxClear = new Krypton.Toolkit.KryptonButton();
            this.cbAdvTax = new GUIs.Raw.EntityDropButton();
            this.btnAdvGroupClear = new Krypton.Toolkit.KryptonButton();
            this.cbAdvGroup = new GUIs.Raw.EntityDropButton();
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.tbAdvQtyTo = new GUIs.Keyboard.DecimalTextBoxKB();
            this.label4 = new System.Windows.Forms.Label();
            this.tbAdvQtyFrom = new GUIs.Keyboard.DecimalTextBoxKB();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbAdvPriceFrom = new GUIs.Keyboard.CurrencyTextBoxKB();
            this.tbAdvPriceTo = new GUIs.Keyboard.CurrencyTextBoxKB();
            this.kryptonPanel2 = new Krypton.Toolkit.KryptonPanel();
            this.tbAdvName = new GUIs.Keyboard.TextBoxKB();
            this.fastLabel7 = new System.Windows.Forms.Label();
            this.tbAdvBarcode = new GUIs.Keyboard.DecimalTextBoxKB();
            this.fastLabel8 = new System.Windows.Forms.Label();
            this.tbAdvPLU = new GUIs.Keyboard.NumericTextBoxKB();
            this.fastLabel9 = new System.Windows.Forms.Label();
            this.pSimpleSearch = new Krypton.Toolkit.KryptonPanel();
            this.bAdvancedSearch = new Krypton.Toolkit.KryptonCheckBox();
            this.btnReset = new Krypton.Toolkit.KryptonButton();
            this.btnSearch = new Krypton.Toolkit.KryptonButton();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.tbSimpleSearch = new GUIs.Keyboard.TextBoxKB();
            this.lSimpleSearch = new System.Windows.Forms.Label();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pAll)).BeginInit();
            this.pAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelActions)).BeginInit();
            this.panelActions.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).BeginInit();
            this.gbSearch.Panel.SuspendLayout();
            this.gbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pAdvancedSearch)).BeginInit();
            this.pAdvancedSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel3)).BeginInit();
            this.kryptonPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel4)).BeginInit();
            this.kryptonPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).BeginInit();
            this.kryptonPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).BeginInit();
            this.pSimpleSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // cmsMain
            // 
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemSelectDevGroups,
            this.itemSetModifTemplate,
            this.toolStripSeparator2,
            this.itemSetGroup,
            this.itemSetDepartment,
            this.itemSetRetailTax,
            this.itemSetTakeawayTax,
            this.toolStripSeparator1,
            this.itemSendToMenuCat,
            this.itemSendToModifCat,
            this.itemfreeSendToMenuCat,
            this.toolStripSeparator6,
            this.itemScaleEnable,
            this.itemScaleDisable,
            this.toolStripSeparator3,
            this.itemSelectAll,
            this.itemUnselectAll,
            this.toolStripSeparator4,
            this.itemExport,
            this.itemConfigColumns});
            this.cmsMain.Name = "cmsArticles";
            this.cmsMain.ShowImageMargin = false;
            resources.ApplyResources(this.cmsMain, "cmsMain");
            // 
            // itemSelectDevGroups
            // 
            this.itemSelectDevGroups.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9});
            this.itemSelectDevGroups.Name = "itemSelectDevGroups";
            resources.ApplyResources(this.itemSelectDevGroups, "itemSelectDevGroups");
            this.itemSelectDevGroups.Click += new System.EventHandler(this.itemSelectDevGroups_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Click += new System.EventHandler(this.itemSetDevGroup0_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            this.toolStripMenuItem6.Click += new System.EventHandler(this.itemSetDevGroup1_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            this.toolStripMenuItem7.Click += new System.EventHandler(this.itemSetDevGroup2_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            this.toolStripMenuItem8.Click += new System.EventHandler(this.itemSetDevGroup3_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            this.toolStripMenuItem9.Click += new System.EventHandler(this.itemSetDevGroup4_Click);
            // 
            // itemSetModifTemplate
            // 
            this.itemSetModifTemplate.Name = "itemSetModifTemplate";
            resources.ApplyResources(this.itemSetModifTemplate, "itemSetModifTemplate");
            this.itemSetModifTemplate.Click += new System.EventHandler(this.itemSetModifTemplate_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // itemSetGroup
            // 
            this.itemSetGroup.Name = "itemSetGroup";
            resources.ApplyResources(this.itemSetGroup, "itemSetGroup");
            this.itemSetGroup.Click += new System.EventHandler(this.itemSetGroup_Click);
            // 
            // itemSetDepartment
            // 
            this.itemSetDepartment.Name = "itemSetDepartment";
            resources.ApplyResources(this.itemSetDepartment, "itemSetDepartment");
            this.itemSetDepartment.Click += new System.EventHandler(this.itemSetDepartment_Click);
            // 
            // itemSetRetailTax
            // 
            this.itemSetRetailTax.Name = "itemSetRetailTax";
            resources.ApplyResources(this.itemSetRetailTax, "itemSetRetailTax");
            this.itemSetRetailTax.Click += new System.EventHandler(this.itemSetRetailTax_Click);
            // 
            // itemSetTakeawayTax
            // 
            this.itemSetTakeawayTax.Name = "itemSetTakeawayTax";
            resources.ApplyResources(this.itemSetTakeawayTax, "itemSetTakeawayTax");
            this.itemSetTakeawayTax.Click += new System.EventHandler(this.itemSetTakeawayTax_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // itemSendToMenuCat
            // 
            this.itemSendToMenuCat.Name = "itemSendToMenuCat";
            resources.ApplyResources(this.itemSendToMenuCat, "itemSendToMenuCat");
            this.itemSendToMenuCat.Click += new System.EventHandler(this.itemSendToMenuCat_Click);
            // 
            // itemSendToModifCat
            // 
            this.itemSendToModifCat.Name = "itemSendToModifCat";
            resources.ApplyResources(this.itemSendToModifCat, "itemSendToModifCat");
            this.itemSendToModifCat.Click += new System.EventHandler(this.itemSendToModifCat_Click);
            // 
            // itemfreeSendToMenuCat
            // 
            this.itemfreeSendToMenuCat.Name = "itemfreeSendToMenuCat";
            resources.ApplyResources(this.itemfreeSendToMenuCat, "itemfreeSendToMenuCat");
            this.itemfreeSendToMenuCat.Click += new System.EventHandler(this.itemfreeSendToMenuCat_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // itemScaleEnable
            // 
            this.itemScaleEnable.Name = "itemScaleEnable";
            resources.ApplyResources(this.itemScaleEnable, "itemScaleEnable");
            this.itemScaleEnable.Click += new System.EventHandler(this.itemScaleEnable_Click);
            // 
            // itemScaleDisable
            // 
            this.itemScaleDisable.Name = "itemScaleDisable";
            resources.ApplyResources(this.itemScaleDisable, "itemScaleDisable");
            this.itemScaleDisable.Click += new System.EventHandler(this.itemScaleDisable_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // itemSelectAll
            // 
            this.itemSelectAll.Name = "itemSelectAll";
            resources.ApplyResources(this.itemSelectAll, "itemSelectAll");
            // 
            // itemUnselectAll
            // 
            this.itemUnselectAll.Name = "itemUnselectAll";
            resources.ApplyResources(this.itemUnselectAll, "itemUnselectAll");
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // itemExport
            // 
            this.itemExport.Name = "itemExport";
            resources.ApplyResources(this.itemExport, "itemExport");
            // 
            // itemConfigColumns
            // 
            this.itemConfigColumns.Name = "itemConfigColumns";
            resources.ApplyResources(this.itemConfigColumns, "itemConfigColumns");
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnDuplicate);
            this.panelButtons.Controls.Add(this.btnNew);
            this.panelButtons.Controls.Add(this.btnEdit);
            this.panelButtons.Controls.Add(this.btnDelete);
            this.panelButtons.Controls.Add(this.bActions);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // btnDuplicate
            // 
            this.btnDuplicate.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnDuplicate.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.btnDuplicate.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            resources.ApplyResources(this.btnDuplicate, "btnDuplicate");
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.Values.Text = resources.GetString("btnDuplicate.Values.Text");
            // 
            // btnNew
            // 
            this.btnNew.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnNew.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnNew.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
            // 
            // btnEdit
            // 
            this.btnEdit.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnEdit.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            // 
            // btnDelete
            // 
            this.btnDelete.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnDelete.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnDelete.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");
            // 
            // bActions
            // 
            this.bActions.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            resources.ApplyResources(this.bActions, "bActions");
            this.bActions.Name = "bActions";
            this.bActions.Values.Text = resources.GetString("bActions.Values.Text");
            this.bActions.CheckedChanged += new System.EventHandler(this.bActions_CheckedChanged);
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToOrderColumns = true;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_ImageBitmap,
            this.col_name,
            this.col_receiptname,
            this.kitchenname,
            this.col_barcode,
            this.col_plu,
            this.col_isopenname,
            this.col_isopenprice,
            this.col_retail_brutto,
            this.col_retail_netto,
            this.col_retail_taxrate,
            this.col_retail_taxamount,
            this.col_GroupName,
            this.col_ModifTempName,
            this.col_AllDevGroupsNames,
            this.col_DevGroup0Name,
            this.col_DevGroup1Name,
            this.col_DevGroup2Name,
            this.col_DevGroup3Name,
            this.col_DevGroup4Name,
            this.col_RecipeName,
            this.col_DepartmentName,
            this.col_displayname,
            this.col_takeaway_brutto,
            this.col_takeaway_netto,
            this.col_takeaway_taxrate,
            this.col_takeaway_taxamount,
            this.col_DeliveryPriceBrutto,
            this.col_DeliveryPriceNetto,
            this.col_DeliveryPriceTaxRate,
            this.col_DeliveryPriceTaxAmount,
            this.col_modif_brutto,
            this.Custom1PriceBrutto,
            this.Custom2PriceBrutto,
            this.Custom3PriceBrutto,
            this.Custom4PriceBrutto,
            this.Custom5PriceBrutto,
            this.col_iscomm,
            this.col_CommValueDisplay,
            this.comm_prio,
            this.col_isscale,
            this.col_descr,
            this.col_printdescr,
            this.isdescrkitchenprint,
            this.displaydescr,
            this.col_cost_brutto,
            this.col_cost_netto,
            this.col_cost_taxrate,
            this.col_cost_taxamount,
            this.col_recommended_brutto,
            this.col_isstock,
            this.col_QtySum,
            this.col_QtyPending,
            this.col_ismaster,
            this.col_isconsolidate,
            this.col_blockdiscount,
            this.col_blockfraction,
            this.isalcohol,
            this.freemodif_maxqty,
            this.col_HasImage,
            this.col_expirydate,
            this.OrginTypeDisplay,
            this.orgincode,
            this.loyaltycode,
            this.DriveUpPriceBrutto,
            this.UberEatsPrice,
            this.OrderInPrice,
            this.MrDeliveryPrice,
            this.BoltPriceBrutto,
            this.OnlineEatInPrice,
            this.OnlineTakeawayPrice,
            this.OnlineDeliveryPrice,
            this.OnlyReceiptTypeDisplay,
            this.col_modified,
            this.col_created,
            this.col_isactive,
            this.col_id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // col_ImageBitmap
            // 
            this.col_ImageBitmap.DataPropertyName = "ImageBitmap";
            resources.ApplyResources(this.col_ImageBitmap, "col_ImageBitmap");
            this.col_ImageBitmap.Frozen = true;
            this.col_ImageBitmap.Name = "col_ImageBitmap";
            this.col_ImageBitmap.ReadOnly = true;
            // 
            // col_name
            // 
            this.col_name.DataPropertyName = "name";
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.col_name.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.col_name, "col_name");
            this.col_name.Frozen = true;
            this.col_name.Name = "col_name";
            // 
            // col_receiptname
            // 
            this.col_receiptname.DataPropertyName = "receiptname";
            resources.ApplyResources(this.col_receiptname, "col_receiptname");
            this.col_receiptname.Name = "col_receiptname";
            // 
            // kitchenname
            // 
            this.kitchenname.DataPropertyName = "kitchenname";
            resources.ApplyResources(this.kitchenname, "kitchenname");
            this.kitchenname.Name = "kitchenname";
            // 
            // col_barcode
            // 
            this.col_barcode.DataPropertyName = "barcode";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.col_barcode.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.col_barcode, "col_barcode");
            this.col_barcode.Name = "col_barcode";
            // 
            // col_plu
            // 
            this.col_plu.DataPropertyName = "plu";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.col_plu.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.col_plu, "col_plu");
            this.col_plu.Name = "col_plu";
            // 
            // col_isopenname
            // 
            this.col_isopenname.DataPropertyName = "isopenname";
            resources.ApplyResources(this.col_isopenname, "col_isopenname");
            this.col_isopenname.Name = "col_isopenname";
            this.col_isopenname.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_isopenprice
            // 
            this.col_isopenprice.DataPropertyName = "EatInPriceIsOpenPrice";
            resources.ApplyResources(this.col_isopenprice, "col_isopenprice");
            this.col_isopenprice.Name = "col_isopenprice";
            this.col_isopenprice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_retail_brutto
            // 
            this.col_retail_brutto.DataPropertyName = "EatInPriceBrutto";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "N2";
            this.col_retail_brutto.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.col_retail_brutto, "col_retail_brutto");
            this.col_retail_brutto.Name = "col_retail_brutto";
            // 
            // col_retail_netto
            // 
            this.col_retail_netto.DataPropertyName = "EatInPriceNetto";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N2";
            this.col_retail_netto.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.col_retail_netto, "col_retail_netto");
            this.col_retail_netto.Name = "col_retail_netto";
            // 
            // col_retail_taxrate
            // 
            this.col_retail_taxrate.DataPropertyName = "EatInPriceTaxRate";
            dataGridViewCellStyle6.Format = "0.###%";
            this.col_retail_taxrate.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.col_retail_taxrate, "col_retail_taxrate");
            this.col_retail_taxrate.Name = "col_retail_taxrate";
            this.col_retail_taxrate.ReadOnly = true;
            this.col_retail_taxrate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // col_retail_taxamount
            // 
            this.col_retail_taxamount.DataPropertyName = "EatInPriceTaxAmount";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "N2";
            this.col_retail_taxamount.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.col_retail_taxamount, "col_retail_taxamount");
            this.col_retail_taxamount.Name = "col_retail_taxamount";
            this.col_retail_taxamount.ReadOnly = true;
            // 
            // col_GroupName
            // 
            this.col_GroupName.DataPropertyName = "GroupName";
            resources.ApplyResources(this.col_GroupName, "col_GroupName");
            this.col_GroupName.Name = "col_GroupName";
            this.col_GroupName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.col_GroupName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_ModifTempName
            // 
            this.col_ModifTempName.DataPropertyName = "ModifTempName";
            resources.ApplyResources(this.col_ModifTempName, "col_ModifTempName");
            this.col_ModifTempName.Name = "col_ModifTempName";
            this.col_ModifTempName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.col_ModifTempName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_AllDevGroupsNames
            // 
            this.col_AllDevGroupsNames.DataPropertyName = "AllDevGroupsNames";
            resources.ApplyResources(this.col_AllDevGroupsNames, "col_AllDevGroupsNames");
            this.col_AllDevGroupsNames.Name = "col_AllDevGroupsNames";
            this.col_AllDevGroupsNames.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.col_AllDevGroupsNames.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_DevGroup0Name
            // 
            this.col_DevGroup0Name.DataPropertyName = "DevGroup0Name";
            resources.ApplyResources(this.col_DevGroup0Name, "col_DevGroup0Name");
            this.col_DevGroup0Name.Name = "col_DevGroup0Name";
            this.col_DevGroup0Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_DevGroup1Name
            // 
            this.col_DevGroup1Name.DataPropertyName = "DevGroup1Name";
            resources.ApplyResources(this.col_DevGroup1Name, "col_DevGroup1Name");
            this.col_DevGroup1Name.Name = "col_DevGroup1Name";
            this.col_DevGroup1Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_DevGroup2Name
            // 
            this.col_DevGroup2Name.DataPropertyName = "DevGroup2Name";
            resources.ApplyResources(this.col_DevGroup2Name, "col_DevGroup2Name");
            this.col_DevGroup2Name.Name = "col_DevGroup2Name";
            this.col_DevGroup2Name.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.col_DevGroup2Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_DevGroup3Name
            // 
            this.col_DevGroup3Name.DataPropertyName = "DevGroup3Name";
            resources.ApplyResources(this.col_DevGroup3Name, "col_DevGroup3Name");
            this.col_DevGroup3Name.Name = "col_DevGroup3Name";
            this.col_DevGroup3Name.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.col_DevGroup3Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_DevGroup4Name
            // 
            this.col_DevGroup4Name.DataPropertyName = "DevGroup4Name";
            resources.ApplyResources(this.col_DevGroup4Name, "col_DevGroup4Name");
            this.col_DevGroup4Name.Name = "col_DevGroup4Name";
            this.col_DevGroup4Name.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.col_DevGroup4Name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_RecipeName
            // 
            this.col_RecipeName.DataPropertyName = "RecipeName";
            resources.ApplyResources(this.col_RecipeName, "col_RecipeName");
            this.col_RecipeName.Name = "col_RecipeName";
            this.col_RecipeName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_DepartmentName
            // 
            this.col_DepartmentName.DataPropertyName = "DepartmentName";
            resources.ApplyResources(this.col_DepartmentName, "col_DepartmentName");
            this.col_DepartmentName.Name = "col_DepartmentName";
            this.col_DepartmentName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_displayname
            // 
            this.col_displayname.DataPropertyName = "displayname";
            resources.ApplyResources(this.col_displayname, "col_displayname");
            this.col_displayname.Name = "col_displayname";
            // 
            // col_takeaway_brutto
            // 
            this.col_takeaway_brutto.DataPropertyName = "TakeawayPriceBrutto";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "N2";
            this.col_takeaway_brutto.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.col_takeaway_brutto, "col_takeaway_brutto");
            this.col_takeaway_brutto.Name = "col_takeaway_brutto";
            // 
            // col_takeaway_netto
            // 
            this.col_takeaway_netto.DataPropertyName = "TakeawayPriceNetto";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "N2";
            this.col_takeaway_netto.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(this.col_takeaway_netto, "col_takeaway_netto");
            this.col_takeaway_netto.Name = "col_takeaway_netto";
            // 
            // col_takeaway_taxrate
            // 
            this.col_takeaway_taxrate.DataPropertyName = "TakeawayPriceTaxRate";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = "0.###%";
            this.col_takeaway_taxrate.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.col_takeaway_taxrate, "col_takeaway_taxrate");
            this.col_takeaway_taxrate.Name = "col_takeaway_taxrate";
            this.col_takeaway_taxrate.ReadOnly = true;
            this.col_takeaway_taxrate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // col_takeaway_taxamount
            // 
            this.col_takeaway_taxamount.DataPropertyName = "TakeawayPriceTaxAmount";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "N2";
            this.col_takeaway_taxamount.DefaultCellStyle = dataGridViewCellStyle11;
            resources.ApplyResources(this.col_takeaway_taxamount, "col_takeaway_taxamount");
            this.col_takeaway_taxamount.Name = "col_takeaway_taxamount";
            this.col_takeaway_taxamount.ReadOnly = true;
            // 
            // col_DeliveryPriceBrutto
            // 
            this.col_DeliveryPriceBrutto.DataPropertyName = "DeliveryPriceBrutto";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "N2";
            this.col_DeliveryPriceBrutto.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(this.col_DeliveryPriceBrutto, "col_DeliveryPriceBrutto");
            this.col_DeliveryPriceBrutto.Name = "col_DeliveryPriceBrutto";
            // 
            // col_DeliveryPriceNetto
            // 
            this.col_DeliveryPriceNetto.DataPropertyName = "DeliveryPriceNetto";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.Format = "N2";
            this.col_DeliveryPriceNetto.DefaultCellStyle = dataGridViewCellStyle13;
            resources.ApplyResources(this.col_DeliveryPriceNetto, "col_DeliveryPriceNetto");
            this.col_DeliveryPriceNetto.Name = "col_DeliveryPriceNetto";
            // 
            // col_DeliveryPriceTaxRate
            // 
            this.col_DeliveryPriceTaxRate.DataPropertyName = "DeliveryPriceTaxRate";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.Format = "0.###%";
            this.col_DeliveryPriceTaxRate.DefaultCellStyle = dataGridViewCellStyle14;
            resources.ApplyResources(this.col_DeliveryPriceTaxRate, "col_DeliveryPriceTaxRate");
            this.col_DeliveryPriceTaxRate.Name = "col_DeliveryPriceTaxRate";
            this.col_DeliveryPriceTaxRate.ReadOnly = true;
            // 
            // col_DeliveryPriceTaxAmount
            // 
            this.col_DeliveryPriceTaxAmount.DataPropertyName = "DeliveryPriceTaxAmount";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.Format = "N2";
            this.col_DeliveryPriceTaxAmount.DefaultCellStyle = dataGridViewCellStyle15;
            resources.ApplyResources(this.col_DeliveryPriceTaxAmount, "col_DeliveryPriceTaxAmount");
            this.col_DeliveryPriceTaxAmount.Name = "col_DeliveryPriceTaxAmount";
            this.col_DeliveryPriceTaxAmount.ReadOnly = true;
            // 
            // col_modif_brutto
            // 
            this.col_modif_brutto.DataPropertyName = "ModifierPriceBrutto";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle16.Format = "N2";
            this.col_modif_brutto.DefaultCellStyle = dataGridViewCellStyle16;
            resources.ApplyResources(this.col_modif_brutto, "col_modif_brutto");
            this.col_modif_brutto.Name = "col_modif_brutto";
            // 
            // Custom1PriceBrutto
            // 
            this.Custom1PriceBrutto.DataPropertyName = "Custom1PriceBrutto";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "N2";
            this.Custom1PriceBrutto.DefaultCellStyle = dataGridViewCellStyle17;
            resources.ApplyResources(this.Custom1PriceBrutto, "Custom1PriceBrutto");
            this.Custom1PriceBrutto.Name = "Custom1PriceBrutto";
            // 
            // Custom2PriceBrutto
            // 
            this.Custom2PriceBrutto.DataPropertyName = "Custom2PriceBrutto";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle18.Format = "N2";
            this.Custom2PriceBrutto.DefaultCellStyle = dataGridViewCellStyle18;
            resources.ApplyResources(this.Custom2PriceBrutto, "Custom2PriceBrutto");
            this.Custom2PriceBrutto.Name = "Custom2PriceBrutto";
            // 
            // Custom3PriceBrutto
            // 
            this.Custom3PriceBrutto.DataPropertyName = "Custom3PriceBrutto";
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.Format = "N2";
            this.Custom3PriceBrutto.DefaultCellStyle = dataGridViewCellStyle19;
            resources.ApplyResources(this.Custom3PriceBrutto, "Custom3PriceBrutto");
            this.Custom3PriceBrutto.Name = "Custom3PriceBrutto";
            // 
            // Custom4PriceBrutto
            // 
            this.Custom4PriceBrutto.DataPropertyName = "Custom4PriceBrutto";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle20.Format = "N2";
            this.Custom4PriceBrutto.DefaultCellStyle = dataGridViewCellStyle20;
            resources.ApplyResources(this.Custom4PriceBrutto, "Custom4PriceBrutto");
            this.Custom4PriceBrutto.Name = "Custom4PriceBrutto";
            // 
            // Custom5PriceBrutto
            // 
            this.Custom5PriceBrutto.DataPropertyName = "Custom5PriceBrutto";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle21.Format = "N2";
            this.Custom5PriceBrutto.DefaultCellStyle = dataGridViewCellStyle21;
            resources.ApplyResources(this.Custom5PriceBrutto, "Custom5PriceBrutto");
            this.Custom5PriceBrutto.Name = "Custom5PriceBrutto";
            // 
            // col_iscomm
            // 
            this.col_iscomm.DataPropertyName = "iscomm";
            resources.ApplyResources(this.col_iscomm, "col_iscomm");
            this.col_iscomm.Name = "col_iscomm";
            this.col_iscomm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_CommValueDisplay
            // 
            this.col_CommValueDisplay.DataPropertyName = "CommValueDisplay";
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.col_CommValueDisplay.DefaultCellStyle = dataGridViewCellStyle22;
            resources.ApplyResources(this.col_CommValueDisplay, "col_CommValueDisplay");
            this.col_CommValueDisplay.Name = "col_CommValueDisplay";
            // 
            // comm_prio
            // 
            this.comm_prio.DataPropertyName = "comm_prio";
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.comm_prio.DefaultCellStyle = dataGridViewCellStyle23;
            resources.ApplyResources(this.comm_prio, "comm_prio");
            this.comm_prio.Name = "comm_prio";
            // 
            // col_isscale
            // 
            this.col_isscale.DataPropertyName = "isscale";
            resources.ApplyResources(this.col_isscale, "col_isscale");
            this.col_isscale.Name = "col_isscale";
            this.col_isscale.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_descr
            // 
            this.col_descr.DataPropertyName = "descr";
            resources.ApplyResources(this.col_descr, "col_descr");
            this.col_descr.Name = "col_descr";
            // 
            // col_printdescr
            // 
            this.col_printdescr.DataPropertyName = "isdescrprint";
            resources.ApplyResources(this.col_printdescr, "col_printdescr");
            this.col_printdescr.Name = "col_printdescr";
            this.col_printdescr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // isdescrkitchenprint
            // 
            this.isdescrkitchenprint.DataPropertyName = "isdescrkitchenprint";
            resources.ApplyResources(this.isdescrkitchenprint, "isdescrkitchenprint");
            this.isdescrkitchenprint.Name = "isdescrkitchenprint";
            this.isdescrkitchenprint.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // displaydescr
            // 
            this.displaydescr.DataPropertyName = "displaydescr";
            resources.ApplyResources(this.displaydescr, "displaydescr");
            this.displaydescr.Name = "displaydescr";
            // 
            // col_cost_brutto
            // 
            this.col_cost_brutto.DataPropertyName = "CostPriceBrutto";
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle24.Format = "N2";
            this.col_cost_brutto.DefaultCellStyle = dataGridViewCellStyle24;
            resources.ApplyResources(this.col_cost_brutto, "col_cost_brutto");
            this.col_cost_brutto.Name = "col_cost_brutto";
            // 
            // col_cost_netto
            // 
            this.col_cost_netto.DataPropertyName = "CostPriceNetto";
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle25.Format = "N2";
            this.col_cost_netto.DefaultCellStyle = dataGridViewCellStyle25;
            resources.ApplyResources(this.col_cost_netto, "col_cost_netto");
            this.col_cost_netto.Name = "col_cost_netto";
            // 
            // col_cost_taxrate
            // 
            this.col_cost_taxrate.DataPropertyName = "CostPriceTaxRate";
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle26.Format = "0.###%";
            this.col_cost_taxrate.DefaultCellStyle = dataGridViewCellStyle26;
            resources.ApplyResources(this.col_cost_taxrate, "col_cost_taxrate");
            this.col_cost_taxrate.Name = "col_cost_taxrate";
            this.col_cost_taxrate.ReadOnly = true;
            // 
            // col_cost_taxamount
            // 
            this.col_cost_taxamount.DataPropertyName = "CostPriceTaxAmount";
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle27.Format = "N2";
            this.col_cost_taxamount.DefaultCellStyle = dataGridViewCellStyle27;
            resources.ApplyResources(this.col_cost_taxamount, "col_cost_taxamount");
            this.col_cost_taxamount.Name = "col_cost_taxamount";
            this.col_cost_taxamount.ReadOnly = true;
            // 
            // col_recommended_brutto
            // 
            this.col_recommended_brutto.DataPropertyName = "recommended_brutto";
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle28.Format = "N2";
            this.col_recommended_brutto.DefaultCellStyle = dataGridViewCellStyle28;
            resources.ApplyResources(this.col_recommended_brutto, "col_recommended_brutto");
            this.col_recommended_brutto.Name = "col_recommended_brutto";
            // 
            // col_isstock
            // 
            this.col_isstock.DataPropertyName = "isstock";
            resources.ApplyResources(this.col_isstock, "col_isstock");
            this.col_isstock.Name = "col_isstock";
            this.col_isstock.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_QtySum
            // 
            this.col_QtySum.DataPropertyName = "QtySum";
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle29.Format = "0.###";
            this.col_QtySum.DefaultCellStyle = dataGridViewCellStyle29;
            resources.ApplyResources(this.col_QtySum, "col_QtySum");
            this.col_QtySum.Name = "col_QtySum";
            // 
            // col_QtyPending
            // 
            this.col_QtyPending.DataPropertyName = "QtyPending";
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle30.Format = "0.###";
            this.col_QtyPending.DefaultCellStyle = dataGridViewCellStyle30;
            resources.ApplyResources(this.col_QtyPending, "col_QtyPending");
            this.col_QtyPending.Name = "col_QtyPending";
            this.col_QtyPending.ReadOnly = true;
            // 
            // col_ismaster
            // 
            this.col_ismaster.DataPropertyName = "ismaster";
            resources.ApplyResources(this.col_ismaster, "col_ismaster");
            this.col_ismaster.Name = "col_ismaster";
            this.col_ismaster.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_isconsolidate
            // 
            this.col_isconsolidate.DataPropertyName = "isconsolidate";
            resources.ApplyResources(this.col_isconsolidate, "col_isconsolidate");
            this.col_isconsolidate.Name = "col_isconsolidate";
            this.col_isconsolidate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.col_isconsolidate.ThreeState = true;
            // 
            // col_blockdiscount
            // 
            this.col_blockdiscount.DataPropertyName = "blockdiscount";
            resources.ApplyResources(this.col_blockdiscount, "col_blockdiscount");
            this.col_blockdiscount.Name = "col_blockdiscount";
            this.col_blockdiscount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_blockfraction
            // 
            this.col_blockfraction.DataPropertyName = "blockfraction";
            resources.ApplyResources(this.col_blockfraction, "col_blockfraction");
            this.col_blockfraction.Name = "col_blockfraction";
            this.col_blockfraction.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // isalcohol
            // 
            this.isalcohol.DataPropertyName = "isalcohol";
            resources.ApplyResources(this.isalcohol, "isalcohol");
            this.isalcohol.Name = "isalcohol";
            // 
            // freemodif_maxqty
            // 
            this.freemodif_maxqty.DataPropertyName = "freemodif_maxqty";
            resources.ApplyResources(this.freemodif_maxqty, "freemodif_maxqty");
            this.freemodif_maxqty.Name = "freemodif_maxqty";
            // 
            // col_HasImage
            // 
            this.col_HasImage.DataPropertyName = "HasImage";
            resources.ApplyResources(this.col_HasImage, "col_HasImage");
            this.col_HasImage.Name = "col_HasImage";
            this.col_HasImage.ReadOnly = true;
            this.col_HasImage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_expirydate
            // 
            this.col_expirydate.DataPropertyName = "expirydate";
            dataGridViewCellStyle31.Format = "d";
            dataGridViewCellStyle31.NullValue = null;
            this.col_expirydate.DefaultCellStyle = dataGridViewCellStyle31;
            resources.ApplyResources(this.col_expirydate, "col_expirydate");
            this.col_expirydate.Name = "col_expirydate";
            // 
            // OrginTypeDisplay
            // 
            this.OrginTypeDisplay.DataPropertyName = "OrginTypeDisplay";
            resources.ApplyResources(this.OrginTypeDisplay, "OrginTypeDisplay");
            this.OrginTypeDisplay.Name = "OrginTypeDisplay";
            this.OrginTypeDisplay.ReadOnly = true;
            // 
            // orgincode
            // 
            this.orgincode.DataPropertyName = "orgincode";
            resources.ApplyResources(this.orgincode, "orgincode");
            this.orgincode.Name = "orgincode";
            // 
            // loyaltycode
            // 
            this.loyaltycode.DataPropertyName = "loyaltycode";
            resources.ApplyResources(this.loyaltycode, "loyaltycode");
            this.loyaltycode.Name = "loyaltycode";
            // 
            // DriveUpPriceBrutto
            // 
            this.DriveUpPriceBrutto.DataPropertyName = "DriveUpPriceBrutto";
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle32.Format = "N2";
            this.DriveUpPriceBrutto.DefaultCellStyle = dataGridViewCellStyle32;
            resources.ApplyResources(this.DriveUpPriceBrutto, "DriveUpPriceBrutto");
            this.DriveUpPriceBrutto.Name = "DriveUpPriceBrutto";
            // 
            // UberEatsPrice
            // 
            this.UberEatsPrice.DataPropertyName = "UberEatsPriceBrutto";
            dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle33.Format = "N2";
            this.UberEatsPrice.DefaultCellStyle = dataGridViewCellStyle33;
            resources.ApplyResources(this.UberEatsPrice, "UberEatsPrice");
            this.UberEatsPrice.Name = "UberEatsPrice";
            // 
            // OrderInPrice
            // 
            this.OrderInPrice.DataPropertyName = "OrderInPriceBrutto";
            dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle34.Format = "N2";
            this.OrderInPrice.DefaultCellStyle = dataGridViewCellStyle34;
            resources.ApplyResources(this.OrderInPrice, "OrderInPrice");
            this.OrderInPrice.Name = "OrderInPrice";
            // 
            // MrDeliveryPrice
            // 
            this.MrDeliveryPrice.DataPropertyName = "MrDeliveryPriceBrutto";
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle35.Format = "N2";
            this.MrDeliveryPrice.DefaultCellStyle = dataGridViewCellStyle35;
            resources.ApplyResources(this.MrDeliveryPrice, "MrDeliveryPrice");
            this.MrDeliveryPrice.Name = "MrDeliveryPrice";
            // 
            // BoltPriceBrutto
            // 
            this.BoltPriceBrutto.DataPropertyName = "BoltPriceBrutto";
            dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle36.Format = "N2";
            this.BoltPriceBrutto.DefaultCellStyle = dataGridViewCellStyle36;
            resources.ApplyResources(this.BoltPriceBrutto, "BoltPriceBrutto");
            this.BoltPriceBrutto.Name = "BoltPriceBrutto";
            // 
            // OnlineEatInPrice
            // 
            this.OnlineEatInPrice.DataPropertyName = "OnlineEatInPriceBrutto";
            dataGridViewCellStyle37.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle37.Format = "N2";
            this.OnlineEatInPrice.DefaultCellStyle = dataGridViewCellStyle37;
            resources.ApplyResources(this.OnlineEatInPrice, "OnlineEatInPrice");
            this.OnlineEatInPrice.Name = "OnlineEatInPrice";
            // 
            // OnlineTakeawayPrice
            // 
            this.OnlineTakeawayPrice.DataPropertyName = "OnlineTakeawayPriceBrutto";
            dataGridViewCellStyle38.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle38.Format = "N2";
            this.OnlineTakeawayPrice.DefaultCellStyle = dataGridViewCellStyle38;
            resources.ApplyResources(this.OnlineTakeawayPrice, "OnlineTakeawayPrice");
            this.OnlineTakeawayPrice.Name = "OnlineTakeawayPrice";
            // 
            // OnlineDeliveryPrice
            // 
            this.OnlineDeliveryPrice.DataPropertyName = "OnlineDeliveryPriceBrutto";
            dataGridViewCellStyle39.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle39.Format = "N2";
            this.OnlineDeliveryPrice.DefaultCellStyle = dataGridViewCellStyle39;
            resources.ApplyResources(this.OnlineDeliveryPrice, "OnlineDeliveryPrice");
            this.OnlineDeliveryPrice.Name = "OnlineDeliveryPrice";
            // 
            // OnlyReceiptTypeDisplay
            // 
            this.OnlyReceiptTypeDisplay.DataPropertyName = "OnlyReceiptTypeDisplay";
            resources.ApplyResources(this.OnlyReceiptTypeDisplay, "OnlyReceiptTypeDisplay");
            this.OnlyReceiptTypeDisplay.Name = "OnlyReceiptTypeDisplay";
            this.OnlyReceiptTypeDisplay.ReadOnly = true;
            // 
            // col_modified
            // 
            this.col_modified.DataPropertyName = "modifiedLocal";
            dataGridViewCellStyle40.Format = "G";
            this.col_modified.DefaultCellStyle = dataGridViewCellStyle40;
            resources.ApplyResources(this.col_modified, "col_modified");
            this.col_modified.Name = "col_modified";
            this.col_modified.ReadOnly = true;
            // 
            // col_created
            // 
            this.col_created.DataPropertyName = "createdLocal";
            dataGridViewCellStyle41.Format = "G";
            this.col_created.DefaultCellStyle = dataGridViewCellStyle41;
            resources.ApplyResources(this.col_created, "col_created");
            this.col_created.Name = "col_created";
            this.col_created.ReadOnly = true;
            // 
            // col_isactive
            // 
            this.col_isactive.DataPropertyName = "isactive";
            resources.ApplyResources(this.col_isactive, "col_isactive");
            this.col_isactive.Name = "col_isactive";
            this.col_isactive.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_id
            // 
            this.col_id.DataPropertyName = "id";
            resources.ApplyResources(this.col_id, "col_id");
            this.col_id.Name = "col_id";
            this.col_id.ReadOnly = true;
            // 
            // bsMain
            // 
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.Articles);
            // 
            // pAll
            // 
            this.pAll.Controls.Add(this.dgvMain);
            this.pAll.Controls.Add(this.pNavigation);
            this.pAll.Controls.Add(this.panelActions);
            this.pAll.Controls.Add(this.gbSearch);
            this.pAll.Controls.Add(this.panelButtons);
            resources.ApplyResources(this.pAll, "pAll");
            this.pAll.Name = "pAll";
            // 
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            this.pNavigation.RefreshButtonVisible = true;
            // 
            // panelActions
            // 
            this.panelActions.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panelActions, "panelActions");
            this.panelActions.Name = "panelActions";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.bQuickScan, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnPrintExport, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // bQuickScan
            // 
            this.bQuickScan.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bQuickScan.Values.Image = global::ePOS.Properties.Resources.barcode;
            this.bQuickScan.Values.Text = resources.GetString("bQuickScan.Values.Text");
            resources.ApplyResources(this.bQuickScan, "bQuickScan");
            this.bQuickScan.Name = "bQuickScan";
            // 
            // btnPrintExport
            // 
            this.btnPrintExport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnPrintExport.StateCommon.Content.ShortText.MultiLine = Krypton.Toolkit.InheritBool.True;
            this.btnPrintExport.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnPrintExport.Values.Image = global::ePOS.Properties.Resources.printquick32;
            resources.ApplyResources(this.btnPrintExport, "btnPrintExport");
            this.btnPrintExport.Name = "btnPrintExport";
            this.btnPrintExport.Values.Text = resources.GetString("btnPrintExport.Values.Text");
            // 
            // gbSearch
            // 
            resources.ApplyResources(this.gbSearch, "gbSearch");
            // 
            // gbSearch.Panel
            // 
            this.gbSearch.Panel.Controls.Add(this.pAdvancedSearch);
            this.gbSearch.Panel.Controls.Add(this.pSimpleSearch);
            this.gbSearch.Name = "gbSearch";
            this.gbSearch.Values.Heading = resources.GetString("gbSearch.Values.Heading");
            // 
            // pAdvancedSearch
            // 
            this.pAdvancedSearch.Controls.Add(this.kryptonPanel3);
            this.pAdvancedSearch.Controls.Add(this.kryptonPanel4);
            this.pAdvancedSearch.Controls.Add(this.kryptonPanel1);
            this.pAdvancedSearch.Controls.Add(this.kryptonPanel2);
            resources.ApplyResources(this.pAdvancedSearch, "pAdvancedSearch");
            this.pAdvancedSearch.Name = "pAdvancedSearch";
            // 
            // kryptonPanel3
            // 
            this.kryptonPanel3.Controls.Add(this.bAdvScale);
            this.kryptonPanel3.Controls.Add(this.bAdvStock);
            this.kryptonPanel3.Controls.Add(this.bAdvMasterArticle);
            this.kryptonPanel3.Controls.Add(this.bAdvTakeAway);
            this.kryptonPanel3.Controls.Add(this.bAdvOpenprice);
            resources.ApplyResources(this.kryptonPanel3, "kryptonPanel3");
            this.kryptonPanel3.Name = "kryptonPanel3";
            // 
            // bAdvScale
            // 
            resources.ApplyResources(this.bAdvScale, "bAdvScale");
            this.bAdvScale.BackColor = System.Drawing.Color.Transparent;
            this.bAdvScale.Checked = true;
            this.bAdvScale.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.bAdvScale.Name = "bAdvScale";
            this.bAdvScale.ThreeState = true;
            this.bAdvScale.UseVisualStyleBackColor = false;
            this.bAdvScale.CheckStateChanged += new System.EventHandler(this.btnSearch_Click);
            // 
            // bAdvStock
            // 
            resources.ApplyResources(this.bAdvStock, "bAdvStock");
            this.bAdvStock.BackColor = System.Drawing.Color.Transparent;
            this.bAdvStock.Checked = true;
            this.bAdvStock.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.bAdvStock.Name = "bAdvStock";
            this.bAdvStock.ThreeState = true;
            this.bAdvStock.UseVisualStyleBackColor = false;
            this.bAdvStock.CheckStateChanged += new System.EventHandler(this.btnSearch_Click);
            // 
            // bAdvMasterArticle
            // 
            resources.ApplyResources(this.bAdvMasterArticle, "bAdvMasterArticle");
            this.bAdvMasterArticle.BackColor = System.Drawing.Color.Transparent;
            this.bAdvMasterArticle.Checked = true;
            this.bAdvMasterArticle.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.bAdvMasterArticle.Name = "bAdvMasterArticle";
            this.bAdvMasterArticle.ThreeState = true;
            this.bAdvMasterArticle.UseVisualStyleBackColor = false;
            this.bAdvMasterArticle.CheckStateChanged += new System.EventHandler(this.btnSearch_Click);
            // 
            // bAdvTakeAway
            // 
            resources.ApplyResources(this.bAdvTakeAway, "bAdvTakeAway");
            this.bAdvTakeAway.BackColor = System.Drawing.Color.Transparent;
            this.bAdvTakeAway.Checked = true;
            this.bAdvTakeAway.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.bAdvTakeAway.Name = "bAdvTakeAway";
            this.bAdvTakeAway.ThreeState = true;
            this.bAdvTakeAway.UseVisualStyleBackColor = false;
            this.bAdvTakeAway.CheckStateChanged += new System.EventHandler(this.btnSearch_Click);
            // 
            // bAdvOpenprice
            // 
            resources.ApplyResources(this.bAdvOpenprice, "bAdvOpenprice");
            this.bAdvOpenprice.BackColor = System.Drawing.Color.Transparent;
            this.bAdvOpenprice.Checked = true;
            this.bAdvOpenprice.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.bAdvOpenprice.Name = "bAdvOpenprice";
            this.bAdvOpenprice.ThreeState = true;
            this.bAdvOpenprice.UseVisualStyleBackColor = false;
            this.bAdvOpenprice.CheckStateChanged += new System.EventHandler(this.btnSearch_Click);
            // 
            // kryptonPanel4
            // 
            this.kryptonPanel4.Controls.Add(this.btnAdvPrinterGroupClear);
            this.kryptonPanel4.Controls.Add(this.cbAdvPrinterGroup);
            this.kryptonPanel4.Controls.Add(this.label8);
            this.kryptonPanel4.Controls.Add(this.btnAdvModiferTempClear);
            this.kryptonPanel4.Controls.Add(this.cbAdvModiferTemp);
            this.kryptonPanel4.Controls.Add(this.label7);
            this.kryptonPanel4.Controls.Add(this.btnAdvTaxClear);
            this.kryptonPanel4.Controls.Add(this.cbAdvTax);
            this.kryptonPanel4.Controls.Add(this.btnAdvGroupClear);
            this.kryptonPanel4.Controls.Add(this.cbAdvGroup);
            this.kryptonPanel4.Controls.Add(this.label6);
            this.kryptonPanel4.Controls.Add(this.label1);
            resources.ApplyResources(this.kryptonPanel4, "kryptonPanel4");
            this.kryptonPanel4.Name = "kryptonPanel4";
            // 
            // btnAdvPrinterGroupClear
            // 
            this.btnAdvPrinterGroupClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnAdvPrinterGroupClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            resources.ApplyResources(this.btnAdvPrinterGroupClear, "btnAdvPrinterGroupClear");
            this.btnAdvPrinterGroupClear.Name = "btnAdvPrinterGroupClear";
            this.btnAdvPrinterGroupClear.Values.Text = resources.GetString("btnAdvPrinterGroupClear.Values.Text");
            this.btnAdvPrinterGroupClear.Click += new System.EventHandler(this.btnAdvPrinterGroupClear_Click);
            // 
            // cbAdvPrinterGroup
            // 
            this.cbAdvPrinterGroup.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbAdvPrinterGroup.TagRawBaseEntity = null;
            resources.ApplyResources(this.cbAdvPrinterGroup, "cbAdvPrinterGroup");
            this.cbAdvPrinterGroup.Name = "cbAdvPrinterGroup";
            this.cbAdvPrinterGroup.Values.Text = resources.GetString("cbAdvPrinterGroup.Values.Text");
            this.cbAdvPrinterGroup.Click += new System.EventHandler(this.cbAdvPrinterGroup_Click);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            // 
            // btnAdvModiferTempClear
            // 
            this.btnAdvModiferTempClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnAdvModiferTempClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            resources.ApplyResources(this.btnAdvModiferTempClear, "btnAdvModiferTempClear");
            this.btnAdvModiferTempClear.Name = "btnAdvModiferTempClear";
            this.btnAdvModiferTempClear.Values.Text = resources.GetString("btnAdvModiferTempClear.Values.Text");
            this.btnAdvModiferTempClear.Click += new System.EventHandler(this.btnAdvModiferTempClear_Click);
            // 
            // cbAdvModiferTemp
            // 
            this.cbAdvModiferTemp.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbAdvModiferTemp.TagRawBaseEntity = null;
            resources.ApplyResources(this.cbAdvModiferTemp, "cbAdvModiferTemp");
            this.cbAdvModiferTemp.Name = "cbAdvModiferTemp";
            this.cbAdvModiferTemp.Values.Text = resources.GetString("cbAdvModiferTemp.Values.Text");
            this.cbAdvModiferTemp.Click += new System.EventHandler(this.cbAdvModiferTemp_Click);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            // 
            // btnAdvTaxClear
            // 
            this.btnAdvTaxClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnAdvTaxClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            resources.ApplyResources(this.btnAdvTaxClear, "btnAdvTaxClear");
            this.btnAdvTaxClear.Name = "btnAdvTaxClear";
            this.btnAdvTaxClear.Values.Text = resources.GetString("btnAdvTaxClear.Values.Text");
            this.btnAdvTaxClear.Click += new System.EventHandler(this.btnAdvTaxClear_Click);
            // 
            // cbAdvTax
            // 
            this.cbAdvTax.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.cbAdvTax.TagRawBaseEntity = null;
            resources.ApplyResources(this.cbAdvTax, "cbAdvTax");
            this.cbAdvTax.Name = "cbAdvTax";
            this.cbAdvTax.Values.Text = resources.GetString("cbAdvTax.Values.Text");
            this.cbAdvTax.Click += new System.EventHandler(this.cbAdvTax_Click);
            // 
            // btnAdvGroupClear
            // 
            this.btnAdvGroupClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnAdvGroupClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            resources.ApplyResources(this.btnAdvGroupClear, "btnAdvGroupClear");
            this.btnAdvGroupClear.Name = "btnAdvGroupClear";
            this.btnAdvGroupClear.Values.Text = resources.GetString("btnAdvGroupClear.Values.Text");
            this.btnAdvGroupClear.Click += new System.EventHandler(this.btnAdvGroupClear_Click);
            // 
            // cbAdvGroup
            // 
            this.cbAdvGroup.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbAdvGroup.TagRawBaseEntity = null;
            resources.ApplyResources(this.cbAdvGroup, "cbAdvGroup");
            this.cbAdvGroup.Name = "cbAdvGroup";
            this.cbAdvGroup.Values.Text = resources.GetString("cbAdvGroup.Values.Text");
            this.cbAdvGroup.Click += new System.EventHandler(this.cbAdvGroup_Click);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.label5);
            this.kryptonPanel1.Controls.Add(this.tbAdvQtyTo);
            this.kryptonPanel1.Controls.Add(this.label4);
            this.kryptonPanel1.Controls.Add(this.tbAdvQtyFrom);
            this.kryptonPanel1.Controls.Add(this.label3);
            this.kryptonPanel1.Controls.Add(this.label2);
            this.kryptonPanel1.Controls.Add(this.tbAdvPriceFrom);
            this.kryptonPanel1.Controls.Add(this.tbAdvPriceTo);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            // 
            // tbAdvQtyTo
            // 
            this.tbAdvQtyTo.AllowDecimalSeparator = true;
            this.tbAdvQtyTo.AllowGroupSeparator = false;
            this.tbAdvQtyTo.AllowHiddenBarcodeData = true;
            this.tbAdvQtyTo.AllowNegativeSign = true;
            this.tbAdvQtyTo.AllowSpace = false;
            this.tbAdvQtyTo.Decimal = null;
            this.tbAdvQtyTo.DecimalMax = null;
            this.tbAdvQtyTo.DecimalMin = null;
            this.tbAdvQtyTo.KeyboardCheckGlobalFirst = true;
            this.tbAdvQtyTo.KeyboardISACTIVE = true;
            this.tbAdvQtyTo.KeyboardLocalOn = true;
            this.tbAdvQtyTo.KeyboardUseNumericOnly = true;
            this.tbAdvQtyTo.KeyboardUseNumericTextMode = false;
            resources.ApplyResources(this.tbAdvQtyTo, "tbAdvQtyTo");
            this.tbAdvQtyTo.Name = "tbAdvQtyTo";
            this.tbAdvQtyTo.OmitAutomaticUppercase = false;
            this.tbAdvQtyTo.OmitNewLineChars = false;
            this.tbAdvQtyTo.TextFormat = "";
            this.tbAdvQtyTo.TextChanged += new System.EventHandler(this.btnSearch_Click);
            this.tbAdvQtyTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.enterSearch_KeyPress);
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            // 
            // tbAdvQtyFrom
            // 
            this.tbAdvQtyFrom.AllowDecimalSeparator = true;
            this.tbAdvQtyFrom.AllowGroupSeparator = false;
            this.tbAdvQtyFrom.AllowHiddenBarcodeData = true;
            this.tbAdvQtyFrom.AllowNegativeSign = true;
            this.tbAdvQtyFrom.AllowSpace = false;
            this.tbAdvQtyFrom.Decimal = null;
            this.tbAdvQtyFrom.DecimalMax = null;
            this.tbAdvQtyFrom.DecimalMin = null;
            this.tbAdvQtyFrom.KeyboardCheckGlobalFirst = true;
            this.tbAdvQtyFrom.KeyboardISACTIVE = true;
            this.tbAdvQtyFrom.KeyboardLocalOn = true;
            this.tbAdvQtyFrom.KeyboardUseNumericOnly = true;
            this.tbAdvQtyFrom.KeyboardUseNumericTextMode = false;
            resources.ApplyResources(this.tbAdvQtyFrom, "tbAdvQtyFrom");
            this.tbAdvQtyFrom.Name = "tbAdvQtyFrom";
            this.tbAdvQtyFrom.OmitAutomaticUppercase = false;
            this.tbAdvQtyFrom.OmitNewLineChars = false;
            this.tbAdvQtyFrom.TextFormat = "";
            this.tbAdvQtyFrom.TextChanged += new System.EventHandler(this.btnSearch_Click);
            this.tbAdvQtyFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.enterSearch_KeyPress);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            // 
            // tbAdvPriceFrom
            // 
            this.tbAdvPriceFrom.AllowDecimalSeparator = true;
            this.tbAdvPriceFrom.AllowGroupSeparator = false;
            this.tbAdvPriceFrom.AllowHiddenBarcodeData = true;
            this.tbAdvPriceFrom.AllowNegativeSign = false;
            this.tbAdvPriceFrom.AllowSpace = false;
            this.tbAdvPriceFrom.Decimal = null;
            this.tbAdvPriceFrom.DecimalMax = null;
            this.tbAdvPriceFrom.DecimalMin = null;
            this.tbAdvPriceFrom.KeyboardCheckGlobalFirst = true;
            this.tbAdvPriceFrom.KeyboardISACTIVE = true;
            this.tbAdvPriceFrom.KeyboardLocalOn = true;
            this.tbAdvPriceFrom.KeyboardUseNumericOnly = true;
            this.tbAdvPriceFrom.KeyboardUseNumericTextMode = false;
            resources.ApplyResources(this.tbAdvPriceFrom, "tbAdvPriceFrom");
            this.tbAdvPriceFrom.Name = "tbAdvPriceFrom";
            this.tbAdvPriceFrom.OmitAutomaticUppercase = false;
            this.tbAdvPriceFrom.OmitNewLineChars = false;
            this.tbAdvPriceFrom.TextFormat = "0.00";
            this.tbAdvPriceFrom.TextChanged += new System.EventHandler(this.btnSearch_Click);
            this.tbAdvPriceFrom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.enterSearch_KeyPress);
            // 
            // tbAdvPriceTo
            // 
            this.tbAdvPriceTo.AllowDecimalSeparator = true;
            this.tbAdvPriceTo.AllowGroupSeparator = false;
            this.tbAdvPriceTo.AllowHiddenBarcodeData = true;
            this.tbAdvPriceTo.AllowNegativeSign = false;
            this.tbAdvPriceTo.AllowSpace = false;
            this.tbAdvPriceTo.Decimal = null;
            this.tbAdvPriceTo.DecimalMax = null;
            this.tbAdvPriceTo.DecimalMin = null;
            this.tbAdvPriceTo.KeyboardCheckGlobalFirst = true;
            this.tbAdvPriceTo.KeyboardISACTIVE = true;
            this.tbAdvPriceTo.KeyboardLocalOn = true;
            this.tbAdvPriceTo.KeyboardUseNumericOnly = true;
            this.tbAdvPriceTo.KeyboardUseNumericTextMode = false;
            resources.ApplyResources(this.tbAdvPriceTo, "tbAdvPriceTo");
            this.tbAdvPriceTo.Name = "tbAdvPriceTo";
            this.tbAdvPriceTo.OmitAutomaticUppercase = false;
            this.tbAdvPriceTo.OmitNewLineChars = false;
            this.tbAdvPriceTo.TextFormat = "0.00";
            this.tbAdvPriceTo.TextChanged += new System.EventHandler(this.btnSearch_Click);
            this.tbAdvPriceTo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.enterSearch_KeyPress);
            // 
            // kryptonPanel2
            // 
            this.kryptonPanel2.Controls.Add(this.tbAdvName);
            this.kryptonPanel2.Controls.Add(this.fastLabel7);
            this.kryptonPanel2.Controls.Add(this.tbAdvBarcode);
            this.kryptonPanel2.Controls.Add(this.fastLabel8);
            this.kryptonPanel2.Controls.Add(this.tbAdvPLU);
            this.kryptonPanel2.Controls.Add(this.fastLabel9);
            resources.ApplyResources(this.kryptonPanel2, "kryptonPanel2");
            this.kryptonPanel2.Name = "kryptonPanel2";
            // 
            // tbAdvName
            // 
            this.tbAdvName.KeyboardCheckGlobalFirst = true;
            this.tbAdvName.KeyboardISACTIVE = true;
            this.tbAdvName.KeyboardLocalOn = true;
            this.tbAdvName.KeyboardUseNumericOnly = false;
            this.tbAdvName.KeyboardUseNumericTextMode = false;
            resources.ApplyResources(this.tbAdvName, "tbAdvName");
            this.tbAdvName.Name = "tbAdvName";
            this.tbAdvName.OmitAutomaticUppercase = false;
            this.tbAdvName.OmitNewLineChars = false;
            this.tbAdvName.TextChanged += new System.EventHandler(this.btnSearch_Click);
            this.tbAdvName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.enterSearch_KeyPress);
            // 
            // fastLabel7
            // 
            this.fastLabel7.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.fastLabel7, "fastLabel7");
            this.fastLabel7.ForeColor = System.Drawing.Color.Black;
            this.fastLabel7.Name = "fastLabel7";
            // 
            // tbAdvBarcode
            // 
            this.tbAdvBarcode.AllowDecimalSeparator = false;
            this.tbAdvBarcode.AllowGroupSeparator = false;
            this.tbAdvBarcode.AllowHiddenBarcodeData = true;
            this.tbAdvBarcode.AllowNegativeSign = false;
            this.tbAdvBarcode.AllowSpace = false;
            this.tbAdvBarcode.Decimal = null;
            this.tbAdvBarcode.DecimalMax = null;
            this.tbAdvBarcode.DecimalMin = null;
            this.tbAdvBarcode.KeyboardCheckGlobalFirst = true;
            this.tbAdvBarcode.KeyboardISACTIVE = true;
            this.tbAdvBarcode.KeyboardLocalOn = true;
            this.tbAdvBarcode.KeyboardUseNumericOnly = true;
            this.tbAdvBarcode.KeyboardUseNumericTextMode = false;
            resources.ApplyResources(this.tbAdvBarcode, "tbAdvBarcode");
            this.tbAdvBarcode.Name = "tbAdvBarcode";
            this.tbAdvBarcode.OmitAutomaticUppercase = false;
            this.tbAdvBarcode.OmitNewLineChars = false;
            this.tbAdvBarcode.TextFormat = "";
            this.tbAdvBarcode.TextChanged += new System.EventHandler(this.btnSearch_Click);
            this.tbAdvBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.enterSearch_KeyPress);
            // 
            // fastLabel8
            // 
            this.fastLabel8.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.fastLabel8, "fastLabel8");
            this.fastLabel8.ForeColor = System.Drawing.Color.Black;
            this.fastLabel8.Name = "fastLabel8";
            // 
            // tbAdvPLU
            // 
            this.tbAdvPLU.AllowDecimalSeparator = false;
            this.tbAdvPLU.AllowGroupSeparator = false;
            this.tbAdvPLU.AllowHiddenBarcodeData = true;
            this.tbAdvPLU.AllowNegativeSign = false;
            this.tbAdvPLU.AllowSpace = false;
            this.tbAdvPLU.Decimal = null;
            this.tbAdvPLU.DecimalMax = new decimal(new int[] {
            int.MaxValue,
            0,
            0,
            0});
            this.tbAdvPLU.DecimalMin = new decimal(new int[] {
            int.MinValue,
            0,
            0,
            int.MinValue});
            this.tbAdvPLU.KeyboardCheckGlobalFirst = true;
            this.tbAdvPLU.KeyboardISACTIVE = true;
            this.tbAdvPLU.KeyboardLocalOn = true;
            this.tbAdvPLU.KeyboardUseNumericOnly = true;
            this.tbAdvPLU.KeyboardUseNumericTextMode = false;
            resources.ApplyResources(this.tbAdvPLU, "tbAdvPLU");
            this.tbAdvPLU.Name = "tbAdvPLU";
            this.tbAdvPLU.OmitAutomaticUppercase = false;
            this.tbAdvPLU.OmitNewLineChars = false;
            this.tbAdvPLU.TextFormat = "";
            this.tbAdvPLU.TextChanged += new System.EventHandler(this.btnSearch_Click);
            this.tbAdvPLU.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.enterSearch_KeyPress);
            // 
            // fastLabel9
            // 
            this.fastLabel9.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.fastLabel9, "fastLabel9");
            this.fastLabel9.ForeColor = System.Drawing.Color.Black;
            this.fastLabel9.Name = "fastLabel9";
            // 
            // pSimpleSearch
            // 
            this.pSimpleSearch.Controls.Add(this.bAdvancedSearch);
            this.pSimpleSearch.Controls.Add(this.btnReset);
            this.pSimpleSearch.Controls.Add(this.btnSearch);
            this.pSimpleSearch.Controls.Add(this.pictureBox3);
            this.pSimpleSearch.Controls.Add(this.tbSimpleSearch);
            this.pSimpleSearch.Controls.Add(this.lSimpleSearch);
            resources.ApplyResources(this.pSimpleSearch, "pSimpleSearch");
            this.pSimpleSearch.Name = "pSimpleSearch";
            // 
            // bAdvancedSearch
            // 
            resources.ApplyResources(this.bAdvancedSearch, "bAdvancedSearch");
            this.bAdvancedSearch.Name = "bAdvancedSearch";
            this.bAdvancedSearch.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.bAdvancedSearch.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bAdvancedSearch.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bAdvancedSearch.Values.Text = resources.GetString("bAdvancedSearch.Values.Text");
            this.bAdvancedSearch.CheckedChanged += new System.EventHandler(this.bAdvancedSearch_CheckedChanged);
            // 
            // btnReset
            // 
            this.btnReset.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnReset.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold);
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.Values.Text = resources.GetString("btnReset.Values.Text");
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnSearch.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Values.Text = resources.GetString("btnSearch.Values.Text");
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.BackgroundImage = global::ePOS.Properties.Resources.search;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // tbSimpleSearch
            // 
            resources.ApplyResources(this.tbSimpleSearch, "tbSimpleSearch");
            this.tbSimpleSearch.KeyboardCheckGlobalFirst = true;
            this.tbSimpleSearch.KeyboardISACTIVE = true;
            this.tbSimpleSearch.KeyboardLocalOn = true;
            this.tbSimpleSearch.KeyboardUseNumericOnly = false;
            this.tbSimpleSearch.KeyboardUseNumericTextMode = false;
            this.tbSimpleSearch.Name = "tbSimpleSearch";
            this.tbSimpleSearch.OmitAutomaticUppercase = false;
            this.tbSimpleSearch.OmitNewLineChars = false;
            this.tbSimpleSearch.TextChanged += new System.EventHandler(this.btnSearch_Click);
            this.tbSimpleSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.enterSearch_KeyPress);
            // 
            // lSimpleSearch
            // 
            this.lSimpleSearch.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lSimpleSearch, "lSimpleSearch");
            this.lSimpleSearch.ForeColor = System.Drawing.Color.Black;
            this.lSimpleSearch.Name = "lSimpleSearch";
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.DataPropertyName = "ImageBitmap";
            resources.ApplyResources(this.dataGridViewImageColumn1, "dataGridViewImageColumn1");
            this.dataGridViewImageColumn1.Frozen = true;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            // 
            // ArticlesUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.pAll);
            this.Name = "ArticlesUC";
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pAll)).EndInit();
            this.pAll.ResumeLayout(false);
            this.pAll.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelActions)).EndInit();
            this.panelActions.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).EndInit();
            this.gbSearch.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).EndInit();
            this.gbSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pAdvancedSearch)).EndInit();
            this.pAdvancedSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel3)).EndInit();
            this.kryptonPanel3.ResumeLayout(false);
            this.kryptonPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel4)).EndInit();
            this.kryptonPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel2)).EndInit();
            this.kryptonPanel2.ResumeLayout(false);
            this.kryptonPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).EndInit();
            this.pSimpleSearch.ResumeLayout(false);
            this.pSimpleSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Members

        #region Fiels

        /// <summary>
        /// Mandatory by code generated by VisualStudio Designer
        /// </summary>
        private IContainer components;

        #endregion

        #endregion

        #region Menus

        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private KryptonPanel panelButtons;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripMenuItem itemSetRetailTax;
        private System.Windows.Forms.ToolStripMenuItem itemSetTakeawayTax;
        private System.Windows.Forms.ToolStripMenuItem itemSetModifTemplate;

        private System.Windows.Forms.ToolStripMenuItem itemSetDepartment;
        private System.Windows.Forms.ToolStripMenuItem itemSetGroup;
        private System.Windows.Forms.ToolStripMenuItem itemSelectDevGroups;

        #endregion

        private KryptonPanel pAll;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        internal FastKryptonDataGridView dgvMain;
        private KryptonPanel panelActions;
        private KryptonCheckBox bActions;
        private KryptonButton btnPrintExport;
        private KryptonButton btnDelete;
        private KryptonButton btnDuplicate;
        private KryptonButton btnNew;
        private KryptonButton btnEdit;
        private KryptonGroupBox gbSearch;
        private KryptonPanel pAdvancedSearch;
        private System.Windows.Forms.CheckBox bAdvStock;
        private CurrencyTextBoxKB tbAdvPriceTo;
        private System.Windows.Forms.CheckBox bAdvTakeAway;
        private CurrencyTextBoxKB tbAdvPriceFrom;
        private System.Windows.Forms.CheckBox bAdvOpenprice;
        private TextBoxKB tbAdvName;
        private System.Windows.Forms.Label fastLabel7;
        private System.Windows.Forms.Label fastLabel8;
        private System.Windows.Forms.Label fastLabel9;
        private System.Windows.Forms.CheckBox bAdvMasterArticle;
        private NumericTextBoxKB tbAdvPLU;
        private DecimalTextBoxKB tbAdvBarcode;
        private KryptonPanel pSimpleSearch;
        private KryptonCheckBox bAdvancedSearch;
        private KryptonButton btnReset;
        private KryptonButton btnSearch;
        private System.Windows.Forms.PictureBox pictureBox3;
        private TextBoxKB tbSimpleSearch;
        private System.Windows.Forms.Label lSimpleSearch;
        private KryptonPanel kryptonPanel1;
        private System.Windows.Forms.Label label2;
        private KryptonPanel kryptonPanel3;
        private KryptonPanel kryptonPanel4;
        private KryptonPanel kryptonPanel2;
        private System.Windows.Forms.Label label5;
        private DecimalTextBoxKB tbAdvQtyTo;
        private System.Windows.Forms.Label label4;
        private DecimalTextBoxKB tbAdvQtyFrom;
        private System.Windows.Forms.Label label3;
        private UpDownNavigation pNavigation;
        private System.Windows.Forms.BindingSource bsMain;

        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label1;
        private KryptonButton btnAdvTaxClear;
        private KryptonButton btnAdvGroupClear;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private KryptonButton btnAdvPrinterGroupClear;
        private System.Windows.Forms.Label label8;
        private KryptonButton btnAdvModiferTempClear;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.CheckBox bAdvScale;
        private System.Windows.Forms.ToolStripMenuItem itemScaleEnable;
        private System.Windows.Forms.ToolStripMenuItem itemScaleDisable;
        private System.Windows.Forms.ToolStripMenuItem itemSendToModifCat;
        private System.Windows.Forms.ToolStripMenuItem itemSendToMenuCat;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem itemfreeSendToMenuCat;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        private System.Windows.Forms.ToolStripMenuItem itemExport;

        private System.Windows.Forms.DataGridViewImageColumn col_ImageBitmap;
        private KryptonCheckBox bQuickScan;
        private EntityDropButton cbAdvTax;
        private EntityDropButton cbAdvGroup;
        private EntityDropButton cbAdvPrinterGroup;
        private EntityDropButton cbAdvModiferTemp;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_id;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_receiptname;
        private System.Windows.Forms.DataGridViewTextBoxColumn kitchenname;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_barcode;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_plu;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_isopenname;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_isopenprice;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_retail_brutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_retail_netto;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_retail_taxrate;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_retail_taxamount;
        private KryptonDataGridViewButtonColumn col_GroupName;
        private KryptonDataGridViewButtonColumn col_ModifTempName;
        private KryptonDataGridViewButtonColumn col_AllDevGroupsNames;
        private KryptonDataGridViewButtonColumn col_DevGroup0Name;
        private KryptonDataGridViewButtonColumn col_DevGroup1Name;
        private KryptonDataGridViewButtonColumn col_DevGroup2Name;
        private KryptonDataGridViewButtonColumn col_DevGroup3Name;
        private KryptonDataGridViewButtonColumn col_DevGroup4Name;
        private KryptonDataGridViewButtonColumn col_RecipeName;
        private KryptonDataGridViewButtonColumn col_DepartmentName;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_displayname;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_takeaway_brutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_takeaway_netto;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_takeaway_taxrate;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_takeaway_taxamount;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_DeliveryPriceBrutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_DeliveryPriceNetto;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_DeliveryPriceTaxRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_DeliveryPriceTaxAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_modif_brutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn Custom1PriceBrutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn Custom2PriceBrutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn Custom3PriceBrutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn Custom4PriceBrutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn Custom5PriceBrutto;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_iscomm;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_CommValueDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn comm_prio;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_isscale;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_descr;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_printdescr;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isdescrkitchenprint;
        private System.Windows.Forms.DataGridViewTextBoxColumn displaydescr;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_cost_brutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_cost_netto;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_cost_taxrate;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_cost_taxamount;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_recommended_brutto;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_isstock;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_QtySum;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_QtyPending;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_ismaster;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_isconsolidate;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_blockdiscount;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_blockfraction;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isalcohol;
        private System.Windows.Forms.DataGridViewTextBoxColumn freemodif_maxqty;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_HasImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_expirydate;
        private System.Windows.Forms.DataGridViewTextBoxColumn OrginTypeDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn orgincode;
        private System.Windows.Forms.DataGridViewTextBoxColumn loyaltycode;
        private System.Windows.Forms.DataGridViewTextBoxColumn DriveUpPriceBrutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn UberEatsPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn OrderInPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn MrDeliveryPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn BoltPriceBrutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn OnlineEatInPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn OnlineTakeawayPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn OnlineDeliveryPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn OnlyReceiptTypeDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_modified;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_created;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_isactive;
    }
}
