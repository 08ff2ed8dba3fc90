/*
 * Connects the point-of-sale to an external payment service. It builds payment QR code strings for
 * receipts and calls REST endpoints for one-time pins, merchant site details, bill uploads,
 * payment notifications, payment lookups, acknowledgements and refunds. InitQrCodeSettings copies
 * AppSetts values into static fields and then sets the shared _isInitialized flag. QR building and
 * every authenticated call require that flag, while the one-time-pin and site-detail calls work
 * without it. Every HTTP call goes through SendApiRequest, which adds signed headers when asked,
 * turns transport and status failures into error results, deserializes the BaseApiResponse
 * envelope and attaches a masked JSON log of the exchange. Each public call then checks the
 * envelope's Data list and unpacks its first element as a string, a bool or JSON text.
 */
using ClockHelper = StandardUtilities.ClockHelper;
using DbVars = StandardDataDb.Provider.DbVars;
using GuidHelper = StandardUtilities.GuidHelper;
using HttpUtility = System.Web.HttpUtility;
using InvalidOperationException = System.InvalidOperationException;
using JsonV1Helper = StandardUtilities.JsonV1Helper;
using JRaw = Newtonsoft.Json.Linq.JRaw;
using JArray = Newtonsoft.Json.Linq.JArray;
using HttpClient = System.Net.Http.HttpClient;
using HashAlgorithm = System.Security.Cryptography.HashAlgorithm;
using HttpContent = System.Net.Http.HttpContent;
using HttpMethod = System.Net.Http.HttpMethod;
using HttpRequestMessage = System.Net.Http.HttpRequestMessage;
using HttpResponseMessage = System.Net.Http.HttpResponseMessage;
using JContainer = Newtonsoft.Json.Linq.JContainer;
using JProperty = Newtonsoft.Json.Linq.JProperty;
using JToken = Newtonsoft.Json.Linq.JToken;
using LinqHelper = StandardPure.LinqHelper;
using Receipts = StandardDataDb.Entities.Receipts;
using RNGCryptoServiceProvider = System.Security.Cryptography.RNGCryptoServiceProvider;
using RR = StandardUtilities.RR;
using RR_TextError = StandardUtilities.RR;
using SHA256CryptoServiceProvider = System.Security.Cryptography.SHA256CryptoServiceProvider;
using StrHelper = StandardPure.StrHelper;
using TraceHelper = StandardPure.TraceHelper;
using JObject = Newtonsoft.Json.Linq.JObject;
using JsonConverter = Newtonsoft.Json.JsonConverter;
using NullValueHandling = Newtonsoft.Json.NullValueHandling;
using JsonIgnoreAttribute = Newtonsoft.Json.JsonIgnoreAttribute;
using JsonPropertyAttribute = Newtonsoft.Json.JsonPropertyAttribute;

using AppSetts = StandardDataDb.Entities.AppSetts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.ComponentModel;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using System.Security.Cryptography;

namespace StandardDataDb.Api;

public static class ApiZapper
{
    /// <summary>
    /// Common envelope for every reply. SendApiRequest deserializes each response body into it, and
    /// the public calls read their payload from Data.
    /// </summary>
    public class BaseApiResponse
    {
        public string? ErrorDescription { get; set; } = null!;
        public string? ErrorId { get; set; } = null!;
        /// <summary>
        /// SendApiRequest treats any value other than Success as a failed reply. If the field is
        /// missing from the JSON it stays 0, which is also treated as a failure.
        /// </summary>
        public ReplyStatus StatusId { get; set; }
        public string? Status { get; set; } = null!;
        public string? Message { get; set; } = null!;
        /// <summary>
        /// Callers only inspect the first element. Depending on the endpoint, they expect it to be
        /// a string, a bool or something whose ToString yields JSON text.
        /// </summary>
        public List<object>? Data { get; set; } = null!;
        public object? DataAsObject { get; set; } = null!;
        public bool DataAsSingleBoolean { get; set; }
        public Guid? AuthenticationToken { get; set; } = null!;

        /// <summary>
        /// Both serializers ignore this property, so it never comes from or goes to the server.
        /// SendApiRequest fills it afterwards with the JSON log built by
        /// ConvertHttpRequestResponseToJson.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public string? OriginalRequest { get; set; } = null!;

        public enum ReplyStatus
        {
            Success = 1,
            Failed = 2,
        }
    }
    /// <summary>
    /// Filled in GetMerchantSiteDetailsAsync from a base64 string in Data[0]. It is only returned
    /// to the caller when Currency.IsActive is true and both ids match the ones requested.
    /// </summary>
    public class MerchantSiteDetails
    {
        public Guid Key { get; set; }
        public decimal MerchantDiscountAmount { get; set; }
        public int MerchantId { get; set; }
        public int MerchantSiteId { get; set; }
        /// <summary>
        /// The attribute binds the JSON key spelled exactly as written here. Changing it would
        /// leave RestaurantName empty after deserialization.
        /// </summary>
        [JsonProperty("ResturantName")]
        public string? RestaurantName { get; set; } = null!;
        public Guid Secret { get; set; }
        public int TaskId { get; set; }
        public CurrencyData Currency { get; set; } = null!;
    }
    public class CurrencyData
    {
        public int Id { get; set; }
        public bool IsActive { get; set; }
        public string? IsoCode { get; set; } = null!;
        public string? Name { get; set; } = null!;
        public string? Symbol { get; set; } = null!;
    }
    /// <summary>
    /// Request body for UploadOrderItemsAsync. The merchant, site and POS ids are copied from the
    /// static fields set by InitQrCodeSettings.
    /// </summary>
    public class OrderItems
    {
        public int MerchandId { get; set; }
        public int SiteId { get; set; }
        public Guid PosId { get; set; }
        public string? PosReference { get; set; } = null!;
        public decimal BillAmount { get; set; }
        public List<OrderItemsItem>? LineItems { get; set; } = null!;
    }
    public class OrderItemsItem
    {
        public string? Name { get; set; } = null!;
        public int Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal TotalPrice { get; set; }
        public int Ordinality { get; set; }
    }
    /// <summary>
    /// Request body for UploadRawOrderDataAsync. It carries only the site id from the static
    /// settings, not the merchant id.
    /// </summary>
    public class RawOrderData
    {
        public int SiteId { get; set; }
        public string? ImageString { get; set; } = null!;
        public string? Regex { get; set; } = null!;
        public string? PosReference { get; set; } = null!;
    }
    /// <summary>
    /// One entry returned by GetUnacknowledgedPaymentNotificationsAsync. PaymentId is the value to
    /// pass to GetPaymentByIdAsync and AcknowledgePaymentNotificationAsync.
    /// </summary>
    public class PaymentNotification
    {
        public int PaymentId { get; set; }
        public string? MerchantOrderId { get; set; } = null!;
        public ReceiptStatus PaymentStatusId { get; set; }
        public string? PaymentStatus { get; set; } = null!;
        public string? PosReference { get; set; } = null!;
        public string? SlipData { get; set; } = null!;

