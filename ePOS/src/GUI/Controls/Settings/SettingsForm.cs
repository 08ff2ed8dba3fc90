using System;
using System.Drawing;
using System.Windows.Forms;
using GUIs;

namespace ePOS.GUI.Controls.Settings
{
    /// <summary>
    /// The modal popup that hosts one settings page with SAVE and CANCEL. SAVE has a SettingsPage
    /// write its settings; CANCEL closes without writing.
    /// </summary>
    internal class SettingsForm : Form
    {
        private readonly Control page;

        public SettingsForm(Control page)
        {
            this.page = page;

            Text = page.Text;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            // The form takes the page's size, within the screen.
            var area = Screen.PrimaryScreen.WorkingArea;
            ClientSize = new Size(Math.Min(Math.Max(page.Width, 480), area.Width - 40), Math.Min(page.Height + 76, area.Height - 40));

            page.AutoSize = false;
            page.Dock = DockStyle.Fill;
            if (page is ScrollableControl scrollable)
                scrollable.AutoScroll = true;

            var btnOk = new Button { Text = "SAVE", Size = new Size(140, 60), Dock = DockStyle.Right };
            var btnCancel = new Button { Text = "CANCEL", Size = new Size(140, 60), Dock = DockStyle.Left, DialogResult = DialogResult.Cancel };
            btnOk.Click += (s, e) =>
            {
                (this.page as SettingsPage)?.SaveSettings();
                DialogResult = DialogResult.OK;
            };
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
            bottom.Controls.Add(btnOk);
            bottom.Controls.Add(btnCancel);
            Controls.Add(page);
            Controls.Add(bottom);
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Shows the page modally over the form of the clicked control (sender) and disposes it.
        /// </summary>
        public static DialogResult ShowPopup(Control page, object sender)
        {
            return new SettingsForm(page).ShowDialogFormMainAndDispose(sender as Control);
        }
    }
}
