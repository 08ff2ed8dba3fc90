using StandardDataDb;
using StandardDataDb.ActivityLog;
using StandardDataDb.Entities;
using StandardDataDb.Enums;
using StandardUtilities;
using StandardUtilities.Adapters;
using StandardUtilities.CustomEventClass;
using StandardUtilities.Others;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC.VS {
  /// <summary>
  /// Same CashRegisters entity type as VSCRsLicenseUC, so changes to the base control's handling of
  /// that type reach both screens.
  /// </summary>
  internal class VSCRsUC : EntityUserControl<CashRegisters> {}
}
