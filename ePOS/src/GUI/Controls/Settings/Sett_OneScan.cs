namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// OneScan (PayFast) card payments; the program has no setting for it.
    /// </summary>
    internal class Sett_OneScan : SettingsPage
    {
        public Sett_OneScan() : base("OneScan")
        {
        }
    }
}
