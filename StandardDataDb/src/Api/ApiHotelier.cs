/*
 * Talks to a hotel system over raw TCP: it fetches the list of in-house guests and posts a
 * receipt's charges to a guest's reservation. Each call opens a new connection, writes one ASCII
 * JSON request and reads until the reply forms a complete JSON value. The reply is then
 * deserialized and returned in an RR together with the raw text. The Global methods take host,
 * port and site from AppSetts and return null when the integration is off. Exceptions in the
 * network calls go to Ex and become a null result, so callers must treat null as failure and check
 * IsError on the response.
 */
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using static StandardDataDb.Api.ApiHotelier;

namespace StandardDataDb.Api
{
    public static class ApiHotelier
    {
        /// <summary>
        /// Port and site id are not checked here; only the enabled flag and a host for which
        /// IsNotNOE holds.
        /// </summary>
        public static bool IsEnabledAndConfigured => AppSetts.HotelierEnabled && AppSetts.HotelierHost.IsNotNOE();

        public class BaseResponse
        {
            public string result { get; set; }
            public string error { get; set; }

            /// <summary>
            /// A reply fails when result equals "error" in any casing, or when IsNotNOE holds for
            /// error; a reply with result "ok" and no error passes.
            /// </summary>
            public virtual bool IsBaseError() => result?.ToLowerInvariant() == "error" || error.IsNotNOE();
        }

        public class InhouseRequest
        {
            /// <summary>
            /// With siteid null the attribute keeps it out of the JSON, leaving only the request
            /// field; with 3 the request carries "siteid":3.
            /// </summary>
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int? siteid { get; set; }

            public string request { get; set; } = "inhouse";
        }

        public class InhouseResponse : BaseResponse
        {
            public List<InhouseLine> Inhouse { get; set; }

            /// <summary>
            /// A reply without an Inhouse list counts as an error even if result and error look
            /// fine; an empty list does not.
            /// </summary>
            public override bool IsBaseError() => base.IsBaseError() || Inhouse == null;
        }

        public class InhouseLine
        {
            public string room { get; set; }
            public string surname { get; set; }
            public int resno { get; set; }
            public string split { get; set; }
        }

        /// <summary>
        /// A null response, such as when nothing could be deserialized into one, also counts as an
        /// error.
        /// </summary>
        public static bool IsError(this InhouseResponse apiResp)
        {
            return apiResp == null || apiResp.IsBaseError();
        }

        #region Global
        /// <summary>
        /// Returns null both when the integration is off and when anything throws, so null does not
        /// tell these apart.
        /// </summary>
        public static async Task<RR> GlobalInhouseAsync()
        {
            try
            {
                if (!ApiHotelier.IsEnabledAndConfigured)
                {
                    return null;
                }

                return await InhouseAsync(AppSetts.HotelierHost, AppSetts.HotelierPort, AppSetts.HotelierSiteId);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiHotelier), false, false);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Sends one JSON request over a fresh TCP connection and reads the reply until a complete
        /// JSON value has arrived or the connection closes.
        /// </summary>
        public static async Task<RR> InhouseAsync(string apiHost, int apiPort, int? siteId)
        {
            try
            {
                using (TcpClient tcp = new TcpClient())
                {
                    await tcp.ConnectAsync(apiHost, apiPort);
                    NetworkStream tcpStream = tcp.GetStream();

                    InhouseRequest apiReq = new InhouseRequest() { siteid = siteId, request = "inhouse" };
                    string qs = apiReq.SerializeToJsonNone(Newtonsoft.Json.NullValueHandling.Ignore, false);
                    TraceHelper.Info($"Hotelier: Inhouse Request {apiHost}:{apiPort}: {qs}", typeof(ApiHotelier));

                    // Encoding.ASCII turns any non-ASCII character into '?', so the other side
                    // only ever receives ASCII bytes.
                    byte[] bs = System.Text.Encoding.ASCII.GetBytes(qs); // send
                    await tcpStream.WriteAsync(bs, 0, bs.Length);

                    byte[] readBuffer = new byte[1024 * 512]; // read
                    // Reads until a complete JSON value has arrived or the connection closes, at
                    // most 512 KiB.
                    int readCount = await ReadReplyAsync(tcpStream, readBuffer);
                    // Only the readCount bytes actually received are decoded; the rest of the
                    // buffer is ignored.
                    string result = Encoding.ASCII.GetString(readBuffer, 0, readCount);
                    TraceHelper.Info($"Hotelier: Inhouse Response {apiHost}:{apiPort}: {result}", typeof(ApiHotelier));

                    InhouseResponse apiResp = result.DeserializeFromJson<InhouseResponse>(false);
                    // The using block still disposes the client if any earlier step throws.
                    tcp.Close();
                    return new RR(null, false, apiResp, result, null);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiHotelier), false, false);
                return null;
            }
        }

