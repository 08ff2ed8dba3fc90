namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    internal partial class KTicketsUC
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ePOS.GUI.AdminPanels.RestaurantMgmtUC.KTicketsUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gbSearch = new Krypton.Toolkit.KryptonGroupBox();
            this.pAdvancedSearch = new Krypton.Toolkit.KryptonPanel();
            this.cbPriceLevel = new GUIs.Raw.EntityDropButton();
            this.kryptonLabel1 = new Krypton.Toolkit.KryptonLabel();
            this.btnPriceLevel_Clear = new Krypton.Toolkit.KryptonButton();
            this.cbDesk = new GUIs.Raw.EntityDropButton();
            this.cbUser = new GUIs.Raw.EntityDropButton();
            this.btnCustomer_Clear = new Krypton.Toolkit.KryptonButton();
            this.kryptonLabel6 = new Krypton.Toolkit.KryptonLabel();
            this.cbCR = new GUIs.Raw.EntityDropButton();
            this.kryptonLabel5 = new Krypton.Toolkit.KryptonLabel();
            this.cbCustomer = new GUIs.Raw.EntityDropButton();
            this.kryptonLabel4 = new Krypton.Toolkit.KryptonLabel();
            this.btnCR_Clear = new Krypton.Toolkit.KryptonButton();
            this.kryptonLabel3 = new Krypton.Toolkit.KryptonLabel();
            this.btnDesk_Clear = new Krypton.Toolkit.KryptonButton();
            this.btnUser_Clear = new Krypton.Toolkit.KryptonButton();
            this.pSimpleSearch = new Krypton.Toolkit.KryptonPanel();
            this.flowStatus = new System.Windows.Forms.FlowLayoutPanel();
            this.bStatusRecalled = new Krypton.Toolkit.KryptonCheckBox();
            this.bStatusBumped = new Krypton.Toolkit.KryptonCheckBox();
            this.bStatusSent = new Krypton.Toolkit.KryptonCheckBox();
            this.filterDates = new ePOS.GUI.Controls.Report.FilterCalendarsCustom();
            this.bAdvancedSearch = new Krypton.Toolkit.KryptonCheckBox();
            this.btnSearch = new Krypton.Toolkit.KryptonButton();
            this.btnReset = new Krypton.Toolkit.KryptonButton();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.btnShowKitchenReceipt = new Krypton.Toolkit.KryptonButton();
            this.btnShowReceipt = new Krypton.Toolkit.KryptonButton();
            this.btnShowTicket = new Krypton.Toolkit.KryptonButton();
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.TicketNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sentLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreatedCrNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bumpedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BumpedCrNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.recalledLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RecalledCrNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiptTypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiptStatusDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiptPriceLevelName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiptNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiptEodNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiptExtraNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiptDescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiptTotalBrutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bumpeduser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bumpedexeuser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.recalleduser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.recalledexeuser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).BeginInit();
            this.gbSearch.Panel.SuspendLayout();
            this.gbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pAdvancedSearch)).BeginInit();
            this.pAdvancedSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).BeginInit();
            this.pSimpleSearch.SuspendLayout();
            this.flowStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.cmsMain.SuspendLayout();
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
            this.pAdvancedSearch.Controls.Add(this.cbPriceLevel);
            this.pAdvancedSearch.Controls.Add(this.kryptonLabel1);
            this.pAdvancedSearch.Controls.Add(this.btnPriceLevel_Clear);
            this.pAdvancedSearch.Controls.Add(this.cbDesk);
            this.pAdvancedSearch.Controls.Add(this.cbUser);
            this.pAdvancedSearch.Controls.Add(this.btnCustomer_Clear);
            this.pAdvancedSearch.Controls.Add(this.kryptonLabel6);
            this.pAdvancedSearch.Controls.Add(this.cbCR);
            this.pAdvancedSearch.Controls.Add(this.kryptonLabel5);
            this.pAdvancedSearch.Controls.Add(this.cbCustomer);
            this.pAdvancedSearch.Controls.Add(this.kryptonLabel4);
            this.pAdvancedSearch.Controls.Add(this.btnCR_Clear);
            this.pAdvancedSearch.Controls.Add(this.kryptonLabel3);
            this.pAdvancedSearch.Controls.Add(this.btnDesk_Clear);
            this.pAdvancedSearch.Controls.Add(this.btnUser_Clear);
            resources.ApplyResources(this.pAdvancedSearch, "pAdvancedSearch");
            this.pAdvancedSearch.Name = "pAdvancedSearch";
            // 
            // cbPriceLevel
            // 
            resources.ApplyResources(this.cbPriceLevel, "cbPriceLevel");
            this.cbPriceLevel.Name = "cbPriceLevel";
            this.cbPriceLevel.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbPriceLevel.Values.Text = resources.GetString("cbPriceLevel.Values.Text");
            this.cbPriceLevel.Click += new System.EventHandler(this.cbPriceLevel_Click);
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
            // btnPriceLevel_Clear
            // 
            resources.ApplyResources(this.btnPriceLevel_Clear, "btnPriceLevel_Clear");
            this.btnPriceLevel_Clear.Name = "btnPriceLevel_Clear";
            this.btnPriceLevel_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnPriceLevel_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnPriceLevel_Clear.Values.Text = resources.GetString("btnPriceLevel_Clear.Values.Text");
            this.btnPriceLevel_Clear.Click += new System.EventHandler(this.btnPriceLevel_Clear_Click);
            // 
            // cbDesk
            // 
            resources.ApplyResources(this.cbDesk, "cbDesk");
            this.cbDesk.Name = "cbDesk";
            this.cbDesk.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbDesk.Values.Text = resources.GetString("cbDesk.Values.Text");
            this.cbDesk.Click += new System.EventHandler(this.cbDesk_Click);
            // 
            // cbUser
            // 
            resources.ApplyResources(this.cbUser, "cbUser");
            this.cbUser.Name = "cbUser";
            this.cbUser.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbUser.Values.Text = resources.GetString("cbUser.Values.Text");
            this.cbUser.Click += new System.EventHandler(this.cbUser_Click);
            // 
            // btnCustomer_Clear
            // 
            resources.ApplyResources(this.btnCustomer_Clear, "btnCustomer_Clear");
            this.btnCustomer_Clear.Name = "btnCustomer_Clear";
            this.btnCustomer_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnCustomer_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnCustomer_Clear.Values.Text = resources.GetString("btnCustomer_Clear.Values.Text");
            this.btnCustomer_Clear.Click += new System.EventHandler(this.btnCustomer_Clear_Click);
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(this.kryptonLabel6, "kryptonLabel6");
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.kryptonLabel6.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.kryptonLabel6.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // cbCR
            // 
            resources.ApplyResources(this.cbCR, "cbCR");
            this.cbCR.Name = "cbCR";
            this.cbCR.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbCR.Values.Text = resources.GetString("cbCR.Values.Text");
            this.cbCR.Click += new System.EventHandler(this.cbCR_Click);
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(this.kryptonLabel5, "kryptonLabel5");
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.kryptonLabel5.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.kryptonLabel5.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // cbCustomer
            // 
            resources.ApplyResources(this.cbCustomer, "cbCustomer");
            this.cbCustomer.Name = "cbCustomer";
            this.cbCustomer.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbCustomer.Values.Text = resources.GetString("cbCustomer.Values.Text");
            this.cbCustomer.Click += new System.EventHandler(this.cbCustomer_Click);
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(this.kryptonLabel4, "kryptonLabel4");
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.kryptonLabel4.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.kryptonLabel4.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // btnCR_Clear
            // 
            resources.ApplyResources(this.btnCR_Clear, "btnCR_Clear");
            this.btnCR_Clear.Name = "btnCR_Clear";
            this.btnCR_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnCR_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnCR_Clear.Values.Text = resources.GetString("btnCR_Clear.Values.Text");
            this.btnCR_Clear.Click += new System.EventHandler(this.btnCR_Clear_Click);
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.kryptonLabel3.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.kryptonLabel3.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // btnDesk_Clear
            // 
            resources.ApplyResources(this.btnDesk_Clear, "btnDesk_Clear");
            this.btnDesk_Clear.Name = "btnDesk_Clear";
            this.btnDesk_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnDesk_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnDesk_Clear.Values.Text = resources.GetString("btnDesk_Clear.Values.Text");
            this.btnDesk_Clear.Click += new System.EventHandler(this.btnDesk_Clear_Click);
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
            this.pSimpleSearch.Controls.Add(this.flowStatus);
            this.pSimpleSearch.Controls.Add(this.filterDates);
            this.pSimpleSearch.Controls.Add(this.bAdvancedSearch);
            this.pSimpleSearch.Controls.Add(this.btnSearch);
            this.pSimpleSearch.Controls.Add(this.btnReset);
            this.pSimpleSearch.Name = "pSimpleSearch";
            // 
            // flowStatus
            // 
            resources.ApplyResources(this.flowStatus, "flowStatus");
            this.flowStatus.BackColor = System.Drawing.Color.Transparent;
            this.flowStatus.Controls.Add(this.bStatusRecalled);
            this.flowStatus.Controls.Add(this.bStatusBumped);
            this.flowStatus.Controls.Add(this.bStatusSent);
            this.flowStatus.Name = "flowStatus";
            // 
            // bStatusRecalled
            // 
            this.bStatusRecalled.Checked = true;
            resources.ApplyResources(this.bStatusRecalled, "bStatusRecalled");
            this.bStatusRecalled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bStatusRecalled.Name = "bStatusRecalled";
            this.bStatusRecalled.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.bStatusRecalled.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.bStatusRecalled.Values.Text = resources.GetString("bStatusRecalled.Values.Text");
            // 
            // bStatusBumped
            // 
            this.bStatusBumped.Checked = true;
            resources.ApplyResources(this.bStatusBumped, "bStatusBumped");
            this.bStatusBumped.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bStatusBumped.Name = "bStatusBumped";
            this.bStatusBumped.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.bStatusBumped.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.bStatusBumped.Values.Text = resources.GetString("bStatusBumped.Values.Text");
            // 
            // bStatusSent
            // 
            this.bStatusSent.Checked = true;
            resources.ApplyResources(this.bStatusSent, "bStatusSent");
            this.bStatusSent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.bStatusSent.Name = "bStatusSent";
            this.bStatusSent.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.bStatusSent.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.bStatusSent.Values.Text = resources.GetString("bStatusSent.Values.Text");
            // 
            // filterDates
            // 
            this.filterDates.AllowClockin = true;
            this.filterDates.AllowDate = true;
            this.filterDates.AllowEOD = true;
            resources.ApplyResources(this.filterDates, "filterDates");
            this.filterDates.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(206)))), ((int)(((byte)(230)))));
            this.filterDates.Name = "filterDates";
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
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToDeleteRows = false;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TicketNr,
            this.sentLocal,
            this.typeDataGridViewTextBoxColumn,
            this.statusDataGridViewTextBoxColumn,
            this.CreatedCrNr,
            this.bumpedLocal,
            this.BumpedCrNr,
            this.recalledLocal,
            this.RecalledCrNr,
            this.ReceiptTypeDisplay,
            this.ReceiptStatusDisplay,
            this.ReceiptPriceLevelName,
            this.ReceiptNumber,
            this.ReceiptEodNr,
            this.ReceiptExtraNr,
            this.ReceiptDescr,
            this.ReceiptTotalBrutto,
            this.bumpeduser,
            this.bumpedexeuser,
            this.recalleduser,
            this.recalledexeuser,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.ReadOnly = true;
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // bsMain
            // 
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.KTickets);
            // 
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            this.pNavigation.RefreshButtonVisible = true;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnShowKitchenReceipt);
            this.panelButtons.Controls.Add(this.btnShowReceipt);
            this.panelButtons.Controls.Add(this.btnShowTicket);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // btnShowKitchenReceipt
            // 
            resources.ApplyResources(this.btnShowKitchenReceipt, "btnShowKitchenReceipt");
            this.btnShowKitchenReceipt.Name = "btnShowKitchenReceipt";
            this.btnShowKitchenReceipt.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnShowKitchenReceipt.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowKitchenReceipt.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.btnShowKitchenReceipt.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnShowKitchenReceipt.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnShowKitchenReceipt.Values.ExtraText = resources.GetString("btnShowKitchenReceipt.Values.ExtraText");
            this.btnShowKitchenReceipt.Values.Text = resources.GetString("btnShowKitchenReceipt.Values.Text");
            this.btnShowKitchenReceipt.Click += new System.EventHandler(this.btnShowKitchenReceipts_Click);
            // 
            // btnShowReceipt
            // 
            resources.ApplyResources(this.btnShowReceipt, "btnShowReceipt");
            this.btnShowReceipt.Name = "btnShowReceipt";
            this.btnShowReceipt.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnShowReceipt.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowReceipt.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.btnShowReceipt.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnShowReceipt.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnShowReceipt.Values.ExtraText = resources.GetString("btnShowReceipt.Values.ExtraText");
            this.btnShowReceipt.Values.Text = resources.GetString("btnShowReceipt.Values.Text");
            this.btnShowReceipt.Click += new System.EventHandler(this.btnShowReceipt_Click);
            // 
            // btnShowTicket
            // 
            resources.ApplyResources(this.btnShowTicket, "btnShowTicket");
            this.btnShowTicket.Name = "btnShowTicket";
            this.btnShowTicket.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnShowTicket.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowTicket.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.btnShowTicket.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnShowTicket.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnShowTicket.Values.ExtraText = resources.GetString("btnShowTicket.Values.ExtraText");
            this.btnShowTicket.Values.Text = resources.GetString("btnShowTicket.Values.Text");
            this.btnShowTicket.Click += new System.EventHandler(this.btnShowTicket_Click);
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
            // TicketNr
            // 
            this.TicketNr.DataPropertyName = "Number";
            resources.ApplyResources(this.TicketNr, "TicketNr");
            this.TicketNr.Name = "TicketNr";
            this.TicketNr.ReadOnly = true;
            // 
            // sentLocal
            // 
            this.sentLocal.DataPropertyName = "sentLocal";
            dataGridViewCellStyle1.Format = "G";
            dataGridViewCellStyle1.NullValue = null;
            this.sentLocal.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.sentLocal, "sentLocal");
            this.sentLocal.Name = "sentLocal";
            this.sentLocal.ReadOnly = true;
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
            // CreatedCrNr
            // 
            this.CreatedCrNr.DataPropertyName = "CreatedCrNr";
            resources.ApplyResources(this.CreatedCrNr, "CreatedCrNr");
            this.CreatedCrNr.Name = "CreatedCrNr";
            this.CreatedCrNr.ReadOnly = true;
            // 
            // bumpedLocal
            // 
            this.bumpedLocal.DataPropertyName = "bumpedLocal";
            dataGridViewCellStyle2.Format = "G";
            this.bumpedLocal.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.bumpedLocal, "bumpedLocal");
            this.bumpedLocal.Name = "bumpedLocal";
            this.bumpedLocal.ReadOnly = true;
            // 
            // BumpedCrNr
            // 
            this.BumpedCrNr.DataPropertyName = "BumpedCrNr";
            resources.ApplyResources(this.BumpedCrNr, "BumpedCrNr");
            this.BumpedCrNr.Name = "BumpedCrNr";
            this.BumpedCrNr.ReadOnly = true;
            // 
            // recalledLocal
            // 
            this.recalledLocal.DataPropertyName = "recalledLocal";
            dataGridViewCellStyle3.Format = "G";
            this.recalledLocal.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.recalledLocal, "recalledLocal");
            this.recalledLocal.Name = "recalledLocal";
            this.recalledLocal.ReadOnly = true;
            // 
            // RecalledCrNr
            // 
            this.RecalledCrNr.DataPropertyName = "RecalledCrNr";
            resources.ApplyResources(this.RecalledCrNr, "RecalledCrNr");
            this.RecalledCrNr.Name = "RecalledCrNr";
            this.RecalledCrNr.ReadOnly = true;
            // 
            // ReceiptTypeDisplay
            // 
            this.ReceiptTypeDisplay.DataPropertyName = "ReceiptTypeDisplay";
            resources.ApplyResources(this.ReceiptTypeDisplay, "ReceiptTypeDisplay");
            this.ReceiptTypeDisplay.Name = "ReceiptTypeDisplay";
            this.ReceiptTypeDisplay.ReadOnly = true;
            // 
            // ReceiptStatusDisplay
            // 
            this.ReceiptStatusDisplay.DataPropertyName = "ReceiptStatusDisplay";
            resources.ApplyResources(this.ReceiptStatusDisplay, "ReceiptStatusDisplay");
            this.ReceiptStatusDisplay.Name = "ReceiptStatusDisplay";
            this.ReceiptStatusDisplay.ReadOnly = true;
            // 
            // ReceiptPriceLevelName
            // 
            this.ReceiptPriceLevelName.DataPropertyName = "ReceiptPriceLevelName";
            resources.ApplyResources(this.ReceiptPriceLevelName, "ReceiptPriceLevelName");
            this.ReceiptPriceLevelName.Name = "ReceiptPriceLevelName";
            this.ReceiptPriceLevelName.ReadOnly = true;
            // 
            // ReceiptNumber
            // 
            this.ReceiptNumber.DataPropertyName = "ReceiptNumber";
            resources.ApplyResources(this.ReceiptNumber, "ReceiptNumber");
            this.ReceiptNumber.Name = "ReceiptNumber";
            this.ReceiptNumber.ReadOnly = true;
            // 
            // ReceiptEodNr
            // 
            this.ReceiptEodNr.DataPropertyName = "ReceiptEodNr";
            resources.ApplyResources(this.ReceiptEodNr, "ReceiptEodNr");
            this.ReceiptEodNr.Name = "ReceiptEodNr";
            this.ReceiptEodNr.ReadOnly = true;
            // 
            // ReceiptExtraNr
            // 
            this.ReceiptExtraNr.DataPropertyName = "ReceiptNr";
            resources.ApplyResources(this.ReceiptExtraNr, "ReceiptExtraNr");
            this.ReceiptExtraNr.Name = "ReceiptExtraNr";
            this.ReceiptExtraNr.ReadOnly = true;
            // 
            // ReceiptDescr
            // 
            this.ReceiptDescr.DataPropertyName = "ReceiptDescr";
            resources.ApplyResources(this.ReceiptDescr, "ReceiptDescr");
            this.ReceiptDescr.Name = "ReceiptDescr";
            this.ReceiptDescr.ReadOnly = true;
            // 
            // ReceiptTotalBrutto
            // 
            this.ReceiptTotalBrutto.DataPropertyName = "ReceiptTotalBrutto";
            dataGridViewCellStyle4.Format = "N2";
            this.ReceiptTotalBrutto.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.ReceiptTotalBrutto, "ReceiptTotalBrutto");
            this.ReceiptTotalBrutto.Name = "ReceiptTotalBrutto";
            this.ReceiptTotalBrutto.ReadOnly = true;
            // 
            // bumpeduser
            // 
            this.bumpeduser.DataPropertyName = "BumpedUserName";
            resources.ApplyResources(this.bumpeduser, "bumpeduser");
            this.bumpeduser.Name = "bumpeduser";
            this.bumpeduser.ReadOnly = true;
            // 
            // bumpedexeuser
            // 
            this.bumpedexeuser.DataPropertyName = "BumpedExeUserName";
            resources.ApplyResources(this.bumpedexeuser, "bumpedexeuser");
            this.bumpedexeuser.Name = "bumpedexeuser";
            this.bumpedexeuser.ReadOnly = true;
            // 
            // recalleduser
            // 
            this.recalleduser.DataPropertyName = "RecalledUserName";
            resources.ApplyResources(this.recalleduser, "recalleduser");
            this.recalleduser.Name = "recalleduser";
            this.recalleduser.ReadOnly = true;
            // 
            // recalledexeuser
            // 
            this.recalledexeuser.DataPropertyName = "RecalledExeUserName";
            resources.ApplyResources(this.recalledexeuser, "recalledexeuser");
            this.recalledexeuser.Name = "recalledexeuser";
            this.recalledexeuser.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // KTicketsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "KTicketsUC";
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
            this.flowStatus.ResumeLayout(false);
            this.flowStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            this.cmsMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        internal Krypton.Toolkit.KryptonGroupBox gbSearch;
        private Krypton.Toolkit.KryptonButton btnSearch;
        private GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        private System.Windows.Forms.BindingSource bsMain;
        private Krypton.Toolkit.KryptonButton btnReset;
        private GUIs.Raw.EntityDropButton cbCR;
        private GUIs.Raw.EntityDropButton cbUser;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnShowTicket;
        private GUIs.Raw.EntityDropButton cbDesk;
        private GUIs.Raw.EntityDropButton cbCustomer;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonButton btnDesk_Clear;
        private Krypton.Toolkit.KryptonButton btnCR_Clear;
        private Krypton.Toolkit.KryptonButton btnCustomer_Clear;
        private Krypton.Toolkit.KryptonButton btnUser_Clear;
        private Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ePOS.GUI.Controls.Report.FilterCalendarsCustom filterDates;
        private Krypton.Toolkit.KryptonCheckBox bAdvancedSearch;
        private Krypton.Toolkit.KryptonPanel pSimpleSearch;
        private Krypton.Toolkit.KryptonPanel pAdvancedSearch;
        private System.Windows.Forms.FlowLayoutPanel flowStatus;
        private Krypton.Toolkit.KryptonCheckBox bStatusSent;
        private Krypton.Toolkit.KryptonCheckBox bStatusBumped;
        private Krypton.Toolkit.KryptonCheckBox bStatusRecalled;
        private GUIs.Raw.EntityDropButton cbPriceLevel;
        private Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private Krypton.Toolkit.KryptonButton btnPriceLevel_Clear;
        private Krypton.Toolkit.KryptonButton btnShowReceipt;
        private Krypton.Toolkit.KryptonButton btnShowKitchenReceipt;
        private System.Windows.Forms.DataGridViewTextBoxColumn TicketNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn sentLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn CreatedCrNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn bumpedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn BumpedCrNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn recalledLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn RecalledCrNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptTypeDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptStatusDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptPriceLevelName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptEodNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptExtraNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptDescr;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiptTotalBrutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn bumpeduser;
        private System.Windows.Forms.DataGridViewTextBoxColumn bumpedexeuser;
        private System.Windows.Forms.DataGridViewTextBoxColumn recalleduser;
        private System.Windows.Forms.DataGridViewTextBoxColumn recalledexeuser;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
    }
}
