/*
 * Shows the gratuity records in a grid as an admin panel and hands its grid, binding source,
 * buttons and context-menu items to the VSGratuitiesUC base through overridden properties.
 * Activate and Reload both run the base TemplateBeginReloadEnd, differing only in the force flag
 * passed. TemplateReloadMainlist refreshes the Gratuities cache before deferring to the base, and
 * mainlist exposes that cached collection. Adding and editing open a GratuityForm as a dialog and
 * return the saved entity, or null when the dialog does not succeed or throws.
 */
using GUIs;
using ePOS.GUI.AdminPanels.SystemMgmtUC.VS;
using GUIs.Common.Admin;
using GUIs.Raw;
using NHibernate.Linq;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using StandardPure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    internal class GratuitiesUC : VSGratuitiesUC
    {
        #region Components

        private IContainer components;
        private BindingSource bsMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        internal FastKryptonDataGridView dgvMain;
        private UpDownNavigation pNavigation;
        private Krypton.Toolkit.KryptonButton btnDown;
        private Krypton.Toolkit.KryptonButton btnUp;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn typeDisplayDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn valueDisplayDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn minValueDisplayDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn maxValueDisplayDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn secProfileNameDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn isactiveDataGridViewCheckBoxColumn;
        private DataGridViewTextBoxColumn id;
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem itemSelectAll;
        private ToolStripMenuItem itemUnselectAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem itemExport;
        private ToolStripMenuItem itemConfigColumns;
        #endregion

        #region Constructor

        public GratuitiesUC()
        {
            InitializeComponent();
            Text = "Gratuities";
            Dock = DockStyle.Fill;
        }

        #endregion

        #region Properties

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

        public override Control MoveUpButton
        {
            get { return btnUp; }
        }

        public override Control MoveDownButton
        {
            get { return btnDown; }
        }

        public override string SecProfileAppSettsName
        {
            get { return "secpro_bo_gratuity"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Passes false, so the reload is not forced; Reload below is the forced variant.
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
        /// Returns the cached collection on Gratuities, the same one TemplateReloadMainlist
        /// refreshes, rather than a list owned by this control.
        /// </summary>
        public override ObservableRangeCollection<Gratuities> mainlist
        {
            get { return Gratuities.CachedList; }
        }

        /// <summary>
        /// The cache is reloaded before the base call so the base sees the refreshed list. With
        /// forceReload true the second argument is null; with false it is the value from
        /// RefreshLastRemoteVid. Both pass a null DbScope and true as the last argument.
        /// </summary>
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            Gratuities.ReloadCache((DbScope)null, forceReload ? null : BaseEntity<Gratuities>.RefreshLastRemoteVid((DbScope)null), true);

            return base.TemplateReloadMainlist(forceReload);
        }

        /// <summary>
        /// Opens the form in NEW mode with no entity and this control as owner. The result is read
        /// from the form after the dialog call returns. Any exception is logged through TraceHelper
        /// and turned into null, so a caller cannot tell a failure from a cancelled dialog.
        /// </summary>
        public override Gratuities PerformAdd()
        {
            try
            {
                GratuityForm form = new GratuityForm(GlobalUserControl.FormMode.NEW, null, this);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);

                return form.IsSuccess ? form.Gratuity : null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(GratuitiesUC), false, false);
                return null;
            }
        }

        /// <summary>
        /// Same flow as PerformAdd, but the form opens in EDIT mode on the given entity.
        /// </summary>
        public override Gratuities PerformEdit(Gratuities ent)
        {
            try
            {
                GratuityForm form = new GratuityForm(GlobalUserControl.FormMode.EDIT, ent, this);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);

                return form.IsSuccess ? form.Gratuity : null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(GratuitiesUC), false, false);
                return null;
            }
        }

        #endregion

        #region Designer Code

        /// <summary>
        /// The components container holds the BindingSource and context menu created with it, so
        /// disposing it releases both before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With AutoGenerateColumns off, the grid shows only the eight columns added here, each
        /// bound by DataPropertyName to a Gratuities property; the name column is frozen, and the
        /// type, security-profile and id columns are read-only. pNavigation shares bsMain, so its
        /// position moves with the grid's current row. The Begin/EndInit and Suspend/ResumeLayout
        /// pairs keep layout from running until all settings are applied.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GratuitiesUC));
            kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            bsMain = new BindingSource(components);
            pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            panelButtons = new Krypton.Toolkit.KryptonPanel();
            btnDown = new Krypton.Toolkit.KryptonButton();
            btnUp = new Krypton.Toolkit.KryptonButton();
            btnNew = new Krypton.Toolkit.KryptonButton();
            btnEdit = new Krypton.Toolkit.KryptonButton();
            btnDelete = new Krypton.Toolkit.KryptonButton();
            cmsMain = new System.Windows.Forms.ContextMenuStrip(components);
            itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            itemExport = new System.Windows.Forms.ToolStripMenuItem();
            itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            typeDisplayDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            valueDisplayDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            minValueDisplayDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            maxValueDisplayDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            secProfileNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            isactiveDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            id = new System.Windows.Forms.DataGridViewTextBoxColumn();

            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).BeginInit();
            kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvMain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bsMain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelButtons).BeginInit();
            panelButtons.SuspendLayout();
            cmsMain.SuspendLayout();
            SuspendLayout();
            // 
            // kryptonPanel1
            // 
            kryptonPanel1.Controls.Add(dgvMain);
            kryptonPanel1.Controls.Add(pNavigation);
            kryptonPanel1.Controls.Add(panelButtons);
            resources.ApplyResources(kryptonPanel1, "kryptonPanel1");
            kryptonPanel1.Name = "kryptonPanel1";
            // 
            // dgvMain
            // 
            dgvMain.AllowUserToAddRows = false;
            dgvMain.AllowUserToOrderColumns = true;
            dgvMain.AutoGenerateColumns = false;
            dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            nameDataGridViewTextBoxColumn,
            typeDisplayDataGridViewTextBoxColumn,
            valueDisplayDataGridViewTextBoxColumn,
            minValueDisplayDataGridViewTextBoxColumn,
            maxValueDisplayDataGridViewTextBoxColumn,
            secProfileNameDataGridViewTextBoxColumn,
            isactiveDataGridViewCheckBoxColumn,
            id});
            dgvMain.ContextMenuStrip = cmsMain;
            dgvMain.DataSource = bsMain;
            resources.ApplyResources(dgvMain, "dgvMain");
            dgvMain.EnableSelectionColumn = false;
            dgvMain.Name = "dgvMain";
            dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // bsMain
            // 
            bsMain.DataSource = typeof(Gratuities);
            // 
            // pNavigation
            // 
            pNavigation.BindingSource = bsMain;
            resources.ApplyResources(pNavigation, "pNavigation");
            pNavigation.Name = "pNavigation";
            pNavigation.RefreshButtonVisible = true;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(btnDown);
            panelButtons.Controls.Add(btnUp);
            panelButtons.Controls.Add(btnNew);
            panelButtons.Controls.Add(btnEdit);
            panelButtons.Controls.Add(btnDelete);
            resources.ApplyResources(panelButtons, "panelButtons");
            panelButtons.Name = "panelButtons";
            // 
            // btnDown
            // 
            resources.ApplyResources(btnDown, "btnDown");
            btnDown.Name = "btnDown";
            btnDown.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnDown.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            btnDown.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            btnDown.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnDown.Values.Image = global::ePOS.Properties.Resources.down_alt;
            btnDown.Values.Text = resources.GetString("btnDown.Values.Text");
            // 
            // btnUp
            // 
            resources.ApplyResources(btnUp, "btnUp");
            btnUp.Name = "btnUp";
            btnUp.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnUp.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            btnUp.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            btnUp.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnUp.Values.Image = global::ePOS.Properties.Resources.up_alt;
            btnUp.Values.Text = resources.GetString("btnUp.Values.Text");
            // 
            // btnNew
            // 
            resources.ApplyResources(btnNew, "btnNew");
            btnNew.Name = "btnNew";
            btnNew.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            btnNew.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            btnNew.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
            // 
            // btnEdit
            // 
            resources.ApplyResources(btnEdit, "btnEdit");
            btnEdit.Name = "btnEdit";
            btnEdit.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            btnEdit.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            // 
            // btnDelete
            // 
            resources.ApplyResources(btnDelete, "btnDelete");
            btnDelete.Name = "btnDelete";
            btnDelete.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnDelete.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            btnDelete.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");
            // 
            // cmsMain
            // 
            resources.ApplyResources(cmsMain, "cmsMain");
            cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            itemSelectAll,
            itemUnselectAll,
            toolStripSeparator2,
            itemExport,
            itemConfigColumns});
            cmsMain.Name = "cmsArticles";
            cmsMain.ShowImageMargin = false;
            // 
            // itemSelectAll
            // 
            itemSelectAll.Name = "itemSelectAll";
            resources.ApplyResources(itemSelectAll, "itemSelectAll");
            // 
            // itemUnselectAll
            // 
            itemUnselectAll.Name = "itemUnselectAll";
            resources.ApplyResources(itemUnselectAll, "itemUnselectAll");
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            // 
            // itemExport
            // 
            itemExport.Name = "itemExport";
            resources.ApplyResources(itemExport, "itemExport");
            // 
            // itemConfigColumns
            // 
            itemConfigColumns.Name = "itemConfigColumns";
            resources.ApplyResources(itemConfigColumns, "itemConfigColumns");
            // 
            // nameDataGridViewTextBoxColumn
            // 
            nameDataGridViewTextBoxColumn.DataPropertyName = "name";
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            nameDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            nameDataGridViewTextBoxColumn.Frozen = true;
            resources.ApplyResources(nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // typeDisplayDataGridViewTextBoxColumn
            // 
            typeDisplayDataGridViewTextBoxColumn.DataPropertyName = "typeDisplay";
            resources.ApplyResources(typeDisplayDataGridViewTextBoxColumn, "typeDisplayDataGridViewTextBoxColumn");
            typeDisplayDataGridViewTextBoxColumn.Name = "typeDisplayDataGridViewTextBoxColumn";
            typeDisplayDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // valueDisplayDataGridViewTextBoxColumn
            // 
            valueDisplayDataGridViewTextBoxColumn.DataPropertyName = "ValueDisplay";
            resources.ApplyResources(valueDisplayDataGridViewTextBoxColumn, "valueDisplayDataGridViewTextBoxColumn");
            valueDisplayDataGridViewTextBoxColumn.Name = "valueDisplayDataGridViewTextBoxColumn";
            // 
            // minValueDisplayDataGridViewTextBoxColumn
            // 
            minValueDisplayDataGridViewTextBoxColumn.DataPropertyName = "MinValueDisplay";
            resources.ApplyResources(minValueDisplayDataGridViewTextBoxColumn, "minValueDisplayDataGridViewTextBoxColumn");
            minValueDisplayDataGridViewTextBoxColumn.Name = "minValueDisplayDataGridViewTextBoxColumn";
            // 
            // maxValueDisplayDataGridViewTextBoxColumn
            // 
            maxValueDisplayDataGridViewTextBoxColumn.DataPropertyName = "MaxValueDisplay";
            resources.ApplyResources(maxValueDisplayDataGridViewTextBoxColumn, "maxValueDisplayDataGridViewTextBoxColumn");
            maxValueDisplayDataGridViewTextBoxColumn.Name = "maxValueDisplayDataGridViewTextBoxColumn";
            // 
            // secProfileNameDataGridViewTextBoxColumn
            // 
            secProfileNameDataGridViewTextBoxColumn.DataPropertyName = "SecProfileName";
            resources.ApplyResources(secProfileNameDataGridViewTextBoxColumn, "secProfileNameDataGridViewTextBoxColumn");
            secProfileNameDataGridViewTextBoxColumn.Name = "secProfileNameDataGridViewTextBoxColumn";
            secProfileNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // isactiveDataGridViewCheckBoxColumn
            // 
            isactiveDataGridViewCheckBoxColumn.DataPropertyName = "isactive";
            resources.ApplyResources(isactiveDataGridViewCheckBoxColumn, "isactiveDataGridViewCheckBoxColumn");
            isactiveDataGridViewCheckBoxColumn.Name = "isactiveDataGridViewCheckBoxColumn";
            // 
            // id
            // 
            id.DataPropertyName = "id";
            resources.ApplyResources(id, "id");
            id.Name = "id";
            id.ReadOnly = true;
            // 
            // GratuitiesUC
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(kryptonPanel1);
            Name = "GratuitiesUC";

            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).EndInit();
            kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dgvMain).EndInit();
            ((System.ComponentModel.ISupportInitialize)bsMain).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelButtons).EndInit();
            panelButtons.ResumeLayout(false);
            cmsMain.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
