using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC
{
    /// <summary>
    /// Recipes admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class RecipesUC : VS.VSRecipesUC
    {
        public RecipesUC()
        {
            new EntityGridLayout(this, "name", "descr");
            Text = "Recipes";
            Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_items";

        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(Recipes.List(null));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override Recipes PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override Recipes PerformEdit(Recipes ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        Recipes PerformEditForm(GlobalUserControl.FormMode mode, Recipes ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<Recipes>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
