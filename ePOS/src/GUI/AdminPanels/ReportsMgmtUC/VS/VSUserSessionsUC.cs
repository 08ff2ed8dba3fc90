using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC.VS
{
    /// <summary>
    /// Base for the user session screens, binding the generic entity control to Sessions.
    /// </summary>
    class VSUserSessionsUC : EntityUserControl<Sessions>
    {
        public VSUserSessionsUC() : base() { }
    }
}
