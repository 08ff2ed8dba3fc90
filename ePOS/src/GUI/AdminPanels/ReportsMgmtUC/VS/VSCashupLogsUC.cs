using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC.VS
{
    /// <summary>
    /// Base for the paid in / out history screens, binding the generic entity control to CashupLogs.
    /// </summary>
    class VSCashupLogsUC : EntityUserControl<CashupLogs>
    {
        public VSCashupLogsUC() : base() { }
    }
}
