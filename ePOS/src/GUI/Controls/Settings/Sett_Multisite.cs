/*
 * Lists the store-wide connection and message settings for the multisite link.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The multisite service bus.
    /// </summary>
    internal class Sett_Multisite : SettingsPage
    {
        public Sett_Multisite() : base("Multisite",
            B("multisiteenabled", "Enabled"),
            S("multisitenamespace", "Namespace"),
            S("multisitesharedaccesskey", "Shared access key"),
            S("multisitesubscriptionname", "Subscription name"),
            S("multisitepassword", "Password"),
            B("multisite_msg_compress", "Compress messages"),
            I("multisite_msg_maxsize", "Largest message size"))
        {
        }
    }
}
