/*
 * Button handlers on the order panel that change items on the open receipt: adding, voiding and
 * tagging modifiers, re-editing an item's modifier template choices, changing an item's price and
 * voiding items. Each handler reads the shared current receipt from DbVars and stops if it is null
 * or finalized. It then takes the selected items from GetCurrentRItems and picks a permission
 * level from their print or send state through CheckLevel_AfterBeforePrintSend. Next it calls a
 * DbOrder method, passing the approving user and audit function number, and reloads the basket.
 * Exceptions are traced, and ZeroFunc runs in every handler's finally block, whether it returns
 * early or not.
 */
using ePOS.GUI.Forms;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GUIs;
using GUIs.Keyboard.Touch;

namespace ePOS.GUI.MainPanels.Order
{
    partial class OrderUC
    {
        /// <summary>
        /// Adds a free-modifier, resolved from the sender or from strMenuItemId, to every selected
        /// item. A parseable strPrice replaces the catalogue price for every item. A missing or
        /// unparseable strQuantity falls back to Multiplication.
        /// </summary>
        private void Func_FreeModif_PurchaseRefund_ID(object sender, string strMenuItemId, string strPrice, string strQuantity) {
            try {
                // Kept in a local so every step below works on the same receipt.
                Receipts receipt = StandardDataDb.Provider.DbVars.receipt;
                if (!StandardDataDb.Provider.DbVars.IsNotNullAndNotFinalized(receipt))
                    return;

                // The menu item is required, but the article may be null, in which case the
                // article checks below are skipped and the menu item alone is rung up.
                Articles articleToAdd = MainHelper.Sender2Article(sender, out MenuItems menuItemToAdd, strMenuItemId: strMenuItemId);
                if (menuItemToAdd == null) {
                    SetStatus("Free-Modifier not found", true);
                    return;
                }
                // These gates run before the selection check. In stock-quantity or out-of-stock
                // mode the press opens the matching editor instead of ringing anything up, so no
                // item needs to be selected.
                if (articleToAdd != null) {
                    if (!articleToAdd.isactive) {
                        SetStatus(articleToAdd.name + " is disabled", true);
                        return;
                    } else if (IsStockQtyMode) {
                        MainHelper.Func_Article_Qty_Edit_Lookup(article: articleToAdd);
                        return;
                    } else if (IsOutOfStockMode) {
                        MainHelper.Func_MenuItem_OutOfStock_Edit_Lookup(btn: sender as GUIs.Common.All.FunctionButton, menuItem: menuItemToAdd);
                        return;
                    }
                }

                // Free-modifiers attach to existing items, so at least one item must be selected.
                List<RItems> rItems = GetCurrentRItems();
                if (rItems.IsNOE()) {
                    SetStatus("No items selected", true);
                    return;
                }
                Users exeUser;
                FnNumbers fnNrAuditTrail;
                // The same user and audit function number returned here are passed to every
                // ItemSetFreeModifier call in the loop, so one approval covers all selected items.
                if (!CheckLevel_AfterBeforePrintSend(
                    rItems,
                    afterPrintDescr: "Add Free-Modifiers after Print", afterPrint_AppSettName: "secpro_editmodifsafterprint", afterPrintFnNr: FnNumbers.FreeModif_Edit_AfterPrint,
                    afterSendDescr: "Add Free-Modifiers after Send", afterSend_AppSettName: "secpro_editmodifsaftersend", afterSendFnNr: FnNumbers.FreeModif_Edit_AfterSend,
                    beforeSendDescr: "Add Free-Modifiers before Send", beforeSend_AppSettName: "secpro_editmodifsbeforesend", beforeSendFnNr: FnNumbers.FreeModif_Edit_BeforeSend,
                    actionCancelled: out bool actionCancelled1, out exeUser, out fnNrAuditTrail
                )) return;

                //Get Free Modifier name to add
                string strFrModToAdd = (menuItemToAdd?.ReceiptName ?? articleToAdd?.ReceiptName),
                    strFrModToAddValid;
                // Open-name articles need the open price/name permission and a typed name;
                // cancelling either ends the action. Otherwise the menu item's receipt name is
                // used, or the article's when the menu item has none.
                if (articleToAdd != null && articleToAdd.isopenname) {
                    if (!MainHelper.CheckLevel("secpro_ringup_openpricename", $"Ring up Open Name '{strFrModToAdd}' free-modifier", out Users user, true) ||
                        !TouchKeyboardPopup.ShowPopup("Enter Free-Modifier NAME:", strFrModToAdd, out strFrModToAddValid))
                        return;
                } else strFrModToAddValid = strFrModToAdd;

                //Get Free Modifier qty to add
                decimal qtyToAdd = strQuantity.TryParseNullAs<decimal>(decimal.TryParse) ?? Multiplication;
                // Stock is checked once with the initial quantity, before any open-price popup in
                // the loop can change that quantity.
                if (!PromptOutOfStock_SingleArticle(receipt, articleToAdd, menuItemToAdd, qtyToAdd, out bool actionWasCancelled, out Users usrOutStockHandler))
                    return;

                //Add Free Modifier
                RR r = null;
                // One database call per selected item. A denied permission, a cancelled popup or a
                // failed call breaks the loop, and changes already made to earlier items stay in
                // place.
                foreach (RItems rItem in rItems) {
                    // The price is looked up at each item's own price level. When the menu item
                    // has no price for that level, a new Prices object is used, with whatever
                    // brutto it starts with.
                    Prices articlePrice = menuItemToAdd.GetPrice(pl: rItem.PriceLevelExe) ?? new Prices();

                    // An explicit price from the caller takes precedence, so an open-price menu
                    // item is not prompted when strPrice parses.
                    if (strPrice.IsNotNOE() && decimal.TryParse(strPrice, out decimal priceToAdd))
                        articlePrice.brutto = priceToAdd;
                    else if (articlePrice.isopenprice) {
                        // The open-price permission is asked again for each item, and a refusal
                        // stops the remaining items.
                        if (!MainHelper.CheckLevel("secpro_ringup_openpricename", $"Ring up Open Price '{strFrModToAddValid}' free-modifier", out Users user, true))
                            break;
                        // The popup is given the catalogue price and the quantity as defaults. Its resulting
                        // quantity replaces qtyToAdd for this item and every item after it.
                        OpenPriceForm ofpopup = new OpenPriceForm(
                            receiptItemName: $"{rItem.articlename}: Open Price {strFrModToAddValid}",
                            defaultPrice: articlePrice.brutto,
                            defaultQty: qtyToAdd,
                            useScale: articleToAdd?.isscale ?? false);
                        // The popup is shown modally and disposed, and only its result properties
                        // are read afterwards.
                        ofpopup.ShowDialogFormMainAndDispose(this);
                        decimal? openPriceToAdd = ofpopup.ResultPrice, qtyOpenArticle = ofpopup.ResultQty;
                        // Both a price and a quantity are needed; if either is missing the popup
                        // counts as cancelled and the loop stops.
                        if (!(openPriceToAdd.HasValue && qtyOpenArticle.HasValue)) break;
                        articlePrice.brutto = openPriceToAdd.Value;
                        qtyToAdd = qtyOpenArticle.Value;
                    }
                    // Any quantity other than exactly 1 needs the multiplier permission, asked
                    // once per item. For example, a quantity of 2 with three items selected asks
                    // up to three times.
                    if (qtyToAdd != decimal.One && !MainHelper.CheckLevel("secpro_ringup_usermulti_freemodifs", $"Ring up {qtyToAdd:0.###} x '{strFrModToAddValid}' free-modifier", out Users user1, true))
                        break;

                    // Each call gets a single-item list, so r always holds the result for the
                    // current item only.
                    if ((r = StandardDataDb.Provider.DbOrder.ItemSetFreeModifier(
                        dbScope: null, receipt: receipt, ritems: new List<RItems> { rItem }, buyMeasure: qtyToAdd, buyOneBrutto: articlePrice.brutto,
                        overrideReceiptName: strFrModToAddValid, buymenuItem: menuItemToAdd, handleAuditTrail: true, exeUser: exeUser, fnNrAuditTrail: fnNrAuditTrail
                    )).IsNotOk()) break;

                    // The basket is reloaded inside the loop only when several items are selected;
                    // a single item is covered by the reload after the loop.
                    if (rItems.Count != 1)
                        OnReloadBasket(this, new ReloadBasket_Args { receipt = receipt, selectedObject = r?.Tag });
                }
                // Only the last result reaches the status bar. If the loop stopped before any
                // call, r is still null.
                if (r.IsNotOk()) SetStatus(r);
                // The reload reads DbVars.receipt again rather than the local copy, and selects
                // the tag of the last result.
                OnReloadBasket(this, new ReloadBasket_Args { receipt = StandardDataDb.Provider.DbVars.receipt, selectedObject = r?.Tag });
            } catch (Exception ex) { TraceHelper.Ex(ex); } finally { ZeroFunc(); }
        }

