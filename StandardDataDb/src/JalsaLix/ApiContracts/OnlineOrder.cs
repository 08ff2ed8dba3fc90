/*
 * Data contracts for an online-ordering API. Callers can look up orders by id, read a menu and an
 * order summary, post an order with its items, modifiers, payments, customer and delivery details,
 * and get back a reply that holds either the stored order or an error code. The item, modifier and
 * payment classes add small helpers on top of their raw fields: a quantity default, a key string
 * for messages, and case-insensitive type tests. Date strings on a posted order are turned into
 * UTC DateTime values only when one of its parse methods is called. OrderApiHelper holds the
 * shared formatting and parsing, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;

namespace JalsaLix.ApiContracts.OnlineOrder
{
    /// <summary>
    /// Orders looked up by their own id or by the id the ordering platform gave them.
    /// </summary>
    public class GetOrdersByX_ApiRequest
    {
        /// <summary>
        /// This list has no initializer, so it stays null until it is set or deserialized;
        /// GetOrders_ApiResponse.Orders, by contrast, starts empty.
        /// </summary>
        public List<GetOrderByX_Api> Orders { get; set; }
    }

    public class GetOrderByX_Api
    {
        /// <summary>
        /// Both keys are nullable so an entry can carry either one; nothing in this class requires
        /// exactly one of them to be set.
        /// </summary>
        public Guid? Id { get; set; }
        public int? ExternalId { get; set; }
    }

    public class GetMenu_ApiResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public List<MenuCategory_Api> MenuCategories { get; set; }
        public List<ModifTemplate_Api> ModifierTemplates { get; set; }
        /// <summary>
        /// The menu, the modifier templates and the stock each get their own unsigned 64-bit value,
        /// so each can be compared separately; a ulong can never be negative.
        /// </summary>
        public ulong MenuModifiedUnix { get; set; }
        public ulong ModifierModifiedUnix { get; set; }
        public ulong StockModifiedUnix { get; set; }
    }

    public class GetOrder_ApiResponse
    {
        /// <summary>
        /// The numeric codes (AckStatus, Status, Type) each come with a Display string that holds
        /// their readable text.
        /// </summary>
        public int? AckStatus { get; set; }
        public string AckStatusDisplay { get; set; }
        public string ClockinUserName { get; set; }
        public int? ExternalId { get; set; }
        public int GuestsQty { get; set; }
        public Guid Id { get; set; }
        public string LoopOrderId { get; set; }
        public string LoopOrderStatus { get; set; }
        public string Payment_ { get; set; }
        public string ReceiptNumber { get; set; }
        public int Status { get; set; }
        public string StatusDisplay { get; set; }
        public decimal TotalDue { get; set; }
        public int Type { get; set; }
        public string TypeDisplay { get; set; }
    }

    public class GetOrders_ApiResponse
    {
        /// <summary>
        /// Starting with an empty list means a reply with no orders serializes as an empty array
        /// and Add needs no null check.
        /// </summary>
        public List<GetOrder_ApiResponse> Orders { get; set; } = new List<GetOrder_ApiResponse>();
    }

    /// <summary>
    /// One ordered item. It is found by menu item id or index, else by PLU or online code.
    /// </summary>
    public class OrderItem_Api
    {
        /// <summary>
        /// These four keys and the Name are the ones DisplayId reports; ItemBarcode, ItemOrginIdx
        /// and ItemName are not part of that string.
        /// </summary>
        public Guid? MenuItemId { get; set; }
        public int? MenuItemIdx { get; set; }
        public int? ItemPlu { get; set; }
        public string ItemOnlineCode { get; set; }
        public string ItemBarcode { get; set; }
        public int? ItemOrginIdx { get; set; }
        public string Name { get; set; }
        public string ItemName { get; set; }
        public string Tag { get; set; }
        /// <summary>
        /// Qty is the only quantity QtyNotZero reads; the double Quantity field below is separate
        /// and is not consulted there.
        /// </summary>
        public decimal? Qty { get; set; }
        public decimal? Price { get; set; }
        public double Quantity { get; set; }
        public double ItemPrice { get; set; }
        public double? ItemPrice2 { get; set; }
        public double? ItemPrice3 { get; set; }
        public double? ItemPriceTotal { get; set; }
        public double? ItemPrice2Total { get; set; }
        public double? ItemPrice3Total { get; set; }
        public List<OrderModifItem_Api> Modifiers { get; set; }

        /// <summary>
        /// The ordered quantity, or 1 when none or 0 was sent.
        /// </summary>
        public decimal QtyNotZero()
        {
            // Examples: Qty null gives 1, 0 gives 1, and 2.5 gives 2.5. A negative value is not
            // zero, so -1 is returned as -1.
            return Qty == null || Qty == 0 ? 1 : Qty.Value;
        }

        /// <summary>
        /// The keys the item was sent with, for messages.
        /// </summary>
        public string DisplayId()
        {
            // Example: an item sent with only PLU 123 and name Cola gives "plu=123, name=Cola".
            return OrderApiHelper.DisplayId(MenuItemId, MenuItemIdx, ItemPlu, ItemOnlineCode, Name);
        }
    }

    /// <summary>
    /// One modifier of an ordered item, found by its action id or index, else by PLU or online code.
    /// </summary>
    public class OrderModifItem_Api
    {
        public Guid? MenuItemId { get; set; }
        public int? MenuItemIdx { get; set; }
        /// <summary>
        /// The action id and index are the keys DisplayId uses; MenuItemId and MenuItemIdx are
        /// carried as well but are left out of that string.
        /// </summary>
        public Guid? ModifItemActId { get; set; }
        public int? ModifItemActIdx { get; set; }
        public int? ModifItemOrginIdx { get; set; }
        public int? ModifItem_ParentIdx { get; set; }
        public int? ItemPlu { get; set; }
        public string ItemOnlineCode { get; set; }
        public string Name { get; set; }
        public string Tag { get; set; }
        public decimal? Qty { get; set; }
        public decimal? Price { get; set; }
        public double Quantity { get; set; }
        public double ModifItemPrice { get; set; }
        public double? ModifItemPrice2 { get; set; }
        public double? ModifItemPrice3 { get; set; }
        public double? ModifItemPriceTotal { get; set; }
        public double? ModifItemPrice2Total { get; set; }
        public double? ModifItemPrice3Total { get; set; }

        /// <summary>
        /// The keys the modifier was sent with, for messages.
        /// </summary>
        public string DisplayId()
        {
            // The order is the same as for items: action id, action index, PLU, online code, name.
            return OrderApiHelper.DisplayId(ModifItemActId, ModifItemActIdx, ItemPlu, ItemOnlineCode, Name);
        }
    }

    /// <summary>
    /// This class is internal, so only code in the same assembly can call these helpers.
    /// </summary>
    internal static class OrderApiHelper
    {
        /// <summary>
        /// "id=..., idx=..., plu=..., code=..., name=..." with only the keys that were sent.
        /// </summary>
        internal static string DisplayId(Guid? id, int? idx, int? plu, string code, string name)
        {
            // Each key is added only when it is present, so an item with no keys at all yields an
            // empty string.
            var parts = new List<string>();
            // Concatenating the Guid writes it in its default hyphenated form.
            if (id != null) parts.Add("id=" + id);
            if (idx != null) parts.Add("idx=" + idx);
            if (plu != null) parts.Add("plu=" + plu);
            if (!string.IsNullOrEmpty(code)) parts.Add("code=" + code);
            if (!string.IsNullOrEmpty(name)) parts.Add("name=" + name);
            // Example: idx 4 and code A1 give "idx=4, code=A1".
            return string.Join(", ", parts);
        }

        /// <summary>
        /// An ISO 8601 date and time as UTC, or null when empty or not a date.
        /// </summary>
        internal static DateTime? ParseUtc(string value)
        {
            // Null, empty and whitespace-only strings are all returned as null before any parse is
            // tried.
            if (string.IsNullOrWhiteSpace(value))
                return null;
            // AssumeUniversal reads a time with no offset as UTC, and AdjustToUniversal converts
            // one with an offset, so "T10:00:00+02:00" becomes 08:00 UTC. A parse failure returns
            // null rather than throwing.
            if (!DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out DateTime dt))
                return null;
            // This marks the Kind as Utc without changing the ticks, so later code does not treat
            // the value as local time.
            return DateTime.SpecifyKind(dt, DateTimeKind.Utc);
        }
    }

    /// <summary>
    /// One payment of an order; Type names the kind: cash, creditcard, online, loyalty or promocode.
    /// </summary>
    public class OrderPayment_Api
    {
        public decimal Amount { get; set; }
        public string Description { get; set; }
        public string ExternalCode { get; set; }
        public int? ExternalId { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Each test is case-insensitive, so "Cash" and "CASH" both match. A null or unknown Type
        /// makes all five tests false.
        /// </summary>
        public bool IsType_cash() => IsType("cash");
        public bool IsType_creditcard() => IsType("creditcard");
        public bool IsType_online() => IsType("online");
        public bool IsType_loyalty() => IsType("loyalty");
        public bool IsType_promocode() => IsType("promocode");

        /// <summary>
        /// The static string.Equals accepts a null Type without throwing.
        /// </summary>
        private bool IsType(string type) => string.Equals(Type, type, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Most fields are strings, including CashSum and ExternalId; TotalSum is the only decimal.
    /// Items use the same OrderItem_Api shape as PostOrder_Api.
    /// </summary>
    public class PostOrderRequest_Api
    {
        public string CashSum { get; set; }
        public string CompName { get; set; }
        public string CustomerAddress { get; set; }
        public string DeviceApiOrderId { get; set; }
        public string deviceorderid { get; set; }
        public string ExternalId { get; set; }
        public List<OrderItem_Api> Items { get; set; }
        public string MainCourses { get; set; }
        public string MenuItems { get; set; }
        public string OrderNr { get; set; }
        public List<string> OrderPromotions { get; set; }
        public string Payment { get; set; }
        public string PosOrderId { get; set; }
        public string Regnum { get; set; }
        public string rr_terminal { get; set; }
        public string rr_user { get; set; }
        public decimal TotalSum { get; set; }
        public bool ValidateOnly { get; set; }
    }

    /// <summary>
    /// An order posted by an ordering platform. OrderType is eatin, collect or deliver; the dates
    /// are ISO 8601 in UTC.
    /// </summary>
    public class PostOrder_Api
    {
        /// <summary>
        /// In this class ExternalId is a nullable int, whereas PostOrderRequest_Api sends it as a
        /// string.
        /// </summary>
        public int? ExternalId { get; set; }
        public string OrderType { get; set; }
        /// <summary>
        /// The three dates stay strings as received; the *_DateTime methods below parse them, and a
        /// bad value reads as null instead of throwing.
        /// </summary>
        public string OrderDateUTC { get; set; }
        public string PromiseDateUTC { get; set; }
        public string ScheduledDateUTC { get; set; }
        public bool ValidateOnly { get; set; }
        public bool CheckOutOfStock { get; set; }
        public int? TableNumber { get; set; }
        public int? GuestsQty { get; set; }
        public decimal? Tip { get; set; }
        public decimal? Discount { get; set; }
        public decimal? ServiceCharge { get; set; }
        public string Tag { get; set; }
        public bool? LoopAutoCreate { get; set; }
        public Guid? UserId { get; set; }
        public OrderCustomer_Api Customer { get; set; }
        public OrderDeliveryAddress_Api DeliveryAddress { get; set; }
        public OrderDeliveryInformation_Api DeliveryInformation { get; set; }
        public List<OrderItem_Api> Items { get; set; }
        public List<OrderPayment_Api> Payments { get; set; }

        /// <summary>
        /// All three tests are false when OrderType is null or has any other value, so a caller
        /// must handle that case separately.
        /// </summary>
        public bool IsOrderType_eatin() => string.Equals(OrderType, "eatin", StringComparison.OrdinalIgnoreCase);
        public bool IsOrderType_collect() => string.Equals(OrderType, "collect", StringComparison.OrdinalIgnoreCase);
        public bool IsOrderType_deliver() => string.Equals(OrderType, "deliver", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Each call parses the string again; the result is not cached.
        /// </summary>
        public DateTime? OrderDateUTC_DateTime() => OrderApiHelper.ParseUtc(OrderDateUTC);
        public DateTime? PromiseDateUTC_DateTime() => OrderApiHelper.ParseUtc(PromiseDateUTC);
        public DateTime? ScheduledDateUTC_DateTime() => OrderApiHelper.ParseUtc(ScheduledDateUTC);
    }

    public class OrderCustomer_Api
    {
        public int? ExternalId { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
    }

    public class OrderDeliveryAddress_Api
    {
        public string City { get; set; }
        public string PostCode { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
    }

    public class OrderDeliveryInformation_Api
    {
        public string Area { get; set; }
        public string SubArea { get; set; }
        public string Instructions { get; set; }
    }

    /// <summary>
    /// Reply to a posted order: the order as stored, or the error and its code.
    /// </summary>
    public class PostOrder_ApiResponse
    {
        /// <summary>
        /// Success is 0 and the rest follow in order: Config 1, DBError 2, InvalidArguments 3,
        /// InvalidData 4, NoItems 5, OrderExists 6, ItemNotFound 7, ItemOutOfStock 8,
        /// ItemModifierNotFound 9, CreatingNewReceipt 10. Inserting a member shifts every later
        /// number.
        /// </summary>
        public enum PostOrderErrorCode
        {
            Success = 0,
            Config,
            DBError,
            InvalidArguments,
            InvalidData,
            NoItems,
            OrderExists,
            ItemNotFound,
            ItemOutOfStock,
            ItemModifierNotFound,
            CreatingNewReceipt,
        }

        /// <summary>
        /// This constructor is used by deserializers. It leaves both Success and IsError false, so
        /// a default instance is neither a success nor an error.
        /// </summary>
        public PostOrder_ApiResponse() { }

        /// <summary>
        /// With an error code the reply is an error; without one it is a success whose message is
        /// only informative.
        /// </summary>
        public PostOrder_ApiResponse(string message, PostOrderErrorCode? errorCode = null, string errorDetails = null, GetOrder_ApiResponse order = null)
        {
            // Only a null code counts as success, so passing PostOrderErrorCode.Success still sets
            // IsError true.
            IsError = errorCode != null;
            Success = !IsError;
            Message = message;
            ErrorCode = errorCode;
            // The message is copied into ErrorDescription only on error; on success it is left in
            // Message alone.
            ErrorDescription = IsError ? message : null;
            ErrorDetails = errorDetails;
            Order = order;
        }

        public bool Success { get; set; }
        public bool IsError { get; set; }
        public string Message { get; set; }
        public PostOrderErrorCode? ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
        public string ErrorDetails { get; set; }
        public GetOrder_ApiResponse Order { get; set; }
        /// <summary>
        /// Neither constructor sets OrderId or OrderTranNo, so the caller must assign them.
        /// </summary>
        public Guid OrderId { get; set; }
        public string OrderTranNo { get; set; }
    }
}
