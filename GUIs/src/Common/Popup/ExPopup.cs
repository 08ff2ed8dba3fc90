/*
 * Shows a modal message window whose heading is coloured by its ExPopupType: red for Error, dark
 * orange for Warning. Below it is a read-only, scrollable text body, with the optional details
 * appended after a blank line. ShowPopup shows the window through GUIsHelper, and the thread-aware
 * variant hands that call to the main form when there is one.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GUIs.Common.Popup
{
    /// <summary>
    /// Message with a heading, a scrollable body and optional details, coloured by its type.
    /// </summary>
    public class ExPopup : Form
    {
        /// <summary>
        /// Information is an alias of Info with the same value.
        /// </summary>
        public enum ExPopupType { Info, Information = Info, Warning, Error }

        public ExPopup(string head, string body, string details = null, ExPopupType type = ExPopupType.Info)
        {
            Text = head;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(600, 400);

            var lHead = new Label
            {
                Name = "lHead",
                Text = head,
                Dock = DockStyle.Top,
                Height = 40,
                TextAlign = ContentAlignment.MiddleLeft,
                Font = new Font("Verdana", 12F, FontStyle.Bold),
                ForeColor = type == ExPopupType.Error ? Color.Red : type == ExPopupType.Warning ? Color.DarkOrange : SystemColors.ControlText,
                UseMnemonic = false,
            };
            // A read-only text box is used rather than a label so that long messages scroll and
            // their text can be selected.
            var tbBody = new TextBox
            {
                Name = "tbBody",
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill,
                Text = string.IsNullOrEmpty(details) ? body : body + "\r\n\r\n" + details,
            };
            var btnOk = new Button { Name = "btnOk", Text = "OK", Dock = DockStyle.Bottom, Height = 50 };
            btnOk.Click += (s, e) => DialogResult = DialogResult.OK;
            // Added first, the Fill body is docked last and takes the space left between the
            // heading and the OK button.
            Controls.Add(tbBody);
            Controls.Add(lHead);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
        }

        public static void ShowPopup(string head, string body, string details = null, ExPopupType type = ExPopupType.Info)
        {
            GUIsHelper.ShowDialogFormMainAndDispose(new ExPopup(head, body, details, type));
        }

        /// <summary>
        /// ShowPopup from any thread: shown on the main form's thread when there is a main form.
        /// </summary>
        public static void ShowPopupBeginIvokeIfRequired(string head, string body, string details = null, ExPopupType type = ExPopupType.Info)
        {
            // Without a main form, the popup is shown directly on the calling thread.
            if (GUIsHelper.MainForm != null)
                GUIsHelper.MainForm.SafeBeginInvokeIfRequired(() => ShowPopup(head, body, details, type), true);
            else
                ShowPopup(head, body, details, type);
        }
    }
}
