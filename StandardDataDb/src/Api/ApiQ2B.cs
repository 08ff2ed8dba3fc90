/*
 * Connects the point of sale to a remote API that issues a bearer token, lists active quotelines
 * for a venue, and accepts receipt lines posted against a folio. A token from the /Token password
 * grant is cached in static fields together with the credentials it was issued for. The cached
 * token is reused until it is within one day of its expiry. The Global* methods refresh that cache
 * first and then call the matching method that takes an explicit token. Requests and responses are
 * traced, and quoteline and add-lines exchanges are stored as OutPayments records. Exceptions are
 * logged and turned into a null result, or into a tuple with nulls in GetTokenAsync.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace StandardDataDb.Api;
public static class ApiQ2B
{
	/// <summary>
	/// Shared error fields of API responses; for AddLines a non-empty value in either field counts
	/// as an error.
	/// </summary>
	public class BaseResponse
	{
		public string message { get; set; }
		public string messageDetail { get; set; }
	}

	public class TokenProperties
	{
		/// <summary>
		/// JSON keys read from the token response body; the expiry key starts with a dot.
		/// </summary>
		public const string access_token = "access_token";
		public const string expires = ".expires";
	}

	public class Quoteline
	{
		public int folioNo { get; set; }
		public string firstname { get; set; }
		public string lastname { get; set; }
		public string room { get; set; }
		public decimal? maximum { get; set; }
		public string color { get; set; }

		/// <summary>
		/// Ignored by both Newtonsoft and System.Text.Json, so the display name is never serialized
		/// or read from the API.
		/// </summary>
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public string FullName => StrHelper.JoinNotNOE(" ", firstname, lastname);
	}

	public class QuotelinesResponse : BaseResponse
	{
		public int? messageNr { get; set; }
		public IList<Quoteline> quotelines { get; set; }

		/// <summary>
		/// Casts the raw number without checking it, so an unknown code becomes an undeclared enum
		/// value rather than failing.
		/// </summary>
		[JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
		public MessageNrCode? messageNrEnum => messageNr == null ? null : (MessageNrCode)messageNr;
	}

	public class AddLinesResponse : BaseResponse
	{
	}

	public class AddLine
	{
		public int FolioNo { get; set; }
		public string POSDescription { get; set; }
		public string ItemDescription { get; set; }
		public int TransactionID { get; set; }
		public decimal Quantity { get; set; }
		public decimal UnitPrice { get; set; }
		public decimal LineTotal { get; set; }
		public decimal VAT { get; set; }
		public DateTime Date { get; set; }
		public bool FOC { get; set; }
		public string Group { get; set; }
		public string Sitting { get; set; }
	}

	public enum MessageNrCode
	{
		success = 0,
		invalid_venue_id = 1,
		no_active_lines_found = 2
	}

	/// <summary>
	/// Requires the feature flag, a non-empty username and password, and a venue id.
	/// </summary>
	public static bool IsEnabledAndConfigured => AppSetts.Q2bEnabled && AppSetts.Q2bApiUsername.IsNotNOE() && AppSetts.Q2bApiPassword.IsNotNOE() && AppSetts.Q2bApiVenueId.HasValue;

	/// <summary>
	/// Token cache shared by every caller in the process; it is written only by
	/// GlobalRefreshTokenAsync.
	/// </summary>
	private static string RecvToken;
	private static DateTime? RecvTokenExpires;
	/// <summary>
	/// Credentials the cached token was obtained with, compared against the current settings to
	/// detect a change.
	/// </summary>
	private static string RecvTokenApiUsername, RecvTokenApiPassword;

	private static string ApiUrl => StandardDataDb.Entities.AppSetts.GetCachedStr("q2b_apiurl"); // base address from its setting
	private const string Endpoint_Token = "/Token";
	private const string Endpoint_GetActiveQuotelines= "/api/pos/GetActiveQuotelines";
	private const string Endpoint_AddLines = "/api/pos/AddLinesV2";
	

	public static async Task<string> GlobalRefreshTokenAsync(bool forceReload = false)
	{
		try
		{
			//Credentials changed: drop the cached token
			if (AppSetts.Q2bApiUsername != RecvTokenApiUsername || AppSetts.Q2bApiPassword != RecvTokenApiPassword)
			{
				RecvToken = null;
				RecvTokenExpires = null;
			}
			// Stored even when empty, so a later switch to real credentials is still seen as a
			// change.
			RecvTokenApiUsername = AppSetts.Q2bApiUsername;
			RecvTokenApiPassword = AppSetts.Q2bApiPassword;

			if (RecvTokenApiUsername.IsNOE() || RecvTokenApiPassword.IsNOE())
				return null;

			//Reuse non expired `token`
			if (!forceReload)
				if (RecvToken.IsNotNOE() && RecvTokenExpires != null)
					if (RecvTokenExpires.Value.AddDays(-1) >= ClockHelper.Clock)
						return RecvToken;

			// Cleared before re-authenticating so that a failed request leaves no token rather
			// than the stale one. For example, a token that expires in 30 hours is reused, but one
			// that expires in 20 hours is replaced here.
			RecvToken = null;
			RecvTokenExpires = null;
			//Re-authenticate
			var res = await GetTokenAsync(RecvTokenApiUsername, RecvTokenApiPassword);
			RecvToken = res?.Item1;
			RecvTokenExpires = res?.Item2;
			return RecvToken;
		}
		catch (Exception ex)
		{
			TraceHelper.Ex(ex);
			return null;
		}
	}

	public static async Task<(string token, DateTime? expires, string clientResponse)?> GetTokenAsync(string apiUsername, string apiPassword)
	{
		// Declared outside the try so the failure tuple still carries whatever body was read.
		var responseJson = "";
		try
		{
			// A new handler and client are created per call and disposed when the method ends.
			using var handler = new HttpClientHandler
			{
				ClientCertificateOptions = ClientCertificateOption.Manual
			};

			using var client = new HttpClient(handler);
			// Sent as form-urlencoded fields, the shape of an OAuth password grant.
			var requestData = new Dictionary<string, string>
			{
				{ "grant_type", "password" },
				{ "username", apiUsername },
				{ "password", apiPassword }
			};

			// ApiUrl must be an absolute URI. Because every endpoint path starts with '/', it
			// resolves from the host root and replaces any path in the base address.
			client.BaseAddress = new Uri(ApiUrl);
			client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

			var endpointPath = Endpoint_Token;
			var httpResponse = await client.PostAsync(endpointPath, new FormUrlEncodedContent(requestData));
			responseJson = await httpResponse.Content.ReadAsStringAsync();
			TraceHelper.Info($"Q2B: GetTokenAsync POST Response {endpointPath}: {httpResponse.StatusCode}");
			// A non-success status throws; the catch below logs it and returns null token and
			// expiry along with the body.
			if (!httpResponse.IsSuccessStatusCode)
				throw new Exception($"Auth failed: {httpResponse.StatusCode} - {responseJson}");

			var data = JObject.Parse(responseJson);
			var token = data[TokenProperties.access_token]?.ToString();
			// An expiry that is missing or fails DateTime.TryParse gives null.
			// GlobalRefreshTokenAsync then never reuses the token and authenticates on every call.
			var expires = data[TokenProperties.expires]?.ToString().TryParseNullAs<DateTime>(DateTime.TryParse);

			return new(token, expires, responseJson);
		}
		catch (Exception ex)
		{
			TraceHelper.Ex(ex);
			return new(null, null, responseJson);
		}
	}

	/// <summary>
	/// Treats the response as an error when it is null, has no quotelines, or carries code 1 or 2.
	/// Only code 0 or no code with at least one line counts as success.
	/// </summary>
	public static bool IsError(this QuotelinesResponse apiResp)
	{
		if (apiResp == null || apiResp.quotelines.IsNOE()) return true;
		if (apiResp.messageNrEnum == MessageNrCode.invalid_venue_id || apiResp.messageNrEnum == MessageNrCode.no_active_lines_found) return true;
		return false;
	}

	/// <summary>
	/// Reads the static RecvToken after refreshing. A missing token or venue id yields null without
	/// any HTTP call.
	/// </summary>
	public static async Task<RR> GlobalGetActiveQuotelinesAsync(Receipts receipt, RPayments rp)
	{
		try
		{
			await GlobalRefreshTokenAsync();
			if (RecvToken.IsNOE() || AppSetts.Q2bApiVenueId == null) return null;
			return await GetActiveQuotelinesAsync(RecvToken, AppSetts.Q2bApiVenueId.Value, receipt, rp);
		}
		catch (Exception ex)
		{
			TraceHelper.Ex(ex);
			return null;
		}
	}

	/// <summary>
	/// Sends a GET with the bearer token and deserializes the body. It stores the body as a
	/// Finished OutPayments record with isExStatusError false whatever the HTTP status.
	/// </summary>
	public static async Task<RR> GetActiveQuotelinesAsync(string token, int venueId, Receipts receipt, RPayments rp)
	{
		try
		{
			using var handler = new HttpClientHandler
			{
				ClientCertificateOptions = ClientCertificateOption.Manual
			};

			using var client = new HttpClient(handler);
			client.BaseAddress = new Uri(ApiUrl);
			client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);

			// For example, venue 12 gives "/api/pos/GetActiveQuotelines/12".
			var endpointPath = $"{Endpoint_GetActiveQuotelines}/{venueId}";

			var httpResponse = await client.GetAsync(endpointPath);
			var responseJson = await httpResponse.Content.ReadAsStringAsync();
			TraceHelper.Info($"Q2B: GetActiveQuotelines GET Response {endpointPath}: {responseJson}");
			var response = JsonV1Helper.DeserializeFromJson<QuotelinesResponse>(responseJson);

			await new OutPayments(OutPayments.OutPaymentType.HMS_Q2B, OutPayments.OutPaymentStatus.Finished, receipt, rp, responseJson, isExStatusError: false).SetHttp(httpResponse).SetResponseName("Active Quoteline", ClockHelper.ClockSqlUTC).SaveAsync();

			return new RR(null, false, response, responseJson, httpResponse);
		}
		catch (Exception ex)
		{
			TraceHelper.Ex(ex);
			return null;
		}
	}

	/// <summary>
	/// A null parse of a non-empty body counts as an error, while a null parse of an empty body
	/// does not. Otherwise a non-empty message or messageDetail marks an error.
	/// </summary>
	public static bool IsError(this AddLinesResponse apiResp, string responseJson)
	{
		if (apiResp == null && responseJson.IsNotNOE()) return true;
		if (apiResp == null) return false;
		if (apiResp.message.IsNotNOE() || apiResp.messageDetail.IsNotNOE()) return true;
		return false;
	}

	public static async Task<RR> GlobalAddLinesAsync(Receipts receipt, RPayments rp, int folioNo, Users user)
	{
		try
		{
			// Receipts without active items send nothing and return null before any token work.
			if (receipt == null || !receipt.ContainsActiveRItems) return null;
			await GlobalRefreshTokenAsync();
			if (RecvToken.IsNOE() || AppSetts.Q2bApiVenueId == null) return null;
			// A zero idx is loaded from storage by id; it becomes the TransactionID of every line.
			if (receipt.idx == 0) receipt.idx = await Receipts.GetOnePropertyAsync<int>(null, receipt.id, r => r.idx);

			// Captured once so every line in the batch carries the same Date.
			var clock = ClockHelper.Clock;
			var addLines = new List<AddLine>();
			//discount
			if (receipt.discount_brutto != 0)
			{
				// Each receipt-level amount is sent only when non-zero, as quantity 1 with unit
				// price and line total both equal to the amount and VAT 0. For example, a 5.00
				// discount becomes 1 × 5.00 = 5.00.
				addLines.Add(PrepareAddLine(receipt, folioNo, user, clock, "DISCOUNT " + receipt.DiscountRateBruttoDisplay, 1, receipt.discount_brutto, 0, receipt.discount_brutto, receipt.isfoc, "<DISCOUNT>", receipt.PriceLevelName, false));
			}

			//total manual tip paid
			if (receipt.ManualGratuityPaidBrutto != 0)
			{
				addLines.Add(PrepareAddLine(receipt, folioNo, user, clock, "TIP", 1, receipt.ManualGratuityPaidBrutto, 0, receipt.ManualGratuityPaidBrutto, receipt.isfoc, "<TIP>", receipt.PriceLevelName, false));
			}
			//level charge
			if (receipt.charge_brutto != 0)
			{
				addLines.Add(PrepareAddLine(receipt, folioNo, user, clock, receipt.PriceLevelChargeText, 1, receipt.charge_brutto, 0, receipt.charge_brutto, receipt.isfoc, receipt.PriceLevelChargeText, receipt.PriceLevelName, false));
			}
			//rounding
			if (receipt.total_round_brutto != 0)
			{
				addLines.Add(PrepareAddLine(receipt, folioNo, user, clock, "ROUNDING", 1, receipt.total_round_brutto, 0, receipt.total_round_brutto, receipt.isfoc, "<ROUNDING>", receipt.PriceLevelName, false));
			}
			//all articles
			var activeItemsHasArticle = receipt.ritems.Where(i => i.IsActiveStatusItemTypeHasArticle);
			// Article lines pass the item's measure, gross unit price, tax amount and gross total,
			// grouped by article group and sitting by price level.
			foreach (var item in activeItemsHasArticle)
			{
				addLines.Add(PrepareAddLine(receipt, folioNo, user, clock, item.articlename, item.total_measure, item.one_brutto, item.total_taxamount, item.total_brutto, item.IsFoc, item.ArticleGroupName, item.PriceLevelExeName, false));
			}
			//add line..
			return await AddLinesAsync(RecvToken, AppSetts.Q2bApiVenueId.Value, addLines, receipt, rp);
		}
		catch (Exception ex)
		{
			TraceHelper.Ex(ex);
			return null;
		}
	}

	/// <summary>
	/// Builds one line. POSDescription is joined with "; " from "#" plus the receipt number,
	/// "[VOIDED]" when isVoid is set, and "[PAYMENT CHANGED]" when rp_changed is not null.
	/// </summary>
	private static AddLine PrepareAddLine(Receipts receipt, int folioNo, Users user, DateTime clock, string itemDescription, decimal quantity, decimal unitPrice, decimal vat, decimal lineTotal, bool foc, string group = null, string sitting = null, bool isVoid = false)
	{
		var l = new AddLine
		{
			POSDescription = StrHelper.JoinNotNOE("; ", "#" + receipt.Number, isVoid ? "[VOIDED]" : null, receipt.rp_changed != null ? "[PAYMENT CHANGED]" : null),
			FolioNo = folioNo,
			TransactionID = receipt.idx,
			Date = clock,
			ItemDescription = itemDescription,
			Quantity = quantity,
			UnitPrice = unitPrice,
			VAT = vat,
			LineTotal = lineTotal,
			FOC = foc,
			Group = group,
			Sitting = sitting
		};

		return l;
	}

	/// <summary>
	/// Sends a single zero-valued "VOID" line marked as voided in place of the receipt's lines,
	/// with the same preconditions and token handling as GlobalAddLinesAsync.
	/// </summary>
	public static async Task<RR> GlobalAddLinesVoidAsync(Receipts receipt, RPayments rp, int folioNo, Users user)
	{
		try
		{
			if (receipt == null || !receipt.ContainsActiveRItems) return null;
			await GlobalRefreshTokenAsync();
			if (RecvToken.IsNOE() || AppSetts.Q2bApiVenueId == null) return null;
			if (receipt.idx == 0) receipt.idx = await Receipts.GetOnePropertyAsync<int>(null, receipt.id, r => r.idx);

			var clock = ClockHelper.Clock;
			var addLines = new List<AddLine>()
			{
				PrepareAddLine(receipt, folioNo, user, clock, "VOID", 0, 0, 0, 0, receipt.isfoc, "<VOID>", receipt.PriceLevelName, true)
			};
			//add line..
			return await AddLinesAsync(RecvToken, AppSetts.Q2bApiVenueId.Value, addLines, receipt, rp);
		}
		catch (Exception ex)
		{
			TraceHelper.Ex(ex);
			return null;
		}
	}

	public static async Task<RR> AddLinesAsync(string token, int venueId, IList<AddLine> addLines, Receipts receipt, RPayments rp)
	{
		try
		{
			// A null or empty batch returns null without any request or record.
			if (addLines.IsNOE()) return null;

			using var handler = new HttpClientHandler
			{
				ClientCertificateOptions = ClientCertificateOption.Manual
			};

			using var client = new HttpClient(handler);
			client.BaseAddress = new Uri(ApiUrl);
			client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);

			// Null properties are left out of the JSON body.
			var linesJson = addLines.SerializeToJsonNone(NullValueHandling.Ignore);
			var content = new StringContent(linesJson, Encoding.UTF8, "application/json");

			var endpointPath = $"{Endpoint_AddLines}/{venueId}";
			TraceHelper.Info($"Q2B: Add Lines POST Request {endpointPath}: {linesJson}");

			// The request is stored before it is sent, so a record exists even when the POST
			// throws.
			await new OutPayments(OutPayments.OutPaymentType.HMS_Q2B, OutPayments.OutPaymentStatus.Finished, receipt, rp, linesJson).SetHttp(null, endpointPath, "POST").SetRequestName("Add Lines", ClockHelper.ClockSqlUTC).SaveAsync();

			var httpResponse = await client.PostAsync(endpointPath, content);
			var responseJson = await httpResponse.Content.ReadAsStringAsync();
			TraceHelper.Info($"Q2B: Add Lines POST Response {endpointPath}: {responseJson}");

			var response = JsonV1Helper.DeserializeFromJson<AddLinesResponse>(responseJson);

			// The response is stored with its error flag taken from IsError on the parsed response
			// and raw body.
			await new OutPayments(OutPayments.OutPaymentType.HMS_Q2B, OutPayments.OutPaymentStatus.Finished, receipt, rp, responseJson, isExStatusError: IsError(response, responseJson)).SetHttp(httpResponse).SetResponseName("Add Lines", ClockHelper.ClockSqlUTC).SaveAsync();

			return new RR(null, false, response, responseJson, httpResponse);
		}
		catch (Exception ex)
		{
			TraceHelper.Ex(ex);
			return null;
		}
	}
}
