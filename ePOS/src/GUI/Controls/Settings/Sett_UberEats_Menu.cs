/*
 * Lists store-wide menu sync flags for this delivery service.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The menu sent to Uber Eats.
    /// </summary>
    internal class Sett_UberEats_Menu : SettingsPage
    {
        /// <summary>
        /// Each flag shows unchecked when no value is stored.
        /// </summary>
        public Sett_UberEats_Menu() : base("Uber Eats - Menu",
            B("ubereats_menu_enablesync", "Sync menu"),
            B("ubereats_menu_outofstock_enablesync", "Sync out of stock"),
            B("ubereats_menu_enableiteminstructions", "Allow item instructions"))
        {
        }
    }
}
