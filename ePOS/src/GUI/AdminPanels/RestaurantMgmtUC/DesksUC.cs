/*
 * Admin grid for Desks entities that hands its designer-built grid, binding source, buttons and
 * context menu to the generic EntityUserControl base through overridden properties. The loaded
 * list lives in a static collection shared by every instance. TemplateReloadMainlist refetches
 * that list only when forced or when the remote version marker no longer matches the cached one.
 * Adding and editing open a modal DeskForm and return the saved entity or null. The search box
 * filters the list in memory through Desks.SearchOptions on each text change, Enter or click, and
 * empty options remove the filter.
 */
using Equin.ApplicationFramework;
using GUIs.Raw;
using Krypton.Toolkit;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using ePOS.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    internal partial class DesksUC : VSDesksUC
    {
        /// <summary>
        /// Static, so every DesksUC instance shares one loaded list instead of each holding its own
        /// copy.
        /// </summary>
        private static ObservableRangeCollection<Desks> GlobalMainlist = new ObservableRangeCollection<Desks>();
        /// <summary>
        /// Remembers the remote version the shared list was last loaded at; TemplateReloadMainlist
        /// compares it to decide whether to refetch.
        /// </summary>
        private static CacheVid GlobalMainlistVid = new CacheVid();


        public DesksUC()
            : base()
        {
            InitializeComponent();

            Text = "Tables";

            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// These overrides expose the designer-created grid, binding source, buttons and menu items
        /// to the base class.
        /// </summary>
        public override FastKryptonDataGridView Dgv { get { return dgvMain; } }

        public override BindingSource Bs { get { return bsMain; } }

        public override Panel CrudButtons { get { return panelButtons; } }

        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown { get { return pNavigation; } }

        public override System.Windows.Forms.ContextMenuStrip CmsMenu { get { return cmsMain; } }

        public override ToolStripMenuItem CmsMenuItem_SelectAll { get { return itemSelectAll; } }

        public override ToolStripMenuItem CmsMenuItem_SelectNone { get { return itemUnselectAll; } }

        public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return itemConfigColumns; } }

        public override ToolStripMenuItem CmsMenuItem_Export { get { return itemExport; } }

        public override Control DeleteButton { get { return btnDelete; } }

        public override Control AddButton { get { return btnNew; } }

        public override Control EditButton { get { return btnEdit; } }

        public override string SecProfileAppSettsName { get { return "secpro_bo_floordesigner"; } }
        
        public override bool Activate()
        {
            return TemplateBeginReloadEnd(false);
        }

        /// <summary>
        /// Differs from Activate only in passing true instead of false to the shared load template.
        /// </summary>
        public override bool Reload()
        {
            return TemplateBeginReloadEnd(true);
        }

        public override ObservableRangeCollection<Desks> mainlist
        {
            get { return GlobalMainlist; }
            set { GlobalMainlist = value; }
        }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // The current remote version is read first, so it can be compared with the cached
            // marker below.
            var vidNow = Desks.RefreshLastRemoteVid(null);

            // All Desks are refetched, with every eager property ("*"), if forced or if the cached
            // marker fails either version check; otherwise the existing list is kept.
            if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId(vidNow) || GlobalMainlistVid.NotEq(vidNow))
            {
                mainlist.ResetRange(Desks.List(null, eagerProperties: new[]{"*"}));
                // The marker is updated only after ResetRange succeeds, so if List throws, the old
                // marker stays and the next call tries again.
                GlobalMainlistVid.Update(vidNow);
            }

            // The base template runs afterwards whether or not a refetch happened.
            return (base.TemplateReloadMainlist(forceReload));
        }
        
        public override void SetFocus()
        {
            try
            {
                // Focus moves to the search box only when it can take it; failures are logged, not
                // thrown.
                if (tbSimpleSearch.Enabled && tbSimpleSearch.Visible)
                {
                    ActiveControl = tbSimpleSearch;
                    tbSimpleSearch.Focus();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DesksUC), false, false);
            }
        }

        /////////////////////////////////////// toolbar

        public override Desks PerformAdd()
        {
            try
            {
                var fForm = new DeskForm(GlobalUserControl.FormMode.NEW, null, this);

                // The helper shows the form modally and disposes it; the outcome is read from
                // IsSuccess and Desk afterwards.
                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(fForm, this);

                // Returns null when the dialog did not succeed; an exception also yields null
                // after logging.
                return (fForm.IsSuccess ? fForm.Desk : null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DesksUC), false, false);
                return (null);
            }
        }

        public override Desks PerformEdit(Desks ent)
        {
            try
            {
                // Same flow as PerformAdd, but in EDIT mode on the given entity.
                var fForm = new DeskForm(GlobalUserControl.FormMode.EDIT, ent, this);

                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(fForm, this);

                return (fForm.IsSuccess ? fForm.Desk : null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DesksUC), false, false);
                return (null);
            }
        }

        /// <summary>
        /// Replaced by a fresh instance on each search, built from the current search box text.
        /// </summary>
        private Desks.SearchOptions searchOpt = new Desks.SearchOptions();


        private void ApplySearchFilter()
        {
            try
            {
                // A null searchOpt leaves the current filter untouched.
                if (searchOpt == null)
                {
                    return;
                }

                // Non-empty options filter rows through DoFilter; empty ones remove any filter, so
                // every loaded desk is listed.
                if (!searchOpt.IsEmpty())
                {
                    ApplyFilter(c => searchOpt.DoFilter(c));
                }
                else
                {
                    RemoveFilter();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DesksUC), false, false);
            }
        }
        private void GetSearchOptions()
        {
            try
            {
                searchOpt = new Desks.SearchOptions();

                searchOpt.simpleInput = tbSimpleSearch.Text;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DesksUC), false, false);
            }
        }
        
        /// <summary>
        /// Also wired to tbSimpleSearch.TextChanged in the designer, so the filter is reapplied on
        /// every keystroke, not only on click.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                GetSearchOptions();

                ApplySearchFilter();

                SetFocus();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DesksUC), false, false);
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing a non-empty box already fires TextChanged and a search; the explicit
                // call below means a search also runs when the box was already empty.
                tbSimpleSearch.Text = string.Empty;

                btnSearch_Click(sender, e);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DesksUC), false, false);
            }
        }

        private void enterSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // 13 is the carriage return that Enter produces; the null EventArgs passed on is
                // never read by the search handler.
                if (e.KeyChar == 13)
                {
                    btnSearch_Click(sender, null);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DesksUC), false, false);
            }
        }
    }
}
