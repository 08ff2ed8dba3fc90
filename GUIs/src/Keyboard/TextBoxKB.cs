using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GUIs.Keyboard
{
    /// <summary>
    /// Text box that opens the touch keyboard when tapped, if its keyboard switches allow.
    /// </summary>
    public class TextBoxKB : TextBox
    {
        /// <summary>
        /// Off turns the touch keyboard off for this input whatever the other switches say.
        /// </summary>
        [Category("Simple")]
        public bool KeyboardISACTIVE { get; set; } = true;
        [Category("Simple")]
        public bool KeyboardCheckGlobalFirst { get; set; } = true;
        [Category("Simple")]
        public bool KeyboardLocalOn { get; set; }
        [Category("Simple")]
        public bool KeyboardUseNumericOnly { get; set; }
        [Category("Simple")]
        public bool KeyboardUseNumericTextMode { get; set; }
        [Category("Simple")]
        public bool OmitAutomaticUppercase { get; set; } = true;
        /// <summary>
        /// Drops typed or keyboard-entered line breaks.
        /// </summary>
        [Category("Simple")]
        public bool OmitNewLineChars { get; set; }

        public bool IsKeyboardOn => KeyboardISACTIVE && TouchInput.IsKeyboardOn(KeyboardCheckGlobalFirst, KeyboardLocalOn);

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (IsKeyboardOn && Enabled && !ReadOnly)
                TouchInput.Edit(this, KeyboardUseNumericOnly || KeyboardUseNumericTextMode, OmitAutomaticUppercase, OmitNewLineChars);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (OmitNewLineChars && (e.KeyChar == '\r' || e.KeyChar == '\n'))
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
