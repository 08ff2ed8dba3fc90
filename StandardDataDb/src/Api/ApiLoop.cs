/*
 * Wraps a remote delivery API: it creates, cancels, reads and updates delivery orders, and lists
 * hubs, branches and drivers. Each low-level method opens its own HttpClient, adds the API key
 * header, sends JSON and reads the reply body. It deserializes that body into the nested DTO
 * classes at the bottom of the file. The Main* methods read keys and URLs from AppSetts and call
 * the matching low-level method. They save the raw JSON exchange as an OutOrders row and, when the
 * reply is not an error, pass it to DbLoop to update the receipt.
 */
using Newtonsoft.Json;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using static StandardDataDb.Entities.Receipts;

namespace StandardDataDb.Api {
	/// <summary>
	/// Static, so it holds no per-call state; the nested classes mirror the JSON request and reply
	/// shapes of the remote API.
	/// </summary>
	public static class ApiLoop {
		// Production base API url
		public static string ApiProdHttpsUrl_NewOrders => StandardDataDb.Entities.AppSetts.GetCachedStr("loop_apineworders_url"); // base address from its setting
		// Production base API url
		public const string ApiProdHttpsUrl = "https://cb-public-api-f5dovyimaq-ew.a.run.app";
		// Production base API url
		public const string ApiProdFleetHttpsUrl = "https://cb-fleet-management-api-f5dovyimaq-ew.a.run.app";
		// Production base API url
		public const string ApiProdAdminHttpsUrl = "https://cb-client-admin-api-f5dovyimaq-ew.a.run.app";

		/// <summary>
		/// Every method adds the key under this header name to its client before sending.
		/// </summary>
		private const string ApiKeyHeader = "x-api-key";

		/// <summary>
		/// True only when the feature flag is on and all five key, branch and URL settings are
		/// non-empty; it does not look at the new-orders URL setting.
		/// </summary>
		public static bool IsEnabledAndConfigured => AppSetts.Loop_Enabled && AppSetts.Loop_ApiKey.IsNotNOE() && AppSetts.Loop_BranchId.IsNotNOE() && AppSetts.Loop_ApiProdUrl.IsNotNOE() && AppSetts.Loop_ApiProdFleetUrl.IsNotNOE() && AppSetts.Loop_ApiProdAdminUrl.IsNotNOE();

		/// <summary>
		/// A null reply counts as an error, which covers a failed deserialize, a thrown exception
		/// (no tag) and a tag of another type. Otherwise a reply is an error when its status is
		/// "error" or it carries an error object. It can test replies of every order type because
		/// they all derive from ErrorRoot.
		/// </summary>
		public static bool IsResponseError(this ErrorRoot resp) => resp == null || resp.status.Is("error") || resp.error != null;

		// Creates a new order for LOOP delivery
		public static async Task<(RR tResp, OrderResponse tResp_TAG, OutOrders OutOrderDB, RR AccountDB)> MainCreateOrderAsync(DbScope dbScope, Receipts receipt) {
			try {
				// Uses the UTC clock and the configured collection and delivery offsets, so both
				// times are relative to the moment of sending.
				var tRR = await CreateOrderAsync(receipt, ClockHelper.ClockUTC, AppSetts.Loop_CollectionTimeMinutes, AppSetts.Loop_DeliveryTimeMinutes, AppSetts.Loop_BranchId, AppSetts.Loop_ApiKey);
				var tResp = tRR.GetTag() as OrderResponse;
				var tIsErr = IsResponseError(tResp);

				// The exchange is saved whether or not it failed, with the error flag and the
				// remote id (null when there was no reply). This leaves an audit row even for
				// rejected orders.
				var outOrderDB = new OutOrders(ReceiptOrginType.Loop, OutOrders.OutOrderStatus.Finished, receipt, tRR.GetJSON(), "JSON", tResp?.id, tIsErr).SetResponseName("Create", ClockHelper.ClockSqlUTC);
				outOrderDB.Save(dbScope);

				// Stays null unless the reply is a non-error order, so callers must expect a null
				// fourth item.
				RR tAccountDB = null;

				// Add LOOP account to receipt
				if (!tIsErr && tResp != null)
					tAccountDB = DbLoop.SetCreateOrder(dbScope, receipt, outOrderDB, tResp);

				// Tuple holds the raw result, the typed reply, the saved row and the DbLoop
				// result, in that order.
				return (tRR, tResp, outOrderDB, tAccountDB);
			}
			catch (Exception exc) {
				// Any exception, including one from saving or from DbLoop, is logged and returned
				// as the first item, with the other three null.
				TraceHelper.Ex(exc, typeof(ApiLoop));
				return (new RR(exc), null, null, null);
			}
		}