        /// <summary>
        /// Computed on every read by parsing MerchantOrderId with GuidHelper.ParseShortString. This
        /// matches the GuidHelper.ToShortString form in which CreateReceiptQrCodeString writes
        /// receipt ids.
        /// </summary>
        public Guid ReceiptId { get { return GuidHelper.ParseShortString(MerchantOrderId); } }
    }
    /// <summary>
    /// Deserialized in GetPaymentByIdAsync from Data[0]. The two Brutto properties are derived from
    /// the stored amounts and are not read from the reply.
    /// </summary>
    public class PaymentDetails
    {
        public int Id { get; set; }
        public int MerchantSiteId { get; set; }
        public string? PosReference { get; set; } = null!;
        public DateTime PaymentDate { get; set; }
        public string? ZapperId { get; set; } = null!;
        public string? MerchantOrderId { get; set; } = null!;
        public decimal InvoiceAmount { get; set; }
        public decimal TipAmount { get; set; }
        public decimal TotalGenericVoucherAmount { get; set; }
        public decimal TotalMerchantVoucherAmount { get; set; }
        public decimal TotalVoucherAmount { get; set; }
        public decimal ServiceChargeAmount { get; set; }
        public decimal DonationAmount { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal ZapperDiscountAmount { get; set; }
        public string? TableName { get; set; } = null!;
        public string? WaiterName { get; set; } = null!;
        public string? CustomerFullName { get; set; } = null!;
        public string? CurrencyIso { get; set; } = null!;
        public ReceiptStatus ReceiptStatus { get; set; }

        public Guid ReceiptId { get { return GuidHelper.ParseShortString(MerchantOrderId); } }
        /// <summary>
        /// Tip is included here but not in BaseBrutto, and ServiceChargeAmount and DonationAmount
        /// are in neither. For example, paid 90, discount 5, vouchers 5 and tip 10 give TotalBrutto
        /// 110 and BaseBrutto 100.
        /// </summary>
        public decimal TotalBrutto { get { return PaidAmount + ZapperDiscountAmount + TotalVoucherAmount + TipAmount; } }
        public decimal BaseBrutto { get { return PaidAmount + ZapperDiscountAmount + TotalVoucherAmount; } }

        /// <summary>
        /// Ignored by both serializers. GetPaymentByIdAsync copies the envelope's log JSON into it
        /// after deserializing.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public string? OriginalRequest { get; set; } = null!;
    }
    /// <summary>
    /// AcknowledgePaymentNotificationAsync always wraps one instance in a list, so the server
    /// receives a JSON array with a single element.
    /// </summary>
    public class PaymentAcknowledgement
    {
        public int PaymentId { get; set; }
        public PaymentConfirmationStatus Status { get; set; }
        public string? Message { get; set; } = null!;
    }
    public class RefundData
    {
        public decimal Amount { get; set; }
    }
    public class PaymentFieldLocal
    {
        public PaymentFieldType Type { get; set; }
        public string? CustomText { get; set; } = null!;
        public PaymentFieldState State { get; set; }
        public string? Value { get; set; } = null!;
    }

    //Status.
    public enum PaymentConfirmationStatus
    {
        Unknown = 0,
        Processing = 1,
        Successful = 2,
        Failed = 3,
        Expired = 4,
        Retrying = 5,
    }

    //Currency.
    public enum ZapperCurrency
    {
        /// <summary>
        /// Member names are matched against the ZapperCurrencyIso setting with Enum.TryParse, which
        /// is case-sensitive by default. The QR string writes the member name, not its number, so
        /// "EUR" is written as "EUR".
        /// </summary>
        USD = 2,
        GBP = 3,
        ALL = 4,
        XCD = 6,
        ARS = 7,
        AWG = 8,
        AUD = 9,
        BSD = 10,
        BBD = 13,
        BZD = 14,
        BMD = 15,
        BOB = 16,
        BAM = 17,
        BWP = 18,
        BRL = 19,
        BND = 20,
        BGN = 21,
        CLP = 26,
        HRK = 30,
        CUP = 31,
        CZK = 32,
        DKK = 33,
        DOP = 34,
        EGP = 35,
        SVC = 36,
        EEK = 37,
        EUR = 40,
        FJD = 41,
        GIP = 43,
        GTQ = 44,
        GYD = 45,
        HNL = 47,
        HKD = 48,
        HUF = 49,
        INR = 50,
        IDR = 51,
        ILS = 53,
        JMD = 54,
        JPY = 55,
        KZT = 57,
        KRW = 59,
        LVL = 61,
        LBP = 62,
        LTL = 65,
        MKD = 66,
        MYR = 68,
        MUR = 70,
        MXN = 71,
        NAD = 73,
        NPR = 74,
        ANG = 75,
        NZD = 76,
        NIO = 77,
        NGN = 78,
        NOK = 79,
        OMR = 80,
        PKR = 81,
        PAB = 82,
        PYG = 84,
        PEN = 85,
        PHP = 86,
        PLN = 87,
        QAR = 88,
        RON = 89,
        RUB = 90,
        SAR = 91,
        RSD = 92,
        SCR = 93,
        SGD = 95,
        ZAR = 96,
        SEK = 98,
        CHF = 99,
        SYP = 100,
        TWD = 101,
        THB = 103,
        TTD = 104,
        TRY = 106,
        UAH = 107,
        UYU = 111,
        UZS = 112,
        VEF = 113,
        YER = 114,
        CAD = 116,
        CNY = 117,
        COP = 118,
        CRC = 119,
        KYD = 120,
    }
    //Tip Options.
    public enum ZapperTipOption
    {
        /// <summary>
        /// The numeric value, not the Description text, is what CreateQrCodeStringLocal writes into
        /// the tip field. A plain percentage such as 15 is not a defined value and falls back to
        /// TenPercent.
        /// </summary>
        [Description("0%")]
        Zero = 298,

