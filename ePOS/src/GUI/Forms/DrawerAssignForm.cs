using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GUIs.Common.Popup;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Assigns a cash drawer of this register to a clocked-in employee, or takes it back:
	/// choose the employee and the drawer, then Assign or Unassign.
	/// </summary>
	internal class DrawerAssignForm : DialogForm
	{
		public DrawerAssignForm()
			: base("Cash Drawer Assign", new Size(640, 480))
		{
			var font = new Font("Verdana", 12F);
			var users = Users.List(null, true, null).ToList();
			var lbUsers = new ListBox { Dock = DockStyle.Fill, Font = font, IntegralHeight = false };
			foreach (var user in users)
				lbUsers.Items.Add(user.name);
			var lbDrawers = new ListBox { Dock = DockStyle.Right, Width = 240, Font = font, IntegralHeight = false };
			foreach (Clockins.DrawerOption option in Enum.GetValues(typeof(Clockins.DrawerOption)))
				lbDrawers.Items.Add(option);

			var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8), FlowDirection = FlowDirection.RightToLeft };
			var btnClose = new Button { Text = "Close", Size = new Size(120, 60), DialogResult = DialogResult.Cancel };
			bottom.Controls.Add(btnClose);
			foreach (var (text, fn) in new[] { ("Unassign", FnNumbers.CashDrawer_Unassign), ("Assign", FnNumbers.CashDrawer_Assign) })
			{
				var btn = new Button { Text = text, Size = new Size(120, 60) };
				btn.Click += (s, e) =>
				{
					if (lbUsers.SelectedIndex < 0 || lbDrawers.SelectedItem == null)
						return;
					// The signed-in user goes as DbVars.user, so its clock-in in memory (that F12 reads) takes the drawer.
					var user = users[lbUsers.SelectedIndex].id == DbVars.user.id ? DbVars.user : users[lbUsers.SelectedIndex];
					RR rr = DbRestaurant.AssignUnassignCashDrawer(null, fn, user, (Clockins.DrawerOption)lbDrawers.SelectedItem, DbVars.cashregister);
					MsgForm.ShowPopup(rr.GetText() ?? text + " done", rr.IsNotOk());
				};
				bottom.Controls.Add(btn);
			}
			Controls.Add(lbUsers);
			Controls.Add(lbDrawers);
			Controls.Add(bottom);
			CancelButton = btnClose;
		}
	}
}
