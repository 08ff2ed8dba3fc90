/*
 * Edits a text by touch in a modal popup. ShowPopup builds the form, shows it over the owner that
 * GUIsHelper picks, disposes it and hands back the text. TouchKeyboardPopup lays out a title, an
 * input line and a TouchKeyboard. Each key press reaches Keyboard_OnUserKeyPressed as a string,
 * which either edits the input line at its caret or sets DialogResult to end the dialog.
 * TouchKeyboard fills a table with one button per character and adds a bottom row of command keys.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GUIs.Keyboard.Touch {
	/// <summary>
	/// Popup with an input line and an on-screen keyboard (letters or a number pad) for editing a
	/// text by touch.
	/// </summary>
	public class TouchKeyboardPopup : Form {
		private readonly TextBox tbInput;
		private readonly bool omitAutomaticUppercase;

		public TouchKeyboardPopup(string title, string inputValue, bool numericOnly = false, bool omitAutomaticUppercase = true) {
			this.omitAutomaticUppercase = omitAutomaticUppercase;
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			// The number pad has three columns, so it gets a narrow window; the letter keyboard
			// has ten.
			ClientSize = numericOnly ? new Size(320, 420) : new Size(760, 400);

			var lTitle = new Label { Name = "lTitle", Text = title, Dock = DockStyle.Top, Height = 40, Font = new Font("Verdana", 11F, FontStyle.Bold), UseMnemonic = false };
			tbInput = new TextBox { Name = "tbInput", Text = inputValue ?? string.Empty, Dock = DockStyle.Top, Font = new Font("Verdana", 16F) };
			var keyboard = new TouchKeyboard(numericOnly) { Dock = DockStyle.Fill };
			keyboard.OnUserKeyPressed += Keyboard_OnUserKeyPressed;
			// Docked controls are laid out from the last one added: the label takes the top, the
			// input line goes below it, and the keyboard fills the rest.
			Controls.Add(keyboard);
			Controls.Add(tbInput);
			Controls.Add(lTitle);
			// Puts the caret after the existing text, so that keys append to it.
			tbInput.SelectionStart = tbInput.TextLength;
		}

		public string Result => tbInput.Text;

		/// <summary>
		/// "\b" deletes before the caret, "\r" accepts, "\x1b" cancels; anything else is typed at
		/// the caret. Unless automatic uppercase is omitted, a letter typed into an empty line is
		/// made uppercase.
		/// </summary>
		private void Keyboard_OnUserKeyPressed(object sender, TKeyboardEventArgs e) {
			var key = e.keyPressed;
			if (string.IsNullOrEmpty(key))
				return;
			switch (key) {
				case "\r":
					// Setting DialogResult on a modal form closes it, and ShowDialog returns this
					// value.
					DialogResult = DialogResult.OK;
					return;
				case "\x1b":
					DialogResult = DialogResult.Cancel;
					return;
				case "\b":
					// With a selection, Backspace removes the selection. Otherwise it removes the
					// character before the caret and sets the caret again after the text is
					// replaced, e.g. "abc" with the caret at 2 becomes "ac" with the caret at 1.
					if (tbInput.SelectionLength > 0)
						tbInput.SelectedText = string.Empty;
					else if (tbInput.SelectionStart > 0) {
						int pos = tbInput.SelectionStart - 1;
						tbInput.Text = tbInput.Text.Remove(pos, 1);
						tbInput.SelectionStart = pos;
					}
					return;
			}
			// Example: with automatic uppercase on, tapping q on an empty line gives Q, and the
			// next q stays lowercase.
			if (!omitAutomaticUppercase && tbInput.TextLength == 0)
				key = key.ToUpperInvariant();
			// Assigning SelectedText replaces any selection with the key, or inserts it at the
			// caret.
			tbInput.SelectedText = key;
		}

		/// <summary>
		/// Shows the popup; true with the edited text in result when accepted, else false with
		/// result holding the input value unchanged.
		/// </summary>
		public static bool ShowPopup(string title, string inputValue, out string result, bool numericOnly = false, bool omitAutomaticUppercase = true) {
			var form = new TouchKeyboardPopup(title, inputValue, numericOnly, omitAutomaticUppercase);
			var ok = GUIsHelper.ShowDialogFormMainAndDispose(form) == DialogResult.OK;
			result = ok ? form.Result : inputValue;
			return ok;
		}
	}

	/// <summary>
	/// The keys of the popup: a letter keyboard with Shift and Caps Lock, or a number pad.
	/// </summary>
	internal class TouchKeyboard : TKeyboardBase {
		private static readonly string[] LetterRows = { "1234567890", "qwertyuiop", "asdfghjkl", "zxcvbnm,.-" };
		private static readonly string[] LetterRowsShift = { "!\"#$%&/()=", "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM;:_" };
		private static readonly string[] NumberRows = { "789", "456", "123", "0.-" };

		public TouchKeyboard(bool numericOnly) {
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, Name = "tableKeys" };
			var rows = numericOnly ? NumberRows : LetterRows;
			// The first row's length sets the column count, so a shorter row such as "asdfghjkl"
			// leaves its last cell empty. The extra row holds the command keys.
			int columns = rows[0].Length;
			table.ColumnCount = columns;
			table.RowCount = rows.Length + 1;
			for (int c = 0; c < columns; c++)
				table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / columns));
			for (int r = 0; r <= rows.Length; r++)
				table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / (rows.Length + 1)));
			for (int r = 0; r < rows.Length; r++)
				for (int c = 0; c < rows[r].Length; c++) {
					var plain = rows[r][c].ToString();
					// The number pad has no shifted layer, so each of its keys sends the same
					// character either way.
					var shifted = numericOnly ? plain : LetterRowsShift[r][c].ToString();
					table.Controls.Add(NewKey(plain, plain, shifted), c, r);
				}
			TKeyboardKey shift = null, caps = null;
			int col = 0;
			if (!numericOnly) {
				// Shift and Caps send no text, so NewKey gives them no typing handler; their own
				// click handlers are attached instead.
				shift = NewKey("Shift", null, null);
				shift.IsShift = true;
				shift.Click += tKeyShift_Click;
				table.Controls.Add(shift, col++, rows.Length);
				caps = NewKey("Caps", null, null);
				caps.IsCapslook = true;
				caps.Click += tKeyCapslock_Click;
				table.Controls.Add(caps, col++, rows.Length);
				var space = NewKey("Space", " ", " ");
				table.Controls.Add(space, col, rows.Length);
				// Space takes the columns left over by Shift, Caps, <-, Esc and OK: with 10
				// columns it spans 4, columns 2 to 5.
				table.SetColumnSpan(space, columns - 6);
				col += columns - 6;
			}
			table.Controls.Add(NewKey("<-", "\b", "\b"), col++, rows.Length);
			if (!numericOnly)
				table.Controls.Add(NewKey("Esc", "\x1b", "\x1b"), col++, rows.Length);
			var enter = NewKey("OK", "\r", "\r");
			table.Controls.Add(enter, col, rows.Length);
			// OK fills the rest of the row: columns 8 and 9 on the letter keyboard, and columns 1
			// and 2 on the number pad.
			table.SetColumnSpan(enter, columns - col);
			SetFlagButtons(shift, null, caps, null, null);
			BackColor = Color.DimGray;
			Controls.Add(table);
		}

		private TKeyboardKey NewKey(string caption, string key, string keyShift) {
			var btn = new TKeyboardKey {
				Text = caption,
				TextKey = key,
				TextKeyS = keyShift,
				TextKeyA = key,
				TextKeySA = keyShift,
				Dock = DockStyle.Fill,
				Margin = new Padding(2),
				ForeColor = Color.White,
				BackColor = Color.Black,
				FlatStyle = FlatStyle.Flat,
				Font = new Font("Verdana", 12F, FontStyle.Bold),
				UseMnemonic = false,
				TabStop = false,
			};
			// Only keys that send text get the typing click handler.
			if (key != null)
				btn.Click += tKey0_Click;
			return btn;
		}
	}
}
