using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC.VS
{
    /// <summary>
    /// Base for the support settings page, bound to AppSetts.
    /// </summary>
    internal class VSSupportSettingsUC : EntityUserControl<AppSetts>
    {
        public VSSupportSettingsUC()
            : base()
        {
        }
    }
}
