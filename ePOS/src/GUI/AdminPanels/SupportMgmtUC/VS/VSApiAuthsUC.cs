using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC.VS
{
    /// <summary>
    /// Base for the API authorizations screen, listed as ApiAuths.
    /// </summary>
    internal class VSApiAuthsUC : EntityUserControl<ApiAuths>
    {
        public VSApiAuthsUC()
            : base()
        {
        }
    }
}
