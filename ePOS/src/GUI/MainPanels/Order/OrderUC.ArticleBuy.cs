/*
 * Rings up articles and changes the items already on the current receipt: it handles barcode, PLU
 * and lookup ring-ups, raises or lowers the quantity of selected items, sets the multiplier,
 * toggles the stock-quantity and out-of-stock modes, and reorders single items or a whole earlier
 * receipt. Every Func_ handler runs its work inside a try block, sends any exception to
 * TraceHelper.Ex and resets the input in finally through ZeroFunc or ZeroTextAndData. Item changes
 * go through DbOrder against DbVars.receipt, and OnReloadBasket then redraws the basket. Before an
 * increase, PromptOutOfStock_MultipleRItems works out the stock each article would need and can
 * require a confirmation and a security level. HandleArticleModifiers_RAW reuses a static cache of
 * ModifierForm instances, one per modifier template.
 */
using ePOS.GUI.AdminPanels;
using ePOS.GUI.AdminPanels.ArticlesMgmtUC;
using ePOS.GUI.AdminPanels.ReportsMgmtUC;
using GUIs.Common.Order;
using GUIs.Manager;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using StandardPure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ePOS.GUI.Forms;
using static StandardPure.StrHelper;
using static StandardPure.TraceHelper;
using static StandardPure.LinqHelper;
using static StandardPure.ObjHelper;
using static GUIs.Manager.GuiVars;
using static GUIs.CtrlHelper;
using static GUIs.Common.Popup.YesNoForm;
using static StandardDataDb.Entities.EntityHelper;
using static StandardDataDb.Entities.AppSetts;
using static StandardDataDb.Provider.DbVars;

namespace ePOS.GUI.MainPanels.Order
{
    internal partial class OrderUC : MasterUserControl
    {
        #region Private - CachedModifTempForms

        /// <summary>
        /// Shared by every OrderUC instance because it is static. It is created lazily on first use
        /// and looked up by template id. An entry is disposed and replaced when its template no
        /// longer matches the current cached template.
        /// </summary>
        static Dictionary<ModifTemplates, ModifierForm> _CachedModifTempForms;

        #endregion

        #region Private - Helpers

