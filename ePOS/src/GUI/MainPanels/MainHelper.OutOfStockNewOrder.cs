/*
 * Main-panel actions for stock upkeep, an SMS balance check and the setup steps run before a new
 * order. Each public stock action first asks for confirmation (except the item toggle), then
 * passes CheckLevel under "secpro_set_stockqty", which also yields the owner user passed on to the
 * DbRestaurant call. It then shows a non-ok result in the status bar and calls ZeroFunc from
 * finally. The item toggle can resolve its item through a private helper that reloads caches and
 * shows a reused picker form. SelectPlTagGuestsForNewOrder_RAW asks for price level, customer,
 * guests, tag, labels and order owner in turn, storing choices in DbVars startup fields and
 * returning false when a step is cancelled or fails.
 */
using ePOS.GUI.Forms;
using GUIs;
using GUIs.Common.All;
using GUIs.Common.Popup;
using GUIs.Keyboard.Touch;
using GUIs.Manager;
using ePOS.GUI.AdminPanels;
using ePOS.GUI.AdminPanels.ArticlesMgmtUC;
using ePOS.Properties;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.FlexPanels;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.MainPanels
{
    internal partial class MainHelper
    {
        #region Private Static Vars


        /// <summary>
        /// Created on first use by the lookup helper and kept afterwards, so every lookup reuses
        /// the same form, reloaded for the requested menu each time.
        /// </summary>
        private static MiscForm _formMiscArticleQtySetClick;


        #endregion

        #region Public Funcs


        /// <summary>
        /// Clear Stock Qty For All Items.
        /// </summary>
        public static void Func_Article_Qty_ClearAll()
        {
            try
            {
                // A null answer counts as "No" through GetValueOrDefault, and either ends the
                // action; finally still runs.
                if (YesNoForm.ShowPopup("Do you want to Clear Stock Qty for All Items?")!.GetValueOrDefault() == false)
                {
                    return;
                }

                Users ownerUser;
                // CheckLevel both gates the action and supplies the user who is passed to the
                // database call as owner.
                if (CheckLevel("secpro_set_stockqty", $"Clear Stock Qty for All Items", out ownerUser, true, true) == false)
                {
                    return;
                }

                RR rr = DbRestaurant.ClearAllArticleStockQty(null, true, ownerUser);
                if (StandardUtilities.RRHelper.IsNotOk(rr))
                {
                    // Only failures are shown; success leaves the status bar unchanged.
                    GuiVars.SetActiveStatus(rr);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                // Runs on every exit, including the early returns and caught exceptions.
                GuiVars.CurrentMainPanel.ZeroFunc();
            }
        }

        /// <summary>
        /// Set Menu Item Out Of Stock.
        /// </summary>
        /// <param name="menuIdOrCtrlModeStr">Nullable, Optional. If NOT null, Menu Id or Control Mode in string.</param>
        public static void Func_MenuItem_OutOfStock_Edit_Lookup(FunctionButton? btn, MenuItems? menuItem, string? menuIdOrCtrlModeStr = null)
        {
            try
            {
                // The string is used only when no item was passed; the lookup then also replaces
                // btn with whatever button the picker returned, possibly null.
                if (menuItem == null && menuIdOrCtrlModeStr.IsNotNOE())
                {
                    menuItem = Func_MenuItem_menuIdOrCtrlModeStr_RAW(menuIdOrCtrlModeStr, out btn);
                }

                if (menuItem == null)
                {
                    return;
                }


                bool? mi_old_isoutofstock = menuItem.isoutofstock;
                // Toggles the flag: true becomes null, while null or false becomes true. Example:
                // old null gives GetValueOrDefault false, so new is true; old true gives new null,
                // so null is written rather than false.
                bool? mi_new_isoutofstock = mi_old_isoutofstock.GetValueOrDefault() ? null : true;

                Users ownerUser;
                // The permission prompt names the item and the state it is about to get.
                if (CheckLevel("secpro_set_stockqty", "Set \"" + menuItem.DisplayName + "\" Out Of Stock = " + mi_new_isoutofstock.ToYesNoString("yes", "no"), out ownerUser, true, true) == false)
                {
                    return;
                }

                RR rr = DbRestaurant.SetMenuItemOutOfStock(null, menuItem, mi_new_isoutofstock, true, ownerUser);
                if (StandardUtilities.RRHelper.IsNotOk(rr))
                {
                    GuiVars.SetActiveStatus(rr);
                }
                else if (GUIs.CtrlHelper.IsControlValid(btn))
                {
                    // The button is refreshed only after a successful write and while it is still
                    // a valid control; the price level comes from the current receipt, or is null
                    // when there is none.
                    btn!.SetFields(menuItem, DbVars.receipt?.pricelvl);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                GuiVars.CurrentMainPanel.ZeroFunc();
            }
        }

        /// <summary>
        /// Clear All Menu Item Out Of Stock.
        /// </summary>
        public static void Func_MenuItem_OutOfStock_ClearAll()
        {
            try
            {
                // Same confirm, permission, call sequence as the stock quantity reset, applied to
                // the out-of-stock flags.
                if (YesNoForm.ShowPopup("Do you want to Clear Out Of Stock for All Menu Items?")!.GetValueOrDefault() == false)
                {
                    return;
                }

                Users ownerUser;
                if (CheckLevel("secpro_set_stockqty", $"Clear Out Of Stock Stock for All Menu Items", out ownerUser, true, true) == false)
                {
                    return;
                }

                RR rr = DbRestaurant.ClearAllMenuItemOutOfStock(null, true, ownerUser);
                if (StandardUtilities.RRHelper.IsNotOk(rr))
                {
                    GuiVars.SetActiveStatus(rr);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
            finally
            {
                GuiVars.CurrentMainPanel.ZeroFunc();
            }
        }


        #endregion

        #region Private Funcs


        /// <summary>
        /// Set Menu Item Out Of Stock.
        /// </summary>
        /// <param name="menuIdOrCtrlModeStr">Nullable, Optional. If NOT null, Menu Id or Control Mode in string.</param>
        private static MenuItems? Func_MenuItem_menuIdOrCtrlModeStr_RAW(string? menuIdOrCtrlModeStr, out FunctionButton? btn)
        {
            // Set before any return so the early null return also leaves it null.
            btn = null;

            if (menuIdOrCtrlModeStr.IsNOE())
            {
                return null;
            }

            // No catch here: exceptions go to the caller's catch, after finally has cleared the
            // status text.
            try
            {
                GuiVars.SetActiveStatus("Loading Menu...");

                // Menus and stock quantities are reloaded before the picker opens, so it shows
                // current data.
                Menus.ReloadCache(null, BaseEntity<Menus>.RefreshLastRemoteVid(null), true);
                StockQty.ReloadCacheQuick(null, BaseEntity<StockQty>.RefreshLastRemoteVid(null));

                // A GUID is taken as the menu id directly. Otherwise an integer is read as a
                // control mode, converted with CtrlModes.Restaurant passed as the default, and
                // that mode's default menu supplies the id. Example: "2" fails as a GUID, parses
                // as 2, and the default menu of that mode is used. Any other text returns null.
                if (!Guid.TryParse(menuIdOrCtrlModeStr, out Guid menuId))
                {
                    if (int.TryParse(menuIdOrCtrlModeStr, out int menuCtrlModeInt))
                    {
                        CtrlModes menuCtrlMode = menuCtrlModeInt.ToEnum(CtrlModes.Restaurant);
                        Menus? menu = Menus.GetOrCached_Default(null, ctrlMode: menuCtrlMode);
                        if (menu == null)
                        {
                            return null;
                        }

                        menuId = menu.id;
                    }
                    else
                    {
                        return null;
                    }
                }

                // Show Form Menu Item...
                _formMiscArticleQtySetClick ??= new MiscForm();
                MiscForm formMisc = _formMiscArticleQtySetClick;
                formMisc.Reload(menuId: menuId);
                GUIsHelper.ShowDialogFormMain(formMisc);

                btn = formMisc.ResultFnButton;
                // An item is returned only when the form succeeded and the chosen button's Tag
                // holds a MenuItems; otherwise null is returned while btn may still be set.
                if ((formMisc.ResultSuccess) && (btn?.Tag is MenuItems menuItemResult))
                {
                    return menuItemResult;
                }
            }
            finally
            {
                // Clears the "Loading Menu..." text on every path.
                GuiVars.SetActiveStatus(null);
            }

            return null;
        }


        #endregion

        #region Html Actions


        /// <summary>
        /// As async void it cannot be awaited by the caller, so the catch below is the only
        /// handler, also for failures after the await.
        /// </summary>
        public static async void Func_SmsFactory_GetBalance()
        {
            try
            {
                if (ApiSmsFactory.IsEnabledAndConfigured == false)
                {
                    GuiVars.SetActiveStatus($"SMS Factory is not configured!");
                    return;
                }

                double? balance = await ApiSmsFactory.GetMainBalanceAsync();
                // A null balance is reported as an API failure rather than as zero.
                if (balance == null)
                {
                    GuiVars.SetActiveStatus($"Unable to get Remaining SMS Balance. SMS Factory API failure!");
                    return;
                }

                // N2 gives two decimals with group separators, e.g. 1234.5 shows as 1,234.50 under
                // an English culture.
                GuiVars.SetActiveStatus($"Remaining SMS Balance: {balance:N2}");
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex);
            }
        }


        #endregion

        #region New Order


        /// <returns>false: Cancel</returns>
        public static bool SelectPlTagGuestsForNewOrder_RAW(DateTime clock, bool isNewTabOtherwiseTable, Desks? desk, out List<(Articles articleLabel, string receiptLabelName)>? outStartupLabelArticles,
            out Clockins? outReceiptClockin, out Sessions? outReceiptLastSession)
        {
            // Lower bound passed to the guest-count popup.
            const int guestMinimum = 1;

            // Outputs start null and stay null unless the label or order-owner steps fill them.
            outStartupLabelArticles = null;
            outReceiptClockin = null;
            outReceiptLastSession = null;

            var typeStr = isNewTabOtherwiseTable.ToYesNoString("Tab", "Table");

            // PriceLevel...
            if (DbVars.StartupReceiptPriceLevel == null)
            {
                // Only asked when no price level is stored yet. Several active levels open a
                // picker plus a security check; exactly one is taken silently; an empty list
                // leaves it null, which skips the customer and tag checks below.
                var plActiveList = PriceLevels.GetCachedMainActive(isNewTabOtherwiseTable, clock);
                if (plActiveList.IsNotNOE())
                {
                    if (plActiveList.Count > 1)
                    {
                        PriceLevelsForm formPLS = new(plActiveList, $"Select Price Level for New {typeStr}");
                        GUIsHelper.ShowDialogFormMainAndDispose(formPLS);

                        var plTmp = formPLS.ResultPriceLevel;
                        if (plTmp == null)
                        {
                            return false;
                        }


                        // Security...
                        SecLogs? secLogLocalAccept;
                        Users ownerUser;
                        // The chosen price level's own security profile governs this check, not
                        // the stock permission.
                        if (CheckLevel(plTmp.secprofile, $"Select {plTmp.name} price level for New {typeStr}",
                            out ownerUser, out secLogLocalAccept, FnNumbers.PriceLevel_Order_Set, true, true, true) == false)
                        {
                            return false;
                        }

                        // The accepting security log entry, when one is returned, is written
                        // before the level is stored.
                        secLogLocalAccept?.WriteReceiptLog(null, null, null, null);


                        // Stored only after the picker and security check have both passed.
                        DbVars.StartupReceiptPriceLevel = formPLS.ResultPriceLevel;
                    }
                    else if (plActiveList.Count == 1)
                    {
                        DbVars.StartupReceiptPriceLevel = plActiveList.FirstOrDefault();
                    }
                }
            }


            if (DbVars.StartupReceiptPriceLevel != null)
            {
                // The customer prompt runs only when the level asks for one and none is stored
                // yet. A customer with more than one address must pick one; otherwise the
                // customer's single address is used. A cancelled popup stores null for both, which
                // the required-customer check below may reject.
                if (DbVars.StartupReceiptPriceLevel.isaskcustomer && DbVars.StartupCustomer == null)
                {
                    Customers? cu = EntityPopup<Customers>.Popup(null, new CustomersUC()) as Customers;

                    Addresses? ca = null;
                    if (cu != null)
                    {
                        if (cu.AddressesCount > 1)
                        {
                            AddressesForm ff = new(cu, null);
                            GUIsHelper.ShowDialogFormMainAndDispose(ff);
                            if (ff.ResultAddress == null)
                            {
                                GuiVars.SetActiveStatus($"Customer and Address must be selected for {DbVars.StartupReceiptPriceLevel!.name}", true);
                                return false;
                            }

                            ca = ff.ResultAddress;
                        }
                        else
                        {
                            ca = cu.address;
                        }
                    }

                    DbVars.StartupCustomer = cu;
                    DbVars.StartupAddress = ca;
                }

                if (DbVars.StartupReceiptPriceLevel.iscustomerrequired && DbVars.StartupCustomer == null)
                {
                    GuiVars.SetActiveStatus($"Customer must be selected for {DbVars.StartupReceiptPriceLevel!.name}", true);
                    return false;
                }
            }

            // Guests...
            if (isNewTabOtherwiseTable == false)
            {
                // Tables only. The desk's stored guest count wins; the popup appears only when
                // there is no desk or its count is null, starting at the configured default within
                // 1 and the configured maximum. A cancelled popup aborts.
                int? guestNumber = desk?.guestsqty ??
                    (int?)DecimalForm.ShowPopup(Resources.tr_Number_of_guests_, "0",
                    AppSetts.GuestQty_DefaultValue, guestMinimum, AppSetts.GuestQty_MaxValue,
                    false, true);

                if (guestNumber != null)
                {
                    DbVars.StartupGuestsQty = guestNumber.Value;
                }
                else
                {
                    return false;
                }


                // Tag for Table...
                if (desk != null && desk.tag.IsNotNOE())
                {
                    DbVars.StartupTag = desk?.tag;
                }
            }


            // The tag is asked only when none is set and the price level asks for it at the start
            // of this kind of order; the keyboard result is written straight into
            // DbVars.StartupTag.
            if (DbVars.StartupTag == null && DbVars.StartupReceiptPriceLevel != null)
            {
                if ((isNewTabOtherwiseTable && DbVars.StartupReceiptPriceLevel.isasktag_start_tab) ||
                    (!isNewTabOtherwiseTable && DbVars.StartupReceiptPriceLevel.isasktag_start_table))
                {
                    TouchKeyboardPopup.ShowPopup("Enter CHECK TAG:", null, out DbVars.StartupTag);
                }
            }


            // Labels...
            if (AppSetts.LabelPopupEnabled)
            {
                var labelArticles = Articles.ListLabels(null, true, null, true, new[] { "article2devgroups", "image" });
                // Label articles are grouped by their group, and one popup per group is shown in
                // displayweight order. A skipped label is allowed unless the group has
                // islabelrequired set to true, in which case the method returns false with the
                // labels chosen so far.
                var gr = labelArticles?.GroupBy(a => a.group).ToDictionary(g => g.Key, g => g.ToList());
                if (gr.IsNotNOE())
                {
                    outStartupLabelArticles = new();
                    foreach (var gKv in gr.Keys.OrderBy(g => g.displayweight))
                    {
                        var aArrayInGroup = gr[gKv];
                        if (aArrayInGroup.IsNOE())
                        {
                            continue;
                        }

                        LabelMsgForm formLbl = new(gKv, aArrayInGroup, $"SELECT LABEL FOR NEW {typeStr}", $"Select {gKv.name} Label:");
                        GUIsHelper.ShowDialogFormMainAndDispose(formLbl);

                        var lbl = formLbl.ResultLabelArticle;
                        var lblTag = formLbl.ResultLabelReceiptName;
                        if (lbl != null)
                        {
                            outStartupLabelArticles.Add((lbl, lblTag));
                        }
                        else if (gKv.islabelrequired == true)
                        {
                            GuiVars.SetActiveStatus($"Label must be selected for {gKv.name}", true);
                            return false;
                        }
                    }
                }
            }


            // User Qayd E Ring + Transfer Order To...
            if (AppSetts.GetCachedBool("transfer_neword_toseluser", false, null, DbVars.CurrentUserJob))
            {
                bool? clockedin = true;
                // Candidates are users listed with clockedin true whose jobs include at least one
                // that allows receiving transferred new orders. This step only runs when the
                // current user's job has transfer_neword_toseluser set.
                var users = Users.List(null, clockedin, null, new[] { "@", "clockins", "userjobs" })?.Where(u => u.userjobs.IsNotNOE() && u.userjobs.Any(j => AppSetts.GetCachedBool("allow_transfer_newordto", false, null, j))).ToList(); // userjobs = preloaded in List()
                if (users.IsNotNOE())
                {
                    EmployessForm form = new("SELECT ORDER OWNER", null, users);
                    GUIsHelper.ShowDialogFormMainAndDispose(form, GuiVars.FormMain);

                    var u = form.ResultUser;
                    // A clocked-out choice is offered a clock-in; declining keeps them clocked
                    // out.
                    if ((form.ResultSuccess) && (u != null) && (u.IsClockedOut))
                    {
                        clockedin = YesNoForm.ShowPopup($"Clock IN {u.name}?");
                        if (clockedin!.GetValueOrDefault())
                        {
                            MainHelper.Func_Clock_In(u, false);
                        }
                    }


                    // No user or a still clocked-out user aborts the order.
                    if (u == null || u.IsClockedOut)
                    {
                        return false;
                    }

                    // A new active normal session for the chosen owner on this register is saved
                    // at once and returned, together with that user's active clock-in.
                    Sessions ses = new(Sessions.SessionType.Normal, DbVars.cashregister, u, Sessions.SessionStatus.Active, ClockHelper.ClockSqlUTC);
                    ses.Save(null, false);
                    outReceiptClockin = u.ActiveClockInOut!;
                    outReceiptLastSession = ses;
                }
            }


            // Every step either completed or did not apply.
            return true;
        }


        #endregion
    }
}
