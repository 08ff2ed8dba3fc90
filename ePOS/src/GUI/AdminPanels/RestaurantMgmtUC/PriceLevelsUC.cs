/*
 * Shows price levels in a grid bound to bsMain, which reads the shared PriceLevels.CachedList, and
 * lets the base VSPriceLevelsUC drive loading, filtering, adding, editing, deleting and reordering
 * through the overridden control properties. On a reload the cache is refreshed first, then the
 * base list reload runs, then searchOpt is applied as a filter, so searchOpt must be set before
 * the control loads. Add and edit open PriceLevelForm and hand back the saved entity or null. The
 * context-menu copy and clear actions call the static PriceLevels methods for the selected rows,
 * report a count, and then refresh the bound list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GUIs;
using GUIs.Raw;
using GUIs.Common.Admin;
using ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using ePOS.Properties;
using BlvHelper = GUIs.BlvHelper;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    /// <summary>
    /// Back-office list of price levels. Loading, filtering, CRUD wiring and reordering come from
    /// the base class through the overrides below. This class adds colour swatches, guards for
    /// cost-type levels, and the copy and clear price actions.
    /// </summary>
    internal class PriceLevelsUC : VSPriceLevelsUC
    {
        /// <summary>
        /// Owns the context menu strip and the binding source, which are both created with this
        /// container, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_ParentName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBgcolor;
        private System.Windows.Forms.DataGridViewTextBoxColumn descr;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isasknewtable;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isasknewtab;
        private System.Windows.Forms.DataGridViewTextBoxColumn PeriodsDisplayNames;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isaskcustomer;
        private System.Windows.Forms.DataGridViewCheckBoxColumn iscustomerrequired;
        private System.Windows.Forms.DataGridViewCheckBoxColumn iscustomerfees;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isprintguestcheck;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isprintsalesreceipt;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isprintkitchen;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ischarge;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isdiscount;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isasktag_tab;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isasktag_table;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isasktag_start_tab;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isasktag_start_table;
        private System.Windows.Forms.DataGridViewTextBoxColumn hms_nr;
        private System.Windows.Forms.DataGridViewTextBoxColumn comm_rate;
        private System.Windows.Forms.DataGridViewTextBoxColumn comm_prio;
        private System.Windows.Forms.DataGridViewTextBoxColumn SecProfileName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn loop_autocreate;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isactiveDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayweight;
        /// <summary>
        /// Typed to PriceLevels. Its CurrentChanged event sets which buttons are enabled, and its
        /// positions line up with grid row indexes, which both menu actions rely on to find
        /// entities.
        /// </summary>
        private System.Windows.Forms.BindingSource bsMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        /// <summary>
        /// Internal rather than private so code in the same assembly can reach the grid.
        /// AutoGenerateColumns is off, so only the columns built in InitializeComponent appear, in
        /// FullRowSelect mode.
        /// </summary>
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        /// <summary>
        /// Navigates bsMain directly and shows its own refresh button.
        /// </summary>
        private UpDownNavigation pNavigation;
        private Krypton.Toolkit.KryptonButton btnDown;
        private Krypton.Toolkit.KryptonButton btnUp;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        /// <summary>
        /// Wired to itemCopyFromPrices_Click. The remaining menu items get no Click handler in this
        /// class and are only exposed through the overrides.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem itemCopyFromPrices;
        /// <summary>
        /// Wired to itemDeletePrices_Click, despite the different name.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem itemClearPrices;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Public so a caller can set filter options before the control loads. The copy-to popup
        /// uses this to hide levels from the list.
        /// </summary>
        public PriceLevels.SearchOptions searchOpt = new PriceLevels.SearchOptions();
        /// <summary>
        /// Docks to fill its host, so the same control works embedded in a panel or as the picker
        /// inside the copy popup.
        /// </summary>
        public PriceLevelsUC()
        {
            InitializeComponent();
            this.Text = "Price Levels";
            this.Dock = DockStyle.Fill;
        }
        /// <summary>
        /// These overrides give the base class the concrete grid, binding source, buttons and menu
        /// items it operates on. Renaming or replacing a control here changes what the base wires
        /// up.
        /// </summary>
        public override FastKryptonDataGridView Dgv => dgvMain;
        public override BindingSource Bs => bsMain;
        public override Panel CrudButtons => panelButtons;
        public override UpDownNavigation NavigationUpDown => pNavigation;
        public override ContextMenuStrip CmsMenu => cmsMain;
        public override ToolStripMenuItem CmsMenuItem_SelectAll => itemSelectAll;
        public override ToolStripMenuItem CmsMenuItem_SelectNone => itemUnselectAll;
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns => itemConfigColumns;
        public override ToolStripMenuItem CmsMenuItem_Export => itemExport;
        public override Control DeleteButton => btnDelete;
        public override Control AddButton => btnNew;
        public override Control EditButton => btnEdit;
        public override Control MoveUpButton => btnUp;
        public override Control MoveDownButton => btnDown;
        public override string SecProfileAppSettsName => "secpro_bo_floordesigner";

        /// <summary>
        /// Activate passes false and Reload passes true to the same template. That flag is the only
        /// difference between the two.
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
        /// The grid shows the shared cached list, so a reload here updates the same collection that
        /// other users of PriceLevels.CachedList see.
        /// </summary>
        public override ObservableRangeCollection<PriceLevels> mainlist => PriceLevels.CachedList;

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // A forced reload passes null instead of the refreshed remote version, so the cache
            // reload is not tied to the last known remote version.
            PriceLevels.ReloadCache(null, forceReload ? null : PriceLevels.RefreshLastRemoteVid(null), true);
            
            // The base result is returned unchanged. The filter step that follows does not affect
            // it, and its errors are logged inside ApplySearchFilter.
            bool ret = base.TemplateReloadMainlist(forceReload);
            
            // Runs after the base reload so the current search options are applied to the freshly
            // loaded list. With empty options, any earlier filter is removed.
            ApplySearchFilter();

            return ret;
        }
        
        /// <summary>
        /// Returns the new entity only when the form reports success. A cancelled dialog and a
        /// thrown exception both give null, and an exception is also logged.
        /// </summary>
        public override PriceLevels PerformAdd()
        {
            try
            {
                var form = new PriceLevelForm(GlobalUserControl.FormMode.NEW, null, this);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                return form.IsSuccess ? form.PriceLvl : null;
              
            }
            catch (Exception e)
            {
                TraceHelper.Ex(e, typeof(PriceLevelsUC));
                return null;
            }
        }
        /// <summary>
        /// A null ent throws at IsCostType. The catch logs it and returns null, so callers see the
        /// same result as a cancel.
        /// </summary>
        public override PriceLevels PerformEdit(PriceLevels ent)
        {
            try
            {
                // Cost-type levels never open the edit form. Null is returned, the same as a
                // cancelled dialog.
                if (ent.IsCostType)
                { return null; }
                
                var form = new PriceLevelForm(GlobalUserControl.FormMode.EDIT, ent, this);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                return form.IsSuccess ? form.PriceLvl : null;
              
            }
            catch (Exception e)
            {
                TraceHelper.Ex(e, typeof(PriceLevelsUC));
                return null;
            }
        }


        /// <summary>
        /// Runs for every cell that is painted. Only the colour column is styled, and all other
        /// columns fall through untouched.
        /// </summary>
        private void dgvMain_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // This column has no DataPropertyName, so its only content is the colour painted
                // here.
                if (e.ColumnIndex == colBgcolor.Index)
                {
                    // A null entity for this row leaves the default cell style in place.
                    var cc = GetBsByIndex(e.RowIndex);
                    if (cc == null) { return; }
                    // A missing backcolor shows as white. The selection colour is set to the same
                    // value so the swatch stays visible on a selected row.
                    var colorVal = cc.backcolor.HasValue ? Color.FromArgb(cc.backcolor.Value) : Color.White;
                    // The stored int is read as 32-bit ARGB. For example, -65536 is 0xFFFF0000,
                    // which gives an opaque red swatch.
                    e.CellStyle.BackColor = colorVal;
                    e.CellStyle.SelectionBackColor = colorVal;                   
                }  
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(PriceLevelsUC));
            }
        }

        /// <summary>
        /// Example: selecting a cost-type level leaves Up and Down enabled but turns off Edit and
        /// Delete. With no current item all four are disabled.
        /// </summary>
        private void bsMain_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                var pLvl = GetBsCurrent();
                var bEnable = pLvl != null;
                // Both checks short-circuit, so a null current item never reaches IsCostType.
                // Cost-type levels can be moved but not edited or deleted.
                btnDelete.Enabled = bEnable && (!pLvl.IsCostType);
                btnEdit.Enabled = bEnable && (!pLvl.IsCostType);
                btnUp.Enabled = bEnable;
                btnDown.Enabled = bEnable;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(PriceLevelsUC));
            }
        }
        
        /// <summary>
        /// DoFilter is evaluated per item by the base ApplyFilter, so a change to searchOpt takes
        /// effect only on the next call.
        /// </summary>
        private void ApplySearchFilter()
        {
            try
            {
                // A null searchOpt leaves any existing filter untouched rather than clearing it.
                if (searchOpt == null) return;
                
                if (!searchOpt.IsEmpty())
                {
                    ApplyFilter(c => searchOpt.DoFilter(c));
                }
                else
                {
                    RemoveFilter();
                }
            }
            catch (Exception e)
            {
                TraceHelper.Ex(e, typeof(PriceLevelsUC));
            }
        }

        /// <summary>
        /// Clears prices for every selected level. Nothing happens with no selection, and only Yes
        /// proceeds, so No and Cancel both abort.
        /// </summary>
        private void itemDeletePrices_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.Dgv.SelectedRows.Count == 0) return;

                var res = MessageBox.Show($"Are you sure you want to delete prices for {this.Dgv.SelectedRows.Count} selected price levels?",
                                    "DELETE PRICES", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if(res != DialogResult.Yes) return;

                // The sum covers all selected rows. For example, three rows returning 4, -1 and 2
                // give nUpd = 6.
                int nUpd = 0;
                for (int i = 0; i < this.Dgv.SelectedRows.Count; i++)
                {

                    DataGridViewRow r = this.Dgv.SelectedRows[i];
                    // The grid row index is used as the binding-source position to map the row
                    // back to its entity.
                    var pLvl = BlvHelper.GetByIndex<PriceLevels>(bsMain, r.Index);
                    if (pLvl == null) continue;
                    var count = PriceLevels.DeletePrices(null, pLvl);
                    // A result of -1 is skipped rather than added, so the total counts only levels
                    // whose prices were actually deleted.
                    if(count > -1) nUpd += count;
                }

                // The message is shown even when nUpd is 0, for example when every level returned
                // -1.
                MessageBox.Show($"{nUpd} items have been changed", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Refreshes the list so the changed prices are reflected after the bulk change.
                this.RefreshBindlist();
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(PriceLevelsUC));
            }
        }

        private void itemCopyFromPrices_Click(object sender, EventArgs e)
        {
            try
            {
                // Copying needs exactly one source level. Zero or several selected rows only show
                // a warning.
                if (this.Dgv.SelectedRows.Count != 1)
                {
                    MessageBox.Show($"Please select only 1 price level", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The same row-index-to-position mapping as in the clear action. If the grid is
                // sorted differently from bsMain, the wrong level would be picked.
                DataGridViewRow r = this.Dgv.SelectedRows[0];
                var plSrc = BlvHelper.GetByIndex<PriceLevels>(bsMain, r.Index);
                if (plSrc == null) return;

                // The picker is a fresh PriceLevelsUC filtered to exclude the source and the
                // cost-price levels. This keeps the source from becoming its own target, and a
                // cost-price level from becoming a destination.
                PriceLevels plDest = EntityPopup<PriceLevels>.Popup(
                        title: "Copy To",
                        uc: new PriceLevelsUC(){searchOpt = new PriceLevels.SearchOptions { exclPriceLevels = new List<PriceLevels> {plSrc}, exclCostPrice = true }}) as PriceLevels;
                
                // A closed picker with nothing chosen ends the action without any prompt.
                if (plDest == null) return;

                var res = MessageBox.Show("Are you sure you want to copy prices from '" + plSrc.name +"' to '" + plDest.name +"'?",
                                    "COPY PRICES", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (res != DialogResult.Yes) return;

                // This second prompt does not cancel the copy. No and Cancel both mean existing
                // destination prices are kept, and only Yes overwrites them.
                res = MessageBox.Show("Do you want to override existing prices in '" + plDest.name + "' too?",
                                    "OVERRIDE EXISTING PRICES", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                // A closed second dialog counts as No, so the copy still runs without overwriting.
                bool overrideExisting = res == DialogResult.Yes;
                // The returned count is shown as-is, without the -1 check used when clearing
                // prices.
                var count = PriceLevels.CopyPrices(null, plSrc, plDest, overrideExisting);
                MessageBox.Show($"{count} items have been changed", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

                this.RefreshBindlist();
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(PriceLevelsUC));
            }
        }

        /// <summary>
        /// Disposes the container first, which releases bsMain and cmsMain, then lets the base
        /// dispose the child controls.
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
        /// Builds the panels, buttons, grid columns and context menu, and takes texts and layout
        /// from the resource file. It attaches the four event handlers this class defines:
        /// CellFormatting, CurrentChanged and the two menu clicks. Column order in AddRange is the
        /// initial display order, though users may reorder columns. The comm_rate column uses the
        /// format "0.###%", which multiplies by 100, so a stored 0.125 displays as 12.5%.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PriceLevelsUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemCopyFromPrices = new System.Windows.Forms.ToolStripMenuItem();
            this.itemClearPrices = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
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
            this.typeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_ParentName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBgcolor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isasknewtable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isasknewtab = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.PeriodsDisplayNames = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isaskcustomer = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.iscustomerrequired = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.iscustomerfees = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isprintguestcheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isprintsalesreceipt = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isprintkitchen = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ischarge = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isdiscount = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isasktag_tab = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isasktag_table = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isasktag_start_tab = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isasktag_start_table = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.hms_nr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comm_rate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comm_prio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SecProfileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.loop_autocreate = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isactiveDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayweight = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.dgvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.typeDisplay,
            this.col_ParentName,
            this.colBgcolor,
            this.descr,
            this.isasknewtable,
            this.isasknewtab,
            this.PeriodsDisplayNames,
            this.isaskcustomer,
            this.iscustomerrequired,
            this.iscustomerfees,
            this.isprintguestcheck,
            this.isprintsalesreceipt,
            this.isprintkitchen,
            this.ischarge,
            this.isdiscount,
            this.isasktag_tab,
            this.isasktag_table,
            this.isasktag_start_tab,
            this.isasktag_start_table,
            this.hms_nr,
            this.comm_rate,
            this.comm_prio,
            this.SecProfileName,
            this.loop_autocreate,
            this.isactiveDataGridViewCheckBoxColumn,
            this.id,
            this.displayweight});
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
            this.itemCopyFromPrices,
            this.itemClearPrices,
            this.toolStripSeparator1,
            this.itemSelectAll,
            this.itemUnselectAll,
            this.toolStripSeparator2,
            this.itemExport,
            this.itemConfigColumns});
            this.cmsMain.Name = "cmsArticles";
            this.cmsMain.ShowImageMargin = false;
            // 
            // itemCopyFromPrices
            // 
            this.itemCopyFromPrices.Name = "itemCopyFromPrices";
            resources.ApplyResources(this.itemCopyFromPrices, "itemCopyFromPrices");
            this.itemCopyFromPrices.Click += new System.EventHandler(this.itemCopyFromPrices_Click);
            // 
            // itemClearPrices
            // 
            this.itemClearPrices.Name = "itemClearPrices";
            resources.ApplyResources(this.itemClearPrices, "itemClearPrices");
            this.itemClearPrices.Click += new System.EventHandler(this.itemDeletePrices_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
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
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.PriceLevels);
            this.bsMain.CurrentChanged += new System.EventHandler(this.bsMain_CurrentChanged);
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
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nameDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // typeDisplay
            // 
            this.typeDisplay.DataPropertyName = "typeDisplay";
            resources.ApplyResources(this.typeDisplay, "typeDisplay");
            this.typeDisplay.Name = "typeDisplay";
            this.typeDisplay.ReadOnly = true;
            // 
            // col_ParentName
            // 
            this.col_ParentName.DataPropertyName = "ParentName";
            resources.ApplyResources(this.col_ParentName, "col_ParentName");
            this.col_ParentName.Name = "col_ParentName";
            this.col_ParentName.ReadOnly = true;
            this.col_ParentName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colBgcolor
            // 
            resources.ApplyResources(this.colBgcolor, "colBgcolor");
            this.colBgcolor.Name = "colBgcolor";
            this.colBgcolor.ReadOnly = true;
            // 
            // descr
            // 
            this.descr.DataPropertyName = "descr";
            resources.ApplyResources(this.descr, "descr");
            this.descr.Name = "descr";
            // 
            // isasknewtable
            // 
            this.isasknewtable.DataPropertyName = "isasknewtable";
            resources.ApplyResources(this.isasknewtable, "isasknewtable");
            this.isasknewtable.Name = "isasknewtable";
            // 
            // isasknewtab
            // 
            this.isasknewtab.DataPropertyName = "isasknewtab";
            resources.ApplyResources(this.isasknewtab, "isasknewtab");
            this.isasknewtab.Name = "isasknewtab";
            // 
            // PeriodsDisplayNames
            // 
            this.PeriodsDisplayNames.DataPropertyName = "DisplayGroupsDisplayNames";
            resources.ApplyResources(this.PeriodsDisplayNames, "PeriodsDisplayNames");
            this.PeriodsDisplayNames.Name = "PeriodsDisplayNames";
            this.PeriodsDisplayNames.ReadOnly = true;
            // 
            // isaskcustomer
            // 
            this.isaskcustomer.DataPropertyName = "isaskcustomer";
            resources.ApplyResources(this.isaskcustomer, "isaskcustomer");
            this.isaskcustomer.Name = "isaskcustomer";
            // 
            // iscustomerrequired
            // 
            this.iscustomerrequired.DataPropertyName = "iscustomerrequired";
            resources.ApplyResources(this.iscustomerrequired, "iscustomerrequired");
            this.iscustomerrequired.Name = "iscustomerrequired";
            // 
            // iscustomerfees
            // 
            this.iscustomerfees.DataPropertyName = "iscustomerfees";
            resources.ApplyResources(this.iscustomerfees, "iscustomerfees");
            this.iscustomerfees.Name = "iscustomerfees";
            // 
            // isprintguestcheck
            // 
            this.isprintguestcheck.DataPropertyName = "isprintguestcheck";
            resources.ApplyResources(this.isprintguestcheck, "isprintguestcheck");
            this.isprintguestcheck.Name = "isprintguestcheck";
            // 
            // isprintsalesreceipt
            // 
            this.isprintsalesreceipt.DataPropertyName = "isprintsalesreceipt";
            resources.ApplyResources(this.isprintsalesreceipt, "isprintsalesreceipt");
            this.isprintsalesreceipt.Name = "isprintsalesreceipt";
            // 
            // isprintkitchen
            // 
            this.isprintkitchen.DataPropertyName = "isprintkitchen";
            resources.ApplyResources(this.isprintkitchen, "isprintkitchen");
            this.isprintkitchen.Name = "isprintkitchen";
            // 
            // ischarge
            // 
            this.ischarge.DataPropertyName = "ischarge";
            resources.ApplyResources(this.ischarge, "ischarge");
            this.ischarge.Name = "ischarge";
            // 
            // isdiscount
            // 
            this.isdiscount.DataPropertyName = "isdiscount";
            resources.ApplyResources(this.isdiscount, "isdiscount");
            this.isdiscount.Name = "isdiscount";
            // 
            // isasktag_tab
            // 
            this.isasktag_tab.DataPropertyName = "isasktag_tab";
            resources.ApplyResources(this.isasktag_tab, "isasktag_tab");
            this.isasktag_tab.Name = "isasktag_tab";
            // 
            // isasktag_table
            // 
            this.isasktag_table.DataPropertyName = "isasktag_table";
            resources.ApplyResources(this.isasktag_table, "isasktag_table");
            this.isasktag_table.Name = "isasktag_table";
            // 
            // isasktag_start_tab
            // 
            this.isasktag_start_tab.DataPropertyName = "isasktag_start_tab";
            resources.ApplyResources(this.isasktag_start_tab, "isasktag_start_tab");
            this.isasktag_start_tab.Name = "isasktag_start_tab";
            // 
            // isasktag_start_table
            // 
            this.isasktag_start_table.DataPropertyName = "isasktag_start_table";
            resources.ApplyResources(this.isasktag_start_table, "isasktag_start_table");
            this.isasktag_start_table.Name = "isasktag_start_table";
            // 
            // hms_nr
            // 
            this.hms_nr.DataPropertyName = "hms_nr";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.hms_nr.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.hms_nr, "hms_nr");
            this.hms_nr.Name = "hms_nr";
            // 
            // comm_rate
            // 
            this.comm_rate.DataPropertyName = "comm_rate";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "0.###%";
            this.comm_rate.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.comm_rate, "comm_rate");
            this.comm_rate.Name = "comm_rate";
            // 
            // comm_prio
            // 
            this.comm_prio.DataPropertyName = "comm_prio";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.comm_prio.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.comm_prio, "comm_prio");
            this.comm_prio.Name = "comm_prio";
            // 
            // SecProfileName
            // 
            this.SecProfileName.DataPropertyName = "SecProfileName";
            resources.ApplyResources(this.SecProfileName, "SecProfileName");
            this.SecProfileName.Name = "SecProfileName";
            this.SecProfileName.ReadOnly = true;
            // 
            // loop_autocreate
            // 
            this.loop_autocreate.DataPropertyName = "loop_autocreate";
            resources.ApplyResources(this.loop_autocreate, "loop_autocreate");
            this.loop_autocreate.Name = "loop_autocreate";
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
            // displayweight
            // 
            this.displayweight.DataPropertyName = "displayweight";
            resources.ApplyResources(this.displayweight, "displayweight");
            this.displayweight.Name = "displayweight";
            // 
            // PriceLevelsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "PriceLevelsUC";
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
