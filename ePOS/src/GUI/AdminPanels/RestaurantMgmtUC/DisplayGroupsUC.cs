/*
 * Shows display groups in a grid and plugs this control's designer-built grid, binding source,
 * buttons and menu items into the generic base panel through property overrides. The loaded list
 * is held in a static collection, so every instance of this control shares it. Both Activate and
 * Reload pass through TemplateReloadMainlist, which queries the database only when the caller
 * forces it or the remote version marker has changed. Add and edit open DisplayGroupForm as a
 * modal dialog and return the saved entity, or null.
 */
using ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS;
using ePOS.Properties;
using GUIs;
using GUIs.Common;
using GUIs.Common.Admin;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    partial class DisplayGroupsUC : VSDisplayGroupsUC
    {
        private static ObservableRangeCollection<DisplayGroups> GlobalMainlist = new ObservableRangeCollection<DisplayGroups>();
        /// <summary>
        /// Records which remote version the static list was last loaded from;
        /// TemplateReloadMainlist compares it with the current remote marker.
        /// </summary>
        private static CacheVid GlobalMainlistVid = new CacheVid(-65535L, default(Guid));

        public DisplayGroupsUC()
        {
            this.InitializeComponent();
            this.Text = "Display Groups";
            this.Dock = DockStyle.Fill;
        }

        public override GUIs.Raw.FastKryptonDataGridView Dgv => dgvMain;
        public override BindingSource Bs => bsMain;
        public override System.Windows.Forms.Panel CrudButtons => panelButtons;
        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown => pNavigation;
        public override System.Windows.Forms.ContextMenuStrip CmsMenu => cmsMain;
        public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_SelectAll => itemSelectAll;
        public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_SelectNone => itemUnselectAll;
        public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_ConfigColumns => itemConfigColumns;
        public override System.Windows.Forms.ToolStripMenuItem CmsMenuItem_Export => itemExport;
        public override Control DeleteButton => btnDelete;
        public override Control AddButton => btnNew;
        public override Control EditButton => btnEdit;
        public override Control MoveUpButton => btnUp;
        public override Control MoveDownButton => btnDown;

        public override string SecProfileAppSettsName => "secpro_bo_floordesigner";

        public override bool Activate()
        {
            // Passing false lets an unchanged cached list be reused without a query.
            return TemplateBeginReloadEnd(false);
        }
        public override bool Reload()
        {
            // Passing true always re-reads the list from the database.
            return TemplateBeginReloadEnd(true);
        }

        /// <summary>
        /// Assigning replaces the shared static list for all instances, not just this one.
        /// </summary>
        public override ObservableRangeCollection<DisplayGroups> mainlist { get => GlobalMainlist; set => GlobalMainlist = value; }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            var rvid = DisplayGroups.RefreshLastRemoteVid(null);

            if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId(rvid) || GlobalMainlistVid.NotEq(rvid))
            {
                // ResetRange refills the existing collection in place, so anything already bound
                // to it keeps the same object.
                mainlist.ResetRange(DisplayGroups.List(null, "*"));
                // The marker is updated only after the list has loaded, so if List throws the old
                // marker stays and the next call tries again.
                GlobalMainlistVid.Update(rvid);
            }
            return base.TemplateReloadMainlist(forceReload);
        }

        public override DisplayGroups PerformAdd()
        {
            try
            {
                var frm = new DisplayGroupForm(GlobalUserControl.FormMode.NEW, null, this);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                // Null means the dialog was cancelled or did not succeed.
                return frm.IsSuccess ? frm.DisplayGroup : null;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into null, the same result as a cancel.
                TraceHelper.Ex(ex, typeof(DisplayGroupsUC));
                return null;
            }
        }
        public override DisplayGroups PerformEdit(DisplayGroups ent)
        {
            try
            {
                var frm = new DisplayGroupForm(GlobalUserControl.FormMode.EDIT, ent, this);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                return frm.IsSuccess ? frm.DisplayGroup : null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DisplayGroupsUC));
                return null;
            }
        }
    }
}
