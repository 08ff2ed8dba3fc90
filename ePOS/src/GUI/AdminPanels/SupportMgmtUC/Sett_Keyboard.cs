/*
 * Keyboard page: a heading and three entries, one made with B and two with S, passed to
 * SettingsPage.
 */
using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// The keyboard.
    /// </summary>
    internal class Sett_Keyboard : SettingsPage
    {
        public Sett_Keyboard() : base("Keyboard",
            B("capslock_remember", "Remember caps lock"),
            S("languagechangecode", "Language change code"),
            S("phonechangecode", "Phone change code"))
        {
        }
    }
}
