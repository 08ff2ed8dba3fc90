/*
 * Lists store-wide settings for this loyalty service, plus one loyalty code flag.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The LoyaltyBox loyalty service.
    /// </summary>
    internal class Sett_LoyaltyBox : SettingsPage
    {
        /// <summary>
        /// All connection values are text rows, so emptying a box clears the stored value instead
        /// of keeping it.
        /// </summary>
        public Sett_LoyaltyBox() : base("LoyaltyBox",
            B("loyaltybox_enabled", "Enabled"),
            S("loyaltybox_serviceurl", "Service address"),
            S("loyaltybox_clientid", "Client id"),
            S("loyaltybox_locationid", "Location id"),
            S("loyaltybox_username", "User name"),
            S("loyaltybox_password", "Password"),
            B("loyaltycodeunique", "Loyalty code unique"))
        {
        }
    }
}
