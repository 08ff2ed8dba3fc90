/*
 * Builds a modal touch dialog that reads one decimal number, and optionally a comment, and accepts
 * them only when they pass the caller's sign and range rules. The static ShowPopup and
 * ShowPopupExt create the form, show it through GUIsHelper, then read the Result properties that
 * Accept filled in. Pressing OK or Enter runs Accept. Accept parses the box text and runs
 * Validate, then either writes the error into the red label and keeps the dialog open, or stores
 * the results and closes with OK. Cancel leaves ResultSuccess false, which the static helpers turn
 * into null.
 */
using GUIs.Keyboard;
using Krypton.Toolkit;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace GUIs.Common.Popup
{
    /// <summary>
    /// Touch popup asking for a number, checked against a minimum, a maximum and the signs
    /// allowed, with an optional comment line.
    /// </summary>
    public class DecimalForm : Form
    {
        private readonly DecimalTextBoxKB tbValue;
        private readonly TextBoxKB tbComment;
        private readonly Label lError;
        /// <summary>
        /// Either bound may be null, which skips that check in Validate.
        /// </summary>
        private readonly decimal? requiredMinNumber, requiredMaxNumber;
        /// <summary>
        /// The sign flags are checked before the bounds; commentRequired is stored already combined
        /// with showComment.
        /// </summary>
        private readonly bool canBeNegative, canBeZero, canBePositive, commentRequired;

        public bool ResultSuccess { get; private set; }
        public decimal? ResultDecimal { get; private set; }
        public string ResultComment { get; private set; }

        /// <param name="defaultStrValue">the number format, e.g. "0.00"; its decimals say how
        /// many may be typed ("0" allows none)</param>
        /// <param name="resultOriginalNumberXX">the number shown at the start</param>
        public DecimalForm(string title, string defaultStrValue, decimal? resultOriginalNumberXX, decimal? requiredMinNumber, decimal? requiredMaxNumber,
            bool canBeNegative, bool canBeZero, bool canBePositive, bool showComment = false, string comment = null, bool commentRequired = false, bool commentMultiline = false)
        {
            this.requiredMinNumber = requiredMinNumber;
            this.requiredMaxNumber = requiredMaxNumber;
            this.canBeNegative = canBeNegative;
            this.canBeZero = canBeZero;
            this.canBePositive = canBePositive;
            // A required comment counts only when its box is shown, since an invisible empty box
            // would otherwise make every OK fail with "Enter a comment".
            this.commentRequired = showComment && commentRequired;

            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Height grows with the comment box: 220 without it, 260 with the 24-high single line,
            // 330 with the 80-high multiline box.
            ClientSize = new Size(420, showComment ? (commentMultiline ? 330 : 260) : 220);

            var lTitle = new Label { Name = "lTitle", Text = title, Dock = DockStyle.Top, Height = 60, Font = new Font("Verdana", 11F, FontStyle.Bold), UseMnemonic = false };
            tbValue = new DecimalTextBoxKB
            {
                Name = "tbValue",
                Dock = DockStyle.Top,
                Font = new Font("Verdana", 18F),
                TextFormat = defaultStrValue ?? "0.##",
                AllowDecimalSeparator = defaultStrValue == null || defaultStrValue.Contains("."),
                AllowNegativeSign = canBeNegative,
                TextAlign = HorizontalAlignment.Right,
                Decimal = resultOriginalNumberXX,
            };
            tbComment = new TextBoxKB { Name = "tbComment", Dock = DockStyle.Top, Visible = showComment, Multiline = commentMultiline, Height = commentMultiline ? 80 : 24, Text = comment ?? string.Empty, KeyboardUseNumericOnly = false };
            lError = new Label { Name = "lError", Dock = DockStyle.Top, Height = 40, ForeColor = Color.Red, UseMnemonic = false };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 76, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            var btnCancel = new KryptonButton { Name = "btnCancel", Text = "CANCEL", Size = new Size(130, 60) };
            // Setting DialogResult on a modal form closes it; ResultSuccess stays false, so the
            // static helpers return null.
            btnCancel.Click += (s, e) => DialogResult = DialogResult.Cancel;
            var btnOk = new KryptonButton { Name = "btnOk", Text = "OK", Size = new Size(130, 60) };
            btnOk.Click += (s, e) => Accept();
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            // Docked controls are laid out from the last added to the first, so the buttons take
            // the bottom first and the top-docked controls stack as title, value, comment, error
            // from the top down.
            Controls.Add(lError);
            Controls.Add(tbComment);
            Controls.Add(tbValue);
            Controls.Add(lTitle);
            Controls.Add(buttons);
            // Enter runs Accept and Esc cancels, the same as pressing the buttons.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Why the number cannot be taken, or null when it can: it must be given, have an allowed
        /// sign and lie within the minimum and maximum.
        /// </summary>
        public string Validate(decimal? value)
        {
            // Checks run in order and the first failure wins. With min 1 and canBeZero false, 0
            // reports "cannot be zero" rather than the minimum. With max 10, 12 passes the sign
            // checks and reports "cannot be more than 10".
            if (value == null)
                return "Enter a number";
            if (value < 0 && !canBeNegative)
                return "The number cannot be negative";
            if (value == 0 && !canBeZero)
                return "The number cannot be zero";
            if (value > 0 && !canBePositive)
                return "The number cannot be positive";
            // The bounds are inclusive: a value equal to the minimum or maximum passes.
            if (requiredMinNumber != null && value < requiredMinNumber)
                return string.Format(CultureInfo.CurrentCulture, "The number cannot be less than {0}", requiredMinNumber);
            if (requiredMaxNumber != null && value > requiredMaxNumber)
                return string.Format(CultureInfo.CurrentCulture, "The number cannot be more than {0}", requiredMaxNumber);
            return null;
        }

        private void Accept()
        {
            var value = ParseValue();
            var error = Validate(value);
            // The comment is checked only after the number passes, so only one message shows at a
            // time.
            if (error == null && commentRequired && string.IsNullOrWhiteSpace(tbComment.Text))
                error = "Enter a comment";
            if (error != null)
            {
                // DialogResult is left unset, so the dialog stays open for another try.
                lError.Text = error;
                return;
            }
            ResultSuccess = true;
            ResultDecimal = value;
            // A hidden comment box gives null, which sets "no comment asked" apart from an empty
            // comment.
            ResultComment = tbComment.Visible ? tbComment.Text : null;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The typed number as written, without the text box's limits (those are checked by
        /// Validate, which can say what is wrong).
        /// </summary>
        private decimal? ParseValue()
        {
            // Grouping separators and exponents are not among the allowed styles, so text
            // containing them does not parse. It becomes null, which Validate reports as "Enter a
            // number".
            var styles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            return decimal.TryParse(tbValue.Text, styles, CultureInfo.CurrentCulture, out decimal d) ? d : (decimal?)null;
        }

        /// <summary>
        /// Shows the popup; the form with the results when accepted, null when cancelled.
        /// </summary>
        public static DecimalForm ShowPopupExt(string title, string defaultStrValue, decimal? resultOriginalNumberXX, decimal? requiredMinNumber, decimal? requiredMaxNumber,
            bool canBeNegative = false, bool canBeZero = true, bool canBePositive = true, bool showComment = false, string comment = null, bool commentRequired = false, bool commentMultiline = false)
        {
            var form = new DecimalForm(title, defaultStrValue, resultOriginalNumberXX, requiredMinNumber, requiredMaxNumber, canBeNegative, canBeZero, canBePositive, showComment, comment, commentRequired, commentMultiline);
            GUIsHelper.ShowDialogFormMainAndDispose(form);
            // The results are plain properties on the form, so they can still be read after the
            // dialog helper returns.
            return form.ResultSuccess ? form : null;
        }

        /// <summary>
        /// Shows the popup; the number when accepted, null when cancelled.
        /// </summary>
        public static decimal? ShowPopup(string title, string defaultStrValue, decimal? resultOriginalNumberXX = null, decimal? requiredMinNumber = null, decimal? requiredMaxNumber = null,
            bool canBeNegative = false, bool canBeZero = true, bool canBePositive = true)
        {
            // No comment box is shown here. An accepted value always passed Validate and so is
            // never null, which means null here means cancelled.
            return ShowPopupExt(title, defaultStrValue, resultOriginalNumberXX, requiredMinNumber, requiredMaxNumber, canBeNegative, canBeZero, canBePositive)?.ResultDecimal;
        }
    }
}
