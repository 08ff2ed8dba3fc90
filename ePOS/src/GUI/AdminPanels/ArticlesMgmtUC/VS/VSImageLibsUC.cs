/*
 * Specializes the generic entity user control for ImageLibs, adding no members.
 */
using ImageLibs = StandardDataDb.Entities.ImageLibs;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC.VS;

internal class VSImageLibsUC : EntityUserControl<ImageLibs>
{
	public VSImageLibsUC() { }
}
