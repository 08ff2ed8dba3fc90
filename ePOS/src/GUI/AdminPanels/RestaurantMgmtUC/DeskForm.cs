using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    /// <summary>
    /// Edit form of a table (DesksUC); Desk is the stored entity when IsSuccess.
    /// </summary>
    internal class DeskForm : EntityEditForm<Desks>
    {
        public DeskForm(GlobalUserControl.FormMode mode, Desks ent, EntityUserControl<Desks> uc)
            : base(mode, ent, uc)
        {
        }

        public Desks Desk => Entity;
    }
}
