using ePOS.GUI.Controls.Settings;

namespace ePOS.GUI.AdminPanels.SupportMgmtUC
{
    /// <summary>
    /// Who may see the audit trail.
    /// </summary>
    internal class Sett_AuditTrail : SettingsPage
    {
        public Sett_AuditTrail() : base("Audit Trail",
            P("secpro_bo_audittrial", "Audit trail"))
        {
        }
    }
}
