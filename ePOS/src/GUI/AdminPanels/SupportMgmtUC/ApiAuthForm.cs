using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// Edit form of an API authorization (ApiAuthsUC); ApiAuth is the stored entity when IsSuccess.
    /// </summary>
    internal class ApiAuthForm : EntityEditForm<ApiAuths>
    {
        public ApiAuthForm(GlobalUserControl.FormMode mode, ApiAuths ent, EntityUserControl<ApiAuths> uc)
            : base(mode, ent, uc)
        {
        }

        public ApiAuths ApiAuth => Entity;
    }
}