        /// <summary>
        /// Voids chosen free-modifiers from one item. Even when several items are selected, only
        /// one of them is handled.
        /// </summary>
        private void Func_FreeModif_Remove() {
            try {
                Receipts receipt = StandardDataDb.Provider.DbVars.receipt;
                if (!StandardDataDb.Provider.DbVars.IsNotNullAndNotFinalized(receipt))
                    return;

                List<RItems> rItems = GetCurrentRItems();
                if (rItems.IsNOE()) {
                    SetStatus("No item selected", true);
                    return;
                }
                // The last selected item that is active and of item type and has at least one
                // active free-modifier child is picked; any others are ignored.
                RItems r2Act = rItems.LastOrDefault(i => i.IsActiveStatus && i.IsItemType && i.HasChilds && i.childritems.Any(c => c.IsActiveStatus && c.IsFreeModifier));
                if (r2Act == null) {
                    SetStatus("No item with free-modifiers", true);
                    return;
                }

                Users exeUser;
                FnNumbers fnNrAuditTrail;
                // Permission is chosen from the print or send state of this one item, not of its
                // children.
                if (!CheckLevel_AfterBeforePrintSend(new RItems[] { r2Act },
                    afterPrintDescr: "Delete Free-Modifiers after Print", afterPrint_AppSettName: "secpro_deletemodifsafterprint", afterPrintFnNr: FnNumbers.FreeModif_Void_AfterPrint,
                    afterSendDescr: "Delete Free-Modifiers after Send", afterSend_AppSettName: "secpro_deletemodifsaftersend", afterSendFnNr: FnNumbers.FreeModif_Void_AfterSend,
                    beforeSendDescr: "Delete Free-Modifiers before Send", beforeSend_AppSettName: "secpro_deletemodifsbeforesend", beforeSendFnNr: FnNumbers.FreeModif_Void_BeforeSend,
                    actionCancelled: out bool actionCancelled1, out exeUser, out fnNrAuditTrail
                )) return;

                // The dialog's chosen children are read after it closes. A null or empty result
                // means nothing was chosen, and the action ends silently.
                FreeModifsForm frmEdit = new FreeModifsForm(r2Act, true, true);
                frmEdit.ShowDialogFormMainAndDispose(this);
                if (frmEdit.ResultChildRItems.IsNOE())
                    return;

                List<RItems> rItemsChildrenToRemove = frmEdit.ResultChildRItems;
                DeleteCodes deleteRes = null;

                // A void code is required only when a chosen child was printed or sent to the
                // kitchen. Dismissing the code dialog without a choice ends the action.
                if (rItemsChildrenToRemove.Any(ri => ri.kitchenprinted.HasValue || ri.printed.HasValue)) {
                    DeleteCodesForm frmDeleteCodes = new DeleteCodesForm();
                    frmDeleteCodes.ShowDialogFormMainAndDispose(null);
                    if (frmDeleteCodes.ResultDeleteCode == null) return;
                    deleteRes = frmDeleteCodes.ResultDeleteCode;
                }

                //If comment, show touch keyboard
                string deleteReason = null;
                // The comment keyboard opens only for codes marked iscomment. Its return value is
                // not checked, so the void goes ahead with whatever deleteReason it returned.
                if (deleteRes?.iscomment == true)
                    TouchKeyboardPopup.ShowPopup("Enter COMMENT for Void Reason (" + deleteRes.name + "):", null, out deleteReason);

                // The audit trail uses the user and function number chosen by the permission check
                // above.
                RR r = StandardDataDb.Provider.DbOrder.ItemVoidFreeModifiers(dbScope: null, receipt: receipt, ritem: r2Act, childRItemsToRemove: rItemsChildrenToRemove,
                    deleteCode: deleteRes, deleteCodeComment: deleteReason,
                    handleAuditTrail: true, exeUser: exeUser, fnNrAuditTrail: fnNrAuditTrail
                );
                if (r.IsNotOk()) SetStatus(r);
                // The item the data layer returns as the result's tag is selected after the
                // reload.
                OnReloadBasket(this, new ReloadBasket_Args { receipt = StandardDataDb.Provider.DbVars.receipt, selectedObject = r.GetTag() });
            } catch (Exception ex) { TraceHelper.Ex(ex); } finally { ZeroFunc(); }
        }

