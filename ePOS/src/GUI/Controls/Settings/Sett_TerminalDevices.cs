/*
 * Lists this terminal's peripheral settings, read and saved against DbVars.cashregister rather
 * than store-wide.
 */
using StandardDataDb.Provider;

namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// This terminal's devices. Saved for this terminal.
    /// </summary>
    internal class Sett_TerminalDevices : SettingsPage
    {
        /// <summary>
        /// The drawer number is a plain int box, so values outside 0 to 4 still save. kdscolumns
        /// and kdsrows here are this terminal's own values.
        /// </summary>
        public Sett_TerminalDevices() : base("POS Terminal - Peripherals", DbVars.cashregister,
            I("publiccashdrawer", "Public cash drawer (0 none, 1-4 drawer A-D)"),
            S("linedisplaywelcometext", "Line display welcome text"),
            I("kdscolumns", "KDS columns"),
            I("kdsrows", "KDS rows"))
        {
        }
    }
}
