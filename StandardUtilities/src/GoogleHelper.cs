/*
 * Turns a free-text address into coordinates by calling the Google Geocoding web service.
 * GeocodeAsync builds the request URL and reads the JSON reply into the nested GeocodeResponse,
 * GeocodeResult, Geometry and Location classes, whose JsonProperty names match the service's field
 * names. It then returns the first result.
 */
using Newtonsoft.Json;
using StandardPure;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace StandardUtilities {
	public class GoogleHelper {
		/// <summary>
		/// Geocode the given address asynch. API Key required.
		/// </summary>
		/// <param name="address">The address to geocode e.g. Z XY Rd, UK, 1234</param>
		/// <param name="apiKey">Google API Key</param>
		public static async Task<GeocodeResult> GeocodeAsync(string address, string apiKey) {
			// Only the address is escaped for the query string. apiKey is appended exactly as
			// given.
			var url = "https://maps.googleapis.com/maps/api/geocode/json?address=" + Uri.EscapeDataString(address) + "&key=" + apiKey;

			using (var client = new HttpClient()) {
				var response = await client.GetAsync(url);
				// A non-success HTTP status throws here. A successful reply can still carry a
				// status other than OK, which the check below turns into an exception.
				response.EnsureSuccessStatusCode();

				var json = await response.Content.ReadAsStringAsync();
				var geocodeResponse = JsonV1Helper.DeserializeFromJson<GeocodeResponse>(json, false);
				// The thrown message includes the address and the service's status text, for
				// example ZERO_RESULTS when nothing matched.
				if (geocodeResponse.Status != "OK") throw new Exception("Failed to geocode address '" + address + "'. Status: " + geocodeResponse.Status);

				// Only the first match is returned, even when the service gives several.
				return geocodeResponse.Results[0];
			}
		}

		#region Google Json Format

		/// <summary>
		/// Private because only the reply envelope needs it. Callers only ever see GeocodeResult
		/// and its nested types.
		/// </summary>
		class GeocodeResponse {
			[JsonProperty("results")]
			public GeocodeResult[] Results { get; set; }

			[JsonProperty("status")]
			public string Status { get; set; }
		}

		public class GeocodeResult {
			[JsonProperty("formatted_address")]
			public string FormattedAddress { get; set; }

			[JsonProperty("geometry")]
			public Geometry Geometry { get; set; }
		}

		public class Geometry {
			[JsonProperty("location")]
			public Location Location { get; set; }
		}

		public class Location {
			[JsonProperty("lat")]
			public double Lat { get; set; }
			[JsonProperty("lng")]
			public double Lng { get; set; }
		}

		#endregion

	}
}
