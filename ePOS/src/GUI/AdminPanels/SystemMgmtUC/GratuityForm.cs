using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    /// <summary>
    /// Edit form of a gratuity (GratuitiesUC); Gratuity is the stored entity when IsSuccess.
    /// </summary>
    internal class GratuityForm : EntityEditForm<Gratuities>
    {
        public GratuityForm(GlobalUserControl.FormMode mode, Gratuities ent, EntityUserControl<Gratuities> uc)
            : base(mode, ent, uc)
        {
        }

        public Gratuities Gratuity => Entity;
    }
}