        /// <summary>
        /// Writes a tag text onto chosen modifier children of one item. A descr passed by the
        /// caller is used directly; an empty one is asked for on the keyboard.
        /// </summary>
        private void Func_Modif_Tag(string descr) {
            try {
                Receipts receipt = StandardDataDb.Provider.DbVars.receipt;
                if (!StandardDataDb.Provider.DbVars.IsNotNullAndNotFinalized(receipt))
                    return;

                List<RItems> rItems = GetCurrentRItems();
                if (rItems.IsNOE()) {
                    SetStatus("No item selected", true);
                    return;
                }
                // As with free-modifiers, the last qualifying selected item is used, here one with
                // an active child of modifier type.
                RItems r2Act = rItems.LastOrDefault(i => i.IsActiveStatus && i.IsItemType && i.HasChilds && i.childritems.Any(c => c.IsActiveStatus && c.IsModifierType));
                if (r2Act == null) {
                    SetStatus("No item with modifiers", true);
                    return;
                }

                // The children are chosen before the tag text is asked for, so cancelling the
                // keyboard still discards the choice.
                FreeModifsForm frmEdit = new FreeModifsForm(r2Act, false, false);
                frmEdit.ShowDialogFormMainAndDispose(this);
                if (frmEdit.ResultChildRItems.IsNOE())
                    return;

                if (descr.IsNOE()) {
                    if (!TouchKeyboardPopup.ShowPopup("Enter MODIFIER TAG:", null, out string strDescr))
                        return;
                    descr = strDescr;
                }
                // The text is applied to every child returned by the dialog.
                RR r = StandardDataDb.Provider.DbOrder.ItemTagModifiers(dbScope: null, receipt: receipt, ritem: r2Act, childRItemsToTag: frmEdit.ResultChildRItems,
                    tag: descr
                );
                if (r.IsNotOk()) SetStatus(r);
                OnReloadBasket(this, new ReloadBasket_Args() { receipt = StandardDataDb.Provider.DbVars.receipt, selectedObject = r.GetTag() });
            } catch (Exception ex) { TraceHelper.Ex(ex); } finally { ZeroFunc(); }
        }

