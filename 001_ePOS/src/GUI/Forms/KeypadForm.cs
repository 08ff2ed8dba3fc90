using System;
using System.Drawing;
using System.Windows.Forms;
using StandardUtilities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Text entry for the basket's input box: ResultText on OK (ResultSuccess). No function key
	/// is offered here, so ResultFn stays null and the caller only sets the text.
	/// </summary>
	internal class KeypadForm : Form
	{
		public bool ResultSuccess { get; private set; }
		public string ResultText { get; private set; }
		public FnNumbers? ResultFn { get; private set; }
		public string ResultFnArg1 { get; private set; }
		public string ResultFnArg2 { get; private set; }
		public string ResultFnArg3 { get; private set; }
		public bool ResultFnYesNo { get; private set; }

		public KeypadForm(string text)
		{
			Text = "Keyboard";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(520, 160);

			var tbText = new TextBox { Dock = DockStyle.Top, Font = new Font("Verdana", 16F), Text = text };
			var btnOk = new Button { Text = "OK", Size = new Size(140, 60), Dock = DockStyle.Right };
			var btnCancel = new Button { Text = "Cancel", Size = new Size(140, 60), Dock = DockStyle.Left, DialogResult = DialogResult.Cancel };
			btnOk.Click += (s, e) => { ResultText = tbText.Text; ResultSuccess = true; DialogResult = DialogResult.OK; };
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
			bottom.Controls.Add(btnOk);
			bottom.Controls.Add(btnCancel);
			Controls.Add(tbText);
			Controls.Add(bottom);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}
	}
}
