/*
 * Lists three of the connection page's keys again, for payments at the till.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// SnapScan payments at the till.
    /// </summary>
    internal class Sett_SnapScan_Payments : SettingsPage
    {
        /// <summary>
        /// Each page compares against the values it loaded, so for a changed box the later save
        /// wins.
        /// </summary>
        public Sett_SnapScan_Payments() : base("SnapScan - Payments",
            B("snapscanenabled", "Enabled"),
            S("snapscanmerchantid", "Merchant id"),
            S("snapscanapikey", "API key"))
        {
        }
    }
}