        [Description("10%")]
        TenPercent = 278,

        [Description("12.5%")]
        TwelvePointFivePercent = 279,

        [Description("15%")]
        FifteenPercent = 280,

        [Description("20%")]
        TwentyPercent = 282,

        [Description("30%")]
        ThirtyPercent = 284,
    }

    //Code type.
    public enum ZapperCodeType
    {
        /// <summary>
        /// The value is written as the t query parameter of the QR string. InitQrCodeSettings
        /// rejects any ZapperTaskId setting that is not one of these members.
        /// </summary>
        Invoice = 4,
        Restaurant = 6,
    }

    //Client parameter type.
    public enum PaymentFieldType
    {
        /// <summary>
        /// The numbers are the field ids that CreateQrCodeStringLocal writes before the "|"
        /// separator in each QR field.
        /// </summary>
        Custom = 0,
        Description = 31,
        Reference = 33,
        Amount = 34,
        InvoiceNumber = 35,
        FixedFee = 36,
        PercentageFee = 37,
        MerchantName = 38,
        Currency = 39,
        Tip = 40,
        ServiceCharge = 41,
        DateofBirth = 55,
        GiftAid = 57,
        GiftAidAddress = 58,
        Voucher = 60,
        SplitBill = 63,
        PointofSaleUniqueReference = 66,
        Quantity = 67,
        VouchersDiscounts = 70,
        OtherFees = 71,
        PaymentMethod = 72,
        CardDetails = 73,
        MerchantVoucher = 74,
        CardFee = 75,
        VoucherGuid = 76,
        Table = 77,
        WaiterName = 78,
    }
    public enum PaymentFieldState
    {
        Normal = 0,
        Hidden = 10,
        ReadOnly = 11,
    }

    //Local.
    public enum ReceiptStatus
    { 
        /// <summary>
        /// Used for PaymentNotification.PaymentStatusId and PaymentDetails.ReceiptStatus, so these
        /// members are set from numbers in the server's JSON.
        /// </summary>
        Pending = 1,
        Success = 2,
        Rejected = 3,
        Cancelled = 4,
        Declined = 5,
        Expired = 6,
        Processing = 7,
    }
    public enum ZapperInitState
    {
        /// <summary>
        /// Only Authenticated is tested here, through AppSetts.ZapperInitializationState in
        /// IsZapperEnabledAndAuthenticated.
        /// </summary>
        Uninitialized = 0,
        RequestedOtp = 1,
        RequestedAuthentication = 2,
        Authenticated = 3,
    }


    /// <summary>
    /// The setting is read on every access rather than kept in a field. SendApiRequest prefixes it
    /// to each endpoint path.
    /// </summary>
    private static string DefaultZapperApiUrl => StandardDataDb.Entities.AppSetts.GetCachedStr("zapper_apiurl"); // base address from its setting
    private const string DefaultZapperSupportUrl = "https://pointofsaleadmin.zapzap.mobi/services/monitoringservice.svc";

    /// <summary>
    /// Static state shared by all calls. InitQrCodeSettings writes every field below before setting
    /// this flag, and CloseQrCodeSettings clears only the flag and leaves the other values in
    /// place.
    /// </summary>
    private static bool _isInitialized;
    private static int _merchantId;
    private static int _merchantSiteId;
    private static Guid _posKey;
    private static Guid _posToken;
    private static Guid _posId;
    private static string? _posName;
    private static string? _posVersion;
    private static ZapperCodeType _codeType;
    private static string? _merchantName;
    private static ZapperCurrency _currency;

    /// <summary>
    /// Created on the first CreateNewPosReference call and reused afterwards.
    /// </summary>
    private static RNGCryptoServiceProvider? _rndGenerator;


    /// <summary>
    /// Depends only on persisted settings. It can be true before InitQrCodeSettings has run.
    /// </summary>
    public static bool IsZapperEnabledAndAuthenticated { get { return AppSetts.ZapperEnabled && AppSetts.ZapperInitializationState == ZapperInitState.Authenticated; } }
    /// <summary>
    /// Adds the in-memory flag, so it becomes true only after a successful InitQrCodeSettings in
    /// this process and false again after CloseQrCodeSettings.
    /// </summary>
    public static bool IsZapperEnabledAndAuthenticatedAndInitialized { get { return IsZapperEnabledAndAuthenticated && _isInitialized; } }








