/*
 * Talks to an SMS gateway over HTTPS: it fetches a bearer token with Basic credentials, sends
 * single text messages and reads the account balance, with the nested classes shaping the JSON
 * sent and received. The Main methods read the client id and key from AppSetts, reuse one token
 * cached in static fields, and pass it to the lower-level calls, each of which opens its own
 * HttpClient against the base address from settings. The lower-level calls return an RR built from
 * the deserialized object and the raw reply text. The Main wrappers unwrap it with GetTagAs and
 * return null when there is no token or an exception occurs.
 */
using StandardUtilities;
using StandardPure;
using StandardDataDb.Entities;
using System.Net.Http.Headers;
using System.Text;
using System.Net.Http;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

#nullable enable

namespace StandardDataDb.Api
{
    public static class ApiSmsFactory
    {
        /// <summary>
        /// Shape of the authentication reply; expiresInMinutes is added to the stored receive time
        /// to decide when GetMainAccessTokenAsync fetches again.
        /// </summary>
        public class Token
        {
            public string? token { get; set; }
            public string? schema { get; set; }
            public int expiresInMinutes { get; set; }
        }
        /// <summary>
        /// Request body for the bulk endpoint; PostSmsAsync always sends it with exactly one
        /// message.
        /// </summary>
        public class BulkSmsMessages
        {
            public List<SmsMessage>? Messages { get; set; }
        }
        public class SmsMessage
        {
            public string? content { get; set; }
            public string? destination { get; set; }
        }
        public class SmsResponse
        {
            public double cost { get; set; }
            public double remainingBalance { get; set; }
            public long eventId { get; set; }
            public string? sample { get; set; }
            public List<CostBreakdown>? costBreakdown { get; set; }
            public int messages { get; set; }
            public int parts { get; set; }
            public ErrorReport? errorReport { get; set; }
        }
        public class CostBreakdown
        {
            public int quantity { get; set; }
            public double cost { get; set; }
            public string? network { get; set; }
        }
        public class ErrorReport
        {
            public int noNetwork { get; set; }
            public int noContents { get; set; }
            public int duplicates { get; set; }
            public int optedOuts { get; set; }
        }
        public class BalanceResponse
        {
            public double balance { get; set; }

        }
        static string ApiHttpsUrl => StandardDataDb.Entities.AppSetts.GetCachedStr("smsfactory_apiurl"); // base address from its setting
        /// <summary>
        /// Cached token shared by every caller of the Main methods, kept with the time and
        /// credentials it was fetched with; the four fields are written together, and only after a
        /// fetch returns a non-empty token.
        /// </summary>
        public static Token? MainToken;
        static DateTime? MainTokenReceived;
        static string? MainTokenClientId;
        static string? MainTokenClientSecret;
        /// <summary>
        /// True only when the gateway is switched on in settings and both the client id and the key
        /// pass IsNotNOE.
        /// </summary>
        public static bool IsEnabledAndConfigured
        {
            get
            {
                return AppSetts.SmsFactoryEnabled && AppSetts.SmsFactoryClientId.IsNotNOE() && AppSetts.SmsFactoryApiKey.IsNotNOE();
            }
        }
        /// <summary>
        /// Returns the cached token string, fetching a new one first when none is cached, it has
        /// expired, or the client id or key in settings changed since it was fetched. If the fetch
        /// yields no usable token, the previous MainToken, if any, is still returned; an exception
        /// gives null.
        /// </summary>
        public static async Task<string?> GetMainAccessTokenAsync()
        {
            try
            {
                var clientId = AppSetts.SmsFactoryClientId;
                var clientSecret = AppSetts.SmsFactoryApiKey;
                // The clock value is shifted one hour forward, and the same shifted value is
                // stored as MainTokenReceived, so the shifts cancel in the expiry test: fetched at
                // 10:00 with expiresInMinutes 60, the stored time is 11:00; at 10:59 the test
                // compares 11:59 with 12:00 and keeps the token, and at 11:00 it compares 12:00
                // with 12:00 and refreshes.
                var minTimeSinceLastReceived = ClockHelper.Clock.AddHours(1);
                // The null checks come first, so MainToken! and MainTokenReceived.Value are only
                // reached when both are set; comparing the credentials lets a settings change take
                // effect without waiting for expiry.
                if (MainToken == null || !MainTokenReceived.HasValue ||
                    (minTimeSinceLastReceived >= MainTokenReceived.Value.AddMinutes(MainToken!.expiresInMinutes)) ||
                    clientId != MainTokenClientId || clientSecret != MainTokenClientSecret)
                {
                    var token = (await GetTokenAsync(clientId!, clientSecret!)).GetTagAs<Token>();
                    // Only a reply carrying a non-empty token replaces the cache, so an error
                    // reply leaves the earlier state untouched.
                    if (token != null && token.token.IsNotNOE())
                    {
                        MainToken = token;
                        MainTokenReceived = minTimeSinceLastReceived;
                        MainTokenClientId = clientId;
                        MainTokenClientSecret = clientSecret;
                    }
                }
                return MainToken?.token;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiSmsFactory));
                return null;
            }
        }
        /// <summary>
        /// Requests a token with HTTP Basic authentication built from clientId and apiKey joined by
        /// a colon and ASCII-encoded; the reply text is deserialized as Token and both are passed
        /// into RR, while an exception yields an RR built from it.
        /// </summary>
        public static async Task<RR> GetTokenAsync(string clientId, string apiKey)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes($"{clientId}:{apiKey}")));
                    var httpResponse = await client.GetAsync($"{ApiHttpsUrl}/v1/Authentication");
                    var response = await httpResponse.Content.ReadAsStringAsync();
                    return new RR(null, false, response.DeserializeFromJson<Token>(false), response, null);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiSmsFactory));
                return new RR(ex);
            }
        }
        /// <summary>
        /// Sends one message with the cached token; returns null when no token can be obtained or
        /// on an exception, otherwise the deserialized gateway reply.
        /// </summary>
        public static async Task<SmsResponse?> PostMainSmsAsync(string phoneNo, string message)
        {
            try
            {
                var accessToken = await GetMainAccessTokenAsync();
                if (accessToken.IsNOE()) return null;
                var response = (await PostSmsAsync(accessToken!, phoneNo, message)).GetTagAs<SmsResponse>();
                return response;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiSmsFactory));
                return null;
            }
        }
        public static async Task<RR> PostSmsAsync(string accessToken, string phoneNo, string message)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    // The single message is wrapped in a one-element list because the endpoint
                    // takes a batch.
                    var sms = new BulkSmsMessages()
                    {
                        Messages = new List<SmsMessage>()
                        {
                            new SmsMessage()
                            {
                                content = message,
                                destination = phoneNo
                            }
                        }
                    };
                    // NullValueHandling.Ignore leaves a null content or destination out of the
                    // JSON rather than writing null.
                    var json = sms.SerializeToJsonNone(Newtonsoft.Json.NullValueHandling.Ignore, alsoDecode: false);
                    var httpResponse = await client.PostAsync($"{ApiHttpsUrl}/v1/bulkmessages", new StringContent(json, Encoding.UTF8, "application/json"));
                    var response = await httpResponse.Content.ReadAsStringAsync();
                    return new RR(null, false, response.DeserializeFromJson<SmsResponse>(false), response, null);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiSmsFactory));
                return new RR(ex);
            }
        }
        /// <summary>
        /// Reads the account balance with the cached token; null means no token, no parsed reply,
        /// or an exception.
        /// </summary>
        public static async Task<double?> GetMainBalanceAsync()
        {
            try
            {
                var accessToken = await GetMainAccessTokenAsync();
                if (accessToken.IsNOE()) return null;
                var response = (await GetBalanceAsync(accessToken!)).GetTagAs<BalanceResponse>();
                return response?.balance;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiSmsFactory));
                return null;
            }
        }
        /// <summary>
        /// Same request pattern as GetTokenAsync but with the bearer token, deserializing the reply
        /// as BalanceResponse.
        /// </summary>
        public static async Task<RR> GetBalanceAsync(string accessToken)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    var httpResponse = await client.GetAsync($"{ApiHttpsUrl}/v1/Balance");
                    var response = await httpResponse.Content.ReadAsStringAsync();
                    return new RR(null, false, response.DeserializeFromJson<BalanceResponse>(false), response, null);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiSmsFactory));
                return new RR(ex);
            }
        }
    }
}
