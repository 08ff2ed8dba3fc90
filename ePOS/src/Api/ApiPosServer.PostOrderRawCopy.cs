/*
 * Turns an online order request into a POS receipt, or only checks it when ValidateOnly is set. It
 * first resolves the posting user, payment methods and price levels from endpoint settings with
 * global fallbacks, rejects an external id that is already in use, and batch-loads the articles,
 * menu items and modifier actions named in the request. Each item and modifier is then resolved,
 * stock-checked and priced. Outside validation it also creates a session, a clock-in, the receipt
 * with its customer, delivery data, items and payments, and an OutOrders record linked both ways
 * to the receipt. Failures set exErrorCode to an error category before throwing; success returns a
 * response built from the receipt.
 */
using DataDb;
using DataDb.Api;
using JalsaLix.ApiContracts.OnlineOrder;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        //---------------------------------------------------------------------
        // PostOrder
        //---------------------------------------------------------------------
        public async Task<PostOrder_ApiResponse> PostOrder_JsonRAW_Task(DbScope dbScope, PosApiAuth endp, PostOrder_Api orderApi)
        {
            // Passed by ref to every RItemPurchaseOrRefund_RAW call below, so one list is shared
            // across all items of this order; it starts as null.
            List<RItems>? allrArhiveItems = null;

            //UserId
            Guid endpUserGuid = orderApi.UserId != null && orderApi.UserId.Value != default ? orderApi.UserId.Value : AppSettsHelper.GetId(endp.appsetts, "ooapi_orders_userid", AppSetts.OOApi_Orders_User.GetId());
            // The request's UserId is used only when it is present and not Guid.Empty. Otherwise
            // the endpoint setting "ooapi_orders_userid" is used, defaulting to the global OOApi
            // user's id. GetFuture only queues the lookup; it runs at the awaits below, so
            // NHibernate can batch these futures.
            IFutureValue<Users>? endpUserTask = BaseEntity<Users>.GetFuture(dbScope, endpUserGuid);

            //Payment > set
            IFutureValue<Payments>? paymentCashTask = BaseEntity<Payments>.GetFuture(dbScope, AppSettsHelper.GetId(endp.appsetts, "ooapi_orders_cashid", AppSetts.OOApi_Orders_Cash.GetId()), "@");
            // Each payment method id is read from the endpoint's own settings, with the id of the
            // matching global AppSetts payment as the default.
            IFutureValue<Payments>? paymentCreditTask = BaseEntity<Payments>.GetFuture(dbScope, AppSettsHelper.GetId(endp.appsetts, "ooapi_orders_creditcardid", AppSetts.OOApi_Orders_CreditCard.GetId()), "@");
            IFutureValue<Payments>? paymentOnlineTask = BaseEntity<Payments>.GetFuture(dbScope, AppSettsHelper.GetId(endp.appsetts, "ooapi_orders_onlinepaymentid", AppSetts.OOApi_Orders_OnlinePayment.GetId()), "@");
            IFutureValue<Payments>? paymentLoyaltyTask = BaseEntity<Payments>.GetFuture(dbScope, AppSettsHelper.GetId(endp.appsetts, "ooapi_orders_loyaltyid", AppSetts.OOApi_Orders_Loyalty.GetId()), "@");
            IFutureValue<Payments>? paymentPromoCodeTask = BaseEntity<Payments>.GetFuture(dbScope, AppSettsHelper.GetId(endp.appsetts, "ooapi_orders_promocodeid", AppSetts.OOApi_Orders_PromoCode.GetId()), "@");

            //Price(Lvl)s > set
            IFutureValue<PriceLevels>? priceLevelEatInTask = BaseEntity<PriceLevels>.GetFuture(dbScope, AppSettsHelper.GetId(endp.appsetts, "ooapi_orders_eatinplid", AppSetts.OOApi_Orders_EatInPl.GetId()), "@");
            // Price levels follow the same pattern, with one level per order type; the order type
            // picks among them later.
            IFutureValue<PriceLevels>? priceLevelTakeAwayTask = BaseEntity<PriceLevels>.GetFuture(dbScope, AppSettsHelper.GetId(endp.appsetts, "ooapi_orders_takeawayplid", AppSetts.OOApi_Orders_TakeawayPl.GetId()), "@");
            IFutureValue<PriceLevels>? priceLevelDeliveryTask = BaseEntity<PriceLevels>.GetFuture(dbScope, AppSettsHelper.GetId(endp.appsetts, "ooapi_orders_deliveryplid", AppSetts.OOApi_Orders_DeliveryPl.GetId()), "@");
            IFutureValue<PriceLevels>? priceLevelDriveUpTask = BaseEntity<PriceLevels>.GetFuture(dbScope, AppSettsHelper.GetId(endp.appsetts, "ooapi_orders_driveupplid", AppSetts.OOApi_Orders_DriveUpPl.GetId()), "@");

            // await
            Users? endpUser = await endpUserTask?.GetValueAsync();
            // If no user entity was loaded for the id, the global user object is used instead.
            // That object can still be uninitialised, which the IsInit check below catches.
            endpUser ??= AppSetts.OOApi_Orders_User;

            // When a lookup finds nothing, the global setting object is used. It may itself be
            // null; that is only detected when a payment of that type is posted.
            Payments paymentCash = await paymentCashTask?.GetValueAsync() ?? AppSetts.OOApi_Orders_Cash;
            Payments paymentCredit = await paymentCreditTask?.GetValueAsync() ?? AppSetts.OOApi_Orders_CreditCard;
            Payments paymentOnline = await paymentOnlineTask?.GetValueAsync() ?? AppSetts.OOApi_Orders_OnlinePayment;
            Payments paymentLoyalty = await paymentLoyaltyTask?.GetValueAsync() ?? AppSetts.OOApi_Orders_Loyalty;
            Payments paymentPromoCode = await paymentPromoCodeTask?.GetValueAsync() ?? AppSetts.OOApi_Orders_PromoCode;

            // Resolved the same way as the payments; dbPriceLevel picks one of these four further
            // down.
            PriceLevels priceLevelEatIn = await priceLevelEatInTask?.GetValueAsync() ?? AppSetts.OOApi_Orders_EatInPl;
            PriceLevels priceLevelTakeAway = await priceLevelTakeAwayTask?.GetValueAsync() ?? AppSetts.OOApi_Orders_TakeawayPl;
            PriceLevels priceLevelDelivery = await priceLevelDeliveryTask?.GetValueAsync() ?? AppSetts.OOApi_Orders_DeliveryPl;
            PriceLevels priceLevelDriveUp = await priceLevelDriveUpTask?.GetValueAsync() ?? AppSetts.OOApi_Orders_DriveUpPl;

            // validate
            if (!endpUser.IsInit()) {
                // Without a usable user no session, clock-in or receipt can be created, so the
                // request is rejected as a configuration error.
                exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.Config;
                throw new Exception($"PostOrder: ONLINE User not set. Please check {AppHelper.APPNAME_SHORT} settings");
            }
            // A receipt counts as a duplicate only if it has the same origin type and origin id
            // and is not DELETED. A deleted receipt therefore does not block reposting the same
            // ExternalId.
            if (orderApi.ExternalId != null) {
                Receipts? chkReceiptExternalId = await dbScope.QueryOver<Receipts>().Take(1)
                    .Where(r => r.orgintype == (int)endpOrgintypeEnum && r.orginid == orderApi.ExternalId.Value && r.status != (int)Receipts.ReceiptStatus.DELETED).SingleOrDefaultAsync<Receipts>();
                if (chkReceiptExternalId != null) {
                    exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.OrderExists;
                    // The message carries the existing receipt's number and its local created and
                    // ordered times, so the clash can be traced.
                    throw new Exception($"PostOrder: ExternalId={orderApi.ExternalId} already exists (#{chkReceiptExternalId.Number}, created {chkReceiptExternalId.createdLocal:G}, ordered {chkReceiptExternalId.orginorderedLocal:G})");
                }
            }

            // These stay null when nothing needs loading. Later lookups use ?. so a null list
            // simply finds no match.
            IList<Articles>? allArticles = null;
            IList<ModifItemActs>? allModifItemActs = null;

            // Collects the distinct PLUs of items and their modifiers. For example, an item with
            // PLU 5, another with PLU 7 and a modifier with PLU 5 give [5, 7].
            List<int>? idxs = orderApi.Items.Where(i => i.ItemPlu != null).Select(i => i.ItemPlu!.Value).Union(orderApi.Items.Where(i => i.Modifiers.IsNotNOE()).SelectMany(i => i.Modifiers).Where(m => m.ItemPlu != null).Select(m => m.ItemPlu!.Value)).GroupBy(x => x).Select(x => x.First()).ToList();
            // Collects the distinct online codes of items and modifiers, used to match
            // Articles.orgincode; null or empty codes are left out.
            List<string?>? barcodes = orderApi.Items.Where(i => i.ItemOnlineCode.IsNotNOE()).Select(i => i.ItemOnlineCode).Union(orderApi.Items.Where(i => i.Modifiers.IsNotNOE()).SelectMany(i => i.Modifiers).Where(m => m.ItemOnlineCode.IsNotNOE()).Select(m => m.ItemOnlineCode)).GroupBy(x => x).Select(x => x.First()).ToList();

            // articles
            IEnumerable<System.Guid> article_ids_from_menuitems = orderApi.Items.Where(i => i.MenuItemId != null).Select(i => i.MenuItemId!.Value).Union(orderApi.Items.Where(i => i.Modifiers.IsNotNOE()).SelectMany(i => i.Modifiers).Where(i => i.MenuItemId != null).Select(i => i.MenuItemId!.Value)).GroupBy(x => x).Select(x => x.First());
            // Despite the name, these MenuItemId values are matched against MenuItems.id, not
            // against articles.
            List<System.Guid>? article_ids = article_ids_from_menuitems.ToList();

            IEnumerable<int> article_idxs_from_menuitems = orderApi.Items.Where(i => i.MenuItemIdx != null).Select(i => i.MenuItemIdx!.Value).Union(orderApi.Items.Where(i => i.Modifiers.IsNotNOE()).SelectMany(i => i.Modifiers).Where(i => i.MenuItemIdx != null).Select(i => i.MenuItemIdx!.Value)).GroupBy(x => x).Select(x => x.First());
            // MenuItemIdx values of items and modifiers, matched against MenuItems.idx.
            List<int>? article_idxs = article_idxs_from_menuitems.ToList();

            // Rejects the order only when no item or modifier carries any identifier. Items that
            // lack identifiers while others have them fail later with ItemNotFound.
            if (article_ids.IsNOE() && article_idxs.IsNOE() && idxs.IsNOE() && barcodes.IsNOE()) {
                exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.NoItems;
                throw new Exception("PostOrder: no items to search");
            }
            if (idxs.IsNotNOE() || barcodes.IsNotNOE()) {
                // ORs the PLU and online-code criteria, so an article matches by either one.
                Disjunction article_d = Restrictions.Disjunction();
                if (idxs.IsNotNOE()) {
                    article_d.Add(Restrictions.On<Articles>(i => i.plu).IsIn(idxs));
                }
                if (barcodes.IsNotNOE()) {
                    article_d.Add(Restrictions.On<Articles>(i => i.orgincode).IsIn(barcodes));
                }

                // Only active articles are loaded, with their prices join-fetched.
                // DistinctRootEntity removes the duplicate roots that the prices join would
                // otherwise produce.
                allArticles = await dbScope.QueryOver<Articles>().Where(a => a.isactive).Where(article_d).Fetch(SelectMode.Fetch, a => a.prices).TransformUsing(Transformers.DistinctRootEntity).ListAsync<Articles>();
            }

            // menuitems
            Disjunction menuitem_d = Restrictions.Disjunction();
            // Id and idx criteria are ORed. The menu item query below runs even when both lists
            // are empty.
            if (article_ids.IsNotNOE()) {
                menuitem_d.Add(Restrictions.On<MenuItems>(i => i.id).IsIn(article_ids));
            }
            if (article_idxs.IsNotNOE()) {
                menuitem_d.Add(Restrictions.On<MenuItems>(i => i.idx).IsIn(article_idxs));
            }

            // Loads active menu items together with their article and that article's prices, so
            // price lookups in the item loop need no further queries.
            IList<MenuItems> menuItems = await dbScope.QueryOver<MenuItems>().Where(i => i.isactive).Where(menuitem_d).Fetch(SelectMode.Fetch, i => i.article).Fetch(SelectMode.Fetch, i => i.article.prices).TransformUsing(Transformers.DistinctRootEntity).ListAsync<MenuItems>();

            // menumod > load: modifaction's id|idx > modact_ids|modact_idxs
            IEnumerable<Guid> modact_ids_from_items = orderApi.Items.Where(i => i.Modifiers.IsNotNOE()).SelectMany(i => i.Modifiers).Where(a => a.ModifItemActId != null).Select(a => a.ModifItemActId!.Value).GroupBy(x => x).Select(x => x.First());
            // Modifier actions are referenced only from modifiers, never from top-level items.
            List<Guid>? modact_ids = modact_ids_from_items.ToList();

            IEnumerable<int> modact_idx_from_items = orderApi.Items.Where(i => i.Modifiers.IsNotNOE()).SelectMany(i => i.Modifiers).Where(a => a.ModifItemActIdx != null).Select(a => a.ModifItemActIdx!.Value).GroupBy(x => x).Select(x => x.First());
            List<int>? modact_idxs = modact_idx_from_items.ToList();

            // menumod > load
            if (modact_ids.IsNotNOE() || modact_idxs.IsNotNOE()) {
                // The modifier action query applies no isactive filter, unlike the article and
                // menu item queries.
                Disjunction modact_d = Restrictions.Disjunction();
                if (modact_ids.IsNotNOE()) {
                    modact_d.Add(Restrictions.On<ModifItemActs>(i => i.id).IsIn(modact_ids));
                }
                if (modact_idxs.IsNotNOE()) {
                    modact_d.Add(Restrictions.On<ModifItemActs>(i => i.idx).IsIn(modact_idxs));
                }
                // Eager-fetches the modifier item, the action, the article and its prices that
                // later price and tax lookups use.
                allModifItemActs = await dbScope.QueryOver<ModifItemActs>().Where(modact_d).Fetch(SelectMode.Fetch, a => a.modifitem).Fetch(SelectMode.Fetch, a => a.modifaction).Fetch(SelectMode.Fetch, a => a.modifitem.article).Fetch(SelectMode.Fetch, a => a.modifitem.article.prices).TransformUsing(Transformers.DistinctRootEntity).ListAsync<ModifItemActs>();
            }

            // set pricelvl
            Clockins? endpUser_ClockinStaff = null;
            // Set only for scheduled orders; immediate orders use endpUser_ClockinStaff instead.
            Clockins? endpUser_ClockinByOrders = null;
            // Stays null in validate mode, where no RItems are built.
            Sessions? dbSession = null;
            // Eat-in uses the eat-in level, collect uses takeaway and deliver uses delivery. Any
            // other order type falls through to drive-up.
            PriceLevels dbPriceLevel = orderApi.IsOrderType_eatin() ? priceLevelEatIn : orderApi.IsOrderType_collect() ? priceLevelTakeAway : orderApi.IsOrderType_deliver() ? priceLevelDelivery : priceLevelDriveUp;


            // Validate mode skips every write here: no session, clock-in, desk, customer or
            // receipt is created.
            if (orderApi.ValidateOnly) {
                // do nothing
            } else {
                // session
                dbSession = new Sessions(Sessions.SessionType.APIORDER, DbVars.cashregister, endpUser, Sessions.SessionStatus.IN_PROGR, dbScope.CreatedUTC);
                // The session is saved first because both the clock-in and the receipt below refer
                // to it.
                await dbSession.SaveAsync(dbScope);

                // clockin
                Clockins? userClockin;
                // Scheduled orders attach to the user's last NOT_SET clock-in, creating one if
                // none exists, rather than to a staff clock-in.
                DateTime? useClockinDate = orderApi.ScheduledDateUTC_DateTime();
                if (useClockinDate != null) {
                    endpUser_ClockinByOrders = await Clockins.GetLastAsync(dbScope, Clockins.ClockinType.NOT_SET, null, endpUser, null);
                    if (endpUser_ClockinByOrders == null) {
                        endpUser_ClockinByOrders = DbLogin.CreateUserClockin_RAW(dbScope, null, Eods.EodType.NOT_SET, Clockins.ClockinType.NOT_SET, dbSession, endpUser, null, false);
                    }
                    userClockin = endpUser_ClockinByOrders;
                } else {
                    // For immediate orders the user's active clock-in is reused. When
                    // ReloadActiveClockins returns false, a CLOCKEDIN clock-in is created with the
                    // configured OOApi job.
                    if (endpUser.ReloadActiveClockins(dbScope) == false) {
                        endpUser_ClockinStaff = DbLogin.CreateUserClockin_RAW(dbScope, null, Eods.EodType.CLOCK_IN, Clockins.ClockinType.CLOCKEDIN, dbSession, endpUser, AppSetts.OOApi_Orders_UserJob, true);
                    } else {
                        endpUser_ClockinStaff = endpUser.ActiveClockInOut;
                    }
                    userClockin = endpUser_ClockinStaff;
                }


                // Any scheduled date marks the receipt as a pre-order (ONLINE_PRE) instead of
                // ONLINE.
                StandardDataDb.Entities.Receipts.ReceiptStatus receiptStatus = orderApi.ScheduledDateUTC_DateTime() != null ? Receipts.ReceiptStatus.ONLINE_PRE : Receipts.ReceiptStatus.ONLINE;
                Desks? dbDesk = null;
                if (orderApi.TableNumber != null) {
                    // A table number always yields a desk, either found by its number or newly
                    // created.
                    dbDesk = await Desks.GetOrCreateByNrAsync(dbScope, orderApi.TableNumber.Value);
                }

                // The order date falls back to the scope's creation time. Tip and discount default
                // to 0 and the guest count to 1. The receipt starts busy, with origin status
                // PROCESSING.
                dbReceipt = new Receipts(dbScope, StandardDataDb.Entities.Receipts.ReceiptType.INVOICE, dbPriceLevel, dbSession, userClockin, dbDesk, true, DbVars.CRNR)
                {
                    typeEnum = Receipts.ReceiptType.INVOICE,
                    statusEnum = receiptStatus,
                    isbusy = true,
                    orginid = orderApi.ExternalId,
                    orginordered = orderApi.OrderDateUTC_DateTime() ?? dbScope.CreatedUTC,
                    orgintypeEnum = endpOrgintypeEnum,
                    orginstatusEnum = Receipts.ReceiptOrginStatus.PROCESSING,
                    promised = orderApi.PromiseDateUTC_DateTime(),
                    preordered = orderApi.ScheduledDateUTC_DateTime(),
                    tip_brutto = orderApi.Tip ?? 0,
                    discount_brutto = orderApi.Discount ?? 0,
                    chargefixed_brutto = orderApi.ServiceCharge,
                    guestsqty = orderApi.GuestsQty ?? 1,
                    descr = orderApi.Tag,
                    loop_autocreate = orderApi.LoopAutoCreate,
                };
                if (orderApi.DeliveryAddress != null) {
                    dbReceipt.deliveryaddress = StrHelper.JoinNotNOE(Environment.NewLine, orderApi.DeliveryAddress.City, orderApi.DeliveryAddress.AddressLine1, orderApi.DeliveryAddress.AddressLine2, orderApi.DeliveryAddress.AddressLine3);
                    // Latitude is stored in the x field and Longitude in the y field.
                    dbReceipt.deliverygpsx = orderApi.DeliveryAddress.Latitude;
                    dbReceipt.deliverygpsy = orderApi.DeliveryAddress.Longitude;
                }
                if (orderApi.DeliveryInformation != null) {
                    // Area, sub-area and instructions are joined with newlines into the delivery
                    // instruction text.
                    dbReceipt.deliveryinstr = StrHelper.JoinNotNOE(Environment.NewLine, orderApi.DeliveryInformation.Area, orderApi.DeliveryInformation.SubArea, orderApi.DeliveryInformation.Instructions);
                }
                if (orderApi.Customer != null) {
                    if (orderApi.Customer.ExternalId != null) {
                        // Customers are matched only by external id. An existing match is linked
                        // as is, and its name, phone and address are not updated from this
                        // request.
                        Customers? dbCustomerByOrginId = await Customers.GetByOrginIdAsync(dbScope, orderApi.Customer.ExternalId.Value);
                        if (dbCustomerByOrginId == null) {
                            dbCustomerByOrginId = new Customers()
                            {
                                name = orderApi.Customer.Name,
                                tel = orderApi.Customer.Phone,
                                orginid = orderApi.Customer.ExternalId,
                                orgintypeEnum = endpOrgintypeEnum,
                                orginapiauthid = endp.GetIdNullable(),
                            };
                            if (orderApi.DeliveryAddress != null) {
                                dbCustomerByOrginId.city = orderApi.DeliveryAddress.City;
                                dbCustomerByOrginId.zip = orderApi.DeliveryAddress.PostCode;
                                dbCustomerByOrginId.address1 = orderApi.DeliveryAddress.AddressLine1;
                                dbCustomerByOrginId.address2 = StrHelper.JoinNotNOE(", ", orderApi.DeliveryAddress.AddressLine2, orderApi.DeliveryAddress.AddressLine3);
                            }
                            await dbCustomerByOrginId.SaveOrUpdateAsync(dbScope);
                        }
                        dbReceipt.customer = dbCustomerByOrginId;
                    }
                    // These delivery contact fields are filled even when the customer has no
                    // ExternalId and so no Customers record is linked.
                    dbReceipt.deliverycustomername = orderApi.Customer.Name.TrimEmpty2Null();
                    dbReceipt.deliverymobile = orderApi.Customer.Phone.TrimEmpty2Null();
                }
            }

            // Resolution, stock and price checks run in both modes; only the RItems creation is
            // skipped in validate mode.
            foreach (OrderItem_Api itemApi in orderApi.Items) {
                // The first active menu item that matches by id or by idx wins.
                MenuItems? dbMenuItem = menuItems?.FirstOrDefault(i =>
                    (itemApi.MenuItemId != null && i.id == itemApi.MenuItemId) ||
                    (itemApi.MenuItemIdx != null && i.idx == itemApi.MenuItemIdx)
                );

                // The menu item's article is preferred. Otherwise an article loaded by PLU or
                // online code is used.
                Articles? dbArticle = dbMenuItem?.article ?? (allArticles?.FirstOrDefault(i =>
                    (itemApi.ItemPlu != null && i.plu == itemApi.ItemPlu) ||
                    (itemApi.ItemOnlineCode.IsNotNOE() && i.orgincode == itemApi.ItemOnlineCode)
                ));

                if (!dbArticle.IsInit()) {
                    exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.ItemNotFound;
                    throw new Exception($"PostOrder: cannot find item for {itemApi.DisplayId()}");
                }

                // Stock is checked by subtracting from the loaded article's in-memory QtySum. Two
                // lines that resolve to the same loaded article accumulate: with QtySum 3 and two
                // lines of qty 2, the first leaves 1 and the second reaches -1 and throws. A null
                // QtySum skips the check.
                if (orderApi.CheckOutOfStock && dbArticle.isstock) {
                    if (dbArticle.QtySum != null) {
                        dbArticle.QtySum -= (decimal)itemApi.QtyNotZero();
                        if (dbArticle.QtySum < 0 && dbArticle.QtySum != null) {
                            exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.ItemOutOfStock;
                            throw new Exception($"PostOrder: {dbArticle.name} out of stock ({itemApi.DisplayId()})");
                        }
                    }
                }

                // The menu item's own price at the chosen level is tried before the article's
                // price.
                Prices? dbPrice = dbMenuItem?.GetPrice(dbPriceLevel, false) ?? dbArticle.GetPrice(dbPriceLevel, false);
                // An item without an API price needs a POS brutto price. A missing price is
                // reported with the ItemNotFound code.
                if (itemApi.Price == null) {
                    if (dbPrice?.brutto == null) {
                        exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.ItemNotFound;
                        throw new Exception($"PostOrder: {itemApi.DisplayId()} has no price");
                    }
                }
                // An API price always overrides the POS price.
                decimal item_price = itemApi.Price ?? dbPrice!.brutto ?? 0;
                decimal item_qty = (decimal)itemApi.QtyNotZero();
                // The tax rate always comes from the POS price, whichever price is charged, and is
                // 0 when there is none.
                decimal item_taxr = dbPrice?.TaxRateDefaultZero ?? 0;

                // logging if price not the same
                if (!orderApi.ValidateOnly && dbPrice?.brutto != null && item_price != dbPrice.brutto) {
                    // A mismatch is only logged and the API price is still charged. For example,
                    // API 4.50 against POS 5.00 logs a warning and the item rings up at 4.50.
                    OnApiLog($"Price Warning [item]: {rrApiAuth.GetText()}: {itemApi.DisplayId()} ({dbArticle.name}), API Price={item_price:N2} not eq POS Price={dbPrice.brutto:N2}, ExternalId={orderApi.ExternalId}, {endpOrgintypeEnum}");
                }

                #region Modifiers
                // Stays null for items without modifiers, and also in validate mode, where the
                // list is created but never filled.
                List<RItems>? itemModifs_rItems = null;
                if (itemApi.Modifiers.IsNotNOE()) {
                    itemModifs_rItems = [];
                    foreach (OrderModifItem_Api modifApi in itemApi.Modifiers!) {
                        // A modifier can resolve to a menu item, a modifier action or a plain
                        // article, and the checks below use whichever were found.
                        MenuItems? dbModifItem = menuItems?.FirstOrDefault(i =>
                            (modifApi.MenuItemId != null && i.id == modifApi.MenuItemId) ||
                            (modifApi.MenuItemIdx != null && i.idx == modifApi.MenuItemIdx)
                        );

                        ModifItemActs? dbModifItemAct = allModifItemActs?.FirstOrDefault(a =>
                            (modifApi.ModifItemActId != null && a.id == modifApi.ModifItemActId) ||
                            (modifApi.ModifItemActIdx != null && a.idx == modifApi.ModifItemActIdx)
                        );

                        // Article precedence is the menu item's article, then the modifier
                        // action's article, then a PLU or online-code match.
                        Articles? dbArticleModif =
                            dbModifItem?.article ??
                            dbModifItemAct?.ModifItemArticle ??
                            (allArticles?.FirstOrDefault(i =>
                                (modifApi.ItemPlu != null && i.plu == modifApi.ItemPlu) ||
                                (modifApi.ItemOnlineCode.IsNotNOE() && i.orgincode == modifApi.ItemOnlineCode)
                            ));

                        // Fails only when all three lookups came up empty.
                        if (dbModifItem == null && dbModifItemAct == null && dbArticleModif == null) {
                            exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.ItemModifierNotFound;
                            throw new Exception($"PostOrder: cannot find modifier for {modifApi.DisplayId()}");
                        }

                        if (orderApi.CheckOutOfStock && dbArticleModif != null && dbArticleModif.isstock) {
                            if (dbArticleModif.QtySum != null) {
                                // A modifier without its own Qty uses the parent item's quantity.
                                // For an item of qty 2, a modifier with no Qty deducts 2.
                                dbArticleModif.QtySum -= modifApi.Qty != null ? (decimal)modifApi.Qty : (decimal)itemApi.QtyNotZero();
                                if (dbArticleModif.QtySum < 0 && dbArticleModif.QtySum != null) {
                                    exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.ItemOutOfStock;
                                    throw new Exception($"PostOrder: {dbArticleModif.name} out of stock ({modifApi.DisplayId()})");
                                }
                            }
                        }

                        if (!orderApi.ValidateOnly) {
                            // The same quantity rule decides the modifier line's quantity.
                            decimal item_im_qty = modifApi.Qty != null ? (decimal)modifApi.Qty : item_qty;
                            RItems itemModif_rItem;
                            // The constructor follows the same precedence as the lookups: menu
                            // item, then modifier action, then plain article.
                            if (dbModifItem != null) {
                                itemModif_rItem = new RItems(dbReceipt!, null, dbSession!, dbModifItem, modifApi.Tag, item_im_qty, modifApi.Price);
                            } else if (dbModifItemAct != null) {
                                itemModif_rItem = new RItems(dbReceipt!, null, dbSession!, dbModifItemAct, false, modifApi.Tag, item_im_qty, modifApi.Price);
                            } else {
                                // The plain-article branch charges the API price or 0, with the
                                // tax rate taken from the article's price at the receipt's price
                                // level.
                                itemModif_rItem = new RItems(RItems.RItemType.TypeItem, null, dbReceipt!, null, dbSession!, dbArticleModif!, null, modifApi.Tag, false, modifApi.Price ?? 0, dbArticleModif!.GetPrice(dbReceipt!.pricelvl, true)?.TaxRateDefaultZero ?? 0, item_im_qty);
                            }

                            // logging if price not the same
                            Prices? dbPriceModif = dbModifItem != null ? dbModifItem.GetPrice(itemModif_rItem.PriceLevelExe, false) : dbModifItemAct != null ? dbModifItemAct.GetPrice(itemModif_rItem.PriceLevelExe) : dbArticleModif?.GetPrice(itemModif_rItem.PriceLevelExe, true);
                            // Compares the price actually set on the new RItem with the POS price
                            // at the RItem's effective price level; a difference is only logged.
                            if (dbPriceModif?.brutto != null && itemModif_rItem.one_brutto != dbPriceModif.brutto) {
                                OnApiLog($"Price Warning [modifier]: {rrApiAuth.GetText()}: {modifApi.DisplayId()} ({dbArticleModif?.name}), API Price={itemModif_rItem.one_brutto:N2} not eq POS Price={dbPriceModif.brutto:N2}, ExternalId={orderApi.ExternalId}, {endpOrgintypeEnum}");
                            }

                            // A name sent in the request replaces the article name on the modifier
                            // line.
                            if (modifApi.Name.IsNotNOE()) {
                                // name from json
                                itemModif_rItem.articlename = modifApi.Name!;
                            }
                            // Modifier totals are calculated before the line is handed to the
                            // parent item.
                            itemModif_rItem.CalculateTotals();
                            itemModifs_rItems.Add(itemModif_rItem);
                        }
                    }
                }
                #endregion

                if (!orderApi.ValidateOnly) {
                    // Adds the main item with its modifier lines, price, quantity and tax, using
                    // the configured group-by and split-on-buy settings.
                    DbOrder.RItemPurchaseOrRefund_RAW(
                        dbScope, dbReceipt!, null, dbSession!, itemApi.Name.IsNotNOE() ? itemApi.Name : null, itemApi.Tag, dbArticle!,
                        null, itemModifs_rItems, item_price,
                        item_qty, item_taxr, 0, null,
                        AppSetts.Receipt_GroupByMode, null,
                        false, null, null, 0, false, AppSetts.SplitItemsWhenBuy, ref allrArhiveItems, null, RItems.RItemRingupBy.ONLINE, itemApi.DisplayId());
                }
            }

            if (!orderApi.ValidateOnly) {
                // Totals are set before any payment is added, so payments apply to the full item
                // total.
                dbReceipt!.CalculateTotals();
            }

            // Payment types are mapped and checked in validate mode too, so an unconfigured method
            // also fails validation.
            if (orderApi.Payments.IsNotNOE()) {
                foreach (OrderPayment_Api payApi in orderApi.Payments) {
                    Payments? payMethod = null;
                    if (payApi.IsType_cash()) {
                        payMethod = paymentCash;
                    } else if (payApi.IsType_creditcard()) {
                        payMethod = paymentCredit;
                    } else if (payApi.IsType_online()) {
                        payMethod = paymentOnline;
                    } else if (payApi.IsType_loyalty()) {
                        payMethod = paymentLoyalty;
                    } else if (payApi.IsType_promocode()) {
                        payMethod = paymentPromoCode;
                    } else {
                        // This throw for an unknown type leaves exErrorCode untouched, unlike the
                        // configuration error below.
                        throw new Exception($"PostOrder: unknown payment Type={payApi.Type}");
                    }
                    // A type whose id setting and global fallback both gave null is reported as a
                    // configuration error.
                    if (payMethod == null) {
                        exErrorCode = PostOrder_ApiResponse.PostOrderErrorCode.Config;
                        throw new Exception($"PostOrder: payment Type={payApi.Type} not configured. Please check {AppHelper.APPNAME_SHORT} settings");
                    }

                    if (!orderApi.ValidateOnly) {
                        decimal payAmount = payApi.Amount;

                        // Each payment is added to the receipt with the request's amount and
                        // tagged with its external id, code and description.
                        var rPayment = DbSettle.AddEditPayment_RAW(dbReceipt!, FnNumbers.N2, payMethod!, null, payAmount);
                        rPayment.descr = payApi.Description;
                        rPayment.externalint = payApi.ExternalId;
                        rPayment.externalcode = payApi.ExternalCode;
                        // Totals are recalculated after each payment so later payments see the
                        // updated balance.
                        dbReceipt!.CalculateTotals();
                    }
                }
            }

            if (orderApi.ValidateOnly == false) {
                #region OutOrder
                // Stores the request serialised as JSON with null values left out, tagged with the
                // external id and endpoint id.
                OutOrders dbOutOrder = new OutOrders(endpOrgintypeEnum, OutOrders.OutOrderStatus.RESPONSE_CREATED, null, JsonV1Helper.SerializeToJsonNone(orderApi, Newtonsoft.Json.NullValueHandling.Ignore, false), "JSON", orderApi.ExternalId, null, endp.GetIdNullable()).SetRequestName($"PostOrder", ClockHelper.ClockSqlUTC);
                // The OutOrders row is saved before the receipt refers to it. The receipt is then
                // saved, and the back-link is set with a second write to the OutOrders row.
                await dbOutOrder.SaveAsync(dbScope);
                dbReceipt!.outorder = dbOutOrder;
                await dbReceipt.SaveAsync(dbScope);
                dbOutOrder.receipt = dbReceipt;
                await dbOutOrder.UpdateAsync(dbScope);
                #endregion
            }

            // Logged in both modes, using ?. on the receipt.
            OnApiLog($"Out: {rrApiAuth.GetText()}: {dbReceipt?.PriceLevelName} #{dbReceipt?.Number}, ExternalId={orderApi.ExternalId}, {endpOrgintypeEnum}");
            // Validation returns a plain success message. A real order returns the receipt number
            // and the order data built from the saved receipt.
            apiResp = orderApi.ValidateOnly switch {
                true => new PostOrder_ApiResponse("Validation Success!"),
                _ => new PostOrder_ApiResponse($"Success! Order #{dbReceipt!.Number} created", null, null, brj.Create_GetOrderApiResponse(dbReceipt)),
            };
            return apiResp;
        }
    }
}
