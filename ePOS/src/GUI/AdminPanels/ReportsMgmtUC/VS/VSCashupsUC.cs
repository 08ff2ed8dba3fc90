using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC.VS
{
    /// <summary>
    /// Base for the cash-up screens, binding the generic entity control to Cashups.
    /// </summary>
    class VSCashupsUC : EntityUserControl<Cashups>
    {
        public VSCashupsUC() : base() { }
    }
}
