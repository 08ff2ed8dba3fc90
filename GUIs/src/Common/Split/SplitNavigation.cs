/*
 * Keeps the split screen's button bar in step with the current main panel. The constructor
 * subscribes to that panel's activation and split-mode events, and each event disables the
 * even-split and combine-all buttons while the panel is in split-item, unsplit-item, select or
 * combine mode. Dispose removes both subscriptions.
 */
using GUIs.Manager;
using System;
using System.Windows.Forms;
using StandardPure;

namespace GUIs.Common.Split;

public partial class SplitNavigation : UserControl
{
    /// <summary>
    /// Stays null in designer mode or when no main panel is current at construction; then no events
    /// are hooked.
    /// </summary>
    protected MainUserControl OwnerMainPanel;

    public SplitNavigation()
    {
        InitializeComponent();
        if (!GUIsHelper.IsDesignerMode && GuiVars.CurrentMainPanel != null)
        {
            this.OwnerMainPanel = GuiVars.CurrentMainPanel;
            // One handler serves both events, so the buttons also refresh when the panel is
            // activated.
            this.OwnerMainPanel.ActivateMainPanel += this.Events_SplitModeChanged;
            this.OwnerMainPanel.SplitModeChanged += this.Events_SplitModeChanged;
        }
    }


    private void Events_SplitModeChanged(object sender, EventArgs e)
    {
        try
        {
            if (this.OwnerMainPanel == null)
            {
                return;
            }

            bool enableAbbaFn = this.OwnerMainPanel.IsSplitItemMode || this.OwnerMainPanel.IsUnsplitItemMode || this.OwnerMainPanel.IsSelectMode
                                || this.OwnerMainPanel.IsCombineMode;
            // Example: in select mode the flag is true, so both buttons are disabled.
            this.btnSplitEvenly.Enabled = !enableAbbaFn;
            this.btnCombineAll.Enabled = !enableAbbaFn;
        }
        catch (Exception ex)
        {
            ex.Ex(typeof(SplitNavigation), false, false);
        }
    }

    protected override void Dispose(bool disposing)
    {
        // Unsubscribing stops the panel from calling into this disposed control.
        if (this.OwnerMainPanel != null)
        {
            this.OwnerMainPanel.ActivateMainPanel -= this.Events_SplitModeChanged;
            this.OwnerMainPanel.SplitModeChanged -=  this.Events_SplitModeChanged;
        }

        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
}
