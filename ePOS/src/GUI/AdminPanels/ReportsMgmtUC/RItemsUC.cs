/*
 * Shows order items in a read-only grid and hands its designer-built grid, binding source,
 * navigation bar and context-menu items to the inherited report base through overriding
 * properties. Activate calls Reload, which goes through the base's TemplateBeginReloadEnd with
 * forceReload true. The list query is built in TemplateReloadMainlist, where the public
 * searchReceipt field becomes the receipt search option, so callers set it before activating or
 * reloading.
 */
namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    internal partial class RItemsUC : ePOS.GUI.AdminPanels.ReportsMgmtUC.VS.VSRItemsUC
    {
        /// <summary>
        /// Read when TemplateReloadMainlist builds its search options, so a new value takes effect
        /// at the next reload.
        /// </summary>
        public StandardDataDb.Entities.Receipts searchReceipt;

        public RItemsUC()
        {
            InitializeComponent();
            this.Text = "Order Items";
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        public override GUIs.Raw.FastKryptonDataGridView Dgv
        {
            get { return dgvMain; }
        }

        public override System.Windows.Forms.BindingSource Bs
        {
            get { return bsMain; }
        }

        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown
        {
            get { return pNavigation; }
        }

        public override System.Windows.Forms.ContextMenuStrip CmsMenu
        {
            get { return cmsMain; }
        }

        public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_SelectAll
        {
            get { return itemSelectAll; }
        }

        public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_SelectNone
        {
            get { return itemUnselectAll; }
        }

        public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_ConfigColumns
        {
            get { return itemConfigColumns; }
        }

        public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_Export
        {
            get { return itemExport; }
        }

        public override string SecProfileAppSettsName
        {
            get { return "secpro_bo_audittrial"; }
        }

        public override bool FrozenDgvReadonly
        {
            get { return true; }
        }

        /// <summary>
        /// Exceptions from Reload are traced and turned into a false result instead of propagating.
        /// </summary>
        public override bool Activate()
        {
            try
            {
                Reload();
                return true;
            }
            catch (System.Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(RItemsUC), false, false);
                return false;
            }
        }

        public override bool Reload()
        {
            return TemplateBeginReloadEnd(true);
        }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // The options are built before the lambda, so the task captures the receipt as it was
            // at this call, not when the query runs.
            StandardDataDb.Entities.RItems.SearchOptions searchOpt = new StandardDataDb.Entities.RItems.SearchOptions { receipt = searchReceipt };
            TaskRunTemplateReloadMainlist(forceReload,
                () => StandardDataDb.Entities.RItems.List((StandardDataDb.DbScope)null, searchOpt, 30),
                null, null);
            return true;
        }
    }
}