		// Creates a new order for LOOP delivery
		public static async Task<RR> CreateOrderAsync(Receipts receipt, DateTime clockUTC, int collectionMinutes, int deliveryMinutes, string branchId, string apiKey) {
			try {
				// Each call builds and disposes its own client and sets the key header on that
				// client only.
				using (var client = new HttpClient()) {
					client.DefaultRequestHeaders.Add(ApiKeyHeader, apiKey);

					// Builds the external reference as id;origin id;origin type name, using the
					// GUID when there is no numeric origin id. For example, id 15, origin id 7
					// gives "15;7;" followed by the enum name. If both origin values are null, the
					// middle part is empty, as in "15;;Name".
					var order_no = string.Join(";", receipt.id.ToString(), receipt.orginid?.ToString() ?? receipt.orginguid?.ToString(), receipt.orgintypeEnum.ToString());
					// Falls back to the number as typed when it cannot be converted to
					// international form.
					var recipientMobileInt = StandardUtilities.TelHelper.PhoneNumberToInternational(receipt.DeliveryMobileNo) ?? receipt.DeliveryMobileNo;

					// Location is null when either GPS value is missing, and null properties are
					// left out of the JSON. With the clock at 12:00 and offsets of 20 and 45,
					// collection is 12:20 and delivery is 12:45.
					var body = new OrderRequest() {
						branch_id = branchId,
						order = new OrderBase {
							order_no = order_no,
							alcohol = receipt.ContainsAlcoholRitems,
							assignable = true,
							customer = new Customer {
								name = receipt.DeliveryCustomerName,
								mobile_no = recipientMobileInt
							},
							address = receipt.DeliveryAddress_SingleLine,
							instructions = receipt.DeliveryInstructions_SingleLine,
							location = Location.CreateOrNull(receipt.deliverygpsx, receipt.deliverygpsy),
							collection_time = clockUTC.AddMinutes(collectionMinutes),
							delivery_time = clockUTC.AddMinutes(deliveryMinutes),
							delivery_price = 0,
							origination = AppHelper.APPNAME_SHORT + " " + VersionHelper.AppVersionStringV,
						}
					};

					// delivery_price of 0 is omitted from the JSON because of its
					// DefaultValueHandling.Ignore attribute.
					var httpContent = new StringContent(body.SerializeToJsonNone(), Encoding.UTF8, "application/json");
					// The HTTP status code is not checked; success or failure is judged later from
					// the body alone.
					var result = await client.PostAsync(ApiProdHttpsUrl_NewOrders, httpContent);

					var jsonResp = await result.Content.ReadAsStringAsync();

					// The parsed reply and the raw JSON are both kept, so the Main* wrappers can
					// store the exact text.
					return new RR(tag: jsonResp.DeserializeFromJson<OrderResponse>(), tagJson: jsonResp);
				}
			}
			catch (Exception exc) {
				TraceHelper.Ex(exc, typeof(ApiLoop));
				return new RR(exc);
			}
		}

