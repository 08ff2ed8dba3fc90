/*
 * Lists modifier templates from the shared ModifTemplates cache in a grid and lets the user
 * search, add, edit, duplicate and delete them. The overriding properties hand the base class the
 * grid, binding source, navigation bar, buttons and menu items built in InitializeComponent, so
 * the base class can drive selection, export and the CRUD buttons. Activate and Reload differ only
 * in whether the cache refresh in TemplateReloadMainlist is forced. Add, edit and duplicate each
 * open ModifTemplateForm modally in a matching mode. Typing in the search box rebuilds searchOpt
 * from its text and then filters the grid, or removes the filter when the options are empty.
 */
using GUIs;
using GUIs.Common.Admin;
using GUIs.Keyboard;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    internal class ModifTemplatesUC : VS.VSModifTemplatesUC
    {
        IContainer components;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        internal BindingSource bsMain;
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private UpDownNavigation pNavigation;
        internal Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnDuplicate;
        private Krypton.Toolkit.KryptonButton btnActionsEdit;
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem itemSelectAll;
        private ToolStripMenuItem itemUnselectAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem itemExport;
        private ToolStripMenuItem itemConfigColumns;
        private Krypton.Toolkit.KryptonGroupBox gbSearch;
        private Krypton.Toolkit.KryptonPanel pSimpleSearch;
        private Krypton.Toolkit.KryptonButton btnReset;
        private PictureBox pictureBox3;
        TextBoxKB tbSimpleSearch;
        private Label lSimpleSearch;
        private TableLayoutPanel tableLayoutPanel1;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn categoriesDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn descr;
        private DataGridViewCheckBoxColumn isactiveDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn isdefaultsonly;
        private DataGridViewTextBoxColumn DefaultsOnlyDisplay;
        private DataGridViewTextBoxColumn id;
        /// <summary>
        /// Holds the criteria of the last search. It starts as an empty options object and
        /// GetSearchOptions replaces it rather than changing it, so the filter lambda always sees
        /// whichever instance the field holds when it runs.
        /// </summary>
        StandardDataDb.Entities.ModifTemplates.SearchOptions searchOpt = new StandardDataDb.Entities.ModifTemplates.SearchOptions();

        /// <summary>
        /// The caption and fill docking are set after InitializeComponent so they override any
        /// value from the resources.
        /// </summary>
        public ModifTemplatesUC()
        {
            InitializeComponent();
            this.Text = "Modifiers";
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// The properties from here down to DuplicateButton return the controls created in
        /// InitializeComponent. Reading any of them before the constructor has called
        /// InitializeComponent, for example from the base constructor, gives null.
        /// </summary>
        public override GUIs.Raw.FastKryptonDataGridView Dgv
        {
            get { return dgvMain; }
        }

        public override BindingSource Bs
        {
            get { return bsMain; }
        }

        public override System.Windows.Forms.Panel CrudButtons
        {
            get { return panelButtons; }
        }

        /// <summary>
        /// pNavigation is bound to bsMain in InitializeComponent, so it moves through the same rows
        /// the grid shows.
        /// </summary>
        public override UpDownNavigation NavigationUpDown
        { get { return pNavigation; } }

        /// <summary>
        /// The same menu is set as dgvMain's ContextMenuStrip, so it opens on a right click in the
        /// grid.
        /// </summary>
        public override ContextMenuStrip CmsMenu
        {
            get { return cmsMain; }
        }

        /// <summary>
        /// InitializeComponent attaches no Click handler to any of the menu items; they get their
        /// behaviour only through the objects these properties hand out.
        /// </summary>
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

        /// <summary>
        /// btnDelete, btnNew, btnEdit and btnDuplicate get no Click handler in InitializeComponent,
        /// unlike btnActionsEdit and btnReset; they are reached only through these properties.
        /// </summary>
        public override System.Windows.Forms.Control DeleteButton
        {
            get { return btnDelete; }
        }

        public override System.Windows.Forms.Control AddButton
        {
            get { return btnNew; }
        }

        public override System.Windows.Forms.Control EditButton
        {
            get { return btnEdit; }
        }

        public override System.Windows.Forms.Control DuplicateButton
        {
            get { return btnDuplicate; }
        }

        /// <summary>
        /// Key of the security profile setting that governs access to this screen.
        /// </summary>
        public override string SecProfileAppSettsName
        {
            get { return "secpro_bo_items"; }
        }

        /// <summary>
        /// Activate uses the cached data when possible, while Reload forces a full cache refresh.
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
        /// The grid lists the shared cached collection, so changes made elsewhere to the cache show
        /// up here too.
        /// </summary>
        public override ObservableRangeCollection<ModifTemplates> mainlist
        {
            get { return ModifTemplates.CachedList; }
        }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // Passing null as the version on a forced reload makes the cache refresh
            // unconditionally; otherwise the latest remote version is fetched first so an
            // unchanged cache can be kept.
            ModifTemplates.ReloadCache(null, forceReload ? null : ModifTemplates.RefreshLastRemoteVid(null), true);
            // The cache is refreshed before the base call, so ModifTemplates.CachedList, which
            // mainlist returns, already holds the refreshed data when the base implementation
            // runs.
            return base.TemplateReloadMainlist(forceReload);
        }

        /// <summary>
        /// Puts the caret in the search box only when it can take focus; a hidden or disabled box
        /// is left alone.
        /// </summary>
        public override void SetFocus()
        {
            try
            {
                if (tbSimpleSearch.Enabled && tbSimpleSearch.Visible)
                {
                    this.ActiveControl = tbSimpleSearch;
                    tbSimpleSearch.Focus();
                }
            }
            catch (Exception exc)
            {
                // Every handler in this class logs exceptions through TraceHelper and swallows
                // them. None of them writes to the trace file, and none rethrows into the WinForms
                // event loop.
                TraceHelper.Ex(exc, typeof(ModifTemplatesUC), alsoLogInTraceFile: false);
            }
        }

        /// <summary>
        /// The add, edit and duplicate operations return the saved template only when the dialog
        /// reports success, and null on cancel or on any exception, so callers must treat null as
        /// "nothing changed".
        /// </summary>
        public override ModifTemplates PerformAdd()
        {
            try
            {
                // The dialog is shown modally and disposed by the helper; IsSuccess and
                // ModifTemplate are still read after disposal.
                ModifTemplateForm frm = new ModifTemplateForm(GlobalUserControl.FormMode.NEW, null, this);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                return frm.IsSuccess ? frm.ModifTemplate : null;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(ModifTemplatesUC), alsoLogInTraceFile: false);
                return null;
            }
        }

        /// <summary>
        /// ent is handed to the form as the template to edit. Callers should use the returned
        /// ModifTemplate rather than assume the form changed ent in place.
        /// </summary>
        public override ModifTemplates PerformEdit(ModifTemplates ent)
        {
            try
            {
                ModifTemplateForm frm = new ModifTemplateForm(GlobalUserControl.FormMode.EDIT, ent, this);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                return frm.IsSuccess ? frm.ModifTemplate : null;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(ModifTemplatesUC), alsoLogInTraceFile: false);
                return null;
            }
        }

        /// <summary>
        /// ent is the source the form copies from in DUPLICATE mode. The result is the form's own
        /// ModifTemplate, or null when the dialog did not succeed.
        /// </summary>
        public override ModifTemplates PerformDuplicate(ModifTemplates ent)
        {
            try
            {
                ModifTemplateForm frm = new ModifTemplateForm(GlobalUserControl.FormMode.DUPLICATE, ent, this);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                return frm.IsSuccess ? frm.ModifTemplate : null;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(ModifTemplatesUC), alsoLogInTraceFile: false);
                return null;
            }
        }

        /// <summary>
        /// Opens the modifier actions editor in a popup; it does not reload this grid afterwards.
        /// </summary>
        private void btnActionsEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // A new ModifActionsUC is built on every click and passed with null as the first
                // argument, so nothing from an earlier opening of the editor carries over.
                EntityPopup<ModifActions>.Popup(null, new ModifActionsUC());
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(ModifTemplatesUC), false);
            }
        }

        /// <summary>
        /// Filters the grid with the current search options; exceptions are logged and swallowed so
        /// a bad filter never escapes the UI event.
        /// </summary>
        private void ApplySearchFilter()
        {
            // The filter lambda reads the searchOpt field each time it runs rather than a copy
            // taken here. A later GetSearchOptions call therefore changes what an already applied
            // filter tests.
            try
            {
                // Guards against searchOpt being null, since GetSearchOptions replaces it and
                // ApplySearchFilter can be reached on its own.
                if (this.searchOpt == null) 
                    return;

                // An empty search removes the filter entirely instead of applying a filter that
                // matches everything.
                if (!this.searchOpt.IsEmpty())
                    ApplyFilter(c => searchOpt.DoFilter(c));
                else
                    RemoveFilter();
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(ModifTemplatesUC), false);
            }
        }

        /// <summary>
        /// Must run before ApplySearchFilter so the filter reflects the current text of the box.
        /// Only simpleInput is set, and every other criterion keeps the default of a new
        /// SearchOptions.
        /// </summary>
        private void GetSearchOptions()
        {
            try
            {
                // A fresh options object is built each time so no criterion from an earlier search
                // survives; if reading the text throws, searchOpt may be left as a new, empty
                // instance.
                searchOpt = new ModifTemplates.SearchOptions();
                searchOpt.simpleInput = tbSimpleSearch.Text;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(ModifTemplatesUC), false);
            }

        }

        /// <summary>
        /// Wired to the search box's TextChanged as well as Enter, so the grid is refiltered on
        /// every keystroke; sender and e are not used, which lets the Enter and reset paths pass
        /// their own.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                GetSearchOptions();
                ApplySearchFilter();
                // After each search the caret goes back to the search box, so the user can keep
                // typing after pressing Enter or Reset.
                SetFocus();
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(ModifTemplatesUC), false);
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing a non-empty box raises TextChanged, which already runs btnSearch_Click
                // once. The explicit call below then runs it a second time. If the box was already
                // empty, TextChanged does not fire, and the explicit call is the only search.
                tbSimpleSearch.Text = string.Empty;
                // Reuses the search handler so clearing the box also rebuilds the search options
                // and removes the filter, rather than leaving the old filter applied.
                btnSearch_Click(sender, e);
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(ModifTemplatesUC), false);
            }
        }

        private void enterSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Only Enter triggers a search here; other keys reach the search through
                // TextChanged.
                if (e.KeyChar == (char)Keys.Enter)
                {
                    // e.Handled is left false, so after the search the Enter key still reaches the
                    // text box. null is passed because btnSearch_Click does not use its arguments.
                    btnSearch_Click(sender, null);
                }
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(ModifTemplatesUC), false);
            }
        }

        /// <summary>
        /// Only managed components are disposed here; child controls are released by the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns bsMain and cmsMain, because both were created with this.components
            // as their container in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the controls and binds both the grid and the navigation bar to bsMain, whose item
        /// type is ModifTemplates. AutoGenerateColumns is false, so only the seven declared columns
        /// appear. Each column binds by DataPropertyName, and a name that matches no ModifTemplates
        /// property leaves that column unbound. CategoriesDisplay, DefaultsOnlyModifItemActsDisplay
        /// and id are read-only. Search runs from the box's TextChanged and from its Enter key
        /// press. Only btnActionsEdit and btnReset get Click handlers here.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ePOS.GUI.AdminPanels.ButtonsMgmtUC.ModifTemplatesUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.btnActionsEdit = new Krypton.Toolkit.KryptonButton();
            this.btnDuplicate = new Krypton.Toolkit.KryptonButton();
            this.btnNew = new Krypton.Toolkit.KryptonButton();
            this.btnEdit = new Krypton.Toolkit.KryptonButton();
            this.btnDelete = new Krypton.Toolkit.KryptonButton();
            this.gbSearch = new Krypton.Toolkit.KryptonGroupBox();
            this.pSimpleSearch = new Krypton.Toolkit.KryptonPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lSimpleSearch = new System.Windows.Forms.Label();
            this.btnReset = new Krypton.Toolkit.KryptonButton();
            this.tbSimpleSearch = new GUIs.Keyboard.TextBoxKB();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.categoriesDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isactiveDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isdefaultsonly = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DefaultsOnlyDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).BeginInit();
            this.gbSearch.Panel.SuspendLayout();
            this.gbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).BeginInit();
            this.pSimpleSearch.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // bsMain
            // 
            this.bsMain.AllowNew = true;
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.ModifTemplates);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.dgvMain);
            this.kryptonPanel1.Controls.Add(this.pNavigation);
            this.kryptonPanel1.Controls.Add(this.panelButtons);
            this.kryptonPanel1.Controls.Add(this.gbSearch);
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
            this.nameDataGridViewTextBoxColumn,
            this.categoriesDataGridViewTextBoxColumn,
            this.descr,
            this.isactiveDataGridViewTextBoxColumn,
            this.isdefaultsonly,
            this.DefaultsOnlyDisplay,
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
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            this.pNavigation.RefreshButtonVisible = true;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnActionsEdit);
            this.panelButtons.Controls.Add(this.btnDuplicate);
            this.panelButtons.Controls.Add(this.btnNew);
            this.panelButtons.Controls.Add(this.btnEdit);
            this.panelButtons.Controls.Add(this.btnDelete);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // btnActionsEdit
            // 
            resources.ApplyResources(this.btnActionsEdit, "btnActionsEdit");
            this.btnActionsEdit.Name = "btnActionsEdit";
            this.btnActionsEdit.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnActionsEdit.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnActionsEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnActionsEdit.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnActionsEdit.Values.ExtraText = resources.GetString("btnActionsEdit.Values.ExtraText");
            this.btnActionsEdit.Values.Text = resources.GetString("btnActionsEdit.Values.Text");
            this.btnActionsEdit.Click += new System.EventHandler(this.btnActionsEdit_Click);
            // 
            // btnDuplicate
            // 
            resources.ApplyResources(this.btnDuplicate, "btnDuplicate");
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.OliveDrab;
            this.btnDuplicate.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.btnDuplicate.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnDuplicate.Values.Text = resources.GetString("btnDuplicate.Values.Text");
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
            this.pSimpleSearch.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.pSimpleSearch, "pSimpleSearch");
            this.pSimpleSearch.Name = "pSimpleSearch";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.pictureBox3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lSimpleSearch, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnReset, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbSimpleSearch, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.BackgroundImage = global::ePOS.Properties.Resources.search;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // lSimpleSearch
            // 
            resources.ApplyResources(this.lSimpleSearch, "lSimpleSearch");
            this.lSimpleSearch.BackColor = System.Drawing.Color.Transparent;
            this.lSimpleSearch.ForeColor = System.Drawing.Color.Black;
            this.lSimpleSearch.Name = "lSimpleSearch";
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnReset.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnReset.Values.Text = resources.GetString("btnReset.Values.Text");
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // tbSimpleSearch
            // 
            resources.ApplyResources(this.tbSimpleSearch, "tbSimpleSearch");
            this.tbSimpleSearch.KeyboardCheckGlobalFirst = true;
            this.tbSimpleSearch.KeyboardISACTIVE = true;
            this.tbSimpleSearch.KeyboardLocalOn = true;
            this.tbSimpleSearch.KeyboardUseNumericOnly = false;
            this.tbSimpleSearch.KeyboardUseNumericTextMode = false;
            this.tbSimpleSearch.Name = "tbSimpleSearch";
            this.tbSimpleSearch.OmitAutomaticUppercase = false;
            this.tbSimpleSearch.OmitNewLineChars = false;
            this.tbSimpleSearch.TextChanged += new System.EventHandler(this.btnSearch_Click);
            this.tbSimpleSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.enterSearch_KeyPress);
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "name";
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.nameDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // categoriesDataGridViewTextBoxColumn
            // 
            this.categoriesDataGridViewTextBoxColumn.DataPropertyName = "CategoriesDisplay";
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.categoriesDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.categoriesDataGridViewTextBoxColumn, "categoriesDataGridViewTextBoxColumn");
            this.categoriesDataGridViewTextBoxColumn.Name = "categoriesDataGridViewTextBoxColumn";
            this.categoriesDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // descr
            // 
            this.descr.DataPropertyName = "descr";
            resources.ApplyResources(this.descr, "descr");
            this.descr.Name = "descr";
            // 
            // isactiveDataGridViewTextBoxColumn
            // 
            this.isactiveDataGridViewTextBoxColumn.DataPropertyName = "isactive";
            resources.ApplyResources(this.isactiveDataGridViewTextBoxColumn, "isactiveDataGridViewTextBoxColumn");
            this.isactiveDataGridViewTextBoxColumn.Name = "isactiveDataGridViewTextBoxColumn";
            // 
            // isdefaultsonly
            // 
            this.isdefaultsonly.DataPropertyName = "isdefaultsonly";
            resources.ApplyResources(this.isdefaultsonly, "isdefaultsonly");
            this.isdefaultsonly.Name = "isdefaultsonly";
            // 
            // DefaultsOnlyDisplay
            // 
            this.DefaultsOnlyDisplay.DataPropertyName = "DefaultsOnlyModifItemActsDisplay";
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DefaultsOnlyDisplay.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.DefaultsOnlyDisplay, "DefaultsOnlyDisplay");
            this.DefaultsOnlyDisplay.Name = "DefaultsOnlyDisplay";
            this.DefaultsOnlyDisplay.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // ModifTemplatesUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "ModifTemplatesUC";
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).EndInit();
            this.gbSearch.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).EndInit();
            this.gbSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).EndInit();
            this.pSimpleSearch.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
