namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    partial class OutOrdersUC
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutOrdersUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.gbSearch = new Krypton.Toolkit.KryptonGroupBox();
            this.pSimpleSearch = new Krypton.Toolkit.KryptonPanel();
            this.bNullReceipt = new Krypton.Toolkit.KryptonCheckBox();
            this.filterDates = new ePOS.GUI.Controls.Report.FilterCalendarsCustom();
            this.btnSearch = new Krypton.Toolkit.KryptonButton();
            this.btnReset = new Krypton.Toolkit.KryptonButton();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnShow = new Krypton.Toolkit.KryptonButton();
            this.idx = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.createdLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.msgtypeEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.msgname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.msgdateLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rawid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.exstatusEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiptClockinEodNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiptNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rawdataformat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.total_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tip_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rplinkedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.modifiedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).BeginInit();
            this.gbSearch.Panel.SuspendLayout();
            this.gbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).BeginInit();
            this.pSimpleSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bsMain
            // 
            this.bsMain.AllowNew = true;
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.OutOrders);
            this.bsMain.CurrentChanged += new System.EventHandler(this.bsMain_CurrentChanged);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.dgvMain);
            this.kryptonPanel1.Controls.Add(this.pNavigation);
            this.kryptonPanel1.Controls.Add(this.gbSearch);
            this.kryptonPanel1.Controls.Add(this.panelButtons);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToOrderColumns = true;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idx,
            this.createdLocal,
            this.typeEnum,
            this.statusEnum,
            this.msgtypeEnum,
            this.msgname,
            this.msgdateLocal,
            this.rawid,
            this.exstatusEnum,
            this.ReceiptClockinEodNr,
            this.ReceiptNumber,
            this.rawdataformat,
            this.total_brutto,
            this.tip_brutto,
            this.rplinkedLocal,
            this.descr,
            this.modifiedLocal,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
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
            resources.ApplyResources(this.pSimpleSearch, "pSimpleSearch");
            this.pSimpleSearch.Controls.Add(this.bNullReceipt);
            this.pSimpleSearch.Controls.Add(this.filterDates);
            this.pSimpleSearch.Controls.Add(this.btnSearch);
            this.pSimpleSearch.Controls.Add(this.btnReset);
            this.pSimpleSearch.Name = "pSimpleSearch";
            // 
            // bNullReceipt
            // 
            resources.ApplyResources(this.bNullReceipt, "bNullReceipt");
            this.bNullReceipt.Name = "bNullReceipt";
            this.bNullReceipt.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.bNullReceipt.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.bNullReceipt.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.bNullReceipt.Values.Text = resources.GetString("bNullReceipt.Values.Text");
            this.bNullReceipt.CheckedChanged += new System.EventHandler(this.bNullReceipt_CheckedChanged);
            // 
            // filterDates
            // 
            this.filterDates.AllowClockin = true;
            this.filterDates.AllowDate = true;
            this.filterDates.AllowEOD = true;
            resources.ApplyResources(this.filterDates, "filterDates");
            this.filterDates.BackColor = System.Drawing.Color.Transparent;
            this.filterDates.Name = "filterDates";
            this.filterDates.SharableFilter = true;
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnSearch.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnSearch.Values.Text = resources.GetString("btnSearch.Values.Text");
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnReset.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnReset.Values.Text = resources.GetString("btnReset.Values.Text");
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnShow, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnShow
            // 
            resources.ApplyResources(this.btnShow, "btnShow");
            this.btnShow.Name = "btnShow";
            this.btnShow.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnShow.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnShow.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnShow.Values.Text = resources.GetString("btnShow.Values.Text");
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // idx
            // 
            this.idx.DataPropertyName = "idx";
            resources.ApplyResources(this.idx, "idx");
            this.idx.Name = "idx";
            this.idx.ReadOnly = true;
            // 
            // createdLocal
            // 
            this.createdLocal.DataPropertyName = "createdLocal";
            dataGridViewCellStyle1.Format = "G";
            this.createdLocal.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.createdLocal, "createdLocal");
            this.createdLocal.Name = "createdLocal";
            this.createdLocal.ReadOnly = true;
            // 
            // typeEnum
            // 
            this.typeEnum.DataPropertyName = "typeEnum";
            resources.ApplyResources(this.typeEnum, "typeEnum");
            this.typeEnum.Name = "typeEnum";
            this.typeEnum.ReadOnly = true;
            // 
            // statusEnum
            // 
            this.statusEnum.DataPropertyName = "statusEnum";
            resources.ApplyResources(this.statusEnum, "statusEnum");
            this.statusEnum.Name = "statusEnum";
            this.statusEnum.ReadOnly = true;
            // 
            // msgtypeEnum
            // 
            this.msgtypeEnum.DataPropertyName = "msgtypeEnum";
            resources.ApplyResources(this.msgtypeEnum, "msgtypeEnum");
            this.msgtypeEnum.Name = "msgtypeEnum";
            this.msgtypeEnum.ReadOnly = true;
            // 
            // msgname
            // 
            this.msgname.DataPropertyName = "msgname";
            resources.ApplyResources(this.msgname, "msgname");
            this.msgname.Name = "msgname";
            this.msgname.ReadOnly = true;
            // 
            // msgdateLocal
            // 
            this.msgdateLocal.DataPropertyName = "msgdateLocal";
            dataGridViewCellStyle2.Format = "G";
            this.msgdateLocal.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.msgdateLocal, "msgdateLocal");
            this.msgdateLocal.Name = "msgdateLocal";
            this.msgdateLocal.ReadOnly = true;
            // 
            // rawid
            // 
            this.rawid.DataPropertyName = "RawIdDisplay";
            resources.ApplyResources(this.rawid, "rawid");
            this.rawid.Name = "rawid";
            this.rawid.ReadOnly = true;
            // 
            // exstatusEnum
            // 
            this.exstatusEnum.DataPropertyName = "exstatusEnum";
            resources.ApplyResources(this.exstatusEnum, "exstatusEnum");
            this.exstatusEnum.Name = "exstatusEnum";
            this.exstatusEnum.ReadOnly = true;
            // 
            // ReceiptClockinEodNr
            // 
            this.ReceiptClockinEodNr.DataPropertyName = "ReceiptClockinEodNr";
            resources.ApplyResources(this.ReceiptClockinEodNr, "ReceiptClockinEodNr");
            this.ReceiptClockinEodNr.Name = "ReceiptClockinEodNr";
            this.ReceiptClockinEodNr.ReadOnly = true;
            // 
            // ReceiptNumber
            // 
            this.ReceiptNumber.DataPropertyName = "ReceiptNumber";
            resources.ApplyResources(this.ReceiptNumber, "ReceiptNumber");
            this.ReceiptNumber.Name = "ReceiptNumber";
            this.ReceiptNumber.ReadOnly = true;
            // 
            // rawdataformat
            // 
            this.rawdataformat.DataPropertyName = "rawdataformat";
            resources.ApplyResources(this.rawdataformat, "rawdataformat");
            this.rawdataformat.Name = "rawdataformat";
            this.rawdataformat.ReadOnly = true;
            // 
            // total_brutto
            // 
            this.total_brutto.DataPropertyName = "total_brutto";
            dataGridViewCellStyle3.Format = "N2";
            this.total_brutto.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.total_brutto, "total_brutto");
            this.total_brutto.Name = "total_brutto";
            this.total_brutto.ReadOnly = true;
            // 
            // tip_brutto
            // 
            this.tip_brutto.DataPropertyName = "tip_brutto";
            dataGridViewCellStyle4.Format = "N2";
            this.tip_brutto.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.tip_brutto, "tip_brutto");
            this.tip_brutto.Name = "tip_brutto";
            this.tip_brutto.ReadOnly = true;
            // 
            // rplinkedLocal
            // 
            this.rplinkedLocal.DataPropertyName = "rlinkedLocal";
            dataGridViewCellStyle5.Format = "G";
            this.rplinkedLocal.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.rplinkedLocal, "rplinkedLocal");
            this.rplinkedLocal.Name = "rplinkedLocal";
            this.rplinkedLocal.ReadOnly = true;
            // 
            // descr
            // 
            this.descr.DataPropertyName = "descr";
            resources.ApplyResources(this.descr, "descr");
            this.descr.Name = "descr";
            this.descr.ReadOnly = true;
            // 
            // modifiedLocal
            // 
            this.modifiedLocal.DataPropertyName = "modifiedLocal";
            dataGridViewCellStyle6.Format = "G";
            this.modifiedLocal.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.modifiedLocal, "modifiedLocal");
            this.modifiedLocal.Name = "modifiedLocal";
            this.modifiedLocal.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // OutOrdersUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "OutOrdersUC";
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).EndInit();
            this.gbSearch.Panel.ResumeLayout(false);
            this.gbSearch.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).EndInit();
            this.gbSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).EndInit();
            this.pSimpleSearch.ResumeLayout(false);
            this.pSimpleSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonButton btnShow;
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        internal Krypton.Toolkit.KryptonPanel panelButtons;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        internal Krypton.Toolkit.KryptonGroupBox gbSearch;
        private Krypton.Toolkit.KryptonPanel pSimpleSearch;
        private Krypton.Toolkit.KryptonButton btnSearch;
        private Krypton.Toolkit.KryptonButton btnReset;
        private ePOS.GUI.Controls.Report.FilterCalendarsCustom filterDates;
        private Krypton.Toolkit.KryptonCheckBox bNullReceipt;
        private System.Windows.Forms.DataGridViewTextBoxColumn idx;
        private System.Windows.Forms.DataGridViewTextBoxColumn createdLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeEnum;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusEnum;
        private System.Windows.Forms.DataGridViewTextBoxColumn msgtypeEnum;
        private System.Windows.Forms.DataGridViewTextBoxColumn msgname;
        private System.Windows.Forms.DataGridViewTextBoxColumn msgdateLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn rawid;
        private System.Windows.Forms.DataGridViewTextBoxColumn exstatusEnum;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptClockinEodNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn rawdataformat;
        private System.Windows.Forms.DataGridViewTextBoxColumn total_brutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn tip_brutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn rplinkedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn descr;
        private System.Windows.Forms.DataGridViewTextBoxColumn modifiedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
    }
}
