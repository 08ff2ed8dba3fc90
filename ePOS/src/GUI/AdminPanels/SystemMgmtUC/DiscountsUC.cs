/*
 * A WinForms user control lists discount records in a grid and opens a modal DiscountForm to add
 * or edit one. Its overridden properties give the base class VSDiscountsUC the grid, binding
 * source, buttons, navigation bar and context menu, so the shared admin-list logic works on this
 * screen's controls. Activate and Reload both go through the base template. The overridden
 * TemplateReloadMainlist compares version stamps and refetches the discount list from the database
 * only when forced or stale. The list is static, so every open instance shows the same data.
 */
using ePOS.GUI.AdminPanels.SystemMgmtUC.VS;
using GUIs;
using GUIs.Common;
using GUIs.Common.Admin;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System.Text.Json;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    internal class DiscountsUC : VSDiscountsUC
    {
        private IContainer components;
        private BindingSource bsMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        /// <summary>
        /// This field is internal while the other controls are private, so other code in the
        /// assembly can reach the grid directly and not only through Dgv.
        /// </summary>
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private UpDownNavigation pNavigation;
        private Krypton.Toolkit.KryptonButton btnDown;
        private Krypton.Toolkit.KryptonButton btnUp;
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem itemSelectAll;
        private ToolStripMenuItem itemUnselectAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem itemExport;
        private ToolStripMenuItem itemConfigColumns;
        /// <summary>
        /// The column is bound to the entity's name property and frozen, so it stays in view while
        /// the other columns scroll sideways.
        /// </summary>
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        /// <summary>
        /// The column shows typeDisplay and is set read-only, so the type cannot be edited in the
        /// grid.
        /// </summary>
        private DataGridViewTextBoxColumn typeEnumDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn valueDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn MinValueDisplay;
        private DataGridViewTextBoxColumn MaxValueDisplay;
        private DataGridViewCheckBoxColumn isitems;
        private DataGridViewCheckBoxColumn isreceipt;
        private DataGridViewCheckBoxColumn iscomment;
        private DataGridViewCheckBoxColumn isprintcomment;
        private DataGridViewTextBoxColumn receiptname;
        private DataGridViewCheckBoxColumn isprintname;
        /// <summary>
        /// The security profile name column is read-only in the grid.
        /// </summary>
        private DataGridViewTextBoxColumn SecProfileName;
        private DataGridViewCheckBoxColumn isactiveDataGridViewCheckBoxColumn;
        private DataGridViewTextBoxColumn id;

        /// <summary>
        /// InitializeComponent must run first, because each overridden accessor returns a field
        /// that stays null until it has run.
        /// </summary>
        public DiscountsUC()
        {
            this.InitializeComponent();
            this.Text = "Discounts";
            this.Dock = DockStyle.Fill;
        }

        #region Protected Access.

        /// <summary>
        /// These accessors return the designer-created fields unchanged, so the base class works on
        /// this control's actual widgets.
        /// </summary>
        public override GUIs.Raw.FastKryptonDataGridView Dgv { get { return this.dgvMain; } }
        public override BindingSource Bs { get { return this.bsMain; } }

        public override Panel CrudButtons { get { return this.panelButtons; } }
        public override UpDownNavigation NavigationUpDown { get { return this.pNavigation; } }

        public override ContextMenuStrip CmsMenu { get { return this.cmsMain; } }
        public override ToolStripMenuItem CmsMenuItem_SelectAll { get { return this.itemSelectAll; } }
        public override ToolStripMenuItem CmsMenuItem_SelectNone { get { return this.itemUnselectAll; } }
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return this.itemConfigColumns; } }
        public override ToolStripMenuItem CmsMenuItem_Export { get { return this.itemExport; } }

        public override Control DeleteButton { get { return this.btnDelete; } }
        public override Control AddButton { get { return this.btnNew; } }
        public override Control EditButton { get { return this.btnEdit; } }
        public override Control MoveUpButton { get { return this.btnUp; } }
        public override Control MoveDownButton { get { return this.btnDown; } }

        /// <summary>
        /// Settings key naming the security profile for this screen; it reads "gratuity", not
        /// "discounts", and other code looks it up by this exact string.
        /// </summary>
        public override string SecProfileAppSettsName { get { return "secpro_bo_gratuity"; } }
        #endregion

        /// <summary>
        /// Activate reloads only when the stored version has changed; Reload always rereads.
        /// </summary>
        public override bool Activate() { return TemplateBeginReloadEnd(false); }
        public override bool Reload() { return TemplateBeginReloadEnd(true); }

        /// <summary>
        /// The list and its version stamp are static, so every instance of this control shares one
        /// cached copy; a reload by one instance is seen by all others.
        /// </summary>
        private static ObservableRangeCollection<Discounts> GlobalMainlist = new ObservableRangeCollection<Discounts>();
        /// <summary>
        /// Starts at a sentinel version so the first TemplateReloadMainlist call always counts as
        /// out of date and loads from the database.
        /// </summary>
        private static CacheVid GlobalMainlistVid = new CacheVid(-65535L, Guid.Empty);
        /// <summary>
        /// The setter replaces the shared static field for every instance. Bindings attached to the
        /// previous collection keep pointing at it, which is why reloads call ResetRange on the
        /// existing collection instead of assigning a new one.
        /// </summary>
        public override ObservableRangeCollection<Discounts> mainlist
        {
            get { return GlobalMainlist; }
            set { GlobalMainlist = value; }
        }

        /// <summary>
        /// Refetches the remote version on every call, but rereads the full discount list only when
        /// forced or when the cached version differs from the database's; otherwise the cached list
        /// is reused as is.
        /// </summary>
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // The remote stamp is fetched even when forceReload is true, because it is still
            // needed for the Update call after a reload.
            CacheVid remoteDbVid = Discounts.RefreshLastRemoteVid(null);
            // A reload happens when it is forced or when either version check fails against
            // remoteDbVid. At startup the sentinel stamp makes the first unforced call reload.
            // When all three conditions are false, the cached list stays untouched.
            if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId(remoteDbVid) || GlobalMainlistVid.NotEq(remoteDbVid))
            {
                // ResetRange replaces the contents of the existing collection rather than the
                // collection itself, so bindings already attached to mainlist stay valid.
                this.mainlist.ResetRange(Discounts.List(null, false, false, false));
                // The version is stored only after the list has loaded, so if Discounts.List(null, false, false, false)
                // throws, the stale stamp keeps the next call trying again.
                GlobalMainlistVid.Update(remoteDbVid);
            }
            // The base step runs with the same flag whether or not the list was refreshed, and its
            // result becomes this method's result.
            return base.TemplateReloadMainlist(forceReload);
        }

        // X. CRUD.

        public override Discounts PerformAdd()
        {
            // Any failure is traced and reported as null, the same result as a cancelled dialog,
            // so callers cannot tell the two apart.
            try
            {
                // NEW mode passes no entity and makes this control the dialog's owner.
                DiscountForm f = new DiscountForm(GlobalUserControl.FormMode.NEW, null, this);
                GUIsHelper.ShowDialogFormMainAndDispose(f, this);
                // The form is disposed by this point; this reads only its IsSuccess and Discount
                // properties.
                return f.IsSuccess ? f.Discount : null;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(DiscountsUC), false, false); return null; }
        }


        /// <summary>
        /// Edit follows the add pattern in EDIT mode with ent. It returns the form's Discount, not
        /// ent, on success, and null on cancel or after a traced exception.
        /// </summary>
        public override Discounts PerformEdit(Discounts ent)
        {
            try
            {
                DiscountForm f = new DiscountForm(GlobalUserControl.FormMode.EDIT, ent, this); GUIsHelper.ShowDialogFormMainAndDispose(f, this);
                return f.IsSuccess ? f.Discount : null;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(DiscountsUC), false, false); return null; }
        }

        /// <summary>
        /// components owns the context menu and binding source created with it, so disposing it
        /// releases them before the base class disposes.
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
        /// AutoGenerateColumns is false, so only the fourteen listed columns appear, each bound by
        /// DataPropertyName to a Discounts property. Sizes, positions and texts come from resources
        /// through ApplyResources. bsMain's DataSource is set to the Discounts type, so the grid
        /// has its schema before any list is bound.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle nameCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiscountsUC));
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
            this.typeEnumDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.valueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MinValueDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaxValueDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isitems = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isreceipt = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.iscomment = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isprintcomment = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.receiptname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isprintname = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.SecProfileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.typeEnumDataGridViewTextBoxColumn,
            this.valueDataGridViewTextBoxColumn,
            this.MinValueDisplay,
            this.MaxValueDisplay,
            this.isitems,
            this.isreceipt,
            this.iscomment,
            this.isprintcomment,
            this.receiptname,
            this.isprintname,
            this.SecProfileName,
            this.isactiveDataGridViewCheckBoxColumn,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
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
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.Discounts);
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
            nameCellStyle.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.nameDataGridViewTextBoxColumn.DefaultCellStyle = nameCellStyle;
            this.nameDataGridViewTextBoxColumn.Frozen = true;
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // typeEnumDataGridViewTextBoxColumn
            // 
            this.typeEnumDataGridViewTextBoxColumn.DataPropertyName = "typeDisplay";
            resources.ApplyResources(this.typeEnumDataGridViewTextBoxColumn, "typeEnumDataGridViewTextBoxColumn");
            this.typeEnumDataGridViewTextBoxColumn.Name = "typeEnumDataGridViewTextBoxColumn";
            this.typeEnumDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // valueDataGridViewTextBoxColumn
            // 
            this.valueDataGridViewTextBoxColumn.DataPropertyName = "ValueDisplay";
            resources.ApplyResources(this.valueDataGridViewTextBoxColumn, "valueDataGridViewTextBoxColumn");
            this.valueDataGridViewTextBoxColumn.Name = "valueDataGridViewTextBoxColumn";
            // 
            // MinValueDisplay
            // 
            this.MinValueDisplay.DataPropertyName = "MinValueDisplay";
            resources.ApplyResources(this.MinValueDisplay, "MinValueDisplay");
            this.MinValueDisplay.Name = "MinValueDisplay";
            // 
            // MaxValueDisplay
            // 
            this.MaxValueDisplay.DataPropertyName = "MaxValueDisplay";
            resources.ApplyResources(this.MaxValueDisplay, "MaxValueDisplay");
            this.MaxValueDisplay.Name = "MaxValueDisplay";
            // 
            // isitems
            // 
            this.isitems.DataPropertyName = "isitems";
            resources.ApplyResources(this.isitems, "isitems");
            this.isitems.Name = "isitems";
            // 
            // isreceipt
            // 
            this.isreceipt.DataPropertyName = "isreceipt";
            resources.ApplyResources(this.isreceipt, "isreceipt");
            this.isreceipt.Name = "isreceipt";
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
            // receiptname
            // 
            this.receiptname.DataPropertyName = "receiptname";
            resources.ApplyResources(this.receiptname, "receiptname");
            this.receiptname.Name = "receiptname";
            // 
            // isprintname
            // 
            this.isprintname.DataPropertyName = "isprintname";
            resources.ApplyResources(this.isprintname, "isprintname");
            this.isprintname.Name = "isprintname";
            // 
            // SecProfileName
            // 
            this.SecProfileName.DataPropertyName = "SecProfileName";
            resources.ApplyResources(this.SecProfileName, "SecProfileName");
            this.SecProfileName.Name = "SecProfileName";
            this.SecProfileName.ReadOnly = true;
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
            // DiscountsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "DiscountsUC";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
