using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    /// <summary>
    /// Edit form of a device group (DevGroupsUC); DevGroup is the stored entity when IsSuccess.
    /// </summary>
    internal class DevGroupForm : EntityEditForm<DevGroups>
    {
        public DevGroupForm(GlobalUserControl.FormMode mode, DevGroups ent, EntityUserControl<DevGroups> uc)
            : base(mode, ent, uc)
        {
        }

        public DevGroups DevGroup => Entity;
    }
}
