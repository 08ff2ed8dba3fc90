/*
 * Base dialog for picking one entry: subclasses call AddChoice once per entry in their
 * constructor. Each button runs its action and then closes with OK, so the subclass's result is
 * set by the time the dialog returns. Cancel or Esc closes without running any action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Dialog of one button per choice and a Cancel button: tapping a choice runs its action and
	/// closes the dialog with OK.
	/// </summary>
	internal class ChoiceForm : DialogForm
	{
		readonly FlowLayoutPanel list;
		readonly Size buttonSize;
		readonly float fontSize;

		protected ChoiceForm(string title, Size clientSize, Size buttonSize, float fontSize, bool wrap = false)
			: base(title, clientSize)
		{
			this.buttonSize = buttonSize;
			this.fontSize = fontSize;

			// Without wrap the buttons form one scrolling column; with wrap they flow in rows.
			list = wrap ? new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(8) }
				: new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
			bottom.Controls.Add(btnCancel);
			Controls.Add(list);
			Controls.Add(bottom);
			CancelButton = btnCancel;
		}

		protected void AddChoice(string text, Action choose, bool bold = false)
		{
			// Bold marks one entry, for example the current one.
			var btn = new Button { Text = text, Size = buttonSize, Font = new Font("Verdana", fontSize, bold ? FontStyle.Bold : FontStyle.Regular) };
			btn.Click += (s, e) => { choose(); DialogResult = DialogResult.OK; };
			list.Controls.Add(btn);
		}
	}
}
