/*
 * Specializes the generic entity user control for Companies, adding no members.
 */
using Company = StandardDataDb.Entities.Companies;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC.VS;

internal class VSCompaniesUC : EntityUserControl<Company>
{
	public VSCompaniesUC() { }
}
