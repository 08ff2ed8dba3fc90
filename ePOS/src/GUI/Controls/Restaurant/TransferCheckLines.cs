/*
 * Drives a three-step transfer view built on CheckLines: a list of users, then the chosen user's
 * receipts, then the lines of the chosen receipts together with the current one. Each Show method
 * makes exactly one of emplPanel, receiptsPanel or tabLines visible and hides the other two. Each
 * also sets SelectedUser and SelectedReceipts to match its step and clears the choices that belong
 * to later steps. Activating the main panel always returns to the first step. Errors are traced
 * and swallowed, and layout is resumed in finally blocks.
 */
using GUIs.Common.Split;
using GUIs.Common.Transfer;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardDataDb;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GUIs;
using StandardPure;

namespace ePOS.GUI.Controls.Restaurant
{
	public class TransferCheckLines : CheckLines
	{
		private readonly EmplPanel emplPanel;
		private readonly TransferReceiptsPanel receiptsPanel;
		public Users? SelectedUser;
		public List<Receipts>? SelectedReceipts;

		/// <summary>
		/// Turns on transfer mode for the control and its current basket line, and hides the line
		/// tabs. Both added panels fill panelRight, but only the user list is visible at first.
		/// </summary>
		public TransferCheckLines()
		{
			TransferItemsMode = true;
			this.basketLineCurrent.TransferItemsMode = true;
			this.tabLines.Visible = false;

			emplPanel = new EmplPanel();
			this.emplPanel.Dock = DockStyle.Fill;
			this.emplPanel.Padding = new Padding(0, 0, 0, 20);
			panelRight.Controls.Add(emplPanel);

			this.receiptsPanel = new TransferReceiptsPanel();
			this.receiptsPanel.Dock = DockStyle.Fill;
			this.receiptsPanel.Padding = new Padding(0, 0, 0, 20);
			this.receiptsPanel.Visible = false;
			panelRight.Controls.Add(receiptsPanel);
		}

		protected override void Events_ActivateMainPanel(object? sender, EventArgs e)
		{
			try
			{
				ShowEmpls(true);
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}
		}

		public void ShowEmpls(bool reloadCurrentReceipt)
		{
			try
			{
				// Going back to the first step clears both choices, so nothing from an earlier
				// selection carries over.
				SelectedUser = null;
				SelectedReceipts = null;
				GUIs.CtrlHelper.SuspendLayout(this);

				IList<Users> users = Users.List(null, true, null, "@", "userjobs", "clockins");
				this.emplPanel.ReloadUsers(users, LabelsProvider.GUIsTranslations.TransferToUser, null, false);

				this.tabLines.Visible = false;
				this.receiptsPanel.Visible = false;
				this.emplPanel.Visible = true;

				// When asked, reloads the lines with just the current receipt.
				if (reloadCurrentReceipt)
					Reload(new List<Receipts>() { DbVars.receipt }, DbVars.receipt);
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}
			finally
			{
				GUIs.CtrlHelper.ResumeLayout(this);
			}
		}

		public void ShowEmplOrders(Users selectedUser, bool reloadCurrentReceipt)
		{
			try
			{
				SelectedUser = selectedUser;
				// Choosing a user drops any receipts picked before.
				SelectedReceipts = null;
				GUIs.CtrlHelper.SuspendLayout(this);

				this.receiptsPanel.ReloadReceipts(selectedUser, DbVars.receipt);

				this.tabLines.Visible = false;
				this.emplPanel.Visible = false;
				this.receiptsPanel.Visible = true;

				if (reloadCurrentReceipt)
					Reload(new List<Receipts>() { DbVars.receipt }, DbVars.receipt);
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}
			finally
			{
				GUIs.CtrlHelper.ResumeLayout(this);
			}
		}

		public void ShowCheckLines(List<Receipts> selectedReceipts)
		{
			try
			{
				// The caller's list is stored as passed; the reordered copy below leaves it
				// unchanged.
				SelectedReceipts = selectedReceipts;
				GUIs.CtrlHelper.SuspendLayout(this);

				this.emplPanel.Visible = false;
				this.receiptsPanel.Visible = false;
				this.tabLines.Visible = true;

				// Copies the target checks, takes out the current one and puts it first;
				// Remove does nothing if the current check is absent.
				var receipts = new List<Receipts>(selectedReceipts);
				receipts.Remove(DbVars.receipt);
				receipts.Insert(0, DbVars.receipt);

				Reload(receipts, null);
				RebuildRitemsMapForAuditTrail();
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex);
			}
			finally
			{
				GUIs.CtrlHelper.ResumeLayout(this);
			}
		}
	}
}
