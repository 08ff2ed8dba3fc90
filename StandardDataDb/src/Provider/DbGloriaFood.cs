/*
 * Imports accepted Gloria Food orders as receipts in one database transaction.
 * HandleNotAcknowledgedGfOrders checks the settings, then skips orders that already have a receipt
 * and opens one closed internal session for the batch. It finds or creates clockins and customers,
 * maps order items and options to articles, and creates missing articles through
 * CreateNewArticle_RAW. For each order it writes an OutOrders record and a receipt with its lines,
 * modifiers and an optional payment. The shared mapping object gfMap is changed in place and
 * stored back in settings only when the transaction succeeds and something changed.
 */
using NHibernate.Linq;
using StandardDataDb.Api;
using static StandardDataDb.Api.ApiGloriaFood;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using static StandardDataDb.Entities.Clockins;
using static StandardDataDb.Entities.Eods;
using static StandardDataDb.Entities.OutOrders;
using static StandardDataDb.Entities.Receipts;
using static StandardDataDb.Entities.RItems;

namespace StandardDataDb.Provider {
	public static class DbGloriaFood {
		public static RR HandleNotAcknowledgedGfOrders(DbScope dbScope, GfOrdersPack gfOrdersPack) {
			dbScope = new DbScope(dbScope, false);
			if (DbVars.cfg == null) {
				return new RR("Database must be set", true);
			}

			// Keeps only accepted orders that are not table reservations; a null pack, a null
			// order list or no matching order returns null rather than an error RR.
			List<GfOrder> gfOrders = gfOrdersPack?.orders?.Where(o => !o.IsType_table_reservation && o.IsStatus_accepted).ToList();
			if (gfOrders.IsNOE()) {
				return null;
			}
			GfMapping gfMap = AppSetts.GloriaFood_Mapping;
			if (gfMap == null || gfMap.MapList.IsNOE()) {
				return new RR("Gloria Food no menu mapping set", true);
			}

			Users gfUser = AppSetts.GloriaFood_Orders_User;
			Groups gfGroup = AppSetts.GloriaFood_Orders_Group;
			Departments gfDepartment = AppSetts.GloriaFood_Orders_Department;
			Taxes gfTax = AppSetts.GloriaFood_Orders_Tax;
			Payments gfPaymentCash = AppSetts.GloriaFood_Orders_Cash;
			Payments gfPaymentOnline = AppSetts.GloriaFood_Orders_Online;
			Payments gfPaymentCreditCard = AppSetts.GloriaFood_Orders_CreditCard;
			IList<DevGroups> gfDevGroups = AppSetts.GloriaFood_Orders_DevGroups;
			// Only the cash and credit card payments are required here; the online payment and the
			// device groups are not part of this check.
			if (!gfUser.IsInit() || !gfGroup.IsInit() || !gfDepartment.IsInit() || !gfTax.IsInit() || !gfPaymentCash.IsInit() || !gfPaymentCreditCard.IsInit()) {
				return new RR("Gloria Food order settings are missing", true);
			}

			// Set inside the transaction body and read after it, to decide whether the mapping is
			// written back to settings.
			bool gfMapChanged = false;
			List<Receipts> newReceipts = null;
			RR rr = dbScope.RunBodyTransaction(dbs => {
				// Finds which incoming order ids already have a Gloria Food receipt, so resent
				// orders are not imported twice; for orders 5, 6 and 7 with a receipt for 6, only
				// 5 and 7 go on.
				IList<int> existingReceiptsOrginIds = dbs.QueryOver<Receipts>().Where(r => r.orgintype == (int)ReceiptOrginType.GloriaFood).WhereRestrictionOn(r => r.orginid).IsIn(gfOrders.Select(o => o.id).ToList()).Select(r => r.orginid).List<int>();
				List<GfOrder> newItems = gfOrders.Where(o => !existingReceiptsOrginIds.Contains(o.id)).ToList();
				if (!newItems.IsNOE()) {
					// One closed internal session serves every receipt and item created in this
					// batch.
					Sessions session = new Sessions(Sessions.SessionType.Internal, DbVars.cashregister, gfUser, Sessions.SessionStatus.Closed, dbs.CreatedUTC);
					session.Save(dbs);
					Clockins clockin = null, preOrderClockin = null;
					// The pre-order clockin is looked up or created only when some new order is a
					// pre-order; it reuses the user's last PreOrder clockin before creating a new
					// one.
					if (newItems.Any(o => o.IsRequestedTimeType_PreOrder)) {
						preOrderClockin = Clockins.GetLast(dbs, ClockinType.PreOrder, null, gfUser);
						if (preOrderClockin == null) {
							preOrderClockin = DbLogin.CreateUserClockin_RAW(dbs, null, EodType.PreOrder, ClockinType.PreOrder, session, gfUser, null);
						}
					}
					// Within-hour orders use the user's active clock-in, or a new one with the
					// configured job when ReloadActiveClockins returns false; an order of neither
					// kind gets clockin, which stays null when no within-hour order is present.
					if (newItems.Any(o => o.IsRequestedTimeType_WithinHour)) {
						if (!gfUser.ReloadActiveClockins(dbs)) {
							clockin = DbLogin.CreateUserClockin_RAW(dbs, null, EodType.EOD, ClockinType.ClockInOut, session, gfUser, AppSetts.GloriaFood_Orders_UserJob, true);
						}
						else {
							clockin = gfUser.ActiveClockInOut;
						}
					}

					IList<Customers> dbCustomers = null;
					// Client id 0 is skipped, and each client id is kept once, so the first order
					// of a client supplies its customer data.
					List<GfOrder> gfCustomers = newItems.Where(o => o.client_id != 0).GroupBy(o => o.client_id).Select(g => g.First()).ToList();
					if (!gfCustomers.IsNOE()) {
						dbCustomers = dbs.QueryOver<Customers>().WhereRestrictionOn(c => c.orginid).IsIn(gfCustomers.Select(o => o.client_id).ToList()).List();

						// Creates customers only for client ids with no Customers row of that
						// orginid; each saved one is added to dbCustomers so the receipt loop can
						// attach it.
						foreach (GfOrder gfCustomer in gfCustomers.Where(i => !dbCustomers.Any(c => c.orginid == i.client_id))) {
							Customers customer = new Customers {
								name = StrHelper.JoinNotNOE(" ", gfCustomer.client_first_name, gfCustomer.client_last_name),
								tel = gfCustomer.client_phone,
								email = gfCustomer.client_email,
								orginid = gfCustomer.client_id,
								orgintypeEnum = ReceiptOrginType.GloriaFood,
							};
							if (gfCustomer.client_address_parts != null) {
								customer.city = gfCustomer.client_address_parts.city;
								customer.zip = gfCustomer.client_address_parts.zipcode;
								// Joins only the non-empty address parts with ", ", so missing
								// bloc or floor values leave no empty separators.
								customer.address1 = StrHelper.JoinNotNOE(", ", gfCustomer.client_address_parts.street, gfCustomer.client_address_parts.bloc, gfCustomer.client_address_parts.floor, gfCustomer.client_address_parts.apartment, gfCustomer.client_address_parts.intercom);
								customer.address2 = gfCustomer.client_address_parts.more_address;
							}
							if (customer.SaveOrUpdate(dbs).IsOk()) {
								dbCustomers.Add(customer);
							}
						}
					}

					Dictionary<GfOrderItem, GfMappingItem> mapItems = new Dictionary<GfOrderItem, GfMappingItem>();
					Dictionary<GfOrderOption, GfMappingItem> mapOptions = new Dictionary<GfOrderOption, GfMappingItem>();
					foreach (GfOrder gfo in newItems) {
						// Only item-type lines with a type_id are mapped; the receipt loop skips
						// the same lines.
						foreach (GfOrderItem gfi in gfo.items.AsNotNull().Where(i => i.type_id.HasValue && i.IsType_item)) {
							// Starts from the item's own mapping; a size option whose mapping has
							// an ArticleId replaces it, so sizes can map to separate articles,
							// while other options are mapped one by one into mapOptions.
							GfMappingItem mapItem = ApiGloriaFoodHelper.FindMapping(gfMap, gfi, null);

							//handle sizes
							foreach (GfOrderOption gfo2 in gfi.options.AsNotNull()) {
								GfMappingItem mapItem2 = ApiGloriaFoodHelper.FindMapping(gfMap, gfi, gfo2);
								if (gfo2.IsType_size) {
									if (mapItem2 != null && mapItem2.ArticleId.HasValue) {
										mapItem = mapItem2;
									}
								}
								else {
									mapOptions[gfo2] = mapItem2;
								}
							}

							mapItems[gfi] = mapItem;
						}
					}

					if (mapItems.IsNotNOE() || mapOptions.IsNotNOE()) {//search in datbase for Articles mapping, for those missed
						// Hands RefreshArticles the distinct non-null mappings of items and
						// options before their Article values are checked below.
						ApiGloriaFoodHelper.RefreshArticles(mapItems.Values.Union(mapOptions.Values).Where(m => m != null).ToList(), dbs);
						foreach (GfOrderItem gfOrderItem in mapItems.Keys.ToList()) {
							GfMappingItem gfMappingItem = mapItems[gfOrderItem];
							// A missing mapping or article yields a new article coded
							// ITEM_{type_id} at the item price; type_id 42 gives "ITEM_42", and a
							// new mapping entry keyed by WebItemId is added to gfMap.MapList.
							if (gfMappingItem?.Article == null) {//create missing article
								TraceHelper.Info($"Gloria Food: creating new article for ITEM '{gfOrderItem.name}' ({gfOrderItem.type_id}) [JSON: {JsonV1Helper.SerializeToJsonPretty(gfOrderItem)}]", typeof(DbGloriaFood));
								Articles item = CreateNewArticle_RAW(dbs, gfOrderItem.name, $"ITEM_{gfOrderItem.type_id}", gfGroup, gfDepartment, gfOrderItem.price, gfTax, gfDevGroups);
								if (gfMappingItem == null) {
									gfMappingItem = new GfMappingItem { WebItemId = gfOrderItem.type_id };
									mapItems[gfOrderItem] = gfMappingItem;
									gfMap.MapList.Add(gfMappingItem);
								}
								gfMappingItem.Article = item;
								gfMapChanged = true;
							}
						}
						// Articles for options are created only with this setting on and only for
						// option types; size options and unmapped options otherwise reach the
						// receipt with a null modifier article.
						if (AppSetts.GloriaFood_Orders_IsCreateMissingAdds) {//create articles under option target only
							foreach (GfOrderOption gfOrderOption in mapOptions.Keys.ToList()) {
								if (gfOrderOption.IsType_option) {//create missing article
									GfMappingItem gfMappingItem = mapOptions[gfOrderOption];
									if (gfMappingItem?.Article == null) {
										TraceHelper.Info($"Gloria Food: creating new article for OPTION '{gfOrderOption.name}' ({gfOrderOption.type_id}) [JSON: {JsonV1Helper.SerializeToJsonPretty(gfOrderOption)}]", typeof(DbGloriaFood));
										Articles item = CreateNewArticle_RAW(dbs, gfOrderOption.name, $"OPTION_{gfOrderOption.type_id}", gfGroup, gfDepartment, gfOrderOption.price, gfTax, gfDevGroups);
										if (gfMappingItem == null) {
											gfMappingItem = new GfMappingItem { WebOptionId = gfOrderOption.type_id };
											mapOptions[gfOrderOption] = gfMappingItem;
											gfMap.MapList.Add(gfMappingItem);
										}
										gfMappingItem.Article = item;
										gfMapChanged = true;
									}
								}
							}
						}
						// Flushes the newly created articles to the session when the mapping
						// changed, before receipts that reference them are built.
						if (gfMapChanged) {
							dbs.NhSession.Flush();
						}
					}

					newReceipts = new List<Receipts>();
					foreach (GfOrder gfo in newItems) {
						// Pre-orders get the pre-order clockin and PreOrder status; all other
						// orders get the within-hour clockin and Pending status.
						Clockins orderClockin = gfo.IsRequestedTimeType_PreOrder ? preOrderClockin : clockin;
						ReceiptStatus receiptStatus = gfo.IsRequestedTimeType_PreOrder ? ReceiptStatus.PreOrder : ReceiptStatus.Pending;
						// Pickup orders are priced on the Takeaway level and every other order
						// type on the Delivery level.
						Guid priceLevelId = gfo.IsType_pickup ? PriceLevels.TakeawayId : PriceLevels.DeliveryId;
						PriceLevels priceLevel = PriceLevels.GetCachedOrGet(dbs, priceLevelId);

						string rawJson = JsonV1Helper.SerializeToJsonNone(gfo);
						// The order's raw JSON is kept as a finished OutOrders record; it is
						// linked to the receipt only after the receipt is saved.
						OutOrders outOrder = new OutOrders(ReceiptOrginType.GloriaFood, OutOrderStatus.Finished, null, rawJson, "JSON", gfo.id).SetResponseName("Create", gfo.updated_at);
						outOrder.Save(dbs);

						Receipts receipt = new Receipts(dbs, ReceiptType.Purchase, priceLevel, session, orderClockin, null, true, DbVars.CRNR) {
							typeEnum = ReceiptType.Purchase,
							statusEnum = receiptStatus,
							isbusy = false,
							orginid = gfo.id,
							orginordered = gfo.updated_at,
							orgintypeEnum = ReceiptOrginType.GloriaFood,
							orginstatusEnum = ReceiptOrginStatus.Acknowledged,
							preordermsg = gfo.source,
							preordered = gfo.fulfill_at,
							gf_payment = gfo.payment,
							outorder = outOrder,
							descr = gfo.instructions,
							customer = dbCustomers?.FirstOrDefault(c => c.orginid == gfo.client_id),
							deliveryaddress = StrHelper.JoinNotNOE(Environment.NewLine, gfo.client_address, gfo.client_phone.IsNotNOE() ? "Tel " + gfo.client_phone : null),
							guestsqty = gfo.PersonsNotZero,
							paylinktel = gfo.client_phone
						};
						if (gfo.items.IsNotNOE()) {
							// Tips and cart discounts go to receipt totals, not item lines; tip
							// lines of 1.50 and 2.00 give tip_brutto 3.50.
							receipt.tip_brutto = gfo.items.Where(i => i.IsType_tip).Sum(i => i.total_item_price);
							receipt.discount_brutto = gfo.items.Where(i => i.IsType_promo_cart || i.IsType_cash_discount).Sum(i => i.cart_discount);
							// Items use their mapped article, delivery and service fee totals use
							// the delivery fee article, and every other line type, such as tip or
							// promo, is skipped here.
							foreach (GfOrderItem gii in gfo.items) {
								Articles article = null;
								if (gii.IsType_item) {
									if (!gii.type_id.HasValue) {
										continue;
									}
									article = mapItems?.TryGetValueOrDefault(gii, null)?.Article;
								}
								else if (gii.IsType_delivery_fee || gii.IsType_service_fee_total) {
									article = Articles.Get(dbs, Articles.DeliveryFeeId);
								}
								else {
									continue;
								}

								if (article == null) {
									// The exception ends the transaction body and is turned into a
									// failed RR by the handler passed below, so the whole batch
									// fails and the mapping is not written back.
									throw new Exception($"Error: unable to find item '{gii.name}' ({gii.type_id}) in database");
								}

								decimal item_price = gii.price;
								decimal item_qty = gii.quantity;
								// The tax rate comes from the article's price on the receipt's
								// price level and falls back to the configured Gloria Food tax
								// rate.
								decimal item_taxRate = article?.GetPrice(receipt.pricelvl, false)?.TaxRate ?? gfTax.rate;
								List<RItems> modifiers = null;
								if (gii.options.IsNotNOE()) {
									modifiers = new List<RItems>();
									foreach (GfOrderOption gio in gii.options) {
										Articles mod_article = mapOptions?.TryGetValueOrDefault(gio, null)?.Article;
										// Option quantity is per item unit, so an item quantity of
										// 2 with an option quantity of 3 gives a modifier quantity
										// of 6.
										decimal mod_qty = item_qty * gio.quantity;
										decimal mod_taxRate = mod_article?.GetPrice(receipt.pricelvl, true)?.TaxRate ?? gfTax.rate;
										string mod_name = gio.IsType_size ? "Size: " + gio.name : gio.name;
										RItems mod_ri = new RItems(RItemType.Modifier, null, receipt, null, session, mod_article, mod_name, null, false, gio.price, mod_taxRate, mod_qty);
										mod_ri.CalculateTotals();
										modifiers.Add(mod_ri);
									}
								}

								// The item discount is passed negated.
								DbOrder.RItemPurchaseOrRefund_RAW(dbs, receipt, null, session, gii.name, gii.instructions, article, null, modifiers, item_price, item_qty, item_taxRate,
									-gii.item_discount, null, AppSetts.Receipt_GroupByMode, null, false, null, null, 0, false, AppSetts.SplitItemsWhenBuy, out _, null, RItemRingupBy.GloriaFood, gii.type_id.ToString(), false);
							}
						}
						receipt.CalculateTotals();
						// Adds a payment only when FullyPaid is set and the order names a payment:
						// cash, credit card, or otherwise online; a FullyPaid of 1 pays
						// total_price, any other set value adds a zero amount.
						if (AppSetts.GloriaFood_Orders_FullyPaid != null && gfo.payment.IsNotNOE()) {
							Payments paymentType = gfo.IsPayment_cash ? gfPaymentCash :
								gfo.IsPayment_credit_card ? gfPaymentCreditCard : gfPaymentOnline;
							decimal amount = AppSetts.GloriaFood_Orders_FullyPaid == 1 ? gfo.total_price : 0;
							DbSettle.AddEditPayment_RAW(receipt, FnNumbers.Payment_Add, paymentType, null, amount, null, null, null, gfo.id);
							receipt.CalculateTotals();
						}
						// The receipt is saved before the OutOrders record is updated with its
						// link.
						receipt.Save(dbs);
						outOrder.receipt = receipt;
						outOrder.Update(dbs);
						newReceipts.Add(receipt);
					}
				}

				// When no order is new, newReceipts is still null and the RR carries null.
				return new RR(null, false, newReceipts);
			}, typeof(DbGloriaFood), false, null, ex => new RR(ex));

			// The mapping goes back to settings only when the transaction succeeded and at least
			// one mapping entry was added or filled.
			if (rr.IsOk() & gfMapChanged) {
				AppSetts.GloriaFood_Mapping = gfMap;
			}
			return rr;
		}

		/// <summary>
		/// Builds an article with a single price on the EatIn level from the given gross price and
		/// tax, links the device groups in list order, and saves it in the current scope.
		/// </summary>
		private static Articles CreateNewArticle_RAW(DbScope dbScope, string name, string code, Groups group, Departments department, decimal one_brutto, Taxes one_tax, IList<DevGroups> devGroups) {
			Articles dbArticle = new Articles(dbScope, AppSetts.ArticlePluIncremental) {
				name = name,
				orgincode = code,
				group = group,
				department = department,
				orgintypeEnum = ReceiptOrginType.GloriaFood,
			};
			dbArticle.prices.Add(new Prices(dbArticle, dbScope.Load<PriceLevels>(PriceLevels.EatInId), one_tax, brutto: one_brutto));
			if (devGroups.IsNotNOE()) {
				for (int del_i = 0; del_i < devGroups.Count; del_i++) {
					// The loop index is stored on each link, which keeps the order of the
					// configured device groups.
					dbArticle.article2devgroups.Add(new Article2DevGroups(devGroups[del_i], dbArticle, del_i));
				}
			}
			dbArticle.Save(dbScope);
			return dbArticle;
		}
	}
}
