/*
 * Records one payment method's share of a receipt as an NHibernate-mapped entity. It holds
 * amounts, a status and two API-send flags, and references to the receipt, payment method,
 * customer, company and outpayment. The status and flags are stored as ints and read through enum
 * wrappers. Constructors chain so every new row starts active and unsent; the full constructor
 * then copies the amounts and derives the currency and tip-reduction fields from the payment and
 * currency passed in. Many computed properties are excluded from JSON and read related entities
 * only after an IsInit check. Payload readers decode the outpayment only when its type matches.
 * The static List and WasAlreadyProcessed queries each run in a fresh DbScope without a
 * transaction.
 */
using NHibernate;
using NHibernate.Criterion;
using static StandardDataDb.Api.ApiHotelier;
using static StandardDataDb.Api.ApiQ2B;
using static StandardDataDb.Api.ApiZapper;
using StandardDataDb.LoyaltyBoxService;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// Besides the mapped columns, the class feeds its own table name, class name and entity type
    /// into the generic BaseEntity statics from its static constructor.
    /// </summary>
    public class RPayments : BaseEntity<RPayments>
    {
        /// <summary>
        /// Public and writable. The static constructor copies this reference into
        /// BaseEntity&lt;RPayments&gt;.TableName once, so reassigning it later does not change the
        /// base copy.
        /// </summary>
        public static string TableName = "rpayments";
        public static string[] VidTableNames = new string[] { TableName };
        public static string ClassName = "RPayments";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.RPayments;
        /// <summary>
        /// String constants for column and property names, so criteria and projections can name
        /// members without literals scattered through callers.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string receiptid = "receiptid";
            public const string status = "status";
            public const string customerid = "customerid";
            public const string total_brutto = "total_brutto";
            public const string cashback_brutto = "cashback_brutto";
            public const string tip_brutto = "tip_brutto";
            public const string base_brutto = "base_brutto";
            public const string tipreduct_rate = "tipreduct_rate";
            public const string tipreduct_brutto = "tipreduct_brutto";
            public const string total_currency_brutto = "total_currency_brutto";
            public const string currency_rate = "currency_rate";
            public const string finalized = "finalized";
            public const string printed = "printed";
            public const string printed_first = "printed_first";
            public const string changededit = "changededit";
            public const string changedadd = "changedadd";
            public const string changedvoid = "changedvoid";
            public const string descr = "descr";
            public const string displayweight = "displayweight";
            public const string apistatus_pay = "apistatus_pay";
            public const string apistatus_void = "apistatus_void";
            public const string lb_foundbyvalue = "lb_foundbyvalue";
            public const string integrationtype = "integrationtype";
            public const string externalint = "externalint";
            public const string externalcode = "externalcode";
            public const string externalrefundsuccess = "externalrefundsuccess";
            public const string hms_account_id = "hms_account_id";
            public const string hms_selected_posting = "hms_selected_posting";
            public const string receipt = "receipt";
            public const string payment = "payment";
            public const string customer = "customer";
            public const string company = "company";
            public const string outpayment = "outpayment";
        }
        /// <summary>
        /// Stored through apistatus_pay and apistatus_void with implicit numbering: NotSent is 0
        /// and Sent is 1.
        /// </summary>
        public enum RPaymentApiStatus
        {
            NotSent,
            Sent
        }
        /// <summary>
        /// The explicit numbers are what the status column holds. Casting any other stored int
        /// gives an unnamed enum value, for which IsActiveStatus, IsVoidedStatus and
        /// IsDeletedStatus are all false.
        /// </summary>
        public enum RPaymentStatus
        {
            Active = 0,
            Voided = 16,
            Deleted = 17
        }
        /// <summary>
        /// Every other constructor chains here, directly or through the receipt constructor. The
        /// static constructor's prototype instance also starts from these defaults.
        /// </summary>
        public RPayments()
        {
            statusEnum = RPaymentStatus.Active;
            apistatus_payEnum = RPaymentApiStatus.NotSent;
            apistatus_voidEnum = RPaymentApiStatus.NotSent;
            displayweight = 0;
        }
        /// <summary>
        /// The receipt is assigned even when null. The display weight moves past the receipt's
        /// existing payments only when its rpayments collection passes IsInit and is not empty.
        /// Otherwise it stays 0.
        /// </summary>
        public RPayments(Receipts receipt) : this()
        {
            this.receipt = receipt;
            if (receipt != null && receipt.rpayments.IsInit() && !receipt.rpayments.IsEmpty())
            {
                // Example: existing weights 0, 1 and 3 give this payment 4. Gaps are not filled.
                displayweight = receipt.rpayments.Max(p => p.displayweight) + 1;
            }
        }
        /// <summary>
        /// Runs once before the first instance is created or a static member is used. Ent is built
        /// first so the base class has a prototype alongside the copied names.
        /// </summary>
        static RPayments()
        {
            Ent = new RPayments();
            BaseEntity<RPayments>.TableName = TableName;
            BaseEntity<RPayments>.VidTableNames = VidTableNames;
            BaseEntity<RPayments>.ClassName = ClassName;
            BaseEntity<RPayments>.EntityType = EntityType;
        }
        /// <summary>
        /// Chains through the receipt constructor, so displayweight is set before these
        /// assignments. currency and payment are dereferenced without a null check, so both must be
        /// supplied.
        /// </summary>
        public RPayments(Receipts receipt, Payments payment, decimal total_brutto, decimal cashback_brutto,
             decimal tip_brutto, decimal base_brutto, Currencies currency, decimal totalCurrencyBrutto,
             Customers customer, OutPayments outPayment, string descr, string externalPaymentCode = null, int? externalPaymentId = null) : this(receipt)
        {
            this.payment = payment;
            this.total_brutto = total_brutto;
            this.cashback_brutto = cashback_brutto;
            this.tip_brutto = tip_brutto;
            this.base_brutto = base_brutto;
            // Stores the currency's rate and the caller's foreign-currency total as given.
            // total_currency_brutto is not recomputed from total_brutto here.
            SetCurrency(currency.rate, totalCurrencyBrutto);
            // Must follow the assignment of tip_brutto because it reads this.tip_brutto. The rate
            // is taken from the payment method at this moment.
            SetTipReduct(payment, this.tip_brutto);
            this.externalint = externalPaymentId;
            this.externalcode = externalPaymentCode;
            // Copied from the payment method at creation, so later edits to the method do not
            // change this row. IsIntegrationTypePayFast reads this copy.
            this.integrationtype = payment.integrationtype;

            this.customer = customer;
            // The company comes from the customer passed in, not as a separate argument.
            this.company = customer.GetEntityInit()?.company;
            this.descr = descr;
            this.outpayment = outPayment;
        }
        public virtual void SetCurrency(decimal currencyRate, decimal totalCurrencyBrutto)
        {
            this.currency_rate = currencyRate;
            this.total_currency_brutto = totalCurrencyBrutto;
        }
        /// <summary>
        /// A missing rate on the payment method counts as 0, giving a zero reduction.
        /// </summary>
        public virtual void SetTipReduct(Payments p, decimal rpaymentTipBrutto)
        {
            tipreduct_rate = p.tipreduct_rate ?? 0;
            // Math.Round with two digits uses banker's rounding. Example: a tip of 1.50 at rate
            // 0.05 gives 0.075, which rounds to 0.08; a tip of 10.00 at rate 0.035 gives 0.35.
            tipreduct_brutto = Math.Round(rpaymentTipBrutto * tipreduct_rate, 2);
        }
        /// <summary>
        /// Uses the receipt number when the receipt and its Number are both non-null. Otherwise it
        /// uses the total in the current culture's N2 format. Example: total 12.5 and weight 2 give
        /// "12.50 - 2" under a culture that uses a dot as decimal separator.
        /// </summary>
        public override string name => string.Format("{0} - {1}", receipt?.Number ?? total_brutto.ToString("N2"), displayweight);
        /// <summary>
        /// Raw persisted value of RPaymentStatus. statusEnum reads and writes it.
        /// </summary>
        public virtual int status { get; set; }
        public virtual decimal total_brutto { get; set; }
        public virtual decimal cashback_brutto { get; set; }
        public virtual decimal tip_brutto { get; set; }
        public virtual decimal base_brutto { get; set; }
        public virtual decimal tipreduct_rate { get; set; }
        public virtual decimal tipreduct_brutto { get; set; }
        public virtual decimal total_currency_brutto { get; set; }
        public virtual decimal currency_rate { get; set; }
        public virtual DateTime? finalized { get; set; }
        public virtual DateTime? printed { get; set; }
        public virtual DateTime? printed_first { get; set; }
        public virtual DateTime? changededit { get; set; }
        public virtual DateTime? changedadd { get; set; }
        public virtual DateTime? changedvoid { get; set; }
        /// <summary>
        /// Raw RPaymentApiStatus values for the pay and void sends. apistatus_payEnum and
        /// apistatus_voidEnum wrap them.
        /// </summary>
        public virtual int apistatus_pay { get; set; }
        public virtual int apistatus_void { get; set; }
        public virtual string lb_foundbyvalue { get; set; }
        public virtual int? integrationtype { get; set; }
        public virtual string descr { get; set; }
        public virtual int? externalint { get; set; }
        public virtual string externalcode { get; set; }
        public virtual bool? externalrefundsuccess { get; set; }
        public virtual string hms_account_id { get; set; }
        public virtual string hms_selected_posting { get; set; }
        public virtual Receipts receipt { get; set; }
        public virtual Payments payment { get; set; }
        public virtual Customers customer { get; set; }

        public virtual Companies company { get; set; }
        public virtual OutPayments outpayment { get; set; }
        /// <summary>
        /// Both JSON serializers skip this wrapper, so only the int status is emitted.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual RPaymentStatus statusEnum
        {
            get => (RPaymentStatus)status;
            set => status = (int)value; }
        /// <summary>
        /// A null integrationtype stays null through both casts.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Payments.IntegrationType? integrationtypeEnum { get => (Payments.IntegrationType?)integrationtype; set => integrationtype = (int?)value; }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual RPaymentApiStatus apistatus_payEnum
        {
            get => (RPaymentApiStatus)apistatus_pay; set => apistatus_pay = (int)value;
        }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual RPaymentApiStatus apistatus_voidEnum
        {
            get => (RPaymentApiStatus)apistatus_void; set => apistatus_void = (int)value;
        }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsActiveStatus => statusEnum == RPaymentStatus.Active;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsVoidedStatus => statusEnum == RPaymentStatus.Voided;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDeletedStatus => statusEnum == RPaymentStatus.Deleted;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsApiStatusPayNotSent => apistatus_payEnum == RPaymentApiStatus.NotSent;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsApiStatusPaySent => apistatus_payEnum == RPaymentApiStatus.Sent;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsApiStatusVoidNotSent => apistatus_voidEnum == RPaymentApiStatus.NotSent;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsApiStatusVoidSent => apistatus_voidEnum == RPaymentApiStatus.Sent;
        /// <summary>
        /// Every payment-type flag below checks payment.IsInit() first, and &amp;&amp; stops there,
        /// so the type test is not read from a payment that fails the check.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeCash => payment.IsInit() && payment.IsTypeCash;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeCreditCard => payment.IsInit() && payment.IsTypeCreditCard;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeOnAccount => payment.IsInit() && payment.IsTypeOnAccount;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeZapper => payment.IsInit() && payment.IsTypeZapper;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeLoyaltyBox => payment.IsInit() && payment.IsTypeLoyaltyBox;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeAvo => payment.IsInit() && payment.IsTypeAvo;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeHMS_Micros => payment.IsInit() && payment.IsTypeHMS_Micros;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeHMS_Q2B => payment.IsInit() && payment.IsTypeHMS_Q2B;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeHMS_Hotelier => payment.IsInit() && payment.IsTypeHMS_Hotelier;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeUberEats => payment.IsInit() && payment.IsTypeUberEats;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeOrderIn => payment.IsInit() && payment.IsTypeOrderIn;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeMrDelivery => payment.IsInit() && payment.IsTypeMrDelivery;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeBolt => payment.IsInit() && payment.IsTypeBolt;

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPaymentTypeHMS => payment.IsInit() && payment.IsTypeHMS;
        /// <summary>
        /// Compares the integration type copied onto this row, so a null value gives false.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsIntegrationTypePayFast => integrationtypeEnum == Payments.IntegrationType.PayFast;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PaymentName => payment.GetNameInit();
        /// <summary>
        /// The pay API status text is passed only when an integration type is set, so plain
        /// payments show just the method name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PaymentNameWithIntegrationType => " ".JoinNotNOE(PaymentName, integrationtypeEnum?.ToString(), integrationtype.HasValue ? ApiStatus_PayDisplay : null);
        /// <summary>
        /// Wraps the name only when the receipt passes IsInit and is a balance payment type.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PaymentName_BPDisplay => receipt.IsInit() && receipt.IsBalancePaymentType ? "Balance Payment (" + PaymentName + ")" : PaymentName;
        /// <summary>
        /// Null for non-HMS payments. For HMS payments the account id is shown as-is, except that
        /// Micros ones get a "Room " prefix.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string HmsRoomDisplay => IsPaymentTypeHMS ? (IsPaymentTypeHMS_Micros ? "Room " + hms_account_id : hms_account_id) : null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid PaymentId => payment.GetId();
        /// <summary>
        /// Cashback needs both a purchase or refund receipt and a payment method that allows
        /// cashback. Tips below only need the receipt condition.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool PaymentAllowCashback => receipt.IsInit() && receipt.IsPurchaseOrRefundType && payment.IsInit() && payment.IsCashBackAllowed;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool PaymentAllowTip => receipt.IsInit() && receipt.IsPurchaseOrRefundType;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool PaymentIsRound => payment.IsInit() && payment.isround;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? PaymentPrintQty => payment.IsInit() ? payment.printqty : null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string TotalCurrencyBruttoWithSymbol
        {
            get
            {
                try
                {
                    // The format provider is looked up by the payment's currency code, which is
                    // null when the payment fails IsInit.
                    var nfi = StandardUtilities.CultureHelper.GetCurrencyFormatProviderSymbolDecimals(PaymentCurrencyCode);
                    return total_currency_brutto.ToString("C", nfi);
                }
                catch (Exception ex)
                {
                    TraceHelper.Ex(ex, typeof(RPayments));
                    return total_currency_brutto.ToString("N2");
                };
            }
        }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDefaultCurrency => payment.IsInit() && payment.IsDefaultCurrency;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PaymentCurrencyCode => payment.IsInit() ? payment.CurrencyCode : null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CustomerName => customer.GetNameInit();
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CustomerVatId => customer.IsInit() ? customer.nip : null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CustomerDeliveryAddress => customer.IsInit() ? customer.DeliveryAddress : null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CustomerTelWithAreaCode => customer.IsInit() && customer.tel.IsNotNOE() ? customer.TelWithAreaCode : null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? CustomerId => customer.GetIdNullable();
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? CustomerNr => customer.IsInit() ? customer.nr : null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CompanyName => company.GetNameInit();
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? CompanyId => company.GetIdNullable();

        /// <summary>
        /// Cashback is left out. Example: base 100, tip 10 and cashback 50 give 110.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal ReceivedBrutto => base_brutto + tip_brutto;
        /// <summary>
        /// Looks at base, tip and cashback only; total_brutto is not checked.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsNotZero => base_brutto != decimal.Zero || tip_brutto != decimal.Zero || cashback_brutto != decimal.Zero;
        /// <summary>
        /// The enum member name, such as NotSent, is passed through SpaceULcase for display. The
        /// two API status displays below do the same.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string StatusDisplay => statusEnum.ToString().SpaceULcase();
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ApiStatus_PayDisplay => apistatus_payEnum.ToString().SpaceULcase();
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ApiStatus_VoidDisplay => apistatus_voidEnum.ToString().SpaceULcase();
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PaymentTypeDisplay => payment.IsInit() ? payment.typeDisplay : null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ReceiptNumber => receipt.IsInit() ? receipt.Number : null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ReceiptStatusDisplay => receipt.IsInit() ? receipt.StatusDisplay : null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ReceiptTypeDisplay => receipt.IsInit() ? receipt.TypeDisplay : null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ReceiptTabTagTableNrInfo => receipt.IsInit() ? receipt.TabTagTableNrInfo : null;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? ReceiptGuestQty => receipt.IsInit() ? (int?)receipt.guestsqty : null;
        /// <summary>
        /// True when either HMS field holds text. Either one alone is enough.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool HasHmsData => hms_account_id.IsNotNOE() || hms_selected_posting.IsNotNOE();
        /// <summary>
        /// The Zapper and PayFast accessors below reuse the generic external columns, so which
        /// meaning externalcode and externalint carry depends on the payment type.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ZapperPaymentCode => externalcode;
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? ZapperPaymentId => externalint;
        /// <summary>
        /// Writing this property writes externalcode directly.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PayFastInvoiceId { get => externalcode; set => externalcode = value; }
        /// <summary>
        /// Keeps the last 12 characters of longer ids. A 20-character id becomes characters 8 to
        /// 19. A null id makes the length test false, so null is returned.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string PayFastInvoiceId_Short => PayFastInvoiceId?.Length > 12 ? PayFastInvoiceId.Substring(PayFastInvoiceId.Length - 12) : PayFastInvoiceId;
        /// <summary>
        /// Returns null when there is no outpayment or it is not of Zapper type. Otherwise it
        /// decodes the stored payload. The Q2B, Hotelier and LoyaltyBox readers follow the same
        /// pattern with their own types.
        /// </summary>
        public virtual PaymentNotification Zapper_Notification_Deserialize()
        {
            var zp = outpayment.GetEntityInit();
            if (zp == null || zp.typeEnum != OutPayments.OutPaymentType.Zapper)
            {
                return null;
            }
            else
            {
                return zp.DeserializeFromX<PaymentNotification>();
            }
        }
        /// <summary>
        /// Decodes only outpayments of type HMS_Q2B; otherwise returns null.
        /// </summary>
        public virtual Quoteline Q2B_Quoteline_Deserialize()
        {
            var zp = outpayment.GetEntityInit();
            if (zp == null || zp.typeEnum != OutPayments.OutPaymentType.HMS_Q2B)
            {
                return null;
            }
            else
            {
                return zp.DeserializeFromX<Quoteline>();
            }
        }
        /// <summary>
        /// Decodes only outpayments of type HMS_Hotelier; otherwise returns null.
        /// </summary>
        public virtual InhouseLine Hotelier_InhouseLine_Deserialize()
        {
            var zp = outpayment.GetEntityInit();
            if (zp == null || zp.typeEnum != OutPayments.OutPaymentType.HMS_Hotelier)
            {
                return null;
            }
            else
            {
                return zp.DeserializeFromX<InhouseLine>();
            }
        }
        /// <summary>
        /// Null when there is no LoyaltyBox payload or the payload has no customer info. Otherwise
        /// the name is built by LoyaltyBoxHelper.
        /// </summary>
        public virtual string LbMemberName()
        {
            var lbr = LoyaltyBox_Redeem_Deserialize();
            if (lbr == null)
            {
                return null;
            }
            else
            {
                var ci = lbr.customerInfo;
                if (ci == null)
                {
                    return null;
                }
                else
                {
                    return LoyaltyBoxHelper.GetFullName(ci);
                }
            }
        }
        /// <summary>
        /// Decodes only outpayments of type LoyaltyBox; otherwise returns null.
        /// </summary>
        public virtual SaleResponse LoyaltyBox_Redeem_Deserialize()
        {
            var lb = outpayment.GetEntityInit();
            if (lb == null || lb.typeEnum != OutPayments.OutPaymentType.LoyaltyBox)
            {
                return null;
            }
            else
            {
                return lb.DeserializeFromX<SaleResponse>();
            }
        }
        /// <summary>
        /// Stored timestamps are converted with ToLocalTime for display. The change timestamps
        /// below use the same conversion.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? printedLocal => printed.ToLocalTime();
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? printed_firstLocal => printed_first.ToLocalTime();
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? changededitLocal => changededit.ToLocalTime();
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? changedaddLocal => changedadd.ToLocalTime();
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? changedvoidLocal => changedvoid.ToLocalTime();
        /// <summary>
        /// Only these five string properties are capped: descr at 256, externalcode at 64,
        /// hms_account_id at 128, hms_selected_posting at 64 and lb_foundbyvalue at 128. The capped
        /// value goes into the fields array being saved, not back into the property. A null stays
        /// null. The base call then runs for every property, including these.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == nameof(descr))
                fields[idx] = descr?.Truncate(256);
            else if (propertyName == nameof(externalcode))
                fields[idx] = externalcode?.Truncate(64);
            else if (propertyName == nameof(hms_account_id))
                fields[idx] = hms_account_id?.Truncate(128);
            else if (propertyName == nameof(hms_selected_posting))
                fields[idx] = hms_selected_posting?.Truncate(64);
            else if (propertyName == nameof(lb_foundbyvalue))
                fields[idx] = lb_foundbyvalue?.Truncate(128);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }
        public override bool EagerLoad(IQueryOver<RPayments, RPayments> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            // The "@" set fetches the receipt with its cashup and clockin, plus the customer and
            // outpayment, in the same query. The payment and company are not part of this set.
            if (Egr.IsEagerProperty(eagerProperties, "@"))
            {
                cri.Fetch(SelectMode.Fetch, rp => rp.receipt)
                    .Fetch(SelectMode.Fetch, rp => rp.receipt.cashup)
                    .Fetch(SelectMode.Fetch, rp => rp.receipt.clockin)
                    .Fetch(SelectMode.Fetch, rp => rp.customer)
                    .Fetch(SelectMode.Fetch, rp => rp.outpayment);
            }

            // The base class handles any other requested eager properties and the
            // isTransformToRoot flag.
            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        /// <summary>
        /// Each filter left null is not applied.
        /// </summary>
        public class SearchOptions : BaseSearchOptions
        {
            public Eods fromEod;
            public Eods toEod;
            public DateTime? fromCreated;
            public DateTime? toCreated;
            public Clockins clockin;
            public Receipts receipt;
        }
        /// <summary>
        /// Wraps the caller's scope in a new DbScope and runs without a transaction.
        /// </summary>
        public static IList<RPayments> List(DbScope dbScope, SearchOptions opt, int? timeoutSeconds = null)
        {
  
            dbScope = new DbScope(dbScope);
            var l = dbScope.RunBody(dbs =>
            {

                var cri = dbs.QueryOver<RPayments>(timeoutSeconds);
                Receipts As_receipt = null;
                // The receipt join alias makes the receipt's eod number and clockin usable in the
                // filters below.
                cri.JoinAlias(rp => rp.receipt, () => As_receipt);
                if (opt.fromEod != null || opt.toEod != null)
                {
                    // Both EOD bounds compare the receipt's eodnr and are inclusive.
                    if (opt.fromEod != null) cri.Where(rp => As_receipt.eodnr >= opt.fromEod.nr);
                    if (opt.toEod != null) cri.Where(rp => As_receipt.eodnr <= opt.toEod.nr);
                }
                if (opt.clockin != null)
                {
                    cri.Where(rp => As_receipt.clockin == opt.clockin);
                }
                if (opt.fromCreated.HasValue)
                {
                    // The created range is half-open: fromCreated is inclusive and toCreated
                    // exclusive. Both are converted to UTC and passed through ValidateSqlMin or
                    // ValidateSqlMax before comparing. Example: midnight to the next midnight
                    // covers exactly one day, with no overlap with the next day's query.
                    cri.Where(rp => rp.created >= opt.fromCreated.Value.ToUniversalTime().ValidateSqlMin());
                }
                if (opt.toCreated.HasValue)
                {
                    cri.Where(rp => rp.created < opt.toCreated.Value.ToUniversalTime().ValidateSqlMax());
                }
                if (opt.receipt != null)
                {
                    cri.Where(rp => rp.receipt == opt.receipt);
                }
                // Results come back oldest first, with the "@" eager set loaded.
                return cri.EagerLoad("@").OrderBy(rp => rp.created).Asc.List();
            }, callerType: typeof(RPayments), runTransaction: false);
            return l;
        }
        /// <summary>
        /// Reports whether this receipt already has a payment carrying the given external code. It
        /// runs in a new DbScope without a transaction.
        /// </summary>
        public static bool WasAlreadyProcessed(DbScope dbScope, Guid receiptId, string externalPaymentCode)
        {
            dbScope = new DbScope(dbScope);
            var r = dbScope.RunBody(dbs =>
            {

                // Load gives an NHibernate reference to the receipt by id, used only for the
                // comparison. Only one id is projected. When no row matches, SingleOrDefault
                // returns Guid.Empty and the result is false.
                return dbs.QueryOver<RPayments>().Where(rp => rp.receipt == dbs.Load<Receipts>(receiptId) && rp.externalcode == externalPaymentCode).Select(rp => rp.id).Take(1).SingleOrDefault<Guid>() != Guid.Empty;
            }, callerType: typeof(RPayments), runTransaction: false);
            return r;
        }
        /// <summary>
        /// OnSerializing uses these checks to decide which references to keep.
        /// </summary>
        public virtual bool ShouldSerializereceipt() => receipt.IsInit();
        public virtual bool ShouldSerializelastpayment() => payment.IsInit();
        public virtual bool ShouldSerializecustomer() => customer.IsInit();
        public virtual bool ShouldSerializecompany() => company.IsInit();
        public virtual bool ShouldSerializeoutpayment() => outpayment.IsInit();

        /// <summary>
        /// Sets each reference that fails IsInit to null on the instance itself before the base
        /// serialization step runs. Those references stay null on this object afterwards.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializereceipt()) receipt = null;
            if (!ShouldSerializelastpayment()) payment = null;
            if (!ShouldSerializecustomer()) customer = null;
            if (!ShouldSerializecompany()) company = null;
            if (!ShouldSerializeoutpayment()) outpayment = null;
            base.OnSerializing();
        }
    }
}
