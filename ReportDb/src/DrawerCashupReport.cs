/*
 * Builds a cashup report for one cash-drawer session. It loads the chosen cashup's counted amounts
 * and paid-in/out logs, then reads that cashup's finished purchase, refund and balance-payment
 * receipts page by page. Each receipt is added into per-payment, per-department, per-group,
 * per-price-level, per-customer, per-user and per-line collections held on the instance.
 * GenerateData clears those collections and loads the cashup first; GenerateDataPage then takes
 * each page from ListData and passes every receipt to the Generate_* methods. The filled
 * collections are read by SetLocalReport as RDLC data sources, by Report2String as a fixed-width
 * text slip, and by the JSON export and import methods; switches in the report's settings decide
 * which sections each format shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Reporting.WinForms;

using NHibernate;
using NHibernate.Criterion;
using StandardUtilities;
using StandardDataDb;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.ReportFilters;
using StandardDataDb.Translate;
using StandardPure;
using NHibernate.Linq;
using static StandardDataDb.Api.ReportObj;

namespace ReportDb.ReportsUI
{
    /// <summary>
    /// The instance is the accumulator: every sum lives in its fields, so one object collects
    /// across all pages of a run. SetLocalReport, Report2String and ExportDataSectionsToJSON show
    /// only what the last GenerateData or ImportDataSectionsFromJSON left in those fields. Each
    /// GenerateData run starts by clearing the fields, so running it twice does not double any
    /// figure.
    /// </summary>
    public class DrawerCashupReport : BaseReportUI
    {

        /// <summary>
        /// These names are the JSON section keys, taken from the field names. Renaming a field
        /// changes the key, and exports made before the rename then no longer import into that
        /// field.
        /// </summary>
        private const string PaymentSumsSectionName = nameof(PaymentSums);
        private const string CashupLogSumsSectionName = nameof(CashupLogSums);
        private const string RPaymentSumsSectionName = nameof(RPaymentSums);
        private const string DepartmentSumsSectionName = nameof(DepartmentSums);
        private const string GroupSumsSectionName = nameof(GroupSums);
        private const string PriceLevelSumsSectionName = nameof(PriceLevelSums);
        private const string CustomerSumsSectionName = nameof(CustomerSums);
        private const string OnAccountSumsSectionName = nameof(OnAccountSums);
        private const string OnAccountPaymentSumsSectionName = nameof(OnAccountPaymentSums);
        private const string BalancePaymentSumsSectionName = nameof(BalancePaymentSums);
        private const string CcPaymentSumsSectionName = nameof(CcPaymentSums);
        private const string ZapperPaymentSumsSectionName = nameof(ZapperPaymentSums);
        private const string LbPaymentSumsSectionName = nameof(LbPaymentSums);
        private const string HmsPaymentSumsSectionName = nameof(HmsPaymentSums);
        private const string UserSumsSectionName = nameof(UserSums);
        private const string VoidItemSumsSectionName = nameof(VoidItemSums);
        /// <summary>
        /// The key for the totals section comes from the nested ReportTotals class name rather than
        /// from a field, so renaming that class changes the key in the same way renaming a field
        /// would.
        /// </summary>
        private const string ReportTotalsSectionName = nameof(ReportTotals);

        /// <summary>
        /// One row per payment method, kept in PaymentSums under the payment id. Two sources fill
        /// it. The cashup supplies the counted amount and, for system cash, the float and
        /// paid-in/out totals. Each receipt payment adds base, tip, cashback and total amounts.
        /// Whichever source reaches a payment id first creates the row. Getter-only members such as
        /// sales_total_brutto and DifferenceTotal have no setter, so they are worked out from the
        /// stored amounts on every read, including after an import.
        /// </summary>
        public class PaymentSum
        {
            public PaymentSum() { }

            public PaymentSum(Payments payment)
            {
                this.payment_id = payment.id;
                this.payment_name = payment.name;
                this.payment_displayweight = payment.displayweight;
                this.payment_IsDefaultCurrency = payment.IsDefaultCurrency;
            }

            public Guid payment_id { get; set; }
            public string payment_name { get; set; }
            public int payment_displayweight { get; set; }
            public bool payment_IsDefaultCurrency { get; set; }
            /// <summary>
            /// System cash is identified by the fixed Payments.CashId, not by the payment's name or
            /// type.
            /// </summary>
            public bool payment_IsSystemCash { get { return payment_id == Payments.CashId; } }
            /// <summary>
            /// Base amount taken on balance-payment receipts. Generate_Payments adds each active
            /// payment's base_brutto either here or to payment_base_brutto, chosen by the receipt
            /// type and never to both, so the slip can print SALES and BALANCE PAYMENT on separate
            /// lines.
            /// </summary>
            public decimal payment_base_bp_brutto { get; set; }
            public decimal payment_base_brutto { get; set; }
            public decimal payment_tip_brutto { get; set; }
            public decimal payment_cashback_brutto { get; set; }
            /// <summary>
            /// Sum of the payments' totals in base currency. A foreign-currency row prints it as
            /// its base-currency deposit line, while the next field holds the same payments in the
            /// payment's own currency.
            /// </summary>
            public decimal payment_total_brutto { get; set; }
            public decimal payment_total_currency_brutto { get; set; }

            /// <summary>
            /// Set only on the system cash row, by Generate_CashupPaymentsAndLogs from the cashup's
            /// totals. The slip prints the FLOAT and PAID INS / OUTS lines only when
            /// payment_IsSystemCash is true.
            /// </summary>
            public decimal? cash_cashuplogs_float_brutto { get; set; }
            public decimal? cash_cashuplogs_total_paidinsouts_brutto { get; set; }

            public decimal sales_total_brutto
            {
                // Float and paid ins/outs are null on every row except system cash, and they count
                // as 0 here. Base sales and balance-payment takings are summed separately because
                // they are collected in separate fields.
                get { return payment_base_brutto + payment_base_bp_brutto + payment_tip_brutto + payment_cashback_brutto + (cash_cashuplogs_float_brutto ?? 0) + (cash_cashuplogs_total_paidinsouts_brutto ?? 0); }
            }
            /// <summary>
            /// Counted amount copied from the cashup entry for this payment. On the text slip a
            /// null value formats as an empty COUNTED amount, because composite formatting writes
            /// nothing for a null argument.
            /// </summary>
            public decimal? declared_total_brutto { get; set; }
            /// <summary>
            /// This is counted minus expected. Default-currency rows compare against
            /// sales_total_brutto, which includes float, paid ins/outs, tips and cashback. Other
            /// currencies compare against the amount taken in that currency. For example, declared
            /// 480.00 against expected 500.00 gives -20.00.
            /// </summary>
            public decimal DifferenceTotal { get { return (declared_total_brutto ?? 0) - (payment_IsDefaultCurrency ? sales_total_brutto : payment_total_currency_brutto); } }
            public string DifferenceTotalWithInfo
            {
                get
                {
                    decimal diff = DifferenceTotal;
                    // A negative value means the drawer is short and a positive value means it is
                    // over. For example, -20 renders as "(short) -20.00" and 0 renders as "0.00"
                    // with no label.
                    return (diff < 0 ? "(short) " : (diff > 0 ? "(over) " : "")) + diff.ToString("N2");
                }
            }
        }

        /// <summary>
        /// One row per paid-in or paid-out log of the cashup, added in the order of the cashup's
        /// log collection. The slip sorts them by clog_nr and sums clog_total_brutto for its total
        /// line.
        /// </summary>
        public class CashupLogSum
        {
            public CashupLogSum() { }

            public CashupLogSum(CashupLogs cashuplog)
            {
                this.clog_TypeName = cashuplog.TypeName;
                this.clog_total_brutto = cashuplog.total_brutto;
                this.clog_nr = cashuplog.nr;
                this.clog_createsessionUserName = cashuplog.CreateSessionUserReportName;
                this.clog_created = cashuplog.createdLocal;
                this.clog_comment = cashuplog.comment;
            }

            public string clog_TypeName { get; set; }
            public decimal clog_total_brutto { get; set; }
            public int clog_nr { get; set; }
            public string clog_createsessionUserName { get; set; }
            public DateTime clog_created { get; set; }
            public string clog_comment { get; set; }
        }

        /// <summary>
        /// One row per active payment on every finished receipt, with no receipt-type check in
        /// Generate_RPayments. The receipt columns are copied onto each row, so a receipt paid with
        /// two payments gives two rows that repeat its number and totals. These rows feed the
        /// rpaymentsDS data source and the JSON export; the text slip does not print them.
        /// </summary>
        public class RPaymentSum
        {
            public RPaymentSum() { }

            public RPaymentSum(RPayments rpayment, Receipts receipt)
            {
                this.rpayment_PaymentId = rpayment.PaymentId;
                // When the payment is linked to a customer, the customer name goes on a second
                // line under the payment name.
                this.rpayment_PaymentName = rpayment.customer.IsInit() ? rpayment.PaymentName_BPDisplay + "\n" + rpayment.CustomerName : rpayment.PaymentName_BPDisplay;
                this.rpayment_total_brutto = rpayment.total_brutto;
                this.rpayment_cashback_brutto = rpayment.cashback_brutto;
                this.rpayment_tip_brutto = rpayment.tip_brutto;

                this.receipt_id = receipt.id;
                // If the receipt has no finalized time, its modified time is used. Local time is
                // used so the per-day grouping in the slip sections falls on local dates.
                this.receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                this.receipt_Number = receipt.Number;
                this.receipt_UrlEntityId = receipt.urlEntityId;
                this.receipt_UserName = receipt.ClockinUserReportName;
                this.receipt_DrawerPOSDisplay = receipt.DrawerPOSDisplay;
                this.receipt_DeskAndSeatName = receipt.DeskAndSeatName;
                this.receipt_total_brutto = receipt.total_brutto;
                this.receipt_total_discount_brutto = receipt.total_discount_brutto;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public decimal rpayment_total_brutto { get; set; }
            public decimal rpayment_cashback_brutto { get; set; }
            public decimal rpayment_tip_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
            public string receipt_DrawerPOSDisplay { get; set; }
            public string receipt_DeskAndSeatName { get; set; }
            public decimal receipt_total_brutto { get; set; }
            public decimal receipt_total_discount_brutto { get; set; }
        }

        /// <summary>
        /// One row per department, keyed by department id. Generate_Departments adds total_brutto
        /// and discount_brutto of each active item that has an article. total_nodiscount_brutto is
        /// derived on read as their difference, so 90.00 and 10.00 give 80.00.
        /// </summary>
        public class DepartmentSum
        {
            public DepartmentSum() { }

            public DepartmentSum(Departments department)
            {
                department_id = department.id;
                department_name = department.name;
            }

            public Guid department_id { get; set; }
            public string department_name { get; set; }
            public decimal total_brutto { get; set; }
            public decimal total_discount_brutto { get; set; }
            public decimal total_nodiscount_brutto { get { return total_brutto - total_discount_brutto; } }
        }

        /// <summary>
        /// Same shape as DepartmentSum but keyed by the article's group. The same items feed both
        /// collections, so the two split one set of item amounts by different keys.
        /// </summary>
        public class GroupSum
        {
            public GroupSum() { }

            public GroupSum(Groups group)
            {
                group_id = group.id;
                group_name = group.name;
            }

            public Guid group_id { get; set; }
            public string group_name { get; set; }
            public decimal total_brutto { get; set; }
            public decimal total_discount_brutto { get; set; }
            public decimal total_nodiscount_brutto { get { return total_brutto - total_discount_brutto; } }
        }

        /// <summary>
        /// One row per price level, summed at receipt level rather than item level. Each purchase
        /// or refund receipt adds its gross, net and tax totals and adds one to
        /// total_receipts_count.
        /// </summary>
        public class PriceLevelSum
        {
            public PriceLevelSum() { }

            public PriceLevelSum(PriceLevels pl)
            {
                pl_id = pl.id;
                pl_name = pl.name;
                pl_displayweight = pl.displayweight;
            }

            public Guid pl_id { get; set; }
            public string pl_name { get; set; }
            public int pl_displayweight { get; set; }
            public decimal total_brutto { get; set; }
            public decimal total_netto { get; set; }
            public decimal total_taxamount { get; set; }
            public int total_receipts_count { get; set; }
        }

        /// <summary>
        /// One row per receipt customer, for purchase and refund receipts only. The gross and
        /// discount come from the receipt totals, and the tip from the receipt's rp_tip_brutto.
        /// </summary>
        public class CustomerSum
        {
            public CustomerSum() { }

            public CustomerSum(Customers customer)
            {
                customer_id = customer.id;
                customer_name = customer.name;
                customer_nr = customer.nr;
            }

            public Guid customer_id { get; set; }
            public string customer_name { get; set; }
            public int? customer_nr { get; set; }
            public int total_receipts_count { get; set; }
            public decimal total_tip_brutto { get; set; }
            public decimal total_brutto { get; set; }
            public decimal total_discount_brutto { get; set; }
            public decimal total_nodiscount_brutto { get { return total_brutto - total_discount_brutto; } }
        }

        /// <summary>
        /// One row per customer linked to a payment, which need not be the receipt's customer.
        /// Generate_OnAccounts splits that customer's payments between the three on-account totals
        /// and the balance-payment total.
        /// </summary>
        public class OnAccountSum
        {
            public OnAccountSum() { }

            public OnAccountSum(Customers customer)
            {
                customer_id = customer.id;
                customer_name = customer.name;
                customer_nr = customer.nr;
            }

            public Guid customer_id { get; set; }
            public string customer_name { get; set; }
            public int? customer_nr { get; set; }
            public decimal total_rp_total_brutto { get; set; }
            public decimal total_rp_base_brutto { get; set; }
            public decimal total_rp_tip_brutto { get; set; }
            public decimal total_rp_balance_payment_brutto { get; set; }
        }

        /// <summary>
        /// One row per active customer-linked payment, whether it is on account or not. Unlike
        /// RPaymentSum, the name is the plain PaymentName, and the customer name has a field of its
        /// own.
        /// </summary>
        public class OnAccountPaymentSum
        {
            public OnAccountPaymentSum() { }

            public OnAccountPaymentSum(RPayments rpayment, Receipts receipt)
            {
                this.rpayment_PaymentId = rpayment.PaymentId;
                this.rpayment_PaymentName = rpayment.PaymentName;
                this.rpayment_CustomerName = rpayment.CustomerName;
                this.rpayment_total_brutto = rpayment.total_brutto;

                this.receipt_id = receipt.id;
                this.receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                this.receipt_Number = receipt.Number;
                this.receipt_UrlEntityId = receipt.urlEntityId;
                this.receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public string rpayment_CustomerName { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            public DateTime receipt_finalized_Date { get { return receipt_finalized.Date; } }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }

        /// <summary>
        /// One row per active payment on a balance-payment receipt, whatever the payment method.
        /// The slip groups these by local date and prints customer name, payment name and amount.
        /// </summary>
        public class BalancePaymentSum
        {
            public BalancePaymentSum() { }

            public BalancePaymentSum(RPayments rpayment, Receipts receipt)
            {
                this.rpayment_PaymentId = rpayment.PaymentId;
                this.rpayment_PaymentName = rpayment.PaymentName;
                this.rpayment_CustomerName = rpayment.CustomerName;
                this.rpayment_total_brutto = rpayment.total_brutto;

                this.receipt_id = receipt.id;
                this.receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                this.receipt_Number = receipt.Number;
                this.receipt_UrlEntityId = receipt.urlEntityId;
                this.receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public string rpayment_CustomerName { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            /// <summary>
            /// Date part of the local finalized time, used as the key that groups slip lines by
            /// day. Two payments at 23:50 and at 00:10 local time land under different date
            /// headings.
            /// </summary>
            public DateTime receipt_finalized_Date { get { return receipt_finalized.Date; } }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }

        /// <summary>
        /// One row per active credit-card payment on purchase and refund receipts. A card payment
        /// on a balance-payment receipt reaches PaymentSums and BalancePaymentSums but not this
        /// list.
        /// </summary>
        public class CcPaymentSum
        {
            public CcPaymentSum() { }

            public CcPaymentSum(RPayments rpayment, Receipts receipt)
            {
                this.rpayment_PaymentId = rpayment.PaymentId;
                this.rpayment_PaymentName = rpayment.PaymentName;
                this.rpayment_total_brutto = rpayment.total_brutto;

                this.receipt_id = receipt.id;
                this.receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                this.receipt_Number = receipt.Number;
                this.receipt_UrlEntityId = receipt.urlEntityId;
                this.receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            public DateTime receipt_finalized_Date { get { return receipt_finalized.Date; } }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }

        /// <summary>
        /// Zapper rows follow the same rule as credit-card rows: purchase and refund receipts only,
        /// one row per active payment of that type.
        /// </summary>
        public class ZapperPaymentSum
        {
            public ZapperPaymentSum() { }

            public ZapperPaymentSum(RPayments rpayment, Receipts receipt)
            {
                this.rpayment_PaymentId = rpayment.PaymentId;
                this.rpayment_PaymentName = rpayment.PaymentName;
                this.rpayment_total_brutto = rpayment.total_brutto;

                this.receipt_id = receipt.id;
                this.receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                this.receipt_Number = receipt.Number;
                this.receipt_UrlEntityId = receipt.urlEntityId;
                this.receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            public DateTime receipt_finalized_Date { get { return receipt_finalized.Date; } }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }

        /// <summary>
        /// Loyalty-box rows carry the member name from rpayment.LbMemberName(), which the slip
        /// prints in the column where other sections print the payment name.
        /// </summary>
        public class LbPaymentSum
        {
            public LbPaymentSum() { }

            public LbPaymentSum(RPayments rpayment, Receipts receipt)
            {
                this.rpayment_PaymentId = rpayment.PaymentId;
                this.rpayment_PaymentName = rpayment.PaymentName;
                this.rpayment_LbMemberName = rpayment.LbMemberName();
                this.rpayment_total_brutto = rpayment.total_brutto;

                this.receipt_id = receipt.id;
                this.receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                this.receipt_Number = receipt.Number;
                this.receipt_UrlEntityId = receipt.urlEntityId;
                this.receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public string rpayment_LbMemberName { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            public DateTime receipt_finalized_Date { get { return receipt_finalized.Date; } }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }

        /// <summary>
        /// HMS rows carry two room fields. The slip groups and labels by rpayment_HmsRoomDisplay;
        /// rpayment_RoomInfo reaches only the data source and the JSON export.
        /// </summary>
        public class HmsPaymentSum
        {
            public HmsPaymentSum() { }

            public HmsPaymentSum(RPayments rpayment, Receipts receipt)
            {
                this.rpayment_PaymentId = rpayment.PaymentId;
                this.rpayment_PaymentName = rpayment.PaymentName;
                this.rpayment_RoomInfo = StrHelper.JoinNotNOE(", ", rpayment.hms_account_id, rpayment.hms_selected_posting);
                this.rpayment_HmsRoomDisplay = rpayment.HmsRoomDisplay;
                this.rpayment_total_brutto = rpayment.total_brutto;

                this.receipt_id = receipt.id;
                this.receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                this.receipt_Number = receipt.Number;
                this.receipt_UrlEntityId = receipt.urlEntityId;
                this.receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public string rpayment_RoomInfo { get; set; }
            public string rpayment_HmsRoomDisplay { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            public DateTime receipt_finalized_Date { get { return receipt_finalized.Date; } }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }

        /// <summary>
        /// One row per clock-in user, keyed by ClockinUserId. The name is taken from the user's
        /// ReportName when the row is created and is not changed by later receipts.
        /// </summary>
        public class UserSum
        {
            public UserSum() { }

            public UserSum(Users user)
            {
                user_id = user.id;
                user_name = user.ReportName;
            }

            public Guid user_id { get; set; }
            public string user_name { get; set; }
            public int total_guests_count { get; set; }
            public int total_receipts_count { get; set; }
            public decimal total_tip_brutto { get; set; }
            public decimal total_brutto { get; set; }
            public decimal total_discount_brutto { get; set; }
            public decimal total_nodiscount_brutto { get { return total_brutto - total_discount_brutto; } }
            /// <summary>
            /// A zero receipt count is replaced with 1 to avoid dividing by zero, so no receipts
            /// gives 0. For example, 7 guests over 3 receipts gives 2.333.
            /// </summary>
            public decimal guests_count_divby_receipts_count { get { return ((decimal)total_guests_count) / ((decimal)total_receipts_count.Return1When0()); } }
        }

        /// <summary>
        /// One row per voided item or modifier line. The slip groups these by voiding user, local
        /// void date, article and print symbols, so every one of those values is copied here when
        /// the row is created.
        /// </summary>
        public class VoidItemSum
        {
            public VoidItemSum() { }

            public VoidItemSum(RItems ritem, Receipts receipt)
            {
                this.receipt_Number = receipt.Number;
                this.receipt_UrlEntityId = receipt.urlEntityId;
                // Items without an article fall back to their own id. Grouping by article id on
                // the slip then keeps such items separate rather than merging them under null.
                this.ritem_articleid = ritem.ArticleId ?? ritem.id;
                this.ritem_articlename = ritem.articlename;
                this.ritem_TypeDisplay = ritem.TypeDisplay;
                this.ritem_total_qty = ritem.total_qty;
                // The void value is the item's undiscounted gross minus its children's total, so
                // modifiers voided with it are not counted twice when they are listed separately.
                this.ritem_total_brutto = ritem.total_brutto_no_discount - ritem.child_total_brutto;
                // If no voided timestamp exists, the last modification time is used instead. The
                // value is converted to local time so grouping by date follows the local day.
                this.ritem_voided = (ritem.voided ?? ritem.modified).ToLocalTime();
                this.ritem_VoidedUserId = ritem.VoidedUserId;
                this.ritem_VoidedUserName = ritem.VoidedUserReportName;
                this.ritem_DeleteCodeName = ritem.DeleteCodeName;
                // Concatenating nulls yields an empty string. For example, an item that was
                // printed and sent to the kitchen gives "PS", and one never printed or sent gives
                // "".
                this.ritem_isprinted_symbols = (ritem.printed.HasValue ? "P" : null) + (ritem.kitchenprinted.HasValue ? "S" : null) + (ritem.voidkitchenprinted.HasValue ? "V" : null) + (ritem.reorderritemid.HasValue ? "r" : null);
                // These two flags drive the BSBP and AR filters in SetLocalReport and
                // Report2String. They are copied as plain booleans, so the filters need nothing
                // from the item entity.
                this.ritem_IsBeforeSendAndBeforePrint = ritem.IsBeforeSendAndBeforePrint;
                this.ritem_IsAfterReorder = ritem.IsAfterReorder;
            }

            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }

            public Guid? ritem_articleid { get; set; }
            public string ritem_articlename { get; set; }
            public string ritem_TypeDisplay { get; set; }
            public int ritem_total_qty { get; set; }
            public decimal ritem_total_brutto { get; set; }
            public DateTime ritem_voided { get; set; }
            /// <summary>
            /// Day key used by the slip to split one user's voids by local date.
            /// </summary>
            public DateTime ritem_voided_Date { get { return ritem_voided.Date; } }
            public Guid? ritem_VoidedUserId { get; set; }
            public string ritem_VoidedUserName { get; set; }
            public string ritem_DeleteCodeName { get; set; }
            public string ritem_isprinted_symbols { get; set; }
            public bool ritem_IsBeforeSendAndBeforePrint { get; set; }
            public bool ritem_IsAfterReorder { get; set; }
        }

        /// <summary>
        /// Shared by Generate_CashupPaymentsAndLogs and Generate_Payments. GenerateData loads the
        /// cashup first, so rows for payments listed on the cashup exist before any receipt is
        /// read, and receipt payments for other methods add new rows that have no counted amount.
        /// </summary>
        private readonly Dictionary<Guid, PaymentSum> PaymentSums = new Dictionary<Guid, PaymentSum>();
        /// <summary>
        /// Lists hold one row per source record in read order, while the dictionaries gather many
        /// records into one row per key.
        /// </summary>
        private readonly List<CashupLogSum> CashupLogSums = new List<CashupLogSum>();
        private readonly List<RPaymentSum> RPaymentSums = new List<RPaymentSum>();
        private readonly Dictionary<Guid, DepartmentSum> DepartmentSums = new Dictionary<Guid, DepartmentSum>();
        private readonly Dictionary<Guid, GroupSum> GroupSums = new Dictionary<Guid, GroupSum>();
        private readonly Dictionary<Guid, PriceLevelSum> PriceLevelSums = new Dictionary<Guid, PriceLevelSum>();
        private readonly Dictionary<Guid, CustomerSum> CustomerSums = new Dictionary<Guid, CustomerSum>();
        private readonly Dictionary<Guid, OnAccountSum> OnAccountSums = new Dictionary<Guid, OnAccountSum>();
        private readonly List<OnAccountPaymentSum> OnAccountPaymentSums = new List<OnAccountPaymentSum>();
        private readonly List<BalancePaymentSum> BalancePaymentSums = new List<BalancePaymentSum>();
        private readonly List<CcPaymentSum> CcPaymentSums = new List<CcPaymentSum>();
        private readonly List<ZapperPaymentSum> ZapperPaymentSums = new List<ZapperPaymentSum>();
        private readonly List<LbPaymentSum> LbPaymentSums = new List<LbPaymentSum>();
        private readonly List<HmsPaymentSum> HmsPaymentSums = new List<HmsPaymentSum>();
        /// <summary>
        /// Keyed by ClockinUserId rather than by the user entity, so every receipt of the same
        /// clock-in user adds into one row.
        /// </summary>
        private readonly Dictionary<Guid, UserSum> UserSums = new Dictionary<Guid, UserSum>();
        private readonly List<VoidItemSum> VoidItemSums = new List<VoidItemSum>();

        /// <summary>
        /// Carries only the four values the collections cannot rebuild. DepositsTotal,
        /// DeclaredTotal, DifferenceTotal and ReceiptsTotalBrutto are getters over the collections
        /// and these values, so they come back correct after an import without being stored.
        /// </summary>
        private class ReportTotals
        {
            public ReportTotals() { }

            /// <summary>
            /// This is the JSON carrier for the report's scalar totals. ApplyTo reverses the copy
            /// on import.
            /// </summary>
            public ReportTotals(DrawerCashupReport r)
            {
                this.PurchaseTotalBrutto = r.PurchaseTotalBrutto;
                this.RefundTotalBrutto = r.RefundTotalBrutto;
                this.BalancePaymentTotalBrutto = r.BalancePaymentTotalBrutto;
                this.CashupComment = r.CashupComment;
            }

            /// <summary>
            /// Overwrites all four values on the target report rather than adding to them, so an
            /// imported totals section replaces whatever the report held.
            /// </summary>
            public void ApplyTo(DrawerCashupReport r)
            {
                r.PurchaseTotalBrutto = this.PurchaseTotalBrutto;
                r.RefundTotalBrutto = this.RefundTotalBrutto;
                r.BalancePaymentTotalBrutto = this.BalancePaymentTotalBrutto;
                r.CashupComment = this.CashupComment;
            }

            public decimal PurchaseTotalBrutto { get; set; }
            public decimal RefundTotalBrutto { get; set; }
            public decimal BalancePaymentTotalBrutto { get; set; }
            public string CashupComment { get; set; }
        }

        /// <summary>
        /// Only passes its arguments on; no data is read until GenerateData runs.
        /// </summary>
        public DrawerCashupReport(Reports report, List<ReportFilters> reportFilters, LocalReport lp)
            : base(report, reportFilters, lp)
        {
        }

        /// <summary>
        /// The RDLC layout is loaded from this embedded resource name. The ReportDataSource names
        /// added in SetLocalReport must match the dataset names in that layout for the rows to
        /// bind.
        /// </summary>
        public override string ReportEmbeddedResource { get { return "ReportDb.rdl.DrawerCashupReport.rdlc"; } }
        public override bool IsFullPreviewAvailable { get { return true; } }
        public override bool IsReceiptPreviewAvailable { get { return true; } }

        /// <summary>
        /// The base call runs first, and the LocalReport it returns is the one extended here.
        /// Dictionary sections are handed over as new lists of their values, list sections are
        /// passed as they stand, and the void list is the only section filtered before binding.
        /// </summary>
        public override LocalReport SetLocalReport(LocalReport lp, bool setLocalInstance = true)
        {
            // The instance passed back from the base call is used from here on, so data sources
            // are added to whatever report object the base set up.
            lp = base.SetLocalReport(lp, setLocalInstance);

            // The report itself is passed as a one-row data source so the RDLC can bind this
            // class's totals and Show* switches.
            lp.DataSources.Add(new ReportDataSource("reportDS", new List<DrawerCashupReport> { this }));

            // Voided items that were neither sent nor printed appear only when the A4 "BSBP"
            // setting is on. Within those, items that were also reordered need the "AR" setting
            // too; otherwise an item that is both BSBP and after-reorder is dropped.
            List<VoidItemSum> voidItemSums = ShowVoidedItems_BSBP_A4 ? (ShowVoidedItems_BSBP_AR_A4 ? VoidItemSums : VoidItemSums.Where(v => !v.ritem_IsBeforeSendAndBeforePrint || !v.ritem_IsAfterReorder).ToList()) : VoidItemSums.Where(v => !v.ritem_IsBeforeSendAndBeforePrint).ToList();
            // Apart from the void filter above, every section is bound in full here whatever its
            // Show*_A4 switch holds.
            lp.DataSources.Add(new ReportDataSource("paymentsDS", PaymentSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("cashuplogsDS", CashupLogSums));
            lp.DataSources.Add(new ReportDataSource("rpaymentsDS", RPaymentSums));
            lp.DataSources.Add(new ReportDataSource("departmentsDS", DepartmentSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("groupsDS", GroupSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("pricelevelsDS", PriceLevelSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("customersDS", CustomerSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("onaccountsDS", OnAccountSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("onaccountpaymentsDS", OnAccountPaymentSums));
            lp.DataSources.Add(new ReportDataSource("balancepaymentsDS", BalancePaymentSums));
            lp.DataSources.Add(new ReportDataSource("creditcardsDS", CcPaymentSums));
            lp.DataSources.Add(new ReportDataSource("zapperpaymentsDS", ZapperPaymentSums));
            lp.DataSources.Add(new ReportDataSource("lbpaymentsDS", LbPaymentSums));
            lp.DataSources.Add(new ReportDataSource("hmspaymentsDS", HmsPaymentSums));
            lp.DataSources.Add(new ReportDataSource("usersDS", UserSums.Values.ToList()));
            lp.DataSources.Add(new ReportDataSource("voiditemsDS", voidItemSums));

            return lp;
        }

        /// <summary>
        /// Only the cashup filter type is offered. This matches Generate_CashupPaymentsAndLogs,
        /// which fails the run when no cashup filter is present.
        /// </summary>
        public static List<ReportFilters.ReportFilterType> SupportedFilterTypes
        {
            get { return new List<ReportFilters.ReportFilterType> { ReportFilters.ReportFilterType.Cashup }; }
        }

        protected override bool GenerateData()
        {
            try
            {
                // Every accumulator is reset so that a second run does not add onto the first.
                // CashupComment is not reset here; it is overwritten once the cashup is found, and
                // keeps its earlier value when loading stops before that point.
                this.PurchaseTotalBrutto = 0;
                this.RefundTotalBrutto = 0;
                this.BalancePaymentTotalBrutto = 0;
                this.PaymentSums.Clear();
                this.CashupLogSums.Clear();
                this.RPaymentSums.Clear();
                this.DepartmentSums.Clear();
                this.GroupSums.Clear();
                this.PriceLevelSums.Clear();
                this.CustomerSums.Clear();
                this.OnAccountSums.Clear();
                this.OnAccountPaymentSums.Clear();
                this.BalancePaymentSums.Clear();
                this.CcPaymentSums.Clear();
                this.ZapperPaymentSums.Clear();
                this.LbPaymentSums.Clear();
                this.HmsPaymentSums.Clear();
                this.UserSums.Clear();
                this.VoidItemSums.Clear();

                // The drawer's declared amounts and paid-in/out logs are loaded before the base
                // class pages through receipts. If no cashup filter resolves to a stored cashup,
                // the whole report fails here and no receipts are read.
                if (!this.Generate_CashupPaymentsAndLogs()) { return false; }

                // From here the base class drives the paging, and its result becomes the run's
                // result.
                return base.GenerateData();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into a false result. The per-receipt generators
                // below log and continue instead, so one bad receipt only leaves gaps in its own
                // sections.
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
                return false;
            }
        }

        /// <summary>
        /// Of all the arguments, only cashup, pageindex and pagesize are used; the query is driven
        /// by the cashup alone. The return value is the number of receipts on the page, including
        /// any that fail the status check below.
        /// </summary>
        protected override int GenerateDataPage(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime, int pageindex, int pagesize)
        {
            IList<Receipts> dataList = ListData(cashup, pageindex, pagesize);
            // A null page returns -1 so the caller can tell a failed query apart from an empty
            // page, which returns 0.
            if (dataList.IsNOE()) { return (dataList == null ? -1 : dataList.Count); }

            foreach (Receipts receipt in dataList)
            {
                // The query already restricts receipts to finalized ones. This check is a second
                // filter on status before anything is summed.
                if (receipt.IsFinishedStatus)
                {
                    // The generators write to separate fields, so their order among themselves
                    // does not change any sum. PaymentSums is shared only with the cashup loading,
                    // which has already finished before the first page arrives.
                    this.Generate_Totals(receipt);
                    this.Generate_Payments(receipt);
                    this.Generate_RPayments(receipt);
                    this.Generate_Departments(receipt);
                    this.Generate_Groups(receipt);
                    this.Generate_PriceLevels(receipt);
                    this.Generate_Customers(receipt);
                    this.Generate_OnAccounts(receipt);
                    this.Generate_BalancePayments(receipt);
                    this.Generate_CcPayments(receipt);
                    this.Generate_ZapperPayments(receipt);
                    this.Generate_LbPayments(receipt);
                    this.Generate_HmsPayments(receipt);
                    this.Generate_Users(receipt);
                    this.Generate_VoidItems(receipt);
                }
            }

            return dataList.Count;
        }


        /// <summary>
        /// Each receipt lands in at most one of the three totals because of the else-if chain, and
        /// a finished receipt of any other type adds nothing. ReceiptsTotalBrutto later adds the
        /// purchase and refund totals as they stand and leaves balance payments out.
        /// </summary>
        private void Generate_Totals(Receipts receipt)
        {
            try
            {
                if (receipt.IsPurchaseType)
                {
                    this.PurchaseTotalBrutto += receipt.total_brutto;
                }
                else if (receipt.IsRefundType)
                {
                    this.RefundTotalBrutto += receipt.total_brutto;
                }
                else if (receipt.IsBalancePaymentType)
                {
                    this.BalancePaymentTotalBrutto += receipt.total_brutto;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        /// <summary>
        /// No receipt-type test is made, unlike most other generators, so payments on
        /// balance-payment receipts are listed here as well.
        /// </summary>
        private void Generate_RPayments(Receipts receipt)
        {
            try
            {
                foreach (RPayments rp in receipt.rpayments.Where(p => p.IsActiveStatus))
                {
                    RPaymentSum rpaymentSum = new RPaymentSum(rp, receipt);
                    this.RPaymentSums.Add(rpaymentSum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        private void Generate_Payments(Receipts receipt)
        {
            try
            {
                // Payment totals cover purchase, refund and balance-payment receipts. Most other
                // sections cover purchases and refunds only.
                if (!receipt.IsPurchaseOrRefundOrBalancePaymentType) { return; }

                // A row created in this loop for a method the cashup does not list keeps
                // declared_total_brutto null, so its difference is minus its expected amount. For
                // example, 50.00 expected gives -50.00, printed as "(short) -50.00".
                foreach (RPayments rp in receipt.rpayments.Where(rp => rp.IsActiveStatus))
                {
                    PaymentSum paymentSum;
                    if (!this.PaymentSums.TryGetValue(rp.PaymentId, out paymentSum))
                    {
                        paymentSum = new PaymentSum(rp.payment);
                        this.PaymentSums.Add(rp.PaymentId, paymentSum);
                    }

                    // Balance-payment receipts are kept apart from sales so the slip can show them
                    // on a separate line. Both still feed sales_total_brutto.
                    if (receipt.IsBalancePaymentType) { paymentSum.payment_base_bp_brutto += rp.base_brutto; }
                    else { paymentSum.payment_base_brutto += rp.base_brutto; }

                    // Cashback on a cash payment is not recorded in any row; only non-cash
                    // payments move cashback between their own row and the cash row.
                    if (!rp.IsPaymentTypeCash)
                    {
                        paymentSum.payment_cashback_brutto += rp.cashback_brutto;
                        PaymentSum paymentSumCash;
                        if (!this.PaymentSums.TryGetValue(Payments.CashId, out paymentSumCash))
                        {
                            // The cash row is created on demand because cashback can reach it
                            // before any cash payment or any cashup payment has added it.
                            paymentSumCash = new PaymentSum(Payments.Get(null, Payments.CashId));
                            this.PaymentSums.Add(Payments.CashId, paymentSumCash);
                        }
                        // Cashback taken on a non-cash payment is paid out of the drawer. It is
                        // added to that payment's row and subtracted from the system cash row. For
                        // example, a card payment with 20.00 cashback gives card cashback +20.00
                        // and cash cashback -20.00, so the cash expected in the drawer drops by
                        // 20.00.
                        paymentSumCash.payment_cashback_brutto -= rp.cashback_brutto;
                    }
                    // Tip and total are in base currency. Only payment_total_currency_brutto is in
                    // the payment's own currency, and only that field is compared for non-default
                    // currencies.
                    paymentSum.payment_tip_brutto += rp.tip_brutto; /* tip always in base currency! */
                    paymentSum.payment_total_brutto += rp.total_brutto; /* always in base currency! */
                    paymentSum.payment_total_currency_brutto += rp.total_currency_brutto;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        /// <summary>
        /// Returns true only after the cashup is found and its logs and payments are copied. The
        /// try block turns any exception into false, which makes GenerateData fail the whole run.
        /// </summary>
        private bool Generate_CashupPaymentsAndLogs()
        {
            try
            {
                // A missing filter, a filter with no cashup, or an unknown cashup id all return
                // false, and GenerateData then reports failure.
                if (this.FilterCashups == null) { return false; }

                // Only the first filter that carries a cashup is used, and any further cashup
                // filters are ignored. An empty Guid here means no filter carried a cashup.
                Guid cashupId = this.FilterCashups.Where(f => f.Cashup != null).Select(f => f.Cashup.id).FirstOrDefault();
                if (cashupId == default(Guid)) { return false; }

                // The cashup is loaded again by id rather than taken from the filter object; a
                // null result ends the run with false.
                Cashups cashup = Cashups.Get(null, cashupId, "*");
                if (cashup == null) { return false; }

                this.CashupComment = cashup.comment;

                // Only paid-in/out logs are listed. Other log types stay out of this list, and the
                // cash row gets its float amount from cashup.FloatCashupLogTotalBrutto instead.
                foreach (CashupLogs cashuplog in cashup.cashuplogs.Where(l => l.IsPaidInOutType))
                {
                    CashupLogSum cashupLogSum = new CashupLogSum(cashuplog);
                    this.CashupLogSums.Add(cashupLogSum);
                }

                /* ensure Cash is in CashupPayments */
                if (!cashup.cashuppayments.Any(cp => cp.PaymentId == Payments.CashId))
                {
                    // This adds to the loaded cashup's collection in memory only. No save is shown
                    // here.
                    cashup.cashuppayments.Add(new CashupPayments(cashup, Payments.GetOrCachedById(null, Payments.CashId, "*"), 0));
                }

                // Counted amounts are assigned, not added, so if two cashup payments share a
                // payment id the later one replaces the earlier.
                foreach (CashupPayments cashupPayment in cashup.cashuppayments)
                {
                    PaymentSum paymentSum;
                    if (!this.PaymentSums.TryGetValue(cashupPayment.PaymentId, out paymentSum))
                    {
                        paymentSum = new PaymentSum(cashupPayment.payment);
                        this.PaymentSums.Add(cashupPayment.PaymentId, paymentSum);
                    }
                    // Declared totals come only from the cashup. A payment method with sales but
                    // no cashup entry keeps declared_total_brutto null, which counts as 0 in
                    // DifferenceTotal.
                    paymentSum.declared_total_brutto = cashupPayment.total_brutto;
                    // Float and paid-in/out totals belong only to the system cash row. They stay
                    // null on every other row, so sales_total_brutto adds nothing for them.
                    if (cashupPayment.PaymentId == Payments.CashId)
                    {
                        // Both values come from cashup-level totals, so they are set once per run
                        // and are not touched by any receipt.
                        paymentSum.cash_cashuplogs_float_brutto = cashup.FloatCashupLogTotalBrutto;
                        paymentSum.cash_cashuplogs_total_paidinsouts_brutto = cashup.PaidInOutCashupLogsTotalBrutto;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
                return false;
            }
        }

        /// <summary>
        /// An exception part way through a receipt's items is caught and logged, leaving that
        /// receipt's earlier items counted and its later ones skipped, for this section only.
        /// </summary>
        private void Generate_Departments(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType) { return; }

                foreach (var item in receipt.ritems.Where(r => r.IsActiveStatusItemTypeHasArticle))
                {
                    Departments department = item.article.department;
                    DepartmentSum departmentSum;
                    if (!this.DepartmentSums.TryGetValue(department.id, out departmentSum))
                    {
                        departmentSum = new DepartmentSum(department);
                        this.DepartmentSums.Add(department.id, departmentSum);
                    }
                    departmentSum.total_brutto += item.total_brutto;
                    departmentSum.total_discount_brutto += item.discount_brutto;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        /// <summary>
        /// Works like Generate_Departments over the same filtered items, with the article's group
        /// as the key.
        /// </summary>
        private void Generate_Groups(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType) { return; }

                foreach (var item in receipt.ritems.Where(r => r.IsActiveStatusItemTypeHasArticle))
                {
                    Groups group = item.article.group;
                    GroupSum groupSum;
                    if (!this.GroupSums.TryGetValue(group.id, out groupSum))
                    {
                        groupSum = new GroupSum(group);
                        this.GroupSums.Add(group.id, groupSum);
                    }
                    groupSum.total_brutto += item.total_brutto;
                    groupSum.total_discount_brutto += item.discount_brutto;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        private void Generate_PriceLevels(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType) { return; }

                // Receipts without a price level share one row keyed by Guid.Empty and named
                // "<not-set>".
                PriceLevels pl = receipt.pricelvl ?? new PriceLevels { id = Guid.Empty, name = "<not-set>" };

                PriceLevelSum priceLevelSum;
                if (!this.PriceLevelSums.TryGetValue(pl.id, out priceLevelSum))
                {
                    priceLevelSum = new PriceLevelSum(pl);
                    this.PriceLevelSums.Add(pl.id, priceLevelSum);
                }
                // For example, two receipts with no price level, grossing 10.00 and 20.00, give
                // one "<not-set>" row with total 30.00 and a receipt count of 2.
                priceLevelSum.total_brutto += receipt.total_brutto;
                priceLevelSum.total_netto += receipt.total_netto;
                priceLevelSum.total_taxamount += receipt.total_taxamount;
                priceLevelSum.total_receipts_count += 1;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        private void Generate_Customers(Receipts receipt)
        {
            try
            {
                // Receipts with no initialised customer are left out of the customer sums
                // entirely.
                if (!receipt.IsPurchaseOrRefundType || !receipt.customer.IsInit()) { return; }

                CustomerSum customerSum;
                if (!this.CustomerSums.TryGetValue(receipt.customer.id, out customerSum))
                {
                    customerSum = new CustomerSum(receipt.customer);
                    this.CustomerSums.Add(receipt.customer.id, customerSum);
                }
                customerSum.total_receipts_count += 1;
                customerSum.total_brutto += receipt.total_brutto;
                customerSum.total_discount_brutto += receipt.total_discount_brutto;
                // The tip is the receipt's payment tip total, while the discount is the receipt's
                // own discount total.
                customerSum.total_tip_brutto += receipt.rp_tip_brutto;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        private void Generate_OnAccounts(Receipts receipt)
        {
            try
            {
                // No receipt-type check is made here, so a customer-linked payment on any type is
                // counted. On-account payments fill the received, base and tip totals, and all
                // other payments to that customer count as balance payment.
                foreach (var rpay in receipt.rpayments.Where(p => p.IsActiveStatus && p.customer.IsInit()))
                {
                    OnAccountSum customerSum;
                    if (!this.OnAccountSums.TryGetValue(rpay.customer.id, out customerSum))
                    {
                        customerSum = new OnAccountSum(rpay.customer);
                        this.OnAccountSums.Add(rpay.customer.id, customerSum);
                    }

                    // For example, a customer with an on-account payment of 50.00 (base 45.00, tip
                    // 5.00) and a cash payment of 30.00 ends with received 50.00, base 45.00, tip
                    // 5.00 and balance payment 30.00.
                    if (rpay.IsPaymentTypeOnAccount)
                    {
                        customerSum.total_rp_total_brutto += rpay.total_brutto;
                        customerSum.total_rp_base_brutto += rpay.base_brutto;
                        customerSum.total_rp_tip_brutto += rpay.tip_brutto;
                    }
                    else
                    {
                        customerSum.total_rp_balance_payment_brutto += rpay.total_brutto;
                    }

                    // Every customer-linked active payment is listed, not only on-account ones.
                    OnAccountPaymentSum onaccountPaymentSum = new OnAccountPaymentSum(rpay, receipt);
                    this.OnAccountPaymentSums.Add(onaccountPaymentSum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        private void Generate_BalancePayments(Receipts receipt)
        {
            try
            {
                // Only balance-payment receipts pass, and each of their active payments becomes
                // one row whatever its method.
                if (!receipt.IsBalancePaymentType) { return; }

                foreach (RPayments rp in receipt.rpayments.Where(p => p.IsActiveStatus))
                {
                    BalancePaymentSum balancePaymentSum = new BalancePaymentSum(rp, receipt);
                    this.BalancePaymentSums.Add(balancePaymentSum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        private void Generate_CcPayments(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType) { return; }

                foreach (RPayments rp in receipt.rpayments.Where(p => p.IsActiveStatus && p.IsPaymentTypeCreditCard))
                {
                    CcPaymentSum ccPaymentSum = new CcPaymentSum(rp, receipt);
                    this.CcPaymentSums.Add(ccPaymentSum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        private void Generate_ZapperPayments(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType) { return; }

                foreach (RPayments rp in receipt.rpayments.Where(p => p.IsActiveStatus && p.IsPaymentTypeZapper))
                {
                    ZapperPaymentSum zapperPaymentSum = new ZapperPaymentSum(rp, receipt);
                    this.ZapperPaymentSums.Add(zapperPaymentSum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        private void Generate_LbPayments(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType) { return; }

                foreach (RPayments rp in receipt.rpayments.Where(p => p.IsActiveStatus && p.IsPaymentTypeLoyaltyBox))
                {
                    LbPaymentSum lbPaymentSum = new LbPaymentSum(rp, receipt);
                    this.LbPaymentSums.Add(lbPaymentSum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        private void Generate_HmsPayments(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType) { return; }

                // HMS payments use the same purchase-or-refund filter as the other payment-type
                // lists.
                foreach (RPayments rp in receipt.rpayments.Where(p => p.IsActiveStatus && p.IsPaymentTypeHMS))
                {
                    HmsPaymentSum hmsPaymentSum = new HmsPaymentSum(rp, receipt);
                    this.HmsPaymentSums.Add(hmsPaymentSum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        private void Generate_Users(Receipts receipt)
        {
            try
            {
                if (!receipt.IsPurchaseOrRefundType) { return; }

                UserSum userSum;
                // Sales are credited to the user of the receipt's clock-in, not to whoever
                // finalized or paid.
                if (!this.UserSums.TryGetValue(receipt.ClockinUserId, out userSum))
                {
                    // receipt.clockin.user is fetched together with the receipt in ListData, so
                    // the row's name is available when the first receipt of that user is seen.
                    userSum = new UserSum(receipt.clockin.user);
                    this.UserSums.Add(receipt.ClockinUserId, userSum);
                }
                // GuestQtyEffective is summed here, not the raw guest number.
                userSum.total_guests_count += receipt.GuestQtyEffective;
                userSum.total_receipts_count += 1;
                userSum.total_brutto += receipt.total_brutto;
                userSum.total_discount_brutto += receipt.total_discount_brutto;
                userSum.total_tip_brutto += receipt.rp_tip_brutto;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }

        private void Generate_VoidItems(Receipts receipt)
        {
            try
            {
                // Balance-payment receipts are skipped, so voided lines never come from them.
                if (!receipt.IsPurchaseOrRefundType) { return; }

                // Only voided items and modifiers are listed. Other item types are ignored even
                // when voided.
                foreach (var item in receipt.ritems.Where(r => r.IsItemOrModifierType && r.IsVoidedStatus))
                {
                    VoidItemSum voidItemSum = new VoidItemSum(item, receipt);
                    this.VoidItemSums.Add(voidItemSum);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
            }
        }


        public string CashupComment { get; set; }
        /// <summary>
        /// Uses the same expected amount per row as PaymentSum.DifferenceTotal, so DifferenceTotal
        /// below always equals DeclaredTotal minus DepositsTotal. Example: expected 500.00 and
        /// 100.00, counted 480.00 and 100.00, give deposits 600.00, counted 580.00 and difference
        /// -20.00.
        /// </summary>
        public decimal DepositsTotal { get { return PaymentSums.Values.Sum(p => p.payment_IsDefaultCurrency ? p.sales_total_brutto : p.payment_total_currency_brutto); } }
        public decimal DeclaredTotal { get { return PaymentSums.Values.Sum(p => p.declared_total_brutto ?? 0); } }
        public decimal DifferenceTotal { get { return PaymentSums.Values.Sum(p => p.DifferenceTotal); } }
        public string DifferenceTotalWithInfo { get { var diff = DifferenceTotal; return (diff < 0 ? "(short) " : (diff > 0 ? "(over) " : "")) + diff.ToString("N2"); } }
        public decimal PurchaseTotalBrutto { get; set; }
        public decimal RefundTotalBrutto { get; set; }
        public decimal BalancePaymentTotalBrutto { get; set; }
        /// <summary>
        /// Balance-payment totals are kept out of this sum.
        /// </summary>
        public decimal ReceiptsTotalBrutto { get { return PurchaseTotalBrutto + RefundTotalBrutto; } }


        #region Standard Print
        /// <summary>
        /// The slip is 42 columns wide; each line is built from padded format fields whose widths
        /// add up to 42. The base header comes first and base.Report2String_End last. Each section
        /// in between prints only when its *_Receipt switch is on, and several sections have a
        /// further _Detail switch that hides the per-line part but keeps the totals.
        /// </summary>
        public override string Report2String(LType ltype)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(base.Report2String(ltype));             

                if (ShowCashupSummary_Receipt)
                {
                    sb.Append(Print2String.GenTextB("CASHUP SUMMARY\n", ltype, true));
                    sb.Append("==========================================\n");
                    // Rows are ordered by display weight. Every line is padded to 42 characters,
                    // for example 20 for the label plus 22 for the amount.
                    foreach (var payment in PaymentSums.Values.OrderBy(p => p.payment_displayweight))
                    {
                        sb.AppendFormat("{0}:\n", payment.payment_name.ToUpper());
                        // SALES holds only the sales part; balance-payment base has its own line.
                        // For a default-currency row, the lines above the rule add up to the
                        // DEPOSITS line, because they are the parts of sales_total_brutto.
                        sb.AppendFormat("{0,-20}{1,22:0.00}\n", "   SALES:", payment.payment_base_brutto);
                        sb.AppendFormat("{0,-20}{1,22:0.00}\n", "   BALANCE PAYMENT:", payment.payment_base_bp_brutto);
                        sb.AppendFormat("{0,-20}{1,22:0.00}\n", "   GRATUITY:", payment.payment_tip_brutto);
                        sb.AppendFormat("{0,-20}{1,22:0.00}\n", "   CASHBACK:", payment.payment_cashback_brutto);
                        if (payment.payment_IsSystemCash)
                        {
                            sb.AppendFormat("{0,-20}{1,22:0.00}\n", "   FLOAT:", payment.cash_cashuplogs_float_brutto);
                            sb.AppendFormat("{0,-20}{1,22:0.00}\n", "   PAID INS / OUTS:", payment.cash_cashuplogs_total_paidinsouts_brutto);
                        }
                        // The rule is 20 spaces and 22 dashes, so it sits only under the amount
                        // column.
                        sb.Append(new string(' ', 20) + new string('-', 22) + "\n");
                        // A foreign currency shows its own deposit amount plus the base-currency
                        // equivalent. The default currency shows only sales_total_brutto.
                        if (payment.payment_IsDefaultCurrency)
                        {
                            sb.AppendFormat("{0,-20}{1,22:0.00}\n", "   DEPOSITS:", payment.sales_total_brutto);
                        }
                        else
                        {
                            sb.AppendFormat("{0,-20}{1,22:0.00}\n", "   DEPOSITS:", payment.payment_total_currency_brutto);
                            // If no default currency code is set, the symbol is used.
                            string baseDepositsText = Currencies.DefaultCode ?? Currencies.DefaultSymbol;
                            sb.AppendFormat("{0,-20}{1,22:0.00}\n", "   DEPOSITS " + baseDepositsText + ":", payment.payment_total_brutto);
                        }
                        sb.AppendFormat("{0,-20}{1,22:0.00}\n", "   COUNTED:", payment.declared_total_brutto);
                        sb.Append(new string(' ', 20) + new string('-', 22) + "\n");
                        // The difference is written as preformatted text, so it is right-aligned
                        // without a numeric format. 16 + 26 = 42.
                        sb.AppendFormat("{0,-16}{1,26}\n\n", "   DIFFERENCE:", payment.DifferenceTotalWithInfo);
                    }
                    sb.Append("------------------------------------------\n");
                    // Totals use an 18 plus 24 split, still 42 columns. TOTAL DEPOSITS takes each
                    // foreign row's figure in its own currency, as DepositsTotal does.
                    sb.Append(Print2String.GenTextB(string.Format("{0,-18}{1,24:0.00}\n", "TOTAL DEPOSITS:", this.DepositsTotal), ltype, true));
                    sb.Append(Print2String.GenTextB(string.Format("{0,-18}{1,24:0.00}\n", "TOTAL COUNTED:", this.DeclaredTotal), ltype, true));
                    sb.Append(Print2String.GenTextB(string.Format("{0,-18}{1,24}\n", "TOTAL DIFFERENCE:", this.DifferenceTotalWithInfo), ltype, true));
                    // The comment line prints even when CashupComment is empty, as "COMMENT: "
                    // alone.
                    sb.Append(Print2String.GenText("COMMENT: " + CashupComment + "\n", ltype, LAlign.left, LFontSize.normal, false, true, false, false));
                    sb.Append("\n\n");
                }

                if (ShowPaidInOutHistory_Receipt)
                {
                    sb.Append(Print2String.GenTextB("PAID IN / OUT HISTORY\n", ltype, true));
                    sb.Append("==========================================\n");
                    // Logs print in clog_nr order, which need not match the order in which they
                    // were read.
                    foreach (var l in CashupLogSums.OrderBy(l => l.clog_nr))
                    {
                        // The user name is cut to 18 characters so that 10 + 18 + 14 fits the
                        // 42-column slip.
                        sb.AppendFormat("{0,-10}{1,-18}{2,14:0.00}\n", l.clog_TypeName, l.clog_createsessionUserName.Truncate(18), l.clog_total_brutto);
                        // {0:G} writes the date and time in the current culture's general format,
                        // indented under the log line. The log comment follows in brackets only
                        // when it is not empty.
                        sb.AppendFormat("   {0:G}", l.clog_created);
                        if (!l.clog_comment.IsNOE()) { sb.AppendFormat(" ({0})", l.clog_comment); }
                        sb.Append("\n\n");                        
                    }
                    sb.Append("------------------------------------------\n");
                    // The total is over every listed log, the same rows printed above.
                    sb.Append(Print2String.GenTextB(string.Format("{0,-18}{1,24:0.00}\n", "PAID IN/OUT TOTAL:", CashupLogSums.Sum(l => l.clog_total_brutto)), ltype, true));
                    sb.Append("\n\n");
                }

                if (ShowDepartments_Receipt)
                {
                    sb.Append(Print2String.GenTextB("DEPARTMENTS\n", ltype, true));
                    sb.Append("==========================================\n");
                    // Header and rows use 29 plus 13 columns. The amount is total_brutto, not
                    // total_nodiscount_brutto, and rows are sorted by department name.
                    sb.Append(string.Format("{0,-29}{1,13}\n", "Department", "Net Sales"));
                    sb.Append("------------------------------------------\n");
                    foreach (var d in DepartmentSums.Values.OrderBy(d => d.department_name))
                    {
                        sb.AppendFormat("{0,-29}{1,13:0.00}\n", d.department_name, d.total_brutto);
                    }
                    sb.Append("------------------------------------------\n");
                    sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n", "DEPARTMENTS TOTAL", DepartmentSums.Values.Sum(g => g.total_brutto)), ltype, true));
                    sb.Append("\n\n");
                }

                if (ShowGroups_Receipt)
                {
                    sb.Append(Print2String.GenTextB("GROUPS\n", ltype, true));
                    sb.Append("==========================================\n");
                    sb.Append(string.Format("{0,-29}{1,13}\n", "Group", "Net Sales"));
                    sb.Append("------------------------------------------\n");
                    foreach (var g in GroupSums.Values.OrderBy(g => g.group_name))
                    {
                        sb.AppendFormat("{0,-29}{1,13:0.00}\n", g.group_name, g.total_brutto);
                    }
                    sb.Append("------------------------------------------\n");
                    sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n", "GROUPS TOTAL", GroupSums.Values.Sum(g => g.total_brutto)), ltype, true));
                    sb.Append("\n\n");
                }

                if (ShowPriceLevels_Receipt)
                {
                    sb.Append(Print2String.GenTextB("PRICE LEVELS\n", ltype, true));
                    sb.Append("==========================================\n");
                    // Levels are sorted by display weight. Each prints four lines under its name,
                    // and the block below repeats the same four sums over all levels.
                    foreach (var pl in PriceLevelSums.Values.OrderBy(sum => sum.pl_displayweight))
                    {
                        sb.AppendFormat("{0}:\n", pl.pl_name);
                        sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Total", pl.total_brutto);
                        sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "VAT", pl.total_taxamount);
                        sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Excl. VAT", pl.total_netto);
                        // Orders is a count, so no decimal format is applied.
                        sb.AppendFormat("   {0,-21}{1,18}\n", "Orders", pl.total_receipts_count);
                        sb.Append("------------------------------------------\n");
                    }
                    sb.Append("------------------------------------------\n");
                    sb.AppendFormat("{0}:\n", "PRICE LEVELS TOTAL");
                    sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Total", PriceLevelSums.Values.Sum(u => u.total_brutto));
                    sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "VAT", PriceLevelSums.Values.Sum(u => u.total_taxamount));
                    sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Excl. VAT", PriceLevelSums.Values.Sum(u => u.total_netto));
                    sb.AppendFormat("   {0,-21}{1,18}\n", "Orders", PriceLevelSums.Values.Sum(u => u.total_receipts_count));
                    sb.Append("\n\n");
                }

                if (ShowCustomers_Receipt)
                {
                    sb.Append(Print2String.GenTextB("CUSTOMERS\n", ltype, true));
                    sb.Append("==========================================\n");
                    sb.Append(string.Format("{0,-29}{1,13}\n", "Customer", "Net Sales"));
                    sb.Append("------------------------------------------\n");
                    foreach (var c in CustomerSums.Values.OrderBy(c => c.customer_name))
                    {
                        sb.AppendFormat("{0,-29}{1,13:0.00}\n", c.customer_name, c.total_brutto);
                    }
                    sb.Append("------------------------------------------\n");
                    sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n", "CUSTOMERS TOTAL", CustomerSums.Values.Sum(g => g.total_brutto)), ltype, true));
                    sb.Append("\n\n");
                }

                if (ShowOnAccountPayments_Receipt)
                {
                    sb.Append(Print2String.GenTextB("ON ACCOUNT PAYMENTS\n", ltype, true));
                    sb.Append("==========================================\n");
                    // With details off, a centred placeholder replaces the per-customer blocks,
                    // but the totals block below still prints.
                    if (ShowOnAccountPayments_Receipt_Detail)
                    {
                        foreach (var c in OnAccountSums.Values.OrderBy(c => c.customer_name))
                        {
                            sb.AppendFormat("{0}:\n", c.customer_name);
                            sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Tips", c.total_rp_tip_brutto);
                            sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Base Amount", c.total_rp_base_brutto);
                            sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Received", c.total_rp_total_brutto);
                            sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Balance Payment", c.total_rp_balance_payment_brutto);
                            sb.Append("------------------------------------------\n");
                        }
                    }
                    else { sb.Append(Print2String.GenText("[details disabled]\n", ltype, LAlign.center, LFontSize.normal, false, true, false, false)); }
                    sb.Append("------------------------------------------\n");
                    sb.AppendFormat("{0}:\n", "ON ACCOUNT PAYMENTS TOTAL");
                    sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Tips", OnAccountSums.Values.Sum(g => g.total_rp_tip_brutto));
                    sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Base Amount", OnAccountSums.Values.Sum(g => g.total_rp_base_brutto));
                    sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Received", OnAccountSums.Values.Sum(g => g.total_rp_total_brutto));
                    sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Balance Payment", OnAccountSums.Values.Sum(g => g.total_rp_balance_payment_brutto));
                    sb.Append("\n\n");
                }

                if (ShowBalancePayments_Receipt)
                {
                    sb.Append(Print2String.GenTextB("BALANCE PAYMENTS\n", ltype, true));
                    sb.Append("==========================================\n");
                    // Sorting before grouping makes the date groups come out in chronological
                    // order.
                    foreach (IGrouping<DateTime, BalancePaymentSum> bps in BalancePaymentSums.OrderBy(v => v.receipt_finalized).GroupBy(v => v.receipt_finalized_Date))
                    {
                        sb.AppendFormat("{0:d}:\n", bps.Key);
                        foreach (var bp in bps.OrderBy(v => v.receipt_finalized))
                        {
                            // Customer, payment name and amount take 18, 12 and 12 columns, 42 in
                            // all.
                            sb.AppendFormat("{0,-18}{1,-12}{2,12:0.00}\n", bp.rpayment_CustomerName.Truncate(18), bp.rpayment_PaymentName.Truncate(12), bp.rpayment_total_brutto);
                        }
                    }
                    sb.Append("------------------------------------------\n");
                    sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n", "BALANCE PAYMENTS TOTAL", BalancePaymentSums.Sum(b => b.rpayment_total_brutto)), ltype, true));
                    sb.Append("\n\n");
                }

                if (ShowCCPayments_Receipt)
                {
                    sb.Append(Print2String.GenTextB("CREDIT CARD PAYMENTS\n", ltype, true));
                    sb.Append("==========================================\n");
                    if (ShowCCPayments_Receipt_Detail)
                    {
                        // Same day grouping as balance payments; within each day, lines follow
                        // finalized time.
                        foreach (IGrouping<DateTime, CcPaymentSum> bps in CcPaymentSums.OrderBy(v => v.receipt_finalized).GroupBy(v => v.receipt_finalized_Date))
                        {
                            sb.AppendFormat("{0:d}:\n", bps.Key);
                            foreach (var bp in bps.OrderBy(v => v.receipt_finalized))
                            {
                                // Receipt number, payment name and amount take 15, 14 and 13
                                // columns; the receipt number is printed as it stands.
                                sb.AppendFormat("{0,-15}{1,-14}{2,13:0.00}\n", bp.receipt_Number, bp.rpayment_PaymentName.Truncate(14), bp.rpayment_total_brutto);
                            }
                        }
                    }
                    else { sb.Append(Print2String.GenText("[details disabled]\n", ltype, LAlign.center, LFontSize.normal, false, true, false, false)); }
                    sb.Append("------------------------------------------\n");
                    sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n", "CREDIT CARD PAYMENTS TOTAL", CcPaymentSums.Sum(b => b.rpayment_total_brutto)), ltype, true));
                    sb.Append("\n\n");
                }

                if (ShowZapperPayments_Receipt)
                {
                    sb.Append(Print2String.GenTextB("ZAPPER PAYMENTS\n", ltype, true));
                    sb.Append("==========================================\n");
                    if (ShowZapperPayments_Receipt_Detail)
                    {
                        foreach (IGrouping<DateTime, ZapperPaymentSum> bps in ZapperPaymentSums.OrderBy(v => v.receipt_finalized).GroupBy(v => v.receipt_finalized_Date))
                        {
                            sb.AppendFormat("{0:d}:\n", bps.Key);
                            foreach (var bp in bps.OrderBy(v => v.receipt_finalized))
                            {
                                sb.AppendFormat("{0,-15}{1,-14}{2,13:0.00}\n", bp.receipt_Number, bp.rpayment_PaymentName.Truncate(14), bp.rpayment_total_brutto);
                            }
                        }
                    }
                    else { sb.Append(Print2String.GenText("[details disabled]\n", ltype, LAlign.center, LFontSize.normal, false, true, false, false)); }
                    sb.Append("------------------------------------------\n");
                    sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n", "ZAPPER PAYMENTS TOTAL", ZapperPaymentSums.Sum(b => b.rpayment_total_brutto)), ltype, true));
                    sb.Append("\n\n");
                }

                if (ShowLoyaltyBoxPayments_Receipt)
                {
                    sb.Append(Print2String.GenTextB("LOYALTY BOX PAYMENTS\n", ltype, true));
                    sb.Append("==========================================\n");
                    if (ShowLoyaltyBoxPayments_Receipt_Detail)
                    {
                        foreach (IGrouping<DateTime, LbPaymentSum> bps in LbPaymentSums.OrderBy(v => v.receipt_finalized).GroupBy(v => v.receipt_finalized_Date))
                        {
                            sb.AppendFormat("{0:d}:\n", bps.Key);
                            foreach (var bp in bps.OrderBy(v => v.receipt_finalized))
                            {
                                // The member name takes the column where other sections print the
                                // payment name.
                                sb.AppendFormat("{0,-15}{1,-14}{2,13:0.00}\n", bp.receipt_Number, bp.rpayment_LbMemberName.Truncate(14), bp.rpayment_total_brutto);
                            }
                        }
                    }
                    else { sb.Append(Print2String.GenText("[details disabled]\n", ltype, LAlign.center, LFontSize.normal, false, true, false, false)); }
                    sb.Append("------------------------------------------\n");
                    sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n", "LOYALTY BOX PAYMENTS TOTAL", LbPaymentSums.Sum(b => b.rpayment_total_brutto)), ltype, true));
                    sb.Append("\n\n");
                }

                if (ShowHmsPayments_Receipt)
                {
                    sb.Append(Print2String.GenTextB("HMS PAYMENTS\n", ltype, true));
                    sb.Append("==========================================\n");
                    bool detail = ShowHmsPayments_Receipt_Detail;
                    // Header widths are 22, 7 and 13 columns. The Qty column holds the number of
                    // payments in the room group, not an item quantity.
                    sb.Append(string.Format("{0,-22}{1,-7}{2,13}\n", "Room", "Qty", "Total"));
                    sb.Append("------------------------------------------\n");
                    // HMS rows are grouped per room display. Each group line shows its count and
                    // sum, and the detail lines under it are ordered by time.
                    foreach (IGrouping<string, HmsPaymentSum> bps in HmsPaymentSums.OrderBy(v => v.rpayment_HmsRoomDisplay).GroupBy(v => v.rpayment_HmsRoomDisplay))
                    {
                        // Each group line shows the room text, the number of payments and their
                        // sum. The per-payment lines follow only when details are on.
                        sb.AppendFormat("{0,-22}{1,-7}{2,13:0.00}\n", bps.Key.Truncate(22), bps.Count(), bps.Sum(x => x.rpayment_total_brutto));
                        if (detail)
                        {
                            foreach (var bp in bps.OrderBy(x => x.receipt_finalized))
                            {
                                // Detail lines are indented: 3 + 11 + 15 + 10 + 3 = 42, with the
                                // date in short format.
                                sb.AppendFormat("   {0,-11:d}{1,-15}{2,10:0.00}   \n", bp.receipt_finalized, bp.receipt_Number, bp.rpayment_total_brutto);
                            }
                        }
                    }
                    sb.Append("------------------------------------------\n");
                    sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n", "HMS PAYMENTS TOTAL", HmsPaymentSums.Sum(b => b.rpayment_total_brutto)), ltype, true));
                    sb.Append("\n\n");
                }

                if (ShowEmployees_Receipt)
                {
                    sb.Append(Print2String.GenTextB("EMPLOYEES\n", ltype, true));
                    sb.Append("==========================================\n");
                    // Users are sorted by name. Net Sales is total_brutto and Gross Sales is
                    // total_nodiscount_brutto, as derived in UserSum.
                    foreach (var u in UserSums.Values.OrderBy(u => u.user_name))
                    {
                        sb.AppendFormat("{0}:\n", u.user_name);
                        sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Net Sales", u.total_brutto);
                        sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Discounts", u.total_discount_brutto);
                        sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Gross Sales", u.total_nodiscount_brutto);
                        sb.AppendFormat("   {0,-21}{1,18}\n", "Orders", u.total_receipts_count);
                        sb.AppendFormat("   {0,-21}{1,18}\n", "Guests", u.total_guests_count);
                        // The 0.### format shows up to three decimals: 6 guests over 3 receipts
                        // prints 2, and 5 over 4 prints 1.25.
                        sb.AppendFormat("   {0,-21}{1,18:0.###}\n", "Guests / Orders", u.guests_count_divby_receipts_count);
                        sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Tips", u.total_tip_brutto);
                        sb.Append("------------------------------------------\n");
                    }
                    sb.Append("------------------------------------------\n");
                    sb.AppendFormat("{0}:\n", "EMPLOYEES TOTAL");
                    sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Net Sales", UserSums.Values.Sum(u => u.total_brutto));
                    sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Discounts", UserSums.Values.Sum(u => u.total_discount_brutto));
                    sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Gross Sales", UserSums.Values.Sum(u => u.total_nodiscount_brutto));
                    sb.AppendFormat("   {0,-21}{1,18}\n", "Orders", UserSums.Values.Sum(u => u.total_receipts_count));
                    sb.AppendFormat("   {0,-21}{1,18}\n", "Guests", UserSums.Values.Sum(u => u.total_guests_count));
                    // The overall ratio is recomputed from the summed counts rather than averaged
                    // from the per-user ratios. Users with 4 guests over 2 receipts and 1 over 3
                    // give 5 over 5, which is 1, not the mean of 2 and 0.333.
                    var totalReceipts = UserSums.Values.Sum(u => u.total_receipts_count);
                    // The divisor of 1 for zero receipts keeps this total consistent with the
                    // per-user ratio.
                    sb.AppendFormat("   {0,-21}{1,18:0.###}\n", "Guests / Orders", ((decimal)UserSums.Values.Sum(u => u.total_guests_count)) / ((decimal)totalReceipts.Return1When0()));
                    sb.AppendFormat("   {0,-21}{1,18:0.00}\n", "Tips", UserSums.Values.Sum(u => u.total_tip_brutto));
                    sb.Append("\n\n");
                }

                if (ShowVoidedItems_Receipt)
                {
                    sb.Append(Print2String.GenTextB("VOIDED ITEMS\n", ltype, true));
                    sb.Append("==========================================\n");
                    // The filter here follows the same rule as the A4 data source, but uses the
                    // receipt-format settings, which default to off when no report is set.
                    List<VoidItemSum> voidItemSums = ShowVoidedItems_BSBP_Receipt ? (ShowVoidedItems_BSBP_AR_Receipt ? VoidItemSums : VoidItemSums.Where(v => !v.ritem_IsBeforeSendAndBeforePrint || !v.ritem_IsAfterReorder).ToList()) : VoidItemSums.Where(v => !v.ritem_IsBeforeSendAndBeforePrint).ToList();
                    if (ShowVoidedItems_Receipt_Detail)
                    {
                        // Legend for the symbols built in VoidItemSum.
                        sb.Append("[P] printed; kitchen [S] sent & [V] void; [r] reorder\n");
                        sb.Append("--------------------------------\n");
                        // Users are ordered by name but grouped by id. Two users with the same
                        // name therefore stay separate, and each heading takes its name from the
                        // group's first entry.
                        foreach (IGrouping<Guid?, VoidItemSum> bps in voidItemSums.OrderBy(v => v.ritem_VoidedUserName).GroupBy(v => v.ritem_VoidedUserId))
                        {
                            string userName = bps.First().ritem_VoidedUserName;
                            // Within one user, items are split by local void date, and each date
                            // gets a heading line with the user name and short date.
                            foreach (IGrouping<DateTime, VoidItemSum> bps2 in bps.OrderBy(v => v.ritem_voided_Date).GroupBy(v => v.ritem_voided_Date))
                            {
                                DateTime d = bps2.Key;
                                sb.Append($"{userName} {d:d}\n");
                                
                                // Articles are grouped by id and ordered by name; the name printed
                                // comes from the first entry of each group.
                                foreach (IGrouping<Guid?, VoidItemSum> bps3 in bps2.OrderBy(v => v.ritem_articlename).GroupBy(v => v.ritem_articleid))
                                {
                                    string articleName = bps3.First().ritem_articlename;
                                    // Within one article, lines are split by their print symbols
                                    // so that, for example, printed and unprinted voids are
                                    // totalled apart.
                                    foreach (IGrouping<string, VoidItemSum> bps4 in bps3.OrderBy(v => v.ritem_isprinted_symbols).GroupBy(v => v.ritem_isprinted_symbols))
                                    {
                                        string isprinted = bps4.First().ritem_isprinted_symbols;
                                        // For example, two voids of one article, each 1 unit worth
                                        // 9.00 and both printed and sent, print as "   2 [PS]
                                        // Burger 18.00". A line never printed or sent shows empty
                                        // brackets "[]".
                                        sb.Append(string.Format("   {0} [{1}] {2} {3:0.00}\n", bps4.Sum( v => v.ritem_total_qty),isprinted, articleName, bps4.Sum(v => v.ritem_total_brutto)));
                                    }
                                }
                            }
                            // A blank line closes each user's block.
                            sb.Append("\n");
                        }
                    }
                    else { sb.Append(Print2String.GenText("[details disabled]\n", ltype, LAlign.center, LFontSize.normal, false, true, false, false)); }
                    sb.Append("------------------------------------------\n");
                    // Totals use the filtered list, so items hidden by the BSBP rules are also
                    // left out of them, and the totals print even with details off.
                    sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13}\n", "VOIDED ITEMS TOTAL QTY", voidItemSums.Sum(v => v.ritem_total_qty)), ltype, true));
                    sb.Append(Print2String.GenTextB(string.Format("{0,-29}{1,13:0.00}\n", "VOIDED ITEMS TOTAL", voidItemSums.Sum(v => v.ritem_total_brutto)), ltype, true));
                    sb.Append("\n\n");
                }

                sb.Append(base.Report2String_End(ltype));
                return sb.ToString();
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DrawerCashupReport));
                // Any failure while building the text returns null rather than a partial slip.
                return null;
            }
        }
        #endregion Standard Print


        /// <summary>
        /// Adds its conditions to the query it is given and returns that same query.
        /// GetDataTotalCount and ListData both build from here, so the count matches the receipts
        /// the pages return.
        /// </summary>
        private IQueryOver<Receipts, Receipts> PrepareCriteria(ISession isess, IQueryOver<Receipts, Receipts> cri, Cashups cashup)
        {
            // The query is limited to finalized purchase, refund and balance-payment receipts. If
            // no cashup is given, receipts from all cashups are included.
            cri.Where(r => (r.type == (int)Receipts.ReceiptType.Purchase || r.type == (int)Receipts.ReceiptType.Refund || r.type == (int)Receipts.ReceiptType.BalancePayment) && r.status == (int)Receipts.ReceiptStatus.Finished);

            if (cashup != null)
            {
                // NHibernate compares the cashup entity by its identifier here.
                cri.Where(r => r.cashup == cashup);
            }

            return cri;
        }


        /// <summary>
        /// -1 is returned when the count query fails.
        /// </summary>
        protected override int GetDataTotalCount(Eods eod, Clockins clockin, Cashups cashup, DateTime? fromDate, DateTime? toDate, DateTime? fromTime, DateTime? toTime)
        {
            // The count uses the same criteria as ListData without paging, so it gives the total
            // number of receipts the pages will cover.
            return
                new DbScope().RunBodyTransaction(dbs =>
                    PrepareCriteria(dbs.NhSession, dbs.QueryOver<Receipts>(QueryTimeoutSeconds), cashup).RowCount()
                , typeof(DrawerCashupReport), exceptionBody: ex => -1);
        }

        /// <summary>
        /// Paging works on idx order: pageindex 2 with pagesize 50 skips 100 ids and takes the next
        /// 50. On failure the exception handler sets FailureException and IsFailure and returns
        /// null, which GenerateDataPage turns into -1.
        /// </summary>
        IList<Receipts> ListData(Cashups cashup, int pageindex, int pagesize)
        {
            return
                new DbScope().RunBodyTransaction(dbs =>
                {
                    // The ids for a page are selected first in a subquery, ordered by idx. Paging
                    // on ids keeps Skip/Take from cutting through rows multiplied by collection
                    // fetches.
                    var criSub = DbScope.DetachedQueryOver<Receipts>();
                    PrepareCriteria(dbs.NhSession, criSub, cashup)
                        .Select(r => r.id)
                        .OrderBy(r => r.idx).Asc
                        .Skip(pageindex * pagesize).Take(pagesize);

                    // The page's id subquery becomes a filter that is cloned for three queries, so
                    // each query covers exactly the same receipts.
                    var subfilter = dbs.QueryOver<Receipts>(QueryTimeoutSeconds)
                        .WithSubquery.WhereProperty(r => r.id).In(criSub)
                        ;

                    // Single-valued links are joined into the main query: clock-in and its user,
                    // cashup and its drawercr, desk, customer and discount. The generators and the
                    // slip can then read them from the loaded receipt. The main query keeps the
                    // same idx order as the subquery.
                    var queryApframe = subfilter.Clone()
                        .Fetch(SelectMode.Fetch, r => r.clockin)
                        .Fetch(SelectMode.Fetch, r => r.clockin.user)
                        .Fetch(SelectMode.Fetch, r => r.cashup)
                        .Fetch(SelectMode.Fetch, r => r.cashup.drawercr)
                        .Fetch(SelectMode.Fetch, r => r.desk)
                        .Fetch(SelectMode.Fetch, r => r.customer)
                        .Fetch(SelectMode.Fetch, r => r.discount)
                        .OrderBy(r => r.idx).Asc
                        .Future();

                    // Item and payment collections are fetched in separate future queries. Joining
                    // both in one query would multiply the rows. Only the first list is returned;
                    // the other two just fill the session's collections for the same receipts.
                    subfilter.Clone()
                        .Fetch(SelectMode.Fetch, r => r.ritems)
                        .Fetch(SelectMode.Fetch, r => r.ritems.First().article)
                        .Fetch(SelectMode.Fetch, r => r.ritems.First().discount)
                        .Future();

                    subfilter.Clone()
                        .Fetch(SelectMode.Fetch, r => r.rpayments)
                        .Fetch(SelectMode.Fetch, r => r.rpayments.First().customer)
                        .Future();

                    // Enumerating the first future runs all three queued queries together.
                    return queryApframe.ToList();

                }, typeof(DrawerCashupReport), exceptionBody: ex => { FailureException = ex; IsFailure = true; return null; });
        }


        /// <summary>
        /// Dictionary sections are exported with their Guid keys, so an import rebuilds the same
        /// keys. The ReportTotals object is built from the current values at export time.
        /// </summary>
        public override List<ReportSection> ExportDataSectionsToJSON()
        {
            return new List<ReportSection>
            {
                CreateJsonSection(PaymentSumsSectionName, PaymentSums),
                CreateJsonSection(CashupLogSumsSectionName, CashupLogSums),
                CreateJsonSection(RPaymentSumsSectionName, RPaymentSums),
                CreateJsonSection(DepartmentSumsSectionName, DepartmentSums),
                CreateJsonSection(GroupSumsSectionName, GroupSums),
                CreateJsonSection(PriceLevelSumsSectionName, PriceLevelSums),
                CreateJsonSection(CustomerSumsSectionName, CustomerSums),
                CreateJsonSection(OnAccountSumsSectionName, OnAccountSums),
                CreateJsonSection(OnAccountPaymentSumsSectionName, OnAccountPaymentSums),
                CreateJsonSection(BalancePaymentSumsSectionName, BalancePaymentSums),
                CreateJsonSection(CcPaymentSumsSectionName, CcPaymentSums),
                CreateJsonSection(ZapperPaymentSumsSectionName, ZapperPaymentSums),
                CreateJsonSection(LbPaymentSumsSectionName, LbPaymentSums),
                CreateJsonSection(HmsPaymentSumsSectionName, HmsPaymentSums),
                CreateJsonSection(UserSumsSectionName, UserSums),
                CreateJsonSection(VoidItemSumsSectionName, VoidItemSums),
                CreateJsonSection(ReportTotalsSectionName, new ReportTotals(this)),
            };
        }

        public override bool ImportDataSectionsFromJSON(List<ReportSection> reportSections)
        {
            // Returns false only when the section list is null or empty. Otherwise it returns true
            // even when nothing matched; a list holding only sections of other formats changes
            // nothing and still returns true.
            if (reportSections.IsNOE()) { return false; }

            // Only JSON or gzip-JSON sections are read. Unknown names are skipped, and a
            // collection whose section is missing keeps whatever it already held.
            foreach (ReportSection section in reportSections.Where(s => s.IsRawDataFormatJson() || s.IsRawDataFormatGzipJson()))
            {
                // Sections are matched by exact name against the constants at the top of the
                // class.
                switch (section.Name)
                {
                    case PaymentSumsSectionName: ImportDictInto(PaymentSums, section); break;
                    case CashupLogSumsSectionName: ImportListInto(CashupLogSums, section); break;
                    case RPaymentSumsSectionName: ImportListInto(RPaymentSums, section); break;
                    case DepartmentSumsSectionName: ImportDictInto(DepartmentSums, section); break;
                    case GroupSumsSectionName: ImportDictInto(GroupSums, section); break;
                    case PriceLevelSumsSectionName: ImportDictInto(PriceLevelSums, section); break;
                    case CustomerSumsSectionName: ImportDictInto(CustomerSums, section); break;
                    case OnAccountSumsSectionName: ImportDictInto(OnAccountSums, section); break;
                    case OnAccountPaymentSumsSectionName: ImportListInto(OnAccountPaymentSums, section); break;
                    case BalancePaymentSumsSectionName: ImportListInto(BalancePaymentSums, section); break;
                    case CcPaymentSumsSectionName: ImportListInto(CcPaymentSums, section); break;
                    case ZapperPaymentSumsSectionName: ImportListInto(ZapperPaymentSums, section); break;
                    case LbPaymentSumsSectionName: ImportListInto(LbPaymentSums, section); break;
                    case HmsPaymentSumsSectionName: ImportListInto(HmsPaymentSums, section); break;
                    case UserSumsSectionName: ImportDictInto(UserSums, section); break;
                    case VoidItemSumsSectionName: ImportListInto(VoidItemSums, section); break;
                    // Scalar totals and the comment travel in their own section, because the
                    // collections alone cannot rebuild them.
                    case ReportTotalsSectionName:
                        // A null result leaves the current totals and comment untouched, unlike
                        // the collections, which are cleared first.
                        ReportTotals totals = DeserializeJsonSection<ReportTotals>(section);
                        if (totals != null) { totals.ApplyTo(this); }
                        break;
                }
            }

            return true;
        }

        private static void ImportListInto<T>(List<T> target, ReportSection s)
        {
            // The target is cleared even when deserialising yields null, so a bad section leaves
            // the collection empty.
            target.Clear();
            List<T> list = DeserializeJsonSection<List<T>>(s);
            // Only a non-empty list is copied in; an empty or null list leaves the target cleared.
            if (list.IsNotNOE()) { target.AddRange(list); }
        }

        /// <summary>
        /// Follows the same clear-first rule as ImportListInto, so a null dictionary leaves the
        /// target empty.
        /// </summary>
        private static void ImportDictInto<T>(Dictionary<Guid, T> target, ReportSection s)
        {
            target.Clear();
            Dictionary<Guid, T> dict = DeserializeJsonSection<Dictionary<Guid, T>>(s);
            if (dict != null)
            {
                foreach (KeyValuePair<Guid, T> kv in dict)
                {
                    // The indexer is used rather than Add, so a repeated key keeps the last value
                    // instead of throwing.
                    target[kv.Key] = kv.Value;
                }
            }
        }


        /// <summary>
        /// Every other switch is on when there is no report, and defaults to true when the setting
        /// is absent.
        /// </summary>
        public bool ShowCashupSummary_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_cashup_summary_a4_format", true); } }
        public bool ShowCashupSummary_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_cashup_summary_receipt_format", true); } }
        public bool ShowPaidInOutHistory_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_paidinout_history_a4_format", true); } }
        public bool ShowPaidInOutHistory_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_paidinout_history_receipt_format", true); } }
        public bool ShowDepartments_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_departments_a4_format", true); } }
        public bool ShowDepartments_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_departments_receipt_format", true); } }
        public bool ShowGroups_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_groups_a4_format", true); } }
        public bool ShowGroups_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_groups_receipt_format", true); } }
        public bool ShowPriceLevels_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_pricelevels_a4_format", true); } }
        public bool ShowPriceLevels_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_pricelevels_receipt_format", true); } }
        public bool ShowCustomers_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_customers_a4_format", true); } }
        public bool ShowCustomers_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_customers_receipt_format", true); } }
        public bool ShowOnAccountPayments_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_on_account_payments_a4_format", true); } }
        public bool ShowOnAccountPayments_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_on_account_payments_receipt_format", true); } }
        /// <summary>
        /// Detail switches act only on the text slip; with details off, the section heading and
        /// totals still print.
        /// </summary>
        public bool ShowOnAccountPayments_Receipt_Detail { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_on_account_payments_receipt_format_detail", true); } }
        public bool ShowBalancePayments_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_balance_payments_a4_format", true); } }
        public bool ShowBalancePayments_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_balance_payments_receipt_format", true); } }
        public bool ShowCCPayments_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_creditcard_payments_a4_format", true); } }
        public bool ShowCCPayments_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_creditcard_payments_receipt_format", true); } }
        public bool ShowCCPayments_Receipt_Detail { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_creditcard_payments_receipt_format_detail", true); } }
        public bool ShowZapperPayments_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_zapper_payments_a4_format", true); } }
        public bool ShowZapperPayments_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_zapper_payments_receipt_format", true); } }
        public bool ShowZapperPayments_Receipt_Detail { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_zapper_payments_receipt_format_detail", true); } }
        public bool ShowLoyaltyBoxPayments_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_lb_payments_a4_format", true); } }
        public bool ShowLoyaltyBoxPayments_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_lb_payments_receipt_format", true); } }
        public bool ShowLoyaltyBoxPayments_Receipt_Detail { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_lb_payments_receipt_format_detail", true); } }
        public bool ShowHmsPayments_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_hms_payments_a4_format", true); } }
        public bool ShowHmsPayments_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_hms_payments_receipt_format", true); } }
        public bool ShowHmsPayments_Receipt_Detail { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_hms_payments_receipt_format_detail", true); } }
        public bool ShowEmployees_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_employees_a4_format", true); } }
        public bool ShowEmployees_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_employees_receipt_format", true); } }
        public bool ShowVoidedItems_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_voided_items_a4_format", true); } }
        public bool ShowVoidedItems_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_voided_items_receipt_format", true); } }
        public bool ShowVoidedItems_Receipt_Detail { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_voided_items_receipt_format_detail", true); } }
        /// <summary>
        /// Together with the receipt-format defaults below, a report with no stored settings shows
        /// every voided line on A4 but hides lines that were neither sent nor printed on the slip.
        /// </summary>
        public bool ShowVoidedItems_BSBP_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_voided_items_bsbp_a4_format", true); } }
        /// <summary>
        /// Unlike the other switches, this one and the AR switch are off when there is no report or
        /// no stored setting.
        /// </summary>
        public bool ShowVoidedItems_BSBP_Receipt { get { Reports r = _report; return r != null && AppSettsHelper.GetBool(r.appsetts, "rset_show_voided_items_bsbp_receipt_format", false); } }
        public bool ShowVoidedItems_BSBP_AR_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_voided_items_bsbp_ar_a4_format", true); } }
        public bool ShowVoidedItems_BSBP_AR_Receipt { get { Reports r = _report; return r != null && AppSettsHelper.GetBool(r.appsetts, "rset_show_voided_items_bsbp_ar_receipt_format", false); } }
        public bool ShowOrderHistory_A4 { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_order_history_a4_format", true); } }
        public bool ShowOrderHistory_Receipt { get { Reports r = _report; return r == null || AppSettsHelper.GetBool(r.appsetts, "rset_show_order_history_receipt_format", true); } }
    }
}
