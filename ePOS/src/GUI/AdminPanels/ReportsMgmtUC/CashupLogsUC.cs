/*
 * Lists cashup log entries in a read-only grid, filtered by an optional set of cashups and an
 * optional log type. The base class owns loading and display: Activate and Reload pass into its
 * TemplateBeginReloadEnd, and the TemplateReloadMainlist override refills mainlist from
 * CashupLogs.List using the current filter fields. The override properties hand the designer's
 * grid, binding source, navigation panel and menu items to that base class.
 */
using ePOS.GUI.AdminPanels.ReportsMgmtUC.VS;
using GUIs.Common.Admin;
using GUIs.Raw;
using StandardDataDb;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.CashupLogs;
using StandardPure;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    internal partial class CashupLogsUC : VSCashupLogsUC
    {
        public IList<Cashups> searchCashupList;
        /// <summary>
        /// Assigning one cashup replaces any earlier list with a one-element list holding it.
        /// </summary>
        public Cashups searchCashup { set { searchCashupList = new List<Cashups> { value }; } }

        public CashupLogType? searchLogType;

        public CashupLogsUC()
        {
            InitializeComponent();

            Text = "Paid In / Out History";
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// These overrides let the base class work on this control's designer-built controls.
        /// </summary>
        public override FastKryptonDataGridView Dgv => dgvMain;
        public override BindingSource Bs => bsMain;
        public override UpDownNavigation NavigationUpDown => pNavigation;
        public override ContextMenuStrip CmsMenu => cmsMain;
        public override ToolStripMenuItem CmsMenuItem_SelectAll => itemSelectAll;
        public override ToolStripMenuItem CmsMenuItem_SelectNone => itemUnselectAll;
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns => itemConfigColumns;
        public override ToolStripMenuItem CmsMenuItem_Export => itemExport;

        public override string SecProfileAppSettsName => "secpro_bo_audittrial";
        public override bool FrozenDgvReadonly => true;

        /// <summary>
        /// A failed reload is logged and reported as false instead of being thrown to the caller.
        /// </summary>
        public override bool Activate()
        {
            try
            {
                Reload();
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(CashupLogsUC));
                return false;
            }
        }

        public override bool Reload()
        {
            return TemplateBeginReloadEnd(true);
        }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // The filters are read on every reload, so they must be set before Activate or Reload
            // to take effect.
            mainlist.ResetRange(CashupLogs.List(null, new SearchOptions { cashupList = searchCashupList, logType = searchLogType }));

            return base.TemplateReloadMainlist(forceReload);
        }
    }
}
