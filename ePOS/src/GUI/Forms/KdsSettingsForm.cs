/*
 * Lets the user pick how many kitchen-screen tickets go across and down, from 1 to 10 each, and
 * stores both as integer settings of this cash register when Save is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using StandardDataDb.Entities;
using StandardDataDb.Provider;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// The kitchen screen's layout for this station: how many tickets across and down (the
	/// kdscolumns and kdsrows settings of its cash register).
	/// </summary>
	internal class KdsSettingsForm : DialogForm
	{
		public KdsSettingsForm()
			: base("KDS Settings", new Size(420, 240))
		{
			var font = new Font("Verdana", 14F);
			var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2, Padding = new Padding(8) };
			// The stored value is clamped to 1–10 first (a stored 0 shows as 1, 15 as 10), because
			// NumericUpDown throws when Value is set outside Minimum..Maximum.
			var nudColumns = new NumericUpDown { Font = font, Minimum = 1, Maximum = 10, Value = Math.Min(10, Math.Max(1, AppSetts.KdsColumns)) };
			var nudRows = new NumericUpDown { Font = font, Minimum = 1, Maximum = 10, Value = Math.Min(10, Math.Max(1, AppSetts.KdsRows)) };
			table.Controls.Add(new Label { Text = "Columns:", Font = font, AutoSize = true }, 0, 0);
			table.Controls.Add(nudColumns, 1, 0);
			table.Controls.Add(new Label { Text = "Rows:", Font = font, AutoSize = true }, 0, 1);
			table.Controls.Add(nudRows, 1, 1);

			AddOkCancel("Save", (s, e) =>
			{
				// The 1–10 range of the controls keeps the saved values within that range.
				AppSetts.SetInt(null, "kdscolumns", (int)nudColumns.Value, DbVars.cashregister);
				AppSetts.SetInt(null, "kdsrows", (int)nudRows.Value, DbVars.cashregister);
				DialogResult = DialogResult.OK;
			}, table);
		}
	}
}
