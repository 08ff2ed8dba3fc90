/*
 * Shows a menu as a Krypton navigator with one tab page per menu category, each page holding a
 * MenuStep grid of item buttons. Main panel events drive it: activation and database reloads go
 * through Events_ReloadSmart, which picks a full Reload or a cheaper ReloadButtons pass, while
 * login, clock, stock and basket events only refresh visibility, quantities or prices on the
 * existing pages. Reload and ReloadButtons share change-tracking fields (last menu, price level
 * id, stock version, display settings) so unchanged data is not redrawn. In the default middle
 * items menu, link buttons, tab clicks and the Prev/Next strip navigate through a user history,
 * temporarily moving a hidden category's step onto a parent page. Edit mode builds inactive and
 * hidden categories too and offers sorting, page removal and per-item updates.
 */
#pragma warning disable IDE0060

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GUIs;
using GUIs.Common.All;
using GUIs.Manager;
using Krypton.Navigator;
using Krypton.Toolkit;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace ePOS.GUI.Controls.Menu
{
    /// <summary>
    /// Each tab page is tagged with its MenuCategories and normally holds one MenuStep at
    /// Controls[0]; during link navigation a parent page can also hold a step borrowed from a
    /// hidden category at Controls[1].
    /// </summary>
    internal class MenuTab : UserControl
    {
        [System.ComponentModel.Category("Simple")]
        public Padding TabCellPadding { get; set; } = new Padding(0);

        /// <summary>
        /// Captured once in the constructor from the current main panel; it stays null in designer
        /// mode or when no main panel exists, and then no events are hooked and Dispose has nothing
        /// to detach.
        /// </summary>
        protected GUIs.Manager.MainUserControl OwnerMainPanel = null;

        /// <summary>
        /// Menu last passed to Reload or ReloadButtons; the smart reload compares against it to
        /// choose a rebuild or a refresh, and the button-only event handlers refresh against it.
        /// </summary>
        private StandardDataDb.Entities.Menus LastMenu = null;
        /// <summary>
        /// Starts as a random id so the first price check differs from any real price level id and
        /// forces a load.
        /// </summary>
        private Guid LastPricesPriceLevelId = Guid.NewGuid();
        /// <summary>
        /// Holds the stock snapshot version last drawn; the initial value is only a placeholder
        /// until Reload copies the current version in.
        /// </summary>
        private readonly CacheVid LastStockQtyVid = new CacheVid(-65535L, Guid.Empty);
        /// <summary>
        /// Copies of the display settings taken at the last full Reload; ReloadButtons reads these
        /// rather than the live settings, so a changed setting shows only after Events_ReloadSmart
        /// notices the difference in basket-and-menu mode and rebuilds.
        /// </summary>
        private bool LastMenuItemButtonDisplayQty = false;
        private bool LastMenuItemButtonDisplayPrice = false;

        /// <summary>
        /// Starts equal to the navigator mode set in InitializeComponent, so the bar can be
        /// restored after a one-page menu even if TabNavigatorMode is never assigned.
        /// </summary>
        private NavigatorMode OrginalNavigatorMode = NavigatorMode.BarCheckButtonGroupOutside;

        /// <summary>
        /// Raised from the navigator's tab double-click with the navigator's sender and page
        /// arguments passed through.
        /// </summary>
        public EventHandler<KryptonPageEventArgs> TabDoubleClicked;
        /// <summary>
        /// Relayed from MenuStep cell events through stepCtrl_CellClicked and
        /// stepCtrl_CellDoubleClicked with the original sender and arguments.
        /// </summary>
        public EventHandler CellClicked;
        public EventHandler CellDoubleClicked;

        /// <summary>
        /// When set, this menu object is shown as-is, with no lookup and no isactive check in
        /// Events_ReloadSmart; FixedMenuId is used only while FixedMenu is null, and the MenuType
        /// default lookup only when both are null.
        /// </summary>
        public StandardDataDb.Entities.Menus FixedMenu = null;
        public Guid? FixedMenuId = null;

        public EventHandler ButtonClicked;

        /// <summary>
        /// Only a runtime instance with a current main panel subscribes to events; the designer
        /// gets a bare control. Nothing is loaded here, so the first menu appears on the first
        /// ActivateMainPanel or ReloadDatabase event or an explicit Reload call.
        /// </summary>
        public MenuTab()
        {
            this.InitializeComponent();

            if (GUIs.GUIsHelper.IsDesignerMode || GUIs.Manager.GuiVars.CurrentMainPanel == null)
                return;

            this.OwnerMainPanel = GUIs.Manager.GuiVars.CurrentMainPanel;

            // Activation and database reloads share the smart path, which decides between a
            // rebuild and a button refresh.
            this.OwnerMainPanel.ActivateMainPanel += this.Events_ReloadSmart;
            this.OwnerMainPanel.ReloadDatabase += this.Events_ReloadSmart;
            // Login, logout and clock changes only alter which buttons are visible or enabled, so
            // they trigger the visibility pass and no rebuild.
            this.OwnerMainPanel.UserLogin += this.Events_VisibleEnabledButtons;
            this.OwnerMainPanel.UserLogout += this.Events_VisibleEnabledButtons;
            this.OwnerMainPanel.UserClockInOut += this.Events_VisibleEnabledButtons;
            // Stock events carry their own receipt and force flag in ReloadInStock_Args.
            this.OwnerMainPanel.ReloadInStock += this.Events_ReloadInStockButtons;
            // Basket reloads are where a change of the visible price level is picked up.
            this.OwnerMainPanel.ReloadBasket += this.Events_ReloadPriceLevelPriceButtons;
        }

        /// <summary>
        /// Resolves the menu to show, rebuilds or refreshes, then re-applies history navigation.
        /// Example: in basket-and-menu mode with the same active menu and unchanged display
        /// settings, ReloadButtons runs with visibility, stock and price checks but no forced stock
        /// reload; if either display setting changed, Reload rebuilds every page instead.
        /// Exceptions are logged, not thrown.
        /// </summary>
        public void Events_ReloadSmart(object sender, System.EventArgs e)
        {
            try
            {
                var latestMenu = this.FixedMenu;
                if (latestMenu == null)
                {
                    // Without FixedMenuId the default menu is looked up by the panel's control
                    // mode and this control's MenuType; with no MenuType nothing is found,
                    // latestMenu stays null and Reload hides the control.
                    if (this.FixedMenuId != null)
                        latestMenu = StandardDataDb.Entities.Menus.CachedList?.FirstOrDefault(m => m.id == this.FixedMenuId.Value);
                    else if (this.OwnerMainPanel != null && this.MenuType != null)
                        latestMenu = StandardDataDb.Entities.Menus.GetOrCached_Default(null, null, true, false, this.OwnerMainPanel.CtrlMode, this.MenuType.Value);

                    // An inactive menu is treated as absent here, which forces the full-rebuild
                    // branch, and Reload then hides and disables the control.
                    if (latestMenu != null && !latestMenu.isactive)
                        latestMenu = null;
                }

                // A full rebuild happens when the quantity or price display setting changed in
                // basket-and-menu mode, when no menu was shown before, when no menu is found now,
                // or when the menu differs; otherwise only button contents are refreshed.
                if ((this.OwnerMainPanel?.CtrlMode == FlexPanels.CtrlModes.Order && (StandardDataDb.Entities.AppSetts.MenuItemButtonDisplayQty != this.LastMenuItemButtonDisplayQty ||
                                                                                             StandardDataDb.Entities.AppSetts.MenuItemButtonDisplayPrice != this.LastMenuItemButtonDisplayPrice)) ||
                    this.LastMenu == null || latestMenu == null || !StandardDataDb.Entities.Menus.AreEqual(latestMenu, this.LastMenu, this.EditMode))
                    this.Reload(latestMenu, DbVars.receipt?.PriceLevelVisibleForCurrents);

                else
                    this.ReloadButtons(latestMenu, true, true, false, true, DbVars.receipt?.PriceLevelVisibleForCurrents);

                // Runs after both branches so the current history entry is re-selected on the
                // freshly built or refreshed pages.
                this.ActivateUserCategory();
                // Forces the navigator to lay out the changed pages now rather than on a later
                // pass.
                this.tabControl.PerformLayout();
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Requests only the visibility pass; ReloadButtons still returns early in edit mode, when
        /// the control is disabled, or when LastMenu is missing or inactive.
        /// </summary>
        private void Events_VisibleEnabledButtons(object sender, System.EventArgs e)
        {
            try
            {
                this.ReloadButtons(this.LastMenu, true, false, false, false, DbVars.receipt?.PriceLevelVisibleForCurrents);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }
        /// <summary>
        /// Passes the event's forceReload flag so quantities redraw even when the cached stock
        /// version has not moved; the price level comes from the event's receipt rather than the
        /// global one.
        /// </summary>
        private void Events_ReloadInStockButtons(object sender, GUIs.Manager.MainUserControl.ReloadInStock_Args ea)
        {
            try
            {
                // A null argument carries neither receipt nor force flag, so the event is ignored.
                if (ea == null)
                    return;

                this.ReloadButtons(this.LastMenu, false, true, ea.forceReload, false, receiptPriceLevel: ea.receipt?.PriceLevelVisibleForCurrents);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }
        /// <summary>
        /// Refreshes prices and item changes for the price level of the event's receipt, comparing
        /// it with the level last drawn.
        /// </summary>
        private void Events_ReloadPriceLevelPriceButtons(object sender, GUIs.Manager.MainUserControl.ReloadBasket_Args ea)
        {
            try
            {
                if (ea == null)
                    return;

                var priceLevel = ea.receipt?.PriceLevelVisibleForCurrents;
                // Prices are forced only when the visible price level changed; ReloadButtons still
                // checks the display setting and compares menus before redrawing.
                var forcePriceReload = this.LastPricesPriceLevelId != EntityHelper.GetId(priceLevel);
                // When forcePriceReload is false, the price block in ReloadButtons is skipped
                // entirely, so the menu content comparison there does not run on this path.
                this.ReloadButtons(this.LastMenu, forcePriceReload, false, false, true, receiptPriceLevel: priceLevel);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// The base size handling is posted to the message queue so it runs after the current
        /// layout pass; before a handle exists BeginInvoke would throw, so the event is dropped.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (!this.IsHandleCreated)
                return;
            this.BeginInvoke((MethodInvoker)(() => base.OnSizeChanged(e)));
        }

        /// <summary>
        /// Full rebuild: every page is disposed and one page per category is added. Example: an
        /// inactive menu outside edit mode stores its tracking values, hides and disables the
        /// control and builds nothing; in edit mode the same menu is built so it can be edited.
        /// Layout is suspended for the whole rebuild.
        /// </summary>
        public void Reload(StandardDataDb.Entities.Menus latestMenu, StandardDataDb.Entities.PriceLevels receiptPriceLevel = null)
        {
            // The change-tracking fields are written before the early return, so a later smart
            // reload compares against this menu even when it stays hidden.
            this.LastMenu = latestMenu;
            // Stored through the same GetId call that ReloadButtons and the basket handler compare
            // with, so the ids are comparable.
            this.LastPricesPriceLevelId = EntityHelper.GetId(receiptPriceLevel);
            // Marking the current stock version as drawn means ReloadButtons skips stock redraws
            // until the version moves or a reload is forced.
            this.LastStockQtyVid.Update(StandardDataDb.Entities.StockQty.CachedQuickVid);
            this.LastMenuItemButtonDisplayQty = StandardDataDb.Entities.AppSetts.MenuItemButtonDisplayQty;
            this.LastMenuItemButtonDisplayPrice = StandardDataDb.Entities.AppSetts.MenuItemButtonDisplayPrice;

            if (latestMenu == null || (!latestMenu.isactive && !this.EditMode))
            {
                this.Visible = false;
                this.Enabled = false;
                return;
            }

            try
            {
                // Resumed in the finally block, so layout is restored even when building a page
                // throws.
                this.SuspendLayout(true, true);
                // Old pages and their steps are disposed here, so any reference held elsewhere to
                // a previous page or step points to a disposed control afterwards.
                this.tabControl.PagesClearAndDispose();

                // Outside edit mode the control's visibility follows the menu's IsVisible; Enabled
                // is set true even when the control stays hidden.
                this.Visible = (this.EditMode || latestMenu.IsVisible());
                this.Enabled = true;

                this.tabControl.AllowPageReorder = this.EditMode;
                // MenuType follows the loaded menu, so later default lookups in Events_ReloadSmart
                // and the navigation checks use this menu's type.
                this.MenuType = latestMenu.typeEnum;
                // Edit mode moves the middle items menu's tab bar to the right, away from the left
                // orientation set in InitializeComponent.
                if (this.EditMode && latestMenu.typeEnum == StandardDataDb.Entities.Menus.MenuType.ItemsMiddle)
                    this.TabBarOrientation = VisualOrientation.Right;

                if (latestMenu.menucats != null)
                {
                    // With grow sizes set, the control is sized from the first active category's
                    // grid: for example 5 columns at a grow width of 100 gives a width of 500. All
                    // categories are assumed to share that grid.
                    if ((this.TabColumnGrowWidth != null || this.TabRowGrowHeight != null) && latestMenu.menucats.FirstOrDefault(c => c.isactive) is { } menuCatSample)
                    {
                        // Starts from the current size so an axis without a grow value keeps its
                        // size.
                        System.Drawing.Size s = new System.Drawing.Size(this.Size.Width, this.Size.Height);
                        if (this.TabColumnGrowWidth != null)
                            s.Width = (menuCatSample.columns * this.TabColumnGrowWidth.Value);
                        if (this.TabRowGrowHeight != null)
                            s.Height = (menuCatSample.rows * this.TabRowGrowHeight.Value);
                        this.Size = s;
                    }

                    int cups = 0;
                    // Categories are added in display-weight order; the counter includes skipped
                    // inactive ones so the edit-mode status matches the total count.
                    foreach (var menuCat in latestMenu.menucats.OrderBy(c => c.displayweight))
                    {
                        if (this.EditMode)
                            GUIs.Manager.GuiVars.SetActiveStatus($"Loading menu category {cups + 1}/{latestMenu.menucats.Count}...");

                        // Edit mode adds inactive categories too; FillPage then marks them with a
                        // title and keeps their tabs visible.
                        if (this.EditMode || menuCat.isactive)
                            this.AddPage(menuCat, receiptPriceLevel);
                        cups++;
                    }
                }

                // Clears the loading status written in the edit-mode loop.
                if (this.EditMode)
                    GUIs.Manager.GuiVars.SetActiveStatus($"");

                // With one page or none the tab bar is hidden by switching to the group mode;
                // otherwise the mode chosen through TabNavigatorMode is restored.
                if (!this.EditMode && this.TabHideBarWhenOnePage)
                    this.tabControl.NavigatorMode = this.tabControl.Pages.Count <= 1 ? NavigatorMode.Group : this.OrginalNavigatorMode;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
            finally { this.ResumeLayout(true, true); }
        }

        /// <summary>
        /// Refreshes buttons on the existing pages without rebuilding them. Each flag asks for one
        /// kind of refresh and is narrowed by the checks below; when none survives, nothing is
        /// touched. Example: reloadInStock true while quantities are not displayed becomes false,
        /// and with only that flag set the method returns before suspending layout.
        /// </summary>
        private void ReloadButtons(StandardDataDb.Entities.Menus latestMenu, bool reloadVisibleEnabled, bool reloadInStock, bool reloadInStockForce, bool reloadPricesAndChanges, StandardDataDb.Entities.PriceLevels receiptPriceLevel = null)
        {
            // LastMenu is replaced even when the method returns early, so the next comparison uses
            // the latest menu.
            var oldMenu = this.LastMenu;
            this.LastMenu = latestMenu;

            // Edit mode, a disabled control and a missing or inactive menu all skip the refresh,
            // after LastMenu has already been stored.
            if (this.EditMode || !this.Enabled || latestMenu == null || !latestMenu.isactive)
                return;

            // Buttons count as present when the menu type holds items or the panel is in
            // basket-and-menu mode; without them stock and price refreshes are dropped, though the
            // visibility pass still runs.
            var anyButtons = StandardDataDb.Entities.Menus.IsAnyItems(latestMenu.typeEnum) || this.OwnerMainPanel?.CtrlMode == FlexPanels.CtrlModes.Order;

            // Stock quantities are redrawn only when buttons exist, quantities are displayed,
            // stock data is cached, and the snapshot version moved or a reload was forced.
            if (reloadInStock)
                reloadInStock = anyButtons && this.LastMenuItemButtonDisplayQty && StandardDataDb.Entities.StockQty.CachedQuickDict != null && (reloadInStockForce || this.LastStockQtyVid.NotEq(StandardDataDb.Entities.StockQty.CachedQuickVid));

            if (reloadPricesAndChanges)
            {
                reloadPricesAndChanges = anyButtons && this.LastMenuItemButtonDisplayPrice && this.LastPricesPriceLevelId != EntityHelper.GetId(receiptPriceLevel);

                // When the price level is unchanged, an item refresh still happens if the menu
                // content differs from the one last shown.
                if (!reloadPricesAndChanges && anyButtons)
                    reloadPricesAndChanges = !StandardDataDb.Entities.Menus.AreEqual(latestMenu, oldMenu, true);
            }

            if (!reloadVisibleEnabled && !reloadInStock && !reloadPricesAndChanges)
                return;

            try
            {
                this.SuspendLayout(true, true);

                CacheVid reloadedInStockVid = null;
                Guid? reloadedPricesPriceLevelId = null;

                // The control follows the menu's IsVisible here, without the edit-mode override
                // that Reload applies.
                if (reloadVisibleEnabled)
                    this.Visible = latestMenu.IsVisible();

                // Hidden pages are visited as well, so their steps are current if they are shown
                // later.
                foreach (KryptonPage tp in this.tabControl.Pages)
                {
                    if (reloadVisibleEnabled)
                    {
                        // In a visibility pass a page not tagged with a category is skipped
                        // entirely, including its step buttons.
                        if (tp.Tag is not MenuCategories menuCatBase)
                            continue;
                        tp.Visible = menuCatBase.IsVisible();
                    }

                    if (tp.HasChildren)
                    {
                        // OfType picks up both the page's own step and a step borrowed from a
                        // hidden category, so a borrowed step is refreshed on the page that shows
                        // it.
                        foreach (MenuStep stepCtrl in tp.Controls.OfType<MenuStep>())
                        {
                            if (reloadVisibleEnabled)
                                stepCtrl.EnableDisableButtons();

                            if (reloadInStock)
                            {
                                // The stored version and price level are updated only after at
                                // least one step was refreshed, so a menu without steps is retried
                                // next time.
                                reloadedInStockVid = StandardDataDb.Entities.StockQty.CachedQuickVid;
                                stepCtrl.ReloadButtonsQty(receiptPriceLevel);
                            }
                            if (reloadPricesAndChanges)
                            {
                                reloadedPricesPriceLevelId = EntityHelper.GetId(receiptPriceLevel);
                                stepCtrl.ReloadButtonsPriceAndChanges(receiptPriceLevel, latestMenu);
                            }
                        }
                    }
                }

                // These are written only after the loop finishes without an exception; after a
                // failure the old values remain and the next event tries again.
                if (reloadedInStockVid != null)
                    this.LastStockQtyVid.Update(reloadedInStockVid);
                if (reloadedPricesPriceLevelId != null)
                    this.LastPricesPriceLevelId = reloadedPricesPriceLevelId.Value;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
            finally { this.ResumeLayout(true, true); }
        }

        /// <summary>
        /// Called after every smart reload. The restore pass returns any borrowed step and
        /// re-selects the tab of the current history entry without writing history; an empty
        /// history is then seeded from the selected tab.
        /// </summary>
        private void ActivateUserCategory()
        {
            try
            {
                // History and link navigation apply only to the default food menu in
                // basket-and-menu mode outside edit mode.
                if (this.EditMode || !this.Enabled || this.LastMenu == null || this.LastMenu.ctrlmodeEnum != FlexPanels.CtrlModes.Order || this.LastMenu.typeEnum != StandardDataDb.Entities.Menus.MenuType.ItemsMiddle || !this.LastMenu.IsDefaultCached)
                    return;

                // Direction 0 reads the current history entry; selectNewCategory is true so its
                // tab is selected, and updateUserHistory is false so history is not changed.
                this.RestoreHiddenCategories(0, false, true);

                // A fresh history is seeded with the selected tab as both parent and child so Prev
                // has a starting entry.
                if (DbVars.userhistory is { } userHistory && userHistory.IsEmpty() && this.tabControl.SelectedPage != null)
                {
                    MenuCategories newCat = this.tabControl.SelectedPage.Tag as MenuCategories;
                    userHistory.InsertToHistory(newCat, newCat);
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Read by Reload, ReloadButtons and navigation at each call; setting it triggers nothing
        /// itself and takes effect on the next Reload.
        /// </summary>
        public bool EditMode { get; set; } = false;
        public bool EditModeMultiselect { get; set; } = false;

        /// <summary>
        /// Picks which default menu Events_ReloadSmart looks up and limits category navigation to
        /// the middle items menu; Reload overwrites it with the loaded menu's type.
        /// </summary>
        public StandardDataDb.Entities.Menus.MenuType? MenuType { get; set; } = null;

        public bool EnableButtonEditMode { get; set; } = false;

        /// <summary>
        /// Outside edit mode, hides the tab bar when a menu builds one page or none; it is applied
        /// only during Reload.
        /// </summary>
        public bool TabHideBarWhenOnePage { get; set; } = false;

        /// <summary>
        /// One value colours the navigator panel and the Prev/Next panel directly, while the
        /// control and the table take the colour mapped through the palette helper.
        /// </summary>
        [System.ComponentModel.Category("Simple")]
        public System.Drawing.Color TabPanelBgColor { get => this.tabControl.StateCommon.Panel.Color1; set { this.tabControl.StateCommon.Panel.Color1 = value; this.panelPrevNext.StateCommon.Color1 = value; this.BackColor = GUIs.KryptonHelper.PaletteGetBackColor1_Panel(value); this.tablePrevNext.BackColor = GUIs.KryptonHelper.PaletteGetBackColor1_Panel(value); } }
        [System.ComponentModel.Category("Simple")]
        public System.Drawing.Color TabPageBgColor { get => this.tabControl.StateCommon.Page.Color1; set => this.tabControl.StateCommon.Page.Color1 = value; }
        [System.ComponentModel.Category("Simple")]
        public System.Drawing.Color TabButtonBgColor { get => this.tabControl.StateCommon.CheckButton.Back.Color1; set => this.tabControl.StateCommon.CheckButton.Back.Color1 = value; }
        /// <summary>
        /// The value is also kept as the mode to restore after a single-page menu hid the bar.
        /// </summary>
        [System.ComponentModel.Category("Simple")]
        public NavigatorMode TabNavigatorMode { get => this.tabControl.NavigatorMode; set { this.tabControl.NavigatorMode = value; this.OrginalNavigatorMode = value; } }

        /// <summary>
        /// These properties pass straight through to the navigator's bar and button settings and
        /// show under Simple in the designer.
        /// </summary>
        [System.ComponentModel.Category("Simple")]
        public BarMultiline TabBarMultiline { get => this.tabControl.Bar.BarMultiline; set => this.tabControl.Bar.BarMultiline = value; }
        [System.ComponentModel.Category("Simple")]
        public VisualOrientation TabBarOrientation { get => this.tabControl.Bar.BarOrientation; set => this.tabControl.Bar.BarOrientation = value; }

        [System.ComponentModel.Category("Simple")]
        public ButtonDisplayLogic TabButtonDisplayLogic { get => this.tabControl.Button.ButtonDisplayLogic; set => this.tabControl.Button.ButtonDisplayLogic = value; }

        [System.ComponentModel.Category("Simple")]
        public System.Drawing.Size TabItemMinSize { get => this.tabControl.Bar.ItemMinimumSize; set => this.tabControl.Bar.ItemMinimumSize = value; }
        [System.ComponentModel.Category("Simple")]
        public System.Drawing.Size TabItemMaxSize { get => this.tabControl.Bar.ItemMaximumSize; set => this.tabControl.Bar.ItemMaximumSize = value; }
        [System.ComponentModel.Category("Simple")]
        public BarItemSizing TabItemSizing { get => this.tabControl.Bar.ItemSizing; set => this.tabControl.Bar.ItemSizing = value; }
        [System.ComponentModel.Category("Simple")]
        public ButtonOrientation TabItemOrientation { get => this.tabControl.Bar.ItemOrientation; set => this.tabControl.Bar.ItemOrientation = value; }

        [System.ComponentModel.Category("Simple")]
        public System.Drawing.Image TabNextButtonImage { get => this.tabControl.Button.NextButton.Image; set => this.tabControl.Button.NextButton.Image = value; }
        [System.ComponentModel.Category("Simple")]
        public System.Drawing.Image TabPrevButtonImage { get => this.tabControl.Button.PreviousButton.Image; set => this.tabControl.Button.PreviousButton.Image = value; }

        /// <summary>
        /// Hides only the history strip; the Prev/Next buttons and label are still updated by
        /// navigation while it is hidden.
        /// </summary>
        [System.ComponentModel.Category("Simple")]
        public bool TabPanelPrevNextVisible { get => this.panelPrevNext.Visible; set => this.panelPrevNext.Visible = value; }

        /// <summary>
        /// Width per grid column used by Reload to size the control from the first active category;
        /// null leaves the width unchanged.
        /// </summary>
        [System.ComponentModel.Category("Simple")]
        public int? TabColumnGrowWidth { get; set; } = null;
        /// <summary>
        /// Height per grid row, used the same way as TabColumnGrowWidth; null leaves the height
        /// unchanged.
        /// </summary>
        [System.ComponentModel.Category("Simple")]
        public int? TabRowGrowHeight { get; set; } = null;

        /// <summary>
        /// These override the selected-state look, so the highlighted category tab stands out from
        /// the StateCommon colours.
        /// </summary>
        [System.ComponentModel.Category("Simple")]
        public System.Drawing.Color TabCheckButtonSelectedBackColor { get => this.tabControl.StateSelected.CheckButton.Back.Color1; set => this.tabControl.StateSelected.CheckButton.Back.Color1 = value; }
        [System.ComponentModel.Category("Simple")]
        public System.Drawing.Color TabCheckButtonSelectedShortTextColor { get => this.tabControl.StateSelected.CheckButton.Content.ShortText.Color1; set => this.tabControl.StateSelected.CheckButton.Content.ShortText.Color1 = value; }
        [System.ComponentModel.Category("Simple")]
        public System.Drawing.Color TabCheckButtonSelectedBorderColor { get => this.tabControl.StateSelected.CheckButton.Border.Color1; set => this.tabControl.StateSelected.CheckButton.Border.Color1 = value; }
        [System.ComponentModel.Category("Simple")]
        public PaletteDrawBorders TabCheckButtonSelectedBorderDraw { get => this.tabControl.StateSelected.CheckButton.Border.DrawBorders; set => this.tabControl.StateSelected.CheckButton.Border.DrawBorders = value; }
        [System.ComponentModel.Category("Simple")]
        public int TabCheckButtonSelectedBorderWidth { get => this.tabControl.StateSelected.CheckButton.Border.Width; set => this.tabControl.StateSelected.CheckButton.Border.Width = value; }

        /// <summary>
        /// A tab click in the middle items menu returns any borrowed step and records the clicked
        /// category as both parent and child in history; selection itself is left to the navigator.
        /// </summary>
        private void tabControl_TabClicked(object sender, KryptonPageEventArgs e)
        {
            try
            {
                if (this.MenuType != StandardDataDb.Entities.Menus.MenuType.ItemsMiddle)
                    return;

                MenuCategories newCat = e.Item.Tag as MenuCategories;
                this.RestoreHiddenCategories(null, true, false, newCat, newCat);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Outside edit mode any mouse release on the navigator refocuses the main panel and
        /// restarts its logout timer.
        /// </summary>
        private void tabControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (!this.EditMode)
                    GUIs.Manager.GuiVars.CurrentMainPanel?.SetFocusAndRestartLogoutTimer(true);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Handles a link button in a step of the middle items menu; the sender must be a
        /// FunctionButton tagged with a MenuItems that has a linked category. A combo-popup link
        /// opens a ComboForm for the linked category with the current receipt's price level through
        /// ShowDialogFormMainAndDispose. The finally block refocuses the main panel even when the
        /// click is ignored or fails.
        /// </summary>
        internal void stepCtrl_MenuCategoryLinkClicked(object sender, EventArgs e)
        {
            try
            {
                if (this.MenuType != StandardDataDb.Entities.Menus.MenuType.ItemsMiddle)
                    return;

                FunctionButton btn = sender as FunctionButton;
                if (btn == null)
                    return;

                MenuItems miForBtn = btn.Tag as MenuItems;
                if (miForBtn == null || miForBtn.linkmenucat == null)
                    return;

                // A go-to link records the selected tab as parent; nothing happens when no tab is
                // selected.
                if (miForBtn.IsLinkModeGoTo)
                {
                    MenuCategories newCat = miForBtn.linkmenucat;
                    if (this.tabControl.SelectedPage == null)
                        return;
                    MenuCategories parentCat = this.tabControl.SelectedPage.Tag as MenuCategories;
                    // The tab the link was clicked on becomes the parent; history is written and
                    // the linked category's tab, or the parent showing its step, is selected.
                    this.RestoreHiddenCategories(null, true, true, parentCat, newCat);
                }
                else if (miForBtn.IsLinkModeComboPopups)
                    GUIs.GUIsHelper.ShowDialogFormMainAndDispose(new ePOS.GUI.Forms.ComboForm(miForBtn.DisplayName, this, miForBtn.linkmenucat, DbVars.receipt?.PriceLevelVisibleForCurrents), null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
            finally { GUIs.Manager.GuiVars.CurrentMainPanel?.SetFocusAndRestartLogoutTimer(true); }
        }

        /// <summary>
        /// Navigation routine shared by tab clicks, link buttons, Prev/Next and
        /// ActivateUserCategory. It first returns borrowed steps, then takes the parent and child
        /// from the arguments or from history by direction, selects the matching tab, moving a
        /// hidden child's step onto the parent, and finally records the pair. Example: Prev passes
        /// -1, false, true, so the previous history pair is selected but history is not written.
        /// </summary>
        private void RestoreHiddenCategories(int? directionToGo, bool updateUserHistory, bool selectNewCategory, MenuCategories parentMenuCat = null, MenuCategories childMenuCat = null)
        {
            // Read before the try so the finally block can use it even after an early return.
            var userHistory = DbVars.userhistory;
            try
            {
                if (this.EditMode || this.MenuType != StandardDataDb.Entities.Menus.MenuType.ItemsMiddle)
                    return;

                // Every borrowed step is returned before any navigation, so at most one parent
                // shows a hidden child's step at a time; without this a second link would stack
                // another step onto an already borrowed page.
                foreach (KryptonPage tp in this.tabControl.Pages.Where(p => p.Controls.Count > 1))
                {
                    if (tp.Controls[1] is MenuStep stepCtrl)
                    {
                        if (stepCtrl.Tag is MenuCategories hiddenMenuCat)
                        {
                            // A page holding two controls is a parent tab that borrowed a hidden
                            // child category's step; the step goes back to the first empty page
                            // tagged with that category, the parent's own step (index 0) is shown
                            // again and its title cleared.
                            var tpPartner = this.tabControl.Pages.FirstOrDefault(p => !p.HasChildren && p.Tag is MenuCategories menuCat && menuCat.id == hiddenMenuCat.id);
                            // When no empty page for the hidden category remains, the step stays
                            // borrowed and the parent's own step stays hidden.
                            if (tpPartner != null)
                            {
                                tp.Controls.Remove(stepCtrl);
                                tpPartner.Controls.Add(stepCtrl);
                                tp.Controls[0].Visible = true;

                                tp.TextTitle = null;
                            }
                        }
                    }
                }

                // Non-short-circuit OR; both operands are plain flags, so the result is the same
                // as with ||.
                if (userHistory != null && (updateUserHistory | selectNewCategory))
                {
                    // Used only for selection; without a direction they come straight from the
                    // arguments.
                    Guid parentMenuCatId = EntityHelper.GetId(parentMenuCat);
                    Guid childMenuCatId = EntityHelper.GetId(childMenuCat);

                    // A direction reads the target pair from history instead of the arguments:
                    // above zero is next, below zero is previous, zero is current. If history has
                    // no entry in that direction the method stops without selecting anything.
                    if (directionToGo != null)
                    {
                        if (directionToGo.Value > 0)
                        {
                            if (!userHistory.GetNextFromHistory(out parentMenuCatId, out childMenuCatId))
                                return;
                        }
                        else if (directionToGo.Value < 0)
                        {
                            if (!userHistory.GetPrevFromHistory(out parentMenuCatId, out childMenuCatId))
                                return;
                        }
                        else
                        {
                            if (!userHistory.GetCurrFromHistory(out parentMenuCatId, out childMenuCatId))
                                return;
                        }
                    }

                    //Update the Category Menu Display to correspond with Menu Item Links
                    if (selectNewCategory)
                    {
                        // Pages are matched by category id, so history pairs still resolve after
                        // Reload has built new page objects.
                        var newTpParent = this.tabControl.Pages.FirstOrDefault(p => p.Tag is MenuCategories menuCat && menuCat.id == parentMenuCatId);
                        if (newTpParent == null)
                            return;
                        parentMenuCat = newTpParent.Tag as MenuCategories;
                        // A parent that is missing or not visible stops navigation; the finally
                        // block still labels the parent found here.
                        if (parentMenuCat == null || !parentMenuCat.IsVisible())
                            return;   // mustn't ever happen
                        var newTpChild = this.tabControl.Pages.FirstOrDefault(p => p.Tag is MenuCategories menuCat && menuCat.id == childMenuCatId);
                        if (newTpChild == null)
                            return;
                        childMenuCat = newTpChild.Tag as MenuCategories;
                        if (childMenuCat == null)
                            return;   // mustn't ever happen

                        // When the link target is its own tab nothing moves; a hidden child has no
                        // visible tab, so its step is moved onto the parent page and the parent's
                        // own step is hidden behind it until the next restore.
                        if (newTpChild != newTpParent)
                        {
                            if (!childMenuCat.isvisible)
                            {
                                // After the restore pass a hidden child's page holds its step at
                                // index 0 again; if the step is still elsewhere, nothing is moved
                                // and only the parent is selected.
                                MenuStep stepCtrl = newTpChild.HasChildren ? newTpChild.Controls[0] as MenuStep : null;
                                if (stepCtrl != null)
                                {
                                    newTpChild.Controls.Remove(stepCtrl);
                                    newTpParent.Controls.Add(stepCtrl);
                                    newTpParent.Controls[0].Visible = false;

                                    newTpParent.TextTitle = childMenuCat.name;
                                }
                            }
                            else  // visible => just make it after the highlighted child instead of the parent
                            {
                                // A visible child is selected directly, and the parent values are
                                // switched to the child so the history entry and the category
                                // label name the child's tab.
                                newTpParent = newTpChild;
                                parentMenuCat = childMenuCat;
                                parentMenuCatId = childMenuCatId;
                            }
                        }
                        // The parent tab is selected even when a hidden child's step could not be
                        // moved, and then it shows its own step.
                        this.tabControl.SelectedPage = newTpParent;
                    }

                    //Do the actual UserHistory cmd last so as not to interfere with the values Get...FromHistory(Next/Prev/Curr)
                    if (updateUserHistory)
                        userHistory.InsertToHistory(parentMenuCat, childMenuCat);
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
            finally
            {
                // Runs even after an early return, so the label and the Prev/Next buttons always
                // reflect the history state; the label shows the child when one is known,
                // otherwise the parent.
                var newCat = childMenuCat ?? parentMenuCat;
                this.lCurrCategoryName.Text = newCat?.name;

                // Recomputed on every call, so each button disables once history has no entry in
                // its direction.
                this.btnPrev.Enabled = userHistory != null && userHistory.IsPrevPossible();
                this.btnNext.Enabled = userHistory != null && userHistory.IsNextPossible();
            }
        }

        /// <summary>
        /// Steps back one history entry without writing history; nothing happens without a user
        /// history.
        /// </summary>
        private void btnPrev_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (DbVars.userhistory == null)
                    return;
                this.RestoreHiddenCategories(-1, false, true);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Forward counterpart of btnPrev_Click; when GetNextFromHistory finds no entry the
        /// selection stays and only the label and buttons update.
        /// </summary>
        private void btnNext_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (DbVars.userhistory == null)
                    return;
                this.RestoreHiddenCategories(1, false, true);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Index 0 is the page's own step; a borrowed step at index 1 is not returned here.
        /// </summary>
        public MenuStep CurrentMenuStep => this.tabControl.SelectedPage == null || !this.tabControl.SelectedPage.HasChildren ? null : this.tabControl.SelectedPage.Controls[0] as MenuStep;

        /// <summary>
        /// Removes and disposes the selected page together with its step; the menu entities are not
        /// changed here.
        /// </summary>
        public void RemoveCurrentPage()
        {
            try
            {
                if (this.tabControl.SelectedPage != null)
                    this.tabControl.PagesRemoveAndDispose(this.tabControl.SelectedPage);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// The page is filled before it joins the navigator. New pages always go to the end of the
        /// tab order, so Reload's display-weight order comes only from the order of its calls.
        /// </summary>
        public void AddPage(StandardDataDb.Entities.MenuCategories menucat, StandardDataDb.Entities.PriceLevels receiptPriceLevel = null)
        {
            try
            {
                var tp = KryptonHelper.NewKryptonPageNoMinSize();
                this.FillPage(tp, menucat, receiptPriceLevel);
                this.tabControl.Pages.Add(tp);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Clears and disposes the page's controls, restyles the tab from the category and adds a
        /// new docked MenuStep at index 0. Used both for new pages and to rebuild existing ones; if
        /// a step throws, the error is logged, the page may be left partly filled and null is
        /// returned.
        /// </summary>
        private MenuStep FillPage(KryptonPage tpage, MenuCategories menuCat, StandardDataDb.Entities.PriceLevels receiptPriceLevel = null)
        {
            try
            {
                // Clearing first lets ReloadPage and the sort routines refill the same page
                // without leftover steps.
                GUIs.CtrlHelper.ControlsClearAndDispose(tpage);

                // The name is wrapped to the tab's minimum width using the tab text font.
                tpage.Text = GUIs.CtrlHelper.MakeMultiline(menuCat.name, this.tabControl.StateCommon.CheckButton.Content.ShortText.Font, this.tabControl.Bar.ItemMinimumSize.Width);
                tpage.Tag = menuCat;
                // The cast yields null when ImageBitmap is not an Image; then the text is centred
                // vertically instead of placed near the top.
                var img = menuCat.ImageBitmap as System.Drawing.Image;
                tpage.StateCommon.CheckButton.Back.Image = img;
                tpage.StateCommon.CheckButton.Content.ShortText.TextV = (img == null ? PaletteRelativeAlign.Center : PaletteRelativeAlign.Near);
                // A null backcolor gives Color.Empty, so the tab keeps the navigator's common
                // check-button colour.
                tpage.StateCommon.CheckButton.Back.Color1 = menuCat.backcolor == null ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(menuCat.backcolor.Value);
                tpage.TextDescription = null;
                // Editors see why a tab would be hidden at run time; the bar maps the title as
                // extra text.
                tpage.TextTitle = (!menuCat.isactive ? "inactive" : (!menuCat.isvisible ? "hidden" : null));

                // The step receives this control together with the category and price level.
                MenuStep stepCtrl = new MenuStep(this, menuCat, receiptPriceLevel) { Dock = DockStyle.Fill };
                tpage.Controls.Add(stepCtrl);

                // Outside edit mode a category that is not visible gets a hidden tab, but its step
                // is still built, so link navigation can borrow it.
                tpage.Visible = this.EditMode || menuCat.IsVisible();
                return stepCtrl;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); return null; }
        }

        /// <summary>
        /// Rebuilds one category's page in place, keeping its position in the tab order; no price
        /// level is passed to the new step.
        /// </summary>
        public void ReloadPage(StandardDataDb.Entities.MenuCategories menuCat)
        {
            try
            {
                // Pages are matched by reference to the category object, not by id, so a reloaded
                // copy of the same category is not found.
                var tpage = this.tabControl.Pages.FirstOrDefault(p => p.Tag == menuCat);
                if (tpage == null)
                    return;

                try
                {
                    tpage.SuspendLayout(true, true);
                    this.FillPage(tpage, menuCat);
                }
                finally { tpage.ResumeLayout(true, true); }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Collects the selected cell panels of each page's own step in page order; borrowed steps
        /// at index 1 are not read. Returns an empty list when nothing is selected and null after a
        /// logged exception.
        /// </summary>
        public List<KryptonPanel> GetMultiselectCellPanels()
        {
            try
            {
                List<KryptonPanel> allKps = new List<KryptonPanel>();
                foreach (KryptonPage tp in this.tabControl.Pages)
                {
                    if (tp.HasChildren)
                    {
                        MenuStep stepCtrl = tp.Controls[0] as MenuStep;
                        if (stepCtrl != null && !stepCtrl.SelectedCellPanels.IsNOE())
                            allKps.AddRange(stepCtrl.SelectedCellPanels);
                    }
                }

                return allKps;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); return null; }
        }

        /// <summary>
        /// Clears the multiselect state on each page's own step.
        /// </summary>
        public void UnselectMultiselectCellPanels()
        {
            try
            {
                foreach (KryptonPage tp in this.tabControl.Pages)
                {
                    // Pages are read at index 0 without a HasChildren check; a page with no
                    // controls throws and the outer catch ends the loop.
                    MenuStep stepCtrl = tp.Controls[0] as MenuStep;
                    stepCtrl?.MultiselectCellPanels(false, true);
                }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }


        /// <summary>
        /// Reorders the tabs only; display weights on the categories are not changed. OrderBy is
        /// stable, so pages with equal weights keep their current order.
        /// </summary>
        public void SortCategoriesByDw()
        {
            try
            {
                var currTp = tabControl.SelectedPage;
                // Pages without a category sort with weight 0; the selected page is re-selected
                // after the collection is rebuilt.
                KryptonPage[] tps = tabControl.Pages.OrderBy(tp => (tp.Tag as MenuCategories)?.displayweight ?? 0).ToArray();
                this.tabControl.Pages.Clear();
                this.tabControl.Pages.AddRange(tps);
                tabControl.SelectedPage = currTp;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Text is compared with the default culture-sensitive string comparer, and both OrderBy
        /// and OrderByDescending keep ties in their current order.
        /// </summary>
        public void SortCategoriesByName(bool sortAsc)
        {
            try
            {
                var currTp = tabControl.SelectedPage;
                // Sorting uses the tab text, which may contain line breaks inserted for wrapping.
                KryptonPage[] tps = (sortAsc ? tabControl.Pages.OrderBy(tp => tp.Text) : tabControl.Pages.OrderByDescending(tp => tp.Text)).ToArray();
                this.tabControl.Pages.Clear();
                this.tabControl.Pages.AddRange(tps);
                tabControl.SelectedPage = currTp;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Writes new positions onto the MenuItems objects and rebuilds the affected pages; nothing
        /// is saved here. Layout is suspended across all pages and resumed in finally.
        /// </summary>
        public void SortItemsByName(bool sortAllCategories, bool sortAllCategoryPages, bool sortAsc)
        {
            try
            {
                try
                {
                    this.SuspendLayout(true, true);

                    if (sortAllCategories)
                    {
                        foreach (KryptonPage tp in this.tabControl.Pages)
                            this.SortCategoryItemsByName(tp, sortAllCategoryPages, sortAsc);
                    }
                    else if (this.tabControl.SelectedPage != null)
                        this.SortCategoryItemsByName(this.tabControl.SelectedPage, sortAllCategoryPages, sortAsc);
                }
                finally { this.ResumeLayout(true, true); }
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Pages without a category tag or without a MenuStep at index 0 are skipped.
        /// </summary>
        private void SortCategoryItemsByName(KryptonPage tpage, bool sortAllPages, bool sortAsc)
        {
            try
            {
                if (tpage.Tag is not MenuCategories menuCat)
                    return;
                // A page with no controls throws here; the catch logs it and that page stays
                // unsorted.
                if (tpage.Controls[0] is not MenuStep stepCtrl)
                    return;

                var currPageIndex = stepCtrl.CurrentPageIndex;
                // With one page only, items on the step's current page are renumbered from the
                // top-left cell but keep their page number.
                var miEnum = (sortAllPages ? menuCat.menuitems : menuCat.menuitems.Where(mi => mi.page == stepCtrl.CurrentPageIndex));
                miEnum = sortAsc ? miEnum.OrderBy(mi => mi.DisplayName) : miEnum.OrderByDescending(mi => mi.DisplayName);

                // page0 counts pages from 0 and is written to items only in an all-pages sort.
                int posx = 0, posy = 0, page0 = 0;
                foreach (MenuItems mi in miEnum)
                {
                    mi.posx = posx++;
                    mi.posy = posy;
                    if (sortAllPages)
                        mi.page = page0;

                    // Positions fill row by row: with 4 columns and 2 rows, the ninth item lands
                    // at column 0, row 0 of the next page.
                    if (posx >= menuCat.columns)
                    {
                        posx = 0;
                        posy++;
                    }
                    // Checked after the column wrap so a full last row moves on to a fresh page.
                    // Example with 3 columns and 1 row: items 1 to 3 get page 0 at x 0, 1 and 2,
                    // and item 4 gets page 1 at x 0.
                    if (posy >= menuCat.rows)
                    {
                        posy = 0;
                        posx = 0;
                        page0++;
                    }
                }

                // The page is rebuilt from the new positions; a single-page sort restores the
                // step's page index, an all-pages sort starts from the first.
                var newStep = this.FillPage(tpage, menuCat);
                if (!sortAllPages && newStep != null)
                    newStep.CurrentPageIndex = currPageIndex;
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Forwards the navigator's event unchanged to TabDoubleClicked subscribers.
        /// </summary>
        private void tabControl_TabDoubleClicked(object sender, KryptonPageEventArgs e)
        {
            this.TabDoubleClicked?.Invoke(sender, e);
        }

        /// <summary>
        /// Places a new or changed item on the step of the given category, matched by object
        /// reference, or on the selected tab's step when menuCat is null; the item's own posx and
        /// posy choose the cell. Nothing happens when the category has no filled page.
        /// </summary>
        public void AddUpdateItem(StandardDataDb.Entities.MenuCategories menuCat, StandardDataDb.Entities.MenuItems menuItem)
        {
            try
            {
                MenuStep stepCtrl = null;
                if (menuCat != null)
                {
                    var selectedTp = this.tabControl.Pages.FirstOrDefault(p => p.Tag == menuCat);
                    if (selectedTp == null || !selectedTp.HasChildren)
                        return;
                    stepCtrl = selectedTp.Controls[0] as MenuStep;
                }
                else
                    stepCtrl = this.CurrentMenuStep;

                // Without a category the item goes to the selected tab's step; the table is looked
                // up from the item itself.
                stepCtrl?.SetItem(stepCtrl.FindItemTable(menuItem), menuItem, menuItem.posx, menuItem.posy, null);
            }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// Relays to CellClicked; an exception thrown by a subscriber is logged rather than
        /// propagated.
        /// </summary>
        internal void stepCtrl_CellClicked(object sender, EventArgs e)
        {
            try { this.CellClicked?.Invoke(sender, e); }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }
        /// <summary>
        /// Same relay for double clicks, raising CellDoubleClicked.
        /// </summary>
        internal void stepCtrl_CellDoubleClicked(object sender, EventArgs e)
        {
            try { this.CellDoubleClicked?.Invoke(sender, e); }
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MenuTab)); }
        }

        /// <summary>
        /// The handlers are detached whether disposing is true or false, before the designer
        /// components and the base control are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The handlers are detached from the shared main panel so it does not keep this
            // control alive or call it after disposal.
            if (this.OwnerMainPanel != null)
            {
                this.OwnerMainPanel.ActivateMainPanel -= this.Events_ReloadSmart;
                this.OwnerMainPanel.ReloadDatabase -= this.Events_ReloadSmart;
                this.OwnerMainPanel.UserLogin -= this.Events_VisibleEnabledButtons;
                this.OwnerMainPanel.UserLogout -= this.Events_VisibleEnabledButtons;
                this.OwnerMainPanel.UserClockInOut -= this.Events_VisibleEnabledButtons;
                this.OwnerMainPanel.ReloadInStock -= this.Events_ReloadInStockButtons;
                this.OwnerMainPanel.ReloadBasket -= this.Events_ReloadPriceLevelPriceButtons;
            }

            // components holds the designer's non-visual components, when any were created.
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Designer placeholder page; Reload disposes it with the rest through
        /// PagesClearAndDispose.
        /// </summary>
        private Krypton.Navigator.KryptonPage kryptonPage1;
        /// <summary>
        /// Public field; pages added or removed from outside are not reflected in LastMenu or the
        /// other tracking fields.
        /// </summary>
        public GUIs.Raw.FastKryptonNavigator tabControl;
        /// <summary>
        /// Holds the history strip with the Prev and Next buttons and the category label.
        /// </summary>
        private Krypton.Toolkit.KryptonPanel panelPrevNext;
        private System.Windows.Forms.TableLayoutPanel tablePrevNext;
        private GUIs.Common.All.FunctionButton btnPrev;
        private GUIs.Common.All.FunctionButton btnNext;
        /// <summary>
        /// Shows the child category of the last navigation, or the parent when no child is known.
        /// </summary>
        private System.Windows.Forms.Label lCurrCategoryName;

        /// <summary>
        /// Designer layout: a left-oriented multiline check-button bar with fixed 90 by 90 tabs,
        /// the page title mapped as extra text, a hidden close button, and a Prev/Next strip whose
        /// texts partly come from resources. FillPage wraps tab names to the 90-pixel minimum width
        /// set here unless TabItemMinSize changes it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuTab));
            this.tabControl = new GUIs.Raw.FastKryptonNavigator();
            this.kryptonPage1 = new Krypton.Navigator.KryptonPage();
            this.panelPrevNext = new Krypton.Toolkit.KryptonPanel();
            this.tablePrevNext = new System.Windows.Forms.TableLayoutPanel();
            this.btnPrev = new GUIs.Common.All.FunctionButton();
            this.btnNext = new GUIs.Common.All.FunctionButton();
            this.lCurrCategoryName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelPrevNext)).BeginInit();
            this.panelPrevNext.SuspendLayout();
            this.tablePrevNext.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.AllowPageReorder = false;
            this.tabControl.AllowTabFocus = false;
            this.tabControl.Bar.BarAnimation = false;
            this.tabControl.Bar.BarMapExtraText = Krypton.Navigator.MapKryptonPageText.Title;
            this.tabControl.Bar.BarMapImage = ((Krypton.Navigator.MapKryptonPageImage)(resources.GetObject("tabControl.Bar.BarMapImage")));
            this.tabControl.Bar.BarMapText = Krypton.Navigator.MapKryptonPageText.TextTitle;
            this.tabControl.Bar.BarMultiline = Krypton.Navigator.BarMultiline.Multiline;
            this.tabControl.Bar.BarOrientation = Krypton.Toolkit.VisualOrientation.Left;
            this.tabControl.Bar.CheckButtonStyle = Krypton.Toolkit.ButtonStyle.Standalone;
            this.tabControl.Bar.ItemAlignment = Krypton.Toolkit.RelativePositionAlign.Center;
            this.tabControl.Bar.ItemMaximumSize = new System.Drawing.Size(90, 90);
            this.tabControl.Bar.ItemMinimumSize = new System.Drawing.Size(90, 90);
            this.tabControl.Bar.ItemOrientation = Krypton.Toolkit.ButtonOrientation.FixedTop;
            this.tabControl.Bar.ItemSizing = Krypton.Navigator.BarItemSizing.SameWidthAndHeight;
            this.tabControl.Bar.TabBorderStyle = Krypton.Toolkit.TabBorderStyle.RoundedEqualLarge;
            this.tabControl.Bar.TabStyle = Krypton.Toolkit.TabStyle.HighProfile;
            this.tabControl.Button.ButtonDisplayLogic = Krypton.Navigator.ButtonDisplayLogic.ContextNextPrevious;
            this.tabControl.Button.CloseButtonAction = Krypton.Navigator.CloseButtonAction.RemovePageAndDispose;
            this.tabControl.Button.CloseButtonDisplay = Krypton.Navigator.ButtonDisplay.Hide;
            this.tabControl.Button.ContextButton.Edge = ((Krypton.Toolkit.PaletteRelativeEdgeAlign)(resources.GetObject("tabControl.Button.ContextButton.Edge")));
            this.tabControl.Button.ContextButton.HeaderLocation = ((Krypton.Toolkit.HeaderLocation)(resources.GetObject("tabControl.Button.ContextButton.HeaderLocation")));
            this.tabControl.Button.ContextButton.Image = global::ePOS.Properties.Resources.arrow_double_right21;
            this.tabControl.Button.ContextButton.UniqueName = "174CA97B581344E768A301AD5119D1D6";
            this.tabControl.Button.ContextButtonAction = Krypton.Navigator.ContextButtonAction.SelectPage;
            this.tabControl.Button.ContextButtonDisplay = Krypton.Navigator.ButtonDisplay.Logic;
            this.tabControl.Button.ContextMenuMapImage = Krypton.Navigator.MapKryptonPageImage.Small;
            this.tabControl.Button.ContextMenuMapText = Krypton.Navigator.MapKryptonPageText.TextTitle;
            this.tabControl.Button.NextButton.Edge = ((Krypton.Toolkit.PaletteRelativeEdgeAlign)(resources.GetObject("tabControl.Button.NextButton.Edge")));
            this.tabControl.Button.NextButton.HeaderLocation = ((Krypton.Toolkit.HeaderLocation)(resources.GetObject("tabControl.Button.NextButton.HeaderLocation")));
            this.tabControl.Button.NextButton.Image = global::ePOS.Properties.Resources.down_alt_tab;
            this.tabControl.Button.NextButton.ImageStates.ImageDisabled = global::ePOS.Properties.Resources.empty1;
            this.tabControl.Button.NextButton.Orientation = ((Krypton.Toolkit.PaletteButtonOrientation)(resources.GetObject("tabControl.Button.NextButton.Orientation")));
            this.tabControl.Button.NextButton.UniqueName = "8E441408156649D956BB2DD0421FEA49";
            this.tabControl.Button.NextButtonAction = Krypton.Navigator.DirectionButtonAction.ModeAppropriateAction;
            this.tabControl.Button.NextButtonDisplay = Krypton.Navigator.ButtonDisplay.Logic;
            this.tabControl.Button.PreviousButton.Edge = ((Krypton.Toolkit.PaletteRelativeEdgeAlign)(resources.GetObject("tabControl.Button.PreviousButton.Edge")));
            this.tabControl.Button.PreviousButton.HeaderLocation = ((Krypton.Toolkit.HeaderLocation)(resources.GetObject("tabControl.Button.PreviousButton.HeaderLocation")));
            this.tabControl.Button.PreviousButton.Image = global::ePOS.Properties.Resources.up_alt_tab;
            this.tabControl.Button.PreviousButton.ImageStates.ImageDisabled = global::ePOS.Properties.Resources.empty1;
            this.tabControl.Button.PreviousButton.Orientation = ((Krypton.Toolkit.PaletteButtonOrientation)(resources.GetObject("tabControl.Button.PreviousButton.Orientation")));
            this.tabControl.Button.PreviousButton.UniqueName = "0887EC64B14E428220B128F6B4AF7225";
            this.tabControl.Button.PreviousButtonAction = Krypton.Navigator.DirectionButtonAction.ModeAppropriateAction;
            this.tabControl.Button.PreviousButtonDisplay = Krypton.Navigator.ButtonDisplay.Logic;
            this.tabControl.ControlKryptonFormFeatures = false;
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.NavigatorMode = Krypton.Navigator.NavigatorMode.BarCheckButtonGroupOutside;
            this.tabControl.Owner = null;
            this.tabControl.PageBackStyle = Krypton.Toolkit.PaletteBackStyle.GridDataCellCustom3;
            this.tabControl.Pages.AddRange(new Krypton.Navigator.KryptonPage[] {
            this.kryptonPage1});
            this.tabControl.SelectedIndex = 0;
            this.tabControl.StateCommon.CheckButton.Back.Color1 = System.Drawing.Color.FromArgb(52, 93, 219);
            this.tabControl.StateCommon.CheckButton.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.tabControl.StateCommon.CheckButton.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterLeft;
            this.tabControl.StateCommon.CheckButton.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.tabControl.StateCommon.CheckButton.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.None;
            this.tabControl.StateCommon.CheckButton.Content.LongText.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic);
            this.tabControl.StateCommon.CheckButton.Content.LongText.MultiLine = Krypton.Toolkit.InheritBool.True;
            this.tabControl.StateCommon.CheckButton.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.tabControl.StateCommon.CheckButton.Content.LongText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.tabControl.StateCommon.CheckButton.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.tabControl.StateCommon.CheckButton.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.tabControl.StateCommon.CheckButton.Content.ShortText.Color1 = System.Drawing.Color.Black;
            this.tabControl.StateCommon.CheckButton.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.tabControl.StateCommon.CheckButton.Content.ShortText.MultiLine = Krypton.Toolkit.InheritBool.True;
            this.tabControl.StateCommon.CheckButton.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.tabControl.StateCommon.CheckButton.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.tabControl.StateCommon.CheckButton.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.tabControl.StateCommon.CheckButton.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.tabControl.StateCommon.HeaderGroup.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.tabControl.StateCommon.HeaderGroup.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.tabControl.StateCommon.Page.Color1 = System.Drawing.Color.FromArgb(52, 93, 219);
            this.tabControl.StateCommon.Panel.Color1 = System.Drawing.Color.Black;
            this.tabControl.StateCommon.Tab.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterLeft;
            this.tabControl.StateCommon.Tab.Content.Image.ImageV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.tabControl.StateCommon.Tab.Content.ShortText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.tabControl.StateCommon.Tab.Content.ShortText.MultiLine = Krypton.Toolkit.InheritBool.True;
            this.tabControl.StateCommon.Tab.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.tabControl.StateCommon.Tab.Content.ShortText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Near;
            this.tabControl.StateCommon.Tab.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.tabControl.StateSelected.CheckButton.Back.Color1 = System.Drawing.Color.DarkOrange;
            this.tabControl.StateSelected.CheckButton.Border.Color1 = System.Drawing.Color.DarkOrange;
            this.tabControl.StateSelected.CheckButton.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.tabControl.StateSelected.CheckButton.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.tabControl.TabStop = false;
            this.tabControl.TabClicked += new System.EventHandler<Krypton.Navigator.KryptonPageEventArgs>(this.tabControl_TabClicked);
            this.tabControl.TabDoubleClicked += new System.EventHandler<Krypton.Navigator.KryptonPageEventArgs>(this.tabControl_TabDoubleClicked);
            this.tabControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tabControl_MouseUp);
            // 
            // kryptonPage1
            // 
            this.kryptonPage1.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.kryptonPage1.Flags = 65534;
            this.kryptonPage1.LastVisibleSet = true;
            resources.ApplyResources(this.kryptonPage1, "kryptonPage1");
            this.kryptonPage1.Name = "kryptonPage1";
            this.kryptonPage1.UniqueName = "A6BABE862ADC40EBDF85B0621A69B947";
            // 
            // panelPrevNext
            // 
            this.panelPrevNext.Controls.Add(this.tablePrevNext);
            resources.ApplyResources(this.panelPrevNext, "panelPrevNext");
            this.panelPrevNext.Name = "panelPrevNext";
            this.panelPrevNext.StateCommon.Color1 = System.Drawing.Color.Black;
            // 
            // tablePrevNext
            // 
            resources.ApplyResources(this.tablePrevNext, "tablePrevNext");
            this.tablePrevNext.Controls.Add(this.btnPrev, 0, 0);
            this.tablePrevNext.Controls.Add(this.btnNext, 2, 0);
            this.tablePrevNext.Controls.Add(this.lCurrCategoryName, 1, 0);
            this.tablePrevNext.Name = "tablePrevNext";
            // 
            // btnPrev
            // 
            resources.ApplyResources(this.btnPrev, "btnPrev");
            this.btnPrev.BgColor = System.Drawing.Color.FromArgb(52, 93, 219);
            this.btnPrev.CheckPermission = true;
            this.btnPrev.CheckPermissionAsFn = null;
            this.btnPrev.EditMode = false;
            this.btnPrev.FunctionArg1 = null;
            this.btnPrev.FunctionArg2 = null;
            this.btnPrev.FunctionArg3 = null;
            this.btnPrev.FunctionNumber = StandardUtilities.FnNumbers.NotSet;
            this.btnPrev.FunctionYesOrNo = false;
            this.btnPrev.ImageName = null;
            this.btnPrev.LastArticleIsStock = false;
            this.btnPrev.LastArticlePrice = null;
            this.btnPrev.LastArticleQty = null;
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.OriginalBackImage = null;
            this.btnPrev.OriginalExtraText = null;
            this.btnPrev.OriginalImage = null;
            this.btnPrev.OriginalText = "« PREVIOUS CATEGORY";
            this.btnPrev.OverrideDefault.Back.Color1 = System.Drawing.Color.FromArgb(52, 93, 219);
            this.btnPrev.OverrideDefault.Back.Color2 = System.Drawing.Color.FromArgb(52, 93, 219);
            this.btnPrev.ReloadTextAndImageOnSizeChanged = true;
            this.btnPrev.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(52, 93, 219);
            this.btnPrev.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnPrev.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterLeft;
            this.btnPrev.StateCommon.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnPrev.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnPrev.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold);
            this.btnPrev.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnPrev.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnPrev.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.btnPrev.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnPrev.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnPrev.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnPrev.StateCommon.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.btnPrev.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.btnPrev.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnPrev.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnPrev.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnPrev.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(46, 83, 197);
            this.btnPrev.TabStop = false;
            this.btnPrev.TextWrapping = true;
            this.btnPrev.UseMnemonic = false;
            this.btnPrev.UseSmartMouseDown = false;
            this.btnPrev.Values.ExtraText = resources.GetString("btnPrev.Values.ExtraText");
            this.btnPrev.Values.Text = resources.GetString("btnPrev.Values.Text");
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.BgColor = System.Drawing.Color.FromArgb(52, 93, 219);
            this.btnNext.CheckPermission = true;
            this.btnNext.CheckPermissionAsFn = null;
            this.btnNext.EditMode = false;
            this.btnNext.FunctionArg1 = null;
            this.btnNext.FunctionArg2 = null;
            this.btnNext.FunctionArg3 = null;
            this.btnNext.FunctionNumber = StandardUtilities.FnNumbers.NotSet;
            this.btnNext.FunctionYesOrNo = false;
            this.btnNext.ImageName = null;
            this.btnNext.LastArticleIsStock = false;
            this.btnNext.LastArticlePrice = null;
            this.btnNext.LastArticleQty = null;
            this.btnNext.Name = "btnNext";
            this.btnNext.OriginalBackImage = null;
            this.btnNext.OriginalExtraText = null;
            this.btnNext.OriginalImage = null;
            this.btnNext.OriginalText = "NEXT CATEGORY »";
            this.btnNext.OverrideDefault.Back.Color1 = System.Drawing.Color.FromArgb(52, 93, 219);
            this.btnNext.OverrideDefault.Back.Color2 = System.Drawing.Color.FromArgb(52, 93, 219);
            this.btnNext.ReloadTextAndImageOnSizeChanged = true;
            this.btnNext.StateCommon.Back.Color1 = System.Drawing.Color.FromArgb(52, 93, 219);
            this.btnNext.StateCommon.Back.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnNext.StateCommon.Back.ImageStyle = Krypton.Toolkit.PaletteImageStyle.CenterLeft;
            this.btnNext.StateCommon.Border.ColorStyle = Krypton.Toolkit.PaletteColorStyle.Switch25;
            this.btnNext.StateCommon.Border.DrawBorders = Krypton.Toolkit.PaletteDrawBorders.All;
            this.btnNext.StateCommon.Content.LongText.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold);
            this.btnNext.StateCommon.Content.LongText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnNext.StateCommon.Content.LongText.TextV = Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.btnNext.StateCommon.Content.LongText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.btnNext.StateCommon.Content.ShortText.Color1 = System.Drawing.Color.White;
            this.btnNext.StateCommon.Content.ShortText.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.btnNext.StateCommon.Content.ShortText.MultiLineH = Krypton.Toolkit.PaletteRelativeAlign.Center;
            this.btnNext.StateCommon.Content.ShortText.Prefix = Krypton.Toolkit.PaletteTextHotkeyPrefix.None;
            this.btnNext.StateCommon.Content.ShortText.Trim = Krypton.Toolkit.PaletteTextTrim.Character;
            this.btnNext.StateDisabled.Back.Color1 = System.Drawing.Color.Gray;
            this.btnNext.StateDisabled.Content.LongText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnNext.StateDisabled.Content.ShortText.Color1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnNext.StatePressed.Back.Color1 = System.Drawing.Color.FromArgb(46, 83, 197);
            this.btnNext.TabStop = false;
            this.btnNext.TextWrapping = true;
            this.btnNext.UseMnemonic = false;
            this.btnNext.UseSmartMouseDown = false;
            this.btnNext.Values.ExtraText = resources.GetString("btnNext.Values.ExtraText");
            this.btnNext.Values.Text = resources.GetString("btnNext.Values.Text");
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lCurrCategoryName
            // 
            resources.ApplyResources(this.lCurrCategoryName, "lCurrCategoryName");
            this.lCurrCategoryName.ForeColor = System.Drawing.Color.DarkOrange;
            this.lCurrCategoryName.Name = "lCurrCategoryName";
            // 
            // MenuTab
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelPrevNext);
            this.DoubleBuffered = true;
            this.Name = "MenuTab";
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelPrevNext)).EndInit();
            this.panelPrevNext.ResumeLayout(false);
            this.tablePrevNext.ResumeLayout(false);
            this.tablePrevNext.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
