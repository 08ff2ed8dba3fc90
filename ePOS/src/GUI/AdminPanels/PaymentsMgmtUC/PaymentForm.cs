using StandardDataDb.Entities;
using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.AdminPanels.PaymentsMgmtUC
{
    /// <summary>
    /// Edit form of a payment method (PaymentsUC); Payment is the stored entity when IsSuccess.
    /// The property grid shows the currency read-only, so it is picked from the stored currencies
    /// in the list above it.
    /// </summary>
    internal class PaymentForm : EntityEditForm<Payments>
    {
        public PaymentForm(GlobalUserControl.FormMode mode, Payments ent, EntityUserControl<Payments> uc)
            : base(mode, ent, uc)
        {
            var currencies = Currencies.List(null);
            var cbCurrency = new ComboBox { Name = "cbCurrency", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = nameof(Currencies.NameWithSymbol) };
            cbCurrency.Items.AddRange(currencies.ToArray());
            cbCurrency.SelectedItem = currencies.FirstOrDefault(c => c.id == Entity.CurrencyId);
            cbCurrency.SelectedIndexChanged += (s, e) =>
            {
                Entity.currency = (Currencies)cbCurrency.SelectedItem;
                Controls.OfType<PropertyGrid>().Single().Refresh();
            };
            Controls.Add(cbCurrency);
            Controls.Add(new Label { Text = "Currency", Dock = DockStyle.Top, Height = 20 });
        }

        public Payments Payment => Entity;
    }
}
