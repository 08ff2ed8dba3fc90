/*
 * Filters, groups and counts the tab and table controls in the orders flow panel, and rebuilds the
 * floor pages from flex panels. ShowHideTabsAndTables reads the current view mode, area, sort mode
 * and the checked order-state and group-by buttons. It hides or shows each control, puts row
 * breaks between groups, writes counts onto the filter buttons and page titles, and hands the
 * shown controls to the receipts list. The view-mode properties store their value in the user
 * history record, or in Counters when there is none, whenever UpdateUserHistoryViewMode is set.
 * When the value changes they call ReloadTabsAndTables, usually only while no main reload is in
 * progress. The event handlers turn check-button clicks into those properties and do nothing
 * during a main reload.
 */
using Equin.ApplicationFramework;
using ePOS.GUI.AdminPanels.ReportsMgmtUC;
using GUIs.Common.Restaurant;
using GUIs.Manager;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.UserHistories;
using StandardDataDb.Provider;
using StandardPure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using GUIs;
using GUIs.Common.All;
using GUIs.Raw;
using Krypton.Toolkit;
using Krypton.Navigator;

using System.Windows.Forms;
using System.Drawing;


namespace ePOS.GUI.Controls.Restaurant
{

    public partial class FloorsTab : UserControl
    {

        #region Props

