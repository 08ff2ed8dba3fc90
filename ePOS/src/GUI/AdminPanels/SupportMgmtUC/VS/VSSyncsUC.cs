using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC.VS
{
    /// <summary>
    /// Base for the syncs screen, listed as Syncs.
    /// </summary>
    internal class VSSyncsUC : EntityUserControl<Syncs>
    {
        public VSSyncsUC()
            : base()
        {
        }
    }
}
