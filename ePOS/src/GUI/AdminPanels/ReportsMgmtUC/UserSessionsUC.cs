/*
 * Fills a read-only grid of login sessions by calling Sessions.List with a SearchOptions that
 * TemplateReloadMainlist builds from the date filter, the status combo and, while advanced search
 * is checked, a cash register and a user. The register and user come from entity popups, and each
 * chosen entity is kept in its drop button's Tag. Activate fills the status combo and then
 * reloads. Search reloads, while Reset only clears the inputs. The base class reaches the grid,
 * binding source, navigation and context menu through the overridden properties. Each change of
 * the current row re-checks whether the session has receipts or audit-trail entries and enables
 * the two buttons that open those lists for that session.
 */
using GUIs;
using GUIs.Common;
using GUIs.Raw;
using StandardPure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using static StandardDataDb.Entities.Sessions;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    /// <summary>
    /// Read-only list of login sessions, at most 30 per load, filtered by date range, status, cash
    /// register and user. The selected session can be opened in its receipts or audit-trail list.
    /// </summary>
    internal class UserSessionsUC : VS.VSUserSessionsUC
    {
        /// <summary>
        /// When set before Activate, this status always wins over the status combo, and the search
        /// box is hidden so the user cannot change the filter.
        /// </summary>
        public StandardDataDb.Entities.Sessions.SessionStatus? searchSessionStatus = null;

        /// <summary>
        /// Container that owns bsMain and cmsMain, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource bsMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnShowReceipts;
        /// <summary>
        /// Internal rather than private, so other code in the assembly can reach the grid directly.
        /// The base class gets it through Dgv.
        /// </summary>
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        private Krypton.Toolkit.KryptonButton btnShowAuditrial;
        private Krypton.Toolkit.KryptonGroupBox gbSearch;
        private GUIs.Raw.EntityDropButton cbCR;
        private GUIs.Raw.EntityDropButton cbUser;
        private Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private Krypton.Toolkit.KryptonButton btnSearch;
        private Krypton.Toolkit.KryptonButton btnReset;
        private Krypton.Toolkit.KryptonCheckBox bStatus;
        private GUIs.Keyboard.KryptonComboBoxKB cbStatus;
        private Krypton.Toolkit.KryptonButton btnUser_Clear;
        private Krypton.Toolkit.KryptonButton btnCR_Clear;
        private Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private Krypton.Toolkit.KryptonPanel pSimpleSearch;
        private Krypton.Toolkit.KryptonCheckBox bAdvancedSearch;
        private Krypton.Toolkit.KryptonPanel pAdvancedSearch;
        private ePOS.GUI.Controls.Report.FilterCalendarsCustom filterDates;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        /// <summary>
        /// Grid columns, each bound to a Sessions property through DataPropertyName in
        /// InitializeComponent. The three time columns read the *Local properties and format them
        /// with "G".
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn TypeDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn created;
        private System.Windows.Forms.DataGridViewTextBoxColumn Finished;
        private System.Windows.Forms.DataGridViewTextBoxColumn CashRegisterNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn usernameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn statusDisplayDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ping;
        private System.Windows.Forms.DataGridViewTextBoxColumn appver;
        private System.Windows.Forms.DataGridViewTextBoxColumn appmodeEnum;
        private System.Windows.Forms.DataGridViewTextBoxColumn hostname;
        private System.Windows.Forms.DataGridViewTextBoxColumn hostip;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;

        /// <summary>
        /// Text is assigned after InitializeComponent, so the literal title wins over anything the
        /// resources applied to the control.
        /// </summary>
        public UserSessionsUC()
        {
            InitializeComponent();
            this.Text = "Login History";
            this.Dock = DockStyle.Fill;
        }

        #region Base Members
        /// <summary>
        /// These overrides hand the designer-built controls and menu items to the base class's
        /// abstract members.
        /// </summary>
        public override FastKryptonDataGridView Dgv { get { return this.dgvMain; } }
        public override BindingSource Bs { get { return this.bsMain; } }
        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown { get { return this.pNavigation; } }
        public override ContextMenuStrip CmsMenu { get { return this.cmsMain; } }
        public override ToolStripMenuItem CmsMenuItem_SelectAll { get { return this.itemSelectAll; } }
        public override ToolStripMenuItem CmsMenuItem_SelectNone { get { return this.itemUnselectAll; } }
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return this.itemConfigColumns; } }
        public override ToolStripMenuItem CmsMenuItem_Export { get { return this.itemExport; } }
        public override string SecProfileAppSettsName { get { return "secpro_bo_audittrial"; } }
        /// <summary>
        /// The grid is also set ReadOnly in InitializeComponent, so no cell can be edited.
        /// </summary>
        public override bool FrozenDgvReadonly { get { return true; } }
        /// <summary>
        /// Errors are logged and reported as false instead of being thrown to the caller.
        /// </summary>
        public override bool Activate()
        {
            try
            {
                // The combo is filled with SessionStatus values before the first Reload, so a
                // checked status box has items to pick from.
                CtrlHelper.SetEnums<SessionStatus>(this.cbStatus);
                // The date, register and user inputs are hidden but still read by
                // TemplateReloadMainlist. Their state at activation therefore still filters the
                // list.
                if (this.searchSessionStatus != null)
                {
                    this.gbSearch.Enabled = false;
                    this.gbSearch.Visible = false;
                }
                // Reload's result is not checked, so Activate returns true even when invalid dates
                // stop the load.
                this.Reload();
                return true;
            }
            catch (System.Exception ex)
            {
                TraceHelper.Ex(ex);
                return false;
            }
        }
        /// <summary>
        /// Always asks the base template for a forced reload. The query itself is built in
        /// TemplateReloadMainlist.
        /// </summary>
        public override bool Reload()
        {
            return this.TemplateBeginReloadEnd(true);
        }
        /// <summary>
        /// Status trace: with searchSessionStatus null and bStatus unchecked, cbStatus is disabled,
        /// so status is null and sessions of every status match. With bStatus checked and a value
        /// selected, that value is sent. Register and user are sent only while bAdvancedSearch is
        /// checked, even if a picker still holds an entity.
        /// </summary>
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // Invalid date input stops the reload before any query runs, and the current list
            // stays as it was.
            if (!this.filterDates.ValidateFields())
                return false;

            // If the date filter is disabled, no date bounds are sent. Only the first value set
            // from the filter is used.
            StandardDataDb.Entities.ReportFilters.ReportFilterValues reportFilter = this.filterDates.Enabled ? this.filterDates.GetValues().FirstOrDefaultNullSafe() : null;

            // Each criterion left null means "no restriction" for that field.
            SearchOptions searchOpt = new SearchOptions()
            {
                fromCreated = reportFilter?.FromDate,
                toCreated = reportFilter?.ToDate,
                status = this.searchSessionStatus ?? (this.cbStatus.Enabled && this.cbStatus.SelectedValue != null ? (StandardDataDb.Entities.Sessions.SessionStatus)this.cbStatus.SelectedValue : (StandardDataDb.Entities.Sessions.SessionStatus?)null),
                cr = this.bAdvancedSearch.Checked ? this.cbCR.Tag as StandardDataDb.Entities.CashRegisters : null,
                user = this.bAdvancedSearch.Checked ? this.cbUser.Tag as StandardDataDb.Entities.Users : null
            };

            // Loads through the base template with a cap of 30 rows, so older sessions past the
            // limit never appear.
            this.TaskRunTemplateReloadMainlist(forceReload,
                                        () => StandardDataDb.Entities.Sessions.List(null, searchOpt, 30));
            return true;
        }
        #endregion

        #region Actions
        /// <summary>
        /// Reloads with whatever the inputs hold now. Exceptions are logged and the list is left
        /// unchanged.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                this.Reload();
            }
            catch (System.Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                this.filterDates.ClearValue();
                // Unchecking also disables cbStatus through its CheckedChanged handler, which
                // drops the status criterion.
                this.bStatus.Checked = false;
                // The clear handlers ignore their arguments, so calling them with nulls is enough.
                // Reset only clears the inputs and does not reload the list.
                this.btnCR_Clear_Click(null, null);
                this.btnUser_Clear_Click(null, null);
            }
            catch (System.Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }
        private void bAdvancedSearch_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only visibility changes here. Whether the register and user criteria apply is
                // decided by the Checked state at search time.
                this.pAdvancedSearch.Visible = this.bAdvancedSearch.Checked;
            }
            catch (System.Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }
        /// <summary>
        /// Opens the register list with the current Tag passed in. A result that is not a
        /// CashRegisters counts as null and falls back to the previous Tag.
        /// </summary>
        private void cbCR_Click(object sender, EventArgs e)
        {
            try
            {
                // A cancelled popup yields null, so the ?? keeps the previous selection instead of
                // clearing it. Only the clear button removes it.
                var cr = EntityPopup<StandardDataDb.Entities.CashRegisters>.Popup(null, new SystemMgmtUC.CRsUC(), this.cbCR.Tag, false, true, true, false, true, false, false, null, true, null, true, false) as StandardDataDb.Entities.CashRegisters
                         ?? this.cbCR.Tag as StandardDataDb.Entities.CashRegisters;
                // The button text shows the register number, and Tag holds the entity the search
                // reads.
                this.cbCR.Text = cr != null ? cr.nr.ToString() : null;
                // Tag is the value the search reads, and Text only displays it. Both are kept in
                // step here and in btnCR_Clear_Click.
                this.cbCR.Tag = cr;
            }
            catch (System.Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }
        /// <summary>
        /// Opening from the drop arrow runs the same picker as a click.
        /// </summary>
        private void cbCR_DropDown(object sender, Krypton.Toolkit.ContextPositionMenuArgs e)
        {
            cbCR_Click(sender, e);
        }
        /// <summary>
        /// Both Text and Tag must be cleared. Clearing only the text would leave the register
        /// filter active, because the search reads Tag.
        /// </summary>
        private void btnCR_Clear_Click(object sender, EventArgs e)
        {
            try
            {
                this.cbCR.Text = null;
                this.cbCR.Tag = null;
            }
            catch (System.Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }
        /// <summary>
        /// Opens the user list with the current Tag passed in. A result that is not a Users counts
        /// as null and keeps the prior user.
        /// </summary>
        private void cbUser_Click(object sender, EventArgs e)
        {
            try
            {
                // Same rule as the register picker: cancelling keeps the current user. Clearing is
                // done only by btnUser_Clear.
                var user = EntityPopup<StandardDataDb.Entities.Users>.Popup(null, new SystemMgmtUC.UsersUC(), this.cbUser.Tag, false, true, true, false, true, false, false, null, true, null, true, false) as StandardDataDb.Entities.Users
                           ?? this.cbUser.Tag as StandardDataDb.Entities.Users;
                // The button shows the user's name, and Tag keeps the entity the search reads.
                this.cbUser.Text = user != null ? user.name : null;
                this.cbUser.Tag = user;
            }
            catch (System.Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }
        /// <summary>
        /// The drop arrow opens the same user picker as a click.
        /// </summary>
        private void cbUser_DropDown(object sender, Krypton.Toolkit.ContextPositionMenuArgs e)
        {
            cbUser_Click(sender, e);
        }
        /// <summary>
        /// Clears the user criterion. The next search then matches every user, even with advanced
        /// search on.
        /// </summary>
        private void btnUser_Clear_Click(object sender, EventArgs e)
        {
            try
            {
                this.cbUser.Text = null;
                this.cbUser.Tag = null;
            }
            catch (System.Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }
        /// <summary>
        /// The status criterion counts only while cbStatus is enabled, so this checkbox is what
        /// switches the status filter on and off.
        /// </summary>
        private void bStatus_CheckedChanged(object sender, EventArgs e)
        {
            this.cbStatus.Enabled = this.bStatus.Checked;
        }
        /// <summary>
        /// bsMain_CurrentChanged enables this button only when a current session has receipts.
        /// </summary>
        private void btnShowReceipts_Click(object sender, EventArgs e)
        {
            try
            {
                // The popup opens a receipts list limited to the current session, with no
                // preselected item.
                EntityPopup<StandardDataDb.Entities.Receipts>.Popup(null, new ReceiptsUC() { searchSession = this.GetBsCurrent() },
                                    null, false, false, true, false, false, false, false, null, false, "&CLOSE", true, false);
            }
            catch (System.Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }
        /// <summary>
        /// bsMain_CurrentChanged enables this button only when the current session has audit-trail
        /// entries.
        /// </summary>
        private void btnShowAuditrial_Click(object sender, EventArgs e)
        {
            try
            {
                // The popup opens an audit-trail list limited to the current session.
                EntityPopup<StandardDataDb.Entities.SecLogs>.Popup(null, new AuditTrailUC() { searchSession = this.GetBsCurrent() },
                                    null, false, false, true, false, false, false, false, null, false, "&CLOSE", true, false);
            }
            catch (System.Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }
        /// <summary>
        /// The grid and pNavigation are both bound to bsMain. So this handler runs for row clicks,
        /// navigation buttons and reloads alike.
        /// </summary>
        private void bsMain_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                var session = this.GetBsCurrent();
                // Each change of the current row runs two lookups, one for receipts and one for
                // audit-trail entries. Each button is enabled only when the session has entries of
                // that kind, and both are disabled when no row is current.
                this.btnShowReceipts.Enabled = session != null && StandardDataDb.Entities.Receipts.HasReceipts(null, session);
                this.btnShowAuditrial.Enabled = session != null && StandardDataDb.Entities.SecLogs.HasSecLogs(null, session);
            }
            catch (System.Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }
        #endregion

        /// <summary>
        /// Disposes the components container, which holds bsMain and cmsMain, before the base class
        /// disposes the child controls.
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
        /// Creates the controls and applies layout and text from the resources. It wires the click
        /// and checked-changed handlers and binds bsMain to the Sessions type so the columns can
        /// bind before data arrives. Each BeginInit and SuspendLayout at the start is paired with
        /// an EndInit and ResumeLayout at the end, so layout runs once after everything is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSessionsUC));
            System.Windows.Forms.DataGridViewCellStyle createdCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle finishedCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle pingCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.TypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.created = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Finished = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CashRegisterNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.usernameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusDisplayDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ping = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.appver = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.appmodeEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hostname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hostip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.itemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.itemConfigColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.gbSearch = new Krypton.Toolkit.KryptonGroupBox();
            this.pAdvancedSearch = new Krypton.Toolkit.KryptonPanel();
            this.cbCR = new GUIs.Raw.EntityDropButton();
            this.kryptonLabel1 = new Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new Krypton.Toolkit.KryptonLabel();
            this.cbUser = new GUIs.Raw.EntityDropButton();
            this.btnUser_Clear = new Krypton.Toolkit.KryptonButton();
            this.btnCR_Clear = new Krypton.Toolkit.KryptonButton();
            this.pSimpleSearch = new Krypton.Toolkit.KryptonPanel();
            this.filterDates = new ePOS.GUI.Controls.Report.FilterCalendarsCustom();
            this.bAdvancedSearch = new Krypton.Toolkit.KryptonCheckBox();
            this.bStatus = new Krypton.Toolkit.KryptonCheckBox();
            this.btnSearch = new Krypton.Toolkit.KryptonButton();
            this.cbStatus = new GUIs.Keyboard.KryptonComboBoxKB();
            this.btnReset = new Krypton.Toolkit.KryptonButton();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.btnShowAuditrial = new Krypton.Toolkit.KryptonButton();
            this.btnShowReceipts = new Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).BeginInit();
            this.gbSearch.Panel.SuspendLayout();
            this.gbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pAdvancedSearch)).BeginInit();
            this.pAdvancedSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).BeginInit();
            this.pSimpleSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // bsMain
            // 
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.Sessions);
            this.bsMain.CurrentChanged += new System.EventHandler(this.bsMain_CurrentChanged);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.dgvMain);
            this.kryptonPanel1.Controls.Add(this.pNavigation);
            this.kryptonPanel1.Controls.Add(this.gbSearch);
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
            this.TypeDisplay,
            this.created,
            this.Finished,
            this.CashRegisterNr,
            this.usernameDataGridViewTextBoxColumn,
            this.statusDisplayDataGridViewTextBoxColumn,
            this.ping,
            this.appver,
            this.appmodeEnum,
            this.hostname,
            this.hostip,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.ReadOnly = true;
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // TypeDisplay
            // 
            this.TypeDisplay.DataPropertyName = "TypeDisplay";
            resources.ApplyResources(this.TypeDisplay, "TypeDisplay");
            this.TypeDisplay.Name = "TypeDisplay";
            this.TypeDisplay.ReadOnly = true;
            // 
            // created
            // 
            this.created.DataPropertyName = "createdLocal";
            createdCellStyle.Format = "G";
            this.created.DefaultCellStyle = createdCellStyle;
            resources.ApplyResources(this.created, "created");
            this.created.Name = "created";
            this.created.ReadOnly = true;
            // 
            // Finished
            // 
            this.Finished.DataPropertyName = "finishedLocal";
            finishedCellStyle.Format = "G";
            this.Finished.DefaultCellStyle = finishedCellStyle;
            resources.ApplyResources(this.Finished, "Finished");
            this.Finished.Name = "Finished";
            this.Finished.ReadOnly = true;
            // 
            // CashRegisterNr
            // 
            this.CashRegisterNr.DataPropertyName = "CRNR";
            resources.ApplyResources(this.CashRegisterNr, "CashRegisterNr");
            this.CashRegisterNr.Name = "CashRegisterNr";
            this.CashRegisterNr.ReadOnly = true;
            // 
            // usernameDataGridViewTextBoxColumn
            // 
            this.usernameDataGridViewTextBoxColumn.DataPropertyName = "UserName";
            resources.ApplyResources(this.usernameDataGridViewTextBoxColumn, "usernameDataGridViewTextBoxColumn");
            this.usernameDataGridViewTextBoxColumn.Name = "usernameDataGridViewTextBoxColumn";
            this.usernameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // statusDisplayDataGridViewTextBoxColumn
            // 
            this.statusDisplayDataGridViewTextBoxColumn.DataPropertyName = "StatusDisplay";
            resources.ApplyResources(this.statusDisplayDataGridViewTextBoxColumn, "statusDisplayDataGridViewTextBoxColumn");
            this.statusDisplayDataGridViewTextBoxColumn.Name = "statusDisplayDataGridViewTextBoxColumn";
            this.statusDisplayDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // ping
            // 
            this.ping.DataPropertyName = "pingLocal";
            pingCellStyle.Format = "G";
            this.ping.DefaultCellStyle = pingCellStyle;
            resources.ApplyResources(this.ping, "ping");
            this.ping.Name = "ping";
            this.ping.ReadOnly = true;
            // 
            // appver
            // 
            this.appver.DataPropertyName = "appver";
            resources.ApplyResources(this.appver, "appver");
            this.appver.Name = "appver";
            this.appver.ReadOnly = true;
            // 
            // appmodeEnum
            // 
            this.appmodeEnum.DataPropertyName = "appmodeEnum";
            resources.ApplyResources(this.appmodeEnum, "appmodeEnum");
            this.appmodeEnum.Name = "appmodeEnum";
            this.appmodeEnum.ReadOnly = true;
            // 
            // hostname
            // 
            this.hostname.DataPropertyName = "hostname";
            resources.ApplyResources(this.hostname, "hostname");
            this.hostname.Name = "hostname";
            this.hostname.ReadOnly = true;
            // 
            // hostip
            // 
            this.hostip.DataPropertyName = "hostip";
            resources.ApplyResources(this.hostip, "hostip");
            this.hostip.Name = "hostip";
            this.hostip.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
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
            // gbSearch
            // 
            resources.ApplyResources(this.gbSearch, "gbSearch");
            this.gbSearch.Name = "gbSearch";
            // 
            // gbSearch.Panel
            // 
            this.gbSearch.Panel.Controls.Add(this.pAdvancedSearch);
            this.gbSearch.Panel.Controls.Add(this.pSimpleSearch);
            this.gbSearch.Values.Heading = resources.GetString("kryptonGroupBox1.Values.Heading");
            // 
            // pAdvancedSearch
            // 
            this.pAdvancedSearch.Controls.Add(this.cbCR);
            this.pAdvancedSearch.Controls.Add(this.kryptonLabel1);
            this.pAdvancedSearch.Controls.Add(this.kryptonLabel3);
            this.pAdvancedSearch.Controls.Add(this.cbUser);
            this.pAdvancedSearch.Controls.Add(this.btnUser_Clear);
            this.pAdvancedSearch.Controls.Add(this.btnCR_Clear);
            resources.ApplyResources(this.pAdvancedSearch, "pAdvancedSearch");
            this.pAdvancedSearch.Name = "pAdvancedSearch";
            // 
            // cbCR
            // 
            resources.ApplyResources(this.cbCR, "cbCR");
            this.cbCR.Name = "cbCR";
            this.cbCR.TagRawBaseEntity = null;
            this.cbCR.Values.Text = resources.GetString("cbCR.Values.Text");
            this.cbCR.Click += new System.EventHandler(this.cbCR_Click);
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.kryptonLabel1.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.kryptonLabel1.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.kryptonLabel3.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.kryptonLabel3.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // cbUser
            // 
            resources.ApplyResources(this.cbUser, "cbUser");
            this.cbUser.Name = "cbUser";
            this.cbUser.TagRawBaseEntity = null;
            this.cbUser.Values.Text = resources.GetString("cbUser.Values.Text");
            this.cbUser.Click += new System.EventHandler(this.cbUser_Click);
            // 
            // btnUser_Clear
            // 
            resources.ApplyResources(this.btnUser_Clear, "btnUser_Clear");
            this.btnUser_Clear.Name = "btnUser_Clear";
            this.btnUser_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnUser_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnUser_Clear.Values.Text = resources.GetString("btnUser_Clear.Values.Text");
            this.btnUser_Clear.Click += new System.EventHandler(this.btnUser_Clear_Click);
            // 
            // btnCR_Clear
            // 
            resources.ApplyResources(this.btnCR_Clear, "btnCR_Clear");
            this.btnCR_Clear.Name = "btnCR_Clear";
            this.btnCR_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnCR_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnCR_Clear.Values.Text = resources.GetString("btnCR_Clear.Values.Text");
            this.btnCR_Clear.Click += new System.EventHandler(this.btnCR_Clear_Click);
            // 
            // pSimpleSearch
            // 
            resources.ApplyResources(this.pSimpleSearch, "pSimpleSearch");
            this.pSimpleSearch.Controls.Add(this.filterDates);
            this.pSimpleSearch.Controls.Add(this.bAdvancedSearch);
            this.pSimpleSearch.Controls.Add(this.bStatus);
            this.pSimpleSearch.Controls.Add(this.btnSearch);
            this.pSimpleSearch.Controls.Add(this.cbStatus);
            this.pSimpleSearch.Controls.Add(this.btnReset);
            this.pSimpleSearch.Name = "pSimpleSearch";
            // 
            // filterDates
            // 
            resources.ApplyResources(this.filterDates, "filterDates");
            this.filterDates.BackColor = System.Drawing.Color.Transparent;
            this.filterDates.Name = "filterDates";
            this.filterDates.SharableFilter = true;
            // 
            // bAdvancedSearch
            // 
            resources.ApplyResources(this.bAdvancedSearch, "bAdvancedSearch");
            this.bAdvancedSearch.Name = "bAdvancedSearch";
            this.bAdvancedSearch.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            this.bAdvancedSearch.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bAdvancedSearch.StateCommon.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.bAdvancedSearch.Values.Text = resources.GetString("bAdvancedSearch.Values.Text");
            this.bAdvancedSearch.CheckedChanged += new System.EventHandler(this.bAdvancedSearch_CheckedChanged);
            // 
            // bStatus
            // 
            resources.ApplyResources(this.bStatus, "bStatus");
            this.bStatus.Name = "bStatus";
            this.bStatus.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.bStatus.Values.Text = resources.GetString("bStatus.Values.Text");
            this.bStatus.CheckedChanged += new System.EventHandler(this.bStatus_CheckedChanged);
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnSearch.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnSearch.Values.Text = resources.GetString("btnSearch.Values.Text");
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // cbStatus
            // 
            resources.ApplyResources(this.cbStatus, "cbStatus");
            this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStatus.DropDownWidth = 141;
            this.cbStatus.KeyboardCheckGlobalFirst = true;
            this.cbStatus.KeyboardLocalOn = true;
            this.cbStatus.Name = "cbStatus";
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnReset.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold);
            this.btnReset.Values.Text = resources.GetString("btnReset.Values.Text");
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnShowAuditrial);
            this.panelButtons.Controls.Add(this.btnShowReceipts);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // btnShowAuditrial
            // 
            resources.ApplyResources(this.btnShowAuditrial, "btnShowAuditrial");
            this.btnShowAuditrial.Name = "btnShowAuditrial";
            this.btnShowAuditrial.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnShowAuditrial.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowAuditrial.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnShowAuditrial.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnShowAuditrial.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnShowAuditrial.Values.ExtraText = resources.GetString("btnShowAuditrial.Values.ExtraText");
            this.btnShowAuditrial.Values.Text = resources.GetString("btnShowAuditrial.Values.Text");
            this.btnShowAuditrial.Click += new System.EventHandler(this.btnShowAuditrial_Click);
            // 
            // btnShowReceipts
            // 
            resources.ApplyResources(this.btnShowReceipts, "btnShowReceipts");
            this.btnShowReceipts.Name = "btnShowReceipts";
            this.btnShowReceipts.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnShowReceipts.StateCommon.Content.LongText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.btnShowReceipts.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnShowReceipts.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnShowReceipts.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnShowReceipts.Values.ExtraText = resources.GetString("btnShowReceipts.Values.ExtraText");
            this.btnShowReceipts.Values.Text = resources.GetString("btnShowReceipts.Values.Text");
            this.btnShowReceipts.Click += new System.EventHandler(this.btnShowReceipts_Click);
            // 
            // UserSessionsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "UserSessionsUC";
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).EndInit();
            this.gbSearch.Panel.ResumeLayout(false);
            this.gbSearch.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).EndInit();
            this.gbSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pAdvancedSearch)).EndInit();
            this.pAdvancedSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).EndInit();
            this.pSimpleSearch.ResumeLayout(false);
            this.pSimpleSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
