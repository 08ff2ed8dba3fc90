/*
 * Lists store-wide flags for what the multisite link syncs.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// What multisite syncs.
    /// </summary>
    internal class Sett_MultisiteActions : SettingsPage
    {
        /// <summary>
        /// Each flag is saved on its own, and only when its box changed since the page opened.
        /// </summary>
        public Sett_MultisiteActions() : base("Multisite - Actions",
            B("multisite_sync_menu_pos", "Sync POS menu"),
            B("multisite_sync_menu_online", "Sync online menu"),
            B("multisite_sync_item_instock", "Sync items in stock"),
            B("multisite_sync_devgroups", "Sync printer groups"))
        {
        }
    }
}
