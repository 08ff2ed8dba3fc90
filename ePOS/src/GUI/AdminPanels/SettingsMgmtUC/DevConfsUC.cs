/*
 * Lists device configurations (DevConfs) in a grid panel built on an admin CRUD base. The list is
 * filtered by cash register, by Local or API connection type and by an optional external query.
 * The base drives loading through Reload and TemplateReloadMainlist, which rebuilds the list from
 * DevConfs.List whenever the register or connection type changes. The base's add, edit and delete
 * flows call PerformAdd, PerformEdit and PerformDeleteRaw, which open DevConfForm dialogs or
 * delete the entity. Callers set startupConnType, newdeviceType and searchCashRegister before the
 * control loads, because OnLoad builds the title and the first filter from them. Two grid button
 * columns run a device health check, either directly on this machine or through the register's
 * remote API client.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Krypton.Toolkit;
using NHibernate.Criterion;
//
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using StandardPure;
using GUIs;
using GUIs.Raw;
using GUIs.Common.Admin;
using ePOS.GUI.AdminPanels.SystemMgmtUC;
using DataDb.Api;
using ApiContracts = JalsaLix.ApiContracts;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    /// <summary>
    /// Inherits grid binding, navigation and CRUD button handling from VS.VSDevConfsUC; the
    /// overrides below hand that base this control's own widgets and supply the device-specific
    /// load, add, edit and delete steps.
    /// </summary>
    internal class DevConfsUC : VS.VSDevConfsUC
    {
        /// <summary>
        /// Extra criteria passed unchanged to DevConfs.List on every reload, together with the
        /// register and connection-type filters.
        /// </summary>
        public QueryOver<DevConfs, DevConfs> searchQuery;
        /// <summary>
        /// Current register filter. It is shown in cbCR, named in the title and compared with
        /// DbVars.CRNR to decide whether the direct health-check column is visible. Null also makes
        /// PerformAdd return without opening a dialog.
        /// </summary>
        public CashRegisters searchCashRegister;
        /// <summary>
        /// Must be set before the control loads; OnLoad copies it into the radio buttons, which
        /// drive the filter afterwards.
        /// </summary>
        public DevConfs.ConnType? startupConnType; // set from external, don't set manually! (in this class it will be automatic by rb checked)
        /// <summary>
        /// When set, the title shows this type, new devices are created with it and health checks
        /// use it instead of the row's type.
        /// </summary>
        public DevConfs.DevType? newdeviceType; // if != null -> allowadd new
        /// <summary>
        /// Copied into tableCr.Enabled on every reload. False disables the whole tableCr row, which
        /// holds the register picker, its clear button and the Local/API radio buttons as well.
        /// </summary>
        public bool enablechangeCR = true;

        // cons
        public DevConfsUC()
         : base()
        {
            // init
            InitializeComponent();
            // Placeholder title; OnLoad rebuilds it from the device type and register number.
            Text = "Devices";
            // Fills the parent container, since the hosting panel does not size it.
            Dock = DockStyle.Fill; // ADD THIS!
        }

        // get/sets
        public override FastKryptonDataGridView Dgv
        {
            // Each override hands the base class one designer widget, so the base can bind data,
            // navigate rows and toggle the CRUD buttons without knowing this layout.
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

        public override string SecProfileAppSettsName
        {
            // Key of the security profile that controls access to this panel.
            get { return "secpro_bo_storesettings"; }
        }

        // on load
        protected override void OnLoad(EventArgs e)
        {
            // set custom text
            this.Text = StrHelper.JoinNotNOE(": ", "Devices", newdeviceType.HasValue ? StrHelper.SpaceULcase(newdeviceType.Value.ToString()) : null, searchCashRegister != null ? $"POS #{searchCashRegister.nr}" : null);

            // set startup connType
            if (startupConnType != null)
            {
                // Checking a radio button raises CheckedChanged and reloads the list, so the
                // filter is applied before base.OnLoad runs.
                if (startupConnType == DevConfs.ConnType.Local)
                    rbConnTypeLocal.Checked = true;
                else if (startupConnType == DevConfs.ConnType.API)
                    rbConnTypeApi.Checked = true;
            }

            // base
            base.OnLoad(e);
        }

        // activate
        public override bool Activate()
        {
            // base
            return Reload();
        }

        // template - reload
        public override bool Reload()
        {
            //
            return TemplateBeginReloadEnd(true);
        }

        // add - template method
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // get cashreg nr
            int? crNr = DbVars.CRNR;

            // spec
            cbCR.SetEntity(searchCashRegister);
            // External callers can lock the register filter, for example when opened for one
            // register only.
            tableCr.Enabled = this.enablechangeCR;
            // The direct health check opens the device on this machine, so it is shown only when
            // the current register number equals the selected register's nr; with no current
            // register or no loaded register the column is hidden.
            col_CheckHealth.Visible = (crNr != null) && EntityHelper.IsInit(searchCashRegister) && (crNr == searchCashRegister.nr);

            // spec (RBs - local/api)
            DevConfs.ConnType connType = (rbConnTypeLocal.Checked) ? DevConfs.ConnType.Local : DevConfs.ConnType.API;

            // load mainlist data
            this.mainlist.ResetRange(DevConfs.List(null, searchQuery, searchCashRegister, connType, new string[] { "@" }));

            //
            return base.TemplateReloadMainlist(forceReload);
        }

        // perform add
        public override DevConfs PerformAdd()
        {
            // Exceptions from the entity constructor or the form are traced and turned into null,
            // the same result as a cancelled dialog.
            try
            {
                // Adding needs both a device type and a register to build the new DevConfs;
                // without either nothing is added and null is returned.
                if (newdeviceType == null || searchCashRegister == null)
                    return null;

                // The new entity is built from the selected register and the fixed device type, so
                // every device added here belongs to searchCashRegister.
                DevConfForm f = new DevConfForm(GlobalUserControl.FormMode.NEW, new DevConfs(searchCashRegister, newdeviceType.Value), this);
                // Shows the form modally and disposes it; IsSuccess and DevConf are read from the
                // form after this call returns.
                GUIsHelper.ShowDialogFormMainAndDispose(f, this);

                // A cancelled or failed dialog returns null so the caller adds nothing to the
                // list.
                return f.IsSuccess ? f.DevConf : null;
            }
            catch (Exception ex)
            {
                // Tracing only: the user sees no message, and the null return makes the caller add
                // nothing.
                StandardPure.TraceHelper.Ex(ex, typeof(DevConfsUC));
                return null;
            }
        }

        // perform edit
        public override DevConfs PerformEdit(DevConfs ent)
        {
            try
            {
                // Same dialog as for adding, in EDIT mode on the selected row's entity.
                DevConfForm f = new DevConfForm(GlobalUserControl.FormMode.EDIT, ent, this);
                GUIsHelper.ShowDialogFormMainAndDispose(f, this);

                // Null means no change; the caller keeps the existing row.
                return f.IsSuccess ? f.DevConf : null;
            }
            catch (Exception ex)
            {
                // Tracing only; the null return leaves the row as it was.
                StandardPure.TraceHelper.Ex(ex, typeof(DevConfsUC));
                return null;
            }
        }

        // perform delete - mother
        protected override DbRR PerformDeleteRaw(DevConfs ent)
        {
            //
            if (ent.IsDevDriverTypeSerial || ent.IsDevDriverTypePROTECH_PS3100)
            {
                // Only serial and PROTECH_PS3100 devices are deleted from the database here; other
                // driver types only show a message.
                return ent.Delete();
            }
            else
            {
                // Shown for every driver type other than serial and PROTECH_PS3100; it blocks
                // until dismissed.
                MessageBox.Show("OPOS and Windows devices must be removed from operating system manually...", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Null tells the base delete flow that nothing was removed.
                return null;
            }
        }

        // cr search
        private void cbCr_Click(object sender, EventArgs e)
        {
            // The popup starts from the register held in cbCR.Tag. If it returns no register, for
            // example when closed, that previous register is kept, so a cancel reloads the same
            // filter.
            try
            {
                // select
                CashRegisters cr = (EntityPopup<CashRegisters>.Popup(null, new CRsUC(), cbCR.Tag) as CashRegisters) ?? (cbCR.Tag as CashRegisters);
                // Keeps the picker in step with searchCashRegister; TemplateReloadMainlist also
                // writes searchCashRegister back into cbCR on every reload.
                cbCR.SetEntity(cr);

                // set and reload
                searchCashRegister = cr;
                // Reload rebuilds the list and refreshes the health-check column for the new
                // register.
                Reload();
            }
            catch (Exception ex)
            {
                // Errors from the popup or the reload are traced only; the filter may then already
                // hold the new register.
                StandardPure.TraceHelper.Ex(ex, typeof(DevConfsUC));
            }
        }

        // cr clear
        private void btnCrClear_Click(object sender, EventArgs e)
        {
            // Clearing cannot fail on its own; the try mainly guards the reload.
            try
            {
                // clear
                cbCR.ClearEntity();

                // set and reload
                searchCashRegister = null;
                // A null register widens the list to devices of all registers.
                Reload();
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(DevConfsUC));
            }
        }

        // col mainlist btns
        protected override async Task<bool> Dgv_ButtonCellClickAsync(Object sender, DataGridViewCellEventArgs e, DevConfs ent)
        {
            // No click here edits the row, so this stays false on every path and the grid does not
            // refresh the entity.
            bool entityModified = false;

            // Rows without an entity, and clicks on columns other than the two health-check
            // buttons, fall through and return false.
            try
            {
                //
                if (ent == null)
                    return entityModified;

                // start process
                if (e.ColumnIndex == col_CheckHealth.Index)
                {
                    //
                    DevConfs d = Devices.DeviceManager.CreateDeviceByType(newdeviceType ?? ent.devtypeEnum, ent);

                    //
                    if (d != null)
                    {
                        //
                        if (d.CheckHealth())
                            MessageBox.Show("Check Health - success", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        else
                            MessageBox.Show("Check Health - error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (e.ColumnIndex == col_CheckHealthApi.Index)
                {
                    //
                    CashRegisters cr = EntityHelper.GetEntityInit(ent.cashregister);

                    //
                    ApiContracts.PrintObjectRequest request = new ApiContracts.PrintObjectRequest()
                    {
                        IsCheckHealth = true,
                        DevConfId = ent.id,
                        ObjectName = "Check Health API",
                    };

                    //
                    ApiPosClient apiClient = ApiPosClient.NewHttpSoap_ForPos(cr);
                    // With no client for the register's remote service, the check ends silently.
                    if (apiClient == null)
                        return entityModified;
                    // The health check is sent as a print request flagged IsCheckHealth and
                    // identified by DevConfId; the service decides which device to test.
                    ApiContracts.BaseApiResponse response = await apiClient.PrintRawData(request);
                    // The popup below reads response through ?., so a null response still shows
                    // the endpoint address with an error title.
                    bool isOk = ApiContracts.BaseApiResponseHelper.IsOk(response);
                    bool success = isOk;

                    //
                    GUIs.Common.Popup.ExPopup.ShowPopup("Check Health API - " + MathHelper.ToSuccessFailureString(success).ToUpperInvariant(), StrHelper.JoinNotNOE("\n\n", $"API Client URL: {apiClient.EndpointAddress}", response?.Message), response?.DetailMessage,
                        success ? GUIs.Common.Popup.ExPopup.ExPopupType.Info : GUIs.Common.Popup.ExPopup.ExPopupType.Error);
                }

                //
                return entityModified;
            }
            catch (Exception ex)
            {
                // Errors are only traced; the grid is left as it was.
                TraceHelper.Ex(ex, typeof(DevConfsUC));
                // Any failure in device creation, the API call or the popup is traced, and no
                // message is shown.
                return entityModified;
            }
        }

        // conn type
        private void connTypeLocal_CheckedChanged(object sender, EventArgs e)
        {
            // Fires on both check and uncheck of the local button, so switching to the API button
            // also reloads through this handler; the API button has no handler of its own.
            Reload();
        }

        // private code
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components such as bsMain, which was created inside this
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a grid with ten read-only or button columns bound to DevConfs
        /// properties, the CRUD buttons, row navigation and the register and connection-type search
        /// row. Only cbCR, btnCrClear and rbConnTypeLocal get handlers here.
        /// rbConnTypeLocal.Checked is set to true before its CheckedChanged handler is attached, so
        /// building the layout triggers no reload.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DevConfsUC));
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.dgvMain = new GUIs.Raw.FastKryptonDataGridView();
            this.col_devtypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_CrNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_devname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_devdrivertypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.conntypeEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_apptargetDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_CheckHealth = new System.Windows.Forms.DataGridViewButtonColumn();
            this.col_CheckHealthApi = new System.Windows.Forms.DataGridViewButtonColumn();
            this.SupportedLType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsSimulator = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.bsMain = new System.Windows.Forms.BindingSource(this.components);
            this.pNavigation = new GUIs.Common.Admin.UpDownNavigation();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.btnNew = new Krypton.Toolkit.KryptonButton();
            this.btnEdit = new Krypton.Toolkit.KryptonButton();
            this.btnDelete = new Krypton.Toolkit.KryptonButton();
            this.gbCR = new Krypton.Toolkit.KryptonGroupBox();
            this.pSimpleSearch = new Krypton.Toolkit.KryptonPanel();
            this.tableCr = new System.Windows.Forms.TableLayoutPanel();
            this.btnCrClear = new Krypton.Toolkit.KryptonButton();
            this.cbCR = new GUIs.Raw.EntityDropButton();
            this.kryptonLabel1 = new Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new Krypton.Toolkit.KryptonLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.rbConnTypeApi = new Krypton.Toolkit.KryptonRadioButton();
            this.rbConnTypeLocal = new Krypton.Toolkit.KryptonRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbCR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCR.Panel)).BeginInit();
            this.gbCR.Panel.SuspendLayout();
            this.gbCR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).BeginInit();
            this.pSimpleSearch.SuspendLayout();
            this.tableCr.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.dgvMain);
            this.kryptonPanel1.Controls.Add(this.pNavigation);
            this.kryptonPanel1.Controls.Add(this.panelButtons);
            this.kryptonPanel1.Controls.Add(this.gbCR);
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
            this.col_devtypeDisplay,
            this.col_CrNr,
            this.col_devname,
            this.col_devdrivertypeDisplay,
            this.conntypeEnum,
            this.col_apptargetDisplay,
            this.col_CheckHealth,
            this.col_CheckHealthApi,
            this.SupportedLType,
            this.IsSimulator});
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            this.dgvMain.RowTemplate.Height = 28;
            this.dgvMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // col_devtypeDisplay
            // 
            this.col_devtypeDisplay.DataPropertyName = "devtypeDisplay";
            resources.ApplyResources(this.col_devtypeDisplay, "col_devtypeDisplay");
            this.col_devtypeDisplay.Name = "col_devtypeDisplay";
            this.col_devtypeDisplay.ReadOnly = true;
            // 
            // col_CrNr
            // 
            this.col_CrNr.DataPropertyName = "CrNr";
            resources.ApplyResources(this.col_CrNr, "col_CrNr");
            this.col_CrNr.Name = "col_CrNr";
            this.col_CrNr.ReadOnly = true;
            // 
            // col_devname
            // 
            this.col_devname.DataPropertyName = "FullNameDisplay";
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.col_devname.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.col_devname, "col_devname");
            this.col_devname.Name = "col_devname";
            this.col_devname.ReadOnly = true;
            // 
            // col_devdrivertypeDisplay
            // 
            this.col_devdrivertypeDisplay.DataPropertyName = "devdrivertypeDisplayFull";
            resources.ApplyResources(this.col_devdrivertypeDisplay, "col_devdrivertypeDisplay");
            this.col_devdrivertypeDisplay.Name = "col_devdrivertypeDisplay";
            this.col_devdrivertypeDisplay.ReadOnly = true;
            // 
            // conntypeEnum
            // 
            this.conntypeEnum.DataPropertyName = "conntypeEnum";
            resources.ApplyResources(this.conntypeEnum, "conntypeEnum");
            this.conntypeEnum.Name = "conntypeEnum";
            this.conntypeEnum.ReadOnly = true;
            // 
            // col_apptargetDisplay
            // 
            this.col_apptargetDisplay.DataPropertyName = "apptargetDisplay";
            resources.ApplyResources(this.col_apptargetDisplay, "col_apptargetDisplay");
            this.col_apptargetDisplay.Name = "col_apptargetDisplay";
            this.col_apptargetDisplay.ReadOnly = true;
            // 
            // col_CheckHealth
            // 
            resources.ApplyResources(this.col_CheckHealth, "col_CheckHealth");
            this.col_CheckHealth.Name = "col_CheckHealth";
            this.col_CheckHealth.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.col_CheckHealth.Text = "Check";
            this.col_CheckHealth.UseColumnTextForButtonValue = true;
            // 
            // col_CheckHealthApi
            // 
            this.col_CheckHealthApi.DataPropertyName = "CrHostName";
            resources.ApplyResources(this.col_CheckHealthApi, "col_CheckHealthApi");
            this.col_CheckHealthApi.Name = "col_CheckHealthApi";
            this.col_CheckHealthApi.ReadOnly = true;
            this.col_CheckHealthApi.Text = "Check API";
            // 
            // SupportedLType
            // 
            this.SupportedLType.DataPropertyName = "SupportedLType";
            resources.ApplyResources(this.SupportedLType, "SupportedLType");
            this.SupportedLType.Name = "SupportedLType";
            this.SupportedLType.ReadOnly = true;
            // 
            // IsSimulator
            // 
            this.IsSimulator.DataPropertyName = "IsSimulatorExe";
            resources.ApplyResources(this.IsSimulator, "IsSimulator");
            this.IsSimulator.Name = "IsSimulator";
            this.IsSimulator.ReadOnly = true;
            // 
            // bsMain
            // 
            this.bsMain.AllowNew = true;
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.DevConfs);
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
            this.btnNew.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnEdit.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnDelete.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");
            // 
            // gbCR
            // 
            resources.ApplyResources(this.gbCR, "gbCR");
            this.gbCR.Name = "gbCR";
            // 
            // gbCR.Panel
            // 
            this.gbCR.Panel.Controls.Add(this.pSimpleSearch);
            this.gbCR.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.gbCR.Values.Heading = resources.GetString("gbCR.Values.Heading");
            // 
            // pSimpleSearch
            // 
            this.pSimpleSearch.Controls.Add(this.tableCr);
            resources.ApplyResources(this.pSimpleSearch, "pSimpleSearch");
            this.pSimpleSearch.Name = "pSimpleSearch";
            // 
            // tableCr
            // 
            this.tableCr.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableCr, "tableCr");
            this.tableCr.Controls.Add(this.btnCrClear, 3, 0);
            this.tableCr.Controls.Add(this.cbCR, 2, 0);
            this.tableCr.Controls.Add(this.kryptonLabel1, 1, 0);
            this.tableCr.Controls.Add(this.kryptonLabel2, 5, 0);
            this.tableCr.Controls.Add(this.tableLayoutPanel1, 6, 0);
            this.tableCr.Name = "tableCr";
            // 
            // btnCrClear
            // 
            resources.ApplyResources(this.btnCrClear, "btnCrClear");
            this.btnCrClear.Name = "btnCrClear";
            this.btnCrClear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnCrClear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnCrClear.Values.Text = resources.GetString("btnCrClear.Values.Text");
            this.btnCrClear.Click += new System.EventHandler(this.btnCrClear_Click);
            // 
            // cbCR
            // 
            resources.ApplyResources(this.cbCR, "cbCR");
            this.cbCR.Name = "cbCR";
            this.cbCR.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbCR.TagRawBaseEntity = null;
            this.cbCR.Values.Text = resources.GetString("cbCR.Values.Text");
            this.cbCR.Click += new System.EventHandler(this.cbCr_Click);
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.rbConnTypeApi, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.rbConnTypeLocal, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // rbConnTypeApi
            // 
            resources.ApplyResources(this.rbConnTypeApi, "rbConnTypeApi");
            this.rbConnTypeApi.Name = "rbConnTypeApi";
            this.rbConnTypeApi.Values.Text = resources.GetString("rbConnTypeApi.Values.Text");
            // 
            // rbConnTypeLocal
            // 
            resources.ApplyResources(this.rbConnTypeLocal, "rbConnTypeLocal");
            this.rbConnTypeLocal.Checked = true;
            this.rbConnTypeLocal.Name = "rbConnTypeLocal";
            this.rbConnTypeLocal.Values.Text = resources.GetString("rbConnTypeLocal.Values.Text");
            this.rbConnTypeLocal.CheckedChanged += new System.EventHandler(this.connTypeLocal_CheckedChanged);
            // 
            // DevConfsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "DevConfsUC";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbCR.Panel)).EndInit();
            this.gbCR.Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbCR)).EndInit();
            this.gbCR.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pSimpleSearch)).EndInit();
            this.pSimpleSearch.ResumeLayout(false);
            this.tableCr.ResumeLayout(false);
            this.tableCr.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Designer-owned fields. dgvMain, bsMain and panelButtons are internal; the rest are
        /// private and are reached by the base class through the overrides above.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        internal BindingSource bsMain;
        internal FastKryptonDataGridView dgvMain;
        private UpDownNavigation pNavigation;
        internal KryptonPanel panelButtons;
        private KryptonGroupBox gbCR;
        private KryptonPanel pSimpleSearch;
        private KryptonButton btnCrClear;
        /// <summary>
        /// Shows and holds the selected register; its Click opens the register popup.
        /// </summary>
        private EntityDropButton cbCR;
        /// <summary>
        /// Disabled as a whole when enablechangeCR is false.
        /// </summary>
        private TableLayoutPanel tableCr;
        private KryptonLabel kryptonLabel1;
        private DataGridViewTextBoxColumn col_devtypeDisplay;
        private DataGridViewTextBoxColumn col_CrNr;
        private DataGridViewTextBoxColumn col_devname;
        private DataGridViewTextBoxColumn col_devdrivertypeDisplay;
        private DataGridViewTextBoxColumn conntypeEnum;
        private DataGridViewTextBoxColumn col_apptargetDisplay;
        /// <summary>
        /// Its Index identifies clicks on the direct check, and its Visible flag is reset on each
        /// reload from the register match.
        /// </summary>
        private DataGridViewButtonColumn col_CheckHealth;
        /// <summary>
        /// Its Index identifies clicks on the API check; unlike col_CheckHealth, this column's
        /// visibility is not changed by code here.
        /// </summary>
        private DataGridViewButtonColumn col_CheckHealthApi;
        private DataGridViewTextBoxColumn SupportedLType;
        private DataGridViewCheckBoxColumn IsSimulator;
        /// <summary>
        /// Only this button has a handler. TemplateReloadMainlist reads its Checked state and
        /// treats any other state as API.
        /// </summary>
        private KryptonRadioButton rbConnTypeLocal;
        private KryptonRadioButton rbConnTypeApi;
        private KryptonLabel kryptonLabel2;
        private TableLayoutPanel tableLayoutPanel1;
    }
}
