/*
 * Specializes the generic entity user control for Customers, adding no members.
 */
using Customer = StandardDataDb.Entities.Customers;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC.VS;

internal class VSCustomersUC : EntityUserControl<Customer>
{
	public VSCustomersUC() { }	
}
