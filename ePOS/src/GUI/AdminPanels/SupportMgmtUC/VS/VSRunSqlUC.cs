using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC.VS
{
    /// <summary>
    /// Base for the run SQL tool, bound to AppSetts like the help page.
    /// </summary>
    internal class VSRunSqlUC : EntityUserControl<AppSetts>
    {
        public VSRunSqlUC()
            : base()
        {
        }
    }
}
