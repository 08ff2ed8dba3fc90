using StandardDataDb.Entities;

namespace ePOS.GUI.AdminPanels.PaymentsMgmtUC
{
    /// <summary>
    /// Edit form of a payment method (PaymentsUC); Payment is the stored entity when IsSuccess.
    /// </summary>
    internal class PaymentForm : EntityEditForm<Payments>
    {
        public PaymentForm(GlobalUserControl.FormMode mode, Payments ent, EntityUserControl<Payments> uc)
            : base(mode, ent, uc)
        {
        }

        public Payments Payment => Entity;
    }
}
