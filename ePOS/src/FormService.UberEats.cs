/*
 * Polls Uber Eats on a timer and turns new orders into POS receipts. Each tick checks the store's
 * POS integration settings and corrects them if needed, then fetches active orders and creates a
 * receipt for each new one. It accepts the order on Uber Eats, or denies it if the receipt can't
 * be created, and retries acceptance for receipts still not acknowledged. It can also upload the
 * menu and push out-of-stock changes. Work is serialised through lockerUberEats, and the stock
 * sync reuses the menu stored by the last successful menu upload.
 */
using Newtonsoft.Json;
using StandardDataDb.Api;
using static StandardDataDb.Api.ApiUberEats;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Timers;
using Krypton.Navigator;
using StandardDataDb;
using static StandardUtilities.Env;

namespace ePOS
{
	public partial class FormService : GUIs.Manager.MainForm
	{
		private async void timerUberEats_Tick(object sender, EventArgs e)
		{
			try
			{
				// The timer is stopped for the whole tick and restarted in the outer finally, so a
				// slow tick never overlaps the next one.
				this.timerUberEats.Stop();
				// The interval is reread from settings on every tick, so a new setting applies
				// from the next cycle; for example, 30 seconds gives 30000 ms.
				this.timerUberEats.Interval = (AppSetts.UberEats_NewOrdersTimer_Seconds * 1000);

				// This return is inside the outer try, so the finally block still restarts the
				// timer.
				if (!DbVars.CurrentCfgIsConnected || !ApiUberEats.IsEnabledAndConfigured) return;

				await lockerUberEats.WaitAsync();
				try
				{
					var storeId = AppSetts.UberEats_StoreId;
					var uePickupTimeMin = AppSetts.UberEats_NewOrdersPickupTime_Min;

					var accessToken = await ApiUberEats.GetMainAccessTokenAsync();

					if (StrHelper.IsNotNOE(accessToken))
					{
						PosStatus posStatus = null;

						// POS status is fetched at most once per clock minute. At 10:15:05 and
						// 10:15:50 both values truncate to 10:15, so the second tick skips the
						// fetch. LastGetPosStatus is stored only when a status came back, so a
						// failed fetch is tried again on the next tick.
						if (!LastGetPosStatus.HasValue || DateHelper.TruncateToMinutes(LastGetPosStatus.Value) != DateHelper.TruncateToMinutes(ClockHelper.Clock))
						{
							var getPosStatusResult = await ApiUberEats.GetPosStatusAsync(accessToken, storeId);
							posStatus = getPosStatusResult.IsOk() ? getPosStatusResult.GetTag() as PosStatus : null;
						}

						if (posStatus != null)
						{
							// The wanted state is integration enabled and order release disabled,
							// and either mismatch triggers one update call.
							var needsUpdate = false;

							if (!posStatus.integration_enabled)
							{
								AddToLogs("Uber Eats: WARNING: POS Integration is " + posStatus.integration_enabled.ToEnabledDisabledString("enabled", "disabled") + "!");
								needsUpdate = true;
							}

							if (posStatus.order_release_enabled)
							{
								AddToLogs("Uber Eats: WARNING: Order Released is " + posStatus.order_release_enabled.ToEnabledDisabledString("enabled", "disabled") + "!");
								needsUpdate = true;
							}

							if (needsUpdate)
							{
								var updatePosStatusResult = await ApiUberEats.UpdatePosStatusAsync(accessToken, storeId, true, false);
								AddToLogs("Uber Eats: Update POS Status [" + updatePosStatusResult.GetResultNameAndText(" - ") + "]");
							}

							LastGetPosStatus = ClockHelper.Clock;
						}

						var getOrdersListResult = await ApiUberEats.GetActiveCreatedOrdersAsync(accessToken, storeId);
						var ordersList = getOrdersListResult.IsOk() ? getOrdersListResult.GetTag() as OrdersList : null;

						// A failed list request yields null, and then no orders are handled on
						// this tick.
						if (ordersList != null && ordersList.orders.IsNotNOE())
						{
							AddToLogs($"Uber Eats: {ordersList.orders.Count} orders received");
							foreach (var order in ordersList.orders)
							{
								var ueOrderId = order.id;
								AddToLogs($"Uber Eats: getting order details {ueOrderId}; state {order.current_state}; placed at {order.placed_at.ToLocalTime():G}");
								var getOrderResult = await ApiUberEats.GetOrderAsync(accessToken, ueOrderId);
								var ueOrder = getOrderResult.IsOk() ? getOrderResult.GetTag() as OrderDetails : null;
								// A failed detail request skips only this order; the loop goes on
								// with the rest.
								if (getOrderResult.IsNotOk() || ueOrder == null)
								{
									AddToLogs($"Uber Eats: unable to get order details {ueOrderId} [{getOrderResult.GetResultNameAndText(" - ")}]");
									continue;
								}

								// An order in CREATED or ACCEPTED state is dropped when the
								// matching setting is off; orders in other states pass through.
								if ((ueOrder.IsCurrentState_CREATED && !AppSetts.UberEats_NewOrders_State_Created) ||
									(ueOrder.IsCurrentState_ACCEPTED && !AppSetts.UberEats_NewOrders_State_Accepted))
								{
									AddToLogs("Uber Eats: order #" + ueOrder.display_id + " ignored. " + ueOrder.current_state + " state disabled in POS settings");
									continue;
								}

								// The Uber order id is stored as the receipt's origin guid, so an
								// order handled on an earlier tick is found here and not created
								// twice.
								var existingOrder = Receipts.GetByOrginGuid(null, Receipts.ReceiptOrginType.UberEats, ueOrderId);
								if (existingOrder != null)
								{
									AddToLogs($"Uber Eats: order {ueOrderId} (#{ueOrder.display_id}) already exists in database (#{existingOrder.Number}; {existingOrder.statusEnum}; {existingOrder.orginstatusEnum})");
									continue;
								}

								AddToLogs($"Uber Eats: handling {ueOrder.current_state} order {ueOrderId} (#{ueOrder.display_id}); type {ueOrder.type}; eater {ueOrder.eater?.FullName}");

								// Both the parsed order and the raw JSON of the detail response
								// are passed in. If handling fails, the order is denied on Uber
								// Eats with a fixed reason.
								var handleResult = DbUberEats.HandleNotAcknowledgedUeOrders(null, ueOrder, getOrderResult.GetJSON());
								if (handleResult.IsNotOk())
								{
									AddToLogs("Uber Eats: handling NotAck order #" + ueOrder.display_id + ": " + handleResult.GetResultNameAndText(" - "));

									var denyOrderResult = await ApiUberEats.DenyOrderAsync(accessToken, ueOrderId, "POS failure - cannot create order");
									var denyResult = denyOrderResult.IsOk() ? denyOrderResult.GetTag() as BaseResult : null;
									// JoinNotNOE leaves out empty parts, so a missing message or
									// code does not leave stray separators.
									var denyResultDesc = StrHelper.JoinNotNOE(" ", denyOrderResult.GetResultName(), denyResult?.message, denyResult?.code);

									AddToLogs("Uber Eats: DENY order #" + ueOrder.display_id + ": " + denyResultDesc);
									continue;
								}

								var createdRec = handleResult.GetTag() as Receipts;
								AddToLogs("Uber Eats: order #" + ueOrder.display_id + ": new POS order #" + createdRec?.Number + " created (total " + createdRec?.total_brutto.ToString("N2") + ", " + createdRec?.deliveryaddress + ")");

								// The receipt id is sent as the external reference together with
								// the configured pickup time in minutes.
								var acceptOrderResult = await ApiUberEats.AcceptOrderAsync(accessToken, ueOrderId, uePickupTimeMin, createdRec?.id.ToString());
								var acceptResult = acceptOrderResult.IsOk() ? acceptOrderResult.GetTag() as BaseResult : null;
								var acceptResultDesc = StrHelper.JoinNotNOE(" ", acceptOrderResult.GetResultName(), acceptResult?.message, acceptResult?.code);

								AddToLogs("Uber Eats: ACCEPT order #" + ueOrder.display_id + ": " + acceptResultDesc);

								// The receipt is acknowledged only after a successful accept.
								// Otherwise it stays not acknowledged and is picked up by the
								// retry pass below.
								if (acceptOrderResult.IsOk())
								{
									DbApi.AcknowledgeReceiptsByOrginGuid(null, new Guid[] { ueOrderId });
								}
							}
						}

						// The menu sync runs only when a token was obtained, and the out-of-stock
						// sync runs only after it and only when the menu sync is enabled.
						if (AppSetts.UberEats_Menu_EnableSync)
						{
							await timerUberEats_SyncMenuInBg(accessToken);

							if (AppSetts.UberEats_Menu_OutOfStock_EnableSync)
							{
								await timerUberEats_SyncOutOfStockInBg(accessToken);
							}
						}
					}

					// Po napak pri shranjevanju narocil
					var notAcknRecs = DbApi.GetNotAcknowledgedReceipts(null, Receipts.ReceiptOrginType.UberEats);
					if (notAcknRecs.IsNotNOE())
					{
						// Receipts with no origin guid can't be matched to an Uber order and are
						// skipped.
						foreach (var notAcknRec in notAcknRecs.Where(r => r.orginguid.HasValue))
						{
							var ueOrderId = notAcknRec.orginguid.GetValueOrDefault();
							var acceptOrderResult = await ApiUberEats.AcceptOrderAsync(accessToken, ueOrderId, uePickupTimeMin, notAcknRec.id.ToString());
							var acceptResult = acceptOrderResult.IsOk() ? acceptOrderResult.GetTag() as BaseResult : null;
							var acceptResultDesc = StrHelper.JoinNotNOE(" ", acceptOrderResult.GetResultName(), acceptResult?.message, acceptResult?.code);

							AddToLogs($"Uber Eats: ACCEPT order {ueOrderId}: {acceptResultDesc}");

							if (acceptOrderResult.IsOk())
							{
								DbApi.AcknowledgeReceiptsByOrginGuid(null, new Guid[] { ueOrderId });
							}
						}
					}
				}
				finally
				{
					lockerUberEats.Release();
				}
			}
			catch (Exception eex)
			{
				// Exceptions are logged and swallowed, so the tick ends normally and the timer is
				// restarted.
				TraceHelper.Ex(eex, typeof(FormService));
			}
			finally
			{
				this.timerUberEats.Start();
			}
		}

