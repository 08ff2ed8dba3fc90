/*
 * Shows a printout string in a read-only monospaced text box with a Close button. Both ShowPopup
 * overloads open it modally through the main-form helper, and the Receipts overload first renders
 * the order with Print2String.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;
using StandardDataDb.Translate;
using StandardUtilities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// On-screen stand-in for a printer: shows a printout (a receipt, slip or ticket) as text.
	/// </summary>
	internal class ReceiptPreviewForm : Form
	{
		public ReceiptPreviewForm(string title, string content)
		{
			Text = title;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 640);

			// A multiline TextBox breaks lines only at CRLF. CRLF is first folded to LF so that
			// turning every LF into CRLF does not double existing pairs.
			var tbContent = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Font = new Font(FontFamily.GenericMonospace, 10F), Text = content?.Replace("\r\n", "\n").Replace("\n", "\r\n") };
			var btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, Height = 60, DialogResult = DialogResult.Cancel };
			Controls.Add(tbContent);
			Controls.Add(btnClose);
			CancelButton = btnClose;
		}

		public static void ShowPopup(string title, string content)
		{
			GUIs.GUIsHelper.ShowDialogFormMainAndDispose(new ReceiptPreviewForm(title, content));
		}

		public static void ShowPopup(Receipts receipt)
		{
			ShowPopup("Order " + receipt.Number, Print2String.Receipt2String(receipt, LType.NONE));
		}
	}
}
