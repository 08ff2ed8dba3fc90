/*
 * Lists store-wide flags and one text value for the online ordering API.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The online ordering API.
    /// </summary>
    internal class Sett_OnlineOrder : SettingsPage
    {
        /// <summary>
        /// ooapi_orders_dds is a text row saved as typed; the four flags show unchecked when unset.
        /// </summary>
        public Sett_OnlineOrder() : base("Online Order",
            B("ooapi_enabled", "Enabled"),
            B("ooapi_autorelease", "Auto release"),
            B("ooapi_getmenu_itemsonlywithprice", "Menu: only items with a price"),
            B("ooapi_orders_ignoreqty", "Orders: ignore quantity"),
            S("ooapi_orders_dds", "Orders: DDS"))
        {
        }
    }
}
