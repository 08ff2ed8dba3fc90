using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Choice of a kitchen note: one button per active kitchen note; ResultKitchenNoteArticle is
	/// the one tapped, null when cancelled.
	/// </summary>
	internal class KitchenMsgForm : Form
	{
		public Articles ResultKitchenNoteArticle { get; private set; }

		public KitchenMsgForm()
		{
			Text = "Kitchen Notes";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(720, 560);

			var list = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(8) };
			foreach (var note in Articles.ListKitchenNotes(null, true))
			{
				var btn = new Button { Text = note.name, Size = new Size(160, 80), Font = new Font("Verdana", 11F), Tag = note };
				btn.Click += (s, e) => { ResultKitchenNoteArticle = (Articles)((Button)s).Tag; DialogResult = DialogResult.OK; };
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
