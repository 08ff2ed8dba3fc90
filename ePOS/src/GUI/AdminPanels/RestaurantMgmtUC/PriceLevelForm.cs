using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    /// <summary>
    /// Edit form of a price level (PriceLevelsUC); PriceLvl is the stored entity when IsSuccess.
    /// </summary>
    internal class PriceLevelForm : EntityEditForm<PriceLevels>
    {
        public PriceLevelForm(GlobalUserControl.FormMode mode, PriceLevels ent, EntityUserControl<PriceLevels> uc)
            : base(mode, ent, uc)
        {
        }

        public PriceLevels PriceLvl => Entity;
    }
}
