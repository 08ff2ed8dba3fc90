/*
 * Adds a PATCH extension for HttpClient that builds the request with a custom HttpMethod and sends
 * it through SendAsync.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace StandardUtilities {
	public static class HttpClientHelper {
		public static async Task<HttpResponseMessage> PatchAsync(this HttpClient client, string requestUri, HttpContent content) {
			HttpRequestMessage request = new HttpRequestMessage(new HttpMethod("PATCH"),requestUri) { Content = content };
			return await client.SendAsync(request);
		}
	}
}