        /// <summary>
        /// Reopens the modifier template of exactly one selected item so its modifier choices can
        /// be changed.
        /// </summary>
        private void Func_Article_Edit_Modifiers() {
            try {
                Receipts receipt = StandardDataDb.Provider.DbVars.receipt;
                if (!StandardDataDb.Provider.DbVars.IsNotNullAndNotFinalized(receipt))
                    return;

                List<RItems> rItems = GetCurrentRItems();
                if (rItems == null || rItems.Count != 1) {
                    SetStatus("Please select a single item", true);
                    return;
                }
                RItems ritemToEdit = rItems.First();
                // Without a modifier template there is nothing to reopen.
                if (ritemToEdit.modiftempid == null) {
                    SetStatus("Item " + ritemToEdit.articlename + " has no modifier template", true);
                    return;
                }
                // check if we can edit
                Users exeUser;
                // This uses the same settings and audit function numbers as adding free-modifiers.
                if (!CheckLevel_AfterBeforePrintSend(new RItems[] { ritemToEdit },
                    afterPrintDescr: "Edit Modifiers after Print", afterPrint_AppSettName: "secpro_editmodifsafterprint", afterPrintFnNr: FnNumbers.FreeModif_Edit_AfterPrint,
                    afterSendDescr: "Edit Modifiers after Send", afterSend_AppSettName: "secpro_editmodifsaftersend", afterSendFnNr: FnNumbers.FreeModif_Edit_AfterSend,
                    beforeSendDescr: "Edit Modifiers before Send", beforeSend_AppSettName: "secpro_editmodifsbeforesend", beforeSendFnNr: FnNumbers.FreeModif_Edit_BeforeSend,
                    actionCancelled: out bool actionCancelled1, out exeUser, out FnNumbers fnNrAuditTrail1
                )) return;

                // Only active normal modifiers from the item's current template count as existing;
                // these are handed to the dialog as the current choice.
                List<RItems> existingModifRitems = ritemToEdit.childritems.Where(c => c.IsActiveStatus && c.IsNormalModifier && c.modiftempid == ritemToEdit.modiftempid).ToList();
                // The dialog runs with the item's price level, unit brutto and total measure, and
                // returns the template, the chosen modifier actions with optional quantities, and
                // whether an out-of-stock sale was already approved. Returning false ends the
                // action.
                if (!HandleArticleModifiers_RAW(
                    isNewItem: false, ritemToEdit.articlename, ritemToEdit.modiftempid, receipt: receipt, ritemPriceLevel: ritemToEdit.pricelvl,
                    parentOneBrutto: ritemToEdit.one_brutto, totalMeasure: ritemToEdit.total_measure, existingModifRItems: existingModifRitems,
                    cachedModifTemp: out ModifTemplates resultMdfTemplate, newModifItemActs: out IList<(ModifItemActs, decimal?)> resultModifActList,
                    modifsOutOfStockApproved: out bool StopStockOutSell3
                )) return;

                if (!StopStockOutSell3) {
                    // Only newly added actions are checked for stock. For example, if the item had
                    // A and B and the dialog returns A and C, only C is checked, against the
                    // parent's total measure.
                    List<(ModifItemActs, decimal?)> modifActsToPromptQty = resultModifActList.With(mi => mi.Where(t => t.Item1 != null && !existingModifRitems.Any(c => c.modifitemactid == t.Item1.id)))?.ToList();
                    if (!PromptOutOfStock_ModifItemActs(receipt, modifActsToPromptQty, ritemToEdit.total_measure, out StopStockOutSell3))
                        return;
                }

                // The whole new selection is sent, together with the stock approval flag from the
                // prompts above.
                RR r = StandardDataDb.Provider.DbOrder.ItemEditModifiers(
                    dbScope: null, receipt: receipt, ritem: ritemToEdit, buyModifTemp: resultMdfTemplate, buyModifItemActs: resultModifActList,
                    purchaseOutOfStock: StopStockOutSell3, handleAuditTrail: true, exeUser: exeUser, fnNrAuditTrail: fnNrAuditTrail1
                );
                // Only errors are shown; a successful result leaves the status bar unchanged.
                if (r?.IsError == true)
                    SetStatus(r.Text, r.IsError);
                // The edited item is reselected after the reload.
                OnReloadBasket(this, new ReloadBasket_Args { receipt = StandardDataDb.Provider.DbVars.receipt, selectedObject = ritemToEdit });
            } catch (Exception ex) { TraceHelper.Ex(ex); } finally { ZeroFunc(); }
        }

