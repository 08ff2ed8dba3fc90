/*
 * Runs the transfer-items screen, where items are moved from the current order to another
 * employee's tabs or tables. PreActivate checks that a POS number, a login and a purchase-type
 * order all exist before the screen can open. CallFunction then sends button presses to handlers.
 * The user is led through three levels, all held on the TransferCheckLines control. First an
 * employee button sets SelectedUser through ShowEmplOrders. Opening a tab or table then fills
 * SelectedReceipts through ShowCheckLines. Finalize applies the transfer. Logout steps back one
 * level, and Deactivate releases the receipts opened here.
 */
using ePOS.GUI.Controls.Restaurant;
using GUIs;
using GUIs.Common.Split;
using GUIs.Keyboard.Touch;
using GUIs.Manager;
using StandardDataDb;
using StandardDataDb.Entities;
using static StandardDataDb.Entities.FlexPanels;
using StandardDataDb.Provider;
using GUIs.Common.Popup;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Krypton.Toolkit;
using StandardUtilities;
using StandardPure;
using GUIs.Common.Restaurant;

namespace ePOS.GUI.MainPanels.Transfer
{
	internal partial class TransferUC : MasterUserControl
	{
		/// <summary>
		/// Set by Func_Tab_New or Func_Table_Open_By_No when the logged-in user may not open the
		/// target and another user passes the "secpro_transferitems_toany" level check. It is
		/// passed to Func_Apply_SplitTransfer as the audit-trail executing user.
		/// </summary>
		public Users AuditTrailExeUser;


		#region Init / Overrides

		/// <summary>
		/// CurrentMainPanel points at this control only while InitializeComponent runs and is
		/// cleared afterward. Keyboard, login/logout and fingerprint events are all switched off
		/// for this panel.
		/// </summary>
		public TransferUC()
			: base(CtrlModes.Order)
		{
			GUIs.Manager.GuiVars.CurrentMainPanel = this;
			InitializeComponent();

			// To be shown and act as last control in all main panels ---------------------------
			Text = "TRANSFER ITEMS";
			// ----------------------------------------------------------------------------------

			// Some other standard actions for all main panels ----------------------------------
			Dock = DockStyle.Fill;
			// ----------------------------------------------------------------------------------

			UsePopupStatusForErrors = true;

			EnableEventKeyPress = false;
			EnableEventKeyDown = false;
			EnableEventUserLogin = false;
			EnableEventUserLogout = false;
			EnableFingerprintReader = false;
			GUIs.Manager.GuiVars.CurrentMainPanel = null;
		}

		/// <summary>
		/// Checks run in a fixed order, and the first failure shows an error status and blocks
		/// activation. An exception also blocks activation and shows the full exception text as the
		/// status.
		/// </summary>
		public override bool PreActivate()
		{
			try
			{
				if (!DbVars.CRNR.HasValue)
				{
					GUIs.Manager.GuiVars.SetActiveStatus("POS number must be set!", true);
					return false;
				}

				if (!DbVars.IsLoggedIn)
				{
					GUIs.Manager.GuiVars.SetActiveStatus("You must be logged in!", true);
					return false;
				}

				// An allreceipts list that is present but empty counts as no order, the same as
				// null.
				if (DbVars.receipt == null || DbVars.allreceipts == null || DbVars.allreceipts.Count.Equals(0))
				{
					GUIs.Manager.GuiVars.SetActiveStatus("Order is not set!", true);
					return false;
				}

				if (!DbVars.receipt.IsPurchaseType)
				{
					GUIs.Manager.GuiVars.SetActiveStatus("Order is not purchase!", true);
					return false;
				}

				return base.PreActivate();
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(TransferUC));
				GUIs.Manager.GuiVars.SetActiveStatus(ex.ToString(), true);
			}
			return false;
		}

