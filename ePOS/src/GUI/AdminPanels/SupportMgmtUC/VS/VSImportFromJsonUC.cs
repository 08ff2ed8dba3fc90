using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC.VS
{
    /// <summary>
    /// Base for the import from JSON tool, bound to AppSetts like the help page.
    /// </summary>
    internal class VSImportFromJsonUC : EntityUserControl<AppSetts>
    {
        public VSImportFromJsonUC()
            : base()
        {
        }
    }
}