        /// <summary>
        /// Sets a new unit price for exactly one selected item after a permission check.
        /// </summary>
        private void Func_Article_Edit_Price() {
            try {
                Receipts receipt = StandardDataDb.Provider.DbVars.receipt;
                if (!StandardDataDb.Provider.DbVars.IsNotNullAndNotFinalized(receipt))
                    return;

                //Check for items
                List<RItems> rItems = GetCurrentRItems();
                if (rItems == null || rItems.Count != 1) {
                    SetStatus("Please select a single item", true);
                    return;
                }
                // The dialog starts from this item's price including children and excluding
                // discounts.
                RItems ritemToEdit = rItems.First();

                //Check if user is allowed to change price
                if (!MainHelper.CheckLevel("secpro_change_item_price", "Change " + ritemToEdit.articlename + " Price", out Users exeUser))
                    return;

                //Get user input
                decimal? newPrice = GUIs.Common.Popup.DecimalForm.ShowPopup(title: "Change " + ritemToEdit.articlename + " Price", defaultStrValue: "0.00",
                    resultOriginalNumberXX: ritemToEdit.OneAndChildBruttoNoDiscount, requiredMinNumber: 0, requiredMaxNumber: null,
                    canBePositive: true, canBeZero: true, canBeNegative: true);
                // A null value means the price dialog was cancelled.
                if (!newPrice.HasValue)
                    return;

                //Prompt price confirmation if needed based on AppSetts.MaxItemPrice
                if (StandardDataDb.Entities.AppSetts.MaxItemPrice > 0 && newPrice >= StandardDataDb.Entities.AppSetts.MaxItemPrice)
                    if (GUIs.Common.Popup.YesNoForm.ShowPopup(string.Format("Are you sure you want to set {0:N2} price?", newPrice)) != true)
                        return;

                // This is reached only after the confirmation above. For example, with
                // MaxItemPrice 100, a new price of 150 asks first, while 0 turns the check off.
                RR r = StandardDataDb.Provider.DbOrder.ItemEditPrice(null, receipt, ritemToEdit, newOneBrutto: newPrice.Value, exeUser: exeUser);
                if (r?.IsError == true)
                    SetStatus(r.Text, r.IsError);
                OnReloadBasket(this, new ReloadBasket_Args { receipt = StandardDataDb.Provider.DbVars.receipt, selectedObject = ritemToEdit });
            } catch (Exception ex) { TraceHelper.Ex(ex); } finally { ZeroFunc(); }
        }

