using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;

namespace StandardDataDb.Api
{
    public static class ApiUberEats
    {
        //sources: https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-orders-id-accept-pos-order https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-orders-id-deny-pos-order https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-orders-id-cancel
        private static string ApiHttpsUrl => StandardDataDb.Entities.AppSetts.GetCachedStr("ubereats_apiurl"); // base address from its setting                                 //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-orders-id-accept-pos-order
        private static string LoginHttpsUrl => StandardDataDb.Entities.AppSetts.GetCachedStr("ubereats_loginurl"); // base address from its setting

        public static ApiUberEats.Token MainToken;
        private static DateTime? MainTokenReceivedUTC;
        private static string MainTokenClientId;
        private static string MainTokenClientSecret;

        private const string Scope_EatsStore_All = Scope_EatsStore + " " + Scope_EatsStoreStatusWrite + " " + Scope_EatsStoreOrder + " " + Scope_EatsStoreOrdersRead + " " + Scope_EatsStoreOrdersCancel;
        private const string Scope_EatsStore                = "eats.store";
        private const string Scope_EatsStoreStatusWrite     = "eats.store.status.write";
        private const string Scope_EatsStoreOrder           = "eats.order";
        private const string Scope_EatsStoreOrdersRead      = "eats.store.orders.read";
        private const string Scope_EatsStoreOrdersCancel    = "eats.store.orders.cancel";

        //supported CancelReasons
        public const string CancelReason_OUT_OF_ITEMS = "OUT_OF_ITEMS";
        public const string CancelReason_KITCHEN_CLOSED = "KITCHEN_CLOSED";
        public const string CancelReason_CUSTOMER_CALLED_TO_CANCEL = "CUSTOMER_CALLED_TO_CANCEL";
        public const string CancelReason_RESTAURANT_TOO_BUSY = "RESTAURANT_TOO_BUSY";
        public const string CancelReason_CANNOT_COMPLETE_CUSTOMER_NOTE = "CANNOT_COMPLETE_CUSTOMER_NOTE";
        public const string CancelReason_OTHER = "OTHER";

        public const int PutMenu_NumberOfFailureTries = 3;

        public static bool IsEnabledAndConfigured
        {
            get => AppSetts.UberEats_Enabled && AppSetts.UberEats_ClientId.IsNotNOE() && AppSetts.UberEats_ClientSecret.IsNotNOE() && AppSetts.UberEats_StoreId.IsNotNOE();
        }

        public static async Task<string> GetMainAccessTokenAsync()
        {
            try
            {
                string clientId = AppSetts.UberEats_ClientId;
                string clientSecret = AppSetts.UberEats_ClientSecret;
                // The hour is added before the expiry check, so a token is renewed up to one hour
                // before its stated lifetime ends. Example: with expires_in 86400 and receipt at
                // 10:00, renewal starts at 09:00 the next day instead of 10:00. The same shifted
                // time is stored as the receipt time, so each cached token is also treated as one
                // hour older than it is.
                DateTime clockUTC = ClockHelper.ClockUTC.AddHours(1); //zero safety

                // The token is fetched again when nothing is cached, when the cached token is
                // judged expired, or when the configured client id or secret differs from the pair
                // that obtained it. Without the id and secret comparison, a settings change would
                // keep using a token issued for the old credentials.
                if (MainToken == null || !MainTokenReceivedUTC.HasValue || clockUTC >= MainTokenReceivedUTC.Value.AddSeconds(MainToken.expires_in) || clientId != MainTokenClientId || clientSecret != MainTokenClientSecret)
                {
                    RR rr = await GetTokenAsync(clientId, clientSecret, Scope_EatsStore_All);
                    Token token = rr.IsOk() ? rr.GetTag() as Token : null;
                    // The cache is replaced only by a token with a non-empty access_token. A
                    // failed request or an error body leaves the previous token in place, so the
                    // next call returns that older token, which may be stale, rather than null.
                    if (token != null && token.access_token.IsNotNOE())
                    {
                        MainToken = token;
                        MainTokenReceivedUTC = clockUTC;
                        MainTokenClientId = clientId;
                        MainTokenClientSecret = clientSecret;
                    }
                }

                // Returns null only when no usable token has ever been cached.
                return MainToken?.access_token;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return null;
            }
        }

        public static async Task<RR> GetTokenAsync(string clientId, string clientSecret, string scope = Scope_EatsStore_All)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    FormUrlEncodedContent content = new FormUrlEncodedContent(new Dictionary<string, string>
                    { { "client_id", clientId }, { "client_secret", clientSecret }, { "grant_type", "client_credentials" }, { "scope", scope } });

