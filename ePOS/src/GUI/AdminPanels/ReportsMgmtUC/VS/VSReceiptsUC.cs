using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC.VS
{
    /// <summary>
    /// Base for the receipt screens, binding the generic entity control to Receipts.
    /// </summary>
    class VSReceiptsUC : EntityUserControl<Receipts>
    {
        public VSReceiptsUC() : base() { }
    }
}
