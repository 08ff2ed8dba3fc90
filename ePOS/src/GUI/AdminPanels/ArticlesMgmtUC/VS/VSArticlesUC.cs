/*
 * Specializes the generic entity user control for Articles, adding no members.
 */
using Article = StandardDataDb.Entities.Articles;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC.VS;

internal class VSArticlesUC : EntityUserControl<Article>
{
	public VSArticlesUC() { }
}
