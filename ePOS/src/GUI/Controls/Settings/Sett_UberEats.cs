/*
 * Lists the store-wide connection, credential and new-order settings for this delivery service.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The Uber Eats connection and its orders.
    /// </summary>
    internal class Sett_UberEats : SettingsPage
    {
        public Sett_UberEats() : base("Uber Eats",
            B("ubereats_enabled", "Enabled"),
            S("ubereats_apiurl", "API address"),
            S("ubereats_loginurl", "Login address"),
            S("ubereats_clientid", "Client id"),
            S("ubereats_clientsecret", "Client secret"),
            S("ubereats_storeid", "Store id"),
            B("ubereats_handlefullypaid_enabled", "Handle fully paid"),
            B("ubereats_neworders_state_created", "New orders: created"),
            B("ubereats_neworders_state_accepted", "New orders: accepted"),
            I("ubereats_neworderspickuptime_min", "New orders: pickup time (min)"),
            I("ubereats_neworderstimer_seconds", "New orders: check every (s)"))
        {
        }
    }
}
