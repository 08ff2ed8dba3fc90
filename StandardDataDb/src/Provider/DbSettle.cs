/*
 * Settles receipts. It splits a payment amount into base, tip and cashback, adds, edits or voids
 * payments on a receipt, applies rounding, and finalizes the receipt against the open end-of-day,
 * the cash drawer and the audit log. Each public method builds its own DbScope from the caller's,
 * validates its input and returns an RR, where null means success. With isPaymentChange true,
 * PrePostPayment, AddEditPayment and Unpayment open no session or transaction and save nothing:
 * they change only the in-memory entities and queue SecLogs in a caller-supplied list, which
 * FinalizeReceipt in the same mode writes as children of one payment-change parent log. Failures
 * are rolled back, traced and returned as an RR that wraps the exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using StandardUtilities;
using StandardDataDb.Entities;
using StandardPure;


namespace StandardDataDb.Provider
{
    /// <summary>
    /// Holds no fields of its own. FinalizeReceipt reads and rewrites DbVars (receipt list, current
    /// receipt, last finished receipt, finalized total) after its commit, and every transaction
    /// gets DbVars.TryReloadAfterCrash as its callback.
    /// </summary>
    public static class DbSettle
    {
        #region PrePostPayment

        //IF ISPAYMENTCHANGE CAMs HAVE A TRANSACTION ORGANIZED
        public static RR PrePostPayment(DbScope dbScope, bool isPaymentChange, Receipts receipt, Payments payment)
        {
            // Recalculates totals only when the rounding state must change. With a payment, it
            // goes ahead when total_round_brutto is still 0 and Receipts.RoundingNecessary reports
            // rounding is needed. Without one, it goes ahead when a rounding amount exists but is
            // no longer needed. Every other case returns null, the same value as success. The
            // finally block calls EndSession on every exit path, early returns included.
            dbScope = new DbScope(dbScope);

            try
            {
                if (receipt == null)
                {
                    return new RR("Order is not set!");
                }

                // rp_changed is stamped before the rounding checks, so it is set even when the
                // method then returns early.
                if (isPaymentChange)
                {
                    receipt.rp_changed = ClockHelper.ClockSqlUTC;
                }

                if (payment != null)
                {
                    // Example: a payment is given and total_round_brutto is 0 with
                    // RoundingNecessary true, so execution falls through to
                    // CalculateTotals(payment). If total_round_brutto were already nonzero, the
                    // method would return here.
                    if (receipt.total_round_brutto != 0 || !Receipts.RoundingNecessary(receipt, payment))
                    {
                        return null;
                    }
                }
                else
                {
                    // Mirror case with no payment: only a receipt that still carries a rounding
                    // amount, which RoundingNecessary(receipt, null) rejects, reaches the
                    // recalculation.
                    if (receipt.total_round_brutto == 0 || Receipts.RoundingNecessary(receipt, null))
                    {
                        return null;
                    }
                }

                if (!isPaymentChange)
                {
                    // Session and transaction are opened only outside payment-change mode. In that
                    // mode nothing in this method is written to the database.
                    dbScope.BeginSession();

                    // The callback passed here is the same DbVars.TryReloadAfterCrash call that
                    // UpdateReceiptClockin hands over under the name rollbackActions.
                    dbScope.BeginTransaction(null, new Action(() => {
                        DbVars.TryReloadAfterCrash();
                    }));
                }

                // The payment is passed to CalculateTotals here, whereas AddEditPayment and
                // Unpayment call it with null.
                receipt.CalculateTotals(payment);

                if (!isPaymentChange)
                {
                    receipt.Update(dbScope);

                    dbScope.CommitTransaction();
                }

                return null;
            }
            catch (Exception ex)
            {
                // Rollback runs before tracing, and the exception is returned inside an RR rather
                // than rethrown.
                dbScope.RollbackTransaction(ex);
                TraceHelper.Ex(ex, typeof(DbSettle));
                return new RR(ex);
            }
            finally
            {
                dbScope.EndSession();
            }
        }

        #endregion

        #region AddEditPayment (Voucher too)

        //IF ISPAYMENTCHANGE CAMs HAVE A TRANSACTION ORGANIZED
        public static RR AddEditPayment(DbScope dbScope, bool isPaymentChange, Receipts receipt, FnNumbers fnnr, Payments payment, RPayments rpayment, decimal amountBrutto, Customers customer, RItems surchargeRItem, OutPayments lyHmsOutPaymentPostingData, IEnumerable<SecLogs> paymentAddEdit_ChildLogsToSave, List<SecLogs> paymentChange_ChildLogsToLaterSave, string externalPaymentCode = null, int? externalPaymentId = null, string hmsAccountId = null, string hmsSelectedPosting = null)
        {
            // Validates input, computes the payment's amounts through AddEditPayment_RAW, and
            // links child logs, the surcharge item and posting data to the resulting RPayments. It
            // then recalculates the receipt and, outside payment-change mode, saves everything in
            // one transaction. On success the RPayments travels back inside the RR.
            dbScope = new DbScope(dbScope);

            try
            {
                if (receipt == null)
                {
                    return new RR("Order is not set!");
                }

                // rpayment may be null only for Payment_Add, which creates a new one. Every edit
                // mode reads the existing payment's amounts in PrepareRPaymentFields_RAW.
                if (payment == null || (fnnr != FnNumbers.Payment_Add && rpayment == null))
                {
                    return new RR("Payment is not set!");
                }

                // An on-account payment type cannot be added to a balance-type receipt. Edits are
                // not checked here.
                if (fnnr == FnNumbers.Payment_Add && payment != null && receipt.IsBalancePaymentType && payment.IsTypeOnAccount)
                {
                    return new RR($"{payment.typeDisplay} payment not allowed for {receipt.TypeDisplay}!");
                }

                if (customer != null && !customer.isactive)
                {
                    return new RR($"Customer {customer.name} is disabled!");
                }

                // In payment-change mode, only a payment whose id is still Guid.Empty can be
                // edited. A stored payment has to be voided with Unpayment and added again.
                if (isPaymentChange && fnnr != FnNumbers.Payment_Add && rpayment != null)
                {
                    if (rpayment.id != Guid.Empty)
                    {
                        return new RR("Cannot edit completed payment! Please remove it and add a new one");
                    }
                }

                // rp_changed is later copied into changedadd or changededit, so the payment's
                // change stamp equals the receipt's.
                if (isPaymentChange)
                {
                    receipt.rp_changed = ClockHelper.ClockSqlUTC;
                }

                if (!isPaymentChange)
                {
                    dbScope.BeginSession();

                    dbScope.BeginTransaction(null, new Action(() => {
                        DbVars.TryReloadAfterCrash();
                    }));
                }

                // AddEditPayment_RAW either creates an RPayments and appends it to
                // receipt.rpayments, or overwrites the one given. Reassigning rpayment lets the
                // Add path continue with the created entity. The outPayment argument is null here,
                // and posting data is attached further down instead.
                rpayment = AddEditPayment_RAW(receipt, fnnr, payment, rpayment, amountBrutto, customer, null, externalPaymentCode, externalPaymentId);

                if (paymentAddEdit_ChildLogsToSave.IsNotNOE())
                {
                    foreach (var xlog in paymentAddEdit_ChildLogsToSave)
                    {
                        // Each caller-built child log is linked to the receipt and the final
                        // payment before it is saved below or queued for later.
                        xlog.receipt = receipt;
                        xlog.rpayment = rpayment;
                    }
                }

                if (fnnr == FnNumbers.Payment_Add)
                {
                    if (surchargeRItem != null)
                    {
                        // Unpayment finds surcharge items through this link and clears them when
                        // the payment is voided.
                        surchargeRItem.surcharge_rpayment = rpayment;
                    }

                    if (isPaymentChange)
                    {
                        rpayment.changedadd = receipt.rp_changed;

                        if (paymentChange_ChildLogsToLaterSave != null)
                        {
                            // The summary log records the payment's total. It is queued ahead of
                            // the child logs, and FinalizeReceipt writes the list in order.
                            paymentChange_ChildLogsToLaterSave.Add(new SecLogs()
                            {
                                fnnrEnum = FnNumbers.Payment_Add,
                                receipt = receipt,
                                rpayment = rpayment,
                                avaluedec = rpayment.total_brutto,
                                avaluedecformat = "C",
                                avaluedate = ClockHelper.ClockSqlUTC
                            });

                            if (paymentAddEdit_ChildLogsToSave.IsNotNOE())
                            {
                                // The same SecLogs objects linked above are appended, not copies.
                                paymentChange_ChildLogsToLaterSave.AddRange(paymentAddEdit_ChildLogsToSave);
                            }
                        }
                    }

                    // HMS account, posting choice and outpayment are set only when adding. Edits
                    // leave the stored values as they are.
                    rpayment.hms_account_id = hmsAccountId;
                    rpayment.hms_selected_posting = hmsSelectedPosting;
                    rpayment.outpayment = lyHmsOutPaymentPostingData;
                }
                else if (isPaymentChange)
                {
                    // Edits made outside payment-change mode get no changededit stamp and no
                    // queued log.
                    rpayment.changededit = receipt.rp_changed;

                    if (paymentChange_ChildLogsToLaterSave != null)
                    {
                        paymentChange_ChildLogsToLaterSave.Add(new SecLogs()
                        {
                            fnnrEnum = FnNumbers.Payment_Edit_Total,
                            receipt = receipt,
                            rpayment = rpayment,
                            avaluedec = rpayment.total_brutto,
                            avaluedecformat = "C",
                            avaluedate = ClockHelper.ClockSqlUTC
                        });

                        if (paymentAddEdit_ChildLogsToSave.IsNotNOE())
                        {
                            paymentChange_ChildLogsToLaterSave.AddRange(paymentAddEdit_ChildLogsToSave);
                        }
                    }
                }

                // Totals are recalculated after the payment's amounts are in place and before
                // anything is saved.
                receipt.CalculateTotals(null);

                if (!isPaymentChange)
                {
                    // Save order is payment, then surcharge item, then child logs, then receipt.
                    // All of them fall under the single commit.
                    rpayment.SaveOrUpdate(dbScope);

                    if (surchargeRItem != null)
                    {
                        surchargeRItem.SaveOrUpdate(dbScope);
                    }

                    if (paymentAddEdit_ChildLogsToSave.IsNotNOE())
                    {
                        foreach (var log in paymentAddEdit_ChildLogsToSave)
                        {
                            log.Save(dbScope);
                        }
                    }

                    receipt.Update(dbScope);

                    dbScope.CommitTransaction();
                }

                // Only this success path carries the payment. Validation failures return an RR
                // with a message and no payment.
                return new RR(null, false, rpayment);
            }
            catch (Exception ex)
            {
                dbScope.RollbackTransaction(ex);
                TraceHelper.Ex(ex, typeof(DbSettle));
                return new RR(ex);
            }
            finally
            {
                dbScope.EndSession();
            }
        }

        public static RPayments AddEditPayment_RAW(Receipts receipt, FnNumbers fnnr, Payments payment, RPayments rpayment, decimal amountBrutto, Customers customer = null, OutPayments outPayment = null, string externalPaymentCode = null, int? externalPaymentId = null)
        {
            // Works purely in memory, with no DbScope. customer, outPayment and the currency come
            // from the arguments only when a payment is created; an existing payment ignores
            // customer and outPayment. payment must not be null, because its currency and rate are
            // read.
            PrepareRPaymentFields_RAW(fnnr, amountBrutto, payment, receipt, rpayment, out var total_brutto, out var cashback_brutto, out var tip_brutto, out var base_brutto, out var total_currency_brutto);

            if (rpayment == null)
            {
                rpayment = new RPayments(receipt, payment, total_brutto, cashback_brutto, tip_brutto, base_brutto, payment.currency, total_currency_brutto, customer, outPayment, null, externalPaymentCode, externalPaymentId);
                receipt.rpayments.Add(rpayment);
            }
            else
            {
                rpayment.total_brutto = total_brutto;
                rpayment.cashback_brutto = cashback_brutto;
                rpayment.tip_brutto = tip_brutto;
                rpayment.base_brutto = base_brutto;
                // Currency and tip reduction are refreshed after the new amounts are set, so
                // SetTipReduct sees the updated tip_brutto.
                rpayment.SetCurrency(payment.CurrencyRate, total_currency_brutto);
                rpayment.SetTipReduct(payment, rpayment.tip_brutto);

                // Omitting the external arguments writes null over any stored values.
                rpayment.externalcode = externalPaymentCode;
                rpayment.externalint = externalPaymentId;
            }

            return rpayment;
        }

        /// <summary>
        /// Add and Edit_Total derive tip and cashback from what the receipt still owes.
        /// Edit_Cashback, Edit_Tip and Edit_Base take amountBrutto as the new value of one part and
        /// rebalance the other parts against the existing rpayment, which must be non-null. Amounts
        /// are positive for purchases and negative for refunds.
        /// </summary>
        public static void PrepareRPaymentFields_RAW(FnNumbers fnnr, decimal amountBrutto, Payments payment, Receipts receipt, RPayments rpayment, out decimal out_total_brutto, out decimal out_cashback_brutto, out decimal out_tip_brutto, out decimal out_base_brutto, out decimal out_total_currency_brutto)
        {
            // Math.Round on a decimal rounds half to even, so 12.345 becomes 12.34. On a refund
            // receipt that becomes -12.34, and on any other receipt 12.34, whatever the input's
            // sign.
            amountBrutto = Math.Round(amountBrutto, 2);
            amountBrutto = receipt.IsRefundType ? -Math.Abs(amountBrutto) : Math.Abs(amountBrutto);

            out_total_currency_brutto = amountBrutto;
            var paymentCurrencyRate = payment.CurrencyRate;
            // amountBrutto counts in the payment's currency, and multiplying by CurrencyRate gives
            // total_brutto. Example: 10 at rate 1.1 gives 11.
            out_total_brutto = out_total_currency_brutto * paymentCurrencyRate;

            out_tip_brutto = 0;
            out_cashback_brutto = 0;
            out_base_brutto = 0;

            if (fnnr == FnNumbers.Payment_Edit_Total || fnnr == FnNumbers.Payment_Add)
            {
                // change starts as the receipt's remaining amount with this payment's own current
                // total added back, so an edited payment is not counted twice. tip is the tip
                // already held by the other payments.
                var change = receipt.total_rest_brutto + (rpayment != null ? rpayment.total_brutto : 0);
                var tip = receipt.rp_tip_brutto - (rpayment != null ? rpayment.tip_brutto : 0);

                // A remaining amount that is already overpaid (negative on a purchase, positive on
                // a refund) is treated as 0.
                if ((receipt.IsRefundType && change > 0) || (!receipt.IsRefundType && change < 0))
                {
                    change = 0;
                }

                // change is now what remains after this payment. A negative value on a purchase,
                // or a positive one on a refund, means overpayment.
                change -= out_total_brutto;

                // gratDiff is gratuity not yet covered by other payments' tips, and
                // gratDiffChanged adds the overpayment to it. The tip is the smaller magnitude of
                // the two, taken only when both point the receipt's way.
                var gratDiff = receipt.total_gratuity_brutto - tip;
                var gratDiffChanged = gratDiff - change;

                if (!receipt.IsRefundType && (gratDiff > 0 && gratDiffChanged > 0))
                {
                    out_tip_brutto = Math.Min(gratDiff, gratDiffChanged);
                }
                else if (receipt.IsRefundType && (gratDiff < 0 && gratDiffChanged < 0))
                {
                    out_tip_brutto = Math.Max(gratDiff, gratDiffChanged);
                }

                // Example: a purchase has 50 left, gratuity 5, no other tips and 60 paid at rate
                // 1. change goes 50 to -10, gratDiff is 5, gratDiffChanged is 15, so tip is 5. The
                // excess 10 becomes cashback 10 when cashback is allowed with ExcessMode.Change;
                // otherwise it becomes tip, making tip 15. Either way base is 60 - 10 - 5 = 45.
                if ((receipt.IsPurchaseOrRefundType && ((receipt.IsRefundType && change > 0) || (receipt.IsPurchaseType && change < 0))))
                {
                    if (payment.IsCashBackAllowed && payment.ExcessModeAllowed == Payments.ExcessMode.Change)
                    {
                        out_cashback_brutto = -change;
                    }
                    else
                    {
                        out_tip_brutto += -change;
                    }
                }

                out_base_brutto = out_total_brutto - out_cashback_brutto - out_tip_brutto;
            }
            else
            {
                if (fnnr == FnNumbers.Payment_Edit_Cashback)
                {
                    // Total stays fixed while tip, then base, absorb the change. Example: cashback
                    // 10, tip 5, base 45, total 60, new cashback 12 gives tip 3 and base 45. New
                    // cashback 20 gives tip -5, clamped to 0, base 40, total 60. Only when base
                    // clamps to 0 does the total grow: cashback 70 gives total 70.
                    out_cashback_brutto = amountBrutto;
                    out_tip_brutto = rpayment.cashback_brutto + rpayment.tip_brutto - out_cashback_brutto;
                    //tip in regard to cashback -> tip has negative value
                    if ((!receipt.IsRefundType && out_tip_brutto < 0) || (receipt.IsRefundType && out_tip_brutto > 0))
                    {
                        //refund with cashback less than payment->tip negative value; in this case cashback will have proper value
                        out_tip_brutto = 0;
                    }
                    out_base_brutto = rpayment.total_brutto - out_cashback_brutto - out_tip_brutto;
                    if ((!receipt.IsRefundType && out_base_brutto < 0) || (receipt.IsRefundType && out_base_brutto > 0))
                    {
                        out_base_brutto = 0;
                    }

                    out_total_brutto = out_cashback_brutto + out_tip_brutto + out_base_brutto;
                }
                else if (fnnr == FnNumbers.Payment_Edit_Tip)
                {
                    // Base is kept, and cashback absorbs the tip difference unless cashback is
                    // disallowed or would change sign. Example: cashback 10, tip 5, new tip 8
                    // gives cashback 7 and an unchanged total. New tip 20 clamps cashback to 0,
                    // and total becomes 20 + base.
                    out_tip_brutto = amountBrutto;
                    out_cashback_brutto = rpayment.cashback_brutto + rpayment.tip_brutto - out_tip_brutto;
                    //cashback in regart to tip -> cashback has negative value
                    if (!payment.IsCashBackAllowed || (!receipt.IsRefundType && out_cashback_brutto < 0) || (receipt.IsRefundType && out_cashback_brutto > 0))
                    {
                        out_cashback_brutto = 0;
                    }
                    out_total_brutto = out_cashback_brutto + out_tip_brutto + rpayment.base_brutto;
                    out_base_brutto = out_total_brutto - out_cashback_brutto - out_tip_brutto;
                }
                else if (fnnr == FnNumbers.Payment_Edit_Base)
                {
                    // Cashback absorbs the base difference first. It is forced to 0 when cashback
                    // is disallowed, when the excess mode is Gratuity, or when it would change
                    // sign. The tip then takes whatever remains of the old total, clamped at 0.
                    out_base_brutto = amountBrutto;
                    out_cashback_brutto = rpayment.cashback_brutto + rpayment.base_brutto - out_base_brutto;
                    //cashback in regart to base -> cashback has negative value
                    if (!payment.IsCashBackAllowed || payment.ExcessModeAllowed == Payments.ExcessMode.Gratuity || (!receipt.IsRefundType && out_cashback_brutto < 0) || (receipt.IsRefundType && out_cashback_brutto > 0))
                    {
                        out_cashback_brutto = 0;
                    }
                    out_tip_brutto = rpayment.total_brutto - out_cashback_brutto - out_base_brutto;
                    //tip in regard to base -> tip has negative value
                    if ((!receipt.IsRefundType && out_tip_brutto < 0) || (receipt.IsRefundType && out_tip_brutto > 0))
                    {
                        //refund with cashback less than payment->tip negative value; in this case cashback will have proper value
                        out_tip_brutto = 0;
                    }

                    out_total_brutto = out_cashback_brutto + out_tip_brutto + out_base_brutto;
                }
            }

            // Converts back to the payment currency. In Add and Edit_Total this returns
            // amountBrutto; in the edit modes it follows the rebalanced total.
            out_total_currency_brutto = out_total_brutto / MathHelper.Return1When0(paymentCurrencyRate);
        }

        #endregion

        #region Unpayment

        //IF ISPAYMENTCHANGE CAMs HAVE A TRANSACTION ORGANIZED
        public static RR Unpayment(DbScope dbScope, bool isPaymentChange, Receipts receipt, RPayments rpayment, bool handleAuditTrail = true, Users exeUser = null, List<SecLogs> paymentChangeChildLogs = null)
        {
            // Voids an active payment and recalculates the receipt. Outside payment-change mode it
            // also writes the audit log, clears surcharge items tied to the payment and saves both
            // entities in one transaction.
            dbScope = new DbScope(dbScope);

            try
            {
                if (receipt == null)
                {
                    return new RR("Order is not set!");
                }

                // An already voided payment is refused, so a payment cannot be voided twice.
                if (rpayment == null || !rpayment.IsActiveStatus)
                {
                    return new RR("No active payment!");
                }

                if (isPaymentChange)
                {
                    receipt.rp_changed = ClockHelper.ClockSqlUTC;
                    rpayment.changedvoid = receipt.rp_changed;

                    // In payment-change mode the removal log is only queued. When handleAuditTrail
                    // is false, nothing is logged in either mode.
                    if (paymentChangeChildLogs != null)
                    {
                        paymentChangeChildLogs.Add(new SecLogs
                        {
                            fnnrEnum = FnNumbers.Payment_Remove,
                            receipt = receipt,
                            rpayment = rpayment,
                            avaluedec = rpayment.total_brutto,
                            avaluedecformat = "C",
                            avaluedate = ClockHelper.ClockSqlUTC
                        });
                    }
                }

                if (!isPaymentChange)
                {
                    dbScope.BeginSession();

                    dbScope.BeginTransaction(null, new Action(() => {
                        DbVars.TryReloadAfterCrash();
                    }));

                    if (handleAuditTrail)
                    {
                        // The immediate log takes its session and clockin from DbVars, and the
                        // receipt's item count and total as they were before the void.
                        SecLogs.WriteLog(
                            dbScope,
                            FnNumbers.Payment_Remove,
                            session: DbVars.session,
                            clockin: DbVars.CurrentClockin,
                            receipt: receipt,

                            avaluestr: rpayment.PaymentName,
                            avaluedec: rpayment.total_brutto,
                            avaluedecformat: "C",

                            tvalueint: receipt.ri_total_qty,
                            tvaluedec: receipt.total_brutto,
                            tvaluedecformat: "C",

                            exeUser: exeUser
                        );
                    }

                    // Surcharge items are matched by comparing their surcharge_rpayment id with
                    // this payment's id. They are cleared only outside payment-change mode, inside
                    // the same transaction.
                    var surcharges = receipt.ritems.Where(i => EntityHelper.GetIdNullable(i.surcharge_rpayment) == rpayment.id).ToList();
                    if (surcharges.IsNotNOE())
                    {
                        DbOrder.SurchargeClear(dbScope, receipt, surcharges);
                    }
                }

                // The payment stays in receipt.rpayments with Voided status and is not removed.
                rpayment.statusEnum = RPayments.RPaymentStatus.Voided;

                receipt.CalculateTotals(null);

                if (!isPaymentChange)
                {
                    rpayment.Update(dbScope);
                    receipt.Update(dbScope);

                    dbScope.CommitTransaction();
                }

                return null;
            }
            catch (Exception ex)
            {
                dbScope.RollbackTransaction(ex);
                TraceHelper.Ex(ex, typeof(DbSettle));
                return new RR(ex);
            }
            finally
            {
                dbScope.EndSession();
            }
        }

        #endregion


        #region FinalizeReceipt

        public static RR FinalizeReceipt(DbScope dbScope, bool isPaymentChange, Receipts receipt, CashRegisters currentCR, Clockins userClockin, Sessions userSession, DateTime finalizeUTC, bool setLastFinalizedReceipt = false, Users paymentChangeExeUser = null, List<SecLogs> paymentChangeChildLogs = null)
        {
            // Checks the receipt can close, then either finalizes it against the open EOD, stock
            // and cash drawer, or, in payment-change mode, stamps the change and writes the parent
            // log with its queued children. Afterwards it updates the in-memory DbVars state.
            dbScope = new DbScope(dbScope);

            try
            {
                if (receipt == null)
                {
                    return new RR("Order is not set!");
                }

                // Base-equals-total, tip and item checks apply only to purchase and refund
                // receipts. The payment check applies to any receipt with a nonzero total.
                if (receipt.IsPurchaseOrRefundType && !receipt.IsBaseAmountEqCheckTotal)
                {
                    return new RR("Base amount does not equal check total!");
                }

                if (receipt.IsPurchaseOrRefundType && !receipt.IsAdequateTotalGratuity)
                {
                    return new RR("Inadequate tip!");
                }

                if (receipt.total_brutto != 0 && !receipt.ContainsActiveRPayments)
                {
                    return new RR("Order has no payments!");
                }

                if (receipt.IsPurchaseOrRefundType && !receipt.ContainsActiveRItems)
                {
                    return new RR("Order has no items!");
                }

                // Unlike the other methods, this one always opens a transaction; BeginSession
                // receives !isPaymentChange.
                dbScope.BeginSession(!isPaymentChange);

                dbScope.BeginTransaction(null, new Action(() => {
                    DbVars.TryReloadAfterCrash();
                }));

                if (!isPaymentChange)
                {
                    // The receipt's clockin and, when given, the user's clockin must both belong
                    // to the latest EOD.
                    var eod = Eods.GetLast(dbScope, Eods.EodType.EOD, true);

                    var clockinEodMismatch = receipt.ClockinEodId != EntityHelper.GetId(eod);
                    var userClockinEodMismatch = userClockin != null && userClockin.EodId != EntityHelper.GetId(eod);

                    if (eod == null || clockinEodMismatch || userClockinEodMismatch)
                    {
                        // The transaction is committed, not rolled back. The RR holds one
                        // newline-separated line per failed condition, for example just "No open
                        // EOD!" when only that fails.
                        dbScope.CommitTransaction();

                        return new RR(StrHelper.JoinNotNOE("\n",
                            eod == null ? "No open EOD!" : null,
                            clockinEodMismatch ? $"Order owner {receipt.ClockinUserName} not clocked in!" : null,
                            userClockinEodMismatch ? $"User {userClockin.UserName} not clocked in!" : null
                        ));
                    }

                    // Stock handling and setting the Finished status run before order states and
                    // the cashup link.
                    StockQty.HandleRItemsStock(dbScope, receipt, currentCR);

                    receipt.SetFinalized(dbScope, Receipts.ReceiptStatus.Finished, finalizeUTC);

                    if (receipt.IsPurchaseType && AppSetts.OrderStates_Enabled)
                    {
                        // A configured finalized state replaces the order state. A configured
                        // bumped state overrides it when CountNotBumpedByReceipt returns 0.
                        receipt.orderstate = AppSetts.OrderState_for_Finalized ?? receipt.orderstate;

                        if (AppSetts.OrderState_for_Bumped is var osBumped && osBumped != null && KTickets.CountNotBumpedByReceipt(dbScope, receipt) == 0)
                        {
                            receipt.orderstate = osBumped;
                        }
                    }

                    Clockins clockin = receipt.clockin;
                    if (clockin.IsInit())
                    {
                        if (clockin.draweroptionEnum != null)
                        {
                            // The cashup link is skipped for a public cash drawer when the
                            // publicdrawer_notcashup_notcount setting is true. A public drawer
                            // uses the current register; any other drawer uses the clockin's own
                            // drawer register.
                            if (clockin.draweroptionEnum != Clockins.DrawerOption.PublicCashDrawer || !AppSetts.GetCachedBool("publicdrawer_notcashup_notcount", false, currentCR))
                            {
                                CashRegisters currentCRToUse = clockin.IsPublicCashDrawer ? currentCR : clockin.drawercr;
                                if (currentCRToUse != null)
                                {
                                    // The active cashup is reused, and one is created and saved
                                    // only when none exists for this EOD, drawer option and
                                    // register.
                                    var cashup = Cashups.GetActive(dbScope, clockin.eod, clockin.draweroptionEnum.Value, currentCRToUse);
                                    if (cashup == null)
                                    {
                                        cashup = new Cashups(dbScope, clockin.draweroptionEnum.Value, currentCRToUse, userSession, clockin);
                                        cashup.Save(dbScope);
                                    }

                                    receipt.cashup = cashup;
                                }
                            }
                        }
                    }
                }
                else
                {
                    receipt.rp_changed = finalizeUTC;

                    // rp_changed_first keeps the time of the first payment change, while
                    // rp_changed moves with each one.
                    if (receipt.rp_changed_first == null)
                    {
                        receipt.rp_changed_first = finalizeUTC;
                    }

                    var parentLog = SecLogs.WriteLog(
                        dbScope,
                        FnNumbers.Receipt_PaymentChange,
                        session: userSession,
                        clockin: userClockin,

                        receipt: receipt,
                        tvalueint: receipt.ri_total_qty,
                        tvaluedec: receipt.total_brutto,
                        tvaluedecformat: "C",
                        tvaluedate: finalizeUTC,

                        exeUser: paymentChangeExeUser
                    );

                    //to be added child secLogs - this transaction
                    if (paymentChangeChildLogs.IsNotNOE())
                    {
                        foreach(var child in paymentChangeChildLogs)
                        {
                            // Each queued SecLogs is rewritten as a new log under parentLog,
                            // taking session and clockin from this call and the rest from the
                            // queued entry.
                            SecLogs.WriteLog(
                                dbScope,
                                child.fnnrEnum,
                                parentLog: parentLog,

                                session: userSession,
                                clockin: userClockin,

                                receipt: receipt,
                                ritem: child.ritem,
                                rpayment: child.rpayment,
                                article: child.article,

                                avaluestr: child.avaluestr,
                                avalueint: child.avalueint,
                                avaluedec: child.avaluedec,
                                avaluedecformat: child.avaluedecformat,
                                avaluedate: child.avaluedate,

                                bvaluestr: child.bvaluestr,
                                bvalueint: child.bvalueint,
                                bvaluedec: child.bvaluedec,
                                bvaluedecformat: child.bvaluedecformat,
                                bvaluedate: child.bvaluedate,

                                tvaluestr: child.tvaluestr,
                                tvalueint: child.tvalueint,
                                tvaluedec: child.tvaluedec,
                                tvaluedecformat: child.tvaluedecformat,
                                tvaluedate: child.tvaluedate,

                                exeUser: child.exeuser,
                                comment: child.comment
                            );
                        }
                    }
                }

                // isbusy is cleared before the search below, so this receipt can never become
                // lastBusyReceipt.
                receipt.isbusy = false;
                receipt.Update(dbScope);

                Receipts lastBusyReceipt = null;

                if (DbVars.allreceipts != null)
                {
                    lastBusyReceipt = DbVars.allreceipts.FirstOrDefault(r => r.isbusy);
                }

                // DbVars changes happen only after the commit. An exception before this point
                // leaves them untouched.
                dbScope.CommitTransaction();

                if (setLastFinalizedReceipt)
                {
                    DbVars.lastFinishedReceipt = receipt;
                }

                if (!isPaymentChange && receipt.IsPurchaseOrRefundType)
                {
                    // Only first-time finalization of a purchase or refund adds its item total to
                    // the running sum.
                    DbVars.allFinalizedTotal += receipt.ri_total_brutto;
                }

                if (DbVars.allreceipts != null)
                {
                    // The list is pruned to busy receipts, which drops this one.
                    DbVars.allreceipts = DbVars.allreceipts.Where(r => r.isbusy).ToList();
                }

                // The current receipt becomes the busy receipt found before the commit, or null if
                // there is none.
                DbVars.receipt = lastBusyReceipt;

                return null;
            }
            catch (Exception ex)
            {
                dbScope.RollbackTransaction(ex);
                TraceHelper.Ex(ex, typeof(DbSettle));
                return new RR(ex);
            }
            finally
            {
                dbScope.EndSession();
            }
        }

        public static RR UpdateReceiptClockin(DbScope dbScope, Receipts receipt, Clockins newClockin)
        {
            // The null clockin is rejected before any transaction. RunBodyTransaction then runs
            // the body; exceptions become an RR through exceptionBody, and the reload call is
            // passed as the rollback action. The receipt itself is not null-checked.
            dbScope = new DbScope(dbScope);

            if (newClockin == null)
            {
                return new RR("No clockin session!");
            }

            return dbScope.RunBodyTransaction(dbs => {

                receipt.clockin = newClockin;
                receipt.Update(dbs);

                return null; //null value indicates there's no error

            },

            callerType: typeof(DbSettle),
            exceptionBody: ex => new RR(ex),
            rollbackActions: new Action(() => {
                DbVars.TryReloadAfterCrash();
            })
            );
        }

        #endregion
    }
}
