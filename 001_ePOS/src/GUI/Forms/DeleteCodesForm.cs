using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of the void reason: one button per active delete code; ResultDeleteCode is the one
	/// tapped, null when cancelled.
	/// </summary>
	internal class DeleteCodesForm : Form
	{
		public DeleteCodes ResultDeleteCode { get; private set; }

		public DeleteCodesForm()
		{
			Text = "Void Reason";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 560);

			var list = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
			foreach (var code in DeleteCodes.List(null, true))
			{
				var btn = new Button { Text = code.name, Size = new Size(440, 60), Font = new Font("Verdana", 12F), Tag = code };
				btn.Click += (s, e) => { ResultDeleteCode = (DeleteCodes)((Button)s).Tag; DialogResult = DialogResult.OK; };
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
