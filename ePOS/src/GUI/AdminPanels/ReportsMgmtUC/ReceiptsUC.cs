/*
 * Shows a searchable, read-only grid of receipts and orders, and runs batch print and resend
 * actions on the selected rows. A caller can set the public preset fields first: a session,
 * clockin, cashup, Eod, customer or price level, the button visibility flags and the finished-only
 * flag. Activate then applies them to the search controls and calls Reload. Reload goes through
 * the base class template into TemplateReloadMainlist, which reads the date filter, status boxes,
 * advanced pickers and id text into one SearchOptions and hands a List call to the base task
 * helper. Each batch handler reloads every selected receipt by id, acts on it, swaps the
 * successful ones back into the list and rebinds the grid once.
 */
using ePOS.GUI.AdminPanels.ArticlesMgmtUC;
using ePOS.GUI.AdminPanels.RestaurantMgmtUC;
using ePOS.GUI.AdminPanels.SystemMgmtUC;
using ePOS.GUI.Controls.Report;
using ePOS.GUI.Forms;
using ePOS.GUI.MainPanels;
using ePOS.Properties;
using GUIs;
using GUIs.Common.Admin;
using GUIs.Keyboard;
using GUIs.Manager;
using GUIs.Raw;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.ReportFilters;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utilities;
using static StandardDataDb.Entities.Receipts;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC {
    /// <summary>
    /// Derives from the shared receipts list base and gives it this screen's grid, binding source,
    /// navigation bar and menu items through the overrides below.
    /// </summary>
    class ReceiptsUC : VS.VSReceiptsUC {
        /// <summary>
        /// Only Activate reads these three flags, so they must be set before it runs. Changing them
        /// afterwards leaves the button visibility as it was.
        /// </summary>
        public bool initReceiptCopyBtnVisible = true;
        public bool initPrintInvoiceBtnVisible = true;
        public bool initKitchenReSendBtnVisible = true;

        /// <summary>
        /// Preset search entities. If any one of them is set, Activate hides the search box.
        /// TemplateReloadMainlist applies each set one on every reload, so they stay in force for
        /// the life of the control. Session and cashup can only be set this way; no picker feeds
        /// them.
        /// </summary>
        public Sessions searchSession = null;
        public Clockins searchClockin = null;
        public Cashups searchCashup = null;
        public Eods searchEod = null;
        public Customers searchCustomer = null;
        public PriceLevels searchPriceLevel = null;
        /// <summary>
        /// Only Activate reads this flag. When it is false, the status boxes stay as the designer
        /// or the preset block left them.
        /// </summary>
        public bool initFinishedOnly = false;


        /// <summary>
        /// Builds the controls and fills the parent container. No data is loaded until Activate or
        /// Reload runs.
        /// </summary>
        public ReceiptsUC() {
            InitializeComponent();
            Text = "Order History";
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// These overrides give the base list class the controls it works with. The security
        /// profile name picks which settings govern this screen.
        /// </summary>
        public override FastKryptonDataGridView Dgv { get => dgvMain; }
        public override BindingSource Bs { get => bsMain; }
        public override UpDownNavigation NavigationUpDown { get => pNavigation; }
        public override ContextMenuStrip CmsMenu { get => cmsMain; }
        public override ToolStripMenuItem CmsMenuItem_SelectAll { get => itemSelectAll; }
        public override ToolStripMenuItem CmsMenuItem_SelectNone { get => itemUnselectAll; }
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns { get => itemConfigColumns; }
        public override ToolStripMenuItem CmsMenuItem_Export { get => itemExport; }
        public override string SecProfileAppSettsName { get => "secpro_bo_audittrial"; }
        /// <summary>
        /// The grid is also set ReadOnly in InitializeComponent, so nothing in this screen edits
        /// receipts in place.
        /// </summary>
        public override bool FrozenDgvReadonly { get => true; }

        /// <summary>
        /// Returns false only when an exception is caught and traced. A false from Reload is not
        /// passed on, because its result is ignored and true is returned.
        /// </summary>
        public override bool Activate() {
            try {
                // Opened for one session, clockin, cashup, Eod, customer or price level, the
                // screen hides the whole search box and ticks every status, Deleted included. That
                // way the preset filter shows all of its orders and the user can't narrow them.
                if (searchSession != null
                    || searchClockin != null
                    || searchCashup != null
                    || searchEod != null
                    || searchCustomer != null
                    || searchPriceLevel != null) {
                    // The box is disabled as well as hidden, so showing it again later would still
                    // leave its controls unusable.
                    gbSearch.Enabled = false;
                    gbSearch.Visible = false;

                    bStatusFinished.Checked = true;
                    bStatusPending.Checked = true;
                    bStatusPreOrder.Checked = true;
                    bStatusVoided.Checked = true;
                    bStatusDeleted.Checked = true;
                }

                // Visibility is copied from the flags each time Activate runs, so each instance
                // can hide its own buttons.
                btnReceiptCopy.Visible = initReceiptCopyBtnVisible;
                btnPrintInvoice.Visible = initPrintInvoiceBtnVisible;
                btnKitchenReSend.Visible = initKitchenReSendBtnVisible;

                // The print label is hidden only when all three of these buttons are hidden. The
                // Zapper confirmation button is not part of this check.
                lPrintBtns.Visible = initReceiptCopyBtnVisible || initPrintInvoiceBtnVisible || initKitchenReSendBtnVisible;

                // This runs after the preset block above, so "finished only" overrides its
                // all-status choice and also hides the status boxes so they can't be changed back.
                if (initFinishedOnly) {
                    bStatusFinished.Checked = true;
                    bStatusPending.Checked = false;
                    bStatusPreOrder.Checked = false;
                    bStatusVoided.Checked = false;
                    bStatusDeleted.Checked = false;
                    flowStatus.Enabled = false;
                    flowStatus.Visible = false;
                }

                // The reload runs last so that it reads the status boxes and the search box as
                // they were set above.
                Reload();
                return true;
            } catch (Exception ex) {
                // Any failure, including one thrown inside Reload, is traced and reported as false
                // rather than thrown to the host.
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
                return false;
            }
        }

        public override bool Reload() {
            // Every reload forces a refresh; the search button, Activate and the print actions all
            // come through here.
            return TemplateBeginReloadEnd(true);
        }

        /// <summary>
        /// Builds the search from the current controls and queues it. The forceReload argument is
        /// passed unchanged to the base task helper.
        /// </summary>
        protected override bool TemplateReloadMainlist(bool forceReload) {
            // This is read once, so every advanced field below sees the same checked state for
            // this reload.
            var hasAdvancedSearchFilters = bAdvancedSearch.Checked;

            // An invalid date range stops the reload before any search is started, and the caller
            // gets false.
            if (!filterDates.ValidateFields()) {
                return false;
            }

            // A disabled date filter means no date, Eod or clockin bounds at all, not an empty
            // range.
            var filter = filterDates.Enabled ? filterDates.GetValues().FirstOrDefaultNullSafe() : null;

            // If no status box is ticked the list is passed empty; how the search treats an empty
            // status list is decided by List, not here.
            var statusList = new List<ReceiptStatus>();
            // With the designer defaults (Finished, Pending, PreOrder and Voided ticked, Deleted
            // not), the list ends up holding those four statuses in this order.
            if (bStatusFinished.Checked)
                statusList.Add(ReceiptStatus.Finished);
            if (bStatusPending.Checked)
                statusList.Add(ReceiptStatus.Pending);
            if (bStatusPreOrder.Checked)
                statusList.Add(ReceiptStatus.PreOrder);
            if (bStatusVoided.Checked)
                statusList.Add(ReceiptStatus.Voided);
            if (bStatusDeleted.Checked)
                statusList.Add(ReceiptStatus.Deleted);

            // Preset search entities from the caller win over the picker values: an Eod replaces
            // both ends of the date filter's Eod range, and a customer, price level or clockin
            // replaces the matching picker or filter value. The user, register, customer, table
            // and price level pickers only count while advanced search is ticked, even if they
            // still hold a value.
            var searchOpt = new SearchOptions {
                fromEod = searchEod ?? filter?.FromEod,
                toEod = searchEod ?? filter?.ToEod,
                fromFinalized = filter?.FromDate,
                toFinalized = filter?.ToDate,
                statusList = statusList,
                cr = hasAdvancedSearchFilters ? cbCR.Tag as CashRegisters : null,
                user = hasAdvancedSearchFilters ? cbUser.Tag as Users : null,
                customer = searchCustomer ?? (hasAdvancedSearchFilters ? cbCustomer.Tag as Customers : null),
                desk = hasAdvancedSearchFilters ? cbDesk.Tag as Desks : null,
                pricelvl = searchPriceLevel ?? (hasAdvancedSearchFilters ? cbPriceLevel.Tag as PriceLevels : null),
                session = searchSession,
                clockin = searchClockin ?? filter?.Clockin,
                cashup = searchCashup,
            };

            //To support partial search in ReceiptId
            var searchText = hasAdvancedSearchFilters ? tbId.Text.Trim() : null;
            // A ":" switches to number search. "12:3:45" sets eod nr 12, register nr 3 and receipt
            // nr 45; "12:" or "12::45" leaves the blank or unparsable parts null, so only the
            // filled parts narrow the search. Without a ":" the text is tried both as a Guid and
            // as an integer.
            if (searchText.IsNotNOE() && searchText.Contains(":")) {
                //Search by eodnr:crnr:nr
                var arr = searchText.Split(':');
                // Split keeps empty entries. So ":45" gives an empty first part and leaves eodnr
                // unset, and "12:3:45:9" gives four parts, of which the fourth is never read.
                if (arr.Length > 0)
                    searchOpt.number_eodnr = arr[0].TryParseNullAs<int>(int.TryParse);
                if (arr.Length > 1)
                    searchOpt.number_crnr = arr[1].TryParseNullAs<int>(int.TryParse);
                if (arr.Length > 2)
                    searchOpt.number_nr = arr[2].TryParseNullAs<int>(int.TryParse);
            } else {
                //Search by guid and/or idx
                searchOpt.id = hasAdvancedSearchFilters ? searchText.TryParseNullAs<Guid>(Guid.TryParse) : null;
                // Both parses use the same text. A Guid-shaped text fills only id, and a plain
                // number such as "145" fills only idx, because each form fails the other parse.
                // With advanced search off, the text is null and both stay null.
                searchOpt.idx = hasAdvancedSearchFilters ? searchText.TryParseNullAs<Int32>(int.TryParse) : null;
            }

            // The search runs through the base class task helper. This method returns true once it
            // is queued, not when rows arrive.
            TaskRunTemplateReloadMainlist(
                forceReload,
                () => {
                    // The lambda reads no control, only the already-built searchOpt. All screen
                    // values are therefore taken before the work is handed to the helper. The null
                    // and 30 arguments are passed to List as they stand.
                    return List(null,
                        searchOpt,
                        30
                    );
                }
            );

            return true;
        }

        /// <summary>
        /// Errors from the reload are traced and swallowed, so the click never throws into the
        /// form.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e) {
            try {
                Reload();
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// Reset only clears the inputs and does not reload. The grid keeps showing the last
        /// results until Search is pressed.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e) {
            try {
                filterDates.ClearValue();

                // Status boxes are reset only while they can be seen and changed. When they are
                // locked by "finished only" or by a preset filter, the locked choice is kept. The
                // reset default leaves Deleted unticked.
                if (flowStatus.Enabled && flowStatus.Visible) {
                    // These are the same four boxes that are ticked by default in
                    // InitializeComponent.
                    bStatusFinished.Checked = true;
                    bStatusPending.Checked = true;
                    bStatusPreOrder.Checked = true;
                    bStatusVoided.Checked = true;
                    bStatusDeleted.Checked = false;
                }

                // The clear handlers are called directly with null arguments; they don't use
                // sender or e, so this works.
                btnCR_Clear_Click(null, null);
                btnUser_Clear_Click(null, null);
                btnCustomer_Clear_Click(null, null);
                btnDesk_Clear_Click(null, null);
                btnPriceLevel_Clear_Click(null, null);
                // The id clear handler has no try block of its own, but it runs inside this one,
                // so an error there is still traced.
                btnId_Clear_Click(null, null);
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// Hiding the panel does not clear its values. TemplateReloadMainlist ignores them while
        /// the box is unticked, and they take effect again as soon as it is ticked.
        /// </summary>
        private void bAdvancedSearch_CheckedChanged(object sender, EventArgs e) {
            try {
                pAdvancedSearch.Visible = bAdvancedSearch.Checked;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// Acts on the binding source's current row, not on the full selection. With several rows
        /// selected, only one receipt is previewed.
        /// </summary>
        private void btnShowReceipt_Click(object sender, EventArgs e) {
            try {
                var entity = GetBsCurrent();
                if (entity == null) return;

                // The grid row may hold only list columns, so the full receipt is fetched by id
                // before it is previewed. A receipt that no longer exists just does nothing.
                entity = Receipts.Get(null, entity.id, new[] { "*" });
                if (entity == null) return;

                ReceiptPreviewForm.ShowPopup(entity);
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// Unlike the preview, this passes the row entity to the details form as it is, without
        /// reloading it by id first.
        /// </summary>
        private void btnShowDetails_Click(object sender, EventArgs e) {
            try {
                var entity = GetBsCurrent();
                if (entity == null) return;

                GUIsHelper.ShowDialogFormMainAndDispose(new ReceiptDetailsForm(entity, true), this);
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// Prints one copy per selected row, in SelectedRows order. That order need not match the
        /// order in which the rows appear on screen.
        /// </summary>
        private void btnReceiptCopy_Click(object sender, EventArgs e) {
            try {
                // With nothing selected, the handler returns before any prompt or permission
                // check.
                if (dgvMain.SelectedRows.Count == 0)
                    return;

                // For more than one row the user must answer Yes; No and Cancel both abort before
                // any printing.
                if (dgvMain.SelectedRows.Count > 1) {
                    if (MessageBox.Show($"Are you sure you want to Print Copy of each {dgvMain.SelectedRows.Count} selected receipts?", 
                        "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes){
                        return;
                    }
                }

                // The permission check comes after the confirmation and only once per batch; the
                // level it returns is passed to every copy.
                if (!MainHelper.CheckLevel("secpro_printreceiptcopy", null, out var level, true, true, true))
                    return;

                // One timestamp is taken for the whole batch, so every copy printed in this run
                // carries the same time.
                var dtUTC = ClockHelper.ClockSqlUTC;
                // Only receipts whose copy reported ok are collected here. The same list drives
                // both the count in the summary and the rows refreshed afterwards.
                var printedList = new List<Receipts>();
                for (int i = 0; i < dgvMain.SelectedRows.Count; i++) {
                    DataGridViewRow row = dgvMain.SelectedRows[i];
                    // The grid row index is mapped back through the binding source, so the entity
                    // comes from the bound list and not from cell values.
                    var entity = bsMain.GetByIndex<Receipts>(row.Index);
                    // A row whose bound entity is null is skipped quietly and the loop continues.
                    // A failed reload just below stops the whole batch instead.
                    if (entity != null) {
                        entity = Receipts.Get(null, entity.id, new[] { "*" });
                        // A receipt that can't be reloaded ends the whole batch at once. The
                        // remaining rows are skipped, and no count is shown and no rows are
                        // refreshed for the ones already printed.
                        if (entity == null) return;

                        // The position counts selected rows, not printed ones. With three rows
                        // selected the text reads 1/3, 2/3 and 3/3, even if one of them is
                        // skipped.
                        GuiVars.SetActiveStatus($"Printing {i + 1}/{dgvMain.SelectedRows.Count}...");

                        // dtUTC and level are the same for every row in the batch; only the entity
                        // changes between calls.
                        if (MainHelper.PerformReceiptCopy(entity, dtUTC, level).IsOk()) {
                            printedList.Add(entity);
                        }
                    }
                }

                // The count only includes copies whose print reported ok; failed rows are left out
                // silently.
                MessageBox.Show($"{printedList.Count} receipt copies have been printed", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // The status is cleared only after the summary box closes, because MessageBox.Show
                // blocks until the user dismisses it.
                GuiVars.SetActiveStatus("");

                // Printed receipts are swapped into the list with their reloaded data, and the
                // grid is rebound once at the end rather than once per row.
                printedList.ForEach(r => {
                    ReplaceByIdInMainlist(r);
                });
                RefreshBindlist();
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// Prints an invoice for each selected row. No permission check is made here, and no
        /// summary box is shown at the end.
        /// </summary>
        private void btnPrintInvoice_Click(object sender, EventArgs e) {
            try {
                if (dgvMain.SelectedRows.Count == 0)
                    return;

                if (dgvMain.SelectedRows.Count > 1) {
                    if (MessageBox.Show($"Are you sure you want to Print Invoice of each {dgvMain.SelectedRows.Count} selected receipts?",
                        "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes){
                        return;
                    }
                }

                // For any batch of two or more rows, the user is asked N times in total: once up
                // front and once before each invoice after the first. With three rows that is the
                // opening prompt plus prompts before the second and third invoice.
                for (int i = 0; i < dgvMain.SelectedRows.Count; i++) {
                    // Invoices ask again before each one after the first. Declining stops the run,
                    // and invoices already printed stay printed. The status text is not cleared on
                    // that path.
                    if (i > 0) {
                        if (MessageBox.Show($"Printing {i + 1}/{dgvMain.SelectedRows.Count}... Do you want to continue?",
                            "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes) {
                            return;
                        }
                    }

                    DataGridViewRow row = dgvMain.SelectedRows[i];
                    var entity = bsMain.GetByIndex<Receipts>(row.Index);
                    if (entity != null) {
                        entity = Receipts.Get(null, entity.id, new[] { "*" });
                        // A receipt that can't be reloaded ends the run here too, and the status
                        // text is left as it was.
                        if (entity == null) return;

                        GuiVars.SetActiveStatus($"Printing {i + 1}/{dgvMain.SelectedRows.Count}...");

                        // The invoice result is not checked, so unlike the copy and re-send
                        // actions nothing is counted or refreshed afterwards.
                        MainHelper.Func_Receipt_Invoice(entity, null, null);
                    }
                }
                GuiVars.SetActiveStatus("");
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// Follows the same pattern as the copy batch, but sends each order to the kitchen on its
        /// own, in a one-item list.
        /// </summary>
        private void btnKitchenReSend_Click(object sender, EventArgs e) {
            try {
                if (dgvMain.SelectedRows.Count == 0)
                    return;

                if (dgvMain.SelectedRows.Count > 1) {
                    if (MessageBox.Show($"Are you sure you want to Kitchen Re-Send of each {dgvMain.SelectedRows.Count} selected orders?",
                        "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes){
                        return;
                    }
                }

                // Re-sending needs its own permission. The level is read here but not used in the
                // send call.
                if (!MainHelper.CheckLevel("secpro_resendkitchen", null, out var level, true, true, true))
                    return;

                var sentList = new List<Receipts>();
                for (int i = 0; i < dgvMain.SelectedRows.Count; i++) {
                    DataGridViewRow row = dgvMain.SelectedRows[i];

                    var entity = bsMain.GetByIndex<Receipts>(row.Index);
                    if (entity != null) {
                        entity = Receipts.Get(null, entity.id, new[] { "*" });
                        // A failed reload stops the batch here as well. Orders already sent are
                        // not counted or refreshed, and the status text stays set.
                        if (entity == null) return;

                        // The wording differs from the print batches, but the position is the same
                        // 1-based count of selected rows.
                        GuiVars.SetActiveStatus($"Kitchen Re-Sending {i + 1}/{dgvMain.SelectedRows.Count}...");

                        // Each order is sent in its own call, so one order failing doesn't stop
                        // the others; only the ones that return true are counted and refreshed.
                        if (MainHelper.SendToKitchen(new List<Receipts> { entity }, null, false, true, true, false)) {
                            sentList.Add(entity);
                        }
                    }
                }

                MessageBox.Show($"{sentList.Count} orders have been re-send", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

                GuiVars.SetActiveStatus("");

                sentList.ForEach(r => {
                    ReplaceByIdInMainlist(r);
                });
                RefreshBindlist();
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// The popup opens with the current Tag as its starting selection. The long row of flag
        /// arguments is identical in all five pickers.
        /// </summary>
        private void cbCR_Click(object sender, EventArgs e) {
            try {
                // If the picker is cancelled and returns nothing, the earlier selection in Tag is
                // kept instead of being cleared. Only the clear button removes it.
                var entity = (EntityPopup<CashRegisters>.Popup(null,
                    new CRsUC(),
                    cbCR.Tag,
                    false, true, true, false, true, false, false, null, true, null, true, false
                ) as CashRegisters) ?? (cbCR.Tag as CashRegisters);
                // Tag holds the chosen entity that the search reads; Text is only what is shown.
                cbCR.Text = entity?.nr.ToString();
                cbCR.Tag = entity;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// Clearing Tag is what removes the register filter, because the search reads only Tag.
        /// Clearing Text just blanks the display.
        /// </summary>
        private void btnCR_Clear_Click(object sender, EventArgs e) {
            try {
                cbCR.Text = null;
                cbCR.Tag = null;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// Works like the register picker, except that the displayed text is the user's name.
        /// </summary>
        private void cbUser_Click(object sender, EventArgs e) {
            try {
                var entity = (EntityPopup<Users>.Popup(null,
                    new UsersUC(),
                    cbUser.Tag,
                    false, true, true, false, true, false, false, null, true, null, true, false
                ) as Users) ?? (cbUser.Tag as Users);
                cbUser.Text = entity?.name;
                cbUser.Tag = entity;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        private void btnUser_Clear_Click(object sender, EventArgs e) {
            try {
                cbUser.Text = null;
                cbUser.Tag = null;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// A preset searchCustomer overrides whatever is picked here, and when a preset is set the
        /// search box holding this picker is hidden anyway.
        /// </summary>
        private void cbCustomer_Click(object sender, EventArgs e) {
            try {
                var entity = (EntityPopup<Customers>.Popup(null,
                    new CustomersUC(),
                    cbCustomer.Tag,
                    false, true, true, false, true, false, false, null, true, null, true, false
                ) as Customers) ?? (cbCustomer.Tag as Customers);
                cbCustomer.Text = entity?.name;
                cbCustomer.Tag = entity;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        private void btnCustomer_Clear_Click(object sender, EventArgs e) {
            try {
                cbCustomer.Text = null;
                cbCustomer.Tag = null;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// The chosen table goes into the desk field of the search options, and only counts while
        /// advanced search is ticked.
        /// </summary>
        private void cbDesk_Click(object sender, EventArgs e) {
            try {
                var entity = (EntityPopup<Desks>.Popup(null,
                    new DesksUC(),
                    cbDesk.Tag,
                    false, true, true, false, true, false, false, null, true, null, true, false
                ) as Desks) ?? (cbDesk.Tag as Desks);
                cbDesk.Text = entity?.name;
                cbDesk.Tag = entity;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        private void btnDesk_Clear_Click(object sender, EventArgs e) {
            try {
                cbDesk.Text = null;
                cbDesk.Tag = null;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// As with the customer picker, a preset searchPriceLevel takes precedence over the value
        /// chosen here.
        /// </summary>
        private void cbPriceLevel_Click(object sender, EventArgs e) {
            try {
                var entity = (EntityPopup<PriceLevels>.Popup(null,
                    new PriceLevelsUC(),
                    cbPriceLevel.Tag,
                    false, true, true, false, true, false, false, null, true, null, true, false
                ) as PriceLevels) ?? (cbPriceLevel.Tag as PriceLevels);
                cbPriceLevel.Text = entity?.name;
                cbPriceLevel.Tag = entity;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        private void btnPriceLevel_Clear_Click(object sender, EventArgs e) {
            try {
                cbPriceLevel.Text = null;
                cbPriceLevel.Tag = null;
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// This is the only clear handler without a try block; it just blanks the text.
        /// </summary>
        private void btnId_Clear_Click(object sender, EventArgs e) {
            tbId.Text = null;
        }

        /// <summary>
        /// This works like receipt copy but without a permission check and without a shared
        /// timestamp.
        /// </summary>
        private void btnPrintZapperPaymentConfirmation_Click(object sender, EventArgs e) {
            try {
                if (dgvMain.SelectedRows.Count == 0)
                    return;

                if (dgvMain.SelectedRows.Count > 1) {
                    if (MessageBox.Show($"Are you sure you want to Print the Zapper Payment Confirmation of each {dgvMain.SelectedRows.Count} selected receipts?",
                        "?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes) {
                        return;
                    }
                }

                // Only confirmations whose print reported ok are counted and refreshed. A failed
                // print is left out of the summary without any message.
                var printedList = new List<Receipts>();
                for (int i = 0; i < dgvMain.SelectedRows.Count; i++) {
                    DataGridViewRow row = dgvMain.SelectedRows[i];
                    var entity = bsMain.GetByIndex<Receipts>(row.Index);
                    if (entity != null) {
                        entity = Receipts.Get(null, entity.id, new[] { "*" });
                        // As with the other batch actions, a receipt that can't be reloaded ends
                        // the loop with no summary and no refresh.
                        if (entity == null) return;

                        GuiVars.SetActiveStatus($"Printing {i + 1}/{dgvMain.SelectedRows.Count}...");
                        
                        // Only the reloaded receipt is passed. There is no permission level and no
                        // shared timestamp, unlike the receipt copy.
                        if (MainHelper.PrintPaymentNotificationCopy(entity).IsOk()) {
                            printedList.Add(entity);
                        }
                    }
                }

                MessageBox.Show($"{printedList.Count} Zapper Payment Confirmations have been printed", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

                GuiVars.SetActiveStatus("");

                printedList.ForEach(r => {
                    ReplaceByIdInMainlist(r);
                });
                RefreshBindlist();
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// Only the price level column is styled. The selection colours match the normal ones, so a
        /// selected row doesn't hide the price level colour.
        /// </summary>
        private void dgvMain_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            try {
                // Comparing with the column's Index still works after the user reorders columns,
                // because Index stays with the column while DisplayIndex changes.
                if (e.ColumnIndex == col_PriceLevelName.Index) {
                    // If the row has no entity, the handler leaves the cell style untouched, so
                    // the column shows the grid's normal colours.
                    var entity = GetBsByIndex(e.RowIndex);
                    if (entity != null) {
                        if (entity.PriceLevelBackcolor != null) {
                            // The stored value is read as a full ARGB int, alpha included.
                            var newColor = System.Drawing.Color.FromArgb(entity.PriceLevelBackcolor.Value);
                            e.CellStyle.BackColor = newColor;
                            e.CellStyle.SelectionBackColor = newColor;

                            // Set a white text color on the price level BackColor
                            e.CellStyle.ForeColor = System.Drawing.Color.White;
                            e.CellStyle.SelectionForeColor = System.Drawing.Color.White;
                        } else {
                            // Reset the BackColor to its default value
                            e.CellStyle.BackColor = System.Drawing.Color.Empty;
                            // Empty on both back colours lets the grid's own style apply again, so
                            // selected cells in this column fall back to the normal selection
                            // colour.
                            e.CellStyle.SelectionBackColor = System.Drawing.Color.Empty;

                            // Set the text color to black
                            e.CellStyle.ForeColor = System.Drawing.Color.Black;
                            e.CellStyle.SelectionForeColor = System.Drawing.Color.Black;
                        }
                    }
                }
            } catch (Exception ex) {
                TraceHelper.Ex(ex, typeof(ReceiptsUC));
            }
        }

        /// <summary>
        /// Owns the context menu and the binding source, which are both created with it in
        /// InitializeComponent, so Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private KryptonButton btnSearch;
        /// <summary>
        /// Read-only and set to full-row selection. The batch handlers treat each entry in
        /// SelectedRows as one receipt.
        /// </summary>
        private FastKryptonDataGridView dgvMain;
        private UpDownNavigation pNavigation;
        /// <summary>
        /// Typed to Receipts. It is the data source for both the grid and the navigation bar, and
        /// the handlers map row indexes back through it.
        /// </summary>
        private BindingSource bsMain;
        private KryptonButton btnReset;
        /// <summary>
        /// Each of the five picker buttons keeps its chosen entity in Tag. TagRawBaseEntity is set
        /// to null in InitializeComponent and is not read in this class.
        /// </summary>
        private EntityDropButton cbCR;
        private EntityDropButton cbUser;
        private KryptonPanel panelButtons;
        private KryptonButton btnShowReceipt;
        private EntityDropButton cbDesk;
        private EntityDropButton cbCustomer;
        /// <summary>
        /// Declared internal rather than private, so other code in the same assembly can reach the
        /// search box.
        /// </summary>
        internal KryptonGroupBox gbSearch;
        private KryptonButton btnReceiptCopy;
        private KryptonPanel kryptonPanel1;
        private KryptonButton btnDesk_Clear;
        private KryptonButton btnCR_Clear;
        private KryptonButton btnCustomer_Clear;
        private KryptonButton btnUser_Clear;
        private KryptonLabel kryptonLabel6;
        private KryptonLabel kryptonLabel5;
        private KryptonLabel kryptonLabel4;
        private KryptonLabel kryptonLabel3;
        /// <summary>
        /// Allows date, Eod and clockin bounds. TemplateReloadMainlist uses only the first set of
        /// values it returns, and only while the filter is enabled.
        /// </summary>
        private FilterCalendarsCustom filterDates;
        /// <summary>
        /// Its checked state gates every picker value and the id text in TemplateReloadMainlist,
        /// and it shows or hides the advanced panel.
        /// </summary>
        private KryptonCheckBox bAdvancedSearch;
        private KryptonPanel pSimpleSearch;
        private KryptonPanel pAdvancedSearch;
        /// <summary>
        /// btnReset checks its Enabled and Visible before touching the status boxes, and Activate
        /// turns both off for the finished-only mode.
        /// </summary>
        private FlowLayoutPanel flowStatus;
        /// <summary>
        /// Each status box adds one ReceiptStatus to the search. The designer ticks every box
        /// except Deleted.
        /// </summary>
        private KryptonCheckBox bStatusFinished;
        private KryptonCheckBox bStatusVoided;
        private KryptonCheckBox bStatusPending;
        private KryptonCheckBox bStatusDeleted;
        private EntityDropButton cbPriceLevel;
        private KryptonLabel kryptonLabel1;
        private KryptonButton btnPriceLevel_Clear;
        private KryptonCheckBox bStatusPreOrder;
        private KryptonButton btnShowDetails;
        private TableLayoutPanel tableLayoutPanel1;
        private KryptonLabel kryptonLabel2;
        /// <summary>
        /// Labels the print buttons. Activate hides it when the copy, invoice and kitchen buttons
        /// are all hidden.
        /// </summary>
        private KryptonLabel lPrintBtns;
        private KryptonButton btnPrintInvoice;
        private KryptonButton btnKitchenReSend;
        /// <summary>
        /// No init flag covers this button, so it keeps its designer visibility whatever the caller
        /// sets.
        /// </summary>
        private KryptonButton btnPrintZapperPaymentConfirmation;
        /// <summary>
        /// Passed to the base class through CmsMenu. Its items get no click handlers in this class.
        /// </summary>
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem itemSelectAll;
        private ToolStripMenuItem itemUnselectAll;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem itemExport;
        private ToolStripMenuItem itemConfigColumns;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel5;
        private KryptonLabel kryptonLabel7;
        /// <summary>
        /// Free text for the id or number search. Its keyboard settings don't restrict it to
        /// numbers, and the ":" number form depends on that.
        /// </summary>
        private TextBoxKB tbId;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableLayoutPanel6;
        private TableLayoutPanel tableLayoutPanel7;
        private TableLayoutPanel tableLayoutPanel8;
        private KryptonButton btnId_Clear;
        /// <summary>
        /// Column field names don't always match the property they show; DataPropertyName decides
        /// the binding. For example, StatusEnum shows StatusDisplay and CustomerName shows
        /// DeliveryCustomerName.
        /// </summary>
        private DataGridViewTextBoxColumn StatusEnum;
        private DataGridViewTextBoxColumn TypeName;
        /// <summary>
        /// This is the only column styled in dgvMain_CellFormatting, where it is matched by its
        /// Index.
        /// </summary>
        private DataGridViewTextBoxColumn col_PriceLevelName;
        private DataGridViewTextBoxColumn finalized;
        private DataGridViewTextBoxColumn UserName;
        private DataGridViewTextBoxColumn CashRegisterNr;
        private DataGridViewTextBoxColumn nrDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn EodNr;
        private DataGridViewTextBoxColumn nr;
        private DataGridViewTextBoxColumn ClockinUserName;
        private DataGridViewTextBoxColumn ClockinUserJobName;
        private DataGridViewTextBoxColumn deskname;
        private DataGridViewTextBoxColumn descr;
        private DataGridViewTextBoxColumn guestsqty;
        private DataGridViewTextBoxColumn totalbruttoDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn total_discount_brutto;
        private DataGridViewTextBoxColumn discount_brutto;
        private DataGridViewTextBoxColumn discount_rate;
        private DataGridViewTextBoxColumn DiscountName;
        private DataGridViewTextBoxColumn discountcomment;
        private DataGridViewTextBoxColumn DiscountUserName;
        private DataGridViewTextBoxColumn DiscountExeUserName;
        private DataGridViewTextBoxColumn rp_tip_brutto;
        private DataGridViewTextBoxColumn printedDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn printed_qty;
        private DataGridViewTextBoxColumn printed_first;
        private DataGridViewTextBoxColumn reprinted_firstLocal;
        private DataGridViewTextBoxColumn openTimeSpan;
        private DataGridViewTextBoxColumn OpenDurationTotalSeconds;
        private DataGridViewTextBoxColumn OpenDurationTotalMinutes;
        private DataGridViewTextBoxColumn createdLocal;
        private DataGridViewTextBoxColumn CreatedUserName;
        private DataGridViewTextBoxColumn crnr;
        private DataGridViewTextBoxColumn LastUserName;
        private DataGridViewTextBoxColumn CashupName;
        private DataGridViewTextBoxColumn CashupNr;
        private DataGridViewTextBoxColumn DrawerPOSDisplay;
        private DataGridViewTextBoxColumn CustomerName;
        private DataGridViewTextBoxColumn CustomerTelWithAreaCode;
        private DataGridViewTextBoxColumn DeliveryAddress_SingleLine;
        private DataGridViewTextBoxColumn DeliveryInstructions_SingleLine;
        private DataGridViewTextBoxColumn CustomerNr;
        private DataGridViewTextBoxColumn CustomerOrginid;
        private DataGridViewTextBoxColumn CustomerId;
        private DataGridViewTextBoxColumn kticketnr;
        private DataGridViewTextBoxColumn lastopenLocal;
        private DataGridViewTextBoxColumn kitchenprintedLocal;
        private DataGridViewTextBoxColumn voidkitchenprintedLocal;
        private DataGridViewTextBoxColumn changekitchenprintedLocal;
        private DataGridViewTextBoxColumn voidprintedLocal;
        private DataGridViewTextBoxColumn changeprintedLocal;
        private DataGridViewTextBoxColumn copies_qty;
        private DataGridViewTextBoxColumn copiedLocal;
        private DataGridViewTextBoxColumn rp_changedLocal;
        private DataGridViewTextBoxColumn rp_changed_qty;
        private DataGridViewTextBoxColumn rp_changed_firstLocal;
        private DataGridViewTextBoxColumn OrginTypeDisplay;
        private DataGridViewTextBoxColumn OrginStatusDisplay;
        private DataGridViewTextBoxColumn OrginExtStatusDisplay;
        private DataGridViewTextBoxColumn orginid;
        private DataGridViewTextBoxColumn orginguid;
        private DataGridViewTextBoxColumn orginorderedLocal;
        private DataGridViewTextBoxColumn ly_typeEnum;
        private DataGridViewTextBoxColumn loop_orderid;
        private DataGridViewTextBoxColumn loop_status;
        private DataGridViewTextBoxColumn loop_autocreate;
        private DataGridViewTextBoxColumn total_comm_brutto;
        private DataGridViewTextBoxColumn CommUserExeName;
        private DataGridViewTextBoxColumn commtypeEnum;
        private DataGridViewTextBoxColumn CommUserId;
        private DataGridViewTextBoxColumn CommUserName;
        private DataGridViewTextBoxColumn preordermsg;
        private DataGridViewTextBoxColumn preorderedLocal;
        private DataGridViewTextBoxColumn splittedLocal;
        private DataGridViewTextBoxColumn paylinktel;
        private DataGridViewTextBoxColumn paylinktelsentLocal;
        private DataGridViewTextBoxColumn calculatedLocal;
        private DataGridViewTextBoxColumn modifiedLocal;
        /// <summary>
        /// Shows the id property that the preview and batch handlers pass to Receipts.Get when they
        /// reload a row.
        /// </summary>
        private DataGridViewTextBoxColumn id;
        private DataGridViewTextBoxColumn idx;

        /// <summary>
        /// Disposes the designer container first, which releases the menu and binding source, then
        /// passes on to the base class.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, lays them out, sets the status box defaults and binds the grid to
        /// bsMain. AutoGenerateColumns is off, so only the listed columns appear. It also wires the
        /// click, CheckedChanged and CellFormatting handlers. Layout stays suspended until the end,
        /// and the constructor calls this before Activate reads any control.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceiptsUC));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle20 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle21 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle22 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle23 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle24 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle25 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle26 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle27 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle28 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle29 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle30 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle31 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle32 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle33 = new DataGridViewCellStyle();
            gbSearch = new KryptonGroupBox();
            pAdvancedSearch = new KryptonPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            tableLayoutPanel6 = new TableLayoutPanel();
            btnCR_Clear = new KryptonButton();
            cbCR = new EntityDropButton();
            kryptonLabel6 = new KryptonLabel();
            tableLayoutPanel5 = new TableLayoutPanel();
            btnUser_Clear = new KryptonButton();
            cbUser = new EntityDropButton();
            kryptonLabel3 = new KryptonLabel();
            kryptonLabel7 = new KryptonLabel();
            kryptonLabel1 = new KryptonLabel();
            kryptonLabel4 = new KryptonLabel();
            kryptonLabel5 = new KryptonLabel();
            tableLayoutPanel3 = new TableLayoutPanel();
            btnPriceLevel_Clear = new KryptonButton();
            cbPriceLevel = new EntityDropButton();
            tableLayoutPanel4 = new TableLayoutPanel();
            cbCustomer = new EntityDropButton();
            btnCustomer_Clear = new KryptonButton();
            tableLayoutPanel7 = new TableLayoutPanel();
            btnDesk_Clear = new KryptonButton();
            cbDesk = new EntityDropButton();
            tableLayoutPanel8 = new TableLayoutPanel();
            btnId_Clear = new KryptonButton();
            tbId = new TextBoxKB();
            pSimpleSearch = new KryptonPanel();
            flowStatus = new FlowLayoutPanel();
            bStatusPreOrder = new KryptonCheckBox();
            bStatusPending = new KryptonCheckBox();
            bStatusFinished = new KryptonCheckBox();
            bStatusDeleted = new KryptonCheckBox();
            bStatusVoided = new KryptonCheckBox();
            filterDates = new FilterCalendarsCustom();
            bAdvancedSearch = new KryptonCheckBox();
            btnSearch = new KryptonButton();
            btnReset = new KryptonButton();
            dgvMain = new FastKryptonDataGridView();
            cmsMain = new ContextMenuStrip(components);
            itemSelectAll = new ToolStripMenuItem();
            itemUnselectAll = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            itemExport = new ToolStripMenuItem();
            itemConfigColumns = new ToolStripMenuItem();
            bsMain = new BindingSource(components);
            pNavigation = new UpDownNavigation();
            panelButtons = new KryptonPanel();
            tableLayoutPanel1 = new TableLayoutPanel();
            btnPrintZapperPaymentConfirmation = new KryptonButton();
            lPrintBtns = new KryptonLabel();
            btnShowReceipt = new KryptonButton();
            btnShowDetails = new KryptonButton();
            kryptonLabel2 = new KryptonLabel();
            btnPrintInvoice = new KryptonButton();
            btnReceiptCopy = new KryptonButton();
            btnKitchenReSend = new KryptonButton();
            kryptonPanel1 = new KryptonPanel();
            StatusEnum = new DataGridViewTextBoxColumn();
            TypeName = new DataGridViewTextBoxColumn();
            col_PriceLevelName = new DataGridViewTextBoxColumn();
            finalized = new DataGridViewTextBoxColumn();
            UserName = new DataGridViewTextBoxColumn();
            CashRegisterNr = new DataGridViewTextBoxColumn();
            nrDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            EodNr = new DataGridViewTextBoxColumn();
            nr = new DataGridViewTextBoxColumn();
            ClockinUserName = new DataGridViewTextBoxColumn();
            ClockinUserJobName = new DataGridViewTextBoxColumn();
            deskname = new DataGridViewTextBoxColumn();
            descr = new DataGridViewTextBoxColumn();
            guestsqty = new DataGridViewTextBoxColumn();
            totalbruttoDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            total_discount_brutto = new DataGridViewTextBoxColumn();
            discount_brutto = new DataGridViewTextBoxColumn();
            discount_rate = new DataGridViewTextBoxColumn();
            DiscountName = new DataGridViewTextBoxColumn();
            discountcomment = new DataGridViewTextBoxColumn();
            DiscountUserName = new DataGridViewTextBoxColumn();
            DiscountExeUserName = new DataGridViewTextBoxColumn();
            rp_tip_brutto = new DataGridViewTextBoxColumn();
            printedDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            printed_qty = new DataGridViewTextBoxColumn();
            printed_first = new DataGridViewTextBoxColumn();
            reprinted_firstLocal = new DataGridViewTextBoxColumn();
            openTimeSpan = new DataGridViewTextBoxColumn();
            OpenDurationTotalSeconds = new DataGridViewTextBoxColumn();
            OpenDurationTotalMinutes = new DataGridViewTextBoxColumn();
            createdLocal = new DataGridViewTextBoxColumn();
            CreatedUserName = new DataGridViewTextBoxColumn();
            crnr = new DataGridViewTextBoxColumn();
            LastUserName = new DataGridViewTextBoxColumn();
            CashupName = new DataGridViewTextBoxColumn();
            CashupNr = new DataGridViewTextBoxColumn();
            DrawerPOSDisplay = new DataGridViewTextBoxColumn();
            CustomerName = new DataGridViewTextBoxColumn();
            CustomerTelWithAreaCode = new DataGridViewTextBoxColumn();
            DeliveryAddress_SingleLine = new DataGridViewTextBoxColumn();
            DeliveryInstructions_SingleLine = new DataGridViewTextBoxColumn();
            CustomerNr = new DataGridViewTextBoxColumn();
            CustomerOrginid = new DataGridViewTextBoxColumn();
            CustomerId = new DataGridViewTextBoxColumn();
            kticketnr = new DataGridViewTextBoxColumn();
            lastopenLocal = new DataGridViewTextBoxColumn();
            kitchenprintedLocal = new DataGridViewTextBoxColumn();
            voidkitchenprintedLocal = new DataGridViewTextBoxColumn();
            changekitchenprintedLocal = new DataGridViewTextBoxColumn();
            voidprintedLocal = new DataGridViewTextBoxColumn();
            changeprintedLocal = new DataGridViewTextBoxColumn();
            copies_qty = new DataGridViewTextBoxColumn();
            copiedLocal = new DataGridViewTextBoxColumn();
            rp_changedLocal = new DataGridViewTextBoxColumn();
            rp_changed_qty = new DataGridViewTextBoxColumn();
            rp_changed_firstLocal = new DataGridViewTextBoxColumn();
            OrginTypeDisplay = new DataGridViewTextBoxColumn();
            OrginStatusDisplay = new DataGridViewTextBoxColumn();
            OrginExtStatusDisplay = new DataGridViewTextBoxColumn();
            orginid = new DataGridViewTextBoxColumn();
            orginguid = new DataGridViewTextBoxColumn();
            orginorderedLocal = new DataGridViewTextBoxColumn();
            ly_typeEnum = new DataGridViewTextBoxColumn();
            loop_orderid = new DataGridViewTextBoxColumn();
            loop_status = new DataGridViewTextBoxColumn();
            loop_autocreate = new DataGridViewTextBoxColumn();
            total_comm_brutto = new DataGridViewTextBoxColumn();
            CommUserExeName = new DataGridViewTextBoxColumn();
            commtypeEnum = new DataGridViewTextBoxColumn();
            CommUserId = new DataGridViewTextBoxColumn();
            CommUserName = new DataGridViewTextBoxColumn();
            preordermsg = new DataGridViewTextBoxColumn();
            preorderedLocal = new DataGridViewTextBoxColumn();
            splittedLocal = new DataGridViewTextBoxColumn();
            paylinktel = new DataGridViewTextBoxColumn();
            paylinktelsentLocal = new DataGridViewTextBoxColumn();
            calculatedLocal = new DataGridViewTextBoxColumn();
            modifiedLocal = new DataGridViewTextBoxColumn();
            id = new DataGridViewTextBoxColumn();
            idx = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)gbSearch).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gbSearch.Panel).BeginInit();
            gbSearch.Panel.SuspendLayout();
            gbSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pAdvancedSearch).BeginInit();
            pAdvancedSearch.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel6.SuspendLayout();
            tableLayoutPanel5.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            tableLayoutPanel7.SuspendLayout();
            tableLayoutPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pSimpleSearch).BeginInit();
            pSimpleSearch.SuspendLayout();
            flowStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvMain).BeginInit();
            cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bsMain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelButtons).BeginInit();
            panelButtons.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).BeginInit();
            kryptonPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // gbSearch
            // 
            resources.ApplyResources(gbSearch, "gbSearch");
            gbSearch.Name = "gbSearch";
            gbSearch.Panel.Controls.Add(pAdvancedSearch);
            gbSearch.Panel.Controls.Add(pSimpleSearch);
            gbSearch.Values.Heading = resources.GetString("gbSearch.Values.Heading");
            // 
            // pAdvancedSearch
            // 
            pAdvancedSearch.Controls.Add(tableLayoutPanel2);
            resources.ApplyResources(pAdvancedSearch, "pAdvancedSearch");
            pAdvancedSearch.Name = "pAdvancedSearch";
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(tableLayoutPanel6, 1, 0);
            tableLayoutPanel2.Controls.Add(kryptonLabel6, 0, 1);
            tableLayoutPanel2.Controls.Add(tableLayoutPanel5, 4, 1);
            tableLayoutPanel2.Controls.Add(kryptonLabel3, 0, 0);
            tableLayoutPanel2.Controls.Add(kryptonLabel7, 6, 1);
            tableLayoutPanel2.Controls.Add(kryptonLabel1, 6, 0);
            tableLayoutPanel2.Controls.Add(kryptonLabel4, 3, 1);
            tableLayoutPanel2.Controls.Add(kryptonLabel5, 3, 0);
            tableLayoutPanel2.Controls.Add(tableLayoutPanel3, 7, 0);
            tableLayoutPanel2.Controls.Add(tableLayoutPanel4, 4, 0);
            tableLayoutPanel2.Controls.Add(tableLayoutPanel7, 1, 1);
            tableLayoutPanel2.Controls.Add(tableLayoutPanel8, 7, 1);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(tableLayoutPanel6, "tableLayoutPanel6");
            tableLayoutPanel6.Controls.Add(btnCR_Clear, 1, 0);
            tableLayoutPanel6.Controls.Add(cbCR, 0, 0);
            tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // btnCR_Clear
            // 
            resources.ApplyResources(btnCR_Clear, "btnCR_Clear");
            btnCR_Clear.Name = "btnCR_Clear";
            btnCR_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnCR_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            btnCR_Clear.Values.Text = resources.GetString("btnCR_Clear.Values.Text");
            btnCR_Clear.Click += new EventHandler(btnCR_Clear_Click);
            // 
            // cbCR
            // 
            resources.ApplyResources(cbCR, "cbCR");
            cbCR.Name = "cbCR";
            cbCR.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            cbCR.TagRawBaseEntity = null;
            cbCR.Values.Text = resources.GetString("cbCR.Values.Text");
            cbCR.Click += new EventHandler(cbCR_Click);
            // 
            // kryptonLabel6
            // 
            resources.ApplyResources(kryptonLabel6, "kryptonLabel6");
            kryptonLabel6.Name = "kryptonLabel6";
            kryptonLabel6.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            kryptonLabel6.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            kryptonLabel6.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            kryptonLabel6.Values.Text = resources.GetString("kryptonLabel6.Values.Text");
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(tableLayoutPanel5, "tableLayoutPanel5");
            tableLayoutPanel5.Controls.Add(btnUser_Clear, 1, 0);
            tableLayoutPanel5.Controls.Add(cbUser, 0, 0);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // btnUser_Clear
            // 
            resources.ApplyResources(btnUser_Clear, "btnUser_Clear");
            btnUser_Clear.Name = "btnUser_Clear";
            btnUser_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnUser_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            btnUser_Clear.Values.Text = resources.GetString("btnUser_Clear.Values.Text");
            btnUser_Clear.Click += new EventHandler(btnUser_Clear_Click);
            // 
            // cbUser
            // 
            resources.ApplyResources(cbUser, "cbUser");
            cbUser.Name = "cbUser";
            cbUser.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            cbUser.TagRawBaseEntity = null;
            cbUser.Values.Text = resources.GetString("cbUser.Values.Text");
            cbUser.Click += new EventHandler(cbUser_Click);
            // 
            // kryptonLabel3
            // 
            resources.ApplyResources(kryptonLabel3, "kryptonLabel3");
            kryptonLabel3.Name = "kryptonLabel3";
            kryptonLabel3.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            kryptonLabel3.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            kryptonLabel3.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            kryptonLabel3.Values.Text = resources.GetString("kryptonLabel3.Values.Text");
            // 
            // kryptonLabel7
            // 
            resources.ApplyResources(kryptonLabel7, "kryptonLabel7");
            kryptonLabel7.Name = "kryptonLabel7";
            kryptonLabel7.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            kryptonLabel7.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            kryptonLabel7.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            kryptonLabel7.Values.Text = resources.GetString("kryptonLabel7.Values.Text");
            // 
            // kryptonLabel1
            // 
            resources.ApplyResources(kryptonLabel1, "kryptonLabel1");
            kryptonLabel1.Name = "kryptonLabel1";
            kryptonLabel1.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            kryptonLabel1.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            kryptonLabel1.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            kryptonLabel1.Values.Text = resources.GetString("kryptonLabel1.Values.Text");
            // 
            // kryptonLabel4
            // 
            resources.ApplyResources(kryptonLabel4, "kryptonLabel4");
            kryptonLabel4.Name = "kryptonLabel4";
            kryptonLabel4.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            kryptonLabel4.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            kryptonLabel4.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            kryptonLabel4.Values.Text = resources.GetString("kryptonLabel4.Values.Text");
            // 
            // kryptonLabel5
            // 
            resources.ApplyResources(kryptonLabel5, "kryptonLabel5");
            kryptonLabel5.Name = "kryptonLabel5";
            kryptonLabel5.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            kryptonLabel5.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            kryptonLabel5.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            kryptonLabel5.Values.Text = resources.GetString("kryptonLabel5.Values.Text");
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
            tableLayoutPanel3.Controls.Add(btnPriceLevel_Clear, 1, 0);
            tableLayoutPanel3.Controls.Add(cbPriceLevel, 0, 0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // btnPriceLevel_Clear
            // 
            resources.ApplyResources(btnPriceLevel_Clear, "btnPriceLevel_Clear");
            btnPriceLevel_Clear.Name = "btnPriceLevel_Clear";
            btnPriceLevel_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnPriceLevel_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            btnPriceLevel_Clear.Values.Text = resources.GetString("btnPriceLevel_Clear.Values.Text");
            btnPriceLevel_Clear.Click += new EventHandler(btnPriceLevel_Clear_Click);
            // 
            // cbPriceLevel
            // 
            resources.ApplyResources(cbPriceLevel, "cbPriceLevel");
            cbPriceLevel.Name = "cbPriceLevel";
            cbPriceLevel.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            cbPriceLevel.TagRawBaseEntity = null;
            cbPriceLevel.Values.Text = resources.GetString("cbPriceLevel.Values.Text");
            cbPriceLevel.Click += new EventHandler(cbPriceLevel_Click);
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(tableLayoutPanel4, "tableLayoutPanel4");
            tableLayoutPanel4.Controls.Add(cbCustomer, 0, 0);
            tableLayoutPanel4.Controls.Add(btnCustomer_Clear, 1, 0);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // cbCustomer
            // 
            resources.ApplyResources(cbCustomer, "cbCustomer");
            cbCustomer.Name = "cbCustomer";
            cbCustomer.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            cbCustomer.TagRawBaseEntity = null;
            cbCustomer.Values.Text = resources.GetString("cbCustomer.Values.Text");
            cbCustomer.Click += new EventHandler(cbCustomer_Click);
            // 
            // btnCustomer_Clear
            // 
            resources.ApplyResources(btnCustomer_Clear, "btnCustomer_Clear");
            btnCustomer_Clear.Name = "btnCustomer_Clear";
            btnCustomer_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnCustomer_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            btnCustomer_Clear.Values.Text = resources.GetString("btnCustomer_Clear.Values.Text");
            btnCustomer_Clear.Click += new EventHandler(btnCustomer_Clear_Click);
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(tableLayoutPanel7, "tableLayoutPanel7");
            tableLayoutPanel7.Controls.Add(btnDesk_Clear, 1, 0);
            tableLayoutPanel7.Controls.Add(cbDesk, 0, 0);
            tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // btnDesk_Clear
            // 
            resources.ApplyResources(btnDesk_Clear, "btnDesk_Clear");
            btnDesk_Clear.Name = "btnDesk_Clear";
            btnDesk_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnDesk_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            btnDesk_Clear.Values.Text = resources.GetString("btnDesk_Clear.Values.Text");
            btnDesk_Clear.Click += new EventHandler(btnDesk_Clear_Click);
            // 
            // cbDesk
            // 
            resources.ApplyResources(cbDesk, "cbDesk");
            cbDesk.Name = "cbDesk";
            cbDesk.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            cbDesk.TagRawBaseEntity = null;
            cbDesk.Values.Text = resources.GetString("cbDesk.Values.Text");
            cbDesk.Click += new EventHandler(cbDesk_Click);
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(tableLayoutPanel8, "tableLayoutPanel8");
            tableLayoutPanel8.Controls.Add(btnId_Clear, 1, 0);
            tableLayoutPanel8.Controls.Add(tbId, 0, 0);
            tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // btnId_Clear
            // 
            resources.ApplyResources(btnId_Clear, "btnId_Clear");
            btnId_Clear.Name = "btnId_Clear";
            btnId_Clear.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnId_Clear.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            btnId_Clear.Values.Text = resources.GetString("btnId_Clear.Values.Text");
            btnId_Clear.Click += new EventHandler(btnId_Clear_Click);
            // 
            // tbId
            // 
            resources.ApplyResources(tbId, "tbId");
            tbId.KeyboardCheckGlobalFirst = true;
            tbId.KeyboardISACTIVE = true;
            tbId.KeyboardLocalOn = true;
            tbId.KeyboardUseNumericOnly = false;
            tbId.KeyboardUseNumericTextMode = false;
            tbId.Name = "tbId";
            tbId.OmitAutomaticUppercase = false;
            tbId.OmitNewLineChars = false;
            // 
            // pSimpleSearch
            // 
            resources.ApplyResources(pSimpleSearch, "pSimpleSearch");
            pSimpleSearch.Controls.Add(flowStatus);
            pSimpleSearch.Controls.Add(filterDates);
            pSimpleSearch.Controls.Add(bAdvancedSearch);
            pSimpleSearch.Controls.Add(btnSearch);
            pSimpleSearch.Controls.Add(btnReset);
            pSimpleSearch.Name = "pSimpleSearch";
            // 
            // flowStatus
            // 
            resources.ApplyResources(flowStatus, "flowStatus");
            flowStatus.BackColor = System.Drawing.Color.Transparent;
            flowStatus.Controls.Add(bStatusPreOrder);
            flowStatus.Controls.Add(bStatusPending);
            flowStatus.Controls.Add(bStatusFinished);
            flowStatus.Controls.Add(bStatusDeleted);
            flowStatus.Controls.Add(bStatusVoided);
            flowStatus.Name = "flowStatus";
            // 
            // bStatusPreOrder
            // 
            bStatusPreOrder.Checked = true;
            resources.ApplyResources(bStatusPreOrder, "bStatusPreOrder");
            bStatusPreOrder.CheckState = CheckState.Checked;
            bStatusPreOrder.Name = "bStatusPreOrder";
            bStatusPreOrder.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            bStatusPreOrder.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            bStatusPreOrder.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            bStatusPreOrder.Values.Text = resources.GetString("bStatusPreOrder.Values.Text");
            // 
            // bStatusPending
            // 
            bStatusPending.Checked = true;
            resources.ApplyResources(bStatusPending, "bStatusPending");
            bStatusPending.CheckState = CheckState.Checked;
            bStatusPending.Name = "bStatusPending";
            bStatusPending.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            bStatusPending.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            bStatusPending.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            bStatusPending.Values.Text = resources.GetString("bStatusPending.Values.Text");
            // 
            // bStatusFinished
            // 
            bStatusFinished.Checked = true;
            resources.ApplyResources(bStatusFinished, "bStatusFinished");
            bStatusFinished.CheckState = CheckState.Checked;
            bStatusFinished.Name = "bStatusFinished";
            bStatusFinished.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            bStatusFinished.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            bStatusFinished.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            bStatusFinished.Values.Text = resources.GetString("bStatusFinished.Values.Text");
            // 
            // bStatusDeleted
            // 
            resources.ApplyResources(bStatusDeleted, "bStatusDeleted");
            bStatusDeleted.Name = "bStatusDeleted";
            bStatusDeleted.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            bStatusDeleted.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            bStatusDeleted.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            bStatusDeleted.Values.Text = resources.GetString("bStatusDeleted.Values.Text");
            // 
            // bStatusVoided
            // 
            bStatusVoided.Checked = true;
            resources.ApplyResources(bStatusVoided, "bStatusVoided");
            bStatusVoided.CheckState = CheckState.Checked;
            bStatusVoided.Name = "bStatusVoided";
            bStatusVoided.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            bStatusVoided.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F);
            bStatusVoided.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            bStatusVoided.Values.Text = resources.GetString("bStatusVoided.Values.Text");
            // 
            // filterDates
            // 
            filterDates.AllowClockin = true;
            filterDates.AllowDate = true;
            filterDates.AllowEOD = true;
            resources.ApplyResources(filterDates, "filterDates");
            filterDates.BackColor = System.Drawing.Color.Transparent;
            filterDates.Name = "filterDates";
            filterDates.SharableFilter = true;
            // 
            // bAdvancedSearch
            // 
            resources.ApplyResources(bAdvancedSearch, "bAdvancedSearch");
            bAdvancedSearch.Name = "bAdvancedSearch";
            bAdvancedSearch.StateCommon.ShortText.Color1 = System.Drawing.Color.Black;
            bAdvancedSearch.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            bAdvancedSearch.StateCommon.ShortText.MultiLineH = PaletteRelativeAlign.Center;
            bAdvancedSearch.Values.Text = resources.GetString("bAdvancedSearch.Values.Text");
            bAdvancedSearch.CheckedChanged += new EventHandler(bAdvancedSearch_CheckedChanged);
            // 
            // btnSearch
            // 
            resources.ApplyResources(btnSearch, "btnSearch");
            btnSearch.Name = "btnSearch";
            btnSearch.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Green;
            btnSearch.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold);
            btnSearch.Values.Text = resources.GetString("btnSearch.Values.Text");
            btnSearch.Click += new EventHandler(btnSearch_Click);
            // 
            // btnReset
            // 
            resources.ApplyResources(btnReset, "btnReset");
            btnReset.Name = "btnReset";
            btnReset.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Red;
            btnReset.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold);
            btnReset.Values.Text = resources.GetString("btnReset.Values.Text");
            btnReset.Click += new EventHandler(btnReset_Click);
            // 
            // dgvMain
            // 
            dgvMain.AllowUserToAddRows = false;
            dgvMain.AllowUserToDeleteRows = false;
            dgvMain.AutoGenerateColumns = false;
            dgvMain.BorderStyle = BorderStyle.None;
            dgvMain.Columns.AddRange(new DataGridViewColumn[] {
                StatusEnum,
                TypeName,
                col_PriceLevelName,
                finalized,
                UserName,
                CashRegisterNr,
                nrDataGridViewTextBoxColumn,
                EodNr,
                nr,
                ClockinUserName,
                ClockinUserJobName,
                deskname,
                descr,
                guestsqty,
                totalbruttoDataGridViewTextBoxColumn,
                total_discount_brutto,
                discount_brutto,
                discount_rate,
                DiscountName,
                discountcomment,
                DiscountUserName,
                DiscountExeUserName,
                rp_tip_brutto,
                printedDataGridViewTextBoxColumn,
                printed_qty,
                printed_first,
                reprinted_firstLocal,
                openTimeSpan,
                OpenDurationTotalSeconds,
                OpenDurationTotalMinutes,
                createdLocal,
                CreatedUserName,
                crnr,
                LastUserName,
                CashupName,
                CashupNr,
                DrawerPOSDisplay,
                CustomerName,
                CustomerTelWithAreaCode,
                DeliveryAddress_SingleLine,
                DeliveryInstructions_SingleLine,
                CustomerNr,
                CustomerOrginid,
                CustomerId,
                kticketnr,
                lastopenLocal,
                kitchenprintedLocal,
                voidkitchenprintedLocal,
                changekitchenprintedLocal,
                voidprintedLocal,
                changeprintedLocal,
                copies_qty,
                copiedLocal,
                rp_changedLocal,
                rp_changed_qty,
                rp_changed_firstLocal,
                OrginTypeDisplay,
                OrginStatusDisplay,
                OrginExtStatusDisplay,
                orginid,
                orginguid,
                orginorderedLocal,
                ly_typeEnum,
                loop_orderid,
                loop_status,
                loop_autocreate,
                total_comm_brutto,
                CommUserExeName,
                commtypeEnum,
                CommUserId,
                CommUserName,
                preordermsg,
                preorderedLocal,
                splittedLocal,
                paylinktel,
                paylinktelsentLocal,
                calculatedLocal,
                modifiedLocal,
                id,
                idx});
            dgvMain.ContextMenuStrip = cmsMain;
            dgvMain.DataSource = bsMain;
            resources.ApplyResources(dgvMain, "dgvMain");
            dgvMain.EnableSelectionColumn = false;
            dgvMain.Name = "dgvMain";
            dgvMain.ReadOnly = true;
            dgvMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvMain.CellFormatting += new DataGridViewCellFormattingEventHandler(dgvMain_CellFormatting);
            // 
            // cmsMain
            // 
            resources.ApplyResources(cmsMain, "cmsMain");
            cmsMain.Items.AddRange(new ToolStripItem[] {
                itemSelectAll,
                itemUnselectAll,
                toolStripSeparator2,
                itemExport,
                itemConfigColumns});
            cmsMain.Name = "cmsArticles";
            cmsMain.ShowImageMargin = false;
            // 
            // itemSelectAll
            // 
            itemSelectAll.Name = "itemSelectAll";
            resources.ApplyResources(itemSelectAll, "itemSelectAll");
            // 
            // itemUnselectAll
            // 
            itemUnselectAll.Name = "itemUnselectAll";
            resources.ApplyResources(itemUnselectAll, "itemUnselectAll");
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            // 
            // itemExport
            // 
            itemExport.Name = "itemExport";
            resources.ApplyResources(itemExport, "itemExport");
            // 
            // itemConfigColumns
            // 
            itemConfigColumns.Name = "itemConfigColumns";
            resources.ApplyResources(itemConfigColumns, "itemConfigColumns");
            // 
            // bsMain
            // 
            bsMain.DataSource = typeof(Receipts);
            // 
            // pNavigation
            // 
            pNavigation.BindingSource = bsMain;
            resources.ApplyResources(pNavigation, "pNavigation");
            pNavigation.Name = "pNavigation";
            pNavigation.RefreshButtonVisible = true;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(tableLayoutPanel1);
            resources.ApplyResources(panelButtons, "panelButtons");
            panelButtons.Name = "panelButtons";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(btnPrintZapperPaymentConfirmation, 4, 0);
            tableLayoutPanel1.Controls.Add(lPrintBtns, 0, 0);
            tableLayoutPanel1.Controls.Add(btnShowReceipt, 8, 0);
            tableLayoutPanel1.Controls.Add(btnShowDetails, 7, 0);
            tableLayoutPanel1.Controls.Add(kryptonLabel2, 6, 0);
            tableLayoutPanel1.Controls.Add(btnPrintInvoice, 2, 0);
            tableLayoutPanel1.Controls.Add(btnReceiptCopy, 1, 0);
            tableLayoutPanel1.Controls.Add(btnKitchenReSend, 3, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnPrintZapperPaymentConfirmation
            // 
            resources.ApplyResources(btnPrintZapperPaymentConfirmation, "btnPrintZapperPaymentConfirmation");
            btnPrintZapperPaymentConfirmation.Name = "btnPrintZapperPaymentConfirmation";
            btnPrintZapperPaymentConfirmation.StateCommon.Border.Color1 = System.Drawing.Color.Red;
            btnPrintZapperPaymentConfirmation.StateCommon.Border.DrawBorders = PaletteDrawBorders.All;
            btnPrintZapperPaymentConfirmation.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            btnPrintZapperPaymentConfirmation.StateCommon.Content.LongText.TextH = PaletteRelativeAlign.Near;
            btnPrintZapperPaymentConfirmation.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnPrintZapperPaymentConfirmation.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F);
            btnPrintZapperPaymentConfirmation.StateCommon.Content.ShortText.MultiLineH = PaletteRelativeAlign.Center;
            btnPrintZapperPaymentConfirmation.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnPrintZapperPaymentConfirmation.Values.Text = resources.GetString("btnPrintZapperPaymentConfirmation.Values.Text");
            btnPrintZapperPaymentConfirmation.Click += new EventHandler(btnPrintZapperPaymentConfirmation_Click);
            // 
            // lPrintBtns
            // 
            resources.ApplyResources(lPrintBtns, "lPrintBtns");
            lPrintBtns.Name = "lPrintBtns";
            lPrintBtns.StateCommon.ShortText.Color1 = System.Drawing.Color.Blue;
            lPrintBtns.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 9F);
            lPrintBtns.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            lPrintBtns.Values.Text = resources.GetString("lPrintBtns.Values.Text");
            // 
            // btnShowReceipt
            // 
            resources.ApplyResources(btnShowReceipt, "btnShowReceipt");
            btnShowReceipt.Name = "btnShowReceipt";
            btnShowReceipt.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            btnShowReceipt.StateCommon.Content.LongText.TextH = PaletteRelativeAlign.Near;
            btnShowReceipt.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            btnShowReceipt.StateCommon.Content.ShortText.MultiLineH = PaletteRelativeAlign.Center;
            btnShowReceipt.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnShowReceipt.Values.Text = resources.GetString("btnShowReceipt.Values.Text");
            btnShowReceipt.Click += new EventHandler(btnShowReceipt_Click);
            // 
            // btnShowDetails
            // 
            resources.ApplyResources(btnShowDetails, "btnShowDetails");
            btnShowDetails.Name = "btnShowDetails";
            btnShowDetails.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            btnShowDetails.StateCommon.Content.LongText.TextH = PaletteRelativeAlign.Near;
            btnShowDetails.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F);
            btnShowDetails.StateCommon.Content.ShortText.MultiLineH = PaletteRelativeAlign.Center;
            btnShowDetails.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnShowDetails.Values.Text = resources.GetString("btnShowDetails.Values.Text");
            btnShowDetails.Click += new EventHandler(btnShowDetails_Click);
            // 
            // kryptonLabel2
            // 
            resources.ApplyResources(kryptonLabel2, "kryptonLabel2");
            kryptonLabel2.Name = "kryptonLabel2";
            kryptonLabel2.StateCommon.ShortText.Font = new System.Drawing.Font("Verdana", 9F);
            kryptonLabel2.StateCommon.ShortText.TextH = PaletteRelativeAlign.Far;
            kryptonLabel2.Values.Text = resources.GetString("kryptonLabel2.Values.Text");
            // 
            // btnPrintInvoice
            // 
            resources.ApplyResources(btnPrintInvoice, "btnPrintInvoice");
            btnPrintInvoice.Name = "btnPrintInvoice";
            btnPrintInvoice.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            btnPrintInvoice.StateCommon.Content.LongText.TextH = PaletteRelativeAlign.Near;
            btnPrintInvoice.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnPrintInvoice.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F);
            btnPrintInvoice.StateCommon.Content.ShortText.MultiLineH = PaletteRelativeAlign.Center;
            btnPrintInvoice.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnPrintInvoice.Values.Text = resources.GetString("btnPrintInvoice.Values.Text");
            btnPrintInvoice.Click += new EventHandler(btnPrintInvoice_Click);
            // 
            // btnReceiptCopy
            // 
            resources.ApplyResources(btnReceiptCopy, "btnReceiptCopy");
            btnReceiptCopy.Name = "btnReceiptCopy";
            btnReceiptCopy.StateCommon.Border.Color1 = System.Drawing.Color.Red;
            btnReceiptCopy.StateCommon.Border.DrawBorders = PaletteDrawBorders.All;
            btnReceiptCopy.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            btnReceiptCopy.StateCommon.Content.LongText.TextH = PaletteRelativeAlign.Near;
            btnReceiptCopy.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnReceiptCopy.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F);
            btnReceiptCopy.StateCommon.Content.ShortText.MultiLineH = PaletteRelativeAlign.Center;
            btnReceiptCopy.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnReceiptCopy.Values.Text = resources.GetString("btnReceiptCopy.Values.Text");
            btnReceiptCopy.Click += new EventHandler(btnReceiptCopy_Click);
            // 
            // btnKitchenReSend
            // 
            resources.ApplyResources(btnKitchenReSend, "btnKitchenReSend");
            btnKitchenReSend.Name = "btnKitchenReSend";
            btnKitchenReSend.StateCommon.Border.Color1 = System.Drawing.Color.Red;
            btnKitchenReSend.StateCommon.Border.DrawBorders = PaletteDrawBorders.All;
            btnKitchenReSend.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 8.25F);
            btnKitchenReSend.StateCommon.Content.LongText.TextH = PaletteRelativeAlign.Near;
            btnKitchenReSend.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.Blue;
            btnKitchenReSend.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F);
            btnKitchenReSend.StateCommon.Content.ShortText.MultiLineH = PaletteRelativeAlign.Center;
            btnKitchenReSend.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.Gray;
            btnKitchenReSend.Values.Text = resources.GetString("btnKitchenReSend.Values.Text");
            btnKitchenReSend.Click += new EventHandler(btnKitchenReSend_Click);
            // 
            // kryptonPanel1
            // 
            kryptonPanel1.Controls.Add(dgvMain);
            kryptonPanel1.Controls.Add(pNavigation);
            kryptonPanel1.Controls.Add(gbSearch);
            kryptonPanel1.Controls.Add(panelButtons);
            resources.ApplyResources(kryptonPanel1, "kryptonPanel1");
            kryptonPanel1.Name = "kryptonPanel1";
            // 
            // StatusEnum
            // 
            StatusEnum.DataPropertyName = "StatusDisplay";
            resources.ApplyResources(StatusEnum, "StatusEnum");
            StatusEnum.Name = "StatusEnum";
            StatusEnum.ReadOnly = true;
            // 
            // TypeName
            // 
            TypeName.DataPropertyName = "TypeDisplay";
            resources.ApplyResources(TypeName, "TypeName");
            TypeName.Name = "TypeName";
            TypeName.ReadOnly = true;
            // 
            // col_PriceLevelName
            // 
            col_PriceLevelName.DataPropertyName = "PriceLevelName";
            resources.ApplyResources(col_PriceLevelName, "col_PriceLevelName");
            col_PriceLevelName.Name = "col_PriceLevelName";
            col_PriceLevelName.ReadOnly = true;
            // 
            // finalized
            // 
            finalized.DataPropertyName = "finalizedLocal";
            dataGridViewCellStyle1.Format = "G";
            finalized.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(finalized, "finalized");
            finalized.Name = "finalized";
            finalized.ReadOnly = true;
            // 
            // UserName
            // 
            UserName.DataPropertyName = "UserName";
            resources.ApplyResources(UserName, "UserName");
            UserName.Name = "UserName";
            UserName.ReadOnly = true;
            // 
            // CashRegisterNr
            // 
            CashRegisterNr.DataPropertyName = "CashRegisterNr";
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            CashRegisterNr.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(CashRegisterNr, "CashRegisterNr");
            CashRegisterNr.Name = "CashRegisterNr";
            CashRegisterNr.ReadOnly = true;
            // 
            // nrDataGridViewTextBoxColumn
            // 
            nrDataGridViewTextBoxColumn.DataPropertyName = "Number";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleRight;
            nrDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(nrDataGridViewTextBoxColumn, "nrDataGridViewTextBoxColumn");
            nrDataGridViewTextBoxColumn.Name = "nrDataGridViewTextBoxColumn";
            nrDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // EodNr
            // 
            EodNr.DataPropertyName = "eodnr";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleRight;
            EodNr.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(EodNr, "EodNr");
            EodNr.Name = "EodNr";
            EodNr.ReadOnly = true;
            // 
            // nr
            // 
            nr.DataPropertyName = "nr";
            resources.ApplyResources(nr, "nr");
            nr.Name = "nr";
            nr.ReadOnly = true;
            // 
            // ClockinUserName
            // 
            ClockinUserName.DataPropertyName = "ClockinUserName";
            resources.ApplyResources(ClockinUserName, "ClockinUserName");
            ClockinUserName.Name = "ClockinUserName";
            ClockinUserName.ReadOnly = true;
            // 
            // ClockinUserJobName
            // 
            ClockinUserJobName.DataPropertyName = "ClockinUserJobName";
            resources.ApplyResources(ClockinUserJobName, "ClockinUserJobName");
            ClockinUserJobName.Name = "ClockinUserJobName";
            ClockinUserJobName.ReadOnly = true;
            // 
            // deskname
            // 
            deskname.DataPropertyName = "DeskAndSeatName";
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleRight;
            deskname.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(deskname, "deskname");
            deskname.Name = "deskname";
            deskname.ReadOnly = true;
            // 
            // descr
            // 
            descr.DataPropertyName = "descr";
            resources.ApplyResources(descr, "descr");
            descr.Name = "descr";
            descr.ReadOnly = true;
            // 
            // guestsqty
            // 
            guestsqty.DataPropertyName = "guestsqty";
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleRight;
            guestsqty.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(guestsqty, "guestsqty");
            guestsqty.Name = "guestsqty";
            guestsqty.ReadOnly = true;
            // 
            // totalbruttoDataGridViewTextBoxColumn
            // 
            totalbruttoDataGridViewTextBoxColumn.DataPropertyName = "total_brutto";
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "N2";
            totalbruttoDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(totalbruttoDataGridViewTextBoxColumn, "totalbruttoDataGridViewTextBoxColumn");
            totalbruttoDataGridViewTextBoxColumn.Name = "totalbruttoDataGridViewTextBoxColumn";
            totalbruttoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // total_discount_brutto
            // 
            total_discount_brutto.DataPropertyName = "total_discount_brutto";
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "N2";
            total_discount_brutto.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(total_discount_brutto, "total_discount_brutto");
            total_discount_brutto.Name = "total_discount_brutto";
            total_discount_brutto.ReadOnly = true;
            // 
            // discount_brutto
            // 
            discount_brutto.DataPropertyName = "discount_brutto";
            dataGridViewCellStyle9.Format = "N2";
            discount_brutto.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(discount_brutto, "discount_brutto");
            discount_brutto.Name = "discount_brutto";
            discount_brutto.ReadOnly = true;
            // 
            // discount_rate
            // 
            discount_rate.DataPropertyName = "discount_rate";
            dataGridViewCellStyle10.Format = "0.###%";
            discount_rate.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(discount_rate, "discount_rate");
            discount_rate.Name = "discount_rate";
            discount_rate.ReadOnly = true;
            // 
            // DiscountName
            // 
            DiscountName.DataPropertyName = "DiscountName";
            resources.ApplyResources(DiscountName, "DiscountName");
            DiscountName.Name = "DiscountName";
            DiscountName.ReadOnly = true;
            // 
            // discountcomment
            // 
            discountcomment.DataPropertyName = "discountcomment";
            resources.ApplyResources(discountcomment, "discountcomment");
            discountcomment.Name = "discountcomment";
            discountcomment.ReadOnly = true;
            // 
            // DiscountUserName
            // 
            DiscountUserName.DataPropertyName = "DiscountUserName";
            resources.ApplyResources(DiscountUserName, "DiscountUserName");
            DiscountUserName.Name = "DiscountUserName";
            DiscountUserName.ReadOnly = true;
            // 
            // DiscountExeUserName
            // 
            DiscountExeUserName.DataPropertyName = "DiscountExeUserName";
            resources.ApplyResources(DiscountExeUserName, "DiscountExeUserName");
            DiscountExeUserName.Name = "DiscountExeUserName";
            DiscountExeUserName.ReadOnly = true;
            // 
            // rp_tip_brutto
            // 
            rp_tip_brutto.DataPropertyName = "rp_tip_brutto";
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "N2";
            rp_tip_brutto.DefaultCellStyle = dataGridViewCellStyle11;
            resources.ApplyResources(rp_tip_brutto, "rp_tip_brutto");
            rp_tip_brutto.Name = "rp_tip_brutto";
            rp_tip_brutto.ReadOnly = true;
            // 
            // printedDataGridViewTextBoxColumn
            // 
            printedDataGridViewTextBoxColumn.DataPropertyName = "printedLocal";
            dataGridViewCellStyle12.Format = "G";
            printedDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle12;
            resources.ApplyResources(printedDataGridViewTextBoxColumn, "printedDataGridViewTextBoxColumn");
            printedDataGridViewTextBoxColumn.Name = "printedDataGridViewTextBoxColumn";
            printedDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // printed_qty
            // 
            printed_qty.DataPropertyName = "printed_qty";
            resources.ApplyResources(printed_qty, "printed_qty");
            printed_qty.Name = "printed_qty";
            printed_qty.ReadOnly = true;
            // 
            // printed_first
            // 
            printed_first.DataPropertyName = "printed_firstLocal";
            dataGridViewCellStyle13.Format = "G";
            printed_first.DefaultCellStyle = dataGridViewCellStyle13;
            resources.ApplyResources(printed_first, "printed_first");
            printed_first.Name = "printed_first";
            printed_first.ReadOnly = true;
            // 
            // reprinted_firstLocal
            // 
            reprinted_firstLocal.DataPropertyName = "reprinted_firstLocal";
            dataGridViewCellStyle14.Format = "G";
            reprinted_firstLocal.DefaultCellStyle = dataGridViewCellStyle14;
            resources.ApplyResources(reprinted_firstLocal, "reprinted_firstLocal");
            reprinted_firstLocal.Name = "reprinted_firstLocal";
            reprinted_firstLocal.ReadOnly = true;
            // 
            // openTimeSpan
            // 
            openTimeSpan.DataPropertyName = "OpenDurationHmmssDisplay";
            resources.ApplyResources(openTimeSpan, "openTimeSpan");
            openTimeSpan.Name = "openTimeSpan";
            openTimeSpan.ReadOnly = true;
            // 
            // OpenDurationTotalSeconds
            // 
            OpenDurationTotalSeconds.DataPropertyName = "OpenDurationTotalSeconds";
            resources.ApplyResources(OpenDurationTotalSeconds, "OpenDurationTotalSeconds");
            OpenDurationTotalSeconds.Name = "OpenDurationTotalSeconds";
            OpenDurationTotalSeconds.ReadOnly = true;
            // 
            // OpenDurationTotalMinutes
            // 
            OpenDurationTotalMinutes.DataPropertyName = "OpenDurationTotalMinutes";
            resources.ApplyResources(OpenDurationTotalMinutes, "OpenDurationTotalMinutes");
            OpenDurationTotalMinutes.Name = "OpenDurationTotalMinutes";
            OpenDurationTotalMinutes.ReadOnly = true;
            // 
            // createdLocal
            // 
            createdLocal.DataPropertyName = "createdLocal";
            dataGridViewCellStyle15.Format = "G";
            createdLocal.DefaultCellStyle = dataGridViewCellStyle15;
            resources.ApplyResources(createdLocal, "createdLocal");
            createdLocal.Name = "createdLocal";
            createdLocal.ReadOnly = true;
            // 
            // CreatedUserName
            // 
            CreatedUserName.DataPropertyName = "CreatedUserName";
            resources.ApplyResources(CreatedUserName, "CreatedUserName");
            CreatedUserName.Name = "CreatedUserName";
            CreatedUserName.ReadOnly = true;
            // 
            // crnr
            // 
            crnr.DataPropertyName = "crnr";
            dataGridViewCellStyle16.Alignment = DataGridViewContentAlignment.MiddleRight;
            crnr.DefaultCellStyle = dataGridViewCellStyle16;
            resources.ApplyResources(crnr, "crnr");
            crnr.Name = "crnr";
            crnr.ReadOnly = true;
            // 
            // LastUserName
            // 
            LastUserName.DataPropertyName = "LastUserName";
            resources.ApplyResources(LastUserName, "LastUserName");
            LastUserName.Name = "LastUserName";
            LastUserName.ReadOnly = true;
            // 
            // CashupName
            // 
            CashupName.DataPropertyName = "CashupName";
            resources.ApplyResources(CashupName, "CashupName");
            CashupName.Name = "CashupName";
            CashupName.ReadOnly = true;
            // 
            // CashupNr
            // 
            CashupNr.DataPropertyName = "CashupNr";
            resources.ApplyResources(CashupNr, "CashupNr");
            CashupNr.Name = "CashupNr";
            CashupNr.ReadOnly = true;
            // 
            // DrawerPOSDisplay
            // 
            DrawerPOSDisplay.DataPropertyName = "DrawerPOSDisplay";
            resources.ApplyResources(DrawerPOSDisplay, "DrawerPOSDisplay");
            DrawerPOSDisplay.Name = "DrawerPOSDisplay";
            DrawerPOSDisplay.ReadOnly = true;
            // 
            // CustomerName
            // 
            CustomerName.DataPropertyName = "DeliveryCustomerName";
            resources.ApplyResources(CustomerName, "CustomerName");
            CustomerName.Name = "CustomerName";
            CustomerName.ReadOnly = true;
            // 
            // CustomerTelWithAreaCode
            // 
            CustomerTelWithAreaCode.DataPropertyName = "DeliveryMobileNo";
            resources.ApplyResources(CustomerTelWithAreaCode, "CustomerTelWithAreaCode");
            CustomerTelWithAreaCode.Name = "CustomerTelWithAreaCode";
            CustomerTelWithAreaCode.ReadOnly = true;
            // 
            // DeliveryAddress_SingleLine
            // 
            DeliveryAddress_SingleLine.DataPropertyName = "DeliveryAddress_SingleLine";
            resources.ApplyResources(DeliveryAddress_SingleLine, "DeliveryAddress_SingleLine");
            DeliveryAddress_SingleLine.Name = "DeliveryAddress_SingleLine";
            DeliveryAddress_SingleLine.ReadOnly = true;
            // 
            // DeliveryInstructions_SingleLine
            // 
            DeliveryInstructions_SingleLine.DataPropertyName = "DeliveryInstructions_SingleLine";
            resources.ApplyResources(DeliveryInstructions_SingleLine, "DeliveryInstructions_SingleLine");
            DeliveryInstructions_SingleLine.Name = "DeliveryInstructions_SingleLine";
            DeliveryInstructions_SingleLine.ReadOnly = true;
            // 
            // CustomerNr
            // 
            CustomerNr.DataPropertyName = "CustomerNr";
            resources.ApplyResources(CustomerNr, "CustomerNr");
            CustomerNr.Name = "CustomerNr";
            CustomerNr.ReadOnly = true;
            // 
            // CustomerOrginid
            // 
            CustomerOrginid.DataPropertyName = "CustomerOrginid";
            resources.ApplyResources(CustomerOrginid, "CustomerOrginid");
            CustomerOrginid.Name = "CustomerOrginid";
            CustomerOrginid.ReadOnly = true;
            // 
            // CustomerId
            // 
            CustomerId.DataPropertyName = "CustomerId";
            resources.ApplyResources(CustomerId, "CustomerId");
            CustomerId.Name = "CustomerId";
            CustomerId.ReadOnly = true;
            // 
            // kticketnr
            // 
            kticketnr.DataPropertyName = "kticketnr";
            resources.ApplyResources(kticketnr, "kticketnr");
            kticketnr.Name = "kticketnr";
            kticketnr.ReadOnly = true;
            // 
            // lastopenLocal
            // 
            lastopenLocal.DataPropertyName = "lastopenLocal";
            dataGridViewCellStyle17.Format = "G";
            lastopenLocal.DefaultCellStyle = dataGridViewCellStyle17;
            resources.ApplyResources(lastopenLocal, "lastopenLocal");
            lastopenLocal.Name = "lastopenLocal";
            lastopenLocal.ReadOnly = true;
            // 
            // kitchenprintedLocal
            // 
            kitchenprintedLocal.DataPropertyName = "kitchenprintedLocal";
            dataGridViewCellStyle18.Format = "G";
            kitchenprintedLocal.DefaultCellStyle = dataGridViewCellStyle18;
            resources.ApplyResources(kitchenprintedLocal, "kitchenprintedLocal");
            kitchenprintedLocal.Name = "kitchenprintedLocal";
            kitchenprintedLocal.ReadOnly = true;
            // 
            // voidkitchenprintedLocal
            // 
            voidkitchenprintedLocal.DataPropertyName = "voidkitchenprintedLocal";
            dataGridViewCellStyle19.Format = "G";
            voidkitchenprintedLocal.DefaultCellStyle = dataGridViewCellStyle19;
            resources.ApplyResources(voidkitchenprintedLocal, "voidkitchenprintedLocal");
            voidkitchenprintedLocal.Name = "voidkitchenprintedLocal";
            voidkitchenprintedLocal.ReadOnly = true;
            // 
            // changekitchenprintedLocal
            // 
            changekitchenprintedLocal.DataPropertyName = "changekitchenprintedLocal";
            dataGridViewCellStyle20.Format = "G";
            changekitchenprintedLocal.DefaultCellStyle = dataGridViewCellStyle20;
            resources.ApplyResources(changekitchenprintedLocal, "changekitchenprintedLocal");
            changekitchenprintedLocal.Name = "changekitchenprintedLocal";
            changekitchenprintedLocal.ReadOnly = true;
            // 
            // voidprintedLocal
            // 
            voidprintedLocal.DataPropertyName = "voidprintedLocal";
            dataGridViewCellStyle21.Format = "G";
            voidprintedLocal.DefaultCellStyle = dataGridViewCellStyle21;
            resources.ApplyResources(voidprintedLocal, "voidprintedLocal");
            voidprintedLocal.Name = "voidprintedLocal";
            voidprintedLocal.ReadOnly = true;
            // 
            // changeprintedLocal
            // 
            changeprintedLocal.DataPropertyName = "changeprintedLocal";
            dataGridViewCellStyle22.Format = "G";
            changeprintedLocal.DefaultCellStyle = dataGridViewCellStyle22;
            resources.ApplyResources(changeprintedLocal, "changeprintedLocal");
            changeprintedLocal.Name = "changeprintedLocal";
            changeprintedLocal.ReadOnly = true;
            // 
            // copies_qty
            // 
            copies_qty.DataPropertyName = "copies_qty";
            dataGridViewCellStyle23.Alignment = DataGridViewContentAlignment.MiddleRight;
            copies_qty.DefaultCellStyle = dataGridViewCellStyle23;
            resources.ApplyResources(copies_qty, "copies_qty");
            copies_qty.Name = "copies_qty";
            copies_qty.ReadOnly = true;
            // 
            // copiedLocal
            // 
            copiedLocal.DataPropertyName = "copiedLocal";
            dataGridViewCellStyle24.Format = "G";
            copiedLocal.DefaultCellStyle = dataGridViewCellStyle24;
            resources.ApplyResources(copiedLocal, "copiedLocal");
            copiedLocal.Name = "copiedLocal";
            copiedLocal.ReadOnly = true;
            // 
            // rp_changedLocal
            // 
            rp_changedLocal.DataPropertyName = "rp_changedLocal";
            dataGridViewCellStyle25.Format = "G";
            rp_changedLocal.DefaultCellStyle = dataGridViewCellStyle25;
            resources.ApplyResources(rp_changedLocal, "rp_changedLocal");
            rp_changedLocal.Name = "rp_changedLocal";
            rp_changedLocal.ReadOnly = true;
            // 
            // rp_changed_qty
            // 
            rp_changed_qty.DataPropertyName = "rp_changed_qty";
            resources.ApplyResources(rp_changed_qty, "rp_changed_qty");
            rp_changed_qty.Name = "rp_changed_qty";
            rp_changed_qty.ReadOnly = true;
            // 
            // rp_changed_firstLocal
            // 
            rp_changed_firstLocal.DataPropertyName = "rp_changed_firstLocal";
            dataGridViewCellStyle26.Format = "G";
            rp_changed_firstLocal.DefaultCellStyle = dataGridViewCellStyle26;
            resources.ApplyResources(rp_changed_firstLocal, "rp_changed_firstLocal");
            rp_changed_firstLocal.Name = "rp_changed_firstLocal";
            rp_changed_firstLocal.ReadOnly = true;
            // 
            // OrginTypeDisplay
            // 
            OrginTypeDisplay.DataPropertyName = "OrginTypeDisplay";
            resources.ApplyResources(OrginTypeDisplay, "OrginTypeDisplay");
            OrginTypeDisplay.Name = "OrginTypeDisplay";
            OrginTypeDisplay.ReadOnly = true;
            // 
            // OrginStatusDisplay
            // 
            OrginStatusDisplay.DataPropertyName = "OrginStatusDisplay";
            resources.ApplyResources(OrginStatusDisplay, "OrginStatusDisplay");
            OrginStatusDisplay.Name = "OrginStatusDisplay";
            OrginStatusDisplay.ReadOnly = true;
            // 
            // OrginExtStatusDisplay
            // 
            OrginExtStatusDisplay.DataPropertyName = "OrderStateName";
            resources.ApplyResources(OrginExtStatusDisplay, "OrginExtStatusDisplay");
            OrginExtStatusDisplay.Name = "OrginExtStatusDisplay";
            OrginExtStatusDisplay.ReadOnly = true;
            // 
            // orginid
            // 
            orginid.DataPropertyName = "orginid";
            resources.ApplyResources(orginid, "orginid");
            orginid.Name = "orginid";
            orginid.ReadOnly = true;
            // 
            // orginguid
            // 
            orginguid.DataPropertyName = "orginguid";
            resources.ApplyResources(orginguid, "orginguid");
            orginguid.Name = "orginguid";
            orginguid.ReadOnly = true;
            // 
            // orginorderedLocal
            // 
            orginorderedLocal.DataPropertyName = "orginorderedLocal";
            dataGridViewCellStyle27.Format = "G";
            orginorderedLocal.DefaultCellStyle = dataGridViewCellStyle27;
            resources.ApplyResources(orginorderedLocal, "orginorderedLocal");
            orginorderedLocal.Name = "orginorderedLocal";
            orginorderedLocal.ReadOnly = true;
            // 
            // ly_typeEnum
            // 
            ly_typeEnum.DataPropertyName = "ly_typeEnum";
            resources.ApplyResources(ly_typeEnum, "ly_typeEnum");
            ly_typeEnum.Name = "ly_typeEnum";
            ly_typeEnum.ReadOnly = true;
            // 
            // loop_orderid
            // 
            loop_orderid.DataPropertyName = "loop_orderid";
            resources.ApplyResources(loop_orderid, "loop_orderid");
            loop_orderid.Name = "loop_orderid";
            loop_orderid.ReadOnly = true;
            // 
            // loop_status
            // 
            loop_status.DataPropertyName = "loop_status";
            resources.ApplyResources(loop_status, "loop_status");
            loop_status.Name = "loop_status";
            loop_status.ReadOnly = true;
            // 
            // loop_autocreate
            // 
            loop_autocreate.DataPropertyName = "loop_autocreate";
            resources.ApplyResources(loop_autocreate, "loop_autocreate");
            loop_autocreate.Name = "loop_autocreate";
            loop_autocreate.ReadOnly = true;
            // 
            // total_comm_brutto
            // 
            total_comm_brutto.DataPropertyName = "total_comm_brutto";
            dataGridViewCellStyle28.Format = "N2";
            total_comm_brutto.DefaultCellStyle = dataGridViewCellStyle28;
            resources.ApplyResources(total_comm_brutto, "total_comm_brutto");
            total_comm_brutto.Name = "total_comm_brutto";
            total_comm_brutto.ReadOnly = true;
            // 
            // CommUserExeName
            // 
            CommUserExeName.DataPropertyName = "CommUserExeName";
            resources.ApplyResources(CommUserExeName, "CommUserExeName");
            CommUserExeName.Name = "CommUserExeName";
            CommUserExeName.ReadOnly = true;
            // 
            // commtypeEnum
            // 
            commtypeEnum.DataPropertyName = "commtypeEnum";
            resources.ApplyResources(commtypeEnum, "commtypeEnum");
            commtypeEnum.Name = "commtypeEnum";
            commtypeEnum.ReadOnly = true;
            // 
            // CommUserId
            // 
            CommUserId.DataPropertyName = "CommUserId";
            resources.ApplyResources(CommUserId, "CommUserId");
            CommUserId.Name = "CommUserId";
            CommUserId.ReadOnly = true;
            // 
            // CommUserName
            // 
            CommUserName.DataPropertyName = "CommUserName";
            resources.ApplyResources(CommUserName, "CommUserName");
            CommUserName.Name = "CommUserName";
            CommUserName.ReadOnly = true;
            // 
            // preordermsg
            // 
            preordermsg.DataPropertyName = "preordermsg";
            resources.ApplyResources(preordermsg, "preordermsg");
            preordermsg.Name = "preordermsg";
            preordermsg.ReadOnly = true;
            // 
            // preorderedLocal
            // 
            preorderedLocal.DataPropertyName = "preorderedLocal";
            dataGridViewCellStyle29.Format = "G";
            preorderedLocal.DefaultCellStyle = dataGridViewCellStyle29;
            resources.ApplyResources(preorderedLocal, "preorderedLocal");
            preorderedLocal.Name = "preorderedLocal";
            preorderedLocal.ReadOnly = true;
            // 
            // splittedLocal
            // 
            splittedLocal.DataPropertyName = "splittedLocal";
            dataGridViewCellStyle30.Format = "G";
            splittedLocal.DefaultCellStyle = dataGridViewCellStyle30;
            resources.ApplyResources(splittedLocal, "splittedLocal");
            splittedLocal.Name = "splittedLocal";
            splittedLocal.ReadOnly = true;
            // 
            // paylinktel
            // 
            paylinktel.DataPropertyName = "paylinktel";
            resources.ApplyResources(paylinktel, "paylinktel");
            paylinktel.Name = "paylinktel";
            paylinktel.ReadOnly = true;
            // 
            // paylinktelsentLocal
            // 
            paylinktelsentLocal.DataPropertyName = "paylinktelsentLocal";
            dataGridViewCellStyle31.Format = "G";
            paylinktelsentLocal.DefaultCellStyle = dataGridViewCellStyle31;
            resources.ApplyResources(paylinktelsentLocal, "paylinktelsentLocal");
            paylinktelsentLocal.Name = "paylinktelsentLocal";
            paylinktelsentLocal.ReadOnly = true;
            // 
            // calculatedLocal
            // 
            calculatedLocal.DataPropertyName = "calculatedLocal";
            dataGridViewCellStyle32.Format = "G";
            calculatedLocal.DefaultCellStyle = dataGridViewCellStyle32;
            resources.ApplyResources(calculatedLocal, "calculatedLocal");
            calculatedLocal.Name = "calculatedLocal";
            calculatedLocal.ReadOnly = true;
            // 
            // modifiedLocal
            // 
            modifiedLocal.DataPropertyName = "modifiedLocal";
            dataGridViewCellStyle33.Format = "G";
            modifiedLocal.DefaultCellStyle = dataGridViewCellStyle33;
            resources.ApplyResources(modifiedLocal, "modifiedLocal");
            modifiedLocal.Name = "modifiedLocal";
            modifiedLocal.ReadOnly = true;
            // 
            // id
            // 
            id.DataPropertyName = "id";
            resources.ApplyResources(id, "id");
            id.Name = "id";
            id.ReadOnly = true;
            // 
            // idx
            // 
            idx.DataPropertyName = "idx";
            resources.ApplyResources(idx, "idx");
            idx.Name = "idx";
            idx.ReadOnly = true;
            // 
            // ReceiptsUC
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(kryptonPanel1);
            Name = "ReceiptsUC";
            ((System.ComponentModel.ISupportInitialize)gbSearch.Panel).EndInit();
            gbSearch.Panel.ResumeLayout(false);
            gbSearch.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)gbSearch).EndInit();
            gbSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pAdvancedSearch).EndInit();
            pAdvancedSearch.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tableLayoutPanel6.ResumeLayout(false);
            tableLayoutPanel5.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel7.ResumeLayout(false);
            tableLayoutPanel8.ResumeLayout(false);
            tableLayoutPanel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pSimpleSearch).EndInit();
            pSimpleSearch.ResumeLayout(false);
            pSimpleSearch.PerformLayout();
            flowStatus.ResumeLayout(false);
            flowStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvMain).EndInit();
            cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)bsMain).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelButtons).EndInit();
            panelButtons.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)kryptonPanel1).EndInit();
            kryptonPanel1.ResumeLayout(false);
            kryptonPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
