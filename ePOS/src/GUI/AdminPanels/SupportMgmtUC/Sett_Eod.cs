/*
 * End-of-day page: a heading and nine entries for the automatic end-of-day run, passed to
 * SettingsPage.
 */
using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// The end of day.
    /// </summary>
    internal class Sett_Eod : SettingsPage
    {
        /// <summary>
        /// The settle target is the only Pay entry. The run time is the only T entry, and its label
        /// asks for HH:mm.
        /// </summary>
        public Sett_Eod() : base("End of Day",
            B("eodautocashupcount", "Count cashups automatically"),
            B("eodautocashupcheckout", "Check out cashups automatically"),
            B("eodautoemplclockout", "Clock out employees automatically"),
            I("eodautonotruninhours", "Do not run within (hours)"),
            T("eodautonotrunaftertime", "Run after time (HH:mm)"),
            Pay("eodautosettleopentoid", "Settle open orders to"),
            B("eodignorenotcountedcashups", "Ignore not counted cashups"),
            B("eodignoreopenreceipts", "Ignore open receipts"),
            B("backup_eod_enabled", "Back up at end of day"))
        {
        }
    }
}
