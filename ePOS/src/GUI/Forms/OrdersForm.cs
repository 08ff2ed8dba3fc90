using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Picks one of the open orders (checks) of the table: ResultReceipt is the order tapped, or
	/// null when closed; with the "All" button ResultAll is set instead. For a switch the current
	/// order is left out of the list and there is no "All" button.
	/// </summary>
	internal class OrdersForm : DialogForm
	{
		public Receipts ResultReceipt { get; private set; }
		public bool ResultAll { get; private set; }

		public OrdersForm(IList<Receipts> receipts, Receipts currentReceipt)
			: this("Select Order:", receipts, currentReceipt, false)
		{
		}

		public OrdersForm(string title, IList<Receipts> receipts, Receipts currentReceipt, bool isSwitch, bool showDesk = false, bool showTotal = true)
			: base(title, new Size(480, 560))
		{
			var list = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
			foreach (Receipts r in receipts.Where(r => !isSwitch || r != currentReceipt).OrderBy(r => r.guestnr))
			{
				string text = "Order " + r.guestnr + (showDesk ? "  " + (r.desk == null ? r.descr : r.DeskAndSeatName) : "") + (showTotal ? "  " + r.total_brutto.ToString("C") : "");
				var btn = new Button { Text = text, Size = new Size(440, 60), Font = new Font("Verdana", 12F, r == currentReceipt ? FontStyle.Bold : FontStyle.Regular), Tag = r };
				btn.Click += (s, e) => { ResultReceipt = (Receipts)((Button)s).Tag; DialogResult = DialogResult.OK; };
				list.Controls.Add(btn);
			}

			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
			bottom.Controls.Add(btnCancel);
			if (!isSwitch)
			{
				var btnAll = new Button { Text = "All", Size = new Size(140, 60), Dock = DockStyle.Left };
				btnAll.Click += (s, e) => { ResultAll = true; DialogResult = DialogResult.OK; };
				bottom.Controls.Add(btnAll);
			}
			Controls.Add(list);
			Controls.Add(bottom);
			CancelButton = btnCancel;
		}
	}
}
