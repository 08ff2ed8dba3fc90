/*
 * A user control that lists OutPayments records in a read-only grid bound to bsMain and narrows
 * the list by the date, EOD and clockin filter, a null-receipt checkbox, and the preset search
 * fields. Activate hides the search box when any preset is set, then calls Reload, which goes
 * through the base class template to TemplateReloadMainlist. That method builds a SearchOptions
 * from the filter and presets and hands OutPayments.List to the base helper. btnShow is enabled
 * only while the binding has a current row, and it opens that row in a dialog.
 */
using StandardDataDb.Entities;
using static StandardDataDb.Entities.OutPayments;
using StandardPure;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    internal partial class OutPaymentsUC : VS.VSOutPaymentsUC
    {
        /// <summary>
        /// Callers set these presets before Activate. Any non-null preset hides the search box, and
        /// all of them are passed on every reload.
        /// </summary>
        public Receipts searchReceipt;
        public Sessions searchSession;
        public Clockins searchClockin;
        public OutPaymentType? searchOutPaymentType;

        #region Constructors

        public OutPaymentsUC()
        {
            InitializeComponent();

            this.Text = "External Payments";
            this.Dock = DockStyle.Fill;
        }

        #endregion

        #region VS
        
        public override GUIs.Raw.FastKryptonDataGridView Dgv => dgvMain;

        public override BindingSource Bs => bsMain;

        public override Panel CrudButtons => panelButtons;

        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown => pNavigation;

        public override ContextMenuStrip CmsMenu => cmsMain;

        public override ToolStripMenuItem CmsMenuItem_SelectAll => itemSelectAll;

        public override ToolStripMenuItem CmsMenuItem_SelectNone => itemUnselectAll;
        
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns => itemConfigColumns;

        public override ToolStripMenuItem CmsMenuItem_Export => itemExport;

        public override Control EditButton => btnShow;

        public override string SecProfileAppSettsName => "secpro_bo_storesettings";

        #endregion

        #region Main Functionality (Load & Save)

        public override bool Activate()
        {
            try
            {
                // The check runs only here, so a preset set after Activate still filters the list
                // but leaves the search box visible.
                if (searchReceipt != null || searchOutPaymentType != null || searchSession != null || searchClockin != null)
                {
                    gbSearch.Enabled = false;
                    gbSearch.Visible = false;
                }
                Reload();
                return true;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OutPaymentsUC));
                return false;
            }
        }

        public override bool Reload()
        {
            return TemplateBeginReloadEnd(true);
        }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // If the filter input is invalid, the method returns false and no query is made.
            if (!filterDates.ValidateFields())
                return false;
            // Checking bNullReceipt disables filterDates, so values is null and every date and EOD
            // bound is null. Only the first entry from GetValues is used.
            var values = filterDates.Enabled
                ? filterDates.GetValues().FirstOrDefaultNullSafe()
                : null;
            var searchOpt = new SearchOptions
            {
                fromEod = values?.FromEod,
                toEod = values?.ToEod,
                fromCreated = values?.FromDate,
                toCreated = values?.ToDate,
                session = searchSession,
                clockin = searchClockin ?? values?.Clockin,
                receipt = searchReceipt,
                isNullReceipt = bNullReceipt.Checked,
                outPaymentType = searchOutPaymentType
            };
            // The query is passed as a delegate to the base helper, so true means the reload was
            // requested, not that rows have arrived.
            TaskRunTemplateReloadMainlist(forceReload, () => OutPayments.List(null, searchOpt));
            return true;
        }

        #endregion

        #region Events

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                Reload();
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OutPaymentsUC));
            }
        }
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the date filter is cleared; the checkbox and presets stay as they are, and
                // the list reloads only when Search is pressed.
                filterDates.ClearValue();
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OutPaymentsUC));
            }
        }

        // binding
        private void bsMain_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                var curr = GetBsCurrent();
                // Keeps btnShow in step with the selection, which makes a null current row in
                // btnShow_Click unlikely; that method still checks for it.
                btnShow.Enabled = curr != null;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OutPaymentsUC));
            }
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            try
            {
                var curr = GetBsCurrent();
                if (curr == null)
                    return;
                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(new OutPaymentForm(curr));
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(OutPaymentsUC));
            }
        }

        #endregion

        private void bNullReceipt_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the checkbox only enables or disables the filter. The change takes effect
            // at the next reload.
            filterDates.Enabled = !bNullReceipt.Checked;
        }
    }
}
