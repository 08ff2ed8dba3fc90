/*
 * Read-only dialog listing each cashup of this register, or of no register, one text line each,
 * highest number first.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using StandardDataDb.Entities;
using StandardDataDb.Provider;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// History of this register's cash drawers: each cashup with its drawer, status and dates,
	/// newest first.
	/// </summary>
	internal class DrawerHistoryForm : Form
	{
		public DrawerHistoryForm()
		{
			Text = "Cash Drawer History";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(720, 560);

			// A cashup with no DrawerCrNr is listed on every register.
			var lines = Cashups.List(null).Where(c => c.DrawerCrNr == null || c.DrawerCrNr == DbVars.CRNR).OrderByDescending(c => c.nr)
				.Select(c => $"#{c.nr}  {c.DrawerPOSDisplay}  {c.StatusName}  checked out {c.checkedout:g}  counted {c.counted:g}");
			// Lines are joined with CRLF, which the multiline TextBox needs to break lines.
			var tbHistory = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Font = new Font("Verdana", 11F), Text = string.Join("\r\n", lines) };
			var btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, Height = 60, DialogResult = DialogResult.Cancel };
			Controls.Add(tbHistory);
			Controls.Add(btnClose);
			CancelButton = btnClose;
		}
	}
}
