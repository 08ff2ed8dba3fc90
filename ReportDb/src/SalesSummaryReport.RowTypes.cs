/*
 * Defines the row shapes of the sales summary report as nested classes. Each one holds one line of
 * a section, such as a department, group, price level, customer, label, tax rate, user, clock-in,
 * payment, discount, void or refund. Constructors that take entities copy identifying and
 * descriptive fields, while the total_ and count properties start at zero and have public setters
 * for the aggregating code to assign. Derived properties such as total_nodiscount_brutto, gross
 * profit, per-receipt averages and the breakage fee are computed on every read from the current
 * totals. Receipt-based rows turn the finalized time, or modified when finalized is null, into
 * local time once, at construction.
 */
using Newtonsoft.Json;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using StandardDataDb;
using System;
using Entities = StandardDataDb.Entities;

namespace ReportDb.ReportsUI
{
    public partial class SalesSummaryReport : BaseReportUI
    {
        #region row types
        public partial class DepartmentSum
        {
            /// <summary>
            /// department_id and department_name identify the row; no entity is copied in, so the
            /// creator assigns them together with the totals below.
            /// </summary>
            public Guid department_id { get; set; }
            public string department_name { get; set; }

            public decimal total_brutto { get; set; }
            public decimal total_netto { get; set; }
            public decimal total_taxamount { get; set; }
            public decimal total_discount_brutto { get; set; }
            public decimal total_cost_brutto { get; set; }

            /// <summary>
            /// Computed on each read as total_brutto minus total_discount_brutto; 100 brutto with
            /// 10 discount gives 90. It only reflects the two totals as they stand when it is read.
            /// </summary>
            public decimal total_nodiscount_brutto => total_brutto - total_discount_brutto;
            /// <summary>
            /// Gross profit is brutto minus cost brutto, recomputed on every read; 200 brutto with
            /// 150 cost gives 50.
            /// </summary>
            public decimal total_gross_profit_brutto => total_brutto - total_cost_brutto;
            /// <summary>
            /// The divisor is total_brutto passed through Return1When0, not total_brutto itself.
            /// The result is a fraction, not a percentage: 50 profit on 200 brutto gives 0.25.
            /// </summary>
            public decimal total_gross_profit_rate => total_gross_profit_brutto / total_brutto.Return1When0();
        }
        public class GroupSum
        {
            /// <summary>
            /// Declared explicitly because adding the Groups constructor removes the implicit
            /// parameterless one; code that writes new GroupSum() or uses an object initializer
            /// needs it. The other row types follow the same pattern.
            /// </summary>
            public GroupSum() { }
            /// <summary>
            /// Copies only id and name from the group; every total stays 0 until the aggregating
            /// code assigns it.
            /// </summary>
            public GroupSum(Groups group)
            {
                group_id = group.id;
                group_name = group.name;
            }

            public Guid group_id { get; set; }
            public string group_name { get; set; }

            public decimal total_brutto { get; set; }
            public decimal total_netto { get; set; }
            public decimal total_taxamount { get; set; }
            public decimal total_discount_brutto { get; set; }
            public decimal total_cost_brutto { get; set; }

            /// <summary>
            /// Same derivation as in DepartmentSum: brutto minus discount, so 80 brutto with 5
            /// discount gives 75.
            /// </summary>
            public decimal total_nodiscount_brutto => total_brutto - total_discount_brutto;
            public decimal total_gross_profit_brutto => total_brutto - total_cost_brutto;
            /// <summary>
            /// Same rule as DepartmentSum: gross profit over total_brutto after Return1When0,
            /// giving a fraction such as 30 over 120 = 0.25.
            /// </summary>
            public decimal total_gross_profit_rate => total_gross_profit_brutto / total_brutto.Return1When0();
        }
        public class PriceLevelSum
        {
            public PriceLevelSum() { }
            /// <summary>
            /// Copies the price level's id, name and displayweight unchanged. Totals and the
            /// receipt count start at zero.
            /// </summary>
            public PriceLevelSum(Entities.PriceLevels pl)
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

            /// <summary>
            /// An int counter, separate from the decimal amounts; this row type has no discount or
            /// derived properties.
            /// </summary>
            public int total_receipts_count { get; set; }
        }
        public class CustomerSum
        {
            public CustomerSum() { }
            /// <summary>
            /// Copies id, name and the nullable nr from the customer. A customer without a number
            /// keeps customer_nr null rather than 0.
            /// </summary>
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

