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
	internal class KeypadForm : DialogForm
	{
		public bool ResultSuccess { get; private set; }
		public string ResultText { get; private set; }
		public FnNumbers? ResultFn { get; private set; }
		public string ResultFnArg1 { get; private set; }
		public string ResultFnArg2 { get; private set; }
		public string ResultFnArg3 { get; private set; }
		public bool ResultFnYesNo { get; private set; }

		public KeypadForm(string text)
			: base("Keyboard", new Size(520, 160))
		{
			var tbText = new TextBox { Dock = DockStyle.Top, Font = new Font("Verdana", 16F), Text = text };
			AcceptButton = AddOkCancel("OK", (s, e) => { ResultText = tbText.Text; ResultSuccess = true; DialogResult = DialogResult.OK; }, tbText);
		}
	}
}
