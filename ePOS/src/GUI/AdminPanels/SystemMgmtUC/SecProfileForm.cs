using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    /// <summary>
    /// Edit form of a security profile (SecProfilesUC); SecProfile is the stored entity when IsSuccess.
    /// </summary>
    internal class SecProfileForm : EntityEditForm<SecProfiles>
    {
        public SecProfileForm(GlobalUserControl.FormMode mode, SecProfiles ent, EntityUserControl<SecProfiles> uc)
            : base(mode, ent, uc)
        {
        }

        public SecProfiles SecProfile => Entity;
    }
}
