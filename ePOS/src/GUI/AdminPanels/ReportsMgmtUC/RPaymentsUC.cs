/*
 * Shows payment records in a read-only grid. Rows are filtered either by the date, end-of-day or
 * clock-in range picked in filterDates, or by a single receipt when searchReceipt is set. Activate
 * hides the search box in receipt mode and then calls Reload. Reload goes through the base
 * template into TemplateReloadMainlist, which builds RPayments.SearchOptions and passes the query
 * to TaskRunTemplateReloadMainlist. The overridden properties hand the designer's controls to the
 * base class. Search reloads the grid, while Reset only clears the filter.
 */
using System;
using System.ComponentModel;
using Krypton.Toolkit;
using static StandardDataDb.Entities.ReportFilters;
using Utilities;
using GUIs.Raw;

using ePOS.GUI.Controls.Report;


using System.Collections.Generic;
using StandardDataDb.Entities;

using ePOS.GUI.AdminPanels.ReportsMgmtUC.VS;
using StandardDataDb;
using StandardPure;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    partial class RPaymentsUC : VSRPaymentsUC
    {
        /// <summary>
        /// When non-null, this receipt is sent as the receipt option of every query. Set it before
        /// Activate so that the search box is hidden and the date bounds are dropped.
        /// </summary>
        public Receipts searchReceipt = null;
        public bool searchZapperAutoPayments;

        public RPaymentsUC()
        {
            InitializeComponent();
            Text = "Order Payments";
            Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// These overrides pass the designer-created grid, binding source, navigation bar and
        /// context-menu items to EntityUserControl&lt;RPayments&gt; under the names it declares.
        /// </summary>
        public override FastKryptonDataGridView Dgv => this.dgvMain;
        public override System.Windows.Forms.BindingSource Bs => bsMain;
        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown => pNavigation;
        public override System.Windows.Forms.ContextMenuStrip CmsMenu => this.cmsMain;
        public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_SelectAll => this.itemSelectAll;
        public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_SelectNone => itemUnselectAll;
        public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_ConfigColumns => this.itemConfigColumns;
        public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_Export => this.itemExport;

        public override string SecProfileAppSettsName => "secpro_bo_audittrial";

        public override bool FrozenDgvReadonly => true;

        /// <summary>
        /// Errors are reported through the Ex extension and turn into a false return instead of
        /// propagating.
        /// </summary>
        public override bool Activate()
        {
            try
            {
                if (searchReceipt != null)
                {
                    gbSearch.Enabled = false;
                    gbSearch.Visible = false;
                }
                // This runs after gbSearch is disabled, so the first query already sees
                // filterDates as disabled and applies no date bounds.
                Reload();
                return true;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(RPaymentsUC), false);
                return false;
            }
        }

        /// <summary>
        /// Every reload through this path asks the base template for a forced reload by passing
        /// true.
        /// </summary>
        public override bool Reload() => TemplateBeginReloadEnd(true);
        
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // If the filter fields fail validation, the method returns false and no query is
            // started.
            if (!filterDates.ValidateFields()) { return false; }
            // In WinForms a child's Enabled reads false while its parent is disabled. So once
            // Activate disables gbSearch, vCalendars is null and every date bound below becomes
            // null. Otherwise only the first value set returned by GetValues is used.
            ReportFilterValues vCalendars = filterDates.Enabled ? filterDates.GetValues().FirstOrDefaultNullSafe() : null;

            // Through ?. each bound is null when vCalendars is null. For example, in receipt mode
            // from-created, to-created, EOD and clock-in are all null and only receipt is filled.
            RPayments.SearchOptions searchOpt = new RPayments.SearchOptions()
            {
                fromCreated = vCalendars?.FromDate,
                toCreated = vCalendars?.ToDate,
                fromEod = vCalendars?.FromEod,
                toEod = vCalendars?.ToEod,
                clockin = vCalendars?.Clockin,
                receipt = this.searchReceipt
            };

            // The lambda is handed to the base helper together with searchOpt as captured here. It
            // calls RPayments.List with 30 as its third argument. The final true only reports that
            // the helper was called.
            TaskRunTemplateReloadMainlist(forceReload,
                () => RPayments.List(null, searchOpt, 30),
                null,
                null
            );
            return true;
        }

        /// <summary>
        /// Rebuilds the query from the current filter values. Failures are passed to the Ex
        /// extension and are not rethrown.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                Reload();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(RPaymentsUC), false);
            }
        }

        /// <summary>
        /// Only the filter values are cleared. The grid keeps its current rows until Search or the
        /// navigation refresh runs a new query.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                filterDates.ClearValue();
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(RPaymentsUC), false);
            }
        }

        #region UI region
        /// <summary>
        /// This holds the context menu and binding source created with it, and the designer's
        /// Dispose disposes it.
        /// </summary>
        private IContainer components = null;

        private KryptonButton btnSearch;
        private FastKryptonDataGridView dgvMain;
        private GUIs.Common.Admin.UpDownNavigation pNavigation;
        private System.Windows.Forms.BindingSource bsMain;
        private KryptonButton btnReset;
        /// <summary>
        /// Unlike the other controls, this one is internal, so other code in the assembly can reach
        /// the search box.
        /// </summary>
        internal KryptonGroupBox gbSearch;
        private KryptonPanel kryptonPanel1;
        private FilterCalendarsCustom filterDates;
        private KryptonPanel pSimpleSearch;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem itemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem itemUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem itemExport;
        private System.Windows.Forms.ToolStripMenuItem itemConfigColumns;
        private System.Windows.Forms.DataGridViewTextBoxColumn colReceiptNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colReceiptStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colReceiptDeskName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colReceiptGuestQty;
        private System.Windows.Forms.DataGridViewTextBoxColumn StatusDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn PaymenttypeDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPaymentName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPaymentTotal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTipTotal;
        private System.Windows.Forms.DataGridViewTextBoxColumn cashback_brutto;
        private System.Windows.Forms.DataGridViewTextBoxColumn currency_rate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colZapperPaymentCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn CustomerName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCompanyName;
        private System.Windows.Forms.DataGridViewTextBoxColumn CustomerId;
        private System.Windows.Forms.DataGridViewTextBoxColumn CompanyId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colZapperPaymentId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHmsAccountId;
        private System.Windows.Forms.DataGridViewTextBoxColumn hms_selected_posting;
        private System.Windows.Forms.DataGridViewTextBoxColumn hms_posting_data;
        private System.Windows.Forms.DataGridViewTextBoxColumn ApiStatus_PayDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn ApiStatus_VoidDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn printedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn printed_firstLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn descr;
        private System.Windows.Forms.DataGridViewTextBoxColumn integrationtypeEnum;
        private System.Windows.Forms.DataGridViewTextBoxColumn externalint;
        private System.Windows.Forms.DataGridViewTextBoxColumn externalcode;
        private System.Windows.Forms.DataGridViewTextBoxColumn externalrefundsuccess;
        private System.Windows.Forms.DataGridViewTextBoxColumn modifiedLocal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPaymentDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;

        #endregion UI region
    }
}