            /// <summary>
            /// Brutto minus discount brutto on each read; 150 brutto with 15 discount gives 135.
            /// </summary>
            public decimal total_nodiscount_brutto => total_brutto - total_discount_brutto;
        }
        public class LabelSum
        {
            public LabelSum() { }
            /// <summary>
            /// Besides the article's own id and name, it takes GroupId and GroupName from the
            /// article, so every article row also carries its group's identity.
            /// </summary>
            public LabelSum(Articles article)
            {
                group_id = article.GroupId;
                group_name = article.GroupName;
                article_id = article.id;
                article_name = article.name;
            }

            public Guid group_id { get; set; }
            public string group_name { get; set; }
            public Guid article_id { get; set; }
            public string article_name { get; set; }

            public decimal total_brutto { get; set; }
            public decimal total_netto { get; set; }
            public decimal total_taxamount { get; set; }
            public decimal total_discount_brutto { get; set; }
            /// <summary>
            /// An int count held beside the decimal amounts; it starts at 0 like the rest.
            /// </summary>
            public int total_count { get; set; }

            /// <summary>
            /// Derived the same way as in the other sum rows: 60 brutto with 6 discount gives 54.
            /// </summary>
            public decimal total_nodiscount_brutto => total_brutto - total_discount_brutto;
        }

        public class OnAccountSum
        {
            public OnAccountSum() { }
            /// <summary>
            /// Same identity copy as CustomerSum. The four rp totals below start at zero and have
            /// no derived counterparts.
            /// </summary>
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

