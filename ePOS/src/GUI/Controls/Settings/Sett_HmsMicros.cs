/*
 * Lists the store-wide connection settings for this hotel system.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The Micros hotel system.
    /// </summary>
    internal class Sett_HmsMicros : SettingsPage
    {
        public Sett_HmsMicros() : base("HMS - Micros",
            B("microsenabled", "Enabled"),
            S("microsaddress", "Address"),
            I("microsport", "Port"))
        {
        }
    }
}