        /// <summary>
        /// Returns false only when the user declines the confirmation or fails the level check, and
        /// the caller then cancels the increase. In every other case it returns true.
        /// purchaseOutOfStock becomes true only after both gates pass.
        /// </summary>
        bool PromptOutOfStock_MultipleRItems(Receipts receipt, IEnumerable<RItems> ritems, int valuePlusMinus, out bool purchaseOutOfStock, out Users exeUser)
        {
            //valuePlusMinus should be appropriate for <see cref="Multiplicate"/> call

            purchaseOutOfStock = false;
            exeUser = null;

            // Only increases on purchase receipts can use up stock, so refunds, decreases and zero
            // values pass without any check.
            if (!receipt.IsPurchaseType || valuePlusMinus <= 0) return true;

            //parents about to be decreased
            var parentRItems = ritems.Where(i => i.IsActiveStatusItemTypeParent).ToList();
            if (parentRItems.IsNOE())
                return true;

            // Collects the active, stock-tracked, item-type children of the active parent items,
            // because ringing a parent up also consumes its children's articles.
            var childRItems = parentRItems.SelectMany(p => p.childritems.GetInitOrEmpty()).Where(c => c.IsActiveStatus && c.isstock && EntityHelper.IsInit(c.article) && c.article.IsItemType).ToList();

            //all the distinct articles that are about to be decreased
            var articles = parentRItems.Where(i => i.isstock && EntityHelper.IsInit(i.article) && i.article.IsItemType).Select(i => i.article).Concat(childRItems.Select(c => c.article))
                .GroupBy(a => a.id).Select(g => g.First()).ToList();
            if (articles.IsNOE())
                return true;

            // QtySum is read from each article after this call, and an article whose QtySum stays
            // null is skipped in the loop below.
            Articles.ListQtySum(null, null, articles);

            var insufficientFound = false;
            var outOfStockList = new System.Text.StringBuilder();

            foreach (var article in articles.Where(a => a.isstock))
            {
                //combining parents and children because similar kinds of articles may be split in these two groups
                var totalRingUpBy = parentRItems.Where(i => i.ArticleId == article.id).Sum(i => valuePlusMinus) +
                    childRItems.Where(c => (c.ArticleId == article.id) && EntityHelper.IsInit(c.parentritem) && c.parentritem.total_qty != default)
                               .Sum(c => c.total_measure / c.parentritem.total_qty * valuePlusMinus);

                // Articles with no known quantity cannot be judged and are not reported.
                if (!(article.QtySum is decimal qtySum)) continue;

                if (totalRingUpBy > qtySum)
                {
                    insufficientFound = true;
                    // This value is always negative. For example, qtySum 5 and totalRingUpBy 8
                    // give the line "(5 --> -3)".
                    var postPurchaseQty = qtySum - totalRingUpBy;
                    outOfStockList.AppendLine(string.Format("'{0}' will be Out Of Stock ({1:0.###} --> {2:0.###})", article.name, qtySum, postPurchaseQty));
                }
            }

            //proceed with the normal prompt
            if (insufficientFound && StandardDataDb.Entities.AppSetts.GetCachedSecProfile("secpro_ringup_outofstock", DbVars.cashregister, DbVars.CurrentUserJob, DbVars.user) != null)
            {
                // The prompt runs only when a shortage was found and a secpro_ringup_outofstock
                // profile exists for this register, job and user. Otherwise the method returns
                // true and purchaseOutOfStock stays false.
                var confirmationMessage =
                    StrHelper.JoinNotNOE("\n",
                               outOfStockList.ToString(),
                               " ",
                               string.Format("Are you sure you want to ring item(s) up by {0:+#;-#;0}?", valuePlusMinus)
                              );

                // A null result from the popup counts as a decline.
                var confirmPopup = ShowPopup(confirmationMessage);
                if (!confirmPopup.GetValueOrDefault())
                    return false;

                // A second gate after the confirmation. The approving user returned in admin is
                // not passed back to the caller.
                var levelCorrect = MainHelper.CheckLevel("secpro_ringup_outofstock", StrHelper.JoinNotNOE("\n", "Ring up Out Of Stock item(s):", " ", outOfStockList.ToString()), out var admin);
                if (!levelCorrect)
                    return false;

                purchaseOutOfStock = true;
            }
            //else cont

            return true;
        }
        /// <summary>
        /// Returns false only when the modifier dialog was shown and not completed. It returns true
        /// with null outputs when there is no template id, when the template is not in
        /// ModifTemplates.CachedList, or when the template has no modifier categories. On success
        /// the outputs carry the template, the chosen modifier actions and whether out-of-stock
        /// modifiers were approved.
        /// </summary>
        bool HandleArticleModifiers_RAW(bool isNewItem, string articleName, Guid? modifTempId, Receipts receipt, PriceLevels ritemPriceLevel, decimal parentOneBrutto, decimal totalMeasure, IList<RItems> existingModifRItems, out ModifTemplates cachedModifTemp, out IList<(ModifItemActs, decimal?)> newModifItemActs, out bool modifsOutOfStockApproved)
        {
            cachedModifTemp = null;
            newModifItemActs = null;
            modifsOutOfStockApproved = false;
            if (!modifTempId.HasValue) return true;

            // A null CachedList is treated the same as a missing template.
            var modTemp = ModifTemplates.CachedList?.FirstOrDefault(t => t.id == modifTempId.Value);
            if (modTemp == null || !EntityHelper.IsInitNotEmpty(modTemp.modifcats)) return true;

            ModifierForm modifForm = null;
            if (_CachedModifTempForms == null) _CachedModifTempForms = new Dictionary<ModifTemplates, ModifierForm>();

            // The dictionary is keyed by template objects, so a matching entry is found by
            // comparing ids rather than by key lookup.
            var correspondingPrevKey = _CachedModifTempForms.Keys.FirstOrDefault(t => t.id == modifTempId.Value);
            if (correspondingPrevKey != null)
            {
                var prevForm = _CachedModifTempForms.TryGetValueOrDefault(correspondingPrevKey);
                // When EntityHelper.NotEqVid reports that the cached key differs from the current
                // template, the old form is disposed and removed, so a new form is built from the
                // current template below.
                if (EntityHelper.NotEqVid(correspondingPrevKey, modTemp, out _, out _))
                {
                    SafeDispose(prevForm);
                    prevForm = null;
                    _CachedModifTempForms.Remove(correspondingPrevKey);
                }
                else modifForm = prevForm;
            }
            if (modifForm == null)
            {
                modifForm = new ModifierForm(modTemp);
                _CachedModifTempForms.Add(modTemp, modifForm);
            }

            // The cached form is reused across items, so it has to be reinitialised with this
            // item's name, receipt, price level, price and measure before each use.
            modifForm.ReinitAll(articleName, receipt, ritemPriceLevel, parentOneBrutto, totalMeasure, existingModifRItems);

            //invoke the form
            if (!isNewItem || !modTemp.isdefaultsonly || modifForm.HasUnsellableDefaults)
            {
                // The dialog is skipped only for a new item whose template is defaults-only and
                // has no unsellable defaults. In that case GetCheckedItems takes the defaults
                // without any user input.
                modifForm.ShowDialog(this);
                if (!modifForm.IsSuccess) return false;
            }
            else modifForm.GetCheckedItems();

            //apply
            cachedModifTemp = modTemp;
            // These results are read from the form after it closes, or after GetCheckedItems runs.
            newModifItemActs = modifForm.ResultModifItemActs;  //note: contains multiple items in case of SET/CHGMEALS
            modifsOutOfStockApproved = modifForm.OutOfStockApproved;

            return true;
        }

