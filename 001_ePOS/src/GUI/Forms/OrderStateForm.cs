using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of the order's new state: one button per active order state (the current one in
	/// bold); ResultOrderState is the one tapped, null when cancelled.
	/// </summary>
	internal class OrderStateForm : Form
	{
		public OrderStates ResultOrderState { get; private set; }

		public OrderStateForm(Receipts receipt, string title)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 560);

			var list = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
			foreach (var os in OrderStates.List(null, true))
			{
				var btn = new Button { Text = os.name, Size = new Size(440, 60), Font = new Font("Verdana", 12F, os.id == receipt.orderstate?.id ? FontStyle.Bold : FontStyle.Regular), Tag = os };
				btn.Click += (s, e) => { ResultOrderState = (OrderStates)((Button)s).Tag; DialogResult = DialogResult.OK; };
				list.Controls.Add(btn);
			}
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
			bottom.Controls.Add(btnCancel);
			Controls.Add(list);
			Controls.Add(bottom);
			CancelButton = btnCancel;
		}
	}
}
