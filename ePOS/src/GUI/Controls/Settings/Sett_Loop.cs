/*
 * Lists the store-wide settings for this delivery service: its credentials, its four addresses and
 * its default times.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The Loop delivery service.
    /// </summary>
    internal class Sett_Loop : SettingsPage
    {
        public Sett_Loop() : base("Loop",
            B("loop_enabled", "Enabled"),
            S("loop_apikey", "API key"),
            S("loop_branchid", "Branch id"),
            S("loop_apiprodurl", "API address"),
            S("loop_apiprodadminurl", "Admin API address"),
            S("loop_apiprodfleeturl", "Fleet API address"),
            S("loop_apineworders_url", "New orders address"),
            I("loop_collectiontimeminutes", "Collection time (min)"),
            I("loop_deliverytimeminutes", "Delivery time (min)"))
        {
        }
    }
}
