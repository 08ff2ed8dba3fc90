/*
 * Lists store-wide guest check print settings.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// How guest checks print.
    /// </summary>
    internal class Sett_GuestCheckOptions : SettingsPage
    {
        /// <summary>
        /// Copies and the after-print behaviour are plain int boxes. Any int that parses is saved;
        /// nothing checks it against the listed 0, 1 or 2.
        /// </summary>
        public Sett_GuestCheckOptions() : base("Guest Check - Options",
            B("guestcheck_consolidate", "Consolidate equal items"),
            B("guestcheck_groupby", "Group items"),
            B("guestcheck_logotype_enabled", "Print logotype"),
            I("guestcheck_copiesqty", "Copies"),
            I("afterguestcheckprint_behaviour", "After printing (0 stay, 1 reference page, 2 logout and reference page)"))
        {
        }
    }
}
