/*
 * A Krypton text box that, when tapped while enabled and editable, hands its text to the touch
 * keyboard if its switches allow, and can refuse typed line breaks.
 */
using Krypton.Toolkit;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GUIs.Keyboard
{
    /// <summary>
    /// Krypton text box that opens the touch keyboard when tapped, like TextBoxKB.
    /// </summary>
    public class KryptonTextBoxKB : KryptonTextBox
    {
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
        [Category("Simple")]
        public bool OmitNewLineChars { get; set; }

        /// <summary>
        /// KeyboardISACTIVE off wins over every other switch; otherwise TouchInput.IsKeyboardOn
        /// decides from the global-first and local switches.
        /// </summary>
        public bool IsKeyboardOn => KeyboardISACTIVE && TouchInput.IsKeyboardOn(KeyboardCheckGlobalFirst, KeyboardLocalOn);

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (IsKeyboardOn && Enabled && !ReadOnly)
                TouchInput.Edit(this, KeyboardUseNumericOnly || KeyboardUseNumericTextMode, OmitAutomaticUppercase, OmitNewLineChars);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Setting Handled before the base call keeps a carriage return or line feed out of the
            // text.
            if (OmitNewLineChars && (e.KeyChar == '\r' || e.KeyChar == '\n'))
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
