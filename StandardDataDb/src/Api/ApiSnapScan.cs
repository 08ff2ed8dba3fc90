/*
 * Builds payment links and queries a mobile payment service for payments made to a merchant.
 * GeneratePaymentUrl only formats a link from a receipt and the QR code base address, with no
 * network call. The three query methods each open an HttpClient and authenticate with Basic, using
 * the API key as user name and an empty password. Each returns an RR built from the deserialized
 * payments and the raw text, or from an exception. SnapPayment models one payment, and IsError and
 * IsFailure let callers classify a reply.
 */
using JalsaLix.ApiContracts;
using StandardUtilities;
using StandardPure;
using StandardDataDb.Entities;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;

#nullable enable

namespace StandardDataDb.Api
{
    public static class ApiSnapScan
    {
        /// <summary>
        /// IsFailure treats any message passing IsNotNOE as a failure, so a reply counts as failed
        /// whenever the service fills in message.
        /// </summary>
        public class BaseResult
        {
            public string? message { get; set; }
            public bool IsFailure() => message.IsNotNOE();
        }
        public class SnapPayment : BaseResult
        {
            /// <summary>
            /// These are the values compared with status; IsError reacts only to status_error, so a
            /// pending payment is not treated as an error.
            /// </summary>
            public const string status_completed = "completed";
            public const string status_error = "error";
            public const string status_pending = "pending";
            public int id { get; set; }
            public string? status { get; set; }
            /// <summary>
            /// The converter reads and writes date in the given pattern; dateLocal derives local
            /// time from it and is ignored by both Newtonsoft and System.Text.Json, so it never
            /// appears in JSON.
            /// </summary>
            [Newtonsoft.Json.JsonConverter(typeof(StandardUtilities.JsonV1Helper.DateTimeFormatConverter), "yyyy-MM-ddTHH:mm:ssZ")]
            public DateTime date { get; set; }
            [Newtonsoft.Json.JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public DateTime dateLocal => date.ToLocalTime();
            public int totalAmount { get; set; }
            public int tipAmount { get; set; }
            public int requiredAmount { get; set; }
            public string? snapCode { get; set; }
            public string? snapCodeReference { get; set; }
            public string? userReference { get; set; }
            public string? merchantReference { get; set; }
            public string? statementReference { get; set; }
            public string? authCode { get; set; }
            public bool? isVoucher { get; set; }
            public bool? isVoucherRedemption { get; set; }
            public string? paymentType { get; set; }
            public object? extra { get; set; }
        }

        static string ApiHttpsUrl => StandardDataDb.Entities.AppSetts.GetCachedStr("snapscan_apiurl"); // base address from its setting

        static string ApiQrCodeHttpsUrl => StandardDataDb.Entities.AppSetts.GetCachedStr("snapscan_qrcodeurl"); // base address from its setting
        /// <summary>
        /// Returns null for a missing receipt or one whose remaining total is zero or negative.
        /// Otherwise the link carries the receipt id, the remaining total converted by
        /// DecimalToInt100, strict and the receipt number. strict.ToString() gives True or False,
        /// which is lowered to true or false.
        /// </summary>
        public static string? GeneratePaymentUrl(string merchantId, Receipts? receipt, bool strict = true)
        {
            if (receipt == null || receipt.total_rest_brutto <= 0) return null;
            return $"{ApiQrCodeHttpsUrl}/{merchantId}?id={receipt.id}&amount={receipt.total_rest_brutto.DecimalToInt100()}&strict={strict.ToString().ToLower()}&receipt={receipt.Number}";
        }
        public static bool IsEnabledAndConfigured
        {
            get
            {
                // True only when the service is switched on in settings and both the merchant id
                // and the API key pass IsNotNOE.
                return AppSetts.SnapScanEnabled && AppSetts.SnapScanMerchantId.IsNotNOE() && AppSetts.SnapScanApiKey.IsNotNOE();
            }
        }
        /// <summary>
        /// Null also counts as an error, so one call covers both a reply that failed to deserialize
        /// and an error status.
        /// </summary>
        public static bool IsError(this SnapPayment? apiResp) => apiResp == null || apiResp.status == SnapPayment.status_error;
        /// <summary>
        /// Lists payments, adding a query parameter only for each filter that is supplied.
        /// </summary>
        public static async Task<RR> GetAllPaymentsAsync(string apiKey, DateTime? startDateUTC = null, DateTime? endDateUTC = null,
            string? status = null, string? snapCode = null, string? snapCodeReference = null, string? userReference = null, string? merchantReference = null, string? statementReference = null)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    // The credential is the API key followed by a colon, meaning the key is the
                    // user name and the password is empty.
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes(apiKey + ":")));
                    string? param = null;
                    // Each absent filter is passed to JoinNotNOE as null. The question mark is
                    // added only when the joined text passes IsNotNOE, so with no filters the path
                    // ends at /payments, and with status completed and snapCode abc it ends at
                    // /payments?status=completed&snapCode=abc.
                    param = StrHelper.JoinNotNOE("&",
                        startDateUTC.HasValue ? $"startDate={startDateUTC:yyyy-MM-ddTHH:mm:ssZ}" : null,
                        endDateUTC.HasValue ? $"endDate={endDateUTC:yyyy-MM-ddTHH:mm:ssZ}" : null,
                        status.IsNotNOE() ? $"status={status}" : null,
                        snapCode.IsNotNOE() ? $"snapCode={snapCode}" : null,
                        snapCodeReference.IsNotNOE() ? $"snapCodeReference={snapCodeReference}" : null,
                        userReference.IsNotNOE() ? $"userReference={userReference}" : null,
                        merchantReference.IsNotNOE() ? $"merchantReference={merchantReference}" : null,
                        statementReference.IsNotNOE() ? $"statementReference={statementReference}" : null
                        );
                    if (param.IsNotNOE()) param = $"?{param}";
                    HttpResponseMessage httpResponse = await client.GetAsync($"{ApiHttpsUrl}/payments{param}");
                    var response = await httpResponse.Content.ReadAsStringAsync();
                    return new RR(null, false, response.DeserializeFromJson<List<SnapPayment>>(false), response, null);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiSnapScan));
                return new RR(ex);
            }
        }
        /// <summary>
        /// Fetches one payment by its numeric id and deserializes it as a single SnapPayment.
        /// </summary>
        public static async Task<RR> GetPaymentAsync(string apiKey, int paymentId)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes(apiKey + ":")));
                    HttpResponseMessage httpResponse = await client.GetAsync($"{ApiHttpsUrl}/payments/{paymentId}");
                    var response = await httpResponse.Content.ReadAsStringAsync();
                    return new RR(null, false, response.DeserializeFromJson<SnapPayment>(false), response, null);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiSnapScan));
                return new RR(ex);
            }
        }
        /// <summary>
        /// Fetches the payments under a cash-up reference, which is placed in the path as given,
        /// and deserializes them as a list.
        /// </summary>
        public static async Task<RR> GetAllCashUpPaymentsAsync(string apiKey, string reference)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes(apiKey + ":")));
                    HttpResponseMessage httpResponse = await client.GetAsync($"{ApiHttpsUrl}/payments/cash_ups/{reference}");
                    var response = await httpResponse.Content.ReadAsStringAsync();
                    return new RR(null, false, response.DeserializeFromJson<List<SnapPayment>>(false), response, null);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiSnapScan));
                return new RR(ex);
            }
        }
    }
}
