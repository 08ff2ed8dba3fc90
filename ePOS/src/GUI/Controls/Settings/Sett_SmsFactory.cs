/*
 * Defines the SMS Factory settings page by passing the base page its title and four entries, each
 * pairing a setting key with a label.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The SMS Factory text message service.
    /// </summary>
    internal class Sett_SmsFactory : SettingsPage
    {
        public Sett_SmsFactory() : base("SMS Factory",
            B("smsfactoryenabled", "Enabled"),
            S("smsfactory_apiurl", "API address"),
            S("smsfactoryclientid", "Client id"),
            S("smsfactoryapikey", "API key"))
        {
        }
    }
}
