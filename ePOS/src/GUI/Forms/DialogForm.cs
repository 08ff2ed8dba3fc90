using System;
using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Fixed-size dialog centred on its owner, out of the taskbar.
	/// </summary>
	internal class DialogForm : Form
	{
		protected DialogForm(string title, Size clientSize)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = clientSize;
		}

		/// <summary>
		/// Adds the content controls and a bottom bar of an OK button (right) and Cancel (left);
		/// ok runs on the OK tap and closes the dialog itself. Returns the OK button.
		/// </summary>
		protected Button AddOkCancel(string okText, EventHandler ok, params Control[] content)
		{
			var btnOk = new Button { Text = okText, Size = new Size(140, 60), Dock = DockStyle.Right };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Left, DialogResult = DialogResult.Cancel };
			btnOk.Click += ok;
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			bottom.Controls.Add(btnOk);
			bottom.Controls.Add(btnCancel);
			Controls.AddRange(content);
			Controls.Add(bottom);
			CancelButton = btnCancel;
			return btnOk;
		}
	}
}
