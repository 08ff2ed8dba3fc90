/*
 * Static actions for the main POS panel: refreshing ticket views, moving and highlighting lines in
 * the selected basket, and running the Loyalty Box, Loop and Q2B flows for receipts. Most flows
 * read the current receipt from DbVars.receipt or take receipts from the caller, and read
 * credentials from AppSetts. They run network calls inside the Load handler of a modal
 * ProgressForm, so the UI waits until the form closes. On an API error, several flows ask with a
 * YesNoForm whether to retry. After changing a receipt, most flows call OnReloadBasket on
 * GuiVars.CurrentMainPanel, and every method logs exceptions through TraceHelper instead of
 * throwing.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using GUIs;
using GUIs.Common.All;
using GUIs.Common.Popup;
using GUIs.Manager;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardDataDb.LoyaltyBoxService;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using ePOS.GUI.Forms;
using System;

namespace ePOS.GUI.MainPanels
{
    internal partial class MainHelper
    {
		private const string DefaultZapperSignalRUrl = "https://zapapi.zapzap.mobi/zapperpointofsale";

		/// <summary>
		/// These fields are static, so a single connection, proxy and set of flags is shared by
		/// every caller in the process.
		/// </summary>
		private static HubConnection _hubConnection;
		private static IHubProxy _hubProxy;
		private static bool _isHubConnected;
		private static bool _isSubscribed;
		/// <summary>
		/// Keyed by int. Being concurrent, it can be read and written from more than one thread
		/// without extra locking.
		/// </summary>
		private static ConcurrentDictionary<int, LocalPaymentNotification> _localPaymentNotifications;


		/// <summary>
		/// Runs one refresh tick at once, then reapplies the split mode in finally, so the layout
		/// is rebuilt even if the refresh throws.
		/// </summary>
		public static void Func_Flag_Bump_ShowAllTickets(MainUserControl uc)
		{
			try { uc.timerRefresh_Tick(uc, null); }
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
			finally { uc.OnSplitModeChanged(null, null); }
		}
		/// <summary>
		/// Runs the same sequence as Func_Flag_Bump_ShowAllTickets: a refresh, then the split mode
		/// reapplied in finally.
		/// </summary>
		public static void Func_Flag_Bump_ShowAllTicketItems(MainUserControl uc)
		{
			try { uc.timerRefresh_Tick(uc, null); }
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
			finally { uc.OnSplitModeChanged(null, null); }
		}
		/// <summary>
		/// This and the basket methods below do nothing when there is no ticket-lines panel or no
		/// selected ticket line. They act only on the basket control of the selected line.
		/// </summary>
		public static void Func_TicketLines_BasketMoveUp(MainUserControl uc)
		{
			try
			{
				if (uc.CurrentTicketLines == null) return;
				if (uc.CurrentTicketLines.CurrentTicketLine == null) return;
				uc.CurrentTicketLines.CurrentTicketLine.BasketCtrl.MoveUp();
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
		}
		public static void Func_TicketLines_BasketMoveUpEnd(MainUserControl uc)
		{
			try
			{
				if (uc.CurrentTicketLines == null) return;
				if (uc.CurrentTicketLines.CurrentTicketLine == null) return;
				uc.CurrentTicketLines.CurrentTicketLine.BasketCtrl.MoveUpEnd();
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
		}
		public static void Func_TicketLines_BasketMoveDown(MainUserControl uc)
		{
			try
			{
				if (uc.CurrentTicketLines == null) return;
				if (uc.CurrentTicketLines.CurrentTicketLine == null) return;
				uc.CurrentTicketLines.CurrentTicketLine.BasketCtrl.MoveDown();
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
		}
		public static void Func_TicketLines_BasketMoveDownEnd(MainUserControl uc)
		{
			try
			{
				if (uc.CurrentTicketLines == null) return;
				if (uc.CurrentTicketLines.CurrentTicketLine == null) return;
				uc.CurrentTicketLines.CurrentTicketLine.BasketCtrl.MoveDownEnd();
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
		}
		public static void Func_TicketLines_Basket_Select_All(MainUserControl uc)
		{
			try
			{
				if (uc.CurrentTicketLines == null) return;
				if (uc.CurrentTicketLines.CurrentTicketLine == null) return;
				uc.CurrentTicketLines.CurrentTicketLine.BasketCtrl.HighlightAll();
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
		}
		public static void Func_TicketLines_Basket_Select_None(MainUserControl uc)
		{
			try
			{
				if (uc.CurrentTicketLines == null) return;
				if (uc.CurrentTicketLines.CurrentTicketLine == null) return;
				uc.CurrentTicketLines.CurrentTicketLine.BasketCtrl.HighlightNone();
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
		}

		/// <summary>
		/// Opens the member lookup dialog for the open receipt, then stores the chosen member on
		/// the receipt and reloads the basket.
		/// </summary>
		public static void Func_LoyaltyBox_Set_Member()
		{
			try
			{
				Receipts receipt = DbVars.receipt;
				// A null or finalized receipt cannot take a member, so the method returns quietly.
				if (!receipt.IsNotNullAndNotFinalized()) return;

				if (!LoyaltyBoxHelper.IsEnabledAndConfigured)
				{ GuiVars.SetActiveStatus("Loyalty Box is disabled or not configured!", true); return; }

				// The last value used to find a member comes first. If there is none, the
				// customer's phone is used when the customer is set, otherwise null. Example:
				// lb_foundbyvalue null with an initialized customer gives customer.tel.
				string suggestedValue = receipt.lb_foundbyvalue ?? (receipt.customer.IsInit() ? receipt.customer.tel : null);
				LoyaltyBoxMemberForm form = new LoyaltyBoxMemberForm(receipt, DbVars.cashregister, AppSetts.LoyaltyBox_Username, AppSetts.LoyaltyBox_Password, AppSetts.LoyaltyBox_LocationId, AppSetts.LoyaltyBox_ClientId, suggestedValue);
				GUIsHelper.ShowDialogFormMainAndDispose(form);

				// If the dialog is cancelled or fails, the receipt is left unchanged.
				if (!form.ResultIsSuccess) return;

				// The status bar shows a message only when the result carries text. Errors and
				// successes both show up this way.
				RR rr_setBalanceEnq = DbLoyaltyBox.SetBalanceEnq(null, receipt, form.ResultFoundByValue, form.ResultOutOrder);
				if (rr_setBalanceEnq.GetText().IsNotNOE()) GuiVars.SetActiveStatus(rr_setBalanceEnq.Text, rr_setBalanceEnq.IsError);

				// The basket is reloaded so it shows the new member and balance.
				GuiVars.CurrentMainPanel.OnReloadBasket(GuiVars.CurrentMainPanel, new MainUserControl.ReloadBasket_Args() { receipt = DbVars.receipt });
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
		}
		public static void Func_LoyaltyBox_Clear_Member()
		{
			try
			{
				Receipts receipt = DbVars.receipt;
				if (!receipt.IsNotNullAndNotFinalized()) return;

				// Removes the member from an open receipt. Like Set_Member, it does nothing when
				// the receipt is null or finalized.
				RR rr = DbLoyaltyBox.ClearMember(null, receipt);
				if (rr.GetText().IsNotNOE()) GuiVars.SetActiveStatus(rr.Text, rr.IsError);

				GuiVars.CurrentMainPanel.OnReloadBasket(GuiVars.CurrentMainPanel, new MainUserControl.ReloadBasket_Args() { receipt = DbVars.receipt });
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
		}
		/// <summary>
		/// Sends a finished sale to Loyalty Box. It does this only when a member was found for the
		/// receipt, which means lb_foundbyvalue is not empty.
		/// </summary>
		public static void LoyaltyBox_SubmitPurchase(Receipts receipt)
		{
			try
			{
				if (receipt == null) return;

				if (!LoyaltyBoxHelper.IsEnabledAndConfigured) return;
				if (receipt.lb_foundbyvalue.IsNOE()) return;

				SaleResponse apiResp = null; bool retry = false;
				do
				{
					ProgressForm form = new ProgressForm(true);
					// The blocking .Result call runs inside Load, so the progress dialog is on
					// screen while it waits. Close then ends ShowDialog.
					form.Load += (_, __) =>
					{
						form.SetProgress("Loyalty Box purchase submission...");
						apiResp = CaptureSale(receipt).Result;
						form.Close();
					};
					GUIsHelper.ShowDialogFormMainAndDispose(form);

					// If the user dismisses the retry prompt, GetValueOrDefault makes that count
					// as no. The loop ends on success or when the user declines.
					if (LoyaltyBoxHelper.IsError(apiResp))
					{
						retry = YesNoForm.ShowPopup(StrHelper.JoinNotNOE("\n",
							"Loyalty Box purchase " + receipt.Number + " cannot be submitted!",
							apiResp?.errorMessage?.briefMessage,
							apiResp?.errorMessage?.inDepthMessage,
							"\nDo you want to try again?")).GetValueOrDefault();
					}
				} while (LoyaltyBoxHelper.IsError(apiResp) & retry);
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
		}
		public static void LoyaltyBox_CheckAndRedeemDiscount(IList<Receipts> receipts)
		{
			try
			{
				if (receipts.IsNOE()) return;

				if (!LoyaltyBoxHelper.IsEnabledAndConfigured) return;

				// Only receipts with a found member and a member out-order, and with no redeem
				// out-order yet, are checked. This keeps a discount from being offered twice.
				foreach (Receipts receipt in receipts.Where(r => r.lb_foundbyvalue.IsNotNOE() && r.ly_member_outorder != null && r.ly_redeem_outorder == null))
				{
					LineItemRedemptionResponse apiResp = null;
					ProgressForm pformGet = new ProgressForm(false);
					pformGet.Load += (_, __) =>
					{
						pformGet.SetProgress("Loyalty Box order " + receipt.TabTagTableNrInfo + " get discount...");
						apiResp = GetDiscounts(receipt).Result;
						pformGet.Close();
					};
					GUIsHelper.ShowDialogFormMainAndDispose(pformGet);
					// A failed lookup skips the receipt quietly, and the rest are still processed.
					if (LoyaltyBoxHelper.IsError(apiResp)) continue;

					decimal? discountAmount = LoyaltyBoxHelper.GetDiscountBalance(apiResp.balances);
					// A null or zero balance means there is no discount to offer.
					if (discountAmount == null || discountAmount == 0) continue;

					bool apply = YesNoForm.ShowPopup($"Loyalty Box discount avaiable {discountAmount:C} for {receipt.TabTagTableNrInfo}\n\n"
						+ $"Do you want to apply the discount now?").GetValueOrDefault();
					if (!apply) continue;

					ProgressForm pformApply = new ProgressForm(true);
					pformApply.Load += (_, __) =>
					{
						pformApply.SetProgress("Applying Loyalty Box discount to order...");
						// The result is shown in the status bar only when it carries text.
						RR rr_applyDiscountIfAllowed = ApplyDiscounts(receipt, discountAmount).Result;
						if (rr_applyDiscountIfAllowed.GetText().IsNotNOE()) GuiVars.SetActiveStatus(rr_applyDiscountIfAllowed);

						pformApply.Close();
					};
					GUIsHelper.ShowDialogFormMainAndDispose(pformApply);
				}
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
		}
		/// <summary>
		/// Redeems payAmount points against the receipt's member. It returns the API response and
		/// hands back the last attempt's OutPayments record through the out parameter. Both are
		/// null on early exits or an exception.
		/// </summary>
		public static SaleResponse LoyaltyBox_RedeemPoints(Receipts receipt, RPayments rpayment, decimal payAmount, out OutPayments outPaymentRedeemPoints)
		{
			// The out parameter is assigned first so that every return path, the catch included,
			// leaves it set.
			outPaymentRedeemPoints = null;

			try
			{
				if (receipt == null) return null;

				if (!LoyaltyBoxHelper.IsEnabledAndConfigured) return null;
				if (receipt.lb_foundbyvalue.IsNOE()) return null;

				SaleResponse apiResp = null; OutPayments apiRespOutPayment = null; bool retry = false;
				do
				{
					ProgressForm pform = new ProgressForm(true);
					pform.Load += (_, __) =>
					{
						pform.SetProgress($"Loyalty Box redeem {payAmount:0.##} points...");
						apiResp = DataDb.Api.ApiLoyaltyBox.RedeemPoints(AppSetts.LoyaltyBox_Username, AppSetts.LoyaltyBox_Password, AppSetts.LoyaltyBox_LocationId, AppSetts.LoyaltyBox_ClientId, receipt.lb_foundbyvalue, receipt, payAmount, DbVars.cashregister);
						// Each attempt builds and saves its own OutPayments record, with the
						// response stored as XML, its transaction id and an error flag. Failed
						// attempts are therefore saved too.
						apiRespOutPayment = new OutPayments(OutPayments.OutPaymentType.LoyaltyBox, OutPayments.OutPaymentStatus.Finished, receipt, rpayment, XmlHelper.SerializeToXml(apiResp, true), "GZIP_XML", apiResp?.identification?.GetTransactionId(receipt), LoyaltyBoxHelper.IsError(apiResp)).SetResponseName("Redeem Points", ClockHelper.ClockSqlUTC);
						apiRespOutPayment.Save();
						pform.Close();
					};
					GUIsHelper.ShowDialogFormMainAndDispose(pform);
					if (LoyaltyBoxHelper.IsError(apiResp))
					{
						retry = YesNoForm.ShowPopup(StrHelper.JoinNotNOE("\n",
							$"Loyalty Box redeem {payAmount:0.##} points cannot be submitted!",
							apiResp?.errorMessage?.briefMessage,
							apiResp?.errorMessage?.inDepthMessage,
							"\nDo you want to try again?")).GetValueOrDefault();
					}
				} while (LoyaltyBoxHelper.IsError(apiResp) && retry);

				// Only the record from the final attempt is passed back to the caller.
				outPaymentRedeemPoints = apiRespOutPayment;
				return apiResp;
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); return null; }
		}

		/// <summary>
		/// Sends Loop orders for the receipts marked IsLoopAutoCreate. Validation errors and
		/// success or failure messages are hidden, but the basket is still reloaded after each
		/// order is created.
		/// </summary>
		public static void Loop_CreateAutoPrintOrders(IList<Receipts> receipts)
		{
			try
			{
				if (receipts.IsNOE()) return;
                
				if (!ApiLoop.IsEnabledAndConfigured) return;

				foreach (Receipts receipt in receipts.Where(r => r.IsLoopAutoCreate))
                { Func_Loop_CreateOrder(receipt, false, true, false, true); }
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }

        }
		/// <summary>
		/// Returns true only once the Loop API has accepted the order. The checks run in order:
		/// Loop enabled, receipt valid for create, and no Loop order id yet, since a stored
		/// loop_orderid means the order was already sent. Each of these checks returns false.
		/// </summary>
		public static bool Func_Loop_CreateOrder(Receipts receipt, bool displayValidationErrors = true, bool runOnReloadBasket = true, bool displaySuccessOrFailure = true, bool displaySuccessOrFailure_AsPopup = true)
		{
			try
			{
				if (receipt == null) return false;

				if (!ApiLoop.IsEnabledAndConfigured)
				{
					if (displayValidationErrors) GuiVars.SetActiveStatus("Loop disabled or not configured!", true);
					return false;
				}

				if (!receipt.Loop_IsValidForCreate())
				{
					if (displayValidationErrors) GuiVars.SetActiveStatus("Customer or Delivery Address not set for #" + receipt.Number + "!", true);
					return false;
				}

				if (receipt.loop_orderid.IsNotNOE())
				{
					if (displayValidationErrors) GuiVars.SetActiveStatus("Order #" + receipt.Number + " already sent to Loop! (" + receipt.loop_status + " " + receipt.loop_orderid + ")", true);
					return false;
				}
				(RR RR_A, ApiLoop.OrderResponse OR, OutOrders OO, RR RR_B) mainAsyncTask = default;
				ProgressForm pf = new ProgressForm(true);
				// The handler is async, and pf.Close runs in finally after the await. ShowDialog
				// returns only after that, so the tuple below is read once the request has
				// finished or failed.
				pf.Load += async (_, __) =>
				{
					try
					{
						pf.SetProgress("Loop: Creating Order for #" + receipt.Number + "...", 1, 1);
						mainAsyncTask = await ApiLoop.MainCreateOrderAsync(null, receipt);
						pf.rr = mainAsyncTask.RR_A;
					}
					catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
					finally { pf.Close(); }
				};
				GUIsHelper.ShowDialogFormMainAndDispose(pf);

				ApiLoop.OrderResponse OR = mainAsyncTask.OR;
				if (ApiLoop.IsResponseError(OR))
				{
					if (displaySuccessOrFailure) GuiVars.SetActiveStatus("Unable to create Loop order for #" + receipt.Number + ". Loop API failure!" + "\n\n" + OR?.message, true, displaySuccessOrFailure_AsPopup);
					return false;
				}

				// A failed secondary result is reported but does not make the method return false.
				RR RR_B = mainAsyncTask.RR_B;
				if (RR_B.IsNotOk())
				{ if (displaySuccessOrFailure) GuiVars.SetActiveStatus(RR_B); }

				if (runOnReloadBasket) GuiVars.CurrentMainPanel.OnReloadBasket(GuiVars.CurrentMainPanel, new MainUserControl.ReloadBasket_Args() { receipt = DbVars.receipt });

				if (displaySuccessOrFailure) GuiVars.SetActiveStatus("Loop order " + OR.id + " created (status " + OR.status + ")", false, displaySuccessOrFailure_AsPopup);
				return true;
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); return false; }
		}
		/// <summary>
		/// Because this is async void, callers cannot await it. Every failure is handled inside,
		/// either as a status message or through TraceHelper.
		/// </summary>
		public static async void Func_Loop_CancelOrder()
		{
			try
			{
				Receipts receipt = DbVars.receipt;
				if (receipt == null) return;

				if (!ApiLoop.IsEnabledAndConfigured)
				{ GuiVars.SetActiveStatus("Loop disabled or not configured!", true); return; }
				// Cancelling needs a stored Loop order id.
				if (receipt.loop_orderid.IsNOE())
				{ GuiVars.SetActiveStatus("No active Loop Order ID set!", true); return; }

				(RR, ApiLoop.OrderResponse, OutOrders, RR) tuple = await ApiLoop.MainCancelOrderAsync(receipt);
				// Item2 is the Loop API response and Item4 is the secondary result. The secondary
				// result is shown when not OK, but the flow continues.
				ApiLoop.OrderResponse OR = tuple.Item2;

				if (ApiLoop.IsResponseError(OR))
				{ GuiVars.SetActiveStatus("Unable to cancel Loop order (id " + receipt.loop_orderid + "). Loop API failure!" + "\n\n" + OR?.message, true, true); return; }

				RR RR_B = tuple.Item4;
				if (RR_B.IsNotOk())
				{ GuiVars.SetActiveStatus(RR_B); }

				GuiVars.CurrentMainPanel.OnReloadBasket(GuiVars.CurrentMainPanel, new MainUserControl.ReloadBasket_Args() { receipt = DbVars.receipt });
				GuiVars.SetActiveStatus("Loop order " + OR.id + " canceled (status " + OR.status + ")", false, true);
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
		}
		/// <summary>
		/// Follows the same flow as Func_Loop_CancelOrder, but sends the receipt's current delivery
		/// address to the Loop order.
		/// </summary>
		public static async void Func_Loop_UpdateDeliveryAddress()
		{
            try
            {
				Receipts receipt = DbVars.receipt;
				if (receipt == null) return;

				if (!ApiLoop.IsEnabledAndConfigured)
				{ GuiVars.SetActiveStatus("Loop disabled or not configured!", true); return; }
				// Without a stored order id there is no Loop order to update.
				if (receipt.loop_orderid.IsNOE())
				{ GuiVars.SetActiveStatus("Order has never been sent to Loop!", true); return; }

				(RR, ApiLoop.OrderResponse, OutOrders, RR) tuple = await ApiLoop.MainUpdateDeliveryAddressAsync(receipt);
				ApiLoop.OrderResponse OR = tuple.Item2;

				if (ApiLoop.IsResponseError(OR))
				{ GuiVars.SetActiveStatus("Unable to update Loop order delivery address (id " + receipt.loop_orderid + "). Loop API failure!" + "\n\n" + OR?.message, true, true); return; }

				RR RR_B = tuple.Item4;
				if (RR_B.IsNotOk())
				{ GuiVars.SetActiveStatus(RR_B); }

				GuiVars.CurrentMainPanel.OnReloadBasket(GuiVars.CurrentMainPanel, new MainUserControl.ReloadBasket_Args() { receipt = DbVars.receipt });
				GuiVars.SetActiveStatus("Loop order " + OR.id + " updated (status " + OR.status + ")", false, true);
			}
            catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
		}

		/// <summary>
		/// Sends each active Q2B hotel payment whose status is still "pay not sent", in the order
		/// of receipt.rpayments. It stops at the first result that is not OK and returns it. A null
		/// return covers Q2B being disabled, no pending payments, or no failures.
		/// </summary>
		public static RR Q2B_SubmitOrCancelPayments(Receipts receipt)
		{
			try
			{
				if (receipt == null) return null;

				if (!ApiQ2B.IsEnabledAndConfigured) return null;

				foreach (RPayments rp in receipt.rpayments.Where(p => p.IsActiveStatus && p.IsPaymentTypeHMS_Q2B && p.IsApiStatusPayNotSent))
				{
					RR rr = Q2B_RPaymentPay(receipt, rp);
					if (rr.IsNotOk()) return rr;
				}

				return null;
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); return new RR(ex); }
		}
		/// <summary>
		/// Sends one payment line to Q2B against the folio number stored in the payment's
		/// serialized quote line. The payment is marked Sent only after a response that is not an
		/// error.
		/// </summary>
		private static RR Q2B_RPaymentPay(Receipts receipt, RPayments rp)
		{
			try
			{
				if (receipt == null || rp == null) return null;
				if (!ApiQ2B.IsEnabledAndConfigured) return null;
				// Payments that are already sent are skipped, so calling this again does not send
				// them twice.
				if (!rp.IsApiStatusPayNotSent) return null;

				ApiQ2B.Quoteline q2bQuoteline = rp.Q2B_Quoteline_Deserialize();
				// Without a quote line there is no folio number to charge, so nothing is sent.
				if (q2bQuoteline == null) return null;

				ApiQ2B.AddLinesResponse apiResp = null; string apiRespJson = null;
				string apiErrorText = null;
				bool retry = false;
				do
				{
					ProgressForm pform = new ProgressForm(true);
					pform.Load += async (_, __) =>
					{
						try
						{
							pform.SetProgress("Sending Q2B purchase " + receipt.Number + "...", 1, 2);
							RR rr = await ApiQ2B.GlobalAddLinesAsync(receipt, rp, q2bQuoteline.folioNo, DbVars.user);
							apiResp = rr.GetTagAs<ApiQ2B.AddLinesResponse>();
							apiRespJson = rr.GetJSON(false);
							if (!ApiQ2B.IsError(apiResp, apiRespJson))
							{
								pform.SetProgress("Saving Q2B purchase " + receipt.Number + " result...", 2, 2);
								// The payment is marked Sent only when the API reports no error. A
								// payment that fails keeps its "not sent" status and is picked up
								// again on a later call.
								DbHms.SetHmsRpaymentApiStatus(null, rp, RPayments.RPaymentApiStatus.Sent, null);
							}
							// The raw response body is added to the error text only when
							// JsonV1Helper does not accept it as valid JSON. Otherwise only the
							// API message is used.
							apiErrorText = StrHelper.JoinNotNOE("\n", apiResp?.message, JsonV1Helper.IsValidJSONv1(apiRespJson) ? null : apiRespJson);
						}
						catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); }
						finally { pform.Close(); }
					};
					GUIsHelper.ShowDialogFormMainAndDispose(pform);

					if (ApiQ2B.IsError(apiResp, apiRespJson))
					{
						retry = YesNoForm.ShowPopup(StrHelper.JoinNotNOE("\n",
							$"Q2B purchase {receipt.Number} cannot be submitted (id: {receipt.idx})!",
							" ",
							apiErrorText,
							apiResp?.messageDetail,
							"\nDo you want to try again?")).GetValueOrDefault();
					}
				} while (ApiQ2B.IsError(apiResp, apiRespJson) & retry);
				// The result describes only the final attempt: its parsed response, the raw JSON
				// and whether it was an error.
				return new RR(tag: apiResp, tagJson: apiRespJson, isError: ApiQ2B.IsError(apiResp, apiRespJson), httpResponseMessage: null);
			}
			catch (Exception ex) { TraceHelper.Ex(ex, typeof(MainHelper)); return new RR(ex); }
		}
	}
}
