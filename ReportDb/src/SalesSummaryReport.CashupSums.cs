/*
 * Turns report entities into flat rows for the sales summary printout, each class copying the
 * fields it needs into plain properties whose names are prefixed by their source entity.
 * ItemTransferSum and SplitCheckSum build the same row from a security log entry plus the receipt
 * it came from and the optional receipt it went to. CashupSum is filled in steps: its constructor
 * pairs a cashup with a payment, BakeCashup adds the cashup's descriptive fields, and the callers
 * set the amount properties, from which the derived totals and the over/short difference are
 * worked out on read. CashupLogSum and PendingSum copy a cashup log entry or a receipt in a single
 * constructor call.
 */
using StandardDataDb.Entities;
using StandardUtilities;
using Microsoft.Reporting.WinForms;
using System;
using System.Drawing.Printing;


namespace ReportDb.ReportsUI
{
    public partial class SalesSummaryReport : BaseReportUI
    {
        //Print processing class
        #region ItemTransferSum
        public partial class ItemTransferSum
        {
            /// <summary>
            /// Copies the log entry and both receipts into flat values. receiptFrom is read without
            /// a null check, so it must be given; receiptTo may be null, and then every To field
            /// stays null.
            /// </summary>
            public ItemTransferSum(SecLogs seclog, Receipts receiptFrom, Receipts receiptTo)
            {
                seclog_created = seclog.createdLocal;
                seclog_ParentId = seclog.ParentId;

                seclog_UserId = seclog.UserId;
                seclog_UserName = seclog.UserReportName;
                seclog_ExeUserName = seclog.ExeUserReportName;
                // Falls back to the log's plain ArticleName when RItemArticleName is null, so the
                // column is filled for either kind of entry.
                seclog_RItemArticleName = seclog.RItemArticleName ?? seclog.ArticleName;
                seclog_FunctionInfoAB = seclog.FunctionInfoAB;

                seclog_FromReceiptId = receiptFrom.id;
                seclog_FromReceiptNumber = receiptFrom.Number;
                seclog_FromReceiptUrlEntityId = receiptFrom.urlEntityId;
                seclog_ToReceiptNumber = receiptTo?.Number;
                seclog_ToReceiptUrlEntityId = receiptTo?.urlEntityId;

                seclog_FromTabTagTableNrInfo = receiptFrom.TabTagTableNrInfo;
                seclog_ToTabTagTableNrInfo = receiptTo?.TabTagTableNrInfo;

                seclog_comment = seclog.comment;
            }

            public DateTime seclog_created { get; set; }
            /// <summary>
            /// Drops the time of day from seclog_created, so all rows from one local day share a
            /// value, for example 14:35 on a day becomes midnight of that day.
            /// </summary>
            public DateTime seclog_created_day
            {
                get
                {
                    return seclog_created.Date;
                }
            }
            public Guid? seclog_ParentId { get; set; }
            public Guid seclog_UserId { get; set; }
            public string seclog_UserName { get; set; }
            public string seclog_ExeUserName { get; set; }
            public string seclog_RItemArticleName { get; set; }
            public string seclog_FunctionInfoAB { get; set; }
            public Guid seclog_FromReceiptId { get; set; }
            public string seclog_FromReceiptNumber { get; set; }
            public string seclog_FromReceiptUrlEntityId { get; set; }
            public string seclog_ToReceiptNumber { get; set; }
            public string seclog_ToReceiptUrlEntityId { get; set; }
            public string seclog_FromTabTagTableNrInfo { get; set; }
            public string seclog_ToTabTagTableNrInfo { get; set; }
            public string seclog_comment { get; set; }
        }
        #endregion

        //Print processing class
        #region SplitCheckSum
        public class SplitCheckSum
        {
            public SplitCheckSum()
            {

            }