        /// <summary>
        /// Makes one pass over every control in flowOrders, and each tab or table must get through
        /// four filters in turn: view mode by control type, then area, then the checked order
        /// state, then the checked group. Order-state counts are taken for each control that gets
        /// past the area check, before the order-state filter runs. Group counts are taken only for
        /// controls that also get past the order-state filter. So the group buttons show counts
        /// within the chosen order state, while the order-state buttons are not narrowed by the
        /// group. Any exception is logged and not rethrown, so a failure can leave the pass half
        /// applied.
        /// </summary>
        private void ShowHideTabsAndTables()
        {
            try
            {
                Int32 cntTable = 0;
                Int32 cntOther = 0;
                var ShownTables = new List<ITabTableCtrl>();

                FloorModeView viewMode = this.ViewMode;
                // All turns on both flags. Tables turns on only the table flag and Tabs only the
                // other one.
                Boolean bViewMode_T = viewMode == FloorModeView.All || viewMode == FloorModeView.Tables;
                Boolean bViewMode_O = viewMode == FloorModeView.All || viewMode == FloorModeView.Tabs;
                Boolean bViewArea_All = this.ViewArea == FloorModeArea.All;

                FloorModeGroupBy groupByMode = this.GroupByMode;
                // True only when a specific order state is selected; the All button or no checked
                // button leaves every order state shown.
                Boolean bGroupByMode_OS = checksetOrderStates.CheckedButton != null && checksetOrderStates.CheckedButton != cbtnOrderStateAll;    // hidden button counted too
                Guid iCheckedOsId_OS = EntityHelper.GetId(checksetOrderStates.CheckedButton?.Tag as RawBaseEntity);
                // Keyed by order-state id. Each key ends up holding how many controls with that
                // state got past the view and area filters.
                Dictionary<Guid, Int32> countsOfOrderStates = new Dictionary<Guid, int>();                                                              // stored count of orders by subject, which is incremented in loop
                Boolean bGroupByMode_GB = checksetGroupBy.CheckedButton != null && checksetGroupBy.CheckedButton != cbtnGroupByAll;
                Guid iCheckedOsId_GB = EntityHelper.GetId(checksetGroupBy.CheckedButton?.Tag as RawBaseEntity);
                Dictionary<Guid, Int32> countsOfGroupBycases = new Dictionary<Guid, int>();


                foreach (Control tabOrTable in flowOrders.Controls.OfType<Control>())
                {
                    ITabTableCtrl ctrl = tabOrTable as ITabTableCtrl;
                    if (ctrl == null)
                    {
                        continue; //always visible for everybody
                    }
                    // TableCtrl controls are judged by the table flag and every other tab control
                    // by the tab flag; in Tabs mode, for example, every TableCtrl falls through to
                    // the hidden branch.
                    Boolean skipByModeTops = tabOrTable is TableCtrl ? !bViewMode_T : !bViewMode_O;      // skip by viewMode ctrl type ota: !bViewMode_T && !bViewMode_O
                    if (!skipByModeTops)
                    {
                        // Refreshes the control's Enabled state before it is read in the area
                        // check below; otherwise a stale Enabled value would decide the area
                        // filter.
                        ctrl.Events_EnableDisableCtrl(null, null); //make sure its Enabled        
                        // The area filter applies only when someone is logged in, the area is not
                        // All and the control is disabled. When no one is logged in, no control is
                        // hidden here.
                        Boolean skipByModeT5 = DbVars.IsLoggedIn && !tabOrTable.Enabled    // skip by my area OR visible for everybody: (bViewArea && !bUserEnabled) || bViewArea_All;
                            && !bViewArea_All;
                        if (!skipByModeT5)
                        {
                            Guid osId = EntityHelper.GetId(ctrl.CurrentReceipt.orderstate);
                            // A missing key counts as 0, so three controls sharing an order state
                            // leave that key at 3.
                            countsOfOrderStates[osId] = 1 + countsOfOrderStates.TryGetValueOrDefault(osId, 0);
                            if (bGroupByMode_OS)
                            {
                                // Overwrites the skip flag only when a specific state is checked;
                                // a control whose state differs from the checked one is hidden.
                                skipByModeT5 = osId != iCheckedOsId_OS;
                            }
                        }
                        // Controls already hidden by area or order state are neither counted nor
                        // tested for a group, and with no group-by mode the group step is skipped
                        // entirely.
                        if (!skipByModeT5 && groupByMode != FloorModeGroupBy.None)  // skip by group by selection if any group selected
                        {
                            RawBaseEntity entity = null;
                            // Employee groups by the receipt session's user and Price_Level by the
                            // receipt's price level. Any other mode leaves the entity null, so all
                            // controls share the single id that GetId gives for null.
                            switch (groupByMode)
                            {
                                case FloorModeGroupBy.Employee:
                                    entity = ctrl.CurrentReceipt.session.user;
                                    break;
                                case FloorModeGroupBy.Price_Level:
                                    entity = ctrl.CurrentReceipt.pricelvl;
                                    break;
                            }
                            Guid groupById = EntityHelper.GetId(entity);
                            countsOfGroupBycases[groupById] = 1 + countsOfGroupBycases.TryGetValueOrDefault(groupById, 0);
                            if (bGroupByMode_GB)
                            {
                                // With a specific group checked, a control is shown only if its
                                // group id matches the checked button's id.
                                skipByModeT5 = groupById != iCheckedOsId_GB;
                            }
                        }
                        tabOrTable.Visible = !skipByModeT5;
                        // The forced enable comes after the area check, which has already used the
                        // Enabled value from the refresh above.
                        if (TablesTabsAlwaysEnabled)
                        {
                            tabOrTable.Enabled = true;
                        }
                        if (!skipByModeT5)
                        {
                            // ShownTables keeps the flowOrders child order, which the flow breaks
                            // and the receipts list below both depend on.
                            ShownTables.Add(ctrl);
                            if (tabOrTable is TableCtrl)
                            {
                                cntTable++;
                            }
                            else
                            {
                                cntOther++;
                            }
                        }
                    }
                    else
                    {
                        tabOrTable.Visible = false;
                    }
                }

                FloorModeSortBy sortMode = this.SortByMode;
                // Setting flow breaks re-lays out the panel, so the scroll position is saved here
                // and put back once the breaks are set.
                Int32 vscrollSaved = this.flowOrders.VerticalScroll.Value;
                // Every control's break is cleared first, so no break from an earlier sort mode or
                // an earlier set of shown controls is left behind.
                foreach (Control breakr in flowOrders.Controls.OfType<Control>())
                {
                    flowOrders.SetFlowBreak(breakr, false);
                }
                // Employee and Price_Level sorting put a row break after the last control of each
                // run of equal ids in ShownTables. With user ids A, A, B the break goes on the
                // second A, so B starts a new row. Only neighbouring controls are compared, so a
                // group is kept together only if the controls already sit next to each other in
                // flowOrders.
                if (sortMode == FloorModeSortBy.Employee || sortMode == FloorModeSortBy.Price_Level)
                {
                    ITabTableCtrl previt = null;
                    foreach (ITabTableCtrl it in ShownTables)
                    {
                        if (previt != null &&
                                (sortMode == FloorModeSortBy.Employee ?
                                    it.CurrentReceipt.UserId != previt.CurrentReceipt.UserId
                                    :
                                    it.CurrentReceipt.PriceLevelId != previt.CurrentReceipt.PriceLevelId
                                )
                            )
                        {
                            flowOrders.SetFlowBreak((Control)previt, true);
                        }
                        previt = it;
                    }
                }
                CtrlHelper.SafeVerticalScrollValue(flowOrders, vscrollSaved);

                // Counts every order-state button, the All button included and whether or not it
                // ends up visible.
                Int32 cntCheckButtonsVisible = 0; // orderstates
                foreach (FunctionCheckButton cbtn in flowOrderStates.Controls.OfType<FunctionCheckButton>())
                {
                    Guid? orderStateId = cbtn != cbtnOrderStateAll ? EntityHelper.GetId(cbtn.Tag as RawBaseEntity) : (Guid?)null;
                    // The All button shows the total over all order states and a specific button
                    // shows its own count; with counts 2 and 3 the All button reads 5. Any button
                    // whose count is zero is hidden, the All button too when no control got past
                    // the area filter.
                    Int32 extraTextVal = orderStateId != null ? countsOfOrderStates.TryGetValueOrDefault(orderStateId.Value, 0) : countsOfOrderStates.Values.Sum();
                    cbtn.Visible = extraTextVal > 0;
                    cbtn.OriginalExtraText = $"{extraTextVal}";
                    cntCheckButtonsVisible++;
                }
                // The panel stays visible when order states are enabled in the app settings, even
                // if only one button exists.
                flowOrderStates.Visible = cntCheckButtonsVisible > 1 || AppSetts.OrderStates_Enabled; //excluding cbtnOrderStateAll

                // Same button update for the group-by panel. Its numbers already reflect the
                // selected order state, because group counts are taken after the order-state
                // filter.
                foreach (FunctionCheckButton cbtn in flowGroupBy.Controls.OfType<FunctionCheckButton>())
                {
                    var groupById = cbtn != cbtnGroupByAll ? EntityHelper.GetId(cbtn.Tag as RawBaseEntity) : (Guid?)null;
                    Int32 extraTextVal = groupById != null ? countsOfGroupBycases.TryGetValueOrDefault(groupById.Value, 0) : countsOfGroupBycases.Values.Sum();
                    cbtn.Visible = extraTextVal > 0;
                    cbtn.OriginalExtraText = $"{extraTextVal}";
                }
                // Top titles
                this.tpageTabs.Text = StrHelper.JoinNotNOE("\n+ ",
                    bViewMode_T ? "TABLES" : null,
                    bViewMode_O ? "TABS" : null
                    );
                // Only the parts for the active view mode are joined, so All with 4 tables and 2
                // tabs gives a title of TABLES and TABS on two lines and a description of 4 + 2.
                this.tpageTabs.TextDescription = StrHelper.JoinNotNOE(" + ",
                    bViewMode_T ? cntTable.ToString() : null,
                    bViewMode_O ? cntOther.ToString() : null
                    );
                // Button counts
                this.cbtnViewTables.OriginalExtraText = $"{cntTable}";
                this.cbtnViewTabs.OriginalExtraText = $"{cntOther}";

                // The receipts list gets the same controls, in the same order, that stay visible
                // in the button view.
                receiptsUC.ApplySearchFilterAndSort( ShownTables);
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(FloorsTab));
            }
        }

