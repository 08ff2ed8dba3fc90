/*
 * Specializes the generic entity user control for Groups, adding no members.
 */
using Group = StandardDataDb.Entities.Groups;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC.VS;

internal class VSGroupsUC : EntityUserControl<Group>
{
	public VSGroupsUC() { }
}
