/*
 * Runs the back-office reports screen, where report sets appear as tabs in a ReportsTab, each set
 * holds reports and each report holds filters, and edit-mode buttons let the user add, edit,
 * delete and reorder all three levels. A reload asks the store for every set and rebuilds the
 * tabs. Each click handler reads the current selection back from tabSets, stores changes through
 * the entity or its parent, and then updates only the affected page, button or filter table before
 * calling ReloadCRUDButtons. Order at each level lives in displayweight: dragging tabs renumbers
 * sets, while the up and down buttons swap weights between neighbours. Click and tab handlers
 * catch their own exceptions and pass them to TraceHelper.Ex.
 */
using ePOS.GUI.AdminPanels.ReportsMgmtUC.VS;
using static ePOS.GUI.AdminPanels.GlobalUserControl;
using ePOS.GUI.Controls.Report;
using ePOS.Properties;
using GUIs;
using GUIs.Common.All;
using GUIs.Raw;
using Krypton.Navigator;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    /// <summary>
    /// Keeps no entity state in fields of its own; the selected set, report, filter, button and
    /// filters table are read back from tabSets each time an action runs.
    /// </summary>
    internal class ReportSetsUC : VSReportSetsUC
    {
        /// <summary>
        /// Disposed in Dispose, and only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private Krypton.Toolkit.KryptonButton btnNewSet;
        private Krypton.Toolkit.KryptonButton btnEditSet;
        private Krypton.Toolkit.KryptonButton btnDeleteSet;
        /// <summary>
        /// Parent of the edit-mode row and the three button groups, and handed to the host through
        /// CrudButtons.
        /// </summary>
        internal Krypton.Toolkit.KryptonPanel panelButtons;
        /// <summary>
        /// Owns all selection state used below: CurrentSet, CurrentReport, CurrentFilter,
        /// CurrentButton, CurrentFiltersTable and the Prev and Next neighbours.
        /// </summary>
        private ReportsTab tabSets;
        private Krypton.Toolkit.KryptonButton btnDeleteReport;
        private Krypton.Toolkit.KryptonButton btnEditReport;
        private Krypton.Toolkit.KryptonButton btnNewReport;
        private Krypton.Toolkit.KryptonButton btnDownReport;
        private Krypton.Toolkit.KryptonButton btnUpReport;
        private Krypton.Toolkit.KryptonButton btnDownFilter;
        private Krypton.Toolkit.KryptonButton btnUpFilter;
        private Krypton.Toolkit.KryptonButton btnDeleteFilter;
        private Krypton.Toolkit.KryptonButton btnEditFilter;
        private Krypton.Toolkit.KryptonButton btnNewFilter;
        /// <summary>
        /// Master toggle. Its CheckedChanged shows or hides the three group toggles and switches
        /// tabSets in or out of edit mode.
        /// </summary>
        private FastKryptonCheckButton cbtnEditMode;
        private TableLayoutPanel tableReportFilterBtns;
        private TableLayoutPanel tableReportBtns;
        private Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private TableLayoutPanel tableReportSetBtns;
        private Krypton.Toolkit.KryptonLabel kryptonLabel3;
        /// <summary>
        /// Row that holds cbtnEditMode, lEditMode and the three group toggles, so disabling it on
        /// reload blocks every toggle at once.
        /// </summary>
        private TableLayoutPanel tableEditMode;
        /// <summary>
        /// Each of these three group toggles is wired to the same handler for both CheckedChanged
        /// and VisibleChanged.
        /// </summary>
        private FastKryptonCheckButton cbtnEditReportFilters;
        private FastKryptonCheckButton cbtnEditReports;
        private FastKryptonCheckButton cbtnEditReportSets;
        private Krypton.Toolkit.KryptonLabel lEditMode;

        public ReportSetsUC()
        {
            // Must run first because it creates tabSets and every button; the event subscriptions
            // below would hit a null tabSets if they were moved above it.
            InitializeComponent();
            Text = "Reports";
            // The handlers are wired here because they keep stored display weights and button
            // state in step with the tab view.
            tabSets.TabMoved += TabControl_TabMoved;
            tabSets.TabOrButtonChanged += TabControl_TabOrButtonChanged;
            // Makes the control fill whatever container the host puts it in.
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The host screen places this panel as the CRUD button area.
        /// </summary>
        public override Panel CrudButtons => panelButtons;

        /// <summary>
        /// App setting name of the security profile required to view this screen.
        /// </summary>
        public override string SecProfileAppSettsName => "secpro_bo_reports_view";

        /// <summary>
        /// Activation always reloads, so the screen reflects data changed elsewhere.
        /// </summary>
        public override bool Activate()
        {
            return Reload();
        }

        /// <summary>
        /// Always passes true to the base template. The value returned here is also what Activate
        /// returns.
        /// </summary>
        public override bool Reload()
        {
            return TemplateBeginReloadEnd(true);
        }

        /// <summary>
        /// Rebuilds the tabs from the store and then hands over to the base implementation, whose
        /// result is returned unchanged.
        /// </summary>
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // Edit controls are enabled only when the current user has the reports edit level.
            // This is checked again on every reload.
            var eo = AppSetts.HasLevelCurrents("secpro_bo_reports", null, null, null);
            tableEditMode.Enabled = eo;

            // The list is reloaded with all sets and all fields, so tabs always show current
            // stored data.
            tabSets.Reload(ReportSets.List(null, true, new string[] { "*" }));

            return base.TemplateReloadMainlist(forceReload);
        }

        /// <summary>
        /// Called after every change of selection or data so button state never lags behind the tab
        /// view.
        /// </summary>
        private void ReloadCRUDButtons()
        {
            // An exception from any tabSets getter is logged. Buttons set before the throw keep
            // their new state, and the rest keep their old state.
            try
            {
                // The three selections are read once, so every button below is judged against the
                // same snapshot.
                ReportSets rs = tabSets.CurrentSet;
                Reports rt = tabSets.CurrentReport;
                ReportFilters rf = tabSets.CurrentFilter;

                // Buttons follow the hierarchy. Set actions need a selected set, report actions
                // need a selected report, and filter actions need a selected filter. New report
                // needs only a set, and new filter needs only a report.
                btnEditSet.Enabled = rs != null;
                btnDeleteSet.Enabled = rs != null;

                btnNewReport.Enabled = rs != null;
                btnEditReport.Enabled = rt != null;
                btnDeleteReport.Enabled = rt != null;
                // Up and down stay enabled for the first and last report. For those, the click
                // handlers find no neighbour and return without changing anything.
                btnUpReport.Enabled = rt != null;
                btnDownReport.Enabled = rt != null;

                btnNewFilter.Enabled = rt != null;
                btnEditFilter.Enabled = rf != null;
                btnDeleteFilter.Enabled = rf != null;
                // Filters follow the same rule: the first and last filter still enable up and
                // down, and the handlers return when there is no neighbour.
                btnUpFilter.Enabled = rf != null;
                btnDownFilter.Enabled = rf != null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Creates a set through ReportSetForm and stores it with Save before a tab is added.
        /// </summary>
        private void btnNewSet_Click(object sender, EventArgs e)
        {
            try
            {
                // NEW mode is given no entity, so the set to store comes from frm.ReportSet, which
                // may be null.
                var frm = new ReportSetForm(FormMode.NEW);
                // Returns only after the modal form closes. IsSuccess and ReportSet are read from
                // the form after that.
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                // A new set is added as a tab only when the dialog succeeded, returned a set and
                // the save reported OK.
                if (frm.IsSuccess && frm.ReportSet != null)
                {
                    // save
                    if (frm.ReportSet.Save().IsOk())
                    {
                        // When the save does not report OK, nothing is added to the view.
                        tabSets.AddTabPage(frm.ReportSet);
                        ReloadCRUDButtons();
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Edits the selected set in a form and refills its tab after SaveOrUpdate.
        /// </summary>
        private void btnEditSet_Click(object sender, EventArgs e)
        {
            try
            {
                // UI check
                var page = tabSets.CurrentTabPage;
                // Both the page and the set are required. If either is missing, the click does
                // nothing.
                if (page == null) return;
                var entity = tabSets.CurrentSet;
                if (entity == null) return;
                // diplay edit form
                var frm = new ReportSetForm(FormMode.EDIT, entity);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                // if edited, save
                if (frm.IsSuccess)
                {
                    // save and update UI
                    if (frm.ReportSet.SaveOrUpdate().IsOk())
                    {
                        // The existing page is refilled in place, which keeps its position among
                        // the tabs.
                        tabSets.FillTabPage(page, entity);
                        ReloadCRUDButtons();
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Deletes the selected set from the store, then drops its tab and reloads the application
        /// cache.
        /// </summary>
        private void btnDeleteSet_Click(object sender, EventArgs e)
        {
            try
            {
                // UI check
                var entity = tabSets.CurrentSet;
                if (entity == null) return;
                // confirmation
                var dr = MessageBox.Show(string.Format("Are you sure you want to delete '{0}'", entity.name),
                    "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Only Yes goes ahead; No, Cancel and closing the box all abort.
                if (dr != DialogResult.Yes) return;
                // save and update UI
                if (entity.Delete().IsOk())
                {
                    // The tab is removed only after the delete succeeds, so the view never drops a
                    // set that is still stored.
                    tabSets.RemoveTabPage(entity);
                    // Recomputed after the removal so the buttons follow whatever tabSets now
                    // reports as current.
                    ReloadCRUDButtons();
                    // propagate
                    AppSetts.ReloadCache();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Runs after a tab drag and writes the new tab order back as set display weights.
        /// </summary>
        private void TabControl_TabMoved(object sender, TabMovedEventArgs e)
        {
            try
            {
                // iterate pages and set new weights
                var weight = 0;
                // Weights are renumbered 0, 1, 2, … in the current tab order. Pages whose Tag is
                // not a ReportSets are skipped and do not consume a number. For example, dragging
                // the third of three sets to the front gives weights 0, 1, 2 to the new order, and
                // only the sets whose stored weight differs are saved.
                foreach (KryptonPage page in tabSets.TabControl.Pages)
                {
                    // The as-cast gives null for a page whose Tag is not a ReportSets, and such
                    // pages are skipped.
                    var entity = page.Tag as ReportSets;
                    if (entity != null)
                    {
                        // compare old weight with new weight and save only if necessary
                        if (weight != entity.displayweight)
                        {
                            entity.displayweight = weight;
                            // Each changed set is saved right away, with one call per set. The
                            // loop continues whatever the result of the call.
                            entity.SaveOrUpdate();
                        }
                        // dont forget to increment weight
                        weight++;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Sole link from the tabSets selection events to ReloadCRUDButtons.
        /// </summary>
        private void TabControl_TabOrButtonChanged(object sender, EventArgs e)
        {
            try
            {
                ReloadCRUDButtons();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Adds a report to the selected set and places it after the set's last report.
        /// </summary>
        private void btnNewReport_Click(object sender, EventArgs e)
        {
            try
            {
                // UI check
                var page = tabSets.CurrentTabPage;
                if (page == null) return;
                var entity = tabSets.CurrentSet;
                if (entity == null) return;
                // display new form
                var frm = new ReportForm(FormMode.NEW, new Reports(entity));
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                // if success
                if (frm.IsSuccess && frm.Report != null)
                {
                    // reget to have separate context on databse
                    entity = entity.ReGet();
                    // If the set can no longer be fetched, the report from the form is dropped and
                    // nothing is saved.
                    if (entity == null) return;
                    // set parent objects
                    frm.Report.displayweight = entity.reports.IsEmpty() ? 0 : (entity.reports.Max(r => r.displayweight) + 1);
                    // The parent is the re-fetched set, which is the same instance whose
                    // SaveOrUpdate stores the report.
                    frm.Report.reportset = entity;
                    // The report is attached to the set and saved through the set's SaveOrUpdate,
                    // not on its own.
                    entity.reports.Add(frm.Report);
                    // save
                    if (entity.SaveOrUpdate().IsOk())
                    {
                        // The page is refilled from the re-fetched set so it shows the stored
                        // report list, including the new report.
                        tabSets.FillTabPage(page, entity);
                        tabSets.RefreshUI();
                        ReloadCRUDButtons();
                        // The application cache is refreshed only after the save has reported OK.
                        AppSetts.ReloadCache();
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Edits the selected report in a form and updates its button in place.
        /// </summary>
        private void btnEditReport_Click(object sender, EventArgs e)
        {
            try
            {
                // UI check
                var button = tabSets.CurrentButton;
                // The button is needed because only the button, not the whole page, is updated
                // after the save.
                if (button == null) return;
                var entity = tabSets.CurrentReport;
                if (entity == null) return;
                // reget
                entity = entity.ReGet();
                // ReGet gives null when the report is no longer stored, and the form is not shown
                // in that case.
                if (entity == null) return;
                // diplay edit form
                var frm = new ReportForm(FormMode.EDIT, entity);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                // if edited, save
                if (frm.IsSuccess)
                {
                    // save and update UI
                    if (entity.SaveOrUpdate().IsOk())
                    {
                        // Only the button is updated from the edited report, and the rest of the
                        // page is left as it is.
                        button.SetFields(entity);
                        tabSets.RefreshUI();
                        ReloadCRUDButtons();
                        AppSetts.ReloadCache();
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Removes the selected report from its set and saves the set to store the removal.
        /// </summary>
        private void btnDeleteReport_Click(object sender, EventArgs e)
        {
            try
            {
                // UI check
                var page = tabSets.CurrentTabPage;
                if (page == null) return;
                // The set is required because the report is removed from the set's reports
                // collection and stored through the set's SaveOrUpdate.
                var entityset = tabSets.CurrentSet;
                if (entityset == null) return;
                var entity = tabSets.CurrentReport;
                if (entity == null) return;
                // confirmation
                var dr = MessageBox.Show("Are you sure you want to delete '" + entity.name + "'", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Only Yes continues; No, Cancel or closing the box leaves the report in place.
                if (dr != DialogResult.Yes) return;
                // mod entity
                entityset.reports.Remove(entity);
                // save and update UI
                if (entityset.SaveOrUpdate().IsOk())
                {
                    // The page is refilled from the in-memory set, whose list no longer holds the
                    // report.
                    tabSets.FillTabPage(page, entityset);
                    tabSets.RefreshUI();
                    ReloadCRUDButtons();
                    // propagate
                    AppSetts.ReloadCache();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Moves the selected report one place up by swapping display weights with the report
        /// before it.
        /// </summary>
        private void btnUpReport_Click(object sender, EventArgs e)
        {
            try
            {
                // UI check
                var entity = tabSets.CurrentReport;
                if (entity == null) return;
                var entity2 = tabSets.PrevReport;
                // PrevReport is null for the first report, so the click does nothing there.
                if (entity2 == null) return;
                // exchange displayweights
                var weight = entity.displayweight;
                // For example, a current weight of 4 and a previous weight of 2 become 2 and 4.
                // Swapping two equal weights leaves both unchanged.
                entity.displayweight = entity2.displayweight;
                entity2.displayweight = weight;
                // save and update UI
                if (entity.SaveOrUpdate().IsOk() && entity2.SaveOrUpdate().IsOk())
                {
                    // The tab view is moved to match the swapped weights instead of being
                    // reloaded.
                    tabSets.MovePrevCurrentReport();
                    // Reached only if both saves report OK. Because of &&, the second save is
                    // skipped when the first one fails, and in that case the view is not moved.
                    ReloadCRUDButtons();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Mirrors the up handler but uses NextReport, which is null for the last report.
        /// </summary>
        private void btnDownReport_Click(object sender, EventArgs e)
        {
            try
            {
                // UI check
                var entity = tabSets.CurrentReport;
                if (entity == null) return;
                var entity2 = tabSets.NextReport;
                if (entity2 == null) return;
                // exchange displayweights
                var weight = entity.displayweight;
                entity.displayweight = entity2.displayweight;
                entity2.displayweight = weight;
                // save and update UI
                if (entity.SaveOrUpdate().IsOk() && entity2.SaveOrUpdate().IsOk())
                {
                    // Moves the report in the view to match the swapped weights.
                    tabSets.MoveNextCurrentReport();
                    ReloadCRUDButtons();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Adds a filter to the selected report and places it after the report's last filter.
        /// </summary>
        private void btnNewReportFilter_Click(object sender, EventArgs e)
        {
            try
            {
                // UI check
                var entity = tabSets.CurrentReport;
                if (entity == null) return;
                var tableview = tabSets.CurrentFiltersTable;
                // The current page's filters table is required because it is reloaded after the
                // save.
                if (tableview == null) return;
                // display new form
                var frm = new ReportFilterForm(FormMode.NEW, entity, null);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                // if success
                if (frm.IsSuccess && frm.ReportFilter != null)
                {
                    // set parent objects
                    frm.ReportFilter.displayweight = entity.reportfilters.IsEmpty() ? 0 : (entity.reportfilters.Max(r => r.displayweight) + 1);
                    // The weight set just above follows the same max-plus-one rule as new reports.
                    // For example, filters weighted 0 and 1 give the new filter 2, and a report
                    // with no filters gives 0.
                    frm.ReportFilter.report = entity;
                    // Added to the report's collection and stored by the report's SaveOrUpdate
                    // below.
                    entity.reportfilters.Add(frm.ReportFilter);
                    // save
                    if (entity.SaveOrUpdate().IsOk())
                    {
                        // Reloading with the new filter makes it the selected row.
                        tableview.Reload(entity, frm.ReportFilter);
                        ReloadCRUDButtons();
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Edits the selected filter in a form, then saves the parent report.
        /// </summary>
        private void btnEditReportFilter_Click(object sender, EventArgs e)
        {
            try
            {
                // UI check
                var entity = tabSets.CurrentReport;
                if (entity == null) return;
                var entity2 = tabSets.CurrentFilter;
                if (entity2 == null) return;
                var tableview = tabSets.CurrentFiltersTable;
                if (tableview == null) return;
                // diplay edit form
                var frm = new ReportFilterForm(FormMode.EDIT, entity, entity2);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                // if edited, save
                if (frm.IsSuccess && frm.ReportFilter != null)
                {
                    // save and update UI
                    if (entity.SaveOrUpdate().IsOk())
                    {
                        // Reloads the table from the report with the form's filter selected.
                        tableview.Reload(entity, frm.ReportFilter);
                        ReloadCRUDButtons();
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Removes the selected filter from its report and stores the removal by saving the report.
        /// </summary>
        private void btnDeleteReportFilter_Click(object sender, EventArgs e)
        {
            try
            {
                // UI check
                var entityparent = tabSets.CurrentReport;
                if (entityparent == null) return;
                var entity = tabSets.CurrentFilter;
                if (entity == null) return;
                var tableview = tabSets.CurrentFiltersTable;
                if (tableview == null) return;
                // confirmation
                var dr = MessageBox.Show("Are you sure you want to delete selected filter", "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Only Yes goes on to the removal.
                if (dr != DialogResult.Yes) return;
                // mod entity
                entityparent.reportfilters.Remove(entity);
                // save and update UI
                if (entityparent.SaveOrUpdate().IsOk())
                {
                    // The reload passes null, so no filter is selected after a delete.
                    tableview.Reload(entityparent, null);
                    ReloadCRUDButtons();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Moves the selected filter one place up by swapping weights with PrevFilter, which is
        /// null for the first filter.
        /// </summary>
        private void btnUpReportFilter_Click(object sender, EventArgs e)
        {
            try
            {
                // UI check
                var entityparent = tabSets.CurrentReport;
                if (entityparent == null) return;
                var entity = tabSets.CurrentFilter;
                if (entity == null) return;
                var entity2 = tabSets.PrevFilter;
                if (entity2 == null) return;
                var tableview = tabSets.CurrentFiltersTable;
                if (tableview == null) return;
                // exchange displayweights
                var weight = entity.displayweight;
                // This is the same swap as for reports, so weights 1 and 0 become 0 and 1. Each
                // filter is saved with its own call, not through the report.
                entity.displayweight = entity2.displayweight;
                entity2.displayweight = weight;
                // save and update UI
                if (entity.SaveOrUpdate().IsOk() && entity2.SaveOrUpdate().IsOk())
                {
                    // Reloading with the moved filter keeps it selected at its new position.
                    tableview.Reload(entityparent, entity);
                    // Reached only when both filter saves report OK.
                    ReloadCRUDButtons();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Mirrors the filter up handler but uses NextFilter, which is null for the last filter.
        /// </summary>
        private void btnDownReportFilter_Click(object sender, EventArgs e)
        {
            try
            {
                // UI check
                var entityparent = tabSets.CurrentReport;
                if (entityparent == null) return;
                var entity = tabSets.CurrentFilter;
                if (entity == null) return;
                var entity2 = tabSets.NextFilter;
                if (entity2 == null) return;
                var tableview = tabSets.CurrentFiltersTable;
                if (tableview == null) return;
                // exchange displayweights
                var weight = entity.displayweight;
                entity.displayweight = entity2.displayweight;
                entity2.displayweight = weight;
                // save and update UI
                if (entity.SaveOrUpdate().IsOk() && entity2.SaveOrUpdate().IsOk())
                {
                    tableview.Reload(entityparent, entity);
                    ReloadCRUDButtons();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
        }

        /// <summary>
        /// Switches the whole screen in or out of edit mode and rebuilds the tabs.
        /// </summary>
        private void cbtnEditMode_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Layout is suspended for the whole toggle and resumed in the finally block, so
                // the control is never left suspended if a step throws.
                CtrlHelper.SuspendLayout(this);
                // Read once and applied to every part, so the parts stay in agreement.
                var eo = this.cbtnEditMode.Checked;
                // These toggles are visible only in edit mode. Their VisibleChanged handlers then
                // show or hide the matching button groups.
                this.lEditMode.Visible = eo;
                this.cbtnEditReportSets.Visible = eo;
                this.cbtnEditReports.Visible = eo;
                this.cbtnEditReportFilters.Visible = eo;
                // Tabs can be dragged into a new order only in edit mode, so TabControl_TabMoved
                // only fires while editing.
                tabSets.TabControl.AllowPageReorder = eo;
                // Set before the Reload below, so the rebuilt tabs are created in the new mode.
                tabSets.EditMode = eo;
                var cr = tabSets.CurrentReport;
                // Reload rebuilds the tabs, so the selected report is captured before it and
                // restored after it; without this, toggling edit mode would drop the user's
                // selection.
                Reload();
                tabSets.CurrentReport = cr;
                // Runs after the report is restored, so the buttons match the restored selection.
                ReloadCRUDButtons();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, GetType());
            }
            finally
            {
                CtrlHelper.ResumeLayout(this);
            }
        }

        private void cbtnEditReportSets_CheckedChanged(object sender, EventArgs e)
        {
            // A group of buttons shows only when its toggle is both visible and checked. This
            // handler is also wired to VisibleChanged, so leaving edit mode hides the group even
            // if its toggle stays checked.
            tableReportSetBtns.Visible = cbtnEditReportSets.Visible && cbtnEditReportSets.Checked;
        }

        private void cbtnEditReports_CheckedChanged(object sender, EventArgs e)
        {
            // The report buttons follow the same rule: they are shown only while this toggle is
            // both visible and checked.
            tableReportBtns.Visible = cbtnEditReports.Visible && cbtnEditReports.Checked;
        }

        private void cbtnEditReportFilters_CheckedChanged(object sender, EventArgs e)
        {
            // The filter buttons follow the same visible-and-checked rule.
            tableReportFilterBtns.Visible = cbtnEditReportFilters.Visible && cbtnEditReportFilters.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only when disposing is true and the container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal runs in both cases, after the container has been handled.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportSetsUC));
            this.kryptonPanel1 = new Krypton.Toolkit.KryptonPanel();
            this.tabSets = new ePOS.GUI.Controls.Report.ReportsTab();
            this.panelButtons = new Krypton.Toolkit.KryptonPanel();
            this.tableEditMode = new System.Windows.Forms.TableLayoutPanel();
            this.cbtnEditMode = new GUIs.Raw.FastKryptonCheckButton();
            this.cbtnEditReports = new GUIs.Raw.FastKryptonCheckButton();
            this.cbtnEditReportFilters = new GUIs.Raw.FastKryptonCheckButton();
            this.cbtnEditReportSets = new GUIs.Raw.FastKryptonCheckButton();
            this.lEditMode = new Krypton.Toolkit.KryptonLabel();
            this.tableReportSetBtns = new System.Windows.Forms.TableLayoutPanel();
            this.kryptonLabel3 = new Krypton.Toolkit.KryptonLabel();
            this.btnNewSet = new Krypton.Toolkit.KryptonButton();
            this.btnDeleteSet = new Krypton.Toolkit.KryptonButton();
            this.btnEditSet = new Krypton.Toolkit.KryptonButton();
            this.tableReportBtns = new System.Windows.Forms.TableLayoutPanel();
            this.kryptonLabel1 = new Krypton.Toolkit.KryptonLabel();
            this.btnEditReport = new Krypton.Toolkit.KryptonButton();
            this.btnDeleteReport = new Krypton.Toolkit.KryptonButton();
            this.btnUpReport = new Krypton.Toolkit.KryptonButton();
            this.btnNewReport = new Krypton.Toolkit.KryptonButton();
            this.btnDownReport = new Krypton.Toolkit.KryptonButton();
            this.tableReportFilterBtns = new System.Windows.Forms.TableLayoutPanel();
            this.kryptonLabel2 = new Krypton.Toolkit.KryptonLabel();
            this.btnEditFilter = new Krypton.Toolkit.KryptonButton();
            this.btnNewFilter = new Krypton.Toolkit.KryptonButton();
            this.btnDeleteFilter = new Krypton.Toolkit.KryptonButton();
            this.btnUpFilter = new Krypton.Toolkit.KryptonButton();
            this.btnDownFilter = new Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.tableEditMode.SuspendLayout();
            this.tableReportSetBtns.SuspendLayout();
            this.tableReportBtns.SuspendLayout();
            this.tableReportFilterBtns.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.tabSets);
            this.kryptonPanel1.Controls.Add(this.panelButtons);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // tabSets
            // 
            this.tabSets.BackColor = System.Drawing.Color.Black;
            this.tabSets.CurrentReport = null;
            this.tabSets.CurrentSet = null;
            resources.ApplyResources(this.tabSets, "tabSets");
            this.tabSets.EditMode = false;
            this.tabSets.Name = "tabSets";
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Controls.Add(this.tableEditMode);
            this.panelButtons.Controls.Add(this.tableReportSetBtns);
            this.panelButtons.Controls.Add(this.tableReportBtns);
            this.panelButtons.Controls.Add(this.tableReportFilterBtns);
            this.panelButtons.Name = "panelButtons";
            // 
            // tableEditMode
            // 
            this.tableEditMode.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableEditMode, "tableEditMode");
            this.tableEditMode.Controls.Add(this.cbtnEditMode, 1, 0);
            this.tableEditMode.Controls.Add(this.cbtnEditReports, 5, 0);
            this.tableEditMode.Controls.Add(this.cbtnEditReportFilters, 6, 0);
            this.tableEditMode.Controls.Add(this.cbtnEditReportSets, 4, 0);
            this.tableEditMode.Controls.Add(this.lEditMode, 3, 0);
            this.tableEditMode.Name = "tableEditMode";
            // 
            // cbtnEditMode
            // 
            resources.ApplyResources(this.cbtnEditMode, "cbtnEditMode");
            this.cbtnEditMode.BgColor = System.Drawing.Color.Empty;
            this.cbtnEditMode.BgColorChecked = System.Drawing.Color.Empty;
            this.cbtnEditMode.BorderColor = System.Drawing.Color.Empty;
            this.cbtnEditMode.BorderColorChecked = System.Drawing.Color.DarkOrange;
            this.cbtnEditMode.BorderWidthChecked = 2;
            this.cbtnEditMode.EditMode = false;
            this.cbtnEditMode.Name = "cbtnEditMode";
            this.cbtnEditMode.OriginalBackImage = null;
            this.cbtnEditMode.OriginalExtraText = null;
            this.cbtnEditMode.OriginalImage = null;
            this.cbtnEditMode.OriginalText = "EDIT MODE";
            this.cbtnEditMode.ReloadTextAndImageOnSizeChanged = true;
            this.cbtnEditMode.StateCheckedNormal.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnEditMode.StateCheckedNormal.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
            this.cbtnEditMode.StateCheckedNormal.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((Krypton.Toolkit.PaletteDrawBorders.Left | Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Right | Krypton.Toolkit.PaletteDrawBorders.Bottom)));
            this.cbtnEditMode.StateCheckedNormal.Border.Width = 2;
            this.cbtnEditMode.StateCheckedPressed.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnEditMode.StateCheckedPressed.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((Krypton.Toolkit.PaletteDrawBorders.Left | Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Right | Krypton.Toolkit.PaletteDrawBorders.Bottom)));
            this.cbtnEditMode.StateCheckedPressed.Border.Width = 2;
            this.cbtnEditMode.StateCheckedTracking.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnEditMode.StateCheckedTracking.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((Krypton.Toolkit.PaletteDrawBorders.Left | Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Right | Krypton.Toolkit.PaletteDrawBorders.Bottom)));
            this.cbtnEditMode.StateCheckedTracking.Border.Width = 2;
            this.cbtnEditMode.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbtnEditMode.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.cbtnEditMode.TextWrapping = true;
            this.cbtnEditMode.Values.ExtraText = resources.GetString("cbtnEditMode.Values.ExtraText");
            this.cbtnEditMode.Values.Text = resources.GetString("cbtnEditMode.Values.Text");
            this.cbtnEditMode.CheckedChanged += new System.EventHandler(this.cbtnEditMode_CheckedChanged);
            // 
            // cbtnEditReports
            // 
            resources.ApplyResources(this.cbtnEditReports, "cbtnEditReports");
            this.cbtnEditReports.BgColor = System.Drawing.Color.Empty;
            this.cbtnEditReports.BgColorChecked = System.Drawing.Color.Empty;
            this.cbtnEditReports.BorderColor = System.Drawing.Color.Empty;
            this.cbtnEditReports.BorderColorChecked = System.Drawing.Color.DarkOrange;
            this.cbtnEditReports.BorderWidthChecked = 2;
            this.cbtnEditReports.EditMode = false;
            this.cbtnEditReports.Name = "cbtnEditReports";
            this.cbtnEditReports.OriginalBackImage = null;
            this.cbtnEditReports.OriginalExtraText = null;
            this.cbtnEditReports.OriginalImage = null;
            this.cbtnEditReports.OriginalText = "REPORTS";
            this.cbtnEditReports.ReloadTextAndImageOnSizeChanged = true;
            this.cbtnEditReports.StateCheckedNormal.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnEditReports.StateCheckedNormal.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
            this.cbtnEditReports.StateCheckedNormal.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((Krypton.Toolkit.PaletteDrawBorders.Left | Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Right | Krypton.Toolkit.PaletteDrawBorders.Bottom)));
            this.cbtnEditReports.StateCheckedNormal.Border.Width = 2;
            this.cbtnEditReports.StateCheckedPressed.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnEditReports.StateCheckedPressed.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((Krypton.Toolkit.PaletteDrawBorders.Left | Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Right | Krypton.Toolkit.PaletteDrawBorders.Bottom)));
            this.cbtnEditReports.StateCheckedPressed.Border.Width = 2;
            this.cbtnEditReports.StateCheckedTracking.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnEditReports.StateCheckedTracking.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((Krypton.Toolkit.PaletteDrawBorders.Left | Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Right | Krypton.Toolkit.PaletteDrawBorders.Bottom)));
            this.cbtnEditReports.StateCheckedTracking.Border.Width = 2;
            this.cbtnEditReports.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbtnEditReports.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.cbtnEditReports.TextWrapping = true;
            this.cbtnEditReports.Values.ExtraText = resources.GetString("cbtnEditReports.Values.ExtraText");
            this.cbtnEditReports.Values.Text = resources.GetString("cbtnEditReports.Values.Text");
            this.cbtnEditReports.CheckedChanged += new System.EventHandler(this.cbtnEditReports_CheckedChanged);
            this.cbtnEditReports.VisibleChanged += new System.EventHandler(this.cbtnEditReports_CheckedChanged);
            // 
            // cbtnEditReportFilters
            // 
            resources.ApplyResources(this.cbtnEditReportFilters, "cbtnEditReportFilters");
            this.cbtnEditReportFilters.BgColor = System.Drawing.Color.Empty;
            this.cbtnEditReportFilters.BgColorChecked = System.Drawing.Color.Empty;
            this.cbtnEditReportFilters.BorderColor = System.Drawing.Color.Empty;
            this.cbtnEditReportFilters.BorderColorChecked = System.Drawing.Color.DarkOrange;
            this.cbtnEditReportFilters.BorderWidthChecked = 2;
            this.cbtnEditReportFilters.EditMode = false;
            this.cbtnEditReportFilters.Name = "cbtnEditReportFilters";
            this.cbtnEditReportFilters.OriginalBackImage = null;
            this.cbtnEditReportFilters.OriginalExtraText = null;
            this.cbtnEditReportFilters.OriginalImage = null;
            this.cbtnEditReportFilters.OriginalText = "REPORT FILTERS";
            this.cbtnEditReportFilters.ReloadTextAndImageOnSizeChanged = true;
            this.cbtnEditReportFilters.StateCheckedNormal.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnEditReportFilters.StateCheckedNormal.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
            this.cbtnEditReportFilters.StateCheckedNormal.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((Krypton.Toolkit.PaletteDrawBorders.Left | Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Right | Krypton.Toolkit.PaletteDrawBorders.Bottom)));
            this.cbtnEditReportFilters.StateCheckedNormal.Border.Width = 2;
            this.cbtnEditReportFilters.StateCheckedPressed.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnEditReportFilters.StateCheckedPressed.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((Krypton.Toolkit.PaletteDrawBorders.Left | Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Right | Krypton.Toolkit.PaletteDrawBorders.Bottom)));
            this.cbtnEditReportFilters.StateCheckedPressed.Border.Width = 2;
            this.cbtnEditReportFilters.StateCheckedTracking.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnEditReportFilters.StateCheckedTracking.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((Krypton.Toolkit.PaletteDrawBorders.Left | Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Right | Krypton.Toolkit.PaletteDrawBorders.Bottom)));
            this.cbtnEditReportFilters.StateCheckedTracking.Border.Width = 2;
            this.cbtnEditReportFilters.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbtnEditReportFilters.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.cbtnEditReportFilters.TextWrapping = true;
            this.cbtnEditReportFilters.Values.ExtraText = resources.GetString("cbtnEditReportFilters.Values.ExtraText");
            this.cbtnEditReportFilters.Values.Text = resources.GetString("cbtnEditReportFilters.Values.Text");
            this.cbtnEditReportFilters.CheckedChanged += new System.EventHandler(this.cbtnEditReportFilters_CheckedChanged);
            this.cbtnEditReportFilters.VisibleChanged += new System.EventHandler(this.cbtnEditReportFilters_CheckedChanged);
            // 
            // cbtnEditReportSets
            // 
            resources.ApplyResources(this.cbtnEditReportSets, "cbtnEditReportSets");
            this.cbtnEditReportSets.BgColor = System.Drawing.Color.Empty;
            this.cbtnEditReportSets.BgColorChecked = System.Drawing.Color.Empty;
            this.cbtnEditReportSets.BorderColor = System.Drawing.Color.Empty;
            this.cbtnEditReportSets.BorderColorChecked = System.Drawing.Color.DarkOrange;
            this.cbtnEditReportSets.BorderWidthChecked = 2;
            this.cbtnEditReportSets.EditMode = false;
            this.cbtnEditReportSets.Name = "cbtnEditReportSets";
            this.cbtnEditReportSets.OriginalBackImage = null;
            this.cbtnEditReportSets.OriginalExtraText = null;
            this.cbtnEditReportSets.OriginalImage = null;
            this.cbtnEditReportSets.OriginalText = "REPORT SETS";
            this.cbtnEditReportSets.ReloadTextAndImageOnSizeChanged = true;
            this.cbtnEditReportSets.StateCheckedNormal.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnEditReportSets.StateCheckedNormal.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Dashed;
            this.cbtnEditReportSets.StateCheckedNormal.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((Krypton.Toolkit.PaletteDrawBorders.Left | Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Right | Krypton.Toolkit.PaletteDrawBorders.Bottom)));
            this.cbtnEditReportSets.StateCheckedNormal.Border.Width = 2;
            this.cbtnEditReportSets.StateCheckedPressed.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnEditReportSets.StateCheckedPressed.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((Krypton.Toolkit.PaletteDrawBorders.Left | Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Right | Krypton.Toolkit.PaletteDrawBorders.Bottom)));
            this.cbtnEditReportSets.StateCheckedPressed.Border.Width = 2;
            this.cbtnEditReportSets.StateCheckedTracking.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.cbtnEditReportSets.StateCheckedTracking.Border.DrawBorders = ((Krypton.Toolkit.PaletteDrawBorders)((Krypton.Toolkit.PaletteDrawBorders.Left | Krypton.Toolkit.PaletteDrawBorders.Top | Krypton.Toolkit.PaletteDrawBorders.Right | Krypton.Toolkit.PaletteDrawBorders.Bottom)));
            this.cbtnEditReportSets.StateCheckedTracking.Border.Width = 2;
            this.cbtnEditReportSets.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbtnEditReportSets.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.cbtnEditReportSets.TextWrapping = true;
            this.cbtnEditReportSets.Values.ExtraText = resources.GetString("cbtnEditReportSets.Values.ExtraText");
            this.cbtnEditReportSets.Values.Text = resources.GetString("cbtnEditReportSets.Values.Text");
            this.cbtnEditReportSets.CheckedChanged += new System.EventHandler(this.cbtnEditReportSets_CheckedChanged);
            this.cbtnEditReportSets.VisibleChanged += new System.EventHandler(this.cbtnEditReportSets_CheckedChanged);
            // 
            // lEditMode
            // 
            resources.ApplyResources(this.lEditMode, "lEditMode");
            this.lEditMode.Name = "lEditMode";
            this.lEditMode.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.lEditMode.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.lEditMode.Values.Text = resources.GetString("lEditMode.Values.Text");
            // 
            // tableReportSetBtns
            // 
            this.tableReportSetBtns.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableReportSetBtns, "tableReportSetBtns");
            this.tableReportSetBtns.Controls.Add(this.kryptonLabel3, 0, 0);
            this.tableReportSetBtns.Controls.Add(this.btnNewSet, 2, 0);
            this.tableReportSetBtns.Controls.Add(this.btnDeleteSet, 1, 0);
            this.tableReportSetBtns.Controls.Add(this.btnEditSet, 3, 0);
            this.tableReportSetBtns.Name = "tableReportSetBtns";
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(this.kryptonLabel3, "kryptonLabel3");
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.kryptonLabel3.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // btnNewSet
            // 
            resources.ApplyResources(this.btnNewSet, "btnNewSet");
            this.btnNewSet.Name = "btnNewSet";
            this.btnNewSet.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnNewSet.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnNewSet.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnNewSet.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnNewSet.Values.Text = resources.GetString("btnNewSet.Values.Text");
            this.btnNewSet.Click += new System.EventHandler(this.btnNewSet_Click);
            // 
            // btnDeleteSet
            // 
            resources.ApplyResources(this.btnDeleteSet, "btnDeleteSet");
            this.btnDeleteSet.Name = "btnDeleteSet";
            this.btnDeleteSet.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnDeleteSet.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnDeleteSet.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnDeleteSet.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnDeleteSet.Values.Text = resources.GetString("btnDeleteSet.Values.Text");
            this.btnDeleteSet.Click += new System.EventHandler(this.btnDeleteSet_Click);
            // 
            // btnEditSet
            // 
            resources.ApplyResources(this.btnEditSet, "btnEditSet");
            this.btnEditSet.Name = "btnEditSet";
            this.btnEditSet.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnEditSet.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnEditSet.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnEditSet.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnEditSet.Values.Text = resources.GetString("btnEditSet.Values.Text");
            this.btnEditSet.Click += new System.EventHandler(this.btnEditSet_Click);
            // 
            // tableReportBtns
            // 
            this.tableReportBtns.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableReportBtns, "tableReportBtns");
            this.tableReportBtns.Controls.Add(this.kryptonLabel1, 0, 0);
            this.tableReportBtns.Controls.Add(this.btnEditReport, 6, 0);
            this.tableReportBtns.Controls.Add(this.btnDeleteReport, 1, 0);
            this.tableReportBtns.Controls.Add(this.btnUpReport, 4, 0);
            this.tableReportBtns.Controls.Add(this.btnNewReport, 2, 0);
            this.tableReportBtns.Controls.Add(this.btnDownReport, 5, 0);
            this.tableReportBtns.Name = "tableReportBtns";
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(this.kryptonLabel1, "kryptonLabel1");
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.kryptonLabel1.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // btnEditReport
            // 
            resources.ApplyResources(this.btnEditReport, "btnEditReport");
            this.btnEditReport.Name = "btnEditReport";
            this.btnEditReport.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnEditReport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnEditReport.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnEditReport.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnEditReport.Values.Text = resources.GetString("btnEditReport.Values.Text");
            this.btnEditReport.Click += new System.EventHandler(this.btnEditReport_Click);
            // 
            // btnDeleteReport
            // 
            resources.ApplyResources(this.btnDeleteReport, "btnDeleteReport");
            this.btnDeleteReport.Name = "btnDeleteReport";
            this.btnDeleteReport.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnDeleteReport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnDeleteReport.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnDeleteReport.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnDeleteReport.Values.Text = resources.GetString("btnDeleteReport.Values.Text");
            this.btnDeleteReport.Click += new System.EventHandler(this.btnDeleteReport_Click);
            // 
            // btnUpReport
            // 
            resources.ApplyResources(this.btnUpReport, "btnUpReport");
            this.btnUpReport.Name = "btnUpReport";
            this.btnUpReport.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnUpReport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnUpReport.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnUpReport.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnUpReport.Values.Image = global::ePOS.Properties.Resources.up_alt;
            this.btnUpReport.Values.Text = resources.GetString("btnUpReport.Values.Text");
            this.btnUpReport.Click += new System.EventHandler(this.btnUpReport_Click);
            // 
            // btnNewReport
            // 
            resources.ApplyResources(this.btnNewReport, "btnNewReport");
            this.btnNewReport.Name = "btnNewReport";
            this.btnNewReport.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnNewReport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnNewReport.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnNewReport.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnNewReport.Values.Text = resources.GetString("btnNewReport.Values.Text");
            this.btnNewReport.Click += new System.EventHandler(this.btnNewReport_Click);
            // 
            // btnDownReport
            // 
            resources.ApplyResources(this.btnDownReport, "btnDownReport");
            this.btnDownReport.Name = "btnDownReport";
            this.btnDownReport.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnDownReport.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnDownReport.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnDownReport.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnDownReport.Values.Image = global::ePOS.Properties.Resources.down_alt;
            this.btnDownReport.Values.Text = resources.GetString("btnDownReport.Values.Text");
            this.btnDownReport.Click += new System.EventHandler(this.btnDownReport_Click);
            // 
            // tableReportFilterBtns
            // 
            this.tableReportFilterBtns.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableReportFilterBtns, "tableReportFilterBtns");
            this.tableReportFilterBtns.Controls.Add(this.kryptonLabel2, 0, 0);
            this.tableReportFilterBtns.Controls.Add(this.btnEditFilter, 6, 0);
            this.tableReportFilterBtns.Controls.Add(this.btnNewFilter, 2, 0);
            this.tableReportFilterBtns.Controls.Add(this.btnDeleteFilter, 1, 0);
            this.tableReportFilterBtns.Controls.Add(this.btnUpFilter, 5, 0);
            this.tableReportFilterBtns.Controls.Add(this.btnDownFilter, 4, 0);
            this.tableReportFilterBtns.Name = "tableReportFilterBtns";
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(this.kryptonLabel2, "kryptonLabel2");
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.kryptonLabel2.StateCommon.ShortText.TextH = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // btnEditFilter
            // 
            resources.ApplyResources(this.btnEditFilter, "btnEditFilter");
            this.btnEditFilter.Name = "btnEditFilter";
            this.btnEditFilter.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnEditFilter.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnEditFilter.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnEditFilter.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnEditFilter.Values.Text = resources.GetString("btnEditFilter.Values.Text");
            this.btnEditFilter.Click += new System.EventHandler(this.btnEditReportFilter_Click);
            // 
            // btnNewFilter
            // 
            resources.ApplyResources(this.btnNewFilter, "btnNewFilter");
            this.btnNewFilter.Name = "btnNewFilter";
            this.btnNewFilter.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            this.btnNewFilter.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnNewFilter.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnNewFilter.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnNewFilter.Values.Text = resources.GetString("btnNewFilter.Values.Text");
            this.btnNewFilter.Click += new System.EventHandler(this.btnNewReportFilter_Click);
            // 
            // btnDeleteFilter
            // 
            resources.ApplyResources(this.btnDeleteFilter, "btnDeleteFilter");
            this.btnDeleteFilter.Name = "btnDeleteFilter";
            this.btnDeleteFilter.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            this.btnDeleteFilter.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnDeleteFilter.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnDeleteFilter.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnDeleteFilter.Values.Text = resources.GetString("btnDeleteFilter.Values.Text");
            this.btnDeleteFilter.Click += new System.EventHandler(this.btnDeleteReportFilter_Click);
            // 
            // btnUpFilter
            // 
            resources.ApplyResources(this.btnUpFilter, "btnUpFilter");
            this.btnUpFilter.Name = "btnUpFilter";
            this.btnUpFilter.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnUpFilter.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnUpFilter.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnUpFilter.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnUpFilter.Values.Image = global::ePOS.Properties.Resources.up_alt;
            this.btnUpFilter.Values.Text = resources.GetString("btnUpFilter.Values.Text");
            this.btnUpFilter.Click += new System.EventHandler(this.btnUpReportFilter_Click);
            // 
            // btnDownFilter
            // 
            resources.ApplyResources(this.btnDownFilter, "btnDownFilter");
            this.btnDownFilter.Name = "btnDownFilter";
            this.btnDownFilter.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            this.btnDownFilter.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.btnDownFilter.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnDownFilter.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            this.btnDownFilter.Values.Image = global::ePOS.Properties.Resources.down_alt;
            this.btnDownFilter.Values.Text = resources.GetString("btnDownFilter.Values.Text");
            this.btnDownFilter.Click += new System.EventHandler(this.btnDownReportFilter_Click);
            // 
            // ReportSetsUC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "ReportSetsUC";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.tableEditMode.ResumeLayout(false);
            this.tableEditMode.PerformLayout();
            this.tableReportSetBtns.ResumeLayout(false);
            this.tableReportSetBtns.PerformLayout();
            this.tableReportBtns.ResumeLayout(false);
            this.tableReportBtns.PerformLayout();
            this.tableReportFilterBtns.ResumeLayout(false);
            this.tableReportFilterBtns.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
