/*
 * Lists the store-wide application settings: site identity, the two API ports, timeouts and token
 * lifetime, directory links and report paging.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The application: site, API and directory.
    /// </summary>
    internal class Sett_Application : SettingsPage
    {
        public Sett_Application() : base("Application",
            S("sitename", "Site name"),
            S("sitetag", "Site tag"),
            I("apiposhttpport", "POS API port"),
            I("apiservicehttpport", "Service API port"),
            I("api_query_timeout_sec", "API query timeout (s)"),
            I("jwt_ttl_sec", "Token lifetime (s)"),
            B("ignore_invalid_ssl_certs", "Ignore invalid SSL certificates"),
            B("directoryheartbeatenabled", "Directory heartbeat"),
            B("directorysettingssyncenabled", "Directory settings sync"),
            S("directorybaseurl", "Directory address"),
            S("directorysiteid", "Directory site id"),
            S("directoryposkey", "Directory POS key"),
            I("reports_pagesize", "Reports page size"))
        {
        }
    }
}