        /// <summary>
        /// Appends reads into the buffer from offset 0 and returns the total byte count. It stops
        /// when ReadAsync returns 0, when the buffer is full, or as soon as the bytes so far form a
        /// complete JSON value. The whole prefix is decoded and scanned again after each read, so a
        /// reply arriving in three chunks is scanned three times.
        /// </summary>
        private static async Task<int> ReadReplyAsync(NetworkStream stream, byte[] buffer)
        {
            int total = 0;
            while (total < buffer.Length)
            {
                int n = await stream.ReadAsync(buffer, total, buffer.Length - total);
                // Zero bytes means the peer closed the stream; whatever has arrived is returned,
                // even if it is not yet complete JSON.
                if (n == 0) break;
                total += n;
                if (IsCompleteJson(Encoding.ASCII.GetString(buffer, 0, total))) break;
            }
            return total;
        }

        /// <summary>
        /// Counts brace and bracket depth outside string literals, skipping a character escaped by
        /// backslash inside a string. It is true once depth is back to 0 after the first opener.
        /// Example: for {"a":"}"} the quoted } is ignored and depth goes 1 to 0 at the last },
        /// giving true. For {"a":1 depth stays 1, giving false. A bare scalar such as 42 never
        /// counts as complete.
        /// </summary>
        private static bool IsCompleteJson(string text)
        {
            int depth = 0;
            bool inString = false, escaped = false, started = false;
            foreach (char c in text)
            {
                if (inString)
                {
                    if (escaped) escaped = false;
                    else if (c == '\\') escaped = true;
                    else if (c == '"') inString = false;
                }
                else if (c == '"') inString = true;
                else if (c == '{' || c == '[') { depth++; started = true; }
                else if (c == '}' || c == ']') depth--;

                // Tested after every character, so the scan ends on the closing character of the
                // first value and bytes after it are not examined.
                if (started && depth == 0) return true;
            }
            return false;
        }

        public class TransactionRequest
        {
            /// <summary>
            /// Sent as text: the int resno of the in-house line converted with ToString.
            /// </summary>
            public string resno { get; set; }
            public string split { get; set; }
            public string docket { get; set; } // Receipts.Number
            public string terminal { get; set; } // CRNR
            public string waiter { get; set; } // UserName
            public string date { get; set; }
            public string time { get; set; }
            /// <summary>
            /// Filled from the receipt's ManualGratuityPaidBrutto.
            /// </summary>
            public decimal tip { get; set; }
            public List<TransactionLine> lineitems { get; set; }

            public string request { get; set; } = "accountpost";
        }

        public class TransactionLine
        {
            public string item { get; set; }
            public string category { get; set; } 
            /// <summary>
            /// Formatted with at most three decimals in invariant culture, for example 2 becomes
            /// "2", 1.5 stays "1.5" and 0.3333 becomes "0.333".
            /// </summary>
            public string qty { get; set; }
            public decimal unitcost { get; set; } // Brutto per qty unit
            /// <summary>
            /// No line built in this class sets type, so discount, service charge and rounding
            /// lines are also sent as "Charge".
            /// </summary>
            public string type { get; set; } = "Charge";
        }

        /// <summary>
        /// Adds no fields, so only the BaseResponse rules decide an error.
        /// </summary>
        public class TransactionResponse : BaseResponse { }

        public static bool IsError(this TransactionResponse apiResp)
        {
            return apiResp == null || apiResp.IsBaseError();
        }

