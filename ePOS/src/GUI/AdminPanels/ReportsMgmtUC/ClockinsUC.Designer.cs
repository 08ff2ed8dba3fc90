namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    partial class ClockinsUC
    {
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClockinsUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gbSearch = new Krypton.Toolkit.KryptonGroupBox();
            this.pAdvancedSearch = new Krypton.Toolkit.KryptonPanel();
            this.cbUser = new GUIs.Raw.EntityDropButton();
            this.kryptonLabel1 = new Krypton.Toolkit.KryptonLabel();
            this.btnUser_Clear = new Krypton.Toolkit.KryptonButton();
            this.pSimpleSearch = new Krypton.Toolkit.KryptonPanel();
            this.filterDates = new ePOS.GUI.Controls.Report.FilterCalendarsCustom();
            this.bAdvancedSearch = new Krypton.Toolkit.KryptonCheckBox();
            this.bType = new Krypton.Toolkit.KryptonCheckBox();
            this.btnSearch = new Krypton.Toolkit.KryptonButton();
            this.cbType = new GUIs.Keyboard.KryptonComboBoxKB();
            this.btnReset = new Krypton.Toolkit.KryptonButton();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPrintSalesDetailReport = new Krypton.Toolkit.KryptonButton();
            this.btnPrintSalesSummaryReport = new Krypton.Toolkit.KryptonButton();
            this.btnShowReceipts = new Krypton.Toolkit.KryptonButton();
            this.btnEditTime = new Krypton.Toolkit.KryptonButton();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.EodNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumberDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserJobName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.startedLocalDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.endedLocalDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Duration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreatedUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClosedUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DrawerOptionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.breakage_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.breakage_rate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.breakage_minduration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.breakage_minsales = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.started_firstLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ended_firstLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).BeginInit();
            this.gbSearch.Panel.SuspendLayout();
            this.gbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pAdvancedSearch)).BeginInit();
            this.pAdvancedSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).BeginInit();
            this.pSimpleSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSearch
            // 
            resources.ApplyResources(this.gbSearch, "gbSearch");
            this.gbSearch.Name = "gbSearch";
            // 
            // gbSearch.Panel
            // 
            this.gbSearch.Panel.Controls.Add(this.pAdvancedSearch);
            this.gbSearch.Panel.Controls.Add(this.pSimpleSearch);
            this.gbSearch.Values.Heading = resources.GetString("gbSearch.Values.Heading");
            // 
            // pAdvancedSearch
            // 
            this.pAdvancedSearch.Controls.Add(this.cbUser);
            this.pAdvancedSearch.Controls.Add(this.kryptonLabel1);
            this.pAdvancedSearch.Controls.Add(this.btnUser_Clear);
            resources.ApplyResources(this.pAdvancedSearch, "pAdvancedSearch");
            this.pAdvancedSearch.Name = "pAdvancedSearch";
            // 
            // cbUser
            // 
            resources.ApplyResources(this.cbUser, "cbUser");
            this.cbUser.Name = "cbUser";
            this.cbUser.TagRawBaseEntity = null;
            this.cbUser.Values.Text = resources.GetString("cbUser.Values.Text");
            this.cbUser.Click += new System.EventHandler(this.cbUser_Click);
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.kryptonLabel1.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.kryptonLabel1.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // btnUser_Clear
            // 
            resources.ApplyResources(this.btnUser_Clear, "btnUser_Clear");
            this.btnUser_Clear.Name = "btnUser_Clear";
            this.btnUser_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnUser_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnUser_Clear.Values.Text = resources.GetString("btnUser_Clear.Values.Text");
            this.btnUser_Clear.Click += new System.EventHandler(this.btnUser_Clear_Click);
            // 
            // pSimpleSearch
            // 
            resources.ApplyResources(this.pSimpleSearch, "pSimpleSearch");
            this.pSimpleSearch.Controls.Add(this.filterDates);
            this.pSimpleSearch.Controls.Add(this.bAdvancedSearch);
            this.pSimpleSearch.Controls.Add(this.bType);
            this.pSimpleSearch.Controls.Add(this.btnSearch);
            this.pSimpleSearch.Controls.Add(this.cbType);
            this.pSimpleSearch.Controls.Add(this.btnReset);
            this.pSimpleSearch.Name = "pSimpleSearch";
            // 
            // filterDates
            // 
            this.filterDates.AllowClockin = false;
            this.filterDates.AllowDate = true;
            this.filterDates.AllowEOD = true;
            resources.ApplyResources(this.filterDates, "filterDates");
            this.filterDates.BackColor = System.Drawing.Color.Transparent;
            this.filterDates.Name = "filterDates";
            this.filterDates.SharableFilter = true;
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
            // bType
            // 
            resources.ApplyResources(this.bType, "bType");
            this.bType.Name = "bType";
            this.bType.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.bType.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.bType.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.bType.Values.Text = resources.GetString("bType.Values.Text");
            this.bType.CheckedChanged += new System.EventHandler(this.bType_CheckedChanged);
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
            // cbType
            // 
            resources.ApplyResources(this.cbType, "cbType");
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.DropDownWidth = 141;
            this.cbType.IntegralHeight = false;
            this.cbType.KeyboardCheckGlobalFirst = true;
            this.cbType.KeyboardLocalOn = true;
            this.cbType.Name = "cbType";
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
            this.tableLayoutPanel1.Controls.Add(this.btnPrintSalesDetailReport, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnPrintSalesSummaryReport, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnShowReceipts, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnEditTime, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnPrintSalesDetailReport
            // 
            resources.ApplyResources(this.btnPrintSalesDetailReport, "btnPrintSalesDetailReport");
            this.btnPrintSalesDetailReport.Name = "btnPrintSalesDetailReport";
            this.btnPrintSalesDetailReport.StateCommon.Content.Image.ImageH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnPrintSalesDetailReport.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnPrintSalesDetailReport.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnPrintSalesDetailReport.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnPrintSalesDetailReport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnPrintSalesDetailReport.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnPrintSalesDetailReport.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnPrintSalesDetailReport.Values.ExtraText = resources.GetString("btnPrintSalesDetailReport.Values.ExtraText");
            this.btnPrintSalesDetailReport.Values.Text = resources.GetString("btnPrintSalesDetailReport.Values.Text");
            this.btnPrintSalesDetailReport.Click += new System.EventHandler(this.btnPrintSalesDetailReport_Click);
            // 
            // btnPrintSalesSummaryReport
            // 
            resources.ApplyResources(this.btnPrintSalesSummaryReport, "btnPrintSalesSummaryReport");
            this.btnPrintSalesSummaryReport.Name = "btnPrintSalesSummaryReport";
            this.btnPrintSalesSummaryReport.StateCommon.Content.Image.ImageH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnPrintSalesSummaryReport.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnPrintSalesSummaryReport.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnPrintSalesSummaryReport.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnPrintSalesSummaryReport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnPrintSalesSummaryReport.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnPrintSalesSummaryReport.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnPrintSalesSummaryReport.Values.ExtraText = resources.GetString("btnPrintSalesSummaryReport.Values.ExtraText");
            this.btnPrintSalesSummaryReport.Values.Text = resources.GetString("btnPrintSalesSummaryReport.Values.Text");
            this.btnPrintSalesSummaryReport.Click += new System.EventHandler(this.btnPrintSalesSummaryReport_Click);
            // 
            // btnShowReceipts
            // 
            resources.ApplyResources(this.btnShowReceipts, "btnShowReceipts");
            this.btnShowReceipts.Name = "btnShowReceipts";
            this.btnShowReceipts.StateCommon.Content.Image.ImageH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowReceipts.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnShowReceipts.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowReceipts.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnShowReceipts.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnShowReceipts.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnShowReceipts.Values.ExtraText = resources.GetString("btnShowReceipts.Values.ExtraText");
            this.btnShowReceipts.Values.Text = resources.GetString("btnShowReceipts.Values.Text");
            this.btnShowReceipts.Click += new System.EventHandler(this.btnShowReceipts_Click);
            // 
            // btnEditTime
            // 
            resources.ApplyResources(this.btnEditTime, "btnEditTime");
            this.btnEditTime.Name = "btnEditTime";
            this.btnEditTime.StateCommon.Content.Image.ImageH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnEditTime.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnEditTime.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnEditTime.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnEditTime.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnEditTime.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnEditTime.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnEditTime.Values.Text = resources.GetString("btnEditTime.Values.Text");
            this.btnEditTime.Click += new System.EventHandler(this.btnEditTime_Click);
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToOrderColumns = true;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.EodNr,
            this.NumberDisplay,
            this.TypeDisplay,
            this.userNameDataGridViewTextBoxColumn,
            this.UserJobName,
            this.startedLocalDataGridViewTextBoxColumn,
            this.endedLocalDataGridViewTextBoxColumn,
            this.Duration,
            this.CreatedUserName,
            this.ClosedUserName,
            this.DrawerOptionName,
            this.breakage_brutto,
            this.breakage_rate,
            this.breakage_minduration,
            this.breakage_minsales,
            this.started_firstLocal,
            this.ended_firstLocal,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.ReadOnly = true;
            this.dgvMain.RowHeadersVisible = false;
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // EodNr
            // 
            this.EodNr.DataPropertyName = "EodNr";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.EodNr.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.EodNr, "EodNr");
            this.EodNr.Name = "EodNr";
            this.EodNr.ReadOnly = true;
            // 
            // NumberDisplay
            // 
            this.NumberDisplay.DataPropertyName = "NumberDisplay";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.NumberDisplay.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.NumberDisplay, "NumberDisplay");
            this.NumberDisplay.Name = "NumberDisplay";
            this.NumberDisplay.ReadOnly = true;
            // 
            // TypeDisplay
            // 
            this.TypeDisplay.DataPropertyName = "TypeDisplay";
            resources.ApplyResources(this.TypeDisplay, "TypeDisplay");
            this.TypeDisplay.Name = "TypeDisplay";
            this.TypeDisplay.ReadOnly = true;
            // 
            // userNameDataGridViewTextBoxColumn
            // 
            this.userNameDataGridViewTextBoxColumn.DataPropertyName = "UserName";
            resources.ApplyResources(this.userNameDataGridViewTextBoxColumn, "userNameDataGridViewTextBoxColumn");
            this.userNameDataGridViewTextBoxColumn.Name = "userNameDataGridViewTextBoxColumn";
            this.userNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // UserJobName
            // 
            this.UserJobName.DataPropertyName = "UserJobName";
            resources.ApplyResources(this.UserJobName, "UserJobName");
            this.UserJobName.Name = "UserJobName";
            this.UserJobName.ReadOnly = true;
            // 
            // startedLocalDataGridViewTextBoxColumn
            // 
            this.startedLocalDataGridViewTextBoxColumn.DataPropertyName = "startedLocal";
            dataGridViewCellStyle3.Format = "G";
            this.startedLocalDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.startedLocalDataGridViewTextBoxColumn, "startedLocalDataGridViewTextBoxColumn");
            this.startedLocalDataGridViewTextBoxColumn.Name = "startedLocalDataGridViewTextBoxColumn";
            this.startedLocalDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // endedLocalDataGridViewTextBoxColumn
            // 
            this.endedLocalDataGridViewTextBoxColumn.DataPropertyName = "endedLocal";
            dataGridViewCellStyle4.Format = "G";
            this.endedLocalDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.endedLocalDataGridViewTextBoxColumn, "endedLocalDataGridViewTextBoxColumn");
            this.endedLocalDataGridViewTextBoxColumn.Name = "endedLocalDataGridViewTextBoxColumn";
            this.endedLocalDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // Duration
            // 
            this.Duration.DataPropertyName = "DurationHmmDisplay";
            resources.ApplyResources(this.Duration, "Duration");
            this.Duration.Name = "Duration";
            this.Duration.ReadOnly = true;
            // 
            // CreatedUserName
            // 
            this.CreatedUserName.DataPropertyName = "CreatedUserName";
            resources.ApplyResources(this.CreatedUserName, "CreatedUserName");
            this.CreatedUserName.Name = "CreatedUserName";
            this.CreatedUserName.ReadOnly = true;
            // 
            // ClosedUserName
            // 
            this.ClosedUserName.DataPropertyName = "ClosedUserName";
            resources.ApplyResources(this.ClosedUserName, "ClosedUserName");
            this.ClosedUserName.Name = "ClosedUserName";
            this.ClosedUserName.ReadOnly = true;
            // 
            // DrawerOptionName
            // 
            this.DrawerOptionName.DataPropertyName = "DrawerPOSDisplay";
            resources.ApplyResources(this.DrawerOptionName, "DrawerOptionName");
            this.DrawerOptionName.Name = "DrawerOptionName";
            this.DrawerOptionName.ReadOnly = true;
            // 
            // breakage_brutto
            // 
            this.breakage_brutto.DataPropertyName = "breakage_brutto";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N2";
            this.breakage_brutto.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.breakage_brutto, "breakage_brutto");
            this.breakage_brutto.Name = "breakage_brutto";
            this.breakage_brutto.ReadOnly = true;
            // 
            // breakage_rate
            // 
            this.breakage_rate.DataPropertyName = "breakage_rate";
            dataGridViewCellStyle6.Format = "0.###%";
            this.breakage_rate.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.breakage_rate, "breakage_rate");
            this.breakage_rate.Name = "breakage_rate";
            this.breakage_rate.ReadOnly = true;
            // 
            // breakage_minduration
            // 
            this.breakage_minduration.DataPropertyName = "breakage_minduration";
            resources.ApplyResources(this.breakage_minduration, "breakage_minduration");
            this.breakage_minduration.Name = "breakage_minduration";
            this.breakage_minduration.ReadOnly = true;
            // 
            // breakage_minsales
            // 
            this.breakage_minsales.DataPropertyName = "breakage_minsales";
            resources.ApplyResources(this.breakage_minsales, "breakage_minsales");
            this.breakage_minsales.Name = "breakage_minsales";
            this.breakage_minsales.ReadOnly = true;
            // 
            // started_firstLocal
            // 
            this.started_firstLocal.DataPropertyName = "started_firstLocal";
            dataGridViewCellStyle7.Format = "G";
            this.started_firstLocal.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.started_firstLocal, "started_firstLocal");
            this.started_firstLocal.Name = "started_firstLocal";
            this.started_firstLocal.ReadOnly = true;
            // 
            // ended_firstLocal
            // 
            this.ended_firstLocal.DataPropertyName = "ended_firstLocal";
            dataGridViewCellStyle8.Format = "G";
            this.ended_firstLocal.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.ended_firstLocal, "ended_firstLocal");
            this.ended_firstLocal.Name = "ended_firstLocal";
            this.ended_firstLocal.ReadOnly = true;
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
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.Clockins);
            this.bsMain.CurrentChanged += new System.EventHandler(this.bsMain_CurrentChanged);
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
            this.kryptonPanel1.Controls.Add(this.gbSearch);
            this.kryptonPanel1.Controls.Add(this.panelButtons);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // ClockinsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "ClockinsUC";
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).EndInit();
            this.gbSearch.Panel.ResumeLayout(false);
            this.gbSearch.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).EndInit();
            this.gbSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pAdvancedSearch)).EndInit();
            this.pAdvancedSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).EndInit();
            this.pSimpleSearch.ResumeLayout(false);
            this.pSimpleSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Krypton.Toolkit.KryptonButton btnSearch;
        internal System.Windows.Forms.BindingSource bsMain;
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        private Krypton.Toolkit.KryptonButton btnReset;
        internal Krypton.Toolkit.KryptonGroupBox gbSearch;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnPrintSalesSummaryReport;
        private Krypton.Toolkit.KryptonButton btnPrintSalesDetailReport;
        private Krypton.Toolkit.KryptonCheckBox bType;
        private GUIs.Keyboard.KryptonComboBoxKB cbType;
        private GUIs.Raw.EntityDropButton cbUser;
        private Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private Krypton.Toolkit.KryptonButton btnShowReceipts;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonButton btnUser_Clear;
        private Krypton.Toolkit.KryptonPanel pSimpleSearch;
        private ePOS.GUI.Controls.Report.FilterCalendarsCustom filterDates;
        private Krypton.Toolkit.KryptonCheckBox bAdvancedSearch;
        private Krypton.Toolkit.KryptonPanel pAdvancedSearch;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Krypton.Toolkit.KryptonButton btnEditTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn EodNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumberDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn TypeDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn userNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserJobName;
        private System.Windows.Forms.DataGridViewTextBoxColumn startedLocalDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn endedLocalDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Duration;
        private System.Windows.Forms.DataGridViewTextBoxColumn CreatedUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClosedUserName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DrawerOptionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn breakage_brutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn breakage_rate;
        private System.Windows.Forms.DataGridViewTextBoxColumn breakage_minduration;
        private System.Windows.Forms.DataGridViewTextBoxColumn breakage_minsales;
        private System.Windows.Forms.DataGridViewTextBoxColumn started_firstLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn ended_firstLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
    }
}
