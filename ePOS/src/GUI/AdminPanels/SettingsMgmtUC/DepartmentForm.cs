using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    /// <summary>
    /// Edit form of a department (DepartmentsUC); Department is the stored entity when IsSuccess.
    /// </summary>
    internal class DepartmentForm : EntityEditForm<Departments>
    {
        public DepartmentForm(GlobalUserControl.FormMode mode, Departments ent, EntityUserControl<Departments> uc)
            : base(mode, ent, uc)
        {
        }

        public Departments Department => Entity;
    }
}
