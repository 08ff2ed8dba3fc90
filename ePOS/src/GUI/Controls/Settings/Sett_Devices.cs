/*
 * Lists store-wide device flags and the KDS grid size.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// Store-wide device settings.
    /// </summary>
    internal class Sett_Devices : SettingsPage
    {
        /// <summary>
        /// kdscolumns and kdsrows also sit on the terminal peripherals page. That page passes a
        /// cash register, so there they are saved per terminal.
        /// </summary>
        public Sett_Devices() : base("Devices",
            B("fingerprintreaderusefirst", "Use first fingerprint reader"),
            B("virtualprinterenabled", "Virtual printer"),
            B("virtualkitchenprinterenabled", "Virtual kitchen printer"),
            I("kdscolumns", "KDS columns"),
            I("kdsrows", "KDS rows"),
            B("kdsshowalltickets", "KDS shows all tickets"))
        {
        }
    }
}
