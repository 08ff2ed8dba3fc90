using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    /// <summary>
    /// Edit form of a label article (LabelsUC); LabelArticle is the stored entity when IsSuccess.
    /// </summary>
    internal class LabelForm : EntityEditForm<Articles>
    {
        public LabelForm(GlobalUserControl.FormMode mode, Articles ent, EntityUserControl<Articles> uc)
            : base(mode, ent, uc)
        {
        }

        public Articles LabelArticle => Entity;
    }
}
