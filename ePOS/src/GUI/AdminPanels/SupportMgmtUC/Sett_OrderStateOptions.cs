using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// Order states: enabled, and the order state a new order takes (Receipts), the one a paid order
    /// takes and the one it moves on to when its tickets are bumped (DbSettle, the service).
    /// </summary>
    internal class Sett_OrderStateOptions : SettingsPage
    {
        public Sett_OrderStateOptions() : base("Order State Options",
            B("orderstates_enabled", "Enabled"),
            O("orderstate_for_newid", "Order state when new"),
            O("orderstate_for_finalizedid", "Order state when paid"),
            O("orderstate_for_bumpedid", "Order state when bumped"))
        {
        }
    }
}
