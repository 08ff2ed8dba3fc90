using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC
{
    /// <summary>
    /// Article groups admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class GroupsUC : VS.VSGroupsUC
    {
        public GroupsUC()
        {
            new EntityGridLayout(this, "nr", "name", "type", "descr", "isprint", "iskitchenprint");
            Text = "Groups";
            Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_items";

        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(Groups.List(null));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override Groups PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override Groups PerformEdit(Groups ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        Groups PerformEditForm(GlobalUserControl.FormMode mode, Groups ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<Groups>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
