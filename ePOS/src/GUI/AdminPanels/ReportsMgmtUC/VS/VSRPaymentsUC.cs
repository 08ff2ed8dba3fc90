/*
 * Empty abstract layer that fixes EntityUserControl's entity type to RPayments for RPaymentsUC.
 */
using Utilities;
using GUIs.Common;
using GUIs.Raw;
using StandardDataDb.Entities;

using ePOS.GUI.Controls.Report;
using StandardDataDb;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC.VS
{
    internal abstract class VSRPaymentsUC : EntityUserControl<RPayments>
    {
    }
}
