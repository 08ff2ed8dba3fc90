/*
 * Builds the data behind a sales summary report by adding receipt data into shared fields of the
 * report: total fields, and dictionaries and lists keyed by cashup, payment, tax rate, user,
 * clock-in, department, group, price level and customer. Most Generate_ methods take one receipt
 * and add to these fields. Generate_Cashups and Generate_CashupLogs group amounts by cashup into
 * CashupSums, and Generate_Cashups_End then loads each of those cashups, adds its declared amounts
 * and calls BakeCashup on every sum. Generate_CashDues reads PaymentSums, CashupLogSums,
 * ClockinSums and TotalCommissionBrutto, so its lines reflect only what was gathered before it
 * runs. Every method catches and traces its own exceptions; only Generate_Cashups_End reports
 * failure, by returning false.
 */
using Microsoft.Reporting.WinForms;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NH = NHibernate;
using NHC = NHibernate.Criterion;

namespace ReportDb.ReportsUI
{
    public partial class SalesSummaryReport : BaseReportUI
    {
        #region Generate Data

        /// <summary>
        /// Builds the cash due lines with fixed signs: cash receipts, floats and tip reductions are
        /// added as they are; commission and tips are negated; paid in/out and breakage fees keep
        /// the sign of their sums.
        /// </summary>
        private void Generate_CashDues()
        {
            try
            {
                // Only cash-type payment sums count here. Two cash sums of 100 and 50 give one
                // "Cash Receipts" line of 150. No line is added when there is no cash sum.
                if (PaymentSums.Values.Any(p => p.payment_IsTypeCash))
                {
                    CashdueSums.Add(new CashdueSum
                    {
                        name = "Cash Receipts",
                        amount_brutto = PaymentSums.Values.Where(p => p.payment_IsTypeCash).Sum(p => p.amount_brutto),
                    });
                }
                // Generate_Totals fills TotalCommissionBrutto only under this same setting, so the
                // commission line and its total are both present or both absent.
                if (AppSetts.DeductCommission_When_ClockOut)
                {
                    CashdueSums.Add(new CashdueSum
                    {
                        name = "Commission",
                        amount_brutto = -TotalCommissionBrutto,
                    });
                }
                // Each payment sum can add two lines named after it. A tip of 12.50 on a sum named
                // "Visa" gives "Visa TIPS" at -12.50. Zero tips and zero reductions add no line.
                foreach (var ps in PaymentSums.Values)
                {
                    if (ps.tip_brutto != decimal.Zero)
                    {
                        CashdueSums.Add(new CashdueSum
                        {
                            name = ps.name + " TIPS",
                            amount_brutto = -ps.tip_brutto,
                        });
                    }
                    if (ps.tipreduct_brutto != decimal.Zero)
                    {
                        CashdueSums.Add(new CashdueSum
                        {
                            name = ps.name + " Reduction",
                            amount_brutto = ps.tipreduct_brutto,
                        });
                    }
                }
				// Generate_CashupLogs has already dropped float logs when the float setting is
				// off, so the setting check below repeats that filter on the collected sums.
				if (CashupLogSums.IsNotNOE())
				{
                    if (AppSetts.IncludeDrawerFloatInCashDue)
                    {
                        if (CashupLogSums.Any(l => l.clog_IsFloatType))
                        {
							// All collected float logs are summed into one "Float" line, whatever
							// cashup each belongs to.
							var floats_brutto = CashupLogSums.Where(l => l.clog_IsFloatType).Sum(l => l.clog_total_brutto);
							CashdueSums.Add(new CashdueSum
							{
								name = "Float",
								amount_brutto = floats_brutto,
							});
						}
                    }
                    if (CashupLogSums.Any(l => l.clog_IsPaidInOutType))
                    {
                        // Paid in and paid out logs are summed with their own signs into a single
                        // line, so they can cancel each other out.
                        var paidinsouts_brutto = CashupLogSums.Where(l => l.clog_IsPaidInOutType).Sum(l => l.clog_total_brutto);
                        CashdueSums.Add(new CashdueSum
                        {
                            name = "Paid In/Out",
                            amount_brutto = paidinsouts_brutto,
                        });
                    }
                }
                if (ClockinSums.IsNotNOE())
				{
                    // Only sessions whose fee is valid and has a value are kept, so the .Value
                    // below cannot throw. Three sessions at 2.00 give "Breakage Fee [3 sessions]"
                    // at 6.00.
                    var c_tosums = ClockinSums.Values.Where(c => c.breakagefee_isvalid && c.breakagefee_brutto.HasValue).ToList();
                    if (c_tosums.IsNotNOE())
                    {
                        CashdueSums.Add(new CashdueSum
                        {
                            name = $"Breakage Fee [{c_tosums.Count} sessions]",
                            amount_brutto = c_tosums.Sum(c => c.breakagefee_brutto.Value),
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Any lines added before the exception stay in CashdueSums, so the list can be
                // partial.
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Completes every cashup in CashupSums with its declared amounts. For each cashup id it
        /// loads the cashup, sets the declared total on each payment sum, creating a sum where
        /// needed, and then calls BakeCashup on every sum of that cashup, including those built
        /// from receipts. The first exception stops the loop and returns false, so cashups after it
        /// stay unbaked.
        /// </summary>
        private bool Generate_Cashups_End()
        {
            try
            {
                foreach (var cashup_id in CashupSums.Keys)
                {
                    // If no cashup is found for an id, that id is skipped and its sums are never
                    // baked.
                    var cashup = Cashups.Get(null, cashup_id, "*");
                    if (cashup != null)
                    {
                        var cpsums = CashupSums[cashup_id];
                        // A zero cash row is added to the loaded cashup's collection when it has
                        // none. This makes the loop below always reach cash, so cash gets its
                        // float and paid in/out totals even if nothing was declared for it.
                        if (!cashup.cashuppayments.Any(cp => cp.PaymentId == Payments.CashId))
                        {
                            cashup.cashuppayments.Add(new CashupPayments(cashup, Payments.GetOrCachedById(null, Payments.CashId, "*"), decimal.Zero));
                        }
                        foreach (var cpayment in cashup.cashuppayments)
                        {
                            if (!cpsums.TryGetValue(cpayment.PaymentId, out CashupSum cpsum))
                            {
                                // A non-cash payment with no receipt activity and a declared total
                                // of zero gets no sum. A card declared at 0 that already has card
                                // receipts keeps its sum, and its declared total is set to 0.
                                if (cpayment.total_brutto == decimal.Zero && cpayment.PaymentId != Payments.CashId)
                                {
                                    continue;
                                }
                                cpsum = new CashupSum(cashup, cpayment.payment);
                                cpsums.Add(cpayment.PaymentId, cpsum);
                            }

                            // The declared amount replaces any earlier value rather than adding to
                            // it, so if two rows share a payment id, the last row wins.
                            cpsum.declared_total_brutto = cpayment.total_brutto;
                            if (cpayment.PaymentId == Payments.CashId)
                            {
                                // Only the cash sum carries the cashup's float and paid in/out log
                                // totals.
                                cpsum.cash_cashuplogs_float_brutto = cashup.FloatCashupLogTotalBrutto;
                                cpsum.cash_cashuplogs_total_paidinsouts_brutto = cashup.PaidInOutCashupLogsTotalBrutto;
                            }
                        } //foreach (var cpayment in cashup.cashuppayments)

                        // Baking runs once per cashup, after all declared values are set, so
                        // BakeCashup sees both receipt totals and declared totals.
                        cpsums.Values.ForEach(x =>
                        {
                            x.BakeCashup(cashup);
                        });
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
                return false;
            }
        }

        /// <summary>
        /// Makes sure every cashup with a float or paid in/out log has an entry in CashupSums, even
        /// if it has no receipts, so that Generate_Cashups_End still visits it. It also collects
        /// the log sums that Generate_CashDues reads.
        /// </summary>
        private void Generate_CashupLogs(IList<CashupLogs> cashupLogs)
        {
            try
            {
                foreach (var clog in cashupLogs.Where(l => l.IsFloatType || l.IsPaidInOutType))
                {
                    if (!CashupSums.TryGetValue(clog.cashup.id, out Dictionary<Guid, CashupSum> csums))
                    {
                        csums = new Dictionary<Guid, CashupSum>();
                        CashupSums.Add(clog.cashup.id, csums);
                    }
                    // Every paid in/out log is collected. A float log counts only when floats are
                    // included in cash due and it is the very log the cashup points to as its
                    // float. Of two float logs on one cashup, only the referenced one is added.
                    // The cashup entry above is created either way.
                    if (clog.IsPaidInOutType)
                    {
                        CashupLogSums.Add(new CashupLogSum(clog, clog.cashup));
                    }
                    else if (clog.IsFloatType
                        && AppSetts.IncludeDrawerFloatInCashDue
                        && (clog.cashup.floatcashuplog != null)
                        && (clog.cashup.floatcashuplog.id == clog.id))
                    {
                        CashupLogSums.Add(new CashupLogSum(clog, clog.cashup));
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Adds one receipt's active payments into its cashup's sums, keyed by payment id. Receipts
        /// with no cashup are skipped, as are receipts that are not a purchase, refund or balance
        /// payment.
        /// </summary>
        private void Generate_Cashups(Receipts receipt)
        {
            try
            {
                if (receipt.cashup == null)
                {
                    return;
                } //if (receipt.cashup == null)

                if (!receipt.IsPurchaseOrRefundOrBalancePaymentType)
                {
                    return;
                }

                // A new cashup gets an empty dictionary the first time any receipt of it is seen,
                // and later receipts add to that same dictionary.
                if (!CashupSums.TryGetValue(receipt.cashup.id, out Dictionary<Guid, CashupSum> csums))
                {
                    csums = new Dictionary<Guid, CashupSum>();
                    CashupSums.Add(receipt.cashup.id, csums);
                }

                foreach (var rpayment in receipt.rpayments.Where(p => p.IsActiveStatus))
                {
                    if (!csums.TryGetValue(rpayment.PaymentId, out CashupSum csum))
                    {
                        csum = new CashupSum(receipt.cashup, rpayment.payment);
                        csums.Add(rpayment.PaymentId, csum);
                    }

                    // Base amounts from balance payment receipts are kept in a separate field, so
                    // they stay apart from purchase and refund bases.
                    if (receipt.IsBalancePaymentType)
                    {
                        csum.payment_base_bp_brutto += rpayment.base_brutto;
                    }
                    else
                    {
                        csum.payment_base_brutto += rpayment.base_brutto;
                    }

                    // Cashback on a non-cash payment is moved to cash. A card payment with 20
                    // cashback adds 20 to the card sum and takes 20 from the cash sum, creating
                    // the cash sum if needed. Across the cashup the two amounts net to zero.
                    if (!rpayment.IsPaymentTypeCash)
                    {
                        csum.payment_cashback_brutto += rpayment.cashback_brutto;
                        if (!csums.TryGetValue(Payments.CashId, out CashupSum csum_cash))
                        {
                            csum_cash = new CashupSum(receipt.cashup, Payments.Get(null, Payments.CashId));
                            csums.Add(Payments.CashId, csum_cash);
                        }
                        csum_cash.payment_cashback_brutto -= rpayment.cashback_brutto;
                    }

                    // Tip, total and currency total are added for every active payment, cash or
                    // not.
                    csum.payment_tip_brutto += rpayment.tip_brutto;
                    csum.payment_total_brutto += rpayment.total_brutto;
                    csum.payment_total_currency_brutto += rpayment.total_currency_brutto;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Adds one receipt to the report-wide totals. Receipt and guest counts rise only for
        /// purchases, while refunds and balance payments each keep their own total. Commission is
        /// added for purchases and refunds only, and only when the clock-out deduction setting is
        /// on.
        /// </summary>
        private void Generate_Totals(Receipts receipt)
        {
            try
            {
                if (receipt.IsPurchaseType)
                {
                    PurchaseTotalBrutto += receipt.total_brutto;
                    GuestQtyTotal += receipt.guestsqty;
                    ReceiptsQtyTotal += 1;
                }
                else if (receipt.IsRefundType)
                {
                    RefundTotalBrutto += receipt.total_brutto;
                }
                else if (receipt.IsBalancePaymentType)
                {
                    BalancePaymentTotalBrutto += receipt.total_brutto;
                }

                if (receipt.IsPurchaseOrRefundType)
                {
                    if (AppSetts.DeductCommission_When_ClockOut)
                    {
                        TotalCommissionBrutto += receipt.total_comm_brutto;
                    }
                }

                // The revenue and gratuity totals below take in every receipt passed in, including
                // balance payments and receipts that match none of the types above.
                RevenuesTotalBrutto += receipt.total_brutto;
                RevenuesTotalNetto += receipt.total_netto;
                RevenuesTotalTaxAmount += receipt.total_taxamount;
                RevenuesTotalRoundBrutto += receipt.total_round_brutto;
                AutoGratuityTotalBrutto += receipt.charge_brutto;
                ManualGratuityTotalBrutto += receipt.tip_brutto;
                // Additional gratuity is the payment tips minus the receipt's gratuity. Payment
                // tips of 15 with a gratuity of 10 add 5.
                AddlGratuityTotalBrutto += (receipt.rp_tip_brutto - receipt.total_gratuity_brutto);
            }
            catch (Exception ex)
            {
                // An exception here leaves any totals already added for this receipt in place.
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Groups the active article items of purchase and refund receipts by their one_taxrate
        /// value. Items with an equal rate share one TaxSum: two items at the same rate with net 10
        /// and 20 give one sum with net 30. The first item with a new rate creates that rate's
        /// entry.
        /// </summary>
        private void Generate_Taxes(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType)
                {
                    return;
                } //if (!receipt.IsPurchaseOrRefundType)

                foreach (var ri in receipt.ritems.Where(r => r.IsActiveStatusItemTypeHasArticle))
                {
                    if (!TaxSums.TryGetValue(ri.one_taxrate, out TaxSum taxsum))
                    {
                        taxsum = new TaxSum();

                        taxsum.rate = ri.one_taxrate;
                        TaxSums.Add(ri.one_taxrate, taxsum);
                    } //if (!TaxSums.TryGetValue(ri.one_taxrate, out TaxSum taxsum))

                    taxsum.total_netto += ri.total_netto;
                    taxsum.total_taxamount += ri.total_taxamount;
                    taxsum.total_brutto += ri.total_brutto;
                    taxsum.total_discount_brutto += ri.discount_brutto;
                } //foreach (var ri in receipt.ritems.Where(r => r.IsActiveStatusItemTypeHasArticle))
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Adds one RefundSum for each active article item of a refund receipt. Nothing is merged,
        /// so each item gets its own row.
        /// </summary>
        private void Generate_Refunds(Receipts receipt)
        {
            try
            {
                if (!receipt.IsRefundType)
                {
                    return;
                }

                foreach (var ri in receipt.ritems.Where(r => r.IsActiveStatusItemTypeHasArticle))
                {
                    var refund = new RefundSum(ri, receipt);
                    RefundSums.Add(refund);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Adds one ItemTransferSum for each Item_Transfer security log on the receipt that has a
        /// parent log and a log receipt that passes EntityHelper.IsInit. The item's own receipt is
        /// passed only when both the item and that receipt pass IsInit; otherwise null is passed.
        /// The receipt type is not checked.
        /// </summary>
        private void Generate_ItemTransfer(Receipts receipt)
        {
            try
            {
                foreach (var l in receipt.seclogs.Where(l => l.fnnrEnum == FnNumbers.Item_Transfer
                    && EntityHelper.IsInit(l.receipt) && l.parentseclog != null))
                {
                    var its = new ItemTransferSum(l, l.receipt, EntityHelper.IsInit(l.ritem) && EntityHelper.IsInit(l.ritem.receipt) ? l.ritem.receipt : null);
                    ItemTransferSums.Add(its);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Same selection as Generate_ItemTransfer, but for Split_Check logs, filling
        /// SplitCheckSums.
        /// </summary>
        private void Generate_SplitCheck(Receipts receipt)
        {
            try
            {
                foreach (var l in receipt.seclogs.Where(l => l.fnnrEnum == FnNumbers.Split_Check
                    && EntityHelper.IsInit(l.receipt) && l.parentseclog != null))
                {
                    var its = new SplitCheckSum(l, l.receipt, EntityHelper.IsInit(l.ritem) && EntityHelper.IsInit(l.ritem.receipt) ? l.ritem.receipt : null);
                    SplitCheckSums.Add(its);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Records discounts of purchase and refund receipts at two levels. Item rows are added
        /// only when the receipt's item discount total is non-zero, with one row per active article
        /// item that has its own discount. A check-level row is added when the receipt's own
        /// discount is non-zero. One receipt can add to both lists.
        /// </summary>
        private void Generate_Discounts(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType)
                {
                    return;
                } //if (!receipt.IsPurchaseOrRefundType)

                if (receipt.ri_total_discount_brutto != decimal.Zero)
                {
                    foreach (var i in receipt.ritems.Where(i => i.IsActiveStatusItemTypeHasArticle && i.discount_brutto != decimal.Zero))
                    {
                        var disc = new DiscountItemSum(i, receipt);
                        DiscountItemSums.Add(disc);
                    } //foreach (var i in receipt.ritems.Where(i => i.IsActiveStatusItemTypeHasArticle && i.discount_brutto != decimal.Zero))
                } //if (receipt.ri_total_discount_brutto != decimal.Zero)

                if (receipt.discount_brutto != decimal.Zero)
                {
                    var disc = new DiscountCheckSum(receipt);
                    DiscountCheckSums.Add(disc);
                } //if (receipt.discount_brutto != decimal.Zero)
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Totals purchase and refund receipts per clock-in user id. The sum is built from the user
        /// on the receipt's clock-in. Guests are counted with GuestQtyEffective, while
        /// Generate_Totals uses guestsqty.
        /// </summary>
        private void Generate_Users(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType)
                {
                    return;
                } //if (!receipt.IsPurchaseOrRefundType)

                if (!UserSums.TryGetValue(receipt.ClockinUserId, out UserSum usum))
                {
                    usum = new UserSum(receipt.clockin.user);
                    UserSums.Add(receipt.ClockinUserId, usum);
                } //if (!UserSums.TryGetValue(receipt.ClockinUserId, out UserSum usum))

                usum.total_guests_count += receipt.GuestQtyEffective;
                usum.total_receipts_count += 1;
                usum.total_brutto += receipt.total_brutto;
                usum.total_discount_brutto += receipt.total_discount_brutto;
                usum.total_tip_brutto += receipt.rp_tip_brutto;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Same totals as Generate_Users, but per clock-in session id. Generate_CashDues later
        /// reads these sums for its breakage fee line.
        /// </summary>
        private void Generate_Clockins(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType)
                {
                    return;
                } //if (!receipt.IsPurchaseOrRefundType)

                if (!ClockinSums.TryGetValue(receipt.clockin.id, out ClockinSum csum))
                {
                    csum = new ClockinSum(receipt.clockin);
                    ClockinSums.Add(receipt.clockin.id, csum);
                } //if (!ClockinSums.TryGetValue(receipt.clockin.id, out ClockinSum csum))

                csum.total_guests_count += receipt.GuestQtyEffective;
                csum.total_receipts_count += 1;
                csum.total_brutto += receipt.total_brutto;
                csum.total_discount_brutto += receipt.total_discount_brutto;
                csum.total_tip_brutto += receipt.rp_tip_brutto;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Totals the active article items of purchase and refund receipts by their article's
        /// department. A missing item cost counts as 0, so the department's cost total stays a
        /// number.
        /// </summary>
        private void Generate_Departments(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType)
                {
                    return;
                } //if (!receipt.IsPurchaseOrRefundType)

                foreach (var ri in receipt.ritems.Where(r => r.IsActiveStatusItemTypeHasArticle))
                {
                    var dep = ri.article.department;
                    if (!DepartmentSums.TryGetValue(dep.id, out DepartmentSum dsum))
                    {
                        dsum = new DepartmentSum(dep);
                        DepartmentSums.Add(dep.id, dsum);
                    } //if (!DepartmentSums.TryGetValue(dep.id, out DepartmentSum dsum))

                    dsum.total_brutto += ri.total_brutto;
                    dsum.total_netto += ri.total_netto;
                    dsum.total_taxamount += ri.total_taxamount;
                    dsum.total_discount_brutto += ri.discount_brutto;
                    dsum.total_cost_brutto += ri.total_cost_brutto ?? 0;
                } //foreach (var ri in receipt.ritems.Where(r => r.IsActiveStatusItemTypeHasArticle))
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Same item totals as Generate_Departments, but grouped by the article's group.
        /// </summary>
        private void Generate_Groups(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType)
                {
                    return;
                } //if (!receipt.IsPurchaseOrRefundType)

                foreach (var ri in receipt.ritems.Where(r => r.IsActiveStatusItemTypeHasArticle))
                {
                    var grp = ri.article.group;
                    if (!GroupSums.TryGetValue(grp.id, out GroupSum gsum))
                    {
                        gsum = new GroupSum(grp);
                        GroupSums.Add(grp.id, gsum);
                    } //if (!GroupSums.TryGetValue(grp.id, out GroupSum gsum))

                    gsum.total_brutto += ri.total_brutto;
                    gsum.total_netto += ri.total_netto;
                    gsum.total_taxamount += ri.total_taxamount;
                    gsum.total_discount_brutto += ri.discount_brutto;
                    gsum.total_cost_brutto += ri.total_cost_brutto ?? 0;
                } //foreach (var ri in receipt.ritems.Where(r => r.IsActiveStatusItemTypeHasArticle))
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Totals whole receipts by price level, so counts are receipts, not items.
        /// </summary>
        private void Generate_PriceLevels(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType)
                {
                    return;
                } //if (!receipt.IsPurchaseOrRefundType)

                // Receipts with no price level all go into one bucket with id Guid.Empty, named
                // "<not-set>" by the placeholder that the first such receipt creates.
                var pl = receipt.pricelvl ?? new PriceLevels() { id = Guid.Empty, name = "<not-set>" };
                if (!PriceLevelSums.TryGetValue(pl.id, out PriceLevelSum pl_sum))
                {
                    pl_sum = new PriceLevelSum(pl);
                    PriceLevelSums.Add(pl.id, pl_sum);
                } //if (!PriceLevelSums.TryGetValue(pl.id, out PriceLevelSum pl_sum))

                pl_sum.total_brutto += receipt.total_brutto;
                pl_sum.total_netto += receipt.total_netto;
                pl_sum.total_taxamount += receipt.total_taxamount;
                pl_sum.total_receipts_count += 1;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Totals purchase and refund receipts per customer. Receipts whose customer is missing or
        /// fails EntityHelper.IsInit are skipped.
        /// </summary>
        private void Generate_Customers(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType || !EntityHelper.IsInit(receipt.customer))
                {
                    return;
                } //if (!receipt.IsPurchaseOrRefundType || !EntityHelper.IsInit(receipt.customer))

                if (!CustomerSums.TryGetValue(receipt.customer.id, out CustomerSum csum))
                {
                    csum = new CustomerSum(receipt.customer);
                    CustomerSums.Add(receipt.customer.id, csum);
                } //if (!CustomerSums.TryGetValue(receipt.customer.id, out CustomerSum csum))

                csum.total_receipts_count += 1;
                csum.total_brutto += receipt.total_brutto;
                csum.total_discount_brutto += receipt.total_discount_brutto;
                csum.total_tip_brutto += receipt.rp_tip_brutto;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Runs for every receipt type and looks at active payments that carry a customer. It
        /// totals each customer's on-account payments and records every other payment type for that
        /// customer as a balance payment. It also adds one detail row per payment, whatever its
        /// type.
        /// </summary>
        private void Generate_OnAccounts(Receipts receipt)
        {
            try
            {
                foreach (var rp in receipt.rpayments.Where(p => p.IsActiveStatus && EntityHelper.IsInit(p.customer)))
                {
                    if (!OnAccountSums.TryGetValue(rp.customer.id, out OnAccountSum oasum))
                    {
                        oasum = new OnAccountSum(rp.customer);
                        OnAccountSums.Add(rp.customer.id, oasum);
                    } //if (!OnAccountSums.TryGetValue(rp.customer.id, out OnAccountSum oasum))

                    // For example, an on-account payment adds to the total, base and tip fields,
                    // while a cash payment by the same customer adds only to the balance payment
                    // field.
                    if (rp.IsPaymentTypeOnAccount)
                    {
                        oasum.total_rp_total_brutto += rp.total_brutto;
                        oasum.total_rp_base_brutto += rp.base_brutto;
                        oasum.total_rp_tip_brutto += rp.tip_brutto;
                    }
                    else
                    {
                        oasum.total_rp_balance_payment_brutto += rp.total_brutto;
                    }
                    var oap_sum = new OnAccountPaymentSum(rp, receipt);
                    OnAccountPaymentSums.Add(oap_sum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Adds one detail row per active payment of a balance payment receipt. Other receipt types
        /// add nothing.
        /// </summary>
        private void Generate_BalancePayments(Receipts receipt)
        {
            try
            {
                if (!receipt.IsBalancePaymentType)
                {
                    return;
                } //if (!receipt.IsBalancePaymentType)

                foreach (var rp in receipt.rpayments.Where(p => p.IsActiveStatus))
                {
                    var bp_sum = new BalancePaymentSum(rp, receipt);
                    BalancePaymentSums.Add(bp_sum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Lists active cash payments of purchase and refund receipts only, so cash taken on
        /// balance payment receipts does not appear here.
        /// </summary>
        private void Generate_CashPayments(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType)
                {
                    return;
                } //if (!receipt.IsPurchaseOrRefundType)

                foreach (var rp in receipt.rpayments.Where(p => p.IsActiveStatus && p.IsPaymentTypeCash))
                {
                    var cp_sum = new CashPaymentSum(rp, receipt);
                    CashPaymentSums.Add(cp_sum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

        /// <summary>
        /// Lists active credit card payments of purchase and refund receipts only, one row per
        /// payment.
        /// </summary>
        private void Generate_CcPayments(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType)
                {
                    return;
                } //if (!receipt.IsPurchaseOrRefundType)

                foreach (var rp in receipt.rpayments.Where(p => p.IsActiveStatus && p.IsPaymentTypeCreditCard))
                {
                    var cp_sum = new CcPaymentSum(rp, receipt);
                    CcPaymentSums.Add(cp_sum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SalesSummaryReport));
            }
        }

		#endregion Generate Data
	}
}
