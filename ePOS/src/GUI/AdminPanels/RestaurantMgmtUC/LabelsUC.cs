/*
 * Shows label articles in a grid bound to bsMain, beside a grid of label groups bound to bsLibs
 * whose current row filters the articles. TemplateReloadMainlist fills static caches shared by
 * every instance, and goes back to the database only when forced or when the cached version stamp
 * differs from the database stamp. Choosing a group, typing in the search box, pressing Enter or
 * clicking search rebuilds the search options and applies or removes the filter. Add, duplicate
 * and edit open a modal LabelForm. Context menu items pick device groups and write them to each
 * selected row through ModifyLabels, which saves rows one by one and reports the counts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using Krypton.Toolkit;
using Equin.ApplicationFramework;
using StandardDataDb.Entities;
using StandardUtilities;
using ePOS.GUI.AdminPanels.ArticlesMgmtUC;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    internal partial class LabelsUC : VS.VSLabelsUC
    {
        /// <summary>
        /// When set before Activate, this group is selected in the library list and the library
        /// panel is hidden, so the grid stays limited to that group.
        /// </summary>
        public Groups searchReportGroup;
        /// <summary>
        /// Current filter criteria; GetSearchOptions replaces the whole object each time rather
        /// than changing its fields.
        /// </summary>
        private Articles.SearchOptions searchOpt = new Articles.SearchOptions();

        #region cache & binded_list
        /// <summary>
        /// Static, so every LabelsUC instance shares one article list, and a reload in one instance
        /// changes what the others show.
        /// </summary>
        private static ObservableRangeCollection<Articles> GlobalMainlist = new ObservableRangeCollection<Articles>();
        /// <summary>
        /// Version stamp of the data now in GlobalMainlist; TemplateReloadMainlist compares it with
        /// the database stamp and updates it after each fetch.
        /// </summary>
        private static CacheVid GlobalMainlistVid = new CacheVid(-65535L, default(Guid));
        /// <summary>
        /// Per-instance view over GlobalLibList; null until this instance first reloads, which
        /// forces it to be built.
        /// </summary>
        private BindingListView<Groups> libbindlist = null;
        /// <summary>
        /// Static group list; it is replaced only when the main list is fetched again, so the two
        /// stay in step.
        /// </summary>
        private static IList<Groups> GlobalLibList = null;

        /// <summary>
        /// Hands the shared static collection to the base class; the setter replaces it for every
        /// instance at once.
        /// </summary>
        public override ObservableRangeCollection<Articles> mainlist
        {
            get { return GlobalMainlist; }
            set { GlobalMainlist = value; }
        }
        #endregion

        #region global_ui
        /// <summary>
        /// constructor
        /// </summary>
        public LabelsUC()
        {
            // Must run first, because the accessor overrides below return the controls it creates.
            InitializeComponent();
            this.Text = "Labels";
            this.Dock = DockStyle.Fill;
        }

        // set ui accessors
        public override GUIs.Raw.FastKryptonDataGridView Dgv { get { return dgvMain; } }
        /// <summary>
        /// These overrides give the base class the designer controls it drives; row indexes from
        /// the grid resolve to entities through Bs.
        /// </summary>
        public override BindingSource Bs { get { return bsMain; } }
        public override Panel CrudButtons { get { return panelButtons; } }
        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown { get { return pNavigation; } }
        public override ContextMenuStrip CmsMenu { get { return cmsMain; } }
        public override ToolStripMenuItem CmsMenuItem_SelectAll { get { return itemSelectAll; } }
        public override ToolStripMenuItem CmsMenuItem_SelectNone { get { return itemUnselectAll; } }
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return itemConfigColumns; } }
        public override ToolStripMenuItem CmsMenuItem_Export { get { return itemExport; } }
        public override Control DeleteButton { get { return btnDelete; } }
        public override Control AddButton { get { return btnNew; } }
        public override Control DuplicateButton { get { return btnDuplicate; } }
        public override Control EditButton { get { return btnEdit; } }
        public override Control MoveUpButton { get { return btnUp; } }
        public override Control MoveDownButton { get { return btnDown; } }

        /// config suffixes
        protected override string ColumnsConfigSuffix { get { return "Labels"; } }
        protected override string ExportConfigSuffix { get { return "Labels"; } }
        public override string SecProfileAppSettsName { get { return "secpro_bo_items"; } }

        /// reload from block / controllers
        public override bool Activate()
        {
            // Not forced, so cached data is reused when the version stamp has not changed.
            TemplateBeginReloadEnd(false);
            if (searchReportGroup != null)
            {
                // Moving the bsLibs position raises bsLibs_CurrentChanged, which filters the grid
                // to this group; hiding the panel stops the user from picking another group.
                GUIs.BlvHelper.SelectById<Groups>(bsLibs, searchReportGroup.id);
                panelLibs.Visible=false;
            }
            return true;
        }
        /// <summary>
        /// Forces a fetch from the database whatever the stamp says.
        /// </summary>
        public override bool Reload() { return TemplateBeginReloadEnd(true); }

        /// reload lists
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // Records whether fresh data was fetched, so the group view below is rebuilt only when
            // needed.
            bool goon = false;

            // Reads the current database stamp to compare with the cached one.
            CacheVid dbid = Articles.RefreshLastRemoteVid(null);
            // Fetches again when forced or when either stamp check reports a difference; otherwise
            // the static lists are kept as they are.
            if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId(dbid) || GlobalMainlistVid.NotEq(dbid))
            {
                // Groups are loaded first, then label articles together with their device-group
                // links and images.
                GlobalLibList = Groups.List(null, Groups.GroupType.Label);
                GlobalMainlist.ResetRange(Articles.ListLabels(null, false, null, false, "article2devgroups", "image"));
                // The stamp is updated only after both lists are filled, so a failed fetch leaves
                // the old stamp and the next reload tries again.
                GlobalMainlistVid.Update(dbid);
                goon = true;
            }
            
            // Runs after the shared list has been refreshed, so the base class works on current
            // data; its result is what this method returns.
            bool needRebindEnd = base.TemplateReloadMainlist(forceReload); // all showing articles must already be formerly loaded

            // A null view means this instance has not bound yet, even when another instance
            // already filled the static list.
            if (goon || libbindlist == null)
            {
                libbindlist = GUIs.BlvHelper.NewOrReload(libbindlist, GlobalLibList);
                // Binding a new source can change the current group and so raise
                // bsLibs_CurrentChanged, which filters the grid again.
                bsLibs.DataSource = libbindlist;
            }
            return needRebindEnd;
        }

        /// focus
        public override void SetFocus()
        {
            try
            {
                // Focus is moved only when the box can take it; otherwise nothing happens.
                if (tbSimpleSearch.Enabled && tbSimpleSearch.Visible)
                {
                    this.ActiveControl = tbSimpleSearch;
                    tbSimpleSearch.Focus();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed here, as in every handler of this class, so the
                // UI keeps running.
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

         /// event
        protected override void Dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Negative indexes come from header cells; these guards return before any entity
                // is touched.
                if (Dgv == null || Bs == null || mainlist == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
                Articles ent = GUIs.BlvHelper.GetByIndex<Articles>(Bs, e.RowIndex);
                if (ent == null) return;

                // Fills a missing PLU with the highest existing PLU plus one, for example 41
                // becomes 42; when GetMaxPlu returns -1 the PLU is left empty.
                if (!ent.plu.HasValue && AppSetts.LabelPluIncremental)
                {
                    int incpl = Articles.GetMaxPlu(null);
                    if (incpl > -1) { ent.plu = incpl + 1; }
                }

                // Runs after the PLU is assigned, so the base's shared handling sees the new
                // value.
                base.Dgv_CellEndEdit(sender, e); // operazioni globali
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

        /// column visibility
        protected override List<GUIs.Common.Admin.DgvColumnsForm.DbDgvColumn> ShowHideDgvColumns()
        {
            try
            {
                // The base class decides column visibility; a null result is passed on unchanged.
                List<GUIs.Common.Admin.DgvColumnsForm.DbDgvColumn> ret = base.ShowHideDgvColumns();
                if (ret == null) return null;

                // The image column is looked up by name; if it has no entry it counts as hidden.
                GUIs.Common.Admin.DgvColumnsForm.DbDgvColumn dgvcol = ret.FirstOrDefault(c => c.columnname == this.col_ImageBitmap.Name);
                bool imagevisible = dgvcol != null && dgvcol.visible;
                // Rows are 66 high when images show, otherwise RowsHeightWithoutImage, so
                // thumbnails are not cut off.
                this.Dgv.RowTemplate.Height = imagevisible ? 66 : RowsHeightWithoutImage;

                return ret;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
                return null;
            }
        }
        #endregion

        #region CRUD
        /// add
        public override Articles PerformAdd()
        {
            try
            {
                // A new Label-type article; the PLU setting is passed to the constructor, and the
                // group is preset to the selected library group, which can be null when none is
                // selected.
                Articles ent = new Articles(null, Articles.ArticleType.Label, AppSetts.LabelPluIncremental, true);
                ent.group = GetCurrentGroup();

                // The form is shown modally and disposed by the helper; the result is the form's
                // article on success, and null on cancel or on an exception.
                var labelfrm = new LabelForm(GlobalUserControl.FormMode.NEW, ent, this);
                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(labelfrm, this);
                return labelfrm.IsSuccess ? labelfrm.LabelArticle : null;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
                return null;
            }
        }

        /// duplicate
        public override Articles PerformDuplicate(Articles ent)
        {
            try
            {
                // Same flow as PerformAdd, but the form opens in duplicate mode with the given
                // article.
                var labelfrm = new LabelForm(GlobalUserControl.FormMode.DUPLICATE, ent, this);
                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(labelfrm, this);
                return labelfrm.IsSuccess ? labelfrm.LabelArticle : null;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
                return null;
            }
        }

        /// edit
        public override Articles PerformEdit(Articles ent)
        {
            try
            {
                // Same flow in edit mode; the base class receives null when nothing was saved.
                var labelfrm = new LabelForm(GlobalUserControl.FormMode.EDIT, ent, this);
                GUIs.GUIsHelper.ShowDialogFormMainAndDispose(labelfrm, this);
                return labelfrm.IsSuccess ? labelfrm.LabelArticle : null;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
                return null;
            }
        }

        /// on-off filter 
        private void ApplySearchFilter()
        {
            try
            {
                // Before any criteria have been set, empty options remove the filter so every
                // article shows.
                if (searchOpt == null) return;

                if (!searchOpt.IsEmpty())
                {   // applica solo se ho dei campi pieni di ricerca
                    ApplyFilter(c => searchOpt.DoFilter(c));
                }
                else
                {
                    RemoveFilter();   // toglie il filtro dalla bindlist
                }
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

        /// fills search opts from ui
        private void GetSearchOptions()
        {
            try
            {
                // Group and text are read together on every call, so a text search stays limited
                // to the selected group; with no group selected, advGroup is null.
                searchOpt = new Articles.SearchOptions()
                {
                    searchAdvanced = true,
                    advGroup = GetCurrentGroup(),
                    simpleInput = tbSimpleSearch.Text,
                };
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

        /// search
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Options are read first, then the filter is applied, and focus goes back to the
                // search box for further typing.
                GetSearchOptions();
                ApplySearchFilter();
                SetFocus();
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

        /// reimposta il simple input e clicca su ricerca
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the text already raises TextChanged, which the designer wires to
                // btnSearch_Click; the explicit call then runs the search once more.
                tbSimpleSearch.Text = string.Empty;
                btnSearch_Click(sender, e);
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

        /// imposta enter per clickare su ricerca
        private void enterSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Enter arrives as a carriage return; null is passed as the event args, which
                // btnSearch_Click does not use.
                if (e.KeyChar == '\r') btnSearch_Click(sender, null);
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

        /// <summary>
        /// A new group in the library list changes the filter; unlike the search button, focus is
        /// not moved.
        /// </summary>
        private void bsLibs_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                GetSearchOptions();
                ApplySearchFilter();
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }
        #endregion

        #region events
        protected override bool Dgv_ButtonCellClick(object sender, DataGridViewCellEventArgs e, Articles ent)
        {
            try
            {
                // Read-only cells are ignored; false means the entity was not changed, true means
                // it was.
                if (Dgv[e.ColumnIndex, e.RowIndex].ReadOnly) return false;

                if (e.ColumnIndex == col_GroupName.Index) // gruppo
                {
                    // Opens the group picker with the article's current group preselected; a null
                    // result means cancel and leaves the article unchanged.
                    Groups grp = EntityPopup<Groups>.Popup(null, new GroupsUC(), ent.group, false, true, true, false, true, false, false, null, true, null, true, false) as Groups;
                    if (grp == null) return false;
                    ent.group = grp;
                }
                else if (e.ColumnIndex == col_AllDevGroupsNames.Index) // dev group
                {
                    // The device-group picker returns a result wrapper whose tag holds the chosen
                    // list; a not-ok result leaves the article unchanged.
                    StandardUtilities.RR rep = EntityPopup<DevGroups>.Popup(null, new SettingsMgmtUC.DevGroupsUC() { showPrinters = false }, ent.AllDevGroups, false, false, true, true, true, false, true, null, true, null, true, false) as StandardUtilities.RR;
                    if (StandardUtilities.RRHelper.IsNotOk(rep)) return false;
                    // The cast gives null if the tag is not a list of device groups, and that null
                    // is then assigned.
                    ent.AllDevGroups = StandardUtilities.RRHelper.GetTag(rep) as IList<DevGroups>;
                }
                else return false;  // non gestita

                return true;
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
                return false;
            }
        }
        #endregion

        #region modify multi labels
        void itemSelectDevGroups_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing without a selection, so the picker never opens for zero rows.
                if (Dgv.SelectedRows.Count > 0) 
                {
                    // This picker variant returns a list; only the first flag of ModifyLabels is
                    // set, so the whole device-group list of each row is replaced.
                    StandardUtilities.RR rep = EntityPopup<DevGroups>.Popup(null, new SettingsMgmtUC.DevGroupsUC() { showPrinters = false }, null, false, false, true, true, true, false, false, null, true, null, true, false) as StandardUtilities.RR;
                    if (StandardUtilities.RRHelper.IsNotOk(rep)) return;
                    ModifyLabels(true, StandardUtilities.RRHelper.GetTag(rep) as List<DevGroups>, false, null, false, null, false, null, false, null, false, null);
                }
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

        void itemSetDevGroup0_Click(object sender, EventArgs e)
        {
            try
            {
                if (Dgv.SelectedRows.Count > 0)
                {
                    // This picker returns one device group in its tag and writes only slot 0; the
                    // four handlers below differ only in which slot flag they pass.
                    StandardUtilities.RR rep = EntityPopup<DevGroups>.Popup(null, new SettingsMgmtUC.DevGroupsUC() { showPrinters = false }, null, false, false, true, false, true, false, true, null, true, null, true, false) as StandardUtilities.RR;
                    if (StandardUtilities.RRHelper.IsNotOk(rep)) return;
                    ModifyLabels(false, null, true, StandardUtilities.RRHelper.GetTag(rep) as DevGroups, false, null, false, null, false, null, false, null);
                }
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

        void itemSetDevGroup1_Click(object sender, EventArgs e)
        {
            try
            {
                if (Dgv.SelectedRows.Count > 0)
                {
                    // Same as slot 0, but only slot 1 is written.
                    StandardUtilities.RR rep = EntityPopup<DevGroups>.Popup(null, new SettingsMgmtUC.DevGroupsUC() { showPrinters = false }, null, false, false, true, false, true, false, true, null, true, null, true, false) as StandardUtilities.RR;
                    if (StandardUtilities.RRHelper.IsNotOk(rep)) return;
                    ModifyLabels(false, null, false, null, true, StandardUtilities.RRHelper.GetTag(rep) as DevGroups, false, null, false, null, false, null);
                }
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

        void itemSetDevGroup2_Click(object sender, EventArgs e)
        {
            try
            {
                if (Dgv.SelectedRows.Count > 0)
                {
                    // Same pattern; only slot 2 is written.
                    StandardUtilities.RR rep = EntityPopup<DevGroups>.Popup(null, new SettingsMgmtUC.DevGroupsUC() { showPrinters = false }, null, false, false, true, false, true, false, true, null, true, null, true, false) as StandardUtilities.RR;
                    if (StandardUtilities.RRHelper.IsNotOk(rep)) return;
                    ModifyLabels(false, null, false, null, false, null, true, StandardUtilities.RRHelper.GetTag(rep) as DevGroups, false, null, false, null);
                }
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

        void itemSetDevGroup3_Click(object sender, EventArgs e)
        {
            try
            {
                if (Dgv.SelectedRows.Count > 0)
                {
                    // Same pattern; only slot 3 is written.
                    StandardUtilities.RR rep = EntityPopup<DevGroups>.Popup(null, new SettingsMgmtUC.DevGroupsUC() { showPrinters = false }, null, false, false, true, false, true, false, true, null, true, null, true, false) as StandardUtilities.RR;
                    if (StandardUtilities.RRHelper.IsNotOk(rep)) return;
                    ModifyLabels(false, null, false, null, false, null, false, null, true, StandardUtilities.RRHelper.GetTag(rep) as DevGroups, false, null);
                }
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

        void itemSetDevGroup4_Click(object sender, EventArgs e)
        {
            try
            {
                if (Dgv.SelectedRows.Count > 0)
                {
                    // Same pattern; only slot 4 is written.
                    StandardUtilities.RR rep = EntityPopup<DevGroups>.Popup(null, new SettingsMgmtUC.DevGroupsUC() { showPrinters = false }, null, false, false, true, false, true, false, true, null, true, null, true, false) as StandardUtilities.RR;
                    if (StandardUtilities.RRHelper.IsNotOk(rep)) return;
                    ModifyLabels(false, null, false, null, false, null, false, null, false, null, true, StandardUtilities.RRHelper.GetTag(rep) as DevGroups);
                }
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }

        /// <summary>
        /// Each flag decides whether its value is written; a flag set with a null value writes
        /// null. setDevGroups takes priority and replaces the whole list, ignoring the slot flags.
        /// </summary>
        void ModifyLabels(bool setDevGroups, List<DevGroups> devGroups, bool setDevGroup0, DevGroups devGroup0, bool setDevGroup1, DevGroups devGroup1, bool setDevGroup2, DevGroups devGroup2, bool setDevGroup3, DevGroups devGroup3, bool setDevGroup4, DevGroups devGroup4)
        {
            try
            {
                // Guard for calls with no selected rows; the loop and the message below assume at
                // least one row.
                if (Dgv.SelectedRows.Count == 0) return;
                int failed = 0;

                for (int i = 0; i < Dgv.SelectedRows.Count; i++)
                {
                    DataGridViewRow dgvrow = Dgv.SelectedRows[i];
                    // Grid row indexes are mapped to entities through the binding source, so
                    // sorting and filtering do not cause the wrong article to be picked.
                    Articles ent = GUIs.BlvHelper.GetByIndex<Articles>(Bs, dgvrow.Index);
                    if (ent == null) continue;

                    if (setDevGroups)
                    {
                        // The list is cleared and then refilled with at most five groups at
                        // positions 0 to 4; with 7 picked, the last 2 are dropped, and a null list
                        // leaves it empty.
                        ent.article2devgroups.Clear();
                        if (devGroups != null) for (int k = Math.Min(5, devGroups.Count), j = 0; j < k; j++) { ent.article2devgroups.Add(new Article2DevGroups(devGroups[j], ent, j)); }
                    }
                    else
                    {
                        if (setDevGroup0) ent.DevGroup0 = devGroup0;
                        if (setDevGroup1) ent.DevGroup1 = devGroup1;
                        if (setDevGroup2) ent.DevGroup2 = devGroup2;
                        if (setDevGroup3) ent.DevGroup3 = devGroup3;
                        if (setDevGroup4) ent.DevGroup4 = devGroup4;
                    }

                    // Each row is saved on its own; a failed save is counted and the loop goes on
                    // with the rest.
                    if (DbRRHelper.IsNotOk(ent.Update(null, false, false))) failed++;

                    // Shows progress such as "Updating 3/10..." for the third of ten rows.
                    GUIs.Manager.GuiVars.SetActiveStatus(string.Format("Updating {0}/{1}...", i + 1, Dgv.SelectedRows.Count), false);
                }

                // Reports selected minus failed as changed; with 10 selected and 2 failed, this
                // reads "8 items have been changed, 2 items could not be saved" with a warning
                // icon.
                MessageBox.Show(string.Format("{0} items have been changed", Dgv.SelectedRows.Count - failed) + (failed > 0 ? string.Format(", {0} items could not be saved", failed) : ""), failed > 0 ? "Warning" : "Success", MessageBoxButtons.OK, failed > 0 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);

                // The status line is cleared and the grid refreshed so it shows the saved values.
                GUIs.Manager.GuiVars.SetActiveStatus(string.Empty, false);
                RefreshBindlist();
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }
        #endregion

        #region group library management
        /// <summary>
        /// Returns the current row of the group list, which can be null when no group is selected.
        /// </summary>
        private Groups GetCurrentGroup() { return GUIs.BlvHelper.GetCurrent<Groups>(bsLibs); }
        // conf
        private void btnLibConfig_Click(object sender, EventArgs e)
        {
            try
            {
                Groups ent = GetCurrentGroup();
                // Opens the editor for the selected group; the reload after it is not forced, so
                // data is fetched again only when the database stamp has changed.
                EntityPopup<Groups>.Popup(null, new GroupsUC(), ent, false, true, false, false, true, true, false, null, false, "&CLOSE");
                TemplateReloadMainlist(false); // aggiorna gli item visibili
            }
            catch (Exception ex)
            {
                StandardPure.TraceHelper.Ex(ex, typeof(LabelsUC));
            }
        }
        #endregion
    }
}
