/*
 * Records the outcome of create, cancel and delivery order calls in a receipt's loop_ fields and
 * saves the receipt. Each method builds a new DbScope from the one passed in and returns an error
 * RR for a null receipt before touching the database. It then sets the fields and calls
 * receipt.Update inside RunBodyTransaction. An exception becomes an RR through exceptionBody, and
 * DbVars.TryReloadAfterCrash is registered as the rollback action. The RR from RunBodyTransaction
 * is returned unchanged.
 */
using static StandardDataDb.Api.ApiLoop;
using StandardDataDb.Entities;
using StandardUtilities;

namespace StandardDataDb.Provider
{
    public static class DbLoop
    {
        public static RR SetCreateOrder(DbScope dbScope
           , Receipts receipt, OutOrders outOrder, OrderResponse orderResponse)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set", true);

            RR result = dbScope.RunBodyTransaction(
               dbs =>
               {
                   // A null response keeps the stored loop order id and status as they were, but
                   // the create out-order below is still attached and saved.
                   if (orderResponse != null)
                   {
                       receipt.loop_orderid = orderResponse.id;
                       receipt.loop_status = orderResponse.status;
                   }

                   receipt.loop_create_outorder = outOrder;

                   receipt.Update(dbs);

                   return null;
               },
                typeof(DbLoop),
                exceptionBody: ex => new RR(ex),
                rollbackActions: new[] { () => { DbVars.TryReloadAfterCrash(null, false, true); } });

            return result;
        }

        public static RR SetCancelOrder(DbScope dbScope
           , Receipts receipt, OutOrders outOrder, OrderResponse orderResponse)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set", true);

            RR result = dbScope.RunBodyTransaction(
               dbs =>
               {
                   // The order id is cleared on every cancel, even when there is no response; only
                   // the status depends on orderResponse.
                   receipt.loop_orderid = null;

                   if (orderResponse != null)
                   {
                       receipt.loop_status = orderResponse.status;
                   }

                   receipt.loop_cancel_outorder = outOrder;

                   receipt.Update(dbs);

                   return null;
               },
                typeof(DbLoop),
                exceptionBody: ex => new RR(ex),
                rollbackActions: new[] { () => { DbVars.TryReloadAfterCrash(null, false, true); } });

            return result;
        }

        public static RR SetDeliveryOrder(DbScope dbScope
           , Receipts receipt, OutOrders outOrder, OrderResponse orderResponse)
        {
            dbScope = new DbScope(dbScope);

            if (receipt == null)
                return new RR("Order is not set", true);

            RR result = dbScope.RunBodyTransaction(
               dbs =>
               {
                   if (orderResponse != null)
                   {
                       // Delivery never touches loop_orderid; only the status, when a response
                       // exists, and the delivery out-order are written.
                       receipt.loop_status = orderResponse.status;
                   }

                   receipt.loop_delivery_outorder = outOrder;

                   receipt.Update(dbs);

                   return null;
               },
                typeof(DbLoop),
                exceptionBody: ex => new RR(ex),
                rollbackActions: new[] { () => { DbVars.TryReloadAfterCrash(null, false, true); } });

            return result;
        }
    }

}
