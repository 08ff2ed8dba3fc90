using Krypton.Toolkit;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GUIs.Keyboard
{
    /// <summary>
    /// Krypton combo box that takes its typed text from the touch keyboard, like ComboBoxKB.
    /// </summary>
    public class KryptonComboBoxKB : KryptonComboBox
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