		private async Task timerUberEats_SyncMenuInBg(string accessToken)
		{
			// These early returns come before the try, so they leave alone the flag owned by the
			// sync that is already running.
			if (UberMenuSyncInProgress) return;
			if (OOApiMenusImagesSyncInProgress) return;

			try
			{
				UberMenuSyncInProgress = true;

				// The version is taken from the latest remote versions of menus and modifier
				// templates. The upload is skipped while that version is still initial or equals
				// the last one sent, so the menu is re-sent only after either of them changes.
				var maxMenusAndModifsLastVid = new CacheVid(new[]{
					Menus.LastRemoteVid,
					ModifTemplates.LastRemoteVid,
				});
				if (maxMenusAndModifsLastVid.IsInitVid() ||
					LastUberMenuSendVid.Eq(maxMenusAndModifsLastVid)) return;

				var menuId = AppSetts.GetCachedIdNullable("ubereats_menu_menuid");
				var ooMenu = Menus.GetOrCached_Default_OnlineItemsMiddle(null, menuId, false);
				if (ooMenu == null) return;

				// nalozi izbrani menu v celoti s kategorijami in artikli
				ooMenu = Menus.ListEntitiesForSync(null, null, new[] { ooMenu.id }, new[] { "*" }).FirstOrDefaultNullSafe();
				// Reloading with all related entities can return nothing, and in that case the
				// upload stops.
				if (ooMenu == null) return;

				// Images are sent to blob storage during conversion, and the callback writes one
				// log line each time it is invoked.
				var uberMenu = await ApiUberEats.PosMenu2UberMenuAsync(ooMenu,
					AppSetts.UberEats_Menu_Availability,
					AppSetts.UberEats_Menu_PriceLevel,
					AppSetts.UberEats_Menu_EnableItemInstructions,
					handleOutOfStock: AppSetts.UberEats_Menu_OutOfStock_EnableSync,
					imagesSendToBlob: true,
					AppSetts.AzureHotBlobConnString_EnabledOrDefault, E.CompanyName, logAction: (imgFileName, img, rr) =>
					{
						AddToLogs("Uber Eats: uploading images");
					});
				if (uberMenu != null)
				{
					// Up to three attempts are made. Fail, fail, ok logs [1/3], [2/3] and [3/3]; a
					// first-attempt success logs no counter.
					var sendCountMax = 3;
					var sendIdx = 1;
					while (sendIdx <= sendCountMax)
					{
						var putMenuRes = await ApiUberEats.PutMenuAsync(accessToken, AppSetts.UberEats_StoreId, uberMenu);

						AddToLogs("Uber Eats: menu '" + ooMenu.NameDisplay + "' has been uploaded - " + putMenuRes.GetResultName() + (putMenuRes.IsOk() && sendIdx == 1 ? null : $" [{sendIdx}/{sendCountMax}]"));

						if (putMenuRes.IsOk())
						{
							// The Uber and POS menus are kept for the out-of-stock sync. Storing
							// the version stops the same menu being resent; if all three attempts
							// fail, the version is not stored and the next tick tries again.
							LastUberSendMenu_Uber = uberMenu;
							LastUberSendMenu_POS = ooMenu;
							LastUberMenuSendVid.Update(maxMenusAndModifsLastVid);
							break;
						}

						sendIdx++;
					}
				}
			}
			catch (Exception eex)
			{
				TraceHelper.Ex(eex, typeof(FormService));
			}
			finally
			{
				UberMenuSyncInProgress = false;
			}
		}

