/*
 * Line display page: a heading and four entries, passed to SettingsPage.
 */
using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// The pole (line) display.
    /// </summary>
    internal class Sett_LineDisplay : SettingsPage
    {
        /// <summary>
        /// Two entries share the label Blink text, one made with B and one with S. Their keys tell
        /// them apart.
        /// </summary>
        public Sett_LineDisplay() : base("Line Display",
            S("linedisplaywelcometext", "Welcome text"),
            B("linedisplayblinktext_enabled", "Blink text"),
            S("linedisplayblinktext", "Blink text"),
            I("linedisplayblinktext_intervalseconds", "Blink every (s)"))
        {
        }
    }
}