        #region Global
        /// <summary>
        /// Uses ClockHelper.Clock as the posting date and time.
        /// </summary>
        public static async Task<RR> GlobalAddLinesAsync(InhouseLine inhouseLine, Receipts receipt, Sessions session)
        {
            try
            {
                if (!ApiHotelier.IsEnabledAndConfigured)
                {
                    return null;
                }

                return await PostTransactionAsync(AppSetts.HotelierHost, AppSetts.HotelierPort, 
                    inhouseLine, receipt, session, ClockHelper.Clock);
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiHotelier), false, false);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Returns null without connecting when the receipt is null or ContainsActiveRItems is
        /// false. The receipt's discount, service charge and rounding each become a single-unit
        /// line with a bracketed category, only when non-zero. One line per RItem passing
        /// IsActiveStatusItemTypeHasArticle follows. inhouseLine and session are used unchecked, so
        /// a null for either ends in the catch and a null result.
        /// </summary>
        public static async Task<RR> PostTransactionAsync(string apiHost, int apiPort,
            InhouseLine inhouseLine, Receipts receipt, Sessions session, DateTime clock)
        {
            try
            {
                if (receipt == null || !receipt.ContainsActiveRItems) return null;

                TransactionRequest apiReq = new TransactionRequest()
                {
                    resno = inhouseLine.resno.ToString(),
                    split = inhouseLine.split,
                    docket = receipt.Number,
                    terminal = session.CRNR?.ToString(),
                    waiter = session.UserName,
                    date = clock.ToString("dd/MM/yy", System.Globalization.CultureInfo.InvariantCulture),
                    time = clock.ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture),
                    tip = receipt.ManualGratuityPaidBrutto,
                    lineitems = new List<TransactionLine>()
                };

                // Amounts are sent exactly as stored on the receipt, sign included.
                if (receipt.discount_brutto != 0)
                {
                    apiReq.lineitems.Add(new TransactionLine()
                    {
                        item = $"DISCOUNT {receipt.DiscountRateBruttoDisplay}",
                        qty = "1",
                        unitcost = receipt.discount_brutto,
                        category = "<DISCOUNT>"
                    });
                }

                if (receipt.charge_brutto != 0)
                {
                    apiReq.lineitems.Add(new TransactionLine()
                    {
                        item = receipt.PriceLevelChargeText,
                        qty = "1",
                        unitcost = receipt.charge_brutto,
                        category = "<SERVICECHARGE>"
                    });
                }

                if (receipt.total_round_brutto != 0)
                {
                    apiReq.lineitems.Add(new TransactionLine()
                    {
                        item = "ROUNDING",
                        qty = "1",
                        unitcost = receipt.total_round_brutto,
                        category = "<ROUNDING>"
                    });
                }

                // unitcost is the per-unit brutto and qty the total measure, so the line is worth
                // qty times unitcost, for example 2.5 at 4.00 making 10.00.
                foreach (RItems ri in receipt.ritems.Where(i => i.IsActiveStatusItemTypeHasArticle))
                {
                    apiReq.lineitems.Add(new TransactionLine()
                    {
                        item = ri.articlename,
                        qty = ri.total_measure.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture),
                        unitcost = ri.one_brutto,
                        category = ri.ArticleGroupName
                    });
                }

                // Same send and read sequence as InhouseAsync, with the same 512 KiB limit on the
                // reply.
                using (TcpClient tcp = new TcpClient())
                {
                    await tcp.ConnectAsync(apiHost, apiPort);
                    NetworkStream tcpStream = tcp.GetStream();

                    string qs = apiReq.SerializeToJsonNone(Newtonsoft.Json.NullValueHandling.Ignore, false);
                    TraceHelper.Info($"Hotelier: PostTransaction Request {apiHost}:{apiPort}: {qs}", typeof(ApiHotelier));

                    byte[] bs = System.Text.Encoding.ASCII.GetBytes(qs); // send
                    await tcpStream.WriteAsync(bs, 0, bs.Length);

                    byte[] readBuffer = new byte[1024 * 512]; // read
                    int readCount = await ReadReplyAsync(tcpStream, readBuffer);
                    string result = Encoding.ASCII.GetString(readBuffer, 0, readCount);
                    TraceHelper.Info($"Hotelier: PostTransaction Response {apiHost}:{apiPort}: {result}", typeof(ApiHotelier));

                    TransactionResponse apiResp = result.DeserializeFromJson<TransactionResponse>(false);
                    tcp.Close();
                    return new RR(null, false, apiResp, result, null);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiHotelier), false, false);
                return null;
            }
        }
    }
}
