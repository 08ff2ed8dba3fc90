/*
 * Lists cashups filtered by three status flags plus an optional user and end-of-day pick, and runs
 * check-out, cashup and edit on the selected row. Activate copies any preset status values into
 * the check boxes and then calls Reload, which goes through the base class template; the
 * TemplateReloadMainlist override builds the query from the filter controls at that moment. Each
 * picker keeps its chosen entity in its button's Tag, and that Tag is what the search reads. Row
 * actions write the returned cashup back into the list by id and reselect it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GUIs.Common.Admin;
using GUIs.Common;
using StandardPure;
using StandardUtilities;
using GUIs;
using StandardDataDb.Entities;
using Krypton.Toolkit;
using GUIs.Raw;
using ePOS.GUI.AdminPanels.SystemMgmtUC;
using ePOS.GUI.MainPanels;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    internal partial class CashupsUC : VS.VSCashupsUC
    {
        /// <summary>
        /// Optional presets for the three status check boxes, set by the caller before Activate;
        /// null leaves the box as it is on Activate and makes Reset check it.
        /// </summary>
        public bool? searchStatusActive = null;
        public bool? searchStatusCheckedOut = null;
        public bool? searchStatusCounted = null;

        #region Constructor
        //
        // Constructor
        //
        public CashupsUC()
        {
            InitializeComponent();

            Text = "Cashup History";

            Dock = DockStyle.Fill;
        }
        #endregion

        #region Propertyes
        /// <summary>
        /// These overrides give the base class the designer's grid, binding source, button panel,
        /// navigator and context menu items to work on.
        /// </summary>
        public override GUIs.Raw.FastKryptonDataGridView Dgv { get { return dgvMain; } }
        public override Panel CrudButtons { get { return panelButtons; } }
        public override BindingSource Bs { get { return bsMain; } }
        public override UpDownNavigation NavigationUpDown { get { return pNavigation; } }

        public override ContextMenuStrip CmsMenu { get { return cmsMain; } }
        public override ToolStripMenuItem CmsMenuItem_SelectAll { get { return itemSelectAll; } }
        public override ToolStripMenuItem CmsMenuItem_SelectNone { get { return itemUnselectAll; } }
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get { return itemConfigColumns; } }
        public override ToolStripMenuItem CmsMenuItem_Export { get { return itemExport; } }

        public override string SecProfileAppSettsName { get { return "secpro_bo_audittrial"; } }
        public override bool FrozenDgvReadonly { get { return true; } }
        #endregion

        #region Activate
        public override bool Activate()
        {
            try
            {
                // Only a non-null preset changes a box, so with all three null the designer
                // default, checked, stays in effect.
                if (this.searchStatusActive != null) { this.bStatusActive.Checked = this.searchStatusActive.Value; }
                if (this.searchStatusCheckedOut != null) { this.bStatusCheckedOut.Checked = this.searchStatusCheckedOut.Value; }
                if (this.searchStatusCounted != null) { this.bStatusCounted.Checked = this.searchStatusCounted.Value; }

                // Runs after the boxes are set so the first query already uses the presets.
                Reload();

                return true;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
                // Failures are traced and reported to the caller as false rather than thrown.
                return false;
            }
        }
        #endregion

        #region Reload
        public override bool Reload()
        {
            // Always passes true as forceReload.
            return TemplateBeginReloadEnd(true);
        }

        #region TemplateReloadMainlist
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // The Tags hold whatever the pickers stored; with no pick the Tag is null and the as
            // cast gives null for user or eod.
            Cashups.SearchOptions searchOpt = new Cashups.SearchOptions()
            {
                statusActive = bStatusActive.Checked,
                statusCheckedOut = bStatusCheckedOut.Checked,
                statusCounted = bStatusCounted.Checked,
                user = cbUser.Tag as Users,
                eod = cbEod.Tag as Eods
            };
            // The query is handed over as a lambda for the base template to run, and it captures
            // this searchOpt, so box changes after this call don't alter this load.
            TaskRunTemplateReloadMainlist(forceReload, () => Cashups.List(null, searchOpt, 30));

            return true;
        }
        #endregion
        #endregion

        #region Search
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                Reload();
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Restores the presets, treating null as checked: searchStatusCounted = false
                // gives an unchecked box, null gives a checked one. Reset does not reload; Search
                // must be clicked to apply it.
                this.bStatusActive.Checked = (this.searchStatusActive == null) || (this.searchStatusActive.Value);
                this.bStatusCheckedOut.Checked = (this.searchStatusCheckedOut == null) || (this.searchStatusCheckedOut.Value);
                this.bStatusCounted.Checked = (this.searchStatusCounted == null) || (this.searchStatusCounted.Value);

                // The clear handlers ignore sender and args, so nulls are passed.
                this.btnEod_Clear_Click(null, null);
                this.btnUser_Clear_Click(null, null);
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
            }
        }
        #endregion

        #region Crud Buttons
        private void btnShowReceipts_Click(object sender, EventArgs e)
        {
            try
            {
                // The receipts panel is opened for the current cashup; bsMain_CurrentChanged
                // disables this button when there is no row or no receipts.
                ReceiptsUC uc = new ReceiptsUC() { searchCashup = GetBsCurrent() };
                EntityPopup<Receipts>.Popup(null, uc, null, false, false, true, false, false, false, false, null, false, "&CLOSE", true, false);
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
            }
        }
        private void btnShowPaids_Click(object sender, EventArgs e)
        {
            try
            {
                // Same popup pattern as the receipts view, listing cashup log entries for the
                // current cashup.
                CashupLogsUC uc = new CashupLogsUC() { searchCashup = GetBsCurrent() };
                EntityPopup<CashupLogs>.Popup(null, uc, null, false, false, true, false, false, false, false, null, false, "&CLOSE", true, false);
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
            }
        }

        private void bsMain_CurrentChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs on every change of current row and queries the data store twice to decide
                // the two view buttons.
                Cashups cashup = GetBsCurrent();

                // The null check short-circuits, so HasReceipts and HasCashupLogs are never called
                // with a null cashup.
                this.btnShowReceipts.Enabled = (cashup != null) && Receipts.HasReceipts(null, cashup);
                this.btnShowPaids.Enabled = (cashup != null) && CashupLogs.HasCashupLogs(null, cashup);
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
            }
        }

        private void btnCheckOut_Click(object sender, EventArgs e)
        {
            try
            {
                Cashups cashup = GetBsCurrent();
                // With no selected row the click does nothing.
                if (cashup == null) { return; }

                RR rr = MainHelper.Func_CashDrawer_Checkout(cashup);
                // The list is updated only when the result's tag is a Cashups; any other result
                // leaves the grid as it was.
                if (RRHelper.GetTag(rr) is Cashups)
                {
                    cashup = (Cashups)RRHelper.GetTag(rr);

                    // Replacing the row can move the binding position, so the cashup is selected
                    // again by id to keep the focus on it.
                    ReplaceByIdInMainlist(cashup);
                    SelectBsById(cashup.id);
                }
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
            }
        }
        private void btnCashup_Click(object sender, EventArgs e)
        {
            try
            {
                Cashups cashup = GetBsCurrent();
                if (cashup == null) { return; }

                // Same flow as check-out, with the cashup function number passed to the shared
                // helper.
                RR rr = MainHelper.Func_CashDrawer_Cashup(cashup, FnNumbers.CashDrawer_Cashup);
                if (RRHelper.GetTag(rr) is Cashups)
                {
                    cashup = (Cashups)RRHelper.GetTag(rr);

                    ReplaceByIdInMainlist(cashup);
                    SelectBsById(cashup.id);
                }
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Cashups cashup = GetBsCurrent();
                if (cashup == null) { return; }

                //reload
                cashup = Cashups.Get(null, cashup.id);
                // Edits start from a fresh copy fetched by id; if that fetch finds nothing, the
                // edit is dropped.
                if (cashup == null) { return; }

                CashupsEditForm frm = new CashupsEditForm(cashup);
                GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                // The grid is updated only when the dialog result is OK and carries a Cashups tag.
                if (RRHelper.IsOk(frm.ResultRR))
                {
                    Cashups cashupEdited = RRHelper.GetTag(frm.ResultRR) as Cashups;
                    if (cashupEdited != null)
                    {
                        ReplaceByIdInMainlist(cashupEdited);
                        SelectBsById(cashupEdited.id);
                    }
                }
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
            }
        }
        #endregion

        #region Other Buttons
        private void cbUser_Click(object sender, EventArgs e)
        {
            try
            {
                // The current Tag is passed as the preselection, and the ?? falls back to it when
                // the popup returns nothing, so closing the popup keeps the old filter; only the
                // clear button removes it.
                Users sel = EntityPopup<Users>.Popup(null, new UsersUC(), cbUser.Tag, false, true, true, false, true, false, false, null, true) as Users ?? cbUser.Tag as Users;
                // Text shows the name while Tag keeps the entity that TemplateReloadMainlist
                // reads.
                cbUser.Text = sel == null ? null : sel.name;
                cbUser.Tag = sel;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
            }
        }
        private void cbUser_DropDown(object sender, ContextPositionMenuArgs e)
        {
            // Opens the same picker as a click.
            cbUser_Click(sender, e);
        }
        private void btnUser_Clear_Click(object sender, EventArgs e)
        {
            try
            {
                cbUser.Text = null;
                // Both are reset so the button text and the search filter stay in step.
                cbUser.Tag = null;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
            }
        }
        private void cbEod_Click(object sender, EventArgs e)
        {
            try
            {
                // Same picker pattern as the user filter, for end-of-day records.
                Eods sel = EntityPopup<Eods>.Popup(null, new EodsUC(), cbEod.Tag, false, true, true, false, true, false, false, null, true) as Eods ?? cbEod.Tag as Eods;
                cbEod.Text = sel == null ? null : sel.name;
                cbEod.Tag = sel;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
            }
        }
        private void cbEod_DropDown(object sender, ContextPositionMenuArgs e)
        {
            cbEod_Click(sender, e);
        }
        private void btnEod_Clear_Click(object sender, EventArgs e)
        {
            try
            {
                cbEod.Text = null;
                // Clearing the Tag is what drops the end-of-day filter from the next search.
                cbEod.Tag = null;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(CashupsUC), false, false);
            }
        }
        #endregion
    }
}
