/*
 * Binds EntityUserControl to the UserJobs entity, adding no members of its own.
 */
using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC.VS {
  internal class VSUserJobsUC : EntityUserControl<UserJobs> {}
}
