using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;
using StandardUtilities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Amount of one payment line: starts from the given amount, else (adding a payment) from the
	/// rest due of the order. ResultAmount is null when cancelled. Hotel (HMS) postings are not
	/// chosen here, so their results stay null.
	/// </summary>
	internal class OnePaymentForm : DialogForm
	{
		public decimal? ResultAmount { get; private set; }
		public string ResultHmsAccountId { get; private set; }
		public string ResultHmsSelectedPosting { get; private set; }
		public OutPayments ResultLyHmsOutPayment { get; private set; }

		public OnePaymentForm(FnNumbers fnnr, Receipts receipt, Payments payment, RPayments rpayment, decimal? amount, bool manual, Customers customer)
			: base(payment?.name + (customer != null ? ": " + customer.name : ""), new Size(420, 220))
		{
			var font = new Font("Verdana", 16F);
			var lDue = new Label { Dock = DockStyle.Top, Height = 40, Font = font, Text = "Due: " + receipt.total_rest_brutto.ToString("C") };
			var tbAmount = new TextBox { Dock = DockStyle.Top, Font = font, Text = (amount ?? receipt.total_rest_brutto).ToString("0.00") };

			AcceptButton = AddOkCancel("OK", (s, e) =>
			{
				if (!decimal.TryParse(tbAmount.Text, out decimal value))
					return;
				ResultAmount = value;
				DialogResult = DialogResult.OK;
			}, tbAmount, lDue);
		}
	}
}
