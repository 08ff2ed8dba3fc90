/*
 * Talks to the GloriaFood web API for one restaurant key and describes the JSON it exchanges.
 * GetMenu and GetOrders each join the configured base address with a command path and send the
 * request with the headers from PrepareHeaders. They deserialize the body into GfWebMenu or
 * GfOrdersPack and return it wrapped in an RR, turning any exception into a traced RR instead of
 * throwing. A GfWebMenu tree can be passed to GfMapping.Reset, which walks categories, items,
 * sizes, groups and options and rebuilds MapList, a list of GfMappingItem links from menu ids to
 * local Articles. The order classes mirror the order payload and add ignored flags that compare
 * its string codes against fixed constants.
 */
using Newtonsoft.Json;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace StandardDataDb.Api
{
    /// <summary>
    /// All members are static. The nested classes are plain data shapes whose lowercase property
    /// names follow the JSON field names, so renaming one changes what the deserializer binds to
    /// it.
    /// </summary>
    public static class ApiGloriaFood
    {
        /// <summary>
        /// Read through GetCachedStr on every access, not stored here. The command constants are
        /// appended by plain concatenation, so the setting must end with the path separator: a base
        /// ending in a slash plus "menu" gives a path ending in /menu.
        /// </summary>
        static string API_HTTPS_URL => StandardDataDb.Entities.AppSetts.GetCachedStr("gloriafood_apiurl"); // base address from its setting
        const string API_CMD_ORDER = "order/pop";
        const string API_CMD_MENU = "menu";

        /// <summary>
        /// Builds a new two-entry header array for each request: the authorization header that
        /// ApiHelper derives from the restaurant key, and an API version header fixed at 2. Both
        /// request methods use it, so a change here affects menu and order calls alike.
        /// </summary>
        static KeyValuePair<string, string>[] PrepareHeaders(string restaurantKey)
        {
            return new KeyValuePair<string, string>[]
            {
                ApiHelper.PrepareAuthorization(restaurantKey),
                new KeyValuePair<string,string>("Glf-Api-Version","2")
            };
        }

        /// <summary>
        /// Fetches the menu with a GET and no body. On success the RR carries the GfWebMenu as its
        /// third constructor argument. Any exception from sending, reading or deserializing goes to
        /// TraceHelper and comes back as RR(ex), so callers inspect the RR instead of catching.
        /// </summary>
        public static RR GetMenu(string restaurantKey)
        {
            try
            {
                string resultStr = ApiHelper.CreateAndSendAndReadHttpWebRequest(API_HTTPS_URL + API_CMD_MENU, null, "GET", "application/json", PrepareHeaders(restaurantKey));
                var result = JsonV1Helper.DeserializeFromJson<GfWebMenu>(resultStr, false);
                return new RR(null, false, result, null, null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ApiGloriaFood));
                return new RR(ex);
            }
        }

        /// <summary>
        /// Follows the GetMenu pattern, but sends a POST with a null body to the order command and
        /// deserializes into GfOrdersPack. Each call sends a new request, and nothing is kept
        /// between calls.
        /// </summary>
        public static RR GetOrders(string restaurantKey)
        {
            try
            {
                string resultStr = ApiHelper.CreateAndSendAndReadHttpWebRequest(API_HTTPS_URL + API_CMD_ORDER, null, "POST", "application/json", PrepareHeaders(restaurantKey));
                var result = JsonV1Helper.DeserializeFromJson<GfOrdersPack>(resultStr, false);
                return new RR(null, false, result, null, null);
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(ApiGloriaFood));
                return new RR(ex);
            }
        }

        /// <summary>
        /// One link between a menu entry and a local article. Only the four id properties are
        /// serialized. The object properties carry JsonIgnore for both Newtonsoft.Json and
        /// System.Text.Json, so after loading from JSON they are null until assigned again, while
        /// the ids survive.
        /// </summary>
        public class GfMappingItem
        {
            GfWebItem _webItem = null;
            GfWebSize _webSize = null;
            GfWebOption _webOption = null;
            Articles _article = null;

            public int? WebItemId { get; set; }
            public int? WebSizeId { get; set; }
            public int? WebOptionId { get; set; }
            public Guid? ArticleId { get; set; } 

            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public GfWebItem WebItem
            {
                get
                {
                    return _webItem;
                }
                set
                {
                    // Assigning the object keeps the id in step: a GfWebItem with id 12 sets
                    // WebItemId to 12, and assigning null sets WebItemId to null. Setting
                    // WebItemId directly leaves the cached object untouched.
                    WebItemId = value?.id;
                    _webItem = value;
                }
            }

            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public GfWebSize WebSize
            {
                get
                {
                    return _webSize;
                }
                set
                {
                    // Same pairing as WebItem: the size's id is copied, and null clears WebSizeId.
                    WebSizeId = value?.id;
                    _webSize = value;
                }
            }

            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public GfWebOption WebOption
            {
                get
                {
                    return _webOption;
                }
                set
                {
                    // Same pairing for options: null clears WebOptionId.
                    WebOptionId = value?.id;
                    _webOption = value;
                }
            }

            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public Articles Article
            {
                get
                {
                    return _article;
                }
                set
                {
                    // ArticleId takes the article's id, or null when null is assigned.
                    ArticleId = value?.id;
                    _article = value;
                }
            }

        }

        /// <summary>
        /// Holds the current list of mappings, which Reset replaces as a whole.
        /// </summary>
        public class GfMapping
        {
            public List<GfMappingItem> MapList { get; set; }

            /// <summary>
            /// Rebuilds MapList from a menu tree. For each category the walk takes, in order: the
            /// options of the category's groups, then each item, the options of that item's groups,
            /// and each of the item's sizes followed by the options of that size's groups. Every
            /// step hands the helper both the list under construction and the existing MapList.
            /// </summary>
            public void Reset(GfWebMenu webMenu)
            {
                // A null menu leaves MapList exactly as it was instead of clearing it.
                if (webMenu == null) return;

                // Built separately so that MapList keeps the previous mappings for the helpers
                // during the whole walk. An entry reaches the result only if a helper adds it to
                // newList.
                List<GfMappingItem> newList = new List<GfMappingItem>();

                // Each collection is wrapped in AsNotNull before iterating, since any of these
                // lists can be absent from the JSON and then stays null after deserialization.
                foreach(var webCategory in webMenu.categories.AsNotNull())
                {
                    foreach(var webGroup in webCategory.groups.AsNotNull())
                    {
                        foreach(var webOption in webGroup.options.AsNotNull())
                        {
                            ApiGloriaFoodHelper.MapWebOption(newList, MapList, webOption);
                        }
                    }
                    foreach(var webItem in webCategory.items.AsNotNull())
                    {
                        ApiGloriaFoodHelper.MapWebItem(newList, MapList, webItem);

                        foreach (var webGroup in webItem.groups.AsNotNull())
                        {
                            foreach (var webOption in webGroup.options.AsNotNull())
                            {
                                ApiGloriaFoodHelper.MapWebOption(newList, MapList, webOption);
                            }
                        }

                        // Each size is mapped together with its parent item, and the size's own
                        // option groups are walked right after it.
                        foreach(var webSize in webItem.sizes.AsNotNull())
                        {
                            ApiGloriaFoodHelper.MapWebItemSize(newList, MapList, webItem, webSize);
                            foreach (var webGroup in webSize.groups.AsNotNull())
                            {
                                foreach (var webOption in webGroup.options.AsNotNull())
                                {
                                    ApiGloriaFoodHelper.MapWebOption(newList, MapList, webOption);
                                }
                            }
                        }

                    }
                }

                // Assigned only at the end, so an exception thrown by a helper partway through
                // leaves the old MapList in place.
                MapList = newList;
            }

        }

        /// <summary>
        /// Root of the menu JSON. Categories hold items and category-level option groups.
        /// </summary>
        public class GfWebMenu
        {
            public int id { get; set; }
            public string currency { get; set; }
            public string name { get; set; }
            public string description { get; set; }

            public IList<GfWebCategory> categories { get; set; }
        }

        public class GfWebCategory
        {
            public int id { get; set; }
            public string name { get; set; }
            public string description { get; set; }

            public IList<GfWebItem> items { get; set; }
            public IList<GfWebGroup> groups { get; set; }
        }

        /// <summary>
        /// A menu item with a base price. Option groups can hang directly on the item and also
        /// under each of its sizes.
        /// </summary>
        public class GfWebItem
        {
            public int id { get; set; }
            public string name { get; set; }
            public string description { get; set; }
            public decimal price { get; set; }

            public IList<GfWebSize> sizes { get; set; }
            public IList<GfWebGroup> groups { get; set; }
        }

        public class GfWebSize
        {
            public int id { get; set; }
            public string name { get; set; }
            /// <summary>
            /// Size price is a decimal like item and option prices, so fractional size prices from
            /// the feed fit this property.
            /// </summary>
            public decimal price { get; set; }

            public IList<GfWebGroup> groups { get; set; }
        }

        /// <summary>
        /// An option group. Reset reads only its options list.
        /// </summary>
        public class GfWebGroup
        {
            public int id { get; set; }
            public int menu_id { get; set; }
            public string name { get; set; }

            public IList<GfWebOption> options { get; set; }
        }

        public class GfWebOption
        {
            public int id { get; set; }
            public string name { get; set; }
            public decimal price { get; set; }
        }

        /// <summary>
        /// Result of GetOrders. count is taken from the payload as it is and is not derived from
        /// the orders list.
        /// </summary>
        public class GfOrdersPack
        {
            public int count { get; set; }
            public IList<GfOrder> orders { get; set; }
        }

        /// <summary>
        /// One order. The string fields status, type and payment hold the raw codes, and the
        /// constants below are matched by the Is properties.
        /// </summary>
        public class GfOrder
        {
            const string status_accepted = "accepted";
            const string status_pending = "pending";
            const string status_timed_out = "timed_out";
            const string status_rejected = "rejected";

            const string type_pickup = "pickup";
            const string type_delivery = "delivery";
            const string type_table_reservation = "table_reservation";
            const string type_order_ahead = "order_ahead";

            const string payment_cash = "CASH";
            const string payment_credit_card = "CARD";
            const string payment_card_phone = "CARD_PHONE";
            const string payment_online = "ONLINE";

            public string instructions { get; set; }
            public IList<int> coupons { get; set; }
            public IList<GfOrderTaxList> tax_list { get; set; }
            public string missed_reason { get; set; }
            public int id { get; set; }
            public decimal total_price { get; set; }
            public decimal sub_total_price { get; set; }
            public decimal tax_value { get; set; }
            public int persons { get; set; }
            public string latitude { get; set; }
            public string longitude { get; set; }
            public string client_first_name { get; set; }
            public string client_last_name { get; set; }
            public string client_email { get; set; }
            public string client_phone { get; set; }
            public string restaurant_name { get; set; }
            public string currency { get; set; }
            public string type { get; set; }
            public string status { get; set; }
            public string source { get; set; }
            public bool pin_skipped { get; set; }
            /// <summary>
            /// accepted_at and fulfill_at are nullable, but updated_at is not, so a missing
            /// updated_at stays at DateTime's default value.
            /// </summary>
            public DateTime? accepted_at { get; set; }
            public string tax_type { get; set; }
            public string tax_name { get; set; }
            public DateTime? fulfill_at { get; set; }
            public string reference { get; set; }
            public int restaurant_id { get; set; }
            public int client_id { get; set; }
            public DateTime updated_at { get; set; }
            public string restaurant_phone { get; set; }
            public string restaurant_timezone { get; set; }
            public int company_account_id { get; set; }
            public int pos_system_id { get; set; }
            public string restaurant_key { get; set; }
            public string restaurant_country { get; set; }
            public string restaurant_city { get; set; }
            public string restaurant_zipcode { get; set; }
            public string restaurant_street { get; set; }
            public string restaurant_latitude { get; set; }
            public string restaurant_longitude { get; set; }
            public string restaurant_token { get; set; }
            public string gateway_transaction_id { get; set; }
            public string gateway_type { get; set; }
            public int api_version { get; set; }
            public string payment { get; set; }
            public bool for_later { get; set; }
            public string client_address { get; set; }
            /// <summary>
            /// Structured address kept alongside the single client_address string. It stays null
            /// when the payload leaves it out.
            /// </summary>
            public GfOrderClientAddressParts client_address_parts { get; set; }
            public IList<GfOrderItem> items { get; set; }

            /// <summary>
            /// These flags are computed on each read and excluded from both serializers, so they
            /// never appear in JSON that is saved or sent.
            /// </summary>
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsStatus_accepted { get { return status.Is(status_accepted); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsStatus_pending { get { return status.Is(status_pending); } }

            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_pickup { get { return type.Is(type_pickup); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_delivery { get { return type.Is(type_delivery); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_table_reservation { get { return type.Is(type_table_reservation); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_order_ahead { get { return type.Is(type_order_ahead); } }

            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsPayment_cash { get { return payment.Is(payment_cash); } }
            /// <summary>
            /// Treats both CARD and CARD_PHONE as card payment, so an order paid by card over the
            /// phone also reads true here.
            /// </summary>
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsPayment_credit_card { get { return payment.Is(payment_credit_card) || payment.Is(payment_card_phone); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsPayment_online { get { return payment.Is(payment_online); } }

            /// <summary>
            /// Two complementary views of for_later: for any order exactly one of PreOrder and
            /// WithinHour is true.
            /// </summary>
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsRequestedTimeType_PreOrder { get { return for_later; } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsRequestedTimeType_WithinHour { get { return !for_later; } }

            /// <summary>
            /// Number of persons but min 1
            /// </summary>
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public int PersonsNotZero { get { return persons > 0 ? persons : 1; } }

        }

        /// <summary>
        /// One line of an order. Besides real items, the type code marks delivery fees, tips,
        /// promotions, service fees and cash discounts. parent_id and type_id are nullable and stay
        /// null when absent.
        /// </summary>
        public class GfOrderItem
        {
            const string type_item = "item";
            const string type_delivery_fee = "delivery_fee";
            const string type_tip = "tip";
            const string type_promo_cart = "promo_cart";
            const string type_promo_item = "promo_item";
            const string type_promo_cart_item = "promo_cart_item";
            const string type_service_fee_subtotal = "service_fee_subtotal";
            const string type_service_fee_total = "service_fee_total";
            const string type_cash_discount = "cash_discount";

            public int id { get; set; }
            public string name { get; set; }
            /// <summary>
            /// total_item_price is kept beside the unit price and quantity. Nothing here recomputes
            /// one from the others.
            /// </summary>
            public decimal total_item_price { get; set; }
            public decimal price { get; set; }
            public int quantity { get; set; }
            public string instructions { get; set; }
            public string type { get; set; }
            public int? type_id { get; set; }
            public decimal tax_rate { get; set; }
            public decimal tax_value { get; set; }
            public int? parent_id { get; set; }
            public decimal item_discount { get; set; }
            public decimal cart_discount_rate { get; set; }
            public decimal cart_discount { get; set; }
            public string tax_type { get; set; }
            public IList<GfOrderOption> options { get; set; }

            /// <summary>
            /// Each flag compares the raw type string with one of the constants above.
            /// </summary>
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_item { get { return type.Is(type_item); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_delivery_fee { get { return type.Is(type_delivery_fee); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_tip { get { return type.Is(type_tip); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_promo_cart { get { return type.Is(type_promo_cart); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_promo_item { get { return type.Is(type_promo_item); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_promo_cart_item { get { return type.Is(type_promo_cart_item); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_service_fee_total { get { return type.Is(type_service_fee_total); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_cash_discount { get { return type.Is(type_cash_discount); } }
        }
        /// <summary>
        /// A size or option chosen on an order item. Unlike GfOrderItem, type_id is a non-nullable
        /// int, so it reads 0 when absent.
        /// </summary>
        public class GfOrderOption
        {
            const string type_size = "size";
            const string type_option = "option";

            public int id { get; set; }
            public string name { get; set; }
            public decimal price { get; set; }
            public string group_name { get; set; }
            public int quantity { get; set; }
            public string type { get; set; }
            public int type_id { get; set; }

            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_size { get { return type.Is(type_size); } }
            [JsonIgnore]
            [System.Text.Json.Serialization.JsonIgnore]
            public bool IsType_option { get { return type.Is(type_option); } }
        }

        /// <summary>
        /// Address parts held as separate strings. Each one stays null when the payload leaves it
        /// out.
        /// </summary>
        public class GfOrderClientAddressParts
        {
            public string street { get; set; }
            public string bloc { get; set; }
            public string floor { get; set; }
            public string apartment { get; set; }
            public string intercom { get; set; }
            public string city { get; set; }
            public string zipcode { get; set; }
            public string more_address { get; set; }
        }

        /// <summary>
        /// One tax entry of an order, with both the amount and the rate held as decimals.
        /// </summary>
        public class GfOrderTaxList
        {
            public string type { get; set; }
            public decimal value { get; set; }
            public decimal rate { get; set; }
        }


    }
}
