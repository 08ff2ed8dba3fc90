/*
 * Shows kitchen-note articles in a grid. Users can add or edit them through a modal
 * KitchenNoteForm, narrow the rows with a one-field text search, and assign device groups either
 * per cell or in bulk from the context menu. The article list and its revision marker are static,
 * so every instance of this control shares one list. That list is refetched from the database only
 * when a reload is forced or the remote revision no longer matches the cached one. Bulk menu
 * actions go through ModifyKitchenNotes, which changes each selected article, saves it with
 * Update, reports success and failure counts, then refreshes the bindings. The overridden
 * properties hand this control's own grid, binding source, buttons and menu items to the base
 * class.
 */
using GUIs;
using GUIs.Common.Admin;
using GUIs.Raw;
using Krypton.Toolkit;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels.RestaurantMgmtUC.VS;
using ePOS.GUI.AdminPanels.SettingsMgmtUC;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    /// <summary>
    /// List screen for kitchen notes built on VSKitchenNotesUC. The list data lives in static
    /// fields, so all instances read and change the same collection.
    /// </summary>
    internal class KitchenNotesUC : VS.VSKitchenNotesUC
	{
        /// <summary>
        /// Container that owns the non-visual components created in InitializeComponent (binding
        /// source, context menu); Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private KryptonPanel kryptonPanel1;
        private KryptonButton btnNew;
        private KryptonButton btnEdit;
        private KryptonButton btnDelete;
        /// <summary>
        /// Binding source that feeds both the grid and the up/down navigation bar;
        /// ModifyKitchenNotes resolves a grid row index to its Articles through it.
        /// </summary>
        internal BindingSource bsMain;
        /// <summary>
        /// Main grid; it uses full-row selection, so SelectedRows is what every context-menu action
        /// works on.
        /// </summary>
        internal FastKryptonDataGridView dgvMain;
        private UpDownNavigation pNavigation;
        internal KryptonPanel panelButtons;
        private KryptonGroupBox gbSearch;
        private KryptonPanel pSimpleSearch;
        private KryptonButton btnReset;
        private KryptonButton btnSearch;
        private PictureBox pictureBox3;
        /// <summary>
        /// Search box whose TextChanged and KeyPress events both run the search, so the filter
        /// follows typing as well as the Enter key.
        /// </summary>
        private GUIs.Keyboard.TextBoxKB tbSimpleSearch;
        private Label lSimpleSearch;
        private KryptonButton btnDown;
        private KryptonButton btnUp;
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem itemSelectDevGroups;
        private ToolStripMenuItem itemSetDevGroup0;
        private ToolStripMenuItem itemSetDevGroup1;
        private ToolStripMenuItem itemSetDevGroup2;
        private ToolStripMenuItem itemSetDevGroup3;
        private ToolStripMenuItem itemSetDevGroup4;
        private ToolStripMenuItem itemSelectAll;
        private ToolStripMenuItem itemUnselectAll;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem itemExport;
        private ToolStripMenuItem itemConfigColumns;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private DataGridViewCheckBoxColumn isopenname;
        /// <summary>
        /// The five button columns each show one device-group slot; Dgv_ButtonCellClick tells them
        /// apart by comparing the clicked column index with each column's Index.
        /// </summary>
        private KryptonDataGridViewButtonColumn col_DevGroup0Name;
        private KryptonDataGridViewButtonColumn col_DevGroup1Name;
        private KryptonDataGridViewButtonColumn col_DevGroup2Name;
        private KryptonDataGridViewButtonColumn col_DevGroup3Name;
        private KryptonDataGridViewButtonColumn col_DevGroup4Name;
        private DataGridViewCheckBoxColumn isactive;
        private DataGridViewTextBoxColumn id;

        /// <summary>
        /// Search option for filtering mainlist in list (search only)
        /// </summary>
        private Articles.SearchOptions searchOpt = new Articles.SearchOptions();

        /// <summary>
		/// Constructor
		/// </summary>
		public KitchenNotesUC ()
		{
			// Must run before anything else, because every property override below returns a field
			// that InitializeComponent creates.
			InitializeComponent ();
			// Caption for this screen, then fill the host container.
			this.Text = "Kitchen Notes";
            this.Dock = DockStyle.Fill;
		}

        #region Class Properties

        /// <summary>
        /// Each override returns a designer-created field, so the base class works against this
        /// screen's own grid, binding source, button panel, navigation bar and context menu.
        /// </summary>
        public override FastKryptonDataGridView Dgv { get { return dgvMain; } }
        public override BindingSource Bs { get { return bsMain; } }
        public override Panel CrudButtons { get { return panelButtons; } }
        public override UpDownNavigation NavigationUpDown { get { return pNavigation; } }
        public override ContextMenuStrip CmsMenu { get { return cmsMain; } }
        public override ToolStripMenuItem CmsMenuItem_SelectAll { get { return itemSelectAll; } }
        public override ToolStripMenuItem CmsMenuItem_SelectNone { get { return itemUnselectAll; } }
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return itemConfigColumns; } }
        public override ToolStripMenuItem CmsMenuItem_Export { get { return itemExport; } }

        /// <summary>
        /// CRUD and move buttons passed to the base class as plain Controls.
        /// </summary>
        public override Control DeleteButton { get { return btnDelete; } }
        public override Control AddButton { get { return btnNew; } }
        public override Control EditButton { get { return btnEdit; } }
        public override Control MoveUpButton { get { return btnUp; } }
        public override Control MoveDownButton { get { return btnDown; } }

        /// <summary>
        /// Suffixes that keep this screen's saved column layout and export settings apart from
        /// other lists built on the same base.
        /// </summary>
        protected override string ColumnsConfigSuffix { get { return "KitchenNotes"; } }
        protected override string ExportConfigSuffix { get { return "KitchenNotes"; } }

        /// <summary>
        /// Application-setting name reported as this screen's security profile.
        /// </summary>
        public override string SecProfileAppSettsName { get { return "secpro_bo_items"; } }
        #endregion

        #region UC Overrides
        /// <summary>
        /// Normally this method doesn't do anything particular. It is called when this UC has been activated.
        /// </summary>
        /// <returns></returns>
        public override bool Activate ()
		{
            // Activation passes false, unlike Reload which passes true; with false the static list
            // is kept unless the remote revision check in TemplateReloadMainlist says otherwise.
            return TemplateBeginReloadEnd(false);
		}
		/// <summary>
		/// Called when we want to force a refresh of the UC
		/// </summary>
		/// <returns></returns>
		public override bool Reload ()
		{
            // Same template call as Activate, but with true.
            return TemplateBeginReloadEnd(true);
		}
        #endregion

        #region UC Template Overrides
        /// <summary>
        /// list of the current crud class of this UC
        /// </summary>
        public override ObservableRangeCollection<Articles> mainlist
        {
            // mainlist is only an alias for the static GlobalMainlist, so reading it or assigning
            // it affects every instance of this control.
            get { return GlobalMainlist; }
            set { GlobalMainlist = value; } // dangerous
        }

        /// <summary>
        /// Shared list of kitchen-note articles. It lives as long as the process, so switching back
        /// to the screen can reuse it without a database round trip.
        /// </summary>
        private static ObservableRangeCollection<Articles> GlobalMainlist = new ObservableRangeCollection<Articles>();

        /// <summary>
        /// Revision marker of the last load, shared the same way as GlobalMainlist. It starts at a
        /// fixed initial pair and is compared against the remote revision before each possible
        /// reload.
        /// </summary>
        private static CacheVid GlobalMainlistVid = new CacheVid(-65535L, default(Guid)); // This is used to track revisions of the remote database to know if we need to reload or not the list

        /// <summary>
        /// Refresh the mainlist of this UC so that it synchronizes with what is in the remote database (if needed).
        /// </summary>
        /// <param name="forceReload"></param>
        /// <returns></returns>
        protected override bool TemplateReloadMainlist (bool forceReload)
		{
            // Read the current remote revision first; it drives the reload decision and is stored
            // afterwards as the new cached revision.
            CacheVid remvid = Articles.RefreshLastRemoteVid (null);
            // Refetch when forced, when the cached marker is still initial or belongs to a
            // different database id, or when it differs from the remote one. Example: cached and
            // remote match and forceReload is false, so the existing list and its objects are
            // kept.
            if (forceReload || GlobalMainlistVid.IsInitVidOrNotEqDbId (remvid) || GlobalMainlistVid.NotEq (remvid))
            {
                // ResetRange refills the same collection object instead of assigning a new one.
                // The article2devgroups relation is requested too; it is the collection that
                // ModifyKitchenNotes clears and refills.
                mainlist.ResetRange( Articles.ListKitchenNotes(null, false, new string[] { "article2devgroups" }));
                // Stored only after the list was loaded; if ListKitchenNotes throws, the old
                // marker stays and the next call tries again.
                GlobalMainlistVid.Update(remvid);
            }
			// The base reload step runs on every call, whether or not the list was refetched.
			return base.TemplateReloadMainlist (forceReload);
		}

        /// <summary>
        /// Set focus on the current object (called when the form is activated)
        /// </summary>
        public override void SetFocus ()
		{
			try
            {
                // Only a search box that is enabled and visible can take focus; any exception is
                // logged rather than passed to the caller.
                if (tbSimpleSearch.Enabled && tbSimpleSearch.Visible)
                {
                    ActiveControl = tbSimpleSearch;
                    tbSimpleSearch.Focus ();
                }
			}
			catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KitchenNotesUC));
			}
		}
        #endregion

        #region Perform Add or Edit (mandatory overrides)
        /// <summary>
        /// Called when user wants to add one instance
        /// </summary>
        public override Articles PerformAdd ()
        {
            try
            {
                // NEW mode with no entity; this control is passed to the form as the third
                // argument.
                var frm = new KitchenNoteForm (GlobalUserControl.FormMode.NEW, null, this);
                // Shows the form modally and disposes it; IsSuccess and KitchenNoteArticle are
                // read afterwards.
                GUIsHelper.ShowDialogFormMainAndDispose (frm, this);

                // Null means no article was created, both on cancel and when an exception was
                // logged.
                if (frm.IsSuccess)
                    return frm.KitchenNoteArticle;
                else
                    return null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KitchenNotesUC));
                return null;
            }
        }

        /// <summary>
        /// Called when user wants to edit one instance
        /// </summary>
        /// <param name="ent"></param>
        public override Articles PerformEdit (Articles ent)
        {
            try
            {
                // EDIT mode gets the selected entity; the result is the form's article on success
                // and null on cancel or error.
                var frm = new KitchenNoteForm (GlobalUserControl.FormMode.EDIT, ent, this);
                GUIsHelper.ShowDialogFormMainAndDispose (frm, this);

                if (frm.IsSuccess)
                    return frm.KitchenNoteArticle;
                else
                    return null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KitchenNotesUC));
                return null;
            }
        }
        #endregion

        #region Perform Search
        /// <summary>
        /// Called by the search button click in simple search mode. Perform a search in the local
        /// list based on the searchOpt we have.
        /// Use this.ApplyFilter method and remove whenever the filter is empty.
        /// </summary>
        private void ApplySearchFilter ()
        {
			try {
				// With no options object, whatever filter is active stays unchanged.
				if (this.searchOpt == null) {
					return;
				}

				// Non-empty options filter rows through SearchOptions.DoFilter; empty options
				// remove the filter so the full list shows again.
				if (!this.searchOpt.IsEmpty ()) {
					/* Filter the list */

					Predicate<Articles> predicate = (C => searchOpt.DoFilter (C));

					ApplyFilter (predicate);
				} else {
					RemoveFilter ();
				}
			} catch (Exception ex) {
				TraceHelper.Ex (ex,typeof(KitchenNotesUC));
			}
        }

        /// <summary>
        /// Get the search criterias from the form search section and put it in searchOpt
        /// </summary>
        private void GetSearchOptions ()
        {
            try
            {
                // A fresh options object each time, so no earlier criteria carry over; only the
                // simple text input is filled.
                this.searchOpt = new Articles.SearchOptions();
                this.searchOpt.simpleInput = this.tbSimpleSearch.Text;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KitchenNotesUC));
            }
		}
        #endregion

        #region Events

        /// <summary>
        /// Also wired to tbSimpleSearch.TextChanged, so each edit of the search text runs this same
        /// sequence.
        /// </summary>
        private void btnSearch_Click (object sender, EventArgs e)
		{
			try
            {
                // Order matters: read the text into searchOpt, filter with it, then return focus
                // to the search box.
                GetSearchOptions ();
                ApplySearchFilter ();
                SetFocus ();
			}
			catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KitchenNotesUC));
			}
		}
		private void btnReset_Click (object sender, EventArgs e)
		{
			try
            {
                // Empty text gives empty search options, so the search run below removes the
                // filter.
                tbSimpleSearch.Text = string.Empty;
                btnSearch_Click (sender, e);
			}
			catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KitchenNotesUC));
			}
		}
        private void enterSearch_KeyPress (object sender, KeyPressEventArgs e)
        {
            try
            {
                // A carriage return (Enter) runs the search; null is passed as the event args
                // because the handler does not use them.
                if (e.KeyChar == '\r')
                    btnSearch_Click (sender, null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KitchenNotesUC));
            }
        }
        #endregion

		#region Differentiate Columns Definitions
		/// <summary>
		/// Called when a user does left button cell click on one of the buttons columns. Open corresponding form to select
		/// the device group.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="ent"></param>
		/// <returns></returns>
		protected override bool Dgv_ButtonCellClick (object sender, DataGridViewCellEventArgs e, Articles ent)
		{
			try {
				// Read-only cells open no popup and report no change.
				if (Dgv [e.ColumnIndex, e.RowIndex].ReadOnly) {
					return false;
				}

				// Stays false when the click is on a column other than the five device-group
				// columns, so true means one slot of ent was changed.
				bool ok = false;
                RR rr;

				if (e.ColumnIndex == col_DevGroup0Name.Index) {
                    // Opens the device-group picker with the article's current DevGroup0. The same
                    // argument list is used for each of the five columns, and a picker without
                    // printers is shown.
                    rr = EntityPopup<DevGroups>.Popup(null, new DevGroupsUC { showPrinters = false }, ent.DevGroup0, false, false, true, false, true, false, true, null, true, null, true, false) as RR;
                    // Cancel or failure leaves the article untouched and returns false.
                    if (rr.IsNotOk())
                        return false;
                    // Only the in-memory entity changes here; this method never calls Update. If
                    // the tag is not a DevGroups, the slot becomes null.
                    ent.DevGroup0 = rr.GetTag() as DevGroups;
                    ok = true;
                }
                else if (e.ColumnIndex == col_DevGroup1Name.Index) {
                    // Same flow as slot 0, applied to DevGroup1.
                    rr = EntityPopup<DevGroups>.Popup(null, new DevGroupsUC { showPrinters = false }, ent.DevGroup1, false, false, true, false, true, false, true, null, true, null, true, false) as RR;
                    if (rr.IsNotOk())
                        return false;
                    ent.DevGroup1 = rr.GetTag() as DevGroups;
                    ok = true;
                }
                else if (e.ColumnIndex == col_DevGroup2Name.Index) {
                    // Same flow, applied to DevGroup2.
                    rr = EntityPopup<DevGroups>.Popup(null, new DevGroupsUC { showPrinters = false }, ent.DevGroup2, false, false, true, false, true, false, true, null, true, null, true, false) as RR;
                    if (rr.IsNotOk())
                        return false;
                    ent.DevGroup2 = rr.GetTag() as DevGroups;
                    ok = true;
                }
                else if (e.ColumnIndex == col_DevGroup3Name.Index)
                {
                    // Same flow, applied to DevGroup3.
                    rr = EntityPopup<DevGroups>.Popup(null, new DevGroupsUC { showPrinters = false }, ent.DevGroup3, false, false, true, false, true, false, true, null, true, null, true, false) as RR;
                    if (rr.IsNotOk())
                        return false;
                    ent.DevGroup3 = rr.GetTag() as DevGroups;
                    ok = true;
                }
                else if (e.ColumnIndex == col_DevGroup4Name.Index)
                {
                    // Same flow, applied to DevGroup4.
                    rr = EntityPopup<DevGroups>.Popup(null, new DevGroupsUC { showPrinters = false }, ent.DevGroup4, false, false, true, false, true, false, true, null, true, null, true, false) as RR;
                    if (rr.IsNotOk())
                        return false;
                    ent.DevGroup4 = rr.GetTag() as DevGroups;
                    ok = true;
                }

				return ok;
			} catch (Exception ex) {
				TraceHelper.Ex (ex,typeof(KitchenNotesUC));
				return false;
			}
		}
		#endregion

		#region Context Menu Handlers
		private void itemSelectDevGroups_Click (object sender, EventArgs e)
		{
			try {
                // Every context-menu action works only on selected rows; with none selected,
                // nothing happens and no popup opens.
                if (dgvMain.SelectedRows.Count > 0)
                {
                    // This picker differs from the single-slot pickers in two flags and has no
                    // current value; its tag is read as a List<DevGroups>, not a single group.
                    RR rr = EntityPopup<DevGroups>.Popup(null, new DevGroupsUC { showPrinters = false }, null, false, false, true, true, true, false, false, null, true, null, true, false) as RR;
                    if (rr.IsNotOk())
                        return;
                    // setDevGroups=true replaces each selected article's whole article2devgroups
                    // collection; the per-slot arguments are then ignored.
                    ModifyKitchenNotes(true, rr.GetTag() as List<DevGroups>, 
                        false, null, false, null, false, null, false, null, false, null);
                }
			} catch (Exception ex) {
				TraceHelper.Ex (ex, typeof(KitchenNotesUC));
			}
		}

        private void itemSetDevGroup0_Click (object sender, EventArgs e)
		{
			try {
                if (dgvMain.SelectedRows.Count > 0)
                {
                    // Picks one group and writes it to the DevGroup0 slot of every selected
                    // article, leaving other slots alone.
                    RR rr = EntityPopup<DevGroups>.Popup(null, new DevGroupsUC { showPrinters = false }, null, false, false, true, false, true, false, true, null, true, null, true, false) as RR;
                    if (rr.IsNotOk())
                        return;
                    ModifyKitchenNotes(false, null,
                        true, rr.GetTag () as DevGroups, 
                        false, null, false, null, false, null, false, null);
                }
			} catch (Exception ex) {
				TraceHelper.Ex (ex, typeof(KitchenNotesUC));
			}
		}

        private void itemSetDevGroup1_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvMain.SelectedRows.Count > 0)
                {
                    // Same flow, writing the DevGroup1 slot.
                    RR rr = EntityPopup<DevGroups>.Popup(null, new DevGroupsUC { showPrinters = false }, null, false, false, true, false, true, false, true, null, true, null, true, false) as RR;
                    if (rr.IsNotOk())
                        return;
                    ModifyKitchenNotes(false, null,
                        false, null,
                        true, rr.GetTag() as DevGroups, false, null, false, null, false, null);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KitchenNotesUC));
            }
        }

        private void itemSetDevGroup2_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvMain.SelectedRows.Count > 0)
                {
                    // Same flow, writing the DevGroup2 slot.
                    RR rr = EntityPopup<DevGroups>.Popup(null, new DevGroupsUC { showPrinters = false }, null, false, false, true, false, true, false, true, null, true, null, true, false) as RR;
                    if (rr.IsNotOk())
                        return;
                    ModifyKitchenNotes(false, null,
                        false, null,
                        false, null,
                        true, rr.GetTag() as DevGroups,
                        false, null, false, null);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KitchenNotesUC));
            }
        }

        private void itemSetDevGroup3_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvMain.SelectedRows.Count > 0)
                {
                    // Same flow, writing the DevGroup3 slot.
                    RR rr = EntityPopup<DevGroups>.Popup(null, new DevGroupsUC { showPrinters = false }, null, false, false, true, false, true, false, true, null, true, null, true, false) as RR;
                    if (rr.IsNotOk())
                        return;
                    ModifyKitchenNotes(false, null,
                        false, null,
                        false, null,
                        false, null,
                        true, rr.GetTag() as DevGroups,
                        false, null);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KitchenNotesUC));
            }
        }

        private void itemSetDevGroup4_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvMain.SelectedRows.Count > 0)
                {
                    // Same flow, writing the DevGroup4 slot.
                    RR rr = EntityPopup<DevGroups>.Popup(null, new DevGroupsUC { showPrinters = false }, null, false, false, true, false, true, false, true, null, true, null, true, false) as RR;
                    if (rr.IsNotOk())
                        return;
                    ModifyKitchenNotes(false, null,
                        false, null,
                        false, null,
                        false, null,
                        false, null,
                        true, rr.GetTag() as DevGroups);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KitchenNotesUC));
            }
        }

        /// <summary>
        /// Applies one change to every selected article and saves each one separately. With
        /// setDevGroups, the article2devgroups collection is rebuilt from the first five groups of
        /// devGroups. Otherwise only the slots whose flag is true are written, and a flagged null
        /// clears that slot.
        /// </summary>
        private void ModifyKitchenNotes ( 
            bool setDevGroups, List<DevGroups> devGroups,
            bool setDevGroup0, DevGroups devGroup0,
            bool setDevGroup1, DevGroups devGroup1,
            bool setDevGroup2, DevGroups devGroup2,
            bool setDevGroup3, DevGroups devGroup3,
            bool setDevGroup4, DevGroups devGroup4)
		{
			try {
				if (dgvMain.SelectedRows.Count == 0) {
					return;
				}
				// Counts articles whose Update reported failure; it feeds the summary message.
				int failed = 0;
				for (int i = 0; i < dgvMain.SelectedRows.Count; i++) {
					DataGridViewRow row = dgvMain.SelectedRows [i];
					// The grid row index is mapped through bsMain, because grid rows follow the
					// binding source, not mainlist directly.
					Articles ent = GUIs.BlvHelper.GetByIndex<Articles> (bsMain, row.Index);
					// A row that resolves to no entity is skipped; it is not counted as failed.
					if (ent != null) {
                        if (setDevGroups)
                        {
                            // Cleared first, so a null devGroups leaves the article with no
                            // device-group entries.
                            ent.article2devgroups.Clear();
                            if (devGroups != null)
                            {
                                // Caps at five entries. Example: 7 groups gives cnt = min(5, 7) =
                                // 5, so groups 0..4 are added with positions 0..4 and the last two
                                // are dropped.
                                var cnt = Math.Min(5, devGroups.Count);
                                for (int j = 0; j < cnt; j++)
                                    ent.article2devgroups.Add(new StandardDataDb.Entities.Article2DevGroups(devGroups[j], ent, j));
                            }
                        }
                        else
                        {
                            // Each flag decides independently; unflagged slots keep their current
                            // value.
                            if (setDevGroup0) ent.DevGroup0 = devGroup0;
                            if (setDevGroup1) ent.DevGroup1 = devGroup1;
                            if (setDevGroup2) ent.DevGroup2 = devGroup2;
                            if (setDevGroup3) ent.DevGroup3 = devGroup3;
                            if (setDevGroup4) ent.DevGroup4 = devGroup4;
                        }

						// Each article is saved on its own, so one failed save does not stop the
						// remaining rows.
						if (DbRRHelper.IsNotOk (ent.Update ())) {
							failed++;
						}
						// Status-bar progress, for example "Updating 3/10..." for the third of ten
						// selected rows.
						GUIs.Manager.GuiVars.SetActiveStatus (string.Format ("Updating {0}/{1}...", (i + 1), dgvMain.SelectedRows.Count));
					}
				}
				// Summary: with 10 selected and 2 failed, it reads "8 items have been changed, 2
				// items could not be saved" under a Warning title and icon; with no failures,
				// Success and an information icon.
				MessageBox.Show (
					string.Format ("{0} items have been changed", dgvMain.SelectedRows.Count - failed) + (failed > 0 ? string.Format (", {0} items could not be saved", failed) : ""),
					failed > 0 ? "Warning" : "Success", MessageBoxButtons.OK, failed > 0 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
				// Clear the progress text once the summary is dismissed.
				GUIs.Manager.GuiVars.SetActiveStatus ("");

				// Rebind so the grid shows the new device-group names.
				RefreshBindlist ();
			} catch (Exception ex) {
				TraceHelper.Ex (ex,typeof(KitchenNotesUC));
			}
		}

		#endregion

        #region Component Designer generated code
        /// <summary>
        /// Releases the component container, then lets the base class dispose the controls.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the whole control tree. Each BeginInit or SuspendLayout call here is matched by
        /// EndInit or ResumeLayout at the end, so layout runs once after all properties are set.
        /// </summary>
        private void InitializeComponent ()
        {
            // Created first, because bsMain and cmsMain are registered with it when constructed.
            this.components = new System.ComponentModel.Container();
            // Source for localized text, sizes and positions applied through ApplyResources below.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KitchenNotesUC));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.bsMain = new BindingSource(this.components);
            this.kryptonPanel1 = new KryptonPanel();
            this.dgvMain = new FastKryptonDataGridView();
            this.cmsMain = new ContextMenuStrip(this.components);
            this.itemSelectDevGroups = new ToolStripMenuItem();
            this.itemSetDevGroup0 = new ToolStripMenuItem();
            this.itemSetDevGroup1 = new ToolStripMenuItem();
            this.itemSetDevGroup2 = new ToolStripMenuItem();
            this.itemSetDevGroup3 = new ToolStripMenuItem();
            this.itemSetDevGroup4 = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.itemSelectAll = new ToolStripMenuItem();
            this.itemUnselectAll = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.itemExport = new ToolStripMenuItem();
            this.itemConfigColumns = new ToolStripMenuItem();
            this.pNavigation = new UpDownNavigation();
            this.panelButtons = new KryptonPanel();
            this.btnDown = new KryptonButton();
            this.btnUp = new KryptonButton();
            this.btnNew = new KryptonButton();
            this.btnEdit = new KryptonButton();
            this.btnDelete = new KryptonButton();
            this.gbSearch = new KryptonGroupBox();
            this.pSimpleSearch = new KryptonPanel();
            this.btnReset = new KryptonButton();
            this.btnSearch = new KryptonButton();
            this.pictureBox3 = new PictureBox();
            this.tbSimpleSearch = new GUIs.Keyboard.TextBoxKB();
            this.lSimpleSearch = new Label();
            this.name = new DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.isopenname = new DataGridViewCheckBoxColumn();
            this.col_DevGroup0Name = new KryptonDataGridViewButtonColumn();
            this.col_DevGroup1Name = new KryptonDataGridViewButtonColumn();
            this.col_DevGroup2Name = new KryptonDataGridViewButtonColumn();
            this.col_DevGroup3Name = new KryptonDataGridViewButtonColumn();
            this.col_DevGroup4Name = new KryptonDataGridViewButtonColumn();
            this.isactive = new DataGridViewCheckBoxColumn();
            this.id = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(this.bsMain)).BeginInit();
            ((ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            // Suspend layout on each container before adding children and setting their
            // properties.
            this.kryptonPanel1.SuspendLayout();
            ((ISupportInitialize)(this.dgvMain)).BeginInit();
            this.cmsMain.SuspendLayout();
            ((ISupportInitialize)(this.panelButtons)).BeginInit();
            this.panelButtons.SuspendLayout();
            ((ISupportInitialize)(this.gbSearch)).BeginInit();
            ((ISupportInitialize)(this.gbSearch.Panel)).BeginInit();
            this.gbSearch.Panel.SuspendLayout();
            this.gbSearch.SuspendLayout();
            ((ISupportInitialize)(this.pSimpleSearch)).BeginInit();
            this.pSimpleSearch.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // bsMain
            // 
            this.bsMain.AllowNew = true;
            // Binding to the type rather than to an instance gives the designer Articles property
            // metadata for the grid columns.
            this.bsMain.DataSource = typeof(Articles);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.dgvMain);
            this.kryptonPanel1.Controls.Add(this.pNavigation);
            this.kryptonPanel1.Controls.Add(this.panelButtons);
            this.kryptonPanel1.Controls.Add(this.gbSearch);
            resources.ApplyResources(this.kryptonPanel1, "kryptonPanel1");
            this.kryptonPanel1.Name = "kryptonPanel1";
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToOrderColumns = true;
            // Columns are not generated from Articles; only the ten columns added below appear.
            this.dgvMain.AutoGenerateColumns = false;
            // Column order: name, receipt name, open-name flag, the five device-group buttons,
            // active flag, id.
            this.dgvMain.Columns.AddRange(new DataGridViewColumn[] {
            this.name,
            this.nameDataGridViewTextBoxColumn,
            this.isopenname,
            this.col_DevGroup0Name,
            this.col_DevGroup1Name,
            this.col_DevGroup2Name,
            this.col_DevGroup3Name,
            this.col_DevGroup4Name,
            this.isactive,
            this.id});
            // The same context menu serves the whole grid; its actions use SelectedRows.
            this.dgvMain.ContextMenuStrip = this.cmsMain;
            this.dgvMain.DataSource = this.bsMain;
            resources.ApplyResources(this.dgvMain, "dgvMain");
            this.dgvMain.EnableSelectionColumn = false;
            this.dgvMain.Name = "dgvMain";
            // Tall rows, so the wrapped receipt-name text has room.
            this.dgvMain.RowTemplate.Height = 66;
            // Full-row selection makes SelectedRows follow the user's selection, which
            // ModifyKitchenNotes relies on.
            this.dgvMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // cmsMain
            // 
            resources.ApplyResources(this.cmsMain, "cmsMain");
            // The device-group actions come first, then select/unselect, then export and column
            // configuration.
            this.cmsMain.Items.AddRange(new ToolStripItem[] {
            this.itemSelectDevGroups,
            this.itemSetDevGroup0,
            this.itemSetDevGroup1,
            this.itemSetDevGroup2,
            this.itemSetDevGroup3,
            this.itemSetDevGroup4,
            this.toolStripSeparator5,
            this.itemSelectAll,
            this.itemUnselectAll,
            this.toolStripSeparator1,
            this.itemExport,
            this.itemConfigColumns});
            this.cmsMain.Name = "cmsArticles";
            this.cmsMain.ShowImageMargin = false;
            // 
            // itemSelectDevGroups
            // 
            this.itemSelectDevGroups.Name = "itemSelectDevGroups";
            resources.ApplyResources(this.itemSelectDevGroups, "itemSelectDevGroups");
            // Only the six device-group items get Click handlers in this method; the other four
            // are handed to the base class through the CmsMenuItem_ properties.
            this.itemSelectDevGroups.Click += new EventHandler(this.itemSelectDevGroups_Click);
            // 
            // itemSetDevGroup0
            // 
            this.itemSetDevGroup0.Name = "itemSetDevGroup0";
            resources.ApplyResources(this.itemSetDevGroup0, "itemSetDevGroup0");
            this.itemSetDevGroup0.Click += new EventHandler(this.itemSetDevGroup0_Click);
            // 
            // itemSetDevGroup1
            // 
            this.itemSetDevGroup1.Name = "itemSetDevGroup1";
            resources.ApplyResources(this.itemSetDevGroup1, "itemSetDevGroup1");
            this.itemSetDevGroup1.Click += new EventHandler(this.itemSetDevGroup1_Click);
            // 
            // itemSetDevGroup2
            // 
            this.itemSetDevGroup2.Name = "itemSetDevGroup2";
            resources.ApplyResources(this.itemSetDevGroup2, "itemSetDevGroup2");
            this.itemSetDevGroup2.Click += new EventHandler(this.itemSetDevGroup2_Click);
            // 
            // itemSetDevGroup3
            // 
            this.itemSetDevGroup3.Name = "itemSetDevGroup3";
            resources.ApplyResources(this.itemSetDevGroup3, "itemSetDevGroup3");
            this.itemSetDevGroup3.Click += new EventHandler(this.itemSetDevGroup3_Click);
            // 
            // itemSetDevGroup4
            // 
            this.itemSetDevGroup4.Name = "itemSetDevGroup4";
            resources.ApplyResources(this.itemSetDevGroup4, "itemSetDevGroup4");
            this.itemSetDevGroup4.Click += new EventHandler(this.itemSetDevGroup4_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // itemSelectAll
            // 
            this.itemSelectAll.Name = "itemSelectAll";
            resources.ApplyResources(this.itemSelectAll, "itemSelectAll");
            // 
            // itemUnselectAll
            // 
            this.itemUnselectAll.Name = "itemUnselectAll";
            resources.ApplyResources(this.itemUnselectAll, "itemUnselectAll");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // itemExport
            // 
            this.itemExport.Name = "itemExport";
            resources.ApplyResources(this.itemExport, "itemExport");
            // 
            // itemConfigColumns
            // 
            this.itemConfigColumns.Name = "itemConfigColumns";
            resources.ApplyResources(this.itemConfigColumns, "itemConfigColumns");
            // 
            // pNavigation
            // 
            this.pNavigation.BindingSource = this.bsMain;
            // pNavigation was given bsMain just above, so its up/down buttons move the
            // binding-source position that the grid shows.
            resources.ApplyResources(this.pNavigation, "pNavigation");
            this.pNavigation.Name = "pNavigation";
            // Shows the navigation bar's refresh button.
            this.pNavigation.RefreshButtonVisible = true;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnDown);
            this.panelButtons.Controls.Add(this.btnUp);
            this.panelButtons.Controls.Add(this.btnNew);
            this.panelButtons.Controls.Add(this.btnEdit);
            this.panelButtons.Controls.Add(this.btnDelete);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.btnDown.Name = "btnDown";
            this.btnDown.StateCommon.Content.ShortText.Color1 = Color.Blue;
            this.btnDown.StateCommon.Content.ShortText.Font = new Font("Verdana", 10F, FontStyle.Bold);
            this.btnDown.StateCommon.Content.ShortText.MultiLineH = PaletteRelativeAlign.Center;
            this.btnDown.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            // Arrow images for the move buttons; the matching controls are exposed as
            // MoveDownButton and MoveUpButton.
            this.btnDown.Values.Image = global::ePOS.Properties.Resources.down_alt;
            this.btnDown.Values.Text = resources.GetString("btnDown.Values.Text");
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.btnUp.Name = "btnUp";
            this.btnUp.StateCommon.Content.ShortText.Color1 = Color.Blue;
            this.btnUp.StateCommon.Content.ShortText.Font = new Font("Verdana", 10F, FontStyle.Bold);
            this.btnUp.StateCommon.Content.ShortText.MultiLineH = PaletteRelativeAlign.Center;
            this.btnUp.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            this.btnUp.Values.Image = global::ePOS.Properties.Resources.up_alt;
            this.btnUp.Values.Text = resources.GetString("btnUp.Values.Text");
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.StateCommon.Content.ShortText.Color1 = Color.Green;
            this.btnNew.StateCommon.Content.ShortText.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnNew.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            this.btnNew.Values.Text = resources.GetString("btnNew.Values.Text");
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.StateCommon.Content.ShortText.Color1 = Color.Blue;
            this.btnEdit.StateCommon.Content.ShortText.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnEdit.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            this.btnEdit.Values.Text = resources.GetString("btnEdit.Values.Text");
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.StateCommon.Content.ShortText.Color1 = Color.Red;
            this.btnDelete.StateCommon.Content.ShortText.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnDelete.StateDisabled.Content.ShortText.Color1 = Color.Gray;
            this.btnDelete.Values.Text = resources.GetString("btnDelete.Values.Text");
            // 
            // gbSearch
            // 
            resources.ApplyResources(this.gbSearch, "gbSearch");
            this.gbSearch.Name = "gbSearch";
            this.gbSearch.Panel.Controls.Add(this.pSimpleSearch);
            this.gbSearch.Values.Heading = resources.GetString("gbSearch.Values.Heading");
            // 
            // pSimpleSearch
            // 
            this.pSimpleSearch.Controls.Add(this.btnReset);
            this.pSimpleSearch.Controls.Add(this.btnSearch);
            this.pSimpleSearch.Controls.Add(this.pictureBox3);
            this.pSimpleSearch.Controls.Add(this.tbSimpleSearch);
            this.pSimpleSearch.Controls.Add(this.lSimpleSearch);
            resources.ApplyResources(this.pSimpleSearch, "pSimpleSearch");
            this.pSimpleSearch.Name = "pSimpleSearch";
            // 
            // btnReset
            // 
            resources.ApplyResources(this.btnReset, "btnReset");
            this.btnReset.Name = "btnReset";
            this.btnReset.StateCommon.Content.ShortText.Color1 = Color.Red;
            this.btnReset.StateCommon.Content.ShortText.Font = new Font("Verdana", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnReset.Values.Text = resources.GetString("btnReset.Values.Text");
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            // 
            // btnSearch
            // 
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.StateCommon.Content.ShortText.Color1 = Color.Green;
            this.btnSearch.StateCommon.Content.ShortText.Font = new Font("Verdana", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.btnSearch.Values.Text = resources.GetString("btnSearch.Values.Text");
            // Click on the search button runs the search; the same handler is also wired to
            // TextChanged below.
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = Color.Transparent;
            this.pictureBox3.BackgroundImage = global::ePOS.Properties.Resources.search;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // tbSimpleSearch
            // 
            resources.ApplyResources(this.tbSimpleSearch, "tbSimpleSearch");
            // Settings for the on-screen keyboard of the search box: full text input, not
            // numeric-only.
            this.tbSimpleSearch.KeyboardCheckGlobalFirst = true;
            this.tbSimpleSearch.KeyboardISACTIVE = true;
            this.tbSimpleSearch.KeyboardLocalOn = true;
            this.tbSimpleSearch.KeyboardUseNumericOnly = false;
            this.tbSimpleSearch.KeyboardUseNumericTextMode = false;
            this.tbSimpleSearch.Name = "tbSimpleSearch";
            this.tbSimpleSearch.OmitAutomaticUppercase = false;
            this.tbSimpleSearch.OmitNewLineChars = false;
            // Live search: every text change calls btnSearch_Click, which rebuilds searchOpt and
            // reapplies the filter.
            this.tbSimpleSearch.TextChanged += new EventHandler(this.btnSearch_Click);
            // Enter in the search box also runs the search, through enterSearch_KeyPress.
            this.tbSimpleSearch.KeyPress += new KeyPressEventHandler(this.enterSearch_KeyPress);
            // 
            // lSimpleSearch
            // 
            this.lSimpleSearch.BackColor = Color.Transparent;
            resources.ApplyResources(this.lSimpleSearch, "lSimpleSearch");
            this.lSimpleSearch.ForeColor = Color.Black;
            this.lSimpleSearch.Name = "lSimpleSearch";
            // 
            // name
            // 
            this.name.DataPropertyName = "name";
            // First column bound to the article's name property.
            resources.ApplyResources(this.name, "name");
            this.name.Name = "name";
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "receiptname";
            // Despite its field name, this column binds to receiptname; it uses a bold monospace
            // font, wraps text and accepts at most 128 characters.
            dataGridViewCellStyle1.Font = new Font("Bitstream Vera Sans Mono", 9F, FontStyle.Bold);
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.nameDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.nameDataGridViewTextBoxColumn, "nameDataGridViewTextBoxColumn");
            this.nameDataGridViewTextBoxColumn.MaxInputLength = 128;
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // isopenname
            // 
            this.isopenname.DataPropertyName = "isopenname";
            // Check box bound to isopenname.
            resources.ApplyResources(this.isopenname, "isopenname");
            this.isopenname.Name = "isopenname";
            // 
            // col_DevGroup0Name
            // 
            this.col_DevGroup0Name.DataPropertyName = "DevGroup0Name";
            // Each device-group column binds to a DevGroupNName property and is set to sort
            // automatically, so clicking its header sorts by that name.
            resources.ApplyResources(this.col_DevGroup0Name, "col_DevGroup0Name");
            this.col_DevGroup0Name.Name = "col_DevGroup0Name";
            this.col_DevGroup0Name.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // col_DevGroup1Name
            // 
            this.col_DevGroup1Name.DataPropertyName = "DevGroup1Name";
            resources.ApplyResources(this.col_DevGroup1Name, "col_DevGroup1Name");
            this.col_DevGroup1Name.Name = "col_DevGroup1Name";
            this.col_DevGroup1Name.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // col_DevGroup2Name
            // 
            this.col_DevGroup2Name.DataPropertyName = "DevGroup2Name";
            resources.ApplyResources(this.col_DevGroup2Name, "col_DevGroup2Name");
            this.col_DevGroup2Name.Name = "col_DevGroup2Name";
            this.col_DevGroup2Name.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // col_DevGroup3Name
            // 
            this.col_DevGroup3Name.DataPropertyName = "DevGroup3Name";
            resources.ApplyResources(this.col_DevGroup3Name, "col_DevGroup3Name");
            this.col_DevGroup3Name.Name = "col_DevGroup3Name";
            this.col_DevGroup3Name.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // col_DevGroup4Name
            // 
            this.col_DevGroup4Name.DataPropertyName = "DevGroup4Name";
            resources.ApplyResources(this.col_DevGroup4Name, "col_DevGroup4Name");
            this.col_DevGroup4Name.Name = "col_DevGroup4Name";
            this.col_DevGroup4Name.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // isactive
            // 
            this.isactive.DataPropertyName = "isactive";
            resources.ApplyResources(this.isactive, "isactive");
            this.isactive.Name = "isactive";
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            resources.ApplyResources(this.id, "id");
            this.id.Name = "id";
            // The id column cannot be edited.
            this.id.ReadOnly = true;
            // 
            // KitchenNotesUC
            // 
            resources.ApplyResources(this, "$this");
            // Root settings for the control; everything sits on one panel that holds the grid,
            // navigation bar, buttons and search box.
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "KitchenNotesUC";
            ((ISupportInitialize)(this.bsMain)).EndInit();
            ((ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvMain)).EndInit();
            this.cmsMain.ResumeLayout(false);
            ((ISupportInitialize)(this.panelButtons)).EndInit();
            this.panelButtons.ResumeLayout(false);
            ((ISupportInitialize)(this.gbSearch.Panel)).EndInit();
            this.gbSearch.Panel.ResumeLayout(false);
            ((ISupportInitialize)(this.gbSearch)).EndInit();
            this.gbSearch.ResumeLayout(false);
            ((ISupportInitialize)(this.pSimpleSearch)).EndInit();
            this.pSimpleSearch.ResumeLayout(false);
            // Resume layout in reverse order of suspension; pSimpleSearch also forces a layout
            // pass for its children.
            this.pSimpleSearch.PerformLayout();
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            // The outer control resumes last, after every child has finished initialising.
            this.ResumeLayout(false);
        }
        #endregion
	}

}
