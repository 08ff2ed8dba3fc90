/*
 * Applies Zapper payment notifications and adjustment payments to a receipt. ProcessPayment checks
 * the config and the payment status, rejects repeated Zapper codes, re-reads the receipt and
 * stores the raw notification. It then either links the details to a matching payment on a receipt
 * that is already finished, or adds a new payment and recalculates totals inside a transaction.
 * ProcessAdjustmentPayment adds a Zapper payment line of a given value to an unfinished receipt in
 * a transaction. Both pass DbVars.TryReloadAfterCrash, reloading sales only, as a callback to
 * RunBodyTransaction.
 */
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardUtilities;
using System.Linq;

namespace StandardDataDb.Provider
{
    public static class DbZapper
    {
        /// <summary>
        /// Process a Zapper transaction
        /// </summary>
        public static RR ProcessPayment(DbScope dbScope, Receipts receipt, ApiZapper.PaymentDetails paymentDetails, string notificationData)
        {
            dbScope = new DbScope(dbScope);

            if (DbVars.cfg == null)
            {
                return new RR("Database must be set", true);
            }

            // Any status other than Success returns an empty RR before anything is saved, so
            // pending notifications stop here.
            if (paymentDetails.ReceiptStatus != ApiZapper.ReceiptStatus.Success)
            {
                return new RR();
            }

            // Duplicate check by receipt id and Zapper code; the null scope means it does not run
            // inside dbScope.
            if (RPayments.WasAlreadyProcessed(null, paymentDetails.ReceiptId, paymentDetails.ZapperId))
            {
                return new RR("This Zapper payment (Payment Code:" + paymentDetails.ZapperId + ") was already processed.");
            }

            // Re-read so the status and rpayments checked below come from the database, not the
            // caller's copy.
            receipt = receipt.ReGet(null, "*");

            //Just save the notification
            var notifyOutPayment = new OutPayments(OutPayments.OutPaymentType.Zapper, OutPayments.OutPaymentStatus.Finished, receipt, null, notificationData, "JSON", null)
                .SetResponseName("Notification", ClockHelper.ClockSqlUTC);
            // Saved before the finished check and outside the transaction, so the notification
            // stays stored even when a later step returns an error or the transaction fails.
            notifyOutPayment.Save();

            // On a finished receipt no new payment is added; details are only attached to an
            // active Zapper payment whose total and tip both equal the notification's, e.g. a
            // 20.00 payment with a 2.00 tip matches only 20.00 and 2.00.
            if (receipt.IsFinishedStatus)
            {
                //Zipper may trigger multiple notifications, one of them can still be the payment pending one. In that case do not report any error
                var orphanUpdated = receipt.rpayments.FirstOrDefault(rp => rp.IsPaymentTypeZapper && rp.IsActiveStatus
                        && rp.total_brutto == paymentDetails.TotalBrutto && rp.tip_brutto == paymentDetails.TipAmount);
                if (orphanUpdated != null)
                {
                    new OutPayments(OutPayments.OutPaymentType.Zapper, OutPayments.OutPaymentStatus.Finished, receipt, orphanUpdated, paymentDetails.OriginalRequest, "JSON", null)
                        .SetResponseName("Payment Details", ClockHelper.ClockSqlUTC).Save();

                    //Update the orphan in DB
                    orphanUpdated.externalint = paymentDetails.Id;
                    // The existing payment gets the Zapper id and code and is linked back to the
                    // stored notification.
                    orphanUpdated.externalcode = paymentDetails.ZapperId;
                    orphanUpdated.outpayment = notifyOutPayment;
                    orphanUpdated.Update();

                    //Update the notify
                    notifyOutPayment.rpayment = orphanUpdated;
                    // Linking both ways lets the notification record point at the payment it
                    // settled.
                    notifyOutPayment.Update();
                    return new RR();
                }

                //But if there is no matching orphan then return error
                return new RR($"The receipt linked to this payment is already finalized. Payment Id: {paymentDetails.Id}, Payment Code:{paymentDetails.ZapperId}, Payment Total:{paymentDetails.TotalBrutto}, Payment Base Amount: {paymentDetails.BaseBrutto}, Payment Tip: {paymentDetails.TipAmount}, Customer Name:{paymentDetails.CustomerFullName}, Payment Date:{paymentDetails.PaymentDate}");
            }

            // The Zapper payment type is only looked up for receipts that are not finished.
            var zapperPayment = Payments.GetOrCachedById(null, Payments.ZapperId, "*");
            if (zapperPayment == null)
            {
                return new RR("Cannot find the correct payment type", true);
            }

            return dbScope.RunBodyTransaction(
                (dbs) =>
                {
                    // The new payment carries the notification as its OutPayments link and the
                    // Zapper code and id as external references.
                    var rpayment = DbSettle.AddEditPayment_RAW(receipt, FnNumbers.Finalize, zapperPayment, null, paymentDetails.TotalBrutto, null, notifyOutPayment, paymentDetails.ZapperId, paymentDetails.Id);
                    rpayment.descr = $"{paymentDetails.PaymentDate}";
                    receipt.rpayments.Add(rpayment);

                    //Recalculate new totals for Zapper
                    receipt.CalculateTotals();

                    // Saved after CalculateTotals so the updated receipt totals already include
                    // this payment.
                    rpayment.SaveOrUpdate(dbs);
                    receipt.Update(dbs);

                    //Update the notify
                    notifyOutPayment.rpayment = rpayment;
                    // Same transaction as the payment, so the link rolls back together with it.
                    notifyOutPayment.Update(dbs);

                    new OutPayments(OutPayments.OutPaymentType.Zapper, OutPayments.OutPaymentStatus.Finished, receipt, rpayment, paymentDetails.OriginalRequest, "JSON", null)
                        .SetResponseName("Payment Details", ClockHelper.ClockSqlUTC).Save(dbs);

                    return new RR();
                },
                typeof(DbZapper),
                true
                , null, ex => new RR(ex), () => DbVars.TryReloadAfterCrash(null, false, true)
            );

        }