		private async Task timerUberEats_SyncOutOfStockInBg(string accessToken)
		{
			// Uber Eats API: Update the out of stock status of a menu item 

			if (UberMenuSyncInProgress) return;
			// Stock sync needs a menu from an earlier successful upload and a filled stock cache.
			if (LastUberSendMenu_Uber == null || LastUberSendMenu_POS == null || StockQty.CachedQuickDict.IsNOE()) return;

			try
			{
				UberMenuSyncInProgress = true;

				// This return is inside the try, so the finally block still clears the flag.
				if (LastUberSendMenu_Uber?.items == null) return;

				var uberEatsStoreId = AppSetts.UberEats_StoreId;

				// An item's id is matched against the POS menu items, and its external_data is
				// used as the article key in the stock cache; both must parse as Guids.
				foreach (var umMenuItem in LastUberSendMenu_Uber.items.Where(i => i.id.IsNotNOE() && i.external_data.IsNotNOE()))
				{
					if (Guid.TryParse(umMenuItem.id, out var menuItemId) && Guid.TryParse(umMenuItem.external_data, out var articleId))
					{
						var menuItem = LastUberSendMenu_POS.menucats.GetInitOrEmpty().SelectMany(c => c.menuitems.GetInitOrEmpty()).FirstOrDefault(i => i.id == menuItemId);
						var article = StockQty.CachedQuickDict.TryGetValueOrDefault(articleId);
						// The menu item's own flag takes precedence, then the article's stock
						// state, then false. A menu item with no flag whose article is out of
						// stock gives true.
						var articleIsOutOfStock = (menuItem?.isoutofstock) ?? article?.IsOutOfStock ?? false;
						if (articleIsOutOfStock != umMenuItem.IsOutOfStock)
						{
							// The stored Uber menu item is updated as well, so the same change is
							// not sent again on later ticks.
							umMenuItem.suspension_info = MenuSuspensionRules.Create(true, articleIsOutOfStock);

							var updRes = await ApiUberEats.UpdateItemAsync(accessToken, uberEatsStoreId, umMenuItem.id, articleIsOutOfStock);
							AddToLogs($"Uber Eats: update item '{umMenuItem.title?.translations?.en_us}', Out of Stock = {articleIsOutOfStock}, id={umMenuItem.id} [{updRes.GetResultName()}]");
						}
					}
				}
			}
			catch (Exception eex)
			{
				TraceHelper.Ex(eex, typeof(FormService));
			}
			finally
			{
				UberMenuSyncInProgress = false;
			}
		}
	}
}
