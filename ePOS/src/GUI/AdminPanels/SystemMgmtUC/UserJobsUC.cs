using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SystemMgmtUC
{
    /// <summary>
    /// User jobs admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class UserJobsUC : VS.VSUserJobsUC
    {
        public UserJobsUC()
        {
            new EntityGridLayout(this, "name", "descr", "isactive");
            Text = "User Jobs";
            Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_users";

        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(UserJobs.List(null));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override UserJobs PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override UserJobs PerformEdit(UserJobs ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        UserJobs PerformEditForm(GlobalUserControl.FormMode mode, UserJobs ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<UserJobs>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
