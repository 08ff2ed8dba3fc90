using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ButtonsMgmtUC
{
    /// <summary>
    /// Modifier actions editor (opened in a popup by ModifTemplatesUC's Actions Edit, and to pick
    /// an item's action in ModifTemplateForm): lists, adds, edits and deletes through the base
    /// control; the grid and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class ModifActionsUC : EntityUserControl<ModifActions>
    {
        public ModifActionsUC()
        {
            new EntityGridLayout(this, "name", "descr", "qty", "isactive");
            Text = "Modifier Actions";
            Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_items";

        /// <summary>
        /// The popup of Actions Edit, the only place where modifier actions are managed, hides the
        /// crud buttons; they are shown again here.
        /// </summary>
        public override bool Activate()
        {
            CrudButtons.Visible = true;
            return TemplateBeginReloadEnd(false);
        }
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(ModifActions.List(null));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override ModifActions PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override ModifActions PerformEdit(ModifActions ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        ModifActions PerformEditForm(GlobalUserControl.FormMode mode, ModifActions ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<ModifActions>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
