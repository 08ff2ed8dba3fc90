/*
 * Builds a fixed-size modal message dialog with its text centred in bold and a single OK button
 * that closes it. With isError set, the text is red and the window is titled "Error". ShowPopup
 * creates one and shows it through GUIsHelper, optionally kept above other windows.
 */
using Krypton.Toolkit;
using System.Drawing;
using System.Windows.Forms;

namespace GUIs.Common.Popup
{
    /// <summary>
    /// Touch message with an OK button; an error shows in red.
    /// </summary>
    public class MsgForm : Form
    {
        public MsgForm(string text, bool isError = false, bool topMost = false)
        {
            Text = isError ? "Error" : "Message";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            // TopMost keeps the message in front of windows that are not top-most.
            TopMost = topMost;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 260);

            var btnOk = new KryptonButton { Name = "btnOk", Text = "OK", Size = new Size(140, 60), Dock = DockStyle.Right };
            btnOk.Click += (s, e) => DialogResult = DialogResult.OK;
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 76, Padding = new Padding(8) };
            bottom.Controls.Add(btnOk);
            var label = new Label
            {
                Name = "lText",
                Text = text,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Verdana", 12F, FontStyle.Bold),
                ForeColor = isError ? Color.Red : SystemColors.ControlText,
                UseMnemonic = false,
            };
            // The Fill label is added before the bottom panel, so it is docked last and takes only
            // the space the panel leaves.
            Controls.Add(label);
            Controls.Add(bottom);
            AcceptButton = btnOk;
        }

        public static void ShowPopup(string text, bool isError = false, bool topMost = false)
        {
            GUIsHelper.ShowDialogFormMainAndDispose(new MsgForm(text, isError, topMost));
        }
    }
}