		//Cancels orders as long as they are "CREATED" or "ASSIGNABLE"
		public static async Task<(RR tResp, OrderResponse tResp_TAG, OutOrders OutOrderDB, RR AccountDB)> MainCancelOrderAsync(Receipts receipt) {
			try {
				// Cancels by the remote order id already stored on the receipt.
				var tRR = await CancelOrderAsync(receipt.loop_orderid, AppSetts.Loop_ApiKey, AppSetts.Loop_ApiProdUrl);
				var tResp = tRR.GetTag() as OrderResponse;
				var tIsErr = IsResponseError(tResp);

				var outOrderDB = new OutOrders(ReceiptOrginType.Loop, OutOrders.OutOrderStatus.Finished, receipt, tRR.GetJSON(), "JSON", tResp?.id, tIsErr).SetResponseName("Cancel", ClockHelper.ClockSqlUTC);
				// Unlike create, it saves without a caller scope and passes a null scope to
				// DbLoop, so these writes are not tied to any outer scope.
				outOrderDB.Save();

				RR tAccountDB = null;
				// Add LOOP account to receipt
				if (!tIsErr && tResp != null)
					tAccountDB = DbLoop.SetCancelOrder(null, receipt, outOrderDB, tResp);

				return (tRR, tResp, outOrderDB, tAccountDB);
			}
			catch (Exception exc) {
				TraceHelper.Ex(exc, typeof(ApiLoop));
				return (new RR(exc), null, null, null);
			}
		}

		//Cancels orders as long as they are "CREATED" or "ASSIGNABLE"
		public static async Task<RR> CancelOrderAsync(string orderId, string apiKey, string apiProdUrl = ApiProdHttpsUrl) {
			try {
				using (var client = new HttpClient()) {
					client.DefaultRequestHeaders.Add(ApiKeyHeader, apiKey);

					// The cancel endpoint needs no body, so content is null; the order id is put
					// into the path as given.
					var result = await client.PostAsync($"{apiProdUrl}/orders/{orderId}/cancel", null);
					var jsonResp = await result.Content.ReadAsStringAsync();

					return new RR(tag: jsonResp.DeserializeFromJson<OrderResponse>(), tagJson: jsonResp);
				}
			}
			catch (Exception exc) {
				TraceHelper.Ex(exc, typeof(ApiLoop));
				return new RR(exc);
			}
		}

		//Updates the delivery address of a delivery
		public static async Task<(RR tResp, OrderResponse tResp_TAG, OutOrders OutOrderDB, RR AccountDB)> MainUpdateDeliveryAddressAsync(Receipts receipt) {
			try {
				// Sends the receipt's single-line delivery address, which is geocoded before it is
				// sent.
				var tRR = await UpdateDeliveryAddressAsync(receipt.DeliveryAddress_SingleLine, receipt.loop_orderid, AppSetts.Loop_ApiKey, AppSetts.Loop_ApiProdUrl);
				var tResp = tRR.GetTag() as OrderResponse;
				var tIsErr = IsResponseError(tResp);

				var outOrderDB = new OutOrders(ReceiptOrginType.Loop, OutOrders.OutOrderStatus.Finished, receipt, tRR.GetJSON(), "JSON", tResp?.id, tIsErr).SetResponseName("Update Delivery Address", ClockHelper.ClockSqlUTC);
				outOrderDB.Save();

				RR tAccountDB = null;
				// Add LOOP account to receipt
				if (!tIsErr && tResp != null)
					tAccountDB = DbLoop.SetDeliveryOrder(null, receipt, outOrderDB, tResp);

				return (tRR, tResp, outOrderDB, tAccountDB);
			}
			catch (Exception exc) {
				TraceHelper.Ex(exc, typeof(ApiLoop));
				return (new RR(exc), null, null, null);
			}
		}

		//Updates the delivery address of a delivery
		public static async Task<RR> UpdateDeliveryAddressAsync(string deliveryAddress, string orderId, string apiKey, string apiProdUrl = ApiProdHttpsUrl) {
			try {
				// Returns early without any HTTP call when geocoding cannot run.
				if (!ApiGoogle.IsEnabledAndConfigured) return new RR("Google APIs is disabled or not configured", true);

				// The remote side receives the geocoder's formatted address and coordinates, not
				// the raw text.
				var googleAddress = await GoogleHelper.GeocodeAsync(deliveryAddress, AppSetts.GoogleApiKey);
				// A null geocode result stops the update, with the address quoted in the message.
				if (googleAddress == null) return new RR($"Unable to get geolocation for '{deliveryAddress}'", true);

				using (var client = new HttpClient()) {
					client.DefaultRequestHeaders.Add(ApiKeyHeader, apiKey);
					// Only address and location are set; the other inherited properties stay null
					// and are left out.
					var body = new OrderAddressBase {
						address = googleAddress.FormattedAddress,
						location = new Location {
							latitude = googleAddress.Geometry.Location.Lat,
							longitude = googleAddress.Geometry.Location.Lng
						}
					};

					var httpContent = new StringContent(body.SerializeToJsonNone(), Encoding.UTF8, "application/json");
					var result = await client.PostAsync($"{apiProdUrl}/orders/{orderId}/update/address", httpContent);

					var jsonResp = await result.Content.ReadAsStringAsync();

					return new RR(tag: jsonResp.DeserializeFromJson<OrderResponse>(), tagJson: jsonResp);
				}
			}
			catch (Exception exc) {
				TraceHelper.Ex(exc, typeof(ApiLoop));
				return new RR(exc);
			}
		}

