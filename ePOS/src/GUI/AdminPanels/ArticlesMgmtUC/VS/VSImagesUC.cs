/*
 * Specializes the generic entity user control for Images, adding no members.
 */
using Image = StandardDataDb.Entities.Images;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC.VS;

internal class VSImagesUC : EntityUserControl<Image>
{
	public VSImagesUC() { }
}
