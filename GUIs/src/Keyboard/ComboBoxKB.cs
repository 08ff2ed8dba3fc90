using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GUIs.Keyboard
{
    /// <summary>
    /// Combo box whose typed text can be entered with the touch keyboard when tapped; a drop-down
    /// list only (no text) never opens it.
    /// </summary>
    public class ComboBoxKB : ComboBox
    {
        [Category("Simple")]
        public bool KeyboardCheckGlobalFirst { get; set; } = true;
        [Category("Simple")]
        public bool KeyboardLocalOn { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (DropDownStyle != ComboBoxStyle.DropDownList && Enabled && TouchInput.IsKeyboardOn(KeyboardCheckGlobalFirst, KeyboardLocalOn))
                TouchInput.Edit(this, false, true, true);
        }
    }
}
