/*
 * Custom barcode page: an Enabled entry and a Formats entry, passed to SettingsPage with the
 * heading.
 */
using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// Custom barcode formats.
    /// </summary>
    internal class Sett_CustomBarcode : SettingsPage
    {
        public Sett_CustomBarcode() : base("Custom Barcode",
            B("custombarcodeformatsenabled", "Enabled"),
            S("custombarcodeformats", "Formats"))
        {
        }
    }
}
