/*
 * Customer display page: a heading and seven entries, passed to SettingsPage.
 */
using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// The customer-facing display.
    /// </summary>
    internal class Sett_SecondaryDisplay : SettingsPage
    {
        /// <summary>
        /// The last three keys start with ods_ and hold the order display's titles and its own
        /// gallery flag, which is separate from the secdisplay_ gallery flag.
        /// </summary>
        public Sett_SecondaryDisplay() : base("Secondary Display",
            I("secdisplay_bgcolor", "Background color (ARGB)"),
            B("secdisplay_galleryenabled", "Gallery"),
            I("secdisplay_nextimage_sec", "Next image after (s)"),
            B("secdisplay_qrcode", "QR code"),
            S("ods_col1preparingname", "Order display: preparing title"),
            S("ods_col2readyname", "Order display: ready title"),
            B("ods_galleryenabled", "Order display: gallery"))
        {
        }
    }
}
