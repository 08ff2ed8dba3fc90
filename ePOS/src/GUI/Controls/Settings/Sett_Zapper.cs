/*
 * Lists store-wide settings for this payment service: connection, display, tips and adjustments.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The Zapper payment service.
    /// </summary>
    internal class Sett_Zapper : SettingsPage
    {
        public Sett_Zapper() : base("Zapper",
            B("zapperenabled", "Enabled"),
            S("zapper_apiurl", "API address"),
            I("zappermerchantid", "Merchant id"),
            I("zappermainsiteid", "Main site id"),
            S("zappersitename", "Site name"),
            S("zappercurrencyiso", "Currency (ISO)"),
            B("zappersendlineitemsenabled", "Send line items"),
            B("zappershowreceiptnrasdescr", "Receipt number as description"),
            B("zappersplitbillfunctionenabled", "Split bill"),
            B("zappertipfunctionenabled", "Tips"),
            D("zappertipfunctiondefaultpercentage", "Default tip (%)"),
            B("zapperautofinalizeafterpayment", "Finalize after payment"),
            B("zapperdisablepaymentadjustment", "No payment adjustment"),
            D("zappermaximumadjustmentvalue", "Largest adjustment"))
        {
        }
    }
}
