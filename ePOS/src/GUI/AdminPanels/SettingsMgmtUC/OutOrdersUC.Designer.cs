namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    using ePOS.GUI.Controls.Report;
    using System;
    using StandardDataDb.Entities;
    using StandardPure;

    internal partial class OutOrdersUC : VS.VSOutOrdersUC
    {
        public Receipts searchReceipt = null;
        public Sessions searchSession = null;
        public Clockins searchClockin = null;
        public Receipts.ReceiptOrginType? searchOutOrderType = null;

        internal System.Windows.Forms.BindingSource bsMain;
        private System.ComponentModel.IContainer components = null;

        public OutOrdersUC()
        {
            InitializeComponent();
            Text = "External Orders";
            Dock = System.Windows.Forms.DockStyle.Fill;
        }

        #region Disposable ########################################
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Base members overriding
        override public GUIs.Raw.FastKryptonDataGridView Dgv => dgvMain;
        override public System.Windows.Forms.BindingSource Bs => bsMain;
        override public System.Windows.Forms.Panel CrudButtons => panelButtons;
        override public GUIs.Common.Admin.UpDownNavigation NavigationUpDown => pNavigation;
        override public System.Windows.Forms.ContextMenuStrip CmsMenu => cmsMain;
        override public System.Windows.Forms.ToolStripMenuItem CmsMenuItem_SelectAll => itemSelectAll;
        override public System.Windows.Forms.ToolStripMenuItem CmsMenuItem_SelectNone => itemUnselectAll;
        override public System.Windows.Forms.ToolStripMenuItem CmsMenuItem_ConfigColumns => itemConfigColumns;
        override public System.Windows.Forms.ToolStripMenuItem CmsMenuItem_Export => itemExport;
        override public System.Windows.Forms.Control EditButton => btnShow;

        override public string SecProfileAppSettsName { get { return "secpro_bo_storesettings"; } }

        override public bool Activate()
        {
            try
            {
                if (searchReceipt != null || searchOutOrderType != null || searchSession != null || searchClockin != null)
                {
                    gbSearch.Enabled = false;
                    gbSearch.Visible = false;
                }

                Reload();
                return true;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OutOrdersUC));
                return false;
            }
        }

        override public bool Reload() => TemplateBeginReloadEnd(true);

        override protected bool TemplateReloadMainlist(bool forceReload)
        {
            if (!filterDates.ValidateFields())
                return false;

            var filterValue = filterDates.Enabled ? filterDates.GetValues().FirstOrDefaultNullSafe() : null;

            var searchOpt = new OutOrders.SearchOptions()
            {
                fromEod = filterValue?.FromEod,
                toEod = filterValue?.ToEod,
                fromCreated = filterValue?.FromDate,
                toCreated = filterValue?.ToDate,
                clockin = searchClockin ?? filterValue?.Clockin,
                session = searchSession,
                receipt = searchReceipt,
                isNullReceipt = bNullReceipt.Checked,
                outOrderType = searchOutOrderType
            };

            TaskRunTemplateReloadMainlist(
                forceReload,
                () => OutOrders.List(null, searchOpt, 30, "@"));
            return true;
        }

        //--- normal calling
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                Reload();
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OutOrdersUC));
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                filterDates.ClearValue();
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OutOrdersUC));
            }
        }

        private void bsMain_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                var def = GetBsCurrent();
                btnShow.Enabled = def != null;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OutOrdersUC));
            }
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                var def = GetBsCurrent();
                if (def == null)
                    return;

                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(new OutOrderForm(def));
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OutOrdersUC));
            }
        }

        #endregion

        private void bNullReceipt_CheckedChanged(object sender, EventArgs e)
        {
            filterDates.Enabled = !bNullReceipt.Checked;
        }
    }
}
