using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    /// <summary>
    /// Edit form of a kitchen note article (KitchenNotesUC); KitchenNoteArticle is the stored entity when IsSuccess.
    /// </summary>
    internal class KitchenNoteForm : EntityEditForm<Articles>
    {
        public KitchenNoteForm(GlobalUserControl.FormMode mode, Articles ent, EntityUserControl<Articles> uc)
            : base(mode, ent, uc)
        {
        }

        public Articles KitchenNoteArticle => Entity;
    }
}
