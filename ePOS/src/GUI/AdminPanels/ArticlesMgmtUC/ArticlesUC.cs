/*
 * Drives the article management panel: a grid bound to one article list that all instances share,
 * a search box with simple and advanced modes, per-cell pickers for related entities, and
 * context-menu actions that change many selected rows at once. Activate refreshes the price-level
 * cache, reloads the list and renames the price column headers. TemplateReloadMainlist refills the
 * shared list from the database only when the stored version marker says it is out of date. Each
 * search control rebuilds one SearchOptions object, and ApplySearchFilter then filters the bound
 * list with it. The bulk menu actions pick an entity in a popup and pass it through
 * ModifyArticles, which saves each row separately.
 */
using ePOS.GUI.AdminPanels.ArticlesMgmtUC.VS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels.ButtonsMgmtUC;
using ePOS.GUI.AdminPanels.SettingsMgmtUC;
using ePOS.GUI.AdminPanels.SupportMgmtUC;
using ePOS.GUI.Forms;
using GUIs.Common.Admin;
using GUIs.Manager;
using GUIs.Raw;
using StandardDataDb;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.FlexPanels;
using StandardUtilities;
using StandardPure;
using Krypton.Toolkit;
using GUIs;

using DataGridViewImageCell = System.Windows.Forms.DataGridViewImageCell;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC
{
    internal partial class ArticlesUC : VSArticlesUC
    {
        /// <summary>
        /// Current search criteria. GetSearchOptions replaces this object on every search. The
        /// filter predicate and the quick-scan barcode lookup both read it.
        /// </summary>
        private Articles.SearchOptions searchOpt = new Articles.SearchOptions();

        /// <summary>
        /// Static, so every ArticlesUC instance binds to the same collection. A reload in one panel
        /// is seen by all the others.
        /// </summary>
        private static ObservableRangeCollection<Articles> GlobalMainlist = new ObservableRangeCollection<Articles>();
        /// <summary>
        /// Version marker for GlobalMainlist, compared with the database version to decide whether
        /// to refetch. It starts at a sentinel value, so the first reload always fetches.
        /// </summary>
        private static CacheVid GlobalMainlistVid = new CacheVid(-65535L, Guid.Empty);
        /// <summary>
        /// When Activate finds this non-empty, it copies the value into the simple search box. The
        /// box's TextChanged handler then runs the search straight away.
        /// </summary>
        public String searchStartupInput = null;

        #region Constructors

        /// <summary>
        /// The designer sets the row template height, and it is captured here before anything
        /// changes it. ShowHideDgvColumns restores this height whenever the image column is hidden.
        /// </summary>
        public ArticlesUC()
        {
            this.InitializeComponent();
            this.Text = "Items";
            RowsHeightWithoutImage = dgvMain.RowTemplate.Height;
        }

        #endregion

        #region Properties

        public override FastKryptonDataGridView Dgv { get { return this.dgvMain; } }
        public override BindingSource Bs { get { return this.bsMain; } }
        public override Panel CrudButtons { get { return this.panelButtons; } }
        public override UpDownNavigation NavigationUpDown { get { return this.pNavigation; } }

        public override ContextMenuStrip CmsMenu { get { return this.cmsMain; } }
        public override ToolStripMenuItem CmsMenuItem_SelectAll { get { return this.itemSelectAll; } }
        public override ToolStripMenuItem CmsMenuItem_SelectNone { get { return this.itemUnselectAll; } }
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return this.itemConfigColumns; } }
        public override ToolStripMenuItem CmsMenuItem_Export { get { return this.itemExport; } }

        public override Control ExportButton { get { return this.btnPrintExport; } }
        public override Control DeleteButton { get { return this.btnDelete; } }
        public override Control AddButton { get { return this.btnNew; } }
        public override Control DuplicateButton { get { return this.btnDuplicate; } }
        public override Control EditButton { get { return this.btnEdit; } }

        /// <summary>
        /// Settings key for the security profile of this panel.
        /// </summary>
        public override String SecProfileAppSettsName { get { return "secpro_bo_items"; } }

        #endregion

        #region Interface Methods

        /// <summary>
        /// The price-level cache is reloaded first, so the header names below come from current
        /// data. After that the list is reloaded without forcing a refetch.
        /// </summary>
        public override bool Activate()
        {
            PriceLevels.ReloadCache(null, PriceLevels.PreCachedListVid, true);
            this.TemplateBeginReloadEnd(false);
            // Assigning Text fires TextChanged, which is wired to btnSearch_Click, so the startup
            // search is applied right away.
            if (StrHelper.IsNotNOE(this.searchStartupInput)) { this.tbSimpleSearch.Text = this.searchStartupInput; }
            // Sizes the name column once to fit every current cell. It then freezes that width as
            // a fixed value, so later edits or reloads do not resize it.
            this.col_name.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            int temp = this.col_name.Width;
            this.col_name.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.col_name.Width = temp;

            // Each known price level renames its grid columns after the level's configured name,
            // for example a level named "Bar" gives "Bar", "Bar excl. tax", "Bar Tax" and "Bar Tax
            // %". If a level is missing from the cache, its headers keep their resource text.
            PriceLevels priceLevel;
            priceLevel = PriceLevels.CachedDict?.TryGetValueOrDefault(PriceLevels.EatInId);
            if (priceLevel != null)
            {
                this.col_retail_brutto.HeaderText = priceLevel.name;
                this.col_retail_netto.HeaderText = priceLevel.name + " excl. tax";
                this.col_retail_taxamount.HeaderText = priceLevel.name + " Tax";
                this.col_retail_taxrate.HeaderText = priceLevel.name + " Tax %";
            }
            priceLevel = PriceLevels.CachedDict?.TryGetValueOrDefault(PriceLevels.TakeawayId);
            if (priceLevel != null)
            {
                this.col_takeaway_brutto.HeaderText = priceLevel.name;
                this.col_takeaway_netto.HeaderText = priceLevel.name + " excl. tax";
                this.col_takeaway_taxamount.HeaderText = priceLevel.name + " Tax";
                this.col_takeaway_taxrate.HeaderText = priceLevel.name + " Tax %";
            }
            priceLevel = PriceLevels.CachedDict?.TryGetValueOrDefault(PriceLevels.DeliveryId);
            if (priceLevel != null)
            {
                this.col_DeliveryPriceBrutto.HeaderText = priceLevel.name;
                this.col_DeliveryPriceNetto.HeaderText = priceLevel.name + " excl. tax";
                this.col_DeliveryPriceTaxAmount.HeaderText = priceLevel.name + " Tax";
                this.col_DeliveryPriceTaxRate.HeaderText = priceLevel.name + " Tax %";
            }
            priceLevel = PriceLevels.CachedDict?.TryGetValueOrDefault(PriceLevels.DriveUpId);
            if (priceLevel != null) { this.DriveUpPriceBrutto.HeaderText = priceLevel.name; }
            priceLevel = PriceLevels.CachedDict?.TryGetValueOrDefault(PriceLevels.ModifierId);
            if (priceLevel != null) { this.col_modif_brutto.HeaderText = priceLevel.name; }
            priceLevel = PriceLevels.CachedDict?.TryGetValueOrDefault(PriceLevels.CostId);
            if (priceLevel != null)
            {
                this.col_cost_brutto.HeaderText = priceLevel.name;
                this.col_cost_netto.HeaderText = priceLevel.name + " excl. tax";
                this.col_cost_taxamount.HeaderText = priceLevel.name + " Tax";
                this.col_cost_taxrate.HeaderText = priceLevel.name + " Tax %";
            }
            priceLevel = PriceLevels.CachedDict?.TryGetValueOrDefault(PriceLevels.UberEatsId);
            if (priceLevel != null) { this.UberEatsPrice.HeaderText = priceLevel.name; }
            priceLevel = PriceLevels.CachedDict?.TryGetValueOrDefault(PriceLevels.OrderInId);
            if (priceLevel != null) { this.OrderInPrice.HeaderText = priceLevel.name; }
            priceLevel = PriceLevels.CachedDict?.TryGetValueOrDefault(PriceLevels.MrDeliveryId);
            if (priceLevel != null) { this.MrDeliveryPrice.HeaderText = priceLevel.name; }
            priceLevel = PriceLevels.CachedDict?.TryGetValueOrDefault(PriceLevels.OnlineEatInId);
            if (priceLevel != null) { this.OnlineEatInPrice.HeaderText = priceLevel.name; }
            priceLevel = PriceLevels.CachedDict?.TryGetValueOrDefault(PriceLevels.OnlineTakeawayId);
            if (priceLevel != null) { this.OnlineTakeawayPrice.HeaderText = priceLevel.name; }
            priceLevel = PriceLevels.CachedDict?.TryGetValueOrDefault(PriceLevels.OnlineDeliveryId);
            if (priceLevel != null) { this.OnlineDeliveryPrice.HeaderText = priceLevel.name; }
            // The five custom price columns are matched by grid_idx 1 to 5, not by id. If several
            // levels share an index, the first one in the cached list wins.
            priceLevel = PriceLevels.CachedList?.FirstOrDefault(p => p.grid_idx == 1);
            if (priceLevel != null) { this.Custom1PriceBrutto.HeaderText = priceLevel.name; }
            priceLevel = PriceLevels.CachedList?.FirstOrDefault(p => p.grid_idx == 2);
            if (priceLevel != null) { this.Custom2PriceBrutto.HeaderText = priceLevel.name; }
            priceLevel = PriceLevels.CachedList?.FirstOrDefault(p => p.grid_idx == 3);
            if (priceLevel != null) { this.Custom3PriceBrutto.HeaderText = priceLevel.name; }
            priceLevel = PriceLevels.CachedList?.FirstOrDefault(p => p.grid_idx == 4);
            if (priceLevel != null) { this.Custom4PriceBrutto.HeaderText = priceLevel.name; }
            priceLevel = PriceLevels.CachedList?.FirstOrDefault(p => p.grid_idx == 5);
            if (priceLevel != null) { this.Custom5PriceBrutto.HeaderText = priceLevel.name; }

            return true;
        }

        /// <summary>
        /// A user-triggered reload forces a refetch, unlike Activate.
        /// </summary>
        public override bool Reload()
        {
            return TemplateBeginReloadEnd(true);
        }

        /// <summary>
        /// The setter replaces the static list, so the change reaches every instance, not just this
        /// one.
        /// </summary>
        public override ObservableRangeCollection<Articles> mainlist
        {
            get { return GlobalMainlist; }
            set { GlobalMainlist = value; }
        }

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // Reads the latest version marker from the database, then decides whether to refetch.
            var lastDbVid = Articles.RefreshLastRemoteVid(null);
            // Because && binds tighter than ||, the last clause is (PopupForm == null && version
            // differs). A plain version mismatch refetches only when the panel is not open as a
            // popup, while the other two conditions refetch in every case.
            if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId(lastDbVid) || PopupForm == null && GlobalMainlistVid.NotEq(lastDbVid))
            {
                // ResetRange replaces the contents in place rather than assigning a new
                // collection, so existing bindings to GlobalMainlist stay valid.
                mainlist.ResetRange(Articles.ListItems(null, "*"));
                GlobalMainlistVid.Update(lastDbVid);
            }
            // Runs on every reload, even when nothing was fetched, so the refresh button's colour
            // reflects how the local marker compares with the two remote markers.
            pNavigation.SetRefreshButtonBgColor(GlobalMainlistVid, Articles.LastRemoteVidNoStockQty, Articles.LastRemoteVidStockQtyOnly);
            return base.TemplateReloadMainlist(forceReload);
        }

        /// <summary>
        /// Puts the caret in the simple search box, but only while that box is usable. In advanced
        /// mode it is hidden, so focus is left as it is.
        /// </summary>
        public override void SetFocus()
        {
            try
            {
                if (this.tbSimpleSearch.Enabled && this.tbSimpleSearch.Visible)
                {
                    this.ActiveControl = this.tbSimpleSearch;
                    this.tbSimpleSearch.Focus();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        #endregion

        #region Events

        private void bActions_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Flips visibility on every change rather than copying the Checked value. The
                // panel and the checkbox only stay in step if nothing else changes the panel's
                // visibility.
                this.panelActions.Visible = !this.panelActions.Visible;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        #endregion

        #region Events Utility

        /// <summary>
        /// Opens the article form modally in NEW mode. The created article is returned only when
        /// the form reports success; cancel or an exception gives null.
        /// </summary>
        public override Articles PerformAdd()
        {
            try
            {
                ArticleForm frm = new ArticleForm(GlobalUserControl.FormMode.NEW, null, this, null);
                frm.ShowDialogFormMainAndDispose(this);
                return frm.IsSuccess ? frm.Article : null;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); return null; }
        }

        /// <summary>
        /// Same flow as PerformAdd, but the form starts from a copy of the given article.
        /// </summary>
        public override Articles PerformDuplicate(Articles ent)
        {
            try
            {
                ArticleForm frm = new ArticleForm(GlobalUserControl.FormMode.DUPLICATE, ent, this, null);
                frm.ShowDialogFormMainAndDispose(this);
                return frm.IsSuccess ? frm.Article : null;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); return null; }
        }

        /// <summary>
        /// EDIT mode also receives the grid's selected rows, so the form can work on the whole
        /// selection.
        /// </summary>
        public override Articles PerformEdit(Articles ent)
        {
            try
            {
                ArticleForm frm = new ArticleForm(GlobalUserControl.FormMode.EDIT, ent, this, this.dgvMain.SelectedRows);
                frm.ShowDialogFormMainAndDispose(this);
                return frm.IsSuccess ? frm.Article : null;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); return null; }
        }

        /// <summary>
        /// Handles clicks on the button columns that link an article to another entity. It returns
        /// true only when the article was changed. It returns false for a read-only cell, for a
        /// column not listed here, or when the popup is cancelled.
        /// </summary>
        protected override bool Dgv_ButtonCellClick(object sender, DataGridViewCellEventArgs e, Articles ent)
        {
            try
            {
                if (Dgv[e.ColumnIndex, e.RowIndex].ReadOnly) { return false; }

                if (e.ColumnIndex == col_GroupName.Index)
                {
                    // Group, recipe and department popups return the chosen entity itself, and
                    // null means cancelled.
                    Groups gr = EntityPopup<Groups>.Popup(null, new GroupsUC(), ent.group) as Groups;
                    if (gr == null) { return false; }
                    ent.group = gr;
                }
                else if (e.ColumnIndex == col_ModifTempName.Index)
                {
                    // Modifier-template and device-group popups return an RR result. The chosen
                    // entity is in its tag, and a result that is not OK means cancelled.
                    RR r = EntityPopup<ModifTemplates>.Popup(null, new ModifTemplatesUC(), ent.modiftemplate, false, false, true, false, true, false, true) as RR;
                    if (RRHelper.IsNotOk(r)) { return false; }
                    ent.modiftemplate = RRHelper.GetTag(r) as ModifTemplates;
                }
                else if (e.ColumnIndex == col_AllDevGroupsNames.Index)
                {
                    // Printer lists are switched off in the device-group picker each time it is
                    // opened from this panel.
                    DevGroupsUC dgUC = new DevGroupsUC();
                    dgUC.showPrinters = false;
                    // The tag here is cast to a list, because this column edits every device group
                    // of the article together.
                    RR r = EntityPopup<DevGroups>.Popup(null, dgUC, ent.AllDevGroups, false, false, true, true, true, false, true) as RR;
                    if (RRHelper.IsNotOk(r)) { return false; }
                    ent.AllDevGroups = RRHelper.GetTag(r) as IList<DevGroups>;
                }
                else if (e.ColumnIndex == col_DevGroup0Name.Index)
                {
                    DevGroupsUC dgUC = new DevGroupsUC();
                    dgUC.showPrinters = false;
                    RR r = EntityPopup<DevGroups>.Popup(null, dgUC, ent.DevGroup0, false, false, true, false, true, false, true) as RR;
                    if (RRHelper.IsNotOk(r)) { return false; }
                    ent.DevGroup0 = RRHelper.GetTag(r) as DevGroups;
                }
                else if (e.ColumnIndex == col_DevGroup1Name.Index)
                {
                    DevGroupsUC dgUC = new DevGroupsUC();
                    dgUC.showPrinters = false;
                    RR r = EntityPopup<DevGroups>.Popup(null, dgUC, ent.DevGroup1, false, false, true, false, true, false, true) as RR;
                    if (RRHelper.IsNotOk(r)) { return false; }
                    ent.DevGroup1 = RRHelper.GetTag(r) as DevGroups;
                }
                else if (e.ColumnIndex == col_DevGroup2Name.Index)
                {
                    DevGroupsUC dgUC = new DevGroupsUC();
                    dgUC.showPrinters = false;
                    RR r = EntityPopup<DevGroups>.Popup(null, dgUC, ent.DevGroup2, false, false, true, false, true, false, true) as RR;
                    if (RRHelper.IsNotOk(r)) { return false; }
                    ent.DevGroup2 = RRHelper.GetTag(r) as DevGroups;
                }
                else if (e.ColumnIndex == col_DevGroup3Name.Index)
                {
                    DevGroupsUC dgUC = new DevGroupsUC();
                    dgUC.showPrinters = false;
                    RR r = EntityPopup<DevGroups>.Popup(null, dgUC, ent.DevGroup3, false, false, true, false, true, false, true) as RR;
                    if (RRHelper.IsNotOk(r)) { return false; }
                    ent.DevGroup3 = RRHelper.GetTag(r) as DevGroups;
                }
                else if (e.ColumnIndex == col_DevGroup4Name.Index)
                {
                    DevGroupsUC dgUC = new DevGroupsUC();
                    dgUC.showPrinters = false;
                    RR r = EntityPopup<DevGroups>.Popup(null, dgUC, ent.DevGroup4, false, false, true, false, true, false, true) as RR;
                    if (RRHelper.IsNotOk(r)) { return false; }
                    ent.DevGroup4 = RRHelper.GetTag(r) as DevGroups;
                }
                else if (e.ColumnIndex == col_RecipeName.Index)
                {
                    Recipes rec = EntityPopup<Recipes>.Popup(null, new RecipesUC(), ent.recipe) as Recipes;
                    if (rec == null) { return false; }
                    ent.recipe = rec;
                }
                else if (e.ColumnIndex == col_DepartmentName.Index)
                {
                    Departments dep = EntityPopup<Departments>.Popup(null, new DepartmentsUC(), ent.department) as Departments;
                    if (dep == null) { return false; }
                    ent.department = dep;
                }
                else { return false; }
                return true;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); return false; }
        }

        /// <summary>
        /// Saves the row to the database as soon as a cell edit ends. There is no separate save
        /// step for inline edits.
        /// </summary>
        protected override void Dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Negative indexes come from header cells, which have no bound article.
                if (Dgv == null || Bs == null || mainlist == null || e.RowIndex < 0 || e.ColumnIndex < 0) { return; }
                Articles ent = BlvHelper.GetByIndex<Articles>(Bs, e.RowIndex);
                if (ent == null) { return; }
                // With incremental PLUs switched on, an article without a PLU gets the next free
                // one. For example, a highest existing PLU of 120 gives 121. A result of -1 or
                // less from GetMaxPlu leaves the PLU empty.
                if (!ent.plu.HasValue && AppSetts.ArticlePluIncremental)
                {
                    int newPlu = Articles.GetMaxPlu(null);
                    if (newPlu > -1) { ent.plu = newPlu + 1; }
                }
                // The last argument is true only when the stock quantity column was edited, so
                // only that edit is saved with that flag.
                DbRR dbRR = ent.Update(null, false, e.ColumnIndex == this.col_QtySum.Index);
                if (DbRRHelper.IsNotOk(dbRR))
                {
                    // If the article was deleted in the database, it is also dropped from the
                    // shared list, so the grid stops showing it.
                    if (DbRRHelper.GetResult(dbRR) == DbRR.DbResult.ERROR_NOT_FOUND)
                    {
                        TraceHelper.Ex("'" + ent.name + "' does not exist in database\n\n" + dbRR.ToString(), typeof(ArticleForm));
                        this.RemoveByIdInMainlist(ent);
                    }
                    else
                    {
                        TraceHelper.Ex("Error: cannot update '" + ent.name + "'\n\n" + dbRR.ToString(), typeof(ArticleForm));
                    }
                }
                else
                {
                    // These follow-up calls run only after a successful save.
                    this.AfterEdit();
                    this.AfterAddEditDelete();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Applies one set of changes to every selected row, then saves each article separately. A
        /// false flag or a null tax or scale value leaves that field unchanged. All arguments are
        /// positional, so any new parameter must be added to every call in this class in the same
        /// position.
        /// </summary>
        private void ModifyArticles(
            bool? isscale,
            bool setDevGroups, List<DevGroups> devGroups,
            bool setDevGroup0, DevGroups devGroup0,
            bool setDevGroup1, DevGroups devGroup1,
            bool setDevGroup2, DevGroups devGroup2,
            bool setDevGroup3, DevGroups devGroup3,
            bool setDevGroup4, DevGroups devGroup4,
            bool setModifTemplate, ModifTemplates modifTemp,
            bool setDepartment, Departments department,
            bool setGroup, Groups group,
            Taxes retail_tax, Taxes takeaway_tax)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                int failed = 0;
                for (int i = 0; i < this.dgvMain.SelectedRows.Count; i++)
                {
                    DataGridViewRow row = this.dgvMain.SelectedRows[i];
                    // Row.Index is mapped through the binding source, so the right article is
                    // found even while the list is filtered or sorted.
                    Articles ent = BlvHelper.GetByIndex<Articles>(this.bsMain, row.Index);
                    if (ent == null) { continue; }
                    // Shows progress such as "Updating 3/10..." while the rows are saved one by
                    // one.
                    GUIs.Manager.GuiVars.SetActiveStatus("Updating " + (i + 1) + "/" + this.dgvMain.SelectedRows.Count + "...");
                    if (isscale != null) { ent.isscale = (bool)isscale; }
                    // Replacing the whole list clears the existing links first. It then links at
                    // most the first five groups, with positions 0 to 4. For example, seven chosen
                    // groups keep only the first five, and a null or empty list removes every
                    // link.
                    if (setDevGroups)
                    {
                        ent.article2devgroups.Clear();
                        if (devGroups.IsNotNOE())
                        {
                            for (int j = Math.Min(5, devGroups.Count), idx = 0; idx < j; idx++)
                            {
                                ent.article2devgroups.Add(new Article2DevGroups(devGroups[idx], ent, idx));
                            }
                        }
                    }
                    else
                    {
                        if (setDevGroup0) { ent.DevGroup0 = devGroup0; }
                        if (setDevGroup1) { ent.DevGroup1 = devGroup1; }
                        if (setDevGroup2) { ent.DevGroup2 = devGroup2; }
                        if (setDevGroup3) { ent.DevGroup3 = devGroup3; }
                        if (setDevGroup4) { ent.DevGroup4 = devGroup4; }
                    }
                    if (setModifTemplate) { ent.modiftemplate = modifTemp; }
                    if (setDepartment) { ent.department = department; }
                    if (setGroup) { ent.group = group; }
                    // Setting a tax also recalculates the gross and net prices of that price level
                    // for the new rate.
                    if (retail_tax != null) { ent.SetPriceTaxAndCalcBruttoNetto(PriceLevels.EatInId, retail_tax); }
                    if (takeaway_tax != null) { ent.SetPriceTaxAndCalcBruttoNetto(PriceLevels.TakeawayId, takeaway_tax); }
                    // One failed save is counted and the loop carries on, so the other articles
                    // are still saved.
                    if (DbRRHelper.IsNotOk(ent.Update(null, false, false))) { failed++; }
                }
                // The success count is the selection size minus the failures. For example, 10
                // selected with 2 failures reports 8 changed and 2 not saved, with a warning icon.
                MessageBox.Show((this.dgvMain.SelectedRows.Count - failed) + " items have been changed" + (failed > 0 ? ", " + failed + " items could not be saved" : ""), failed > 0 ? "Warning" : "Success", MessageBoxButtons.OK, failed > 0 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
                GuiVars.SetActiveStatus("");
                // Clears the status line and rebinds, so the grid shows the saved values.
                RefreshBindlist();
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Shared by the two tax menu items. True targets the eat-in price level, and false targets
        /// takeaway. If the tax picker is cancelled, nothing changes.
        /// </summary>
        private void SetTax(bool retail_tax)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                Taxes tax = EntityPopup<Taxes>.Popup(null, new TaxesUC()) as Taxes;
                if (tax != null)
                {
                    if (retail_tax)
                    {
                        ModifyArticles(
                            null,
                            false, null, false, null, false, null, false, null, false, null,false, null, false, null, false, null, false, null,
                            tax, null);
                    }
                    else
                    {
                        ModifyArticles(
                            null,
                            false, null, false, null, false, null, false, null, false, null, false, null, false, null, false, null, false, null,
                            null, tax);
                    }
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Row height follows the image column: 66 pixels while it is shown, so thumbnails fit,
        /// otherwise the height captured in the constructor.
        /// </summary>
        protected override List<DgvColumnsForm.DbDgvColumn> ShowHideDgvColumns()
        {
            try
            {
                List<DgvColumnsForm.DbDgvColumn> list = base.ShowHideDgvColumns();
                if (list == null) { return null; }
                DgvColumnsForm.DbDgvColumn col_image = list.FirstOrDefault(c => c.columnname == col_ImageBitmap.Name);
                // The image column is found by its column name. If it is missing from the list, it
                // counts as hidden.
                bool showImageColumn = col_image != null && col_image.visible;
                this.dgvMain.RowTemplate.Height = showImageColumn ? 66 : RowsHeightWithoutImage;
                return list;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); return null; }
        }

        /// <summary>
        /// The picker is preloaded with the device groups of the first selected row only. The
        /// chosen list is then applied to every selected row.
        /// </summary>
        private void itemSelectDevGroups_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                Articles ent = BlvHelper.GetByIndex<Articles>(this.bsMain, this.dgvMain.SelectedRows[0].Index);
                if (ent == null) { return; }
                DevGroupsUC dgUC = new DevGroupsUC();
                dgUC.showPrinters = false;
                RR r = EntityPopup<DevGroups>.Popup(null, dgUC, ent.AllDevGroups, false, false, true, true, true) as RR;
                if (RRHelper.IsNotOk(r)) { return; }
                ModifyArticles(null,
                    true, RRHelper.GetTag(r) as List<DevGroups>,
                    false, null, false, null, false, null, false, null, false, null, false, null, false, null, false, null, null, null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Sets slot 0 on all selected rows. The picker starts empty, so a previous selection is
        /// not shown.
        /// </summary>
        private void itemSetDevGroup0_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                DevGroupsUC dgUC = new DevGroupsUC();
                dgUC.showPrinters = false;
                RR r = EntityPopup<DevGroups>.Popup(null, dgUC, null, false, false, true, false, true, false, true) as RR;
                if (RRHelper.IsNotOk(r)) { return; }
                ModifyArticles(null,
                    false, null,
                    true, RRHelper.GetTag(r) as DevGroups, false, null, false, null, false, null, false, null, false, null, false, null, false, null, null, null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Sets slot 1. The chosen value fills the second pair of the slot arguments.
        /// </summary>
        private void itemSetDevGroup1_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                DevGroupsUC dgUC = new DevGroupsUC();
                dgUC.showPrinters = false;
                RR r = EntityPopup<DevGroups>.Popup(null, dgUC, null, false, false, true, false, true, false, true) as RR;
                if (RRHelper.IsNotOk(r)) { return; }
                ModifyArticles(null,
                    false, null,
                    false, null, true, RRHelper.GetTag(r) as DevGroups, false, null, false, null, false, null, false, null, false, null, false, null, null, null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Sets slot 2. The true flag sits in the fourth slot pair.
        /// </summary>
        private void itemSetDevGroup2_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                DevGroupsUC dgUC = new DevGroupsUC();
                dgUC.showPrinters = false;
                RR r = EntityPopup<DevGroups>.Popup(null, dgUC, null, false, false, true, false, true, false, true) as RR;
                if (RRHelper.IsNotOk(r)) { return; }
                ModifyArticles(null,
                    false, null, false, null, false, null,
                    true, RRHelper.GetTag(r) as DevGroups, false, null, false, null, false, null, false, null, false, null, null, null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Sets slot 3 in the same way.
        /// </summary>
        private void itemSetDevGroup3_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                DevGroupsUC dgUC = new DevGroupsUC();
                dgUC.showPrinters = false;
                RR r = EntityPopup<DevGroups>.Popup(null, dgUC, null, false, false, true, false, true, false, true) as RR;
                if (RRHelper.IsNotOk(r)) { return; }
                ModifyArticles(null,
                    false, null, false, null, false, null, false, null,
                    true, RRHelper.GetTag(r) as DevGroups, false, null, false, null, false, null, false, null, null, null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Sets slot 4, the last single slot.
        /// </summary>
        private void itemSetDevGroup4_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                DevGroupsUC dgUC = new DevGroupsUC();
                dgUC.showPrinters = false;
                RR r = EntityPopup<DevGroups>.Popup(null, dgUC, null, false, false, true, false, true, false, true) as RR;
                if (RRHelper.IsNotOk(r)) { return; }
                ModifyArticles(null,
                    false, null, false, null, false, null, false, null, false, null,
                    true, RRHelper.GetTag(r) as DevGroups, false, null, false, null, false, null, null, null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Puts one modifier template on every selected row. The template comes from the RR tag.
        /// </summary>
        private void itemSetModifTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                RR r = EntityPopup<ModifTemplates>.Popup(null, new ModifTemplatesUC(), null, false, false, true, false, true, false, true) as RR;
                if (RRHelper.IsNotOk(r)) { return; }
                ModifyArticles(null,
                    false, null, false, null, false, null, false, null, false, null, false, null,
                    true, RRHelper.GetTag(r) as ModifTemplates, false, null, false, null, null, null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Department popups return the entity itself, so null means cancelled.
        /// </summary>
        private void itemSetDepartment_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                Departments department = EntityPopup<Departments>.Popup(null, new DepartmentsUC()) as Departments;
                if (department == null) { return; }
                ModifyArticles(null,
                    false, null, false, null, false, null, false, null, false, null, false, null,
                    false, null, true, department, false, null, null, null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Same pattern as department, but it fills the group arguments.
        /// </summary>
        private void itemSetGroup_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                Groups group = EntityPopup<Groups>.Popup(null, new GroupsUC()) as Groups;
                if (group == null) { return; }
                ModifyArticles(null,
                    false, null, false, null, false, null, false, null, false, null, false, null,
                    false, null, false, null, true, group, null, null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        private void itemSetRetailTax_Click(object sender, EventArgs e)
        {
            SetTax(true);
        }

        private void itemSetTakeawayTax_Click(object sender, EventArgs e)
        {
            SetTax(false);
        }

        private void itemSendToMenuCat_Click(object sender, EventArgs e)
        {
            ItemsSendToMenuCat(false);
        }

        private void itemfreeSendToMenuCat_Click(object sender, EventArgs e)
        {
            ItemsSendToMenuCat(true);
        }

        /// <summary>
        /// Sends the selected articles to a menu category that the user picks. The free-modifier
        /// flag is passed on to SendArticles.
        /// </summary>
        private void ItemsSendToMenuCat(bool isFreeModifier)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                // The menu cache is reloaded first, so newly created menus can be chosen. Only
                // menus of the ItemsMiddle type are offered; if there are none, the method returns
                // without a message.
                Menus.ReloadCache(null, Menus.PreCachedListVid, true);
                var menus = Menus.ListCachedByCtrlModeMenuType(null, Menus.MenuType.ItemsMiddle);
                if (menus.IsNOE()) { return; }
                // The category picker is limited to categories of those menus through
                // searchMenuIds.
                MenuCategories category = EntityPopup<MenuCategories>.Popup(null, new MenuCatsUC() { searchMenuIds = menus.Select(m => m.id).ToList() }, null, false, false) as MenuCategories;
                if (category == null) { return; }

                List<Articles> list = new List<Articles>();
                for (int i = 0; i < this.dgvMain.SelectedRows.Count; i++)
                {
                    DataGridViewRow row = this.dgvMain.SelectedRows[i];
                    Articles ent = BlvHelper.GetByIndex<Articles>(this.bsMain, row.Index);
                    if (ent != null) { list.Add(ent); }
                }
                // The message shows the count returned by SendArticles, which may be lower than
                // the number of selected rows.
                int count = category.SendArticles(null, list, isFreeModifier);
                MessageBox.Show("" + count + " items have been sent to '" + category.name + "' menu category", "OK", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Same flow as ItemsSendToMenuCat, but for modifier categories, with no menu-type filter
        /// and no free flag.
        /// </summary>
        private void itemSendToModifCat_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                ModifCategories category = EntityPopup<ModifCategories>.Popup(null, new ModifCatsUC(), null, false, false) as ModifCategories;
                if (category == null) { return; }

                IList<Articles> list = new List<Articles>();
                for (int i = 0; i < this.dgvMain.SelectedRows.Count; i++)
                {
                    DataGridViewRow row = this.dgvMain.SelectedRows[i];
                    Articles ent = BlvHelper.GetByIndex<Articles>(this.bsMain, row.Index);
                    if (ent != null) { list.Add(ent); }
                }
                int count = category.SendArticles(null, list);
                MessageBox.Show("" + count + " items have been sent to '" + category.name + "' modifier category", "OK", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// The nullable scale argument is the only change here. True switches the scale flag on for
        /// every selected row.
        /// </summary>
        private void itemScaleEnable_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                ModifyArticles(true,
                    false, null, false, null, false, null, false, null, false, null, false, null, false, null,
                    false, null, false, null, null, null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// False switches the scale flag off. Null would leave it unchanged.
        /// </summary>
        private void itemScaleDisable_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.dgvMain.SelectedRows.Count <= 0) { return; }
                ModifyArticles(false,
                    false, null, false, null, false, null, false, null, false, null, false, null, false, null,
                    false, null, false, null, null, null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        #endregion

        #region Form Search

        /// <summary>
        /// Runs on every keystroke in each search box, on every tri-state change, on Enter, on the
        /// search button and from the clear and reset handlers. It rebuilds the criteria and
        /// refilters each time.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                GetSearchOptions();
                this.ApplySearchFilter();
                // Quick scan starts only when it is switched on, a barcode was entered and nothing
                // matched. Because advBarcode is filled only in advanced mode, simple-mode
                // searches never open it.
                if (bQuickScan.Checked && bsMain.Count == 0 && searchOpt.advBarcode != null)
                {
                    var arts = Articles.ListMasters(null, "@");
                    if (arts != null && arts.Count > 0)
                    {
                        // The barcode is formatted with "0", so it reaches the form as plain
                        // digits with no decimals or group separators.
                        QuickScanForm form = new QuickScanForm(searchOpt.advBarcode.Value.ToString("0"), null, arts, true);
                        form.ShowDialogFormMainAndDispose(this);
                        if (form.IsSaveSuccess)
                        {
                            // A newly saved article is added to the shared list and selected, so
                            // it shows without a reload.
                            mainlist.Add(form.ResultArticle);
                            SelectBsById(form.ResultArticle.id);
                        }
                    }
                }
                SetFocus();
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Sets every simple and advanced control back to empty or indeterminate. Each change can
        /// fire its own search, and the final explicit search makes sure the filter runs even if no
        /// control actually changed.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                this.tbSimpleSearch.Text = String.Empty;
                this.tbAdvName.Text = String.Empty;
                this.tbAdvBarcode.Text = String.Empty;
                this.tbAdvPLU.Text = String.Empty;
                this.tbAdvPriceFrom.Decimal = null;
                this.tbAdvPriceTo.Decimal = null;
                this.tbAdvQtyFrom.Decimal = null;
                this.tbAdvQtyTo.Decimal = null;
                this.bAdvOpenprice.CheckState = CheckState.Indeterminate;
                this.bAdvTakeAway.CheckState = CheckState.Indeterminate;
                this.bAdvMasterArticle.CheckState = CheckState.Indeterminate;
                this.bAdvStock.CheckState = CheckState.Indeterminate;
                this.bAdvScale.CheckState = CheckState.Indeterminate;
                btnAdvGroupClear_Click(null, null);
                btnAdvTaxClear_Click(null, null);
                btnAdvModiferTempClear_Click(null, null);
                btnAdvPrinterGroupClear_Click(null, null);
                this.btnSearch_Click(sender, e);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        private void cbAdvGroup_Click(object sender, EventArgs e)
        {
            try
            {
                // The popup starts on the current group. If it returns null, the old tag is kept,
                // so cancelling keeps the filter and only the clear button removes it.
                Groups g = EntityPopup<Groups>.Popup(null, new GroupsUC(), cbAdvGroup.Tag) as Groups ?? cbAdvGroup.Tag as Groups;
                this.cbAdvGroup.Text = g == null ? null : g.name;
                cbAdvGroup.Tag = g;
                this.btnSearch_Click(sender, e);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Opening the drop-down does the same as clicking the button.
        /// </summary>
        private void cbAdvGroup_DropDown(Object sender, ContextPositionMenuArgs e)
        {
            cbAdvGroup_Click(sender, e);
        }

        /// <summary>
        /// Clearing both the text and the tag matters, because GetSearchOptions reads the group
        /// from the tag, not from the text.
        /// </summary>
        private void btnAdvGroupClear_Click(object sender, EventArgs e)
        {
            try
            {
                this.cbAdvGroup.Text = null;
                cbAdvGroup.Tag = null;
                this.btnSearch_Click(sender, e);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Tax filter picker. Cancelling keeps the previous tax, and the filter uses only the tax's
        /// rate.
        /// </summary>
        private void cbAdvTax_Click(object sender, EventArgs e) { try { Taxes g = EntityPopup<Taxes>.Popup(null, new TaxesUC(), cbAdvTax.Tag) as Taxes ?? cbAdvTax.Tag as Taxes; cbAdvTax.Text = g == null ? null : g.name; cbAdvTax.Tag = g; this.btnSearch_Click(sender, e); } catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); } }
        private void cbAdvTax_DropDown(Object sender, ContextPositionMenuArgs e) { cbAdvTax_Click(sender, e); }
        /// <summary>
        /// Removes the tax filter and searches again.
        /// </summary>
        private void btnAdvTaxClear_Click(object sender, EventArgs e) { try { this.cbAdvTax.Text = null; cbAdvTax.Tag = null; this.btnSearch_Click(sender, e); } catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); } }

        /// <summary>
        /// Modifier-template filter picker. It has the same keep-on-cancel behaviour as the group
        /// picker.
        /// </summary>
        private void cbAdvModiferTemp_Click(object sender, EventArgs e) { try { ModifTemplates g = EntityPopup<ModifTemplates>.Popup(null, new ModifTemplatesUC(), cbAdvModiferTemp.Tag) as ModifTemplates ?? cbAdvModiferTemp.Tag as ModifTemplates; cbAdvModiferTemp.Text = g == null ? null : g.name; cbAdvModiferTemp.Tag = g; this.btnSearch_Click(sender, e); } catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); } }
        private void cbAdvModiferTemp_DropDown(Object sender, ContextPositionMenuArgs e) { cbAdvModiferTemp_Click(sender, e); }
        /// <summary>
        /// Removes the modifier-template filter and searches again.
        /// </summary>
        private void btnAdvModiferTempClear_Click(object sender, EventArgs e) { try { this.cbAdvModiferTemp.Text = null; cbAdvModiferTemp.Tag = null; this.btnSearch_Click(sender, e); } catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); } }

        /// <summary>
        /// Device-group filter picker, shown without printers. Cancelling keeps the previous
        /// choice.
        /// </summary>
        private void cbAdvPrinterGroup_Click(object sender, EventArgs e)
        {
            try
            {
                DevGroupsUC dgUC = new DevGroupsUC();
                dgUC.showPrinters = false;
                DevGroups g = EntityPopup<DevGroups>.Popup(null, dgUC, cbAdvPrinterGroup.Tag, false, false) as DevGroups ?? cbAdvPrinterGroup.Tag as DevGroups;
                this.cbAdvPrinterGroup.Text = g == null ? null : g.name;
                cbAdvPrinterGroup.Tag = g;
                this.btnSearch_Click(sender, e);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        private void cbAdvPrinterGroup_DropDown(Object sender, ContextPositionMenuArgs e)
        {
            cbAdvPrinterGroup_Click(sender, e);
        }

        /// <summary>
        /// Removes the device-group filter. Reset calls this directly with null arguments.
        /// </summary>
        private void btnAdvPrinterGroupClear_Click(object sender, EventArgs e)
        {
            try
            {
                this.cbAdvPrinterGroup.Text = null;
                cbAdvPrinterGroup.Tag = null;
                this.btnSearch_Click(sender, e);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        /// <summary>
        /// Swaps the simple box for the advanced panel and refilters straight away. Quick scan is
        /// not started here.
        /// </summary>
        private void bAdvancedSearch_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.lSimpleSearch.Visible = !this.bAdvancedSearch.Checked;
                this.tbSimpleSearch.Visible = !this.bAdvancedSearch.Checked;
                this.pAdvancedSearch.Visible = this.bAdvancedSearch.Checked;
                GetSearchOptions();
                ApplySearchFilter();
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        private void enterSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Enter ('\r') runs the search. Other keys pass through, and TextChanged has
                // already refiltered.
                if (e.KeyChar == '\r') { this.btnSearch_Click(sender, null); }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }
        
        /// <summary>
        /// Empty criteria remove the filter entirely, rather than applying one that matches every
        /// row.
        /// </summary>
        private void ApplySearchFilter()
        {
            try
            {
                if (searchOpt == null) { return; }
                // The lambda reads the searchOpt field each time it runs, not a copy. A later
                // GetSearchOptions therefore changes what this filter checks if the filter is
                // evaluated again.
                if (!searchOpt.IsEmpty()) { ApplyFilter(a => searchOpt.DoFilter(a)); }
                else { RemoveFilter(); }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        private void GetSearchOptions()
        {
            try
            {
                // A fresh object on each call means values from the other mode, or from an earlier
                // search, never carry over.
                searchOpt = new Articles.SearchOptions();
                searchOpt.searchAdvanced = this.bAdvancedSearch.Checked;
                if (!searchOpt.searchAdvanced) { searchOpt.simpleInput = this.tbSimpleSearch.Text; }
                else
                {
                    searchOpt.advName = this.tbAdvName.Text;
                    // The barcode box takes no decimal separator, so the cast to long keeps the
                    // whole digit string as a number.
                    searchOpt.advBarcode = (long?)this.tbAdvBarcode.Decimal;
                    searchOpt.advPLU = this.tbAdvPLU.Integer;
                    searchOpt.advPriceFrom = this.tbAdvPriceFrom.Decimal;
                    searchOpt.advPriceTo = this.tbAdvPriceTo.Decimal;
                    searchOpt.advQtyFrom = this.tbAdvQtyFrom.Decimal;
                    searchOpt.advQtyTo = this.tbAdvQtyTo.Decimal;
                    Taxes tax = this.cbAdvTax.Tag as Taxes;
                    // Only the tax rate goes into the criteria. No tax selected gives null, which
                    // leaves the rate unfiltered.
                    searchOpt.advTaxRate = tax == null ? null : tax.rate as decimal?;
                    searchOpt.advGroup = this.cbAdvGroup.Tag as Groups;
                    searchOpt.advModifTemp = this.cbAdvModiferTemp.Tag as ModifTemplates;
                    searchOpt.advDevGroup = this.cbAdvPrinterGroup.Tag as DevGroups;
                    // Each tri-state box becomes a nullable bool through CheckState2BoolN. Reset
                    // puts all of them back to Indeterminate.
                    searchOpt.advOpenPrice = this.bAdvOpenprice.CheckState.CheckState2BoolN();
                    searchOpt.advTakeAway = this.bAdvTakeAway.CheckState.CheckState2BoolN();
                    searchOpt.advMaster = this.bAdvMasterArticle.CheckState.CheckState2BoolN();
                    searchOpt.advStock = this.bAdvStock.CheckState.CheckState2BoolN();
                    searchOpt.advScale = this.bAdvScale.CheckState.CheckState2BoolN();
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(ArticlesUC)); }
        }

        #endregion
    }
}
