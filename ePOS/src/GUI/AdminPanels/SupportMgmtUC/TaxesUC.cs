/*
 * Shows the tax rates in a grid with add, edit and delete buttons, a navigation bar and a context
 * menu, and hands each of these controls to the base class through overridden properties. Rows
 * come from a static list shared by every instance. That list is refilled from Taxes.List only
 * when a reload is forced or the remote cache version no longer matches the recorded one. Activate
 * and Reload differ only in the flag they pass to TemplateBeginReloadEnd. PerformAdd and
 * PerformEdit open a modal TaxForm and return the saved tax, or null when nothing was saved.
 */
using ePOS.GUI.AdminPanels.SupportMgmtUC.VS;
using GUIs;
using GUIs.Common.Admin;
using GUIs.Raw;
using StandardUtilities;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// Tax rate grid panel; the base class drives CRUD, navigation and the context menu through the
    /// overridden control accessors below.
    /// </summary>
    internal class TaxesUC : VSTaxesUC
    {
        private IContainer components;
        /// <summary>
        /// Typed to Taxes in InitializeComponent; the grid and the navigation bar both bind to it,
        /// so they share one current row.
        /// </summary>
        private BindingSource bsMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        internal FastKryptonDataGridView dgvMain;
        private UpDownNavigation pNavigation;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        /// <summary>
        /// Bound to rate with the format 0.###%, which multiplies by 100: a rate of 0.2 shows as
        /// 20% and 0.075 as 7.5%.
        /// </summary>
        private DataGridViewTextBoxColumn displayDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn descr;
        private DataGridViewTextBoxColumn id;
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem itemSelectAll;
        private ToolStripMenuItem itemUnselectAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem itemExport;
        private ToolStripMenuItem itemConfigColumns;

        public TaxesUC()
        {
            InitializeComponent();
            // Set after InitializeComponent, so it wins over any Text applied from the $this
            // resources.
            Text = "Taxes";
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Like the overrides that follow, it only exposes a designer-built control; the base class
        /// reaches the grid, buttons, navigation and menu items through these, so a renamed field
        /// must be changed in its getter too.
        /// </summary>
        public override FastKryptonDataGridView Dgv
        {
            get { return dgvMain; }
        }

        public override BindingSource Bs
        {
            get { return bsMain; }
        }

        public override Panel CrudButtons
        {
            get { return panelButtons; }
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

        public override Control DeleteButton
        {
            get { return btnDelete; }
        }

        public override Control AddButton
        {
            get { return btnNew; }
        }

        public override Control EditButton
        {
            get { return btnEdit; }
        }

        /// <summary>
        /// Key under which the security profile for this panel is looked up in the app settings.
        /// </summary>
        public override string SecProfileAppSettsName
        {
            get { return "secpro_bo_taxes"; }
        }

        /// <summary>
        /// Activation reuses the cache when nothing changed, while Reload always fetches fresh
        /// rows.
        /// </summary>
        public override bool Activate()
        {
            return TemplateBeginReloadEnd(false);
        }

        public override bool Reload()
        {
            return TemplateBeginReloadEnd(true);
        }

        /// <summary>
        /// Reads and writes the static list, so assigning here swaps the list for every TaxesUC at
        /// once.
        /// </summary>
        public override ObservableRangeCollection<Taxes> mainlist
        {
            get { return GlobalMainlist; }
            set { GlobalMainlist = value; }
        }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // Read on every call, even a forced one, because the same value is stored as the
            // cached version after the refill.
            CacheVid vidRemote = BaseEntity<Taxes>.RefreshLastRemoteVid(null);

            // Reloads when forced, when the cache was never filled or belongs to another database,
            // or when the remote version moved; otherwise the cached list is kept.
            if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId(vidRemote) || GlobalMainlistVid.NotEq(vidRemote))
            {
                // ResetRange replaces the contents in place rather than assigning a new
                // collection, so existing bindings to the shared list stay attached.
                mainlist.ResetRange(Taxes.List(null));
                // The version is recorded only after the list loaded; if Taxes.List throws, the
                // stale version stays and the next call tries again.
                GlobalMainlistVid.Update(vidRemote);
            }

            // The base implementation runs whether or not the list was refilled, with the same
            // flag.
            return base.TemplateReloadMainlist(forceReload);
        }

        public override Taxes PerformAdd()
        {
            try
            {
                TaxForm taxForm = new TaxForm(GlobalUserControl.FormMode.NEW, null, this);
                // IsSuccess and Tax are read after the helper disposes the form, so they must stay
                // readable then.
                GUIsHelper.ShowDialogFormMainAndDispose(taxForm, this);

                // A cancelled or failed dialog yields null, which callers treat as no change.
                return taxForm.IsSuccess ? taxForm.Tax : null;
            }
            catch (Exception ex)
            {
                // Any exception from building or showing the form is logged and turned into null,
                // the same result as a cancelled dialog.
                TraceHelper.Ex(ex, typeof(TaxesUC), false, false);
                return null;
            }
        }

        public override Taxes PerformEdit(Taxes ent)
        {
            try
            {
                // Same flow as PerformAdd, but the form opens in EDIT mode on the given entity.
                TaxForm taxForm = new TaxForm(GlobalUserControl.FormMode.EDIT, ent, this);
                GUIsHelper.ShowDialogFormMainAndDispose(taxForm, this);

                return taxForm.IsSuccess ? taxForm.Tax : null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(TaxesUC), false, false);
                return null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns bsMain and cmsMain, since both were created with it; child controls
            // are disposed by the base Control.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is off, so only the three declared columns appear; each BeginInit
        /// and SuspendLayout at the top is paired with an EndInit or ResumeLayout at the bottom,
        /// and new controls must be set up between them.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();

            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TaxesUC));

            bsMain = new BindingSource(components);
            kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            dgvMain = new FastKryptonDataGridView();
            pNavigation = new UpDownNavigation();
            panelButtons = new Krypton.Toolkit.KryptonPanel();
            btnNew = new Krypton.Toolkit.KryptonButton();
            btnEdit = new Krypton.Toolkit.KryptonButton();
            btnDelete = new Krypton.Toolkit.KryptonButton();
            cmsMain = new ContextMenuStrip(components);
            itemSelectAll = new ToolStripMenuItem();
            itemUnselectAll = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            itemExport = new ToolStripMenuItem();
            itemConfigColumns = new ToolStripMenuItem();
            displayDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            descr = new DataGridViewTextBoxColumn();
            id = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)bsMain).BeginInit();
            ((ISupportInitialize)kryptonPanel1).BeginInit();
            kryptonPanel1.SuspendLayout();
            ((ISupportInitialize)dgvMain).BeginInit();
            ((ISupportInitialize)panelButtons).BeginInit();
            panelButtons.SuspendLayout();
            cmsMain.SuspendLayout();
            SuspendLayout();

            bsMain.DataSource = typeof(Taxes);

            kryptonPanel1.Controls.Add(dgvMain);
            kryptonPanel1.Controls.Add(pNavigation);
            kryptonPanel1.Controls.Add(panelButtons);
            resources.ApplyResources(kryptonPanel1, "kryptonPanel1");
            kryptonPanel1.Name = "kryptonPanel1";

            dgvMain.AllowUserToAddRows = false;
            dgvMain.AllowUserToOrderColumns = true;
            dgvMain.AutoGenerateColumns = false;
            dgvMain.Columns.AddRange(new DataGridViewColumn[] { displayDataGridViewTextBoxColumn, descr, id });
            dgvMain.ContextMenuStrip = cmsMain;
            dgvMain.DataSource = bsMain;
            resources.ApplyResources(dgvMain, "dgvMain");
            dgvMain.EnableSelectionColumn = false;
            dgvMain.Name = "dgvMain";
            dgvMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            pNavigation.BindingSource = bsMain;
            resources.ApplyResources(pNavigation, "pNavigation");
            pNavigation.Name = "pNavigation";
            pNavigation.RefreshButtonVisible = true;

            panelButtons.Controls.Add(btnNew);
            panelButtons.Controls.Add(btnEdit);
            panelButtons.Controls.Add(btnDelete);
            resources.ApplyResources(panelButtons, "panelButtons");
            panelButtons.Name = "panelButtons";

            resources.ApplyResources(btnNew, "btnNew");
            btnNew.Name = "btnNew";
            btnNew.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            btnNew.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            btnNew.Values.Text = resources.GetString("btnNew.Values.Text");

            resources.ApplyResources(btnEdit, "btnEdit");
            btnEdit.Name = "btnEdit";
            btnEdit.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");

            resources.ApplyResources(btnDelete, "btnDelete");
            btnDelete.Name = "btnDelete";
            btnDelete.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnDelete.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");

            resources.ApplyResources(cmsMain, "cmsMain");
            cmsMain.Items.AddRange(new ToolStripItem[] { itemSelectAll, itemUnselectAll, toolStripSeparator2, itemExport, itemConfigColumns });
            cmsMain.Name = "cmsArticles";
            cmsMain.ShowImageMargin = false;

            itemSelectAll.Name = "itemSelectAll";
            resources.ApplyResources(itemSelectAll, "itemSelectAll");

            itemUnselectAll.Name = "itemUnselectAll";
            resources.ApplyResources(itemUnselectAll, "itemUnselectAll");

            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");

            itemExport.Name = "itemExport";
            resources.ApplyResources(itemExport, "itemExport");

            itemConfigColumns.Name = "itemConfigColumns";
            resources.ApplyResources(itemConfigColumns, "itemConfigColumns");

            displayDataGridViewTextBoxColumn.DataPropertyName = "rate";
            dataGridViewCellStyle.Format = "0.###%";
            displayDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle;
            resources.ApplyResources(displayDataGridViewTextBoxColumn, "displayDataGridViewTextBoxColumn");
            displayDataGridViewTextBoxColumn.Name = "displayDataGridViewTextBoxColumn";
            displayDataGridViewTextBoxColumn.ReadOnly = true;

            descr.DataPropertyName = "descr";
            resources.ApplyResources(descr, "descr");
            descr.Name = "descr";

            id.DataPropertyName = "id";
            resources.ApplyResources(id, "id");
            id.Name = "id";
            id.ReadOnly = true;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(kryptonPanel1);
            Name = "TaxesUC";

            ((ISupportInitialize)bsMain).EndInit();
            ((ISupportInitialize)kryptonPanel1).EndInit();
            kryptonPanel1.ResumeLayout(false);
            ((ISupportInitialize)dgvMain).EndInit();
            ((ISupportInitialize)panelButtons).EndInit();
            panelButtons.ResumeLayout(false);
            cmsMain.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Static, so every TaxesUC instance shares one cached list; a reload in one panel is
        /// visible in all, and the data survives closing the panel.
        /// </summary>
        private static ObservableRangeCollection<Taxes> GlobalMainlist = new ObservableRangeCollection<Taxes>();
        /// <summary>
        /// Starts with a sentinel version and an empty Guid so the first reload always finds it
        /// uninitialised and loads from the database.
        /// </summary>
        private static CacheVid GlobalMainlistVid = new CacheVid(-65535, Guid.Empty);
    }
}
