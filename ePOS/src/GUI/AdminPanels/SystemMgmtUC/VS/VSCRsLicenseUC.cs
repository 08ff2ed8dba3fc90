/*
 * Binds EntityUserControl to CashRegisters, the same entity VSCRsUC uses, adding no members.
 */
using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC.VS {
  internal class VSCRsLicenseUC : EntityUserControl<CashRegisters> {}
}
