/*
 * Keeps the group-by and order-state button strips of the restaurant floor tab in step with the
 * receipts shown in flowOrders. For a new receipt, a button is added for its employee, price level
 * or order state, unless a button with the same id already exists, and it is placed in sorted
 * position. When a table control is removed, that button is dropped once no table left in
 * flowOrders refers to the same id. Each button is added to both its flow panel and the matching
 * check set, and removal undoes both. The rest shows a receipt popup for disabled tables while
 * logged out, toggles grid and button views, cycles the group-by and sort modes, and detaches from
 * the owner panel on dispose.
 */
#region using

using ePOS.GUI.Forms;
using GUIs;
using GUIs.Common;
using GUIs.Common.All;
using GUIs.Common.Restaurant;
using GUIs.Manager;
using GUIs.Raw;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.UserHistories;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using KryptonButton = Krypton.Toolkit.KryptonButton;

#endregion

namespace ePOS.GUI.Controls.Restaurant
{
    public partial class FloorsTab : UserControl
    {
        #region Events
        /// <summary>
        /// Picks the grouping entity from the receipt, the session user in Employee mode or the
        /// price level in Price_Level mode, then adds a button for it. With mode None the strip is
        /// left untouched.
        /// </summary>
        private void flowOrdersControlAdded_handleGroupBy(Receipts newReceipt)
        {
            try
            {
                FloorModeGroupBy GroupByMode = this.GroupByMode;
                if (GroupByMode == FloorModeGroupBy.None) return;

                RawBaseEntity groupByEntity = null;
                if (GroupByMode == FloorModeGroupBy.Employee)
                    groupByEntity = newReceipt.session.user;
                else if (GroupByMode == FloorModeGroupBy.Price_Level)
                    groupByEntity = newReceipt.pricelvl;

                FunctionCheckButton insertBeforeButton = null;
                foreach (FunctionCheckButton btn in this.flowGroupBy.Controls.OfType<FunctionCheckButton>())
                {
                    // The All button is not tied to one entity, so it is left out of both the
                    // duplicate check and the ordering.
                    if (btn == this.cbtnGroupByAll) continue;

                    RawBaseEntity entityOfButton = btn.Tag as RawBaseEntity;
                    // A button with the same id means this group is already listed, so nothing is
                    // added.
                    if (entityOfButton.GetId() == groupByEntity.GetId()) return;

                    // Once an insertion point is found, the loop keeps running only to look for
                    // duplicates further along.
                    if (insertBeforeButton != null) continue;

                    if (GroupByMode == FloorModeGroupBy.Employee)
                    {
                        // Employee buttons are kept in ordinal name order, and the new button goes
                        // before the first name that sorts after it. With buttons "Ann" and "Tom",
                        // a new "Mia" lands before "Tom". Ordinal order puts uppercase letters
                        // before lowercase.
                        if (entityOfButton != null && groupByEntity != null &&
                            string.CompareOrdinal(entityOfButton.name, groupByEntity.name) > 0)
                        {
                            insertBeforeButton = btn;
                        }
                    }
                    else if (GroupByMode == FloorModeGroupBy.Price_Level)
                    {
                        // Price levels are kept in ascending displayweight, with null counted as
                        // 0. With weights 1 and 5, a new weight of 3 goes before 5. An equal
                        // weight is not greater, so the new button goes after existing buttons
                        // with that weight.
                        if ((entityOfButton?.displayweight ?? 0) > (groupByEntity?.displayweight ?? 0))
                        {
                            insertBeforeButton = btn;
                        }
                    }
                }

                // The hidden sample button supplies the look, so every group button matches it.
                FunctionCheckButton newBtn = new FunctionCheckButton(groupByEntity, this.cbtnGroupBySample, true)
                {
                    MinimumSize = this.cbtnGroupBySample.MinimumSize,
                    TextWrapping = this.cbtnGroupBySample.TextWrapping,
                    AutoSize = this.cbtnGroupBySample.AutoSize,
                    FunctionNumber = FnNumbers.NotSet,
                    BgColorChecked = this.cbtnGroupBySample.BgColorChecked,
                    OriginalExtraText = null,
                    OriginalText = groupByEntity?.name ?? "<Unknown>"
                };

                // Add appends the button at the end. SetChildIndex then moves it to the found
                // button's index, which pushes that button and the ones after it back by one. If
                // no button was found, the new one stays last.
                this.flowGroupBy.Controls.Add(newBtn);
                if (insertBeforeButton != null)
                {
                    int index = this.flowGroupBy.Controls.GetChildIndex(insertBeforeButton);
                    this.flowGroupBy.Controls.SetChildIndex(newBtn, index);
                }

                // Also registered with the check set so it is checked and unchecked together with
                // the other buttons of the strip.
                this.checksetGroupBy.CheckButtons.Add(newBtn);
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failure part way through can leave the button in
                // the panel but not in the check set.
                TraceHelper.Ex(ex, typeof(FloorsTab));
            }
        }

