/*
 * Shows sync log records in a read-only grid: all of them, those of one root type, or only the
 * children of one parent sync. The property overrides hand the designer's grid, binding source,
 * navigation and menu items to the base class, which drives loading through
 * TemplateBeginReloadEnd. TemplateReloadMainlist builds the search filter from the two public
 * search fields and gives the list query to the base's task runner. Selecting a row with children
 * enables the details button, which opens another instance of this control, filtered to that row's
 * children, in a popup.
 */
using GUIs;
using GUIs.Common.Admin;
using GUIs.Raw;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    internal partial class SyncsUC : VS.VSSyncsUC
    {
        /// <summary>
        /// Read only when a reload builds its search options, so it must be set before the control
        /// is activated; null is passed through to the search unchanged.
        /// </summary>
        public Syncs searchParentSync;                       //setea solo logs que son hijos d estos padre

        public Syncs.SyncRootType? searchRootType;
        public SyncsUC() :
            base()
        {
            InitializeComponent();
            this.Text = "Sync Logs";
            this.Dock = DockStyle.Fill;
        }
        /// <summary>
        /// Chaining to the parameterless constructor runs designer setup and fill docking first;
        /// the title is then replaced by one built from the root type's name.
        /// </summary>
        public SyncsUC(Syncs.SyncRootType rootType) : this()
        {
            this.searchRootType = rootType;
            this.Text = StrHelper.SpaceULcase(rootType.ToString()) + " Logs";
        }

        public override FastKryptonDataGridView Dgv { get { return this.dgvMain; } }
        public override BindingSource Bs { get { return this.bsMain; } }

        public override UpDownNavigation NavigationUpDown { get { return this.pNavigation; } }
        public override ContextMenuStrip CmsMenu { get { return this.cmsMain; } }
        public override ToolStripMenuItem CmsMenuItem_SelectAll { get { return this.itemSelectAll; } }
        public override ToolStripMenuItem CmsMenuItem_SelectNone { get { return this.itemUnselectAll; } }
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return this.itemConfigColumns; } }
        public override ToolStripMenuItem CmsMenuItem_Export { get { return this.itemExport; } }
        public override string SecProfileAppSettsName { get { return "secpro_bo_supportsettings"; } }

        /// <summary>
        /// Every activation runs a full reload, so the list is refetched each time the panel is
        /// shown.
        /// </summary>
        public override bool Activate()
        {
            return this.Reload();
        }

        public override bool Reload()
        {
            return TemplateBeginReloadEnd(true);
        }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // Options are built on the calling thread from the current field values and captured
            // by the lambda, so later changes to the search fields do not affect a load already
            // started.
            Syncs.SearchOptions opt = new Syncs.SearchOptions()
            {
                parentSync = this.searchParentSync,
                rootType = this.searchRootType
            };
            TaskRunTemplateReloadMainlist(forceReload, () =>
            {
                var ret = Syncs.List(null, opt, 30);
                return ret;
            });
            return true;
        }

        private void btnShowDetails_Click(object sender, EventArgs e)
        {
            try
            {
                // The child view gets no root type, only the parent filter, taken from the grid's
                // current row.
                var uc = new SyncsUC()
                {
                    searchParentSync = this.GetBsCurrent(),
                };
                EntityPopup<Syncs>.Popup(null, uc, null, false, false, true);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SyncsUC));
            }
        }

        private void bsMain_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                Syncs curr = this.GetBsCurrent();
                // Details stay disabled for an empty list or a row with no children; this runs on
                // every current-row change through the designer's CurrentChanged wiring.
                this.btnShowDetails.Enabled = (curr != null && curr.ChildsQty > 0);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SyncsUC));
            }
        }
    }
}
