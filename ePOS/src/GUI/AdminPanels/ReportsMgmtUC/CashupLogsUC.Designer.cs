namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    partial class CashupLogsUC
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CashupLogsUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.typeNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalbruttoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.createdLocalDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.createsessionUserNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CashupDrawerPOSDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToDeleteRows = false;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.typeNameDataGridViewTextBoxColumn,
            this.totalbruttoDataGridViewTextBoxColumn,
            this.createdLocalDataGridViewTextBoxColumn,
            this.createsessionUserNameDataGridViewTextBoxColumn,
            this.comment,
            this.CashupDrawerPOSDisplay,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.MultiSelect = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.ReadOnly = true;
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // cmsMain
            // 
            resources.ApplyResources(this.cmsMain, "cmsMain");
            this.cmsMain.ImageScalingSize = new System.Drawing.Size(20, 20);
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
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.CashupLogs);
            // 
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            this.pNavigation.RefreshButtonVisible = true;
            // 
            // typeNameDataGridViewTextBoxColumn
            // 
            this.typeNameDataGridViewTextBoxColumn.DataPropertyName = "TypeName";
            resources.ApplyResources(this.typeNameDataGridViewTextBoxColumn, "typeNameDataGridViewTextBoxColumn");
            this.typeNameDataGridViewTextBoxColumn.Name = "typeNameDataGridViewTextBoxColumn";
            this.typeNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // totalbruttoDataGridViewTextBoxColumn
            // 
            this.totalbruttoDataGridViewTextBoxColumn.DataPropertyName = "total_brutto";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.Format = "N2";
            this.totalbruttoDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.totalbruttoDataGridViewTextBoxColumn, "totalbruttoDataGridViewTextBoxColumn");
            this.totalbruttoDataGridViewTextBoxColumn.Name = "totalbruttoDataGridViewTextBoxColumn";
            this.totalbruttoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // createdLocalDataGridViewTextBoxColumn
            // 
            this.createdLocalDataGridViewTextBoxColumn.DataPropertyName = "createdLocal";
            resources.ApplyResources(this.createdLocalDataGridViewTextBoxColumn, "createdLocalDataGridViewTextBoxColumn");
            this.createdLocalDataGridViewTextBoxColumn.Name = "createdLocalDataGridViewTextBoxColumn";
            this.createdLocalDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // createsessionUserNameDataGridViewTextBoxColumn
            // 
            this.createsessionUserNameDataGridViewTextBoxColumn.DataPropertyName = "CreateSessionUserName";
            resources.ApplyResources(this.createsessionUserNameDataGridViewTextBoxColumn, "createsessionUserNameDataGridViewTextBoxColumn");
            this.createsessionUserNameDataGridViewTextBoxColumn.Name = "createsessionUserNameDataGridViewTextBoxColumn";
            this.createsessionUserNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // comment
            // 
            this.comment.DataPropertyName = "comment";
            resources.ApplyResources(this.comment, "comment");
            this.comment.Name = "comment";
            this.comment.ReadOnly = true;
            // 
            // CashupDrawerPOSDisplay
            // 
            this.CashupDrawerPOSDisplay.DataPropertyName = "CashupDrawerPOSDisplay";
            resources.ApplyResources(this.CashupDrawerPOSDisplay, "CashupDrawerPOSDisplay");
            this.CashupDrawerPOSDisplay.Name = "CashupDrawerPOSDisplay";
            this.CashupDrawerPOSDisplay.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // CashupLogsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvMain);
            this.Controls.Add(this.pNavigation);
            this.Name = "CashupLogsUC";
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        private System.Windows.Forms.BindingSource bsMain;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalbruttoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn createdLocalDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn createsessionUserNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn comment;
        private System.Windows.Forms.DataGridViewTextBoxColumn CashupDrawerPOSDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
    }
}
