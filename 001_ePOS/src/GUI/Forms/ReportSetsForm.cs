using System;
using System.Drawing;
using System.Windows.Forms;
using ePOS.GUI.Controls.Report;
using StandardDataDb.Entities;
using StandardUtilities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// The flash reports: the report sets the user may see, one tab each (ReportsTab), each
	/// report run with its filters from there.
	/// </summary>
	internal class ReportSetsForm : Form
	{
		private readonly ReportsTab reportsTab;

		public ReportSetsForm()
		{
			Text = "Reports";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(1000, 720);

			reportsTab = new ReportsTab { Dock = DockStyle.Fill };
			var btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, Height = 60, DialogResult = DialogResult.Cancel };
			btnClose.Click += (s, e) => Close();
			Controls.Add(reportsTab);
			Controls.Add(btnClose);
			CancelButton = btnClose;
			Load += (s, e) => reportsTab.Reload(ReportSets.List(null));
		}
	}
}
