/*
 * Lists the store-wide SMTP settings.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// Email through an SMTP server.
    /// </summary>
    internal class Sett_EmailSmtp : SettingsPage
    {
        public Sett_EmailSmtp() : base("Email SMTP",
            B("emailsmtpenabled", "Enabled"),
            S("emailsmtphost", "Host"),
            I("emailsmtpport", "Port"),
            B("emailsmtpssl", "SSL"),
            S("emailsmtpuser", "User"),
            S("emailsmtppass", "Password"))
        {
        }
    }
}
