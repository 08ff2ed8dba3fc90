using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.SettingsMgmtUC
{
    /// <summary>
    /// Revenue centers admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class RevCentersUC : VS.VSRevCentersUC
    {
        public RevCentersUC()
        {
            new EntityGridLayout(this, "name", "descr");
            Text = "Revenue Centers";
            Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_storesettings";

        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(RevCenters.List(null));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override RevCenters PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override RevCenters PerformEdit(RevCenters ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        RevCenters PerformEditForm(GlobalUserControl.FormMode mode, RevCenters ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<RevCenters>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
