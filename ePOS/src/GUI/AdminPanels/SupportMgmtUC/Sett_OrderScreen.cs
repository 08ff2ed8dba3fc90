/*
 * Order screen page with no other code: its heading and nineteen entries go to SettingsPage.
 */
using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// The order screen.
    /// </summary>
    internal class Sett_OrderScreen : SettingsPage
    {
        /// <summary>
        /// The menu and modifier grids each have their own columns and rows keys, and their fonts
        /// each have a size and an extra size key. The idle logout key ends in _orderscreen. The
        /// restaurant and settlement pages edit their own logoutidle_timeoutseconds_ keys, so each
        /// screen's timeout is stored separately.
        /// </summary>
        public Sett_OrderScreen() : base("Order Screen",
            I("menucatdefaultcols", "Menu columns"),
            I("menucatdefaultrows", "Menu rows"),
            I("modifcatdefaultcols", "Modifier columns"),
            I("modifcatdefaultrows", "Modifier rows"),
            B("menuitembuttondisplayprice", "Show price on item buttons"),
            B("menuitembuttondisplayqty", "Show quantity on item buttons"),
            D("menuitemdefaultfontsize", "Item font size"),
            D("menuitemdefaultextrafontsize", "Item extra font size"),
            D("modifitemdefaultfontsize", "Modifier font size"),
            D("modifitemdefaultextrafontsize", "Modifier extra font size"),
            B("autodeleteorderwhenempty", "Delete empty orders"),
            B("confirm_items_void", "Confirm item void"),
            B("splititemswhenbuy", "Split items when rung up"),
            D("maxitemprice", "Largest item price"),
            D("maxmultiplication", "Largest multiplication"),
            B("labelpopupenabled", "Label popup"),
            B("quickscan_enabled", "Quick scan"),
            B("random_orderno", "Random order numbers"),
            I("logoutidle_timeoutseconds_orderscreen", "Idle logout (s)"))
        {
        }
    }
}
