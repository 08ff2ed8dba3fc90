/*
 * Specializes the generic entity user control for MenuCategories, adding no members.
 */
using MenuCategories = StandardDataDb.Entities.MenuCategories;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC.VS;

internal class VSCategoriesUC : EntityUserControl<MenuCategories>
{
    public VSCategoriesUC() { }

}
