using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Read-only view of an order's basket (items with their modifiers, and the totals). With
	/// reloadReceipt the order is read again with its items, as the floor keeps it without them.
	/// </summary>
	internal class ReceiptBasketForm : Form
	{
		public ReceiptBasketForm(string title, Receipts receipt, bool reloadReceipt)
		{
			Text = title;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 600);

			if (reloadReceipt)
				receipt = Receipts.Get(null, receipt.id, "ritems") ?? receipt;
			var lines = receipt.ritems.Where(i => i.IsActiveStatus).OrderBy(i => i.displayweight)
				.Select(i => (i.IsParent ? "" : "   ") + i.total_measure.ToString("0.###") + " x " + i.articlename + "  " + i.total_brutto.ToString("C"))
				.Concat(new[] { "", "Total: " + receipt.total_brutto.ToString("C") });
			var tbBasket = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Font = new Font("Verdana", 11F), Text = string.Join("\r\n", lines) };
			var btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, Height = 60, DialogResult = DialogResult.Cancel };
			Controls.Add(tbBasket);
			Controls.Add(btnClose);
			CancelButton = btnClose;
		}
	}
}
