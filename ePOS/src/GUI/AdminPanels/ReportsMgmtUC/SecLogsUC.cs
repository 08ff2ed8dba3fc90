using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    /// <summary>
    /// Security log entries (the audit trail's own records) admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class SecLogsUC : EntityUserControl<SecLogs>
    {
        public SecLogsUC()
        {
            new EntityGridLayout(this, "created", "name", "fnnr", "avaluestr", "comment");
            Text = "Security Logs";
            Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_audittrial";

        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(SecLogs.List(null, new SecLogs.SearchOptions()));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override SecLogs PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override SecLogs PerformEdit(SecLogs ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        SecLogs PerformEditForm(GlobalUserControl.FormMode mode, SecLogs ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<SecLogs>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
