/*
 * Shows the POS terminal records in an admin grid that the base class drives through the control
 * accessors overridden here. The terminals come from one static list shared by every instance.
 * Each activation or reload first checks a database version marker and refetches the list when the
 * version changed or a reload is forced. The base reload then binds the grid, and the current
 * search options are reapplied as a filter. Add and edit open a modal terminal form. Two button
 * columns run a per-terminal API hello check or open a popup with that terminal's device
 * configurations.
 */
using GUIs;
using GUIs.Common.Admin;
using GUIs.Common.Popup;
using GUIs.Raw;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    /// <summary>
    /// Most behaviour comes from the base class. This class supplies the designer-built controls,
    /// the shared data list, the security setting name and the handlers for the two button columns.
    /// </summary>
    internal class CRsUC : VS.VSCRsUC
    {
        /// <summary>
        /// Holds the binding source and context menu created in InitializeComponent, so that
        /// Dispose releases them with the control.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Static, so every open instance of this screen binds to the same collection. A refetch by
        /// one instance replaces the rows that all the others see.
        /// </summary>
        internal static ObservableRangeCollection<CashRegisters> GlobalMainlist = new ObservableRangeCollection<CashRegisters>();
        /// <summary>
        /// Starts at a sentinel version with an empty Guid so the first reload always treats the
        /// cache as uninitialised and loads from the database.
        /// </summary>
        private static CacheVid GlobalMainlistVid = new CacheVid(-65535L, Guid.Empty);


        /// <summary>
        /// Read on every reload by ApplySearchFilter. If it is set to null, reloads leave the
        /// existing filter untouched.
        /// </summary>
        public CashRegisters.SearchOptions searchOpt = new CashRegisters.SearchOptions();

        /// <summary>
        /// The designer setup runs first, then the title and fill docking override whatever it
        /// applied.
        /// </summary>
        public CRsUC()
        {
            InitializeComponent();

            Text = "POS Terminals";
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// These overrides hand the designer-created grid, binding source, navigation and button
        /// panel to the base class, which wires its generic list behaviour to them.
        /// </summary>
        public override FastKryptonDataGridView Dgv => dgvCRs;
        public override BindingSource Bs => bsCRs;
        public override Panel CrudButtons => panelButtons;
        public override UpDownNavigation NavigationUpDown => pNavigation;

        public override ContextMenuStrip CmsMenu => cmsMain;
        public override ToolStripMenuItem CmsMenuItem_SelectAll => itemSelectAll;
        public override ToolStripMenuItem CmsMenuItem_SelectNone => itemUnselectAll;
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns => itemConfigColumns;
        public override ToolStripMenuItem CmsMenuItem_Export => itemExport;

        /// <summary>
        /// The base class presumably enables or disables these buttons itself; here they are only
        /// exposed.
        /// </summary>
        public override Control DeleteButton => btnDelete;
        public override Control AddButton => btnNew;
        public override Control EditButton => btnEdit;

        /// <summary>
        /// Name of the security profile setting that controls access to this screen; changing it
        /// changes which permissions apply.
        /// </summary>
        public override string SecProfileAppSettsName => "secpro_bo_posterminals";


        public override bool Activate()
        {
            // Activation reuses the shared list when its version is unchanged; only Reload forces
            // a fresh fetch.
            bool reloaded = TemplateBeginReloadEnd(false);
            return reloaded;
        }
        /// <summary>
        /// Passes true, so the shared list is refetched even when the database version has not
        /// changed.
        /// </summary>
        public override bool Reload()
        {
            bool reloaded = TemplateBeginReloadEnd(true);
            return reloaded;
        }

        /// <summary>
        /// The setter replaces the static reference, so the new collection is also the one that
        /// GlobalTemplateReloadMainlist later refills.
        /// </summary>
        public override ObservableRangeCollection<CashRegisters> mainlist
        { get { return GlobalMainlist; } set { GlobalMainlist = value; } }
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // The shared list must be refreshed before the base reload, which binds the grid to
            // whatever the list holds at that moment.
            GlobalTemplateReloadMainlist(forceReload);
            bool reloaded = base.TemplateReloadMainlist(forceReload);
            // The search filter is applied after every reload because replacing the list's
            // contents would otherwise leave the grid showing unfiltered rows.
            ApplySearchFilter();
            return reloaded;
        }
        internal static void GlobalTemplateReloadMainlist(bool forceReload)
        {
            // Fetches the current version marker from the database. It is compared with the stored
            // version to decide whether the cached list is stale.
            var db_lreb = CashRegisters.RefreshLastRemoteVid(null);
            // The list is static and shared by every instance of this control, so it is refetched
            // only when forced or when the stored version no longer matches the database;
            // otherwise the cached rows are reused.
            if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId(db_lreb) || GlobalMainlistVid.NotEq(db_lreb))
            {
                // ResetRange replaces the whole shared list in one step, so every view bound to it
                // sees the new terminals together rather than row by row.
                GlobalMainlist.ResetRange(CashRegisters.List(null, null, null, null, new[] { "*" }));
                // The version is stored only after the list has been replaced, so if the fetch
                // throws, the next reload still sees a mismatch and tries again.
                GlobalMainlistVid.Update(db_lreb);
            }
        }

        /// <summary>
        /// Opens the terminal form in new mode as a modal dialog owned by this control. The dialog
        /// is disposed after it closes.
        /// </summary>
        public override CashRegisters PerformAdd()
        {
            try
            {
                CashRegisterForm frm = new CashRegisterForm(GlobalUserControl.FormMode.NEW, false, null, this);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                // Returns null when the dialog is cancelled or fails, so the caller adds nothing
                // to the list.
                return frm.IsSuccess ? frm.CashRegister : null;
            }
            catch (Exception ex)
            {
                // Errors are traced and swallowed so a failing dialog never takes down the admin
                // screen.
                TraceHelper.Ex(ex, typeof(CRsUC));
                return null;
            }
        }
        /// <summary>
        /// Edits the given row through the same form in edit mode. The form receives the entity,
        /// and the result is the entity the form exposes after a successful save.
        /// </summary>
        public override CashRegisters PerformEdit(CashRegisters ent)
        {
            try
            {
                CashRegisterForm frm = new CashRegisterForm(GlobalUserControl.FormMode.EDIT, false, ent, this);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                // Returns null when the edit is cancelled, so the caller leaves the row as it was.
                return frm.IsSuccess ? frm.CashRegister : null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(CRsUC));
                return null;
            }
        }

        /// <summary>
        /// Handles clicks on the grid's button columns for the clicked row's terminal. Clicks in
        /// any other column fall through both branches and return false.
        /// </summary>
        protected override async Task<bool> Dgv_ButtonCellClickAsync(object sender, DataGridViewCellEventArgs e, CashRegisters ent)
        {
            // Neither button changes the terminal, so this stays false and the caller has nothing
            // to save or refresh.
            bool entityModified = false;
            try
            {
                if (ent == null)
                { return false; }


                // Matching by the column's current index keeps this check correct even if the user
                // reorders the columns.
                if (e.ColumnIndex == col_ApiHello.Index)
                {
                    var posApiClient = DataDb.Api.ApiPosClient.NewHttpSoap_ForPos(ent, false);
                    // No client can be built for this terminal, so the click does nothing and no
                    // popup is shown.
                    if (posApiClient == null)
                    { return entityModified; }

                    // A null reply from Hello is taken as a failed connection; the popup is still
                    // shown, as a warning, together with the endpoint URL that was tried.
                    var apiHelloRes = await posApiClient.Hello();
                    bool success = apiHelloRes != null;

                    // The URL is read from the client's endpoint, so the popup shows the address
                    // actually called rather than one rebuilt from the terminal fields.
                    var url = posApiClient.Endpoint.Address.Uri.ToString();

                    // JoinNotNOE leaves out empty parts, so when Hello returns nothing the message
                    // can consist of just the URL line.
                    ExPopup.ShowPopup("Hello API - " + success.ToSuccessFailureString().ToUpperInvariant(),
                        StrHelper.JoinNotNOE("\n\n", new[] { $"API Client URL: {url}", apiHelloRes.SerializeToJsonPretty() }),
                        null,
                        success ? ExPopup.ExPopupType.Information : ExPopup.ExPopupType.Warning);
                }
                else if (e.ColumnIndex == col_ShowDevConfs.Index)
                {
                    // The device configuration list opens pre-filtered to the clicked terminal
                    // through searchCashRegister.
                    var uc = new GUI.AdminPanels.SettingsMgmtUC.DevConfsUC
                    {
                        searchCashRegister = ent,
                        enablechangeCR = false
                    };
                    // The device configuration popup is locked to this terminal because the user
                    // control has changing the cash register disabled.
                    EntityPopup<DevConfs>.Popup(null, uc, null, false, true, true, false, true);
                }

                return entityModified;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(CRsUC));
                return entityModified;
            }
        }

        /// <summary>
        /// Called after every reload so that the grid matches searchOpt. Exceptions are traced and
        /// swallowed, so a bad filter leaves the previous view in place.
        /// </summary>
        private void ApplySearchFilter()
        {
            try
            {
                // With no search options set, the current filter is left as it is.
                if (searchOpt == null)
                    return;

                if (!searchOpt.IsEmpty())
                {
                    // The lambda reads searchOpt when each row is tested, so later changes to the
                    // options take effect on the next filter pass.
                    ApplyFilter((c => searchOpt.DoFilter(c)));
                }
                else
                {
                    // Empty options mean no criteria, so every row in the shared list is shown.
                    RemoveFilter();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(CRsUC));
            }
        }


        /// <summary>
        /// Standard designer dispose. The component container is released before the base control
        /// disposes its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer-generated layout. Controls are created first, then initialisation and layout
        /// are suspended, properties are set, and everything is resumed at the end so the grid
        /// binds only once.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CRsUC));
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            bsCRs = new BindingSource(components);
            kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            dgvCRs = new GUIs.Raw.FastKryptonDataGridView();
            cmsMain = new ContextMenuStrip(components);
            itemSelectAll = new ToolStripMenuItem();
            itemUnselectAll = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            itemExport = new ToolStripMenuItem();
            itemConfigColumns = new ToolStripMenuItem();
            pNavigation = new UpDownNavigation();
            panelButtons = new Krypton.Toolkit.KryptonPanel();
            btnNew = new Krypton.Toolkit.KryptonButton();
            btnEdit = new Krypton.Toolkit.KryptonButton();
            btnDelete = new Krypton.Toolkit.KryptonButton();
            nrDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            TypeDisplay = new DataGridViewTextBoxColumn();
            descrDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            RevCenterName = new DataGridViewTextBoxColumn();
            LicenseExpireDate = new DataGridViewTextBoxColumn();
            LicenseValid = new DataGridViewCheckBoxColumn();
            kitchenname = new DataGridViewTextBoxColumn();
            receiptname = new DataGridViewTextBoxColumn();
            lastloginDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            appverDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            hostname = new DataGridViewTextBoxColumn();
            hostip = new DataGridViewTextBoxColumn();
            isactiveDataGridViewCheckBoxColumn = new DataGridViewCheckBoxColumn();
            col_ApiHello = new DataGridViewButtonColumn();
            col_ShowDevConfs = new DataGridViewButtonColumn();
            apiposhttpport = new DataGridViewTextBoxColumn();
            apiservicehttpport = new DataGridViewTextBoxColumn();
            id = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)bsCRs).BeginInit();
            ((ISupportInitialize)kryptonPanel1).BeginInit();
            kryptonPanel1.SuspendLayout();
            ((ISupportInitialize)dgvCRs).BeginInit();
            cmsMain.SuspendLayout();
            ((ISupportInitialize)panelButtons).BeginInit();
            panelButtons.SuspendLayout();
            SuspendLayout();
            // 
            // bsCRs
            // 
            bsCRs.DataSource = typeof(CashRegisters);
            // 
            // kryptonPanel1
            // 
            kryptonPanel1.Controls.Add(dgvCRs);
            kryptonPanel1.Controls.Add(pNavigation);
            kryptonPanel1.Controls.Add(panelButtons);
            resources.ApplyResources(kryptonPanel1, "kryptonPanel1");
            kryptonPanel1.Name = "kryptonPanel1";
            // 
            // dgvCRs
            // 
            dgvCRs.AllowUserToAddRows = false;
            dgvCRs.AllowUserToOrderColumns = true;
            dgvCRs.AutoGenerateColumns = false;
            dgvCRs.BorderStyle = BorderStyle.None;
            dgvCRs.Columns.AddRange(new DataGridViewColumn[] { nrDataGridViewTextBoxColumn, TypeDisplay, descrDataGridViewTextBoxColumn, RevCenterName, LicenseExpireDate, LicenseValid, kitchenname, receiptname, lastloginDataGridViewTextBoxColumn, appverDataGridViewTextBoxColumn, hostname, hostip, isactiveDataGridViewCheckBoxColumn, col_ApiHello, col_ShowDevConfs, apiposhttpport, apiservicehttpport, id });
            dgvCRs.ContextMenuStrip = cmsMain;
            dgvCRs.DataSource = bsCRs;
            resources.ApplyResources(dgvCRs, "dgvCRs");
            dgvCRs.EnableSelectionColumn = false;
            dgvCRs.Name = "dgvCRs";
            dgvCRs.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // cmsMain
            //
            resources.ApplyResources(cmsMain, "cmsMain");
            cmsMain.Items.AddRange(new ToolStripItem[] { itemSelectAll, itemUnselectAll, toolStripSeparator2, itemExport, itemConfigColumns });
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
            // pNavigation
            //
            pNavigation.BindingSource = bsCRs;
            resources.ApplyResources(pNavigation, "pNavigation");
            pNavigation.Name = "pNavigation";
            pNavigation.RefreshButtonVisible = true;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(btnNew);
            panelButtons.Controls.Add(btnEdit);
            panelButtons.Controls.Add(btnDelete);
            resources.ApplyResources(panelButtons, "panelButtons");
            panelButtons.Name = "panelButtons";
            // 
            // btnNew
            // 
            resources.ApplyResources(btnNew, "btnNew");
            btnNew.Name = "btnNew";
            btnNew.StateCommon.Content.ShortText.Color1 = Color.Green;
            btnNew.StateCommon.Content.ShortText.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            btnNew.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
            // 
            // btnEdit
            // 
            resources.ApplyResources(btnEdit, "btnEdit");
            btnEdit.Name = "btnEdit";
            btnEdit.StateCommon.Content.ShortText.Color1 = Color.Blue;
            btnEdit.StateCommon.Content.ShortText.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            btnEdit.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            // 
            // btnDelete
            // 
            resources.ApplyResources(btnDelete, "btnDelete");
            btnDelete.Name = "btnDelete";
            btnDelete.StateCommon.Content.ShortText.Color1 = Color.Red;
            btnDelete.StateCommon.Content.ShortText.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            btnDelete.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");

            // 
            // nrDataGridViewTextBoxColumn
            // 
            nrDataGridViewTextBoxColumn.DataPropertyName = "nr";
            dataGridViewCellStyle1.Font = new Font("Verdana", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            nrDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            nrDataGridViewTextBoxColumn.Frozen = true;
            resources.ApplyResources(nrDataGridViewTextBoxColumn, "nrDataGridViewTextBoxColumn");
            nrDataGridViewTextBoxColumn.Name = "nrDataGridViewTextBoxColumn";
            nrDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // TypeDisplay
            // 
            TypeDisplay.DataPropertyName = "TypeDisplay";
            resources.ApplyResources(TypeDisplay, "TypeDisplay");
            TypeDisplay.Name = "TypeDisplay";
            TypeDisplay.ReadOnly = true;
            // 
            // descrDataGridViewTextBoxColumn
            // 
            descrDataGridViewTextBoxColumn.DataPropertyName = "descr";
            resources.ApplyResources(descrDataGridViewTextBoxColumn, "descrDataGridViewTextBoxColumn");
            descrDataGridViewTextBoxColumn.Name = "descrDataGridViewTextBoxColumn";
            // 
            // RevCenterName
            // 
            RevCenterName.DataPropertyName = "RevCenterName";
            resources.ApplyResources(RevCenterName, "RevCenterName");
            RevCenterName.Name = "RevCenterName";
            RevCenterName.ReadOnly = true;
            // 
            // LicenseExpireDate
            // 
            LicenseExpireDate.DataPropertyName = "LicenseExpireDate";
            dataGridViewCellStyle2.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
            dataGridViewCellStyle2.Format = "d";
            dataGridViewCellStyle2.NullValue = null;
            LicenseExpireDate.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(LicenseExpireDate, "LicenseExpireDate");
            LicenseExpireDate.Name = "LicenseExpireDate";
            LicenseExpireDate.ReadOnly = true;
            // 
            // LicenseValid
            // 
            LicenseValid.DataPropertyName = "LicenseValid";
            resources.ApplyResources(LicenseValid, "LicenseValid");
            LicenseValid.Name = "LicenseValid";
            LicenseValid.ReadOnly = true;
            // 
            // kitchenname
            // 
            kitchenname.DataPropertyName = "kitchenname";
            resources.ApplyResources(kitchenname, "kitchenname");
            kitchenname.Name = "kitchenname";
            // 
            // receiptname
            // 
            receiptname.DataPropertyName = "receiptname";
            resources.ApplyResources(receiptname, "receiptname");
            receiptname.Name = "receiptname";
            // 
            // lastloginDataGridViewTextBoxColumn
            // 
            lastloginDataGridViewTextBoxColumn.DataPropertyName = "lastloginLocal";
            dataGridViewCellStyle3.Format = "G";
            dataGridViewCellStyle3.NullValue = null;
            lastloginDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(lastloginDataGridViewTextBoxColumn, "lastloginDataGridViewTextBoxColumn");
            lastloginDataGridViewTextBoxColumn.Name = "lastloginDataGridViewTextBoxColumn";
            lastloginDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // appverDataGridViewTextBoxColumn
            // 
            appverDataGridViewTextBoxColumn.DataPropertyName = "appver";
            resources.ApplyResources(appverDataGridViewTextBoxColumn, "appverDataGridViewTextBoxColumn");
            appverDataGridViewTextBoxColumn.Name = "appverDataGridViewTextBoxColumn";
            appverDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // hostname
            // 
            hostname.DataPropertyName = "hostname";
            resources.ApplyResources(hostname, "hostname");
            hostname.Name = "hostname";
            hostname.ReadOnly = true;
            // 
            // hostip
            // 
            hostip.DataPropertyName = "hostip";
            resources.ApplyResources(hostip, "hostip");
            hostip.Name = "hostip";
            hostip.ReadOnly = true;
            // 
            // isactiveDataGridViewCheckBoxColumn
            // 
            isactiveDataGridViewCheckBoxColumn.DataPropertyName = "isactive";
            resources.ApplyResources(isactiveDataGridViewCheckBoxColumn, "isactiveDataGridViewCheckBoxColumn");
            isactiveDataGridViewCheckBoxColumn.Name = "isactiveDataGridViewCheckBoxColumn";
            // 
            // col_ApiHello
            // 
            col_ApiHello.DataPropertyName = "hostname";
            resources.ApplyResources(col_ApiHello, "col_ApiHello");
            col_ApiHello.Name = "col_ApiHello";
            col_ApiHello.ReadOnly = true;
            col_ApiHello.Text = "API Hello";
            // 
            // col_ShowDevConfs
            // 
            col_ShowDevConfs.DataPropertyName = "name";
            resources.ApplyResources(col_ShowDevConfs, "col_ShowDevConfs");
            col_ShowDevConfs.Name = "col_ShowDevConfs";
            col_ShowDevConfs.ReadOnly = true;
            col_ShowDevConfs.Text = "Devices";
            col_ShowDevConfs.UseColumnTextForButtonValue = true;
            // 
            // apiposhttpport
            // 
            apiposhttpport.DataPropertyName = "apiposhttpport";
            resources.ApplyResources(apiposhttpport, "apiposhttpport");
            apiposhttpport.Name = "apiposhttpport";
            apiposhttpport.ReadOnly = true;
            // 
            // apiservicehttpport
            // 
            apiservicehttpport.DataPropertyName = "apiservicehttpport";
            resources.ApplyResources(apiservicehttpport, "apiservicehttpport");
            apiservicehttpport.Name = "apiservicehttpport";
            apiservicehttpport.ReadOnly = true;
            // 
            // id
            // 
            id.DataPropertyName = "id";
            resources.ApplyResources(id, "id");
            id.Name = "id";
            id.ReadOnly = true;
            // 
            // CRsUC
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(kryptonPanel1);
            Name = "CRsUC";
            ((ISupportInitialize)bsCRs).EndInit();
            ((ISupportInitialize)kryptonPanel1).EndInit();
            kryptonPanel1.ResumeLayout(false);
            ((ISupportInitialize)dgvCRs).EndInit();
            cmsMain.ResumeLayout(false);
            ((ISupportInitialize)panelButtons).EndInit();
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);

        }

        /// <summary>
        /// Typed to CashRegisters at design time. It is the data source for both the grid and the
        /// up/down navigation, so they share one current row.
        /// </summary>
        private BindingSource bsCRs;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonPanel panelButtons;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        private UpDownNavigation pNavigation;
        /// <summary>
        /// Internal rather than private, so other code in the assembly can reach the grid directly.
        /// </summary>
        internal FastKryptonDataGridView dgvCRs;
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem itemSelectAll;
        private ToolStripMenuItem itemUnselectAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem itemExport;
        private ToolStripMenuItem itemConfigColumns;
        private DataGridViewTextBoxColumn nrDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn TypeDisplay;
        private DataGridViewTextBoxColumn descrDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn RevCenterName;
        private DataGridViewTextBoxColumn LicenseExpireDate;
        private DataGridViewCheckBoxColumn LicenseValid;
        private DataGridViewTextBoxColumn kitchenname;
        private DataGridViewTextBoxColumn receiptname;
        private DataGridViewTextBoxColumn lastloginDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn appverDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn hostname;
        private DataGridViewTextBoxColumn hostip;
        private DataGridViewCheckBoxColumn isactiveDataGridViewCheckBoxColumn;
        /// <summary>
        /// UseColumnTextForButtonValue is not set, so the button caption is the bound hostname
        /// value rather than the column's Text.
        /// </summary>
        private DataGridViewButtonColumn col_ApiHello;
        /// <summary>
        /// This column uses its own "Devices" text for every button, so the bound name value is not
        /// shown.
        /// </summary>
        private DataGridViewButtonColumn col_ShowDevConfs;
        private DataGridViewTextBoxColumn apiposhttpport;
        private DataGridViewTextBoxColumn apiservicehttpport;
        /// <summary>
        /// Read-only column bound to the entity key. Like the other columns, its visibility and
        /// width come from the resources.
        /// </summary>
        private DataGridViewTextBoxColumn id;
        #endregion
    }
}
