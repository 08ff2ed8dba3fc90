/*
 * A restaurant floor view that shows open orders as buttons in one flow panel, tables for desk
 * receipts and tabs for receipt-based orders, next to a receipts list. The constructor hooks the
 * main panel's activation, reload, login, logout and mode events to Events_ReloadTabsAndTables,
 * which picks the show, group, sort and view settings and then calls ReloadTabsAndTables. That
 * method compares the existing order buttons with the current receipt dictionaries by their
 * modified stamp. It drops stale buttons, creates buttons for new receipts and inserts each one in
 * sorted position. Floor pages come from a static panel list that ReloadCache refreshes by
 * version, and ReloadFloors rebuilds them only when that version has moved past this instance's
 * own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ePOS.GUI.AdminPanels.ReportsMgmtUC;
using GUIs;
using GUIs.Common.All;
using GUIs.Common.Restaurant;
using GUIs.Manager;
using GUIs.Properties;
using GUIs.Raw;
using StandardDataDb;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.UserHistories;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using Krypton.Navigator;
using Krypton.Toolkit;

namespace ePOS.GUI.Controls.Restaurant
{
    public partial class FloorsTab : UserControl
    {
        /// <summary>
        /// Version of the floor-panel list that this instance last rebuilt from; ReloadFloors
        /// compares it with PreFlexPanelsListVid and updates it only after a rebuild succeeds.
        /// </summary>
        private CacheVid FlexPanelsReloadVid = new CacheVid(-65535L, default(Guid));
        private FloorModeArea _ViewArea = (FloorModeArea)255;
        protected MainUserControl OwnerMainPanel;

        /// <summary>
        /// Set to true for the whole of Events_ReloadTabsAndTables and reset to false in its
        /// finally block, so it also clears when that method throws.
        /// </summary>
        private bool IsMainReloadInProgress;
        private FloorModeGroupBy _GroupByMode;
        private Guid? _GroupByLastId;
        private Guid? _OrderStateLastId;
        private FloorModeSortBy _SortByMode;
        private FloorModeView _ViewMode;

        private IContainer components;
        private KryptonPage kryptonPage1;
        private KryptonNavigator tabControl;
        private KryptonPage tpageTabs;
        private Panel panelViewMode;
        private FunctionCheckButton cbtnViewTabs;
        private FunctionCheckButton cbtnViewTables;
        private FunctionCheckButton cbtnViewMyAreaOnly;
        private FunctionButton btnSortBy;
        private TableLayoutPanel tableLayoutPanel1;
        private FixFlowLayoutPanel flowOrders;
        private FixFlowLayoutPanel flowGroupBy;
        private FunctionButton btnGroupBy;
        private KryptonCheckSet checksetGroupBy;
        private FunctionCheckButton cbtnGroupByAll;
        private FunctionCheckButton cbtnGroupBySample;
        private FunctionCheckButton functionCheckButton6;
        private FloorReceiptsUC receiptsUC;
        private GUIs.Raw.FastKryptonNavigator tabInside;
        private KryptonPage tpageViewBtn;
        private KryptonPage tpageViewGrid;
        private FunctionButton btnViewGrid;
        private FixFlowLayoutPanel flowOrderStates;
        private FunctionCheckButton cbtnOsSample;
        private FunctionCheckButton functionCheckButton10;
        private FunctionCheckButton functionCheckButton1;
        private FunctionCheckButton functionCheckButton2;
        private KryptonCheckSet checksetOrderStates;
        private FunctionCheckButton cbtnOrderStateAll;

        /// <summary>
        /// In designer mode, or when no main panel exists yet, the constructor returns early, so
        /// OwnerMainPanel stays null and no events are hooked.
        /// </summary>
        public FloorsTab()
        {
            InitializeComponent();

            if (GUIsHelper.IsDesignerMode) return;
            if (GuiVars.CurrentMainPanel == null) return;

            OwnerMainPanel = GuiVars.CurrentMainPanel;
            // Multicast handlers run in the order they were added, so on activation and database
            // reload the grid columns are refreshed before the tabs and tables reload.
            OwnerMainPanel.ActivateMainPanel += Events_ShowHideGridDgvColumns;
            OwnerMainPanel.ActivateMainPanel += Events_ReloadTabsAndTables;
            OwnerMainPanel.ReloadDatabase += Events_ShowHideGridDgvColumns;
            OwnerMainPanel.ReloadDatabase += Events_ReloadTabsAndTables;
            OwnerMainPanel.RefreshTables += Events_ReloadTabsAndTables;
            OwnerMainPanel.RestaurantModeChanged += Events_ReloadTabsAndTables;
            OwnerMainPanel.UserLogin += Events_ReloadTabsAndTables;
            OwnerMainPanel.UserLogout += Events_ReloadTabsAndTables;

            // Only the first FloorsTab created becomes the main panel's CurrentFloorsTab; later
            // instances do not replace it.
            if (OwnerMainPanel.CurrentFloorsTab == null) OwnerMainPanel.CurrentFloorsTab = this;

            tabInside.NavigatorMode = NavigatorMode.Panel;
        }

        /// <summary>
        /// PreActivate has to run before Activate on the receipts list.
        /// </summary>
        private void Events_ShowHideGridDgvColumns(object sender, EventArgs e)
        {
            receiptsUC.PreActivate();
            receiptsUC.Activate();
        }


        #region ReloadCache

        /// <summary>
        /// When remoteVid is null, the latest remote version is fetched and the list is reloaded
        /// even if the cached version matches. If List throws, Update is not reached, so the old
        /// version stays in place and the next call tries again; every exception is traced and
        /// turned into false.
        /// </summary>
        public static bool ReloadCache(DbScope dbScope, CacheVid remoteVid)
        {
            try
            {
                var unLoaded = remoteVid == null;
                if (remoteVid == null) remoteVid = BaseEntity<FlexPanels>.RefreshLastRemoteVid(dbScope);

                if (unLoaded || PreFlexPanelsListVid.NotEq(remoteVid))
                {
                    PreFlexPanelsList = FlexPanels.List(dbScope, FlexPanels.CtrlModes.Restaurant, true);
                    PreFlexPanelsListVid.Update(remoteVid);
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FlexPanels));
                return false;
            }
        }

        #endregion


        #region Reload Closed Tabs

        /// <summary>
        /// Does nothing until ReloadCache has filled the list. If ReloadFloors_RAW throws,
        /// FlexPanelsReloadVid is not updated, so the next call tries the rebuild again.
        /// </summary>
        public void ReloadFloors()
        {
            try
            {
                if (PreFlexPanelsList == null) return;
                if (PreFlexPanelsListVid.NotEq(FlexPanelsReloadVid))
                {
                    ReloadFloors_RAW(PreFlexPanelsList);
                    FlexPanelsReloadVid.Update(PreFlexPanelsListVid);
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(FloorsTab)); }
        }

        public void ClearFloors()
        {
            // Passing null to ReloadFloors_RAW removes the floors instead of rebuilding them from
            // a list.
            try { ReloadFloors_RAW(null); }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(FloorsTab)); }
        }

        public int GetFloorsCount()
        {
            // Leaves one page out of the count, so a navigator holding only that page reports 0
            // floors.
            return tabControl.Pages.Count - 1;
        }

        #endregion


        #region Properties Members

        public bool PanelViewModeVisible { get { return panelViewMode.Visible; } set { panelViewMode.Visible = value; } }

        /// <summary>
        /// Each Startup value, when set, wins over the user history and the Counters defaults in
        /// Events_ReloadTabsAndTables.
        /// </summary>
        public FloorModeShow? StartupShowMode { get; set; }
        public FloorModeGroupBy? StartupGroupByMode { get; set; }
        public Guid? StartupGroupByLastId { get; set; }
        public Guid? StartupOrderStateLastId { get; set; }
        public FloorModeSortBy? StartupSortByMode { get; set; }
        public FloorModeView? StartupViewMode { get; set; }
        public FloorModeArea? StartupViewArea { get; set; }

        public bool TablesTabsAlwaysEnabled { get; set; }

        /// <summary>
        /// Holds a flag that callers can set; the code shown here never reads it.
        /// </summary>
        public bool UpdateUserHistoryViewMode { get; set; }

        #endregion


        #region Receipts Members

        /// <summary>
        /// A null override makes the matching property fall back to the shared dictionaries in
        /// DbVars.
        /// </summary>
        private Dictionary<Guid, Receipts> _DictDeskReceipts;
        private Dictionary<Guid, Receipts> _DictTabReceipts;

        /// <summary>
        /// Receipt to reselect in the receipts list after a reload; ReloadTabsAndTables fills it
        /// from the current selection if empty and clears it once the reselection is queued.
        /// </summary>
        public Receipts ReceiptsUcSelectReceipt;

        public Dictionary<Guid, Receipts> DictDeskReceipts
        {
            get { return _DictDeskReceipts ?? DbVars.PendingDictDeskReceipts; }
            set { _DictDeskReceipts = value; }
        }

        public Dictionary<Guid, Receipts> DictTabReceipts
        {
            // With order states enabled and finished receipts loaded, the getter builds a new
            // merged dictionary on every read, so callers read it once into a local. ToDictionary
            // throws if one id is in both the pending and the finished set.
            get
            {
                var dict = _DictTabReceipts;
                if (dict != null) return dict;
                if (!AppSetts.OrderStates_Enabled || DbVars.FinishedDictReceipts == null) return DbVars.PendingDictTabReceipts;
                return DbVars.PendingDictTabReceipts.Concat(DbVars.FinishedDictReceipts).ToDictionary(k => k.Key, v => v.Value);
            }
            set { _DictTabReceipts = value; }
        }

        #endregion


        #region Colors

        [Category("Simple")]
        public Color TabPanelBgColor
        {
            get { return tabControl.StateCommon.Panel.Color1; }
            // Besides the navigator panel color, the control's own BackColor is set to the palette
            // back color derived from the same value.
            set
            {
                tabControl.StateCommon.Panel.Color1 = value;
                BackColor = KryptonHelper.PaletteGetBackColor1_Panel(value, PaletteState.Normal);
            }
        }

        [Category("Simple")]
        public Color TabPageBgColor
        {
            get { return tabControl.StateCommon.Page.Color1; }
            set { tabControl.StateCommon.Page.Color1 = value; }
        }

        #endregion


        #region Events

        /// <summary>
        /// A cancelable notification; OnClickingViewModes raises it only when there is a
        /// subscriber.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler ClickingViewModes;
        private void OnClickingViewModes(object sender, CancelEventArgs e) { if (ClickingViewModes != null) ClickingViewModes(sender, e); }

        /// <summary>
        /// Show, group and sort modes are set before the reload because the insertion order reads
        /// SortByMode. View mode, area and last-selected ids are applied afterwards, once the
        /// buttons exist. Layout is suspended here, so the reload is told not to suspend again and
        /// not to show or hide. ShowHideTabsAndTables runs once at the end.
        /// </summary>
        public void Events_ReloadTabsAndTables(object sender, EventArgs e)
        {
            try
            {
                IsMainReloadInProgress = true;
                var userHistory = DbVars.userhistory;

                CtrlHelper.SuspendLayout(this);
                // Filtering to the user's own area needs a logged-in user.
                cbtnViewMyAreaOnly.Enabled = DbVars.IsLoggedIn;

                if (StartupShowMode.HasValue) ShowMode = StartupShowMode.Value;
                else if (userHistory != null) ShowMode = userHistory.floormode_showEnum;
                else ShowMode = Counters.CrShowMode;

                if (StartupGroupByMode.HasValue) GroupByMode = StartupGroupByMode.Value;
                else if (userHistory != null) GroupByMode = userHistory.floormode_groupbyEnum;
                else GroupByMode = Counters.CrGroupByMode;

                if (StartupSortByMode.HasValue) SortByMode = StartupSortByMode.Value;
                else if (userHistory != null) SortByMode = userHistory.floormode_sortbyEnum;
                else SortByMode = Counters.CrSortByMode;

                // The clear-all request applies to one run only and is reset right after.
                ReloadTabsAndTables(false, IsClearAllControlsInNextEventsRun, true, false);
                IsClearAllControlsInNextEventsRun = false;

                if (StartupViewMode.HasValue) ViewMode = StartupViewMode.Value;
                else if (userHistory != null) ViewMode = userHistory.floormode_viewEnum;
                else ViewMode = Counters.CrViewMode;

                // Unlike the other settings there is no Counters fallback, so with no startup
                // value and no user history the current ViewArea is kept.
                if (StartupViewArea.HasValue) ViewArea = StartupViewArea.Value;
                else if (userHistory != null) ViewArea = userHistory.floormode_areaEnum;

                if (StartupOrderStateLastId.HasValue) OrderStateLastId = StartupOrderStateLastId.Value;
                else if (userHistory != null) OrderStateLastId = userHistory.floormode_os_lastid;
                else OrderStateLastId = Counters.CrOrderStateLastId;

                if (StartupGroupByLastId.HasValue) GroupByLastId = StartupGroupByLastId.Value;
                else if (userHistory != null) GroupByLastId = userHistory.floormode_groupby_lastid;
                else GroupByLastId = Counters.CrGroupByLastId;

                ShowHideTabsAndTables();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorsTab));
            }
            finally
            {
                CtrlHelper.ResumeLayout(this);
                IsMainReloadInProgress = false;
            }
        }

        #endregion


        /// <summary>
        /// When set, the next Events_ReloadTabsAndTables run disposes every order button and filter
        /// button and rebuilds them from scratch.
        /// </summary>
        public bool IsClearAllControlsInNextEventsRun;

        /// <summary>
        /// Runs in three optional phases: clear, reconcile and insert buttons, then show or hide.
        /// The selected receipt is always restored at the end, and layout is resumed only if this
        /// call suspended it.
        /// </summary>
        private void ReloadTabsAndTables(bool suspendLayout = false, bool clearAll = false, bool reloadAll = true, bool showHideAll = true)
        {
            try
            {
                if (suspendLayout) CtrlHelper.SuspendLayout(this);

                if (clearAll)
                {
                    // The flow panel keeps its "All" button, and the check set is rebuilt to hold
                    // only that button, checked, so no removed filter button stays selected.
                    CtrlHelper.ControlsClearAndDispose(flowOrderStates, cbtnOrderStateAll);
                    checksetOrderStates.CheckButtons.Clear();
                    checksetOrderStates.CheckButtons.Add(cbtnOrderStateAll);
                    cbtnOrderStateAll.Checked = true;

                    CtrlHelper.ControlsClearAndDispose(flowGroupBy, cbtnGroupByAll);
                    checksetGroupBy.CheckButtons.Clear();
                    checksetGroupBy.CheckButtons.Add(cbtnGroupByAll);
                    cbtnGroupByAll.Checked = true;

                    CtrlHelper.ControlsClearAndDispose(flowOrders);
                    receiptsUC.mainlist?.Clear();
                }

                if (reloadAll)
                {
                    var newOrderCtrlList = new List<ITabTableCtrl>();
                    // The current selection is captured before any button or mainlist entry is
                    // removed, so it can be restored afterwards.
                    if (ReceiptsUcSelectReceipt == null) ReceiptsUcSelectReceipt = receiptsUC.GetBsCurrent();

                    #region Tables

                    var dictDeskReceipts = DictDeskReceipts;
                    if (dictDeskReceipts != null)
                    {
                        // Starts with every desk receipt; each receipt that matches a button that
                        // is kept is taken out, and what is left needs new buttons.
                        var leftoverDeskReceiptList = new List<Receipts>(dictDeskReceipts.Values);

                        foreach (var deskCtrl in flowOrders.Controls.OfType<TableCtrl>().ToList())
                        {
                            var recFromCtrl = deskCtrl.CurrentReceipt;
                            var recFromDict = dictDeskReceipts.TryGetValueOrDefault(deskCtrl.DeskId);

                            // A button is rebuilt when its desk no longer has a receipt or the
                            // modified stamp changed. Example: desk 5 shows a receipt stamped T1
                            // while the dictionary holds T2. The button is disposed, its receipt
                            // leaves mainlist, and the T2 receipt stays in the leftover list to
                            // get a new button.
                            if (recFromDict == null || recFromCtrl.modified != recFromDict.modified)
                            {
                                CtrlHelper.ControlsRemoveAndDispose(flowOrders, deskCtrl);
                                receiptsUC.RemoveByIdInMainlist(recFromCtrl);
                            }
                            else
                            {
                                leftoverDeskReceiptList.Remove(recFromDict);
                                // An unchanged button keeps its place and only takes the
                                // dictionary's receipt object.
                                deskCtrl.CurrentReceipt = recFromDict;
                            }
                        }

                        foreach (var receipt in leftoverDeskReceiptList)
                        {
                            // Table buttons are keyed by desk id, tab buttons below by receipt id,
                            // which matches the dictionary lookups above.
                            var tableCtrl = new TableCtrl(false, receipt.desk.id.ToString())
                            {
                                CurrentReceipt = receipt
                            };
                            // Text and colors are painted before the button joins the panel.
                            tableCtrl.Events_ReloadTextAndColorsCtrl(null, null);
                            newOrderCtrlList.Add(tableCtrl);
                            receiptsUC.mainlist?.Add(receipt);
                        }
                    }

                    #endregion

                    #region Tabs

                    var dictTabReceipts = DictTabReceipts;
                    if (dictTabReceipts != null)
                    {
                        var leftoverTabReceiptList = new List<Receipts>(dictTabReceipts.Values);

                        foreach (var tabCtrl in flowOrders.Controls.OfType<TabCtrl>().ToList())
                        {
                            var recFromCtrl = tabCtrl.CurrentReceipt;
                            var recFromDict = dictTabReceipts.TryGetValueOrDefault(tabCtrl.ReceiptId);

                            if (recFromDict == null || recFromCtrl.modified != recFromDict.modified)
                            {
                                CtrlHelper.ControlsRemoveAndDispose(flowOrders, tabCtrl);
                                receiptsUC.RemoveByIdInMainlist(recFromCtrl);
                            }
                            else
                            {
                                leftoverTabReceiptList.Remove(recFromDict);
                                tabCtrl.CurrentReceipt = recFromDict;
                            }
                        }

                        foreach (var receipt in leftoverTabReceiptList)
                        {
                            var tableCtrl = new TabCtrl(false, receipt.id.ToString())
                            {
                                CurrentReceipt = receipt
                            };
                            tableCtrl.Events_ReloadTextAndColorsCtrl(null, null);
                            newOrderCtrlList.Add(tableCtrl);
                            receiptsUC.mainlist?.Add(receipt);
                        }
                    }

                    #endregion

                    // insert sorted

                    var sortBy = SortByMode;
                    // Each new button is added at the end and then moved to the index of the first
                    // button that should follow it. That pushes the button and the ones after it
                    // one place right; with no such button it stays last. New buttons added
                    // earlier in this loop are compared too.
                    foreach (var iNewCtrl in newOrderCtrlList)
                    {
                        var newCtrlCast = (FunctionButton)iNewCtrl;
                        FunctionButton collisionCtrl = null;

                        // Tables come first in ascending desk number, followed by tabs by creation
                        // time. Example: with tables 2 and 7 and one tab, a new table 4 collides
                        // with table 7 and lands between 2 and 7. A new tab never collides with a
                        // table, so it goes after all of them.
                        if (sortBy == FloorModeSortBy.Open_Time)
                        {
                            if (iNewCtrl is TableCtrl)
                            {
                                collisionCtrl = flowOrders.Controls.OfType<ITabTableCtrl>()
                                    .FirstOrDefault(c => c is TabCtrl || c.CurrentReceipt.DeskNr > iNewCtrl.CurrentReceipt.DeskNr) as FunctionButton;
                            }
                            else
                            {
                                collisionCtrl = flowOrders.Controls.OfType<TabCtrl>()
                                    .FirstOrDefault(c => c.CurrentReceipt.created > iNewCtrl.CurrentReceipt.created);
                            }
                        }
                        else if (sortBy == FloorModeSortBy.Employee)
                        {
                            // Within one user, tables by desk number come before tabs by creation
                            // time. Across users, a button goes before the first one whose user
                            // name sorts after it by ordinal comparison, in which uppercase
                            // letters come before lowercase ones.
                            collisionCtrl = flowOrders.Controls.OfType<ITabTableCtrl>()
                                .FirstOrDefault(c => c.CurrentReceipt.UserId == iNewCtrl.CurrentReceipt.UserId
                                    ? iNewCtrl is TableCtrl ? c is TabCtrl || c.CurrentReceipt.DeskNr > iNewCtrl.CurrentReceipt.DeskNr
                                        : c is TabCtrl && c.CurrentReceipt.created > iNewCtrl.CurrentReceipt.created
                                    : string.CompareOrdinal(c.CurrentReceipt.UserName, iNewCtrl.CurrentReceipt.UserName) > 0) as FunctionButton;
                        }
                        else if (sortBy == FloorModeSortBy.Price_Level)
                        {
                            // Same grouping as by employee, but groups are ordered by price-level
                            // display weight, with a missing weight counted as 0.
                            collisionCtrl = flowOrders.Controls.OfType<ITabTableCtrl>()
                                .FirstOrDefault(c => c.CurrentReceipt.PriceLevelId == iNewCtrl.CurrentReceipt.PriceLevelId
                                    ? iNewCtrl is TableCtrl ? c is TabCtrl || c.CurrentReceipt.DeskNr > iNewCtrl.CurrentReceipt.DeskNr
                                        : c is TabCtrl && c.CurrentReceipt.created > iNewCtrl.CurrentReceipt.created
                                    : c.CurrentReceipt.PriceLevelDisplayweight.GetValueOrDefault() > iNewCtrl.CurrentReceipt.PriceLevelDisplayweight.GetValueOrDefault()) as FunctionButton;
                        }
                        else
                        {
                            // The default order is purely by creation time, with tables and tabs
                            // mixed.
                            collisionCtrl = flowOrders.Controls.OfType<ITabTableCtrl>()
                                .FirstOrDefault(c => c.CurrentReceipt.created > iNewCtrl.CurrentReceipt.created) as FunctionButton;
                        }

                        flowOrders.Controls.Add(newCtrlCast);
                        if (collisionCtrl != null)
                        {
                            var pos = flowOrders.Controls.GetChildIndex(collisionCtrl);
                            flowOrders.Controls.SetChildIndex(newCtrlCast, pos);
                        }
                    }
                }

                if (showHideAll)
                {
                    ShowHideTabsAndTables();
                }
                // The id is copied before the field is cleared, and the selection is queued with
                // BeginInvoke so it runs after the receipts list has taken the changes.
                if (ReceiptsUcSelectReceipt != null)
                {
                    var returnId = ReceiptsUcSelectReceipt.id;
                    CtrlHelper.BeginInvoke(this, () => receiptsUC.SelectBsById(returnId));
                    ReceiptsUcSelectReceipt = null;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(FloorsTab));
            }
            finally
            {
                if (suspendLayout) CtrlHelper.ResumeLayout(this);
            }
        }
    }
}
