using StandardDataDb.Entities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.PaymentsMgmtUC
{
    /// <summary>
    /// Banknotes and coins admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class BanknotesUC : VS.VSBanknotesUC
    {
        public BanknotesUC()
        {
            new EntityGridLayout(this, "name", "rate", "iscoin", "isactive");
            Text = "Banknotes";
            Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_payments";

        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(Banknotes.List(null));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override Banknotes PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override Banknotes PerformEdit(Banknotes ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        Banknotes PerformEditForm(GlobalUserControl.FormMode mode, Banknotes ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<Banknotes>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
