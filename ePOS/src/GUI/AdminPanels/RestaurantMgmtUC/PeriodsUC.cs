using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.RestaurantMgmtUC
{
    /// <summary>
    /// Periods (time ranges) admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class PeriodsUC : VS.VSPeriodsUC
    {
        public PeriodsUC()
        {
            new EntityGridLayout(this, "name", "datefrom", "dateto", "hourfrom");
            Text = "Periods";
            Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_floordesigner";

        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(Periods.List(null));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override Periods PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override Periods PerformEdit(Periods ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        Periods PerformEditForm(GlobalUserControl.FormMode mode, Periods ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<Periods>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
