/*
 * Lists the store-wide settings for this ordering connection: an enable flag, its API address and
 * its key.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The GloriaFood connection.
    /// </summary>
    internal class Sett_GloriaFood : SettingsPage
    {
        /// <summary>
        /// Both text values clear when saved empty.
        /// </summary>
        public Sett_GloriaFood() : base("GloriaFood",
            B("gloriafood_enabled", "Enabled"),
            S("gloriafood_apiurl", "API address"),
            S("gloriafood_restaurantkey", "Restaurant key"))
        {
        }
    }
}
