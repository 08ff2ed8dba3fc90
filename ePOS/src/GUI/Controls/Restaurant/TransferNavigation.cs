/*
 * Button bar for the transfer flow that follows the current main panel. It listens to that panel's
 * activation and transfer-mode events and enables Back and Transfer from the state of its
 * TransferCheckLines. Back needs a user or receipts to be chosen; Transfer needs both.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using GUIs.Manager;
using GUIs.Raw;
using StandardDataDb;
using StandardPure;
using Krypton.Toolkit;
using StandardUtilities;
using ePOS.Properties;
using GUIs;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using DialogResult = System.Windows.Forms.DialogResult;
using GUIs.Common.All;
using StandardDataDb.Entities;
using GUIs.Common.Transfer;
using StandardDataDb.Provider;
using GUIs.Common.Split;

namespace ePOS.GUI.Controls.Restaurant
{
	public partial class TransferNavigation : UserControl
    {
		protected GUIs.Manager.MainUserControl? OwnerMainPanel;

		public TransferNavigation()
		{
			InitializeComponent();

			// In the designer, or when there is no current main panel, no events are hooked and
			// OwnerMainPanel stays null, so the handler returns early.
			if ((GUIsHelper.IsDesignerMode == false) && (GuiVars.CurrentMainPanel != null))
            {
				this.OwnerMainPanel = GuiVars.CurrentMainPanel;
				this.OwnerMainPanel.ActivateMainPanel += new System.EventHandler(this.Events_TransferModeChanged);
				this.OwnerMainPanel.TransferModeChanged += new System.EventHandler(this.Events_TransferModeChanged);
			}
        }

        private void Events_TransferModeChanged(object? sender, EventArgs e)
		{
			try
			{
				if (this.OwnerMainPanel == null)
					return;

				// A split-lines view of another type gives null here, which disables both buttons.
				TransferCheckLines line = this.OwnerMainPanel.CurrentSplitLines as TransferCheckLines;

                this.btnBack.Enabled = line != null && (line.SelectedUser != null || line.SelectedReceipts != null);
				this.btnTransfer.Enabled = line != null && line.SelectedUser != null && line.SelectedReceipts != null;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Detaches from the panel so that it stops calling into this disposed control. A new
			// delegate over the same method and instance matches the one added, so the removal
			// takes effect.
			if (this.OwnerMainPanel != null)
			{
				this.OwnerMainPanel.ActivateMainPanel -= new System.EventHandler(this.Events_TransferModeChanged);
				this.OwnerMainPanel.TransferModeChanged -= new System.EventHandler(this.Events_TransferModeChanged);
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
