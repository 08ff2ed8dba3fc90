using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of one of the customer's active addresses (the order's current one in bold);
	/// ResultAddress is the one tapped, null when cancelled.
	/// </summary>
	internal class AddressesForm : Form
	{
		public Addresses ResultAddress { get; private set; }

		public AddressesForm(Customers customer, Guid? currentAddressId)
		{
			Text = customer?.name + ": Address";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(560, 560);

			// The customer's addresses may not be loaded with it, so they are read again.
			var addresses = customer == null ? null : (EntityHelper.IsInit(customer.addresses) ? customer : Customers.Get(null, customer.id, "addresses"))?.addresses;
			var list = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
			foreach (var address in EntityHelper.GetInitOrEmpty(addresses).Where(a => a.isactive))
			{
				var btn = new Button { Text = address.DeliveryAddressReceiptFormat, Size = new Size(520, 90), Font = new Font("Verdana", 11F, address.id == currentAddressId ? FontStyle.Bold : FontStyle.Regular), Tag = address };
				btn.Click += (s, e) => { ResultAddress = (Addresses)((Button)s).Tag; DialogResult = DialogResult.OK; };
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
