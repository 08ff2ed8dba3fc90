/*
 * Lets an admin open and edit the default menu of each screen area of the POS. Every clickable
 * picture box and button from the designer calls btnMenuButton_Click, which edits a menu by its id
 * when the control carries one, and otherwise looks up the default menu for the control's CtrlMode
 * and MenuType, offering to pick one when there is none. Editing goes through the embedded
 * menusUC, so Activate prepares that control before anything is selected in it. After each
 * activation, reload or edit, ReloadBasicButtons refreshes the three summary buttons on the main
 * tab from the Menus cache.
 */
using GUIs.Common.Popup;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    internal partial class ScreenMenusUC : VS.VSMenusUC
    {
        public ScreenMenusUC()
        {
            InitializeComponent();
            this.Text = "Menus";
            this.Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_items";

        /// <summary>
        /// Activation order matters: menusUC is activated first so that selecting a menu by id
        /// works later. Areas beyond the main POS items area are enabled only when the current user
        /// has the "secpro_bo_menu_expert" level. The base reload template then runs with
        /// forceReload false.
        /// </summary>
        public override bool Activate()
        {
            try
            {
                menusUC.PreActivate();

                menusUC.Activate();

                // reflect current app setts
                bool b = AppSetts.HasLevelCurrents("secpro_bo_menu_expert");

                // enabled stuff
                pbOrderBasketRight.Enabled = b;
                pbOrderBasketTop.Enabled = b;
                pbOrderBottom.Enabled = b;
                pbOrderMisc.Enabled = b;
                // Only Enabled is set here. btnExpertMode_Click sets the Visible flag of these
                // pages separately, so a page can be visible and still disabled.
                tpageRestaurant.Enabled = b;
                tpageSettle.Enabled = b;
                tpageAdmin.Enabled = b;
                tpageAll.Enabled = b;

                // reload
                ReloadBasicButtons();

                return TemplateBeginReloadEnd(false);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ScreenMenusUC));
                return false;
            }
        }
        public override bool Reload()
        {
            try
            {
                menusUC.Reload();

                // Passing true means TemplateReloadMainlist reloads the Menus cache with a null
                // remoteVid instead of the last refreshed one.
                return TemplateBeginReloadEnd(true);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ScreenMenusUC));
                return false;
            }
        }

        public override StandardUtilities.ObservableRangeCollection<Menus> mainlist => Menus.CachedList;

        /// <summary>
        /// When forceReload is false, the value from Menus.RefreshLastRemoteVid is passed to
        /// ReloadCache. The summary buttons are rebuilt from the refreshed cache before the base
        /// template runs.
        /// </summary>
        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            // reload
            Menus.ReloadCache(null, remoteVid: forceReload ? null : Menus.RefreshLastRemoteVid(null), applyPreCache: true);
            ReloadBasicButtons();

            return base.TemplateReloadMainlist(forceReload);
        }

        /// <summary>
        /// ExtraText gets the menu name plus flag words such as "[menu disabled]"; a null is passed
        /// for each flag that does not apply. Text gets the menu's category list with every &amp;
        /// doubled. Exceptions are only traced, so a failure can leave a button showing its earlier
        /// texts.
        /// </summary>
        private void ReloadBasicButtons()
        {
            try
            {
                // pos menu
                var posMenu = Menus.GetOrCached_Default_OrderItemsMiddle(null);
                if (posMenu != null)
                {
                    btnPosMenu.OriginalExtraText = StrHelper.JoinNotNOE(" ", posMenu.name, !posMenu.isactive ? "[menu disabled]" : null);
                    btnPosMenu.OriginalText = posMenu.GetCategoriesDisplay().Replace("&", "&&");
                }
                else
                {
                    btnPosMenu.OriginalExtraText = "POS Menu";
                    btnPosMenu.OriginalText = "[no default menu set!]";
                }

                // online menu
                var onMenu = Menus.GetOrCached_Default_OnlineItemsMiddle();
                if (onMenu != null)
                {
                    btnOnlineMenu.OriginalExtraText = StrHelper.JoinNotNOE(" ", onMenu.name, !onMenu.isactive ? "[menu disabled]" : null);
                    btnOnlineMenu.OriginalText = onMenu.GetCategoriesDisplay().Replace("&", "&&");
                }
                else
                {
                    btnOnlineMenu.OriginalExtraText = "Online Menu";
                    btnOnlineMenu.OriginalText = "[no default menu set!]";
                }

                // uber menu
                var uberMenuid = AppSetts.GetCachedId("ubereats_menu_menuid");
                // Only the Uber button gets a Menu_Id, so clicking it edits exactly this menu
                // instead of resolving a default. The button is hidden when no menu is found, and
                // shown but disabled while the Uber Eats API is not enabled and configured.
                var uberMenu = Menus.GetOrCached_Default_OnlineItemsMiddle(null, uberMenuid); // let's show the default one, even if it's not yet configure
                if (uberMenu != null)
                {
                    btnUberMenu.Menu_Id = uberMenu.id;
                    btnUberMenu.OriginalExtraText = StrHelper.JoinNotNOE(" ", uberMenu.name, !uberMenu.isactive ? "[menu disabled]" : null, !StandardDataDb.Api.ApiUberEats.IsEnabledAndConfigured ? "[API not configured]" : null);
                    btnUberMenu.OriginalText = uberMenu.GetCategoriesDisplay().Replace("&", "&&");
                    this.btnUberMenu.Visible = true;                                                                
                    this.btnUberMenu.Enabled = StandardDataDb.Api.ApiUberEats.IsEnabledAndConfigured;
                }
                else
                {
                    // Clearing the id keeps a value from an earlier reload from surviving on the
                    // hidden button.
                    btnUberMenu.Menu_Id = null;
                    this.btnUberMenu.Visible = false;                    
                }
                
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ScreenMenusUC));
            }
        }

        private void pb_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // Senders that are not a PictureBox are ignored.
                var pb = sender as PictureBox;
                if (pb == null) return;

                pb.BackColor = System.Drawing.Color.DarkOrange;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ScreenMenusUC));
            }
        }
        private void pb_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                var pb = sender as PictureBox;
                if (pb == null) return;

                pb.BackColor = System.Drawing.Color.Transparent;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ScreenMenusUC));
            }
        }

        /// <summary>
        /// The default is found by filtering mainlist on ctrlMode, menuType and IsDefaultCached,
        /// then taking the lowest displayweight, with idx breaking ties. For example, two defaults
        /// with weights 1 and 0 resolve to the one with weight 0.
        /// </summary>
        private void EditDefaultMenu(FlexPanels.CtrlModes ctrlMode, Menus.MenuType menuType)
        {
            try
            {
                // get default menu
                var menu = mainlist?.Where(m => m.ctrlmodeEnum == ctrlMode && m.typeEnum == menuType && m.IsDefaultCached).OrderBy(m => m.displayweight).ThenBy(m => m.idx).FirstOrDefault();
                if (menu == null)
                {
                    // None yet: the menu picked from this area's menus becomes its default, which
                    // the next click on the area edits.
                    var areaMenusUC = new MenusUC() { searchStartupCtrlMode = ctrlMode, searchStartupMenuType = menuType, searchOpt = new Menus.SearchOptions() { ctrlMode = ctrlMode, menuType = menuType } };
                    // The popup yields null when nothing is chosen. That case, like a false result
                    // from SetDefaultMenu, ends with the "No Default Menu" message.
                    menu = EntityPopup<Menus>.Popup($"Default menu for {ctrlMode} - {menuType}", areaMenusUC) as Menus;
                    if (menu != null && Menus.SetDefaultMenu(null, menu))
                        ExPopup.ShowPopup("Default Menu", $"{menu.NameDisplay} is the default menu for {ctrlMode} - {menuType}");
                    else
                        ExPopup.ShowPopup("No Default Menu", $"No default menu for {ctrlMode} - {menuType}");
                    return;
                }

                // edit the menu
                EditMenuById(menu.id);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ScreenMenusUC));
            }
        }
        /// <summary>
        /// If menusUC cannot find the id, nothing happens and no message is shown. After an edit,
        /// the summary buttons are reloaded because the menu's name, active flag or categories may
        /// have changed.
        /// </summary>
        private void EditMenuById(Guid menuId)
        {
            try
            {
                // select in the clone
                if (menusUC.SelectBsById(menuId) != null)
                {
                    // edit
                    menusUC.EditButton_Click(null, null);

                    // update basic buttons
                    ReloadBasicButtons();
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ScreenMenusUC));
            }
        }
        /// <summary>
        /// A set Menu_Id takes precedence over CtrlMode and MenuType. The designer leaves Menu_Id
        /// null everywhere, so after ReloadBasicButtons only the Uber button edits by id. The
        /// unlabelled centre picture boxes have no Click handler and never reach this method.
        /// </summary>
        private void btnMenuButton_Click(object sender, EventArgs e)
        {
            var iScrMenuBtn = sender as IScreenMenuButton;
            if (iScrMenuBtn == null) return;

            // check
            if (iScrMenuBtn.Menu_Id.HasValue)
            {
                EditMenuById(iScrMenuBtn.Menu_Id.Value);
            }
            else
            {
                // Both values are needed to look up a default, so a control missing either one
                // only gets an error popup.
                if (!iScrMenuBtn.Menu_CtrlMode.HasValue || !iScrMenuBtn.Menu_MenuType.HasValue)
                {
                    ExPopup.ShowPopup("Invalid Menu", "Invalid Menu button - CtrlMode or MenuType not set!");
                    return;
                }

                EditDefaultMenu(iScrMenuBtn.Menu_CtrlMode.Value, iScrMenuBtn.Menu_MenuType.Value);
            }
        }

        /// <summary>
        /// The detail tabs, including Order, are visible only while the expert button is checked.
        /// The main tab is never hidden.
        /// </summary>
        private void btnExpertMode_Click(object sender, EventArgs e)
        {
            // check state
            bool b = btnExpertMode.Checked == Krypton.Toolkit.ButtonCheckState.Checked;

            // enable/disable menus
            tpageRestaurant.Visible = b;
            tpageOrder.Visible = b;
            tpageSettle.Visible = b;
            tpageAdmin.Visible = b;
            tpageAll.Visible = b;
        }
    }
}
