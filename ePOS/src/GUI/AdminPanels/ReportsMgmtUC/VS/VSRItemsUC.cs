using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC.VS
{
    /// <summary>
    /// Base for the receipt item screens, binding the generic entity control to RItems.
    /// </summary>
    class VSRItemsUC : EntityUserControl<RItems>
    {
        public VSRItemsUC() : base() { }
    }
}
