using StandardDataDb.Provider;

namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// This terminal's options. Saved for this terminal.
    /// </summary>
    internal class Sett_TerminalOptions : SettingsPage
    {
        public Sett_TerminalOptions() : base("POS Terminal - Options", DbVars.cashregister,
            B("taketo_orderscreen_after_logon", "Go to order screen after logon"))
        {
        }
    }
}
