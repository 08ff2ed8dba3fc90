/*
 * Lists the store-wide enable flag and API key for this service.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// Google services.
    /// </summary>
    internal class Sett_Google : SettingsPage
    {
        public Sett_Google() : base("Google",
            B("googleenabled", "Enabled"),
            S("googleapikey", "API key"))
        {
        }
    }
}
