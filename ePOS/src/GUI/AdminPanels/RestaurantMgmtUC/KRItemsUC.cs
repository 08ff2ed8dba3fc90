/*
 * Shows the items of one kitchen ticket in a read-only grid, with an up/down navigation bar and a
 * context menu for selecting, exporting and configuring columns. The overrides pass the
 * designer-built controls to the base class. Activate calls Reload, which calls the base template.
 * TemplateReloadMainlist supplies the query that lists KRItems for searchKTicket. Set
 * searchKTicket before Activate or Reload, because the query reads it each time the list is
 * reloaded.
 */
using GUIs.Common.Admin;
using GUIs.Raw;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    internal class KRItemsUC : VSKRItemsUC
    {
        /// <summary>
        /// Read when the list query runs, not when it is assigned. Changing it has no effect until
        /// the next Reload.
        /// </summary>
        public KTickets searchKTicket;
        private IContainer components;
        private BindingSource bsMain;
        private UpDownNavigation pNavigation;
        private FastKryptonDataGridView dgvMain;
        private KryptonPanel kryptonPanel1;
        private DataGridViewTextBoxColumn typeDisplayDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn statusDisplayDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn RItemName;
        private DataGridViewTextBoxColumn RItemKitchenName;
        private DataGridViewTextBoxColumn RItemReceiptNumber;
        private DataGridViewTextBoxColumn RItemArticleDevGroupNames;
        private DataGridViewTextBoxColumn cookedLocal;
        private DataGridViewTextBoxColumn CookedCrNr;
        private DataGridViewTextBoxColumn CookingUserName;
        private DataGridViewTextBoxColumn CookingExeUserName;
        private DataGridViewTextBoxColumn preparedLocal;
        private DataGridViewTextBoxColumn PreparedCrNr;
        private DataGridViewTextBoxColumn PreparedUserName;
        private DataGridViewTextBoxColumn PreparedExeUserName;
        private DataGridViewTextBoxColumn recalledLocal;
        private DataGridViewTextBoxColumn RecalledCrNr;
        private DataGridViewTextBoxColumn RecalledSentUserName;
        private DataGridViewTextBoxColumn RecalledSentExeUserName;
        private DataGridViewTextBoxColumn recalledcookingLocal;
        private DataGridViewTextBoxColumn RecalledCookingCrNr;
        private DataGridViewTextBoxColumn RecalledCookingUserName;
        private DataGridViewTextBoxColumn RecalledCookingExeUserName;
        private DataGridViewTextBoxColumn RItemDeleteCodeName;
        private DataGridViewTextBoxColumn id;
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem itemSelectAll;
        private ToolStripMenuItem itemUnselectAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem itemExport;
        private ToolStripMenuItem itemConfigColumns;

        public KRItemsUC()
        {
            InitializeComponent();
            // These are set after InitializeComponent, so the resource values applied to $this do
            // not overwrite the title or the docking.
            this.Text = "Ticket Items History";
            this.Dock = DockStyle.Fill;
        }

        #region Overrides
        /// <summary>
        /// This and the following overrides give the base class this control's own grid, binding
        /// source, navigation bar and menu items, so its shared list handling works on these
        /// instances.
        /// </summary>
        public override FastKryptonDataGridView Dgv
        {
            get { return dgvMain; }
        }

        public override BindingSource Bs
        {
            get { return bsMain; }
        }

        public override UpDownNavigation NavigationUpDown
        {
            get { return pNavigation; }
        }

        public override ContextMenuStrip CmsMenu
        {
            get { return cmsMain; }
        }

        public override ToolStripMenuItem CmsMenuItem_SelectAll
        {
            get { return itemSelectAll; }
        }

        public override ToolStripMenuItem CmsMenuItem_SelectNone
        {
            get { return itemUnselectAll; }
        }

        public override ToolStripMenuItem CmsMenuItem_ConfigColumns
        {
            get { return itemConfigColumns; }
        }

        public override ToolStripMenuItem CmsMenuItem_Export
        {
            get { return itemExport; }
        }

        public override string SecProfileAppSettsName
        {
            get { return "secpro_bo_floordesigner"; }
        }

        /// <summary>
        /// Matches the designer setup, where the grid and every column are read-only.
        /// </summary>
        public override bool FrozenDgvReadonly
        {
            get { return true; }
        }

        /// <summary>
        /// Any exception from the reload is traced and turned into false, so a caller learns of a
        /// failed load only from the return value.
        /// </summary>
        public override bool Activate()
        {
            try
            {
                Reload();
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KRItemsUC), false, false);
                return false;
            }
        }

        public override bool Reload()
        {
            // Delegates to the base template and always passes true.
            return TemplateBeginReloadEnd(true);
        }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // The query is wrapped in a delegate, so the base routine runs it, and it reads
            // searchKTicket only at that point. No row-count delegate or fixed data source is
            // given. The method returns true whatever the reload produces.
            TaskRunTemplateReloadMainlist(forceReload, new Func<IList<KRItems>>(() =>
            {
                return KRItems.ListByKTicket(null, searchKTicket, new string[] { "*" });
            }), null, null);
            return true;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here. The base class disposes the child
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is false, so the grid shows only the listed columns, each bound to a
        /// KRItems property by DataPropertyName. Three time columns use the general date/time
        /// format "G". The recalledcookingLocal column has no style and keeps the default
        /// formatting.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(KRItemsUC));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.bsMain = new BindingSource(this.components);
            this.pNavigation = new UpDownNavigation();
            this.dgvMain = new FastKryptonDataGridView();
            this.kryptonPanel1 = new KryptonPanel();
            this.cmsMain = new ContextMenuStrip(this.components);
            this.itemSelectAll = new ToolStripMenuItem();
            this.itemUnselectAll = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.itemExport = new ToolStripMenuItem();
            this.itemConfigColumns = new ToolStripMenuItem();
            this.typeDisplayDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.statusDisplayDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.RItemName = new DataGridViewTextBoxColumn();
            this.RItemKitchenName = new DataGridViewTextBoxColumn();
            this.RItemReceiptNumber = new DataGridViewTextBoxColumn();
            this.RItemArticleDevGroupNames = new DataGridViewTextBoxColumn();
            this.cookedLocal = new DataGridViewTextBoxColumn();
            this.CookedCrNr = new DataGridViewTextBoxColumn();
            this.CookingUserName = new DataGridViewTextBoxColumn();
            this.CookingExeUserName = new DataGridViewTextBoxColumn();
            this.preparedLocal = new DataGridViewTextBoxColumn();
            this.PreparedCrNr = new DataGridViewTextBoxColumn();
            this.PreparedUserName = new DataGridViewTextBoxColumn();
            this.PreparedExeUserName = new DataGridViewTextBoxColumn();
            this.recalledLocal = new DataGridViewTextBoxColumn();
            this.RecalledCrNr = new DataGridViewTextBoxColumn();
            this.RecalledSentUserName = new DataGridViewTextBoxColumn();
            this.RecalledSentExeUserName = new DataGridViewTextBoxColumn();
            this.recalledcookingLocal = new DataGridViewTextBoxColumn();
            this.RecalledCookingCrNr = new DataGridViewTextBoxColumn();
            this.RecalledCookingUserName = new DataGridViewTextBoxColumn();
            this.RecalledCookingExeUserName = new DataGridViewTextBoxColumn();
            this.RItemDeleteCodeName = new DataGridViewTextBoxColumn();
            this.id = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.bsMain)).BeginInit();
            ((ISupportInitialize)(this.dgvMain)).BeginInit();
            ((ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.cmsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // bsMain
            // 
            this.bsMain.DataSource = typeof(KRItems);
            // 
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            this.pNavigation.RefreshButtonVisible = true;
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToDeleteRows = false;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.Columns.AddRange(new DataGridViewColumn[] {
            this.typeDisplayDataGridViewTextBoxColumn,
            this.statusDisplayDataGridViewTextBoxColumn,
            this.RItemName,
            this.RItemKitchenName,
            this.RItemReceiptNumber,
            this.RItemArticleDevGroupNames,
            this.cookedLocal,
            this.CookedCrNr,
            this.CookingUserName,
            this.CookingExeUserName,
            this.preparedLocal,
            this.PreparedCrNr,
            this.PreparedUserName,
            this.PreparedExeUserName,
            this.recalledLocal,
            this.RecalledCrNr,
            this.RecalledSentUserName,
            this.RecalledSentExeUserName,
            this.recalledcookingLocal,
            this.RecalledCookingCrNr,
            this.RecalledCookingUserName,
            this.RecalledCookingExeUserName,
            this.RItemDeleteCodeName,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.ReadOnly = true;
            this.dgvMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.dgvMain);
            this.kryptonPanel1.Controls.Add(this.pNavigation);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // cmsMain
            // 
            resources.ApplyResources(this.cmsMain, "cmsMain");
            this.cmsMain.Items.AddRange(new ToolStripItem[] {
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
            // typeDisplayDataGridViewTextBoxColumn
            // 
            this.typeDisplayDataGridViewTextBoxColumn.DataPropertyName = "TypeDisplay";
            resources.ApplyResources(this.typeDisplayDataGridViewTextBoxColumn, "typeDisplayDataGridViewTextBoxColumn");
            this.typeDisplayDataGridViewTextBoxColumn.Name = "typeDisplayDataGridViewTextBoxColumn";
            this.typeDisplayDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // statusDisplayDataGridViewTextBoxColumn
            // 
            this.statusDisplayDataGridViewTextBoxColumn.DataPropertyName = "StatusDisplay";
            resources.ApplyResources(this.statusDisplayDataGridViewTextBoxColumn, "statusDisplayDataGridViewTextBoxColumn");
            this.statusDisplayDataGridViewTextBoxColumn.Name = "statusDisplayDataGridViewTextBoxColumn";
            this.statusDisplayDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // RItemName
            // 
            this.RItemName.DataPropertyName = "RItemArticleName";
            resources.ApplyResources(this.RItemName, "RItemName");
            this.RItemName.Name = "RItemName";
            this.RItemName.ReadOnly = true;
            // 
            // RItemKitchenName
            // 
            this.RItemKitchenName.DataPropertyName = "RItemKitchenName";
            resources.ApplyResources(this.RItemKitchenName, "RItemKitchenName");
            this.RItemKitchenName.Name = "RItemKitchenName";
            this.RItemKitchenName.ReadOnly = true;
            // 
            // RItemReceiptNumber
            // 
            this.RItemReceiptNumber.DataPropertyName = "RItemReceiptNumber";
            resources.ApplyResources(this.RItemReceiptNumber, "RItemReceiptNumber");
            this.RItemReceiptNumber.Name = "RItemReceiptNumber";
            this.RItemReceiptNumber.ReadOnly = true;
            // 
            // RItemArticleDevGroupNames
            // 
            this.RItemArticleDevGroupNames.DataPropertyName = "RItemArticleDevGroupNames";
            resources.ApplyResources(this.RItemArticleDevGroupNames, "RItemArticleDevGroupNames");
            this.RItemArticleDevGroupNames.Name = "RItemArticleDevGroupNames";
            this.RItemArticleDevGroupNames.ReadOnly = true;
            // 
            // cookedLocal
            // 
            this.cookedLocal.DataPropertyName = "cookingLocal";
            dataGridViewCellStyle1.Format = "G";
            this.cookedLocal.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.cookedLocal, "cookedLocal");
            this.cookedLocal.Name = "cookedLocal";
            this.cookedLocal.ReadOnly = true;
            // 
            // CookedCrNr
            // 
            this.CookedCrNr.DataPropertyName = "CookingCrNr";
            resources.ApplyResources(this.CookedCrNr, "CookedCrNr");
            this.CookedCrNr.Name = "CookedCrNr";
            this.CookedCrNr.ReadOnly = true;
            // 
            // CookingUserName
            // 
            this.CookingUserName.DataPropertyName = "CookingUserName";
            resources.ApplyResources(this.CookingUserName, "CookingUserName");
            this.CookingUserName.Name = "CookingUserName";
            this.CookingUserName.ReadOnly = true;
            // 
            // CookingExeUserName
            // 
            this.CookingExeUserName.DataPropertyName = "CookingExeUserName";
            resources.ApplyResources(this.CookingExeUserName, "CookingExeUserName");
            this.CookingExeUserName.Name = "CookingExeUserName";
            this.CookingExeUserName.ReadOnly = true;
            // 
            // preparedLocal
            // 
            this.preparedLocal.DataPropertyName = "preparedLocal";
            dataGridViewCellStyle2.Format = "G";
            this.preparedLocal.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.preparedLocal, "preparedLocal");
            this.preparedLocal.Name = "preparedLocal";
            this.preparedLocal.ReadOnly = true;
            // 
            // PreparedCrNr
            // 
            this.PreparedCrNr.DataPropertyName = "PreparedCrNr";
            resources.ApplyResources(this.PreparedCrNr, "PreparedCrNr");
            this.PreparedCrNr.Name = "PreparedCrNr";
            this.PreparedCrNr.ReadOnly = true;
            // 
            // PreparedUserName
            // 
            this.PreparedUserName.DataPropertyName = "PreparedUserName";
            resources.ApplyResources(this.PreparedUserName, "PreparedUserName");
            this.PreparedUserName.Name = "PreparedUserName";
            this.PreparedUserName.ReadOnly = true;
            // 
            // PreparedExeUserName
            // 
            this.PreparedExeUserName.DataPropertyName = "PreparedExeUserName";
            resources.ApplyResources(this.PreparedExeUserName, "PreparedExeUserName");
            this.PreparedExeUserName.Name = "PreparedExeUserName";
            this.PreparedExeUserName.ReadOnly = true;
            // 
            // recalledLocal
            // 
            this.recalledLocal.DataPropertyName = "recalledsentLocal";
            dataGridViewCellStyle3.Format = "G";
            this.recalledLocal.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.recalledLocal, "recalledLocal");
            this.recalledLocal.Name = "recalledLocal";
            this.recalledLocal.ReadOnly = true;
            // 
            // RecalledCrNr
            // 
            this.RecalledCrNr.DataPropertyName = "RecalledSentCrNr";
            resources.ApplyResources(this.RecalledCrNr, "RecalledCrNr");
            this.RecalledCrNr.Name = "RecalledCrNr";
            this.RecalledCrNr.ReadOnly = true;
            // 
            // RecalledSentUserName
            // 
            this.RecalledSentUserName.DataPropertyName = "RecalledSentUserName";
            resources.ApplyResources(this.RecalledSentUserName, "RecalledSentUserName");
            this.RecalledSentUserName.Name = "RecalledSentUserName";
            this.RecalledSentUserName.ReadOnly = true;
            // 
            // RecalledSentExeUserName
            // 
            this.RecalledSentExeUserName.DataPropertyName = "RecalledSentExeUserName";
            resources.ApplyResources(this.RecalledSentExeUserName, "RecalledSentExeUserName");
            this.RecalledSentExeUserName.Name = "RecalledSentExeUserName";
            this.RecalledSentExeUserName.ReadOnly = true;
            // 
            // recalledcookingLocal
            // 
            this.recalledcookingLocal.DataPropertyName = "recalledcookingLocal";
            resources.ApplyResources(this.recalledcookingLocal, "recalledcookingLocal");
            this.recalledcookingLocal.Name = "recalledcookingLocal";
            this.recalledcookingLocal.ReadOnly = true;
            // 
            // RecalledCookingCrNr
            // 
            this.RecalledCookingCrNr.DataPropertyName = "RecalledCookingCrNr";
            resources.ApplyResources(this.RecalledCookingCrNr, "RecalledCookingCrNr");
            this.RecalledCookingCrNr.Name = "RecalledCookingCrNr";
            this.RecalledCookingCrNr.ReadOnly = true;
            // 
            // RecalledCookingUserName
            // 
            this.RecalledCookingUserName.DataPropertyName = "RecalledCookingUserName";
            resources.ApplyResources(this.RecalledCookingUserName, "RecalledCookingUserName");
            this.RecalledCookingUserName.Name = "RecalledCookingUserName";
            this.RecalledCookingUserName.ReadOnly = true;
            // 
            // RecalledCookingExeUserName
            // 
            this.RecalledCookingExeUserName.DataPropertyName = "RecalledCookingExeUserName";
            resources.ApplyResources(this.RecalledCookingExeUserName, "RecalledCookingExeUserName");
            this.RecalledCookingExeUserName.Name = "RecalledCookingExeUserName";
            this.RecalledCookingExeUserName.ReadOnly = true;
            // 
            // RItemDeleteCodeName
            // 
            this.RItemDeleteCodeName.DataPropertyName = "RItemDeleteCodeName";
            resources.ApplyResources(this.RItemDeleteCodeName, "RItemDeleteCodeName");
            this.RItemDeleteCodeName.Name = "RItemDeleteCodeName";
            this.RItemDeleteCodeName.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // KRItemsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "KRItemsUC";
            ((ISupportInitialize)(this.bsMain)).EndInit();
            ((ISupportInitialize)(this.dgvMain)).EndInit();
            ((ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.cmsMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