		//Updates the delivery instructions of the delivery
		public static async Task<RR> UpdateDeliveryInstructionsAsync(string deliveryInstructions, string orderId, string apiKey, string apiProdUrl = ApiProdHttpsUrl) {
			try {
				using (var client = new HttpClient()) {
					client.DefaultRequestHeaders.Add(ApiKeyHeader, apiKey);
					// Reuses the address DTO with only instructions set, so address and location
					// are omitted from the JSON.
					var body = new OrderAddressBase {
						instructions = deliveryInstructions
					};

					var httpContent = new StringContent(body.SerializeToJsonNone(), Encoding.UTF8, "application/json");
					var result = await client.PostAsync($"{apiProdUrl}/orders/{orderId}/update/instructions", httpContent);

					var jsonResp = await result.Content.ReadAsStringAsync();

					return new RR(tag: jsonResp.DeserializeFromJson<OrderResponse>(), tagJson: jsonResp);
				}
			}
			catch (Exception exc) {
				TraceHelper.Ex(exc, typeof(ApiLoop));
				return new RR(exc);
			}
		}

		//Updates the customers mobile number of the delivery
		public static async Task<RR> UpdateCustomerMobileAsync(string customerMobileNo, string orderId, string apiKey, string apiProdUrl = ApiProdHttpsUrl) {
			try {
				using (var client = new HttpClient()) {
					client.DefaultRequestHeaders.Add(ApiKeyHeader, apiKey);
					// Sends the number as given; unlike create, it does no international
					// formatting here.
					var body = new OrderUpdateCustomerMobile {
						mobile_no = customerMobileNo
					};

					var httpContent = new StringContent(body.SerializeToJsonNone(), Encoding.UTF8, "application/json");
					var result = await client.PostAsync($"{apiProdUrl}/orders/{orderId}/update/mobile", httpContent);

					var jsonResp = await result.Content.ReadAsStringAsync();

					return new RR(tag: jsonResp.DeserializeFromJson<OrderResponse>(), tagJson: jsonResp);
				}
			}
			catch (Exception exc) {
				TraceHelper.Ex(exc, typeof(ApiLoop));
				return new RR(exc);
			}
		}

		//Gets details of an existing order
		public static async Task<RR> GetOrderAsync(string orderId, string apiKey, string apiProdUrl = ApiProdHttpsUrl) {
			try {
				using (var client = new HttpClient()) {
					client.DefaultRequestHeaders.Add(ApiKeyHeader, apiKey);

					// A plain GET whose body is parsed as a single order, in the same shape as the
					// create and cancel replies.
					var result = await client.GetAsync($"{apiProdUrl}/orders/{orderId}");
					var jsonResp = await result.Content.ReadAsStringAsync();

					return new RR(tag: jsonResp.DeserializeFromJson<OrderResponse>(), tagJson: jsonResp);
				}
			}
			catch (Exception exc) {
				TraceHelper.Ex(exc, typeof(ApiLoop));
				return new RR(exc);
			}
		}