        #endregion

        #region Protected - InvokeFunction

        /// <summary>
        /// An empty barcode argument falls back to the text in the current basket's input box. If
        /// there is no basket control, the empty value goes to HandleBarcode unchanged.
        /// </summary>
        private void Func_Article_Buy_Barcode(string strBarcode, string strPrice, string strQuantity)
        {
            try
            {
                if (string.IsNullOrEmpty(strBarcode) && CurrentBasketCtrl != null)
                    strBarcode = CurrentBasketCtrl.InputBox.Text;

                HandleBarcode(strBarcode, strPrice, strQuantity);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
            finally
            {
                // Runs after both success and failure, so the input state is always reset.
                ZeroFunc();
            }
        }
        /// <summary>
        /// Same flow as the barcode handler, but the PLU goes to HandlePLU.
        /// </summary>
        private void Func_Article_Buy_PLU(string strPLU, string strPrice, string strQuantity)
        {
            try
            {
                if (string.IsNullOrEmpty(strPLU) && CurrentBasketCtrl != null)
                    strPLU = CurrentBasketCtrl.InputBox.Text;

                HandlePLU(strPLU, strPrice, strQuantity);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
            finally
            {
                ZeroFunc();
            }
        }

        private void Func_Article_Buy_Lookup(string startupInput)
        {
            try
            {
                // The article picker opens already searching for startupInput. Cancelling, or any
                // result that is not an Articles, ends the handler without ringing anything up.
                if (!(EntityPopup<Articles>.Popup(null, new ArticlesUC { searchStartupInput = startupInput }, null, false, false, true, false, true, false, false, null, true, null, true, false) is Articles article)) return;

                // The quantity, price and barcode are passed as null, and the ring-up is recorded
                // as a PLU ring-up.
                Func_PurchaseRefundArticle(article, null, null, null, ringupBy: RItems.RItemRingupBy.PLU);  //vital qty is null
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
            finally
            {
                ZeroFunc();
            }
        }

        private void Func_Article_Qty_Edit_Click()
        {
            try
            {
                // Toggles the mode, and OnReloadStateFlags refreshes the controls that depend on
                // the state flags.
                IsStockQtyMode = !IsStockQtyMode;
                OnReloadStateFlags(this, null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
            finally
            {
                ZeroTextAndData();
            }
        }
        private void Func_MenuItem_OutOfStock_Edit_Click()
        {
            try
            {
                // Same toggle pattern as the stock-quantity mode.
                IsOutOfStockMode = !IsOutOfStockMode;
                OnReloadStateFlags(this, null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
            finally
            {
                ZeroTextAndData();
            }
        }

        private void Func_Article_Decrease(object valObject)
        {
            try
            {
                var receipt = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(receipt)) return;

                //let this remain here because other invokes may also call Void or Decrease
                var valPlusMinus = -Math.Abs(ObjHelper.Object2Int(valObject) ?? 1);
                // The value is always made negative. A null or unparsable input gives -1, and both
                // 3 and -3 give -3. Zero returns without any change.
                if (valPlusMinus == 0) return;

                var ritems = GetCurrentRItems();
                if (ritems.IsNOE())
                {
                    SetStatus("No items selected", true);
                    return;
                }

                Users admin = null;
                // Changing the quantity of an item that has already been printed needs the
                // secpro_changeitemqtyafterprint level. The approving user is then recorded as the
                // executing user.
                if (ritems.Any(r => r.printed != null))
                {
                    var levelCorrect = MainHelper.CheckLevel("secpro_changeitemqtyafterprint", null, out admin);
                    if (!levelCorrect) return;
                }

                // A decrease runs no out-of-stock prompt and passes purchaseOutOfStock as true.
                var resExe = DbOrder.Multiplicate(dbScope: null, receipt: receipt, ritems: ritems, valuePlusMinus: valPlusMinus,
                                                  purchaseOutOfStock: true, fnnr: FnNumbers.Item_Decrease, exeUser: admin);
                if (resExe != null && resExe.IsError) SetStatus(resExe.Text, resExe.IsError);

                OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });  //delegate to children & reseat CurrentCtrlBasket
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
            finally
            {
                // stopPickSpinEditors is also set for every handler that changes items.
                ZeroFunc(stopPickSpinEditors: true);
            }
        }
        private void Func_Article_Increase(object valObject)
        {
            try
            {
                var receipt = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(receipt)) return;

                // The value is always made positive. For example, -4 or 4 gives 4, and a null
                // input gives 1.
                var valPlusMinus = Math.Abs(ObjHelper.Object2Int(valObject) ?? 1);
                if (valPlusMinus == 0) return;

                // A confirmation is needed when MaxMultiplication is set and reached. For example,
                // with a maximum of 10, an increase by 10 prompts but an increase by 9 does not.
                if (AppSetts.MaxMultiplication > 0 && (valPlusMinus) >= AppSetts.MaxMultiplication)
                {
                    if (!ShowPopup($"Are you sure you want increase by {valPlusMinus:0.###}").GetValueOrDefault()) return;
                }

                var ritems = GetCurrentRItems();
                if (ritems.IsNOE())
                {
                    SetStatus("No items selected", true);
                    return;
                }

                Users admin = null;
                if (ritems.Any(r => r.printed != null))
                {
                    var levelCorrect = MainHelper.CheckLevel("secpro_changeitemqtyafterprint", null, out admin);
                    if (!levelCorrect) return;
                }

                // The stock check runs after the printed-item level check, so a declined stock
                // prompt cancels the increase even when an admin has already approved it.
                var promptOut = PromptOutOfStock_MultipleRItems(receipt, ritems, valPlusMinus, out var approveOut, out var exeUser);
                if (!promptOut) return;

                // The power-security override is set only when an admin approved the change to
                // printed items. The admin, if any, is preferred as the executing user over the
                // user returned by the stock prompt.
                var resultExe = DbOrder.Multiplicate(null, receipt, ritems, valPlusMinus, approveOut, FnNumbers.Item_Increase, /*overridePowerSec*/admin != null, admin ?? exeUser);
                if (resultExe != null && resultExe.IsError) SetStatus(resultExe.Text, resultExe.IsError);

                OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });  //delegate to children & reseat CurrentCtrlBasket
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
            finally
            {
                ZeroFunc(stopPickSpinEditors: true);
            }
        }

        private void Func_Multiply(object valObject)
        {
            int currentMulitplier = 1;
            try
            {
                //first check given input then get current input text
                var dec = ObjHelper.Object2Decimal(valObject) ?? ObjHelper.Object2Decimal(GetCurrentInputText());

                // The given value is used first, then the current input text, then 1. For example,
                // "2.5" gives 2.5, and "0" or text that is not a number gives 1.
                if (dec == null || dec <= 0) dec = currentMulitplier;

                if (AppSetts.MaxMultiplication > 0 && dec >= AppSetts.MaxMultiplication)
                {
                    if (!ShowPopup($"Are you sure you want multiply by {dec.Value:0.###}").GetValueOrDefault()) return;
                }

                // Only the multiplier state is stored here, and no receipt item is changed.
                Multiplication = dec.Value;
                OnReloadStateFlags(this, null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
            finally
            {
                ZeroTextAndData();
            }
        }

        /// <summary>
        /// Not pluReorder/listReorder
        /// </summary>
        private void Func_Article_ReOrder()
        {
            try
            {
                var receipt = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(receipt)) return;

                var ritems = GetCurrentRItems();
                if (ritems.IsNOE())
                {
                    SetStatus("No items selected", true);
                    return;
                }

                // Reorders the selected items at their existing prices, with no level check and no
                // executing user.
                var resExe = DbOrder.ReOrderItems(dbScope: null, receipt: receipt, oldReceipt: null, oldRitems: ritems, refreshPrices: false, 
                                                  fnnr: FnNumbers.Item_ReOrder, exeUser: null);
                if (resExe != null && resExe.IsError) SetStatus(resExe.Text, resExe.IsError);

                OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });  //delegate to children & reseat CurrentCtrlBasket
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
            finally
            {
                ZeroFunc(stopPickSpinEditors: true);
            }
        }

        /// <summary>
        /// Not listReorder
        /// </summary>
        private void Func_Receipt_ReOrder(Receipts receiptToReOrder = null, bool promptForCustomer = false, string modeStr = null, string priceLevelIdStr = null)
        {
            try
            {
                var receipt = DbVars.receipt;
                if (!DbVars.IsNotNullAndNotFinalized(receipt)) return;

                // Every receipt reorder requires the secpro_reorderreceipt level, and the
                // approving user becomes the executing user.
                var userLevelCorrect = MainHelper.CheckLevel("secpro_reorderreceipt", null, out var admin);
                if (!userLevelCorrect) return;

                // The "last" mode is matched without regard to case. Any other mode, or null,
                // means an explicit or picked receipt is used.
                var isReorderLast = modeStr?.ToLower() == "last";
                Customers customerSearch = null;
                if (promptForCustomer)
                {
                    customerSearch = receiptToReOrder?.customer ?? receipt?.customer;
                    // The customer picker is skipped only in "last" mode when a customer is
                    // already known from the given receipt or the current one. Cancelling the
                    // picker ends the handler.
                    if (customerSearch == null || !isReorderLast)
                    {
                        customerSearch = EntityPopup<Customers>.Popup(null, new CustomersUC(), customerSearch, false, true, true, false, true, false, false, null, true, null, true, false) as Customers;
                        if (customerSearch == null) return;
                    }
                }

                // A missing or unparsable price-level id gives null, and no price-level filter is
                // applied.
                var priceLevelSearch = Guid.TryParse(priceLevelIdStr, out var g) ? BaseEntity<PriceLevels>.Get(null, g) : null;

                RR resExe;
                if (isReorderLast)
                {
                    // A default id means no finished purchase matched the price level and
                    // customer, so the handler stops with a status message.
                    var lastItemsReceiptId = Receipts.GetLastFinishedPurchaseReceiptId(dbScope: null, receiptPriceLevel: priceLevelSearch, receiptCustomer: customerSearch);
                    receiptToReOrder = lastItemsReceiptId != default ? Receipts.Get(null, lastItemsReceiptId, "ritems") : null;
                    if (receiptToReOrder == null)
                    {
                        SetActiveStatus("Unable to get the last finished purchase", true);
                        return;
                    }
                }

                if (receiptToReOrder == null)
                {
                    // With no receipt given, the user picks one from the finished receipts,
                    // filtered by customer and price level. Cancelling stops the handler.
                    receiptToReOrder = (EntityPopup<Receipts>.Popup("Select an order to re-order its items", new ReceiptsUC { searchCustomer = customerSearch, searchPriceLevel = priceLevelSearch, initFinishedOnly = true, initReceiptCopyBtnVisible = false, initPrintInvoiceBtnVisible = false, initKitchenReSendBtnVisible = false }, null, false, false, true, false, true, false, false, null, true, null, true, false) as Receipts);
                    if (receiptToReOrder == null) return;
                    // The picked receipt is loaded again with its ritems, because the items are
                    // what get reordered below.
                    receiptToReOrder = Receipts.Get(null, receiptToReOrder.id, "ritems");
                    if (receiptToReOrder == null) return;
                }

                //and re-order
                resExe = DbOrder.ReOrderItems(dbScope: null, receipt: receipt, oldReceipt: receiptToReOrder, oldRitems: receiptToReOrder.ritems.ToList(),
                                              refreshPrices: true, fnnr: FnNumbers.Receipt_ReOrder, exeUser: admin);

                //feedback
                if (resExe != null && resExe.IsError)
                    SetStatus(resExe.Text, resExe.IsError);

                //parent delegation to children & reseat CurrentBasketCtrl 
                OnReloadBasket(this, new ReloadBasket_Args { receipt = DbVars.receipt });
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(OrderUC));
            }
            finally
            {
                ZeroFunc(stopPickSpinEditors: true);
            }
        }

        #endregion
    }
}
