/*
 * Shows one order's details as read-only text above four customer fields, and on OK writes back
 * only the customer fields that changed. The constructor builds the text from the order header,
 * its active items sorted by display weight, and its active payments. AddField puts each label and
 * text box into one row of the bottom table and hands the box back. The OK handler compares each
 * box with the order's current value and calls the matching DbOrder setter in a fixed order: name,
 * mobile, address, instructions.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Details of one order: number, table or tab, employee, totals, items and payments; with
	/// editCustomer the customer fields of the order (name, mobile, address, instructions) can be
	/// changed and are saved on OK.
	/// </summary>
	internal class ReceiptDetailsForm : DialogForm
	{
		public ReceiptDetailsForm(Receipts receipt, bool editCustomer)
			: base("Order " + receipt.Number, new Size(560, 640))
		{
			var font = new Font("Verdana", 11F);
			// Child items (not IsParent) are indented by three spaces, and quantities show up to
			// three decimals, so 1.5 gives "1.5 x" and 2 gives "2 x". The empty string leaves a
			// blank line between the header and the items.
			var details = string.Join("\r\n", new[]
			{
				"Order: " + receipt.Number + "  " + receipt.TabTagTableNrInfo,
				"Employee: " + receipt.UserName,
				"Total: " + receipt.total_brutto.ToString("C") + "   Due: " + receipt.total_rest_brutto.ToString("C"),
				"",
			}.Concat(receipt.ritems.Where(i => i.IsActiveStatus).OrderBy(i => i.displayweight).Select(i => (i.IsParent ? "" : "   ") + i.total_measure.ToString("0.###") + " x " + i.articlename + "  " + i.total_brutto.ToString("C")))
			 .Concat(receipt.rpayments.Where(p => p.IsActiveStatus).Select(p => "Paid " + p.PaymentName + "  " + p.total_brutto.ToString("C"))));
			var tbDetails = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Font = font, Text = details };

			// Enabled follows editCustomer, so without it the customer fields are shown but cannot
			// be changed. The fixed 140 px first column holds the labels.
			var table = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 150, ColumnCount = 2, RowCount = 4, Enabled = editCustomer };
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			var tbName = AddField(table, 0, "Customer:", receipt.deliverycustomername, font);
			var tbMobile = AddField(table, 1, "Mobile:", receipt.deliverymobile, font);
			var tbAddress = AddField(table, 2, "Address:", receipt.deliveryaddress, font);
			var tbInstr = AddField(table, 3, "Instructions:", receipt.deliveryinstr, font);

			AddOkCancel("OK", (s, e) =>
			{
				// Only changed fields are saved, each through its own order call (with audit trail).
				if (editCustomer)
				{
					RR rr = null;
					// A null stored value counts as empty, so an untouched empty field triggers no
					// save. Each later check also needs rr.IsOk(), so after a failed setter the
					// remaining fields are not saved.
					if (tbName.Text != (receipt.deliverycustomername ?? "")) rr = DbOrder.SetDeliveryCustomerName(null, receipt, tbName.Text);
					if (rr.IsOk() && tbMobile.Text != (receipt.deliverymobile ?? "")) rr = DbOrder.SetDeliveryMobile(null, receipt, tbMobile.Text);
					if (rr.IsOk() && tbAddress.Text != (receipt.deliveryaddress ?? "")) rr = DbOrder.SetDeliveryAddress(null, receipt, tbAddress.Text);
					if (rr.IsOk() && tbInstr.Text != (receipt.deliveryinstr ?? "")) rr = DbOrder.SetDeliveryInstructions(null, receipt, tbInstr.Text);
					if (rr.IsNotOk())
					{
						// The form stays open so the user can retry. Fields already saved before
						// the failure are not undone.
						GUIs.Common.Popup.MsgForm.ShowPopup(rr.GetText(), true);
						return;
					}
				}
				DialogResult = DialogResult.OK;
			}, tbDetails, table);
		}

		/// <summary>
		/// Fills one row: the label in column 0 and the text box in column 1. A null value shows as
		/// empty, matching how the OK handler compares.
		/// </summary>
		private static TextBox AddField(TableLayoutPanel table, int row, string label, string value, Font font)
		{
			var tb = new TextBox { Dock = DockStyle.Fill, Font = font, Text = value ?? "" };
			table.Controls.Add(new Label { Text = label, Font = font, Dock = DockStyle.Fill }, 0, row);
			table.Controls.Add(tb, 1, row);
			return tb;
		}
	}
}
