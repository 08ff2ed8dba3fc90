/*
 * Restaurant screen page: a heading and fourteen entries, passed to SettingsPage.
 */
using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// The restaurant (tables) screen.
    /// </summary>
    internal class Sett_RestaurantScreen : SettingsPage
    {
        /// <summary>
        /// After the warning colors flag come three warning stages. Each stage is a minutes key
        /// followed by a color key whose label says ARGB. The default and largest guest quantities
        /// are separate keys, and nothing in this class keeps the default within the largest. The
        /// welcome screen's idle logout is set on this page.
        /// </summary>
        public Sett_RestaurantScreen() : base("Restaurant Screen",
            B("restaurantshowpopupwhenloggedout", "Show popup when logged out"),
            B("show_order_no_on_tabtable_btn", "Order number on table buttons"),
            B("show_customer_name_on_tabtable_btn", "Customer name on table buttons"),
            B("show_order_total_on_tabtable_btn", "Order total on table buttons"),
            B("restaurantwarncolorsenabled", "Warning colors"),
            I("restaurantwarnminutesfirst", "First warning after (min)"),
            I("restaurantwarncolorfirst", "First warning color (ARGB)"),
            I("restaurantwarnminutessecond", "Second warning after (min)"),
            I("restaurantwarncolorsecond", "Second warning color (ARGB)"),
            I("restaurantwarnminutesthird", "Third warning after (min)"),
            I("restaurantwarncolorthird", "Third warning color (ARGB)"),
            I("guestqty_defaultvalue", "Default guest quantity"),
            I("guestqty_maxvalue", "Largest guest quantity"),
            I("logoutidle_timeoutseconds_welcomescreen", "Idle logout on welcome screen (s)"))
        {
        }
    }
}
