using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC.VS
{
    /// <summary>
    /// Base for the taxes screen, listed as Taxes.
    /// </summary>
    internal class VSTaxesUC : EntityUserControl<Taxes>
    {
        public VSTaxesUC()
            : base()
        {
        }
    }
}