		/// <summary>
		/// Layout is suspended for the whole activation and resumed in finally, so it is resumed
		/// even when a step throws.
		/// </summary>
		public override bool Activate()
		{
			try
			{
				GUIs.CtrlHelper.SuspendLayout(this);

				// The global keyboard is on only in terminal mode when the CrKeyboardLocalOnAuto
				// counter is set.
				GUIs.KeyHelper.KeyboardGlobalOn = ArgsHelper.IsMode_Terminal && Counters.CrKeyboardLocalOnAuto;

				SetStatus(string.Empty, false);

				// The line display shows the current order being transferred from, and the
				// secondary display, if present, shows the logo popup.
				Devices.Type.LineDisplay.PrintReceipt(DbVars.receipt, null);
				Devices.DeviceManager.MySecondaryDisplay?.DisplayPopupForm(this, FormMain.me.EPOS_LOGO);
				
				OnActivate(this, new EventArgs());
				return base.Activate();
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(TransferUC));
				return false;
			}
			finally
			{
				GUIs.CtrlHelper.ResumeLayout(this);
			}
		}

		public override bool Deactivate()
		{
			try
			{
                SuspendLayout();

                // Release transitional locks for receipts  (see Func_Apply_Transfer())
                TransferCheckLines c = CurrentSplitLines as TransferCheckLines;
                if(c != null)
                {
                    if (c.SelectedReceipts != null)
                    {
                        // Releasing only ids that are not Guid.Empty skips tabs or tables created
                        // on this screen but never saved, since they hold no lock yet.
                        List<Receipts> receipts_to_release =
                            c.SelectedReceipts
                            .Where(r => r.id != Guid.Empty)
                            .ToList();
                        DbRestaurant.DeactivateReceipts(dbScope: null, allreceipts: receipts_to_release);
                    }
                    // Both values are cleared after release, so Func_Apply_Transfer, which needs
                    // both, does nothing until a new user and receipts are chosen.
                    c.SelectedUser = null;
                    c.SelectedReceipts = null;
                }

                OnDeactivate(this, new EventArgs());
				return base.Deactivate();
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(TransferUC));
				return false;
			}
			finally
			{
                ResumeLayout();
            }
		}

		/// <summary>
		/// Focus moves only outside app start-up and shutdown and only when this panel is the
		/// current main panel, so a background panel cannot take focus.
		/// </summary>
		public override void SetFocus()
		{
			try
			{
				if (!DbVars.IsStartingAppInProgress && !DbVars.IsClosingAppInProgress && GuiVars.CurrentMainPanel == this)
				{
					TransferCheckLines x = CurrentSplitLines as TransferCheckLines;
					if (x != null)
					{
						Focus();
						this.ActiveControl = x;
					}
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(TransferUC));
			}
		}

		#endregion

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion


		#region Fn()

		/// <summary>
		/// Steps back one level. An empty arg1 leaves at once for the order panel. With receipts
		/// selected, the user is asked whether to apply. Cancel keeps everything, Yes applies and
		/// stays here if that fails, and No releases the receipt locks. Both Yes and No then return
		/// to the selected employee's orders. With only an employee selected, it returns to the
		/// employee list.
		/// </summary>
		private void Func_Cancel_Transfer(string arg1)
		{
			try
            {
                if (String.IsNullOrEmpty(arg1))
				{
					GuiVars.FormMain.ActivateMain(FormMain.me.ucOrder);
				}
				else
				{
					TransferCheckLines x = CurrentSplitLines as TransferCheckLines;
					if(x != null)
					{
						if (x.SelectedReceipts != null)
						{
							var r = YesNoForm.ShowPopup("Apply changes?");
							// The popup returns null when dismissed without a choice, so nothing
							// is applied, released or changed.
							if (r == null)
							{
								return;
							}
							else if ((bool)r)
							{
								if(!MainHelper.Func_Apply_SplitTransfer(
									x,
									FnNumbers.Item_Transfer,
									handleAuditTrial: true,
									auditTrialExeUser: AuditTrailExeUser,
									transferUser: x.SelectedUser))
								{
									return;
								}
							}
							else
							{
                                // Release transitional locks for receipts  (see Func_Apply_Transfer())
                                List<Receipts> receipts_to_release =
                                    x.SelectedReceipts
                                    .Where(r2 => r2.id != Guid.Empty)
                                    .ToList();
                                DbRestaurant.DeactivateReceipts(dbScope: null, allreceipts: receipts_to_release);
                            }
							x.ShowEmplOrders(x.SelectedUser, true);
							OnTransferModeChanged(null, null);
						}
						else if(x.SelectedUser != null)
						{
							x.ShowEmpls(false);
							OnTransferModeChanged(null, null);
						}
					}
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(TransferUC));
			}
		}

		/// <summary>
		/// Needs both a target user and selected receipts. Only a successful apply clears the
		/// selection and returns to the order panel, and a failed apply leaves the screen as it
		/// was.
		/// </summary>
		private void Func_Apply_Transfer()
		{
			try
			{
				TransferCheckLines x = CurrentSplitLines as TransferCheckLines;
				if (x == null || x.SelectedUser == null || x.SelectedReceipts == null)
				{
					return;
				}

				if(MainHelper.Func_Apply_SplitTransfer(
						x,
						FnNumbers.Item_Transfer,
						handleAuditTrial: true,
						auditTrialExeUser: AuditTrailExeUser,
						transferUser: x.SelectedUser))
				{
					x.SelectedUser = null;
					x.SelectedReceipts = null;
					GuiVars.FormMain.ActivateMain(FormMain.me.ucOrder);
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(TransferUC));
			}
		}

        #endregion




        /// <summary>
        /// Always returns null. Because the NotSet early return also passes through finally, NotSet
        /// still refocuses, while NotSetNonFocus does not.
        /// </summary>
        public override object CallFunction(object sender, StandardUtilities.FnNumbers fnnr, string arg1, string arg2, string arg3, bool yesno)
		{
			try
			{
				if ((fnnr == FnNumbers.NotSet) || (fnnr == FnNumbers.NotSetNonFocus))
				{
					return null;
				}

				// When yesno is true, answering anything but Yes drops the call before any handler
				// runs.
				if (yesno && MessageBox.Show("Are you sure you want to use this function?", "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return null;
				}

				switch (fnnr)
				{
					// Logout here means "back one step" (see Func_Cancel_Transfer), not ending the
					// session.
					case FnNumbers.Logout:
						Func_Cancel_Transfer(arg1);
						break;
					case FnNumbers.Finalize:
						Func_Apply_Transfer();
						break;

					case FnNumbers.Clock_In:
						Func_Clock_In(sender);
						break;
					// Break-start and clock-out buttons both select that employee as the transfer
					// target instead of changing their clock state.
					case FnNumbers.Clock_Break_Start:
					case FnNumbers.Clock_Out:
						Func_EmplToReceipts(sender);
						break;
					case FnNumbers.Table_OpenBy_ID:
					case FnNumbers.Tab_OpenBy_ID:
						Func_TabAndTable_Activate_By_ID(sender);
						break;
					// Passing null makes the handler prompt for a table number. Order_Add likewise
					// passes null to prompt for a tag for a new tab.
					case FnNumbers.Table_OpenBy_No:
						Func_Table_Open_By_No(null);
						break;
					case FnNumbers.Order_Add:
						Func_Tab_New(null);
						break;
					case FnNumbers.Order_Popup:
						Func_Seat_Popup(sender);
						break;
					case FnNumbers.Basket_Up:
						MainHelper.Func_CheckLines_BasketMoveUp(this);
						break;
					case FnNumbers.Basket_Down:
						MainHelper.Func_CheckLines_BasketMoveDown(this);
						break;
					case FnNumbers.Basket_Up_End:
						MainHelper.Func_CheckLines_BasketMoveUpEnd(this);
						break;
					case FnNumbers.Basket_Down_End:
						MainHelper.Func_CheckLines_BasketMoveDownEnd(this);
						break;
					case FnNumbers.Basket_Select_All:
						MainHelper.Func_CheckLines_Basket_Select_All(this);
						break;
					case FnNumbers.Basket_Select_None:
						MainHelper.Func_CheckLines_Basket_Select_None(this);
						break;

					case FnNumbers.Flag_Split_Select:
						MainHelper.Func_Flag_Split_Select(this);
						break;
					case FnNumbers.Flag_Split_Combine:
						MainHelper.Func_Flag_Split_Combine(this);
						break;
					case FnNumbers.Flag_Split_SplitItem:
						MainHelper.Func_Flag_Split_SplitItem(this);
						break;
					case FnNumbers.Flag_Split_UnsplitItem:
						MainHelper.Func_Flag_Split_UnsplitItem(this);
                        break;

                    case FnNumbers.NotSet:
						break;
					// Any function this panel does not handle shows an error status naming the
					// function.
					default:
						SetStatus(String.Format("'{0}' function not implemented...", fnnr), true);
						break;
				}

				return null;
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(String.Format("Exception for fnnr {0} ({1}): arg1='{2}', arg2='{3}', arg3='{4}', yesno={5}", (int)fnnr, fnnr, arg1, arg2, arg3, yesno) + Environment.NewLine + ex, typeof(TransferUC));
				return null;
			}
			finally
			{
				if (fnnr != FnNumbers.NotSetNonFocus)
				{
					SetFocus();
				}
			}
		}

		/// <summary>
		/// The button's Tag holds a CheckLine, whose Tag holds the receipt to switch. With fewer
		/// than two receipts loaded there is nothing to switch with. The title uses the tab
		/// description or the table's desk and seat name. For example, a tab described Bar gives
		/// "Switch TAB 'Bar' with:". The chosen receipt's lines are swapped with the source's.
		/// </summary>
		private void Func_Seat_Popup(object sender)
		{
			try
			{
				var fb = sender as GUIs.Common.All.FunctionButton;
				if (fb == null)
				{
					return;
				}

				var chd = fb.Tag as CheckLine;
				if (chd == null)
				{
					return;
				}

				var chdr = chd.Tag as Receipts;
				if (chdr == null)
				{
					return;
				}

				TransferCheckLines checkFromLinesControl = CurrentSplitLines as TransferCheckLines;
				if (checkFromLinesControl != null)
				{
					var receiptsToSwitch = CurrentSplitLines.GetAllReceipts();
					if (receiptsToSwitch == null || receiptsToSwitch.Count < 2)
					{
						return;
					}

					var form = new ePOS.GUI.Forms.OrdersForm(string.Format("Switch {0} {1} with:", (chdr.desk == null ? "TAB" : "TABLE"), (chdr.desk == null ? "'" + chdr.descr + "'" : chdr.DeskAndSeatName)), receiptsToSwitch, chdr, true, true);
					GUIs.GUIsHelper.ShowDialogFormMainAndDispose(form, this);
					if (form.ResultReceipt != null)
					{
						Receipts r = form.ResultReceipt;
						checkFromLinesControl.ReplaceBasketLines(chdr, r);
					}
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(TransferUC));
			}
		}

		/// <summary>
		/// The button's Tag holds the employee. Only a confirmed and successful clock-in refreshes
		/// the button's user fields.
		/// </summary>
		private void Func_Clock_In(object sender)
		{
			try
			{
				var fb = sender as GUIs.Common.All.FunctionButton;
				if (fb == null)
				{
					return;
				}

				Users to_user = fb.Tag as Users;
				if (to_user == null)
				{
					return;
				}

				if (YesNoForm.ShowPopup("Clock IN " + to_user.name + "?") == true)
				{
					if (MainHelper.Func_Clock_In(to_user))
					{
						GUIs.Common.All.FunctionButton.SetUserAdditionalFields(fb, to_user);
					}
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(TransferUC));
			}
		}

		/// <summary>
		/// The button's Tag holds the target employee, and that employee's orders are shown as the
		/// next transfer level.
		/// </summary>
		private void Func_EmplToReceipts(object sender)
		{
			try
			{
				var fb = sender as GUIs.Common.All.FunctionButton;
				if (fb == null)
				{
					return;
				}

				Users to_user = fb.Tag as Users;
				if (to_user == null)
				{
					return;
				}

				TransferCheckLines x = CurrentSplitLines as TransferCheckLines;
				if (x != null)
				{
					x.ShowEmplOrders(to_user, false);
					OnTransferModeChanged(null, null);
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(TransferUC));
			}
		}



		/// <summary>
		/// A table control is opened by its desk, so the table path looks up the desk's current
		/// receipts. Any other tab/table control reopens its own receipt.
		/// </summary>
		private void Func_TabAndTable_Activate_By_ID(object sender)
		{
			try
			{
				var x = sender as ITabTableCtrl;
				if (x == null || x.CurrentReceipt == null)
				{
					return;
				}
				else if (x is TableCtrl)
				{
					Func_Table_Open_By_No(x.CurrentReceipt.desk);
				}
				else
				{
					Func_Tab_New(x.CurrentReceipt);
				}
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(TransferUC));
			}
		}

		/// <summary>
		/// Needs a selected target employee. With no receipt, a new unsaved purchase tab is created
		/// from an entered tag, on the employee's active clock-in, at the current order's price
		/// level. With a receipt, it is activated from the database after a permission check. Its
		/// counterpart DeactivateReceipts runs in Deactivate and Func_Cancel_Transfer.
		/// </summary>
		private void Func_Tab_New(Receipts receiptToOpen)
		{
			try
			{
				TransferCheckLines x = CurrentSplitLines as TransferCheckLines;
				if (x?.SelectedUser == null)
				{
					return;
				}

				List<Receipts> nrs = null;
				if (receiptToOpen == null)
				{
					string descr;
					if (!TouchKeyboardPopup.ShowPopup("Enter CHECK TAG:", null, out descr))
					{
						return;
					}
					nrs = new List<Receipts>() { new Receipts(null, Receipts.ReceiptType.Purchase, DbVars.receipt?.pricelvl, DbVars.session, x.SelectedUser.ActiveClockInOut, null, false, null, null, null, false) { descr = descr } };
				}
				else
				{
					// When the user may not open this tab, a user with the transfer-to-any level
					// can approve, and that user is recorded for the audit trail.
					if (!DbFn.IsFunctionAllowed(CtrlMode, DbVars.user, FnNumbers.Tab_OpenBy_ID, receiptToOpen.id.ToString(), null, null))
					{
						Users exeUser;
						if (!MainHelper.CheckLevel("secpro_transferitems_toany", null, out exeUser, true, true, true))
						{
							return;
						}
						AuditTrailExeUser = exeUser;
					}

					RR_Entity<List<Receipts>> rg = DbRestaurant.ActivateReceipts(null, DbVars.CurrentClockin, DbVars.session, null, receiptToOpen.id, null, false, false, DbVars.StartupReceiptType ?? Receipts.ReceiptType.Purchase, null);
					nrs = rg.Entity;
					if (rg.IsNotOk())
					{
						SetStatus(rg.GetText(), true);
						return;
					}
				}

				if (nrs == null)
				{
					return;
				}

				// Loading receipts moves the screen to the item level and enables the split-mode
				// buttons.
				x.ShowCheckLines(nrs);
				if (CurrentSplitModes != null)
				{
					CurrentSplitModes.Enabled = true;
				}
				OnTransferModeChanged(null, null);
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(TransferUC));
			}
		}

		/// <summary>
		/// Needs a selected target employee, and with no desk given it prompts for a table number.
		/// After the permission check, a desk with no pending receipt gets a new unsaved purchase
		/// receipt for the employee. Otherwise the desk's existing receipts are activated.
		/// </summary>
		private void Func_Table_Open_By_No(Desks deskToOpen)
		{
			// Used as both the default and the minimum guest count in the popup.
			const int guest_qty_default = 1;
			try
			{
				TransferCheckLines x = CurrentSplitLines as TransferCheckLines;
				if (x?.SelectedUser == null)
				{
					return;
				}

				if (deskToOpen == null)
				{
					deskToOpen = MainHelper.Raw_Table_Open_By_No(null);
					if (deskToOpen == null)
					{
						return;
					}
				}

				if (!DbFn.IsFunctionAllowed(CtrlMode, DbVars.user, FnNumbers.Table_OpenBy_ID, deskToOpen.id.ToString(), null, null))
				{
					Users exeUser;
					if (!MainHelper.CheckLevel("secpro_transferitems_toany", null, out exeUser, true, true, true))
					{
						return;
					}
					AuditTrailExeUser = exeUser;
				}

				List<Receipts> nrs = null;
				Receipts r;
				if ((r = DbVars.PendingDictDeskReceipts?.TryGetValueOrDefault(deskToOpen.id)) == null)
				{
					int? pers;
					// The popup allows 1 up to AppSetts.GuestQty_MaxValue guests. Null means it
					// was cancelled, and then no table is opened.
					if ((pers = (int?)DecimalForm.ShowPopup(Properties.Resources.tr_Number_of_guests_, "0", guest_qty_default, guest_qty_default, AppSetts.GuestQty_MaxValue, false)) == null)
					{
						return;
					}
					nrs = new List<Receipts>() { new Receipts(null, Receipts.ReceiptType.Purchase, DbVars.receipt?.pricelvl, DbVars.session, x.SelectedUser.ActiveClockInOut, deskToOpen, false, null, null, null, false) { guestnr = pers.Value } };
				}
				else
				{
					RR_Entity<List<Receipts>> rg = DbRestaurant.ActivateReceipts(null, DbVars.CurrentClockin, DbVars.session, null, null, deskToOpen, false, false, DbVars.StartupReceiptType ?? Receipts.ReceiptType.Purchase, null);
					nrs = rg.Entity;
					// The entity is read before the check, but on failure nothing is shown and the
					// error text goes to the status.
					if (rg.IsNotOk())
					{
						SetStatus(rg.GetText(), true);
						return;
					}
				}

				if (nrs == null)
				{
					return;
				}

				x.ShowCheckLines(nrs);
				if (CurrentSplitModes != null)
				{
					CurrentSplitModes.Enabled = true;
				}
				OnTransferModeChanged(null, null);
			}
			catch (Exception ex)
			{
				TraceHelper.Ex(ex, typeof(TransferUC));
			}
		}
	}
}
