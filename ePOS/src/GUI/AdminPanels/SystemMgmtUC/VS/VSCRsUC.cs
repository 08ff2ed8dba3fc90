/*
 * Binds EntityUserControl to CashRegisters, adding no members; all behavior is inherited.
 */
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC.VS {
  internal class VSCRsUC : EntityUserControl<CashRegisters> {}
}
