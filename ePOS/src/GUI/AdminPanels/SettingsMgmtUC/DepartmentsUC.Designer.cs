using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels.SettingsMgmtUC.VS;
using GUIs;
using GUIs.Common;
using GUIs.Common.Admin;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    internal class DepartmentsUC : VSDepartmentsUC
    {
        private static ObservableRangeCollection<Departments> GlobalMainlist = new();
        private static CacheVid GlobalMainlistVid = new(-65535L, Guid.Empty);

        private System.ComponentModel.IContainer components;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonButton btnNew;
        private Krypton.Toolkit.KryptonButton btnEdit;
        private Krypton.Toolkit.KryptonButton btnDelete;
        internal System.Windows.Forms.BindingSource bsMain;
        internal GUIs.Raw.FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        internal Krypton.Toolkit.KryptonPanel panelButtons;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        private Krypton.Toolkit.KryptonButton btnDown;
        private Krypton.Toolkit.KryptonButton btnUp;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descrDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn hms_nr;
        private System.Windows.Forms.DataGridViewTextBoxColumn hms_column;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn displayweight;

        public DepartmentsUC()
        {
            InitializeComponent();

            this.Text = "Departments";
            this.Dock = DockStyle.Fill;
        }

        public override GUIs.Raw.FastKryptonDataGridView Dgv { get { return dgvMain; } }
        public override BindingSource Bs { get { return bsMain; } }
        public override Panel CrudButtons { get { return panelButtons; } }
        public override UpDownNavigation NavigationUpDown { get { return pNavigation; } }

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

        public override string SecProfileAppSettsName => "secpro_bo_storesettings";

        public override bool Activate()
        {
            return (TemplateBeginReloadEnd(false));
        }

        public override bool Reload()
        {
            return (TemplateBeginReloadEnd(true));
        }



        public override ObservableRangeCollection<Departments> mainlist
        {
            get
            {
                return GlobalMainlist;
            }
            set
            {
                GlobalMainlist = value;
            }
        }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            var remote = Departments.RefreshLastRemoteVid(null);
            if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId(remote) || GlobalMainlistVid.NotEq(remote))
            {
                mainlist.ResetRange(Departments.List(null));
                GlobalMainlistVid.Update(remote);
            }
            return base.TemplateReloadMainlist(forceReload);
        }


     

        public override Departments PerformAdd()
        {
            try
            {
                DepartmentForm form = new(GlobalUserControl.FormMode.NEW, null, this);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                return form.IsSuccess ? form.Department : null;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(DepartmentsUC), false, false);
                return null;
            }
        }

        public override Departments PerformEdit(Departments ent)
        {
            try
            {
                DepartmentForm form = new(GlobalUserControl.FormMode.EDIT, ent, this);
                GUIsHelper.ShowDialogFormMainAndDispose(form, this);
                return form.IsSuccess ? form.Department : null;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(DepartmentsUC), false, false);
                return null;
            }
        }

        protected override DbRR PerformDeleteRaw(Departments entToDel)
        {
            try
            {
                if (!Departments.IsEmpty(null, entToDel))
                {
                    MessageBox.Show($"Department '{entToDel.name}' is not empty. You must specify new department for items", "Not empty", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    var dept = EntityPopup<Departments>.Popup(null, new DepartmentsUC(), null, false, true, true, false, true, false, false, null, true, null, true, false) as Departments;
                    if (dept != null)
                    {
                        if (dept.id == entToDel.id)
                        {
                            MessageBox.Show($"Selected department is the same. You must specify different department", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return null;
                        }
                        else
                        {
                            return entToDel.Delete(null, dept);
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return entToDel.Delete(null, null);
                }
            }
            catch (Exception e)
            {
                StandardPure.TraceHelper.Ex(e, typeof(DepartmentsUC), false, false);
                return new(null, e.ToString(), DbRR.DbResult.ERROR_DB, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepartmentsUC));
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
            this.btnDown = new Krypton.Toolkit.KryptonButton();
            this.btnUp = new Krypton.Toolkit.KryptonButton();
            this.btnNew = new Krypton.Toolkit.KryptonButton();
            this.btnEdit = new Krypton.Toolkit.KryptonButton();
            this.btnDelete = new Krypton.Toolkit.KryptonButton();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descrDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hms_nr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hms_column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.displayweight = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.bsMain.AllowNew = true;
            this.bsMain.DataSource = typeof(StandardDataDb.Entities.Departments);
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
            this.descrDataGridViewTextBoxColumn,
            this.hms_nr,
            this.hms_column,
            this.id,
            this.displayweight});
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
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.nameDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.nameDataGridViewTextBoxColumn.FillWeight = 50F;
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // descrDataGridViewTextBoxColumn
            // 
            this.descrDataGridViewTextBoxColumn.DataPropertyName = "descr";
            this.descrDataGridViewTextBoxColumn.FillWeight = 200F;
            resources.ApplyResources(this.descrDataGridViewTextBoxColumn, "descrDataGridViewTextBoxColumn");
            this.descrDataGridViewTextBoxColumn.Name = "descrDataGridViewTextBoxColumn";
            // 
            // hms_nr
            // 
            this.hms_nr.DataPropertyName = "hms_nr";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.hms_nr.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.hms_nr, "hms_nr");
            this.hms_nr.Name = "hms_nr";
            // 
            // hms_column
            // 
            this.hms_column.DataPropertyName = "hms_column";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.hms_column.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.hms_column, "hms_column");
            this.hms_column.Name = "hms_column";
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
            // DepartmentsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "DepartmentsUC";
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
