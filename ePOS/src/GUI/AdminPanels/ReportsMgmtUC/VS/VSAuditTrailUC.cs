using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC.VS
{
    /// <summary>
    /// Base for the audit trail screens, binding the generic entity control to SecLogs.
    /// </summary>
    class VSAuditTrailUC : EntityUserControl<SecLogs>
    {
        public VSAuditTrailUC() : base() { }
    }
}
