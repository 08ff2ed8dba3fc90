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
	internal class OnePaymentForm : Form
	{
		public decimal? ResultAmount { get; private set; }
		public string ResultHmsAccountId { get; private set; }
		public string ResultHmsSelectedPosting { get; private set; }
		public OutPayments ResultLyHmsOutPayment { get; private set; }

		public OnePaymentForm(FnNumbers fnnr, Receipts receipt, Payments payment, RPayments rpayment, decimal? amount, bool manual, Customers customer)
		{
			Text = payment?.name + (customer != null ? ": " + customer.name : "");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 220);

			var font = new Font("Verdana", 16F);
			var lDue = new Label { Dock = DockStyle.Top, Height = 40, Font = font, Text = "Due: " + receipt.total_rest_brutto.ToString("C") };
			var tbAmount = new TextBox { Dock = DockStyle.Top, Font = font, Text = (amount ?? receipt.total_rest_brutto).ToString("0.00") };

			var btnOk = new Button { Text = "OK", Size = new Size(140, 60), Dock = DockStyle.Right };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Left, DialogResult = DialogResult.Cancel };
			btnOk.Click += (s, e) =>
			{
				if (!decimal.TryParse(tbAmount.Text, out decimal value))
					return;
				ResultAmount = value;
				DialogResult = DialogResult.OK;
			};
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			bottom.Controls.Add(btnOk);
			bottom.Controls.Add(btnCancel);
			Controls.Add(tbAmount);
			Controls.Add(lDue);
			Controls.Add(bottom);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}
	}
}
