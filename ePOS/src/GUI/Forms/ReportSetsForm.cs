using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ePOS.GUI.Controls.Report;
using ReportDb.ReportsUI;
using StandardDataDb.Entities;
using StandardPure;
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
			var btnRun = new Button { Text = "Run report", Dock = DockStyle.Bottom, Height = 60 };
			btnRun.Click += (s, e) => RunCurrentReport();
			Controls.Add(reportsTab);
			Controls.Add(btnRun);
			Controls.Add(btnClose);
			CancelButton = btnClose;
			Load += (s, e) => reportsTab.Reload(ReportSets.List(null, true, "*"));
		}

		/// <summary>
		/// Runs the chosen report with the values of its filters and shows what the renderer
		/// makes of its data.
		/// </summary>
		private void RunCurrentReport()
		{
			try
			{
				var report = reportsTab.CurrentReport;
				var filterCtrls = reportsTab.CurrentFiltersTable?.GetFilterUserControls(false).ToList();
				if (report == null || filterCtrls == null || !filterCtrls.All(c => c.ValidateFields()))
					return;
				var reportUI = BaseReportUI.CreateReportUI(report, filterCtrls.Select(c => new ReportFilters(c.FilterType, c.GetValues().ToArray())).ToList());
				if (reportUI == null || !reportUI.Generate())
				{
					MessageBox.Show(this, "The report could not be generated", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				ReceiptPreviewForm.ShowPopup(reportUI.DisplayName, Encoding.UTF8.GetString(reportUI.SetLocalReport(null).Render("PDF")));
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(ReportSetsForm));
			}
		}
	}
}
