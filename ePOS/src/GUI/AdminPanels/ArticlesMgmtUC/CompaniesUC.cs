using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC
{
    /// <summary>
    /// Companies (of customers) admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class CompaniesUC : VS.VSCompaniesUC
    {
        public CompaniesUC()
        {
            new EntityGridLayout(this, "name", "descr", "creditmax", "creditmax_daily", "isactive");
            Text = "Companies";
            Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_customers";

        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(Companies.ListWhere(null, null, c => c.name));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override Companies PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override Companies PerformEdit(Companies ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        Companies PerformEditForm(GlobalUserControl.FormMode mode, Companies ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<Companies>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
