using System;
using System.Drawing;
using System.Windows.Forms;
using ReportDb.ReportsUI;
using StandardUtilities;

namespace ePOS.GUI.Forms
{
	/// <summary>
	/// Preview of a report: the report is generated first when it has not run yet, then shown as
	/// its text printout, modal by default. A modeless preview is disposed when the user closes
	/// it, whatever dispose says; there is no filter step to skip here.
	/// </summary>
	internal class ReportPreviewForm : Form
	{
		public ReportPreviewForm(BaseReportUI report)
		{
			Text = report.DisplayName;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(640, 720);

			var tbReport = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 10F), Text = report.Report2String(LType.NONE)?.Replace("\r\n", "\n").Replace("\n", "\r\n") };
			var btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, Height = 60, DialogResult = DialogResult.Cancel };
			btnClose.Click += (s, e) => Close();
			Controls.Add(tbReport);
			Controls.Add(btnClose);
			CancelButton = btnClose;
		}

		public static void Popup(BaseReportUI report, bool showAsDialog = true, bool dispose = true, bool skipRunFilter = false)
		{
			if (report == null)
				return;
			if (report.IsNotStarted && !report.Generate())
				return;
			var form = new ReportPreviewForm(report);
			if (showAsDialog)
			{
				GUIs.GUIsHelper.ShowDialogFormMainAndDispose(form);
				return;
			}
			form.Show();
		}
	}
}
