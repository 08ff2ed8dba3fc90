/*
 * Lists the store-wide connection settings for this hotel system.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The Hotelier hotel system.
    /// </summary>
    internal class Sett_HmsHotelier : SettingsPage
    {
        public Sett_HmsHotelier() : base("HMS - Hotelier",
            B("hotelierenabled", "Enabled"),
            S("hotelierhost", "Host"),
            I("hotelierport", "Port"),
            I("hoteliersiteid", "Site id"))
        {
        }
    }
}
