/*
 * Handles cash-drawer operations started from the main POS screen: opening a drawer, showing the
 * assignment and history dialogs, moving a cashup between active, checked-out and counted states,
 * and setting a float. Each entry point first checks its preconditions and the user's security
 * level through CheckLevel, then acts through the drawer device or the static Cashups methods, and
 * reports the outcome in a popup or the status bar. The cashup flow chains the other methods: it
 * can call the check-out step for a still-active cashup and then opens the drawer through the
 * kick-out method before counting. Every method catches its own exceptions and passes them to Ex;
 * those returning RR also return a new RR built from the exception.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace ePOS.GUI.MainPanels
{
    using ePOS.GUI.AdminPanels;
    using ReportsMgmtUC = ePOS.GUI.AdminPanels.ReportsMgmtUC;
    using ePOS.GUI.Forms;
    using Devices;
    using GUIs;
    using GUIs.Common.Popup;
    using GUIs.Keyboard;
    using GUIs.Keyboard.Touch;
    using GUIs.Manager;
    using ReportDb.ReportsUI;
    using StandardDataDb.Entities;
    using StandardDataDb.Provider;
    using StandardPure;
    using StandardUtilities;
    using System.Collections;
    using System.Data;
    using System.Windows.Forms;

    internal partial class MainHelper
    {
        /// <summary>
        /// Opens a drawer either by hand (manualKickOut true, which is security-checked and logged)
        /// or automatically after a sale, when rpayments lists the payments that may trigger it.
        /// </summary>
        public static void Func_CashDrawer_KickOut(bool manualKickOut, string manualKickOutComment = null, IList<RPayments> rpayments = null, Clockins.DrawerOption? drawerOptionArg = null)
        {
            try
            {
                // An empty payment list means no payment can trigger the drawer, so nothing
                // happens; null skips the payment filter entirely.
                if (rpayments != null && rpayments.Count == 0) return;

                // The validator resolves the drawer device (mcd), the drawer option, the explicit
                // A–D drawer and its letter for the log; a false result aborts silently.
                if (!CashDrawer_ValidateKickPaidInOut_RAW(drawerOptionArg, "Open Cash Drawer", manualKickOut, out var mcd, out var drawerOptionENUM, out Clockins.DrawerOption explicitDrawerABCD, out var logDrawerABCDLetter))
                    return;

                // The drawer opens only if at least one non-zero, initialized payment's method is
                // flagged to open the resolved A–D drawer, or is flagged isopencash.
                if (rpayments != null && !rpayments.Any(rp => rp.IsNotZero && rp.payment.IsInit()
                    && ((explicitDrawerABCD == Clockins.DrawerOption.CashDrawerA && (rp.payment.isopendrawera ?? false))
                    || (explicitDrawerABCD == Clockins.DrawerOption.CashDrawerB && (rp.payment.isopendrawerb ?? false))
                    || (explicitDrawerABCD == Clockins.DrawerOption.CashDrawerC && (rp.payment.isopendrawerc ?? false))
                    || (explicitDrawerABCD == Clockins.DrawerOption.CashDrawerD && (rp.payment.isopendrawerd ?? false))
                    || rp.payment.isopencash == true)))
                    return;

                // secUser stays null unless a CheckLevel call below fills it, and the audit log
                // receives it as is.
                var allowNotAssigned = true; Users secUser = null;
                // A manual opening of a drawer other than the clock-in's own, or of one assigned
                // on a different register (drawercr id differs from CRID), needs the stronger
                // assign-for-any level; passing it clears allowNotAssigned so the ordinary check
                // below is skipped.
                if (manualKickOut && (drawerOptionENUM != DbVars.CurrentClockin.draweroptionEnum
                    || (DbVars.CurrentClockin.drawercr != null && DbVars.CurrentClockin.drawercr.id != DbVars.CRID)))
                {
                    if (!CheckLevel("secpro_assigncashdrawerforany", "Open Cash Drawer that is not assigned to you",
                           out secUser, true, true, true))
                        return;
                    allowNotAssigned = false;
                }
                // Otherwise manual openings need secpro_opencashdrawer and automatic ones
                // secpro_opencashdrawer_afterfinalization; manualKickOut is also passed as the two
                // flag arguments of CheckLevel.
                if (allowNotAssigned)
                {
                    if (manualKickOut)
                    {
                        if (!CheckLevel("secpro_opencashdrawer", null,
                               out secUser, manualKickOut, manualKickOut, true))
                            return;
                    }
                    else
                    {
                        if (!CheckLevel("secpro_opencashdrawer_afterfinalization", null,
                               out secUser, manualKickOut, manualKickOut, true))
                            return;
                    }
                }

                // The success flag is only used for the audit entry below; a failed opening is not
                // reported to the user here.
                var result = mcd.KickOut();

                // Only manual openings are written to the security log, storing the drawer letter,
                // the drawer enum as an int and SUCCESS or FAILURE.
                if (manualKickOut)
                {
                    var secLog = new SecLogs(FnNumbers.CashDrawer_KickOut, DbVars.session, DbVars.CurrentClockin, DbVars.receipt, secUser, manualKickOutComment, null, true)
                    {
                        avaluestr = logDrawerABCDLetter,
                        avalueint = (int?)explicitDrawerABCD,
                    };
                    secLog.bvaluestr = result ? "SUCCESS" : "FAILURE";
                    secLog.Save(null, false, null);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
        }

        /// <summary>
        /// Shows the drawer assignment dialog once a register is configured and a user is logged
        /// in, tested in that order.
        /// </summary>
        public static void Func_CashDrawer_AssignPopup()
        {
            try
            {
                if (DbVars.cashregister == null)
                {
                    GuiVars.SetActiveStatus("POS Number must be set!", true);
                    return;
                }
                if (!DbVars.IsLoggedIn)
                {
                    GuiVars.SetActiveStatus("You must be logged in!", true);
                    return;
                }

                GUIsHelper.ShowDialogFormMainAndDispose(new DrawerAssignForm());
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
        }

        /// <summary>
        /// Shows the drawer history dialog under the same register and login checks as the
        /// assignment popup.
        /// </summary>
        public static void Func_CashDrawer_History()
        {
            try
            {
                if (DbVars.cashregister == null)
                {
                    GuiVars.SetActiveStatus("POS Number must be set!", true);
                    return;
                }
                if (!DbVars.IsLoggedIn)
                {
                    GuiVars.SetActiveStatus("You must be logged in!", true);
                    return;
                }

                GUIsHelper.ShowDialogFormMainAndDispose(new DrawerHistoryForm());
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
            }
        }

        /// <summary>
        /// Moves a cashup to checked-out status; returns null when nothing is picked or the level
        /// check fails, otherwise the RR from ApplyCheckedOutStatus.
        /// </summary>
        public static RR Func_CashDrawer_Checkout(Cashups cashup)
        {
            try
            {
                // With no cashup given, the picker lists only active cashups, since only those can
                // be checked out.
                if (cashup == null)
                {
                    cashup = EntityPopup<Cashups>.Popup(null, new ReportsMgmtUC.CashupsUC { searchStatusActive = true, searchStatusCheckedOut = false, searchStatusCounted = false }) as Cashups;
                }
                if (cashup == null) return null;

                if (!CheckLevel("secpro_cashup_cashdrawer", "Check out " + cashup.DrawerPOSDisplay,
                    out var user, true, true, true))
                    return null;

                var r = Cashups.ApplyCheckedOutStatus(null, cashup, DbVars.session, DbVars.CurrentClockin);
                if (r.IsOk())
                {
                    MsgForm.ShowPopup(cashup.DrawerPOSDisplay + " has been checked out", false, true);
                }
                else
                {
                    MsgForm.ShowPopup(r.GetText() ?? "Check-out failure!", true, true);
                }

                return r;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return new(ex);
            }
        }

        /// <summary>
        /// Counts a drawer and then offers its cashup report; fnNr distinguishes a first count from
        /// CashDrawer_Count_Again, which may recount a counted cashup.
        /// </summary>
        public static RR Func_CashDrawer_Cashup(Cashups cashup, FnNumbers fnNr)
        {
            try
            {
                if (cashup == null)
                {
                    // The picker offers active and checked-out cashups; active ones are checked
                    // out on the way below.
                    cashup = EntityPopup<Cashups>.Popup(null, new ReportsMgmtUC.CashupsUC { searchStatusActive = true, searchStatusCheckedOut = true, searchStatusCounted = false }) as Cashups;
                }
                if (cashup == null) return null;

                if (!CheckLevel("secpro_cashup_cashdrawer", "Cashup " + cashup.DrawerPOSDisplay,
                    out var user, true, true, true))
                    return null;

                // The cashup is reloaded so that its status and float reflect the database rather
                // than the copy picked from the list, with its drawer's register that DrawerCrNr reads.
                cashup = Cashups.Get(null, cashup.id, "@");
                if (cashup == null) return null;

                // Counting a drawer that belongs to another register needs explicit confirmation;
                // declining returns null.
                if (DbVars.CRNR != cashup.DrawerCrNr)
                {
                    if (!YesNoForm.ShowPopup($"You are going to cashup a drawer from POS #{cashup.DrawerCrNr} - this is POS #{DbVars.CRNR}\n\nAre you sure you want to continue?").GetValueOrDefault())
                    {
                        return null;
                    }
                }

                RR r = null;
                // An active cashup must be checked out first; the nested call gets a non-null
                // cashup so it skips its picker, and its RR tag must be a Cashups or the count is
                // abandoned.
                if (cashup.IsActiveStatus)
                {
                    if (!YesNoForm.ShowPopup("Cashup not checked out. Do you want to check-out drawer now?").GetValueOrDefault())
                    {
                        return null;
                    }

                    var checkoutResult = Func_CashDrawer_Checkout(cashup);
                    if (checkoutResult.IsNotOk() || checkoutResult.GetTag() is not Cashups)
                        return null;
                    cashup = checkoutResult.GetTagAs<Cashups>();
                }

                // Counting runs for checked-out cashups, or for counted ones when recounting; a
                // cashup already counted without Count_Again skips straight to the report step
                // with r still null.
                if (cashup.IsCheckedOutStatus || (fnNr == FnNumbers.CashDrawer_Count_Again && cashup.IsCountedStatus))
                {
                    decimal? previousDrawerFloat = null;
                    // Without a float of its own, a cashup's opening cash is taken from the
                    // previous cashup of the same drawer type and register, so every earlier
                    // uncounted cashup there blocks counting.
                    if (cashup.floatcashuplog == null)
                    {
                        var prevNotCounted = Cashups.GetPreviousOfTheSameTypeNotCounted(null, cashup.nr, cashup.draweroptionEnum, cashup.drawercr);
                        if (prevNotCounted.IsNotNOE())
                        {
                            MsgForm.ShowPopup($"All {prevNotCounted.Count} previous cashups for {cashup.DrawerPOSDisplay} must be counted first", true, true);
                            return null;
                        }

                        previousDrawerFloat = Cashups.GetPreviousOfTheSameTypeDeclaredCash(null, cashup.nr, cashup.draweroptionEnum, cashup.drawercr);
                    }

                    // The drawer is opened only on the register that owns it; the automatic path
                    // is used, so the after-finalization level applies and nothing is logged.
                    if (DbVars.CRNR == cashup.DrawerCrNr)
                    {
                        Func_CashDrawer_KickOut(false, null, null, cashup.draweroptionEnum);
                    }

                    // Expected amounts are keyed by payment entity and compared below by its id
                    // against the declared totals.
                    var dictExpected = Cashups.GetExpectedPaymentAmounts(null, cashup, previousDrawerFloat, out var eTotBrutto, out var eTotVat);

                    var cashupShowExpectedAmounts = AppSetts.GetCachedBool("cashup_show_expected_amounts", true);
                    var cashupSetExpectedAmounts = AppSetts.GetCachedIntNullable("cashup_set_expected_amounts");
                    var cashup_allow_review_order_history = AppSetts.GetCachedBool("cashup_allow_review_order_history", true);

                    var f = new CashupDeclareForm(cashup, dictExpected, cashupShowExpectedAmounts, cashupSetExpectedAmounts, cashup_allow_review_order_history);
                    f.ShowDialogFormMainAndDispose();
                    // A cancelled declare form, or one without payment results, ends the flow
                    // without changing the cashup.
                    if (!f.IsSuccess || f.ResultCachupPayments == null) return null;

                    string resultComment = null;
                    // Each expected amount is compared with the declared total for the same
                    // payment, a missing declaration counting as zero; matched entries are
                    // removed, so any non-zero leftover is a payment declared without an
                    // expectation. Example: expected cash 100 and card 50, declared cash 100, card
                    // 50 and voucher 10: both loop checks pass, voucher 10 remains, so a
                    // difference is flagged.
                    if (dictExpected != null)
                    {
                        var anyDifference = false;
                        // ToDictionary throws ArgumentException if two declared lines share a
                        // PaymentId; the outer catch then handles it.
                        var dictDeclared = f.ResultCachupPayments.ToDictionary(cp => cp.PaymentId, cp => cp.total_brutto);
                        foreach (var kvp in dictExpected)
                        {
                            var expectedPayment = kvp.Value;
                            var declaredPayment = dictDeclared.TryGetValueOrDefault(kvp.Key.id, decimal.Zero);
                            if (declaredPayment != expectedPayment)
                            {
                                anyDifference = true;
                                break;
                            }

                            dictDeclared.Remove(kvp.Key.id);
                        }

                        if (!anyDifference)
                        {
                            if (dictDeclared.Any(dp => dp.Value != decimal.Zero))
                            {
                                anyDifference = true;
                            }
                        }

                        if (anyDifference)
                        {
                            // On any mismatch the user is asked for a comment, which is stored
                            // with the counted status.
                            TouchKeyboardPopup.ShowPopup("Declared amounts do not match! Please write a comment", null, out resultComment);
                        }
                    }

                    // The final boolean marks the call as a recount when fnNr is
                    // CashDrawer_Count_Again.
                    r = Cashups.ApplyCountedStatus(null, cashup, fnNr, DbVars.session, 
                        DbVars.CurrentClockin, f.ResultCachupPayments, previousDrawerFloat, resultComment, fnNr == FnNumbers.CashDrawer_Count_Again, user);
                    if (r.IsNotOk() || r.GetTag() is not Cashups)
                        return null;
                    cashup = r.GetTagAs<Cashups>();
                }

                // The report is offered whenever the cashup ends up counted, including the
                // skipped-count case above.
                if (cashup.IsCountedStatus)
                {
                    var reports = BaseReportUI.CreateRunAt(null, false, false, true, Reports.ReportType.Drawer_Cashup,
                    "Drawer Cashup", "#" + cashup.name, false,
                    new ReportFilters(ReportFilters.ReportFilterType.Cashup, new[]{
                    new ReportFilters.ReportFilterValues(ReportFilters.ReportFilterType.Cashup, cashup), }));

                    // One confirmation covers all visible reports, each of which is then opened in
                    // its own preview.
                    if (reports.Any(r => r.RunVisible))
                    {
                        if (YesNoForm.ShowPopup($"Print Drawer Cashup #{cashup.name}?").GetValueOrDefault())
                        {
                            foreach (var report in reports.Where(r => r.RunVisible))
                            {
                                ReportPreviewForm.Popup(report);
                            }
                        }
                    }
                }

                return r;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return new(ex);
            }
        }

        /// <summary>
        /// Returns a checked-out or counted cashup to active status after the cashup security
        /// check, showing the outcome in a popup.
        /// </summary>
        public static RR Func_CashDrawer_BackToActive(Cashups cashup)
        {
            try
            {
                if (cashup == null)
                {
                    cashup = EntityPopup<Cashups>.Popup(null, new ReportsMgmtUC.CashupsUC { searchStatusActive = false, searchStatusCheckedOut = true, searchStatusCounted = true }) as Cashups;
                }
                if (cashup == null) return null;

                if (!CheckLevel("secpro_cashup_cashdrawer", "Back to Active " + cashup.DrawerPOSDisplay,
                    out var user, true, true, true))
                    return null;

                var r = Cashups.BackToActiveStatus(null, cashup, true, user);
                if (r.IsOk())
                {
                    MsgForm.ShowPopup(cashup.DrawerPOSDisplay + " has been rolled back to Active status", false, true);
                }
                else
                {
                    MsgForm.ShowPopup(r.GetText() ?? "Back to Active failure!", true, true);
                }
                return r;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return new(ex);
            }
        }

        /// <summary>
        /// Returns a counted cashup to checked-out status; the picker lists only counted cashups.
        /// </summary>
        public static RR Func_CashDrawer_BackToCheckOut(Cashups cashup)
        {
            try
            {
                if (cashup == null)
                {
                    cashup = EntityPopup<Cashups>.Popup(null, new ReportsMgmtUC.CashupsUC { searchStatusActive = false, searchStatusCheckedOut = false, searchStatusCounted = true }) as Cashups;
                }
                if (cashup == null) return null;

                if (!CheckLevel("secpro_cashup_cashdrawer", "Back to Check Out " + cashup.DrawerPOSDisplay,
                    out var user, true, true, true))
                    return null;

                var r = Cashups.BackToCheckOutStatus(null, cashup, true, user);
                if (r.IsOk())
                {
                    MsgForm.ShowPopup(cashup.DrawerPOSDisplay + " has been rolled back to Check Out status", false, true);
                }
                else
                {
                    MsgForm.ShowPopup(r.GetText() ?? "Back to Check Out failure!", true, true);
                }
                return r;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return new(ex);
            }
        }

        /// <summary>
        /// Sets the float of the current user's drawer; valObject supplies the amount pre-filled in
        /// the entry form.
        /// </summary>
        public static RR Func_CashDrawer_Float(object valObject)
        {
            try
            {
                // Drawer validation runs as a manual operation; a false result aborts with null.
                if (!CashDrawer_ValidateKickPaidInOut_RAW(null, "Set Float", true, out var mcd,
                    out var drawerOptionENUM, out var explicitDrawerABCD, out var logDrawerABCDLetter))
                    return null;

                // A job-level setting can disable floats for the current job; with no current job
                // this check is skipped.
                if (DbVars.CurrentUserJob != null && !AppSetts.GetCachedBool("allowtousefloat", true, null, DbVars.CurrentUserJob, null))
                {
                    GuiVars.SetActiveStatus($"Float is disabled for '{DbVars.CurrentUserJob.name}' job!", true);
                    return null;
                }

                if (!CheckLevel("secpro_paidinout", "Set Float", out var user,
                    true, true, true))
                    return null;

                // If the active cashup for the clock-in's drawer already has a float, the change
                // must be confirmed; a public drawer is looked up on this register, otherwise on
                // the drawer's assigned register.
                var curClockin = DbVars.CurrentClockin;
                if (curClockin?.draweroptionEnum != null)
                {
                    var cr = curClockin.IsPublicCashDrawer ? DbVars.cashregister : curClockin.drawercr;
                    if (cr != null)
                    {
                        var existCashup = Cashups.GetActive(null, curClockin.eod, curClockin.draweroptionEnum.Value, cr);
                        if (existCashup != null && existCashup.floatcashuplog != null)
                        {
                            // Example: a float of 150 with comment "morning" displays as "150.00
                            // (morning)"; without a comment only the amount is shown.
                            var existCommentStr = $"{existCashup.FloatCashupLogTotalBrutto:N2}" + (!string.IsNullOrEmpty(existCashup.FloatCashupLogComment) ? " (" + existCashup.FloatCashupLogComment + ")" : null);
                            if (!YesNoForm.ShowPopup($"Cash Float is already set to {existCommentStr}\nAre you sure that you want to change it?").GetValueOrDefault())
                            {
                                return null;
                            }
                        }
                    }
                }

                // The drawer is opened and logged with the comment "Float" before the amount is
                // entered, so it stays open even if the entry is cancelled.
                Func_CashDrawer_KickOut(true, "Float");

                var paidValue = valObject.Object2Decimal();
                string floatComment = null;
                var texRequired = AppSetts.GetCachedBool("float_descr_required", false);
                // Whether a description must accompany the amount is read from the
                // float_descr_required setting.
                var resultForm = DecimalForm.ShowPopupExt("Float:", "0.00", paidValue, 0M, null, false, true, true, true, null, texRequired);
                if (resultForm == null) return null;

                paidValue = resultForm.ResultDecimal;
                floatComment = resultForm.ResultComment;
                // A cancelled or empty entry returns null and a negative amount is rejected; zero
                // is accepted.
                if (paidValue == null) return null;
                if (paidValue < 0M)
                {
                    GuiVars.SetActiveStatus($"Float amount {paidValue.Value:N2} cannot be negative!", true);
                    return null;
                }

                // The float is recorded as a Float cashup log; on success the RR tag is that log,
                // whose cashup names the drawer in the message and which is printed when
                // paid_inout_print_receipt is on.
                var r = Cashups.SetFloatPaidInOut(null, null, DbVars.session, DbVars.CurrentClockin, DbVars.cashregister,
                    CashupLogs.CashupLogType.Float, paidValue.Value, floatComment);
                if (r.IsOk())
                {
                    var cl = r.GetTag() as CashupLogs;
                    if (cl != null)
                    {
                        MsgForm.ShowPopup($"Float {paidValue.Value:N2} has been set for {cl.cashup.DrawerPOSDisplay}", false, true);
                        if (AppSetts.GetCachedBool("paid_inout_print_receipt", true))
                        {
                            PrintLoop_PaidInOutFloat(cl, DeviceManager.MyReceiptPrinter);
                        }
                    }
                }
                else
                {
                    MsgForm.ShowPopup(r.GetText() ?? "Float failure!", true, true);
                }

                return r;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(MainHelper));
                return new(ex);
            }
        }
    }
}
