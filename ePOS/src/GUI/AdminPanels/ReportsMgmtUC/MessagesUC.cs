using StandardDataDb.Provider;
using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ReportsMgmtUC
{
    /// <summary>
    /// Messages of the signed-in user (inbox and outbox) admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class MessagesUC : EntityUserControl<Messages>
    {
        public MessagesUC()
        {
            new EntityGridLayout(this, "created", "title", "body", "displayed");
            Text = "Messages";
            Dock = DockStyle.Fill;
        }


        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(Messages.List(null, DbVars.user, true, true));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override Messages PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override Messages PerformEdit(Messages ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        Messages PerformEditForm(GlobalUserControl.FormMode mode, Messages ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<Messages>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