        public class OnAccountPaymentSum
        {
            public OnAccountPaymentSum() { }
            /// <summary>
            /// Combines one payment with its receipt. Payment id, name, customer name and total are
            /// copied from rpayment, and number, url id and user report name from the receipt.
            /// </summary>
            public OnAccountPaymentSum(Entities.RPayments rpayment, Receipts receipt)
            {
                rpayment_PaymentId = rpayment.PaymentId;
                rpayment_PaymentName = rpayment.PaymentName;
                rpayment_CustomerName = rpayment.CustomerName;
                rpayment_total_brutto = rpayment.total_brutto;

                receipt_id = receipt.id;
                // Uses finalized when it has a value, otherwise modified, then applies
                // DateTime.ToLocalTime. That call treats Unspecified and Utc values as UTC and
                // leaves Local values unchanged.
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public string rpayment_CustomerName { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            /// <summary>
            /// The date part of the local finalized time, with the time set to midnight; it is
            /// recomputed from receipt_finalized on each read.
            /// </summary>
            public DateTime receipt_finalized_Date => receipt_finalized.Date;
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }

        public class BalancePaymentSum
        {
            public BalancePaymentSum() { }
            /// <summary>
            /// Same copy as OnAccountPaymentSum, customer name included: rpayment_total_brutto is
            /// taken straight from rpayment.total_brutto.
            /// </summary>
            public BalancePaymentSum(Entities.RPayments rpayment, Receipts receipt)
            {
                rpayment_PaymentId = rpayment.PaymentId;
                rpayment_PaymentName = rpayment.PaymentName;
                rpayment_CustomerName = rpayment.CustomerName;
                rpayment_total_brutto = rpayment.total_brutto;

                receipt_id = receipt.id;
                // Falls back to modified when finalized is null, then converts to local time, as
                // in the other payment rows.
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public string rpayment_CustomerName { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            public DateTime receipt_finalized_Date => receipt_finalized.Date;
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }

        public class CashPaymentSum
        {
            public CashPaymentSum() { }
            /// <summary>
            /// Carries no customer name. The amount is not copied from total_brutto; it is computed
            /// as base_brutto plus tip_brutto, so 40 base and 5 tip give 45.
            /// </summary>
            public CashPaymentSum(Entities.RPayments rpayment, Receipts receipt)
            {
                rpayment_PaymentId = rpayment.PaymentId;
                rpayment_PaymentName = rpayment.PaymentName;
                rpayment_total_brutto = rpayment.base_brutto + rpayment.tip_brutto;

                receipt_id = receipt.id;
                // Same finalized-or-modified fallback and local-time conversion as the other
                // receipt-based rows.
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            public DateTime receipt_finalized_Date => receipt_finalized.Date;
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }
        public class CcPaymentSum
        {
            public CcPaymentSum() { }
            /// <summary>
            /// Copies rpayment.total_brutto unchanged, with payment id and name, and the same
            /// receipt fields as the other payment rows.
            /// </summary>
            public CcPaymentSum(Entities.RPayments rpayment, Receipts receipt)
            {
                rpayment_PaymentId = rpayment.PaymentId;
                rpayment_PaymentName = rpayment.PaymentName;
                rpayment_total_brutto = rpayment.total_brutto;

                receipt_id = receipt.id;
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            public DateTime receipt_finalized_Date => receipt_finalized.Date;
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }
        public class ZapperPaymentSum
        {
            public ZapperPaymentSum() { }
            /// <summary>
            /// Same field set and copy rules as CcPaymentSum: the total comes straight from
            /// rpayment.total_brutto.
            /// </summary>
            public ZapperPaymentSum(Entities.RPayments rpayment, Receipts receipt)
            {
                rpayment_PaymentId = rpayment.PaymentId;
                rpayment_PaymentName = rpayment.PaymentName;
                rpayment_total_brutto = rpayment.total_brutto;

                receipt_id = receipt.id;
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            public DateTime receipt_finalized_Date => receipt_finalized.Date;
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }
        public class LbPaymentSum
        {
            public LbPaymentSum() { }
            /// <summary>
            /// Besides the usual payment and receipt fields, it stores the result of
            /// rpayment.LbMemberName(), evaluated once here; later changes to the payment do not
            /// reach the row.
            /// </summary>
            public LbPaymentSum(Entities.RPayments rpayment, Receipts receipt)
            {
                rpayment_PaymentId = rpayment.PaymentId;
                rpayment_PaymentName = rpayment.PaymentName;
                rpayment_LbMemberName = rpayment.LbMemberName();
                rpayment_total_brutto = rpayment.total_brutto;

                receipt_id = receipt.id;
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public string rpayment_LbMemberName { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            public DateTime receipt_finalized_Date => receipt_finalized.Date;
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }
        public class HmsPaymentSum
        {
            public HmsPaymentSum() { }
            public HmsPaymentSum(Entities.RPayments rpayment, Receipts receipt)
            {
                rpayment_PaymentId = rpayment.PaymentId;
                rpayment_PaymentName = rpayment.PaymentName;
                // hms_account_id and hms_selected_posting are joined with ", " through
                // StrHelper.JoinNotNOE into one text. HmsRoomDisplay is kept in its own property.
                rpayment_RoomInfo = StrHelper.JoinNotNOE(", ", new[] { rpayment.hms_account_id, rpayment.hms_selected_posting });
                rpayment_HmsRoomDisplay = rpayment.HmsRoomDisplay;
                rpayment_total_brutto = rpayment.total_brutto;

                receipt_id = receipt.id;
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_UserName = receipt.ClockinUserReportName;
            }

            public Guid rpayment_PaymentId { get; set; }
            public string rpayment_PaymentName { get; set; }
            public string rpayment_RoomInfo { get; set; }
            public string rpayment_HmsRoomDisplay { get; set; }
            public decimal rpayment_total_brutto { get; set; }

            public Guid receipt_id { get; set; }
            public DateTime receipt_finalized { get; set; }
            public DateTime receipt_finalized_Date => receipt_finalized.Date;
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }
            public string receipt_UserName { get; set; }
        }

        public class TaxSum
        {
            /// <summary>
            /// No entity constructor; rate identifies the row, and the creator assigns all values.
            /// </summary>
            public decimal rate { get; set; }
            public decimal total_netto { get; set; }
            public decimal total_taxamount { get; set; }
            public decimal total_brutto { get; set; }
            public decimal total_discount_brutto { get; set; }

            /// <summary>
            /// Brutto minus discount brutto; 119 brutto with 19 discount gives 100.
            /// </summary>
            public decimal total_nodiscount_brutto => total_brutto - total_discount_brutto;
        }

        public class UserSum
        {
            public UserSum() { }
            /// <summary>
            /// user_name comes from the user's ReportName, not another name field; totals and
            /// counts start at zero.
            /// </summary>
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
            public decimal total_nodiscount_brutto => total_brutto - total_discount_brutto;

            /// <summary>
            /// The (decimal) cast applies to the result of Return1When0, so int guests divided by a
            /// decimal gives decimal division. 7 guests over 2 receipts gives 3.5, not the 3 that
            /// integer division would give.
            /// </summary>
            public decimal guests_count_divby_receipts_count => total_guests_count / (decimal)total_receipts_count.Return1When0();
            /// <summary>
            /// Average brutto per receipt, with the receipt count passed through Return1When0; 300
            /// over 4 receipts gives 75.
            /// </summary>
            public decimal brutto_divby_receipts_count => total_brutto / (decimal)total_receipts_count.Return1When0();
            /// <summary>
            /// Average brutto per guest, with the guest count passed through Return1When0; 300 over
            /// 6 guests gives 50.
            /// </summary>
            public decimal brutto_divby_guests_count => total_brutto / (decimal)total_guests_count.Return1When0();
        }

        public class ClockinSum
        {
            public ClockinSum() { }
            /// <summary>
            /// Takes a snapshot of the clock-in, including display strings and breakage settings
            /// read at construction. Later changes to the clockin object do not show up in the row.
            /// </summary>
            public ClockinSum(Clockins clockin)
            {
                clockin_UserId = clockin.UserId;
                clockin_UserReportName = clockin.UserReportName;
                clockin_createdLocal = clockin.createdLocal;
                clockin_endedLocal = clockin.endedLocal;
                clockin_DurationHmmDisplay = clockin.DurationHmmDisplay;
                clockin_TypeDisplay = clockin.TypeDisplay;
                clockin_UserJobName = clockin.UserJobName;

                clockin_HasBreakageFee = clockin.HasBreakageFee;
                clockin_breakage_minsales = clockin.breakage_minsales;
                clockin_breakage_minduration = clockin.breakage_minduration;
                clockin_breakage_brutto = clockin.breakage_brutto;
                clockin_breakage_rate = clockin.breakage_rate;
                // The (int) cast truncates fractional minutes, so 90.9 minutes becomes 90. That
                // value is what breakagefee_isvalid compares with the minimum duration.
                clockin_DurationTotalMinutes = (int)clockin.DurationHmm.TotalMinutes;
                // Held in the _value property and exposed through
                // clockin_BreakageFeeRateBruttoDisplay only while the fee is valid.
                clockin_BreakageFeeRateBruttoDisplay_value = clockin.BreakageFeeRateBruttoDisplay;
            }

            public Guid clockin_UserId { get; set; }
            public string clockin_UserReportName { get; set; }
            public DateTime clockin_createdLocal { get; set; }
            public DateTime? clockin_endedLocal { get; set; }
            public string clockin_DurationHmmDisplay { get; set; }
            public string clockin_TypeDisplay { get; set; }
            public string clockin_UserJobName { get; set; }

            public bool clockin_HasBreakageFee { get; set; }
            public decimal? clockin_breakage_minsales { get; set; }
            public int? clockin_breakage_minduration { get; set; }
            public decimal? clockin_breakage_brutto { get; set; }
            public decimal? clockin_breakage_rate { get; set; }
            public int clockin_DurationTotalMinutes { get; set; }
            public string clockin_BreakageFeeRateBruttoDisplay_value { get; set; }
            /// <summary>
            /// Returns the stored display text when breakagefee_isvalid is true and null otherwise.
            /// Validity depends on total_brutto, so the result can change once the totals are
            /// assigned.
            /// </summary>
            public string clockin_BreakageFeeRateBruttoDisplay { get => breakagefee_isvalid ? clockin_BreakageFeeRateBruttoDisplay_value : null; }


            /// <summary>
            /// These totals are assigned after construction; total_brutto feeds both the
            /// minimum-sales check and the rate-based fee below.
            /// </summary>
            public int total_guests_count { get; set; }
            public int total_receipts_count { get; set; }
            public decimal total_tip_brutto { get; set; }
            public decimal total_brutto { get; set; }
            public decimal total_discount_brutto { get; set; }


            /// <summary>
            /// Valid only when HasBreakageFee is set and both limits are met, a null limit counting
            /// as met and equality as reaching it. With minsales 500 and minduration 240, a total
            /// of 520 fails at 230 minutes and passes at 250.
            /// </summary>
            public bool breakagefee_isvalid
            {
                get
                {
                    if (clockin_HasBreakageFee)
                    {
                        if (!clockin_breakage_minsales.HasValue || total_brutto >= clockin_breakage_minsales.Value)
                        {
                            if (clockin_breakage_minduration == null || clockin_DurationTotalMinutes >= clockin_breakage_minduration.Value)
                                return true;
                        }
                    }
                    return false;
                }
            }

            /// <summary>
            /// Null when the fee is not valid or when neither amount nor rate is set. A fixed
            /// breakage_brutto wins over the rate. Otherwise the rate multiplies total_brutto as a
            /// fraction: 0.02 on 1000 gives 20.
            /// </summary>
            public decimal? breakagefee_brutto
            {
                get
                {
                    if (breakagefee_isvalid)
                    {
                        if (clockin_breakage_brutto.HasValue)
                            return clockin_breakage_brutto.Value;
                        if (clockin_breakage_rate.HasValue)
                            return total_brutto * clockin_breakage_rate.Value;
                    }
                    return null;
                }
            }
        }

        public class DiscountItemSum
        {
            public DiscountItemSum() { }
            /// <summary>
            /// One row per discounted item, with the receipt time and number. Discount id, name,
            /// amount, user, comment and display weight come from the item.
            /// </summary>
            public DiscountItemSum(RItems ritem, Receipts receipt)
            {
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                ritem_articlename = ritem.articlename;
                ritem_displayweight = ritem.displayweight;
                ritem_DiscountId = ritem.DiscountId;
                ritem_DiscountName = ritem.DiscountName;
                ritem_discount_brutto = ritem.discount_brutto;
                ritem_DiscountUserName = ritem.DiscountUserReportName;
                ritem_discountcomment = ritem.discountcomment;
                ritem_DiscountDisplayweight = ritem.DiscountDisplayweight;
                // A nonzero rate is shown as a percentage followed by the amount. Rate 0.125 with
                // amount 3.5 gives 12.5% (3.50); a zero rate gives only the amount, 3.50.
                // Separators follow the current culture.
                ritem_discount_Info = ritem.discount_rate != 0 ? $"{ritem.discount_rate:0.###%} ({ritem.discount_brutto:N2})" : $"{ritem.discount_brutto:N2}";
            }

            /// <summary>
            /// The date part of the local finalized time, recomputed on each read.
            /// </summary>
            public DateTime receipt_finalized_day => receipt_finalized.Date;
            public DateTime receipt_finalized { get; set; }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }

            public string ritem_articlename { get; set; }
            public int ritem_displayweight { get; set; }
            public Guid? ritem_DiscountId { get; set; }
            public string ritem_DiscountName { get; set; }
            public decimal ritem_discount_brutto { get; set; }
            public string ritem_DiscountUserName { get; set; }
            public string ritem_discountcomment { get; set; }
            public int? ritem_DiscountDisplayweight { get; set; }
            public string ritem_discount_Info { get; set; }
        }

        public class DiscountCheckSum
        {
            public DiscountCheckSum() { }
            /// <summary>
            /// The receipt-level counterpart of DiscountItemSum. Its info text is the receipt's
            /// DiscountRateBruttoDisplay, copied as is rather than formatted here.
            /// </summary>
            public DiscountCheckSum(Receipts receipt)
            {
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_DiscountId = receipt.DiscountId;
                receipt_DiscountName = receipt.DiscountName;
                receipt_discount_brutto = receipt.discount_brutto;
                receipt_DiscountUserName = receipt.DiscountUserReportName;
                receipt_discountcomment = receipt.discountcomment;
                receipt_DiscountDisplayweight = receipt.DiscountDisplayweight;
                receipt_discount_Info = receipt.DiscountRateBruttoDisplay;
            }

            public DateTime receipt_finalized_day => receipt_finalized.Date;
            public DateTime receipt_finalized { get; set; }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }

            public Guid? receipt_DiscountId { get; set; }
            public string receipt_DiscountName { get; set; }
            public decimal receipt_discount_brutto { get; set; }
            public string receipt_DiscountUserName { get; set; }
            public string receipt_discountcomment { get; set; }
            public int? receipt_DiscountDisplayweight { get; set; }
            public string receipt_discount_Info { get; set; }
        }

        public class VoidItemSum
        {
            public VoidItemSum() { }
            /// <summary>
            /// Describes one voided item and the receipt it belongs to; unlike most rows it stores
            /// no receipt finalized time, only the void time.
            /// </summary>
            public VoidItemSum(RItems ritem, Receipts receipt)
            {
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                // Falls back to the item's own id when ArticleId is null, so ritem_articleid gets
                // a value whenever either of them has one.
                ritem_articleid = ritem.ArticleId ?? ritem.id;
                ritem_articlename = ritem.articlename;
                ritem_TypeDisplay = ritem.TypeDisplay;
                ritem_total_qty = ritem.total_qty;
                // The item's undiscounted total less its child total; 12 no-discount brutto with 2
                // child brutto gives 10.
                ritem_total_brutto = ritem.total_brutto_no_discount - ritem.child_total_brutto;
                // Uses voided when set, otherwise modified, converted to local time like the
                // receipt times elsewhere.
                ritem_voided = (ritem.voided ?? ritem.modified).ToLocalTime();
                ritem_VoidedUserId = ritem.VoidedUserId;
                ritem_VoidedUserName = ritem.VoidedUserReportName;
                ritem_DeleteCodeName = ritem.DeleteCodeName;
                ritem_voidedcomment = ritem.voidedcomment;
                ritem_VoidedExeUserReportName = ritem.VoidedExeUserReportName;
                // The delete code name and the void comment are joined with a newline through
                // StrHelper.JoinNotNOE.
                ritem_DeleteCodeNameAndComment = StrHelper.JoinNotNOE("\n", new[] { ritem.DeleteCodeName, ritem.voidedcomment });
                // Appends P, S, V and r for each of printed, kitchenprinted, voidkitchenprinted
                // and reorderritemid that is not null, in that order. Printed and
                // voidkitchenprinted alone give "PV"; none gives an empty string, because
                // concatenating null strings yields "".
                ritem_isprinted_symbols = (ritem.printed != null ? "P" : null) + (ritem.kitchenprinted != null ? "S" : null) + (ritem.voidkitchenprinted != null ? "V" : null) + (ritem.reorderritemid != null ? "r" : null);
                ritem_IsBeforeSendAndBeforePrint = ritem.IsBeforeSendAndBeforePrint;
                ritem_IsAfterReorder = ritem.IsAfterReorder;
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
            /// The date part of the local void time, recomputed on each read.
            /// </summary>
            public DateTime ritem_voided_Date => ritem_voided.Date;
            public Guid? ritem_VoidedUserId { get; set; }
            public string ritem_VoidedUserName { get; set; }
            public string ritem_DeleteCodeName { get; set; }
            public string ritem_voidedcomment { get; set; }
            public string ritem_VoidedExeUserReportName { get; set; }
            public string ritem_DeleteCodeNameAndComment { get; set; }
            public string ritem_isprinted_symbols { get; set; }
            public bool ritem_IsBeforeSendAndBeforePrint { get; set; }
            public bool ritem_IsAfterReorder { get; set; }
        }


        public class RefundSum
        {
            public RefundSum() { }
            /// <summary>
            /// Copies ritem.total_brutto unchanged, unlike VoidItemSum, which subtracts the child
            /// total. The user comes from the receipt's clock-in fields, not from the item.
            /// </summary>
            public RefundSum(RItems ritem, Receipts receipt)
            {
                // Same finalized-or-modified fallback and local-time conversion as the other
                // receipt-based rows.
                receipt_finalized = (receipt.finalized ?? receipt.modified).ToLocalTime();
                receipt_Number = receipt.Number;
                receipt_UrlEntityId = receipt.urlEntityId;
                receipt_UserId = receipt.ClockinUserId;
                receipt_UserName = receipt.ClockinUserReportName;

                ritem_articlename = ritem.articlename;
                ritem_total_qty = ritem.total_qty;
                ritem_total_brutto = ritem.total_brutto;
            }

            public DateTime receipt_finalized { get; set; }
            public string receipt_Number { get; set; }
            public string receipt_UrlEntityId { get; set; }

            public Guid receipt_UserId { get; set; }
            public string receipt_UserName { get; set; }

            public string ritem_articlename { get; set; }
            public int ritem_total_qty { get; set; }
            public decimal ritem_total_brutto { get; set; }
        }


        public partial class ItemTransferSum
        {
            /// <summary>
            /// Explicit parameterless constructor, so an empty row can be created and its
            /// properties set afterwards, as with the other row types.
            /// </summary>
            public ItemTransferSum() { }
        }
        #endregion
    }
}
