namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    partial class RPaymentsUC
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RPaymentsUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gbSearch = new Krypton.Toolkit.KryptonGroupBox();
            this.pSimpleSearch = new Krypton.Toolkit.KryptonPanel();
            this.filterDates = new ePOS.GUI.Controls.Report.FilterCalendarsCustom();
            this.btnSearch = new Krypton.Toolkit.KryptonButton();
            this.btnReset = new Krypton.Toolkit.KryptonButton();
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
            this.colReceiptNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReceiptStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReceiptDeskName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReceiptGuestQty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StatusDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PaymenttypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPaymentName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPaymentTotal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTipTotal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cashback_brutto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.currency_rate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colZapperPaymentCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CustomerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompanyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CustomerId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CompanyId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colZapperPaymentId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHmsAccountId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hms_selected_posting = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hms_posting_data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ApiStatus_PayDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ApiStatus_VoidDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.printedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.printed_firstLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.integrationtypeEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.externalint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.externalcode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.externalrefundsuccess = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.modifiedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPaymentDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).BeginInit();
            this.gbSearch.Panel.SuspendLayout();
            this.gbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).BeginInit();
            this.pSimpleSearch.SuspendLayout();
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
            this.gbSearch.Panel.Controls.Add(this.pSimpleSearch);
            this.gbSearch.Values.Heading = resources.GetString("gbSearch.Values.Heading");
            //
            // pSimpleSearch
            //
            resources.ApplyResources(this.pSimpleSearch, "pSimpleSearch");
            this.pSimpleSearch.Controls.Add(this.filterDates);
            this.pSimpleSearch.Controls.Add(this.btnSearch);
            this.pSimpleSearch.Controls.Add(this.btnReset);
            this.pSimpleSearch.Name = "pSimpleSearch";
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
            // dgvMain
            //
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToDeleteRows = false;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colReceiptNumber,
            this.colReceiptStatus,
            this.colReceiptDeskName,
            this.colReceiptGuestQty,
            this.StatusDisplay,
            this.PaymenttypeDisplay,
            this.colPaymentName,
            this.colPaymentTotal,
            this.colTipTotal,
            this.cashback_brutto,
            this.currency_rate,
            this.colZapperPaymentCode,
            this.CustomerName,
            this.colCompanyName,
            this.CustomerId,
            this.CompanyId,
            this.colZapperPaymentId,
            this.colHmsAccountId,
            this.hms_selected_posting,
            this.hms_posting_data,
            this.ApiStatus_PayDisplay,
            this.ApiStatus_VoidDisplay,
            this.printedLocal,
            this.printed_firstLocal,
            this.descr,
            this.integrationtypeEnum,
            this.externalint,
            this.externalcode,
            this.externalrefundsuccess,
            this.modifiedLocal,
            this.colPaymentDate,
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
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.RPayments);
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
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // colReceiptNumber
            // 
            this.colReceiptNumber.DataPropertyName = "ReceiptNumber";
            resources.ApplyResources(this.colReceiptNumber, "colReceiptNumber");
            this.colReceiptNumber.Name = "colReceiptNumber";
            this.colReceiptNumber.ReadOnly = true;
            // 
            // colReceiptStatus
            // 
            this.colReceiptStatus.DataPropertyName = "ReceiptStatusDisplay";
            resources.ApplyResources(this.colReceiptStatus, "colReceiptStatus");
            this.colReceiptStatus.Name = "colReceiptStatus";
            this.colReceiptStatus.ReadOnly = true;
            // 
            // colReceiptDeskName
            // 
            this.colReceiptDeskName.DataPropertyName = "ReceiptTabTagTableNrInfo";
            resources.ApplyResources(this.colReceiptDeskName, "colReceiptDeskName");
            this.colReceiptDeskName.Name = "colReceiptDeskName";
            this.colReceiptDeskName.ReadOnly = true;
            // 
            // colReceiptGuestQty
            // 
            this.colReceiptGuestQty.DataPropertyName = "ReceiptGuestQty";
            resources.ApplyResources(this.colReceiptGuestQty, "colReceiptGuestQty");
            this.colReceiptGuestQty.Name = "colReceiptGuestQty";
            this.colReceiptGuestQty.ReadOnly = true;
            // 
            // StatusDisplay
            // 
            this.StatusDisplay.DataPropertyName = "StatusDisplay";
            resources.ApplyResources(this.StatusDisplay, "StatusDisplay");
            this.StatusDisplay.Name = "StatusDisplay";
            this.StatusDisplay.ReadOnly = true;
            // 
            // PaymenttypeDisplay
            // 
            this.PaymenttypeDisplay.DataPropertyName = "PaymentTypeDisplay";
            resources.ApplyResources(this.PaymenttypeDisplay, "PaymenttypeDisplay");
            this.PaymenttypeDisplay.Name = "PaymenttypeDisplay";
            this.PaymenttypeDisplay.ReadOnly = true;
            // 
            // colPaymentName
            // 
            this.colPaymentName.DataPropertyName = "PaymentName_BPDisplay";
            resources.ApplyResources(this.colPaymentName, "colPaymentName");
            this.colPaymentName.Name = "colPaymentName";
            this.colPaymentName.ReadOnly = true;
            // 
            // colPaymentTotal
            // 
            this.colPaymentTotal.DataPropertyName = "total_brutto";
            dataGridViewCellStyle1.Format = "N2";
            this.colPaymentTotal.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.colPaymentTotal, "colPaymentTotal");
            this.colPaymentTotal.Name = "colPaymentTotal";
            this.colPaymentTotal.ReadOnly = true;
            // 
            // colTipTotal
            // 
            this.colTipTotal.DataPropertyName = "tip_brutto";
            dataGridViewCellStyle2.Format = "N2";
            this.colTipTotal.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.colTipTotal, "colTipTotal");
            this.colTipTotal.Name = "colTipTotal";
            this.colTipTotal.ReadOnly = true;
            // 
            // cashback_brutto
            // 
            this.cashback_brutto.DataPropertyName = "cashback_brutto";
            dataGridViewCellStyle3.Format = "N2";
            this.cashback_brutto.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.cashback_brutto, "cashback_brutto");
            this.cashback_brutto.Name = "cashback_brutto";
            this.cashback_brutto.ReadOnly = true;
            // 
            // currency_rate
            // 
            this.currency_rate.DataPropertyName = "currency_rate";
            dataGridViewCellStyle4.Format = "0.########";
            this.currency_rate.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.currency_rate, "currency_rate");
            this.currency_rate.Name = "currency_rate";
            this.currency_rate.ReadOnly = true;
            // 
            // colZapperPaymentCode
            // 
            this.colZapperPaymentCode.DataPropertyName = "ZapperPaymentCode";
            resources.ApplyResources(this.colZapperPaymentCode, "colZapperPaymentCode");
            this.colZapperPaymentCode.Name = "colZapperPaymentCode";
            this.colZapperPaymentCode.ReadOnly = true;
            // 
            // CustomerName
            // 
            this.CustomerName.DataPropertyName = "CustomerName";
            resources.ApplyResources(this.CustomerName, "CustomerName");
            this.CustomerName.Name = "CustomerName";
            this.CustomerName.ReadOnly = true;
            // 
            // colCompanyName
            // 
            this.colCompanyName.DataPropertyName = "CompanyName";
            resources.ApplyResources(this.colCompanyName, "colCompanyName");
            this.colCompanyName.Name = "colCompanyName";
            this.colCompanyName.ReadOnly = true;
            // 
            // CustomerId
            // 
            this.CustomerId.DataPropertyName = "CustomerId";
            resources.ApplyResources(this.CustomerId, "CustomerId");
            this.CustomerId.Name = "CustomerId";
            this.CustomerId.ReadOnly = true;
            // 
            // CompanyId
            // 
            this.CompanyId.DataPropertyName = "CompanyId";
            resources.ApplyResources(this.CompanyId, "CompanyId");
            this.CompanyId.Name = "CompanyId";
            this.CompanyId.ReadOnly = true;
            // 
            // colZapperPaymentId
            // 
            this.colZapperPaymentId.DataPropertyName = "ZapperPaymentId";
            resources.ApplyResources(this.colZapperPaymentId, "colZapperPaymentId");
            this.colZapperPaymentId.Name = "colZapperPaymentId";
            this.colZapperPaymentId.ReadOnly = true;
            // 
            // colHmsAccountId
            // 
            this.colHmsAccountId.DataPropertyName = "hms_account_id";
            resources.ApplyResources(this.colHmsAccountId, "colHmsAccountId");
            this.colHmsAccountId.Name = "colHmsAccountId";
            this.colHmsAccountId.ReadOnly = true;
            // 
            // hms_selected_posting
            // 
            this.hms_selected_posting.DataPropertyName = "hms_selected_posting";
            resources.ApplyResources(this.hms_selected_posting, "hms_selected_posting");
            this.hms_selected_posting.Name = "hms_selected_posting";
            this.hms_selected_posting.ReadOnly = true;
            // 
            // hms_posting_data
            // 
            this.hms_posting_data.DataPropertyName = "hms_posting_data";
            resources.ApplyResources(this.hms_posting_data, "hms_posting_data");
            this.hms_posting_data.Name = "hms_posting_data";
            this.hms_posting_data.ReadOnly = true;
            // 
            // ApiStatus_PayDisplay
            // 
            this.ApiStatus_PayDisplay.DataPropertyName = "ApiStatus_PayDisplay";
            resources.ApplyResources(this.ApiStatus_PayDisplay, "ApiStatus_PayDisplay");
            this.ApiStatus_PayDisplay.Name = "ApiStatus_PayDisplay";
            this.ApiStatus_PayDisplay.ReadOnly = true;
            // 
            // ApiStatus_VoidDisplay
            // 
            this.ApiStatus_VoidDisplay.DataPropertyName = "ApiStatus_VoidDisplay";
            resources.ApplyResources(this.ApiStatus_VoidDisplay, "ApiStatus_VoidDisplay");
            this.ApiStatus_VoidDisplay.Name = "ApiStatus_VoidDisplay";
            this.ApiStatus_VoidDisplay.ReadOnly = true;
            // 
            // printedLocal
            // 
            this.printedLocal.DataPropertyName = "printedLocal";
            dataGridViewCellStyle5.Format = "G";
            this.printedLocal.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.printedLocal, "printedLocal");
            this.printedLocal.Name = "printedLocal";
            this.printedLocal.ReadOnly = true;
            // 
            // printed_firstLocal
            // 
            this.printed_firstLocal.DataPropertyName = "printed_firstLocal";
            dataGridViewCellStyle6.Format = "G";
            this.printed_firstLocal.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.printed_firstLocal, "printed_firstLocal");
            this.printed_firstLocal.Name = "printed_firstLocal";
            this.printed_firstLocal.ReadOnly = true;
            // 
            // descr
            // 
            this.descr.DataPropertyName = "descr";
            resources.ApplyResources(this.descr, "descr");
            this.descr.Name = "descr";
            this.descr.ReadOnly = true;
            // 
            // integrationtypeEnum
            // 
            this.integrationtypeEnum.DataPropertyName = "integrationtypeEnum";
            resources.ApplyResources(this.integrationtypeEnum, "integrationtypeEnum");
            this.integrationtypeEnum.Name = "integrationtypeEnum";
            this.integrationtypeEnum.ReadOnly = true;
            // 
            // externalint
            // 
            this.externalint.DataPropertyName = "externalint";
            resources.ApplyResources(this.externalint, "externalint");
            this.externalint.Name = "externalint";
            this.externalint.ReadOnly = true;
            // 
            // externalcode
            // 
            this.externalcode.DataPropertyName = "externalcode";
            resources.ApplyResources(this.externalcode, "externalcode");
            this.externalcode.Name = "externalcode";
            this.externalcode.ReadOnly = true;
            // 
            // externalrefundsuccess
            // 
            this.externalrefundsuccess.DataPropertyName = "externalrefundsuccess";
            resources.ApplyResources(this.externalrefundsuccess, "externalrefundsuccess");
            this.externalrefundsuccess.Name = "externalrefundsuccess";
            this.externalrefundsuccess.ReadOnly = true;
            // 
            // modifiedLocal
            // 
            this.modifiedLocal.DataPropertyName = "modifiedLocal";
            dataGridViewCellStyle7.Format = "G";
            this.modifiedLocal.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.modifiedLocal, "modifiedLocal");
            this.modifiedLocal.Name = "modifiedLocal";
            this.modifiedLocal.ReadOnly = true;
            // 
            // colPaymentDate
            // 
            this.colPaymentDate.DataPropertyName = "createdLocal";
            dataGridViewCellStyle8.Format = "G";
            this.colPaymentDate.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.colPaymentDate, "colPaymentDate");
            this.colPaymentDate.Name = "colPaymentDate";
            this.colPaymentDate.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            //
            // RPaymentsUC
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "RPaymentsUC";
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).EndInit();
            this.gbSearch.Panel.ResumeLayout(false);
            this.gbSearch.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).EndInit();
            this.gbSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).EndInit();
            this.pSimpleSearch.ResumeLayout(false);
            this.pSimpleSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
