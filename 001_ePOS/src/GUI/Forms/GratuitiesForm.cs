using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of a gratuity: one button per active gratuity; ResultGratuity is the one tapped,
	/// null when cancelled.
	/// </summary>
	internal class GratuitiesForm : Form
	{
		public Gratuities ResultGratuity { get; private set; }

		public GratuitiesForm()
		{
			Text = "Gratuities";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 560);

			var list = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
			foreach (var gratuity in Gratuities.List(null, true))
			{
				var btn = new Button { Text = gratuity.name, Size = new Size(440, 60), Font = new Font("Verdana", 12F), Tag = gratuity };
				btn.Click += (s, e) => { ResultGratuity = (Gratuities)((Button)s).Tag; DialogResult = DialogResult.OK; };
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
