/*
 * Lists store-wide settings for incoming orders from this connection.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// How GloriaFood orders take items from the menu.
    /// </summary>
    internal class Sett_GloriaFood_Menu : SettingsPage
    {
        public Sett_GloriaFood_Menu() : base("GloriaFood - Menu",
            B("gloriafood_orders_iscreatemissingadds", "Create missing items"),
            I("gloriafood_orders_preordercreateminutes", "Create pre-orders minutes before"),
            I("gloriafood_orders_fullypaid", "Fully paid"),
            S("gloriafood_orders_devgroupids", "Printer group ids (comma separated)"))
        {
        }
    }
}
