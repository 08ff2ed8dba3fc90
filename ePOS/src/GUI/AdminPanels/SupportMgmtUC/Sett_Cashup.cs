/*
 * Drawer cashup page with no code of its own. It passes its heading and ten entries, each a
 * setting key with a label, to the SettingsPage constructor.
 */
using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// Drawer cashups and floats.
    /// </summary>
    internal class Sett_Cashup : SettingsPage
    {
        /// <summary>
        /// Showing and setting expected amounts use separate keys, so each can change without the
        /// other. The fixed startup float is the only entry made with D.
        /// </summary>
        public Sett_Cashup() : base("Drawer Cashup",
            B("cashup_show_expected_amounts", "Show expected amounts"),
            I("cashup_set_expected_amounts", "Set expected amounts"),
            B("cashup_allow_review_order_history", "Allow order history review"),
            D("cashup_startupfloat_fixedamount", "Fixed startup float"),
            B("includedrawerfloatincashdue", "Include float in cash due"),
            B("publicdrawer_notcashup_notcount", "Public drawer: no cashup, no count"),
            B("float_descr_required", "Float needs a description"),
            B("paid_in_descr_required", "Paid in needs a description"),
            B("paid_out_descr_required", "Paid out needs a description"),
            B("clockout_ignorepending", "Clock out ignores pending"))
        {
        }
    }
}
