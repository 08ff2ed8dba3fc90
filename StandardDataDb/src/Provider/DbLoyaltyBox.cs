/*
 * Writes a receipt's loyalty state step by step: member lookup, balance out-order, line-item
 * discounts, sale submission, and clearing the member again. Each method first rejects a null
 * receipt and then a receipt whose finalized value is set, so loyalty data cannot change after
 * finalizing. ClearMember also requires the loyalty type to be LoyaltyBox. Changes are made and
 * saved with receipt.Update inside dbScope.RunBodyTransaction, which maps an exception to an RR
 * and registers DbVars.TryReloadAfterCrash as the rollback action. ClearMember and ApplyDiscount
 * also recalculate totals before saving.
 */
using StandardDataDb.Entities;
using StandardDataDb.LoyaltyBoxService;
using StandardPure;
using StandardUtilities;
using System.Collections.Generic;

namespace StandardDataDb.Provider
{
    public static class DbLoyaltyBox
    {
        public static RR SetBalanceEnq(DbScope dbScope
           , Receipts receipt
           , string accountCardPhone
           , OutOrders outOrder)
        {
            dbScope = new DbScope(dbScope);

            // The null check has to come before the finalized check, which reads a property of the
            // receipt.
            if (receipt == null)
                return new RR("Order is not set", true);

            if (receipt.finalized.HasValue)
                return new RR("Order is already finalized!", true);

            RR result = dbScope.RunBodyTransaction(
               dbs =>
               {
                   // Setting the type to LoyaltyBox here is what later lets ClearMember pass its
                   // type check; the value used to find the member is kept in lb_foundbyvalue.
                   receipt.ly_typeEnum = Receipts.ReceiptOrginType.LoyaltyBox;
                   receipt.lb_foundbyvalue = accountCardPhone;
                   receipt.ly_member_outorder = outOrder;

                   receipt.Update(dbs);
                   return null;
               },
                typeof(DbLoyaltyBox),
                exceptionBody: ex => new RR(ex),
                rollbackActions: new[] { () => { DbVars.TryReloadAfterCrash(null, false, true); } });

            return result;
        }

        public static RR SetSubmitSale(DbScope dbScope
           , Receipts receipt, OutOrders outOrder)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set", true);

            if (receipt.finalized.HasValue)
                return new RR("Order is already finalized!", true);

            RR result = dbScope.RunBodyTransaction(
               dbs =>
               {
                   // Only the submit out-order is written; totals are not recalculated here.
                   receipt.ly_submit_outorder = outOrder;

                   receipt.Update(dbs);
                   return null;
               },
                typeof(DbLoyaltyBox),
                exceptionBody: ex => new RR(ex),
                rollbackActions: new[] { () => { DbVars.TryReloadAfterCrash(null, false, true); } });

            return result;
        }

        public static RR ClearMember(DbScope dbScope, Receipts receipt)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set", true);

            if (receipt.finalized.HasValue)
                return new RR("Order is already finalized!", true);

            // A receipt with a different loyalty type, or with none, is refused, so this method
            // only wipes LoyaltyBox data.
            if (receipt.ly_typeEnum != Receipts.ReceiptOrginType.LoyaltyBox)
                return new RR($"Order loyalty type {receipt.ly_typeEnum} is not {Receipts.ReceiptOrginType.LoyaltyBox}!", true);

            RR result = dbScope.RunBodyTransaction(
               dbs =>
               {
                   // Every loyalty field that the other methods in this class set is nulled here,
                   // including the type, so SetBalanceEnq must run again before ClearMember will
                   // accept this receipt.
                   receipt.lb_foundbyvalue = null;
                   receipt.ly_typeEnum = null;
                   receipt.ly_member_outorder = null;
                   receipt.ly_balance_outorder = null;
                   receipt.ly_redeem_outorder = null;
                   receipt.ly_submit_outorder = null;

                   // Totals are recomputed before Update so the saved amounts match the cleared
                   // loyalty state.
                   receipt.CalculateTotals();
                   receipt.Update(dbs);
                   return null;
               },
                typeof(DbLoyaltyBox),
                exceptionBody: ex => new RR(ex),
                rollbackActions: new[] { () => { DbVars.TryReloadAfterCrash(null, false, true); } });

            return result;
        }

        public static RR ApplyDiscount(DbScope dbScope, Receipts receipt
           , OutOrders outOrder
           , LineItemRedemptionResponse discountResponse)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set", true);

            if (receipt.finalized.HasValue)
                return new RR("Order is already finalized!", true);

            RR result = dbScope.RunBodyTransaction(
               dbs =>
               {
                   receipt.ly_redeem_outorder = outOrder;

                   // LoyaltyBoxHelper matches response components to receipt items; when nothing
                   // pairs, no discount is applied, but the redeem out-order and recalculated
                   // totals are still saved.
                   List<KeyValuePair<ResponseLineItemComponent, RItems>> pairs = LoyaltyBoxHelper
                   .PairDiscountLineItemsWithRItems(discountResponse, receipt);

                   if (pairs.IsNotNOE())
                   {
                       foreach (KeyValuePair<ResponseLineItemComponent, RItems> pair in pairs)
                       {
                           ResponseLineItemComponent component = pair.Key;
                           RItems item = pair.Value;

                           // Items are discounted one at a time, each in its own single-item list,
                           // with the component's price cast to decimal; for example, two pairs
                           // give two DiscountItems calls on the same dbs inside one transaction.
                           DbOrder.DiscountItems(dbs
                              , receipt
                              , new List<RItems>() { item }
                              , (decimal)component.price
                              , 0M);
                       }
                   }

                   // Totals are recalculated once, after every pair has been discounted, and then
                   // saved with the receipt.
                   receipt.CalculateTotals();
                   receipt.Update(dbs);
                   return null;
               },
                typeof(DbLoyaltyBox),
                exceptionBody: ex => new RR(ex),
                rollbackActions: new[] { () => { DbVars.TryReloadAfterCrash(null, false, true); } });

            return result;
        }

        public static RR SaveUncommittedDiscount(DbScope dbScope, Receipts receipt
           , OutOrders outOrder)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set", true);

            if (receipt.finalized.HasValue)
                return new RR("Order is already finalized!", true);

            RR result = dbScope.RunBodyTransaction(
               dbs =>
               {
                   // The out-order is stored in ly_balance_outorder, the same field that
                   // ClearMember resets; nothing else on the receipt changes.
                   receipt.ly_balance_outorder = outOrder;

                   receipt.Update(dbs);

                   return null;
               },
                typeof(DbLoyaltyBox),
                exceptionBody: ex => new RR(ex),
                rollbackActions: new[] { () => { DbVars.TryReloadAfterCrash(null, false, true); } });

            return result;
        }
    }

}
