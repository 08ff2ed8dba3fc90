using StandardDataDb.Entities;
using StandardUtilities;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.ArticlesMgmtUC
{
    /// <summary>
    /// Customers admin screen: lists, adds, edits and deletes through the base control; the grid
    /// and buttons are built by EntityGridLayout, the edit form is EntityEditForm.
    /// </summary>
    internal class CustomersUC : VS.VSCustomersUC
    {
        public CustomersUC()
        {
            new EntityGridLayout(this, "nr", "name", "nip", "vipcard", "descr", "creditmax", "isactive");
            Text = "Customers";
            Dock = DockStyle.Fill;
        }

        public override string SecProfileAppSettsName => "secpro_bo_customers";

        /// <summary>Popups that need the latest balances reload the list each time they open.</summary>
        public bool ForceReloadOnActivate { get; set; }

        public override bool Activate() => TemplateBeginReloadEnd(ForceReloadOnActivate);
        public override bool Reload() => TemplateBeginReloadEnd(true);

        protected override bool TemplateReloadMainlist(bool forceReload)
        {
            mainlist.ResetRange(Customers.List(null));
            return base.TemplateReloadMainlist(forceReload);
        }

        public override Customers PerformAdd() => PerformEditForm(GlobalUserControl.FormMode.NEW, null);
        // The address fields (city, ...) act on the main address, so the edited customer comes with its addresses.
        public override Customers PerformEdit(Customers ent) => PerformEditForm(GlobalUserControl.FormMode.EDIT, ent.ReGet(null, Egr.All));

        Customers PerformEditForm(GlobalUserControl.FormMode mode, Customers ent)
        {
            // The form stores the entity through ApplyEditForm (the entity's validation).
            var frm = new EntityEditForm<Customers>(mode, ent, this);
            GUIs.GUIsHelper.ShowDialogFormMainAndDispose(frm, this);
            return frm.IsSuccess ? frm.Entity : null;
        }
    }
}
