using System;
using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Price (and quantity, or weight for a scale article) of an open-price item. ResultPrice and
	/// ResultQty are both set on OK and both null when cancelled.
	/// </summary>
	internal class OpenPriceForm : DialogForm
	{
		public decimal? ResultPrice { get; private set; }
		public decimal? ResultQty { get; private set; }

		public OpenPriceForm(string receiptItemName, decimal? defaultPrice, decimal? defaultQty, bool useScale)
			: base(receiptItemName, new Size(420, 260))
		{
			var font = new Font("Verdana", 14F);
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2, Padding = new Padding(8) };
			var tbPrice = new TextBox { Font = font, Dock = DockStyle.Fill, Text = defaultPrice?.ToString("0.00") };
			var tbQty = new TextBox { Font = font, Dock = DockStyle.Fill, Text = (defaultQty ?? 1m).ToString("0.###") };
			table.Controls.Add(new Label { Text = "Price:", Font = font, AutoSize = true }, 0, 0);
			table.Controls.Add(tbPrice, 1, 0);
			table.Controls.Add(new Label { Text = useScale ? "Weight:" : "Qty:", Font = font, AutoSize = true }, 0, 1);
			table.Controls.Add(tbQty, 1, 1);

			AcceptButton = AddOkCancel("OK", (s, e) =>
			{
				// Both values must read as numbers and the quantity must not be zero.
				if (!decimal.TryParse(tbPrice.Text, out decimal price) || !decimal.TryParse(tbQty.Text, out decimal qty) || qty == decimal.Zero)
					return;
				ResultPrice = price;
				ResultQty = qty;
				DialogResult = DialogResult.OK;
			}, table);
		}
	}
}
