using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// Order states.
    /// </summary>
    internal class Sett_OrderStateOptions : SettingsPage
    {
        public Sett_OrderStateOptions() : base("Order State Options",
            B("orderstates_enabled", "Enabled"))
        {
        }
    }
}
