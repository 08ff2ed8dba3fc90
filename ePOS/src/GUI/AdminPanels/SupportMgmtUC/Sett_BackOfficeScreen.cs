/*
 * Back office page made only of its constructor arguments: a heading and a fixed list of entries,
 * each a setting key with its label, passed to SettingsPage.
 */
using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// The back office.
    /// </summary>
    internal class Sett_BackOfficeScreen : SettingsPage
    {
        /// <summary>
        /// There are three groups of entries: the PLU and group-number rules, the two thumbnail
        /// bounds, and the report page size.
        /// </summary>
        public Sett_BackOfficeScreen() : base("Back Office Screen",
            B("articleplumandatory", "Item PLU mandatory"),
            B("articlepluincremental", "Item PLU incremental"),
            B("labelplumandatory", "Label PLU mandatory"),
            B("labelpluincremental", "Label PLU incremental"),
            B("groupnrmandatory", "Group number mandatory"),
            I("thumbnailimagemaxwidth", "Thumbnail width"),
            I("thumbnailimagemaxheight", "Thumbnail height"),
            I("reports_pagesize", "Reports page size"))
        {
        }
    }
}
