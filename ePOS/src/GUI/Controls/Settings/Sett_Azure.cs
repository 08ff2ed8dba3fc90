/*
 * Lists the store-wide relay and blob storage settings. Each service has an enable flag followed
 * by its text credentials.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// Azure relay and blob storage.
    /// </summary>
    internal class Sett_Azure : SettingsPage
    {
        /// <summary>
        /// Keys and connection strings are S rows, so emptying one and saving clears it.
        /// </summary>
        public Sett_Azure() : base("Azure",
            B("azurerelayenabled", "Relay enabled"),
            S("azurerelaynamespace", "Relay namespace"),
            S("azurerelaysharedaccesskey", "Relay shared access key"),
            B("azurehotblob_enabled", "Hot blob enabled"),
            S("azurehotblobconnstring", "Hot blob connection string"),
            B("azurecoldblob_enabled", "Cold blob enabled"),
            S("azurecoldblobconnstring", "Cold blob connection string"))
        {
        }
    }
}
