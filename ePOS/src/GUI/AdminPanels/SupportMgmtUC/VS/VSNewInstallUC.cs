using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC.VS
{
    /// <summary>
    /// Base for the new install tool, bound to AppSetts like the help page.
    /// </summary>
    internal class VSNewInstallUC : EntityUserControl<AppSetts>
    {
        public VSNewInstallUC()
            : base()
        {
        }
    }
}