    /// <summary>
    /// Public entry point that feeds the stored settings into the private overload. It returns
    /// false without touching state when the feature is disabled or not authenticated. Null ids in
    /// the settings become 0, which the overload then rejects.
    /// </summary>
    public static bool InitQrCodeSettings()
    {
        if (IsZapperEnabledAndAuthenticated)
        {
            return InitQrCodeSettings(AppSetts.ZapperMerchantId.GetValueOrDefault(),
                                      AppSetts.ZapperMainSiteId.GetValueOrDefault(),
                                      AppSetts.ZapperCurrencyIso,
                                      AppSetts.ZapperSiteName,
                                      AppSetts.ZapperPosKey,
                                      AppSetts.ZapperPosToken,
                                      AppSetts.ZapperTaskId,
                                      DbVars.CRID,
                                      StandardUtilities.AppHelper.APPNAME,
                                      StandardUtilities.VersionHelper.AppVersionStringV);
        }

        return false;
    }
    /// <summary>
    /// Extension on Receipts that returns null when the receipt is null, the feature is not fully
    /// initialized, or building the string fails. Setting generateNewPosReference passes a null POS
    /// reference, so CreateQrCodeStringLocal generates a fresh one instead of reusing
    /// receipt.externalreference.
    /// </summary>
    public static string? CreateReceiptQrCodeString(this Receipts receipt, bool generateNewPosReference = false)
    {
        try
        {
            if (receipt == null || !IsZapperEnabledAndAuthenticatedAndInitialized)
                return null;

            // The receipt id goes into the Reference field in GuidHelper short-string form. The
            // description is only sent when ZapperShowReceiptNrAsDescr is set, as "Receipt_"
            // followed by the receipt number.
            return CreateQrCodeStringLocal(AppSetts.ZapperTipFunctionEnabled,
                                           (int)AppSetts.ZapperTipFunctionDefaultPercentage,
                                           receipt.BalanceTotalBrutto,
                                           AppSetts.ZapperSplitBillFunctionEnabled,
                                           GuidHelper.ToShortString(receipt.id),
                                           AppSetts.ZapperShowReceiptNrAsDescr ? "Receipt_" + receipt.NumberForZapper : null,
                                           receipt.UserName,
                                           receipt.TabTagTableNrInfo,
                                           !generateNewPosReference ? receipt.externalreference : null);
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return null;
        }
    }
    /// <summary>
    /// Validates all values first and assigns nothing if any check fails. This leaves the previous
    /// settings and flag unchanged.
    /// </summary>
    private static bool InitQrCodeSettings(int merchantId,
                                           int merchantSiteId,
                                           string? currencySymbol,
                                           string? merchantName,
                                           Guid? posKey,
                                           Guid? posToken,
                                           int? codeType,
                                           Guid? posTerminalId,
                                           string? posName,
                                           string? posVersion)
    {
        try
        {
            // Every id and token must be present and the merchant and site ids must be non-zero.
            // The currency text must parse to a ZapperCurrency member (for example "EUR" gives
            // 40), and codeType must be a defined ZapperCodeType value such as 4 or 6.
            if (merchantId == 0 || merchantSiteId == 0 ||
                StrHelper.IsNOE(currencySymbol) || StrHelper.IsNOE(merchantName) ||
                posTerminalId == null || posKey == null || posToken == null ||
                codeType == null ||
                !Enum.TryParse<ZapperCurrency>(currencySymbol, out ZapperCurrency currency) || !Enum.IsDefined(typeof(ZapperCodeType), codeType.Value))
            {
                return false;
            }

            int codeTypeTemp = codeType.Value;

            // The flag is set only after these assignments, so a caller that sees _isInitialized
            // true finds all the fields filled.
            _merchantId = merchantId;
            _merchantSiteId = merchantSiteId;
            _posKey = posKey.Value;
            _posToken = posToken.Value;
            _posId = posTerminalId.Value;
            _posName = posName;
            _posVersion = posVersion;

            _codeType = (ZapperCodeType)codeTypeTemp;
            _merchantName = merchantName;
            _currency = currency;

            // Assigns the flag and returns its new value in one step.
            return _isInitialized = true;
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return false;
        }
    }
    /// <summary>
    /// After this call, CreateQrCodeStringLocal returns null and the Async methods that check the
    /// flag throw InvalidOperationException, until InitQrCodeSettings succeeds again.
    /// </summary>
    public static void CloseQrCodeSettings()
    {
        _isInitialized = false;
    }
    /// <summary>
    /// Builds the QR text by appending comma-separated "fieldId|value" entries after a fixed link
    /// prefix. Any exception, including the one for an uninitialized state, is passed to
    /// TraceHelper.Ex and turned into a null result.
    /// </summary>
    private static string? CreateQrCodeStringLocal(bool showTip,
                                                   int defaultTipValue,
                                                   decimal billAmount,
                                                   bool splitBill,
                                                   string? reference,
                                                   string? descr,
                                                   string? waiterName,
                                                   string? tableTabName,
                                                   string? posReference)
    {
        try
        {
            // This throw happens inside the try, so callers get null rather than an exception.
            if (!_isInitialized)
                throw new InvalidOperationException("You must initialize the SDK before using this method.");

            // Only the numeric values of ZapperTipOption are accepted. For example, 15 is not
            // defined, so it becomes 278 (TenPercent).
            if (!Enum.IsDefined(typeof(ZapperTipOption), defaultTipValue))
                defaultTipValue = (int)ZapperTipOption.TenPercent;

            // A missing POS reference is replaced by a newly generated one. That new value is not
            // returned or stored here.
            if (StrHelper.IsNOE(posReference))
                posReference = CreateNewPosReference();

            var qrCodeString = new StringBuilder();

            // The first part carries the code type as t, then the merchant and site ids separated
            // by colons. For example, Restaurant, merchant 123 and site 45 give "t=6&i=123:45:7[".
            qrCodeString.Append(string.Format("http://2.zap.pe?t={0}&i={1}:{2}:7[", (int)_codeType, _merchantId, _merchantSiteId));
            // The "#.##" format keeps at most two decimals and drops trailing zeros, and Replace
            // turns a culture's comma separator into a dot. For example, 12.50 becomes
            // "34|12.5|11".
            qrCodeString.Append(string.Format("{0}|{1}|11", (int)PaymentFieldType.Amount, billAmount.ToString("#.##").Replace(",", ".")));
            qrCodeString.Append(",");
            qrCodeString.Append(string.Format("{0}|{1}|11", (int)PaymentFieldType.PointofSaleUniqueReference, posReference));
            // The tip entry has no third part. It is written as "40|278" for the default.
            if (showTip)
            {
                qrCodeString.Append(",");
                qrCodeString.Append(string.Format("{0}|{1}", (int)PaymentFieldType.Tip, defaultTipValue));
            }
            // Split bill is a bare field id with no value.
            if (splitBill)
            {
                qrCodeString.Append(",");
                qrCodeString.Append(string.Format("{0}", (int)PaymentFieldType.SplitBill));
            }
            qrCodeString.Append(",");
            // The Reference entry carries the receipt id and always ends with the third part 10.
            qrCodeString.Append(string.Format("{0}|{1}|10", (int)PaymentFieldType.Reference, reference));
            // Only the description is URL-encoded, and it is left out entirely when empty.
            if (StrHelper.IsNotNOE(descr))
            {
                qrCodeString.Append(",");
                qrCodeString.Append(string.Format("{0}|{1}", (int)PaymentFieldType.Description, HttpUtility.UrlEncode(descr)));
            }
            qrCodeString.Append(",");
            qrCodeString.Append(string.Format("{0}|{1}", (int)PaymentFieldType.Table, tableTabName));
            qrCodeString.Append(",");
            qrCodeString.Append(string.Format("{0}|{1}", (int)PaymentFieldType.WaiterName, waiterName));
            // A second section follows, holding the merchant name and then the currency, written
            // by enum name (for example "39|EUR").
            qrCodeString.Append(":10[38|" + _merchantName);
            qrCodeString.Append(",");
            qrCodeString.Append(string.Format("{0}|{1}", (int)PaymentFieldType.Currency, _currency));

            return qrCodeString.ToString();
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return null;
        }
    }
    /// <summary>
    /// Calls the endpoint without authentication headers, so it works before InitQrCodeSettings.
    /// Zero ids throw ArgumentException before the try, so the caller receives that exception. Any
    /// later failure comes back as an error result.
    /// </summary>
    public async static Task<RR> RequestOneTimePinAsync(int merchantId, int siteId)
    {
        if (merchantId == 0 || siteId == 0)
            throw new ArgumentException("The Merchant Id or Site Id is invalid.");

        var httpAdditionalAddress = string.Format("/merchants/{0}/sites/{1}/onetimepins", merchantId, siteId);

        try
        {
            // On a non-error result the reply is read from Tag as a BaseApiResponse. Its content
            // is not used; only the fixed success message is returned.
            var sendApiRequest = await SendApiRequest(httpAdditionalAddress, HttpMethod.Get, null, false);
            if (((RR_TextError)sendApiRequest).IsError)
                return sendApiRequest;

            var result = (BaseApiResponse)sendApiRequest.Tag!;
            return new RR("The One-Time-Pin was requested successfully." + "\n" + "You should receive the OTP shortly on the mobile phone linked to your Zapper account.");
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return new RR("There was an error while trying to contact the Zapper servers." + "\n" + "Please make sure that you have internet access.", true);
        }
    }
    /// <summary>
    /// Second step after RequestOneTimePinAsync: the pin received on the phone is passed as otp.
    /// The call runs unauthenticated, and the MerchantSiteDetails it returns on success is what the
    /// caller can use to fill the settings that InitQrCodeSettings reads.
    /// </summary>
    public async static Task<RR> GetMerchantSiteDetailsAsync(int merchantId, int siteId, int otp)
    {
        // These argument checks sit outside the try, so an ArgumentException reaches the caller
        // instead of becoming an error result.
        if (merchantId == 0 || siteId == 0 || otp == 0)
            throw new ArgumentException("The Merchant Id, Site Id and/or OTP is invalid.");

        var httpAdditionalAddress = string.Format("/merchants/{0}/sites/{1}?onetimepin={2}", merchantId, siteId, otp);

        try
        {
            var sendApiRequest = await SendApiRequest(httpAdditionalAddress, HttpMethod.Get, null, false);
            if (((RR_TextError)sendApiRequest).IsError)
                return sendApiRequest;

            var result = (BaseApiResponse)sendApiRequest.Tag!;
            if (result.Data == null || result.Data.Count == 0)
                return new RR("Received an invalid message from the Zapper servers (no data)." + "\n" + "Please try again later.", true);

            // The site details arrive as base64 text in the first Data element. Any other element
            // type is reported as an invalid format.
            if (!(result.Data[0] is string base64String))
                return new RR("Received an invalid message from the Zapper servers (invalid data format)." + "\n" + "Please try again later.", true);

            // An invalid base64 string throws FormatException here, which the catch turns into the
            // generic connection error.
            byte[] data = Convert.FromBase64String(base64String);
            var auth = JsonV1Helper.DeserializeFromJson<MerchantSiteDetails>(Encoding.UTF8.GetString(data), false);
            // An inactive currency counts as invalid data, so no details are returned.
            if (!auth.Currency.IsActive)
                return new RR("Received an invalid message from the Zapper servers (invalid currency data format)." + "\n" + "Please try again later.", true);
            // The reply must describe the same merchant and site that were requested. A mismatch
            // is reported with the received ids instead of being accepted.
            if (auth.MerchantId != merchantId || auth.MerchantSiteId != siteId)
                return new RR(string.Format("Received a successful response with invalid data from the Zapper servers. The MerchantId and/or SiteId do not match!\nReceived Merchant ID: {0}\nReceived Site ID: {1}", auth.MerchantId, auth.MerchantSiteId), true);

            return new RR("The Merchant was authenticated successfully." + "\n" + "You can now successfully receive payments via Zapper!", false, auth);
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return new RR("There was an error while trying to contact the Zapper servers." + "\n" + "Please make sure that you have internet access.", true);
        }
    }
    /// <summary>
    /// Requires prior initialization and throws before the try for a missing POS reference or an
    /// empty item list. A false in Data[0] becomes an error result with no message. Each result
    /// carries the envelope's log JSON, except after an exception.
    /// </summary>
    public async static Task<RR> UploadOrderItemsAsync(string? posReference, decimal billamount, List<OrderItemsItem>? lineItems)
    {
        if (!_isInitialized)
            throw new InvalidOperationException("You must initialize the SDK before using this method.");

        if (StrHelper.IsNOE(posReference) || lineItems == null || LinqHelper.IsEmpty(lineItems))
            throw new ArgumentNullException("lineItems");

        var order = new OrderItems
        {
            MerchandId = _merchantId,
            SiteId = _merchantSiteId,
            PosId = _posId,
            PosReference = posReference,
            BillAmount = billamount,
            LineItems = lineItems,
        };

        var httpAdditionalAddress = string.Format("/merchants/{0}/sites/{1}/bills", _merchantId, _merchantSiteId);

        try
        {
            // Authenticated POST to the site's bills endpoint, with the order serialized as the
            // JSON body.
            var sendApiRequest = await SendApiRequest(httpAdditionalAddress, HttpMethod.Post, order, true);
            if (((RR_TextError)sendApiRequest).IsError)
                return sendApiRequest;

            var reply = (BaseApiResponse)sendApiRequest.Tag!;
            if (reply.Data == null || reply.Data.Count == 0)
                return new RR("Received an invalid message from the Zapper servers (no data)." + "\n" + "Please try again later.", true, reply.OriginalRequest);

            bool success;
            // The server's answer must be a bool. A false value makes the result an error with a
            // null message.
            if (reply.Data[0] is bool temp)
                success = temp;
            else
                return new RR("Received an invalid message from the Zapper servers (invalid data format)." + "\n" + "Please try again later.", true, reply.OriginalRequest);

            if (!success)
                return new RR(null, true, reply.OriginalRequest);

            return new RR(null, false, reply.OriginalRequest);
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return new RR("There was an error while trying to contact the Zapper servers." + "\n" + "Please make sure that you have internet access.", true);
        }
    }
    /// <summary>
    /// Same pre-checks and reply handling as UploadOrderItemsAsync, except that imageString must be
    /// non-null. A false success does not become an error here, because the bool is returned as the
    /// payload instead.
    /// </summary>
    public async static Task<RR> UploadRawOrderDataAsync(string? posReference, string? imageString, string? regex)
    {
        if (!_isInitialized)
            throw new InvalidOperationException("You must initialize the SDK before using this method.");

        if (StrHelper.IsNOE(posReference) || imageString == null)
            throw new ArgumentNullException("imageString");

        //OrderData contains information that Zapper will forward on to the customer and POS via Zapper to have order placed.
        //Common practice is for OrderData to be constructed by POS and transposed onto an image file (e.g. a barcode).
        //This function will accept a Base 64 encoded image in the OrderData field.
        var rawData = new RawOrderData
        {
            SiteId = _merchantSiteId,
            ImageString = imageString,
            Regex = regex,
            PosReference = posReference,
        };

        var httpAdditionalAddress = "/order/image";

        try
        {
            var sendApiRequest = await SendApiRequest(httpAdditionalAddress, HttpMethod.Post, rawData, true);
            if (((RR_TextError)sendApiRequest).IsError)
                return sendApiRequest;

            var reply = (BaseApiResponse)sendApiRequest.Tag!;
            if (reply.Data == null || reply.Data.Count == 0)
                return new RR("Received an invalid message from the Zapper servers (no data)." + "\n" + "Please try again later.", true);

            bool success;
            if (reply.Data[0] is bool temp)
                success = temp;
            else
                return new RR("Received an invalid message from the Zapper servers (invalid data format)." + "\n" + "Please try again later.", true);

            // The success bool is returned as payload with the error flag off, so callers must
            // check the value itself.
            return new RR(null, false, success);
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return new RR("There was an error while trying to contact the Zapper servers." + "\n" + "Please make sure that you have internet access.", true);
        }
    }
    /// <summary>
    /// Requires initialization. An empty Data list is a normal non-error result with no payload,
    /// meaning nothing is pending.
    /// </summary>
    public async static Task<RR> GetUnacknowledgedPaymentNotificationsAsync()
    {
        if (!_isInitialized)
            throw new InvalidOperationException("You must initialize the SDK before using this method.");

        var httpAdditionalAddress = string.Format("/merchants/{0}/sites/{1}/paymentnotifications", _merchantId, _merchantSiteId);

        try
        {
            var sendApiRequest = await SendApiRequest(httpAdditionalAddress, HttpMethod.Get, null, true);
            if (((RR_TextError)sendApiRequest).IsError)
                return sendApiRequest;

            var reply = (BaseApiResponse)sendApiRequest.Tag!;
            if (reply.Data == null || reply.Data.Count == 0)
                return new RR(null);

            // Data[0] is turned back into text and parsed only to see its shape. It is then
            // deserialized again from the same text.
            var jsonString = reply.Data[0].ToString();
            var jsonObject = JToken.Parse(jsonString!);

            // The server may send either an array or a single object, so the payload is either a
            // List<PaymentNotification> or a single PaymentNotification, and callers must handle
            // both. Any other token is an invalid format.
            if (jsonObject is JArray)
            {
                var paymentNotifications = JsonV1Helper.DeserializeFromJson<List<PaymentNotification>>(jsonString, false);
                return new RR(null, false, paymentNotifications);
            }
            else if (jsonObject is JObject)
            {
                var paymentNotification = JsonV1Helper.DeserializeFromJson<PaymentNotification>(jsonString, false);
                return new RR(null, false, paymentNotification);
            }
            else
                return new RR("Received an invalid message from the Zapper servers (invalid data format)." + "\n" + "Please try again later.", true);
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return new RR("There was an error while trying to contact the Zapper servers." + "\n" + "Please make sure that you have internet access.", true);
        }
    }
    /// <summary>
    /// Fetches one payment by the PaymentId from a notification, using authenticated headers. An
    /// empty Data list is an error here, unlike in the notifications call.
    /// </summary>
    public async static Task<RR> GetPaymentByIdAsync(int paymentId)
    {
        if (!_isInitialized)
            throw new InvalidOperationException("You must initialize the SDK before using this method.");

        var httpAdditionalAddress = string.Format("/merchants/{0}/sites/{1}/payments/{2}", _merchantId, _merchantSiteId, paymentId);

        try
        {
            var sendApiRequest = await SendApiRequest(httpAdditionalAddress, HttpMethod.Get, null, true);
            if (((RR_TextError)sendApiRequest).IsError)
                return sendApiRequest;

            var reply = (BaseApiResponse)sendApiRequest.Tag!;
            if (reply.Data == null || reply.Data.Count == 0)
                return new RR("Received an invalid message from the Zapper servers (no data)." + "\n" + "Please try again later.", true);

            var paymentDetails = JsonV1Helper.DeserializeFromJson<PaymentDetails>(reply.Data[0].ToString(), false);
            // OriginalRequest is excluded from JSON, so the log from the envelope has to be copied
            // onto the details by hand.
            paymentDetails.OriginalRequest = reply.OriginalRequest;

            return new RR(null, false, paymentDetails);
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return new RR("There was an error while trying to contact the Zapper servers." + "\n" + "Please make sure that you have internet access.", true);
        }
    }
    /// <summary>
    /// Confirms one payment with the given status and message. A false in Data[0] becomes an error
    /// result with an empty message, and every reply path carries the envelope's log JSON.
    /// </summary>
    public async static Task<RR> AcknowledgePaymentNotificationAsync(int paymentId, PaymentConfirmationStatus status, string? message)
    {
        if (!_isInitialized)
            throw new InvalidOperationException("You must initialize the SDK before using this method.");

        var acknowledgements = new List<PaymentAcknowledgement>
        {
            new PaymentAcknowledgement
            {
                PaymentId = paymentId,
                Status = status,
                Message = message,
            }
        };

        var httpAdditionalAddress = string.Format("/merchants/{0}/sites/{1}/paymentconfirmations", _merchantId, _merchantSiteId);

        try
        {
            var sendApiRequest = await SendApiRequest(httpAdditionalAddress, HttpMethod.Post, acknowledgements, true);
            if (((RR_TextError)sendApiRequest).IsError)
                return sendApiRequest;

            var reply = (BaseApiResponse)sendApiRequest.Tag!;
            if (reply.Data == null || reply.Data.Count == 0)
                return new RR("Received an invalid message from the Zapper servers (no data).\nPlease try again later.", true, reply.OriginalRequest);

            bool success;
            if (reply.Data[0] is bool temp)
                success = temp;
            else
                return new RR("Received an invalid message from the Zapper servers (invalid data format).\nPlease try again later.", true, reply.OriginalRequest);

            if (!success)
                return new RR(string.Empty, true, reply.OriginalRequest);

            return new RR(string.Empty, false, reply.OriginalRequest);
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return new RR("There was an error while trying to contact the Zapper servers.\nPlease make sure that you have internet access.", true);
        }
    }
    /// <summary>
    /// Posts a refund of refundAmount for paymentId, which is sent as the orderid query value. Zero
    /// or negative amounts throw before the try. Reply handling matches
    /// AcknowledgePaymentNotificationAsync.
    /// </summary>
    public async static Task<RR> RefundPaymentAsync(int paymentId, decimal refundAmount)
    {
        if (!_isInitialized)
            throw new InvalidOperationException("You must initialize the SDK before using this method.");
        if (refundAmount <= Decimal.Zero)
            throw new ArgumentNullException("refundAmount");

        var order = new RefundData
        {
            Amount = refundAmount,
        };
        var httpAdditionalAddress = string.Format("/refunds?orderid={0}", paymentId);

        try
        {
            var sendApiRequest = await SendApiRequest(httpAdditionalAddress, HttpMethod.Post, order, true);
            if (((RR_TextError)sendApiRequest).IsError)
                return sendApiRequest;

            var reply = (BaseApiResponse)sendApiRequest.Tag!;
            if (reply.Data == null || reply.Data.Count == 0)
                return new RR("Received an invalid message from the Zapper servers (no data).\nPlease try again later.", true, reply.OriginalRequest);

            bool success;
            if (reply.Data[0] is bool temp)
                success = temp;
            else
                return new RR("Received an invalid message from the Zapper servers (invalid data format).\nPlease try again later.", true, reply.OriginalRequest);

            if (!success)
                return new RR(string.Empty, true, reply.OriginalRequest);

            return new RR(string.Empty, false, reply.OriginalRequest);
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return new RR("There was an error while trying to contact the Zapper servers.\nPlease make sure that you have internet access.", true);
        }
    }
    /// <summary>
    /// Shared HTTP path for every call. It creates and disposes its own client and request. It
    /// turns a null response, a non-success status or a reply whose StatusId is not Success into
    /// error results, and otherwise returns the deserialized envelope for callers to read from Tag.
    /// Exceptions are not caught here, so each caller's catch handles them.
    /// </summary>
    private async static Task<RR> SendApiRequest(string apiCommandAddress, HttpMethod httpMethod, object? httpContentObject, bool needsAuthentication)
    {
        using var client = new HttpClient();
        using var request = new HttpRequestMessage();

        // The endpoint path is appended to the base address setting, and Uri throws if the
        // combined text is not an absolute address.
        request.RequestUri = new Uri(DefaultZapperApiUrl + apiCommandAddress);
        request.Method = httpMethod;
        // The body is sent as UTF-8 JSON with null properties left out. Calls without a body send
        // none.
        if (httpContentObject != null)
            request.Content = new StringContent(JsonV1Helper.SerializeToJsonNone(httpContentObject, NullValueHandling.Ignore, false), Encoding.UTF8, "application/json");
        
        // Authenticated calls send the site, POS key, POS id, POS name and version, plus a
        // signature derived from the POS token and key. The token itself is never sent.
        if (needsAuthentication)
        {
            request.Headers.Add("siteid", _merchantSiteId.ToString());
            request.Headers.Add("poskey", _posKey.ToString());
            request.Headers.Add("posid", _posId.ToString());
            request.Headers.Add("postype", _posName);
            request.Headers.Add("posversion", _posVersion);
            request.Headers.Add("signature", CreateSecuritySignature(_posToken.ToString(), _posKey.ToString()));
        }

        // The body text is read before sending so it can be written into the log JSON afterwards.
        string? requestContent = null;
        if (request.Content != null)
            requestContent = await request.Content.ReadAsStringAsync();
        
        var response = await client.SendAsync(request);
        if (response == null)
        {
            TraceHelper.Ex(string.Format("Error on a Zapper request: {0} {1}.", request.Method, request.RequestUri), typeof(ApiZapper));
            return new RR("Received an invalid response from the Zapper servers.\nPlease try again later.", true);
        }
        // A non-success HTTP status returns only the status code and reason. The body is not read
        // or logged in this case.
        if (!response.IsSuccessStatusCode)
        {
            TraceHelper.Ex(string.Format("Error on a Zapper request: {0} {1}. Error response: {2}.", request.Method, request.RequestUri, response), typeof(ApiZapper));
            return new RR(string.Format("Received an error response from the Zapper servers.\nError Code: {0}\nError Message: {1}", response.StatusCode, response.ReasonPhrase), true);
        }

        var responseContent = await response.Content.ReadAsStringAsync();
        // The log JSON is built before deserializing, so it exists even when the reply has no
        // usable fields.
        var result = ConvertHttpRequestResponseToJson(request, response, requestContent, responseContent);
        var reply = JsonV1Helper.DeserializeFromJson<BaseApiResponse>(responseContent, false);
        reply.OriginalRequest = result;
        response.Dispose();

        // The reply is still attached to the error result here, so a caller could read ErrorId and
        // ErrorDescription from it. The callers in this class return such results unchanged.
        if (reply.StatusId != BaseApiResponse.ReplyStatus.Success)
            return new RR("Received an error response from the Zapper servers." + "\n" + "Error Id: " + reply.ErrorId + "\n" + "Error Description: " + reply.ErrorDescription, true, reply);

        return new RR(null, false, reply);
    }


