/*
 * Shows device groups in a grid for the admin settings screens, with add, edit, delete and move up
 * or down actions. Its designer controls are handed to the base template through overrides, so the
 * template drives the buttons, navigation and context menu. On each load, TemplateReloadMainlist
 * reloads the devices unless a popup form is open, then refills mainlist from DevGroups.List.
 * PerformAdd and PerformEdit show DevGroupForm as a modal dialog and return the saved group, or
 * null. After any add, edit or delete, the devices are reloaded once more before the base step
 * runs.
 */
using GUIs;
using GUIs.Common.Admin;
using GUIs.Raw;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    /// <summary>
    /// WinForms UserControl for managing PrintGroups
    /// </summary>
    internal class DevGroupsUC : VS.VSDevGroupsUC
    {

        #region Designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The BindingSource and the context menu were created with this container in
            // InitializeComponent, so disposing it here also disposes them.
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            // The base cleanup runs whatever the value of disposing, so the template always gets
            // its own Dispose call.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DevGroupsUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.btnDown = new Krypton.Toolkit.KryptonButton();
            this.btnUp = new Krypton.Toolkit.KryptonButton();
            this.btnNew = new Krypton.Toolkit.KryptonButton();
            this.btnEdit = new Krypton.Toolkit.KryptonButton();
            this.btnDelete = new Krypton.Toolkit.KryptonButton();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.col_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_descr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_printqty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_devconfsDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.cmsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // bsMain
            // 
            this.bsMain.AllowNew = true;
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.DevGroups);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.dgvMain);
            this.kryptonPanel1.Controls.Add(this.pNavigation);
            this.kryptonPanel1.Controls.Add(this.panelButtons);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToOrderColumns = true;
            this.dgvMain.AutoGenerateColumns = false;
            this.dgvMain.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_name,
            this.col_descr,
            this.col_printqty,
            this.col_devconfsDisplay,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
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
            this.panelButtons.Controls.Add(this.btnDown);
            this.panelButtons.Controls.Add(this.btnUp);
            this.panelButtons.Controls.Add(this.btnNew);
            this.panelButtons.Controls.Add(this.btnEdit);
            this.panelButtons.Controls.Add(this.btnDelete);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnDown.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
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
            this.btnUp.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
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
            this.btnNew.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.btnNew.Values.ExtraText = resources.GetString("btnNew.Values.ExtraText");
            this.btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.btnEdit.Values.ExtraText = resources.GetString("btnEdit.Values.ExtraText");
            this.btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnDelete.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.btnDelete.Values.ExtraText = resources.GetString("btnDelete.Values.ExtraText");
            this.btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");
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
            // col_name
            // 
            this.col_name.DataPropertyName = "name";
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.col_name.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.col_name, "col_name");
            this.col_name.Name = "col_name";
            // 
            // col_descr
            // 
            this.col_descr.DataPropertyName = "descr";
            resources.ApplyResources(this.col_descr, "col_descr");
            this.col_descr.Name = "col_descr";
            // 
            // col_printqty
            // 
            this.col_printqty.DataPropertyName = "printqty";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.col_printqty.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.col_printqty, "col_printqty");
            this.col_printqty.Name = "col_printqty";
            // 
            // col_devconfsDisplay
            // 
            this.col_devconfsDisplay.DataPropertyName = "AllDevConfsDisplay";
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.col_devconfsDisplay.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.col_devconfsDisplay, "col_devconfsDisplay");
            this.col_devconfsDisplay.Name = "col_devconfsDisplay";
            this.col_devconfsDisplay.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "DevGroupsUC";
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.cmsMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        /// <summary>
        /// These three fields are internal rather than private, so other code in the same assembly
        /// can reach the grid, its binding source and the button panel.
        /// </summary>
        internal System.Windows.Forms.BindingSource bsMain;
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        internal Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnDown;
        private Krypton.Toolkit.KryptonButton btnUp;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_descr;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_printqty;
        /// <summary>
        /// The column binds to AllDevConfsDisplay, is read-only and wraps its text.
        /// TemplateReloadMainlist resets its Visible on every reload.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn col_devconfsDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;

        #endregion

        /// <summary>
        /// Set this before the list loads to hide the printer column and skip loading each group's
        /// devices.
        /// </summary>
        public bool showPrinters = true;

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public DevGroupsUC()
        {
            // The override getters below return fields that InitializeComponent creates, so this
            // call must run first. Until it has run, those getters return null.
            InitializeComponent();

            // Set after InitializeComponent, so it replaces any Text that the resource file
            // applies to $this.
            this.Text = "Printer Groups";
            // Fill docking makes the panel take up the whole client area of whatever container
            // hosts it.
            this.Dock = DockStyle.Fill;
        }

        #region TemplateVS - override controls
        /// <summary>
        /// These overrides hand the designer controls to the base template, which wires up the CRUD
        /// buttons, navigation and context menu. Renaming or removing a designer control means
        /// updating its override here.
        /// </summary>
        public override FastKryptonDataGridView Dgv => dgvMain;

        /// <summary>
        /// Keep this paired with Dgv. The designer binds dgvMain and pNavigation to this same
        /// bsMain, so returning a different source would split the grid from its navigation.
        /// </summary>
        public override BindingSource Bs => bsMain;

        public override Panel CrudButtons => panelButtons;

        public override UpDownNavigation NavigationUpDown => pNavigation;

        #region ContextMenuStrip
        public override ContextMenuStrip CmsMenu => cmsMain;
        public override ToolStripMenuItem CmsMenuItem_SelectAll => itemSelectAll;

        public override ToolStripMenuItem CmsMenuItem_SelectNone => itemUnselectAll;

        public override ToolStripMenuItem CmsMenuItem_ConfigColumns => itemConfigColumns;
        public override ToolStripMenuItem CmsMenuItem_Export => itemExport;
        #endregion
        /// <summary>
        /// The buttons are exposed as plain Control, so the template relies on nothing specific to
        /// KryptonButton.
        /// </summary>
        public override Control DeleteButton => btnDelete;
        public override Control AddButton => btnNew;
        public override Control EditButton => btnEdit;
        public override Control MoveDownButton => btnDown;
        public override Control MoveUpButton => btnUp;
        /// <summary>
        /// Name of the security profile setting the base template checks for this panel.
        /// </summary>
        public override string SecProfileAppSettsName => "secpro_bo_storesettings";
        #endregion
        #region TemplateVS - override methods

        /// <summary>
        /// The first show loads the list without forcing it. Reload forces it.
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
        /// Builds the grid's list. Devices are reloaded here only when no popup form is open. With
        /// a popup open, the device state it is working against is left as is, and only the group
        /// list is refreshed.
        /// </summary>
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            if (PopupForm == null)
            {
                Devices.DeviceManager.ReloadDevices(null, true, null);
            }

            // The column's visibility follows showPrinters on every reload, so a change to the
            // field only takes effect at the next Activate or Reload.
            col_devconfsDisplay.Visible = showPrinters;
            // Passing "*" asks DevGroups.List for the member devices too, so the printer column
            // has data to show. Passing null skips that work whenever the column is hidden.
            mainlist.ResetRange(DevGroups.List(null,(showPrinters ? "*" : null)));

            // The base step runs after mainlist has been refilled, so it works on the new list,
            // and its result becomes the result of the reload.
            return base.TemplateReloadMainlist(forceReload);
        }
        /// <summary>
        /// Opens the group dialog in NEW mode. It returns the created group only when the dialog
        /// reports success. On cancel or on an exception it returns null, and the exception is
        /// traced rather than rethrown.
        /// </summary>
        public override DevGroups PerformAdd()
        {
            try
            {
                DevGroupForm dialog = new DevGroupForm(GlobalUserControl.FormMode.NEW, null, this);

                // IsSuccess and DevGroup are read only after this call returns, which is when the
                // modal dialog has closed.
                GUIsHelper.ShowDialogFormMainAndDispose(dialog, this);

                DevGroups profitCenters;

                // If the dialog is closed without success, any group it built is dropped and the
                // caller receives null.
                if (dialog.IsSuccess)
                { profitCenters = dialog.DevGroup; }
                else
                { profitCenters = null; }

                return profitCenters;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DevGroupsUC), false, false);
                // Callers cannot tell this null apart from a cancelled dialog.
                return null;
            }
        }
        /// <summary>
        /// Same pattern as PerformAdd, but in EDIT mode on the given entity. The null return covers
        /// both a cancelled dialog and a failure.
        /// </summary>
        public override DevGroups PerformEdit(DevGroups ent)
        {
            try
            {
                DevGroupForm dialog = new DevGroupForm(GlobalUserControl.FormMode.EDIT, ent, this);

                // The same modal display is used as in PerformAdd, so the entity is returned only
                // after the dialog closes.
                GUIsHelper.ShowDialogFormMainAndDispose(dialog, this);

                DevGroups printGroupRetVal;

                // On success this returns the dialog's DevGroup, which may be a different object
                // from the ent that was passed in. Callers should use the returned value.
                if (dialog.IsSuccess)
                { printGroupRetVal = dialog.DevGroup; }
                else
                { printGroupRetVal = null; }

                return printGroupRetVal;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DevGroupsUC), false, false);
                return null;
            }
        }
        protected override void AfterAddEditDelete()
        {
            // Reloads the devices after any add, edit or delete, before the base step runs, so the
            // cached device setup matches the saved groups. This call passes false where the list
            // reload passes true.
            Devices.DeviceManager.ReloadDevices(null, false, null);
            // The base step runs only after the devices have been reloaded, so anything it
            // triggers sees the new device setup.
            base.AfterAddEditDelete();
        }
        #endregion

        #endregion
    }
}
