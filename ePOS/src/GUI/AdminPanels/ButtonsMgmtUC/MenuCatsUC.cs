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
        /// <summary>
        /// Menus whose categories are listed; null lists the categories of every menu.
        /// </summary>
        public List<Guid> searchMenuIds;

        public MenuCatsUC()
        {
            new EntityGridLayout(this, "MenuNameDisplay", "name", "descr", "isactive");
            Text = "Menu Categories";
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
            mainlist.ResetRange(MenuCategories.List(null, searchMenuIds, null));
            return base.TemplateReloadMainlist(forceReload);
        }
    }
}