		//Gets the list of hubs
		public static async Task<RR> GetHubsAsync(string apiKey, string apiProdAdminUrl = ApiProdAdminHttpsUrl) {
			try {
				using (var client = new HttpClient()) {
					client.DefaultRequestHeaders.Add(ApiKeyHeader, apiKey);

					// The admin base returns a JSON array, so it is parsed as a list of hubs.
					var result = await client.GetAsync($"{apiProdAdminUrl}/hubs/api");
					var jsonResp = await result.Content.ReadAsStringAsync();

					return new RR(tag: jsonResp.DeserializeFromJson<List<Hub>>(), tagJson: jsonResp);
				}
			}
			catch (Exception exc) {
				TraceHelper.Ex(exc, typeof(ApiLoop));
				return new RR(exc);
			}
		}

		//Gets the list of branches
		public static async Task<RR> GetBranchesAsync(string apiKey, string apiProdAdminUrl = ApiProdAdminHttpsUrl) {
			try {
				using (var client = new HttpClient()) {
					client.DefaultRequestHeaders.Add(ApiKeyHeader, apiKey);

					// Also on the admin base; parsed as a list of branches.
					var result = await client.GetAsync($"{apiProdAdminUrl}/branches/api");
					var jsonResp = await result.Content.ReadAsStringAsync();

					return new RR(tag: jsonResp.DeserializeFromJson<List<Branch>>(), tagJson: jsonResp);
				}
			}
			catch (Exception exc) {
				TraceHelper.Ex(exc, typeof(ApiLoop));
				return new RR(exc);
			}
		}

		//Gets the list of drivers
		public static async Task<RR> GetDriversAsync(string apiKey, string apiProdFleetUrl = ApiProdFleetHttpsUrl) {
			try {
				using (var client = new HttpClient()) {
					client.DefaultRequestHeaders.Add(ApiKeyHeader, apiKey);

					// Uses the fleet base rather than the admin base; parsed as a list of drivers.
					var result = await client.GetAsync($"{apiProdFleetUrl}/drivers/api");
					var jsonResp = await result.Content.ReadAsStringAsync();

					return new RR(tag: jsonResp.DeserializeFromJson<List<Driver>>(), tagJson: jsonResp);
				}
			}
			catch (Exception exc) {
				TraceHelper.Ex(exc, typeof(ApiLoop));
				return new RR(exc);
			}
		}