        /// <summary>
        /// Process a Zapper adjustment payment
        /// </summary>
        public static RR ProcessAdjustmentPayment(DbScope dbScope, Receipts receipt, decimal adjustmentValue)
        {
            dbScope = new DbScope(dbScope);

            if (DbVars.cfg == null)
            {
                return new RR("Database must be set", true);
            }

            receipt = receipt.ReGet(null, "*");

            // Unlike ProcessPayment, a finished receipt is rejected outright instead of matched
            // against existing payments.
            if (receipt.IsFinishedStatus)
            {
                return new RR("Receipt already finished", true);
            }

            var payment = Payments.GetOrCachedById(null, Payments.ZapperId, "*");
            if (payment == null)
            {
                return new RR("Cannot find the correct payment type", true);
            }

            return dbScope.RunBodyTransaction(
                (dbs) =>
                {
                    // No notification record or Zapper code is attached; "ADJUSTMENT" marks this
                    // line in place of external references.
                    var adjPmt = new RPayments(receipt, payment,
                        adjustmentValue, 0, 0, adjustmentValue, payment.currency, adjustmentValue, null, null, "ADJUSTMENT", "ADJUSTMENT", null);
                    receipt.rpayments.Add(adjPmt);

                    //Recalculate new totals for Zapper
                    receipt.CalculateTotals();

                    // Saved after totals are recalculated, as in ProcessPayment, so the receipt
                    // update reflects the adjustment.
                    adjPmt.SaveOrUpdate(dbs);
                    receipt.Update(dbs);
                    return new RR();
                },
                typeof(DbZapper),
                true
                , null, ex => new RR(ex), () => DbVars.TryReloadAfterCrash(null, false, true)
            );

        }

    }
}
