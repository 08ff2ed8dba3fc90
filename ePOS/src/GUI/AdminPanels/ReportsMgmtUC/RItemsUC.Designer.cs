namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    internal partial class RItemsUC
    {
		private System.ComponentModel.IContainer components;


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ePOS.GUI.AdminPanels.ReportsMgmtUC.RItemsUC));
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
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.displayweightDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.articlenameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kitchenname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.childsCountDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalbruttoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.onebruttoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalmeasureDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PriceLevelName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RingupSessionUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RingupSessionCRNR = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isprintDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.printedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.printed_first = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iskitchenprintDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.kitchenprintedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kitchenPrintedTimeLocalDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.voidedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VoidedUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VoidedExeUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.voidkitchenprintedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.voidkitchenprintedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.deleteCodeNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.voidedcomment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.voidprintedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.changekitchenprintedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.changeaddkitchenprintedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.changevoidkitchenprintedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.changeprintedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommUserExeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.commrateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.commbruttoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.commtypeEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountbruttoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountrateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountcomment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountUserNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.discountExeUserNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.blockdiscountDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ArticleName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ArticlePlu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.articleDepartmentNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.articleGroupNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ArticleDevGroupNames = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ArticleId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParentRItemArticleNameWithDW = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iskitchenholdDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isstockDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isscaleDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isfoc = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.RingupByDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ringup_data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isconsolidateDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.groupbynameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupbydwDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CommUserId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reorderritemid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.calculatedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.modifiedLocalDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.createdLocalDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToDeleteRows = false;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.displayweightDataGridViewTextBoxColumn,
            this.typeDataGridViewTextBoxColumn,
            this.statusDataGridViewTextBoxColumn,
            this.articlenameDataGridViewTextBoxColumn,
            this.kitchenname,
            this.descrDataGridViewTextBoxColumn,
            this.childsCountDataGridViewTextBoxColumn,
            this.totalbruttoDataGridViewTextBoxColumn,
            this.onebruttoDataGridViewTextBoxColumn,
            this.totalmeasureDataGridViewTextBoxColumn,
            this.PriceLevelName,
            this.RingupSessionUserName,
            this.RingupSessionCRNR,
            this.isprintDataGridViewCheckBoxColumn,
            this.printedDataGridViewTextBoxColumn,
            this.printed_first,
            this.iskitchenprintDataGridViewCheckBoxColumn,
            this.kitchenprintedDataGridViewTextBoxColumn,
            this.kitchenPrintedTimeLocalDataGridViewTextBoxColumn,
            this.voidedDataGridViewTextBoxColumn,
            this.VoidedUserName,
            this.VoidedExeUserName,
            this.voidkitchenprintedLocal,
            this.voidkitchenprintedDataGridViewTextBoxColumn,
            this.deleteCodeNameDataGridViewTextBoxColumn,
            this.voidedcomment,
            this.voidprintedLocal,
            this.changekitchenprintedLocal,
            this.changeaddkitchenprintedLocal,
            this.changevoidkitchenprintedLocal,
            this.changeprintedLocal,
            this.CommUserExeName,
            this.commrateDataGridViewTextBoxColumn,
            this.commbruttoDataGridViewTextBoxColumn,
            this.commtypeEnum,
            this.discountbruttoDataGridViewTextBoxColumn,
            this.discountrateDataGridViewTextBoxColumn,
            this.discountNameDataGridViewTextBoxColumn,
            this.discountcomment,
            this.discountUserNameDataGridViewTextBoxColumn,
            this.discountExeUserNameDataGridViewTextBoxColumn,
            this.blockdiscountDataGridViewCheckBoxColumn,
            this.ArticleName,
            this.ArticlePlu,
            this.articleDepartmentNameDataGridViewTextBoxColumn,
            this.articleGroupNameDataGridViewTextBoxColumn,
            this.ArticleDevGroupNames,
            this.ArticleId,
            this.ParentRItemArticleNameWithDW,
            this.iskitchenholdDataGridViewCheckBoxColumn,
            this.isstockDataGridViewCheckBoxColumn,
            this.isscaleDataGridViewCheckBoxColumn,
            this.isfoc,
            this.RingupByDisplay,
            this.ringup_data,
            this.isconsolidateDataGridViewCheckBoxColumn,
            this.groupbynameDataGridViewTextBoxColumn,
            this.groupbydwDataGridViewTextBoxColumn,
            this.CommUserName,
            this.CommUserId,
            this.reorderritemid,
            this.calculatedLocal,
            this.modifiedLocalDataGridViewTextBoxColumn,
            this.createdLocalDataGridViewTextBoxColumn,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.ReadOnly = true;
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // cmsMain
            // 
            resources.ApplyResources(this.cmsMain, "cmsMain");
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemSelectAll,
            this.itemUnselectAll,
            this.toolStripSeparator2,
            this.itemExport,
            this.itemConfigColumns});
            this.cmsMain.Name = "cmsArticles";
            this.cmsMain.ShowImageMargin = false;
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
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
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
            // bsMain
            // 
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.RItems);
            // 
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            this.pNavigation.RefreshButtonVisible = true;
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.dgvMain);
            this.kryptonPanel1.Controls.Add(this.pNavigation);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // displayweightDataGridViewTextBoxColumn
            // 
            this.displayweightDataGridViewTextBoxColumn.DataPropertyName = "displayweight";
            resources.ApplyResources(this.displayweightDataGridViewTextBoxColumn, "displayweightDataGridViewTextBoxColumn");
            this.displayweightDataGridViewTextBoxColumn.Name = "displayweightDataGridViewTextBoxColumn";
            this.displayweightDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // typeDataGridViewTextBoxColumn
            // 
            this.typeDataGridViewTextBoxColumn.DataPropertyName = "TypeDisplay";
            resources.ApplyResources(this.typeDataGridViewTextBoxColumn, "typeDataGridViewTextBoxColumn");
            this.typeDataGridViewTextBoxColumn.Name = "typeDataGridViewTextBoxColumn";
            this.typeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // statusDataGridViewTextBoxColumn
            // 
            this.statusDataGridViewTextBoxColumn.DataPropertyName = "StatusDisplay";
            resources.ApplyResources(this.statusDataGridViewTextBoxColumn, "statusDataGridViewTextBoxColumn");
            this.statusDataGridViewTextBoxColumn.Name = "statusDataGridViewTextBoxColumn";
            this.statusDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // articlenameDataGridViewTextBoxColumn
            // 
            this.articlenameDataGridViewTextBoxColumn.DataPropertyName = "articlename";
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.articlenameDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.articlenameDataGridViewTextBoxColumn, "articlenameDataGridViewTextBoxColumn");
            this.articlenameDataGridViewTextBoxColumn.Name = "articlenameDataGridViewTextBoxColumn";
            this.articlenameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // kitchenname
            // 
            this.kitchenname.DataPropertyName = "kitchenname";
            resources.ApplyResources(this.kitchenname, "kitchenname");
            this.kitchenname.Name = "kitchenname";
            this.kitchenname.ReadOnly = true;
            // 
            // descrDataGridViewTextBoxColumn
            // 
            this.descrDataGridViewTextBoxColumn.DataPropertyName = "descr";
            resources.ApplyResources(this.descrDataGridViewTextBoxColumn, "descrDataGridViewTextBoxColumn");
            this.descrDataGridViewTextBoxColumn.Name = "descrDataGridViewTextBoxColumn";
            this.descrDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // childsCountDataGridViewTextBoxColumn
            // 
            this.childsCountDataGridViewTextBoxColumn.DataPropertyName = "ChildsCount";
            resources.ApplyResources(this.childsCountDataGridViewTextBoxColumn, "childsCountDataGridViewTextBoxColumn");
            this.childsCountDataGridViewTextBoxColumn.Name = "childsCountDataGridViewTextBoxColumn";
            this.childsCountDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // totalbruttoDataGridViewTextBoxColumn
            // 
            this.totalbruttoDataGridViewTextBoxColumn.DataPropertyName = "total_brutto";
            dataGridViewCellStyle2.Format = "N2";
            this.totalbruttoDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.totalbruttoDataGridViewTextBoxColumn, "totalbruttoDataGridViewTextBoxColumn");
            this.totalbruttoDataGridViewTextBoxColumn.Name = "totalbruttoDataGridViewTextBoxColumn";
            this.totalbruttoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // onebruttoDataGridViewTextBoxColumn
            // 
            this.onebruttoDataGridViewTextBoxColumn.DataPropertyName = "one_brutto";
            dataGridViewCellStyle3.Format = "N2";
            this.onebruttoDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.onebruttoDataGridViewTextBoxColumn, "onebruttoDataGridViewTextBoxColumn");
            this.onebruttoDataGridViewTextBoxColumn.Name = "onebruttoDataGridViewTextBoxColumn";
            this.onebruttoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // totalmeasureDataGridViewTextBoxColumn
            // 
            this.totalmeasureDataGridViewTextBoxColumn.DataPropertyName = "total_measure";
            dataGridViewCellStyle4.Format = "0.###";
            this.totalmeasureDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.totalmeasureDataGridViewTextBoxColumn, "totalmeasureDataGridViewTextBoxColumn");
            this.totalmeasureDataGridViewTextBoxColumn.Name = "totalmeasureDataGridViewTextBoxColumn";
            this.totalmeasureDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // PriceLevelName
            // 
            this.PriceLevelName.DataPropertyName = "PriceLevelName";
            resources.ApplyResources(this.PriceLevelName, "PriceLevelName");
            this.PriceLevelName.Name = "PriceLevelName";
            this.PriceLevelName.ReadOnly = true;
            // 
            // RingupSessionUserName
            // 
            this.RingupSessionUserName.DataPropertyName = "RingupSessionUserName";
            resources.ApplyResources(this.RingupSessionUserName, "RingupSessionUserName");
            this.RingupSessionUserName.Name = "RingupSessionUserName";
            this.RingupSessionUserName.ReadOnly = true;
            // 
            // RingupSessionCRNR
            // 
            this.RingupSessionCRNR.DataPropertyName = "RingupSessionCRNR";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.RingupSessionCRNR.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.RingupSessionCRNR, "RingupSessionCRNR");
            this.RingupSessionCRNR.Name = "RingupSessionCRNR";
            this.RingupSessionCRNR.ReadOnly = true;
            // 
            // isprintDataGridViewCheckBoxColumn
            // 
            this.isprintDataGridViewCheckBoxColumn.DataPropertyName = "isprint";
            resources.ApplyResources(this.isprintDataGridViewCheckBoxColumn, "isprintDataGridViewCheckBoxColumn");
            this.isprintDataGridViewCheckBoxColumn.Name = "isprintDataGridViewCheckBoxColumn";
            this.isprintDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // printedDataGridViewTextBoxColumn
            // 
            this.printedDataGridViewTextBoxColumn.DataPropertyName = "printedLocal";
            dataGridViewCellStyle6.Format = "G";
            this.printedDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.printedDataGridViewTextBoxColumn, "printedDataGridViewTextBoxColumn");
            this.printedDataGridViewTextBoxColumn.Name = "printedDataGridViewTextBoxColumn";
            this.printedDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // printed_first
            // 
            this.printed_first.DataPropertyName = "printed_firstLocal";
            dataGridViewCellStyle7.Format = "G";
            this.printed_first.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.printed_first, "printed_first");
            this.printed_first.Name = "printed_first";
            this.printed_first.ReadOnly = true;
            // 
            // iskitchenprintDataGridViewCheckBoxColumn
            // 
            this.iskitchenprintDataGridViewCheckBoxColumn.DataPropertyName = "iskitchenprint";
            resources.ApplyResources(this.iskitchenprintDataGridViewCheckBoxColumn, "iskitchenprintDataGridViewCheckBoxColumn");
            this.iskitchenprintDataGridViewCheckBoxColumn.Name = "iskitchenprintDataGridViewCheckBoxColumn";
            this.iskitchenprintDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // kitchenprintedDataGridViewTextBoxColumn
            // 
            this.kitchenprintedDataGridViewTextBoxColumn.DataPropertyName = "kitchenprintedLocal";
            dataGridViewCellStyle8.Format = "G";
            dataGridViewCellStyle8.NullValue = null;
            this.kitchenprintedDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.kitchenprintedDataGridViewTextBoxColumn, "kitchenprintedDataGridViewTextBoxColumn");
            this.kitchenprintedDataGridViewTextBoxColumn.Name = "kitchenprintedDataGridViewTextBoxColumn";
            this.kitchenprintedDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // kitchenPrintedTimeLocalDataGridViewTextBoxColumn
            // 
            this.kitchenPrintedTimeLocalDataGridViewTextBoxColumn.DataPropertyName = "KitchenPrintedTimeLocal";
            resources.ApplyResources(this.kitchenPrintedTimeLocalDataGridViewTextBoxColumn, "kitchenPrintedTimeLocalDataGridViewTextBoxColumn");
            this.kitchenPrintedTimeLocalDataGridViewTextBoxColumn.Name = "kitchenPrintedTimeLocalDataGridViewTextBoxColumn";
            this.kitchenPrintedTimeLocalDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // voidedDataGridViewTextBoxColumn
            // 
            this.voidedDataGridViewTextBoxColumn.DataPropertyName = "voidedLocal";
            dataGridViewCellStyle9.Format = "G";
            this.voidedDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(this.voidedDataGridViewTextBoxColumn, "voidedDataGridViewTextBoxColumn");
            this.voidedDataGridViewTextBoxColumn.Name = "voidedDataGridViewTextBoxColumn";
            this.voidedDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // VoidedUserName
            // 
            this.VoidedUserName.DataPropertyName = "VoidedUserName";
            resources.ApplyResources(this.VoidedUserName, "VoidedUserName");
            this.VoidedUserName.Name = "VoidedUserName";
            this.VoidedUserName.ReadOnly = true;
            // 
            // VoidedExeUserName
            // 
            this.VoidedExeUserName.DataPropertyName = "VoidedExeUserName";
            resources.ApplyResources(this.VoidedExeUserName, "VoidedExeUserName");
            this.VoidedExeUserName.Name = "VoidedExeUserName";
            this.VoidedExeUserName.ReadOnly = true;
            // 
            // voidkitchenprintedLocal
            // 
            this.voidkitchenprintedLocal.DataPropertyName = "voidkitchenprintedLocal";
            dataGridViewCellStyle10.Format = "G";
            this.voidkitchenprintedLocal.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.voidkitchenprintedLocal, "voidkitchenprintedLocal");
            this.voidkitchenprintedLocal.Name = "voidkitchenprintedLocal";
            this.voidkitchenprintedLocal.ReadOnly = true;
            // 
            // voidkitchenprintedDataGridViewTextBoxColumn
            // 
            this.voidkitchenprintedDataGridViewTextBoxColumn.DataPropertyName = "VoidKitchenPrintedTimeLocal";
            resources.ApplyResources(this.voidkitchenprintedDataGridViewTextBoxColumn, "voidkitchenprintedDataGridViewTextBoxColumn");
            this.voidkitchenprintedDataGridViewTextBoxColumn.Name = "voidkitchenprintedDataGridViewTextBoxColumn";
            this.voidkitchenprintedDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // deleteCodeNameDataGridViewTextBoxColumn
            // 
            this.deleteCodeNameDataGridViewTextBoxColumn.DataPropertyName = "DeleteCodeName";
            resources.ApplyResources(this.deleteCodeNameDataGridViewTextBoxColumn, "deleteCodeNameDataGridViewTextBoxColumn");
            this.deleteCodeNameDataGridViewTextBoxColumn.Name = "deleteCodeNameDataGridViewTextBoxColumn";
            this.deleteCodeNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // voidedcomment
            // 
            this.voidedcomment.DataPropertyName = "voidedcomment";
            resources.ApplyResources(this.voidedcomment, "voidedcomment");
            this.voidedcomment.Name = "voidedcomment";
            this.voidedcomment.ReadOnly = true;
            // 
            // voidprintedLocal
            // 
            this.voidprintedLocal.DataPropertyName = "voidprintedLocal";
            dataGridViewCellStyle11.Format = "G";
            this.voidprintedLocal.DefaultCellStyle = dataGridViewCellStyle11;
            resources.ApplyResources(this.voidprintedLocal, "voidprintedLocal");
            this.voidprintedLocal.Name = "voidprintedLocal";
            this.voidprintedLocal.ReadOnly = true;
            // 
            // changekitchenprintedLocal
            // 
            this.changekitchenprintedLocal.DataPropertyName = "changekitchenprintedLocal";
            dataGridViewCellStyle12.Format = "G";
            this.changekitchenprintedLocal.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(this.changekitchenprintedLocal, "changekitchenprintedLocal");
            this.changekitchenprintedLocal.Name = "changekitchenprintedLocal";
            this.changekitchenprintedLocal.ReadOnly = true;
            // 
            // changeaddkitchenprintedLocal
            // 
            this.changeaddkitchenprintedLocal.DataPropertyName = "changeaddkitchenprintedLocal";
            dataGridViewCellStyle13.Format = "G";
            this.changeaddkitchenprintedLocal.DefaultCellStyle = dataGridViewCellStyle13;
            resources.ApplyResources(this.changeaddkitchenprintedLocal, "changeaddkitchenprintedLocal");
            this.changeaddkitchenprintedLocal.Name = "changeaddkitchenprintedLocal";
            this.changeaddkitchenprintedLocal.ReadOnly = true;
            // 
            // changevoidkitchenprintedLocal
            // 
            this.changevoidkitchenprintedLocal.DataPropertyName = "changevoidkitchenprintedLocal";
            dataGridViewCellStyle14.Format = "G";
            this.changevoidkitchenprintedLocal.DefaultCellStyle = dataGridViewCellStyle14;
            resources.ApplyResources(this.changevoidkitchenprintedLocal, "changevoidkitchenprintedLocal");
            this.changevoidkitchenprintedLocal.Name = "changevoidkitchenprintedLocal";
            this.changevoidkitchenprintedLocal.ReadOnly = true;
            // 
            // changeprintedLocal
            // 
            this.changeprintedLocal.DataPropertyName = "changeprintedLocal";
            dataGridViewCellStyle15.Format = "G";
            this.changeprintedLocal.DefaultCellStyle = dataGridViewCellStyle15;
            resources.ApplyResources(this.changeprintedLocal, "changeprintedLocal");
            this.changeprintedLocal.Name = "changeprintedLocal";
            this.changeprintedLocal.ReadOnly = true;
            // 
            // CommUserExeName
            // 
            this.CommUserExeName.DataPropertyName = "CommUserExeName";
            resources.ApplyResources(this.CommUserExeName, "CommUserExeName");
            this.CommUserExeName.Name = "CommUserExeName";
            this.CommUserExeName.ReadOnly = true;
            // 
            // commrateDataGridViewTextBoxColumn
            // 
            this.commrateDataGridViewTextBoxColumn.DataPropertyName = "one_comm_rate";
            dataGridViewCellStyle16.Format = "0.###%";
            this.commrateDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle16;
            resources.ApplyResources(this.commrateDataGridViewTextBoxColumn, "commrateDataGridViewTextBoxColumn");
            this.commrateDataGridViewTextBoxColumn.Name = "commrateDataGridViewTextBoxColumn";
            this.commrateDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // commbruttoDataGridViewTextBoxColumn
            // 
            this.commbruttoDataGridViewTextBoxColumn.DataPropertyName = "total_comm_brutto";
            resources.ApplyResources(this.commbruttoDataGridViewTextBoxColumn, "commbruttoDataGridViewTextBoxColumn");
            this.commbruttoDataGridViewTextBoxColumn.Name = "commbruttoDataGridViewTextBoxColumn";
            this.commbruttoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // commtypeEnum
            // 
            this.commtypeEnum.DataPropertyName = "commtypeEnum";
            resources.ApplyResources(this.commtypeEnum, "commtypeEnum");
            this.commtypeEnum.Name = "commtypeEnum";
            this.commtypeEnum.ReadOnly = true;
            // 
            // discountbruttoDataGridViewTextBoxColumn
            // 
            this.discountbruttoDataGridViewTextBoxColumn.DataPropertyName = "discount_brutto";
            dataGridViewCellStyle17.Format = "N2";
            this.discountbruttoDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle17;
            resources.ApplyResources(this.discountbruttoDataGridViewTextBoxColumn, "discountbruttoDataGridViewTextBoxColumn");
            this.discountbruttoDataGridViewTextBoxColumn.Name = "discountbruttoDataGridViewTextBoxColumn";
            this.discountbruttoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // discountrateDataGridViewTextBoxColumn
            // 
            this.discountrateDataGridViewTextBoxColumn.DataPropertyName = "discount_rate";
            dataGridViewCellStyle18.Format = "0.###%";
            this.discountrateDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle18;
            resources.ApplyResources(this.discountrateDataGridViewTextBoxColumn, "discountrateDataGridViewTextBoxColumn");
            this.discountrateDataGridViewTextBoxColumn.Name = "discountrateDataGridViewTextBoxColumn";
            this.discountrateDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // discountNameDataGridViewTextBoxColumn
            // 
            this.discountNameDataGridViewTextBoxColumn.DataPropertyName = "DiscountName";
            resources.ApplyResources(this.discountNameDataGridViewTextBoxColumn, "discountNameDataGridViewTextBoxColumn");
            this.discountNameDataGridViewTextBoxColumn.Name = "discountNameDataGridViewTextBoxColumn";
            this.discountNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // discountcomment
            // 
            this.discountcomment.DataPropertyName = "discountcomment";
            resources.ApplyResources(this.discountcomment, "discountcomment");
            this.discountcomment.Name = "discountcomment";
            this.discountcomment.ReadOnly = true;
            // 
            // discountUserNameDataGridViewTextBoxColumn
            // 
            this.discountUserNameDataGridViewTextBoxColumn.DataPropertyName = "DiscountUserName";
            resources.ApplyResources(this.discountUserNameDataGridViewTextBoxColumn, "discountUserNameDataGridViewTextBoxColumn");
            this.discountUserNameDataGridViewTextBoxColumn.Name = "discountUserNameDataGridViewTextBoxColumn";
            this.discountUserNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // discountExeUserNameDataGridViewTextBoxColumn
            // 
            this.discountExeUserNameDataGridViewTextBoxColumn.DataPropertyName = "DiscountExeUserName";
            resources.ApplyResources(this.discountExeUserNameDataGridViewTextBoxColumn, "discountExeUserNameDataGridViewTextBoxColumn");
            this.discountExeUserNameDataGridViewTextBoxColumn.Name = "discountExeUserNameDataGridViewTextBoxColumn";
            this.discountExeUserNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // blockdiscountDataGridViewCheckBoxColumn
            // 
            this.blockdiscountDataGridViewCheckBoxColumn.DataPropertyName = "blockdiscount";
            resources.ApplyResources(this.blockdiscountDataGridViewCheckBoxColumn, "blockdiscountDataGridViewCheckBoxColumn");
            this.blockdiscountDataGridViewCheckBoxColumn.Name = "blockdiscountDataGridViewCheckBoxColumn";
            this.blockdiscountDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // ArticleName
            // 
            this.ArticleName.DataPropertyName = "ArticleEntName";
            resources.ApplyResources(this.ArticleName, "ArticleName");
            this.ArticleName.Name = "ArticleName";
            this.ArticleName.ReadOnly = true;
            // 
            // ArticlePlu
            // 
            this.ArticlePlu.DataPropertyName = "ArticlePlu";
            resources.ApplyResources(this.ArticlePlu, "ArticlePlu");
            this.ArticlePlu.Name = "ArticlePlu";
            this.ArticlePlu.ReadOnly = true;
            // 
            // articleDepartmentNameDataGridViewTextBoxColumn
            // 
            this.articleDepartmentNameDataGridViewTextBoxColumn.DataPropertyName = "ArticleDepartmentName";
            resources.ApplyResources(this.articleDepartmentNameDataGridViewTextBoxColumn, "articleDepartmentNameDataGridViewTextBoxColumn");
            this.articleDepartmentNameDataGridViewTextBoxColumn.Name = "articleDepartmentNameDataGridViewTextBoxColumn";
            this.articleDepartmentNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // articleGroupNameDataGridViewTextBoxColumn
            // 
            this.articleGroupNameDataGridViewTextBoxColumn.DataPropertyName = "ArticleGroupName";
            resources.ApplyResources(this.articleGroupNameDataGridViewTextBoxColumn, "articleGroupNameDataGridViewTextBoxColumn");
            this.articleGroupNameDataGridViewTextBoxColumn.Name = "articleGroupNameDataGridViewTextBoxColumn";
            this.articleGroupNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // ArticleDevGroupNames
            // 
            this.ArticleDevGroupNames.DataPropertyName = "ArticleDevGroupNames";
            resources.ApplyResources(this.ArticleDevGroupNames, "ArticleDevGroupNames");
            this.ArticleDevGroupNames.Name = "ArticleDevGroupNames";
            this.ArticleDevGroupNames.ReadOnly = true;
            // 
            // ArticleId
            // 
            this.ArticleId.DataPropertyName = "ArticleId";
            resources.ApplyResources(this.ArticleId, "ArticleId");
            this.ArticleId.Name = "ArticleId";
            this.ArticleId.ReadOnly = true;
            // 
            // ParentRItemArticleNameWithDW
            // 
            this.ParentRItemArticleNameWithDW.DataPropertyName = "ParentRItemArticleNameWithDW";
            resources.ApplyResources(this.ParentRItemArticleNameWithDW, "ParentRItemArticleNameWithDW");
            this.ParentRItemArticleNameWithDW.Name = "ParentRItemArticleNameWithDW";
            this.ParentRItemArticleNameWithDW.ReadOnly = true;
            // 
            // iskitchenholdDataGridViewCheckBoxColumn
            // 
            this.iskitchenholdDataGridViewCheckBoxColumn.DataPropertyName = "iskitchenhold";
            resources.ApplyResources(this.iskitchenholdDataGridViewCheckBoxColumn, "iskitchenholdDataGridViewCheckBoxColumn");
            this.iskitchenholdDataGridViewCheckBoxColumn.Name = "iskitchenholdDataGridViewCheckBoxColumn";
            this.iskitchenholdDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // isstockDataGridViewCheckBoxColumn
            // 
            this.isstockDataGridViewCheckBoxColumn.DataPropertyName = "isstock";
            resources.ApplyResources(this.isstockDataGridViewCheckBoxColumn, "isstockDataGridViewCheckBoxColumn");
            this.isstockDataGridViewCheckBoxColumn.Name = "isstockDataGridViewCheckBoxColumn";
            this.isstockDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // isscaleDataGridViewCheckBoxColumn
            // 
            this.isscaleDataGridViewCheckBoxColumn.DataPropertyName = "isscale";
            resources.ApplyResources(this.isscaleDataGridViewCheckBoxColumn, "isscaleDataGridViewCheckBoxColumn");
            this.isscaleDataGridViewCheckBoxColumn.Name = "isscaleDataGridViewCheckBoxColumn";
            this.isscaleDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // isfoc
            // 
            this.isfoc.DataPropertyName = "IsFoc";
            resources.ApplyResources(this.isfoc, "isfoc");
            this.isfoc.Name = "isfoc";
            this.isfoc.ReadOnly = true;
            // 
            // RingupByDisplay
            // 
            this.RingupByDisplay.DataPropertyName = "RingupByDisplay";
            resources.ApplyResources(this.RingupByDisplay, "RingupByDisplay");
            this.RingupByDisplay.Name = "RingupByDisplay";
            this.RingupByDisplay.ReadOnly = true;
            // 
            // ringup_data
            // 
            this.ringup_data.DataPropertyName = "ringup_data";
            resources.ApplyResources(this.ringup_data, "ringup_data");
            this.ringup_data.Name = "ringup_data";
            this.ringup_data.ReadOnly = true;
            // 
            // isconsolidateDataGridViewCheckBoxColumn
            // 
            this.isconsolidateDataGridViewCheckBoxColumn.DataPropertyName = "isconsolidate";
            resources.ApplyResources(this.isconsolidateDataGridViewCheckBoxColumn, "isconsolidateDataGridViewCheckBoxColumn");
            this.isconsolidateDataGridViewCheckBoxColumn.Name = "isconsolidateDataGridViewCheckBoxColumn";
            this.isconsolidateDataGridViewCheckBoxColumn.ReadOnly = true;
            // 
            // groupbynameDataGridViewTextBoxColumn
            // 
            this.groupbynameDataGridViewTextBoxColumn.DataPropertyName = "groupbyname";
            resources.ApplyResources(this.groupbynameDataGridViewTextBoxColumn, "groupbynameDataGridViewTextBoxColumn");
            this.groupbynameDataGridViewTextBoxColumn.Name = "groupbynameDataGridViewTextBoxColumn";
            this.groupbynameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // groupbydwDataGridViewTextBoxColumn
            // 
            this.groupbydwDataGridViewTextBoxColumn.DataPropertyName = "groupbydw";
            resources.ApplyResources(this.groupbydwDataGridViewTextBoxColumn, "groupbydwDataGridViewTextBoxColumn");
            this.groupbydwDataGridViewTextBoxColumn.Name = "groupbydwDataGridViewTextBoxColumn";
            this.groupbydwDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // CommUserName
            // 
            this.CommUserName.DataPropertyName = "CommUserName";
            resources.ApplyResources(this.CommUserName, "CommUserName");
            this.CommUserName.Name = "CommUserName";
            this.CommUserName.ReadOnly = true;
            // 
            // CommUserId
            // 
            this.CommUserId.DataPropertyName = "CommUserId";
            resources.ApplyResources(this.CommUserId, "CommUserId");
            this.CommUserId.Name = "CommUserId";
            this.CommUserId.ReadOnly = true;
            // 
            // reorderritemid
            // 
            this.reorderritemid.DataPropertyName = "reorderritemid";
            resources.ApplyResources(this.reorderritemid, "reorderritemid");
            this.reorderritemid.Name = "reorderritemid";
            this.reorderritemid.ReadOnly = true;
            // 
            // calculatedLocal
            // 
            this.calculatedLocal.DataPropertyName = "calculatedLocal";
            dataGridViewCellStyle19.Format = "G";
            this.calculatedLocal.DefaultCellStyle = dataGridViewCellStyle19;
            resources.ApplyResources(this.calculatedLocal, "calculatedLocal");
            this.calculatedLocal.Name = "calculatedLocal";
            this.calculatedLocal.ReadOnly = true;
            // 
            // modifiedLocalDataGridViewTextBoxColumn
            // 
            this.modifiedLocalDataGridViewTextBoxColumn.DataPropertyName = "modifiedLocal";
            dataGridViewCellStyle20.Format = "G";
            this.modifiedLocalDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle20;
            resources.ApplyResources(this.modifiedLocalDataGridViewTextBoxColumn, "modifiedLocalDataGridViewTextBoxColumn");
            this.modifiedLocalDataGridViewTextBoxColumn.Name = "modifiedLocalDataGridViewTextBoxColumn";
            this.modifiedLocalDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // createdLocalDataGridViewTextBoxColumn
            // 
            this.createdLocalDataGridViewTextBoxColumn.DataPropertyName = "createdLocal";
            dataGridViewCellStyle21.Format = "G";
            this.createdLocalDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle21;
            resources.ApplyResources(this.createdLocalDataGridViewTextBoxColumn, "createdLocalDataGridViewTextBoxColumn");
            this.createdLocalDataGridViewTextBoxColumn.Name = "createdLocalDataGridViewTextBoxColumn";
            this.createdLocalDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // RItemsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "RItemsUC";
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        private GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        private System.Windows.Forms.BindingSource bsMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayweightDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn articlenameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn kitchenname;
        private System.Windows.Forms.DataGridViewTextBoxColumn descrDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn childsCountDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalbruttoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn onebruttoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalmeasureDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn PriceLevelName;
        private System.Windows.Forms.DataGridViewTextBoxColumn RingupSessionUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn RingupSessionCRNR;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isprintDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn printedDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn printed_first;
        private System.Windows.Forms.DataGridViewCheckBoxColumn iskitchenprintDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn kitchenprintedDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn kitchenPrintedTimeLocalDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn voidedDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn VoidedUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn VoidedExeUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn voidkitchenprintedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn voidkitchenprintedDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn deleteCodeNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn voidedcomment;
        private System.Windows.Forms.DataGridViewTextBoxColumn voidprintedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn changekitchenprintedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn changeaddkitchenprintedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn changevoidkitchenprintedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn changeprintedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn CommUserExeName;
        private System.Windows.Forms.DataGridViewTextBoxColumn commrateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn commbruttoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn commtypeEnum;
        private System.Windows.Forms.DataGridViewTextBoxColumn discountbruttoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn discountrateDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn discountNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn discountcomment;
        private System.Windows.Forms.DataGridViewTextBoxColumn discountUserNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn discountExeUserNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn blockdiscountDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ArticleName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ArticlePlu;
        private System.Windows.Forms.DataGridViewTextBoxColumn articleDepartmentNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn articleGroupNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ArticleDevGroupNames;
        private System.Windows.Forms.DataGridViewTextBoxColumn ArticleId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParentRItemArticleNameWithDW;
        private System.Windows.Forms.DataGridViewCheckBoxColumn iskitchenholdDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isstockDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isscaleDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isfoc;
        private System.Windows.Forms.DataGridViewTextBoxColumn RingupByDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn ringup_data;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isconsolidateDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn groupbynameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn groupbydwDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn CommUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn CommUserId;
        private System.Windows.Forms.DataGridViewTextBoxColumn reorderritemid;
        private System.Windows.Forms.DataGridViewTextBoxColumn calculatedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn modifiedLocalDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn createdLocalDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
	}
}
