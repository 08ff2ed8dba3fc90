/*
 * Turns an incoming Uber Eats order (an OrderDetails object) into a pending purchase receipt in
 * the database. The order is checked first: the settings must exist, the order must be CREATED or
 * ACCEPTED, and every cart item must carry external_data. All further work then runs inside one
 * RunBodyTransaction body. That body loads the matched Articles, creates a closed internal session
 * and a clock-in, stores the raw order JSON as an OutOrders row, builds the receipt lines with
 * their modifiers, stock checks, fees, promotions and an optional full payment, and finally links
 * the OutOrders row back to the saved receipt.
 */
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Transform;
using StandardDataDb.Api;
using static StandardDataDb.Api.ApiUberEats;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Formatting = Newtonsoft.Json.Formatting;


namespace StandardDataDb.Provider;

/// <summary>
/// Static provider holding the Uber Eats import; each failure comes back as an RR carrying an error
/// message instead of being thrown to the caller.
/// </summary>
public static class DbUberEats
{
    /// <summary>
    /// Returns an RR whose payload is the new receipt on success. apiOrderJSON, when given, is
    /// stored as the raw order text; otherwise the order object is serialized again.
    /// </summary>
    public static RR HandleNotAcknowledgedUeOrders(DbScope dbScope, OrderDetails apiOrder, string? apiOrderJSON = null)
    {
        // Later work uses a new DbScope built from the caller's scope, not the instance that was
        // passed in.
        dbScope = new DbScope(dbScope);
        if (DbVars.cfg is null)
            return new RR("Database must be set", true);


        var ueUser = AppSetts.UberEats_Orders_User;
        var uePayment = AppSetts.UberEats_Orders_Payment;
        var uePriceLevel = AppSetts.UberEats_Menu_PriceLevel;
        var handleFullyPaidEnabled = AppSetts.UberEats_HandleFullyPaid_Enabled;
        // The lookup uses the key exactly as written, and when a setting is not stored the default
        // of false applies.
        var handlePromosEnabled = AppSetts.GetCachedBool("ubereats_handle_promos_enabled", false);
        // Only takes effect when handlePromosEnabled is also true: it lets a promotion target a
        // single receipt line instead of the whole receipt.
        var handlePromosForItemsEnabled = AppSetts.GetCachedBool("ubereats_handle_promosforitems_enabled", false);

        // Both the order user and the payment method are needed: the user owns the session, the
        // clock-in and the voids, and the payment is used when the order is settled as fully paid.
        if (!EntityHelper.IsInit(ueUser) || !EntityHelper.IsInit(uePayment))
            return new RR("Uber Eats order settings are missing", true);

        if (apiOrder is null)
            return new RR("No order", true);


        // Orders in any other state are refused before a transaction is opened.
        if (!apiOrder.IsCurrentState_CREATED && !apiOrder.IsCurrentState_ACCEPTED)
            return new RR($"Order {apiOrder.id} is not in CREATED or ACCEPTED state", true);

        if (apiOrder.cart?.items is null || apiOrder.cart.items.IsNOE())
            return new RR($"Order {apiOrder.id} has no items", true);

        // Each top-level item needs external_data because it is the key used to find the matching
        // Articles row; the message counts how many items lack it.
        if (apiOrder.cart.items.Any(i => i.external_data.IsNOE()))
            return new RR($"Order {apiOrder.id} contains {apiOrder.cart.items.Count(i => i.external_data.IsNOE())} items without external_data", true);


        // Everything inside this body shares one transaction; a thrown Exception is turned into an
        // error RR by the handler passed as the last argument.
        return dbScope.RunBodyTransaction(
            dbs =>
            {
                // Duplicate guard: an order id already stored as an UberEats receipt aborts the
                // import and reports that receipt's number and statuses.
                var ordr = Receipts.GetByOrginGuid(dbs, Receipts.ReceiptOrginType.UberEats, apiOrder.id);
                if (ordr is not null)
                    throw new Exception($"Error: order {apiOrder.id} (#{apiOrder.display_id}) already exists in database (#{ordr.Number}; {ordr.statusEnum}; {ordr.orginstatusEnum})");


                // A session created already Closed and stamped with the scope's creation time
                // serves as the shift for the receipt and for every line.
                var ueFakeShift = new Sessions(Sessions.SessionType.Internal, DbVars.cashregister, ueUser,
                                                        Sessions.SessionStatus.Closed, dbs.CreatedUTC);
                ueFakeShift.Save(dbs);


                Clockins ueClockin = null;
                // When ReloadActiveClockins returns false, a fresh clock-in is created for the
                // configured user and job; otherwise the user's active clock-in is reused.
                if (!ueUser.ReloadActiveClockins(dbs))
                {
                    ueClockin = DbLogin.CreateUserClockin_RAW(dbs, null,
                                                              Eods.EodType.EOD, Clockins.ClockinType.ClockInOut,
                                                              ueFakeShift, ueUser, AppSetts.UberEats_Orders_UserJob);
                }
                else
                {
                    ueClockin = ueUser.ActiveClockInOut;
                }


                // Collects article ids from top-level items, selected modifier items and removed
                // modifier items, so one query can load them all. Values that do not parse as a
                // Guid are dropped, so such an item finds no article later on.
                var apiItemsIdsUq = apiOrder.cart.items
                                            .Union(apiOrder.cart.items.Where(i => i.selected_modifier_groups.IsNotNOE())
                                                                        .SelectMany(i => i.selected_modifier_groups)
                                                                        .Where(g => g.selected_items.IsNotNOE())
                                                                        .SelectMany(g => g.selected_items))
                                            .Union(apiOrder.cart.items.Where(i => i.selected_modifier_groups.IsNotNOE())
                                                                        .SelectMany(i => i.selected_modifier_groups)
                                                                        .Where(g => g.removed_items.IsNotNOE())
                                                                        .SelectMany(g => g.removed_items))
                                            .Where(i => i.external_data.IsNotNOE())
                                            .Select(i => i.external_data)
                                            .Select(i => i.TryParseNullAs<Guid>(Guid.TryParse))
                                            .Where(g => g.HasValue)
                                            .Select(g => g.Value)
                                            .Distinct()
                                            .ToList();


                // NHibernate's eager fetch of prices repeats each article once per price row, and
                // DistinctRootEntity collapses those rows back to one article each. With no ids
                // the list is null, and the first item lookup then throws.
                var apiItemArticles = apiItemsIdsUq.IsNotNOE() ? dbs.QueryOver<Articles>()
                                                                    .WhereRestrictionOn(a => a.id)
                                                                    .IsIn(apiItemsIdsUq)
                                                                    .Fetch(SelectMode.Fetch, a => a.prices)
                                                                    .TransformUsing(Transformers.DistinctRootEntity)
                                                                    .List() : null;


                // With no configured price level, one is chosen by order type: DINE_IN uses EatIn,
                // PICK_UP uses Takeaway, and any other type uses Delivery.
                if (uePriceLevel is null)
                {
                    var defPlId = apiOrder.IsType_DINE_IN ? PriceLevels.EatInId : apiOrder.IsType_PICK_UP ? PriceLevels.TakeawayId : PriceLevels.DeliveryId;
                    uePriceLevel = PriceLevels.GetCachedOrGet(dbs, defPlId);
                }


                // The raw order is kept as a Pending out-order, saved here so that the receipt can
                // reference it below.
                var ueOutOrder = new OutOrders(Receipts.ReceiptOrginType.UberEats, OutOrders.OutOrderStatus.Pending, null,
                                                apiOrderJSON ?? JsonConvert.SerializeObject(apiOrder, Formatting.Indented),
                                                "JSON", apiOrder.id).SetResponseName("Create", apiOrder.placed_at.ToUniversalTime());
                ueOutOrder.Save(dbs);


                // The receipt starts as Pending and NotAcknowledged, keyed by the order id for the
                // duplicate check. For special instructions "no onions" with the utensils flag
                // set, descr becomes "no onions; Add utensils".
                var ueReceipt = new Receipts(dbs, Receipts.ReceiptType.Purchase, uePriceLevel, ueFakeShift, ueClockin, null, true,
                                                DbVars.CRNR)
                {
                    typeEnum = Receipts.ReceiptType.Purchase,
                    statusEnum = Receipts.ReceiptStatus.Pending,
                    isbusy = false,
                    orginguid = apiOrder.id,
                    orginordered = apiOrder.placed_at.ToUniversalTime(),
                    orgintypeEnum = Receipts.ReceiptOrginType.UberEats,
                    orginstatusEnum = Receipts.ReceiptOrginStatus.NotAcknowledged,
                    preordermsg = apiOrder.type.SpaceULcase(),
                    promised = apiOrder.estimated_ready_for_pickup_at.ToUniversalTime(),
                    outorder = ueOutOrder,
                    descr = StrHelper.JoinNotNOE("; ", new[]
                    {
                        apiOrder.cart.special_instructions,
                        apiOrder.packaging?.disposable_items?.should_include ?? false ? "Add utensils" : null
                    })
                };
                // The eater's name goes into deliveryaddress and the phone into deliveryinstr.
                if (apiOrder.eater is not null)
                {
                    var eaterName = StrHelper.JoinNotNOE(" ", new[] { apiOrder.eater.first_name, apiOrder.eater.last_name });

                    ueReceipt.deliveryaddress = eaterName;
                    ueReceipt.deliveryinstr = apiOrder.eater.phone;
                }


                if (apiOrder.cart.items.IsNotNOE())
                {
                    foreach (var apiItem in apiOrder.cart.items)
                    {
                        var apiItemNote = apiItem.title;
                        // Matches by string equality against Guid.ToString(), which is the
                        // lowercase hyphenated form, so external_data must be in that exact form
                        // to match.
                        var posItem = apiItemArticles?.FirstOrDefault(a => a.id.ToString() == apiItem.external_data);

                        if (posItem is null)
                            throw new Exception($"Error: unable to find item '{apiItemNote}' ({apiItem.external_data}) in database");


                        // A missing base price counts as 0, and QuantityNotZero supplies the
                        // quantity.
                        var itemFinalPrice = apiItem.BaseUnitPriceDecimal ?? 0;
                        var itemFinalQty = (decimal)apiItem.QuantityNotZero;
                        // Tax rate fallback: the article's price at the receipt's price level,
                        // then the default tax, then zero.
                        var itemFinalTaxRate = posItem.GetPrice(ueReceipt.pricelvl)?.TaxRate ?? AppSetts.DefaultTax?.rate ?? decimal.Zero;

                        List<RItems> ueReceiptItems = null;


                        // Stock is checked only for stock-tracked articles whose QtySum is known;
                        // the loaded entity is decremented in memory. QtySum 2 with quantity 3
                        // gives -1, which throws and aborts the whole import.
                        if (posItem.isstock && posItem.QtySum is not null)
                        {
                            posItem.QtySum -= (decimal)apiItem.QuantityNotZero;
                            if (posItem.QtySum < decimal.Zero)
                                throw new Exception($"Error: {posItem.name} out of stock ({apiItemNote}, {apiItem.external_data})");
                        }


                        // Modifiers become child lines collected in a list that is handed to the
                        // purchase call together with the parent item.
                        if (apiItem.selected_modifier_groups.IsNotNOE())
                        {
                            ueReceiptItems = new List<RItems>();
                            foreach (var apiModGr in apiItem.selected_modifier_groups)
                            {
                                foreach (var apiAdd in apiModGr.selected_items.AsNotNull())
                                {
                                    var posAdd = apiItemArticles?.FirstOrDefault(a => a.id.ToString() == apiAdd.external_data);
                                    decimal? addTaxRate = posAdd?.GetPrice(ueReceipt.pricelvl, true)?.TaxRate ?? AppSetts.DefaultTax?.rate ?? decimal.Zero;


                                    // posAdd may be null when a modifier has no matching article;
                                    // such a modifier is still rung up, with a null article and no
                                    // stock check.
                                    if ((posAdd?.isstock ?? false) && posAdd.QtySum is not null)
                                    {
                                        posAdd.QtySum -= (decimal)apiAdd.QuantityNotZero;
                                        if (posAdd.QtySum < decimal.Zero)
                                            throw new Exception($"Error: {posAdd.name} out of stock ({apiAdd.title}, {apiAdd.external_data})");
                                    }


                                    // The child line takes the parent item's quantity
                                    // (itemFinalQty), while the stock decrement above uses the
                                    // modifier's own quantity.
                                    var addItem = new RItems(RItems.RItemType.Item, null, ueReceipt, null, ueFakeShift,
                                                                posAdd, apiAdd.title, apiAdd.special_instructions, false,
                                                                apiAdd.BaseUnitPriceDecimal ?? 0, addTaxRate ?? decimal.Zero,
                                                                itemFinalQty);
                                    addItem.CalculateTotals();
                                    ueReceiptItems.Add(addItem);
                                }

                                // Removed ingredients are added as voided child lines with a fixed
                                // reason, the scope's time and the order user; they leave stock
                                // untouched.
                                foreach (var apiVoid in apiModGr.removed_items.AsNotNull())
                                {
                                    var posVoid = apiItemArticles?.FirstOrDefault(a => a.id.ToString() == apiVoid.external_data);
                                    decimal? voidTaxRate = posVoid?.GetPrice(ueReceipt.pricelvl, true)?.TaxRate ?? AppSetts.DefaultTax?.rate ?? decimal.Zero;


                                    var voidItem = new RItems(RItems.RItemType.Item, null, ueReceipt, null, ueFakeShift,
                                                                posVoid, apiVoid.title, apiVoid.special_instructions, false,
                                                                apiVoid.BaseUnitPriceDecimal ?? 0, voidTaxRate ?? decimal.Zero,
                                                                itemFinalQty);

                                    voidItem.SetVoidedStatus(RItems.RItemStatus.Voided, null, "removed by UberEats customer",
                                                                dbs.CreatedUTC, ueUser);
                                    voidItem.CalculateTotals();

                                    ueReceiptItems.Add(voidItem);
                                }
                            }
                        }


                        // Rings up the item with its children. The RingupBy tag and the
                        // external_data in ringupData let the promotion step find this line again.
                        DbOrder.RItemPurchaseOrRefund_RAW(dbs, ueReceipt, null, ueFakeShift, apiItemNote,
                                                            apiItem.special_instructions, posItem, null, ueReceiptItems, itemFinalPrice,
                                                            itemFinalQty, itemFinalTaxRate, decimal.Zero, null, AppSetts.Receipt_GroupByMode, null, false, null,
                                                            null, 0, false, AppSetts.SplitItemsWhenBuy, out _, ringupBy: RItems.RItemRingupBy.UberEats,
                                                            ringupData: apiItem.external_data);
                    }
                }


                // Delivery fee, bag fee and tip are copied only for restaurant-delivered orders.
                var apiCharges = apiOrder.payment?.charges;
                if (apiOrder.IsType_DELIVERY_BY_RESTAURANT && apiCharges is not null)
                {
                    var apiDeliveryFee = apiCharges.delivery_fee?.amount_Decimal;
                    var apiBeggarsFee = apiCharges.bag_fee?.amount_Decimal;

                    // Only a fee that is present counts; a missing fee counts as zero. A delivery
                    // fee of 2.50 and a bag fee of 0.20 give a chargefixed_brutto of 2.70; with
                    // neither fee present the charge is left untouched.
                    if (apiDeliveryFee is not null || apiBeggarsFee is not null)
                        ueReceipt.chargefixed_brutto = apiDeliveryFee.GetValueOrDefault() + apiBeggarsFee.GetValueOrDefault();

                    var apiTipFee = apiCharges.tip?.amount_Decimal;
                    if (apiTipFee is not null)
                        ueReceipt.tip_brutto = apiTipFee.Value;
                }


                var apiPromotions = apiOrder.payment?.promotions?.promotions;
                if (handlePromosEnabled && apiPromotions.IsNotNOE())
                {
                    foreach (var apiPromo in apiPromotions)
                    {
                        // An item-level discount is tried only when the sub-flag is on and the
                        // promotion names exactly one item. That item is matched by cart item id,
                        // then to the receipt line through its ringup data.
                        if (handlePromosForItemsEnabled
                                && apiPromo.discount_items != null
                                && apiPromo.discount_items.Count == 1)
                        {
                            var apiDiscountItem = apiPromo.discount_items[0];
                            var finalDiscount = apiPromo.promo_discount_value.Int100ToDecimal();

                            var apiItem = apiOrder.cart.items.FirstOrDefault(i => i.id == apiDiscountItem.external_id);
                            if (apiItem is not null)
                            {
                                var posItem = ueReceipt.ritems.FirstOrDefault(i => i.ringup_byEnum.GetValueOrDefault() == RItems.RItemRingupBy.UberEats
                                                                                        && i.ringup_data == apiItem.external_data);

                                if (posItem is not null && posItem.total_brutto >= Math.Abs(finalDiscount))
                                {
                                    posItem.discount_brutto = finalDiscount;
                                    posItem.CalculateTotals();
                                    continue;
                                }
                            }
                        }

                        // Each promotion not placed on a line adds to the receipt-wide discount.
                        ueReceipt.discount_brutto += apiPromo.promo_discount_value.Int100ToDecimal();
                    }
                }


                // Totals must be current before total_due_brutto is read for the payment.
                ueReceipt.CalculateTotals();


                // In fully-paid mode one payment of the configured type for the whole amount due
                // is added, and totals are recalculated afterwards.
                if (handleFullyPaidEnabled && ueReceipt.total_due_brutto >= decimal.Zero)
                {
                    DbSettle.AddEditPayment_RAW(ueReceipt, FnNumbers.Payment_Add, uePayment, null, ueReceipt.total_due_brutto);
                    ueReceipt.CalculateTotals();
                }


                // The receipt is saved only after all lines, fees and discounts are in place. The
                // out-order saved earlier then receives the back-reference and is updated.
                ueReceipt.Save(dbs);

                ueOutOrder.receipt = ueReceipt;
                ueOutOrder.Update(dbs);


                // A success result with the receipt as its payload.
                return new RR(null, false, ueReceipt);
            },
            typeof(DbUberEats), false, null,
            ex => new RR(ex)
        );
    }


}
