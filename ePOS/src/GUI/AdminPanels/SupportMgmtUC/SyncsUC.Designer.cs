namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    partial class SyncsUC
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource bsMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Krypton.Toolkit.KryptonButton btnShowDetails;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn roottypeDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn exstatusDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn tablename;
        private System.Windows.Forms.DataGridViewTextBoxColumn entityid;
        private System.Windows.Forms.DataGridViewTextBoxColumn descr;
        private System.Windows.Forms.DataGridViewTextBoxColumn FromSiteName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ToSiteName;
        private System.Windows.Forms.DataGridViewTextBoxColumn appver;
        private System.Windows.Forms.DataGridViewTextBoxColumn node_uuid;
        private System.Windows.Forms.DataGridViewTextBoxColumn ParentId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ChildSyncsCount;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsParent;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsChild;
        private System.Windows.Forms.DataGridViewTextBoxColumn modified;
        private System.Windows.Forms.DataGridViewTextBoxColumn created;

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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncsUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnShowDetails = new Krypton.Toolkit.KryptonButton();
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.roottypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.exstatusDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tablename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.entityid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FromSiteName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ToSiteName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.appver = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.node_uuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParentId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ChildSyncsCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsParent = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IsChild = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.modified = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.created = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bsMain
            // 
            this.bsMain.DataSource = typeof(global::StandardDataDb.Entities.Syncs);
            this.bsMain.CurrentChanged += new System.EventHandler(this.bsMain_CurrentChanged);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.dgvMain);
            this.kryptonPanel1.Controls.Add(this.panelButtons);
            this.kryptonPanel1.Controls.Add(this.pNavigation);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToOrderColumns = true;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.roottypeDisplay,
            this.statusDisplay,
            this.exstatusDisplay,
            this.typeDisplay,
            this.tablename,
            this.entityid,
            this.descr,
            this.FromSiteName,
            this.ToSiteName,
            this.appver,
            this.node_uuid,
            this.ParentId,
            this.ChildSyncsCount,
            this.IsParent,
            this.IsChild,
            this.modified,
            this.created});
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
            this.tableLayoutPanel1.Controls.Add(this.btnShowDetails, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnShowDetails
            // 
            resources.ApplyResources(this.btnShowDetails, "btnShowDetails");
            this.btnShowDetails.Name = "btnShowDetails";
            this.btnShowDetails.StateCommon.Content.Image.ImageH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowDetails.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnShowDetails.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowDetails.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnShowDetails.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnShowDetails.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnShowDetails.Values.ExtraText = resources.GetString("btnShowDetails.Values.ExtraText");
            this.btnShowDetails.Values.Text = resources.GetString("btnShowDetails.Values.Text");
            this.btnShowDetails.Click += new System.EventHandler(this.btnShowDetails_Click);
            // 
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            this.pNavigation.RefreshButtonVisible = true;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "idx";
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // roottypeDisplay
            // 
            this.roottypeDisplay.DataPropertyName = "roottypeDisplay";
            resources.ApplyResources(this.roottypeDisplay, "roottypeDisplay");
            this.roottypeDisplay.Name = "roottypeDisplay";
            this.roottypeDisplay.ReadOnly = true;
            // 
            // statusDisplay
            // 
            this.statusDisplay.DataPropertyName = "statusDisplay";
            resources.ApplyResources(this.statusDisplay, "statusDisplay");
            this.statusDisplay.Name = "statusDisplay";
            this.statusDisplay.ReadOnly = true;
            // 
            // exstatusDisplay
            // 
            this.exstatusDisplay.DataPropertyName = "exstatusDisplay";
            resources.ApplyResources(this.exstatusDisplay, "exstatusDisplay");
            this.exstatusDisplay.Name = "exstatusDisplay";
            this.exstatusDisplay.ReadOnly = true;
            // 
            // typeDisplay
            // 
            this.typeDisplay.DataPropertyName = "typeDisplay";
            resources.ApplyResources(this.typeDisplay, "typeDisplay");
            this.typeDisplay.Name = "typeDisplay";
            this.typeDisplay.ReadOnly = true;
            // 
            // tablename
            // 
            this.tablename.DataPropertyName = "tablename";
            resources.ApplyResources(this.tablename, "tablename");
            this.tablename.Name = "tablename";
            this.tablename.ReadOnly = true;
            // 
            // entityid
            // 
            this.entityid.DataPropertyName = "entityid";
            resources.ApplyResources(this.entityid, "entityid");
            this.entityid.Name = "entityid";
            this.entityid.ReadOnly = true;
            // 
            // descr
            // 
            this.descr.DataPropertyName = "descr";
            resources.ApplyResources(this.descr, "descr");
            this.descr.Name = "descr";
            this.descr.ReadOnly = true;
            // 
            // FromSiteName
            // 
            this.FromSiteName.DataPropertyName = "FromSiteName";
            resources.ApplyResources(this.FromSiteName, "FromSiteName");
            this.FromSiteName.Name = "FromSiteName";
            this.FromSiteName.ReadOnly = true;
            // 
            // ToSiteName
            // 
            this.ToSiteName.DataPropertyName = "ToSiteName";
            resources.ApplyResources(this.ToSiteName, "ToSiteName");
            this.ToSiteName.Name = "ToSiteName";
            this.ToSiteName.ReadOnly = true;
            // 
            // appver
            // 
            this.appver.DataPropertyName = "appver";
            resources.ApplyResources(this.appver, "appver");
            this.appver.Name = "appver";
            this.appver.ReadOnly = true;
            // 
            // node_uuid
            // 
            this.node_uuid.DataPropertyName = "node_uuid";
            resources.ApplyResources(this.node_uuid, "node_uuid");
            this.node_uuid.Name = "node_uuid";
            this.node_uuid.ReadOnly = true;
            // 
            // ParentId
            // 
            this.ParentId.DataPropertyName = "ParentId";
            resources.ApplyResources(this.ParentId, "ParentId");
            this.ParentId.Name = "ParentId";
            this.ParentId.ReadOnly = true;
            // 
            // ChildSyncsCount
            // 
            this.ChildSyncsCount.DataPropertyName = "ChildsQty";
            resources.ApplyResources(this.ChildSyncsCount, "ChildSyncsCount");
            this.ChildSyncsCount.Name = "ChildSyncsCount";
            this.ChildSyncsCount.ReadOnly = true;
            // 
            // IsParent
            // 
            this.IsParent.DataPropertyName = "IsParent";
            resources.ApplyResources(this.IsParent, "IsParent");
            this.IsParent.Name = "IsParent";
            this.IsParent.ReadOnly = true;
            this.IsParent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // IsChild
            // 
            this.IsChild.DataPropertyName = "IsChild";
            resources.ApplyResources(this.IsChild, "IsChild");
            this.IsChild.Name = "IsChild";
            this.IsChild.ReadOnly = true;
            this.IsChild.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // modified
            // 
            this.modified.DataPropertyName = "modifiedLocal";
            dataGridViewCellStyle1.Format = "G";
            this.modified.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.modified, "modified");
            this.modified.Name = "modified";
            this.modified.ReadOnly = true;
            // 
            // created
            // 
            this.created.DataPropertyName = "createdLocal";
            dataGridViewCellStyle2.Format = "G";
            this.created.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.created, "created");
            this.created.Name = "created";
            this.created.ReadOnly = true;
            // 
            // SyncsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "SyncsUC";
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
