using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Transfer of the open tables (or tabs) of one employee to another, who must be clocked in.
	/// All of the source employee's tables or tabs go: ResultTables and ResultTabs stay null,
	/// which the transfer reads as "all".
	/// </summary>
	internal class TransferUserForm : DialogForm
	{
		public bool ResultSuccess { get; private set; }
		public Users ResultUserFrom { get; private set; }
		public Users ResultUserTo { get; private set; }
		public List<Receipts> ResultTabs { get; private set; }
		public List<Desks> ResultTables { get; private set; }

		public TransferUserForm(bool transferTables)
			: base(transferTables ? "Transfer Tables" : "Transfer Tabs", new Size(640, 520))
		{
			var font = new Font("Verdana", 12F);
			var lbFrom = new ListBox { Dock = DockStyle.Fill, Font = font, IntegralHeight = false, DisplayMember = "name" };
			var lbTo = new ListBox { Dock = DockStyle.Fill, Font = font, IntegralHeight = false, DisplayMember = "name" };
			foreach (var user in Users.List(null, null, null))
				lbFrom.Items.Add(user);
			foreach (var user in Users.List(null, true, null))
				lbTo.Items.Add(user);
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2, Padding = new Padding(8) };
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			table.RowStyles.Add(new RowStyle(SizeType.Absolute, 36));
			table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			table.Controls.Add(new Label { Text = "From:", Font = font, Dock = DockStyle.Fill }, 0, 0);
			table.Controls.Add(new Label { Text = "To (clocked in):", Font = font, Dock = DockStyle.Fill }, 1, 0);
			table.Controls.Add(lbFrom, 0, 1);
			table.Controls.Add(lbTo, 1, 1);

			AddOkCancel("Transfer", (s, e) =>
			{
				// Both employees must be chosen and differ.
				var from = lbFrom.SelectedItem as Users;
				var to = lbTo.SelectedItem as Users;
				if (from == null || to == null || from.id == to.id)
					return;
				ResultUserFrom = from;
				ResultUserTo = to;
				ResultSuccess = true;
				DialogResult = DialogResult.OK;
			}, table);
		}
	}
}