        /// <summary>
        /// Same insert-in-order logic as the group-by strip, but it does not depend on GroupByMode
        /// and is always ordered by displayweight. A receipt without an order state is labelled
        /// "&lt;Not Set&gt;".
        /// </summary>
        private void flowOrdersControlAdded_handleOrderState(Receipts newReceipt)
        {
            try
            {
                RawBaseEntity groupByEntity = newReceipt.orderstate;
                
                FunctionCheckButton insertBeforeButton = null;
                foreach (FunctionCheckButton btn in this.flowOrderStates.Controls.OfType<FunctionCheckButton>())
                {
                    if (btn == this.cbtnOrderStateAll) continue;

                    RawBaseEntity entityOfButton = btn.Tag as RawBaseEntity;
                    if (entityOfButton.GetId() == groupByEntity.GetId()) return;

                    if (insertBeforeButton != null) continue;

                    if ((entityOfButton?.displayweight ?? 0) > (groupByEntity?.displayweight ?? 0))
                    {
                        insertBeforeButton = btn;
                    }
                }

                FunctionCheckButton newBtn = new FunctionCheckButton(groupByEntity, this.cbtnOsSample, true)
                {
                    MinimumSize = this.cbtnOsSample.MinimumSize,
                    TextWrapping = this.cbtnOsSample.TextWrapping,
                    AutoSize = this.cbtnOsSample.AutoSize,
                    FunctionNumber = FnNumbers.NotSet,
                    BgColorChecked = this.cbtnOsSample.BgColorChecked,
                    OriginalExtraText = null,
                    OriginalText = groupByEntity?.name ?? "<Not Set>"
                };

                this.flowOrderStates.Controls.Add(newBtn);
                if (insertBeforeButton != null)
                {
                    int index = this.flowOrderStates.Controls.GetChildIndex(insertBeforeButton);
                    this.flowOrderStates.Controls.SetChildIndex(newBtn, index);
                }

                this.checksetOrderStates.CheckButtons.Add(newBtn);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorsTab));
            }
        }

        /// <summary>
        /// Order-state buttons are handled only when order states are enabled. The group-by handler
        /// is always called and returns by itself in mode None.
        /// </summary>
        private void flowOrders_ControlRemoved(object sender, ControlEventArgs e)
        {
            try
            {
                // Controls that are not table controls, or that have no receipt, carry no group
                // and are ignored.
                Receipts rcpt = (e.Control as ITabTableCtrl)?.CurrentReceipt;
                if (rcpt == null) return;

                if (AppSetts.OrderStates_Enabled)
                {
                    this.flowOrdersControlRemoved_handleOrderState(rcpt);
                }
                this.flowOrdersControlRemoved_handleGroupBy(rcpt);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorsTab));
            }
        }

        private void flowOrdersControlRemoved_handleGroupBy(Receipts delReceipt)
        {
            try
            {
                FloorModeGroupBy mode = this.GroupByMode;
                if (mode == FloorModeGroupBy.None) return;

                // Any mode other than Employee uses the price-level id.
                Guid delEntId = mode == FloorModeGroupBy.Employee
                    ? delReceipt.UserId
                    : delReceipt.PriceLevelIdNotNull;

                // The button is kept while any table still in flowOrders shows a receipt with the
                // same id.
                foreach (ITabTableCtrl ctrlTable in this.flowOrders.Controls.OfType<ITabTableCtrl>())
                {
                    if (mode == FloorModeGroupBy.Employee)
                    {
                        if (ctrlTable.CurrentReceipt?.UserId == delEntId) return;
                    }
                    else if (mode == FloorModeGroupBy.Price_Level)
                    {
                        if (ctrlTable.CurrentReceipt?.PriceLevelIdNotNull == delEntId) return;
                    }
                }

                // The button is found by the id of its tag entity, skipping the All button. If
                // none matches, there is nothing to remove.
                FunctionCheckButton btn = this.flowGroupBy.Controls.OfType<FunctionCheckButton>()
                    .FirstOrDefault(c => (c.Tag as RawBaseEntity).GetId() == delEntId
                    && c != this.cbtnGroupByAll);
                if (btn == null) return;

                // It leaves the check set first, then the panel, and is then disposed.
                this.checksetGroupBy.CheckButtons.Remove(btn);
                this.flowGroupBy.ControlsRemoveAndDispose(btn);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorsTab));
            }
        }

        private void flowOrdersControlRemoved_handleOrderState(Receipts delReceipt)
        {
            try
            {
                // Same rule as for group-by: the button goes only when no table in flowOrders
                // still uses this order state.
                Guid delEntId = delReceipt.OrderStateIdNotNull;

                foreach (ITabTableCtrl ctrlTable in this.flowOrders.Controls.OfType<ITabTableCtrl>())
                {
                    if (ctrlTable.CurrentReceipt?.OrderStateIdNotNull == delEntId) return;
                }

                FunctionCheckButton btn = this.flowOrderStates.Controls.OfType<FunctionCheckButton>()
                    .FirstOrDefault(c => 
                    (c.Tag as RawBaseEntity).GetId() == delEntId
                    && c != this.cbtnOrderStateAll);
                if (btn == null) return;

                this.checksetOrderStates.CheckButtons.Remove(btn);
                this.flowOrderStates.ControlsRemoveAndDispose(btn);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorsTab));
            }
        }

        /// <summary>
        /// The popup is shown only when logged out and the setting asks for it.
        /// </summary>
        private void flowOrders_Click(object sender, EventArgs e)
        {
            if (DbVars.IsLoggedIn || !AppSetts.RestaurantShowPopupWhenLoggedOut)
                return;

            // The table under the cursor is found through client coordinates. The method goes on
            // only for a disabled table that holds a receipt, and clicks on enabled tables are
            // left alone.
            Control ctrl = this.flowOrders.GetChildAtPoint(
                this.flowOrders.PointToClient(Cursor.Position));
            if (ctrl == null || ctrl.Enabled)
                return;

            ITabTableCtrl ctrlTabTable = ctrl as ITabTableCtrl;
            if (ctrlTabTable == null)
                return;

            Receipts currReceipt = ctrlTabTable.CurrentReceipt;
            if (currReceipt == null)
                return;

            GUIsHelper.ShowDialogFormMainAndDispose(
                new ReceiptBasketForm(ctrl.Text, currReceipt, true), this);
        }
        #endregion

        #region Events for tabInside & btnViewGrid
        private void tabInside_SelectedPageChanged(object sender, EventArgs e)
        {
            // The button text names the view that is currently shown.
            this.btnViewGrid.OriginalText = this.tabInside.SelectedPage
                    == this.tpageViewGrid ? "GRID" : "DEFAULT";
            // Assigning ShowMode to itself runs its setter again, so the current mode is
            // re-applied for the newly selected page.
            this.ShowMode = this.ShowMode;
        }

        private void btnViewGrid_Click(object sender, EventArgs e)
        {
            this.tabInside.SelectedPage = this.tabInside.SelectedPage == this.tpageViewGrid 
                ? this.tpageViewBtn : this.tpageViewGrid;
        }

        private void btnGroupBy_Click(object sender, EventArgs e)
        {
            // Steps to the next group-by mode, back to the first after the last.
            var modes = (FloorModeGroupBy[])Enum.GetValues(typeof(FloorModeGroupBy));
            // With the values A, B, C and C as the current mode, (2 + 1) % 3 = 0, so the mode
            // wraps round to A.
            this.GroupByMode = modes[(Array.IndexOf(modes, this.GroupByMode) + 1) % modes.Length];
        }

        private void btnSortBy_Click(object sender, EventArgs e)
        {
            // Steps to the next sort mode, back to the first after the last.
            var modes = (FloorModeSortBy[])Enum.GetValues(typeof(FloorModeSortBy));
            // The sort mode wraps round the same way as the group-by mode.
            this.SortByMode = modes[(Array.IndexOf(modes, this.SortByMode) + 1) % modes.Length];
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Removes this tab's handlers from each owner-panel event, so a disposed tab is not
        /// reloaded or refreshed by later logins, reloads or mode changes. If the panel still
        /// points at this tab as its current floors tab, that reference is cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (OwnerMainPanel != null)
            {
                this.OwnerMainPanel.ActivateMainPanel -= this.Events_ShowHideGridDgvColumns;
                this.OwnerMainPanel.ActivateMainPanel -= this.Events_ReloadTabsAndTables;

                this.OwnerMainPanel.ReloadDatabase -= this.Events_ShowHideGridDgvColumns;
                this.OwnerMainPanel.ReloadDatabase -= this.Events_ReloadTabsAndTables;

                this.OwnerMainPanel.RefreshTables -= this.Events_ReloadTabsAndTables;

                this.OwnerMainPanel.RestaurantModeChanged -= this.Events_ReloadTabsAndTables;

                this.OwnerMainPanel.UserLogin -= this.Events_ReloadTabsAndTables;
                this.OwnerMainPanel.UserLogout -= this.Events_ReloadTabsAndTables;

                if (this.OwnerMainPanel.CurrentFloorsTab == this) 
                    this.OwnerMainPanel.CurrentFloorsTab = null;
            }

            // The designer components are disposed only on an explicit Dispose call, not from
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
