using StandardPure;
using StandardUtilities;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GUIs.Common.All
{
    /// <summary>
    /// Small window showing the step a long job is on; the job runs from the caller's Load or
    /// Shown handler and closes the form when done. SetProgress may be called from any thread.
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly Label lText;
        private readonly ProgressBar progressBar;
        private readonly bool showCounts;

        /// <summary>
        /// The job's result, for the caller to read after the form closes.
        /// </summary>
        public RR rr;

        /// <param name="topMost">keeps the window above other windows</param>
        /// <param name="showCounts">shows "current / total" as a filling bar; otherwise the bar
        /// only runs</param>
        public ProgressForm(bool topMost = true, bool showCounts = false)
        {
            this.showCounts = showCounts;
            Text = "Please wait...";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = topMost;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 110);
            lText = new Label { Name = "lText", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Verdana", 10F, FontStyle.Bold), UseMnemonic = false };
            progressBar = new ProgressBar { Name = "progressBar", Dock = DockStyle.Bottom, Height = 24, Style = ProgressBarStyle.Marquee };
            Controls.Add(lText);
            Controls.Add(progressBar);
        }

        public void SetProgress(string text, int? current = null, int? total = null)
        {
            CtrlHelper.SafeBeginInvokeIfRequired(this, () =>
            {
                lText.Text = text;
                if (showCounts && current != null && total != null && total.Value > 0)
                {
                    progressBar.Style = ProgressBarStyle.Continuous;
                    progressBar.Maximum = total.Value;
                    progressBar.Value = Math.Max(0, Math.Min(current.Value, total.Value));
                }
                else
                    progressBar.Style = ProgressBarStyle.Marquee;
            }, true);
        }
    }
}
