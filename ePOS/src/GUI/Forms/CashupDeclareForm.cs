using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Declaration of a drawer cashup: the counted amount per payment (the expected amount shown
	/// beside it when allowed, and filled in when the setting asks for it). ResultCachupPayments
	/// holds one line per payment on OK (IsSuccess). Reviewing the order history is not offered
	/// from this form.
	/// </summary>
	internal class CashupDeclareForm : DialogForm
	{
		public bool IsSuccess { get; private set; }
		public List<CashupPayments> ResultCachupPayments { get; private set; }

		public CashupDeclareForm(Cashups cashup, Dictionary<Payments, decimal> dictExpected, bool showExpectedAmounts, int? setExpectedAmounts, bool allowReviewOrderHistory)
			: base("Declare Cashup #" + cashup.name, new Size(560, 560))
		{
			var font = new Font("Verdana", 12F);
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, AutoScroll = true, Padding = new Padding(8) };
			var boxes = new List<(Payments, TextBox)>();
			foreach (var payment in Payments.List(null, true).OrderBy(p => p.name))
			{
				decimal? expected = dictExpected != null && dictExpected.Any(kv => kv.Key.id == payment.id) ? dictExpected.First(kv => kv.Key.id == payment.id).Value : (decimal?)null;
				var tb = new TextBox { Font = font, Width = 160, Text = setExpectedAmounts.GetValueOrDefault() != 0 && expected.HasValue ? expected.Value.ToString("0.00") : "" };
				table.Controls.Add(new Label { Text = payment.name, Font = font, AutoSize = true });
				table.Controls.Add(tb);
				table.Controls.Add(new Label { Text = showExpectedAmounts && expected.HasValue ? "expected " + expected.Value.ToString("C") : "", Font = font, AutoSize = true });
				boxes.Add((payment, tb));
			}

			AddOkCancel("Declare", (s, e) =>
			{
				// An empty box counts as zero; anything else must read as an amount.
				var result = new List<CashupPayments>();
				foreach (var (payment, tb) in boxes)
				{
					decimal amount = 0m;
					if (tb.Text.Trim().Length > 0 && !decimal.TryParse(tb.Text, out amount))
						return;
					result.Add(new CashupPayments(cashup, payment, amount));
				}
				ResultCachupPayments = result;
				IsSuccess = true;
				DialogResult = DialogResult.OK;
			}, table);
		}
	}
}
