using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;
using StandardUtilities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of an employee from a list (clocked-in ones marked). With the clock buttons the
	/// form also hands back what to do with the chosen one (ResultFn: clock in or out, start or
	/// end a break); otherwise OK just picks.
	/// </summary>
	internal class EmployessForm : DialogForm
	{
		public bool ResultSuccess { get; private set; }
		public Users ResultUser { get; private set; }
		public FnNumbers ResultFn { get; private set; }

		public EmployessForm(string caption, Users selectedUser, IList<Users> users, bool showClockButtons = true)
			: base(caption, new Size(640, 560))
		{
			var lbUsers = new ListBox { Dock = DockStyle.Fill, Font = new Font("Verdana", 12F), IntegralHeight = false };
			foreach (var user in users)
				lbUsers.Items.Add(user.name + (user.IsClockedIn ? "  (clocked in)" : ""));
			if (selectedUser != null)
				lbUsers.SelectedIndex = users.ToList().FindIndex(u => u.id == selectedUser.id);

			var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8), FlowDirection = FlowDirection.RightToLeft };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(120, 60), DialogResult = DialogResult.Cancel };
			bottom.Controls.Add(btnCancel);
			Action<FnNumbers> choose = fn =>
			{
				if (lbUsers.SelectedIndex < 0)
					return;
				ResultUser = users[lbUsers.SelectedIndex];
				ResultFn = fn;
				ResultSuccess = true;
				DialogResult = DialogResult.OK;
			};
			if (showClockButtons)
			{
				foreach (var (text, fn) in new[] { ("Clock Out", FnNumbers.Clock_Out), ("Clock In", FnNumbers.Clock_In), ("End Break", FnNumbers.Clock_Break_End), ("Start Break", FnNumbers.Clock_Break_Start) })
				{
					var btn = new Button { Text = text, Size = new Size(110, 60) };
					btn.Click += (s, e) => choose(fn);
					bottom.Controls.Add(btn);
				}
			}
			else
			{
				var btnOk = new Button { Text = "OK", Size = new Size(120, 60) };
				btnOk.Click += (s, e) => choose(default(FnNumbers));
				bottom.Controls.Add(btnOk);
			}
			Controls.Add(lbUsers);
			Controls.Add(bottom);
			CancelButton = btnCancel;
		}
	}
}
