using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC.VS
{
    /// <summary>
    /// Base for the end of day screens, binding the generic entity control to Eods.
    /// </summary>
    class VSEodsUC : EntityUserControl<Eods>
    {
        public VSEodsUC() : base() { }
    }
}
