/*
 * Edits open orders (receipts) and their line items, and each edit runs inside one database
 * transaction. Most public methods share one shape. They wrap the caller's DbScope, reject a null
 * or finalized receipt and other bad input with an RR message before touching the database, then
 * run a body through RunBodyTransaction. The body may write SecLogs audit rows, changes the
 * Receipts and RItems objects in memory, recalculates totals (item first, then receipt), and
 * persists them with Save for new rows and Update for existing ones. RItemPurchaseOrRefund_RAW is
 * the shared builder for new line items; article ring-up, customer fees and surcharges all reach
 * it. Refund receipts carry negative measures, and purchase discounts are stored as negative
 * amounts.
 */
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using static StandardDataDb.Entities.AppSetts;
using static StandardDataDb.Entities.RItems;

namespace StandardDataDb.Provider
{

    /// <summary>
    /// Stateless static holder of order operations. Every piece of state it reads or writes lives
    /// on the passed receipt and item objects or on the DbVars globals: session, clock-in, user,
    /// the list of receipts and the current receipt.
    /// </summary>
    public static class DbOrder
    {

        #region Purchase

        /// <summary>
        /// Switches an empty, open receipt between Purchase and Refund type. Items and payments
        /// whose status is deleted are ignored; any other line blocks the switch. On success the
        /// body returns null.
        /// </summary>
        public static RR ReceiptPurchaseOrRefund(DbScope dbScope, Receipts receipt, bool setRefund,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            // Each method works on a new DbScope built from the caller's scope, and
            // RunBodyTransaction is called on that new scope.
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            // Any item or payment that is not deleted makes the receipt count as non-empty, so the
            // type can only change before anything live is rung up or paid.
            if (receipt.ritems.Any(i => !i.IsDeletedStatus) || receipt.rpayments.Any(p => !p.IsDeletedStatus))
                return new RR("Order is not empty");

            // Asking for the type the receipt already has is reported as an error, not treated as
            // a no-op success.
            if (setRefund && receipt.IsRefundType)
                return new RR("Order is already refund");

            if (!setRefund && receipt.IsPurchaseType)
                return new RR("Order is already purchase");

            // The tail passed to RunBodyTransaction is the same in every transactional method
            // here. A thrown exception is mapped to an RR built from it, and a callback is passed
            // that calls DbVars.TryReloadAfterCrash.
            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // The audit row is written before the type changes, so its t-values hold the
                // quantity and gross total from before recalculation.
                if (handleAuditTrail)
                    SecLogs.WriteLog(dbs, setRefund ? FnNumbers.Receipt_Refund : FnNumbers.Receipt_Purchase, null, DbVars.session, DbVars.CurrentClockin,
                        receipt: receipt,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);

                if (setRefund)
                    receipt.typeEnum = Receipts.ReceiptType.Refund;
                else
                    receipt.typeEnum = Receipts.ReceiptType.Purchase;

                // Totals are recalculated before Update so that the stored totals match the new
                // type.
                receipt.CalculateTotals();

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            ,() => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Rings up one article with its chosen modifiers. Measures are negated for refund
        /// receipts. Unless purchaseOutOfStock is set, a purchase is checked against stock for the
        /// article and then for its modifier articles. Modifier child items are built, the parent
        /// is created through RItemPurchaseOrRefund_RAW, and the receipt is recalculated. On
        /// success the RR carries the created item; with a split quantity this is the last copy.
        /// </summary>
        public static RR ArticlePurchaseOrRefund(DbScope dbScope, Receipts receipt, PriceLevels ritemPriceLevel,
            Sessions ringupSession, string articleReceiptName, Articles article, ModifTemplates buyModifTemp, IList<(ModifItemActs, decimal?)> buyModifItemActs,
            decimal buyOneBrutto, decimal buyMeasure, decimal buyOneTaxrate, RItemExType? exRitemType, ReceiptGroupByMode groupByMode, MenuItems menuItem,
            bool overrideGrouping, Guid? overrideGroupbyId, string overrideGroupbyName, int overrideGroupbyDw,
            bool forceScale, bool splitEachQty, bool purchaseOutOfStock,
            decimal? ringupBarcodePrice = null, RItemRingupBy? ringupBy = null, string ringupData = null,
            bool handleAuditTrail = false, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (article == null)
                return new RR("No item");

            // Only an exact zero is rejected here. A negative value gets its sign flipped again
            // when the receipt is a refund.
            if (buyMeasure == decimal.Zero)
                return new RR("Quantity is zero!");

            if (!receipt.IsPurchaseOrRefundType)
                return new RR("Order is not Purchase or Refund!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                RR rr = null;

                // Refund lines are stored with negative measures. For example, buyMeasure 2 on a
                // refund receipt becomes -2, and that value is passed both to the child builder
                // and to the RAW builder, so modifiers follow the same sign.
                if (receipt.IsRefundType)
                    buyMeasure = -buyMeasure;

                // The direct stock check covers only purchases of item-type articles. Refunds,
                // non-item articles and an explicit out-of-stock override skip it.
                if (!purchaseOutOfStock && receipt.IsPurchaseType && article.IsItemType)
                {
                    // The stock sum is refreshed inside this transaction, so the comparison below
                    // uses the value as of now.
                    article.RefreshQtySum(dbs);
                    var qtySum = article.QtySum;
                    // A null QtySum means no stock figure is known, and the check passes. Example:
                    // stock 1.5 and buyMeasure 2 give a message showing Stock Qty 1.5 and Ring up
                    // Qty 2, and no item is created.
                    if (article.isstock && qtySum != null && buyMeasure > qtySum)
                        rr = new RR(string.Format("'{0}' will be Out Of Stock (Stock Qty {1:0.###})\nRing up Qty {2:0.###}",
                            article.name, qtySum, buyMeasure));
                }

                // Modifier stock is checked only when the article itself passed, so at most one
                // warning comes back.
                if (rr == null && !purchaseOutOfStock && receipt.IsPurchaseType)
                    rr = CheckOutOfStock_BuyModifItemActs(dbs, buyModifItemActs, buyMeasure: buyMeasure);

                if (rr == null)
                {
                    // Children are prepared before the parent exists. RItemPurchaseOrRefund_RAW
                    // links them to the parent, gives them display weights and adds them to the
                    // receipt.
                    IList<RItems> childritems = RItems.PrepareChildRItemsFromIA(receipt, ritemPriceLevel, ringupSession, buyModifTemp, buyModifItemActs, false, buyMeasure);

                    // The list of split copies in outRitems is not used here. The caller only gets
                    // the item that RAW returns.
                    var ritem = RItemPurchaseOrRefund_RAW(dbs, receipt, ritemPriceLevel, ringupSession, articleReceiptName, null, article, buyModifTemp.GetIdNullable(), childritems,
                        buyOneBrutto, buyMeasure, buyOneTaxrate, decimal.Zero, exRitemType, groupByMode, menuItem,
                        overrideGrouping, overrideGroupbyId, overrideGroupbyName, overrideGroupbyDw, forceScale, splitEachQty, out List<RItems> outRitems,
                        ringupBarcodePrice, ringupBy, ringupData, handleAuditTrail, exeUser);

                    // Receipt totals are recalculated after RAW, because RAW only recalculates the
                    // new item.
                    receipt.CalculateTotals();

                    receipt.Update(dbs);

                    // An RR with a null message marks success; its third argument carries the new
                    // item back to the caller.
                    rr = new RR(null, false, ritem);
                }

                return rr;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Checks whether the articles behind the chosen modifiers have enough stock. Required
        /// quantities are summed per article, the stock sums are loaded in one call, and every
        /// short article is listed on its own line. Returns null when there is nothing to check or
        /// when everything fits.
        /// </summary>
        public static RR CheckOutOfStock_BuyModifItemActs(DbScope dbScope, IList<(ModifItemActs, decimal?)> buyModifItemActs,
            decimal buyMeasure, System.Data.IsolationLevel? isolationLevel = null)
        {
            if (buyModifItemActs.IsNOE())
                return null;

            // articleQty sums the demand per article id. The articles list keeps one instance per
            // id, in first-seen order, and that order is the order of the warning lines.
            Dictionary<Guid, decimal> articleQty = new Dictionary<Guid, decimal>();

            List<Articles> articles = new List<Articles>();

            foreach (var iat in buyModifItemActs)
            {
                Articles article = iat.Item1?.ModifItemArticle;

                // Acts without an initialised article, or whose article is not an item type, have
                // no stock to check and are skipped.
                if (!article.IsInit() || !article.IsItemType)
                    continue;

                // Demand per act is the act's own quantity if set, otherwise buyMeasure,
                // multiplied by Quantity1WhenOpenQty. Example: Item2 null, buyMeasure 3 and
                // Quantity1WhenOpenQty 2 give 6.
                var qty = (iat.Item2 ?? buyMeasure) * iat.Item1.Quantity1WhenOpenQty;

                // Zero or negative demand is skipped. A refund's negative buyMeasure therefore
                // produces no stock check for acts without their own quantity.
                if (qty <= decimal.Zero)
                    continue;

                // When two acts use the same article their demand adds up. For example, 2 and 6
                // become 8 for that article id.
                if (articleQty.ContainsKey(article.id))
                    articleQty[article.id] += qty;
                else
                {
                    articleQty[article.id] = qty;
                    articles.Add(article);
                }
            }

            if (articles.IsNOE()) return null;

            // A single query covers all collected articles instead of one query per modifier.
            var stockArticles = Articles.ListQtySum(dbScope, isolationLevel, articles);

            var sb = new StringBuilder();

            // Only articles whose id appears in the list ListQtySum returns are checked.
            // GetInitOrEmpty lets a missing result count as an empty list, and then nothing is
            // reported.
            foreach (var article in articles.Where(a => stockArticles.GetInitOrEmpty().Any(s => s.id == a.id)))
            {
                // Stock is read from the QtySum of the instance collected above, not from the
                // returned list entry.
                var qtystock = article.QtySum;

                var qtysale = articleQty[article.id];

                // Null stock counts as unlimited. Example: stock 5 and demand 8 produce the line
                // '(5 --> -3)'.
                if (qtystock != null && qtysale > qtystock)
                {
                    decimal newqty = (qtystock ?? 0) - qtysale;

                    sb.AppendLine(string.Format("'{0}' will be Out Of Stock ({1:0.###} --> {2:0.###})",
                                article.name, qtystock, newqty));
                }
            }

            if (sb.Length <= 0)
                return null;

            // TrimEnd drops the trailing newline that AppendLine leaves after the last warning
            // line.
            return new RR(sb.ToString().TrimEnd());
        }

        /// <summary>
        /// Builds a new parent line item and wires everything around it. It sets the item kind and
        /// grouping, applies commission by priority, attaches children, splits the quantity into
        /// single-unit copies when asked, saves, and writes audit rows. It runs no transaction of
        /// its own and does not recalculate receipt totals; callers do both. Returns the last item
        /// in outRitems.
        /// </summary>
        public static RItems RItemPurchaseOrRefund_RAW(DbScope dbScope, Receipts receipt, PriceLevels ritemPriceLevel, Sessions ringupSession,
            string articleReceiptName, string tag, Articles article, Guid? modifTempId, IList<RItems> childritems, decimal buyOneBrutto,
            decimal buyMeasure, decimal buyOneTaxRate, decimal buyDiscountBrutto,
            RItemExType? exRitemType, ReceiptGroupByMode groupByMode, MenuItems menuItem,
            bool overrideGrouping, Guid? overrideGroupbyId, string overrideGroupbyName, int overrideGroupbyDw,
            bool forceScale, bool splitEachQty, out List<RItems> outRitems,
            decimal? ringupBarcodePrice = null, RItemRingupBy? ringupBy = null, string ringupData = null,
            bool handleAuditTrail = false, Users exeUser = null, Customers chargeCustomer = null, bool saveOrUpdateRItems = true)
        {
            // A scale item is used when the caller forces it or the article is a scale article.
            // Discount, modifier template, barcode price, ring-up source and charged customer are
            // set straight on the new item.
            var ritem = new RItems(RItems.RItemType.Item, exRitemType, receipt, ritemPriceLevel, ringupSession, article, articleReceiptName, tag, forceScale || article.isscale, buyOneBrutto, buyOneTaxRate, buyMeasure) { discount_brutto = buyDiscountBrutto, modiftempid = modifTempId, ringup_barcodeprice = ringupBarcodePrice, ringup_byEnum = ringupBy, ringup_data = ringupData, charge_customer = chargeCustomer };

            // The parent enters receipt.ritems before any child, so the children are added after
            // it.
            receipt.ritems.Add(ritem);

            // Kitchen notes are switched to non-printing. Label articles only change the item
            // type.
            if (article.IsKitchenNoteType)
            {
                ritem.typeEnum = RItemType.KitchenNote;
                ritem.isprint = false;
            }
            else if (article.IsLabelType)
                ritem.typeEnum = RItemType.Label;

            // Explicit grouping values win. Otherwise ReportGroup mode takes the article's group,
            // and any other mode takes the menu item's category. If neither source is set, the
            // group fields keep whatever the constructor gave them.
            if (overrideGrouping)
            {
                ritem.groupbyid = overrideGroupbyId;
                ritem.groupbyname = overrideGroupbyName;
                ritem.groupbydw = overrideGroupbyDw;
            }
            else
            {
                if (groupByMode == ReceiptGroupByMode.ReportGroup)
                {
                    if (article.group.IsInit())
                    {
                        ritem.groupbyid = article.GroupId;
                        ritem.groupbyname = article.GroupName;
                        ritem.groupbydw = article.GroupDisplayWeight;
                    }
                }
                else if (menuItem != null && menuItem.menucat.IsInit())
                {
                    ritem.groupbyid = menuItem.MenuCatId;
                    ritem.groupbyname = menuItem.MenuCatName;
                    ritem.groupbydw = menuItem.MenuCatDisplayWeight;
                }
            }

            // Commission is picked by priority. Sources are tried in this order: article, the
            // commission user's rate, the receipt's price level, then the item's price level. Each
            // later source replaces the rate when its priority is greater than or equal to the
            // current one, so on a tie the later source wins. Example: article priority 2, user
            // priority 1 and receipt level priority 2 end with the receipt level's rate.
            if (article.iscomm)
            {
                int commprio = 0;

                // The article gives a percentage rate if it has one and a fixed gross amount only
                // otherwise. Either way its priority becomes the bar that later sources must
                // reach.
                if (article.comm_rate != null || article.comm_brutto != null)
                {
                    if (article.comm_rate != null)
                        ritem.one_comm_rate = article.comm_rate.Value;
                    else if (article.comm_brutto != null)
                        ritem.one_comm_brutto = article.comm_brutto.Value;

                    commprio = article.comm_prio;
                }

                // The sources after the article only set one_comm_rate; none of them writes
                // one_comm_brutto.
                if (ritem.CommUserExe != null && ritem.CommUserExeRate != null && ritem.CommUserExePrio >= commprio)
                {
                    ritem.one_comm_rate = ritem.CommUserExeRate.Value;
                    commprio = ritem.CommUserExePrio;
                }

                if (receipt.PriceLevelCommRate != null && receipt.PriceLevelCommPrio >= commprio)
                {
                    ritem.one_comm_rate = receipt.PriceLevelCommRate.Value;
                    commprio = receipt.PriceLevelCommPrio;
                }

                if (ritemPriceLevel != null && ritemPriceLevel.comm_rate != null && ritemPriceLevel.comm_prio >= commprio)
                {
                    ritem.one_comm_rate = ritemPriceLevel.comm_rate.Value;
                    commprio = ritemPriceLevel.comm_prio;
                }
            }

            // The quantity before splitting is kept; it drives both the child scaling and the
            // number of copies.
            int totalqty = ritem.total_qty;

            // Splitting cuts the parent down to one unit of the same sign. For example, 3 becomes
            // 1 and -3 becomes -1.
            if (splitEachQty)
                ritem.total_qty = ritem.total_qty / Math.Abs(ritem.total_qty);

            if (childritems != null)
            {
                foreach (var c in childritems)
                {
                    if (splitEachQty)
                    {
                        // Each child is rescaled to one unit's share. Example: a child measure of
                        // 6 on a total quantity of 3 gives 2 per unit, times the new parent
                        // quantity 1, which is 2.
                        var onemeasure = c.total_measure / totalqty;

                        c.ChangeTotalMeasure(onemeasure * ritem.total_qty, false, true);
                    }

                    // Children are linked both ways (child to parent, and parent's childritems)
                    // and also added to the receipt's flat item list.
                    c.parentritem = ritem;

                    ritem.childritems.Add(c);

                    // Each child gets the receipt's next display weight in turn, after the parent
                    // was added.
                    c.displayweight = receipt.NextRItemDisplayWeight;

                    receipt.ritems.Add(c);
                }
            }

            // The parent's totals are calculated once all children are attached.
            ritem.CalculateTotals();

            // With saveOrUpdateRItems false the items are built in memory only, and the audit rows
            // below are not saved either. Every call in this class keeps the default of true.
            if (saveOrUpdateRItems)
            {
                ritem.Save(dbScope);

                foreach (var kv in ritem.childritems)
                    kv.Save(dbScope);
            }

            outRitems = new List<RItems>() { ritem };

            // A split creates one copy per extra unit. A quantity of 3 gives the first item plus 2
            // copies of 1 unit each, and all of them go into outRitems.
            if (splitEachQty)
            {
                for (int i = 1; i < Math.Abs(totalqty); i++)
                {
                    var ritem2 = ritem.ShallowCopy(true, true, true, true, receipt);

                    if (saveOrUpdateRItems)
                    {
                        ritem2.Save(dbScope);

                        foreach (var kv in ritem2.childritems)
                            kv.Save(dbScope);
                    }

                    outRitems.Add(ritem2);
                }
            }

            // One Item_Buy_ID audit row is made per output item and attached to that item's
            // seclogs set, which is created when missing. The b-values record how the item was
            // rung up and the barcode price.
            if (handleAuditTrail)
            {
                foreach (var r in outRitems)
                {
                    var seclog = new SecLogs(FnNumbers.Item_Buy_ID, DbVars.session, DbVars.CurrentClockin, r.receipt, exeUser)
                    {
                        ritem = r,
                        article = r.article,
                        avaluestr = r.articlename,
                        avalueint = r.total_qty,
                        avaluedec = r.total_brutto,
                        avaluedecformat = "C",
                        bvalueint = (int?)ringupBy,
                        bvaluestr = StandardPure.StrHelper.JoinNotNOE(" ", ringupBy?.ToString(), ringupData),
                        bvaluedec = ringupBarcodePrice,
                        bvaluedecformat = "C",
                    };

                    if (r.seclogs == null)
                        r.seclogs = new HashSet<SecLogs>();

                    r.seclogs.Add(seclog);

                    if (saveOrUpdateRItems)
                        seclog.Save(dbScope);
                }
            }

            // Without a split this is the single new item; with a split it is the last copy.
            return outRitems.Last();
        }

        #endregion Purchase

        #region Edit

        /// <summary>
        /// Replaces the modifier set on an existing line item. For a purchase it first checks stock
        /// for the acts that are not already present. It then voids the current active normal
        /// modifiers of the item's template, creates and saves new children at the item's measure,
        /// and recalculates the item and then the receipt.
        /// </summary>
        public static RR ItemEditModifiers(DbScope dbScope, Receipts receipt, RItems ritem, ModifTemplates buyModifTemp, IList<(ModifItemActs, decimal?)> buyModifItemActs,
            bool purchaseOutOfStock, bool handleAuditTrail, Users exeUser, FnNumbers fnNrAuditTrail)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (ritem == null)
                return new RR("No item");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // Only purchases with a non-empty act list and no out-of-stock override are
                // stock-checked.
                if (!purchaseOutOfStock && receipt.IsPurchaseType && buyModifItemActs.IsNotNOE())
                {
                    // Acts that already exist as active normal modifier children are left out, so
                    // stock is only checked for modifiers that are new.
                    var newchilds = buyModifItemActs.Where(t => t.Item1 != null
                    && !ritem.childritems.GetInitOrEmpty().Any(c => c.IsActiveStatus && c.IsNormalModifier && c.modifitemactid == t.Item1.id))
                        .ToList();

                    // The item's total measure is the fallback quantity for acts that carry none.
                    var rr = CheckOutOfStock_BuyModifItemActs(dbs, newchilds, ritem.total_measure);
                    if (rr != null)
                        return rr;
                }

                if (handleAuditTrail)
                    SecLogs.WriteLog(dbs, fnNrAuditTrail, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        ritem: ritem, article: ritem.article, avaluestr: ritem.articlename, avalueint: ritem.total_qty, avaluedec: ritem.total_brutto, avaluedecformat: "C",
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);

                // Modifiers of a different template, free modifiers and inactive children are left
                // as they are. Template ids match when they are equal or both null.
                if (ritem.HasChilds)
                {
                    foreach (var c in ritem.childritems.Where(c => c.IsActiveStatus && c.IsNormalModifier && (
                    (c.modiftempid == null && ritem.modiftempid == null) || c.modiftempid == ritem.modiftempid)))
                    {
                        c.SetVoidedStatus(RItemStatus.Voided, null, null, dbs.CreatedUTC, DbVars.user, exeUser);
                        c.Update(dbs);
                    }
                }

                // The new children use the item's own price level, the current session and the
                // item's total measure.
                var newrchildritems = RItems.PrepareChildRItemsFromIA(receipt, ritem.pricelvl, DbVars.session, buyModifTemp, buyModifItemActs, false, ritem.total_measure);

                if (newrchildritems != null)
                {
                    foreach (var c in newrchildritems)
                    {
                        c.parentritem = ritem;

                        ritem.childritems.Add(c);

                        c.displayweight = receipt.NextRItemDisplayWeight;

                        receipt.ritems.Add(c);

                        c.Save(dbs);
                    }
                }

                // The item is recalculated before the receipt so that the receipt sums the updated
                // item.
                ritem.CalculateTotals();

                ritem.Update(dbs);

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return new RR(null, false);
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        #endregion Edit

        #region Multiple Operations

        /// <summary>
        /// Sets a new gross price for one unit, including its modifiers. The price left after the
        /// modifiers goes to the item itself. If the new price is below what the modifiers already
        /// cost, the priced modifiers are zeroed and the item takes the whole price.
        /// </summary>
        public static RR ItemEditPrice(DbScope dbScope, Receipts receipt, RItems ritem, decimal newOneBrutto,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (ritem == null)
                return new RR("No item");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // The input is taken as a magnitude; the sign for refunds is put back below.
                newOneBrutto = Math.Abs(newOneBrutto);

                if (handleAuditTrail)
                {
                    // The audit comment shows the old price (item plus modifiers) and the new one,
                    // for example '4.50 -> 3.00'.
                    var avalue = string.Format("{0:0.00} -> {1:0.00}", ritem.OneAndChildBruttoNoDiscount, newOneBrutto);

                    SecLogs.WriteLog(dbs, FnNumbers.Item_Edit_Price, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        ritem: ritem, article: ritem.article, avaluestr: ritem.articlename, avalueint: ritem.total_qty, avaluedec: ritem.total_brutto, avaluedecformat: "C",
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser,
                        comment: avalue);
                }

                var childBrutto = ritem.OneChildBruttoNoDiscount;

                // Purchase example: modifiers cost 1.50 and the new price is 3.00, so they stay. A
                // new price of 1.00 is below 1.50, so the modifiers are zeroed. On refunds the
                // modifier amounts are negative. With modifiers at -1.50, a new price of 1.00
                // gives -1.00 > -1.50, so they are zeroed.
                if ((!receipt.IsRefundType && newOneBrutto < childBrutto) || (receipt.IsRefundType && -newOneBrutto > childBrutto))
                {
                    childBrutto = decimal.Zero;

                    // Only active modifier children with a non-zero total are repriced to zero;
                    // their tax rate is kept.
                    foreach (var c in ritem.childritems.Where(c => c.IsActiveStatus && c.IsModifierType && c.total_brutto != decimal.Zero))
                    {
                        c.SetOnePriceFields(decimal.Zero, c.one_taxrate);
                        c.CalculateTotals();
                        c.Update(dbs);
                    }
                }

                // Refund example: the new price 3.00 with modifiers at -1.50 gives -3.00 - (-1.50)
                // = -1.50 for the item itself.
                if (receipt.IsRefundType)
                    newOneBrutto = -newOneBrutto - childBrutto;
                else
                    newOneBrutto = newOneBrutto - childBrutto;

                ritem.SetOnePriceFields(newOneBrutto, ritem.one_taxrate);
                ritem.CalculateTotals();
                ritem.Update(dbs);

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return new RR(null, false);
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Adds one menu item as a free modifier child to each given line item, scaled by each
        /// item's quantity. The whole batch is rejected before any change if any item would go over
        /// its article's free-modifier limit.
        /// </summary>
        public static RR ItemSetFreeModifier(DbScope dbScope, Receipts receipt, IList<RItems> ritems, decimal buyMeasure, decimal? buyOneBrutto,
            string overrideReceiptName, MenuItems buymenuItem,
            bool handleAuditTrail, Users exeUser, FnNumbers fnNrAuditTrail)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (ritems.IsNOE())
                return new RR("No items");

            // One more free modifier is added per item. With a limit of 2 and 2 already present, 3
            // > 2 puts the item on the rejection list; items without a limit always pass.
            var ritemsNotOk = ritems.Where(i => i.ArticleFreeModifMaxQty != null && i.ChildRItemsFreeModifsCount + 1 > i.ArticleFreeModifMaxQty).ToList();

            if (ritemsNotOk.IsNotNOE())
                return new RR("Free Modifiers Max Qty reached:\n\n" + string.Join("\n", ritemsNotOk.Select(i => string.Format("{0} can have Max {1}", i.articlename, i.ArticleFreeModifMaxQty))));

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                foreach (var ritem in ritems)
                {
                    // The child's measure scales with the parent's quantity. For example, parent
                    // quantity 3 and buyMeasure 1 give a child measure of 3.
                    var newbuyMeasure = ritem.total_qty * buyMeasure;

                    // No price level is passed. The optional buyOneBrutto and overrideReceiptName
                    // go to the child builder as they are.
                    var childritems = RItems.PrepareChildRItemsFromMI(receipt, null, DbVars.session, new List<MenuItems>() { buymenuItem }, newbuyMeasure, buyOneBrutto, overrideReceiptName);

                    if (childritems != null)
                    {
                        foreach (var c in childritems)
                        {
                            c.parentritem = ritem;

                            ritem.childritems.Add(c);

                            c.displayweight = receipt.NextRItemDisplayWeight;

                            receipt.ritems.Add(c);

                            c.Save(dbs);

                            // Each new child gets its own audit row, with the parent in the
                            // b-values and the receipt totals as they stood before this method
                            // recalculates them.
                            if (handleAuditTrail)
                                SecLogs.WriteLog(dbs, fnNrAuditTrail, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                                    ritem: c, article: c.article, avaluestr: c.articlename, avalueint: c.total_qty, avaluedec: c.total_brutto, avaluedecformat: "C",
                                    bvaluestr: ritem.articlename, bvalueint: ritem.total_qty, bvaluedec: ritem.total_brutto, bvaluedecformat: "C",
                                    tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                                    exeUser: exeUser);
                        }
                    }

                    // Each parent is recalculated right after its children are added; the receipt
                    // follows once, after the loop.
                    ritem.CalculateTotals();
                    ritem.Update(dbs);
                }

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return new RR(null, false);
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Voids chosen free-modifier children of one item. Entries in the list that are inactive
        /// or not free modifiers are skipped without error. On success the RR carries the parent
        /// item.
        /// </summary>
        public static RR ItemVoidFreeModifiers(DbScope dbScope, Receipts receipt, RItems ritem, IList<RItems> childRItemsToRemove,
            DeleteCodes deleteCode, string deleteCodeComment, bool handleAuditTrail, Users exeUser, FnNumbers fnNrAuditTrail)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (ritem == null || childRItemsToRemove.IsNOE())
                return new RR("No items to remove!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // Each child is logged before it is voided, so the log holds its live quantity and
                // total.
                foreach (var rc in childRItemsToRemove.Where(i => i.IsActiveStatus && i.IsFreeModifier))
                {
                    if (handleAuditTrail)
                        SecLogs.WriteLog(dbs, fnNrAuditTrail, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                            ritem: rc, article: rc.article, avaluestr: rc.articlename, avalueint: rc.total_qty, avaluedec: rc.total_brutto, avaluedecformat: "C",
                            bvaluestr: ritem.articlename, bvalueint: ritem.total_qty, bvaluedec: ritem.total_brutto, bvaluedecformat: "C",
                            tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                            exeUser: exeUser);

                    rc.SetVoidedStatus(RItemStatus.Voided, deleteCode, deleteCodeComment, dbs.CreatedUTC, DbVars.user, exeUser);
                    rc.Update(dbs);
                }

                // The parent and the receipt are recalculated so that the voided amounts drop out
                // of both totals.
                ritem.CalculateTotals();
                ritem.Update(dbs);

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return new RR(null, false, ritem);
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Writes a tag text into the descr of chosen modifier children. Only active modifier
        /// children are changed. Prices do not change, so no totals are recalculated; the parent is
        /// still updated.
        /// </summary>
        public static RR ItemTagModifiers(DbScope dbScope, Receipts receipt, RItems ritem, IList<RItems> childRItemsToTag, string tag,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (ritem == null || childRItemsToTag.IsNOE())
                return new RR("No items to Tag!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                foreach (var rc in childRItemsToTag.Where(i => i.IsActiveStatus && i.IsModifierType))
                {
                    if (handleAuditTrail)
                        SecLogs.WriteLog(dbs, FnNumbers.Modif_Tag, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                            ritem: rc, article: rc.article, avaluestr: rc.articlename, avalueint: rc.total_qty, avaluedec: rc.total_brutto, avaluedecformat: "C",
                            bvaluestr: ritem.articlename, bvalueint: ritem.total_qty, bvaluedec: ritem.total_brutto, bvaluedecformat: "C",
                            tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                            exeUser: exeUser);

                    rc.descr = tag;
                    rc.Update(dbs);
                }

                ritem.Update(dbs);

                return new RR(null, false, ritem);
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }




        /// <summary>
        /// Raises or lowers the quantity of each active parent item by valuePlusMinus. Modifier
        /// children are scaled to match, and a quantity is never allowed to reach zero or change
        /// sign. Increases on purchase receipts are checked against stock unless overridden. Any
        /// item already sent to the kitchen blocks the whole operation.
        /// </summary>
        public static RR Multiplicate(DbScope dbScope, Receipts receipt, IList<RItems> ritems, int valuePlusMinus,
    bool purchaseOutOfStock,
    FnNumbers fnnr, bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (ritems.IsNOE())
                return new RR("No items");

            // Children and inactive or non-item lines in the selection are ignored for the change
            // itself. The signed format shows, for example, '+1' or '-1' in the message.
            var parentRItems = ritems.Where(i => i.IsActiveStatusItemTypeParent).ToList();

            if (parentRItems.IsNOE())
                return new RR(string.Format("No valid items to update {0:+#;-#;0}", valuePlusMinus));

            // The check covers every selected entry, but the message names only parent items that
            // were already sent.
            if (ritems.Any(r => r.kitchenprinted != null))
                return new RR("Unable to complete operation:\n\n" + string.Join("\n", ritems
                        .Where(i => !i.IsChild && i.kitchenprinted != null)
                        .Select(i => i.articlename + " is already sent")));

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                RR rr = null;

                // Only increases on purchase receipts without the override are checked against
                // stock.
                if (valuePlusMinus > 0 && !purchaseOutOfStock && receipt.IsPurchaseType)
                {
                    // Active stock children of the affected parents count as well, because their
                    // measure grows with the parent's.
                    var childritems = parentRItems.SelectMany(p => p.childritems.GetInitOrEmpty()).Where(c => c.IsActiveStatus && c.isstock && c.article.IsInit() && c.article.IsItemType).ToList();

                    // Parent and child articles are merged and reduced to one instance per article
                    // id, so each stock figure is checked once.
                    var articles = parentRItems.Where(i => i.isstock && i.article.IsInit() && i.article.IsItemType).Select(i => i.article)
                        .Concat(childritems.Select(c => c.article))
                        .GroupBy(a => a.id).Select(g => g.First()).ToList();

                    if (articles.IsNotNOE())
                    {
                        // The stock levels for all these articles are loaded in one call; each
                        // article's QtySum is read below.
                        Articles.ListQtySum(dbs, null, articles);

                        var found = false;
                        var sb = new StringBuilder();

                        foreach (var article in articles.Where(a => a.isstock))
                        {
                            // The added demand per article is valuePlusMinus for each parent, plus
                            // each child's measure per parent unit times valuePlusMinus. Example:
                            // +1 on two parents of the same article gives 2. A child measuring 4
                            // on a parent of quantity 2 adds 4 / 2 * 1 = 2.
                            var qtysale = (decimal)(parentRItems.Where(i => i.ArticleId == article.id).Sum(i => valuePlusMinus)
                            + childritems.Where(c => c.ArticleId == article.id && c.parentritem.IsInit() && c.parentritem.total_qty != 0).Sum(c => c.total_measure / c.parentritem.total_qty * valuePlusMinus));

                            var qtystock = article.QtySum;

                            // Only the added demand is compared with the current stock. Null stock
                            // means no limit.
                            if (qtystock != null && qtysale > qtystock)
                            {
                                found = true;

                                var newqty = (qtystock ?? 0) - qtysale;

                                sb.AppendLine(string.Format("'{0}' will be Out Of Stock ({1:0.###} --> {2:0.###})",
                                            article.name, qtystock, newqty));
                            }

                        }

                        if (found)
                            rr = new RR(string.Format("Unable to complete {0:+#;-#;0} operation:\n\n", valuePlusMinus) + sb.ToString());
                    }
                }

                if (rr == null)
                {
                    foreach (var ritem in parentRItems)
                    {
                        // Clamping keeps the sign. A purchase item at 1 given -1 reaches 0 and is
                        // set back to 1. A refund item at -1 given +1 reaches 0 and is set to -1.
                        var newvalue = ritem.total_qty + valuePlusMinus;

                        if (receipt.IsPurchaseType && newvalue <= 0)
                            newvalue = 1;
                        else if (receipt.IsRefundType && newvalue >= 0)
                            newvalue = -1;

                        if (handleAuditTrail)
                            SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                                ritem: ritem, article: ritem.article, avaluestr: ritem.articlename, avalueint: ritem.total_qty, avaluedec: ritem.total_brutto, avaluedecformat: "C",
                                tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                                exeUser: exeUser);

                        // The old total measure and the new one (per-unit measure times the new
                        // quantity) are passed on so that the children can be scaled between them.
                        var tempold = ritem.total_measure;
                        var tempnew = ritem.one_measure * newvalue;

                        ChangeChildsTotalMeasure(dbs, tempold, tempnew, ritem, true);

                        // The item is recalculated with the new quantity after its children are
                        // adjusted, then saved.
                        ritem.CalculateTotals(newvalue);
                        ritem.Update(dbs);
                    }

                    receipt.CalculateTotals();

                    receipt.Update(dbs);
                }

                return rr;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }


        /// <summary>
        /// Copies line items from other receipts into this one as new items, with their active
        /// children. With refreshPrices set, items and children are repriced from current article
        /// prices, and lines whose article is not returned by that lookup are dropped. Each new
        /// item keeps the id of the item it came from in reorderritemid.
        /// </summary>
        public static RR ReOrderItems(DbScope dbScope, Receipts receipt, Receipts oldReceipt, IList<RItems> oldRitems, bool refreshPrices,
            FnNumbers fnnr, bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");


            if (oldRitems.IsNOE())
                return new RR("No items");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // Only active parent items without an extended type are copied, so customer fees,
                // surcharges and other special items stay behind.
                List<RItems> oldparentRItems = oldRitems.Where(i => i.IsActiveStatus && i.IsParent && i.extypeEnum == null).ToList();

                // The article lookup is only built when repricing. It covers the articles of the
                // parents and of their active children, loaded with their prices.
                Dictionary<Guid, Articles> articlesDict = refreshPrices ? Articles.ListIsIn(dbs,
                    oldparentRItems
                    .Union(oldparentRItems.Where(i => i.childritems.IsInitNotEmpty()).SelectMany(i => i.childritems).Where(c => c.IsActiveStatus))
                    .Where(i => i.ArticleId != null).Select(i => i.ArticleId.Value).ToList(), false, new[] { "prices" }).ToDictionary(a => a.id, a => a) : null;

                SecLogs seclog = null;

                if (handleAuditTrail)
                {
                    // The source number for the audit comment comes from oldReceipt or, failing
                    // that, from the first copied item's receipt.
                    string nr = oldReceipt?.Number ?? oldparentRItems.FirstOrDefault()?.ReceiptNumber;

                    // This summary row becomes the parent of the per-item Item_ReOrder rows below.
                    seclog = SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin,
                    receipt: receipt, avaluedecformat: "C",
                    tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                    exeUser: exeUser,
                    comment: $"From #{nr} --> To #{receipt.Number}");
                }

                // Items are copied in their display order, so the new receipt lists them the same
                // way.
                foreach (var oldritem in oldparentRItems.OrderBy(i => i.displayweight))
                {
                    var article = oldritem.ArticleId != null ? articlesDict?.TryGetValueOrDefault(oldritem.ArticleId.Value) : null;

                    // When repricing, an item with an article that the lookup did not return is
                    // skipped. Items that have no article are still copied.
                    if (refreshPrices && oldritem.article != null && article == null)
                        continue;

                    if (handleAuditTrail)
                        SecLogs.WriteLog(dbs, FnNumbers.Item_ReOrder, seclog, DbVars.session, DbVars.CurrentClockin,
                            receipt: receipt,
                            ritem: oldritem, article: oldritem.article, avaluestr: oldritem.articlename, avalueint: oldritem.total_qty, avaluedec: oldritem.total_brutto, avaluedecformat: "C",
                            tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                            exeUser: exeUser,
                            comment: $"From #{oldritem.ReceiptNumber} --> To #{receipt.Number}");

                    // The copy keeps the source item's quantity and targets this receipt;
                    // reorderritemid links it back to its source.
                    var ritem = new RItems(oldritem, oldritem.total_qty, receipt, false, false, false, false, false, false) { reorderritemid = oldritem.id };

                    receipt.ritems.Add(ritem);

                    var oldchildritems = oldritem.childritems.Where(c => c.IsActiveStatus).ToList();

                    // Children whose article the lookup did not return are dropped before copying;
                    // children without an article stay.
                    if (refreshPrices)
                        oldchildritems.RemoveAll(c => c.ArticleId != null && articlesDict?.ContainsKey(c.ArticleId.Value) != true);

                    RItems.CopyActiveChilds(dbs, oldchildritems, ritem, receipt, true, false);

                    if (refreshPrices)
                    {
                        foreach (var cr in ritem.childritems)
                        {
                            var childArticle = cr.ArticleId != null ? articlesDict?.TryGetValueOrDefault(cr.ArticleId.Value) : null;

                            // Each child is priced at its own price level. A missing gross or tax
                            // rate on the price falls back to the child's current value.
                            var price = childArticle?.GetPrice(cr.PriceLevelExe);

                            if (price != null)
                                cr.SetOnePriceFields((price.brutto ?? cr.one_brutto), price.TaxRate ?? cr.one_taxrate);

                            cr.CalculateTotals();
                        }

                        var price2 = article?.GetPrice(ritem.PriceLevelExe);

                        if (price2 != null)
                            ritem.SetOnePriceFields((price2.brutto ?? ritem.one_brutto), price2.TaxRate ?? ritem.one_taxrate);
                    }

                    // The parent is recalculated after its children are repriced, then the parent
                    // and each child are saved as new rows.
                    ritem.CalculateTotals();

                    ritem.Save(dbs);

                    foreach (var rp in ritem.childritems)
                        rp.Save(dbs);

                }

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return null;

            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Sets or clears the receipt's customer and address. When a customer is set and the
        /// receipt's price level charges customer fees, each of the customer's fee articles is rung
        /// up as a CustomerFee item at quantity 1. When the customer is cleared, active fee items
        /// charged to the previous customer are voided with their children. Setting a customer over
        /// an existing one leaves the earlier fees in place.
        /// </summary>
        public static RR SetCustomer(DbScope dbScope, Receipts receipt, Customers customer, Addresses address,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            // A disabled customer is refused before any transaction starts. A null customer means
            // clearing.
            if (customer != null && !customer.isactive)
                return new RR("Customer " + customer.name + " is disabled!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                if (handleAuditTrail)
                    SecLogs.WriteLog(dbs, customer != null ? FnNumbers.Customer_Lookup : FnNumbers.Customer_Clear, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        avaluestr: customer?.name, avalueint: customer?.nr,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);

                // customer fees

                if (customer != null)
                {
                    // Fees need an initialised price level with iscustomerfees set and at least
                    // one charge article on the customer.
                    if (receipt.pricelvl.IsInit() && receipt.pricelvl.iscustomerfees && customer.charge_articles.IsInitNotEmpty())
                    {
                        foreach (var article in Articles.ListIsIn(dbs, customer.charge_articles.Select(a => a.id).ToList(), false, new[] { "*" }).AsNotNull())
                        {
                            // The fee is priced at the receipt's level. A missing price gives a
                            // gross of 0 and a tax rate of 0.
                            var priceBrutto = article.GetPrice(receipt.pricelvl);

                            var parallelQty = 1;

                            var pricabrutto = priceBrutto?.brutto ?? 0;
                            var measure = (decimal)parallelQty;
                            var taxrate = priceBrutto?.TaxRateDefaultZero ?? 0;

                            Articles customerFeeArticle = article;

                            // The fee item is charged to this customer and tagged 'Customer Fee'
                            // as ring-up data. Grouping and splitting follow the app settings, and
                            // the split copies are not used.
                            RItemPurchaseOrRefund_RAW(dbs, receipt, null, DbVars.session, null, null, customerFeeArticle,
                                null, null, pricabrutto, measure, taxrate, decimal.Zero,
                                RItemExType.CustomerFee, AppSetts.Receipt_GroupByMode, null,
                                false, null, null, 0,
                                false, AppSetts.SplitItemsWhenBuy, out var outRitems, null, null, "Customer Fee",
                                handleAuditTrail, exeUser, customer);
                        }
                    }
                }
                else if (receipt.customer != null)
                {
                    // The id of the outgoing customer picks the fee items to void, matched by
                    // ChargeCustomerId.
                    var receiptCustomerId = receipt.customer.GetId();

                    // void existing customer fees

                    foreach (var ritem in receipt.ritems.Where(i => i.IsActiveParentExTypeCustomerFee && i.ChargeCustomerId == receiptCustomerId))
                    {
                        foreach (var child in ritem.childritems.Where(c => c.IsActiveStatus))
                        {
                            child.SetVoidedStatus(RItemStatus.Voided, null, null, dbs.CreatedUTC, DbVars.user, exeUser);
                            child.Update(dbs);
                        }

                        ritem.SetVoidedStatus(RItemStatus.Voided, null, null, dbs.CreatedUTC, DbVars.user, exeUser);
                        ritem.Update(dbs);
                    }
                }

                // The new customer is set only after the fees are handled, so the void branch
                // above could still read the old customer.
                receipt.SetCustomerAndAddress(customer, address);

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Sets the free-text delivery address. A null value logs a clear, and any other value, an
        /// empty string included, logs a set. Totals are not recalculated.
        /// </summary>
        public static RR SetDeliveryAddress(DbScope dbScope, Receipts receipt, string deliveryAddress,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                if (handleAuditTrail)
                    SecLogs.WriteLog(dbs, deliveryAddress != null ? FnNumbers.Delivery_Address_Set : FnNumbers.Delivery_Address_Clear, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        avaluestr: deliveryAddress,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);

                receipt.deliveryaddress = deliveryAddress;

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Sets the delivery instructions. Null logs a clear, anything else logs a set, and totals
        /// are left as they are.
        /// </summary>
        public static RR SetDeliveryInstructions(DbScope dbScope, Receipts receipt, string deliveryInstructions,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                if (handleAuditTrail)
                    SecLogs.WriteLog(dbs, deliveryInstructions != null ? FnNumbers.Delivery_Instructions_Set : FnNumbers.Delivery_Instructions_Clear, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        avaluestr: deliveryInstructions,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);

                receipt.deliveryinstr = deliveryInstructions;

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Sets the delivery mobile number. Null logs a clear, anything else logs a set, and totals
        /// are left as they are.
        /// </summary>
        public static RR SetDeliveryMobile(DbScope dbScope, Receipts receipt, string deliveryMobile,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                if (handleAuditTrail)
                    SecLogs.WriteLog(dbs, deliveryMobile != null ? FnNumbers.Delivery_Mobile_Set : FnNumbers.Delivery_Mobile_Clear, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        avaluestr: deliveryMobile,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);

                receipt.deliverymobile = deliveryMobile;

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Sets the delivery customer name. Null logs a clear, anything else logs a set, and totals
        /// are left as they are.
        /// </summary>
        public static RR SetDeliveryCustomerName(DbScope dbScope, Receipts receipt, string deliveryCustomerName,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                if (handleAuditTrail)
                    SecLogs.WriteLog(dbs, deliveryCustomerName != null ? FnNumbers.Delivery_CustomerName_Set : FnNumbers.Delivery_CustomerName_Clear, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        avaluestr: deliveryCustomerName,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);

                receipt.deliverycustomername = deliveryCustomerName;

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Records the number a payment link was sent to and when it was sent. There is no
        /// finalized check, so this also works on finalized receipts.
        /// </summary>
        public static RR SetPaymentLinkSms(DbScope dbScope, Receipts receipt, string telClean, DateTime sentUTC,
    bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                if (handleAuditTrail)
                    SecLogs.WriteLog(dbs, FnNumbers.SmsFactory_SendPaymentLink, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        avaluestr: telClean, avaluedate: sentUTC,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);

                receipt.paylinktel = telClean;
                receipt.paylinktelsent = sentUTC;

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }


        /// <summary>
        /// Changes the receipt's price level and can also set the customer and address. Existing
        /// items are not repriced here; only the receipt totals are recalculated.
        /// </summary>
        public static RR SetReceiptPriceLevel(DbScope dbScope, Receipts receipt,
            PriceLevels pricelvl, bool setCustomerAndAddress, Customers customer, Addresses address,
            bool handleAuditTrail, Users exeUser, FnNumbers fnnr)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // The audit row names the new level; a null level is logged with no name.
                if (handleAuditTrail)
                    SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        avaluestr: pricelvl?.name,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);

                receipt.pricelvl = pricelvl;

                if (setCustomerAndAddress)
                    receipt.SetCustomerAndAddress(customer, address);

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Moves chosen parent items to another price level and reprices each one from its article
        /// at the item's price level. An item that was already sent to the kitchen blocks the whole
        /// operation.
        /// </summary>
        public static RR SetItemPriceLevel(DbScope dbScope, Receipts receipt, IList<RItems> ritems, PriceLevels pricelvl,
            bool handleAuditTrail, Users exeUser, FnNumbers fnnr)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (ritems.IsNOE())
                return new RR("No items");

            if (ritems.Any(r => r.kitchenprinted != null))
                return new RR("Unable to complete operation:\n\n" + string.Join("\n", ritems
                        .Where(i => !i.IsChild && i.kitchenprinted != null)
                        .Select(i => i.articlename + " is already sent")));

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // The parameter is narrowed to parent items that have an article, so children and
                // free-text lines are skipped.
                ritems = ritems.Where(i => !i.IsChild && i.HasArticle).ToList();
                // All article prices are refreshed in one call before the loop reads them.
                Articles.RefreshPricesMultiple(dbs, ritems.Select(i => i.article).ToList());

                foreach (var ritem in ritems)
                {
                    if (handleAuditTrail)
                        SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                            ritem: ritem, article: ritem.article, avaluestr: ritem.articlename, avalueint: ritem.total_qty, avaluedec: ritem.total_brutto, avaluedecformat: "C",
                            bvaluestr: pricelvl?.name,
                            tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                            exeUser: exeUser);

                    ritem.pricelvl = pricelvl;

                    var prices = ritem.article.GetPrice(ritem.PriceLevelExe);

                    // A missing price, gross or tax rate keeps the item's current value.
                    ritem.SetOnePriceFields(prices?.brutto ?? ritem.one_brutto, prices?.TaxRate ?? ritem.one_taxrate);
                    ritem.CalculateTotals();

                    ritem.Update(dbs);
                }

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Moves the receipt to a new order state and logs both sides. There is no finalized check,
        /// so states can change after finalization.
        /// </summary>
        public static RR SetOrderState(DbScope dbScope, Receipts receipt, OrderStates newOrderState,
            bool handleAuditTrail, Users exeUser, FnNumbers fnnr)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // The audit row is built in place: the a-values hold the new state, the b-values
                // the current one, and the t-value text reads 'old -> new'.
                if (handleAuditTrail)
                    new SecLogs(fnnr, DbVars.session, DbVars.CurrentClockin, receipt, exeUser)
                    {
                        avaluestr = newOrderState?.name,
                        avalueint = newOrderState?.valueint,
                        avalueid = newOrderState?.id,
                        avalueidtypeEnum = OrderStates.EntityType,

                        bvaluestr = receipt.OrderStateName,
                        bvalueint = receipt.OrderStateValueInt,
                        bvalueid = receipt.OrderStateId,
                        bvalueidtypeEnum = OrderStates.EntityType,

                        tvaluestr = receipt.OrderStateName + " -> " + newOrderState?.name
                    }.Save(dbs);

                // The state is assigned only after the log is saved, so the b-values still hold
                // the previous state.
                receipt.orderstate = newOrderState;

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Applies the same discount to each active parent item. Cost-price discounts instead take
        /// each item down to its article's cost price. Items with blockdiscount set are skipped.
        /// Summary function numbers write one receipt-level audit row in place of one row per item.
        /// </summary>
        public static RR DiscountItems(DbScope dbScope, Receipts receipt, IList<RItems> ritems,
            decimal discountBrutto, decimal discountPercentage, Discounts discount = null,
            bool setCustomerAndAddress = false, Customers customer = null, Addresses address = null,
            bool handleAuditTrail = false, Users exeUser = null, FnNumbers fnnr = FnNumbers.NotSet,
            string comment = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (ritems.IsNOE())
                return new RR("No items");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // The gross amount is rounded to 2 places and the percentage to 3, and both become
                // magnitudes; the sign is set per item later.
                discountBrutto = Math.Round(discountBrutto, 2);
                discountBrutto = Math.Abs(discountBrutto);
                discountPercentage = Math.Round(discountPercentage, 3);
                discountPercentage = Math.Abs(discountPercentage);

                if (handleAuditTrail)
                {
                    // For these two function numbers one receipt-level log is written. Clearing
                    // handleAuditTrail then keeps the loop from logging each item.
                    if (fnnr == FnNumbers.Receipt_Discount_Predefined
                  || fnnr == FnNumbers.Item_Discount_PercentageAll)
                    {
                        var avalue = string.Format("{0:0.###}%, {1:N2}", discountPercentage, discountBrutto);

                        SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                            avaluestr: avalue,
                            tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                            exeUser: exeUser,
                            comment: comment);

                        handleAuditTrail = false;
                    }
                }

                // The requested values are kept, because the validation below changes the working
                // values through ref.
                decimal requestedBrutto = discountBrutto;
                decimal requestedPercentage = discountPercentage;

                foreach (var ritem in ritems.Where(i => i.IsActiveStatusItemTypeParent))
                {
                    // The working values are reset every pass, so one item's clamp does not carry
                    // over to the next.
                    discountBrutto = requestedBrutto;
                    discountPercentage = requestedPercentage;
                    if (discount != null && discount.IsCostPriceType)
                    {
                        discountPercentage = default(decimal);
                        discountBrutto = default(decimal);

                        // total_brutto already includes the stored (negative) discount, so
                        // subtracting it gives the gross. Example: gross 10 with discount -2 is
                        // stored as 8, and 8 - (-2) = 10.
                        decimal totalbruttoAfterDiscount = ritem.total_brutto - ritem.discount_brutto;

                        // The cost discount brings the gross down to cost. For example, gross 10
                        // and cost 6 give 4. If the cost is missing or above the gross, both
                        // values stay zero, which clears the discount.
                        if (ritem.article.IsInit()
                            && ritem.article.CostPriceBrutto != null
                            && ritem.article.CostPriceBrutto.Value <= totalbruttoAfterDiscount)
                        {
                            discountBrutto = totalbruttoAfterDiscount - ritem.article.CostPriceBrutto.Value;
                        }
                    }

                    // The values are clamped and signed even for blocked items, but only unblocked
                    // items are discounted and saved.
                    if (RawRitem_ValidteDiscount(receipt.IsPurchaseType, ritem, ref discountBrutto, ref discountPercentage))
                    {
                        if (handleAuditTrail)
                        {
                            var avalue = string.Format("{0:0.###}%, {1:N2}, {2}", discountPercentage, discountBrutto, ritem.articlename);

                            SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                                ritem: ritem, article: ritem.article, avaluestr: avalue,
                                tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                                exeUser: exeUser,
                                comment: comment);
                        }

                        // The discount user is the logged-in DbVars.user; exeUser and the comment
                        // are stored alongside.
                        RawRitem_Discount(receipt.IsPurchaseType, ritem, discountBrutto, discountPercentage, discount,
                            discountUser: DbVars.user, discountExeUser: exeUser, discountComment: comment);

                        ritem.CalculateTotals();

                        ritem.Update(dbs);
                    }
                }

                if (setCustomerAndAddress)
                    receipt.SetCustomerAndAddress(customer, address);

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Clamps the percentage to 100 and the gross amount to the item's gross, then sets the
        /// sign: negative for purchases, positive otherwise. Example: gross 10 and a request of 15
        /// give -10 on a purchase. Returns false when the item blocks discounts; the values are
        /// still adjusted.
        /// </summary>
        public static bool RawRitem_ValidteDiscount(bool isPurchase, RItems ritem, ref decimal discountBrutto, ref decimal discountPercentage)
        {
            discountPercentage = Math.Min(Math.Abs(discountPercentage), 100);

            // The gross used as the ceiling is total_brutto minus the stored discount, so an
            // earlier discount does not shrink the limit.
            discountBrutto = Math.Min(Math.Abs(discountBrutto), Math.Abs(ritem.total_brutto - ritem.discount_brutto));

            if (isPurchase)
            {
                discountBrutto = -Math.Abs(discountBrutto);
                discountPercentage = -Math.Abs(discountPercentage);
            }
            else
            {
                discountBrutto = Math.Abs(discountBrutto);
                discountPercentage = Math.Abs(discountPercentage);
            }

            return !ritem.blockdiscount;
        }

        /// <summary>
        /// Replaces the item's discount. It strips the current discount out of total_brutto to get
        /// the gross, stores who gave the discount and why, chooses a fixed or percentage amount,
        /// signs it and adds it back. A fixed amount wins over a percentage.
        /// </summary>
        private static void RawRitem_Discount(bool isPurchase, RItems ritem, decimal discountBrutto, decimal discountPercentage, Discounts discount,
                                     Users discountUser, Users discountExeUser, string discountComment)
        {
            // The percentage comes in already signed, for example -15 for a purchase, so pct is
            // -0.15.
            decimal pct = discountPercentage / 100;

            ritem.total_brutto = ritem.total_brutto - ritem.discount_brutto;

            ritem.discount = discount;
            ritem.discountuser = discountUser;
            ritem.discountexeuser = discountExeUser;
            ritem.discountcomment = discountComment;

            // Zero amount and zero percentage clear the discount. The discount and the discount
            // user are reset, while the exe user and comment are kept as passed.
            if (discountBrutto == decimal.Zero && pct == 0)
            {
                ritem.discount_rate = decimal.Zero;
                ritem.discount_brutto = decimal.Zero;
                ritem.discount = null;
                ritem.discountuser = null;
            }
            else if (discountBrutto != decimal.Zero)
            {
                ritem.discount_rate = decimal.Zero;
                ritem.discount_brutto = discountBrutto;
            }
            else
            {
                ritem.discount_rate = pct;
                // Percentage example: gross 10.00 and pct -0.15 give a discount of -1.50, rounded
                // to 2 places.
                ritem.discount_brutto = Math.Round(ritem.total_brutto * pct, 2);
            }

            // The sign is forced again whatever came in: purchase discounts are negative and
            // refund discounts positive.
            if (isPurchase)
            {
                ritem.discount_brutto = -Math.Abs(ritem.discount_brutto);
                ritem.discount_rate = -Math.Abs(ritem.discount_rate);
            }
            else
            {
                ritem.discount_brutto = Math.Abs(ritem.discount_brutto);
                ritem.discount_rate = Math.Abs(ritem.discount_rate);
            }

            // The discount is added back, so total_brutto holds the net. Continuing the example,
            // 10.00 + (-1.50) = 8.50.
            ritem.total_brutto = ritem.total_brutto + ritem.discount_brutto;
        }

        /// <summary>
        /// Sets a receipt-wide discount on a purchase or refund receipt. A percentage takes
        /// priority and is applied to ri_total_brutto; a fixed amount is used otherwise. The
        /// cost-price type sums the margin above cost of every active item that has no discount
        /// yet. The resulting rate and amount are stored on the receipt and totals are
        /// recalculated.
        /// </summary>
        public static RR DiscountReceipt(DbScope dbScope, Receipts receipt,
                                            decimal discountBrutto, decimal discountPercentage, Discounts discount,
                                             bool setCustomerAndAddress, Customers customer, Addresses address,
                                             bool handleAuditTrail, Users exeUser, string comment = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (!receipt.IsPurchaseOrRefundType)
                return new RR("Operation not permitted for " + receipt.TypeDisplay + "!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                if (discount != null && discount.IsCostPriceType)
                {
                    discountPercentage = default(decimal);

                    // An item without a cost price gets decimal.MaxValue in the comparison, so it
                    // never qualifies. An item whose cost is above its total is left out as well.
                    discountBrutto = receipt.ritems.Where(i =>
                    i.IsActiveStatusItemType && i.discount_brutto == decimal.Zero
                    && i.article.IsInit() && (i.article.CostPriceBrutto ?? decimal.MaxValue) <= i.total_brutto).Sum(i =>
                            i.total_brutto - i.article.CostPriceBrutto.Value
                            );
                }

                discountBrutto = Math.Round(discountBrutto, 2);
                discountBrutto = Math.Abs(discountBrutto);
                discountPercentage = Math.Round(discountPercentage, 3);
                discountPercentage = Math.Abs(discountPercentage);
                // The percentage is capped at 100, so the rate never goes past 1.
                discountPercentage = Math.Min(discountPercentage, 100);

                decimal pct = discountPercentage / 100;

                // A non-zero percentage replaces any given amount. Example: 10% of an item total
                // of 45.00 gives 4.50, which becomes -4.50 on a purchase below.
                if (pct != decimal.Zero)
                    discountBrutto = Math.Round(receipt.ri_total_brutto * pct, 2);
                else
                    discountBrutto = Math.Round(discountBrutto, 2);

                // Receipt discounts follow the same sign rule as item discounts: negative on
                // purchases, positive on refunds.
                if (receipt.IsPurchaseType)
                {
                    discountPercentage = -Math.Abs(discountPercentage);
                    pct = -Math.Abs(pct);
                    discountBrutto = -Math.Abs(discountBrutto);
                }
                else
                {
                    discountPercentage = Math.Abs(discountPercentage);
                    pct = Math.Abs(pct);
                    discountBrutto = Math.Abs(discountBrutto);
                }

                if (handleAuditTrail)
                {
                    var avalue = string.Format("{0:0.###}%, {1:N2}", discountPercentage, discountBrutto);

                    // This receipt-level discount is always logged as Item_Discount_Percentage,
                    // whatever the kind of discount.
                    SecLogs.WriteLog(dbs, FnNumbers.Item_Discount_Percentage, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        avaluestr: avalue,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser,
                        comment: comment);
                }

                receipt.discount_rate = pct;
                receipt.discount_brutto = discountBrutto;
                receipt.discount = discount;
                receipt.discountuser = DbVars.user;
                receipt.discountexeuser = exeUser;
                receipt.discountcomment = comment;

                if (setCustomerAndAddress)
                    receipt.SetCustomerAndAddress(customer, address);

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return null;

            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Chooses the receipt fields that TipOrServiceChargeReceipt writes. Tip writes the tip
        /// rate, amount and gratuity. ServiceCharge writes the charge rate and amount, with null
        /// stored as 0. ServiceChargeOverride writes the fixed charge fields and keeps null as
        /// null.
        /// </summary>
        public enum TipOrServiceChargeSetMode
        {
            Tip,
            ServiceCharge,
            ServiceChargeOverride
        }

        /// <summary>
        /// Sets a tip or a service charge on a purchase or refund receipt. The signs are the
        /// opposite of discounts: positive on purchases, negative on refunds. A non-zero percentage
        /// is turned into an amount from ri_total_brutto; otherwise the given amount is used.
        /// </summary>
        public static RR TipOrServiceChargeReceipt(DbScope dbScope, Receipts receipt, TipOrServiceChargeSetMode setMode,
                                            decimal? gratuityBrutto, decimal? gratuityPercentage, Gratuities gratuity,
                                             bool handleAuditTrail, Users exeUser, FnNumbers fnnr)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (!receipt.IsPurchaseOrRefundType)
                return new RR("Operation not permitted for this type of transaction!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // The percentage is divided by this to get a rate; for example, 12.5 becomes
                // 0.125.
                int valueinpercent = 100;

                // The nullable helpers keep null inputs null. The percentage is rounded to 3
                // places, made a magnitude and capped at 100.
                gratuityBrutto = gratuityBrutto?.Round(2);
                gratuityBrutto = gratuityBrutto?.Abs();
                gratuityPercentage = gratuityPercentage?.Round(3);
                gratuityPercentage = gratuityPercentage?.Abs();
                gratuityPercentage = gratuityPercentage?.Min(100);

                decimal? rate = gratuityPercentage / (decimal)valueinpercent;

                if (receipt.IsPurchaseType)
                {
                    gratuityPercentage = gratuityPercentage?.Abs();
                    rate = rate?.Abs();
                    gratuityBrutto = gratuityBrutto?.Abs();
                }
                else
                {
                    // Negating a null stays null, so a missing value also stays missing on
                    // refunds.
                    gratuityPercentage = -gratuityPercentage?.Abs();
                    rate = -rate?.Abs();
                    gratuityBrutto = -gratuityBrutto?.Abs();
                }

                // A non-zero rate replaces the given amount. Example: a rate of 0.125 on an item
                // total of 80.00 gives 10.00. A null or zero rate keeps the given amount, rounded
                // to 2 places.
                gratuityBrutto = (rate == null || rate == 0) ? gratuityBrutto?.Round(2) : (receipt.ri_total_brutto * rate.Value).Round(2);

                string updatedGratuity = null;

                if (setMode == TipOrServiceChargeSetMode.Tip)
                {
                    // The tip and service charge fields take 0 for null, so passing nulls clears
                    // them.
                    receipt.tip_rate = rate ?? 0;
                    receipt.tip_brutto = gratuityBrutto ?? 0;
                    receipt.tip = gratuity;

                    updatedGratuity = "Tip";
                }
                else if (setMode == TipOrServiceChargeSetMode.ServiceCharge)
                {
                    receipt.charge_rate = rate ?? 0;
                    receipt.charge_brutto = gratuityBrutto ?? 0;

                    updatedGratuity = "Service Charge";
                }
                else if (setMode == TipOrServiceChargeSetMode.ServiceChargeOverride)
                {
                    // The override fields keep null, which leaves no fixed charge on the receipt.
                    receipt.chargefixed_rate = rate;
                    receipt.chargefixed_brutto = gratuityBrutto;

                    updatedGratuity = "Service Charge Override Set";
                }

                if (handleAuditTrail)
                {
                    var avalue = string.Format("{0:0.###}%, {1:N2}", gratuityPercentage, gratuityBrutto);

                    SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        avaluestr: avalue,
                        bvaluestr: updatedGratuity,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);
                }

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return null;

            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Adds a surcharge line item at quantity 1 through RItemPurchaseOrRefund_RAW. The value is
        /// either a fixed amount or a percentage of total_rest_brutto. The amount and the measure
        /// are passed as positive numbers whatever the receipt type. On success the RR carries the
        /// new item.
        /// </summary>
        public static RR SurchargeAdd(DbScope dbScope, Receipts receipt, FnNumbers fnnr, decimal value, Articles article,
            string articleReceiptName = null, bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (!receipt.IsPurchaseOrRefundOrBalancePaymentType)
                return new RR("Operation not permitted for this type of transaction!");

            if (article == null)
                return new RR("No Surcharge item!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // Without an explicit name the article's receipt name is used, both in the log and
                // on the item.
                if (articleReceiptName == null)
                    articleReceiptName = article.ReceiptName;

                decimal rate = 0;

                decimal brutto = value;

                if (fnnr == FnNumbers.Surcharge_Percentage)
                {
                    // Percentage example: 3.5 becomes a rate of 0.035, rounded to 5 places. A
                    // remaining total of 120.00 then gives 4.20.
                    rate = Math.Abs((value / 100));
                    rate = Math.Round(rate, 5);
                    brutto = receipt.total_rest_brutto * rate;
                }

                // Fixed and percentage amounts alike end up rounded to 2 places and made positive.
                brutto = Math.Round(brutto, 2);
                brutto = Math.Abs(brutto);

                if (handleAuditTrail)
                {
                    var avalue = MathHelper.RateAndBruttoToString(rate, brutto);

                    SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        article: article, avaluestr: articleReceiptName, bvaluestr: avalue,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);
                }

                // Only the tax rate is taken from the article's price at the receipt's level,
                // defaulting to zero; the computed surcharge amount is used as the gross.
                Prices priceBrutto = article.GetPrice(receipt.pricelvl);

                const int qty = 1;

                decimal pricabrutto = brutto;
                decimal measure = qty;
                decimal taxrate = priceBrutto?.TaxRateDefaultZero ?? decimal.Zero;

                // The item is flagged as a Surcharge with the ring-up data 'Surcharge', so
                // SurchargeClear can find it later.
                var ritem = RItemPurchaseOrRefund_RAW(dbs, receipt, null, DbVars.session, articleReceiptName, null, article,
                        null, null, pricabrutto, measure, taxrate, decimal.Zero,
                        RItemExType.Surcharge, AppSetts.Receipt_GroupByMode, null, false, null, null, 0,
                        false, AppSetts.SplitItemsWhenBuy, out var outRitems2, null, null, "Surcharge",
                        handleAuditTrail, exeUser);

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return new RR(null, false, ritem);
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );

        }

        /// <summary>
        /// Voids surcharge items with their active children. Entries that are not active surcharge
        /// parents are filtered out first, and if none remain nothing is opened and an error comes
        /// back.
        /// </summary>
        public static RR SurchargeClear(DbScope dbScope, Receipts receipt, IList<RItems> ritemsToVoid, bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (!receipt.IsPurchaseOrRefundOrBalancePaymentType)
                return new RR("Operation not permitted for this type of transaction!");

            ritemsToVoid = ritemsToVoid.Where(i => i.IsActiveParentExTypeSurcharge).ToList();

            if (ritemsToVoid.IsNOE())
                return new RR("No Surcharges to remove!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                if (handleAuditTrail)
                    SecLogs.WriteLog(dbs, FnNumbers.Surcharge_ClearAll, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);

                // Children are voided before their parent, and the receipt totals are recalculated
                // once at the end.
                foreach (var ritem in ritemsToVoid.Where(i => i.IsActiveParentExTypeSurcharge))
                {
                    foreach (var child in ritem.childritems.Where(c => c.IsActiveStatus))
                    {
                        child.SetVoidedStatus(RItemStatus.Voided, null, null, dbs.CreatedUTC, DbVars.user, exeUser);
                        child.Update(dbs);
                    }

                    ritem.SetVoidedStatus(RItemStatus.Voided, null, null, dbs.CreatedUTC, DbVars.user, exeUser);
                    ritem.Update(dbs);
                }

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );

        }

        /// <summary>
        /// Stamps a print time on the printable active items, the active payments and the receipt.
        /// The first print of each also fills printed_first. If the receipt was printed before, an
        /// Order_RePrint summary row is written with one child row per item and per payment. There
        /// is no finalized check, so printing after finalization is allowed.
        /// </summary>
        public static RR SetPrinted(DbScope dbScope, Receipts receipt, DateTime printedUTC, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                SecLogs seclog = null;

                // Whether this counts as a reprint is decided from the receipt's printed stamp
                // before it is overwritten below.
                if (receipt.printed != null)
                    seclog = SecLogs.WriteLog(dbs, FnNumbers.Order_RePrint, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C", tvaluedate: printedUTC,
                        exeUser: exeUser);

                foreach (var ritem in receipt.ritems.Where(i => i.isprint && i.IsActiveStatus))
                {
                    if (ritem.printed == null)
                        ritem.printed_first = printedUTC;

                    ritem.printed = printedUTC;

                    ritem.Update(dbs);

                    if (seclog != null)
                        SecLogs.WriteLog(dbs, FnNumbers.Order_RePrint_Item, seclog, DbVars.session, DbVars.CurrentClockin,
                                    receipt: receipt,
                                    ritem: ritem, avaluedec: ritem.total_measure, avaluedecformat: "0.###",
                                    bvaluedec: ritem.total_brutto, bvaluedecformat: "C",
                                    tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C", tvaluedate: printedUTC,
                            exeUser: exeUser);
                }

                foreach (var payment in receipt.rpayments.Where(p => p.IsActiveStatus))
                {
                    if (payment.printed == null)
                        payment.printed_first = printedUTC;

                    payment.printed = printedUTC;
                    payment.Update(dbs);

                    // The positional arguments log the payment's status and received amount as
                    // a-values, the tip as b-values labelled 'TIP', and the receipt totals and
                    // print time as t-values.
                    if (seclog != null)
                        SecLogs.WriteLog(dbs, FnNumbers.Order_RePrint_Payment, seclog, DbVars.session, DbVars.CurrentClockin,
                                    receipt, null, payment, null,
                                    payment.StatusDisplay, null, payment.ReceivedBrutto, "C", null,
                                    "TIP", null, payment.tip_brutto, "C", null,
                                    null, receipt.ri_total_qty, receipt.total_brutto, "C", printedUTC,
                            exeUser);
                }

                if (receipt.printed == null)
                    receipt.printed_first = printedUTC;

                receipt.printed = printedUTC;
                // printed_qty counts every print, and the second print sets reprinted_first once.
                // Example: the third print increments the count to 3 and leaves reprinted_first as
                // it was.
                receipt.printed_qty++;
                if (receipt.printed_qty > 1)
                {
                    if (receipt.reprinted_first == null)
                        receipt.reprinted_first = printedUTC;
                }

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );

        }


        #endregion Multiple Operations

        #region Tag

        /// <summary>
        /// Writes a description tag either onto the receipt or onto chosen parent items. An empty
        /// item list is only an error when items are the target. Order-level function numbers log
        /// once and switch off the per-item logs.
        /// </summary>
        public static RR Tag(DbScope dbScope, Receipts receipt, bool tagRItems, IList<RItems> ritems, string descr, FnNumbers fnnr,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (tagRItems)
            {
                if (ritems == null || ritems.Count == 0)
                    return new RR("No items");
            }

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                if (handleAuditTrail)
                {
                    if (fnnr == FnNumbers.Tag_Order_Set
                        || fnnr == FnNumbers.Tag_Order_Set
                        || fnnr == FnNumbers.Tag_Item_Set)
                    {
                        SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                            tvaluestr: descr,
                            tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                            exeUser: exeUser);

                        handleAuditTrail = false;
                    }
                }

                if (tagRItems)
                {
                    // Child items in the selection are skipped; only parents get the tag.
                    foreach (var ritem in ritems.Where(r => !r.IsChild))
                    {
                        if (handleAuditTrail)
                            SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                                ritem: ritem, article: ritem.article, avaluestr: ritem.articlename, avalueint: ritem.total_qty, avaluedec: ritem.total_brutto,
                                avaluedecformat: "C",
                                tvaluestr: descr,
                                tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                                exeUser: exeUser);

                        ritem.descr = descr;
                        ritem.Update(dbs);
                    }
                }
                else
                {
                    receipt.descr = descr;

                    receipt.Update(dbs);
                }


                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        #endregion Tag

    

        #region Restaurant Functions

        /// <summary>
        /// Sets the number of guests on an open, unsplit receipt. Zero or negative values are
        /// rejected, and totals are recalculated after the change.
        /// </summary>
        public static RR ChangeGuestQty(DbScope dbScope, Receipts receipt, int guestQty,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (guestQty <= 0)
                return new RR("Invalid value!");

            // After the receipt has been split the guest count can no longer change.
            if (receipt.splitted != null)
                return new RR("Order is already splitted!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                if (handleAuditTrail)
                    SecLogs.WriteLog(dbs, FnNumbers.Guest_Qty, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        avalueint: receipt.guestsqty, avaluedec: guestQty,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);

                receipt.guestsqty = guestQty;

                receipt.CalculateTotals();

                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Sets or clears the kitchen hold flag on the receipt and on chosen items in one
        /// transaction. A null holdReceipt leaves the receipt flag unchanged. At least one of the
        /// three inputs must ask for a change.
        /// </summary>
        public static RR HoldReceiptAndRItems(DbScope dbScope, Receipts receipt, bool? holdReceipt,
            IList<RItems> ritemsToHold, IList<RItems> ritemsToUnhold,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");


            if (holdReceipt == null && ritemsToHold.IsNOE() && ritemsToUnhold.IsNOE())
                return new RR("No order or items to hold or unhold!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {

                if (holdReceipt != null)
                {
                    if (handleAuditTrail)
                        SecLogs.WriteLog(dbs, holdReceipt == true ? FnNumbers.Hold_Order : FnNumbers.Unhold_Order, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                            tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                            exeUser: exeUser);

                    receipt.iskitchenhold = holdReceipt.Value;
                    receipt.Update(dbs);
                }

                if (ritemsToHold.IsNotNOE())
                {
                    // Items are flagged as they are listed, with no filter on status or child
                    // type; an item in both lists ends up unheld, because unholding runs second.
                    foreach (var ritem in ritemsToHold)
                    {
                        if (handleAuditTrail)
                            SecLogs.WriteLog(dbs, FnNumbers.Hold_Items, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                                ritem: ritem,
                                tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                                exeUser: exeUser);

                        ritem.iskitchenhold = true;
                        ritem.Update(dbs);
                    }
                }

                if (ritemsToUnhold.IsNotNOE())
                {
                    foreach (var ritem in ritemsToUnhold)
                    {
                        if (handleAuditTrail)
                            SecLogs.WriteLog(dbs, FnNumbers.Unhold_Items, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                                ritem: ritem,
                                tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                                exeUser: exeUser);

                        ritem.iskitchenhold = false;
                        ritem.Update(dbs);
                    }
                }

                return null;

            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Marks the receipt and/or chosen items as free of charge. An item's isfoc is a nullable
        /// override, where null means it follows the receipt. Changes that would leave a value as
        /// it is are skipped, along with their audit rows.
        /// </summary>
        public static RR FocReceiptOrRItems(DbScope dbScope, Receipts receipt, IList<RItems> ritemsToFoc,
            bool setReceipt, bool setRItems, bool isFOC, FnNumbers fnnr,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (setRItems && ritemsToFoc.IsNOE())
                return new RR("No items to FOC!");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                // The receipt flag is only written and logged when it actually changes.
                if (setReceipt && receipt.isfoc != isFOC)
                {
                    if (handleAuditTrail)
                        SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                            tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                            exeUser: exeUser);

                    receipt.isfoc = isFOC;
                    receipt.Update(dbs);
                }

                if (setRItems && ritemsToFoc.IsNotNOE())
                {
                    // The item value is computed against the receipt flag after any change above.
                    // If the request equals the receipt's flag, items reset to null and follow it;
                    // otherwise they store the explicit value. Example: receipt false and request
                    // true stores true on the items.
                    bool? overrideRitemFOC = isFOC == receipt.isfoc ? (bool?)null : isFOC;

                    foreach (var ritem in ritemsToFoc.Where(i => i.isfoc != overrideRitemFOC))
                    {
                        if (handleAuditTrail)
                            SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                                ritem: ritem, article: ritem.article, avaluestr: ritem.articlename, avalueint: ritem.total_qty, avaluedec: ritem.total_brutto,
                                avaluedecformat: "C",
                                tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                                exeUser: exeUser);

                        ritem.isfoc = overrideRitemFOC;
                        ritem.Update(dbs);
                    }
                }

                return null;

            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Moves chosen parent items to a seat number. Children and items already at that seat are
        /// skipped, and totals are not touched.
        /// </summary>
        public static RR SetSeat(DbScope dbScope, Receipts receipt, IList<RItems> ritems, int seatNr,
            FnNumbers fnnr, bool handleAuditTrail = false, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (ritems == null || ritems.Count == 0)
                return new RR("No items");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                foreach (var ritem in ritems.Where(r => r.seatnr != seatNr && !r.IsChild))
                {
                    if (handleAuditTrail)
                        SecLogs.WriteLog(dbs, fnnr, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                            ritem: ritem, article: ritem.article, avaluestr: ritem.articlename, avalueint: ritem.total_qty, avaluedec: ritem.total_brutto,
                            avaluedecformat: "C",
                            tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                            exeUser: exeUser);

                    ritem.seatnr = seatNr;
                    ritem.Update(dbs);
                }

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        #endregion Restaurant Functions

        #region Void

        /// <summary>
        /// Voids parent items in full or in part. When qtyToVoid is above zero and below an item's
        /// quantity, a voided copy with that quantity is split off, with matching children, and the
        /// item keeps the rest. Otherwise the whole item and its active children are voided. With a
        /// refund's negative quantities the partial branch never applies.
        /// </summary>
        public static RR VoidRItems(DbScope dbScope, Receipts receipt, IList<RItems> ritems, int? qtyToVoid,
            DeleteCodes deleteCode, string deleteCodeComment, bool handleAuditTrail, Users exeUser, FnNumbers fnNrAuditTrail)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");

            if (ritems.IsNOE())
                return new RR("No items");

            return
            dbScope.RunBodyTransaction<RR>(dbs =>
            {
                foreach (var ritem in ritems.Where(i => i.IsActiveStatus && !i.IsChild))
                {
                    if (qtyToVoid != null && qtyToVoid > 0 && qtyToVoid < ritem.total_qty)
                    {
                        // The voided share becomes a new item on this receipt, built from the
                        // source item with qtyToVoid units.
                        var ritemvoid = new RItems(ritem, qtyToVoid.Value, receipt, false, false, true, true, true, true);

                        receipt.ritems.Add(ritemvoid);

                        // The source item's children are copied onto the new item, so the voided
                        // share keeps its modifiers.
                        CopyActiveChilds(dbs, ritem.childritems, ritemvoid, receipt, false, false);

                        var tempnew = ritem.one_measure * qtyToVoid.Value;

                        // The copied children are scaled from the source item's total measure to
                        // the voided share. For example, a measure of 3 (quantity 3 times 1) with
                        // 1 voided becomes 1.
                        ChangeChildsTotalMeasure(dbs, ritem.total_measure, tempnew, ritemvoid, false);

                        ritemvoid.CalculateTotals();

                        // The copy and its children are voided before the first save, so they are
                        // stored already voided.
                        ritemvoid.SetVoidedStatus(RItemStatus.Voided, deleteCode, deleteCodeComment, dbs.CreatedUTC, DbVars.user, exeUser);

                        foreach (var c in ritemvoid.childritems)
                            c.SetVoidedStatus(RItemStatus.Voided, deleteCode, deleteCodeComment, dbs.CreatedUTC, DbVars.user, exeUser);

                        ritemvoid.Save(dbs);

                        foreach (var c in ritemvoid.childritems)
                            c.Save(dbs);

                        if (handleAuditTrail)
                        {
                            var avalueStr = deleteCode?.name;

                            SecLogs.WriteLog(dbs, fnNrAuditTrail, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                            ritem: ritemvoid, article: ritemvoid.article, avaluestr: ritemvoid.articlename, avalueint: ritemvoid.total_qty, avaluedec: ritemvoid.total_brutto, avaluedecformat: "C",
                            tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                            exeUser: exeUser,
                            comment: avalueStr);
                        }

                        // Example: quantity 3 with 1 voided leaves 2.
                        var qtyLeft = ritem.total_qty - qtyToVoid.Value;

                        var tempnew2 = ritem.one_measure * qtyLeft;

                        // The source item's children are scaled from the old total measure to the
                        // remaining one, 3 to 2 in the example, before the item is recalculated.
                        ChangeChildsTotalMeasure(dbs, ritem.total_measure, tempnew2, ritem, true);

                        ritem.CalculateTotals(qtyLeft);

                        ritem.Update(dbs);
                    }
                    else
                    {
                        if (handleAuditTrail)
                        {
                            var avalueStr = deleteCode?.name;

                            SecLogs.WriteLog(dbs, fnNrAuditTrail, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                            ritem: ritem, article: ritem.article, avaluestr: ritem.articlename, avalueint: ritem.total_qty, avaluedec: ritem.total_brutto, avaluedecformat: "C",
                            tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                            exeUser: exeUser,
                            comment: avalueStr);
                        }

                        // Full void: active children go first, then the item itself, all with the
                        // same delete code and comment.
                        foreach (var c in ritem.childritems.Where(c => c.IsActiveStatus))
                        {
                            c.SetVoidedStatus(RItemStatus.Voided, deleteCode, deleteCodeComment, dbs.CreatedUTC, DbVars.user, exeUser);
                            c.Update(dbs);
                        }

                        ritem.SetVoidedStatus(RItemStatus.Voided, deleteCode, deleteCodeComment, dbs.CreatedUTC, DbVars.user, exeUser);
                        ritem.Update(dbs);
                    }
                }

                // One receipt recalculation after the loop covers every voided or reduced item.
                receipt.CalculateTotals();
                receipt.Update(dbs);

                return null;
            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );
        }

        /// <summary>
        /// Voids the whole open receipt. Every active entry in receipt.ritems is voided, children
        /// included since they are kept there too. The receipt is then finalized with Voided status
        /// and marked not busy. After success the in-memory receipt list and the current receipt
        /// are updated.
        /// </summary>
        public static RR VoidReceipt(DbScope dbScope, Receipts receipt,
            bool handleAuditTrail = true, Users exeUser = null)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set!");

            if (receipt.finalized != null)
                return new RR("Order is already finalized!");


            var rr = dbScope.RunBodyTransaction<RR>(dbs =>
            {
                if (handleAuditTrail)
                    SecLogs.WriteLog(dbs, FnNumbers.Order_Void, null, DbVars.session, DbVars.CurrentClockin, receipt: receipt,
                        tvalueint: receipt.ri_total_qty, tvaluedec: receipt.total_brutto, tvaluedecformat: "C",
                        exeUser: exeUser);

                foreach (var ritem in receipt.ritems.Where(r => r.IsActiveStatus))
                {
                    ritem.SetVoidedStatus(RItemStatus.Voided, null, null, dbs.CreatedUTC, DbVars.user, exeUser);
                    ritem.Update(dbs);
                }

                // Finalizing uses the transaction's CreatedUTC, the same time stamp given to the
                // voided items.
                receipt.SetFinalized(dbs, Receipts.ReceiptStatus.Voided, dbs.CreatedUTC);
                receipt.voideduser = DbVars.user;
                receipt.voidedexeuser = exeUser;
                // Clearing isbusy before saving is what lets the list filter below drop this
                // receipt.
                receipt.isbusy = false;
                receipt.CalculateTotals();

                receipt.Update(dbs);

                return null;

            }, typeof(DbOrder), true, null, ex => new RR(ex)
            , () => DbVars.TryReloadAfterCrash(null, false, true)
            );


            // The in-memory lists are only touched when the transaction result is OK; a failed
            // void leaves them as they were.
            if (rr.IsOk())
            {
                // Every receipt whose isbusy is false is dropped, and the current receipt becomes
                // the first busy one left, or null if there is none.
                DbVars.allreceipts = DbVars.allreceipts?.Where(r => r.isbusy).ToList();
                DbVars.receipt = DbVars.allreceipts?.FirstOrDefault(r => r.isbusy);
            }


            return rr;
        }

        #endregion Void

    }
}
