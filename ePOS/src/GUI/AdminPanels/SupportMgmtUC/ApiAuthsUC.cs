/*
 * Shows ApiAuths records in a grid on an admin panel. The base class supplies the list behaviour:
 * navigation, CRUD buttons, context-menu actions and the settings-key lookup. It reaches this
 * control's widgets through the overridden properties. On reload it asks for the latest remote
 * version and refills one static list that every instance shares, but only when that version has
 * changed or the reload is forced. Add and edit open ApiAuthForm as a dialog and return the
 * resulting entity or null. InitializeComponent must run before the base class uses any property,
 * because each property returns a field that it creates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Krypton.Toolkit;

using StandardUtilities;
using StandardDataDb.Entities;

using StandardPure;
using GUIs.Raw;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// Only the hooks that differ per entity are supplied here: widget accessors, the list source,
    /// reload logic and the add/edit dialogs.
    /// </summary>
    internal class ApiAuthsUC : VS.VSApiAuthsUC
    {
        /// <summary>
        /// Static, so every instance of this control shares one list and one version marker;
        /// reloading in one instance replaces the rows shown by all of them.
        /// </summary>
        static ObservableRangeCollection<ApiAuths> GlobalMainlist = new ObservableRangeCollection<ApiAuths>();
        /// <summary>
        /// Starts at -65535 with an empty Guid so the first reload check sees an initial version
        /// and fills the list.
        /// </summary>
        static StandardUtilities.CacheVid GlobalMainlistVid = new StandardUtilities.CacheVid(-65535, Guid.Empty);

        private System.ComponentModel.IContainer components;
        private BindingSource bsMain;
        private KryptonPanel kryptonPanel1;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        private KryptonButton btnDelete;
        private KryptonPanel panelButtons;
        /// <summary>
        /// Declared internal rather than private, so other code in the assembly can reach the grid
        /// directly.
        /// </summary>
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private KryptonButton btnEdit;
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem itemSelectAll;
        private ToolStripMenuItem itemUnselectAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem itemExport;
        private ToolStripMenuItem itemConfigColumns;
        private KryptonButton btnNew;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn descr;
        private DataGridViewTextBoxColumn endppath;
        private DataGridViewTextBoxColumn conntypeDisplay;
        private DataGridViewTextBoxColumn connmodeDisplay;
        private DataGridViewTextBoxColumn connprotocolDisplay;
        private DataGridViewTextBoxColumn keyname;
        private DataGridViewTextBoxColumn azurenamespace;
        private DataGridViewTextBoxColumn azuresharedkey;
        private DataGridViewTextBoxColumn keyvalue;
        private DataGridViewTextBoxColumn keyvaluetypeDisplay;
        private DataGridViewTextBoxColumn keyuser;
        private DataGridViewTextBoxColumn keypass;
        private DataGridViewTextBoxColumn keypasstypeDisplay;
        private DataGridViewCheckBoxColumn isconnsoapwsdl;
        private DataGridViewTextBoxColumn orgintypeDisplay;
        private DataGridViewCheckBoxColumn IsSystemId;
        private DataGridViewCheckBoxColumn isactive;
        private DataGridViewTextBoxColumn modifiedLocal;
        private DataGridViewTextBoxColumn createdLocal;
        private DataGridViewTextBoxColumn id;

        public ApiAuthsUC()
        {
            // Creates every control that the overridden properties return; before this call those
            // properties would return null.
            InitializeComponent();
            // Set after InitializeComponent, so it replaces any Text applied from resources
            // through "$this".
            this.Text = "Endpoints";
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Each override hands the base class one designer-created control. Renaming or removing a
        /// control in the designer means updating the matching property here.
        /// </summary>
        public override GUIs.Raw.FastKryptonDataGridView Dgv => dgvMain;
        public override BindingSource Bs => bsMain;
        public override Panel CrudButtons => panelButtons;
        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown => pNavigation;
        public override ContextMenuStrip CmsMenu => cmsMain;
        public override ToolStripMenuItem CmsMenuItem_SelectAll => itemSelectAll;
        public override ToolStripMenuItem CmsMenuItem_SelectNone => itemUnselectAll;
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns => itemConfigColumns;
        public override ToolStripMenuItem CmsMenuItem_Export => itemExport;
        public override Control DeleteButton => btnDelete;
        public override Control AddButton => btnNew;
        public override Control EditButton => btnEdit;
        /// <summary>
        /// A fixed settings key that the base class reads through this override.
        /// </summary>
        public override string SecProfileAppSettsName => "secpro_bo_supportsettings";

        /// <summary>
        /// Activate reloads only when the stored data has changed; Reload always refills from
        /// storage.
        /// </summary>
        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        #region CRUDs

        /// <summary>
        /// The setter replaces the shared static list for every instance, not only this one.
        /// </summary>
        public override ObservableRangeCollection<ApiAuths> mainlist { get => GlobalMainlist; set => GlobalMainlist = value; }
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // Queried on every call, even a forced reload, so the cached version can be brought up
            // to date after the list is refilled.
            var maxvid = ApiAuths.RefreshLastRemoteVid(null);
            // Reloads when forced, when the cached version is still at its initial value or tied
            // to another database, or when it differs from the latest remote version; otherwise
            // the shared list is reused as is.
            if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId(maxvid) || GlobalMainlistVid.NotEq(maxvid))
            {
                // The list is refilled before the version is stored; if List() throws, the old
                // version stays in place and the next call tries the reload again.
                mainlist.ResetRange(ApiAuths.List(null, null, null));
                GlobalMainlistVid.Update(maxvid);
            }
            // Runs after the shared list is refilled, with the same flag, and its result becomes
            // this method's result. The base step therefore always sees the current rows.
            return base.TemplateReloadMainlist(forceReload);
        }

        public override ApiAuths PerformAdd()
        {
            try
            {
                // NEW mode passes no entity, and this control is passed as the third argument.
                ApiAuthForm f = new ApiAuthForm(GlobalUserControl.FormMode.NEW, null, this);
                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(f, this);
                // Returns null when the dialog is cancelled or fails, so callers must treat null
                // as "nothing added".
                return f.IsSuccess ? f.ApiAuth : null;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into null, so a failure looks the same to the
                // caller as a cancelled dialog.
                TraceHelper.Ex(ex, typeof(ApiAuthsUC));
                return null;
            }
        }

        public override ApiAuths PerformEdit(ApiAuths ent)
        {
            try
            {
                // EDIT mode passes the entity the caller chose. On success the form's ApiAuth is
                // returned, which may be a different object from ent.
                ApiAuthForm f = new ApiAuthForm(GlobalUserControl.FormMode.EDIT, ent, this);
                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(f, this);
                // Returns null unless the dialog reports success; the entity that was passed in is
                // not returned in that case.
                return f.IsSuccess ? f.ApiAuth : null;
            }
            catch (Exception ex)
            {
                // Same handling as PerformAdd: the exception is logged and swallowed, so the
                // caller only sees null.
                TraceHelper.Ex(ex, typeof(ApiAuthsUC));
                return null;
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only the designer-owned components are disposed here; child controls are disposed by
            // the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApiAuthsUC));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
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
            this.btnNew = new Krypton.Toolkit.KryptonButton();
            this.btnEdit = new Krypton.Toolkit.KryptonButton();
            this.btnDelete = new Krypton.Toolkit.KryptonButton();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.endppath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.conntypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.connmodeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.connprotocolDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.keyname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.azurenamespace = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.azuresharedkey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.keyvalue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.keyvaluetypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.keyuser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.keypass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.keypasstypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isconnsoapwsdl = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.orgintypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsSystemId = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.isactive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.modifiedLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.createdLocal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // bsMain
            // 
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.ApiAuths);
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
            this.dgvMain.Columns.AddRange(new DataGridViewColumn[] {
            this.name,
            this.descr,
            this.endppath,
            this.conntypeDisplay,
            this.connmodeDisplay,
            this.connprotocolDisplay,
            this.keyname,
            this.azurenamespace,
            this.azuresharedkey,
            this.keyvalue,
            this.keyvaluetypeDisplay,
            this.keyuser,
            this.keypass,
            this.keypasstypeDisplay,
            this.isconnsoapwsdl,
            this.orgintypeDisplay,
            this.IsSystemId,
            this.isactive,
            this.modifiedLocal,
            this.createdLocal,
            this.id});
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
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
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            this.pNavigation.RefreshButtonVisible = true;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnNew);
            this.panelButtons.Controls.Add(this.btnEdit);
            this.panelButtons.Controls.Add(this.btnDelete);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnNew.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            this.btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            this.btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnDelete.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            this.btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");
            // 
            // name
            // 
            this.name.DataPropertyName = "name";
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.name.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.name, "name");
            this.name.Name = "name";
            this.name.ReadOnly = true;
            // 
            // descr
            // 
            this.descr.DataPropertyName = "descr";
            resources.ApplyResources(this.descr, "descr");
            this.descr.Name = "descr";
            this.descr.ReadOnly = true;
            // 
            // endppath
            // 
            this.endppath.DataPropertyName = "endppath";
            resources.ApplyResources(this.endppath, "endppath");
            this.endppath.Name = "endppath";
            // 
            // conntypeDisplay
            // 
            this.conntypeDisplay.DataPropertyName = "ConnTypeDisplay";
            resources.ApplyResources(this.conntypeDisplay, "conntypeDisplay");
            this.conntypeDisplay.Name = "conntypeDisplay";
            this.conntypeDisplay.ReadOnly = true;
            // 
            // connmodeDisplay
            // 
            this.connmodeDisplay.DataPropertyName = "ConnModeDisplay";
            resources.ApplyResources(this.connmodeDisplay, "connmodeDisplay");
            this.connmodeDisplay.Name = "connmodeDisplay";
            this.connmodeDisplay.ReadOnly = true;
            // 
            // connprotocolDisplay
            // 
            this.connprotocolDisplay.DataPropertyName = "ConnProtocolDisplay";
            resources.ApplyResources(this.connprotocolDisplay, "connprotocolDisplay");
            this.connprotocolDisplay.Name = "connprotocolDisplay";
            this.connprotocolDisplay.ReadOnly = true;
            // 
            // keyname
            // 
            this.keyname.DataPropertyName = "keyname";
            resources.ApplyResources(this.keyname, "keyname");
            this.keyname.Name = "keyname";
            // 
            // azurenamespace
            // 
            this.azurenamespace.DataPropertyName = "azurenamespace";
            resources.ApplyResources(this.azurenamespace, "azurenamespace");
            this.azurenamespace.Name = "azurenamespace";
            // 
            // azuresharedkey
            // 
            this.azuresharedkey.DataPropertyName = "azuresharedkey";
            resources.ApplyResources(this.azuresharedkey, "azuresharedkey");
            this.azuresharedkey.Name = "azuresharedkey";
            // 
            // keyvalue
            // 
            this.keyvalue.DataPropertyName = "keyvalue";
            resources.ApplyResources(this.keyvalue, "keyvalue");
            this.keyvalue.Name = "keyvalue";
            // 
            // keyvaluetypeDisplay
            // 
            this.keyvaluetypeDisplay.DataPropertyName = "KeyValueTypeDisplay";
            resources.ApplyResources(this.keyvaluetypeDisplay, "keyvaluetypeDisplay");
            this.keyvaluetypeDisplay.Name = "keyvaluetypeDisplay";
            this.keyvaluetypeDisplay.ReadOnly = true;
            // 
            // keyuser
            // 
            this.keyuser.DataPropertyName = "keyuser";
            resources.ApplyResources(this.keyuser, "keyuser");
            this.keyuser.Name = "keyuser";
            // 
            // keypass
            // 
            this.keypass.DataPropertyName = "keypass";
            resources.ApplyResources(this.keypass, "keypass");
            this.keypass.Name = "keypass";
            // 
            // keypasstypeDisplay
            // 
            this.keypasstypeDisplay.DataPropertyName = "KeyPassTypeDisplay";
            resources.ApplyResources(this.keypasstypeDisplay, "keypasstypeDisplay");
            this.keypasstypeDisplay.Name = "keypasstypeDisplay";
            this.keypasstypeDisplay.ReadOnly = true;
            // 
            // isconnsoapwsdl
            // 
            this.isconnsoapwsdl.DataPropertyName = "isconnsoapwsdl";
            resources.ApplyResources(this.isconnsoapwsdl, "isconnsoapwsdl");
            this.isconnsoapwsdl.Name = "isconnsoapwsdl";
            // 
            // orgintypeDisplay
            // 
            this.orgintypeDisplay.DataPropertyName = "OrginTypeDisplay";
            resources.ApplyResources(this.orgintypeDisplay, "orgintypeDisplay");
            this.orgintypeDisplay.Name = "orgintypeDisplay";
            this.orgintypeDisplay.ReadOnly = true;
            // 
            // IsSystemId
            // 
            this.IsSystemId.DataPropertyName = "IsSystemId";
            resources.ApplyResources(this.IsSystemId, "IsSystemId");
            this.IsSystemId.Name = "IsSystemId";
            this.IsSystemId.ReadOnly = true;
            // 
            // isactive
            // 
            this.isactive.DataPropertyName = "isactive";
            resources.ApplyResources(this.isactive, "isactive");
            this.isactive.Name = "isactive";
            // 
            // modifiedLocal
            // 
            this.modifiedLocal.DataPropertyName = "modifiedLocal";
            dataGridViewCellStyle1.Format = "G";
            dataGridViewCellStyle1.NullValue = null;
            this.modifiedLocal.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.modifiedLocal, "modifiedLocal");
            this.modifiedLocal.Name = "modifiedLocal";
            this.modifiedLocal.ReadOnly = true;
            // 
            // createdLocal
            // 
            this.createdLocal.DataPropertyName = "createdLocal";
            dataGridViewCellStyle2.Format = "G";
            this.createdLocal.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.createdLocal, "createdLocal");
            this.createdLocal.Name = "createdLocal";
            this.createdLocal.ReadOnly = true;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            this.id.ReadOnly = true;
            // 
            // ApiAuthsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "ApiAuthsUC";
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