        /// <summary>
        /// Voids every selected item using the default dialog behaviour of Func_Article_Void_RAW.
        /// </summary>
        private void Func_Article_Void() {
            try {
                Receipts receipt = StandardDataDb.Provider.DbVars.receipt;
                if (!StandardDataDb.Provider.DbVars.IsNotNullAndNotFinalized(receipt))
                    return;

                List<RItems> itemsToVoid = GetCurrentRItems();
                if (itemsToVoid.IsNOE()) {
                    SetStatus("No items selected", true);
                    return;
                }

                // The approving user returned here is not used further in this handler.
                RR r = Func_Article_Void_RAW(receipt, itemsToVoid, out bool actionCancelled1, out Users exeUserYY);
                // A cancelled action returns without a message.
                if (actionCancelled1)
                    return;
                if (r?.IsError == true)
                    SetStatus(r.Text, r.IsError);

                // No item is selected after the reload, since the voided items may no longer be
                // shown.
                OnReloadBasket(this, new ReloadBasket_Args { receipt = StandardDataDb.Provider.DbVars.receipt });
            } catch (Exception ex) { TraceHelper.Ex(ex); } finally { ZeroFunc(); }
        }

        /// <summary>
        /// Main ePOS routine to void items
        /// <para>If we pass a a single ritem to void, we can request confirm void dialog and/or qty void dialog</para>
        /// <para>Set askHowManyQtyToVoid to false, and askToConfirmVoid to false to prevent some future dialogs</para>
        /// </summary>
        /// <param name="askHowManyQtyToVoid">If there is 1 ritem, and it has qty > 1, show dialog asking how many voids</param>
        /// <param name="askToConfirmVoid">true/false=Yes/No. By default, if ritems.Count is 1, don't ask the confirmation. If it's more than 1, ask the confirmation</param>
        /// <param name="actionCancelled">true if the action was cancelled</param>
        /// <param name="exeUser">If checkforlevel is requested, the result output users param is returned so we can re-use by sender functions</param>
        private static RR Func_Article_Void_RAW(Receipts receipt, IList<RItems> ritemsToVoid, out bool actionCancelled, out Users exeUser, bool askHowManyQtyToVoid = true, bool? askToConfirmVoid = null, bool askForVoidReason = true
        ) {
            // Both out values are set first, so every early return leaves them defined.
            actionCancelled = false;
            exeUser = null;
            // Exceptions below are turned into an error result instead of being thrown to the
            // caller.
            try {
                //--- check data
                if (ritemsToVoid.IsNOE())
                    return new RR("No items selected", true);

                //--- check how many qty to delete, if askHowManyQtyToVoid is true
                int? voidSingleRItemQty = null;
                // The quantity dialog appears only for one item with more than one unit, ranging
                // from 1 to that item's quantity. The decimal result is truncated by the int cast,
                // so 2.5 becomes 2.
                if (askHowManyQtyToVoid && ritemsToVoid.Count == 1 && ritemsToVoid[0].total_qty > 1) {
                    decimal? qty = GUIs.Common.Popup.DecimalForm.ShowPopup("How many '" + ritemsToVoid[0].articlename + "' do you want to void", "0", ritemsToVoid[0].total_qty, 1, ritemsToVoid[0].total_qty);
                    voidSingleRItemQty = (int?)qty;
                    if (voidSingleRItemQty == null) {
                        actionCancelled = true;
                        return null;
                    }
                }

                //--- initial check void request
                if (voidSingleRItemQty == null && (askToConfirmVoid ?? AppSetts.Confirm_Items_Void)) {
                    // A chosen quantity skips the confirmation. A null askToConfirmVoid falls back
                    // to the Confirm_Items_Void setting.
                    StringBuilder sb = new StringBuilder();
                    sb.AppendFormat("Void {0} selected items?\n\n", ritemsToVoid.Count);
                    // Single units show only the name; other quantities are prefixed, for example
                    // "3x Burger".
                    foreach (RItems ritemToVoid in ritemsToVoid) {
                        if (ritemToVoid.total_qty == 1)
                            sb.AppendLine(ritemToVoid.articlename);
                        else
                            sb.AppendFormat("{0}x {1}\n", ritemToVoid.total_qty, ritemToVoid.articlename);
                    }
                    // Anything but an explicit Yes, including closing the popup, counts as
                    // cancelling.
                    if (GUIs.Common.Popup.YesNoForm.ShowPopup(sb.ToString()) != true) {
                        actionCancelled = true;
                        return null;
                    }
                }

                //We can void after print/send, but we must check for level permission
                if (!CheckLevel_AfterBeforePrintSend(ritemsToVoid, null, null, FnNumbers.Item_Void_AfterPrint, null, null, FnNumbers.Item_Void_AfterSend,
                    null, null, FnNumbers.Item_Void_BeforeSend,
                    actionCancelled: out actionCancelled, out exeUser, out FnNumbers fnNrAuditTrail))
                        return null;

                //General handling of void codes - if ritems contains kitchenprinted or printed (that means it was IN the kitchen, and it was susbstances printed that still not were kitchen printed - still needs deletecodes)
                DeleteCodes deleteRes = null;
                // The permission check above passed null descriptions and setting names, so the
                // secpro_deleteitem defaults apply. A void code is asked for when any item was
                // printed or sent to the kitchen, or when PrintReceiptVoidSlipForBsBp is set.
                if (askForVoidReason) {
                    if (ritemsToVoid.Any(r => r.kitchenprinted.HasValue || r.printed.HasValue) || AppSetts.PrintReceiptVoidSlipForBsBp) {
                        DeleteCodesForm frmDeleteCodes = new DeleteCodesForm();
                        frmDeleteCodes.ShowDialogFormMainAndDispose(null);
                        if (frmDeleteCodes.ResultDeleteCode == null) {
                            actionCancelled = true;
                            return null;
                        }
                        deleteRes = frmDeleteCodes.ResultDeleteCode;
                    }
                }

                //If comment, show touch keyboard
                string deleteReason = null;
                // As in the free-modifier void, the keyboard's return value is not checked.
                if (deleteRes?.iscomment == true)
                    TouchKeyboardPopup.ShowPopup("Enter COMMENT for Void Reason (" + deleteRes.name + "):", null, out deleteReason);

                //--- final process
                return StandardDataDb.Provider.DbOrder.VoidRItems(dbScope: null, receipt: receipt, ritems: ritemsToVoid, qtyToVoid: voidSingleRItemQty,
                    deleteCode: deleteRes, deleteCodeComment: deleteReason,
                    handleAuditTrail: true, exeUser: exeUser, fnNrAuditTrail: fnNrAuditTrail
                );
            } catch (Exception ex) {
                // After an exception, actionCancelled keeps any value set before it, so callers
                // see an error result rather than a cancellation.
                TraceHelper.Ex(ex);
                return new RR(ex);
            }
        }

