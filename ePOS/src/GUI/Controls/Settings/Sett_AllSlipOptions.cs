/*
 * Lists the store-wide printer settings that every slip shares. SettingsPage turns each entry into
 * a row and saves only the changed rows, with no cash register.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// Printer settings that every slip shares.
    /// </summary>
    internal class Sett_AllSlipOptions : SettingsPage
    {
        public Sett_AllSlipOptions() : base("All Slips - Options",
            I("receiptprintercodepage", "Printer code page"),
            S("receiptprintercodepageesccmd", "Code page ESC command"),
            S("receiptprinterlogotype1command", "Logotype command"),
            B("receipt_logotype1_convert1bit", "Convert logotype to 1 bit"),
            B("crqrcodeprinting_disabled", "No QR codes"),
            B("printercu_vattotalv2", "VAT totals (v2)"),
            B("virtualprinterenabled", "Virtual printer"),
            B("opencashdrawerbeforestartsprinting", "Open cash drawer before printing"),
            S("cashdrawerkick1command", "Cash drawer kick command"))
        {
        }
    }
}
