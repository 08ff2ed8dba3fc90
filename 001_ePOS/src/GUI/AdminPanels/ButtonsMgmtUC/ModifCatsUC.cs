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
        readonly EntityGridLayout layout;

        public ModifCatsUC()
        {
            layout = new EntityGridLayout(this, "ModifTemplateName", "name", "descr", "isactive");
            Text = "Modifier Categories";
            Dock = DockStyle.Fill;
        }

        public override GUIs.Raw.FastKryptonDataGridView Dgv => layout.Dgv;
        public override BindingSource Bs => layout.Bs;
        public override Panel CrudButtons => layout.CrudButtons;
        public override GUIs.Common.Admin.UpDownNavigation NavigationUpDown => layout.Navigation;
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
