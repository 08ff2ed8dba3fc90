using GUIs.Manager;
using GUIs.Raw;
using System.ComponentModel;
using System.Drawing;

namespace GUIs.Common.All
{
    /// <summary>
    /// Status line of a main panel: the panel made current while it is built becomes its owner,
    /// and each status the owner raises is shown in ColorFailure or ColorSuccess.
    /// </summary>
    public class StatusLabel : FastLabel
    {
        protected MainUserControl OwnerMainPanel;

        [Category("Simple")]
        public Color ColorFailure { get; set; } = Color.Red;
        [Category("Simple")]
        public Color ColorSuccess { get; set; } = Color.Green;
        /// <summary>
        /// Hides the label while there is no status text.
        /// </summary>
        [Category("Simple")]
        public bool HideWhenEmpty { get; set; }

        public StatusLabel()
        {
            UseMnemonic = false;
            if (!GUIsHelper.IsDesignerMode)
            {
                OwnerMainPanel = GuiVars.CurrentMainPanel;
                if (OwnerMainPanel != null)
                    OwnerMainPanel.ReloadStatus += OwnerMainPanel_ReloadStatus;
            }
        }

        private void OwnerMainPanel_ReloadStatus(object sender, MainUserControl.ReloadStatus_Args e)
        {
            CtrlHelper.BeginInvokeIfRequired(this, () => SetStatus(e.text, e.isFailure));
        }

        public void SetStatus(string text, bool isFailure)
        {
            Text = text ?? string.Empty;
            ForeColor = isFailure ? ColorFailure : ColorSuccess;
            if (HideWhenEmpty)
                Visible = !string.IsNullOrEmpty(text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && OwnerMainPanel != null)
                OwnerMainPanel.ReloadStatus -= OwnerMainPanel_ReloadStatus;
            base.Dispose(disposing);
        }
    }
}
