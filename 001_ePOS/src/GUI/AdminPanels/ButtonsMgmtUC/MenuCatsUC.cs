using StandardDataDb.Entities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    /// <summary>
    /// Menu categories list (opened in a popup by ArticlesUC to pick the category items are sent
    /// to); the grid is built by EntityGridLayout.
    /// </summary>
    internal class MenuCatsUC : EntityUserControl<MenuCategories>
    {
        readonly EntityGridLayout layout;

        /// <summary>
        /// Menus whose categories are listed; null lists the categories of every menu.
        /// </summary>
        public List<Guid> searchMenuIds;

        public MenuCatsUC()
        {
            layout = new EntityGridLayout(this, "MenuNameDisplay", "name", "descr", "isactive");
            Text = "Menu Categories";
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
            mainlist.ResetRange(MenuCategories.List(null, searchMenuIds, null));
            return base.TemplateReloadMainlist(forceReload);
        }
    }
}
