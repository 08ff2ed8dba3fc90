/*
 * Commission page: a heading and three entries, passed to SettingsPage.
 */
using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// Commissions.
    /// </summary>
    internal class Sett_Commission : SettingsPage
    {
        /// <summary>
        /// The codes in the two labels are only shown to the user. This class checks no stored
        /// value against them.
        /// </summary>
        public Sett_Commission() : base("Commission",
            I("ordercommission", "Order commission (0 not set, 10 opening user, 11 closing user)"),
            I("itemcommission", "Item commission (0 not set, 10 copy from order, 11 ringing-up user)"),
            B("deductcommission_when_clockout", "Deduct commission at clock out"))
        {
        }
    }
}
