/*
 * Lists store-wide flags for which other slips print and which of them print the logotype.
 */
namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The other slips: void, balance, change, clock-in/out and paid in/out.
    /// </summary>
    internal class Sett_OtherSlipOptions : SettingsPage
    {
        /// <summary>
        /// All ten entries are B rows, so the page is a column of check boxes. A missing value
        /// shows unchecked, and saving writes only the boxes whose state changed, so keys left
        /// untouched stay unset.
        /// </summary>
        public Sett_OtherSlipOptions() : base("Other Slips - Options",
            B("printreceiptvoidslip", "Print void slip"),
            B("printreceiptvoidslipforbsbp", "Print void slip for balance payments"),
            B("voidslip_printlogotype1", "Void slip logotype"),
            B("balanceslip_printlogotype1", "Balance slip logotype"),
            B("changeslip_printlogotype1", "Change slip logotype"),
            B("clockinslip_printlogotype1", "Clock-in slip logotype"),
            B("paidinoutfloatslip_printlogotype1", "Paid in/out and float slip logotype"),
            B("paid_inout_print_receipt", "Print paid in/out slip"),
            B("employeetimeslip_print", "Print clock-out time slip"),
            B("employeetimeslip_clockin_print", "Print clock-in time slip"))
        {
        }
    }
}
