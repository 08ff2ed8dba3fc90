/*
 * Shows the cash registers with their licence details in a read-only grid and lets the user set a
 * licence through the cash register dialog. The overriding properties hand the grid, binding
 * source, button panel and security setting name to the base screen. Loading goes through the base
 * template via Activate and Reload, and the overridden TemplateReloadMainlist refreshes the cash
 * register screen's shared static cache before the base step runs. After a successful dialog the
 * click handler reloads the list, refreshes the cached settings and the main window, then
 * reselects the affected row.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using StandardUtilities;
using StandardPure;
using StandardDataDb;
using StandardDataDb.Entities;
using DataDb;
using GUIs;
using GUIs.Raw;
using GUIs.Common;
using GUIs.Common.Admin;
using ePOS.GUI;
using ePOS.GUI.MainPanels;
using ePOS.GUI.AdminPanels.SystemMgmtUC.VS;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
     internal class CRsLicenseUC : VSCRsLicenseUC
     {
          #region Gui Abstracts Method Implementations Begin

          public override FastKryptonDataGridView Dgv { get { return dgvCRs; } }

          public override BindingSource Bs { get { return bsCRs; } }

          public override Panel CrudButtons { get { return panelButtons; } }

          /// <summary>
          /// The order states screen returns the same setting name, so both screens are controlled
          /// by one security profile entry.
          /// </summary>
          public override string SecProfileAppSettsName { get { return "secpro_bo_storesettings"; } }

          #endregion

          #region Public Constructor Begin

          public CRsLicenseUC()
          {
               InitializeComponent();
               base.Text = "POS Licenses";
               base.Dock = DockStyle.Fill;
          }
          #endregion
          #region Public Methods Begin

          /// <summary>
          /// Activate and Reload differ only in the flag handed to TemplateBeginReloadEnd: false
          /// here, true for Reload.
          /// </summary>
          public override bool Activate() { return base.TemplateBeginReloadEnd(false); }

          public override bool Reload() { return base.TemplateBeginReloadEnd(true); }

          /// <summary>
          /// This screen holds no list of its own. It reads and writes the cash register screen's
          /// static list, so both views show the same rows and a reload in either one updates the
          /// other.
          /// </summary>
          public override ObservableRangeCollection<CashRegisters> mainlist { get { return CRsUC.GlobalMainlist; } set { CRsUC.GlobalMainlist = value; } }

          protected override bool TemplateReloadMainlist(bool forceReload)
          {
               // The shared cache refresh belongs to the cash register screen. It must run first
               // so that the base template binds the current rows.
               CRsUC.GlobalTemplateReloadMainlist(forceReload);
               return base.TemplateReloadMainlist(forceReload);
          }

          #endregion
          #region SubType>CashRegister Methods(): GUI Launch methods Begin

          private void btnSetLicense_Click(object sender, EventArgs e)
          {
               try
               {
                    // Uses the cash register form in NEW mode with its second flag set to true,
                    // and no existing entity.
                    CashRegisterForm cashRegisterForm = new CashRegisterForm(GlobalUserControl.FormMode.NEW, true, null, this);
                    GUIsHelper.ShowDialogFormMainAndDispose(cashRegisterForm, this);
                    // Everything below runs only when the dialog succeeded and produced a
                    // register. A cancel leaves the list and the cached settings untouched.
                    if (cashRegisterForm.IsSuccess && cashRegisterForm.CashRegister != null)
                    {
                         // The order matters. Reload the list, then refresh the cached settings
                         // and the main window's current values that depend on the licence, and
                         // finally reselect the affected row by id, because the reload rebinds the
                         // grid.
                         Reload();
                         AppSetts.ReloadCache(null, null, true);
                         FormMain.me.RefreshCurrents();
                         SelectBsById(cashRegisterForm.CashRegister.id);
                    }
               }
               catch (Exception ex)
               {
                    // Any exception from the dialog or the refreshes is logged and swallowed, and
                    // the steps already done stay done, so for example a failing settings reload
                    // leaves the list reloaded but the row not reselected.
                    TraceHelper.Ex(ex, typeof(CRsLicenseUC));
               }
          }
          #endregion

          #region Component Designer generated code

          private System.ComponentModel.IContainer components;
          private System.Windows.Forms.BindingSource bsCRs;
          private Krypton.Toolkit.KryptonPanel kryptonPanel1;
          private Krypton.Toolkit.KryptonPanel panelButtons;
          private Krypton.Toolkit.KryptonButton btnSetLicense;
          internal GUIs.Raw.FastKryptonDataGridView dgvCRs;
          /// <summary>
          /// Columns bind to CashRegisters properties by DataPropertyName, and AutoGenerateColumns
          /// is off, so only these six are shown.
          /// </summary>
          private System.Windows.Forms.DataGridViewTextBoxColumn nrDataGridViewTextBoxColumn;
          private System.Windows.Forms.DataGridViewTextBoxColumn TypeDisplay;
          private System.Windows.Forms.DataGridViewTextBoxColumn descrDataGridViewTextBoxColumn;
          private System.Windows.Forms.DataGridViewTextBoxColumn LicenseExpireDate;
          private System.Windows.Forms.DataGridViewCheckBoxColumn LicenseValid;
          private System.Windows.Forms.DataGridViewTextBoxColumn LicenseCompanyInfo;

          /// <summary>
          /// The designer container owns the binding source and is disposed first; the base call
          /// then releases the control itself and its children.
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
          /// All six columns are read-only and row adding is off, so the grid only displays. The
          /// expiry date uses the short date format with a null NullValue, the company info column
          /// fills the leftover width, and the button's Click is wired to btnSetLicense_Click here.
          /// </summary>
          private void InitializeComponent()
          {
               this.components = new System.ComponentModel.Container();
               System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
               System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CRsLicenseUC));
               System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
               this.bsCRs = new System.Windows.Forms.BindingSource(this.components);
               this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
               this.dgvCRs = new GUIs.Raw.FastKryptonDataGridView();
               this.panelButtons = new Krypton.Toolkit.KryptonPanel();
               this.btnSetLicense = new Krypton.Toolkit.KryptonButton();
               this.nrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.TypeDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.descrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.LicenseExpireDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
               this.LicenseValid = new System.Windows.Forms.DataGridViewCheckBoxColumn();
               this.LicenseCompanyInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
               ((System.ComponentModel.ISupportInitialize)(this.bsCRs)).BeginInit();
               ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
               this.kryptonPanel1.SuspendLayout();
               ((System.ComponentModel.ISupportInitialize)(this.dgvCRs)).BeginInit();
               ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
               this.panelButtons.SuspendLayout();
               this.SuspendLayout();
               // 
               // bsCRs
               // 
               this.bsCRs.DataSource = typeof(StandardDataDb.Entities.CashRegisters);
               // 
               // kryptonPanel1
               // 
               this.kryptonPanel1.Controls.Add(this.dgvCRs);
               this.kryptonPanel1.Controls.Add(this.panelButtons);
               resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
               this.kryptonPanel1.Name = "kryptonPanel1";
               // 
               // dgvCRs
               // 
               this.dgvCRs.AllowUserToAddRows = false;
               this.dgvCRs.AllowUserToOrderColumns = true;
               this.dgvCRs.AutoGenerateColumns = false;
               this.dgvCRs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                    this.nrDataGridViewTextBoxColumn,
                    this.TypeDisplay,
                    this.descrDataGridViewTextBoxColumn,
                    this.LicenseExpireDate,
                    this.LicenseValid,
                    this.LicenseCompanyInfo});
               this.dgvCRs.DataSource = this.bsCRs;
               resources.ApplyResources(this.dgvCRs, "dgvCRs");
               this.dgvCRs.EnableSelectionColumn = false;
               this.dgvCRs.Name = "dgvCRs";
               this.dgvCRs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
               // 
               // panelButtons
               // 
               this.panelButtons.Controls.Add(this.btnSetLicense);
               resources.ApplyResources(this.panelButtons, "panelButtons");
               this.panelButtons.Name = "panelButtons";
               // 
               // btnSetLicense
               // 
               resources.ApplyResources(this.btnSetLicense, "btnSetLicense");
               this.btnSetLicense.Name = "btnSetLicense";
               this.btnSetLicense.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
               this.btnSetLicense.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
               this.btnSetLicense.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
               this.btnSetLicense.Values.Text = resources.GetString("btnSetLicense.Values.Text");
               this.btnSetLicense.Click += new System.EventHandler(this.btnSetLicense_Click);
               // 
               // nrDataGridViewTextBoxColumn
               // 
               this.nrDataGridViewTextBoxColumn.DataPropertyName = "nr";
               dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
               this.nrDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
               resources.ApplyResources(this.nrDataGridViewTextBoxColumn, "nrDataGridViewTextBoxColumn");
               this.nrDataGridViewTextBoxColumn.Name = "nrDataGridViewTextBoxColumn";
               this.nrDataGridViewTextBoxColumn.ReadOnly = true;
               // 
               // TypeDisplay
               // 
               this.TypeDisplay.DataPropertyName = "TypeDisplay";
               resources.ApplyResources(this.TypeDisplay, "TypeDisplay");
               this.TypeDisplay.Name = "TypeDisplay";
               this.TypeDisplay.ReadOnly = true;
               // 
               // descrDataGridViewTextBoxColumn
               // 
               this.descrDataGridViewTextBoxColumn.DataPropertyName = "descr";
               resources.ApplyResources(this.descrDataGridViewTextBoxColumn, "descrDataGridViewTextBoxColumn");
               this.descrDataGridViewTextBoxColumn.Name = "descrDataGridViewTextBoxColumn";
               this.descrDataGridViewTextBoxColumn.ReadOnly = true;
               // 
               // LicenseExpireDate
               // 
               this.LicenseExpireDate.DataPropertyName = "LicenseExpireDate";
               dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
               dataGridViewCellStyle2.Format = "d";
               dataGridViewCellStyle2.NullValue = null;
               this.LicenseExpireDate.DefaultCellStyle = dataGridViewCellStyle2;
               resources.ApplyResources(this.LicenseExpireDate, "LicenseExpireDate");
               this.LicenseExpireDate.Name = "LicenseExpireDate";
               this.LicenseExpireDate.ReadOnly = true;
               // 
               // LicenseValid
               // 
               this.LicenseValid.DataPropertyName = "LicenseValid";
               resources.ApplyResources(this.LicenseValid, "LicenseValid");
               this.LicenseValid.Name = "LicenseValid";
               this.LicenseValid.ReadOnly = true;
               // 
               // LicenseCompanyInfo
               // 
               this.LicenseCompanyInfo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
               this.LicenseCompanyInfo.DataPropertyName = "LicenseCompanyInfo";
               resources.ApplyResources(this.LicenseCompanyInfo, "LicenseCompanyInfo");
               this.LicenseCompanyInfo.Name = "LicenseCompanyInfo";
               this.LicenseCompanyInfo.ReadOnly = true;
               // 
               // CRsLicenseUC
               // 
               resources.ApplyResources(this, "$this");
               this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
               this.Controls.Add(this.kryptonPanel1);
               this.Name = "CRsLicenseUC";
               ((System.ComponentModel.ISupportInitialize)(this.bsCRs)).EndInit();
               ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
               this.kryptonPanel1.ResumeLayout(false);
               ((System.ComponentModel.ISupportInitialize)(this.dgvCRs)).EndInit();
               ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
               this.panelButtons.ResumeLayout(false);
               this.ResumeLayout(false);
          }

          #endregion
     }
}
