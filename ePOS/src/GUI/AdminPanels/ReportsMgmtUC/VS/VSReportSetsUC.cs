using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC.VS
{
    /// <summary>
    /// Base for the report set screens, binding the generic entity control to ReportSets.
    /// </summary>
    class VSReportSetsUC : EntityUserControl<ReportSets>
    {
        public VSReportSetsUC() : base() { }
    }
}
