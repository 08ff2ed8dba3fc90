/*
 * Lists the store-wide connection settings for this hotel system.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The Q2B hotel system.
    /// </summary>
    internal class Sett_HmsQ2b : SettingsPage
    {
        /// <summary>
        /// Only the venue id is numeric; the address, user name and password are text rows.
        /// </summary>
        public Sett_HmsQ2b() : base("HMS - Q2B",
            B("q2benabled", "Enabled"),
            S("q2b_apiurl", "API address"),
            S("q2bapiusername", "User name"),
            S("q2bapipassword", "Password"),
            I("q2bapivenueid", "Venue id"))
        {
        }
    }
}
