using StandardDataDb.Entities;
using StandardUtilities;

namespace StandardDataDb.Api
{
    /// <summary>
    /// Addresses of the till's own WCF API: the local HTTP(S) endpoints, the cloud relay endpoint
    /// and the update folder.
    /// </summary>
    public static class ApiPosHelper
    {
        /// <summary>
        /// Version of the API auth rows the local endpoints were last opened with.
        /// </summary>
        public static CacheVid WcfLocalApiAuthsVid = new CacheVid(-65535L, default);

        /// <summary>
        /// The folder the program updates are downloaded from (setting "autoupdatedirurl"); null
        /// when not set.
        /// </summary>
        public static string AutoUpdateDirUrl => AppSetts.GetCachedStr("autoupdatedirurl");

        /// <summary>
        /// For example http://localhost:3928/apiv1http.
        /// </summary>
        public static string GetWcfLocalUrl(bool useHttps, string host, int port, string servicePath)
        {
            return $"{(useHttps ? "https" : "http")}://{host}:{port}/{servicePath}";
        }

        /// <summary>
        /// The plain HTTP SOAP address of a till at hostname and port.
        /// </summary>
        public static string GetHttpSoapClientAddress(string hostname, int tcpPort)
        {
            return GetWcfLocalUrl(false, hostname, tcpPort, "apiv1http");
        }

        /// <summary>
        /// The relay address of a service path in the given relay namespace (a namespace with a dot
        /// is already the host, as in ServiceBusHelper).
        /// </summary>
        public static string GetWcfAzureRelayUrl(bool useHttps, string azureNamespace, string servicePath)
        {
            string host = azureNamespace.Contains(".") ? azureNamespace : azureNamespace + ".servicebus.windows.net";
            return $"{(useHttps ? "https" : "http")}://{host}/{servicePath}";
        }

        /// <summary>
        /// The relay address of the ping endpoint for this program version.
        /// </summary>
        public static string GetWcfPingUrl(string azureNamespace, string appVersion)
        {
            return GetWcfAzureRelayUrl(true, azureNamespace, "ping/" + appVersion);
        }
    }
}