		/// <summary>
		/// Base of all order DTOs, so one deserialize into OrderResponse fills both the order
		/// fields and the error fields that IsResponseError reads.
		/// </summary>
		public class ErrorRoot {
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string status { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public ErrorMsg error { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string message { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string stack { get; set; }
		}

		/// <summary>
		/// Detail of a failed call. The comment below lists the type values, and statusCode is left
		/// out of the JSON when it is 0.
		/// </summary>
		public class ErrorMsg {
			// - REQUEST-VALIDATION-FAILED
			// - DATABASE-ERROR
			// - UNAUTHORIZED-CLIENT
			// - UNIQUE-KEY-CONSTRAINT-VIOLATION
			// - UNKNOWN-ERROR
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string type { get; set; }
			/// <summary>
			/// Names the request fields involved in the error.
			/// </summary>
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public List<string> path { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public List<Branch> branch { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string prettyMsg { get; set; }
			/// <summary>
			/// Extra identifiers attached to the error.
			/// </summary>
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public ErrorMetaMsg meta { get; set; }
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)] public int statusCode { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string status { get; set; }
		}

		public class ErrorMetaMsg {
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string identifier { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string client { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string data { get; set; }
		}

		/// <summary>
		/// Order fields shared by create requests and order replies; it inherits the address,
		/// instructions and location fields.
		/// </summary>
		public class OrderBase : OrderAddressBase {
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string order_no { get; set; }//external order ref
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string client_order_identifier { get; set; }
			public bool alcohol { get; set; }
			public bool assignable { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public Customer customer { get; set; }
			/// <summary>
			/// Both times are written with this pattern ending in Z, and CreateOrderAsync fills
			/// them from a UTC clock.
			/// </summary>
			[JsonConverter(typeof(JsonV1Helper.DateTimeFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")] public DateTime collection_time { get; set; }
			[JsonConverter(typeof(JsonV1Helper.DateTimeFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")] public DateTime delivery_time { get; set; }
			/// <summary>
			/// Always 0 when sent by CreateOrderAsync, so it is never written to the request JSON.
			/// </summary>
			[JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)] public int delivery_price { get; set; }//0..inf..incl VAT
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string payment_type { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string origination { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public List<Parcel> parcels { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public DeliveryFlow delivery_flow { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public AbandonFlow abandon_flow { get; set; }
		}

		/// <summary>
		/// Fields sent on their own by the address and instructions updates; it inherits the error
		/// fields so it can also be read from a reply.
		/// </summary>
		public class OrderAddressBase : ErrorRoot {
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string address { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string instructions { get; set; }
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public Location location { get; set; }
		}

		/// <summary>
		/// Separate body for the mobile update, so only mobile_no is sent.
		/// </summary>
		public class OrderUpdateCustomerMobile {
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string mobile_no { get; set; }
		}

		/// <summary>
		/// Reply for every order call; id is what gets saved on the OutOrders row.
		/// </summary>
		public class OrderResponse : OrderBase {
			public string id { get; set; }
			public string client_id { get; set; }
			public Branch branch { get; set; }
			public string type { get; set; }
			public string service_type { get; set; }
			public string task_type { get; set; }
			/// <summary>
			/// Status changes of the order, each with its own timestamp.
			/// </summary>
			public List<History> history { get; set; }
			public bool reset { get; set; }
			public string trip_id { get; set; }
			public bool clustered { get; set; }
			[JsonConverter(typeof(JsonV1Helper.DateTimeFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")] public DateTime created_at { get; set; }
			public bool recreated { get; set; }
		}

		public class AbandonFlow {
			/// <summary>
			/// Allowed values are listed in the trailing comment.
			/// </summary>
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string type { get; set; } //'RETURN', 'CUSTOM', 'DISPOSE', 'NONE'
		}

		public class Customer {
			public string name { get; set; }
			public string mobile_no { get; set; }//internationally formatted
		}

		public class DeliveryFlow {
			public string type { get; set; } //'LEAVE_AT_DOOR', 'LEAVE_IN_SAFE_PLACE', 'LEAVE_WITH_SECURITY', 'PLACED_IN_RECIEVERS_HANDS'
			public string code { get; set; }
		}

		public class Parcel {
			public string qr_code { get; set; }//parcel reference
			public string size { get; set; }//'SMALL', 'LARGE', 'EXTRA_LARGE'
		}

		public class History {
			public string status { get; set; }
			[JsonConverter(typeof(JsonV1Helper.DateTimeFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")] public DateTime timestamp { get; set; }
		}

		public class Location {
			public double latitude { get; set; }
			public double longitude { get; set; }

			/// <summary>
			/// Maps gpsX to latitude and gpsY to longitude. It returns null unless both are
			/// present, so a half-set position is dropped rather than sent as 0.
			/// </summary>
			public static Location CreateOrNull(decimal? gpsX, decimal? gpsY) {
				if (!gpsX.HasValue || !gpsY.HasValue) return null;
				return new Location() {
					latitude = decimal.ToDouble(gpsX.Value),
					longitude = decimal.ToDouble(gpsY.Value)
				};
			}
		}

		/// <summary>
		/// Item of the driver list; it has the same fields as Branch.
		/// </summary>
		public class Driver {
			public string id { get; set; }
			public string hub_id { get; set; }
			public string name { get; set; }
			public string contact { get; set; }
			public string address { get; set; }
			public Location location { get; set; }
			public string store_code { get; set; }
			public string dashboard_url { get; set; }
		}

		public class Branch {
			public string id { get; set; }
			public string hub_id { get; set; }
			public string name { get; set; }
			public string contact { get; set; }
			public string address { get; set; }
			public Location location { get; set; }
			public string store_code { get; set; }
			public string dashboard_url { get; set; }
		}

		/// <summary>
		/// Hub with its nested branches, as returned by the hub list.
		/// </summary>
		public class Hub {
			public string id { get; set; }
			public string name { get; set; }
			public List<Branch> branches { get; set; }
		}

		/// <summary>
		/// Top-level create body, which pairs the configured branch id with the order.
		/// </summary>
		public class OrderRequest {
			public string branch_id { get; set; }
			public OrderBase order { get; set; }
		}
	}
}
