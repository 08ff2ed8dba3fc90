/*
 * Helpers for the mobile API part of ApiPosServer that turn database entities (end-of-day records,
 * voided receipt items, receipts, menu time periods) into API contract objects, with UTC times
 * passed to DateHelper.UtcToUnixTime. A set of one-line key selectors returns sort fields of
 * grouped and per-article item sales, and another set of predicates and selectors reads PLUs,
 * modifiers and online codes from incoming order items. None of these members keeps state between
 * calls; the order mapper also reads ClockHelper.ClockUTC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalsaLix.ApiContracts;
using JalsaLix.ApiContracts.MobileReports;
using JalsaLix.ApiContracts.OnlineOrder;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        /// <summary>
        /// Builds an Eod_Api from an Eods row, taking the id from EntityHelper.GetId and the
        /// creator and closer names from CreatedUserName and ClosedUserName.
        /// </summary>
        private JalsaLix.ApiContracts.Eod_Api MapDbEod(StandardDataDb.Entities.Eods e)
        {
            Sessions createsession = e.createsession;
            if (createsession?.user != null && createsession.user.name != null)
            {
            }

            Sessions closesession = e.closesession;
            if (closesession?.user != null && closesession.user.name != null)
            {
            }

            Eod_Api eod_Api = new Eod_Api();
            eod_Api.eod_id = EntityHelper.GetId(e);
            eod_Api.eod_nr = e.nr;
            eod_Api.eod_type = e.type;
            // Both start and end go through the same UTC-to-Unix conversion, so the client gets
            // the two times in one unit.
            eod_Api.eod_started = DateHelper.UtcToUnixTime(e.started);
            eod_Api.eod_ended = DateHelper.UtcToUnixTime(e.ended);
            eod_Api.eod_finalized_nr = e.finalizednr;
            eod_Api.eod_created_by = e.CreatedUserName;
            eod_Api.eod_closed_by = e.ClosedUserName;
            return eod_Api;
        }


        /// <summary>
        /// Filter predicate for menu time periods, meant to run before
        /// MapDbPosMobileApiGetTimPeriodsForMenu, which reads tp's fields and would throw on a null
        /// period.
        /// </summary>
        private bool FilterDbPosMobileApiGetTimPeriodsForMenu(StandardDataDb.Api.ApiUberEats.MenuTimePeriod tp)
        {
            return tp != null;
        }

        /// <summary>
        /// Copies only start_time and end_time into the API period, unchanged.
        /// </summary>
        private UberEatsPeriod_Api MapDbPosMobileApiGetTimPeriodsForMenu(StandardDataDb.Api.ApiUberEats.MenuTimePeriod tp)
        {
            return new UberEatsPeriod_Api
            {
                start_time = tp.start_time,
                end_time = tp.end_time
            };
        }

        /// <summary>
        /// Despite the Map prefix this is a predicate: it is true for any non-null mapped period.
        /// </summary>
        private bool MapApiPosMobileApiGetTimPeriodsForMenu(UberEatsPeriod_Api p)
        {
            return p != null;
        }

        /// <summary>
        /// Key selector returning a user's id from a Users_Api.
        /// </summary>
        private Guid apiPosMobileApiGetUsers(Users_Api x)
        {
            return x.user_id;
        }

        /// <summary>
        /// The three user-name selectors below have identical bodies and each returns user_name.
        /// </summary>
        private string apiPosMobileApiGetVoidItemsUserName(Users_Api u)
        {
            return u.user_name;
        }

        private string apiPosMobileApiGetVoidItemsVoidedUserName(Users_Api u)
        {
            return u.user_name;
        }

        private string apiPosMobileApiGetVoidItemsVoidedExeUserName(Users_Api u)
        {
            return u.user_name;
        }

        /// <summary>
        /// Maps a voided receipt item to VoidItems_Api for the void-items report.
        /// </summary>
        private VoidItems_Api MapDbPosMobileApiGetVoidItems(RItems ritem)
        {
            VoidItems_Api voidItems_Api = new VoidItems_Api();
            voidItems_Api.ritem_id = ritem.id;
            voidItems_Api.ritem_receipt_number = ritem.ReceiptNumber;
            voidItems_Api.ritem_articlename = ritem.articlename;
            DateTime? voided = ritem.voided;
            // The void time is voided when it is set, otherwise modified. For example an item with
            // no voided value that was modified at 12:00 UTC reports 12:00 as its void time.
            voidItems_Api.ritem_voided_date = DateHelper.UtcToUnixTime(((!voided.HasValue) ? ritem.modified : voided).GetValueOrDefault());
            // A null delete-code name becomes the literal "<unknown>", so the client always gets a
            // string.
            voidItems_Api.ritem_deletedcode_name = ritem.DeleteCodeName ?? "<unknown>";
            voidItems_Api.ritem_total_qty = ritem.total_qty;
            voidItems_Api.ritem_total_brutto = ritem.total_brutto;
            // User names come from the report-name properties of the item, not from a user lookup.
            voidItems_Api.ritem_voideduser_name = ritem.VoidedUserReportName;
            voidItems_Api.ritem_voidedexeuser_name = ritem.VoidedExeUserReportName;
            return voidItems_Api;
        }

        /// <summary>
        /// Maps a receipt to Orders_Api, including how long the order has been open or took to
        /// finish.
        /// </summary>
        private Orders_Api MapDbPosMobileApiGetOrders(Receipts receipt)
        {
            Orders_Api orders_Api = new Orders_Api();
            orders_Api.receipt_id = receipt.id;
            orders_Api.receipt_number = receipt.Number;
            // Type and status are sent as their display strings, not as raw codes.
            orders_Api.receipt_type = receipt.TypeDisplay;
            orders_Api.receipt_status = receipt.StatusDisplay;
            orders_Api.receipt_username = receipt.UserReportName;
            orders_Api.receipt_descr = receipt.descr;
            orders_Api.receipt_table_nr = receipt.DeskNr;
            orders_Api.receipt_guest_qty = receipt.guestsqty;
            orders_Api.receipt_total_brutto = receipt.total_due_brutto;
            orders_Api.receipt_created = DateHelper.UtcToUnixTime(receipt.created);
            // receipt_closed is taken from finalized, whatever the receipt's status.
            orders_Api.receipt_closed = DateHelper.UtcToUnixTime(receipt.finalized);
            Orders_Api orders_Api2 = orders_Api;
            ulong num;
            // For an unfinished receipt the duration runs from creation to the current UTC clock,
            // so it grows on each call.
            if (!receipt.IsFinishedStatus)
            {
                // The fractional seconds from TotalSeconds are cut off by the ulong cast. For
                // example, 90.7 s becomes 90.
                num = (ulong)(ClockHelper.ClockUTC - receipt.created).TotalSeconds;
            }
            else
            {
                DateTime? finalized = receipt.finalized;
                // A finished receipt uses finalized, or modified if finalized is missing. For
                // example, created 10:00 and finalized 10:45 gives 2700 seconds.
                num = (ulong)(((!finalized.HasValue) ? receipt.modified : finalized).GetValueOrDefault() - receipt.created).TotalSeconds;
            }
            orders_Api2.receipt_duration_sec = num;
            return orders_Api;
        }

        /// <summary>
        /// Sort-key selectors for grouped item sales. Each Desc variant returns exactly the same
        /// key as its plain partner; nothing in the body sets a direction, so the order depends on
        /// which LINQ ordering call receives it.
        /// </summary>
        private string apiMobilePostFilterDataGroupName(Group_ItemSales_Api g)
        {
            return g.group_name;
        }

        private string apiMobilePostFilterDataGroupNameDesc(Group_ItemSales_Api g)
        {
            return g.group_name;
        }

        /// <summary>
        /// Brutto, netto, tax, measure, cost, gross profit and stock keys are decimals, so they
        /// sort by number.
        /// </summary>
        private decimal apiMobilePostFilterDataGroupBrutto(Group_ItemSales_Api g)
        {
            return g.group_total_brutto;
        }

        private decimal apiMobilePostFilterDataGroupBruttoDesc(Group_ItemSales_Api g)
        {
            return g.group_total_brutto;
        }

        private decimal apiMobilePostFilterDataGroupNetto(Group_ItemSales_Api g)
        {
            return g.group_total_netto;
        }

        private decimal apiMobilePostFilterDataGroupNettoDesc(Group_ItemSales_Api g)
        {
            return g.group_total_netto;
        }

        private decimal apiMobilePostFilterDataGroupTaxAmount(Group_ItemSales_Api g)
        {
            return g.group_total_taxamount;
        }

        private decimal apiMobilePostFilterDataGroupTaxAmountDesc(Group_ItemSales_Api g)
        {
            return g.group_total_taxamount;
        }

        private decimal apiMobilePostFilterDataGroupMeasure(Group_ItemSales_Api g)
        {
            return g.group_total_measure;
        }

        private decimal apiMobilePostFilterDataGroupMeasureDesc(Group_ItemSales_Api g)
        {
            return g.group_total_measure;
        }

        private decimal apiMobilePostFilterDataGroupCostBrutto(Group_ItemSales_Api g)
        {
            return g.group_total_cost_brutto;
        }

        private decimal apiMobilePostFilterDataGroupCostBruttoDesc(Group_ItemSales_Api g)
        {
            return g.group_total_cost_brutto;
        }

        private decimal apiMobilePostFilterDataGroupGrossProfit(Group_ItemSales_Api g)
        {
            return g.group_total_gross_profit_brutto;
        }

        private decimal apiMobilePostFilterDataGroupGrossProfitDesc(Group_ItemSales_Api g)
        {
            return g.group_total_gross_profit_brutto;
        }

        private decimal apiMobilePostFilterDataGroupStock(Group_ItemSales_Api g)
        {
            return g.group_total_stock;
        }

        private decimal apiMobilePostFilterDataGroupStockDesc(Group_ItemSales_Api g)
        {
            return g.group_total_stock;
        }

        /// <summary>
        /// The default group key is the group name, the same key as the name selector.
        /// </summary>
        private string apiMobilePostFilterDataGroupDefault(Group_ItemSales_Api g)
        {
            return g.group_name;
        }

        /// <summary>
        /// Per-article sort-key selectors, in the same layout as the group selectors above; each
        /// Desc variant again returns the same field as its plain partner.
        /// </summary>
        private string apiMobilePostFilterDataItemName(Article_ItemSales_Api g)
        {
            return g.item_name;
        }

        private string apiMobilePostFilterDataItemNameDesc(Article_ItemSales_Api g)
        {
            return g.item_name;
        }

        private decimal apiMobilePostFilterDataItemBrutto(Article_ItemSales_Api g)
        {
            return g.item_total_brutto;
        }

        private decimal apiMobilePostFilterDataItemBruttoDesc(Article_ItemSales_Api g)
        {
            return g.item_total_brutto;
        }

        private decimal apiMobilePostFilterDataItemNetto(Article_ItemSales_Api g)
        {
            return g.item_total_netto;
        }

        private decimal apiMobilePostFilterDataItemNettoDesc(Article_ItemSales_Api g)
        {
            return g.item_total_netto;
        }

        private decimal apiMobilePostFilterDataItemTaxAmount(Article_ItemSales_Api g)
        {
            return g.item_total_taxamount;
        }

        private decimal apiMobilePostFilterDataItemTaxAmountDesc(Article_ItemSales_Api g)
        {
            return g.item_total_taxamount;
        }

        private decimal apiMobilePostFilterDataItemMeasure(Article_ItemSales_Api g)
        {
            return g.item_total_measure;
        }

        private decimal apiMobilePostFilterDataItemMeasureDesc(Article_ItemSales_Api g)
        {
            return g.item_total_measure;
        }

        private decimal apiMobilePostFilterDataItemCostBrutto(Article_ItemSales_Api g)
        {
            return g.item_total_cost_brutto;
        }

        private decimal apiMobilePostFilterDataItemCostBruttoDesc(Article_ItemSales_Api g)
        {
            return g.item_total_cost_brutto;
        }

        private decimal apiMobilePostFilterDataItemGrossProfit(Article_ItemSales_Api g)
        {
            return g.item_total_gross_profit_brutto;
        }

        private decimal apiMobilePostFilterDataItemGrossProfitDesc(Article_ItemSales_Api g)
        {
            return g.item_total_gross_profit_brutto;
        }

        private decimal apiMobilePostFilterDataItemStock(Article_ItemSales_Api g)
        {
            return g.item_total_stock;
        }

        private decimal apiMobilePostFilterDataItemStockDesc(Article_ItemSales_Api g)
        {
            return g.item_total_stock;
        }

        /// <summary>
        /// The default article key is the item name.
        /// </summary>
        private string apiMobilePostFilterDataItemDefault(Article_ItemSales_Api g)
        {
            return g.item_name;
        }

        /// <summary>
        /// Guard for the next selector: reading ItemPlu.Value on a null nullable throws
        /// InvalidOperationException, so items must pass this check first.
        /// </summary>
        private bool MapApiPosMobileApiPlaceOrderItemHasPlu(OrderItem_Api i)
        {
            return i.ItemPlu.HasValue;
        }

        private int MapApiPosMobileApiPlaceOrderItemPlu(OrderItem_Api i)
        {
            return i.ItemPlu.Value;
        }

        /// <summary>
        /// Tested with LinqHelper.IsNotNOE before MapApiPosMobileApiPlaceOrderItemModifiers is
        /// used, so the modifiers selector is only reached for items that pass this check.
        /// </summary>
        private bool MapApiPosMobileApiPlaceOrderItemHasModifiers(OrderItem_Api i)
        {
            return LinqHelper.IsNotNOE<OrderModifItem_Api>(i.Modifiers);
        }

        private IEnumerable<OrderModifItem_Api> MapApiPosMobileApiPlaceOrderItemModifiers(OrderItem_Api i)
        {
            // Returns the item's own Modifiers collection as it is, without building a new one.
            return i.Modifiers;
        }

        /// <summary>
        /// The same HasValue-before-Value pairing as for items, here applied to modifier PLUs.
        /// </summary>
        private bool MapApiPosMobileApiPlaceOrderModifierHasPlu(OrderModifItem_Api m)
        {
            return m.ItemPlu.HasValue;
        }

        private int MapApiPosMobileApiPlaceOrderModifierPlu(OrderModifItem_Api m)
        {
            return m.ItemPlu.Value;
        }

        /// <summary>
        /// Identity key, so PLUs can be grouped by their own value.
        /// </summary>
        private int MapApiPosMobileApiPlaceOrderPluKey(int x)
        {
            return x;
        }

        /// <summary>
        /// Picks one PLU from each group. LINQ GroupBy never makes an empty group, so First does
        /// not throw here; every value in the group is equal.
        /// </summary>
        private int MapApiPosMobileApiPlaceOrderFirstPlu(IGrouping<int, int> x)
        {
            return x.First();
        }

        /// <summary>
        /// Only items whose online code passes StrHelper.IsNotNOE should reach the online-code
        /// selector that follows.
        /// </summary>
        private bool MapApiPosMobileApiPlaceOrderItemHasOnlineCode(OrderItem_Api i)
        {
            return StrHelper.IsNotNOE(i.ItemOnlineCode);
        }

        /// <summary>
        /// Returns the raw online code string, without trimming or changing case.
        /// </summary>
        private string MapApiPosMobileApiPlaceOrderItemOnlineCode(OrderItem_Api i)
        {
            return i.ItemOnlineCode;
        }
    }
}