        /// <summary>
        /// Chooses one of three permission checks from the most advanced state among the items:
        /// printed before kitchen-printed before neither. For example, if one item was
        /// kitchen-printed and another printed, the after-print check applies. A null setting name
        /// falls back to the matching secpro_deleteitem setting.
        /// </summary>
        private static bool CheckLevel_AfterBeforePrintSend(IList<RItems> ritemsToCheck,
            string afterPrintDescr, string afterPrint_AppSettName, FnNumbers afterPrintFnNr,
            string afterSendDescr, string afterSend_AppSettName, FnNumbers afterSendFnNr,
            string beforeSendDescr, string beforeSend_AppSettName, FnNumbers beforeSendFnNr,
            out bool actionCancelled, out Users exeUser, out FnNumbers fnNrAuditTrail
        ) {
            // Callers read both out values even when the check fails.
            actionCancelled = false;
            exeUser = null;

            // fnNrAuditTrail is assigned before each check, so it is set even when permission is
            // refused.
            if (ritemsToCheck.Any(r => r.printed.HasValue)) {
                fnNrAuditTrail = afterPrintFnNr;
                if (!MainHelper.CheckLevel(afterPrint_AppSettName ?? "secpro_deleteitemafterprint", afterPrintDescr, out exeUser, true, true, true)) {
                    actionCancelled = true;
                    return false;
                }
            } else if (ritemsToCheck.Any(r => r.kitchenprinted.HasValue)) {
                fnNrAuditTrail = afterSendFnNr;
                if (!MainHelper.CheckLevel(afterSend_AppSettName ?? "secpro_deleteitemaftersend", afterSendDescr, out exeUser, true, true, true)) {
                    actionCancelled = true;
                    return false;
                }
            } else {
                // Items neither printed nor sent use the before-send setting and function number.
                fnNrAuditTrail = beforeSendFnNr;
                if (!MainHelper.CheckLevel(beforeSend_AppSettName ?? "secpro_deleteitembeforesend", beforeSendDescr, out exeUser, true, true, true)) {
                    actionCancelled = true;
                    return false;
                }
            }
            // True means the level check passed, and exeUser holds what CheckLevel returned for
            // the caller's audit trail.
            return true;
        }
    }
}
