using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC.VS
{
    /// <summary>
    /// Base for the wipe out tool, bound to AppSetts like the help page.
    /// </summary>
    internal class VSWipeOutUC : EntityUserControl<AppSetts>
    {
        public VSWipeOutUC()
            : base()
        {
        }
    }
}
