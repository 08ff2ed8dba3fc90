using StandardDataDb.Entities;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.PaymentsMgmtUC
{
    /// <summary>
    /// Currencies admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class CurrenciesUC : VS.VSCurrenciesUC
    {
        public CurrenciesUC()
        {
            new EntityGridLayout(this, "name", "code", "symbol", "rate", "unit", "fraction", "isprintextra");
            Text = "Currencies";
            Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_payments";

        public override bool Activate() => TemplateBeginReloadEnd(false);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        public override ObservableRangeCollection<Currencies> mainlist => Currencies.CachedList;

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            Currencies.ReloadCache(null, forceReload ? null : Currencies.RefreshLastRemoteVid(null), true);
            return base.TemplateReloadMainlist(forceReload);
        }

        public override Currencies PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        public override Currencies PerformEdit(Currencies ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent);

        Currencies PerformEditForm(GlobalUserControl.FormMode mode, Currencies ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<Currencies>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
