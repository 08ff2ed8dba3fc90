/*
 * Asks a yes/no question in a modal touch dialog and reports which button closed it. Each button
 * made by NewButton stores its YesNoResult in Result and sets the matching DialogResult, which
 * closes the form; closing it any other way leaves Result at Cancel. ShowPopupYesNo returns that
 * value after the dialog, and ShowPopup maps it to true, false or null. Button texts default to
 * YES and NO, and a cancel button appears only when its text is given.
 */
using Krypton.Toolkit;
using System.Drawing;
using System.Windows.Forms;

namespace GUIs.Common.Popup
{
    /// <summary>
    /// Touch question with YES and NO buttons, and a third (cancel) button when its text is given.
    /// </summary>
    public class YesNoForm : Form
    {
        public enum YesNoResult { Yes, No, Cancel }

        /// <summary>
        /// Cancel until a button is pressed, so closing the window counts as cancel.
        /// </summary>
        public YesNoResult Result { get; private set; } = YesNoResult.Cancel;

        public YesNoForm(string text, Color? textColor = null, string cancelText = null, string yesText = null, string noText = null, bool canClose = true)
        {
            Text = "Question";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With canClose false the title bar's control box, including its close button, is
            // removed.
            ControlBox = canClose;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(480, 260);

            // With right-to-left flow the first button added sits rightmost: cancel (when shown)
            // on the right, then NO, with YES leftmost.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 80, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(8) };
            if (!string.IsNullOrEmpty(cancelText))
                buttons.Controls.Add(NewButton(cancelText, YesNoResult.Cancel));
            buttons.Controls.Add(NewButton(noText ?? "NO", YesNoResult.No));
            buttons.Controls.Add(NewButton(yesText ?? "YES", YesNoResult.Yes));

            var label = new Label
            {
                Name = "lText",
                Text = text,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Verdana", 12F, FontStyle.Bold),
                UseMnemonic = false,
            };
            // Without a colour the label keeps its inherited fore colour.
            if (textColor != null)
                label.ForeColor = textColor.Value;
            Controls.Add(label);
            Controls.Add(buttons);
        }

        private KryptonButton NewButton(string text, YesNoResult result)
        {
            // Button names come from the enum value, for example btnYes, btnNo and btnCancel.
            var btn = new KryptonButton { Text = text, Size = new Size(140, 60), Name = "btn" + result };
            btn.Click += (s, e) =>
            {
                Result = result;
                // Result is set before DialogResult, because setting DialogResult closes the modal
                // form and Result must already hold the choice when it is read back.
                DialogResult = result == YesNoResult.Yes ? DialogResult.Yes : result == YesNoResult.No ? DialogResult.No : DialogResult.Cancel;
            };
            return btn;
        }

        public static YesNoResult ShowPopupYesNo(string text, Color? textColor = null, string cancelText = null, string yesText = null, string noText = null, bool canClose = true)
        {
            var form = new YesNoForm(text, textColor, cancelText, yesText, noText, canClose);
            GUIsHelper.ShowDialogFormMainAndDispose(form);
            // Result is a plain property, so it is still readable after the dialog helper returns.
            return form.Result;
        }

        /// <summary>
        /// True for YES, false for NO, null when cancelled or closed.
        /// </summary>
        public static bool? ShowPopup(string text, Color? textColor = null, string cancelText = null, string yesText = null, string noText = null, bool canClose = true)
        {
            switch (ShowPopupYesNo(text, textColor, cancelText, yesText, noText, canClose))
            {
                case YesNoResult.Yes: return true;
                case YesNoResult.No: return false;
                default: return null;
            }
        }
    }
}
