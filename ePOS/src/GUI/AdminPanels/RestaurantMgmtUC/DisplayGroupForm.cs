using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    /// <summary>
    /// Edit form of a display group (DisplayGroupsUC); DisplayGroup is the stored entity when IsSuccess.
    /// </summary>
    internal class DisplayGroupForm : EntityEditForm<DisplayGroups>
    {
        public DisplayGroupForm(GlobalUserControl.FormMode mode, DisplayGroups ent, EntityUserControl<DisplayGroups> uc)
            : base(mode, ent, uc)
        {
        }

        public DisplayGroups DisplayGroup => Entity;
    }
}