            /// <summary>
            /// Fills the same fields in the same way as the ItemTransferSum constructor:
            /// receiptFrom must not be null, and a null receiptTo leaves the To fields null. The
            /// parameterless constructor above leaves every field at its default.
            /// </summary>
            public SplitCheckSum(SecLogs seclog, Receipts receiptFrom, Receipts receiptTo)
            {
                seclog_created = seclog.createdLocal;
                seclog_ParentId = seclog.ParentId;

                seclog_UserId = seclog.UserId;
                seclog_UserName = seclog.UserReportName;
                seclog_ExeUserName = seclog.ExeUserReportName;
                seclog_RItemArticleName = seclog.RItemArticleName ?? seclog.ArticleName;
                seclog_FunctionInfoAB = seclog.FunctionInfoAB;

                seclog_FromReceiptId = receiptFrom.id;
                seclog_FromReceiptNumber = receiptFrom.Number;
                seclog_FromReceiptUrlEntityId = receiptFrom.urlEntityId;
                seclog_ToReceiptNumber = receiptTo?.Number;
                seclog_ToReceiptUrlEntityId = receiptTo?.urlEntityId;

                seclog_FromTabTagTableNrInfo = receiptFrom.TabTagTableNrInfo;
                seclog_ToTabTagTableNrInfo = receiptTo?.TabTagTableNrInfo;

                seclog_comment = seclog.comment;
            }

            public DateTime seclog_created { get; set; }
            public DateTime seclog_created_day
            {
                get
                {
                    return seclog_created.Date;
                }
            }
            public Guid? seclog_ParentId { get; set; }
            public Guid seclog_UserId { get; set; }
            public string seclog_UserName { get; set; }
            public string seclog_ExeUserName { get; set; }
            public string seclog_RItemArticleName { get; set; }
            public string seclog_FunctionInfoAB { get; set; }
            public Guid seclog_FromReceiptId { get; set; }
            public string seclog_FromReceiptNumber { get; set; }
            public string seclog_FromReceiptUrlEntityId { get; set; }
            public string seclog_ToReceiptNumber { get; set; }
            public string seclog_ToReceiptUrlEntityId { get; set; }
            public string seclog_FromTabTagTableNrInfo { get; set; }
            public string seclog_ToTabTagTableNrInfo { get; set; }
            public string seclog_comment { get; set; }
        }
        #endregion

        //Print processing class
        #region CashupSum
        public class CashupSum
        {
            public CashupSum()
            {

            }

            /// <summary>
            /// Adds the cashup's number, drawer display, status and comment to a row. The (Cashups,
            /// Payments) constructor sets only cashup_id, so those fields stay empty unless this is
            /// also called.
            /// </summary>
            public void BakeCashup(Cashups c)
            {
                cashup_id = c.id;
                cashup_nr = c.nr;
                cashup_DrawerPOSDisplay = c.DrawerPOSDisplay;
                cashup_status = c.StatusName;
                cashup_comment = c.comment;
            }

            /// <summary>
            /// Starts one row per cashup and payment method pair. All amounts start at zero or null
            /// and are set afterwards by the caller.
            /// </summary>
            public CashupSum(Cashups c, Payments p)
            {
                cashup_id = c.id;
                payment_id = p.id;
                payment_name = p.name;
                payment_displayweight = p.displayweight;
                payment_IsDefaultCurrency = p.IsDefaultCurrency;
            }

            public Guid cashup_id { get; set; }
            public int cashup_nr { get; set; }
            public string cashup_DrawerPOSDisplay { get; set; }
            public string cashup_status { get; set; }
            public string cashup_comment { get; set; }
            public Guid payment_id { get; set; }
            public string payment_name { get; set; }
            public int payment_displayweight { get; set; }
            public bool payment_IsDefaultCurrency { get; set; }
            /// <summary>
            /// True only for the payment whose id equals the shared Payments.CashId.
            /// </summary>
            public bool payment_IsSystemCash { get { return payment_id == Payments.CashId; } }

            public decimal payment_base_bp_brutto { get; set; }
            public decimal payment_base_brutto { get; set; }
            public decimal payment_tip_brutto { get; set; }
            public decimal payment_cashback_brutto { get; set; }
            public decimal payment_total_brutto { get; set; }
            public decimal payment_total_currency_brutto { get; set; }
            /// <summary>
            /// Nullable so that rows with no float or paid in/out entries can be told apart from
            /// real zeros. Both count as 0 in sales_total_brutto.
            /// </summary>
            public decimal? cash_cashuplogs_float_brutto { get; set; }
            public decimal? cash_cashuplogs_total_paidinsouts_brutto { get; set; }
            /// <summary>
            /// Expected takings in the default currency: base, base_bp, tip, cashback, float and
            /// paid ins/outs added together, with null values taken as 0. For example base 80, tip
            /// 5, float 10 and all others 0 give 95.
            /// </summary>
            public decimal sales_total_brutto { get { return payment_base_brutto + payment_base_bp_brutto + payment_tip_brutto + payment_cashback_brutto + (cash_cashuplogs_float_brutto ?? 0) + (cash_cashuplogs_total_paidinsouts_brutto ?? 0); } }
        
