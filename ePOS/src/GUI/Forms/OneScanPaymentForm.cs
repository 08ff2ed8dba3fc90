using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;
using StandardUtilities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Performs a PayFast card payment line that was added as "not sent". No PayFast client is
	/// configured on this terminal, so the form only reports that the payment was not performed:
	/// ResultRR is an error and the caller leaves the line unsent.
	/// </summary>
	internal class OneScanPaymentForm : DialogForm
	{
		public RR ResultRR { get; private set; }

		public OneScanPaymentForm(Receipts receipt, RPayments rpayment)
			: base("PayFast", new Size(420, 160))
		{
			ResultRR = new RR("PayFast payment was not performed: no PayFast service is configured", true);

			var lInfo = new Label { Dock = DockStyle.Fill, Font = new Font("Verdana", 12F), TextAlign = ContentAlignment.MiddleCenter,
				Text = (rpayment?.total_brutto ?? 0m).ToString("C") + Environment.NewLine + ResultRR.Text };
			var btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, Height = 50, DialogResult = DialogResult.Cancel };
			Controls.Add(lInfo);
			Controls.Add(btnClose);
			CancelButton = btnClose;
		}
	}
}
