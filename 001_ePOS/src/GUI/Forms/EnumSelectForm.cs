using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of one value of an enum list (value, display text): one button per entry;
	/// ResultInt is the value tapped and IsSuccess is set, unless cancelled.
	/// </summary>
	internal class EnumSelectForm : Form
	{
		public bool IsSuccess { get; private set; }
		public int ResultInt { get; private set; }

		public EnumSelectForm(string title, IList<KeyValuePair<int, string>> items)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 560);

			var list = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
			foreach (var item in items)
			{
				var btn = new Button { Text = item.Value, Size = new Size(440, 60), Font = new Font("Verdana", 12F), Tag = item.Key };
				btn.Click += (s, e) => { ResultInt = (int)((Button)s).Tag; IsSuccess = true; DialogResult = DialogResult.OK; };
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
