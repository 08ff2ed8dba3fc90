namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    partial class LabelsUC
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelsUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.panelMain = new Krypton.Toolkit.KryptonPanel();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.col_ImageBitmap = new System.Windows.Forms.DataGridViewImageColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_GroupName = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.plu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isopenname = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_AllDevGroupsNames = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.kitchenname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isactive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.displayweight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.idx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectDevGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSetDevGroup0 = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSetDevGroup1 = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSetDevGroup2 = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSetDevGroup3 = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSetDevGroup4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.panelLibs = new Krypton.Toolkit.KryptonPanel();
            this.dgvLibs = new GUIs.Raw.FastKryptonDataGridView();
            this.colName = new Krypton.Toolkit.KryptonDataGridViewButtonColumn();
            this.bsLibs = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.btnLibConfig = new Krypton.Toolkit.KryptonButton();
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.gbSearch = new Krypton.Toolkit.KryptonGroupBox();
            this.pSimpleSearch = new Krypton.Toolkit.KryptonPanel();
            this.btnReset = new Krypton.Toolkit.KryptonButton();
            this.btnSearch = new Krypton.Toolkit.KryptonButton();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.tbSimpleSearch = new GUIs.Keyboard.TextBoxKB();
            this.lSimpleSearch = new System.Windows.Forms.Label();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.btnDuplicate = new Krypton.Toolkit.KryptonButton();
            this.btnDown = new Krypton.Toolkit.KryptonButton();
            this.btnUp = new Krypton.Toolkit.KryptonButton();
            this.btnNew = new Krypton.Toolkit.KryptonButton();
            this.btnEdit = new Krypton.Toolkit.KryptonButton();
            this.btnDelete = new Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).BeginInit();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelLibs)).BeginInit();
            this.panelLibs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLibs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsLibs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).BeginInit();
            this.gbSearch.Panel.SuspendLayout();
            this.gbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).BeginInit();
            this.pSimpleSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // bsMain
            // 
            this.bsMain.AllowNew = true;
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.Articles);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.dgvMain);
            this.panelMain.Controls.Add(this.panelLibs);
            this.panelMain.Controls.Add(this.pNavigation);
            this.panelMain.Controls.Add(this.gbSearch);
            this.panelMain.Controls.Add(this.panelButtons);
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Name = "panelMain";
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToOrderColumns = true;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_ImageBitmap,
            this.name,
            this.col_GroupName,
            this.plu,
            this.nameDataGridViewTextBoxColumn,
            this.isopenname,
            this.col_AllDevGroupsNames,
            this.kitchenname,
            this.displayname,
            this.isactive,
            this.displayweight,
            this.idx,
            this.id});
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
            this.col_ImageBitmap.Frozen = true;
            resources.ApplyResources(this.col_ImageBitmap, "col_ImageBitmap");
            this.col_ImageBitmap.Name = "col_ImageBitmap";
            this.col_ImageBitmap.ReadOnly = true;
            // 
            // name
            // 
            this.name.DataPropertyName = "name";
            this.name.Frozen = true;
            resources.ApplyResources(this.name, "name");
            this.name.Name = "name";
            // 
            // col_GroupName
            // 
            this.col_GroupName.DataPropertyName = "GroupName";
            resources.ApplyResources(this.col_GroupName, "col_GroupName");
            this.col_GroupName.Name = "col_GroupName";
            this.col_GroupName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.col_GroupName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // plu
            // 
            this.plu.DataPropertyName = "plu";
            resources.ApplyResources(this.plu, "plu");
            this.plu.Name = "plu";
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "receiptname";
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Bitstream Vera Sans Mono", 9F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.nameDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.MaxInputLength = 128;
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // isopenname
            // 
            this.isopenname.DataPropertyName = "isopenname";
            resources.ApplyResources(this.isopenname, "isopenname");
            this.isopenname.Name = "isopenname";
            // 
            // col_AllDevGroupsNames
            // 
            this.col_AllDevGroupsNames.DataPropertyName = "AllDevGroupsNames";
            resources.ApplyResources(this.col_AllDevGroupsNames, "col_AllDevGroupsNames");
            this.col_AllDevGroupsNames.Name = "col_AllDevGroupsNames";
            this.col_AllDevGroupsNames.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // kitchenname
            // 
            this.kitchenname.DataPropertyName = "kitchenname";
            resources.ApplyResources(this.kitchenname, "kitchenname");
            this.kitchenname.Name = "kitchenname";
            // 
            // displayname
            // 
            this.displayname.DataPropertyName = "displayname";
            resources.ApplyResources(this.displayname, "displayname");
            this.displayname.Name = "displayname";
            // 
            // isactive
            // 
            this.isactive.DataPropertyName = "isactive";
            resources.ApplyResources(this.isactive, "isactive");
            this.isactive.Name = "isactive";
            // 
            // displayweight
            // 
            this.displayweight.DataPropertyName = "displayweight";
            resources.ApplyResources(this.displayweight, "displayweight");
            this.displayweight.Name = "displayweight";
            this.displayweight.ReadOnly = true;
            // 
            // idx
            // 
            this.idx.DataPropertyName = "idx";
            resources.ApplyResources(this.idx, "idx");
            this.idx.Name = "idx";
            this.idx.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // cmsMain
            // 
            resources.ApplyResources(this.cmsMain, "cmsMain");
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemSelectDevGroups,
            this.itemSetDevGroup0,
            this.itemSetDevGroup1,
            this.itemSetDevGroup2,
            this.itemSetDevGroup3,
            this.itemSetDevGroup4,
            this.toolStripSeparator5,
            this.itemSelectAll,
            this.itemUnselectAll,
            this.toolStripSeparator1,
            this.itemExport,
            this.itemConfigColumns});
            this.cmsMain.Name = "cmsArticles";
            this.cmsMain.ShowImageMargin = false;
            // 
            // itemSelectDevGroups
            // 
            this.itemSelectDevGroups.Name = "itemSelectDevGroups";
            resources.ApplyResources(this.itemSelectDevGroups, "itemSelectDevGroups");
            this.itemSelectDevGroups.Click += new System.EventHandler(this.itemSelectDevGroups_Click);
            // 
            // itemSetDevGroup0
            // 
            this.itemSetDevGroup0.Name = "itemSetDevGroup0";
            resources.ApplyResources(this.itemSetDevGroup0, "itemSetDevGroup0");
            this.itemSetDevGroup0.Click += new System.EventHandler(this.itemSetDevGroup0_Click);
            // 
            // itemSetDevGroup1
            // 
            this.itemSetDevGroup1.Name = "itemSetDevGroup1";
            resources.ApplyResources(this.itemSetDevGroup1, "itemSetDevGroup1");
            this.itemSetDevGroup1.Click += new System.EventHandler(this.itemSetDevGroup1_Click);
            // 
            // itemSetDevGroup2
            // 
            this.itemSetDevGroup2.Name = "itemSetDevGroup2";
            resources.ApplyResources(this.itemSetDevGroup2, "itemSetDevGroup2");
            this.itemSetDevGroup2.Click += new System.EventHandler(this.itemSetDevGroup2_Click);
            // 
            // itemSetDevGroup3
            // 
            this.itemSetDevGroup3.Name = "itemSetDevGroup3";
            resources.ApplyResources(this.itemSetDevGroup3, "itemSetDevGroup3");
            this.itemSetDevGroup3.Click += new System.EventHandler(this.itemSetDevGroup3_Click);
            // 
            // itemSetDevGroup4
            // 
            this.itemSetDevGroup4.Name = "itemSetDevGroup4";
            resources.ApplyResources(this.itemSetDevGroup4, "itemSetDevGroup4");
            this.itemSetDevGroup4.Click += new System.EventHandler(this.itemSetDevGroup4_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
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
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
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
            // panelLibs
            // 
            this.panelLibs.Controls.Add(this.dgvLibs);
            this.panelLibs.Controls.Add(this.kryptonPanel1);
            resources.ApplyResources(this.panelLibs, "panelLibs");
            this.panelLibs.Name = "panelLibs";
            // 
            // dgvLibs
            // 
            this.dgvLibs.AllowUserToAddRows = false;
            this.dgvLibs.AllowUserToOrderColumns = true;
            this.dgvLibs.AutoGenerateColumns = false;
            this.dgvLibs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvLibs.ColumnHeadersVisible = false;
            this.dgvLibs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName});
            this.dgvLibs.DataSource = this.bsLibs;
            resources.ApplyResources(this.dgvLibs, "dgvLibs");
            this.dgvLibs.EnableSelectionColumn = false;
            this.dgvLibs.MultiSelect = false;
            this.dgvLibs.Name = "dgvLibs";
            this.dgvLibs.RowTemplate.Height = 50;
            this.dgvLibs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colName.DataPropertyName = "name";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            this.colName.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.colName, "colName");
            this.colName.Name = "colName";
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // bsLibs
            // 
            this.bsLibs.DataSource = typeof(StandardDataDb.Entities.Groups);
            this.bsLibs.CurrentChanged += new System.EventHandler(this.bsLibs_CurrentChanged);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.btnLibConfig);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // btnLibConfig
            // 
            resources.ApplyResources(this.btnLibConfig, "btnLibConfig");
            this.btnLibConfig.Name = "btnLibConfig";
            this.btnLibConfig.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnLibConfig.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnLibConfig.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnLibConfig.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnLibConfig.Values.Text = resources.GetString("btnLibConfig.Values.Text");
            this.btnLibConfig.Click += new System.EventHandler(this.btnLibConfig_Click);
            // 
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            this.pNavigation.RefreshButtonVisible = true;
            // 
            // gbSearch
            // 
            resources.ApplyResources(this.gbSearch, "gbSearch");
            this.gbSearch.Name = "gbSearch";
            // 
            // gbSearch.Panel
            // 
            this.gbSearch.Panel.Controls.Add(this.pSimpleSearch);
            this.gbSearch.Values.Heading = resources.GetString("gbSearch.Values.Heading");
            // 
            // pSimpleSearch
            // 
            this.pSimpleSearch.Controls.Add(this.btnReset);
            this.pSimpleSearch.Controls.Add(this.btnSearch);
            this.pSimpleSearch.Controls.Add(this.pictureBox3);
            this.pSimpleSearch.Controls.Add(this.tbSimpleSearch);
            this.pSimpleSearch.Controls.Add(this.lSimpleSearch);
            resources.ApplyResources(this.pSimpleSearch, "pSimpleSearch");
            this.pSimpleSearch.Name = "pSimpleSearch";
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnReset.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnReset.Values.Text = resources.GetString("btnReset.Values.Text");
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnSearch.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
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
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnDuplicate);
            this.panelButtons.Controls.Add(this.btnDown);
            this.panelButtons.Controls.Add(this.btnUp);
            this.panelButtons.Controls.Add(this.btnNew);
            this.panelButtons.Controls.Add(this.btnEdit);
            this.panelButtons.Controls.Add(this.btnDelete);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // btnDuplicate
            // 
            resources.ApplyResources(this.btnDuplicate, "btnDuplicate");
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnDuplicate.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.btnDuplicate.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnDuplicate.Values.Text = resources.GetString("btnDuplicate.Values.Text");
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnDown.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnDown.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnDown.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnDown.Values.Image = global::ePOS.Properties.Resources.down_alt;
            this.btnDown.Values.Text = resources.GetString("btnDown.Values.Text");
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnUp.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnUp.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnUp.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnUp.Values.Image = global::ePOS.Properties.Resources.up_alt;
            this.btnUp.Values.Text = resources.GetString("btnUp.Values.Text");
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnNew.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnNew.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnEdit.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnDelete.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnDelete.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");
            // 
            // LabelsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMain);
            this.Name = "LabelsUC";
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelMain)).EndInit();
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelLibs)).EndInit();
            this.panelLibs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLibs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsLibs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).EndInit();
            this.gbSearch.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).EndInit();
            this.gbSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).EndInit();
            this.pSimpleSearch.ResumeLayout(false);
            this.pSimpleSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Krypton.Toolkit.KryptonPanel panelMain;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        internal System.Windows.Forms.BindingSource bsMain;
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        internal Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonGroupBox gbSearch;
        private Krypton.Toolkit.KryptonPanel pSimpleSearch;
        private Krypton.Toolkit.KryptonButton btnReset;
        private Krypton.Toolkit.KryptonButton btnSearch;
        private System.Windows.Forms.PictureBox pictureBox3;
        private GUIs.Keyboard.TextBoxKB tbSimpleSearch;
        private System.Windows.Forms.Label lSimpleSearch;
        private Krypton.Toolkit.KryptonButton btnDown;
        private Krypton.Toolkit.KryptonButton btnUp;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectDevGroups;
        private System.Windows.Forms.ToolStripMenuItem itemSetDevGroup0;
        private System.Windows.Forms.ToolStripMenuItem itemSetDevGroup1;
        private System.Windows.Forms.ToolStripMenuItem itemSetDevGroup2;
        private System.Windows.Forms.ToolStripMenuItem itemSetDevGroup3;
        private System.Windows.Forms.ToolStripMenuItem itemSetDevGroup4;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        private Krypton.Toolkit.KryptonButton btnDuplicate;
        private Krypton.Toolkit.KryptonPanel panelLibs;
        internal GUIs.Raw.FastKryptonDataGridView dgvLibs;
        private System.Windows.Forms.BindingSource bsLibs;
        private Krypton.Toolkit.KryptonDataGridViewButtonColumn colName;
        private System.Windows.Forms.DataGridViewImageColumn col_ImageBitmap;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private Krypton.Toolkit.KryptonDataGridViewButtonColumn col_GroupName;
        private System.Windows.Forms.DataGridViewTextBoxColumn plu;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isopenname;
        private Krypton.Toolkit.KryptonDataGridViewButtonColumn col_AllDevGroupsNames;
        private System.Windows.Forms.DataGridViewTextBoxColumn kitchenname;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayname;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isactive;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayweight;
        private System.Windows.Forms.DataGridViewTextBoxColumn idx;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonButton btnLibConfig;
    }
}
