using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    /// <summary>
    /// Modifier categories list (opened in a popup by ArticlesUC to pick the category items are
    /// sent to); the grid is built by EntityGridLayout.
    /// </summary>
    internal class ModifCatsUC : EntityUserControl<ModifCategories>
    {
        public ModifCatsUC()
        {
            new EntityGridLayout(this, "ModifTemplateName", "name", "descr", "isactive");
            Text = "Modifier Categories";
            Dock = DockStyle.Fill;
        }

        // The popup only picks a category: no crud buttons or grid menu are wired.
        public override Control AddButton => null;
        public override Control EditButton => null;
        public override Control DeleteButton => null;
        public override ContextMenuStrip CmsMenu => null;
        public override string SecProfileAppSettsName => "secpro_bo_items";

        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(ModifCategories.List(null));
            return base.TemplateReloadMainlist(forceReload);
        }
    }
}
