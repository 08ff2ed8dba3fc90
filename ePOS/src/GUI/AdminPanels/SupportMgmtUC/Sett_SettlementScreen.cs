/*
 * Settlement screen page: a heading and ten entries, passed to SettingsPage.
 */
using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// The settlement screen.
    /// </summary>
    internal class Sett_SettlementScreen : SettingsPage
    {
        /// <summary>
        /// The after-settle codes exist only in the label text. Rounding uses a Round to amount
        /// plus two flags. The smallest and largest payment are separate keys, and nothing in this
        /// class keeps them in order.
        /// </summary>
        public Sett_SettlementScreen() : base("Settlement Screen",
            I("aftersettle_behaviour", "After settle (0 none, 1 logout, 2 logout unless fresh order, 10 stay in wait staff area)"),
            B("displayconfirmationbeforesettle", "Confirm before settle"),
            B("displaychangeaftersettle", "Show change after settle"),
            B("warnguestnotprintedforsettlement", "Warn when guest check not printed"),
            D("roundvalue", "Round to"),
            B("roundvaluealwaysenabled", "Always round"),
            B("roundvaluedown", "Round down"),
            D("payments_min_amount", "Smallest payment"),
            D("payments_max_amount", "Largest payment"),
            I("logoutidle_timeoutseconds_settlescreen", "Idle logout (s)"))
        {
        }
    }
}