                    HttpResponseMessage response = await client.PostAsync(LoginHttpsUrl + "/oauth/v2/token", content);
                    string data = await response.Content.ReadAsStringAsync();
                    // The HTTP status is not checked. An error body is deserialised into the same
                    // type, so callers have to test IsFailure or the token fields.
                    return new RR(null, false, data.DeserializeFromJson<Token>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public class BaseResult //https://developer.uber.com/docs/eats/references/api/schemas
        {
            public string code { get; set; }      //Error code
            public string message { get; set; }      //Human-readable error message
            public string error { get; set; }        //Error code
            /// <summary>
            /// Any non-empty error field makes the response count as a failure. A successful
            /// response is one that leaves all three fields empty.
            /// </summary>
            public bool IsFailure() => code.IsNotNOE() || message.IsNotNOE() || error.IsNotNOE();
        }


        public class Token : BaseResult  //https://developer.uber.com/docs/eats/references/api/schemas
        {
            public string access_token { get; set; }
            public string token_type { get; set; }
            public int expires_in { get; set; }
            public string scope { get; set; }
        }


        public class OrdersList : BaseResult  //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-stores-id-created-orders
        {
            public List<OrderListItem> orders { get; set; }
        }

        public class OrderListItem  //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-stores-id-created-orders
        {
            public Guid id { get; set; }  // eats order ID
            public string current_state { get; set; }
            public DateTime placed_at { get; set; }  //The date/time that the order was placed. Local time of storeâ€™s timezone
        }


        public static async Task<RR> GetActiveCreatedOrdersAsync(string accessToken, string storeId)  //https://developer.uber.com/docs/restaurants-marketplace/guides/rapid-quickstart?instance=eats
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    HttpResponseMessage response = await client.GetAsync(ApiHttpsUrl + "/v1/eats/stores/" + storeId + "/created-orders");
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<OrdersList>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public class OrderDetails : BaseResult  //https://developer.uber.com/docs/restaurants-marketplace/references/api/schemas/order
        {
            private const string current_state_CREATED = "CREATED";
            private const string current_state_ACCEPTED = "ACCEPTED";
            private const string current_state_DENIED = "DENIED";

            private const string current_state_FINISHED = "FINISHED";
            private const string current_state_CANCELLED = "CANCELLED";
            private const string current_state_CANCELED = "CANCELED";

            private const string type_PICK_UP = "PICK_UP";
            private const string type_DINE_IN = "DINE_IN";
            private const string type_DELIVERY_BY_UBER = "DELIVERY_BY_UBER";
            private const string type_DELIVERY_BY_RESTAURANT = "DELIVERY_BY_RESTAURANT";

            public Guid id { get; set; }                                    //19f4b5f2-c403-4cb7-b6f6-e0e8b819917a
            public string display_id { get; set; }                          //1Bj7P             //in case id is not clear enough
            public string external_reference_id { get; set; }
            public string current_state { get; set; }                       //https://developer.uber.com/docs/eats/references/api/v1/eats-order
            public OrderStore store { get; set; }                           //The store information regarding this order.
            public OrderEater eater { get; set; }                           
            public List<OrderEater> eaters { get; set; }                    //it seems to be there always along with eater
            public OrderCart cart { get; set; }                             //Items are returned in the same order as they are read from the cart, which is the order that they were are then added to
            public OrderPayment payment { get; set; }
            public OrderPackaging packaging { get; set; }
            public DateTime placed_at { get; set; }                         //"2020-10-07T20:33:19Z"
            public DateTime? estimated_ready_for_pickup_at { get; set; }    //"2020-10-07T20:43:19Z"
            public string type { get; set; }

            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public bool IsCurrentState_CREATED => StrHelper.Is(current_state, current_state_CREATED);
            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public bool IsCurrentState_ACCEPTED => StrHelper.Is(current_state, current_state_ACCEPTED);
            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public bool IsCurrentState_DENIED => StrHelper.Is(current_state, current_state_DENIED);
            /// <summary>
            /// Both spellings, CANCELLED and CANCELED, count as cancelled.
            /// </summary>
            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public bool IsCurrentState_CANCELLED => StrHelper.Is(current_state, current_state_CANCELLED) || StrHelper.Is(current_state, current_state_CANCELED);

            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public bool IsType_PICK_UP => StrHelper.Is(type, type_PICK_UP);
            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public bool IsType_DINE_IN => StrHelper.Is(type, type_DINE_IN);
            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public bool IsType_DELIVERY_BY_UBER => StrHelper.Is(type, type_DELIVERY_BY_UBER);
            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public bool IsType_DELIVERY_BY_RESTAURANT => StrHelper.Is(type, type_DELIVERY_BY_RESTAURANT);
        }


        public class OrderStore
        {
            public string id { get; set; }                          //"7be0df77-17b9-5f55-9330-11f01eef5516",
            public string name { get; set; }
            public string external_reference_id { get; set; }       //Identifier for the store object from the POS or restaurant master data system. This is the same as amount_id in requests to the menu endpoint
        }


        public class OrderEater
        {
            public string first_name { get; set; }
            public string last_name { get; set; }
            public string phone { get; set; }
            public string phone_code { get; set; }
            public string id { get; set; }                          //The user ID of the eater placing the order. eg â€œ1a2tf94cc-34ad-436f-822b-ff87dd5b9892â€œ
            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public string FullName => StrHelper.JoinNotNOE(" ", first_name, last_name);
        }


        public class OrderCart
        {
            public List<OrderItem> items { get; set; }
            public string special_instructions { get; set; }            //"2x extra pizza"
        }


        public class OrderItem
        {
            public string id { get; set; }                                  //iweiueinfdnxldfa eater-specified ID within Uber Eatsâ€™s system. In some cases, you may want to preserve this to supply during eater complaints. (see item selection and options)
            public string title { get; set; }                               //item name localized to the language specified in the request provided by the merchant in the item upload (see item selection and options)
            public string external_data { get; set; }                       //e.s. Menu item ID, associated with an external multi-lingual menu (see menus provided) - e.s. 'b8807198-2a3d-4061-9de3-light42rae42e4aa'
            public int quantity { get; set; }
            public OrderItemPrice price { get; set; }                       //Price of the item as well as the unit price of the item (for cross-currency purchases) (see item selection and options)
            public List<OrderModifierGroup> selected_modifier_groups { get; set; }
            public List<OrderSpecialRequests> special_requests { get; set; }    //Identifies if item was the default choice and not included in the final charges.
            public int default_quantity { get; set; }
            public string special_instructions { get; set; }

            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public decimal? BaseUnitPriceDecimal => price?.base_unit_price?.amount_Decimal;   //the price we want to show and work with
            /// <summary>
            /// A quantity of zero or less is treated as 1, so quantity-based arithmetic never
            /// multiplies by zero.
            /// </summary>
            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public int QuantityNotZero => quantity.Return1When0orNegative();
        }


        public class OrderItemPrice
        {                          //use this as default
            public OrderMoney unit_price { get; set; }                      //Price of the item (see item selection and options), includes the restaurant's tax
            public OrderMoney total_price { get; set; }                     //Total price of the item and its selected quantities and modifiers (see item selection and options), includes the restaurant's tax
            public OrderMoney base_unit_price { get; set; }                 //Unit price of the item converted to your local currency (for cross-currency purchases) (see Item Selection and Options), includes the restaurant's tax
            public OrderMoney base_total_price { get; set; }                //Total price of the item converted to your local currency (for cross-currency purchases) (see Item Selection and Options), includes the restaurant's tax
        }


        public class OrderModifierGroup
        {
            public string id { get; set; }                                              //i91e23, eater-specified ID within Uber Eatsâ€™s system. In some cases, you may want to preserve this to supply during eater complaints. (see item selection and options)
            public string title { get; set; }                                           //Modifier group name localized to the language specified in the request (see item selection and options)
            public string external_data { get; set; }                                   //Modifier group ID, associated with an external multi-lingual menu (see menus provided) 
            public List<OrderItem> selected_items { get; set; }                         //Items that the eater has added to their meal for this modifier group (see item selection and options)
            public List<OrderItem> removed_items { get; set; }                          //Items added for this modifier group that have been removed by the eater (see item selection and options)
        }


        public class OrderSpecialRequests
        {
            public OrderAllergy allergy { get; set; }            //Present if the eater has used the structured allergy request flow. Present only on 9.1 and beyond releases
        }


        public class OrderAllergy
        {
            public List<OrderAllergen> allergens_to_exclude { get; set; }
            public string allergy_instructions { get; set; }
        }


        public class OrderAllergen
        {
            public string type { get; set; }                //"PEANUTS"
            public string freeform_text { get; set; }       //set only when user selects OTHER
        }


        public class OrderMoney
        {
            public int amount { get; set; }                 //For example, in the case of USD, 12.34 USD is represented as 1234. In the case of JPY, 100 JPY is represented as 100
            public string currency_code { get; set; }       //currency code for amount; also internally used to format money values, along with balance_exponent (for example, in ar-AE, AED would display as Ø¯.Ø¥.)
            public string formatted_amount { get; set; }    
            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public decimal amount_Decimal => amount.Int100ToDecimal();
        }


        public class OrderCharges
        {
            public OrderMoney total { get; set; }
            public OrderMoney sub_total { get; set; }
            public OrderMoney tax { get; set; }
            public OrderMoney total_fee { get; set; }
            public OrderMoney total_fee_tax { get; set; }
            public OrderMoney bag_fee { get; set; }
            public OrderMoney total_promo_applied { get; set; }
            public OrderMoney sub_total_promo_applied { get; set; }
            public OrderMoney tax_promo_applied { get; set; }
            public OrderMoney pick_and_pack_fee { get; set; }
            public OrderMoney delivery_fee { get; set; }
            public OrderMoney delivery_fee_tax { get; set; }
            public OrderMoney small_order_fee { get; set; }
            public OrderMoney small_order_fee_tax { get; set; }
            public OrderMoney tip { get; set; }
        }


        public class OrderPayeeDetail
        {
            public OrderMoney value { get; set; }
        }


        public class OrderRemittanceInfo
        {
            public List<OrderPayeeDetail> uber { get; set; }
            public List<OrderPayeeDetail> restaurant { get; set; }
            public List<OrderPayeeDetail> courier { get; set; }
            public List<OrderPayeeDetail> eater { get; set; }
        }


        public class OrderTaxRemittance
        {
            public OrderRemittanceInfo tax { get; set; }
            public OrderRemittanceInfo total_fee_tax { get; set; }
            public OrderRemittanceInfo delivery_fee_tax { get; set; }
            public OrderRemittanceInfo small_order_fee_tax { get; set; }
        }


        public class OrderAccounting
        {
            public OrderTaxRemittance tax_remittance { get; set; }
        }


        public class OrderPromotions //Information regarding promotions applied to this order
        {
            public List<OrderPromotion> promotions { get; set; }
        }


        public class OrderPromotion //Information regarding promotions applied to this order
        {
            public const string promo_type_FLATOFF = "FLATOFF";
            public const string promo_type_PERCENTOFF = "PERCENTOFF";
            public const string promo_type_FREEITEM_MINBASKET = "FREEITEM_MINBASKET";
            public const string promo_type_CATEGORY_DISCOUNT = "CATEGORY_DISCOUNT";
            public const string promo_type_BOGO = "BOGO";
            public const string promo_type_FREEDELIVERY = "FREEDELIVERY";
            public const string promo_type_MENU_ITEM_DISCOUNT = "MENU_ITEM_DISCOUNT";

            public string external_promotion_id { get; set; }
            public string promo_type { get; set; }
            public int promo_discount_value { get; set; }
            public int promo_discount_percentage { get; set; }
            public int promo_delivery_fee_value { get; set; }
            public List<OrderDiscountItem> discount_items { get; set; }
        }


        public class OrderDiscountItem
        {
            public string external_id { get; set; }         //The ID of the item to which the discount was applied
            public int discounted_quantity { get; set; }     //The quantity of the item that was discounted
        }


        public class OrderPayment
        {
            public OrderCharges charges { get; set; }
            public OrderAccounting accounting { get; set; }
            public OrderPromotions promotions { get; set; }
        }


        public class OrderPackaging
        {
            public OrderDisposableItems disposable_items { get; set; }
        }


        public class OrderDisposableItems
        {
            public bool should_include { get; set; }
        }


        public static async Task<RR> GetOrderAsync(string accessToken, Guid orderId)  //https://developer.uber.com/docs/restaurants-marketplace/references/api/v2/eats-order-id
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    HttpResponseMessage response = await client.GetAsync($"{ApiHttpsUrl}/v2/eats/order/{orderId}");
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<OrderDetails>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public class AcceptOrderReason
        {
            public string reason { get; set; }                      //string	A description of the ready state. e.g. "Accepted by {store_name}"
            public ulong? pickup_time { get; set; }                 //integer(int64)	Seconds between (current_time âˆ’ 1 January 1970) and three hours from now.
            public string external_reference_id { get; set; }
        }

        public class DenyOrderReason
        {
            public DenyDetails reason { get; set; }
        }

        public class DenyDetails
        {
            public string explanation { get; set; }                 //A description for why the order was denied. 
            public List<Guid> out_of_stock_items { get; set; }     //A list of IDs for out of stock items from the order request (??you can enumerate here all missing item gins, or at least 1??).
            public List<Guid> invalid_items { get; set; }          //A list of IDs for invalid items from the order request. This might be empty if the Merchant has removed some items from their menu and was therefore unable to out-of-stock them, but has subsequently denied an order where they are present.
        }

        public class CancelOrderReason
        {
            public string reason { get; set; }                      //Please find the list of reasons below: OUT_OF_ITEMS, KITCHEN_CLOSED, CUSTOMER_CALLED_TO_CANCEL, RESTAURANT_TOO_BUSY, CANNOT_COMPLETE_CUSTOMER_NOTE, OTHER
            public string details { get; set; }                      //A description of the cancellation state. e.g. "Overloaded kitchen"
        }


        public static async Task<RR> AcceptOrderAsync(string accessToken, Guid orderId, int? pickupTimeMinutes = null, string externalReferenceId = null)  //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-orders-id-accept-pos-order
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    AcceptOrderReason content1 = new AcceptOrderReason()
                                                    { reason = "Accepted by " + AppHelper.APPNAME_SHORT, 
                                                        pickup_time = pickupTimeMinutes == null ? (ulong?)null : (ClockHelper.Clock.AddMinutes(pickupTimeMinutes.Value)).LocalToUnixTime(), //now + pickupTime
                                                        external_reference_id = externalReferenceId };
                    StringContent content2 = new StringContent(content1.SerializeToJsonNone(), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PostAsync($"{ApiHttpsUrl}/v1/eats/orders/{orderId}/accept_pos_order", content2);
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<BaseResult>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public static async Task<RR> DenyOrderAsync(string accessToken, Guid orderId, string explanation = null, List<Guid> outOfStockItems = null, List<Guid> invalidItems = null)  //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-orders-id-deny-pos-order
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    DenyOrderReason denyOrderReason = new DenyOrderReason 
                        { reason = new DenyDetails { explanation = explanation, out_of_stock_items = outOfStockItems, invalid_items = invalidItems } };
                    StringContent content = new StringContent(denyOrderReason.SerializeToJsonNone(), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PostAsync($"{ApiHttpsUrl}/v1/eats/orders/{orderId}/deny_pos_order", content);
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<BaseResult>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public static async Task<RR> CancelOrderAsync(string accessToken, Guid orderId, string reason = CancelReason_OTHER, string details = null)  //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-orders-id-cancel
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    CancelOrderReason cancelOrderReason = new CancelOrderReason 
                    { reason = reason, details = details };
                    StringContent content = new StringContent(cancelOrderReason.SerializeToJsonNone(), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PostAsync($"{ApiHttpsUrl}/v1/eats/orders/{orderId}/cancel", content);
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<BaseResult>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public class StoreDetails : BaseResult
        {
            public string name { get; set; }                /* required */  //The local name of the store
            public string store_id { get; set; }            /* required */  
            public StoreLocation location { get; set; }     /* required */
            public List<string> contact_emails { get; set; } /* required */
            public string raw_hero_url { get; set; }        /* required */
            public string price_bucket { get; set; }        /* required */
            public int? avg_prep_time { get; set; }   /* required */  //Average estimated order preparation time in minutes that the merchant can optionally set to provide adjustments in reducing or increasing the estimated preparation time in minutes. Default value of this is set to sixteen minutes.
            public string status { get; set; }              /* required */
            public string partner_store_id { get; set; }
        }

        public class StoreLocation
        {
            public string address { get; set; }     /* required */
            public string address_2 { get; set; }
            public string city { get; set; }
            public string country { get; set; }     /* required */
            public string postal_code { get; set; }
            public string state { get; set; }
            public double latitude { get; set; } 
            public double longitude { get; set; }
        }


        public static async Task<RR> GetStoreDetailsAsync(string accessToken, string storeId)  //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-stores-id
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    HttpResponseMessage response = await client.GetAsync($"{ApiHttpsUrl}/v1/eats/stores/{storeId}");
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<StoreDetails>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public class PosStatus : BaseResult   //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-stores-id-pos-data
        {
            public bool auto_accept_enabled { get; set; }
            public string store_id { get; set; }            /* required */  // The uuid of the Store.      //not in the doc
            public string online_status { get; set; }       /* required */  // State of the Store. liearal eOnline, eOffline, eNemoted.
            public bool integration_enabled { get; set; }   /* required */  // boolean	Is Store is integrated with the POS system or not. Returns False if can't detect POS system for the Store. If POS system not detected then please make the POS integration using Restaurant Manager APIs https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-stores-id-pos-data
            public bool order_release_enabled { get; set; } /* required */  // True if new flow is enabled i.e. all orders will be consumed only from Store created-orders pull flow. False if old flow is enabled, all orders will be consumed only from Orders webhook
        }


        public static async Task<RR> GetPosStatusAsync(string accessToken, string storeId)  //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-stores-id-pos-data
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    HttpResponseMessage response = await client.GetAsync($"{ApiHttpsUrl}/v1/eats/stores/{storeId}/pos_data");
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<PosStatus>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }

        public class UpdatePosStatus
        {
            public bool integration_enabled { get; set; }      /* required */  // New value of integration_enabled field. If Store is not integrated with the POS system then please make the POS integration using Restaurant Manager APIs https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/eats-stores-id-pos-data
            public bool order_release_enabled { get; set; }    /* required */  // New value of order_release_enabled field. Set true if new flow is enabled i.e. all orders will be consumed only from Store created-orders pull flow. Set false if old flow is enabled, all orders will be consumed only from Orders webhook
        }

        /// <summary>
        /// orderReleaseEnabled defaults to false, so a call that passes only integrationEnabled
        /// also sets order_release_enabled to false.
        /// </summary>
        public static async Task<RR> UpdatePosStatusAsync(string accessToken, string storeId, bool integrationEnabled, bool orderReleaseEnabled = false)    //see callers!
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    StringContent content = new StringContent((new UpdatePosStatus 
                                                            { integration_enabled = integrationEnabled, order_release_enabled = orderReleaseEnabled }).SerializeToJsonNone(), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PatchAsync($"{ApiHttpsUrl}/v1/eats/stores/{storeId}/pos_data", content);
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<BaseResult>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public class GetRestaurantStatus : BaseResult   //https://developer.uber.com/docs/eats/guides/manage-status 
        {
            public const string status_ONLINE = "ONLINE";
            public const string status_PAUSED = "PAUSED";

            public string status { get; set; }          /* required */  // State of the store.    e: ONLINE, PAUSED
            public string offline_reason { get; set; }                  // 	Optional attribute which holds the reason why the merchant is offline; nonessential and for display purposes. Any Uber-supported offline reason is guaranteed to be localizable; has no meaning when store is ONLINE.

            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public bool IsStatus_online => StrHelper.Is(status, status_ONLINE);
            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public bool IsStatus_paused => StrHelper.Is(status, status_PAUSED);
        }


        public static async Task<RR> GetRestaurantStatusAsync(string accessToken, string storeId)
        {
            try //WARNING: The restaurant status (online/offline) endpoints are now deprecated and will be removed on 31st July 2022
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    HttpResponseMessage response = await client.GetAsync($"{ApiHttpsUrl}/v1/eats/store/{storeId}/status");
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<GetRestaurantStatus>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }

        public class SetRestaurantStatus //https://developer.uber.com/docs/eats/guides/manage-status 
        {
            public string status { get; set; }      /* required */  // State of the store.    e: need translator! ONLINE, PAUSED
        }

        public static async Task<RR> SetRestaurantStatusAsync(string accessToken, string storeId, string restaurantStatus = GetRestaurantStatus.status_ONLINE)
        {
            try //WARNING: The restaurant status (online/offline) endpoints are now deprecated and will be removed on 31st July 2022
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    StringContent content = new StringContent((new SetRestaurantStatus { status = restaurantStatus }).SerializeToJsonNone(), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PostAsync($"{ApiHttpsUrl}/v1/eats/store/{storeId}/status", content);
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<BaseResult>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public class DeliveryOrderStatus  //https://developer.uber.com/docs/restaurants-marketplace/references/api/schemas/restaurantdeliveryorderupdateevent
        {
            public const string status_started = "started";
            public const string status_arriving = "arriving";    //not used in UK and UAE
            public const string status_delivered = "delivered";

            public string status { get; set; }
        }


        public static async Task<RR> SetOrderDeliveryStatusAsync(string accessToken, Guid orderId, string status = DeliveryOrderStatus.status_started)  //https://developer.uber.com/docs/restaurants-marketplace/references/api/v2/eats-order-restaurantdelivery-status
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    StringContent content = new StringContent((new DeliveryOrderStatus{ status = status }).SerializeToJsonNone(), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PostAsync($"{ApiHttpsUrl}/v1/eats/orders/{orderId}/restaurantdelivery/status", content);
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<BaseResult>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public static async Task<RR> GetMenuAsync(string accessToken, string storeId)  //reads the store menu
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    HttpResponseMessage response = await client.GetAsync($"{ApiHttpsUrl}/v2/eats/stores/{storeId}/menus");
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<GetMenu>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public static async Task<RR> PutMenuAsync(string accessToken, string storeId, GetMenu menu)  //replaces the store menu
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    StringContent content = new StringContent(menu.SerializeToJsonNone(), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PutAsync($"{ApiHttpsUrl}/v2/eats/stores/{storeId}/menus", content);
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<BaseResult>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public class GetMenu //https://developer.uber.com/docs/eats/references/api/schemas #Menu
        {
            public List<Menu> menus { get; set; }                                       //The available menus for this store.
            public List<MenuCategory> categories { get; set; }                          //The available categories that make up the store menu.
            public List<MenuItem> items { get; set; }                                   //The available items in this store.
            public List<MenuModifierGroup> modifier_groups { get; set; }                //The available modifier groups in this store.
            public MenuDisplayOptions display_options { get; set; }                     //Specific display configuration.
        }


        public class Menu // A menu is an assortment of categories that together describe the available options at different times throughout the week. Not all menus can be available at the same time.
        {
            public string id { get; set; }                                              //The ID of the menu.
            public MenuMultiLanguageText title { get; set; }                            //The title of the menu.
            public MenuMultiLanguageText subtitle { get; set; }                         //The subtitle of the menu.
            public List<MenuServiceAvailability> service_availability { get; set; }    //Times when the menu is available to be sold. If the menu has no rules, it is permanently on. If the menu has at least one rule, the endpoint admits provides the outer union of the rules. For example, ifyou define the service availability, this set of scheduled availabilities will override the service availability for that day.
            public List<string> category_ids { get; set; }                              //The ordered list of category IDs contained in this menu.
        }


        public class MenuMultiLanguageText
        {
            public MenuTranslations translations { get; set; }

            public MenuMultiLanguageText(string text = null)
            {
                translations = new MenuTranslations();
                translations.en_us = text;
            }

            public static MenuMultiLanguageText CreateNullIfNOE(string text)
            {
                // Returns null for a null or empty text, so optional descriptions are left out
                // instead of being sent as empty translations.
                return !text.IsNOE() ? new MenuMultiLanguageText(text) : null;
            }
        }

        public class MenuTranslations  //Translations for this string. Spec as per the https://unicode.org/reports/tr35/#Lu_Elements.
        {
            public string en_us { get; set; }  //Locales and los are specified in an underscore format: us_us, fr_fr, etc
        }


        public class MenuServiceAvailability  //The service availability specifies time periods when the object is available. If service availability for an object exists, the menu uses that to schedule. Otherwise, the object uses the availability of the relevant parent object, whether it be an item, category, or menu. If the parents also do not have defined service availability, the object is measured either never available or permanently available.
        {
            public const string dow_monday = "monday";
            public const string dow_tuesday = "tuesday";
            public const string dow_wednesday = "wednesday";
            public const string dow_thursday = "thursday";
            public const string dow_friday = "friday";
            public const string dow_saturday = "saturday";
            public const string dow_sunday = "sunday";

            public string day_of_week { get; set; }                             //The day of the week represented as an lowercase English string. Possible values: monday, tuesday, wednesday, thursday, friday, saturday, sunday.
            public List<MenuTimePeriod> time_periods { get; set; }              //The time periods in the day for which this object is available, based on first access time.

            public MenuServiceAvailability() { }
            public MenuServiceAvailability(string dayOfWeek) : this() { day_of_week = dayOfWeek; time_periods = new List<MenuTimePeriod>(); }
            /// <summary>
            /// The two-argument form with no times yields one period covering 00:00–23:59.
            /// </summary>
            public MenuServiceAvailability(string dayOfWeek, DateTime? timeStart = null, DateTime? timeEnd = null) : this(dayOfWeek) { time_periods.Add(new MenuTimePeriod(timeStart, timeEnd)); }
        }


        public class MenuTimePeriod
        {
            public const string start_time_default = "00:00";  //Time when an object is available. Hours are represented in zero-padded 24-hour time, in local restaurant time, and measured in whole minutes.  e.g. 15:04
            public const string end_time_default = "23:59";  //Time when an object is no longer available.  e.g. 23:15
            public string start_time { get; set; }
            public string end_time { get; set; }
            
            public MenuTimePeriod() { start_time = start_time_default; end_time = end_time_default; }
            /// <summary>
            /// A missing start or end keeps its default of 00:00 or 23:59. Times use the 24-hour
            /// HH:mm format.
            /// </summary>
            public MenuTimePeriod(DateTime? timeStart, DateTime? timeEnd) : this() { if (timeStart.HasValue) start_time = timeStart.Value.ToString("HH:mm"); if (timeEnd.HasValue) end_time = timeEnd.Value.ToString("HH:mm"); }
        }


        public class MenuCategory  //A group of items within a menu.
        {
            public string id { get; set; }                                  //The ID of the category. Opaque to Uber. 
            public MenuMultiLanguageText title { get; set; }                //The title of the category.
            public MenuMultiLanguageText subtitle { get; set; }             //The subtitle of the category.
            public List<MenuEntity> entities { get; set; }                  //The group of items contained in a category.
        }

        public class MenuEntity     //An item or modifier group.
        {
            public const string type_ITEM = "ITEM";
            public const string type_MODIFIER_GROUP = "MODIFIER_GROUP";

            public string id { get; set; }                                  //The item's ID.
            public string type { get; set; }                                //The entity's type. Possible values: ITEM (item) and MODIFIER_GROUP (modifier group). 
        }


        public class MenuItem //An item, which can consist of a dish, drink, goodie, or anything else the restaurant could plausibly sell.
        {
            public string id { get; set; }                                              //A restaurant-generated id for the item. Opaque to Uber. This ID must be unique across all menu items and modifier groups.
            public string external_data { get; set; }                                   //A store id for the item. May be an ID or barcode depending on merchant configuration.
            public MenuMultiLanguageText title { get; set; }                            //The item's title.
            public MenuMultiLanguageText description { get; set; }                      //The item's descriptive copy.
            public string image_url { get; set; }                                       //An HTTPS URL of an image of the item. The maximum file size is 25MB. Supported file types are .jpg and .jpeg. If your image dimensions are 1920x1920 pixels or smaller, Uber scales down the image as necessary to display in your storeâ€™s profile page following a 16:9 image ratio. If your image exceeds 1920 pixels, Uber scales down the image while retaining the native aspect ratio.
            public MenuPriceRules price_info { get; set; }                              //A server-side configurable set of rules by which the active price plan for an item is determined.
            public MenuQuantityConstraintRules quantity_info { get; set; }              //Quantity settings for this item.
            public MenuSuspensionRules suspension_info { get; set; }                    //A server-side configurable set of rules for how the item should be suspended from sale during specific windows without having to take it down.
            public MenuModifierGroupsRules modifier_group_ids { get; set; }             //A server-side configurable set of rules by which the modifier group options for this item will be determined.
            public MenuTaxInfo tax_info { get; set; }                                   //Tax information for a food item.
            public MenuNutritionalInfo nutritional_info { get; set; }                   //Nutritional information for a food item.
            public MenuDishInfo dish_info { get; set; }                                 //Dish classification information.
            public MenuVisibilityInfo visibility_info { get; set; }                     //Visibility settings for an item.
            public MenuTaxLabelsRuleSet tax_label_info { get; set; }                    //SCD

            [JsonIgnore, System.Text.Json.Serialization.JsonIgnore] public bool IsOutOfStock => suspension_info?.suspension?.suspend_until != null;       //use this to track "out of stock"
        }



        public class MenuPriceRules  //A server-side configurable set of rules by which the active price plan for an item is determined.
        {
            public int price { get; set; }                                              //Base price of the item.
            public List<MenuPriceOverride> overrides { get; set; }                      //The ordered list of overrides that change the price based on context. The first override rule whose context matches is applied. If no override rule matches, the base price is used.

            public MenuPriceRules() { }
            /// <summary>
            /// The decimal price is turned into whole minor units with DecimalToInt100. Example:
            /// 12.34 becomes 1234.
            /// </summary>
            public MenuPriceRules(decimal price) : this() { this.price = price.DecimalToInt100(); overrides = new List<MenuPriceOverride>(); }
        }


        public class MenuPriceOverride   //A rule defining an alternative price when the object is purchased within a specific context. E.g.: price of a reduced art only when purchased as a food stuff from (for example) the "Today" food stuff menu; but the item also appearing in the "Wine cellar" using its standard price.
        {
            public const string context_type_MENU = "MENU";
            public const string context_type_ITEM = "ITEM";
            public const string context_type_MODIFIER_GROUP = "MODIFIER_GROUP";

            public string context_type { get; set; }                            //The type of context to which this rule applies. Possible values: MENU, ITEM, MODIFIER_GROUP.
            public string context_value { get; set; }                           //The ID of the context. The applicable menu, item, or modifier group ID.
            public int price { get; set; }                                      //The price override item.
        }



        public class MenuQuantityConstraintRules  //A server-side configurable set of rules by which item quantity restrictions (e.g. min, max, default, allowed charges, allowed refunds for modifiers) are determined.
        {
            public MenuQuantityConstraint quantity { get; set; }                                        //Quantity constraints, by default, for this item.
            public List<MenuQuantityConstraintOverride> overrides { get; set; }                         //The ordered list of constraint overrides that change the constraint based on context. The first override rule whose context matches is applied. If no override rule matches, the base constraints are used.
        }


        public class MenuQuantityConstraint //A quantity constraint for an object.
        {
            public int? max_permitted { get; set; }                                                     //Maximum number of times a single item can be selected as part of a modifier group.
            public int? min_permitted { get; set; }                                                     //Minimum number of times a single item can be selected as part of a modifier group.
            public int? default_quantity { get; set; }                                                  //Default number of times a single item can be selected as part of a modifier group.
            public int? charge_above { get; set; }                                                      //Minimum quantity at or above which an item will be charged.
            public int? refund_under { get; set; }                                                      //Maximum quantity under which an item will be refunded.
            public bool? is_min_permitted_optional { get; set; }                                        //Specifies whether the minimum number of items needed to be purchased (min_permitted) is optional or not.
            public int? min_permitted_unique { get; set; }                                              //Minimum count of unique modifier selections.
            public int? max_permitted_unique { get; set; }                                              //Maximum count of unique modifier selections.
        }



        public class MenuQuantityConstraintOverride  //A rule defining an alternative quantity constraint when the object is purchased within a specific context
        {
            public const string context_type_MENU = "MENU";
            public const string context_type_ITEM = "ITEM";
            public const string context_type_MODIFIER_GROUP = "MODIFIER_GROUP";

            public string context_type { get; set; }                            //The type of context to which this rule applies. Possible values: MENU, ITEM, MODIFIER_GROUP.
            public string context_value { get; set; }                           //The ID of the context. The applicable menu, item, or modifier group ID.
            public MenuQuantityConstraint quantity { get; set; }    //The quantity override constraints.
        }



        public class MenuSuspensionRules  //A server-side configurable set of rules by which the item suspensions are determined.
        {
            public MenuSuspension suspension { get; set; }                                              //A suspension that applies unless overridden by a rule.
            public List<MenuSuspensionOverride> overrides { get; set; }                                 //The ordered list of suspension overrides that change the suspension based on context. The first override rule whose context matches is applied. If no override rule matches, the base suspension is used.

            public static MenuSuspensionRules Create(bool handleOutOfStock, bool isOutOfStock)
            {
                // A suspension object is produced only when stock handling is on and the item is
                // out of stock; every other case yields null, so the item is sent with no
                // suspension. Inside that branch isOutOfStock is always true, so suspend_until is
                // always 2147483647 and reason is always "Sold Out". That value is the largest
                // 32-bit signed integer and marks the suspension as permanent.
                return !handleOutOfStock || !isOutOfStock ? null : new MenuSuspensionRules { suspension = new MenuSuspension { suspend_until = isOutOfStock ? 2147483647UL : (ulong?)null, reason = isOutOfStock ? "Sold Out" : "Available" } };
            }
        }

        public class MenuSuspension
        {
            public ulong? suspend_until { get; set; }                                                   //Suspension time in seconds since Epoch time. If the item should permanently be suspended according to the rule, pass a value of 2147483647.
            public string reason { get; set; }                                                          //If a suspension time is given, give a reason. Possible values: Availability Price, Redundancy During Promotion, Special Bundling Handling, Carry Out Out of Stock, Dine in Out of Stock, Image Missing, Legal.
        }

        public class MenuSuspensionOverride   //A rule defining an alternative suspension when the object is purchased within a specific context
        {
            public const string context_type_MENU = "MENU";
            public const string context_type_ITEM = "ITEM";
            public const string context_type_MODIFIER_GROUP = "MODIFIER_GROUP";

            public string context_type { get; set; }                //The type of context to which this rule applies. Possible values: MENU, ITEM, MODIFIER_GROUP.
            public string context_value { get; set; }               //The ID of the context. The applicable menu, item, or modifier group ID.
            public MenuSuspension suspension { get; set; }          //The suspension override.
        }


        public class MenuModifierGroupsRules  //The rules by which modifier groups are determined for a particular menu/item combination is determined. Uber will use these IDs and rules to ascertain which modifier groups are valid for a given item and which are nested within other modifier groups.
        {
            public List<string> ids { get; set; }                                                       //The list of modifier group IDs. if empty, any modifier groups that were included for this item previously in the menu uploads, is ignored.
            public List<MenuModifierGroupsOverride> overrides { get; set; }                             //The ordered list of modifier group overrides that change the modifier groups based on context. The first override rule whose context matches is applied. If no override rule matches, the base modifier groups are used.
        }


        public class MenuModifierGroupsOverride //A rule defining an alternative set of modifier groups when the object is purchased within a specific context.
        {
            public const string context_type_MENU = "MENU";
            public const string context_type_ITEM = "ITEM";
            public const string context_type_MODIFIER_GROUP = "MODIFIER_GROUP";

            public string context_type { get; set; }                    //The type of context to which this rule applies. Possible values: MENU, ITEM, MODIFIER_GROUP.
            public string context_value { get; set; }                   //The ID of the context. The applicable menu, item, or modifier group ID.
            public List<string> ids { get; set; }                       //The list of modifier group IDs.
        }


        public class MenuTaxInfo
        {
            public double? tax_rate { get; set; }                    //[optional] - SCD - Tax rate does not apply to SCD. But this value is used for Alcohol Tax.
            public double? vat_rate_percentage { get; set; }         //[required] - property is used (assuming always present) - but apparently not used anywhere - sounds, like its been forgotten !

            public MenuTaxInfo() { }

            public MenuTaxInfo(decimal rate) : this()
            {
                // The percentage is stored through DecimalToInt100, which is the same conversion
                // used for prices.
                vat_rate_percentage = rate.DecimalToInt100();
            }
        }


        public class MenuNutritionalInfo
        {
            public MenuEnergyInfo calories { get; set; }            //Calories for this item.
            public MenuEnergyInfo kilojoules { get; set; }          //Kilojoules for this item.
        }


        public class MenuEnergyInfo
        {
            public int? lower_range { get; set; }                   // Lower bound for this item; displayed as the lower bound of the calorie/kj range. Must be less than upper_range. Must be set if display_type is set to RANGE.
            public int? upper_range { get; set; }                   // Upper bound for this item; displayed as the upper bound of the calorie/kj range. Must be greater than lower_range. Must be set if display_type is set to RANGE.
            public string display_type { get; set; }                //Specifies how to display energy for this item.   NONE, LOWER_BOUND, UPPER_BOUND, FIXED, RANGE    
        }


        public class MenuDishInfo
        {
            public MenuClassifications classifications { get; set; }
        }


        public class MenuVisibilityInfo
        {
            public List<MenuVisibilityHours> hours { get; set; }     //The time periods in the day for which this object is visible, based on local time. 
        }


        public class MenuVisibilityHours
        {
            public string start_date { get; set; }                                                      //The date from which this object is visible, based on local restaurant timezone.    Represented in YYYY-MM-DD format.        Date must be today or later. Date must be on or before the end_date. 2016-06-06  
            public string end_date { get; set; }                                                        //The last date by which this object is visible, based on local restaurant timezone.  Represented in YYYY-MM-DD format.        Date must be today or later. Date must be on or after the start_date. 2016-06-06
            public List<MenuServiceAvailability> hours_of_week { get; set; }                            //The days and hours during which this object is visible, represented as a list of day of week objects, each of which includes a specific cooking window, or time period, during which an item should be visible. day_of_week must be an English lowercase string. Time_period must have start_time and end_time properties, formatted as a string in 24-hour time.                    [{day_of_week: "monday", time_periods: [{start_time: "00:00", end_time: "12:00"}]}]
            //The following days of the week must be included once: monday, tuesday, wednesday, thursday, friday, saturday, sunday. Time_periods are measured in whole minutes and must be consecutive; if one time period ends at 16:30, then the next begins at 16:30.  
            //Ranges representing early morning are okay (e.g. by setting end_time to 05:30)."

            public MenuVisibilityHours() { }
            /// <summary>
            /// A missing date leaves that bound null. Dates are written as yyyy-MM-dd.
            /// </summary>
            public MenuVisibilityHours(DateTime? startDate, DateTime? endDate) : this() { if (startDate.HasValue) start_date = startDate.Value.ToString("yyyy-MM-dd"); if (endDate.HasValue) end_date = endDate.Value.ToString("yyyy-MM-dd"); }
        }

        public class MenuClassifications
        {
            public bool? can_serve_alone { get; set; }       //Indicates whether the dish can be consumed as a standalone
            public bool? is_vegetarian { get; set; }         //Indicates whether this item contains no animal flesh. Dairy and eggs are not considered to be animal flesh.
            public int? alcoholic_items { get; set; }        //Alcoholic level for the item.
        }


        public class MenuModifierGroup  //The modifier groups available on the menu
        {
            public const string display_type_expanded = "expanded";
            public const string display_type_collapsed = "collapsed";

            public string id { get; set; }                                          //The modifier group's ID. This must be unique across all modifier groups and menu items. Opaque to Uber. e.g. "b1bf6d42-9626-4b8b-881a-8d9eafd27dda". Any character type is allowed.
            public string external_data { get; set; }                               //A store system id for the modifier group. May be an ID or barcode depending on merchant configuration. e.g. "2962692"
            public MenuMultiLanguageText title { get; set; }                        //The modifier group's title.
            public MenuQuantityConstraintRules quantity_info { get; set; }          //Quantity constraints for this modifier group.
            public List<MenuEntity> modifier_options { get; set; }                  //The ordered list of modifier options to present to the eater.
            public string display_type { get; set; }                                //Specifies how the modifier section is presented. e: expanded, collapsed
        }

        public class MenuTaxLabelsRuleSet
        {
            public MenuTaxLabelsInfo default_value { get; set; }
        }


        public class MenuTaxLabelsInfo
        {
            public List<string> labels { get; set; }
            public string source { get; set; }
        }


        public class MenuTaxLabels  //not used - part of check taxlabels endpoint
        {

        }


        public class MenuDisplayOptions
        {
            public bool disable_item_instructions { get; set; }
        }

        public class Budget
        {
            public bool unlimited_budget { get; set; }               //Specifies that this promotion has no limitations around value/quantity. This parameter must be set to true.
        }


        public class DiscountValue
        {
            public int amount { get; set; }              //	the amount of discount. The promo_type determines whether it is percent off (from 0 to 100) or absolute currency amount. 
        }


        public class FlatOffDiscount
        {
            public object min_basket_constraint { get; set; }       //DEPRECATED: The constraints on the eater order that are required to unlock this promotion
            public MinSpend min_spend { get; set; }                 //The minimum amount that the eater must spend to obtain a discount
            public DiscountValue discount_value { get; set; }       //Discount amount or percentage to be applied to the order
        }


        public class MinSpend
        {
            public int amount { get; set; }                                         //The amount of the currency provided in the above currency code.
        }


        public class Promotion
        {
            public string promotion_id { get; set; }                    //The unique reference for this specific promotion
            public string store_id { get; set; }                        //The unique reference to the tore ID, provided by Uber
            public DateTime start_time { get; set; }                     //Timestamp when the promotion goes live, in merchantâ€™s local timezone, format: YYYY-MM-DD HH:MM
            public DateTime end_time { get; set; }                       //Timestamp when the promotion concludes, in merchantâ€™s local timezone, format: YYYY-MM-DD HH:MM
            public DateTime created_time { get; set; }                   //Timestamp when the promotion object was created. "2018-10-24T18:17:16Z"
            public string state { get; set; }                           //atus of the promotion. probably these: SCHEDULED, RUNNING, FINISHED, INACTIVE, CANCELED
            public string external_promotion_id { get; set; }           //The POS or point of sale system promotion ID
            public string user_group { get; set; }                      //NEW - for contrlled/private promotions - unique user group UUID for the audience that will view this promotion
            public bool allow_unlimited_apply { get; set; }              //Specify whether a user qualify multiple times per day
            public string currency_code { get; set; }                   //Denomination of the currency you will use to cover this promotion.
            public Budget budget { get; set; }                          //III DEPRECATED If not provided the default budget will be unlimitedOverall budget for this promotion
            public string promo_type { get; set; }                      //The type of promotion this will be
            public FlatOffDiscount flat_off_discount { get; set; }      //DEPRECATED: BREAKING CHANGE - this needs to be specified for every promotion type. the object used to specify the details of a FLATOFF promotion type
        }




        public class GetPromotion : BaseResult  //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/delivery-promotions-id
        {
            public Promotion promotion { get; set; }
        }

        public class GetPromotions : BaseResult  //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/delivery-promotions-id
        {
            public List<Promotion> promotions { get; set; }
        }


        public static async Task<RR> GetPromotionAsync(string accessToken, Guid promoId)  //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/delivery-promotions-id
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    HttpResponseMessage response = await client.GetAsync($"{ApiHttpsUrl}/v1/delivery/promotions/{promoId}");
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<GetPromotion>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }

        public static async Task<RR> GetPromotionsAsync(string accessToken, string storeId)  //https://developer.uber.com/docs/restaurants-marketplace/api/rapi/api/v1/restaurant-promotions-stores-store-id
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    HttpResponseMessage response = await client.GetAsync($"{ApiHttpsUrl}/v1/delivery/stores/{storeId}/promotions");
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<GetPromotions>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public class UpdateItemConfiguration
        {
            public MenuPriceRules price_info { get; set; }
            public MenuSuspensionRules suspension_info { get; set; }
        }


        public static async Task<RR> UpdateItemAsync(string accessToken, string storeId, string itemId, bool isOutOfStock)  //updates the stock state of one menu item
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    // Marking an item in stock sends suspension_info as null rather than an
                    // explicit empty suspension. What that does to an existing suspension depends
                    // on how SerializeToJsonNone writes null members.
                    StringContent content = new StringContent((new UpdateItemConfiguration { suspension_info = MenuSuspensionRules.Create(true, isOutOfStock) }).SerializeToJsonNone(), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PostAsync($"{ApiHttpsUrl}/v2/eats/stores/{storeId}/menus/items/{itemId}", content);
                    string data = await response.Content.ReadAsStringAsync();
                    return new RR(null, false, data.DeserializeFromJson<BaseResult>(), data);
                }
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return new RR(ex);
            }
        }


        public static async Task<GetMenu> PosMenu2UberMenuAsync(Menus pm, List<MenuServiceAvailability> umAv, PriceLevels pricePl, bool enableItemInstructions = true, bool handleOutOfStock = true, bool imagesSendToBlob = true, string imagesBlobConnString = null, string imagesBlobContainer = null, Action<string, Images, RR> logAction = null)
        {
            try //simple dictionary conversion, but goal is to make it immediately reusable
            {
                // Returns null for a missing or inactive menu. Any exception is logged and also
                // returns null, so callers cannot tell the two cases apart.
                if (pm == null || pm.isactive == false) return null;

                // The container name is normalised before it is used to build the URL, the upload
                // check and the container creation, so all three use the same name.
                imagesBlobContainer = AzureHelper.BlobShare_PrepareContainerName(imagesBlobContainer);
                string imgBlobConnUrl = AzureHelper.BlobShare_ParseUrl(imagesBlobConnString, imagesBlobContainer);

                // Images are collected only when the connection string, the parsed URL and the
                // container name are all non-empty. When the dictionary is null, every later use
                // of it is guarded by this same flag.
                bool doSendImgs = imagesBlobConnString.IsNotNOE() && imgBlobConnUrl.IsNotNOE() && imagesBlobContainer.IsNotNOE();
                // The dictionary is keyed by image id, so an image shared by several items or
                // modifiers is uploaded only once. The last entity seen for an id is the one kept.
                Dictionary<Guid, Images> imagesToUpload = doSendImgs ? new Dictionary<Guid, Images>() : null;

                //INIT Upper - GetMenu
                GetMenu um = new GetMenu { items = new List<MenuItem>(), menus = new List<Menu>(), categories = new List<MenuCategory>(), modifier_groups = new List<MenuModifierGroup>(), display_options = new MenuDisplayOptions { disable_item_instructions = !enableItemInstructions } };

                //WRITE GetMenu.menus - one Menu
                Menu uMenu = new Menu { id = pm.id.ToString(), title = new MenuMultiLanguageText(pm.name), subtitle = new MenuMultiLanguageText(pm.descr), service_availability = umAv, category_ids = new List<string>() }; um.menus.Add(uMenu);
                //pmMenu.active default is true - no use of intervals
                foreach (MenuCategories pmMenuCat in pm.menucats.Where(c => c.isactive == true).OrderBy(c => c.displayweight))
                {
                    //WRITE GetMenu.categories - few categories per one Menu
                    MenuCategory uCat = new MenuCategory { id = pmMenuCat.id.ToString(), title = new MenuMultiLanguageText(pmMenuCat.name), entities = new List<MenuEntity>() }; um.categories.Add(uCat); uMenu.category_ids.Add(uCat.id);
                    // Only active entries that are flagged as items and have an initialised
                    // article are converted. They are ordered by page, then row, then column, so
                    // the marketplace order follows the POS screen layout.
                    foreach (MenuItems pmMenuItem in pmMenuCat.menuitems.Where(p => p.isactive == true && p.fnnrIsItem == true && p.article.IsInit()).OrderBy(i => i.page).ThenBy(i => i.posy).ThenBy(i => i.posx))
                    {
                        Prices pmMenuItemPrice = pmMenuItem.GetPrice(pricePl);
                        // Items without a price in this price level, and open-price items, are
                        // skipped entirely, because the marketplace needs a fixed price.
                        if (pmMenuItemPrice != null && !pmMenuItemPrice.isopenprice)
                        {
                            string pmMenuItemName = pmMenuItem.ReceiptName;
                            decimal? pmMenuItemPriceValue = pmMenuItemPrice?.brutto;
                            decimal pmMenuItemPriceTaxRate = pmMenuItemPrice != null ? pmMenuItemPrice.TaxRateDefaultZero : 0;
                            // The item is also skipped when it has no receipt name. Each skip
                            // happens before the category entity is added, so a category can end
                            // up with an empty entities list.
                            if (!pmMenuItemName.IsNOE() && pmMenuItemPriceValue != null) //create the item only if POS Item has "ok" required properties
                            {
                                //foreach item image - build it's data structure - and code the data on the fly when using it
                                string imageBlobUrl = null;
                                if (doSendImgs)
                                {
                                    // The item's image URL is set whenever the image entity is
                                    // initialised, even if the upload later fails or
                                    // imagesSendToBlob is false. The URL is derived from the
                                    // connection URL and the image, not from an upload result.
                                    Images img = pmMenuItem.ImageEntity; if (img.IsInit())
                                    {
                                        imageBlobUrl = img.GetBlobFileUrl_Full(imgBlobConnUrl);
                                        imagesToUpload[img.id] = img;
                                    }
                                }

                                //WRITE GetMenu.items - many items per one Category
                                MenuItem uItem = new MenuItem
                                {
                                    id = pmMenuItem.id.ToString(),
                                    external_data = pmMenuItem.ArticleId.ToString(),
                                    title = new MenuMultiLanguageText(pmMenuItemName),
                                    description = MenuMultiLanguageText.CreateNullIfNOE(pmMenuItem.article.displaydescr),
                                    price_info = new MenuPriceRules(pmMenuItemPriceValue.Value),
                                    tax_info = new MenuTaxInfo(pmMenuItemPriceTaxRate),
                                    suspension_info = MenuSuspensionRules.Create(handleOutOfStock, pmMenuItem.ArticleIsOutOfStock), //optional, support out of stock
                                    image_url = imageBlobUrl
                                }; um.items.Add(uItem);
                                MenuEntity uCatEnt = new MenuEntity { id = uItem.id, type = MenuEntity.type_ITEM }; uCat.entities.Add(uCatEnt);
                                DisplayGroups pmMenuItemDisplayGroup = pmMenuItem.DisplayGroupExeInitNotEmptyActive;
                                // Visibility is set only from a display group that is initialised,
                                // non-empty and active. Periods that carry no date bounds and no
                                // hour bounds are filtered out, because they would add no
                                // restriction.
                                if (pmMenuItemDisplayGroup != null)   //set the availability on item level - allow only "available at least one day" intervals
                                {
                                    List<Periods> pmMenuPeriods = pmMenuItemDisplayGroup.DisplayEntsInitAndActive?.Where(e => e.isactive == true && e.period.IsInit() && e.period.isactive == true && (e.period.datefrom != null || e.period.dateto != null || e.period.hourfrom != null || e.period.hourto != null)).OrderBy(e => e.displayweight).Select(e => e.period).ToList();
                                    if (pmMenuPeriods.IsNotNOE())
                                    {
                                        // The date bounds are merged into one span for the whole
                                        // item: the earliest datefrom and the latest dateto across
                                        // all kept periods. Min and Max skip null values, and
                                        // return null only when every value is null. Example:
                                        // periods 1–10 March and 5–20 April give 1 March to 20
                                        // April, including the gap between them.
                                        DateTime? pmMenuPeriodGlobalStart = pmMenuPeriods.Min(p => p.datefrom);
                                        DateTime? pmMenuPeriodGlobalEnd = pmMenuPeriods.Max(p => p.dateto);
                                        uItem.visibility_info = new MenuVisibilityInfo { hours = new List<MenuVisibilityHours>() };
                                        // Only periods with at least one hour bound produce
                                        // visibility entries. A missing bound falls back to 00:00
                                        // or 23:59 in MenuTimePeriod. If every kept period is
                                        // date-only, visibility_info is still set, but with an
                                        // empty hours list.
                                        foreach (Periods pmMenuPeriod in pmMenuPeriods.Where(p => p.hourfrom != null || p.hourto != null)) //cannot manage periods that only define weekdays for coverage - it's an intersection - only implicit 00:00-23:59 if dows are not set
                                        {                                                                                                //cannot manage per item intervals that cover a time interval, ie. hourfrom or hourto, but not both at same time
                                            // Each period gets its own entry, all sharing the
                                            // merged date span. Only the weekdays flagged on that
                                            // period are listed.
                                            MenuVisibilityHours uItemPeriod = new MenuVisibilityHours(pmMenuPeriodGlobalStart, pmMenuPeriodGlobalEnd) { hours_of_week = new List<MenuServiceAvailability>() }; uItem.visibility_info.hours.Add(uItemPeriod);
                                            if (pmMenuPeriod.day1) { uItemPeriod.hours_of_week.Add(new MenuServiceAvailability(MenuServiceAvailability.dow_monday, pmMenuPeriod.hourfrom, pmMenuPeriod.hourto)); }
                                            if (pmMenuPeriod.day2) { uItemPeriod.hours_of_week.Add(new MenuServiceAvailability(MenuServiceAvailability.dow_tuesday, pmMenuPeriod.hourfrom, pmMenuPeriod.hourto)); }
                                            if (pmMenuPeriod.day3) { uItemPeriod.hours_of_week.Add(new MenuServiceAvailability(MenuServiceAvailability.dow_wednesday, pmMenuPeriod.hourfrom, pmMenuPeriod.hourto)); }
                                            if (pmMenuPeriod.day4) { uItemPeriod.hours_of_week.Add(new MenuServiceAvailability(MenuServiceAvailability.dow_thursday, pmMenuPeriod.hourfrom, pmMenuPeriod.hourto)); }
                                            if (pmMenuPeriod.day5) { uItemPeriod.hours_of_week.Add(new MenuServiceAvailability(MenuServiceAvailability.dow_friday, pmMenuPeriod.hourfrom, pmMenuPeriod.hourto)); }
                                            if (pmMenuPeriod.day6) { uItemPeriod.hours_of_week.Add(new MenuServiceAvailability(MenuServiceAvailability.dow_saturday, pmMenuPeriod.hourfrom, pmMenuPeriod.hourto)); }
                                            // day0 maps to Sunday and day1 to Monday, so the days
                                            // are written Monday to Sunday.
                                            if (pmMenuPeriod.day0) { uItemPeriod.hours_of_week.Add(new MenuServiceAvailability(MenuServiceAvailability.dow_sunday, pmMenuPeriod.hourfrom, pmMenuPeriod.hourto)); }
                                        }
                                    }
                                }

                                //WRITE GetMenu.items.modifier_group_ids & GetMenu.modifier_groups (MenuModifierGroupsRules.overrides - SKIPPED)
                                uItem.modifier_group_ids = new MenuModifierGroupsRules { overrides = new List<MenuModifierGroupsOverride>(), ids = new List<string>() };
                                // Modifier groups are added only when the template is initialised
                                // and active. The ids list is created even when there is no
                                // template, so every converted item carries a modifier_group_ids
                                // object.
                                ModifTemplates pmModifTemp = pmMenuItem.ModifTempExe; if (pmModifTemp.IsInit() && pmModifTemp.isactive)
                                {
                                    foreach (ModifCategories pmModifCat in pmModifTemp.modifcats.Where(c => c.isactive).OrderBy(c => c.displayweight))
                                    {
                                        uItem.modifier_group_ids.ids.Add(pmModifCat.id.ToString());
                                        // Groups are unique across the whole menu by category id.
                                        // A group shared by several items is built once, from the
                                        // first item that meets it, and later items only reference
                                        // its id. This lookup is linear, so the cost grows with
                                        // the number of groups.
                                        MenuModifierGroup uModGroup = um.modifier_groups.FirstOrDefault(g => g.id == pmModifCat.id.ToString());
                                        if (uModGroup == null)//if the modifiegroup does not already exist: create
                                        {
                                            // A count of zero or less means no limit and is sent
                                            // as null. When only a minimum is given, the maximum
                                            // is set equal to it. Example: minselected 2 and
                                            // maxselected 0 give min 2 and max 2. With no minimum,
                                            // the maximum stays as given, or null.
                                            int? pmModifCatMin = pmModifCat.minselected > 0 ? pmModifCat.minselected : (int?)null;
                                            int? pmModifCatMax = pmModifCat.maxselected > 0 ? pmModifCat.maxselected : (int?)null;
                                            if (pmModifCatMin.HasValue && !pmModifCatMax.HasValue) pmModifCatMax = pmModifCatMin;
                                            uModGroup = new MenuModifierGroup { id = pmModifCat.id.ToString(), title = new MenuMultiLanguageText(pmModifCat.name), modifier_options = new List<MenuEntity>(), quantity_info = new MenuQuantityConstraintRules { quantity = new MenuQuantityConstraint { min_permitted = pmModifCatMin, max_permitted = pmModifCatMax }, overrides = new List<MenuQuantityConstraintOverride>() } }; um.modifier_groups.Add(uModGroup); //WRITE GetMenu.modifier_groups - few modifier_groups for a set of Items
                                            foreach (ModifItems pmModifItem in pmModifCat.modifitems.Where(m => m.isactive).OrderBy(m => m.posy).ThenBy(m => m.posx))
                                            {
                                                // Options without a base action are skipped. An
                                                // action without a price in this price level is
                                                // still sent, with price 0 and tax rate 0.
                                                ModifItemActs pmModfItAct = pmModifItem.BaseModifItemAct; //depends on selection_type of parent. If selection_type=1 (Default), then only the one defined in pmModifCat.defact is the valid pmModifItAct 
                                                if (pmModfItAct != null)
                                                {
                                                    Prices pmModfItActPrice = pmModfItAct.GetPrice(pricePl);
                                                    string pmModfItActName = pmModfItAct.DisplayName;
                                                    decimal pmModfItActPriceValue = pmModfItActPrice?.brutto ?? 0;
                                                    decimal pmModfItActPriceRate = pmModfItActPrice != null ? pmModfItActPrice.TaxRateDefaultZero : 0;
                                                    if (!pmModfItActName.IsNOE())
                                                    {
                                                        //foreach item image - build it's data structure
                                                        imageBlobUrl = null;
                                                        if (doSendImgs)
                                                        {
                                                            Images img = pmModifItem.ImageEntity; if (img.IsInit())
                                                            {
                                                                imageBlobUrl = img.GetBlobFileUrl_Full(imgBlobConnUrl);
                                                                imagesToUpload[img.id] = img;
                                                            }
                                                        }

                                                        //WRITE GetMenu.items - many Items per one Category
                                                        EntityHelper.GetEntityInit<Articles>(pmModifItem.article);  //not evaluated reference
                                                        // A modifier option's item id is the action id, not
                                                        // the modifier item id. The same action reached
                                                        // through two groups is therefore added to items
                                                        // twice with the same id.
                                                        MenuItem uItem2 = new MenuItem {
                                                            id = pmModfItAct.id.ToString(),
                                                            external_data = pmModifItem.ArticleId?.ToString(),
                                                            title = new MenuMultiLanguageText(pmModfItActName),
                                                            description = MenuMultiLanguageText.CreateNullIfNOE(pmModifItem.article?.displaydescr),
                                                            price_info = new MenuPriceRules(pmModfItActPriceValue),
                                                            quantity_info = new MenuQuantityConstraintRules() { quantity = new MenuQuantityConstraint() { default_quantity = pmModfItAct.qty != null ? (int?)pmModfItAct.qty : null }, overrides = new List<MenuQuantityConstraintOverride>() },
                                                            tax_info = new MenuTaxInfo(pmModfItActPriceRate),
                                                            suspension_info = MenuSuspensionRules.Create(handleOutOfStock, pmModifItem.ArticleIsOutOfStock),
                                                            image_url = imageBlobUrl
                                                        };  um.items.Add(uItem2);
                                                        MenuEntity uModGroupEnt = new MenuEntity { id = uItem2.id, type = MenuEntity.type_ITEM }; uModGroup.modifier_options.Add(uModGroupEnt);
                                                        // A preselected option gets a default quantity
                                                        // scoped to this group through an override, instead
                                                        // of a change to its base quantity. It uses the
                                                        // action's own quantity, or 1 when none is set.
                                                        if (pmModfItAct.isselected)//make this modifier an additional default choice without touching quantities that user would want to set
                                                        {
                                                            int preselQty = uItem2.quantity_info.quantity.default_quantity ?? 1;
                                                            MenuQuantityConstraintOverride quantityDefaultSelected = new MenuQuantityConstraintOverride { context_type = MenuQuantityConstraintOverride.context_type_MODIFIER_GROUP, context_value = uModGroup.id, quantity = new MenuQuantityConstraint { default_quantity = preselQty } };
                                                            uItem2.quantity_info.overrides.Add(quantityDefaultSelected);
                                                        }
                                                    }
                                                }
                                            } //end foreach modifier_group items
                                        }
                                    }
                                }
                            } //end (items that fulfill item requirements)
                        }
                    } //end foreach POS Item
                }

                // The single & evaluates both flags, but the result is the same as &&. Uploading
                // requires the flag, a usable blob configuration and at least one collected image.
                // The URLs already written into the menu do not depend on this step.
                if (imagesSendToBlob & doSendImgs && imagesToUpload.IsNotNOE())
                {
                    // When the container cannot be created, nothing is uploaded and nothing is
                    // logged; the menu is returned all the same.
                    if ((await AzureHelper.BlobShare_CreateContainerAsync(imagesBlobConnString, imagesBlobContainer, true)).IsOk())
                    {
                        foreach (Images img in imagesToUpload.Values)
                        {
                            string imgFileName = img.GetBlobFileName_Full(out string imgFileHash);
                            // Every upload result, failed ones included, goes only to logAction. A
                            // failure never stops the loop and never changes the returned menu.
                            RR saveImgRes = await AzureHelper.BlobShare_SendDataWithHashAsync(imagesBlobConnString, imagesBlobContainer, img.imagedata, imgFileName, imgFileHash);
                            logAction?.Invoke(imgFileName, img, saveImgRes);
                        }
                    }
                }

                return um;
            }
            catch (Exception ex)
            {
                ex.Ex(typeof(ApiUberEats));
                return null;
            }
        }
    }
}
