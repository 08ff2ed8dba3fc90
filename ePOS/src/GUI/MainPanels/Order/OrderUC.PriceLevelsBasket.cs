/*
 * Handlers for the order panel that act on the current receipt in DbVars.receipt. They set the
 * delivery customer name, set or clear order and item price levels, switch between purchase and
 * refund, change the order state, drive the basket list and its input box, and switch to the
 * welcome, settle, split or transfer panels. Most receipt-changing handlers follow one path: check
 * the receipt, take a value from an argument or a dialog, pass MainHelper.CheckLevel, call a
 * DbOrder method, show a non-ok result, raise OnReloadBasket with DbVars.receipt, then call
 * ZeroFunc in finally. Exceptions go to ex.Ex with this control's type and are not rethrown.
 */
using ePOS.GUI.Forms;
using GUIs;
using GUIs.Common.Order;

using GUIs.Keyboard.Touch;
using GUIs.Manager;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows.Forms;

namespace ePOS.GUI.MainPanels.Order
{
	/// <summary>
	/// Order UserControl
	/// </summary>
	internal partial class OrderUC : MasterUserControl
	{
		/// <summary>
		/// Prompts with the touch keyboard only when fnnr is Delivery_CustomerName_Set. Any other
		/// function number leaves txt null and passes null to SetDeliveryCustomerName. Cancelling
		/// the popup returns before any change, but finally still runs ZeroFunc.
		/// </summary>
		private void Func_DeliveryCustomerName_Set(FnNumbers fnnr)
		{
			try
			{
				Receipts order = DbVars.receipt;
				if (!DbVars.IsNotNullAndNotFinalized(order, false))
					return;

				string txt = null;

				if (fnnr == FnNumbers.Delivery_CustomerName_Set)
				{
					txt = order.DeliveryCustomerName;

					if (!TouchKeyboardPopup.ShowPopup("Delivery Customer Name:", txt, out txt))
						return;
				}

				// A non-ok result only sets the status line; the basket is reloaded in either
				// case.
				RR rr = DbOrder.SetDeliveryCustomerName(null, order, txt, false, null);
				if (rr.IsNotOk())
					SetStatus(rr);

				// Reads DbVars.receipt again rather than the local order, so the reload gets
				// whatever receipt is current after the DbOrder call.
				OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
			finally
			{
				ZeroFunc(true);
			}
		}

		/// <summary>
		/// The level comes from the pricelvl argument, else from priceLevelIdStr, else from a
		/// dialog. For example, "abc" fails Guid.TryParse and shows an error. Choosing from the
		/// dialog sets ignoreVipCardCheck, so the VIP card scan is skipped. Next come the level's
		/// own security profile, the optional card scan, customer selection, and a second
		/// "secpro_change_pricelevel" check, before SetReceiptPriceLevel runs.
		/// </summary>
		private void Func_PriceLevel_Order_Set(string priceLevelIdStr = null,PriceLevels pricelvl = null, bool ignoreVipCardCheck=false)
		{
			try
			{
				Receipts order = DbVars.receipt;
				if (!DbVars.IsNotNullAndNotFinalized(order, false))
					return;

				// The previous name, or "<NONE>", goes into the security log and into both
				// prompts.
				string oldpricelvlname = order.PriceLevelName ?? "<NONE>";
                
				
				if(pricelvl == null)
				{
					if (priceLevelIdStr.IsNotNOE())
					{
						if (!Guid.TryParse(priceLevelIdStr, out Guid priceLevelId))
						{
							SetStatus("Invalid Price Level id '" + priceLevelIdStr + "'!", true);
							return;
						}

						pricelvl = PriceLevels.GetCachedOrGet(null, priceLevelId, "@");
						if (pricelvl == null)
						{
							SetStatus("Price Level not found!", true);
							return;
						}
					}
					else
					{
						PriceLevelsForm dlg = new PriceLevelsForm(PriceLevels.GetCachedMainActive(order.IsTab), "Change Order Price Level from " + oldpricelvlname);
						GUIsHelper.ShowDialogFormMainAndDispose(dlg);
						pricelvl = dlg.ResultPriceLevel;
						if (pricelvl == null)
							return;

						ignoreVipCardCheck = true;
					}
				}
				string newpricelvlname = pricelvl.GetNameInit() ?? "<NONE>";

				SecLogs seclog;
				// This first check uses the security profile of the chosen level. When it returns
				// a SecLogs entry, the receipt log records the level the order had before the
				// change.
				if (!MainHelper.CheckLevel(pricelvl.secprofile, "Select " + pricelvl.name + " price level", out Users _, out seclog, FnNumbers.PriceLevel_Order_Set))
					return;
				if (seclog != null)
				{
					seclog.WriteReceiptLog(null, order, null, null, "Order price level was " + oldpricelvlname);
				}

				// VIP Card Scan for Price Level 
				if (!ignoreVipCardCheck && pricelvl != null && pricelvl.IsVipCardAndRequired)
				{
					// The scan dialog looks up the scanned card with PriceLevels.GetByVIPcard.
					// Only a null ResultEnt matters here: it aborts the change, and the entity
					// found is not used further.
					ScanVipCardForm plscandlg = new ScanVipCardForm("Scan Price Level Card for " + pricelvl.name, pricelvl, (string vipCard) => PriceLevels.GetByVIPcard(null, vipCard));
					GUIsHelper.ShowDialogFormMainAndDispose(plscandlg);
					if (plscandlg.ResultEnt == null)
						return;
				}
				// VIP Card Scan for Price Level OK

				bool setDefCust = false;
				Customers cust = order.customer;
				Addresses addr = null;

				// The customer picker opens only when the order has no customer and the level asks
				// for one; setDefCust then tells SetReceiptPriceLevel to apply the picked
				// customer. A customer with more than one address must choose one, and cancelling
				// aborts. Otherwise cust.address is used.
				if (order.customer == null && pricelvl != null && pricelvl.isaskcustomer)
				{
					setDefCust = true;
					cust = AdminPanels.EntityPopup<Customers>.Popup(null, new AdminPanels.ArticlesMgmtUC.CustomersUC()) as Customers;

					if (cust != null)
					{
						if (cust.AddressesCount > 1)
						{
							AddressesForm adrsDlg = new AddressesForm(cust, order.addressid);
							GUIsHelper.ShowDialogFormMainAndDispose(adrsDlg);
							if (adrsDlg.ResultAddress == null)
								return;
							addr = adrsDlg.ResultAddress;
						}
						else
							addr = cust.address;
					}
				}

				// Covers both an order that had no customer and a customer popup that was
				// cancelled.
				if (cust == null && pricelvl != null && pricelvl.iscustomerrequired)
				{
					SetStatus("Customer required for Price Level '" + pricelvl.name + "'", true);
					return;
				}

				// This second check produces the user that SetReceiptPriceLevel records with the
				// change.
				if (!MainHelper.CheckLevel("secpro_change_pricelevel", "Change Order Price Level from '" + oldpricelvlname + "' to '" + newpricelvlname + "'", out Users user, true, true, true))
					return;

				RR rr = DbOrder.SetReceiptPriceLevel(null, order, pricelvl,
					setDefCust, cust, addr,
					true, user, FnNumbers.PriceLevel_Order_Set);
				if (rr.IsNotOk())
					SetStatus(rr);

				OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
			finally
			{
				ZeroFunc(true);
			}
		}
		/// <summary>
		/// Returns silently when the order has no price level. Otherwise it clears the level by
		/// passing null for the level, customer and address, with setDefCust false.
		/// </summary>
		private void Func_PriceLevel_Order_Clear()
		{
			try
			{
				Receipts order = DbVars.receipt;
				if (!DbVars.IsNotNullAndNotFinalized(order, false))
					return;

				if (order.pricelvl == null)
					return;

				string oldpricelvlname = order.PriceLevelName ?? "<NONE>";

				if (!MainHelper.CheckLevel("secpro_change_pricelevel", "Clear Order '" + oldpricelvlname + "' Price Level", out Users user, true, true, true))
					return;

				RR rr = DbOrder.SetReceiptPriceLevel(null, order, null, false, null, null,
					true, user, FnNumbers.PriceLevel_Order_Clear);
				if (rr.IsNotOk())
					SetStatus(rr);

				OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
			finally
			{
				ZeroFunc(true);
			}
		}

		/// <summary>
		/// Applies a price level to the selected basket items only. Unlike the order-level handler,
		/// an unparsable or unknown id returns with no status message. There is no VIP card or
		/// customer step.
		/// </summary>
		private void Func_PriceLevel_Item_Set(string priceLevelIdStr = null)
		{
			try
			{
				Receipts receipt = DbVars.receipt;
				if (!DbVars.IsNotNullAndNotFinalized(receipt, false))
					return;

				List<RItems> ritems = GetCurrentRItems();
				if (ritems.IsNOE())
				{
					SetStatus("No items selected", true);
					return;
				}

				PriceLevels pricelvl = null;
				if (priceLevelIdStr.IsNotNOE())
				{
					if (!Guid.TryParse(priceLevelIdStr, out Guid priceLevelId) || ((pricelvl = PriceLevels.GetCachedOrGet(null, priceLevelId)) == null))
						return;
				}
				else
				{
					PriceLevelsForm dlg = new PriceLevelsForm(PriceLevels.GetCachedMainActive(receipt.IsTab), string.Format("Change {0} Items Price Level", ritems.Count));
					GUIsHelper.ShowDialogFormMainAndDispose(dlg);
					pricelvl = dlg.ResultPriceLevel;
					if (pricelvl == null)
						return;
				}

				SecLogs seclog;
				// Same two-stage check as for the order level: first the level's own profile, then
				// "secpro_change_pricelevel" for the user recorded on the items.
				if (!MainHelper.CheckLevel(pricelvl.secprofile, string.Format("Select {0} price level for {1} items", pricelvl.name, ritems.Count), out Users _, out seclog, FnNumbers.PriceLevel_Item_Set))
					return;
				if (seclog != null)
				{
					// The log text uses the receipt's order-level name with no "<NONE>" fallback,
					// not the names on the items.
					seclog.WriteReceiptLog(null, receipt, null, null, "Order price level was " + receipt.PriceLevelName);
				}

				string plname = pricelvl.GetNameInit() ?? "<NONE>";
				if (!MainHelper.CheckLevel("secpro_change_pricelevel", "Change Item Price Level to " + plname, out Users user, true, true, true))
					return;

				RR rr = DbOrder.SetItemPriceLevel(null, receipt, ritems, pricelvl, true, user, FnNumbers.PriceLevel_Item_Set);
				if (rr.IsNotOk())
					SetStatus(rr);

				OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
			finally
			{
				ZeroFunc(true);
			}
		}
		/// <summary>
		/// Passes a null level to SetItemPriceLevel for the selected items, after a single security
		/// check.
		/// </summary>
		private void Func_PriceLevel_Item_Clear()
		{
			try
			{
				Receipts receipt = DbVars.receipt;
				if (!DbVars.IsNotNullAndNotFinalized(receipt, false))
					return;

				List<RItems> ritems = GetCurrentRItems();
				if (ritems.IsNOE())
				{
					SetStatus("No items selected", true);
					return;
				}

				if (!MainHelper.CheckLevel("secpro_change_pricelevel", string.Format("Clear {0} Items Price Level",
					ritems.Count), out Users user, true, true, true))
					return;

				RR rr = DbOrder.SetItemPriceLevel(null, receipt, ritems, null, true, user, FnNumbers.PriceLevel_Item_Clear);
				if (rr.IsNotOk())
					SetStatus(rr);

				OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
			finally
			{
				ZeroFunc(true);
			}
		}

		/// <summary>
		/// The prompt text and the flag passed to ReceiptPurchaseOrRefund both come from
		/// order.IsPurchaseType. The current type is passed, and the method switches away from it.
		/// </summary>
		private void Func_Receipt_Refund()
		{
			try
			{
				Receipts order = DbVars.receipt;
				if (!DbVars.IsNotNullAndNotFinalized(order, false))
					return;

				if (!MainHelper.CheckLevel("secpro_refund", order.IsPurchaseType ? "Switch from Purchase to Refund" : "Switch from Refund to Purchase",
					out Users user, true, true, true))
					return;

				RR rr = DbOrder.ReceiptPurchaseOrRefund(null, order, order.IsPurchaseType, true, user);
				// Shows the status only for a non-null error result, unlike the IsNotOk checks in
				// the other handlers.
				if (rr != null && rr.IsError)
					SetStatus(rr.Text, rr.IsError);

				OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
			finally
			{
				// Calls ZeroFunc with a second true argument, unlike every other handler here.
				ZeroFunc(true, true);
			}
		}

		/// <summary>
		/// Only checks that a receipt exists, so finalized receipts may also change state. The
		/// state comes from newOs, then from an id string, then from a dialog. A cancelled dialog
		/// or the same id as the current state returns without change.
		/// </summary>
		private void Func_OrderState_Set(string orderStateIdStr = null, OrderStates newOs = null)
		{
			try
			{
				Receipts receipt = DbVars.receipt;
				if (receipt == null)
					return;

				string curOsName = receipt.OrderStateName ?? "<NONE>";

				if (newOs == null)
				{
					if (orderStateIdStr.IsNotNOE())
					{
						if (!Guid.TryParse(orderStateIdStr, out Guid orderStateId))
						{
							SetStatus("Invalid Order State id '" + orderStateIdStr + "'!", true);
							return;
						}

						newOs = OrderStates.Get(null, orderStateId, "@");
						if (newOs == null)
						{
							SetStatus("Order State not found!", true);
							return;
						}
					}
					else
					{
						OrderStateForm dlg = new OrderStateForm(receipt, "Change Order State from '" + curOsName + "'");
						GUIsHelper.ShowDialogFormMainAndDispose(dlg);
						newOs = dlg.ResultOrderState;
					}
				}

				OrderStates curOs = receipt.orderstate;
				if (newOs == null || newOs.id == (curOs?.id))
					return;

				string newOsName = newOs.GetNameByPriceLevel(receipt.pricelvl);
				// Null when the receipt has no current state. A comparison with null is false in
				// C#, so the next-state branch below is taken.
				int? curOsWeight = curOs.GetEntityInit()?.displayweight;

				if (!MainHelper.CheckLevel(newOs.secprofile,
					"Select " + newOsName + " order state",
					out Users user, true, true, true))
					return;

				FnNumbers extFnNr;
				// A lower display weight means going back. For example, current 30 and new 10 take
				// the Prev path, while new 50 takes Next. Each path needs its own security profile
				// and function number for the audit.
				if (newOs.displayweight < curOsWeight)
				{
					if (!MainHelper.CheckLevel("secpro_extstatus_prev",
						"Revert to '" + newOsName + "' order state",
						out Users user2, true, true, true))
						return;
					extFnNr = FnNumbers.OrderState_Prev;
                    // The user from the direction check replaces the first user only when it is
                    // not null.
                    user = user2 ?? user;
				}
				else
				{
					if (!MainHelper.CheckLevel("secpro_extstatus_next",
						"Go to '" + newOsName + "' order state",
						out Users user2, true, true, true))
						return;
					extFnNr = FnNumbers.OrderState_Next;
                    user = user2 ?? user;
                }

                RR rr = DbOrder.SetOrderState(null, receipt, newOs, true, user, extFnNr);
				if (rr.IsNotOk())
					SetStatus(rr);

				OnReloadBasket(this, new ReloadBasket_Args() { receipt = DbVars.receipt });
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
			finally
			{
				ZeroFunc(true);
			}
		}

		/// <summary>
		/// Basket movement and selection handlers delegate to the current basket control. They do
		/// nothing when no basket is shown, and do not call ZeroFunc.
		/// </summary>
		private void Func_BasketMoveUp()
		{
			try
			{
				CurrentBasketCtrl?.MoveUp();
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		private void Func_BasketMoveUpEnd()
		{
			try
			{
				CurrentBasketCtrl?.MoveUpEnd();
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		private void Func_BasketMoveDown()
		{
			try
			{
				CurrentBasketCtrl?.MoveDown();
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		private void Func_BasketMoveDownEnd()
		{
			try
			{
				CurrentBasketCtrl?.MoveDownEnd();
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		private void Func_BasketSelectAll()
		{
			try
			{
				CurrentBasketCtrl?.HighlightAll();
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		private void Func_BasketSelectNone()
		{
			try
			{
				CurrentBasketCtrl?.HighlightNone();
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		/// <summary>
		/// The keypad starts with the input box text. On success the text is written back first,
		/// and only then is any chosen function called with its arguments, so that function sees
		/// the new text.
		/// </summary>
		private void Func_Basket_Keyboard()
		{
			try
			{
				TextBox inputBox = CurrentBasketCtrl?.InputBox;
				if (inputBox != null)
				{
					KeypadForm dlg = new KeypadForm(inputBox.Text);
					GUIsHelper.ShowDialogFormMainAndDispose(dlg, this);
					if (dlg.ResultSuccess)
					{
						FnNumbers? fnnr = dlg.ResultFn;
						string fnarg1 = dlg.ResultFnArg1;
						string fnarg2 = dlg.ResultFnArg2;
						string fnarg3 = dlg.ResultFnArg3;
						bool fnyesno = dlg.ResultFnYesNo;

						Func_Text_Set(dlg.ResultText);
						if (fnnr.HasValue)
							CallFunction(null, fnnr.Value, fnarg1, fnarg2, fnarg3, fnyesno);
					}
				}
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		/// <summary>
		/// SendKeys targets the focused control, so nothing is sent when Focus() fails. Flush lets
		/// the queued keystrokes be processed before the method returns.
		/// </summary>
		private void Func_Text_Add(string text)
		{
			try
			{
				TextBox inputBox = CurrentBasketCtrl?.InputBox;
				if ((inputBox != null) && inputBox.Focus())
				{
					SendKeys.Send(text);
					SendKeys.Flush(); // sort of does a do events
				}
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		private void Func_Text_Insert(string text)
		{
			try
			{
				TextBox inputBox = CurrentBasketCtrl?.InputBox;
				if ((inputBox != null) && inputBox.Focus())
				{
					// Moves the caret to the start, so the sent text goes in front of the existing
					// input.
					inputBox.Select(0, 0);
					SendKeys.Send(text);
					SendKeys.Flush(); // sort of does a do events
				}
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		private void Func_Text_Set(string text)
		{
			try
			{
				TextBox inputBox = CurrentBasketCtrl?.InputBox;
				if ((inputBox != null) && inputBox.Focus())
				{
					inputBox.Text = text;
					// Puts the caret after the new text; for example "12" places it at 2, and null
					// text places it at 0.
					inputBox.Select(StrHelper.LengthNullIsZero(text), 0);
				}
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		private void Func_Text_Enter()
		{
			try
			{
				TextBox inputBox = CurrentBasketCtrl?.InputBox;
				if ((inputBox != null) && inputBox.Focus())
				{
					// Sends Enter as a keystroke, so the input box's own key handling runs.
					SendKeys.Send("{ENTER}");
					SendKeys.Flush(); // sort of does a do events
				}
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		private void Func_Text_Backspace()
		{
			try
			{
				TextBox inputBox = CurrentBasketCtrl?.InputBox;
				if ((inputBox != null) && inputBox.Focus())
				{
					// Sends one backspace to the focused input box.
					SendKeys.Send("{BS}");
					SendKeys.Flush(); // sort of does a do events
				}
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}

        /// <summary>
        /// modeStr is trimmed and upper-cased, so " hold " runs Func_Hold_Order(true). Values other
        /// than HOLD or UNHOLD are ignored. The welcome-panel flags are only ever set to true here,
        /// before the welcome panel is activated.
        /// </summary>
        private void Func_ExitOrLogout(bool logoutUser = true, bool enableLogoutTimeout = true, bool silentLogout = false, string modeStr = null)
        {
            try
            {
                // Start of Hold/Unhold Order
                if (modeStr.IsNotNOE())
                {
                    switch (modeStr.Trim().ToUpper())
                    {
                        case "UNHOLD":
                            Func_Unhold_Order(true);
                            break;
                        case "HOLD":
                            Func_Hold_Order(true);
                            break;
                    }
                }
                // End of Hold/Unhold Order
                if (!logoutUser)
                    GuiVars.WelcomeMainPanel.NoLogout = true;
                if (!enableLogoutTimeout)
                    GuiVars.WelcomeMainPanel.NoTimeout = true;
                if (silentLogout)
                    GuiVars.WelcomeMainPanel.SilentLogout = true;


                GuiVars.FormMain.ActivateMain(GuiVars.WelcomeMainPanel);
               
            }

            catch (Exception ex)
            {
                ex.Ex(this.GetType());
            }
        }

		private void Func_Settle(FnNumbers? fnnr = null, string arg1 = null, string arg2 = null, string arg3 = null, bool yesno = false)
		{
			try
			{
				// The startup function and its arguments are stored on the settle panel before it
				// is activated, so they are already in place when it is shown.
				FormMain.me.ucSettle.StartupFnNr = fnnr;
				FormMain.me.ucSettle.StartupFnArg1 = arg1;
				FormMain.me.ucSettle.StartupFnArg2 = arg2;
				FormMain.me.ucSettle.StartupFnArg3 = arg3;
				FormMain.me.ucSettle.StartupFnArgYesNo = yesno;
				GuiVars.FormMain.ActivateMain(FormMain.me.ucSettle);
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		/// <summary>
		/// Requires an open, non-finalized receipt and the "secpro_split_check" profile. The
		/// approving user is handed to the split panel for its audit trail before activation.
		/// </summary>
		private void Func_Split_Check()
		{
			try
			{
				if (!DbVars.IsNotNullAndNotFinalized(DbVars.receipt, false))
					return;

				if (!MainHelper.CheckLevel("secpro_split_check", null, out Users user, true, true, true))
					return;

				FormMain.me.ucSplit.AuditTrailExeUser = user;

				GuiVars.FormMain.ActivateMain(FormMain.me.ucSplit);
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
		/// <summary>
		/// Same flow as the split handler, with the "secpro_transferitems_tomy" profile and the
		/// transfer panel.
		/// </summary>
		private void Func_Transfer_Items()
		{
			try
			{
				if (!DbVars.IsNotNullAndNotFinalized(DbVars.receipt, false))
					return;

				if (!MainHelper.CheckLevel("secpro_transferitems_tomy", null, out Users user, true, true, true))
					return;

				FormMain.me.ucTransfer.AuditTrailExeUser = user;
				GuiVars.FormMain.ActivateMain(FormMain.me.ucTransfer);
			}
			catch (Exception ex)
			{
				ex.Ex(this.GetType());
			}
		}
	}
}
