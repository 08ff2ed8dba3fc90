using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    /// <summary>
    /// Edit form of a kitchen note article (KitchenNotesUC); KitchenNoteArticle is the stored entity when IsSuccess.
    /// In NEW mode without an entity it makes a kitchen-note article (as LabelsUC does for labels).
    /// </summary>
    internal class KitchenNoteForm : EntityEditForm<Articles>
    {
        public KitchenNoteForm(GlobalUserControl.FormMode mode, Articles ent, EntityUserControl<Articles> uc)
            : base(mode, ent ?? (mode.IsFormModeNew() ? new Articles(null, Articles.ArticleType.KitchenNote, false, true) : null), uc)
        {
        }

        public Articles KitchenNoteArticle => Entity;
    }
}
