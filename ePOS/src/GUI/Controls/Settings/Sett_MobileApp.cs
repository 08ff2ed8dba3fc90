/*
 * Lists two store-wide flags for mobile reports.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The mobile reports app.
    /// </summary>
    internal class Sett_MobileApp : SettingsPage
    {
        /// <summary>
        /// Both are check boxes that show unchecked when no value is stored.
        /// </summary>
        public Sett_MobileApp() : base("Mobile App",
            B("mobileapp_salessummaryreport_usenetfigures", "Sales summary uses net figures"),
            B("onlinereportspingv1", "Online reports ping"))
        {
        }
    }
}
