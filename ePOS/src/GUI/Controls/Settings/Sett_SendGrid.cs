/*
 * Lists the store-wide settings for this email service.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The SendGrid email service.
    /// </summary>
    internal class Sett_SendGrid : SettingsPage
    {
        /// <summary>
        /// The key and the sender are text rows, cleared when saved empty.
        /// </summary>
        public Sett_SendGrid() : base("SendGrid",
            B("sendgridenabled", "Enabled"),
            S("sendgridapikey", "API key"),
            S("sendgridemailfrom", "Email from"))
        {
        }
    }
}
