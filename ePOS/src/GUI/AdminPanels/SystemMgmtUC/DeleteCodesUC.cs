/*
 * Shows the deletion codes in a grid and lets the user add or edit them through a modal dialog
 * form. The overridden properties hand the designer-built grid, binding source, context menu,
 * navigation bar and buttons to the base class. Activate and Reload pass a forceReload flag to the
 * base template. TemplateReloadMainlist fills a static list shared by every instance and checks a
 * cached version before querying the database. The grid paints each row's colour swatch from the
 * code's stored backcolor while it formats cells.
 */
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    internal class DeleteCodesUC : VS.VSDeleteCodesUC
    {
        /// <summary>
        /// The caption comes from Text, and the Fill dock makes the panel take all the space its
        /// host gives it.
        /// </summary>
        public DeleteCodesUC()
        {
            InitializeComponent();
            this.Text = "Deletion Codes";
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The base class reaches the grid, binding source and button panel only through these
        /// overrides, so renaming or replacing a designer field means updating the matching
        /// property.
        /// </summary>
        public override GUIs.Raw.FastKryptonDataGridView Dgv { get { return dgvMain; } }
        public override BindingSource Bs { get { return bsMain; } }
        public override Panel CrudButtons { get { return panelButtons; } }

        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown { get { return pNavigation; } }
        public override ContextMenuStrip CmsMenu { get { return cmsMain; } }
        public override ToolStripMenuItem CmsMenuItem_SelectAll { get { return itemSelectAll; } }
        public override ToolStripMenuItem CmsMenuItem_SelectNone { get { return itemUnselectAll; } }
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return itemConfigColumns; } }
        public override ToolStripMenuItem CmsMenuItem_Export { get { return itemExport; } }

        /// <summary>
        /// The buttons are typed as Control, so any control can fill each role.
        /// </summary>
        public override Control DeleteButton { get { return btnDelete; } }
        public override Control AddButton { get { return btnNew; } }
        public override Control EditButton { get { return btnEdit; } }
        public override Control MoveUpButton { get { return btnUp; } }
        public override Control MoveDownButton { get { return btnDown; } }

        public override string SecProfileAppSettsName { get { return "secpro_bo_storesettings"; } }

        public override bool Activate()
        {
            // Activating reuses the cached list when the data has not changed. Reload always
            // queries the database again.
            return TemplateBeginReloadEnd(forceReload: false);
        }

        public override bool Reload()
        {
            return TemplateBeginReloadEnd(forceReload: true);
        }

        /// <summary>
        /// The list and its version are static, so every instance of this panel shares one cached
        /// list and reloads it at most once per change in the data.
        /// </summary>
        private static ObservableRangeCollection<StandardDataDb.Entities.DeleteCodes> GlobalMainlist = new ObservableRangeCollection<StandardDataDb.Entities.DeleteCodes>();
        /// <summary>
        /// The version starts at a value meant never to match a database version, so the first
        /// reload on any instance always loads from the database.
        /// </summary>
        private static CacheVid GlobalMainlistVid = new CacheVid(-65535L, default(Guid));
        /// <summary>
        /// Both the getter and the setter use the static field, so assigning a new list replaces it
        /// for every open instance, and anything still bound to the old collection stops seeing
        /// changes.
        /// </summary>
        public override ObservableRangeCollection<StandardDataDb.Entities.DeleteCodes> mainlist { get { return GlobalMainlist; } set { GlobalMainlist = value; } }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // The remote version is read on every call, forced or not, so each activation costs at
            // least this lookup.
            var lastVidFromRemote = StandardDataDb.Entities.DeleteCodes.RefreshLastRemoteVid(null);
            // The list is reloaded only when forced or when the remote version differs from the
            // cached one. Otherwise the cached rows are reused without a database query.
            if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId(lastVidFromRemote) || GlobalMainlistVid.NotEq(lastVidFromRemote))
            {
                // ResetRange replaces the items in the same collection object, so bindings to it
                // stay attached. The version is updated only after the list loads, so if loading
                // throws, the old version stays and the next call tries again.
                mainlist.ResetRange(StandardDataDb.Entities.DeleteCodes.List(null, false));
                GlobalMainlistVid.Update(lastVidFromRemote);
            }

            // The base step runs whether or not the list was reloaded.
            return base.TemplateReloadMainlist(forceReload);
        }

        /// <summary>
        /// Opens the form in NEW mode with no entity and returns the code the form reports, or
        /// null.
        /// </summary>
        public override StandardDataDb.Entities.DeleteCodes PerformAdd()
        {
            try
            {
                DeleteCodeForm form = new DeleteCodeForm(GlobalUserControl.FormMode.NEW, null, this);

                // The call blocks until the dialog closes, so the form's result properties are
                // read only after the user finishes.
                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(form, this);

                // Returns null when the dialog was not completed successfully.
                return form.IsSuccess == true ? form.DeleteCode : null;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown. The caller gets null, the same result as
                // a cancelled dialog.
                TraceHelper.Ex(ex, typeof(DeleteCodesUC));
                return null;
            }
        }

        /// <summary>
        /// On success it returns the form's DeleteCode rather than ent, so the caller gets whatever
        /// entity the form reports.
        /// </summary>
        public override StandardDataDb.Entities.DeleteCodes PerformEdit(StandardDataDb.Entities.DeleteCodes ent)
        {
            try
            {
                // The form receives the selected entity together with this panel.
                DeleteCodeForm form = new DeleteCodeForm(GlobalUserControl.FormMode.EDIT, ent, this);

                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(form, this);

                return form.IsSuccess == true ? form.DeleteCode : null;
            }
            catch (Exception ex)
            {
                // As in PerformAdd, the error is logged and the caller gets null, the same result
                // as a cancel.
                TraceHelper.Ex(ex, typeof(DeleteCodesUC));
                return null;
            }
        }

        /// <summary>
        /// Runs for every cell the grid formats, so the column check keeps all other columns at
        /// their default style.
        /// </summary>
        private void dgvMain_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // This column has no DataPropertyName, so its cells show no bound value and
                // display only the colour set here.
                if (e.ColumnIndex == colBgcolor.Index)
                {
                    // GetBsByIndex maps the grid row to the bound item, and the as cast turns any
                    // item that is not a DeleteCodes into null.
                    var row = GetBsByIndex(e.RowIndex) as StandardDataDb.Entities.DeleteCodes;
                    if (row == null)
                        return;

                    // A code with no backcolor is shown as white. The value is a packed 32-bit
                    // ARGB integer. For example, 0xFFFF0000 is opaque red. An alpha byte of 0
                    // gives a transparent colour.
                    Color bgcolor = (row.backcolor.HasValue ? Color.FromArgb(row.backcolor.Value) : Color.White);
                    e.CellStyle.BackColor = bgcolor;
                    // Setting the selection colour to the same value keeps the swatch visible when
                    // its row is selected.
                    e.CellStyle.SelectionBackColor = bgcolor;
                }
            }
            catch (Exception ex)
            {
                // Any formatting error is logged and the cell keeps its default style, so painting
                // the grid continues.
                TraceHelper.Ex(ex, typeof(DeleteCodesUC));
            }
        }

        /// <summary>
        /// components owns the context menu and the binding source, which were created with it, so
        /// disposing it releases both, and base.Dispose runs in either case.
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
        /// Layout is suspended while controls are added and resumed at the end, so the panel lays
        /// out once. AutoGenerateColumns is false, so the grid shows only the columns listed here.
        /// bsMain's DataSource is the entity type, so the columns bind before any list is set.
        /// pNavigation shares bsMain, so its position follows the grid. ApplyResources sets sizes
        /// and texts from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteCodesUC));
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.btnDown = new Krypton.Toolkit.KryptonButton();
            this.btnUp = new Krypton.Toolkit.KryptonButton();
            this.btnNew = new Krypton.Toolkit.KryptonButton();
            this.btnEdit = new Krypton.Toolkit.KryptonButton();
            this.btnDelete = new Krypton.Toolkit.KryptonButton();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isconsumedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colBgcolor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iscomment = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isprintcomment = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.iskitchenprint = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isactiveDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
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
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.isconsumedDataGridViewCheckBoxColumn,
            this.colBgcolor,
            this.iscomment,
            this.isprintcomment,
            this.iskitchenprint,
            this.isactiveDataGridViewCheckBoxColumn,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvMain.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvMain_CellFormatting);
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
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.DeleteCodes);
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
            this.btnNew.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnNew.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnEdit.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnDelete.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnDelete.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "name";
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.nameDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // isconsumedDataGridViewCheckBoxColumn
            // 
            this.isconsumedDataGridViewCheckBoxColumn.DataPropertyName = "isconsumed";
            resources.ApplyResources(this.isconsumedDataGridViewCheckBoxColumn, "isconsumedDataGridViewCheckBoxColumn");
            this.isconsumedDataGridViewCheckBoxColumn.Name = "isconsumedDataGridViewCheckBoxColumn";
            // 
            // colBgcolor
            // 
            resources.ApplyResources(this.colBgcolor, "colBgcolor");
            this.colBgcolor.Name = "colBgcolor";
            this.colBgcolor.ReadOnly = true;
            // 
            // iscomment
            // 
            this.iscomment.DataPropertyName = "iscomment";
            resources.ApplyResources(this.iscomment, "iscomment");
            this.iscomment.Name = "iscomment";
            // 
            // isprintcomment
            // 
            this.isprintcomment.DataPropertyName = "isprintcomment";
            resources.ApplyResources(this.isprintcomment, "isprintcomment");
            this.isprintcomment.Name = "isprintcomment";
            // 
            // iskitchenprint
            // 
            this.iskitchenprint.DataPropertyName = "iskitchenprint";
            resources.ApplyResources(this.iskitchenprint, "iskitchenprint");
            this.iskitchenprint.Name = "iskitchenprint";
            // 
            // isactiveDataGridViewCheckBoxColumn
            // 
            this.isactiveDataGridViewCheckBoxColumn.DataPropertyName = "isactive";
            resources.ApplyResources(this.isactiveDataGridViewCheckBoxColumn, "isactiveDataGridViewCheckBoxColumn");
            this.isactiveDataGridViewCheckBoxColumn.Name = "isactiveDataGridViewCheckBoxColumn";
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // DeleteCodesUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "DeleteCodesUC";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stays null until InitializeComponent runs, which is why Dispose checks it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource bsMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        /// <summary>
        /// Unlike the other fields, the grid is internal, so other classes in the assembly can
        /// reach it directly.
        /// </summary>
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        private Krypton.Toolkit.KryptonButton btnDown;
        private Krypton.Toolkit.KryptonButton btnUp;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isconsumedDataGridViewCheckBoxColumn;
        /// <summary>
        /// This column is read-only and unbound. The handler compares against its Index, and user
        /// reordering, which AllowUserToOrderColumns permits, changes only DisplayIndex, so the
        /// check still matches.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn colBgcolor;
        private System.Windows.Forms.DataGridViewCheckBoxColumn iscomment;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isprintcomment;
        private System.Windows.Forms.DataGridViewCheckBoxColumn iskitchenprint;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isactiveDataGridViewCheckBoxColumn;
        /// <summary>
        /// The id column is read-only, so the key cannot be edited in the grid.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
    }
}
