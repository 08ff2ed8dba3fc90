using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    /// <summary>
    /// Edit form of a device profile (DevProfilesUC); DevProfile is the stored entity when IsSuccess.
    /// </summary>
    internal class DevProfileForm : EntityEditForm<DevProfiles>
    {
        public DevProfileForm(GlobalUserControl.FormMode mode, DevProfiles ent, EntityUserControl<DevProfiles> uc)
            : base(mode, ent, uc)
        {
        }

        public DevProfiles DevProfile => Entity;
    }
}
