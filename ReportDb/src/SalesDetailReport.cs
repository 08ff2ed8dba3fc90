/*
 * Builds a sales detail report with one row per active payment of each matching receipt, or one
 * row for a receipt with no active payment. GetDataTotalCount and GenerateDataPage take the same
 * filter arguments, and both build their receipt query through PrepareCriteria; ListData loads one
 * page of receipts and Generate_RPayments flattens it into RPaymentSum rows. The shared
 * RPaymentSums list is emptied by GenerateData before each run and then feeds the RDLC data
 * source, the text Y-report, the receipt totals and JSON export and import. Dates are filtered in
 * UTC in the query, while each row stores the local finalized time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;

using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.Transform;
using NHibernate.Util;

using Microsoft.Reporting.WinForms;

using StandardPure;
using StandardUtilities;
using StandardDataDb;
using StandardDataDb.Entities;
using static StandardDataDb.Api.ReportObj;
using StandardDataDb.Translate;


using static StandardUtilities.DateHelper;


namespace ReportDb.ReportsUI {
    /// <summary>
    /// Weekday and finished or pending checks are applied in memory after loading, while every
    /// other filter runs in the database query.
    /// </summary>
    public class SalesDetailReport : BaseReportUI {


        #region Constructor

        public SalesDetailReport (Reports report, List<ReportFilters> reportFilters, LocalReport lp) : base (report, reportFilters, lp) {
            // NOP
        }

        #endregion


        // Data Entity

        public class RPaymentSum {

            public RPaymentSum () {
                // NOP
            }

            /// <summary>
            /// Receipt must not be null, since it is dereferenced directly; a null rpayment leaves
            /// every rpayment_ property null, which marks a receipt with no active payment.
            /// </summary>
            public RPaymentSum (RPayments rpayment, Receipts receipt) {
                // Payment name, customer name and room display are joined with newlines through
                // StrHelper.JoinNotNOE; Report2String turns the newlines back into spaces for
                // one-line printing.
                rpayment_PaymentName = rpayment != null ? StrHelper.JoinNotNOE ("\n"
                    , rpayment.PaymentName_BPDisplay
                    , rpayment.CustomerName
                    , rpayment.HmsRoomDisplay
                ) : null;
                rpayment_total_brutto = rpayment?.total_brutto;
                rpayment_base_brutto = rpayment?.base_brutto;
                rpayment_cashback_brutto = rpayment?.cashback_brutto;
                rpayment_tip_brutto = rpayment?.tip_brutto;
                rpayment_displayweight = rpayment?.displayweight;
                receipt_id = receipt.id;
                // Falls back to the modified time when the receipt has no finalized time, then
                // converts it to local time for display and ordering.
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime ();
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_UserName = receipt.ClockinUserReportName;
                receipt_CustomerName = receipt.DeliveryCustomerName;
                receipt_DrawerPOSDisplay = receipt.DrawerPOSDisplay;
                receipt_DeskAndSeatName = receipt.DeskAndSeatName;
                receipt_total_brutto = receipt.total_brutto;
                receipt_total_discount_brutto = receipt.total_discount_brutto;

            }

            public string rpayment_PaymentName {
                get; set;
            }

            public decimal? rpayment_total_brutto {
                get; set;
            }

            public decimal? rpayment_base_brutto {
                get; set;
            }

            public decimal? rpayment_cashback_brutto {
                get; set;
            }

            public decimal? rpayment_tip_brutto {
                get; set;
            }

            /// <summary>
            /// Used by Report2String to order the payments printed under one receipt.
            /// </summary>
            public int? rpayment_displayweight {
                get; set;
            }

            public Guid receipt_id {
                get; set;
            }

            public DateTime receipt_finalized {
                get; set;
            }

            public string receipt_Number {
                get; set;
            }

            public string receipt_UrlEntityId {
                get; set;
            }

            public string receipt_UserName {
                get; set;
            }

            public string receipt_CustomerName {
                get; set;
            }

            public string receipt_DrawerPOSDisplay {
                get; set;
            }

            public string receipt_DeskAndSeatName {
                get; set;
            }

            /// <summary>
            /// Receipt-level totals are copied onto every payment row of that receipt, so any sum
            /// over them must first reduce the rows to one per receipt_id.
            /// </summary>
            public decimal receipt_total_brutto {
                get; set;
            }

            public decimal receipt_total_discount_brutto {
                get; set;
            }

        };


        // Lists

        List<RPaymentSum> RPaymentSums = new List<RPaymentSum> ();


        public override string ReportEmbeddedResource => "ReportDb.rdl.SalesDetailReport.rdlc";

        public override bool IsFullPreviewAvailable => true;

        public override bool IsReceiptPreviewAvailable => true;


        /// <summary>
        /// Registers the report object itself as the single row of "reportDS", so its public
        /// properties such as the receipt totals reach the layout, and the payment rows as
        /// "rpaymentsDS"; the names must match the datasets in the embedded RDLC.
        /// </summary>
        public override LocalReport SetLocalReport (LocalReport lp, bool setLocalInstance = true) {
            lp = base.SetLocalReport (lp, setLocalInstance);
            lp.DataSources.Add (new ReportDataSource ("reportDS", new List<SalesDetailReport> () { this }));
            lp.DataSources.Add (new ReportDataSource ("rpaymentsDS", RPaymentSums));
            return lp;
        } // SetLocalReport


        public static List<ReportFilters.ReportFilterType> SupportedFilterTypes =>
            new List<ReportFilters.ReportFilterType> () { ReportFilters.ReportFilterType.Date_Range, ReportFilters.ReportFilterType.Time_Range, ReportFilters.ReportFilterType.EOD_Range, ReportFilters.ReportFilterType.Clockin_No, ReportFilters.ReportFilterType.Cashup, ReportFilters.ReportFilterType.Order_Status };


        /// <summary>
        /// Rows are cleared before the base generation so a second run does not append to the
        /// first; any exception is logged and reported as false.
        /// </summary>
        protected override bool GenerateData () {
            try {
                RPaymentSums.Clear ();
                return base.GenerateData ();
            } catch (Exception ex) {
                TraceHelper.Ex (ex, typeof (SalesDetailReport), false, false);
                return false;
            }
        } // GenerateData


        /// <summary>
        /// Returns the number of receipts on the page, not the number of rows added; an empty page
        /// gives 0, and a null list from a failed ListData gives -1.
        /// </summary>
        protected override int GenerateDataPage (Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize) {
            IList<Receipts> receiptList = ListData (eod, clockin, cashup, fromDate, toDate, fromTime, toTime, pageindex, pagesize);
            if (LinqHelper.IsNOE (receiptList)) {
                // return -1 on error, or 0 on no receipts found
                return receiptList != null ? receiptList.Count : -1;
            }
            Generate_RPayments (receiptList);
            return receiptList.Count;
        } // GenerateDataPage


        /// <summary>
        /// A receipt passes the weekday filter when it has no local finalized time, when no
        /// weekdays are selected, or when its weekday is selected. Receipts without active payments
        /// add one row whatever the finished and pending flags say. Exceptions are logged and
        /// swallowed, so a page can stop partly processed.
        /// </summary>
        void Generate_RPayments (IList<Receipts> receipts) {
            try {
                List<DayOfWeek> dows = GetDayOfWeeks ();
                foreach (var r in receipts) {
                    DayOfWeek? dow = r.finalizedLocal?.DayOfWeek;
                    if (dow == null || !LinqHelper.IsNotNOE (dows) || dows.Contains ((DayOfWeek) dow)) {
                        if (r.ContainsActiveRPayments) {
                            foreach (var p in r.rpayments.Where (p => p.IsActiveStatus)) {
                                // Each active payment is kept only when its receipt's status
                                // matches a selected sales kind; with neither flag set, no payment
                                // rows are added.
                                if ((IsContainsFinishedSales && p.receipt.IsFinishedStatus) || (IsContainsPendingSales && p.receipt.IsPendingStatus)) {
                                    RPaymentSum rs = new RPaymentSum (p, p.receipt);
                                    RPaymentSums.Add (rs);
                                }
                            }
                        } else {
                            RPaymentSum rs = new RPaymentSum (null, r);
                            RPaymentSums.Add (rs);
                        }
                    }
                }
            } catch (Exception ex) {
                TraceHelper.Ex (ex, typeof (SalesDetailReport), false, false);
            }
        } // Generate_RPayments


        #region Print


        /***** Y-Report *****/


        public override string Report2String (LType ltype) {
            try {
                StringBuilder builder = new StringBuilder ();
                builder.Append (base.Report2String (ltype));
                #region Payments
                builder.Append (Print2String.GenTextB ("PAYMENTS\n", ltype, true));
                builder.Append ("==========================================\n");
                // Rows are ordered by finalized time before grouping, and GroupBy keeps the order
                // of first appearance, so receipts print chronologically; the receipt number and
                // time come from the group's first row.
                foreach (var rg in RPaymentSums.OrderBy (v => v.receipt_finalized).GroupBy (v => v.receipt_id)) {
                    RPaymentSum rs = rg.First ();
                    // The receipt number is left-aligned in 19 characters after "#" and the time
                    // right-aligned in 22 using the general "G" date format.
                    builder.AppendFormat ("#{0,-19}{1,22:G}\n", rs.receipt_Number, rs.receipt_finalized);
                    foreach (var v in rg.OrderBy (v => v.rpayment_displayweight)) {
                        // Amount is base plus tip, leaving out cashback; for example base 10.00
                        // and tip 1.50 prints 11.50. A row with no payment has both null, so the
                        // sum is null and the amount column is empty.
                        builder.AppendFormat ("   {0,-10:0.00} {1}\n", v.rpayment_base_brutto + v.rpayment_tip_brutto, v.rpayment_PaymentName?.Replace ("\n", " "));
                    }
                }
                builder.Append ("------------------------------------------\n");
                // Sum over nullable decimals skips nulls, so payment-less receipts add nothing;
                // rows of 11.50 and 20.00 give 31.50.
                builder.Append (Print2String.GenTextB (string.Format ("{0,-29}{1,13:0.00}\n", "PAYMENTS TOTAL", RPaymentSums.Sum (b => b.rpayment_base_brutto + b.rpayment_tip_brutto)), ltype, true));
                builder.Append ("\n\n");
                #endregion
                builder.Append (base.Report2String_End (ltype));
                return builder.ToString ();
            } catch (Exception ex) {
                TraceHelper.Ex (ex, typeof (SalesDetailReport), false, false);
                // Null is returned instead of partial text when any step throws.
                return null;
            }
        } // Report2String


        #endregion // Print


        // helpers


        IQueryOver<Receipts, Receipts> PrepareCriteria (ISession isess, IQueryOver<Receipts, Receipts> cri, Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime) {
            // The clockin alias lets the end-of-day and user filters below reach clockin columns;
            // JoinAlias uses an inner join by default, so receipts without a clockin are never
            // selected.
            Clockins As_clockin = null;
            cri.JoinAlias (r => r.clockin, () => As_clockin);
            // Only receipts with one of the listed type and status codes are counted, before any
            // user filter is applied.
            cri.Where (r =>
                (r.type == 0 || r.type == 1 || r.type == 20) && (r.status == 255 || r.status == 0));
            if (eod != null) {
                cri.Where (r => As_clockin.eod == eod);
            }
            if (clockin != null) {
                cri.Where (r => r.clockin == clockin);
            }
            if (cashup != null) {
                cri.Where (r => r.cashup == cashup);
            }
            if (fromDate != null) {
                // Date bounds are converted to UTC and passed through ValidateSqlMin or
                // ValidateSqlMax; fromDate is inclusive and toDate exclusive.
                cri.Where (r => r.finalized >= fromDate.Value.ToUniversalTime ().ValidateSqlMin ());
            }
            if (toDate != null) {
                cri.Where (r => r.finalized < toDate.Value.ToUniversalTime ().ValidateSqlMax ());
            }
            // Time bounds are converted to UTC because they are compared with the hour and minute
            // of the stored finalized value; seconds are ignored.
            DateTime? fromTimeUTC = fromTime.ToUniversalTime ();
            DateTime? toTimeUTC = toTime.ToUniversalTime ();
            // A start later than the end means the window wraps midnight, so the two bounds are
            // ORed: from 22:00 to 02:00 keeps 23:15 and 01:30 but drops 12:00.
            if (fromTimeUTC != null && toTimeUTC != null && (fromTimeUTC.Value.TimeOfDay > toTimeUTC.Value.TimeOfDay)) {
                cri.Where (r =>
                    (r.finalized.Value.Hour > fromTimeUTC.Value.Hour || (r.finalized.Value.Hour == fromTimeUTC.Value.Hour && r.finalized.Value.Minute >= fromTimeUTC.Value.Minute))
                    || (r.finalized.Value.Hour < toTimeUTC.Value.Hour || (r.finalized.Value.Hour == toTimeUTC.Value.Hour && r.finalized.Value.Minute < toTimeUTC.Value.Minute))
                );
            } else {
                // Otherwise each given bound is applied on its own and ANDed: from 08:30 to 17:00
                // keeps 08:30 through 16:59, start inclusive and end exclusive.
                if (fromTimeUTC != null) {
                    cri.Where (r =>
                        (r.finalized.Value.Hour > fromTimeUTC.Value.Hour || (r.finalized.Value.Hour == fromTimeUTC.Value.Hour && r.finalized.Value.Minute >= fromTimeUTC.Value.Minute))
                    );
                }
                if (toTimeUTC != null) {
                    cri.Where (r =>
                        (r.finalized.Value.Hour < toTimeUTC.Value.Hour || (r.finalized.Value.Hour == toTimeUTC.Value.Hour && r.finalized.Value.Minute < toTimeUTC.Value.Minute))
                    );
                }
            }
            // check filters, to limit the number of records
            var pLvls = GetPriceLevels ();
            if (LinqHelper.IsNotNOE (pLvls)) {
                cri.WhereRestrictionOn (r => r.pricelvl).IsIn (pLvls);
            }
            // The session join is added for every query, and as an inner join it drops receipts
            // without a session even when no register or revenue center filter is set.
            Sessions As_session = null;
            cri.JoinAlias (r => r.session, () => As_session);
            var revCenters = GetRevCenters ();
            if (LinqHelper.IsNotNOE (revCenters)) {
                // The revenue center is reached through the cash register of the receipt's
                // session.
                cri.JoinQueryOver (r => As_session.cashregister).WhereRestrictionOn (c => c.revcenter).IsIn (revCenters);
            }
            var cashrs = GetCashRegisters ();
            if (LinqHelper.IsNotNOE (cashrs)) {
                cri.WhereRestrictionOn (r => As_session.cashregister).IsIn (cashrs);
            }
            var users = GetUsers ();
            if (LinqHelper.IsNotNOE (users)) {
                cri.WhereRestrictionOn (r => As_clockin.user).IsIn (users);
            }
            var openusers = GetOpenUsers ();
            if (LinqHelper.IsNotNOE (openusers)) {
                // The creating session is joined only when an opening-user filter is set, so
                // unfiltered queries avoid that join.
                Sessions As_createsession = null;
                cri.JoinAlias (r => r.createsession, () => As_createsession);
                cri.WhereRestrictionOn (r => As_createsession.user).IsIn (openusers);
            }
            var custs = GetCustomers ();
            if (LinqHelper.IsNotNOE (custs)) {
                cri.WhereRestrictionOn (r => r.customer).IsIn (custs);
            }
            var payts = GetPayments ();
            var oncs = GetOnAccounts ();
            if (LinqHelper.IsNotNOE (payts) || LinqHelper.IsNotNOE (oncs)) {
                // different filter uses same table RPayments
                // A single payment subquery serves both the payment and on-account filters, so both
                // conditions must hold on the same active (status 0) payment row. It also drops
                // receipts that have no such payment, and lists one with several of them once.
                var rpaymentsQuery = QueryOver.Of<RPayments> ().Where (p => p.status == 0);
                if (!LinqHelper.IsNOE (payts)) {
                    rpaymentsQuery.WhereRestrictionOn (p => p.payment).IsIn (payts);
                }
                if (!LinqHelper.IsNOE (oncs)) {
                    rpaymentsQuery.WhereRestrictionOn (p => p.customer).IsIn (oncs);
                }
                cri.WithSubquery.WhereProperty (r => r.id).In (rpaymentsQuery.Select (p => p.receipt.id));
            }
            return cri;
        } // PrepareCriteria


        /// <summary>
        /// Counts receipts with the same criteria as ListData, returning -1 on failure; because the
        /// weekday and finished or pending checks run later in memory, this count can exceed the
        /// number of receipts that produce rows.
        /// </summary>
        protected override int GetDataTotalCount (Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime) {
            return new DbScope ().RunBodyTransaction (dbs => {
                return PrepareCriteria (dbs.NhSession
                    , dbs.QueryOver<Receipts> (QueryTimeoutSeconds)
                    , eod, clockin, cashup, fromDate, toDate, fromTime, toTime
                ).RowCount ();
            }, typeof (SalesDetailReport), false, null, ex => -1);
        } // GetDataTotalCount


        /// <summary>
        /// Selects the page as ids first, ordered by idx, then loads those receipts with eager
        /// fetches. Paging on the id subquery keeps Skip and Take on receipts rather than on joined
        /// payment rows, and DistinctRootEntity removes the duplicate receipts the rpayments join
        /// returns. Page 2 of size 100 skips 200 ids and takes 100; on failure the exception is
        /// stored, IsFailure set and null returned.
        /// </summary>
        IList<Receipts> ListData (Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize) {
            return new DbScope ().RunBodyTransaction (dbs => {
                // prepare a qery for selectinng all receipts on the current page
                var qid = DbScope.DetachedQueryOver<Receipts> (false);
                PrepareCriteria (dbs.NhSession, qid, eod, clockin, cashup, fromDate, toDate, fromTime, toTime);
                qid.Select (r => r.id).OrderBy (r => r.idx).Asc.Skip (pageindex * pagesize).Take (pagesize);
                // fetch data required for the report
                return dbs.QueryOver<Receipts> (QueryTimeoutSeconds)
                    .WithSubquery.WhereProperty (r => r.id).In (qid)
                    .Fetch (SelectMode.Fetch, r => r.customer).Fetch (SelectMode.Fetch, r => r.clockin).Fetch (SelectMode.Fetch, r => r.clockin.user)
                    .Fetch (SelectMode.Fetch, r => r.cashup).Fetch (SelectMode.Fetch, r => r.cashup.drawercr)
                    .Fetch (SelectMode.Fetch, r => r.desk).Fetch (SelectMode.Fetch, r => r.rpayments)
                    .TransformUsing (Transformers.DistinctRootEntity)
                    .OrderBy (r => r.idx).Asc.List ();
            }, typeof (SalesDetailReport), false, null, ex => { FailureException = ex; IsFailure = true; return null; });
        } // ListData


        #region Calculated values for reporting


        /// <summary>
        /// A receipt with three payment rows contributes its total once, taken from its first row.
        /// </summary>
        public decimal ReceiptTotalBrutto_Total => RPaymentSums.GroupBy (p => p.receipt_id).Select (g => g.First ()).Sum (r => r.receipt_total_brutto);

        public decimal ReceiptTotalDiscountBrutto_Total => RPaymentSums.GroupBy (p => p.receipt_id).Select (g => g.First ()).Sum (r => r.receipt_total_discount_brutto);

        #endregion


        #region Export & Import


        /// <summary>
        /// The same name is written on export and matched on import, so changing it makes earlier
        /// exports unreadable as rows.
        /// </summary>
        const string RPaymentSumsSectionName = "RPaymentSums";


        public override List<ReportSection> ExportDataSectionsToJSON () {
            return new List<ReportSection> () {
                CreateJsonSection (RPaymentSumsSectionName, RPaymentSums),
            };
        } // ExportDataSectionsToJSON


        /// <summary>
        /// Returns false only for a null or empty section list. Only JSON or gzipped JSON sections
        /// are read and other names are ignored; the rows are cleared only when a matching section
        /// is found, so an import without one keeps the current rows, and with two matching
        /// sections the last one wins.
        /// </summary>
        public override bool ImportDataSectionsFromJSON (List<ReportSection> reportSections) {
            if (LinqHelper.IsNOE (reportSections)) {
                return false;
            }
            // import all sections
            foreach (var reportSection in reportSections.Where (s => s.IsRawDataFormatJson () || s.IsRawDataFormatGzipJson ())) {
                if (reportSection.Name == RPaymentSumsSectionName) {
                    RPaymentSums.Clear ();
                    var list = DeserializeJsonSection<List<RPaymentSum>> (reportSection);
                    if (LinqHelper.IsNotNOE (list)) {
                        RPaymentSums.AddRange (list);
                    }
                }
            }
            return true;
        } // ImportDataSectionsFromJSON


        #endregion // Export & Import


    } // SalesDetailReport


} // ReportDb.ReportsUI
