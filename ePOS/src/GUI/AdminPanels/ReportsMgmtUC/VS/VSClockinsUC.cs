using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC.VS
{
    /// <summary>
    /// Base for the clock-in screens, binding the generic entity control to Clockins.
    /// </summary>
    class VSClockinsUC : EntityUserControl<Clockins>
    {
        public VSClockinsUC() : base() { }
    }
}
