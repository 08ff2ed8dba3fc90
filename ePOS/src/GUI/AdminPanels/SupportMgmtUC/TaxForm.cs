using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// Edit form of a tax (TaxesUC); Tax is the stored entity when IsSuccess.
    /// </summary>
    internal class TaxForm : EntityEditForm<Taxes>
    {
        public TaxForm(GlobalUserControl.FormMode mode, Taxes ent, EntityUserControl<Taxes> uc)
            : base(mode, ent, uc)
        {
        }

        public Taxes Tax => Entity;
    }
}
