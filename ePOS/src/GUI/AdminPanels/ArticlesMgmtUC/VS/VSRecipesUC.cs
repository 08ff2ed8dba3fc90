/*
 * Specializes the generic entity user control for Recipes, adding no members.
 */
using Recipe = StandardDataDb.Entities.Recipes;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC.VS;

internal class VSRecipesUC : EntityUserControl<Recipe>
{
	public VSRecipesUC() { }
}
