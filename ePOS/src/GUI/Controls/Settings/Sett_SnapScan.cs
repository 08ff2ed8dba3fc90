/*
 * Lists the store-wide connection settings for this payment service.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The SnapScan connection.
    /// </summary>
    internal class Sett_SnapScan : SettingsPage
    {
        /// <summary>
        /// The enable flag, merchant id and key are also on the payments page, which edits the same
        /// keys.
        /// </summary>
        public Sett_SnapScan() : base("SnapScan",
            B("snapscanenabled", "Enabled"),
            S("snapscan_apiurl", "API address"),
            S("snapscan_qrcodeurl", "QR code address"),
            S("snapscanmerchantid", "Merchant id"),
            S("snapscanapikey", "API key"))
        {
        }
    }
}
