/*
 * Shows kitchen tickets in a read-only grid, filtered by date or EOD range, ticket status and,
 * optionally, cash register, user, customer, desk and price level. A caller may preset the public
 * fields before Activate to lock the view to one receipt or to bumped tickets only. Activate
 * applies those presets and calls Reload; the base class then calls TemplateReloadMainlist, which
 * turns the current control state into SearchOptions and loads KTickets.List in the background.
 * The picker buttons keep their chosen entity in Tag, which is what the search reads. Their text
 * is only the label shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels.ArticlesMgmtUC;
using ePOS.GUI.AdminPanels.SystemMgmtUC;
using ePOS.GUI.Controls.Report;
using ePOS.GUI.Forms;
using GUIs.Common.Admin;
using GUIs.Raw;
using StandardDataDb;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.KTickets;
using StandardDataDb.Translate;
using StandardPure;
using StandardUtilities;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    internal partial class KTicketsUC : VS.VSKTicketsUC
    {
        /// <summary>
        /// When set before Activate, the search group box is hidden and this receipt is passed as a
        /// filter on every reload, so only its tickets are listed.
        /// </summary>
        public Receipts searchReceipt;
        /// <summary>
        /// Copied onto the receipt button's Visible in Activate, so changes after Activate have no
        /// effect until the next call.
        /// </summary>
        public bool showReceiptBtnVisible = true;
        /// <summary>
        /// When true, Activate forces the status filter to Bumped alone and hides the status
        /// checkboxes so the user cannot widen it.
        /// </summary>
        public bool searchBumpedOnly;

        public KTicketsUC()
        {
            // Must run first, because the designer creates the controls that the lines below and
            // every other member use.
            InitializeComponent();

            Text = "Ticket History";
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// These overrides hand the designer's grid, binding source, navigation bar and context
        /// menu items to the base class, which drives loading, selection, export and column setup
        /// through them.
        /// </summary>
        public override FastKryptonDataGridView Dgv => dgvMain;
        public override BindingSource Bs => bsMain;
        public override UpDownNavigation NavigationUpDown => pNavigation;
        public override ContextMenuStrip CmsMenu => cmsMain;
        public override ToolStripMenuItem CmsMenuItem_SelectAll => itemSelectAll;
        public override ToolStripMenuItem CmsMenuItem_SelectNone => itemUnselectAll;
        public override ToolStripMenuItem CmsMenuItem_ConfigColumns => itemConfigColumns;
        public override ToolStripMenuItem CmsMenuItem_Export => itemExport;
        public override string SecProfileAppSettsName => "secpro_bo_floordesigner";
        public override bool FrozenDgvReadonly => true;

        /// <summary>
        /// Applies the preset fields, then loads the list. Any exception is logged and reported as
        /// false rather than thrown to the caller.
        /// </summary>
        public override bool Activate()
        {
            try
            {
                // Disabling as well as hiding keeps the user from changing filters that would be
                // combined with the fixed receipt.
                if (searchReceipt != null)
                {
                    gbSearch.Enabled = false;
                    gbSearch.Visible = false;
                }

                if (searchBumpedOnly)
                {
                    // The checkboxes start checked from the designer, so Sent and Recalled must be
                    // unchecked here explicitly.
                    bStatusBumped.Checked = true;
                    bStatusRecalled.Checked = false;
                    bStatusSent.Checked = false;
                    flowStatus.Enabled = false;
                    flowStatus.Visible = false;
                }

                btnShowReceipt.Visible = showReceiptBtnVisible;

                Reload();

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
                return false;
            }
        }

        /// <summary>
        /// Goes through the base template with forceReload true, which ends up in
        /// TemplateReloadMainlist.
        /// </summary>
        public override bool Reload()
        {
            return TemplateBeginReloadEnd(true);
        }

        /// <summary>
        /// Returns false without loading when the date filter fails its own validation. Otherwise
        /// it starts the load and returns true at once, before the data arrive.
        /// </summary>
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            if (!filterDates.ValidateFields())
                return false;

            // A disabled date filter gives null here, and every EOD and date bound below becomes
            // null as well.
            var filterValues = filterDates.Enabled ? filterDates.GetValues().FirstOrDefaultNullSafe() : null;

            // Built from the three checkboxes. With all three checked the list is Sent, Bumped,
            // Recalled. With none checked an empty list is passed on as is.
            var statusList = new List<KTicketStatus>();
            if (bStatusSent.Checked)
                statusList.Add(KTicketStatus.Sent);
            if (bStatusBumped.Checked)
                statusList.Add(KTicketStatus.Bumped);
            if (bStatusRecalled.Checked)
                statusList.Add(KTicketStatus.Recalled);
            // The five entity filters are read from the picker Tags only while advanced search is
            // checked. Hiding the panel ignores earlier picks without clearing them, so checking
            // it again brings them back into effect.
            var searchOpt = new SearchOptions
            {
                fromEod = filterValues?.FromEod,
                toEod = filterValues?.ToEod,
                fromFinalized = filterValues?.FromDate,
                toFinalized = filterValues?.ToDate,
                statusList = statusList,
                cr = bAdvancedSearch.Checked ? cbCR.Tag as CashRegisters : null,
                user = bAdvancedSearch.Checked ? cbUser.Tag as Users : null,
                customer = bAdvancedSearch.Checked ? cbCustomer.Tag as Customers : null,
                desk = bAdvancedSearch.Checked ? cbDesk.Tag as Desks : null,
                pricelvl = bAdvancedSearch.Checked ? cbPriceLevel.Tag as PriceLevels : null,
                receipt = searchReceipt,
            };
            // The lambda captures searchOpt, so the query uses the filter values as they stood
            // when this method ran.
            TaskRunTemplateReloadMainlist(
                forceReload,
                () => KTickets.List(null, searchOpt)
            );

            return true;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                Reload();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }

        /// <summary>
        /// Resets the filters without reloading; the user still has to press Search. The status
        /// boxes are left alone while searchBumpedOnly has disabled or hidden them, so the
        /// bumped-only lock survives a reset.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                filterDates.ClearValue();
                if (flowStatus.Enabled && flowStatus.Visible)
                {
                    bStatusSent.Checked = true;
                    bStatusBumped.Checked = true;
                    bStatusRecalled.Checked = true;
                }

                // The clear handlers ignore both arguments, so passing null is fine.
                btnCR_Clear_Click(null, null);
                btnUser_Clear_Click(null, null);
                btnCustomer_Clear_Click(null, null);
                btnDesk_Clear_Click(null, null);
                btnPriceLevel_Clear_Click(null, null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }

        /// <summary>
        /// Shows or hides the advanced filter panel only. Whether its values count is decided in
        /// TemplateReloadMainlist.
        /// </summary>
        private void bAdvancedSearch_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                pAdvancedSearch.Visible = bAdvancedSearch.Checked;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }

        /// <summary>
        /// Opens the ticket's items in a popup list filtered to the selected ticket. It does
        /// nothing when no row is selected.
        /// </summary>
        private void btnShowTicket_Click(object sender, EventArgs e)
        {
            try
            {
                var entity = GetBsCurrent();
                if (entity == null) return;

                var uc = new KRItemsUC()
                {
                    searchKTicket = entity,
                };

                EntityPopup<KRItems>.Popup(null, uc, null, false, false, true, false, true, false, false, null, false, "&CLOSE");
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }

        private void btnShowReceipt_Click(object sender, EventArgs e)
        {
            try
            {
                var entity = GetBsCurrent();
                if (entity == null) return;

                // Loads the full receipt by the ticket's ReceiptId. A missing receipt ends the
                // handler silently.
                var receipt = Receipts.Get(null, entity.ReceiptId, "*");
                if (receipt == null) return;

                ReceiptPreviewForm.ShowPopup(receipt);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }

        private void btnShowKitchenReceipts_Click(object sender, EventArgs e)
        {
            try
            {
                var entity = GetBsCurrent();
                if (entity == null) return;

                // Reloads the ticket through GetSplit so that its items, their articles and device
                // groups, and the receipt are available below.
                entity = KTickets.GetSplit(null, entity.id, "*");
                if (entity == null) return;

                // Collects every device group of every article on the ticket, sorts by
                // displayweight and keeps one per id. For example, item A in Kitchen (weight 2)
                // and item B in Bar (1) and Kitchen (2) give Bar, Kitchen, Kitchen, which reduces
                // to Bar then Kitchen.
                foreach (var devGroup in entity.kritems
                                               .SelectMany(i => i.ritem.article.AllDevGroups)
                                               .OrderBy(g => g.displayweight)
                                               .GroupBy(g => g.id)
                                               .Select(x => x.First())
                )
                {
                    // Selects the items whose article is linked to this group. In the example
                    // above Bar gets B, and Kitchen gets A and B. A group with no matching item is
                    // skipped, so no empty preview opens.
                    var kRItemsOfDevGroup = entity.kritems.Select(i => i.ritem).Where(i => i.article.article2devgroups.Any(d => d.devgroup.id == devGroup.id)).ToList();
                    if (kRItemsOfDevGroup.Count == 0) continue;

                    // Renders one kitchen receipt per device group, using the ticket's type and
                    // sent time, and each is shown in its own preview window.
                    var content = Print2String.KitchenReceipt2String(entity.receipt, kRItemsOfDevGroup, entity.typeEnum, devGroup, entity.sent, 1, LType.NONE);

                    var formText = "Ticket #" + entity.Number + " (// " + devGroup.name + ")";
                    ReceiptPreviewForm.ShowPopup(formText, content);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof (KTicketsUC));
            }
        }

        private void cbCR_Click(object sender, EventArgs e)
        {
            try
            {
                // If the popup returns null, for example on cancel, the previous Tag is kept, so
                // the current choice stays in place. The register is labelled by its nr; the other
                // pickers use the entity's name.
                var entity = EntityPopup<CashRegisters>.Popup(null, new CRsUC(), cbCR.Tag as CashRegisters,
                    false, true, true, false, true, false, false) as CashRegisters ?? cbCR.Tag as CashRegisters;
                cbCR.Text = entity?.nr.ToString();
                cbCR.Tag = entity;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }
        /// <summary>
        /// Forwards a drop-down request to the click handler, so both open the same picker.
        /// </summary>
        private void cbCR_DropDown(object sender, Krypton.Toolkit.ContextPositionMenuArgs e)
        {
            cbCR_Click(sender, e);
        }
        /// <summary>
        /// Clearing both Text and Tag matters, because the search reads Tag and not the shown text.
        /// </summary>
        private void btnCR_Clear_Click(object sender, EventArgs e)
        {
            try
            {
                cbCR.Text = null;
                cbCR.Tag = null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }
        private void cbUser_Click(object sender, EventArgs e)
        {
            try
            {
                var entity = EntityPopup<Users>.Popup(null, new UsersUC(), cbUser.Tag as Users,
                    false, true, true, false, true, false, false) as Users ?? cbUser.Tag as Users;
                cbUser.Text = entity?.name;
                cbUser.Tag = entity;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }
        private void cbUser_DropDown(object sender, Krypton.Toolkit.ContextPositionMenuArgs e)
        {
            cbUser_Click(sender, e);
        }
        private void btnUser_Clear_Click(object sender, EventArgs e)
        {
            try
            {
                cbUser.Text = null;
                cbUser.Tag = null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }
        private void cbCustomer_Click(object sender, EventArgs e)
        {
            try
            {
                var entity = EntityPopup<Customers>.Popup(null, new CustomersUC(), cbCustomer.Tag as Customers,
                    false, true, true, false, true, false, false) as Customers ?? cbCustomer.Tag as Customers;
                cbCustomer.Text = entity?.name;
                cbCustomer.Tag = entity;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }
        private void cbCustomer_DropDown(object sender, Krypton.Toolkit.ContextPositionMenuArgs e)
        {
            cbCustomer_Click(sender, e);
        }
        private void btnCustomer_Clear_Click(object sender, EventArgs e)
        {
            try
            {
                cbCustomer.Text = null;
                cbCustomer.Tag = null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }
        private void cbDesk_Click(object sender, EventArgs e)
        {
            try
            {
                var entity = EntityPopup<Desks>.Popup(null, new DesksUC(), cbDesk.Tag as Desks,
                    false, true, true, false, true, false, false) as Desks ?? cbDesk.Tag as Desks;
                cbDesk.Text = entity?.name;
                cbDesk.Tag = entity;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }
        private void cbDesk_DropDown(object sender, Krypton.Toolkit.ContextPositionMenuArgs e)
        {
            cbDesk_Click(sender, e);
        }
        private void btnDesk_Clear_Click(object sender, EventArgs e)
        {
            try
            {
                cbDesk.Text = null;
                cbDesk.Tag = null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }
        private void cbPriceLevel_Click(object sender, EventArgs e)
        {
            try
            {
                var entity = EntityPopup<PriceLevels>.Popup(null, new PriceLevelsUC(), cbPriceLevel.Tag as PriceLevels,
                    false, true, true, false, true, false, false) as PriceLevels ?? cbPriceLevel.Tag as PriceLevels;
                cbPriceLevel.Text = entity?.name;
                cbPriceLevel.Tag = entity;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }
        private void cbPriceLevel_DropDown(object sender, Krypton.Toolkit.ContextPositionMenuArgs e)
        {
            cbPriceLevel_Click(sender, e);
        }
        private void btnPriceLevel_Clear_Click(object sender, EventArgs e)
        {
            try
            {
                cbPriceLevel.Text = null;
                cbPriceLevel.Tag = null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(KTicketsUC));
            }
        }
    }
}
