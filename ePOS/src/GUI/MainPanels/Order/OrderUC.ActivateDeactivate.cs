/*
 * Decides whether the order entry panel may open, and switches it on and off. PreActivate runs the
 * gate checks. When the restaurant panel is current, it also settles clock-in state, permissions
 * and guest selection. It then loads or creates the receipts into DbVars.allreceipts and
 * DbVars.receipt and refreshes caches and devices. Activate, Deactivate and PreDeactivate then
 * prepare or release the screen around the base panel logic, while SetFocus puts keyboard focus on
 * the basket. State is shared through the static DbVars and GuiVars. The four lifecycle overrides
 * trace any exception and return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using StandardUtilities;
using Devices;
using GUIs;
using GUIs.Manager;
using GUIs.Common.Popup;
using StandardDataDb.Entities;
using StandardDataDb;
using StandardDataDb.Provider;
using StandardPure;
using static StandardDataDb.Entities.RItems;
using ePOS.GUI.Forms;
using GUIs.Common.Order;

namespace ePOS.GUI.MainPanels.Order
{
    internal partial class OrderUC : MasterUserControl
    {
        /// <summary>
        /// Returning false keeps the panel from being shown. Most failing checks first put a reason
        /// in the status bar, but the clock, permission and guest steps can abort without one.
        /// </summary>
        public override bool PreActivate()
        {
            try
            {
                // CHECK LICENSE
                if (RRHelper.IsNotOk(DbVars.CR_LicenseValidationRR))
                {
                    // The license check comes first, so an invalid license is reported before any
                    // other problem.
                    GuiVars.SetActiveStatus(DbVars.CR_LicenseValidationRR.Text, true);
                    return false;
                }

                if (!DbVars.CRNR.HasValue) { GuiVars.SetActiveStatus("POS number must be set!", true); return false; }
                if (!DbVars.IsLoggedIn) { GuiVars.SetActiveStatus("You must be logged in!", true); return false; }
                // A receipt already set as a balance payment blocks entry, even before the
                // restaurant branch is reached.
                if ((DbVars.receipt != null) && DbVars.receipt.IsBalancePaymentType) { GuiVars.SetActiveStatus("Balance Payment is not supported in Order Entry Screen!", true); return false; }

                // CHECK RESTAURANTS ACTIVE DESK/RECEIPT
                if (GuiVars.CurrentMainPanel == FormMain.me.ucRestaurant)
                {
                    // the bottom check it is only for restaurant ui - for retail the current receipt will be ignored...
                    RR rrValidateCurrent = DbVars.ValidateCurrent(null, false, false, null);
                    // This whole block only runs when leaving the restaurant panel. From any other
                    // panel the existing receipt is kept and only the final check below applies.
                    if (RRHelper.IsNotOk(rrValidateCurrent))
                    {
                        GuiVars.SetActiveStatus(rrValidateCurrent);
                        return false;
                    }

                    // The setting is read once here and reused for the prompt, the break and the
                    // clock-in decisions that follow.
                    bool isClockinAutomatically = AppSetts.GetCachedBool("clockin_automatically", false);
                    if (!MainHelper.PromptForClockinWhenEodChanged_RAW(isClockinAutomatically)) return false;

                    // if clockout/break but clockin_automatically is true => let the process set the clock automatically and do not abort!
                    if (DbVars.user.IsClockedOut || DbVars.user.IsOnBreak)
                    {
                        if (DbVars.user.IsOnBreak)
                        {
                            // With automatic clock-in the break ends without asking. Otherwise
                            // only an explicit YES (a true result) ends it.
                            if (isClockinAutomatically || (YesNoForm.ShowPopup("You are on break...\n\nDo you want to End Break now?", null, null, "YES", "NO", false) == true))
                                MainHelper.Func_Clock_Break_End(null, isClockinAutomatically);
                        }
                        else if (DbVars.user.IsClockedOut)
                        {
                            if (isClockinAutomatically || (YesNoForm.ShowPopup("You are not clocked in...\n\nDo you want to Clock IN now?", null, null, "YES", "NO", false) == true))
                                MainHelper.Func_Clock_In(null, isClockinAutomatically);
                        }

                        // The clock state is checked again after the attempts above. A declined
                        // prompt or a clock action that did not take effect still blocks entry.
                        if (DbVars.user.IsClockedOut || DbVars.user.IsOnBreak) return false;
                    }

                    // CHECK USER LEVEL
                    Users user;
                    // The permission checked depends on the startup desk: no desk means opening a
                    // tab, and a desk means opening a table.
                    if (!MainHelper.CheckLevel(DbVars.StartupDesk is null ? "secpro_opentab" : "secpro_opentable", null, out user, true, true, true)) return false;

                    // claim on existing receipts?
                    Clockins? clockinInfo = null;
                    Sessions? sessionInfo = null;
                    // An empty Guid means no existing receipt was chosen at startup.
                    bool isNewReceipt = (DbVars.StartupReceiptId == Guid.Empty);
                    // This is also true when PendingDictDeskReceipts is null, because the
                    // null-conditional call then yields null.
                    bool startupDeskHasntReceipt = (DbVars.StartupDesk is not null) && (DbVars.PendingDictDeskReceipts?.TryGetValueOrDefault(DbVars.StartupDesk.id) is null);
                    // For example, if an existing receipt id is given but the startup desk has no
                    // pending receipt, this is still treated as a new guest.
                    bool isNewReceiptNewGuest = isNewReceipt || startupDeskHasntReceipt;
                    List<(Articles, string)>? startupAlsoBuyArticleWithExtraVIDs = null;
                    // If the guest selection is cancelled or fails, DbVars is cleared so no
                    // half-built order state remains.
                    if (isNewReceiptNewGuest && (!MainHelper.SelectPlTagGuestsForNewOrder_RAW(ClockHelper.Clock, isNewReceipt, DbVars.StartupDesk, out startupAlsoBuyArticleWithExtraVIDs, out clockinInfo, out sessionInfo))) { DbVars.ClearAll(false, true); return false; }

                    // load or create the new receipt in order entry screen
                    if ((DbVars.allreceipts is null) || (DbVars.allreceipts.Count == 0))
                    {
                        // A receipt is only created for a new guest. An existing receipt id is
                        // only loaded.
                        bool createReceiptIfNotAvailable = isNewReceiptNewGuest;
                        // A clock-in picked during guest selection takes priority over the user's
                        // current clock-in.
                        Clockins clockinToUse = clockinInfo ?? DbVars.CurrentClockin;
                        RR_Entity<List<Receipts>> rr_receipts = DbRestaurant.ActivateReceipts(null, clockinToUse, DbVars.session, sessionInfo, DbVars.StartupReceiptId, DbVars.StartupDesk, true, createReceiptIfNotAvailable, DbVars.StartupReceiptType ?? Receipts.ReceiptType.Purchase, DbVars.StartupReceiptPriceLevel);
                        // The entity is stored before the result is checked. On failure ClearAll
                        // then discards whatever was assigned.
                        DbVars.allreceipts = rr_receipts.Entity;
                        if (RRHelper.IsNotOk(rr_receipts)) { GuiVars.SetActiveStatus(RRHelper.GetText(rr_receipts), true); DbVars.ClearAll(false, true); return false; }

                        if (LinqHelper.IsNotNOE(DbVars.allreceipts))
                        {
                            // The first loaded receipt becomes the active one. It may be replaced
                            // by the user's pick below.
                            DbVars.receipt = DbVars.allreceipts.FirstOrDefault();

                            // Restore pre-select some items... if STARTUP
                            if (LinqHelper.IsNotNOE(startupAlsoBuyArticleWithExtraVIDs) && (DbVars.receipt is not null))
                            {
                                // Articles pre-selected during guest selection are added to the
                                // new receipt one by one.
                                foreach ((Articles, string) art in startupAlsoBuyArticleWithExtraVIDs!)
                                {
                                    (Articles article, string extraVID) = art;
                                    RR rrMake = DbOrder.ArticlePurchaseOrRefund(null, DbVars.receipt, null, DbVars.session, extraVID, article, null, null, 0, 1, 0, null, AppSetts.ReceiptGroupByMode.ARTICLE_PRICE_EXTRAVID, null, true, null, null, 0, false, AppSetts.SplitItemsWhenBuy, true);
                                    if (RRHelper.IsNotOk(rrMake))
                                    {
                                        SetStatus(rrMake);
                                        // The first failure stops adding further articles and
                                        // shows its status, but activation carries on.
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // if error clear and return - or something user selected -> IN BOTH CASES WE SELECT STARTUP RECEIPT
                    if ((DbVars.allreceipts is not null) && (DbVars.allreceipts.Count > 1))
                    {
                        // With more than one receipt the user chooses which one to open, and the
                        // current receipt is passed in as well.
                        OrdersForm frm = new(DbVars.allreceipts, DbVars.receipt);
                        GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
                        Receipts resultReceipt = frm.ResultReceipt;
                        if (resultReceipt is not null)
                        {
                            DbVars.receipt = resultReceipt;
                        }
                        else
                        {
                            // Cancelling the choice deactivates every loaded receipt and clears
                            // the state before aborting.
                            DbRestaurant.DeactivateReceipts(null, DbVars.allreceipts, true, null, null, true);
                            GuiVars.SetActiveStatus((string?)null, false);
                            DbVars.ClearAll(false, true);
                            return false;
                        }
                    }

                    // all good so far? -> refresh all Appsetts
                    AppSetts.ReloadCache(null, AppSetts.PreCachedListVid, true);
                    // Caches are reloaded only after a receipt is settled, so an aborted
                    // activation skips this work.
                    PriceLevels.ReloadCache(null, PriceLevels.PreCachedListVid, true);
                    Currencies.ReloadCache(null, Currencies.PreCachedListVid, true);
                    Menus.ReloadCache(null, Menus.PreCachedListVid, true);
                    ModifTemplates.ReloadCache(null, ModifTemplates.PreCachedListVid, true);

                    DeviceManager.ReloadDevices(null, false, DeviceManager.LastDevRemoteVid);

                    // add startup cat to history INSERT or MOVES to beginning
                    if ((DbVars.userhistory is not null) && (DbVars.user is not null))
                    {
                        // The user's startup menu category is inserted into the history, or moved
                        // to its front.
                        MenuCategories? userStartupMenuCat = DbVars.user.MenuCatExe;
                        if (userStartupMenuCat is not null)
                        {
                            Menus? menuOrderItemsMiddle = Menus.GetOrCached_Default_OrderItemsMiddle(null);
                            if ((menuOrderItemsMiddle is not null) && menuOrderItemsMiddle.menucats.IsInitNotEmpty())
                            {
                                // The instance is taken from the cached middle menu rather than
                                // from the user, so history holds the cached object. A category
                                // missing from that menu is not added.
                                MenuCategories? fromCacheMenuCat = menuOrderItemsMiddle.menucats.FirstOrDefault(c => (c.id == userStartupMenuCat.id));
                                if (fromCacheMenuCat is not null)
                                {
                                    DbVars.userhistory.InsertToHistory(fromCacheMenuCat, fromCacheMenuCat);
                                }
                            }
                        }
                    }
                }

                // This final check covers every source panel, including the path that skipped the
                // restaurant block.
                if ((DbVars.receipt is null) || (DbVars.allreceipts is null) || (DbVars.allreceipts.Count == 0)) { GuiVars.SetActiveStatus("Order is not set!", true); return false; }

                // warn if the delivery order has been cancelled
                MainHelper.UberEats_WarnIfCancelled(DbVars.receipt);

                // The base check only runs once all order-specific checks have passed.
                return base.PreActivate();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
                // The full exception text is shown as the status, and activation is refused.
                GuiVars.SetActiveStatus(ex.ToString(), true);
                return false;
            }
        }
        public override bool Activate()
        {
            try
            {
                // Layout is suspended during setup and always resumed in the finally block.
                CtrlHelper.SuspendLayout(this, true);

                // MAKE this works for local terminal always
                KeyHelper.KeyboardGlobalOn = ArgsHelper.IsMode_Terminal && Counters.CrKeyboardLocalOnAuto;

                ZeroFunc(false, false);
                // Clears any status text left from a previous session on this panel.
                SetStatus(string.Empty);

                // show the receipt on the line display
                Devices.Type.LineDisplay.PrintReceipt(DbVars.receipt, null);

                // load main image
                DeviceManager.MySecondaryDisplay?.DisplayPopupForm(this, FormMain.me.EPOS_LOGO);

                // Panel listeners are notified before the base activation completes.
                OnActivate(this, new EventArgs()); // : PANEL EVENTS
                return base.Activate();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
                return false;
            }
            finally
            {
                // Runs even when an exception was caught, so the control never stays suspended.
                CtrlHelper.ResumeLayout(this, true);
            }
        }
        public override bool Deactivate()
        {
            try
            {
                // Layout is suspended while listeners run, and resumed in the finally block.
                SuspendLayout();

                // Listeners are told before the base deactivation runs.
                OnDeactivate(this, new EventArgs()); // : PANEL EVENTS

                return base.Deactivate();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
                return false;
            }
            finally
            {
                ResumeLayout();
            }
        }
        public override bool PreDeactivate()
        {
            try
            {
                // MATCH ACTIONS FROM: KeyActionEntry.cs > ACTION_BACK_TO_MAIN_MENU
                if (!MainHelper.PreDeactivate_GoingToWelcomeMainPanel_RAW()) return false;

                // The base pre-deactivation only runs if the helper allows leaving for the welcome
                // panel.
                return base.PreDeactivate();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
                return false;
            }
        }
        public override void SetFocus()
        {
            try
            {
                // Focus is skipped during app start-up or shutdown, when another panel is current,
                // or when there is no basket control.
                if ((!DbVars.IsStartingAppInProgress) && (!DbVars.IsClosingAppInProgress) && (GuiVars.CurrentMainPanel == this) && (CurrentBasketCtrl is not null))
                {
                    // The cast assumes the basket is a ReceiptBasketCtrl. Any other type throws,
                    // and the exception is only traced below.
                    Focus();
                    ((ReceiptBasketCtrl)CurrentBasketCtrl).SetFocus(); // if Focus won't work
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
        }
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on explicit disposal, not when called from
            // a finalizer.
            if (disposing && (this.components is not null))
            {
                this.components.Dispose();
            }
            // The base class disposes the control itself after its components.
            base.Dispose(disposing);
        }
    }
}
