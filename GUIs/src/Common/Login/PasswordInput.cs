using GUIs.Keyboard;
using GUIs.Manager;
using StandardUtilities;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GUIs.Common.Login
{
    /// <summary>
    /// Password box of a main panel: the panel made current while it is built becomes its owner,
    /// takes it as CurrentPasswordInput and sets its text through ReloadPassword. Enter can sign
    /// in through the owner's Login_Do function.
    /// </summary>
    public class PasswordInput : KryptonTextBoxKB
    {
        protected MainUserControl OwnerMainPanel;

        [Category("Simple")]
        public bool NewLineKeyPressCallsLogin { get; set; } = true;

        public PasswordInput()
        {
            UseSystemPasswordChar = true;
            if (!GUIsHelper.IsDesignerMode)
            {
                OwnerMainPanel = GuiVars.CurrentMainPanel;
                if (OwnerMainPanel != null)
                {
                    OwnerMainPanel.CurrentPasswordInput = this;
                    OwnerMainPanel.ReloadPassword += OwnerMainPanel_ReloadPassword;
                }
            }
        }

        private void OwnerMainPanel_ReloadPassword(object sender, MainUserControl.ReloadPassword_Args e)
        {
            Text = e.password ?? string.Empty;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && NewLineKeyPressCallsLogin && OwnerMainPanel != null)
            {
                e.Handled = true;
                OwnerMainPanel.CallFunction(this, FnNumbers.Login);
                return;
            }
            base.OnKeyPress(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && OwnerMainPanel != null)
            {
                OwnerMainPanel.ReloadPassword -= OwnerMainPanel_ReloadPassword;
                if (OwnerMainPanel.CurrentPasswordInput == this)
                    OwnerMainPanel.CurrentPasswordInput = null;
            }
            base.Dispose(disposing);
        }
    }
}
