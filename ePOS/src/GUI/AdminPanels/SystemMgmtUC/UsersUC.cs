/*
 * An admin panel that lists users in a grid bound to the shared cached user list, and hands its
 * own grid, binding source, navigation, buttons and menu items to the base class through
 * overridden properties. Activate and Reload both run the base reload template and differ only in
 * the flag they pass; the reload step refreshes the cache, hides the image column when no user has
 * an image, and can lock the grid rows. Add, duplicate and edit each open UserForm in a matching
 * mode and return its user only on success. The search box, Enter key, search button and reset
 * button all rebuild the search options and then apply or remove a filter. A fingerprint scan
 * selects the matching user's row.
 */
using GUIs;
using StandardDataDb.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels.SystemMgmtUC.VS;
using GUIs.Common.Admin;
using StandardDataDb;
using StandardDataDb.Provider;
using StandardUtilities;
using StandardPure;
using GUIs.Raw;
using GUIs.Keyboard;
using System.Linq;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    internal class UsersUC : VSUsersUC
    {
        public UsersUC()
        {
            this.InitializeComponent();

            // Set after InitializeComponent; the property belongs to the base class, and scans for
            // this panel are handled in the FingerprintCaptured override below.
            FingerprintEnabled = true;
            this.Text = "Users";
        }

        /// <summary>
        /// The overrides from here down to EditButton return the designer-created controls, so the
        /// base class can work with this panel's grid, binding source, navigation, menu and
        /// buttons; each getter returns the same field every time.
        /// </summary>
        public override FastKryptonDataGridView Dgv
        {
            get { return this.dgvMain; }
        }

        public override BindingSource Bs
        {
            get { return this.bsMain; }
        }

        public override Panel CrudButtons
        {
            get { return this.panelButtons; }
        }

        public override UpDownNavigation NavigationUpDown
        {
            get { return this.pNavigation; }
        }

        public override ContextMenuStrip CmsMenu
        {
            get { return this.cmsMain; }
        }

        public override ToolStripMenuItem CmsMenuItem_SelectAll
        {
            get { return this.itemSelectAll; }
        }

        public override ToolStripMenuItem CmsMenuItem_SelectNone
        {
            get { return this.itemUnselectAll; }
        }

        public override ToolStripMenuItem CmsMenuItem_ConfigColumns
        {
            get { return this.itemConfigColumns; }
        }

        public override ToolStripMenuItem CmsMenuItem_Export
        {
            get { return this.itemExport; }
        }

        public override Control DeleteButton
        {
            get { return this.btnDelete; }
        }

        public override Control AddButton
        {
            get { return this.btnNew; }
        }

        public override Control DuplicateButton
        {
            get { return this.btnDuplicate; }
        }

        public override Control EditButton
        {
            get { return this.btnEdit; }
        }

        /// <summary>
        /// Fixed settings key for this panel's security profile; TemplateReloadMainlist checks a
        /// related key that adds a _higherlevel suffix.
        /// </summary>
        public override string SecProfileAppSettsName
        {
            get { return "secpro_bo_users"; }
        }

        public override bool Activate()
        {
            // Passes false, while Reload passes true; in TemplateReloadMainlist a true flag forces
            // the cache reload.
            return this.TemplateBeginReloadEnd(false);
        }

        public override bool Reload()
        {
            return this.TemplateBeginReloadEnd(true);
        }

        /// <summary>
        /// Returns the static cache instead of a per-panel copy, so what this property yields
        /// changes when Users.ReloadCache runs in TemplateReloadMainlist.
        /// </summary>
        public override ObservableRangeCollection<Users> mainlist
        {
            get
            {
                return Users.CachedList;
            }
        }

        ///////////////////////////// <summary>
        /// Searching, filtering.
        /// </summary>
        private StandardDataDb.Entities.Users.SearchOptions searchOpt = new StandardDataDb.Entities.Users.SearchOptions();

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // Forced: the second argument is null. Not forced: it is the value from
            // Users.RefreshLastRemoteVid(null).
            Users.ReloadCache(null, forceReload ? null : Users.RefreshLastRemoteVid(null), true);

            // The pattern `?.Any(...) == true` treats a null list as false. For example, with
            // three users whose images all fail IsInit, or with no list at all, the image column
            // is hidden.
            this.col_ImageBitmap.Visible = this.mainlist?.Any(u => u.image.IsInit()) == true;

            // If a cached profile exists under the higher-level key for the current register, job
            // and user, every row in the grid becomes read-only. Nothing here sets rows back to
            // editable when that profile is absent.
            if (Dgv != null && AppSetts.GetCachedSecProfile("secpro_bo_users_higherlevel", DbVars.cashregister, DbVars.CurrentUserJob, DbVars.user) != null)
            {
                foreach (DataGridViewRow row in Dgv.Rows)
                    row.ReadOnly = true;
            }

            // The base template runs only after the cache reload and the row flags are done.
            return base.TemplateReloadMainlist(forceReload);
        }

        public override void SetFocus()
        {
            try
            {
                // Focus is moved only when the box is both enabled and visible; otherwise the call
                // does nothing.
                if (this.tbSimpleSearch.Enabled && this.tbSimpleSearch.Visible)
                {
                    ActiveControl = tbSimpleSearch;
                    this.tbSimpleSearch.Focus();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UsersUC), false, false);
            }
        }

        public override Users PerformAdd()
        {
            try
            {
                // NEW mode gets no source entity. A null result means the form was cancelled or
                // did not succeed, or an exception was logged.
                var form = new GUI.AdminPanels.SystemMgmtUC.UserForm(GlobalUserControl.FormMode.NEW, null, this);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                return form.IsSuccess ? form.User : null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UsersUC), false, false);
                return null;
            }
        }

        public override Users PerformDuplicate(Users ent)
        {
            try
            {
                // DUPLICATE mode passes the selected user as the template for the new one.
                var form = new GUI.AdminPanels.SystemMgmtUC.UserForm(GlobalUserControl.FormMode.DUPLICATE, ent, this);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                return form.IsSuccess ? form.User : null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UsersUC), false, false);
                return null;
            }
        }

        public override Users PerformEdit(Users ent)
        {
            try
            {
                // The security-profile check runs before any form opens; if it fails, null is
                // returned and nothing is shown.
                if (!GUI.AdminPanels.SystemMgmtUC.UserForm.ValidateUserSecurityProfiles(GlobalUserControl.FormMode.EDIT, ent, ent.secprofile_in, ent.secprofile_out, null, null, null))
                    return null;

                var form = new GUI.AdminPanels.SystemMgmtUC.UserForm(GlobalUserControl.FormMode.EDIT, ent, this);
                // Unlike add and duplicate, this call passes null instead of this panel as the
                // second argument.
                GUIsHelper.ShowDialogFormMainAndDispose(form, null);

                return form.IsSuccess ? form.User : null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UsersUC), false, false);
                return null;
            }
        }

        /////////////////////////////0 - simple search

        private void ApplySearchFilter()
        {
            try
            {
                // An options object that is empty leaves the filter untouched here only when it is
                // null; an empty but existing object removes the filter so all rows show.
                if (searchOpt == null)
                    return;
                if (!searchOpt.IsEmpty())
                {
                    ApplyFilter(c => searchOpt.DoFilter(c));
                }
                else
                {
                    RemoveFilter();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UsersUC), false, false);
            }
        }

        private void GetSearchOptions()
        {
            try
            {
                // A fresh object is built each time, so only the simple text input is carried into
                // the filter.
                this.searchOpt = new StandardDataDb.Entities.Users.SearchOptions();
                this.searchOpt.simpleInput = this.tbSimpleSearch.Text;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UsersUC), false, false);
            }
        }

        /// <summary>
        /// InitializeComponent also wires this handler to the search box's TextChanged event, so
        /// the filter is reapplied on every edit and not only on click.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                GetSearchOptions();
                ApplySearchFilter();
                SetFocus();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UsersUC), false, false);
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the text already fires TextChanged, which runs the search; the explicit
                // call that follows runs it once more, ending with no filter.
                tbSimpleSearch.Text = string.Empty;
                btnSearch_Click(sender, e);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UsersUC), false, false);
            }
        }

        private void enterSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // A carriage return is the Enter key. The null EventArgs passed on is not read by
                // btnSearch_Click.
                if (e.KeyChar == '\r')
                {
                    btnSearch_Click(sender, null);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UsersUC), false, false);
            }
        }

        /////////////////////////////2 - fingerprint

        protected override void FingerprintCaptured(object sender, Devices.Type.FingerprintReader.FingerprintEntity_Args e)
        {
            try
            {
                // A null argument is ignored with no status message.
                if (e is null)
                    return;
                if (e.isError)
                {
                    // Status and selection changes go through CtrlHelper.BeginInvoke instead of
                    // touching controls directly from this handler.
                    CtrlHelper.BeginInvoke(this, () => SetStatus("Fingerprint reader: scanning error...", true));
                    return;
                }
                // A null result from GetFirst means the scan matched no user.
                var user = e.GetFirst<Users>();
                if (user is null)
                {
                    CtrlHelper.BeginInvoke(this, () => SetStatus("Fingerprint reader: user not found...", true));
                    return;
                }

                // The row is found by the user's id in the binding source.
                CtrlHelper.BeginInvoke(this, () => SelectBsById(user.id));
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(UsersUC), false, false);
            }

        }

        ///////////////////////////////////////////////////////////////

        protected override void Dispose(bool disposing)
        {
            // The components container owns bsMain and cmsMain, so disposing it releases both.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        ///////////////////////////////////////////////////////////////

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource bsMain;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        private Krypton.Toolkit.KryptonGroupBox gbSearch;
        private Krypton.Toolkit.KryptonPanel pSimpleSearch;
        private Krypton.Toolkit.KryptonButton btnReset;
        private Krypton.Toolkit.KryptonButton btnSearch;
        private System.Windows.Forms.PictureBox pictureBox3;
        private GUIs.Keyboard.TextBoxKB tbSimpleSearch;
        private System.Windows.Forms.Label lSimpleSearch;
        private Krypton.Toolkit.KryptonButton btnDuplicate;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        /// <summary>
        /// Shown or hidden on each reload, depending on whether any user has an image.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn col_ImageBitmap;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn descrDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserJobName;
        private System.Windows.Forms.DataGridViewTextBoxColumn SecProfileInName;
        private System.Windows.Forms.DataGridViewTextBoxColumn commrate;
        private System.Windows.Forms.DataGridViewTextBoxColumn comm_prio;
        private System.Windows.Forms.DataGridViewTextBoxColumn reportname;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isfinger;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsClockedIn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsOnBreak;
        private System.Windows.Forms.DataGridViewTextBoxColumn ActiveClockInOut_DrawerPOSDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserAreaDisplay;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsNoPassword;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isapi;
        private System.Windows.Forms.DataGridViewTextBoxColumn api_username;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsSystemUser;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isactiveDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;

        /// <summary>
        /// AutoGenerateColumns is off, so only the listed columns appear. The binding source is
        /// given the Users type, which supplies the column schema before any data arrives. The
        /// IsNoPassword column binds to ispass. The commission rate uses the format 0.###%, so
        /// 0.125 shows as 12.5% and 0.1 shows as 10%. The search box's TextChanged and KeyPress
        /// events both lead into btnSearch_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsersUC));
            System.Windows.Forms.DataGridViewCellStyle nameCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle userJobCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle secProfileCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle commRateCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle commPrioCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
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
            this.btnDuplicate = new Krypton.Toolkit.KryptonButton();
            this.btnNew = new Krypton.Toolkit.KryptonButton();
            this.btnEdit = new Krypton.Toolkit.KryptonButton();
            this.btnDelete = new Krypton.Toolkit.KryptonButton();
            this.gbSearch = new Krypton.Toolkit.KryptonGroupBox();
            this.pSimpleSearch = new Krypton.Toolkit.KryptonPanel();
            this.btnReset = new Krypton.Toolkit.KryptonButton();
            this.btnSearch = new Krypton.Toolkit.KryptonButton();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.tbSimpleSearch = new GUIs.Keyboard.TextBoxKB();
            this.lSimpleSearch = new System.Windows.Forms.Label();
            this.col_ImageBitmap = new System.Windows.Forms.DataGridViewImageColumn();
            this.col_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserJobName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SecProfileInName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.commrate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comm_prio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reportname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isfinger = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IsClockedIn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IsOnBreak = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ActiveClockInOut_DrawerPOSDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserAreaDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsNoPassword = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isapi = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.api_username = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsSystemUser = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isactiveDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).BeginInit();
            this.gbSearch.Panel.SuspendLayout();
            this.gbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).BeginInit();
            this.pSimpleSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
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
            this.dgvMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_ImageBitmap,
            this.col_name,
            this.descrDataGridViewTextBoxColumn,
            this.UserJobName,
            this.SecProfileInName,
            this.commrate,
            this.comm_prio,
            this.reportname,
            this.isfinger,
            this.IsClockedIn,
            this.IsOnBreak,
            this.ActiveClockInOut_DrawerPOSDisplay,
            this.UserAreaDisplay,
            this.IsNoPassword,
            this.isapi,
            this.api_username,
            this.IsSystemUser,
            this.isactiveDataGridViewCheckBoxColumn,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.RowTemplate.Height = 60;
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
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.Users);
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
            this.panelButtons.Controls.Add(this.btnDuplicate);
            this.panelButtons.Controls.Add(this.btnNew);
            this.panelButtons.Controls.Add(this.btnEdit);
            this.panelButtons.Controls.Add(this.btnDelete);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // btnDuplicate
            // 
            resources.ApplyResources(this.btnDuplicate, "btnDuplicate");
            this.btnDuplicate.Name = "btnDuplicate";
            this.btnDuplicate.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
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
            this.gbSearch.Panel.Controls.Add(this.pSimpleSearch);
            this.gbSearch.Values.Heading = resources.GetString("gbSearch.Values.Heading");
            // 
            // pSimpleSearch
            // 
            this.pSimpleSearch.Controls.Add(this.btnReset);
            this.pSimpleSearch.Controls.Add(this.btnSearch);
            this.pSimpleSearch.Controls.Add(this.pictureBox3);
            this.pSimpleSearch.Controls.Add(this.tbSimpleSearch);
            this.pSimpleSearch.Controls.Add(this.lSimpleSearch);
            resources.ApplyResources(this.pSimpleSearch, "pSimpleSearch");
            this.pSimpleSearch.Name = "pSimpleSearch";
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
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnSearch.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSearch.Values.Text = resources.GetString("btnSearch.Values.Text");
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.BackgroundImage = global::ePOS.Properties.Resources.search;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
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
            // lSimpleSearch
            // 
            this.lSimpleSearch.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lSimpleSearch, "lSimpleSearch");
            this.lSimpleSearch.ForeColor = System.Drawing.Color.Black;
            this.lSimpleSearch.Name = "lSimpleSearch";
            // 
            // col_ImageBitmap
            // 
            this.col_ImageBitmap.DataPropertyName = "ImageBitmap";
            resources.ApplyResources(this.col_ImageBitmap, "col_ImageBitmap");
            this.col_ImageBitmap.Image = global::ePOS.Properties.Resources.empty1;
            this.col_ImageBitmap.Name = "col_ImageBitmap";
            this.col_ImageBitmap.ReadOnly = true;
            // 
            // col_name
            // 
            this.col_name.DataPropertyName = "name";
            nameCellStyle.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.col_name.DefaultCellStyle = nameCellStyle;
            resources.ApplyResources(this.col_name, "col_name");
            this.col_name.Name = "col_name";
            // 
            // descrDataGridViewTextBoxColumn
            // 
            this.descrDataGridViewTextBoxColumn.DataPropertyName = "descr";
            resources.ApplyResources(this.descrDataGridViewTextBoxColumn, "descrDataGridViewTextBoxColumn");
            this.descrDataGridViewTextBoxColumn.Name = "descrDataGridViewTextBoxColumn";
            // 
            // UserJobName
            // 
            this.UserJobName.DataPropertyName = "UserJobsDisplayNamesNL";
            userJobCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.UserJobName.DefaultCellStyle = userJobCellStyle;
            resources.ApplyResources(this.UserJobName, "UserJobName");
            this.UserJobName.Name = "UserJobName";
            this.UserJobName.ReadOnly = true;
            // 
            // SecProfileInName
            // 
            this.SecProfileInName.DataPropertyName = "SecProfilesDisplayNames";
            secProfileCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.SecProfileInName.DefaultCellStyle = secProfileCellStyle;
            resources.ApplyResources(this.SecProfileInName, "SecProfileInName");
            this.SecProfileInName.Name = "SecProfileInName";
            this.SecProfileInName.ReadOnly = true;
            // 
            // commrate
            // 
            this.commrate.DataPropertyName = "comm_rate";
            commRateCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            commRateCellStyle.Format = "0.###%";
            commRateCellStyle.NullValue = null;
            this.commrate.DefaultCellStyle = commRateCellStyle;
            resources.ApplyResources(this.commrate, "commrate");
            this.commrate.Name = "commrate";
            // 
            // comm_prio
            // 
            this.comm_prio.DataPropertyName = "comm_prio";
            commPrioCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.comm_prio.DefaultCellStyle = commPrioCellStyle;
            resources.ApplyResources(this.comm_prio, "comm_prio");
            this.comm_prio.Name = "comm_prio";
            // 
            // reportname
            // 
            this.reportname.DataPropertyName = "reportname";
            resources.ApplyResources(this.reportname, "reportname");
            this.reportname.Name = "reportname";
            // 
            // isfinger
            // 
            this.isfinger.DataPropertyName = "isfinger";
            resources.ApplyResources(this.isfinger, "isfinger");
            this.isfinger.Name = "isfinger";
            this.isfinger.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // IsClockedIn
            // 
            this.IsClockedIn.DataPropertyName = "IsClockedIn";
            resources.ApplyResources(this.IsClockedIn, "IsClockedIn");
            this.IsClockedIn.Name = "IsClockedIn";
            this.IsClockedIn.ReadOnly = true;
            this.IsClockedIn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // IsOnBreak
            // 
            this.IsOnBreak.DataPropertyName = "IsOnBreak";
            resources.ApplyResources(this.IsOnBreak, "IsOnBreak");
            this.IsOnBreak.Name = "IsOnBreak";
            this.IsOnBreak.ReadOnly = true;
            this.IsOnBreak.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ActiveClockInOut_DrawerPOSDisplay
            // 
            this.ActiveClockInOut_DrawerPOSDisplay.DataPropertyName = "ActiveClockInOut_DrawerPOSDisplay";
            resources.ApplyResources(this.ActiveClockInOut_DrawerPOSDisplay, "ActiveClockInOut_DrawerPOSDisplay");
            this.ActiveClockInOut_DrawerPOSDisplay.Name = "ActiveClockInOut_DrawerPOSDisplay";
            this.ActiveClockInOut_DrawerPOSDisplay.ReadOnly = true;
            // 
            // UserAreaDisplay
            // 
            this.UserAreaDisplay.DataPropertyName = "UserAreaDisplay";
            resources.ApplyResources(this.UserAreaDisplay, "UserAreaDisplay");
            this.UserAreaDisplay.Name = "UserAreaDisplay";
            this.UserAreaDisplay.ReadOnly = true;
            // 
            // IsNoPassword
            // 
            this.IsNoPassword.DataPropertyName = "ispass";
            resources.ApplyResources(this.IsNoPassword, "IsNoPassword");
            this.IsNoPassword.Name = "IsNoPassword";
            this.IsNoPassword.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // isapi
            // 
            this.isapi.DataPropertyName = "isapi";
            resources.ApplyResources(this.isapi, "isapi");
            this.isapi.Name = "isapi";
            this.isapi.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // api_username
            // 
            this.api_username.DataPropertyName = "api_username";
            resources.ApplyResources(this.api_username, "api_username");
            this.api_username.Name = "api_username";
            // 
            // IsSystemUser
            // 
            this.IsSystemUser.DataPropertyName = "IsSystemUser";
            resources.ApplyResources(this.IsSystemUser, "IsSystemUser");
            this.IsSystemUser.Name = "IsSystemUser";
            this.IsSystemUser.ReadOnly = true;
            this.IsSystemUser.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // isactiveDataGridViewCheckBoxColumn
            // 
            this.isactiveDataGridViewCheckBoxColumn.DataPropertyName = "isactive";
            resources.ApplyResources(this.isactiveDataGridViewCheckBoxColumn, "isactiveDataGridViewCheckBoxColumn");
            this.isactiveDataGridViewCheckBoxColumn.Name = "isactiveDataGridViewCheckBoxColumn";
            this.isactiveDataGridViewCheckBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // UsersUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "UsersUC";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch.Panel)).EndInit();
            this.gbSearch.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbSearch)).EndInit();
            this.gbSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).EndInit();
            this.pSimpleSearch.ResumeLayout(false);
            this.pSimpleSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
