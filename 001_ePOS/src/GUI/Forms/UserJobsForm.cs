using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of the job to clock in for: one button per job of the employee; ResultUserJob is
	/// the one tapped, null when cancelled.
	/// </summary>
	internal class UserJobsForm : Form
	{
		public UserJobs ResultUserJob { get; private set; }

		public UserJobsForm(IEnumerable<UserJobs> userJobs)
		{
			Text = "Select Job";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 480);

			var list = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
			foreach (var job in userJobs.OrderBy(j => j.name))
			{
				var btn = new Button { Text = job.name, Size = new Size(440, 60), Font = new Font("Verdana", 12F), Tag = job };
				btn.Click += (s, e) => { ResultUserJob = (UserJobs)((Button)s).Tag; DialogResult = DialogResult.OK; };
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