        #endregion

        #region Load


        /// <summary>
        /// Rebuilds the floor pages from scratch while layout is suspended, keeping the fixed tabs
        /// page as the first page. An empty or missing list still leaves that one page, shown in
        /// header-group mode.
        /// </summary>
        private void ReloadFloors_RAW(IList<FlexPanels> flexPanels)                                     // NOTE: call is wrapped with SuspendLayout...ResumeLayout
        {
            try
            {
                // Layout is suspended on this whole control, not just the tab control, and the
                // finally block resumes it even when building a page fails.
                CtrlHelper.SuspendLayout(this, true, true);                                             // FIX krypton: just tabcontrol is not enough for flex panel background refresh
                // Taking the tabs page out before the clear-and-dispose call keeps it alive, and
                // adding it back straight after makes it the first page again.
                this.tabControl.Pages.Remove(tpageTabs);                                                // FASTER MEMORY ALLOC: remove untouchable page, clear, finally add
                CtrlHelper.PagesClearAndDispose(this.tabControl);
                this.tabControl.Pages.Add(tpageTabs);
                // With flex panels each one becomes its own page and the pages are picked like
                // classic tab buttons; otherwise the navigator switches to a header with a page
                // list.
                if (flexPanels.IsNotNOE())
                {
                    foreach (FlexPanels flexPanel in flexPanels)
                    {
                        AddPage(flexPanel);
                    }
                    this.tabControl.NavigatorMode = NavigatorMode.BarCheckButtonGroupOutside;         // control buttons like classic tabs
                }
                else
                {
                    this.tabControl.NavigatorMode = NavigatorMode.HeaderGroupTab;                   // header with pages list to choose
                }
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(FloorsTab));
            }
            finally
            {
                CtrlHelper.ResumeLayout(this, true, true);
            }
        }


        /// <summary>
        /// FillPage catches its own exceptions, so a page is still added even when filling it
        /// failed partway; it may then have no content or text.
        /// </summary>
        private void AddPage(FlexPanels flexPanel)
        {
            try
            {
                var tpage = KryptonHelper.NewKryptonPageNoMinSize();
                FillPage(tpage, flexPanel);
                this.tabControl.Pages.Add(tpage);
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(FloorsTab));
            }
        }

        private void FillPage(KryptonPage tpage, FlexPanels flexPanel)
        {
            try
            {
                // The panel name is wrapped to fit the bar's minimum item width, measured with the
                // check-button font, so long names take several lines instead of widening the tab.
                tpage.Text = CtrlHelper.MakeMultiline(flexPanel.name, this.tabControl.StateCommon.CheckButton.Content.ShortText.Font, this.tabControl.Bar.ItemMinimumSize.Width);
                // The FlexPanels entity is kept on the page's Tag, so the page can be traced back
                // to its panel.
                tpage.Tag = flexPanel;
                tpage.TextDescription = null; // not interested
                tpage.TextTitle = null; // not interested
                // Content is added only when the panel maps to a UserControl and an owning main
                // panel exists; otherwise the page stays empty but is still added by AddPage.
                if (
                        God.FlexPanelToControl(flexPanel) is UserControl flexPanelCtrl
                        &&
                        this.OwnerMainPanel != null
                    )
                {
                    // Every mouse-up inside the panel gives focus back to the main panel and
                    // restarts its logout timer, the same call the tab control's own mouse-up
                    // makes.
                    flexPanelCtrl.MouseUp += (a, b) => this.OwnerMainPanel.SetFocusAndRestartLogoutTimer(true, true);   // save memory: subscribe directly without saving instance to prop

                    flexPanelCtrl.Dock = DockStyle.Fill;
                    flexPanelCtrl.TabStop = false;
                    tpage.Controls.Add(flexPanelCtrl);
                }
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(FloorsTab));
            }
        }

        /// <summary>
        /// This handler goes through GuiVars.CurrentMainPanel, while clicks inside flex panels go
        /// through OwnerMainPanel.
        /// </summary>
        private void tabControl_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                GuiVars.CurrentMainPanel?.SetFocusAndRestartLogoutTimer(true, true);
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(FloorsTab));
            }
        }

        #endregion

        #region View mode btns


        /// <summary>
        /// The getter reads the selected inner page, and every page other than the grid page counts
        /// as Buttons. The setter stores the value first and only then returns early when it is
        /// unchanged, so the stored value is written even when nothing changes on screen.
        /// </summary>
        private FloorModeShow ShowMode
        {
            get
            {
                return this.tabInside.SelectedPage != tpageViewGrid ? FloorModeShow.Buttons : FloorModeShow.Grid;
            }
            set
            {
                try
                {
                    if (this.UpdateUserHistoryViewMode)
                    {
                        // With a user history record the value goes there; without one it goes to
                        // Counters, and only when it differs from what Counters already holds.
                        if (DbVars.userhistory != null)
                        {
                            DbVars.userhistory.floormode_showEnum = value;
                        }
                        else
                        {
                            if (Counters.CrShowMode != value)
                            {
                                Counters.CrShowMode = value;
                            }
                        }
                    }
                    if (value == this.ShowMode)
                        return;
                    this.tabInside.SelectedPage = value == FloorModeShow.Grid ? tpageViewGrid : tpageViewBtn;
                }
                catch (Exception exc)
                {
                    TraceHelper.Ex(exc, typeof(FloorsTab));
                }
            }
        }

        /// <summary>
        /// Setting a new mode updates the button caption and shows the group panel for any mode
        /// except None, then reloads. That reload is always called, even during a main reload, but
        /// with its first, third and fourth flags false while a main reload runs.
        /// </summary>
        private FloorModeGroupBy GroupByMode
        {
            get
            {
                return this._GroupByMode;
            }
            set
            {
                try
                {
                    if (this.UpdateUserHistoryViewMode)
                    {
                        if (DbVars.userhistory != null)
                        {
                            DbVars.userhistory.floormode_groupbyEnum = value;
                        }
                        else
                        {
                            if (Counters.CrGroupByMode != value)
                            {
                                Counters.CrGroupByMode = value;
                            }
                        }
                    }
                    if (value == this.GroupByMode)
                        return;
                    this._GroupByMode = value;
                    this.btnGroupBy.OriginalText = this.GroupByMode.ToString().ToUpper().SpaceULcase();
                    this.flowGroupBy.Visible = this.GroupByMode != FloorModeGroupBy.None;
                    ReloadTabsAndTables(!this.IsMainReloadInProgress, true, !this.IsMainReloadInProgress, !this.IsMainReloadInProgress);
                }
                catch (Exception exc)
                {
                    TraceHelper.Ex(exc, typeof(FloorsTab));
                }
            }
        }

        /// <summary>
        /// An id with no matching group button, excluding the All button, falls back to null and to
        /// the All button, so only ids that have a button are ever stored. The field is set before
        /// the button is checked. If checking raises the check set's change event, the re-entrant
        /// set finds the value already stored and returns early.
        /// </summary>
        private Guid? GroupByLastId {
            get
            {
                return this._GroupByLastId;
            }
            set
            {
                try
                {
                    FunctionCheckButton btnToCheck = flowGroupBy.Controls.OfType<FunctionCheckButton>().FirstOrDefault(c => EntityHelper.GetId(c.Tag as RawBaseEntity) == value && c != cbtnGroupByAll);
                    if (btnToCheck == null)
                    {
                        value = null;
                        btnToCheck = cbtnGroupByAll;
                    }
                    if (this.UpdateUserHistoryViewMode)
                    {
                        if (DbVars.userhistory != null)
                        {
                            DbVars.userhistory.floormode_groupby_lastid = value;
                        }
                        else
                        {
                            if (Counters.CrGroupByLastId != value)
                            {
                                Counters.CrGroupByLastId = value;
                            }
                        }
                    }
                    if (value == this.GroupByLastId)
                        return;
                    this._GroupByLastId = value;
                    if (btnToCheck != null)
                    {
                        btnToCheck.Checked = true;
                    }
                    else
                    {
                        this.checksetGroupBy.CheckedButton = null;
                    }
                    // During a main reload only the field and the button change; the reload that
                    // is running will pick them up.
                    if (!this.IsMainReloadInProgress)
                    {
                        ReloadTabsAndTables(true, false, true, true);
                    }
                }
                catch (Exception exc)
                {
                    TraceHelper.Ex(exc, typeof(FloorsTab));
                }
            }
        }

        /// <summary>
        /// Works the same way as GroupByLastId, but over the order-state buttons and their stored
        /// last id.
        /// </summary>
        private Guid? OrderStateLastId {
            get
            {
                return this._OrderStateLastId;
            }
            set
            {
                try
                {
                    FunctionCheckButton btnToCheck = flowOrderStates.Controls.OfType<FunctionCheckButton>().FirstOrDefault(c => EntityHelper.GetId(c.Tag as RawBaseEntity) == value && c != cbtnOrderStateAll);
                    if (btnToCheck == null)
                    {
                        value = null;
                        btnToCheck = cbtnOrderStateAll;
                    }
                    if (this.UpdateUserHistoryViewMode)
                    {
                        if (DbVars.userhistory != null)
                        {
                            DbVars.userhistory.floormode_os_lastid = value;
                        }
                        else
                        {
                            if (Counters.CrOrderStateLastId != value)
                            {
                                Counters.CrOrderStateLastId = value;
                            }
                        }
                    }
                    if (value == this.OrderStateLastId)
                        return;
                    this._OrderStateLastId = value;
                    if (btnToCheck != null)
                    {
                        btnToCheck.Checked = true;
                    }
                    else
                    {
                        this.checksetOrderStates.CheckedButton = null;
                    }
                    if (!this.IsMainReloadInProgress)
                    {
                        ReloadTabsAndTables(true, false, true, true);
                    }
                }
                catch (Exception exc)
                {
                    TraceHelper.Ex(exc, typeof(FloorsTab));
                }
            }
        }

        /// <summary>
        /// Stores the sort mode, updates the sort button caption and reloads. Like GroupByMode, it
        /// passes its first, third and fourth reload flags as false during a main reload.
        /// </summary>
        private FloorModeSortBy SortByMode
        {
            get
            {
                return this._SortByMode;
            }
            set
            {
                try
                {
                    if (this.UpdateUserHistoryViewMode)
                    {
                        if (DbVars.userhistory != null)
                        {
                            DbVars.userhistory.floormode_sortbyEnum = value;
                        }
                        else
                        {
                            if (Counters.CrSortByMode != value)
                            {
                                Counters.CrSortByMode = value;
                            }
                        }
                    }
                    if (value == this.SortByMode)
                        return;
                    this._SortByMode = value;
                    this.btnSortBy.OriginalText = this.SortByMode.ToString().ToUpper().SpaceULcase();
                    ReloadTabsAndTables(!this.IsMainReloadInProgress, true, !this.IsMainReloadInProgress, !this.IsMainReloadInProgress);
                }
                catch (Exception exc)
                {
                    TraceHelper.Ex(exc, typeof(FloorsTab));
                }
            }
        }

        /// <summary>
        /// The two view buttons are kept in step with the mode: All checks both, Tables checks only
        /// the tables button and Tabs only the tabs button.
        /// </summary>
        private FloorModeView ViewMode
        {
            get
            {
                return this._ViewMode;
            }
            set
            {
                try
                {
                    if (this.UpdateUserHistoryViewMode)
                    {
                        if (DbVars.userhistory != null)
                        {
                            DbVars.userhistory.floormode_viewEnum = value;
                        }
                        else
                        {
                            if (Counters.CrViewMode != value)
                            {
                                Counters.CrViewMode = value;
                            }
                        }
                    }
                    if (value == this.ViewMode)
                        return;
                    this._ViewMode = value;
                    this.cbtnViewTabs.Checked = value == FloorModeView.All || value == FloorModeView.Tabs;
                    this.cbtnViewTables.Checked = value == FloorModeView.All || value == FloorModeView.Tables;
                    if (!this.IsMainReloadInProgress)
                    {
                        ReloadTabsAndTables(true, false, true, true);
                    }
                }
                catch (Exception exc)
                {
                    TraceHelper.Ex(exc, typeof(FloorsTab));
                }
            }
        }

        /// <summary>
        /// Unlike the other view settings, the area is stored only in the user history record; with
        /// no record it is kept nowhere.
        /// </summary>
        private FloorModeArea ViewArea
        {
            get
            {
                return this._ViewArea;
            }
            set
            {
                try
                {
                    if (this.UpdateUserHistoryViewMode)
                    {
                        if (DbVars.userhistory != null)
                        {
                            DbVars.userhistory.floormode_areaEnum = value;
                        }
                    }
                    if (value == this.ViewArea)
                        return;
                    this._ViewArea = value;
                    this.cbtnViewMyAreaOnly.Checked = value == FloorModeArea.My_Area;
                    if (!this.IsMainReloadInProgress)
                    {
                        ReloadTabsAndTables(true, false, true, true);
                    }
                }
                catch (Exception exc)
                {
                    TraceHelper.Ex(exc, typeof(FloorsTab));
                }
            }
        }

        #endregion

        #region View mode events



        /// <summary>
        /// The All button, or no checked button, maps to null, which GroupByLastId treats as no
        /// group filter.
        /// </summary>
        private void checksetGroupBy_CheckedButtonChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.IsMainReloadInProgress)
                    return;
                var btnChecked = checksetGroupBy.CheckedButton;
                Guid? id = btnChecked != null && btnChecked != cbtnGroupByAll ? EntityHelper.GetId(btnChecked.Tag as RawBaseEntity) : (Guid?)null;
                this.GroupByLastId = id;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(FloorsTab));
            }
        }



        private void checksetOrderStates_CheckedButtonChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.IsMainReloadInProgress)
                    return;
                var btnChecked = checksetOrderStates.CheckedButton;
                Guid? id = btnChecked != null && btnChecked != cbtnOrderStateAll ? EntityHelper.GetId(btnChecked.Tag as RawBaseEntity) : (Guid?)null;
                this.OrderStateLastId = id;
                // A group button is hidden when its count within the chosen order state is zero.
                // If that hidden group stayed checked nothing would be shown, so the group filter
                // is reset to All.
                btnChecked = checksetGroupBy.CheckedButton;
                if (btnChecked != null && btnChecked != cbtnGroupByAll && !btnChecked.Visible)
                {
                    this.GroupByLastId = null;
                }
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(FloorsTab));
            }
        }

        /// <summary>
        /// Both buttons checked gives All and only tables gives Tables; any other combination,
        /// including neither, gives Tabs.
        /// </summary>
        private void cbtnViewMode_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.IsMainReloadInProgress)
                    return;
                this.ViewMode = cbtnViewTabs.Checked && cbtnViewTables.Checked ? FloorModeView.All :
                    (cbtnViewTables.Checked ? FloorModeView.Tables : FloorModeView.Tabs);
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(FloorsTab));
            }
        }

        /// <summary>
        /// Cancels the uncheck of the last checked view button, so tables and tabs can't both be
        /// turned off. For example, with only Tabs checked, clicking Tabs is cancelled and focus
        /// goes back to the main panel.
        /// </summary>
        private void cbtnViewMode_CheckedChanging(object sender, CancelEventArgs e)
        {
            try
            {
                if (this.IsMainReloadInProgress)
                    return;
                FunctionCheckButton senderT = sender as FunctionCheckButton;
                if (senderT != null && senderT.Checked)
                {
                    if (!(senderT == this.cbtnViewTabs ? this.cbtnViewTables : this.cbtnViewTabs).Checked)
                    {
                        e.Cancel = true;
                        this.OwnerMainPanel?.SetFocusAndRestartLogoutTimer(true, true);
                    }
                }
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(FloorsTab));
            }
        }

        private void cbtnViewMyAreaOnly_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.IsMainReloadInProgress)
                    return;
                this.ViewArea = this.cbtnViewMyAreaOnly.Checked ? FloorModeArea.My_Area : FloorModeArea.All;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(FloorsTab));
            }
        }

        #endregion

        #region SelectPages

        /// <summary>
        /// With showAllOrders set, every filter goes back to its widest value before the tabs page
        /// is selected. Each setter whose value actually changes can start its own reload.
        /// </summary>
        public void SelectTabsPage(Boolean showAllOrders = true)
        {
            try
            {
                if (showAllOrders)
                {
                    this.OrderStateLastId = null;
                    this.GroupByLastId = null;       //uncheck group by customer
                    this.ViewMode = FloorModeView.All;
                    this.ViewArea = FloorModeArea.All;
                }
                this.tabControl.SelectedPage = this.tpageTabs;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(FloorsTab));
            }
        }

        #endregion

        #region ControlAdded (group by and order state)

        /// <summary>
        /// Only tab and table controls that carry a current receipt are passed on; any other
        /// control added to the panel is ignored here.
        /// </summary>
        private void flowOrders_ControlAdded(object sender, ControlEventArgs e)
        {
            try
            {
                var rec = (e.Control as ITabTableCtrl)?.CurrentReceipt;
                if (rec == null)
                    return;

                #region Order States

                // Order-state handling runs only when order states are enabled in the app
                // settings, while group-by handling runs for every such receipt.
                if (AppSetts.OrderStates_Enabled)
                {
                    flowOrdersControlAdded_handleOrderState(rec);
                }
                #endregion

                #region Customer
                flowOrdersControlAdded_handleGroupBy(rec);
                #endregion
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(FloorsTab));
            }
        }


        #endregion

    }
}
