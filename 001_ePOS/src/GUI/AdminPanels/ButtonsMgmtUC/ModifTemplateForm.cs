using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    /// <summary>
    /// Plain edit form of a modifier template (EntityEditForm: property grid, SAVE through
    /// ModifTemplatesUC.ApplyEditForm and the entity's validation).
    /// </summary>
    internal class ModifTemplateForm : EntityEditForm<ModifTemplates>
    {
        public ModifTemplates ModifTemplate => Entity;

        public ModifTemplateForm(GlobalUserControl.FormMode mode, ModifTemplates ent, EntityUserControl<ModifTemplates> uc)
            : base(mode, ent, uc)
        {
        }
    }
}
