using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    /// <summary>
    /// Edit form of a device configuration (DevConfsUC); DevConf is the stored entity when IsSuccess.
    /// </summary>
    internal class DevConfForm : EntityEditForm<DevConfs>
    {
        public DevConfForm(GlobalUserControl.FormMode mode, DevConfs ent, EntityUserControl<DevConfs> uc)
            : base(mode, ent, uc)
        {
        }

        public DevConfs DevConf => Entity;
    }
}