            public decimal? declared_total_brutto { get; set; }
            public decimal DifferenceTotal
            {
                get
                {
                    // Declared minus expected. The default currency is compared against
                    // sales_total_brutto; any other currency is compared against
                    // payment_total_currency_brutto instead, so the float, tips and paid in/out
                    // amounts do not take part. With nothing declared the result is minus the
                    // expected amount, for example −95.
                    return (declared_total_brutto ?? 0) - (payment_IsDefaultCurrency ? sales_total_brutto : payment_total_currency_brutto);
                }
            }
            public string DifferenceTotalWithInfo
            {
                get
                {
                    var difference = DifferenceTotal;

                    // Tags the difference for the printout. With declared 100 and expected 95 the
                    // text is "(over) 5.00". With declared 90 it is "(short) -5.00", because N2
                    // keeps the minus sign. At exactly 0 there is no tag. N2 formats with the
                    // current culture's separators.
                    return (difference < 0 ? "(short) " : difference > 0 ? "(over) " : "") + difference.ToString("N2");
                }
            }
        }
        #endregion

        //Print processing class
        #region CashupLogSum
        public class CashupLogSum
        {
            public CashupLogSum()
            {

            }
            /// <summary>
            /// Copies one cashup log entry together with its owning cashup's drawer display and
            /// number, so each log row can be shown under its cashup without a lookup. Both
            /// arguments are read without null checks.
            /// </summary>
            public CashupLogSum(CashupLogs cashuplog, Cashups cashup)
            {
                clog_TypeName = cashuplog.TypeName;
                clog_total_brutto = cashuplog.total_brutto;
                clog_nr = cashuplog.nr;
                clog_createsessionUserName = cashuplog.CreateSessionUserReportName;
                clog_created = cashuplog.createdLocal;
                clog_comment = cashuplog.comment;
                // These two flags show whether the entry is a float or a paid in/out, the kinds of
                // amounts that CashupSum keeps in its cash_cashuplogs fields.
                clog_IsFloatType = cashuplog.IsFloatType;
                clog_IsPaidInOutType = cashuplog.IsPaidInOutType;
                cashup_DrawerPOSDisplay = cashup.DrawerPOSDisplay;
                cashup_nr = cashup.nr;
            }

            public string clog_TypeName { get; set; }
            public decimal clog_total_brutto { get; set; }
            public int clog_nr { get; set; }
            public string clog_createsessionUserName { get; set; }
            public System.DateTime clog_created { get; set; }
            public string clog_comment { get; set; }
            public bool clog_IsFloatType { get; set; }
            public bool clog_IsPaidInOutType { get; set; }
            public string cashup_DrawerPOSDisplay { get; set; }
            public int cashup_nr { get; set; }
        }
        #endregion

        //Print processing class
        #region PendingSum
        public class PendingSum
        {
            public PendingSum()
            {

            }

            /// <summary>
            /// Copies one receipt into a row. The receipt must not be null.
            /// </summary>
            public PendingSum(Receipts receipt)
            {
                receipt_id = receipt.id;
                receipt_createdLocal = receipt.createdLocal;
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                // The user columns come from the receipt's clock-in user, not from any other user
                // on the receipt.
                receipt_UserId = receipt.ClockinUserId;
                receipt_UserName = receipt.ClockinUserReportName;
                receipt_StatusDisplay = receipt.StatusDisplay;
                receipt_DeskAndSeatName = receipt.DeskAndSeatName;
                // Copied unchanged from the receipt; nothing here adds or rounds the total.
                receipt_total_brutto = receipt.total_brutto;
            }

            public Guid receipt_id { get; set; }
            public DateTime receipt_createdLocal { get; set; }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public Guid receipt_UserId { get; set; }
            public string receipt_UserName { get; set; }
            public string receipt_StatusDisplay { get; set; }
            public string receipt_DeskAndSeatName { get; set; }
            public decimal receipt_total_brutto { get; set; }
        }
        #endregion
    }
}