    /// <summary>
    /// Joins token and key with "&amp;", uppercases the result, hashes its ASCII bytes with SHA-256
    /// and writes the 32-byte hash as 64 uppercase hex characters without dashes. Returns null if
    /// anything throws.
    /// </summary>
    public static string? CreateSecuritySignature(string? posToken, string? posKey)
    {
        try
        {
            var base64String = posToken + "&" + posKey; //The POS MUST create a SHA256 encoded string in uppercase using the POS Token and POS Key.
            base64String = base64String.ToUpper();

            // Encoding.ASCII is enough here because two Guid strings and "&" contain only ASCII
            // characters.
            byte[] base64Bytes = Encoding.ASCII.GetBytes(base64String);
            var sha = new SHA256CryptoServiceProvider();

            return BitConverter.ToString(sha.ComputeHash(base64Bytes)).Replace("-", string.Empty);
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return null;
        }
    }
    /// <summary>
    /// Builds a 16-character reference: "XZ", six characters from 16 random bytes, and eight hex
    /// digits from the clock. Returns null if anything throws.
    /// </summary>
    public static string? CreateNewPosReference()
    {
        try
        {
            byte[] salt = new byte[16];

            if (_rndGenerator == null)
                _rndGenerator = new RNGCryptoServiceProvider();
            _rndGenerator.GetBytes(salt);
            // Sixteen bytes give 24 base64 characters. "+" and "/" are swapped for "R" and "7" so
            // the reference contains only letters and digits, and only the first six characters
            // are kept.
            var saltShort = Convert.ToBase64String(salt, Base64FormattingOptions.None).Replace("+", "R").Replace("/", "7").Substring(0, 6);
            // Only the low 32 bits of the UTC tick count are kept, written as eight uppercase hex
            // digits. For example, low bits 0x1A2B3C4D give "1A2B3C4D".
            var posReference = string.Format("XZ{0}{1}", saltShort, String.Format("{0:X8}", ClockHelper.ClockUTC.Ticks & 0x00000000FFFFFFFF));

            return posReference;
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return null;
        }
    }
    /// <summary>
    /// Builds a one-line JSON record of the exchange with a Request object (uri, method, masked
    /// headers, content) and a Response object (status, reason, success, Date header, content).
    /// Returns null when either message is missing or building fails.
    /// </summary>
    private static string? ConvertHttpRequestResponseToJson(HttpRequestMessage? request, HttpResponseMessage? response, string? requestContent, string? responseContent)
    {
        if (request == null || response == null)
            return null;

        try
        {
            var requestHeaderPosKeyString = request.Headers.FirstOrDefault(h => h.Key == "poskey").Value?.FirstOrDefault();
            // A Guid header is 36 characters, so Substring(24) keeps the last 12 hex digits behind
            // a fixed mask. The same applies to posid below.
            var requestHeaderPosKey = requestHeaderPosKeyString == null ? string.Empty : "********-****-****-****-" + requestHeaderPosKeyString.Substring(24);
            var requestHeaderPosIdString = request.Headers.FirstOrDefault(h => h.Key == "posid").Value?.FirstOrDefault();
            var requestHeaderPosId = requestHeaderPosIdString == null ? string.Empty : "********-****-****-****-" + requestHeaderPosIdString.Substring(24);
            var requestHeaderSignatureString = request.Headers.FirstOrDefault(h => h.Key == "signature").Value?.FirstOrDefault();
            // The 64-character signature keeps only its last 16 characters. An unauthenticated
            // request has none of these headers, so all three become empty strings.
            var requestHeaderSignature = requestHeaderSignatureString == null ? string.Empty : "..." + requestHeaderSignatureString.Substring(48);


            // The body text is embedded through JRaw as raw JSON instead of as a quoted string. An
            // empty body gives a Content property with a null value.
            var requestContentObject = !StrHelper.IsNOE(requestContent) ?
            new JProperty("Content", new JObject(new object[]
            {
                new JProperty("Length", request.Content.Headers.FirstOrDefault(h => h.Key == "Content-Length").Value?.FirstOrDefault()),
                new JProperty("Type", request.Content.Headers.FirstOrDefault(h => h.Key == "Content-Type").Value?.FirstOrDefault()),
                new JProperty("Data", new JRaw(requestContent!)),
            }))
            :
            new JProperty("Content", null);


            var responseContentObject = !StrHelper.IsNOE(responseContent) ?
            new JProperty("Content", new JObject(new object[]
            {
                new JProperty("Length", response.Content.Headers.FirstOrDefault(h => h.Key == "Content-Length").Value?.FirstOrDefault()),
                new JProperty("Type", response.Content.Headers.FirstOrDefault(h => h.Key == "Content-Type").Value?.FirstOrDefault()),
                new JProperty("Data", new JRaw(responseContent!)),
            }))
            :
            new JProperty("Content", null);


            // The siteid, postype and posversion headers are logged as sent. Only poskey, posid
            // and signature are masked.
            var requestData = new JObject(new object[]
            {
                new JProperty("RequestUri", request.RequestUri.ToString()),
                new JProperty("Method", request.Method.ToString()),
                new JProperty("Headers", new JObject(new object[]
                {
                    new JProperty("siteid", request.Headers.FirstOrDefault(h => h.Key == "siteid").Value?.FirstOrDefault()),
                    new JProperty("poskey", requestHeaderPosKey),
                    new JProperty("posid", requestHeaderPosId),
                    new JProperty("postype", request.Headers.FirstOrDefault(h => h.Key == "postype").Value?.FirstOrDefault()),
                    new JProperty("posversion", request.Headers.FirstOrDefault(h => h.Key == "posversion").Value?.FirstOrDefault()),
                    new JProperty("signature", requestHeaderSignature),
                })),
                requestContentObject,
            });


            var responseData = new JObject(new object[]
            {
                new JProperty("StatusCode", response.StatusCode.ToString()),
                new JProperty("ReasonPhrase", response.ReasonPhrase),
                new JProperty("IsSuccess", response.IsSuccessStatusCode),
                new JProperty("Date", response.Headers.FirstOrDefault(h => h.Key == "Date").Value?.FirstOrDefault()),
                responseContentObject,
            });


            // Formatting.None writes the whole record on one line.
            string combinedResult = new JObject(new object[]
            {
                new JProperty("Request", requestData),
                new JProperty("Response", responseData),
            }).ToString(Newtonsoft.Json.Formatting.None);

            return combinedResult;
        }
        catch (Exception ex)
        {
            TraceHelper.Ex(ex, typeof(ApiZapper));
            return null;
        }
    }
}
