/*
 * A toolbar of four mode check buttons and two select-all/select-none buttons, wired to the main
 * panel that is current when it is built. A check set keeps at most one mode button checked and
 * allows unchecking it. Each change forwards the affected button's function number and arguments
 * to the main panel's CallFunction. When the panel activates, the mode buttons are cleared. On
 * activation or a split mode change, the two select buttons are enabled or disabled from the
 * panel's mode flags.
 */
using Krypton.Toolkit;
using System;
using System.Windows.Forms;
using StandardPure;
using GUIs.Manager;

namespace GUIs.Common.Split
{
    public partial class SplitModes : UserControl
    {
        #region Fields

        /// <summary>
        /// Null in designer mode or when no main panel is current; every handler then returns early
        /// or skips work.
        /// </summary>
        protected MainUserControl OwnerMainPanel;
        /// <summary>
        /// The button that was checked after the previous change, kept so that unchecking still
        /// reaches the button being released.
        /// </summary>
        KryptonCheckButton LastCheckedButton;

        #endregion

        #region Constructor

        public SplitModes()
        {
            InitializeComponent();
            if (GUIsHelper.IsDesignerMode == false)
                if (GuiVars.CurrentMainPanel != null)
                {
                    OwnerMainPanel = GuiVars.CurrentMainPanel;
                    // Activation has two subscriptions, so the mode buttons are reset before the
                    // select buttons' enabled state is recomputed.
                    OwnerMainPanel.ActivateMainPanel += Events_ResetCheckButtons;
                    OwnerMainPanel.ActivateMainPanel += Events_SplitModeChanged;
                    OwnerMainPanel.SplitModeChanged += Events_SplitModeChanged;
                    // Only the first instance registers itself; later instances leave an existing
                    // registration alone.
                    if (OwnerMainPanel.CurrentSplitModes == null) OwnerMainPanel.CurrentSplitModes = this;
                }
        }

        #endregion

        #region Functions

        private void Events_ResetCheckButtons(object sender, EventArgs e)
        {
            try
            {
                cbtnSelect.Checked = false;
                cbtnCombine.Checked = false;
                cbtnSplitItem.Checked = false;
                cbtnUnsplitItem.Checked = false;
                LastCheckedButton = null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SplitModes),false,false);
            }
        }

        private void Events_SplitModeChanged(object sender, EventArgs e)
        {
            try
            {
                if (OwnerMainPanel == null) return;
                // The flags are read from the owner panel, not from this control's buttons. With
                // Select mode on, both select buttons are disabled; with only SplitItem mode on,
                // both stay enabled.
                var allow_item_selection = !OwnerMainPanel.IsUnsplitItemMode &&
                                           !OwnerMainPanel.IsSelectMode &&
                                           !OwnerMainPanel.IsCombineMode;
                btnSelectAllItems.Enabled = allow_item_selection;
                btnSelectNoneItems.Enabled = allow_item_selection;
            }
            catch(Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SplitModes), false, false);
            }
        }

        #endregion

        #region Properties

        public bool IsSelectMode
        {
            get { return cbtnSelect.Checked; }
        }

        public bool IsCombineMode
        {
            get { return cbtnCombine.Checked; }
        }

        public bool IsSplitItemMode
        {
            get { return cbtnSplitItem.Checked; }
        }

        public bool IsUnsplitItemMode
        {
            get { return cbtnUnsplitItem.Checked; }
        }

        #endregion

        #region Events
           
        protected override void Dispose(bool disposing)
        {
            if (OwnerMainPanel != null)
            {
                OwnerMainPanel.ActivateMainPanel -= Events_ResetCheckButtons;
                OwnerMainPanel.ActivateMainPanel -= Events_SplitModeChanged;
                OwnerMainPanel.SplitModeChanged -= Events_SplitModeChanged;

                // Clears the registration only if it still points here, so another instance that
                // registered is kept.
                if (OwnerMainPanel.CurrentSplitModes == this)
                    OwnerMainPanel.CurrentSplitModes = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void checkSet_CheckedButtonChanged(object sender, EventArgs e)
        {
            try
            {
                if (OwnerMainPanel == null) return;
                // Unchecking cbtnSelect leaves CheckedButton null, so LastCheckedButton
                // (cbtnSelect) is used, and the panel receives the same function on both check and
                // uncheck.
                var current_check_button = (checkSet.CheckedButton ?? LastCheckedButton) as All.FunctionCheckButton;
                if (current_check_button == null) return;

                OwnerMainPanel.CallFunction(current_check_button, current_check_button.FunctionNumber,
                    current_check_button.FunctionArg1, current_check_button.FunctionArg2, current_check_button.FunctionArg3, current_check_button.FunctionYesOrNo);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(SplitModes), false, false);
            }
            finally
            {
                // Runs in finally so the record updates even after an early return or an
                // exception.
                LastCheckedButton = checkSet.CheckedButton as KryptonCheckButton;
            }
        }

        #endregion
    }
}
